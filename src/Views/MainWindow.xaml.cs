using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Netpower.AppBase.Pay;
using WeChatMultiFusion.Config;
using WeChatMultiFusion.Configs;
using WeChatMultiFusion.Enums;
using WeChatMultiFusion.Helper;
using WeChatMultiFusion.ManagedMmkv;
using WeChatMultiFusion.MenuWindows;
using WeChatMultiFusion.Models;
using WeChatMultiFusion.ViewModels;

namespace WeChatMultiFusion.Views
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly DispatcherTimer _blinkTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
        private System.Windows.Forms.NotifyIcon _notifyIcon;
        private int _shellHookMessage;

        public MainWindow()
        {
            InitializeComponent();
            SetNotifyIcon(false);
        }

        /// <summary>
        /// 每个已启动微信的标签页
        /// </summary>
        public ObservableCollection<WechatTabItemModel> Tabs { get; } = new ObservableCollection<WechatTabItemModel>();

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
        /// Registers for the shell's window events, to learn when a watched WeChat window flashes.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            IntPtr hwnd = new WindowInteropHelper(this).Handle;
            _shellHookMessage = Win32API.RegisterWindowMessage("SHELLHOOK");
            Win32API.RegisterShellHookWindow(hwnd);
            HwndSource.FromHwnd(hwnd).AddHook(WndProc);
        }

        /// <summary>
        /// A watched WeChat window that flashes has a new message: the tray icon, the taskbar button
        /// and the account's tab blink.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == _shellHookMessage && wParam.ToInt32() == Win32API.HSHELL_FLASH
                && IconTwinkleHelper._processToMonitorHwndMap.TryGetValue(lParam, out int processId))
            {
                IconTwinkleHelper.FlashIcon(true);
                IconTwinkleHelper.FlashWindow();
                foreach (WechatTabItemModel tab in Tabs.Where(t => t.Tag is int id && id == processId))
                {
                    tab.IsBlinking = true;
                }
            }
            return IntPtr.Zero;
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            IconTwinkleHelper.FlashIcon(false);
            IconTwinkleHelper.FlashWindow(false);
            foreach (WechatTabItemModel tab in Tabs)
            {
                tab.IsBlinking = false;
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
        /// The account prompt, with one account per saved login folder.
        /// </summary>
        private async void AccountLogin_Click(object sender, RoutedEventArgs e)
        {
            bool isWechat3x = GlobalConfig.CurrentWechatVersion.Equals("wechat");
            string root = isWechat3x ? WechatConfigPath.LoginConfigDataPath_3x : WechatConfigPath.LoginConfigDataPath_4x;
            var accounts = new ObservableCollection<WechatAccountInfoModel>();
            foreach (string folder in Directory.Exists(root) ? Directory.GetDirectories(root) : Array.Empty<string>())
            {
                string wxId = Path.GetFileName(folder);
                accounts.Add(isWechat3x ? new WechatAccountInfoModel { WxId = wxId } : await Wechat4xConfigHelper.GetLastLoginUserInfo(folder, wxId));
            }
            var viewModel = new WechatAccountInfoViewModel { WechatAccountInfoModels = accounts };
            var prompt = new WechatAccountInfoWindow(viewModel);
            viewModel.UserControlValueChanged += (param, chosen) =>
            {
                prompt.Close();
                if (param == WindowClosedParam.AddNewAccount)
                {
                    StartWechat(null);
                }
                else if (param == WindowClosedParam.Login)
                {
                    chosen.ForEach(StartWechat);
                }
            };
            prompt.ShowDialog();
        }

        /// <summary>
        /// Starts WeChat for the account, or for a new one when null, with a tab while it runs.
        /// </summary>
        private async void StartWechat(WechatAccountInfoModel account)
        {
            if (!File.Exists(GlobalConfig.WechatExePath))
            {
                new ScriptTipWindow("未找到已安装的微信").ShowDialog();
                return;
            }
            Process process = Process.Start(GlobalConfig.WechatExePath);
            int processId = process.Id;
            var tab = new WechatTabItemModel
            {
                WxId = account?.WxId,
                Title = account?.NickName ?? account?.WxId ?? "新账号",
                HeadImagePath = account?.HeadImage,
                IsLogin = account != null,
                Tag = processId
            };
            Tabs.Add(tab);
            IntPtr hwnd = IntPtr.Zero;
            process.EnableRaisingEvents = true;
            process.Exited += (s, e) => Dispatcher.Invoke(() =>
            {
                IconTwinkleHelper.RemoveMonitorWindow(processId, hwnd);
                Tabs.Remove(tab);
            });
            while (hwnd == IntPtr.Zero && !process.HasExited)
            {
                await Task.Delay(500);
                process.Refresh();
                hwnd = process.MainWindowHandle;
            }
            if (hwnd != IntPtr.Zero)
            {
                IconTwinkleHelper.AddMonitorWindow(processId, hwnd);
            }
        }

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
