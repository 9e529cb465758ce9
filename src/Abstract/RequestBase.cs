/*
 * Builds, encrypts, sends and decodes merchant calls to the PO service as an HTTP POST of text/xml
 * with a SOAPACTION header. A subclass supplies its own properties, root node name, schema paths
 * and SOAP action. RequestAsync serializes those properties, validates them, encrypts them under a
 * fresh random key that is itself run through RSA with the merchant public key, posts the envelope
 * to Po.end_point_uri and validates the reply. Request<T> picks a log name, runs RequestAsync and
 * maps the reply onto a typed object. Response(string, string) reverses the scheme for relayed
 * messages using the private key and the ITSN IV, and every step writes through Log.
 */
using Po.Requests.Authorization.Objects;
using Po.Requests.Void.Objects;
using Po.Requests.Settle.Objects;
using Po.Requests.Refund.Objects;
using Po.Requests.Sms.Objects;
using CSolution;
using System;
using System.Xml;
using System.IO;
using System.Net.Http;
using System.Net;
using System.Security.Authentication;
using System.Text;
using System.Xml.Schema;
using System.Net.Http.Headers;
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography;

namespace Po.Requests.Abstract
{    
    /// <summary>
    /// Clasa pentru realizare comunicare cu serviciile PO
    /// </summary>
    public abstract class RequestBase: XmlBase
    {
        #region Publice
        /// <summary>
        /// Calea catre xsd autorizari clasice 
        /// </summary>
        public string ValidationF_MessageSchemaUrl = "";
        /// <summary>
        /// Calea catre xsd raspunsuri tranzactii clasice f_relay_message
        /// </summary>
        public string ValidationResponseSchemaUrl = "";
        /// <summary>
        /// Calea catre xsd raspunsuri tranzactii clasice SOAP
        /// </summary>
        public string ValidationSoapResponseSchemaUrl = "";
        /// <summary>
        /// Calea catre xsd raspunsuri tranzactii cu redirectionare
        /// </summary>
        public string ValidationResponseSchemaUrlAuth = "";

        /// <summary>
        /// Header SOAPACTION
        /// </summary>
        public string SoapAction = "";
        /// <summary>
        /// Nume nod xml
        /// </summary>
        public string XmlNodeName = "";

        /// <summary>
        /// Obiectul de eroare
        /// </summary>
        public po_error _error = new po_error();

        /// <summary>
        /// Cod merchant
        /// </summary>
        public string merchant_f_login = "";
        /// <summary>
        /// Cheie publica profil merchant 
        /// </summary>
        public string merchant_publicKey = "";
        /// <summary>
        /// Cheie privata profil merchant 
        /// </summary>
        public string merchant_privateKey = "";
        /// <summary>
        /// Iv autorizare: merchant 
        /// </summary>
        public string merchant_ivAuth = "";
        /// <summary>
        /// Iv itsn: merchant 
        /// </summary>
        public string merchant_ivItsn = "";
        /// <summary>
        /// Metoda POST/GET 
        /// </summary>
        public string merchant_relay_response_f_relay_method = "";
        /// <summary>
        /// Cale spre pagina de primire raspuns merchant 
        /// </summary>
        public string merchant_relay_response_f_relay_response_url = "";
        /// <summary>
        /// Caleu page merchant afisare post decline 
        /// </summary>
        public string merchant_relay_response_f_post_declined = "";
        /// <summary>
        /// Cale spre pagina de primire handshake merchant 
        /// </summary>
        public string merchant_relay_response_f_relay_handshake = "";
        
        /// <summary>
        /// Calea unde sunt pastrate log urile
        /// </summary>
        public string log_path = "";
        /// <summary>
        /// Numele actiunii
        /// </summary>
        public string log_action = "";
        #endregion //Publice

