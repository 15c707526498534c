using System.Windows;
using Netpower.AppBase.Pay;
using WeChatMultiFusion.ViewModels;

namespace WeChatMultiFusion.Views
{
    /// <summary>
    /// CloseAppRetentionWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CloseAppRetentionWindow : Window
    {
        public CloseAppRetentionWindow()
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            // Handing the view model its window starts the goods load.
            ((GoodsWindowVm)this.DataContext).Window = this;
            this.Closed += (s, e) => ((CloseAppRetentionViewModel)this.DataContext).StopTimer();
        }
    }
}
