// Stand-in for the maker's Netpower framework (no registry serves it): the order types of billing.
using System.Windows.Media;
using Netpower.Models.App;

namespace Netpower.AppBase.Pay
{
    public class OrderInfo
    {
        public PayType PayType { get; set; }
        public string GoodsId { get; set; }
        public decimal Price { get; set; }
    }

    public class ResponseOrder
    {
        public ImageSource QrcodeImage { get; set; }
    }

    public class PayTypeInfo
    {
        public PayType PayType { get; set; }
    }
}
