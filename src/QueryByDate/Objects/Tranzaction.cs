/*
 * Describes one transaction entry in the QueryByDate objects. It holds identity and amount fields
 * as text, five status objects that each pair a timestamp with a code, shipping and card fields,
 * transaction and parent transaction ids, and an authorization request nested in xml_auth_request.
 * Every nested object is created on construction, so a reader can walk down to status_cc.code or
 * xml_auth_request.po_auth_request.f_amount without null checks, unless a setter has assigned
 * null.
 */
using Po.Requests.Abstract;
using System.ComponentModel.Design;
using Po.Requests.QueryByDate.Objects;


#region Querydate
namespace Po.Requests.QueryByDate.Objects
{
    public class Tranzaction : XmlNodeBase
    {
        /// <summary>
        /// The five status fields share one shape, a timestamp plus a code, both defaulting to
        /// empty strings; they are separate classes with identical members.
        /// </summary>
        status_fin1 _status_fin1 = new status_fin1();
        status_fin2 _status_fin2 = new status_fin2();
        status_cc _status_cc = new status_cc();
        status_security _status_security = new status_security();
        status_sc _status_sc = new status_sc();
        xml_auth_request _xml_auth_request = new xml_auth_request();

        public string f_login { get; set; }
        public string f_website { get; set; }
        public string f_test_request { get; set; }
        /// <summary>
        /// The stamp here is named x_time_stamp, unlike the f_timestamp name used by the request
        /// types.
        /// </summary>
        public string x_time_stamp { get; set; }

        public string f_amount { get; set; }
        public string f_currency { get; set; }
        public string x_auth_code { get; set; }
        public string f_ip { get; set; }

        public status_fin1 status_fin1
        {
            get
            {
                return _status_fin1;
            }
            set
            {
                _status_fin1 = value;
            }
        }

        public status_fin2 status_fin2
        {
            get
            {
                return _status_fin2;
            }
            set
            {
                _status_fin2 = value;
            }
        }

        public status_cc status_cc
        {
            get
            {
                return _status_cc;
            }
            set
            {
                _status_cc = value;
            }
        }

        public status_security status_security
        {
            get
            {
                return _status_security;
            }
            set
            {
                _status_security = value;
            }
        }

        public status_sc status_sc
        {
            get
            {
                return _status_sc;
            }
            set
            {
                _status_sc = value;
            }
        }

        public string f_shipping_company { get; set; }
        public string f_awb { get; set; }
        public string f_cc_type { get; set; }
        public string x_trans_id { get; set; }
        public string x_parent_trans_id { get; set; }

        public xml_auth_request xml_auth_request
        {
            get
            {
                return _xml_auth_request;
            }
            set
            {
                _xml_auth_request = value;
            }
        }
    }
}
#endregion