        /// <summary>
        /// Set by RequestAsync: false after a validated reply, true when any step threw.
        /// Request&lt;T&gt; skips filling the typed result when it is true. As a field rather than
        /// a property, ToXml never writes it into the message.
        /// </summary>
        public bool HasError = false;
        /// <summary>
        /// Captured once when the object is built, so every Log call of this instance goes to the
        /// same file unless log_action changes in between. Two objects built in the same
        /// millisecond with the same action would share a file name.
        /// </summary>
        public DateTime log_stamp = DateTime.Now;

        /// <summary>
        /// Obtine raspunsul Po de la cerere efectuata
        /// </summary>
        /// <returns>XmlNode</returns>
        protected abstract XmlNodeBase Response(XmlNode f_relay_message);

        /// <summary>
        /// Constructor. 
        /// </summary>
        protected RequestBase()
        { 

        }

        /// <summary>
        /// Metoda virtuala pentru realizarea cererii request
        /// </summary>
        /// <returns>XmlNode</returns>
        public virtual XmlNode RequestAsync()
        {
            // Every exception inside, including the configuration checks, is caught at the end and
            // turned into a po_error node. Callers therefore see failures through HasError and
            // GetError rather than as an exception thrown from here.
            try
            {
                // The same document hosts both the f_message node and, later, the outer request.
                // The f_message node is only created by it and never appended; its text is read
                // back through OuterXml.
                XmlDocument doc = new XmlDocument();
                // Only public properties of the concrete subclass become elements, so the
                // configuration fields of this class are not reflected. When the subclass derives
                // directly from RequestBase, the root element takes its name from XmlNodeName.
                XmlNode f_message_xml = ToXml(this, doc);

                // Checked before anything is encrypted, so a missing schema path stops the call
                // without a network round trip.
                if (string.IsNullOrEmpty(ValidationF_MessageSchemaUrl)) throw new Exception("Completati Web.config/configuration/po/schemas/actiune/f_message sau Po.schemas_actiune_f_message");
                // This overload rebuilds the XML from the current properties into a fresh document
                // and throws on any schema error or warning, which lands in the outer catch.
                ValidareXML(ValidationF_MessageSchemaUrl);
                Log("f_message_xml_validation", "true");
                                
                po_request request = new po_request();

                // A new 16-byte key per call, rendered as 32 lowercase hex characters; for
                // example, bytes 0x0A and 0xFF become "0aff". This text, not the raw bytes, is
                // what both the symmetric step and the RSA step receive.
                string aes_key = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
                Log("aes_key", "***");

                // The envelope's f_login comes from merchant_f_login. It is separate from any
                // f_login property a subclass serializes inside f_message.
                request.f_login = merchant_f_login;                   
                if (string.IsNullOrEmpty(request.f_login) ) throw new Exception("Completati Web.config/configuration/po/merchant/f_login sau Po.merchant_f_login");
                Log("f_login", request.f_login);

                Log("public_key", merchant_publicKey);
                Log("iv_auth", merchant_ivAuth);
                Log("relay_method", merchant_relay_response_f_relay_method);
                Log("relay_response_url", merchant_relay_response_f_relay_response_url); 

                // The payload is encrypted with the per-call key and the merchant authorization
                // IV. The IV check follows the assignment, so an empty IV is reported before
                // Encrypt runs.
                Security _rijndael = new Security();
                _rijndael.Algorithm = "rijndael-128";
                _rijndael.AesKey = aes_key;
                _rijndael.Iv = merchant_ivAuth;
                _rijndael.HexEncode = true;
                if (string.IsNullOrEmpty(_rijndael.Iv))
                {
                    throw new Exception("Completati Web.config/configuration/po/merchant/ivAuth sau Po.merchant_ivAuth");
                }
                Log("f_message_decrypt", "***");
                // Encrypts the OuterXml of the validated f_message node; the result becomes the
                // envelope's f_message text.
                request.f_message = _rijndael.Encrypt(f_message_xml.OuterXml);
                Log("f_message", request.f_message);

                // The hex key text goes through an RSA instance built on merchant_publicKey, and
                // the output becomes f_crypt_message. Response(string, string) mirrors this with
                // merchant_privateKey.
                Security _rsa = new Security();
                _rsa.Algorithm = "rsa";
                _rsa.RsaPublicKey = merchant_publicKey;
                _rsa.logPath = log_path;
                if (string.IsNullOrEmpty(_rsa.RsaPublicKey))
                {
                    throw new Exception("Completati Web.config/configuration/po/merchant/publicKey sau Po.merchant_publicKey");
                }
                Log("publicKey", merchant_publicKey);
                request.f_crypt_message = _rsa.Encrypt(aes_key);
                Log("f_crypt_message", request.f_crypt_message);

                // Built in the same document. The XML declaration is appended first because
                // XmlDocument accepts a declaration only as its first node.
                XmlNode _request = request.ToXml(request, doc);
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
                doc.AppendChild(_request);

                if (string.IsNullOrEmpty(Po.schemas_request))
                {
                    throw new Exception("Completati Web.config/configuration/po/request sau Po.schemas_request");
                }
                // The declaration is the document's first child, so a failure here reports its
                // heading as "INVALID XML xml".
                request.ValidareXML(doc, Po.schemas_request);
                Log("request_url", Po.end_point_uri);
                Log("request_xml", doc.OuterXml);
                Log("request_xml_validation", "true");

                if (string.IsNullOrEmpty(Po.end_point_uri))
                {
                    throw new Exception("Completati Web.config/configuration/po/endpoint_uri  sau Po.end_point_uri");
                }

                // This setting applies to the whole process; SystemDefault leaves the protocol
                // choice to the operating system.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;

                // A new client per call, sending the default credentials of the current security
                // context.
                var client = new HttpClient(new HttpClientHandler() { UseDefaultCredentials = true })
                {
                    BaseAddress = new Uri(Po.end_point_uri), 
                };

                // The headers announce XML, a fixed user agent and the subclass's SoapAction, for
                // example "sale-by-token" for AuthorizationToken.
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("text/xml"));
                client.DefaultRequestHeaders.Add("UserAgent", "TelleTra-SOAP");
                client.DefaultRequestHeaders.Add("SOAPACTION", SoapAction);

                // Stays empty when the server answers with a non-success status, because that case
                // is neither logged nor thrown. Parsing the empty string below then fails and
                // reports "Failed to parse PO response: " with nothing after it.
                string _response = "";
                try
                {
                    var _request_call = new StringContent(doc.OuterXml, Encoding.UTF8, "text/xml");
                    // Blocks on Result until the post completes. Transport failures surface here
                    // and are replaced by a generic message after the details are logged.
                    var _response_call = client.PostAsync(Po.end_point_uri, _request_call).Result;
                    if (_response_call.IsSuccessStatusCode)
                    {
                        var resultContent = _response_call.Content;
                        _response = resultContent.ReadAsStringAsync().Result;
                        Log("response", _response);
                    }
                }
                catch(Exception ex1)
                {
                    Log("comunication_error", ex1.Message);
                    throw new Exception("<strong>ERROR</strong>: Nu am putut comunica cu serverul PO!");
                }

                // CDATA markers are stripped so that wrapped content parses as ordinary element
                // text.
                _response = removeCdata(_response);

                XmlDocument _response_xml = new XmlDocument();
                try
                {
                    _response_xml.LoadXml(_response); 
                }
                catch
                {
                    throw new Exception("Failed to parse PO response: " + _response);
                }
                
                // validare 
                string xsd;
                // The reply schema depends on the request kind. "po_auth_request" calls also need
                // the relay response URL and use the auth reply schema. Every other node name, for
                // instance "po_payment_sale_by_token", is checked against
                // ValidationResponseSchemaUrl.
                if (XmlNodeName == "po_auth_request")
                {
                    if (string.IsNullOrEmpty(merchant_relay_response_f_relay_response_url))
                    {
                        throw new Exception("Completati Web.config/configuration/po/merchant/relay_response/f_relay_response_url sau Po.merchant_relay_response_f_relay_response_url"); 
                    }
                    if (string.IsNullOrEmpty(ValidationResponseSchemaUrlAuth))
                    {
                        throw new Exception("Completati Web.config/configuration/po/authorization/url_response sau Po.schemas_authorization_url_response");
                    }
                    xsd = ValidationResponseSchemaUrlAuth;
                }
                else
                {
                    if (string.IsNullOrEmpty(ValidationResponseSchemaUrl))
                    {
                        throw new Exception("Completati Web.config/configuration/po/actiune/response sau Po.schemas_actiune_response ");
                    }
                    xsd = ValidationResponseSchemaUrl;
                }
                // Any schema error or warning throws into the catch below, so this method reports
                // success only for a reply that passed its schema.
                ValidareXML(_response_xml, xsd);
                Log("response_xml_validation", "true");

                // Reset explicitly because the same object can be reused. _error keeps the text of
                // an earlier failure, so GetError is meaningful only while HasError is true.
                HasError = false;
                return _response_xml.DocumentElement;                
            }
            catch (Exception ex)
            {
                // Every failure ends here, from a missing setting to a schema error or a transport
                // error.
                Log("Eroare", ex.Message);

                HasError = true;

                XmlDocument _doc = new XmlDocument();
                // The message is stored wrapped in CDATA markers as part of the string, so
                // GetError().Error returns, for example, "<![CDATA[Invalid node name]]>".
                _error.Error = string.Format("<![CDATA[{0}]]>", ex.Message);
                return _error.ToXml(_error, _doc);
            }
        }

