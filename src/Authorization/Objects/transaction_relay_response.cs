/*
 * Holds four text settings, f_relay_response_url, f_relay_method, f_post_declined and
 * f_relay_handshake, each settable with no checks.
 */
using Po.Requests.Abstract;
using System.ComponentModel.Design;

namespace Po.Requests.Authorization.Objects
{
    public class transaction_relay_response : XmlNodeBase
    {
        public string f_relay_response_url { get; set; }
        public string f_relay_method { get; set; }
        public string f_post_declined { get; set; }
        public string f_relay_handshake { get; set; }
    }
}
