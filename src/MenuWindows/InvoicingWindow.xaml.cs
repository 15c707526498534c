/*
 * An invoicing window owned by the main window, whose XAML binds to a new
 * InvoicingWindowViewModel; the code-behind only closes it.
 */
using Netpower.AppBase;
using Netpower.AppBase.Account;
using Netpower.AppBase.Pay;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using QRCoder;
using System.Windows;
using WeChatMultiFusion.ViewModels;

namespace WeChatMultiFusion.MenuWindows
{
    /// <summary>
    /// InvoicingWindow.xaml 的交互逻辑
    /// </summary>
    public partial class InvoicingWindow : Window
    {
        public InvoicingWindow()
        {
            InitializeComponent();
            this.Owner= Application.Current.MainWindow;
            // Each window gets its own view model, so nothing carries over between openings.
            this.DataContext = new InvoicingWindowViewModel();
        }

        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

    }
}
