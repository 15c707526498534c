using System.Windows;
using Netpower.AppBase;
using WeChatMultiFusion.Config;
using WeChatMultiFusion.Views;

namespace WeChatMultiFusion
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            AppManager.Current.AppInfo.Platform = AppStartupConfig.Platform;
            new MainWindow().Show();
        }
    }
}