        /// <summary>
        /// Metoda generica care returneaza o instanta de tip T
        /// </summary>
        /// <typeparam name="T">
        /// po_auth_url_response,
        /// po_query_response, 
        /// po_void_response, 
        /// po_settle_response, 
        /// po_refund_response, 
        /// po_auth_by_token_response, 
        /// po_sms_response, 
        /// po_query_by_dates_response
        /// </typeparam>
        /// <see cref="Authorization.Objects.po_auth_url_response"/>
        /// <see cref="Query.Objects.po_query_response"/>
        /// <see cref="Void.Objects.po_void_response"/>
        /// <see cref="Settle.Objects.po_settle_response"/>
        /// <see cref="Refund.Objects.po_refund_response"/>
        /// <see cref="AuthorizationToken.Objects.po_auth_by_token_response"/>
        /// <see cref="Sms.Objects.po_sms_response"/>
        /// <see cref="QueryByDate.Objects.po_query_response"/>
        /// <returns>instanta de tip T</returns>
        public virtual T Request<T>()
        {
            // Chooses log_action, which becomes the log file prefix. The checks are independent
            // ifs, and each type matches at most one. Types not listed, such as
            // po_auth_by_token_response, leave log_action as it was.
            if (typeof(T) == typeof(po_auth_url_response))
            {
                log_action = "authorization";
            }
            if (typeof(T) == typeof(Query.Objects.po_query_response))
            {
                log_action = "query";
            }
            if (typeof(T) == typeof(po_void_response))
            {
                log_action = "void";
            }
            if (typeof(T) == typeof(po_settle_response))
            {
                log_action = "settle";
            }
            if (typeof(T) == typeof(po_refund_response))
            {
                log_action = "refund";
            }
            if (typeof(T) == typeof(po_sms_response))
            {
                log_action = "sms";
            }
            // QueryByDate has its own po_query_response type, distinct from the one in Query.
            if (typeof(T) == typeof(QueryByDate.Objects.po_query_response))
            {
                log_action = "query-date";
            }
            // Errors do not throw here; they come back as a po_error node, with HasError set.
            XmlNode _response_node = RequestAsync();

            // An exact type comparison: asking for XmlNode returns the root element of the reply,
            // or the po_error node on failure.
            if (typeof(T) == typeof(XmlNode))
            {
                return (T)(object)_response_node;
            }
            else if (typeof(T).BaseType == typeof(XmlNodeBase))
            {
                // Reached only for types whose immediate base is XmlNodeBase; a deeper subclass or
                // any other type falls through to default(T), which is null for classes. T needs a
                // public parameterless constructor. On error, the fresh, unfilled instance is
                // returned, so the caller must check HasError before trusting its fields.
                XmlNodeBase _obj = (XmlNodeBase)Activator.CreateInstance(typeof(T));
                if(!HasError) _obj.FromXml(_obj, _response_node);
                return (T)(object)_obj;
            }
            else
                return default(T);
        }

