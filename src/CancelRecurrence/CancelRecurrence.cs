/*
 * Builds a request to cancel a recurrence. The constructor sets the schema locations, the current
 * timestamp, the action "21" as text, the SOAP action and the node name. Callers supply the login,
 * website, order number and transaction id.
 */
using System;
using System.Xml;
using Po.Requests.Abstract;
using System.ComponentModel.Design;
using System.Net.Http;
using Po.Requests.Authorization.Objects;
using Po.Requests.CancelRecurrence.Objects;
using CSolution;


namespace Po.Requests.CancelRecurrence
{
    public class CancelRecurrence : RequestBase
    {
        #region required params

        public string f_login { get; set; }
        public string f_website { get; set; }
        public string f_action { get; set; }
        public string f_timestamp { get; set; }
        #endregion

        #region params

        public string f_order_number { get; set; }
        public string x_trans_id { get; set; }
        #endregion

        public CancelRecurrence()
        {
            ValidationF_MessageSchemaUrl = Po.schemas_cancel_reccurence_f_message;
            ValidationResponseSchemaUrl = Po.schemas_cancel_reccurence_response;
            f_timestamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
            f_action = "21";
            SoapAction = "cancel_recurrence";
            XmlNodeName = "po_cancel_recurrence";
        }

        /// <summary>
        /// Maps the reply's root element onto a new po_cancel_reccurence_response through FromXml.
        /// Callers cast the returned base type to read the error and response fields.
        /// </summary>
        protected override XmlNodeBase Response(XmlNode f_relay_message)
        {
            var _response = new po_cancel_reccurence_response();
            _response.FromXml(_response, f_relay_message);
            return _response;
        }
    }
}
