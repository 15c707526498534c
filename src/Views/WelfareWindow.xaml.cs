using System.Windows;
using WeChatMultiFusion.ViewModels;

namespace WeChatMultiFusion.Views
{
    /// <summary>
    /// WelfareWindow.xaml 的交互逻辑
    /// </summary>
    public partial class WelfareWindow : Window
    {
        public WelfareWindow()
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            this.Loaded += (s, e) => ((WelfareViewModel)this.DataContext).LoadedCommand.Execute(this);
        }
    }
}
