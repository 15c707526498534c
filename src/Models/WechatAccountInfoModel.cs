using Netpower.UI.Mvvm;

namespace WeChatMultiFusion.Models
{
    /// <summary>
    /// 微信账号
    /// </summary>
    public class WechatAccountInfoModel : UIVm
    {
        /// <summary>
        /// Selection starts unchecked and goes through SetValue, unlike the plain string fields
        /// below, which are simple auto-properties.
        /// </summary>
        private bool isChecked = false;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            get => isChecked;
            set => SetValue(ref isChecked, value);
        }
        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }
        /// <summary>
        /// 头像
        /// </summary>
        public string HeadImage { get; set; }
        /// <summary>
        /// 微信账号
        /// </summary>
        public string WxId { get; set; }
    }
}
