using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using Netpower.AppBase.Pay;
using WeChatMultiFusion.MenuWindows;

namespace WeChatMultiFusion.Views
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly DispatcherTimer _blinkTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
        private System.Windows.Forms.NotifyIcon _notifyIcon;

        public MainWindow()
        {
            InitializeComponent();
            SetNotifyIcon(false);
        }

        /// <summary>
        /// Shows the tray icon; true makes it blink, false makes it steady.
        /// </summary>
        public void SetNotifyIcon(bool flash)
        {
            if (_notifyIcon == null)
            {
                _notifyIcon = new System.Windows.Forms.NotifyIcon { Icon = System.Drawing.SystemIcons.Application, Text = Title, Visible = true };
                _notifyIcon.DoubleClick += (s, e) =>
                {
                    Show();
                    WindowState = WindowState.Normal;
                    Activate();
                };
                _blinkTimer.Tick += (s, e) => _notifyIcon.Icon = _notifyIcon.Icon == null ? System.Drawing.SystemIcons.Application : null;
            }
            if (flash)
            {
                _blinkTimer.Start();
            }
            else
            {
                _blinkTimer.Stop();
                _notifyIcon.Icon = System.Drawing.SystemIcons.Application;
            }
        }

        /// <summary>
        /// Before the program exits, the closing offer is shown.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            ShowGoodsWindow(new CloseAppRetentionWindow());
        }

        protected override void OnClosed(EventArgs e)
        {
            _blinkTimer.Stop();
            _notifyIcon.Dispose();
            base.OnClosed(e);
        }

        private void Settings_Click(object sender, RoutedEventArgs e) => new SettingsWindow().ShowDialog();

        private void AboutUs_Click(object sender, RoutedEventArgs e) => AboutUsWindow.Instance.Value.Show();

        private void ContactUs_Click(object sender, RoutedEventArgs e) => new ContactUsWindow().ShowDialog();

        private void Invoicing_Click(object sender, RoutedEventArgs e) => new InvoicingWindow().ShowDialog();

        private void TextScriptManager_Click(object sender, RoutedEventArgs e) => new TextScriptManagerWindow(App.Scripts.TextScript.Cates).ShowDialog();

        private void FileScript_Click(object sender, RoutedEventArgs e) => new AddCommonScriptWindow(App.Scripts.FileScript.Cates).ShowDialog();

        private void UserInfo_Click(object sender, RoutedEventArgs e) => new UserInfoWindow().ShowDialog();

        private void MicrosoftVip_Click(object sender, RoutedEventArgs e) => ShowGoodsWindow(new MicrosoftVipWindow());

        private void Welfare_Click(object sender, RoutedEventArgs e) => new WelfareWindow().ShowDialog();

        private void CloseRetention_Click(object sender, RoutedEventArgs e) => ShowGoodsWindow(new CloseRetentionWindow());

        private void MSCloseSubscription_Click(object sender, RoutedEventArgs e) => ShowGoodsWindow(new MSCloseSubscriptionWindow());

        /// <summary>
        /// A purchase window opens only while its view model allows it.
        /// </summary>
        private static void ShowGoodsWindow(Window window)
        {
            if (((GoodsWindowVm)window.DataContext).CanOpen)
            {
                window.ShowDialog();
            }
            else
            {
                window.Close();
            }
        }
    }
}
