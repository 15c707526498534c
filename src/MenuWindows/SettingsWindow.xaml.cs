/*
 * Edits the self-start option: the constructor loads the stored SelfStart flag into the checkbox,
 * and Confirm writes it back to the local store and applies it through SelfStartHelper before
 * closing.
 */
using Netpower.AppBase;
using System.Windows;

namespace WeChatMultiFusion.MenuWindows
{
    /// <summary>
    /// SettingsWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SettingsWindow : Window
    {
        public SettingsWindow()
        {
            this.InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            StoreEx.TryGet(AppManager.Current.DataManager.LocalStore, "SelfStart",out bool selfStart);
            this.SelfStartCB.IsChecked = selfStart;
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            // An indeterminate (null) checkbox skips both saving and applying, so only a definite
            // true or false is stored.
            if (this.SelfStartCB.IsChecked.HasValue)
            {
                StoreEx.TrySet(AppManager.Current.DataManager.LocalStore, "SelfStart", this.SelfStartCB.IsChecked.Value);
                WeChatMultiFusion.Helper.SelfStartHelper.SelfRunning(this.SelfStartCB.IsChecked.Value);
            }

            this.Close();
        }

        private void ReStoreDefault_Click(object sender, RoutedEventArgs e)
        {
          // This only ticks the box; nothing is stored or applied unless Confirm is clicked
          // afterwards.
          this.SelfStartCB.IsChecked = true;
        }
    }
}
