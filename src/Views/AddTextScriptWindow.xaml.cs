using System.Collections.ObjectModel;
using System.Windows;
using WeChatMultiFusion.Models;
using WeChatMultiFusion.ViewModels;

namespace WeChatMultiFusion.Views
{
    /// <summary>
    /// AddTextScriptWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AddTextScriptWindow : Window
    {
        /// <summary>
        /// Edits a new script in the category, or one prefilled from data; an index other than -1
        /// makes Save replace the script at that index instead of adding one.
        /// </summary>
        public AddTextScriptWindow(ObservableCollection<Cate> cates, Cate cate, SendMessageData data = null, int index = -1)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            var viewModel = new AddTextScriptWindowViewModel
            {
                TextScripts = cates,
                SelectTextScript = cate,
                Title = data?.Title,
                Content = data?.Content,
                SelectTextScriptIndex = index
            };
            this.DataContext = viewModel;
            this.Loaded += (s, e) => viewModel.LoadedCommand.Execute(this);
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
