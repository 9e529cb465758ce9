/*
 * An order in a query-by-date result: its number and a Tranzaction created up front, so it is
 * non-null until a caller assigns null.
 */
using Po.Requests.Abstract;

#region Querybydata
namespace Po.Requests.QueryByDate.Objects
{
    public class Order : XmlNodeBase
    {
        Tranzaction _tranzaction = new Tranzaction();

        public string f_order_number { get; set; }

        public Tranzaction tranzaction
        {
            get
            {
                return _tranzaction;
            }
            set
            {
                _tranzaction = value;
            }
        }
    }
}
#endregion
