using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using WeChatMultiFusion.Config;
using WeChatMultiFusion.Configs;
using WeChatMultiFusion.Enums;
using WeChatMultiFusion.Helper;
using WeChatMultiFusion.Models;
using WeChatMultiFusion.ViewModels;
using Xunit;

namespace WeChatMultiFusion.Tests
{
    public class WechatAccountTests
    {
        private readonly WechatAccountInfoViewModel _prompt = new WechatAccountInfoViewModel
        {
            WechatAccountInfoModels = new ObservableCollection<WechatAccountInfoModel>(
                new[] { "wxid_a", "wxid_b" }.Select(id => new WechatAccountInfoModel { WxId = id }))
        };

        [Fact]
        public void Loaded_TicksEveryAccount()
        {
            _prompt.LoadedCommand.Execute(null);

            Assert.All(_prompt.WechatAccountInfoModels, account => Assert.True(account.IsChecked));
        }

        [Fact]
        public void UntickingAnAccount_ClearsSelectAll()
        {
            _prompt.LoadedCommand.Execute(null);

            _prompt.WechatAccountInfoModels[1].IsChecked = false;
            _prompt.AccountCheckedChangedCommand.Execute(null);

            Assert.False(_prompt.IsAllChecked);
        }

        [Fact]
        public void Login_HandsOnOnlyTheTickedAccounts()
        {
            var handedOn = new List<(WindowClosedParam, List<WechatAccountInfoModel>)>();
            _prompt.UserControlValueChanged += (param, accounts) => handedOn.Add((param, accounts));
            _prompt.LoadedCommand.Execute(null);
            _prompt.WechatAccountInfoModels[0].IsChecked = false;

            _prompt.LoginCommand.Execute(null);

            var (param, accounts) = Assert.Single(handedOn);
            Assert.Equal(WindowClosedParam.Login, param);
            Assert.Equal(new[] { "wxid_b" }, accounts.Select(a => a.WxId));
        }

        [Fact]
        public void Remove_DeletesTheAccountsFolderAndEntry()
        {
            GlobalConfig.CurrentWechatVersion = "weixin";
            string folder = Path.Combine(WechatConfigPath.LoginConfigDataPath_4x, "wxid_a");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "global_config"), "saved login");

            _prompt.RemoveCommand.Execute(_prompt.WechatAccountInfoModels[0]);

            Assert.False(Directory.Exists(folder));
            Assert.Equal(new[] { "wxid_b" }, _prompt.WechatAccountInfoModels.Select(a => a.WxId));
        }

        [Fact]
        public void MonitoredWindows_MapToTheirFirstProcess_UntilRemoved()
        {
            IconTwinkleHelper.IsWechatLatestVersion = false;
            var hwnd = new IntPtr(0x1234);

            IconTwinkleHelper.AddMonitorWindow(100, hwnd);
            IconTwinkleHelper.AddMonitorWindow(200, hwnd);

            Assert.Equal(100, IconTwinkleHelper._processToMonitorHwndMap[hwnd]);
            IconTwinkleHelper.RemoveMonitorWindow(100, hwnd);
            Assert.False(IconTwinkleHelper._processToMonitorHwndMap.ContainsKey(hwnd));
        }
    }
}
