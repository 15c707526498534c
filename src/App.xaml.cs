using System.IO;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Win32;
using Netpower.AppBase;
using WeChatMultiFusion.Config;
using WeChatMultiFusion.Helper;
using WeChatMultiFusion.ManagedMmkv;
using WeChatMultiFusion.MessagerHandles;
using WeChatMultiFusion.Views;

namespace WeChatMultiFusion
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The text and file scripts, loaded at start and written back on every SaveScriptEvent.
        /// </summary>
        public static ScriptStore Scripts { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            AppManager.Current.AppInfo.Platform = AppStartupConfig.Platform;
            Scripts = new ScriptStore(GlobalConfig.DataRoot);
            WeakReferenceMessenger.Default.Register<SaveScriptEvent>(Scripts);
            FindWechat();
            Wechat4xConfigHelper.Init();
            new MainWindow().Show();
            // NotShowAgain stores false under WelfareShowAgain.
            if (!StoreEx.TryGet(AppManager.Current.DataManager.LocalStore, "WelfareShowAgain", out bool showAgain) || showAgain)
            {
                new WelfareWindow().Show();
            }
        }

        /// <summary>
        /// Finds the installed WeChat: 4.x (Weixin.exe) first, else 3.x (WeChat.exe).
        /// </summary>
        private static void FindWechat()
        {
            if (Registry.GetValue(@"HKEY_CURRENT_USER\Software\Tencent\Weixin", "InstallPath", null) is string weixinPath)
            {
                GlobalConfig.CurrentWechatVersion = "weixin";
                IconTwinkleHelper.IsWechatLatestVersion = true;
                GlobalConfig.WechatExePath = Path.Combine(weixinPath, "Weixin.exe");
            }
            else if (Registry.GetValue(@"HKEY_CURRENT_USER\Software\Tencent\WeChat", "InstallPath", null) is string wechatPath)
            {
                GlobalConfig.CurrentWechatVersion = "wechat";
                IconTwinkleHelper.IsWechatLatestVersion = false;
                GlobalConfig.WechatExePath = Path.Combine(wechatPath, "WeChat.exe");
            }
        }
    }
}
