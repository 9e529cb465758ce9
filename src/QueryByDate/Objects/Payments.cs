/*
 * Wraps the list of Order entries in a query reply; the list starts empty, and the property named
 * payment reads and replaces that list.
 */
using Po.Requests.Abstract;
using System.ComponentModel.Design;
using System.Collections.Generic;
using Po.Requests.QueryByDate.Objects;

#region Querybydata
namespace Po.Requests.QueryByDate.Objects
{
    public class Payments : XmlNodeBase
    {
        List<Order> _payments = new List<Order>();

        public List<Order> payment
        {
            get
            {
                return _payments;
            }
            set
            {
                _payments = value;
            }
        }
    }
}
#endregion