        /// <summary>
        /// Obtine informatii despre eroare
        /// </summary>
        /// <returns>XmlNodeBase</returns>
        public virtual po_error GetError()
        {
            // Returns the shared error object, whose Error text is updated only on failure.
            return _error;
        }

        /// <summary>
        /// Metoda de primire raspuns de la Po, in cazul tranzactiilor cu raspuns relay_method
        /// </summary>
        /// <param name="f_relay_message">f_relay_message</param>
        /// <param name="f_crypt_message">f_crypt_message</param>
        /// <returns>XmlNode</returns>
        public virtual XmlNodeBase Response(string f_relay_message, string f_crypt_message)
        {
            // Unlike RequestAsync, this path throws its errors to the caller instead of converting
            // them to po_error.
            if (string.IsNullOrEmpty(f_relay_message))
            {
                throw new Exception("Decriptare raspuns - nu se primeste [f_relay_message] sau [f_itsn_message]");
            }
            if (string.IsNullOrEmpty(f_crypt_message))
            {
                throw new Exception("Decriptare raspuns - nu se primeste [f_crypt_message]");
            }
            
            Log("f_relay_message", f_relay_message);
            Log("f_crypt_message", f_crypt_message);

            // cheia privata RSA
            Security _rsa = new Security();
            _rsa.Algorithm = "rsa";
            // Incoming relay messages use the private-key side of the scheme. The RSA step
            // recovers the per-message key from f_crypt_message, and the symmetric step uses the
            // ITSN IV instead of the authorization IV used for outgoing requests.
            _rsa.RsaPrivateKey = merchant_privateKey;
            Log("merchant_privateKey", "***");
            if (string.IsNullOrEmpty(_rsa.RsaPrivateKey)) throw new Exception("Completati  Web.config/configuration/po/merchant/privateKey sau Po.merchant_privateKey");

            // decriptare cheie rand_aes_key folosind cheia privata. 
            string rand_aes_key = _rsa.Decrypt(f_crypt_message);
            Log("rand_aes_key", "***");

            // iv_itsn 
            Security _rijndael = new Security();
            _rijndael.Algorithm = "rijndael-128";
            _rijndael.AesKey = rand_aes_key;
            _rijndael.Iv = merchant_ivItsn;
            Log("merchant_ivItsn", merchant_ivItsn);

            _rijndael.HexEncode = true;
            if (string.IsNullOrEmpty(_rijndael.Iv)) throw new Exception("Completati  Web.config/configuration/po/merchant/ivItsn sau Po.merchant_ivItsn");

            // Decrypts with the recovered key; the plaintext is written to the log in full.
            string _relay_message_decrypt = _rijndael.Decrypt(f_relay_message);
            Log("f_relay_message_decrypt", _relay_message_decrypt);

            XmlDocument _relay_message = new XmlDocument();
            try
            {
                // CDATA markers are removed before parsing. A parse failure is logged and rethrown
                // unchanged.
                _relay_message.LoadXml(this.removeCdata(_relay_message_decrypt));
            }
            catch(Exception ex)
            {
                Log("Error", ex.Message);
                throw;
            }

            // validare  raspuns             
            if (string.IsNullOrEmpty(ValidationResponseSchemaUrl)) throw new Exception("Completati Web.config/configuration/po/schemas/actiune_efectuata/response sau Po.schemas_actiune_response");
            // Relayed replies are checked against ValidationResponseSchemaUrl, not the
            // auth-specific reply schema.
            this.ValidareXML(_relay_message, ValidationResponseSchemaUrl);
            Log("f_relay_message_decrypt_validation", "true");
            
            // Hands the validated root to the subclass's Response(XmlNode), which maps it onto its
            // typed response.
            return this.Response(_relay_message.DocumentElement);
        }

