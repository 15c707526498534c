using Netpower.UI.Mvvm;
using Newtonsoft.Json;
using System.Collections.ObjectModel;

namespace WeChatMultiFusion.Models
{
    /// <summary>
    /// 脚本分组数据
    /// </summary>
    public class Cate : UIVm
    {
        /// <summary>
        /// 分组名
        /// </summary>
        public string Group { get; set; } = null;
        /// <summary>
        /// 消息列表
        /// </summary>
        public ObservableCollection<SendMessageData> Msgs { get; set; } = null;

        /// <summary>
        /// 是否启用
        /// </summary>
        [JsonIgnore]
        public bool IsVisible
        {
            // Excluded from JSON like the message flag, so loaded groups start visible. Msgs stays
            // null when the data lacks it.
            get => isVisible;
            set => this.SetValue(ref isVisible, value);
        }

        /// <summary>
        /// 是否启用
        /// </summary>
        [JsonIgnore]
        private bool isVisible = true;
    }
}
