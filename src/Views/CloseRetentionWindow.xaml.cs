using System.Windows;
using Netpower.AppBase.Pay;
using WeChatMultiFusion.ViewModels;

namespace WeChatMultiFusion.Views
{
    /// <summary>
    /// CloseRetentionWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CloseRetentionWindow : Window
    {
        public CloseRetentionWindow()
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            // Handing the view model its window starts the goods load.
            ((GoodsWindowVm)this.DataContext).Window = this;
            this.Closed += (s, e) => ((CloseRetentionViewModel)this.DataContext).StopTimer();
        }
    }
}
