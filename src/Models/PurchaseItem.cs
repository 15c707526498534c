/*
 * Adds a time-limited offer flag to goods info and makes items sortable by price.
 */
using Netpower.Models.App;
using System;

namespace WeChatMultiFusion.Models
{
    /// <summary>
    /// 购买详情
    /// </summary>
    public class PurchaseItem:GoodsInfo, IComparable
    {
        /// <summary>
        /// 是否限时优惠
        /// </summary>
        public bool IsTimeLimit { get; set; }

        /// <summary>
        /// Orders items by Price ascending; null or any object that is not a PurchaseItem throws
        /// ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is PurchaseItem purchase)
            {
                return Price.CompareTo(purchase.Price);
            }
            else
                throw new ArgumentException("Object is not a PurchaseItem.", nameof(obj));
        }
    }
}
