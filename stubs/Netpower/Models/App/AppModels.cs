// Stand-in for the maker's Netpower framework (no registry serves it): the shop and edition types.
namespace Netpower.Models.App
{
    public class GoodsInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// The price before the offer, shown struck through.
        /// </summary>
        public decimal OrgPrice { get; set; }
    }

    public enum PublishPlatform
    {
        GARVIVIO,
        WeChatJD,
        MetaERP,
        WeChatJDIDE,
        WinMetaERP,
        WeChatMultiFusionMini,
        RobotMM,
        AFR,
        MaidianBOT,
        MiniWinShop,
        WinWeChatIDE,
        Microsoft
    }

    public enum PayType
    {
        Alipay,
        MiniProgram,
        MiniProgramJD,
        Microsoft
    }

    public enum AccountType
    {
        Normal,
        Vip1,
        Svip
    }
}
