using System.Collections.ObjectModel;

namespace WeChatMultiFusion.Models
{
    /// <summary>
    /// 话术列表
    /// </summary>
    public class Script
    {
        /// <summary>
        /// 话术列表
        /// </summary>
        public ObservableCollection<Cate> Cates { get; set; } = null;

        /// <summary>
        /// 文件夹
        /// </summary>
        public string Folder { get; set; } = null;
    }
}
