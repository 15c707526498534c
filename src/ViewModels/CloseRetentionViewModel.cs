/*
 * Drives a window that offers goods together with a countdown to the end of the local day and a
 * payment QR code. Each instance owns a DispatcherTimer that fires about every 41 ms and calls
 * CaculateTime, which recomputes the four digit cells and TimeLimit bound by the view.
 * LoadGoodsAsync overrides GoodsWindowVm. It fetches the goods id chosen by GetItemPriceById, sets
 * OrgPrice to Price plus Coupon plus CouponStacking, sets CouponPrice to Price plus
 * CouponStacking, and hands the goods to SelectGoods. LoadQrcodeAsync creates an order for the
 * selected goods and keeps the QR image it returns.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Netpower.AppBase;
using Netpower.AppBase.Pay;
using Netpower.UI.Mvvm;
using WeChatMultiFusion.Config;
using WeChatMultiFusion.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace WeChatMultiFusion.ViewModels;
/// <summary>
/// 关闭挽留弹窗，优惠20元
/// </summary>
public partial class CloseRetentionViewModel : GoodsWindowVm
{

    #region public
    /// <summary>
    /// Converted to decimal and added to the fetched Price when LoadGoodsAsync computes OrgPrice.
    /// </summary>
    private int _coupon = 188;
    public int Coupon
    {
        get { return _coupon; }
        set
        {
            SetValue(ref _coupon, value);
        }
    }
    /// <summary>
    /// Added to both OrgPrice and CouponPrice. With the defaults, OrgPrice sits 208 above Price.
    /// </summary>
    private decimal _couponStacking = 20;
    public decimal CouponStacking
    {
        get { return _couponStacking; }
        set
        {
            SetValue(ref _couponStacking, value);
        }
    }
    /// <summary>
    /// Computed rather than edited: LoadGoodsAsync writes Price plus CouponStacking here. It stays
    /// 0 until goods load, and stays 0 if loading fails.
    /// </summary>
    private decimal _couponPrice;
    public decimal CouponPrice
    {
        get { return _couponPrice; }
        set
        {
            SetValue(ref _couponPrice, value);
        }
    }
    /// <summary>
    /// Visible only until the first tick replaces it with the countdown's hours:minutes:seconds.
    /// </summary>
    private string _timeLimit = "08:33:94";
    public string TimeLimit
    {
        get { return _timeLimit; }
        set
        {
            SetValue(ref _timeLimit, value);
        }
    }

    /// <summary>
    /// The four countdown cells hold "0" until the timer's first tick rewrites them.
    /// </summary>
    private string _firstNum = "0";
    public string FirstNum
    {
        get { return _firstNum; }
        set
        {
            SetValue(ref _firstNum, value);
        }
    }

    private string _secondNum = "0";
    public string SecondNum
    {
        get { return _secondNum; }
        set
        {
            SetValue(ref _secondNum, value);
        }
    }

    private string _thirdNum = "0";
    public string ThirdNum
    {
        get { return _thirdNum; }
        set
        {
            SetValue(ref _thirdNum, value);
        }
    }

    /// <summary>
    /// Holds three-digit milliseconds in the day &lt; 2 branch and two-digit seconds in the other
    /// branch.
    /// </summary>
    private string _fourthNum = "0";
    public string FourthNum
    {
        get { return _fourthNum; }
        set
        {
            SetValue(ref _fourthNum, value);
        }
    }

    /// <summary>
    /// One timer per instance, stopped by StopTimer when the window closes. At 41 ms the fields
    /// update about 24 times a second, which keeps the millisecond digits moving.
    /// </summary>
    private readonly DispatcherTimer _dispatcherTimer = new DispatcherTimer(DispatcherPriority.Render)
    {
        Interval = TimeSpan.FromMilliseconds(41)
    };
    #endregion
    #region command

    /// <summary>
    /// The CommunityToolkit generator exposes this method as a CloseCommand property for binding.
    /// Window?.Close() makes it a no-op when no window is set.
    /// </summary>
    [RelayCommand]
    void Close()
    {
        Window?.Close();
    }
    /// <summary>
    /// Each construction starts this instance's own timer.
    /// </summary>
    public CloseRetentionViewModel()
    {
        // The field-initialized timer binds to the constructing thread's dispatcher, so this
        // object must be created on a thread with a dispatcher loop, in WPF the UI thread, for
        // ticks to arrive.
        _dispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);
        _dispatcherTimer.Start();
    }
    /// <summary>
    /// The view calls this once its window has closed, so the timer no longer holds this view model.
    /// </summary>
    public void StopTimer() => _dispatcherTimer.Stop();
    /// <summary>
    /// Ticks arrive on the dispatcher thread, so the setters reached from here can notify bindings
    /// directly.
    /// </summary>
    private void DispatcherTimer_Tick(object? sender, EventArgs e)
    {
        CaculateTime();
    }

    /// <summary>
    /// The target is 23:59:59 of the local day, and Today is read before Now, so the span is under
    /// a day. Example: at 21:05:10.400 the span is 2:54:48.600, giving cells "02", "54", "48",
    /// "600" and TimeLimit "02:54:48".
    /// </summary>
    private void CaculateTime()
    {
        var TomorrowStart = DateTime.Today.Add(new TimeSpan(23, 59, 59));
        var nowTime = DateTime.Now;
        var cha = TomorrowStart - nowTime;
        // In the final second before midnight the countdown stays at zero.
        cha = cha < TimeSpan.Zero ? TimeSpan.Zero : cha;

        int day = cha.Days;
        int hour = cha.Hours;
        int minute = cha.Minutes;
        int sec = cha.Seconds;
        int millisecond = cha.Milliseconds;
        if (day < 2)
        {
            // Adds whole days to the hours, so 1 day 3 hours would display as 27.
            hour += day * 24;
            FirstNum = string.Format("{0:D2}", hour);
            SecondNum = string.Format("{0:D2}", minute);
            ThirdNum = string.Format("{0:D2}", sec);
            FourthNum = string.Format("{0:D3}", millisecond);
            TimeLimit = FirstNum + ":" + SecondNum + ":" + ThirdNum;
        }
        else
        {
            // Here the cells read days, hours, minutes and seconds, all two digits, with no
            // millisecond cell.
            FirstNum = string.Format("{0:D2}", day);
            SecondNum = string.Format("{0:D2}", hour);
            ThirdNum = string.Format("{0:D2}", minute);
            FourthNum = string.Format("{0:D2}", sec);
            TimeLimit = FirstNum + ":" + SecondNum + ":" + ThirdNum;
        }
    }


    #endregion

    #region override

    protected override async Task LoadGoodsAsync()
    {
        // Returns early in the designer, so no payment service call is made there.
        if (Netpower.UI.Mvvm.UIVm.IsInDesignMode)
        {
            return;
        }

        IsGoodsLoading = true;

        try
        {
            // At most one id is requested, so only the first returned goods is used.
            Netpower.Models.App.GoodsInfo[] goods = await Netpower.AppBase.AppManager.Current.Payment.GetGoodsByIdsAsync(GetItemPriceById());
            var tmpGoods = goods?.FirstOrDefault();
            // If the lookup returns nothing, tmpGoods is null and this line throws. The empty
            // catch then absorbs it, no goods are selected and CouponPrice keeps its old value.
            tmpGoods.OrgPrice = tmpGoods.Price + Coupon;
            tmpGoods.OrgPrice += CouponStacking;
            // With a Price of 99, CouponPrice is 119 and OrgPrice is 99 + 188 + 20 = 307.
            CouponPrice = tmpGoods.Price + CouponStacking;
            SelectGoods(tmpGoods);
        }
        catch
        {

        }
        finally
        {
            // Runs in every case, so the loading flag always drops after the attempt.
            IsGoodsLoading = false;
        }
    }

    /// <summary>
    /// 生成支付二维码
    /// </summary>
    /// <returns></returns>
    protected override async Task LoadQrcodeAsync()
    {
        // Proceeds only for a logged-in user in QR pay mode whose selected goods carry a non-blank
        // id. Otherwise nothing changes.
        if (AppManager.Current.Account.IsLogin == true && IsQrcodePayMode == true && string.IsNullOrWhiteSpace(SelectedGoods?.Id) == false)
        {
            IsQrcodeLoading = true;
            QrcodeError = false;

            try
            {
                OrderInfo orderInfo = new OrderInfo();

                // The platform here comes from AppInfo, whereas the goods id was picked from
                // AppStartupConfig.Platform.
                if (AppManager.Current.AppInfo.Platform == Netpower.Models.App.PublishPlatform.WeChatMultiFusionMini)
                {
                    orderInfo.GoodsId = SelectedGoods.Id;

                    // The pay type depends on the account type: Vip1 uses MiniProgram, Svip uses
                    // MiniProgramJD, and every other type uses Alipay.
                    if (AppManager.Current.Account.User.AccountType == Netpower.Models.App.AccountType.Vip1)
                    {
                        orderInfo.PayType = Netpower.Models.App.PayType.MiniProgram;
                    }
                    else if (AppManager.Current.Account.User.AccountType == Netpower.Models.App.AccountType.Svip)
                    {
                        orderInfo.PayType = Netpower.Models.App.PayType.MiniProgramJD;
                    }
                    else
                    {
                        orderInfo.PayType = Netpower.Models.App.PayType.Alipay;
                    }
                }
                else
                {
                    orderInfo.GoodsId = SelectedGoods.Id;
                    // On other platforms the pay type is the one the user selected, held in
                    // SelectedPayTypeInfo.
                    orderInfo.PayType = SelectedPayTypeInfo.PayType;
                }


                // The window travels with the order request. Any exception, including a null
                // response, lands in the catch, which clears the image and sets QrcodeError.
                ResponseOrder response = await AppManager.Current.Payment.CreateQrcodeOrderAsync(orderInfo, Window);
                QrcodeImage = response.QrcodeImage;
            }
            catch
            {
                QrcodeImage = null;
                QrcodeError = true;
            }

            // Reached on both paths, because the catch handles every exception.
            IsQrcodeLoading = false;
        }
    }
    #endregion
    /// <summary>
    /// 获取产品列表
    /// </summary>
    /// <returns></returns>
    private string[] GetItemPriceById()
    {
        // Maps the startup platform to a single goods id, or to none. Three platforms choose
        // between two ids by A/B test role "a", and an unlisted platform returns an empty array.
        List<string> ids = new List<string>();
        switch (AppStartupConfig.Platform)
        {
            case Netpower.Models.App.PublishPlatform.WeChatJD:
                ids = new List<string>() { "02234" };
                break;
            case Netpower.Models.App.PublishPlatform.MetaERP:
                ids = new List<string>() { "" };
                break;
            case Netpower.Models.App.PublishPlatform.WeChatJDIDE:
                ids = new List<string>() { "02229" };
                break;
            case Netpower.Models.App.PublishPlatform.WinMetaERP:
                ids = new List<string>() { "" };
                break;
            case Netpower.Models.App.PublishPlatform.WeChatMultiFusionMini:
                // Role "a" of this price test receives the first id, and everyone else the second.
                if (AppManager.Current.ABTest.IsRole("PriceTest_0728", "a") == true)
                {
                    ids = new List<string>() { "02200" };
                }
                else
                {
                    ids = new List<string>() { "02512" };
                }
                break;
            case Netpower.Models.App.PublishPlatform.RobotMM:
                ids = new List<string>() { "02224" };
                break;
            case Netpower.Models.App.PublishPlatform.AFR:
                if (AppManager.Current.ABTest.IsRole("PriceTest_0604", "a") == true)
                {
                    ids = new List<string>() { "02205" };
                }
                else
                {
                    ids = new List<string>() { "02266" };
                }
                break;
            case Netpower.Models.App.PublishPlatform.MaidianBOT:
                ids = new List<string>() { "02255" };
                break;
            case Netpower.Models.App.PublishPlatform.MiniWinShop:
                ids = new List<string>() { "02260" };
                break;
            case Netpower.Models.App.PublishPlatform.WinWeChatIDE:
                if (AppManager.Current.ABTest.IsRole("PriceTest_0604", "a") == true)
                {
                    ids = new List<string>() { "02278" };
                }
                else
                {
                    ids = new List<string>() { "02281" };
                }
                break;
            default:
                ids = new List<string>();
                break;
        }

        return ids.ToArray();
    }
}
