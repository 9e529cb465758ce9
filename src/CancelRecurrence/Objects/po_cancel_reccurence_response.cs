/*
 * Holds the reply to CancelRecurrence: error code, error reason, response code and transaction id.
 * All four start as empty strings, so values that are never set read as "" rather than null.
 * CancelRecurrence.Response(XmlNode) creates an instance and fills it through FromXml.
 */
using Po.Requests.Abstract;

namespace Po.Requests.CancelRecurrence.Objects
{
    public class po_cancel_reccurence_response : XmlNodeBase
    {
        string _po_error_code = "";
        string _po_error_reason = "";
        string _x_response_code = "";
        string _x_trans_id = "";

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

        public string x_response_code
        {
            get
            {
                return _x_response_code;
            }
            set
            {
                _x_response_code = value;
            }
        }

        public string x_trans_id
        {
            get
            {
                return _x_trans_id;
            }
            set
            {
                _x_trans_id = value;
            }
        }
    }
}
