/*
 * Describes a payment by a stored token. Its public properties become the encrypted f_message, and
 * the constructor fills the fixed action, node name, SOAP action, schema paths and defaults that
 * RequestBase needs before Request<po_auth_by_token_response>() is called. Relayed replies are
 * decoded by the Response(string, string) override and mapped onto po_auth_by_token_response.
 */
using Po.Requests.AuthorizationToken.Objects;
using Po.Requests.Abstract;
using CSolution;
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml;

namespace Po.Requests.AuthorizationToken
{
    /// <summary>
    /// Tranzactie cu token
    /// </summary>
    /// <example>
    /// Po.Requests.AuthorizationToken.AuthorizationToken request = new Po.Requests.AuthorizationToken.AuthorizationToken
    ///    {
    ///        f_login = Certificates.Login,
    ///        f_amount = "1.00", 
    ///        f_currency = "RON", 
    ///        f_language = "ro", 
    ///        f_order_number = "1", 
    ///        f_order_string = "Nr. comanda 1 pentru shop.example / 2013",
    ///        x_trans_id = 1,
    ///        x_payment_token = "&lt;payment_token&gt;"
    ///    };
    ///    var response = request.Request&lt;Objects.po_auth_by_token_response&gt;();
    ///    string errors = "";
    ///
    ///    if (request.HasError)
    ///    {
    ///        errors = request.GetError().Error;
    ///    }
    /// </example>
    /// <see cref="Objects.po_auth_by_token_response"/>
    public class AuthorizationToken : RequestBase
    {        
        /// <summary>
        /// The shown serialization and validation path does not check these data-annotation
        /// attributes; the message is checked against the XSD in ValidationF_MessageSchemaUrl.
        /// </summary>
        [Required]
        public string f_login { get; set; }
        [Required]
        public string f_website { get; set; }
        [Required]
        [Range(25, 25)]
        public int f_action { get; set; }
        [Required]
        public string f_timestamp{ get; set; }
        [Required]
        [StringLength(250)]
        public string f_order_string { get; set; }
        [Required]
        public string f_order_number { get; set; }
        [Required]
        public long x_trans_id { get; set; }
        [Required]
        [RegularExpression("/d+(/./d{1,2})?")]
        public string f_amount { get; set; }
        [Required]
        [RegularExpression("((R|r)(O|o)(N|n))|((U|u)(S|s)(D|d))|((E|e)(U|u)(R|r))")]
        public string f_currency { get; set; }
        [Required]
        [RegularExpression("((E|e)(N|n))|((R|r)(O|o))|((H|h)(U|u))|((I|i)(T|t))|((F|f)(R|r))|((D|d)(E|e))|((E|e)(S|s))")]
        public string f_language { get; set; }
        /// <summary>
        /// Not marked Required; when null, ToXml leaves the element out.
        /// </summary>
        public string f_customer_ip { get; set; }
        [Required]
        [Range(0, 1)]
        public int f_test_request { get; set; }
        [Required]
        [StringLength(1500)]
        public string x_payment_token { get; set; }

        public AuthorizationToken()
        {
            // The schema locations are copied from the static Po settings at construction, so
            // changing those settings afterwards does not affect an existing object.
            ValidationF_MessageSchemaUrl = Po.schemas_authorization_f_message_token;
            ValidationResponseSchemaUrl = Po.schemas_authorization_response_token;

            // The root element name of f_message, which RequestAsync also compares against
            // "po_auth_request" to pick the reply schema; this value takes the non-auth branch.
            XmlNodeName = "po_payment_sale_by_token";
            SoapAction = "sale-by-token";
            f_action = 25;
            // Taken when the object is built and includes the local offset, such as "+02:00". An
            // object kept for later sends this earlier time.
            f_timestamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");

            f_currency = "RON";
            f_language = "ro";
            // Test mode is on unless the caller sets it to 0.
            f_test_request = 1;
        }
        
        /// <summary>
        /// Fills a new response object from the decrypted root by matching child element names to
        /// its properties.
        /// </summary>
        protected override XmlNodeBase Response(XmlNode f_relay_message)
        {
            po_auth_by_token_response _response = new po_auth_by_token_response();
            _response.FromXml(_response, f_relay_message);
            return _response;
        }

        // Tranzactie cu token 
        public override XmlNodeBase Response(string f_relay_message, string f_crypt_message)
        {
            // Switches the log file, so decoding a reply is logged separately from the request
            // that started it.
            log_action = "authorization_response";

            if (string.IsNullOrEmpty(f_relay_message))
            {
                throw new Exception("Decriptare raspuns - nu se primeste [f_relay_message]");
            }
            if (string.IsNullOrEmpty(f_crypt_message))
            {
                throw new Exception("Decriptare raspuns - nu se primeste [f_crypt_message]");
            }

            Log("f_relay_message", f_relay_message);
            Log("f_crypt_message", f_crypt_message);

            // cheia privata RSA
            CSolution.Security _rsa = new CSolution.Security();
            _rsa.Algorithm = "rsa";
            _rsa.RsaPrivateKey = merchant_privateKey;
            Log("merchant_privateKey", "***");
            if (string.IsNullOrEmpty(_rsa.RsaPrivateKey)) throw new Exception("Completati  Web.config/configuration/po/merchant/privateKey sau Po.merchant_privateKey");

            // decriptare cheie rand_aes_key folosind cheia privata. 
            string rand_aes_key = _rsa.Decrypt(f_crypt_message);
            Log("rand_aes_key", "***");

            // iv_itsn 
            CSolution.Security _rijndael = new CSolution.Security();
            _rijndael.Algorithm = "rijndael-128";
            _rijndael.AesKey = rand_aes_key;
            _rijndael.Iv = merchant_ivItsn;
            Log("merchant_ivItsn", merchant_ivItsn);

            _rijndael.HexEncode = true;
            if (string.IsNullOrEmpty(_rijndael.Iv)) throw new Exception("Completati  Web.config/configuration/po/merchant/ivItsn sau Po.merchant_ivItsn");

            string _relay_message_decrypt = _rijndael.Decrypt(f_relay_message);
            Log("f_relay_message_decrypt", _relay_message_decrypt);

            XmlDocument _relay_message = new XmlDocument();
            // Unlike the base version, a parse failure is not logged before it propagates.
            _relay_message.LoadXml(this.removeCdata(_relay_message_decrypt));
            
            // validare  raspuns             
            if (string.IsNullOrEmpty(ValidationResponseSchemaUrl)) throw new Exception("Completati Web.config/configuration/po/schemas/actiune_efectuata/response sau Po.schemas_actiune_response");
            this.ValidareXML(_relay_message, ValidationResponseSchemaUrl);
            Log("f_relay_message_decrypt_validation", "true");
                        
            // Dispatches to the XmlNode overload above.
            return this.Response(_relay_message.DocumentElement);
        }
    }
}
