using System.Windows;
using WeChatMultiFusion.ViewModels;

namespace WeChatMultiFusion.Views
{
    /// <summary>
    /// WechatAccountInfoWindow.xaml 的交互逻辑
    /// </summary>
    public partial class WechatAccountInfoWindow : Window
    {
        public WechatAccountInfoWindow(WechatAccountInfoViewModel viewModel)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            this.DataContext = viewModel;
            this.Loaded += (s, e) => viewModel.LoadedCommand.Execute(null);
        }
    }
}
