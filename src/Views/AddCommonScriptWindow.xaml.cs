using System.Collections.ObjectModel;
using System.Windows;
using WeChatMultiFusion.Models;
using WeChatMultiFusion.ViewModels;

namespace WeChatMultiFusion.Views
{
    /// <summary>
    /// AddCommonScriptWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AddCommonScriptWindow : Window
    {
        public AddCommonScriptWindow(ObservableCollection<Cate> cates)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            var viewModel = new AddCommonScriptWindowViewModel { Scripts = cates };
            this.DataContext = viewModel;
            this.Loaded += (s, e) => viewModel.LoadedCommand.Execute(this);
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
