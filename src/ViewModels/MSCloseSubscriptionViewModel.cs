/*
 * Loads the goods for one store product id, lists them from highest to lowest price with the first
 * one preselected, and opens a Microsoft payment window for the selected item. The window can be
 * opened only while the current user is not a permanent VIP. LoadGoodsAsync fills GoodsCollection
 * and SelectedGoods, which MicrosoftPay reads, so a purchase needs a loaded selection first.
 */
using Netpower.AppBase;
using Netpower.AppBase.Pay;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace WeChatMultiFusion.ViewModels
{
    public class MSCloseSubscriptionViewModel : GoodsWindowVm
    {
        public ICommand CloseCommand => EnsureCommand(Close);
        public ICommand MicrosoftPayCommand => EnsureCommand(MicrosoftPay);

        /// <summary>
        /// Read from the current account each time it is evaluated, with no caching here.
        /// </summary>
        public override bool CanOpen
        {
            get { return AppManager.Current.Account.User.IsPermanentVip is false; }
        }

        protected override async Task LoadGoodsAsync()
        {
            IsGoodsLoading = true;
            try
            {
                var productInfoList = await AppManager.Current.Payment.GetGoodsByIdsAsync(GetItemPriceById());
                // Sorting by price descending puts the most expensive item first, so prices 30,
                // 10, 20 become 30, 20, 10.
                productInfoList = productInfoList.OrderByDescending(p => p.Price).ToArray();
                GoodsCollection.Clear();
                foreach (var item in productInfoList)
                {
                    GoodsCollection.Add(item);
                }
                // Null when no goods came back, which makes MicrosoftPay do nothing.
                SelectedGoods = GoodsCollection.FirstOrDefault();
            }
            catch
            {
                // Any exception from the fetch or the rebuild is swallowed here and ShowDemoGoods
                // is called, and IsGoodsLoading is still reset afterwards.
                ShowDemoGoods();
            }
            IsGoodsLoading = false;
        }

        /// <summary>
        /// 获取需要查询的码ID
        /// </summary>
        protected string[] GetItemPriceById()
        {
            return new string[] { "9NPZQ8HRZTXN" };
        }

        private void MicrosoftPay()
        {
            // Skips payment when nothing is selected or the selected id is blank.
            if (!string.IsNullOrWhiteSpace(SelectedGoods?.Id))
            {
                var orderInfo = new OrderInfo();
                orderInfo.PayType = Netpower.Models.App.PayType.Microsoft;
                orderInfo.GoodsId = SelectedGoods!.Id;
                orderInfo.Price = SelectedGoods.Price;
                AppManager.Current.Payment.OpenPayWindowAsync(orderInfo, null);
            }
        }

        private void Close()
        {
            // The null-conditional call does nothing if no Window is set.
            Window?.Close();
        }
    }
}
