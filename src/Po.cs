using System;
using System.IO;

namespace Po
{
    /// <summary>
    /// Setarile bibliotecii: adresa serviciului PO si caile catre schemele xsd
    /// </summary>
    public class Po
    {
        /// <summary>
        /// Adresa serviciului PO, completata de apelant
        /// </summary>
        public static string end_point_uri;
        /// <summary>
        /// Xsd plic cerere po_request
        /// </summary>
        public static string schemas_request = Path.Combine(AppContext.BaseDirectory, "Schemas", "request.xsd");
        /// <summary>
        /// Xsd f_message autorizare
        /// </summary>
        public static string schemas_authorization_f_message = Path.Combine(AppContext.BaseDirectory, "Schemas", "authorization_f_message.xsd");
        /// <summary>
        /// Xsd raspuns autorizare f_relay_message
        /// </summary>
        public static string schemas_authorization_response = Path.Combine(AppContext.BaseDirectory, "Schemas", "authorization_response.xsd");
        /// <summary>
        /// Xsd raspuns autorizare cu redirectionare
        /// </summary>
        public static string schemas_authorization_url_response = Path.Combine(AppContext.BaseDirectory, "Schemas", "authorization_url_response.xsd");
        /// <summary>
        /// Xsd raspuns autorizare SOAP
        /// </summary>
        public static string schemas_authorization_soap_response = Path.Combine(AppContext.BaseDirectory, "Schemas", "authorization_soap_response.xsd");
        /// <summary>
        /// Xsd f_message tranzactie cu token
        /// </summary>
        public static string schemas_authorization_f_message_token = Path.Combine(AppContext.BaseDirectory, "Schemas", "authorization_f_message_token.xsd");
        /// <summary>
        /// Xsd raspuns tranzactie cu token
        /// </summary>
        public static string schemas_authorization_response_token = Path.Combine(AppContext.BaseDirectory, "Schemas", "authorization_response_token.xsd");
        /// <summary>
        /// Xsd f_message anulare recurenta
        /// </summary>
        public static string schemas_cancel_reccurence_f_message = Path.Combine(AppContext.BaseDirectory, "Schemas", "cancel_reccurence_f_message.xsd");
        /// <summary>
        /// Xsd raspuns anulare recurenta
        /// </summary>
        public static string schemas_cancel_reccurence_response = Path.Combine(AppContext.BaseDirectory, "Schemas", "cancel_reccurence_response.xsd");
        /// <summary>
        /// Xsd mesaj itsn
        /// </summary>
        public static string schemas_itsn = Path.Combine(AppContext.BaseDirectory, "Schemas", "itsn.xsd");
    }
}
