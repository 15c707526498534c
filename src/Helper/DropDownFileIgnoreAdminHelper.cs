using System;
using System.Text;
using System.Windows;
using System.Windows.Interop;
using WeChatMultiFusion.Config;

namespace WeChatMultiFusion.Helper
{
    /// <summary>
    /// Takes files dropped from Explorer, also while the program runs elevated, when WPF's own drop
    /// is blocked: the drop messages are let through the window's message filter and read the Win32 way.
    /// </summary>
    public class DropDownFileIgnoreAdminHelper<T> where T : Window
    {
        private const int WM_DROPFILES = 0x0233;
        private const int WM_COPYDATA = 0x004A;
        private const int WM_COPYGLOBALDATA = 0x0049;
        private const int MSGFLT_ALLOW = 1;

        private readonly IntPtr _hwnd;

        public DropDownFileIgnoreAdminHelper(T window)
        {
            _hwnd = new WindowInteropHelper(window).EnsureHandle();
            foreach (int message in new[] { WM_DROPFILES, WM_COPYDATA, WM_COPYGLOBALDATA })
            {
                Win32API.ChangeWindowMessageFilterEx(_hwnd, message, MSGFLT_ALLOW, IntPtr.Zero);
            }
            Win32API.DragAcceptFiles(_hwnd, true);
        }

        /// <summary>
        /// Raises the handler with the dropped paths, the window as sender.
        /// </summary>
        public void AddDropDownFileHandler(T window, EventHandler<DropDownEventArgs> handler)
        {
            HwndSource.FromHwnd(_hwnd).AddHook((IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled) =>
            {
                if (msg == WM_DROPFILES)
                {
                    string[] files = new string[Win32API.DragQueryFile(wParam, uint.MaxValue, null, 0)];
                    for (uint i = 0; i < files.Length; i++)
                    {
                        var path = new StringBuilder((int)Win32API.DragQueryFile(wParam, i, null, 0) + 1);
                        Win32API.DragQueryFile(wParam, i, path, (uint)path.Capacity);
                        files[i] = path.ToString();
                    }
                    Win32API.DragFinish(wParam);
                    handler(window, new DropDownEventArgs { Files = files });
                    handled = true;
                }
                return IntPtr.Zero;
            });
        }
    }

    public class DropDownEventArgs : EventArgs
    {
        public string[] Files { get; set; }
    }
}
