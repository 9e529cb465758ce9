/*
 * These tests cover the receiving side, with no gateway and no network. Merchant.Encrypt plays the
 * gateway: it puts the XML under a fresh AES key with IvItsn and puts that key under the
 * merchant's RSA public key. Each test hands both strings to a request's Response, or first to
 * SoapResponse, and casts the result to the type it expects. Failures surface as a plain
 * Exception, whose message the tests check.
 */
using System;
using System.Xml;
using Po.Requests.Authorization;
using Po.Requests.Authorization.Objects;
using Po.Requests.AuthorizationToken;
using Po.Requests.AuthorizationToken.Objects;
using Po.Requests.Itsn;
using Po.Requests.Itsn.Objects;
using Xunit;

namespace Po.Tests
{
    public class ResponseTests
    {
        [Fact]
        public void Authorization_response_decrypts_relay_message_with_nested_customer()
        {
            // The nested customer_info/contact/f_email element checks that nested XML is mapped
            // onto the nested objects of the response.
            var (message, key) = Merchant.Encrypt(
                "<po_auth_response><f_order_number>A-17</f_order_number><x_response_code>2</x_response_code><x_trans_id>555</x_trans_id>"
                + "<customer_info><contact><f_email>ana@shop.example</f_email></contact></customer_info></po_auth_response>");

            var response = (po_auth_response)Merchant.Setup(new Authorization()).Response(message, key);

            Assert.Equal("A-17", response.f_order_number);
            Assert.Equal("2", response.x_response_code);
            Assert.Equal("555", response.x_trans_id);
            Assert.Equal("ana@shop.example", response.customer_info.contact.f_email);
        }

        [Fact]
        public void Soap_relay_answer_carries_a_message_that_decrypts()
        {
            var (message, key) = Merchant.Encrypt("<po_auth_response><x_trans_id>556</x_trans_id></po_auth_response>");
            var auth = Merchant.Setup(new Authorization());

            // SoapResponse only unwraps the relay envelope. Its two strings are then fed to
            // Response, and f_relay_message must come back exactly as the hex ciphertext that was
            // put in.
            po_relay_response relay = auth.SoapResponse(
                "<po_relay_response><f_relay_message>" + message + "</f_relay_message><f_crypt_message>" + key + "</f_crypt_message></po_relay_response>");
            var response = (po_auth_response)auth.Response(relay.f_relay_message, relay.f_crypt_message);

            Assert.Equal(message, relay.f_relay_message);
            Assert.Equal("556", response.x_trans_id);
        }

        [Fact]
        public void Token_response_decrypts_relay_message()
        {
            // The message carries the same elements that the gateway stub echoes for a token sale,
            // plus the three reason fields, so it can pass the token response schema.
            var (message, key) = Merchant.Encrypt(
                "<po_auth_by_token_response><f_login>SHOP01</f_login><f_website>shop.example</f_website><f_test_request>1</f_test_request>"
                + "<f_timestamp>2026-12-13T10:00:00+02:00</f_timestamp><f_order_number>T-3</f_order_number><f_action>25</f_action>"
                + "<f_amount>9.99</f_amount><f_currency>RON</f_currency><x_response_code>2</x_response_code>"
                + "<x_response_reason_code>1</x_response_reason_code><x_response_reason_text>Approved</x_response_reason_text></po_auth_by_token_response>");

            var response = (po_auth_by_token_response)Merchant.Setup(new AuthorizationToken()).Response(message, key);

            Assert.Equal("T-3", response.f_order_number);
            Assert.Equal("9.99", response.f_amount);
            Assert.Equal("2", response.x_response_code);
        }

        [Fact]
        public void Itsn_message_decrypts()
        {
            var (message, key) = Merchant.Encrypt(
                "<po_itsn><f_login>SHOP01</f_login><f_website>shop.example</f_website><f_order_number>I-9</f_order_number>"
                + "<f_amount>3.00</f_amount><f_currency>EUR</f_currency><x_trans_id>777</x_trans_id></po_itsn>");

            var itsn = (po_itsn)Merchant.Setup(new Itsn()).Response(message, key);

            Assert.Equal("I-9", itsn.f_order_number);
            Assert.Equal("EUR", itsn.f_currency);
            Assert.Equal("777", itsn.x_trans_id);
        }

        [Fact]
        public void Itsn_reply_is_an_xml_document()
        {
            // ItsnResponse needs no merchant keys. It builds a document that starts with an XML
            // declaration, holds the given response code and transaction id, and adds its own
            // non-empty merchServerStamp.
            XmlDocument reply = new Itsn().ItsnResponse("1", "777");

            Assert.Equal(XmlNodeType.XmlDeclaration, reply.FirstChild.NodeType);
            Assert.Equal("po_itsn_response", reply.DocumentElement.Name);
            Assert.Equal("1", reply.DocumentElement["f_response_code"].InnerText);
            Assert.Equal("777", reply.DocumentElement["x_trans_id"].InnerText);
            Assert.NotEmpty(reply.DocumentElement["merchServerStamp"].InnerText);
        }

        [Fact]
        public void Empty_crypt_message_throws_its_message()
        {
            // "00ff" is readable hex, but the key is empty. The exact text is checked, so the
            // missing key must be reported rather than any failure decrypting the message.
            var error = Assert.Throws<Exception>(() => Merchant.Setup(new Authorization()).Response("00ff", ""));

            Assert.Equal("Decriptare raspuns - nu se primeste [f_crypt_message]", error.Message);
        }

        [Fact]
        public void Message_that_breaks_its_schema_throws_invalid_xml()
        {
            // This decrypts correctly, but with only f_login it does not satisfy the itsn schema,
            // so Response throws with "INVALID XML po_itsn" in its message.
            var (message, key) = Merchant.Encrypt("<po_itsn><f_login>SHOP01</f_login></po_itsn>");

            var error = Assert.Throws<Exception>(() => Merchant.Setup(new Itsn()).Response(message, key));

            Assert.Contains("INVALID XML po_itsn", error.Message);
        }
    }
}
