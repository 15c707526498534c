using System;
using System.IO;

namespace WeChatMultiFusion.Config
{
    public static class GlobalConfig
    {
        /// <summary>
        /// Where the program keeps its data: &lt;ApplicationData&gt;\WeChatMultiFusion.
        /// </summary>
        public static readonly string DataRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "WeChatMultiFusion");

        /// <summary>
        /// "wechat" for WeChat 3.x, "weixin" for 4.x; the start sets it from the installed WeChat.
        /// </summary>
        public static string CurrentWechatVersion = "weixin";

        /// <summary>
        /// The installed WeChat's executable; null when none is found.
        /// </summary>
        public static string WechatExePath;
    }
}