        /// <summary>
        /// Metoda pentru crearea MD5 
        /// </summary>
        /// <param name="input">input</param>
        /// <returns>cheia</returns>
        public string GetMd5Hash(string input)
        {
            // Hashes the UTF-8 bytes of input and writes each of the 16 digest bytes as two
            // lowercase hex digits, giving a 32-character string; a byte 0x0F, for instance,
            // contributes "0f". Null input throws from GetBytes.
            using (MD5 md5Hash = MD5.Create())
            {
                byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
                StringBuilder _response = new StringBuilder();

                for (int i = 0; i < data.Length; i++)
                {
                    _response.Append(data[i].ToString("x2"));
                }

                return _response.ToString();
            }
        }
        /// <summary>
        /// Metoda pentru eliminarea tagului CDATA din raspunsul PO in cazul meso. 
        /// CDATA provoaca erori in procesul de criptare
        /// </summary>
        /// <param name="s">s</param>
        /// <returns>sursa fara tagul CDATA</returns>
        public string removeCdata(string s)
        {
            // Removes every occurrence of both markers anywhere in the string, not only matched
            // pairs; "<a><![CDATA[12]]></a>" becomes "<a>12</a>", and the inner text is kept as it
            // was.
            s = s.Replace("<![CDATA[", "");
            s = s.Replace("]]>", "");
            return s;
        }

