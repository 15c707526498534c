/*
 * Holds the state of one tab. Title, HeadImagePath, IsLogin and IsBlinking each pass their own
 * name to the base SetValue when set. WxId, Content and Tag are plain auto-properties that skip
 * that call.
 */
using Netpower.UI.Mvvm;
using System.Windows;
using System.Windows.Controls;

namespace WeChatMultiFusion.Models
{
    public class WechatTabItemModel: UIVm
    {
        /// <summary>
        /// 聊天窗口wxid
        /// </summary>
        public string WxId { get; set; }
        private string title;
        public string Title
        {
            get { return title; }
            set
            {
                SetValue(ref title, value, nameof(Title));
            }
        }
        private string headImagePath;
        /// <summary>
        /// 头像
        /// </summary>
        public string HeadImagePath
        {
            get { return headImagePath; }
            set
            {
                SetValue(ref headImagePath, value, nameof(HeadImagePath));
            }
        }
        /// <summary>
        /// 显示内容
        /// </summary>
        public Grid Content { get; set; }
        /// <summary>
        /// Tag is an untyped slot that nothing in this class reads, and Content holds a Grid
        /// element rather than plain data.
        /// </summary>
        public object Tag { get; set; }
        /// <summary>
        /// 是否已登录
        /// </summary>
        private bool isLogin;
        public bool IsLogin
        {
            get { return isLogin; }
            set
            {
                SetValue(ref isLogin,value, nameof(IsLogin));
            }
        }

        /// <summary>
        /// The model never sets IsBlinking itself; it only stores the flag for whatever binds to
        /// it.
        /// </summary>
        private bool _isBlinking;
        public bool IsBlinking
        {
            get { return _isBlinking; }
            set { SetValue(ref _isBlinking, value, nameof(IsBlinking)); }
        }
    }
}
