/*
 * Filled by Authorization.SoapResponse; its f_relay_message and f_crypt_message match the two
 * arguments of Response(string, string).
 */
using Po.Requests.Abstract;
using System.ComponentModel.Design;

namespace Po.Requests.Authorization.Objects
{
    public class po_relay_response : XmlNodeBase
    {
        public string f_relay_message { get; set; }
        public string f_crypt_message { get; set; }
        public string merchant_SoapTag { get; set; }
    }
}
