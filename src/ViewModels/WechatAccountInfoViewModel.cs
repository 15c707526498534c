/*
 * Lists accounts with check boxes and reports user choices to a host through
 * UserControlValueChanged, tagging each report with a WindowClosedParam. Removing an account also
 * deletes its folder on disk. WechatAccountInfoModels is not set in the constructor, so it must be
 * assigned before any command runs.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using WeChatMultiFusion.Config;
using WeChatMultiFusion.Configs;
using WeChatMultiFusion.Enums;
using WeChatMultiFusion.Models;

namespace WeChatMultiFusion.ViewModels
{
    public partial class WechatAccountInfoViewModel : ObservableRecipient
    {

        public event Action<WindowClosedParam, List<WechatAccountInfoModel>> UserControlValueChanged;

        [ObservableProperty]
        private bool isAllChecked = true;

        [ObservableProperty]
        private ObservableCollection<WechatAccountInfoModel> wechatAccountInfoModels;

        public WechatAccountInfoViewModel()
        {
        }

        #region 关闭

        [RelayCommand]
        private void Close()
        {
            // Passes every account, checked or not, as a snapshot list.
            UserControlValueChanged?.Invoke(WindowClosedParam.Close, WechatAccountInfoModels.ToList());
        }
        #endregion

        [RelayCommand]
        private void Loaded()
        {
            foreach (WechatAccountInfoModel item in WechatAccountInfoModels)
            {
                // Starts with every account checked, matching the default of isAllChecked.
                item.IsChecked=true;
            }
        }
        [RelayCommand]
        private void Remove(WechatAccountInfoModel model)
        {
            // Deletes the account's folder recursively under the 3x path when the version equals
            // "wechat", otherwise under the 4x path. If the folder is missing, Directory.Delete
            // throws and the item stays in the list.
            if(GlobalConfig.CurrentWechatVersion.Equals("wechat"))
                Directory.Delete(Path.Combine(WechatConfigPath.LoginConfigDataPath_3x, model.WxId),true);
            else
                Directory.Delete(Path.Combine(WechatConfigPath.LoginConfigDataPath_4x, model.WxId), true);
            WechatAccountInfoModels.Remove(model);
        }
        [RelayCommand]
        private void AddNewAccount()
        {
            UserControlValueChanged?.Invoke(WindowClosedParam.AddNewAccount,WechatAccountInfoModels.ToList());
        }

        [RelayCommand]
        private void Login()
        {
            // Only checked accounts are passed on.
            List<WechatAccountInfoModel> wechatAccountInfoModels = WechatAccountInfoModels.Where(w =>(bool) w.IsChecked).ToList();
            UserControlValueChanged?.Invoke(WindowClosedParam.Login, wechatAccountInfoModels);
        }

        [RelayCommand]
        private void AccountCheckedChanged()
        {
            // All returns true for an empty list, so with no accounts IsAllChecked becomes true.
            IsAllChecked = (bool)WechatAccountInfoModels.All(w => w.IsChecked);

        }
        [RelayCommand]
        private void IsAllCheckedClick(bool isAllChecked)
        {
            // The select-all box's value is copied to every account.
            foreach (WechatAccountInfoModel item in WechatAccountInfoModels)
            {
                item.IsChecked = isAllChecked;
            }
        }
    }
}
