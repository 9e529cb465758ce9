/*
 * Mirrors an authorization request inside the QueryByDate objects, reusing customer_info,
 * f_order_cart, merchants_fields and transaction_relay_response from the Authorization objects.
 * Every scalar here is a string, including f_action, f_auth_minutes, f_recurring_frequency and
 * f_recurring_expiration_date. Authorization types these as int, int, int? and DateTime?, so
 * readers must parse them themselves.
 */
using Po.Requests.Abstract;
using System.ComponentModel.Design;
using Po.Requests.Authorization.Objects;
using Po.Requests.QueryByDate.Objects;

#region Querybydata
namespace Po.Requests.QueryByDate.Objects
{
    public class po_auth_request : XmlNodeBase
    {
        /// <summary>
        /// The nested objects are created here, so they are never null unless a setter assigns
        /// null.
        /// </summary>
        customer_info _customer_info = new customer_info();
        f_order_cart _f_order_cart = new f_order_cart();        
        merchants_fields _merchants_fields = new merchants_fields();
        transaction_relay_response _transaction_relay_response = new transaction_relay_response();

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
        public string f_action { get; set; }
        public string f_amount { get; set; }
        public string f_currency { get; set; }
        public string f_customer_ip { get; set; }
        public string f_language { get; set; }
        public string f_login { get; set; }

        public f_order_cart f_order_cart
        {
            get
            {
                return _f_order_cart;
            }
            set
            {
                _f_order_cart = value;
            }
        }

        public string f_order_number { get; set; }
        public string f_order_string { get; set; }
        public string f_recurring_expiration_date { get; set; }
        public string f_recurring_frequency { get; set; }
        public string f_sequence { get; set; }
        public string f_test_request { get; set; }
        public string f_timestamp { get; set; }
        public string f_website { get; set; }
        /// <summary>
        /// Exposed publicly here, while Authorization keeps its own merchants_fields instance
        /// private.
        /// </summary>
        public merchants_fields merchants_fields
        {
            get
            {
                return _merchants_fields;
            }
            set
            {
                _merchants_fields = value;
            }
        }

        public transaction_relay_response transaction_relay_response
        {
            get
            {
                return _transaction_relay_response;
            }
            set
            {
                _transaction_relay_response = value;
            }
        }

        public string f_auth_minutes { get; set; }
        public string f_rate { get; set; }
    }
}
#endregion
