/*
 * Builds an authorization request and turns the replies to it back into objects. The constructor
 * fills in the schema locations from Po, the node name, the SOAP action, a random sequence and the
 * current timestamp. Callers then set the order, the amount and the nested customer, card holder,
 * shipping, cart and paylink objects. An encrypted reply arrives as a message plus an encrypted
 * key. Response(string, string) decrypts the key with the merchant private key, decrypts the
 * message with that key and the merchant IV, validates the XML and passes the root element to
 * Response(XmlNode), which fills a po_auth_response. SoapResponse instead validates a SOAP reply
 * and maps it onto a po_relay_response.
 */
using System;
using Po.Requests.Abstract;
using System.Xml;
using System.ComponentModel.Design;
using System.Net;
using System.Net.Http;
using Po.Requests.Authorization.Objects;
using CSolution;
using System.Web;

namespace Po.Requests.Authorization
{
    public class Authorization : RequestBase
    {
        #region required params

        public string f_sequence { get; set; }
        public string f_login { get; set; }
        public string f_website { get; set; }
        public string f_test_request { get; set; }
        public string f_timestamp { get; set; }
        /// <summary>
        /// Defaults to 2 in the constructor and is an int here, while CancelRecurrence and the
        /// reply types hold their action as a string.
        /// </summary>
        public int f_action { get; set; }
        public string f_order_number { get; set; }
        public string f_amount { get; set; }
        public string f_currency { get; set; }
        public int f_auth_minutes { get; set; }
        public string f_language { get; set; }
		
		/// <summary>
		/// Each nested object is created up front, so callers can set values such as
		/// customer_info.contact.f_email without allocating anything first. The setters accept any
		/// replacement, null included.
		/// </summary>
		private customer_info _customer_info = new customer_info();
        private card_holder_info _card_holder_info = new card_holder_info();
        private f_order_cart _f_order_cart = new f_order_cart();
        private shipping_info _shipping_info = new shipping_info();
        private transaction_relay_response _transaction_relay_response = new transaction_relay_response();
        private merchants_fields _merchants_fields = new merchants_fields();
        private paylink _paylink = new paylink();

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
        #endregion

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

