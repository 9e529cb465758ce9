/*
 * Models the order cart as a list of items, a list of coupons and one shipping entry. Both lists
 * start empty and shipping starts as a new instance, so callers add entries with item.Add or
 * coupon.Add instead of creating the lists. The setters replace the list object itself.
 */
using Po.Requests.Abstract;
using System.ComponentModel.Design;
using System.Collections.Generic;

namespace Po.Requests.Authorization.Objects
{
    public class f_order_cart : XmlNodeBase
    {
        List<item> _item = new List<item>();
        List<coupon> _coupon = new List<coupon>();
        shipping _shipping = new shipping();

        public List<item> item
        {
            get
            {
                return _item;
            }
            set
            {
                _item = value;
            }
        }

        public List<coupon> coupon
        {
            get
            {
                return _coupon;
            }
            set
            {
                _coupon = value;
            }
        }

        public shipping shipping
        {
            get
            {
                return _shipping;
            }
            set
            {
                _shipping = value;
            }
        }
    }
}
