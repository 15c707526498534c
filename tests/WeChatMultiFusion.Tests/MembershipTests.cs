using System.Linq;
using System.Threading.Tasks;
using WeChatMultiFusion.ViewModels;
using Xunit;

namespace WeChatMultiFusion.Tests
{
    public class MembershipTests
    {
        /// <summary>
        /// Runs the goods load that the window starts when it hands itself to the view model.
        /// </summary>
        private class LoadingMicrosoftVipViewModel : MicrosoftVipViewModel
        {
            public Task LoadAsync()
            {
                return LoadGoodsAsync();
            }
        }

        [Fact]
        public async Task MicrosoftVip_LoadsItsThreeGoods_HighestPriceFirst_WithTheFirstSelected()
        {
            var viewModel = new LoadingMicrosoftVipViewModel();

            await viewModel.LoadAsync();

            Assert.Equal(new[] { "9PBVWG0ZXHGR", "9NSK667VJJXX", "9N6405J3JTXS" }, viewModel.GoodsCollection.Select(g => g.Id));
            Assert.Same(viewModel.GoodsCollection[0], viewModel.SelectedGoods);
            Assert.False(viewModel.IsGoodsLoading);
        }

        [Fact]
        public void MicrosoftVip_OpensForAnUnpaidUser()
        {
            Assert.True(new MicrosoftVipViewModel().CanOpen);
        }
    }
}