        public card_holder_info card_holder_info
        {
            get
            {
                return _card_holder_info;
            }
            set
            {
                _card_holder_info = value;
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

        public string tracking_script { get; set; }
        public string f_order_string { get; set; }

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

        public string f_rate { get; set; }
        public string f_customer_ip { get; set; }
        /// <summary>
        /// Both recurrence values are nullable, so a request without recurrence leaves them unset;
        /// the constructor sets them to null explicitly.
        /// </summary>
        public int? f_recurring_frequency { get; set; }
        public DateTime? f_recurring_expiration_date { get; set; }
        public string f_mit_trx_max_amount { get; set; }

        public paylink paylink
        {
            get
            {
                return _paylink;
            }
            set
            {
                _paylink = value;
            }
        }

        public string oauth_payment_token { get; set; }
        public string x_payment_token { get; set; }
        public string f_trx_risk_analysis { get; set; }

        /// <summary>
        /// Sets every default before callers touch the object, and callers may overwrite any of
        /// them afterwards, f_action and f_timestamp included. The timestamp is taken once here, so
        /// it records when the object was built, not when it was sent.
        /// </summary>
        public Authorization()
        {
            ValidationF_MessageSchemaUrl = Po.schemas_authorization_f_message;
            ValidationResponseSchemaUrl = Po.schemas_authorization_response;
            ValidationResponseSchemaUrlAuth = Po.schemas_authorization_url_response;
            ValidationSoapResponseSchemaUrl = Po.schemas_authorization_soap_response;
            f_action = 2;
            XmlNodeName = "po_auth_request";
            SoapAction = "auth-only";
            f_sequence = rand(1, 1000);
            // Gives local time with its offset: a date, a literal T, 24-hour time and an offset
            // such as +02:00, with no fractional seconds.
            f_timestamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
            f_recurring_frequency = null;
            f_recurring_expiration_date = null;
        }
		
		/// <summary>
		/// Returns a random integer as text, from min up to but not including max, so rand(1, 1000)
		/// yields "1" through "999". A new Random is created on each call.
		/// </summary>
		public string rand(int min, int max)
        {
            Random random = new Random();
            return random.Next(min, max).ToString();
        }


        /// <summary>
        /// Last step of Response(string, string): it maps the validated root element onto a new
        /// po_auth_response through FromXml. The result is returned as the base type, so callers
        /// cast it to po_auth_response to read its fields.
        /// </summary>
        protected override XmlNodeBase Response(XmlNode f_relay_message)
        {
            var _po_auth_response = new po_auth_response();
            _po_auth_response.FromXml(_po_auth_response, f_relay_message);
            return _po_auth_response;
        }

        /// <summary>
        /// Both arguments are required; a null or empty one throws before anything is logged or
        /// decrypted.
        /// </summary>
        public override XmlNodeBase Response(string f_relay_message, string f_crypt_message)
        {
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

            // Decryption has two stages, because f_crypt_message carries the key for
            // f_relay_message and must therefore be decrypted first, with the merchant private
            // key. A missing private key throws before any decryption starts.
            Security _rsa = new Security();
            _rsa.Algorithm = "rsa";
            _rsa.RsaPrivateKey = merchant_privateKey;
            // Only a mask is logged for the private key and for the decrypted key below.
            Log("merchant_privateKey", "***");
            if (string.IsNullOrEmpty(_rsa.RsaPrivateKey))
                throw new Exception("Completati  Web.config/configuration/po/merchant/privateKey sau Po.merchant_privateKey");

            string rand_aes_key = _rsa.Decrypt(f_crypt_message);
            Log("rand_aes_key", "***");


            // The second decryptor uses the key just recovered together with the merchant IV, with
            // HexEncode switched on. A missing IV throws before the relay message is touched.
            Security _rijndael = new Security();
            _rijndael.Algorithm = "rijndael-128";
            _rijndael.AesKey = rand_aes_key;
            _rijndael.Iv = merchant_ivItsn;
            Log("merchant_ivItsn", merchant_ivItsn);
            _rijndael.HexEncode = true;
            if (string.IsNullOrEmpty(_rijndael.Iv))
                throw new Exception("Completati  Web.config/configuration/po/merchant/ivItsn sau Po.merchant_ivItsn");

            string f_relay_message_decrypt = _rijndael.Decrypt(f_relay_message);

            Log("f_relay_message_decrypt", f_relay_message_decrypt);
            XmlDocument XmlIn = new XmlDocument();
            // The decrypted text goes through removeCdata before parsing, and LoadXml throws on
            // text that is not well-formed XML.
            XmlIn.LoadXml(removeCdata(f_relay_message_decrypt));


            if (string.IsNullOrEmpty(ValidationResponseSchemaUrl))
                throw new Exception("Completati Web.config/configuration/po/schemas/actiune_efectuata/response sau Po.schemas_actiune_response");

            // Validation runs after decryption and parsing and before the success log entry and
            // the mapping step.
            ValidareXML(XmlIn, ValidationResponseSchemaUrl);
            Log("f_relay_message_decrypt_validation", "true");
            return Response(XmlIn.DocumentElement);
        }


        /// <summary>
        /// Parses a SOAP reply string and validates it against ValidationSoapResponseSchemaUrl
        /// through the po_relay_response instance, then fills that same instance from the root
        /// element. Unlike Response(string, string), nothing is decrypted here. The returned object
        /// carries f_relay_message and f_crypt_message, which are the two inputs Response(string,
        /// string) takes.
        /// </summary>
        public po_relay_response SoapResponse(string XmlString)
        {
            XmlDocument f_soap_message = new XmlDocument();
            f_soap_message.LoadXml(removeCdata(XmlString));

            po_relay_response po_relay_response = new po_relay_response();
            po_relay_response.ValidareXML(f_soap_message, ValidationSoapResponseSchemaUrl);
            po_relay_response.FromXml(po_relay_response, f_soap_message.DocumentElement);

            return po_relay_response;
        }
    }
}
