/*
 * Each test builds a request through the library, sends it to a Gateway listening on a free
 * loopback port, and checks either the typed answer or the error the request records. xUnit makes
 * a new instance of this class for every test, so each test gets its own gateway, whose Received
 * count starts at zero. The constructor points the static Po.end_point_uri at that gateway, and
 * Dispose closes the listener afterwards. Merchant.Setup fills in the keys and IVs the gateway was
 * started with, which lets the gateway decrypt what the library sends.
 */
using System;
using System.IO;
using System.Xml;
using Po.Requests.Authorization;
using Po.Requests.Authorization.Objects;
using Po.Requests.AuthorizationToken;
using Po.Requests.AuthorizationToken.Objects;
using Po.Requests.CancelRecurrence;
using Po.Requests.CancelRecurrence.Objects;
using PoServer;
using Xunit;

namespace Po.Tests
{
    /// <summary>Requests sent through the library to the stand-in gateway on a free loopback port.</summary>
    public class RequestTests : IDisposable
    {
        /// <summary>
        /// FreePort only probes a port and releases it, and the gateway binds it right after. The
        /// private key and ivAuth passed here must pair with the public key and IV that
        /// Merchant.Setup gives each request.
        /// </summary>
        private readonly Gateway _gateway = new Gateway(Gateway.FreePort(), Merchant.Login, Merchant.PrivateKey, Merchant.IvAuth);

        public RequestTests()
        {
            // The field is static and not per instance, so it is set again for every test; a test
            // that overwrites it affects only itself, because the next constructor resets it.
            Po.end_point_uri = _gateway.Address;
        }

        public void Dispose()
        {
            _gateway.Dispose();
        }

        /// <summary>
        /// Builds an authorization request that is complete apart from what a test removes. The
        /// missing-field test relies on this, so the field it drops is the only thing that can fail
        /// validation.
        /// </summary>
        private static Authorization Order(string number)
        {
            var auth = Merchant.Setup(new Authorization
            {
                f_login = Merchant.Login,
                f_website = "shop.example",
                f_test_request = "1",
                f_order_number = number,
                f_amount = "12.50",
                f_currency = "RON",
                f_language = "ro",
                f_auth_minutes = 20,
            });
            auth.customer_info.contact.f_email = "ana@shop.example";
            auth.customer_info.invoice.f_city = "Cluj";
            auth.f_order_cart.item.Add(new item { prodid = "7", name = "Mug", qty = "1", itemprice = "12.50" });
            auth.transaction_relay_response.f_relay_response_url = "https://shop.example/relay";
            auth.transaction_relay_response.f_relay_method = "PTOR";
            return auth;
        }

        private static CancelRecurrence Cancel()
        {
            return Merchant.Setup(new CancelRecurrence { f_login = Merchant.Login, f_website = "shop.example", f_order_number = "R-1", x_trans_id = "4242" });
        }

        [Fact]
        public void Authorization_returns_redirect_url_for_the_order()
        {
            // The ampersand, space and slash in the order number check the gateway's
            // Uri.EscapeDataString step: "A&B 17/2026" becomes "A%26B%2017%2F2026" in the redirect
            // URL.
            var auth = Order("A&B 17/2026");

            var response = auth.Request<po_auth_url_response>();

            // The message argument is evaluated even when the assert passes, so GetError must
            // return an object here, not null.
            Assert.False(auth.HasError, auth.GetError().Error);
            Assert.Equal("0", response.po_error_code);
            Assert.Equal(_gateway.Address + "pay/" + response.x_trans_id + "/A%26B%2017%2F2026", response.po_redirect_url);
        }