        /// <summary>
        /// Metoda pentru crearea fisierelor de logare a comunicarii cu Po
        /// </summary>
        /// <param name="title">titlu log</param>
        /// <param name="log">continut log</param>
        public void Log(string title, string log)
        {
            // Logging is off when log_path is empty. A null path gets past this check, and the
            // exception it causes below is swallowed like any other I/O error.
            if (log_path != "")
            {
                try
                {
                    // For example, log_action "void" gives a name starting "void_po_log_" followed
                    // by log_stamp to the millisecond. A request and a later Response call with a
                    // different log_action therefore write to different files.
                    string logFile = Path.Combine(log_path, log_action + "_po_log_" + log_stamp.ToString("yyyy.MM.dd.HH.mm.ss.fff") + ".txt");
                    // The header is written only when the file is first created.
                    if (!File.Exists(logFile))
                    {
                        // tranzactia noua => log nou  
                        File.AppendAllText(logFile, log_action.ToUpper() + " LOG" + Environment.NewLine);
                        File.AppendAllText(logFile, "--------------------------------------------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
                        File.AppendAllText(logFile, "stamp: " + log_stamp.ToString("dd-MM-yyyy HH:mm:ss:fff") + Environment.NewLine);
                        File.AppendAllText(logFile, "--------------------------------------------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
                    }

                    // Each entry is the title, a colon, the value, then a separator line; every
                    // AppendAllText call opens and closes the file.
                    if (File.Exists(logFile))
                    {
                        // append 
                        File.AppendAllText(logFile, title + ": ");
                        File.AppendAllText(logFile, log + Environment.NewLine);
                        File.AppendAllText(logFile, "--------------------------------------------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
                    }
                }
                catch
                {
                    // cant log
                }
            }
        }
    }
}
