// Stand-in for the card-payment gateway, a billing service that can't be had here. It is not a
// rebuilt gateway: an HttpListener on 127.0.0.1 that knows one merchant, decrypts each
// <po_request> envelope with CSolution.Security and answers by its SOAPACTION header with a
// plain answer that passes the library's schemas. Sales by token are declined (unpaid) unless
// the caller sets ApproveSales.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using CSolution;

namespace PoServer
{
    public sealed class Gateway : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _login;
        private readonly string _privateKey;
        private readonly string _ivAuth;
        private long _lastTransId = 1000;
        private int _received;

        private static readonly string[] Echoed = { "f_login", "f_website", "f_test_request", "f_timestamp", "f_order_number", "f_action", "f_amount", "f_currency" };

        /// <summary>The address the gateway listens on, ending in "/".</summary>
        public string Address { get; }

        /// <summary>Sales by token are approved (2) instead of declined (8) while this is set.</summary>
        public bool ApproveSales { get; set; }

        /// <summary>How many POSTs the gateway has answered.</summary>
        public int Received => _received;

        public Gateway(int port, string login, string privateKey, string ivAuth)
        {
            _login = login;
            _privateKey = privateKey;
            _ivAuth = ivAuth;
            Address = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(Address);
            _listener.Start();
            Task.Run(Serve);
        }

        /// <summary>A loopback port that is free now.</summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                Interlocked.Increment(ref _received);
                string answer = Answer(context.Request.Headers["SOAPACTION"], body);
                if (answer == null)
                {
                    context.Response.StatusCode = 400;
                }
                else
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                context.Response.Close();
            }
        }

        private string Answer(string action, string body)
        {
            if (action != "auth-only" && action != "sale-by-token" && action != "cancel_recurrence")
            {
                return null;
            }
            XElement message;
            try
            {
                XElement envelope = XElement.Parse(body);
                string login = (string)envelope.Element("f_login");
                if (login != _login)
                {
                    return Error(action, login, "Unknown merchant login: " + login);
                }
                var rsa = new Security { Algorithm = "rsa", RsaPrivateKey = _privateKey };
                var aes = new Security
                {
                    Algorithm = "rijndael-128",
                    AesKey = rsa.Decrypt((string)envelope.Element("f_crypt_message")),
                    Iv = _ivAuth,
                    HexEncode = true,
                };
                message = XElement.Parse(aes.Decrypt((string)envelope.Element("f_message")));
            }
            catch (Exception ex)
            {
                return Error(action, _login, "Cannot decrypt the request: " + ex.Message);
            }

            long transId = Interlocked.Increment(ref _lastTransId);
            if (action == "auth-only")
            {
                string order = (string)message.Element("f_order_number");
                return new XElement("po_auth_url_response",
                    new XElement("po_error_code", 0),
                    new XElement("x_trans_id", transId),
                    new XElement("po_redirect_url", Address + "pay/" + transId + "/" + Uri.EscapeDataString(order ?? ""))).ToString();
            }
            if (action == "sale-by-token")
            {
                var answer = new XElement("po_auth_by_token_response");
                foreach (string name in Echoed)
                {
                    answer.Add(new XElement(name, (string)message.Element(name)));
                }
                answer.Add(
                    new XElement("x_response_code", ApproveSales ? 2 : 8),
                    new XElement("x_response_reason_code", ApproveSales ? 1 : 2),
                    new XElement("x_response_reason_text", ApproveSales ? "Approved" : "Declined"),
                    new XElement("x_trans_id", transId));
                return answer.ToString();
            }
            return new XElement("po_cancel_reccurence_response",
                new XElement("po_error_code", 0),
                new XElement("x_trans_id", (string)message.Element("x_trans_id")),
                new XElement("x_response_code", 2)).ToString();
        }

        private static string Error(string action, string login, string reason)
        {
            if (action == "sale-by-token")
            {
                // the token answer has no po_error_* elements: a declined sale that carries the reason
                var answer = new XElement("po_auth_by_token_response");
                foreach (string name in Echoed)
                {
                    answer.Add(new XElement(name, name == "f_login" ? login : ""));
                }
                answer.Add(
                    new XElement("x_response_code", 8),
                    new XElement("x_response_reason_code", 1),
                    new XElement("x_response_reason_text", reason));
                return answer.ToString();
            }
            string root = action == "auth-only" ? "po_auth_url_response" : "po_cancel_reccurence_response";
            return new XElement(root,
                new XElement("po_error_code", 1),
                new XElement("po_error_reason", reason)).ToString();
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
