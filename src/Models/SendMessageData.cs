using Netpower.UI.Mvvm;
using Newtonsoft.Json;

namespace WeChatMultiFusion.Models
{
    /// <summary>
    /// 脚本组-内容数据
    /// </summary>
    public class SendMessageData : UIVm
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; } = null;
        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; } = null;

        /// <summary>
        /// 是否启用
        /// </summary>
        [JsonIgnore]
        public bool IsVisible
        {
            // Not written to or read from JSON, so every deserialized message starts with the
            // default true, not a saved value.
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
