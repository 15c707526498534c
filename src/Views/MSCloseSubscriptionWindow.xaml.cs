using System.Windows;
using Netpower.AppBase.Pay;

namespace WeChatMultiFusion.Views
{
    /// <summary>
    /// MSCloseSubscriptionWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MSCloseSubscriptionWindow : Window
    {
        public MSCloseSubscriptionWindow()
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            // Handing the view model its window starts the goods load.
            ((GoodsWindowVm)this.DataContext).Window = this;
        }
    }
}