        [Theory]
        [InlineData(false, "8")]
        [InlineData(true, "2")]
        public void Token_sale_echoes_the_request_and_answers_its_code(bool approve, string code)
        {
            // A declined sale answers code 8 and an approved sale answers code 2, which matches
            // the two InlineData rows.
            _gateway.ApproveSales = approve;
            var sale = Merchant.Setup(new AuthorizationToken
            {
                f_login = Merchant.Login,
                f_website = "shop.example",
                f_order_string = "Comanda T-5",
                f_order_number = "T-5",
                x_trans_id = 1,
                f_amount = "9.99",
                x_payment_token = "tok-123",
            });

            var response = sale.Request<po_auth_by_token_response>();

            Assert.False(sale.HasError, sale.GetError().Error);
            // The gateway copies these fields from the decrypted f_message. The test never sets
            // f_action or f_timestamp, so "25" and the timestamp show what the library itself put
            // into the message.
            Assert.Equal(code, response.x_response_code);
            Assert.Equal("T-5", response.f_order_number);
            Assert.Equal("9.99", response.f_amount);
            Assert.Equal("25", response.f_action);
            Assert.Equal(sale.f_timestamp, response.f_timestamp);
            Assert.NotEmpty(response.x_trans_id);
        }

        [Fact]
        public void Cancel_recurrence_returns_the_answer()
        {
            var cancel = Cancel();

            var response = cancel.Request<po_cancel_reccurence_response>();

            Assert.False(cancel.HasError, cancel.GetError().Error);
            Assert.Equal("0", response.po_error_code);
            // "4242" is the x_trans_id from Cancel(), which the gateway returns from the decrypted
            // message.
            Assert.Equal("4242", response.x_trans_id);
            Assert.Equal("2", response.x_response_code);
        }

        [Fact]
        public void Request_as_node_returns_the_answer()
        {
            // Asking for XmlNode returns the answer's root element as it arrived, without mapping
            // it to a typed object.
            XmlNode node = Cancel().Request<XmlNode>();

            Assert.Equal("po_cancel_reccurence_response", node.Name);
            Assert.Equal("4242", node["x_trans_id"].InnerText);
        }

        [Fact]
        public void Missing_required_field_is_an_error_and_nothing_is_sent()
        {
            var auth = Order("A-18");
            // f_website is removed so the library's schema check fails before anything goes out.
            // Received staying at 0 shows that no POST reached this test's gateway.
            auth.f_website = null;

            auth.Request<po_auth_url_response>();

            Assert.True(auth.HasError);
            Assert.Contains("INVALID XML po_auth_request", auth.GetError().Error);
            Assert.Contains("f_website", auth.GetError().Error);
            Assert.Equal(0, _gateway.Received);
        }

        [Fact]
        public void Unknown_merchant_login_comes_back_as_gateway_error()
        {
            var auth = Order("A-19");
            // Only merchant_f_login changes, and the gateway reports it back as "Unknown merchant
            // login". Setting it therefore changes the login in the envelope, not f_login inside
            // the message.
            auth.merchant_f_login = "NOBODY";

            var response = auth.Request<po_auth_url_response>();

            // A gateway refusal still arrives as a valid answer, so HasError stays false and the
            // refusal is read from po_error_code 1 and po_error_reason.
            Assert.False(auth.HasError, auth.GetError().Error);
            Assert.Equal("1", response.po_error_code);
            Assert.Contains("NOBODY", response.po_error_reason);
        }

        [Fact]
        public void Gateway_that_does_not_listen_is_a_communication_error()
        {
            // This probes a new port that nothing listens on, so the connection fails; the gateway
            // started by the constructor keeps running but receives nothing.
            Po.end_point_uri = "http://127.0.0.1:" + Gateway.FreePort() + "/";
            var cancel = Cancel();

            cancel.Request<po_cancel_reccurence_response>();

            Assert.True(cancel.HasError);
            Assert.Contains("Nu am putut comunica cu serverul PO", cancel.GetError().Error);
        }

        [Fact]
        public void Log_is_written_into_log_path()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            var auth = Order("A-20");
            auth.log_path = folder;

            auth.Request<po_auth_url_response>();

            // Exactly one file is expected in the new temporary folder. Its name and its
            // validation line are checked, and the customer's e-mail address must not appear in
            // it.
            string file = Assert.Single(Directory.GetFiles(folder));
            Assert.StartsWith("authorization_po_log_", Path.GetFileName(file));
            string log = File.ReadAllText(file);
            Assert.Contains("response_xml_validation: true", log);
            Assert.DoesNotContain("ana@shop.example", log);
            Directory.Delete(folder, true);
        }
    }
}
