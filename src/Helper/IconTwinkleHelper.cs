/*
 * Drives attention cues and tracks monitored windows. FlashWindow and FlashIcon run on the UI
 * thread through a blocking Dispatcher.Invoke. The first flashes the main window's taskbar button
 * through FlashWindowEx, and the second passes the flag to the main window's SetNotifyIcon.
 * AddMonitorWindow and RemoveMonitorWindow share a static map from window handle to process ID.
 * IsWechatLatestVersion decides whether the key is the process's Qt tray message window or the
 * handle passed in, and whether removal looks entries up by process ID or by handle.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using WeChatMultiFusion.Config;
using WeChatMultiFusion.Views;
using Application = System.Windows.Application;

namespace WeChatMultiFusion.Helper
{
    public static class IconTwinkleHelper
    {
        #region Fields
        public static bool IsWechatLatestVersion = false;
        /// <summary>
        /// TryAdd keeps the first process ID recorded for a handle, and a later add with the same
        /// handle is ignored.
        /// </summary>
        public static ConcurrentDictionary<IntPtr, int> _processToMonitorHwndMap = new();
        #endregion
        public static void FlashWindow(bool Flash = true, uint count = uint.MaxValue, uint interval = 500)
        {
            // 需要引用 System.Windows.Interop.WindowInteropHelper来获取窗口
            Application.Current.Dispatcher.Invoke(() =>
            {
                var mainWindow = Application.Current.MainWindow as MainWindow;
                var window = new WindowInteropHelper(mainWindow);
                Win32API.FLASHWINFO fInfo = new Win32API.FLASHWINFO
                {
                    //闪烁的目标窗口的句柄，就是window的hWnd
                    hwnd = window.Handle,
                    //闪烁的种类，FLASHW_TRAY 表示任务栏闪烁
                    dwFlags = Win32API.FLASHW_TRAY,
                    // 闪烁窗口的次数，uint最大值表示一直闪烁
                    uCount = count,
                    //闪烁的间隔毫秒数，默认0.5s；为0时使用系统默认的光标闪烁频率
                    dwTimeout = interval
                };
                // Passing false replaces the tray flag with FLASHW_STOP, which ends flashing and
                // restores the window to its original state.
                if (!Flash)
                {
                    fInfo.dwFlags = Win32API.FLASHW_STOP;
                }
                // FlashWindowEx needs cbSize to hold the structure's marshaled size, so it is
                // filled in after the initializer.
                fInfo.cbSize = Convert.ToUInt32(Marshal.SizeOf(fInfo));
                Win32API.FlashWindowEx(ref fInfo);
            });
        }

        public static void FlashIcon(bool Flash = true)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                var mainWindow = Application.Current.MainWindow as MainWindow;
                mainWindow!.SetNotifyIcon(Flash);
            });
        }
        /// <summary>
        /// 添加监控窗口句柄，自动识别v4.1.1的系统托盘类
        /// </summary>
        /// <param name="processId">进程ID</param>
        /// <param name="hWnd">窗口句柄</param>
        public static void AddMonitorWindow(int processId, nint hWnd)
        {
            var targetHWnd = IntPtr.Zero;
            if (IsWechatLatestVersion)
            {
                // 4.0版本
                targetHWnd = FindQtTrayWindowByProcessId(processId);
                // If the process has no tray window of that class, the handle passed in is used
                // instead.
                if (targetHWnd == IntPtr.Zero)
                {
                    targetHWnd = hWnd;
                }
            }
            else
            {
                targetHWnd = hWnd;
            }
            if (targetHWnd != IntPtr.Zero)
            {
                _processToMonitorHwndMap.TryAdd(targetHWnd, processId);
            }
        }
        /// <summary>
        /// 移除监控窗口句柄
        /// </summary>
        /// <param name="processId">进程ID</param>
        public static void RemoveMonitorWindow(int processId, nint hwnd)
        {
            var hWnd = IntPtr.Zero;
            // 自动识别4.0版本
            if (IsWechatLatestVersion)
            {
                // In this mode the hwnd argument is ignored: the first entry whose value matches
                // processId is removed, one entry per call.
                foreach (var item in _processToMonitorHwndMap)
                {
                    if (item.Value == processId)
                    {
                        hWnd = item.Key;
                        break;
                    }
                }
            }
            else
            {
                // Otherwise only the given handle is removed, and processId is not consulted.
                if (_processToMonitorHwndMap.ContainsKey(hwnd))
                {
                    hWnd = hwnd;
                }
            }
            if (hWnd != IntPtr.Zero)
            {
                _processToMonitorHwndMap.TryRemove(hWnd, out _);
            }
        }


        /// <summary>
        /// qt内部了托盘窗口，4.0以上使用 Qt51514WxTrayIconMessageWindowClass 绑定窗口进程与托盘窗口类
        /// </summary>
        /// <param name="targetProcessId"></param>
        /// <returns></returns>
        private static IntPtr FindQtTrayWindowByProcessId(int targetProcessId)
        {
            var hWnd = IntPtr.Zero;
            // Passing the previous result as the child-after handle walks through every top-level
            // window of this class; FindWindowEx returns zero when none are left, which ends the
            // loop.
            do
            {
                hWnd = Win32API.FindWindowEx(IntPtr.Zero, hWnd, "Qt51514WxTrayIconMessageWindowClass", null);
                if (hWnd != IntPtr.Zero)
                {
                    // The owning process ID is compared so that only the target process's tray
                    // window is returned.
                    Win32API.GetWindowThreadProcessId(hWnd, out var pid);
                    if (pid == targetProcessId)
                    {
                        return hWnd;
                    }
                }
            } while (hWnd != IntPtr.Zero);
            return IntPtr.Zero; // 未找到
        }
    }
}
