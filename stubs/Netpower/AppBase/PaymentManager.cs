// Stand-in for the maker's Netpower framework (no registry serves it): billing. No shop is reached: goods
// come from catalog.json beside this file, and nothing is ever paid.
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using Netpower.AppBase.Pay;
using Netpower.Models.App;
using Newtonsoft.Json;
using QRCoder;

namespace Netpower.AppBase
{
    public class PaymentManager
    {
        /// <summary>
        /// The catalog's goods of these ids, in the order asked; unknown ids are left out.
        /// </summary>
        public Task<GoodsInfo[]> GetGoodsByIdsAsync(string[] ids)
        {
            GoodsInfo[] catalog = ReadCatalog();
            return Task.FromResult(ids.Select(id => catalog.FirstOrDefault(g => g.Id == id)).Where(g => g != null).ToArray());
        }

        /// <summary>
        /// A QR code of the order's goods id, pay type and price; the order is never paid.
        /// </summary>
        public Task<ResponseOrder> CreateQrcodeOrderAsync(OrderInfo order, Window owner)
        {
            decimal price = ReadCatalog().First(g => g.Id == order.GoodsId).Price;
            byte[] png = PngByteQRCodeHelper.GetQRCode($"goods={order.GoodsId};pay={order.PayType};price={price}", QRCodeGenerator.ECCLevel.Q, 10);
            var image = BitmapFrame.Create(new MemoryStream(png), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            return Task.FromResult(new ResponseOrder { QrcodeImage = image });
        }

        /// <summary>
        /// Answers not purchased.
        /// </summary>
        public Task<bool> OpenPayWindowAsync(OrderInfo order, Window owner)
        {
            return Task.FromResult(false);
        }

        /// <summary>
        /// Tells the user that the store is not available here; nothing is bought.
        /// </summary>
        public bool OpenGoodsWindow(Window owner, object parameter)
        {
            const string text = "此版本无法打开商城。";
            if (owner == null)
            {
                MessageBox.Show(text);
            }
            else
            {
                MessageBox.Show(owner, text);
            }
            return false;
        }

        private static GoodsInfo[] ReadCatalog()
        {
            using var reader = new StreamReader(typeof(PaymentManager).Assembly.GetManifestResourceStream("Netpower.catalog.json"));
            return JsonConvert.DeserializeObject<GoodsInfo[]>(reader.ReadToEnd());
        }
    }
}
