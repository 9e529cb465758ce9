/*
 * Holds a reply that carries an error code, an error reason, a redirect URL and a transaction id.
 * The first three start as empty strings, but x_trans_id is an auto-property and starts as null,
 * so code checking for an absent value must handle both "" and null across these fields.
 */
using Po.Requests.Abstract;
using System.ComponentModel.Design;

namespace Po.Requests.Authorization.Objects
{
    public class po_auth_url_response : XmlNodeBase
    {
        string _po_error_code = "";
        string _po_error_reason = "";
        string _po_redirect_url = "";

        public string x_trans_id { get; set; }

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

        public string po_redirect_url
        {
            get
            {
                return _po_redirect_url;
            }
            set
            {
                _po_redirect_url = value;
            }
        }

    }
}
