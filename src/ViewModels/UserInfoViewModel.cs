using CommunityToolkit.Mvvm.Input;
using Netpower.AppBase;
using Netpower.AppBase.Account.ViewModels;
using Netpower.AppBase.Common;
using Netpower.Models.App;
using System.Windows;
using WeChatMultiFusion.Analysis;
using WeChatMultiFusion.Models;
using WeChatMultiFusion.Views;
using CommunityToolkit.Mvvm.Messaging;
using WeChatMultiFusion.Analysis.EnumEntity;
using WeChatMultiFusion.MessagerHandles;
using System;
using System.Threading.Tasks;

namespace WeChatMultiFusion.ViewModels
{
    public partial class UserInfoViewModel : LoginWindowVm
    {
        private bool _isMicrosoft;

        public UserInfoViewModel()
        {
            // Read once at construction; a later platform change would not update this flag.
            IsMicrosoft = AppManager.Current.AppInfo.Platform == Netpower.Models.App.PublishPlatform.Microsoft;
        }

        /// <summary>
        /// 标识当前是谁版产品
        /// </summary>
        public bool IsMicrosoft
        {
            get => _isMicrosoft;
            // The name string must match the property name, or bindings miss the change
            // notification.
            set => SetValue(ref _isMicrosoft, value, "IsMicrosoft");
        }


        [RelayCommand]
        public void LoginOut()
        {
            // Not awaited: the command returns before logout completes.
            AppManager.Current.Account.LogoutAsync();
        }

        /// <summary>
        /// 打开商城
        /// </summary>
        [RelayCommand]
        public void OpenVip()
        {
            AnalysisReportHelper.Report_OpenVipPage("个人中心点击", "");
            AppManager.Current.Payment.OpenGoodsWindow(Application.Current.MainWindow, null);
        }

        [RelayCommand]
        public async Task Refresh()
        {
            // Awaited, so the generated async command stays busy and rejects repeat runs until the
            // update finishes.
            await AppManager.Current.Account.UpdateUserAsync();
        }
        /// <summary>
        /// 登录
        /// </summary>
        [RelayCommand]
        public void Login()
        {
            AccountManagerEx.TryLoginAsync(AppManager.Current.Account, null);
        }
    }
}
