using System.IO;
using WeChatMultiFusion.Config;

namespace WeChatMultiFusion.Configs
{
    /// <summary>
    /// Where each account's saved login data is kept, one sub-folder per wxid.
    /// </summary>
    public static class WechatConfigPath
    {
        public static readonly string LoginConfigDataPath_3x = Path.Combine(GlobalConfig.DataRoot, "LoginConfig", "3x");

        public static readonly string LoginConfigDataPath_4x = Path.Combine(GlobalConfig.DataRoot, "LoginConfig", "4x");
    }
}
