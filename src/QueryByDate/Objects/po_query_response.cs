/*
 * Holds a query reply: an error code and an error reason, each starting as an empty string, plus a
 * Payments object created up front. Callers can therefore read payments.payment as a list without
 * null checks, even before anything fills it.
 */
using Po.Requests.Abstract;
using System.ComponentModel.Design;
using Po.Requests.QueryByDate.Objects;

#region Querybydata
namespace Po.Requests.QueryByDate.Objects
{
    public class po_query_response : XmlNodeBase
    {
        string _po_error_code = "";
        string _po_error_reason = "";
        Payments _payments = new Payments();

        public string po_error_code
        {
            get
            {
                return _po_error_code;
            }
            set
            {
                _po_error_code = value;
            }
        }

        public string po_error_reason
        {
            get
            {
                return _po_error_reason;
            }
            set
            {
                _po_error_reason = value;
            }
        }

        public Payments payments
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
