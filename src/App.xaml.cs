using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using Netpower.AppBase;
using WeChatMultiFusion.Config;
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
            new MainWindow().Show();
            // NotShowAgain stores false under WelfareShowAgain.
            if (!StoreEx.TryGet(AppManager.Current.DataManager.LocalStore, "WelfareShowAgain", out bool showAgain) || showAgain)
            {
                new WelfareWindow().Show();
            }
        }
    }
}
