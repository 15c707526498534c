using System.Collections.ObjectModel;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using WeChatMultiFusion.MessagerHandles;
using WeChatMultiFusion.Models;

namespace WeChatMultiFusion.Views
{
    /// <summary>
    /// AddCategoriesWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AddCategoriesWindow : Window
    {
        private readonly ObservableCollection<Cate> _cates;

        public AddCategoriesWindow(ObservableCollection<Cate> cates)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            _cates = cates;
        }

        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            _cates.Add(new Cate { Group = this.NameBox.Text });
            WeakReferenceMessenger.Default.Send(new SaveScriptEvent());
            this.DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
