using Netpower.Models.App;

namespace WeChatMultiFusion.Config
{
    public static class AppStartupConfig
    {
        /// <summary>
        /// The edition this build is published as; the start hands it to AppManager's AppInfo.
        /// </summary>
        public static PublishPlatform Platform = PublishPlatform.WeChatMultiFusionMini;
    }
}
