/*
 * Receives the decrypted authorization reply: Authorization.Response(XmlNode) creates one and
 * fills it through FromXml. Each string field starts as an empty string and promotionid starts as
 * 0, so a value that is never assigned reads as "" or 0 rather than null. The nested shipping_info
 * and customer_info start as fresh instances.
 */
using Po.Requests.Abstract;
using System.ComponentModel.Design;
using Po.Requests.Authorization.Objects;

namespace Po.Requests.Authorization.Objects
{
    public class po_auth_response : XmlNodeBase
    {
        /// <summary>
        /// These fields share their names with the request's fields but are all kept as strings,
        /// including f_action, which the request types as an int.
        /// </summary>
        string _f_login = "";
        string _f_website = "";
        string _f_test_request = "";
        string _f_timestamp = "";
        string _f_order_number = "";
        string _f_action = "";
        string _f_amount = "";
        string _f_currency = "";
        /// <summary>
        /// Codes, reason text, auth code, action code and transaction id are kept as raw text;
        /// nothing in these classes interprets them.
        /// </summary>
        string _x_response_code = "";
        string _x_response_reason_code = "";
        string _x_response_reason_text = "";
        string _x_auth_code = "";
        string _x_action_code = "";
        string _x_trans_id = "";
        /// <summary>
        /// The only numeric field; its default of 0 cannot be told apart from a 0 that was actually
        /// assigned.
        /// </summary>
        int _promotionid = 0;
		
		
		
		/// <summary>
		/// Creating the nested objects here means a read such as customer_info.contact.f_email
		/// never meets a null parent, unless a setter has assigned null.
		/// </summary>
		shipping_info _shipping_info = new shipping_info();
        customer_info _customer_info = new customer_info();
		
        public string f_login
        {
            get
            {
                return _f_login;
            }
            set
            {
                _f_login = value;
            }
        }

        public string f_website
        {
            get
            {
                return _f_website;
            }
            set
            {
                _f_website = value;
            }
        }

        public string f_test_request
        {
            get
            {
                return _f_test_request;
            }
            set
            {
                _f_test_request = value;
            }
        }

        public string f_timestamp
        {
            get
            {
                return _f_timestamp;
            }
            set
            {
                _f_timestamp = value;
            }
        }

        public string f_order_number
        {
            get
            {
                return _f_order_number;
            }
            set
            {
                _f_order_number = value;
            }
        }

        public string f_action
        {
            get
            {
                return _f_action;
            }
            set
            {
                _f_action = value;
            }
        }

        public string f_amount
        {
            get
            {
                return _f_amount;
            }
            set
            {
                _f_amount = value;
            }
        }

        public string f_currency
        {
            get
            {
                return _f_currency;
            }
            set
            {
                _f_currency = value;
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

        public string x_response_reason_code
        {
            get
            {
                return _x_response_reason_code;
            }
            set
            {
                _x_response_reason_code = value;
            }
        }

        public string x_response_reason_text
        {
            get
            {
                return _x_response_reason_text;
            }
            set
            {
                _x_response_reason_text = value;
            }
        }

        public string x_auth_code
        {
            get
            {
                return _x_auth_code;
            }
            set
            {
                _x_auth_code = value;
            }
        }

        public string x_action_code
        {
            get
            {
                return _x_action_code;
            }
            set
            {
                _x_action_code = value;
            }
        }

        /// <summary>
        /// The same x_trans_id name appears on CancelRecurrence and as an argument of
        /// Itsn.ItsnResponse, so this value can be passed on to either of them as text.
        /// </summary>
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

        public int promotionid
        {
            get
            {
                return _promotionid;
            }
            set
            {
                _promotionid = value;
            }
        }
		
        public shipping_info shipping_info
        {
            get
            {
                return _shipping_info;
            }
            set
            {
                _shipping_info = value;
            }
        }

        public customer_info customer_info
        {
            get
            {
                return _customer_info;
            }
            set
            {
                _customer_info = value;
            }
        }
		
    }
}
