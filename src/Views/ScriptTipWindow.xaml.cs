using System.Windows;

namespace WeChatMultiFusion.Views
{
    /// <summary>
    /// ScriptTipWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ScriptTipWindow : Window
    {
        public ScriptTipWindow(string tip)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            this.TipText.Text = tip;
        }

        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
