namespace WeChatMultiFusion.Models
{
    /// <summary>
    /// 产品
    /// </summary>
    public class ProductModel
    {
    }
}
