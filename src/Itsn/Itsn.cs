/*
 * Reads encrypted messages of the Itsn kind and builds the XML reply to them. Response(string,
 * string) takes the relay message and its encrypted key, and decrypts the key with the merchant
 * private key. It then decrypts the message with that key and the merchant IV, and parses and
 * validates the result against the Itsn schema. The root goes to Response(XmlNode), which fills a
 * po_itsn. ItsnResponse builds the answering document from a response code, the current stamp and
 * a transaction id.
 */
using System;
using Po.Requests.Abstract;
using System.Xml;
using System.ComponentModel.Design;
using Po.Requests.Itsn.Objects;
using Po.Requests.Authorization.Objects;
using CSolution;

namespace Po.Requests.Itsn
{
    public class Itsn : RequestBase
    {
        /// <summary>
        /// Sets only the response schema, the timestamp and the node name; f_action, f_login and
        /// the other request fields stay null until callers set them.
        /// </summary>
        public Itsn()
        {
            ValidationResponseSchemaUrl = Po.schemas_itsn;
            f_timestamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
            XmlNodeName = "po_query";
        }


        //pentru xml messages
        protected override XmlNodeBase Response(XmlNode f_relay_message)
        {
            var obj = new po_itsn();
            obj.FromXml(obj, f_relay_message);
            return obj;
        }

        /// <summary>
        /// Follows the same decryption sequence as Authorization.Response(string, string), but uses
        /// a different log_action and logs a parse failure before rethrowing it. Null or empty
        /// arguments throw before any decryption.
        /// </summary>
        public override XmlNodeBase Response(string f_relay_message, string f_crypt_message)
        {
            log_action = "itsn";
            if (string.IsNullOrEmpty(f_relay_message))
            {
                throw new Exception("Decriptare raspuns - nu se primeste [f_itsn_message]");
            }

            if (string.IsNullOrEmpty(f_crypt_message))
            {
                throw new Exception("Decriptare raspuns - nu se primeste [f_crypt_message]");
            }

            Log("f_relay_message", f_relay_message);
            Log("f_crypt_message", f_crypt_message);

            Security _rsa = new Security();
            _rsa.Algorithm = "rsa";
            _rsa.RsaPrivateKey = merchant_privateKey;
            Log("merchant_privateKey", "***");
            if (string.IsNullOrEmpty(_rsa.RsaPrivateKey))
                throw new Exception("Completati  Web.config/configuration/po/merchant/privateKey sau Po.merchant_privateKey");

            // The key has to be recovered before the relay message can be decrypted; only masks
            // are logged for the private key and for this key.
            string rand_aes_key = _rsa.Decrypt(f_crypt_message);
            Log("rand_aes_key", "***");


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
            // A parse failure is logged with its message and then rethrown with a bare throw, so
            // the original exception and its stack trace reach the caller.
            try
            {
                XmlIn.LoadXml(removeCdata(f_relay_message_decrypt));
            }
            catch (Exception ex)
            {
                Log("Error", ex.Message);
                throw;
            }


            if (string.IsNullOrEmpty(ValidationResponseSchemaUrl))
                throw new Exception("Completati Web.config/configuration/po/schemas/actiune_efectuata/response sau Po.schemas_actiune_response");

            ValidareXML(XmlIn, ValidationResponseSchemaUrl);
            Log("f_relay_message_decrypt_validation", "true");
            return Response(XmlIn.DocumentElement);
        }


        /// <summary>
        /// Builds the reply document. A po_itsn_response holds the given code, the transaction id
        /// and the current local time, which overrides the stamp set by its constructor. ToXml
        /// turns that object into a node, and the XML declaration is appended before the node so
        /// that it comes first in the document.
        /// </summary>
        public XmlDocument ItsnResponse(string f_response_code, string x_trans_id)
        {
            po_itsn_response obj = new po_itsn_response();
            obj.f_response_code = f_response_code;
            obj.merchServerStamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
            obj.x_trans_id = x_trans_id;

            XmlDocument xmlDoc = new XmlDocument();
            var Node = obj.ToXml(obj, xmlDoc);
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
            xmlDoc.AppendChild(Node);
            return xmlDoc;
        }

        #region required params common
        public string f_login { get; set; }
        public string f_website { get; set; }
        public string f_action { get; set; }
        public string f_timestamp { get; set; }
        #endregion

        #region params
        public string f_order_number { get; set; }
        public string x_trans_id { get; set; }        
        #endregion


    }
}
