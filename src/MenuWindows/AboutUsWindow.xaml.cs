/*
 * Shows the about window as one shared instance owned by the main window. Its buttons open links
 * in the system's default handler, and another button copies a support address to the clipboard.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace WeChatMultiFusion.MenuWindows
{
    /// <summary>
    /// AboutUsWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AboutUsWindow : Window
    {
        static AboutUsWindow _instance;
        /// <summary>
        /// Each read builds a fresh Lazy, but its factory reuses _instance while it is set, so
        /// Value returns the same window until that window closes.
        /// </summary>
        internal static Lazy<AboutUsWindow> Instance => new Lazy<AboutUsWindow>(() => _instance ?? (_instance = new AboutUsWindow()));

        public AboutUsWindow()
        {
            this.InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            // A closed window can't be shown again, so the next Instance makes a new one.
            this.Closed += (s, e) => _instance = null;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            Link(string.Format("{0}{1}", btn.Tag, btn.Content));
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 用浏览器打开网址
        /// </summary>
        /// <param name="url">包含http或https</param>
        public void Link(string url)
        {
            try
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    // UseShellExecute lets the shell open the URL in the default browser; on other
                    // platforms nothing runs, and any exception from the launch is caught and
                    // dropped.
                    Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
                }
            }
            catch (Exception)
            {

            }

        }

        private void Email_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText("windows-support@app-support.example");
        }

    }
}
