using System.Collections.ObjectModel;
using System.Windows;
using WeChatMultiFusion.Models;
using WeChatMultiFusion.ViewModels;

namespace WeChatMultiFusion.Views
{
    /// <summary>
    /// TextScriptManagerWindow.xaml 的交互逻辑
    /// </summary>
    public partial class TextScriptManagerWindow : Window
    {
        public TextScriptManagerWindow(ObservableCollection<Cate> cates)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            this.DataContext = new TextScriptManagerWindowViewModel { TextScripts = cates };
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
