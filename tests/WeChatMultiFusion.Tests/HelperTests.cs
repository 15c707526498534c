using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Netpower.Models.App;
using WeChatMultiFusion.Config;
using WeChatMultiFusion.Helper;
using WeChatMultiFusion.Models;
using Xunit;

namespace WeChatMultiFusion.Tests
{
    public class HelperTests
    {
        [Fact]
        public void GetWxid_GivesTheFolderAfterTheSearchedOne_OrEmpty()
        {
            string path = Path.Combine("C:", "Data", "wxid_a", "Msg");

            Assert.Equal("wxid_a", GetWxidHelper.GetWxid(path, "data"));
            Assert.Equal(string.Empty, GetWxidHelper.GetWxid(path, "Files"));
        }

        [Fact]
        public void ProductService_LabelsFollowTheUiLanguage_AndFallBackToEnglish()
        {
            Assert.Equal("开发者", NewProductService("zh-CN").Developer);
            Assert.Equal("Entwickler", NewProductService("de-DE").Developer);
            Assert.Equal("Developer", NewProductService("it-IT").Developer);
        }

        [Fact]
        public void ProductService_GarvivioEdition_GetsTheChineseDeveloperAndNoPolicyAddress()
        {
            AppStartupConfig.Platform = PublishPlatform.GARVIVIO;
            try
            {
                ProductService service = NewProductService("zh-CN");

                Assert.Equal("示例软件有限公司", service.Developer_Value);
                Assert.Equal("", service.PrivacyPolicy_Value);
                Assert.Equal("", service.UserAgreement_Value);
            }
            finally
            {
                AppStartupConfig.Platform = PublishPlatform.WeChatMultiFusionMini;
            }
        }

        [Fact]
        public void PurchaseItems_SortByPrice_AndRefuseOtherTypes()
        {
            var items = new List<PurchaseItem> { new() { Price = 98 }, new() { Price = 18 }, new() { Price = 198 } };

            items.Sort();

            Assert.Equal(new decimal[] { 18, 98, 198 }, items.Select(i => i.Price));
            Assert.Throws<ArgumentException>(() => items[0].CompareTo("98"));
        }

        /// <summary>
        /// A ProductService made under the UI language; its labels are read right after construction.
        /// </summary>
        private static ProductService NewProductService(string language)
        {
            CultureInfo previous = CultureInfo.CurrentUICulture;
            CultureInfo.CurrentUICulture = new CultureInfo(language);
            var service = new ProductService();
            CultureInfo.CurrentUICulture = previous;
            return service;
        }
    }
}
