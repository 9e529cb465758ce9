/*
 * Pairs the buyer's contact with invoice data, both created on construction so that callers can
 * fill values like invoice.f_cui directly. Authorization, po_auth_response and the QueryByDate
 * po_auth_request each hold one.
 */
using Po.Requests.Abstract;
using System.ComponentModel.Design;

namespace Po.Requests.Authorization.Objects
{
    public class customer_info : XmlNodeBase
    {
        invoice _invoice = new invoice();

        contact _contact = new contact();


        public contact contact
        {
            get
            {
                return _contact;
            }
            set
            {
                _contact = value;
            }
        }



        public invoice invoice
        {
            get
            {
                return _invoice;
            }
            set
            {
                _invoice = value;
            }
        }


    }
}
