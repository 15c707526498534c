/*
 * A contact window owned by the application's main window, whose only handler closes it; it keeps
 * no state of its own.
 */
using System.Windows;

namespace WeChatMultiFusion.MenuWindows
{
    /// <summary>
    /// ContactUsWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ContactUsWindow : Window
    {
        public ContactUsWindow()
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
