using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Netpower.AppBase;
using System;
using System.Windows;
using System.Windows.Threading;
using WeChatMultiFusion.Analysis;

namespace WeChatMultiFusion.ViewModels
{
    /// <summary>
    /// 福利弹窗vm层
    /// </summary>
    public partial class WelfareViewModel:ObservableRecipient
    {
        #region 属性
        /// <summary>
        /// 窗口
        /// </summary>
        private Window _window;
        /// <summary>
        /// 计时器, one per instance, stopped when the window closes
        /// </summary>
        private readonly DispatcherTimer _dispatcherTimer = new(DispatcherPriority.Render) { Interval = TimeSpan.FromMilliseconds(41) };
        /// <summary>
        /// 限时优惠
        /// </summary>
        [ObservableProperty]
        private string _timeLimit = "08:33:94";

        /// <summary>
        /// 倒计时小时
        /// </summary>
        [ObservableProperty]
        private string _firstNum = "0";
        /// <summary>
        /// 倒计时分
        /// </summary>
        [ObservableProperty]
        private string _secondNum = "0";
        /// <summary>
        /// 倒计时秒
        /// </summary>
        [ObservableProperty]
        private string _thirdNum = "0";
        /// <summary>
        /// 倒计时毫秒
        /// </summary>
        [ObservableProperty]
        private string _fourthNum = "0";
        #endregion

        #region 构造方法
        public WelfareViewModel()
        {
             // Each instance starts its own timer. At 41 ms it ticks about 24 times a second on
             // the UI thread.
             _dispatcherTimer.Tick += DispatcherTimer_Tick;
            _dispatcherTimer.Start();
        }
        #endregion

        #region 命令
        /// <summary>
        /// 窗口加载完成回调
        /// </summary>
        [RelayCommand]
        private void Loaded(Window window)
        {
            // Buy, Close and NotShowAgain use this window, so Loaded must run before any of them.
            _window = window;
            _window.Closed += (s, e) => _dispatcherTimer.Stop();
        }
        /// <summary>
        /// 优惠购买
        /// </summary>
        [RelayCommand]
        private void Buy(string type)
        {
            // The popup closes before the report and purchase window. The report label is the type
            // followed by the fixed suffix.
            _window.Close();
            AnalysisReportHelper.Report_OpenVipPage(type + "窗口点击", "");
            bool isOpen = AppManager.Current.Payment.OpenGoodsWindow(Application.Current.MainWindow, null);
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        [RelayCommand]
        private void Close()
        {
            _window.Close(); 
        }
        /// <summary>
        /// 不再弹窗
        /// </summary>
        [RelayCommand]
        private void NotShowAgain()
        {
            AppManager.Current.DataManager.LocalStore.Set("WelfareShowAgain",false);
            _window.Close();
        }
        #endregion

        #region 方法
        /// <summary>
        /// 计时器 (当天23:59:59减去当前时间)
        /// </summary>
        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            CaculateTime();
        }
        /// <summary>
        /// 计算时间
        /// </summary>
       private void CaculateTime()
        {
            // Counts down to 23:59:59, not midnight; during the final second the span stays at zero.
            DateTime deadLine = DateTime.Today.Add(new TimeSpan(23, 59, 59));
            DateTime nowDate =DateTime.Now;
            TimeSpan ts = deadLine - nowDate;
            ts = ts < TimeSpan.Zero ? TimeSpan.Zero : ts;
            int d = ts.Days;
            int h = ts.Hours;
            int f = ts.Minutes;
            int m = ts.Seconds;
            int s = ts.Milliseconds;
            if (d < 2)
            {
                // Days fold into hours. Example: at 15:20:10.250 this gives 08, 39, 48, 750 and
                // TimeLimit 08:39:48.
                h += d * 24;
                FirstNum = string.Format("{0:D2}", h);
                SecondNum = string.Format("{0:D2}", f);
                ThirdNum = string.Format("{0:D2}", m);
                FourthNum = string.Format("{0:D3}", s);
                TimeLimit = FirstNum + ":" + SecondNum + ":" + ThirdNum;
            }
            else
            {
                FirstNum = string.Format("{0:D2}", d);
                SecondNum = string.Format("{0:D2}", h);
                ThirdNum = string.Format("{0:D2}", f);
                FourthNum = string.Format("{0:D2}", m);
                TimeLimit = FirstNum + ":" + SecondNum + ":" + ThirdNum;
            }
        }
        #endregion
    }
}
