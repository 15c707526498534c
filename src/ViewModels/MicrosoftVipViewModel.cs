/*
 * Fetches the goods for three store product ids and shows them from highest to lowest price,
 * preselecting the first one. Either command can then pay for the selected item with the Microsoft
 * pay type or close the window. The window can be opened only while the current user is not a
 * permanent VIP. The payment step depends on LoadGoodsAsync having set SelectedGoods.
 */
using CommunityToolkit.Mvvm.Input;
using Netpower.AppBase;
using Netpower.AppBase.Pay;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace WeChatMultiFusion.ViewModels
{
    public partial class MicrosoftVipViewModel : GoodsWindowVm
    {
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
                // The order of ids in the request does not matter, because the results are sorted
                // by price here, highest first.
                productInfoList = productInfoList.OrderByDescending(p => p.Price).ToArray();
                GoodsCollection.Clear();
                foreach (var item in productInfoList)
                {
                    GoodsCollection.Add(item);
                }
                SelectedGoods = GoodsCollection.FirstOrDefault();
            }
            catch
            {
                // Any failure while fetching or rebuilding the list falls back to ShowDemoGoods,
                // and the loading flag is cleared in both cases.
                ShowDemoGoods();
            }
            IsGoodsLoading = false;
        }

        /// <summary>
        /// 获取需要查询的码ID
        /// </summary>
        protected string[] GetItemPriceById()
        {
            // All three ids are sent in one GetGoodsByIdsAsync call.
            return new string[] { "9N6405J3JTXS", "9NSK667VJJXX", "9PBVWG0ZXHGR" };
        }


        /// <summary>
        /// The toolkit generates a MicrosoftPayCommand property from this parameterless method,
        /// which is why the class is partial.
        /// </summary>
        [RelayCommand]
        private void MicrosoftPay()
        {
            // Without a selected item with a non-blank id, no order is built.
            if (!string.IsNullOrWhiteSpace(SelectedGoods?.Id))
            {
                var orderInfo = new OrderInfo();
                orderInfo.PayType = Netpower.Models.App.PayType.Microsoft;
                orderInfo.GoodsId = SelectedGoods!.Id;
                orderInfo.Price = SelectedGoods.Price;
                AppManager.Current.Payment.OpenPayWindowAsync(orderInfo, null);
            }
        }


        /// <summary>
        /// The toolkit generates CloseCommand from this method, and Close does nothing when Window
        /// is null.
        /// </summary>
        [RelayCommand]
        private void Close()
        {
            Window?.Close();
        }
    }
}
