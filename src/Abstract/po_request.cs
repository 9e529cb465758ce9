namespace Po.Requests.Abstract
{
    /// <summary>
    /// Plicul cererii trimise catre PO
    /// </summary>
    public class po_request : XmlNodeBase
    {
        /// <summary>
        /// Cod merchant
        /// </summary>
        public string f_login { get; set; }
        /// <summary>
        /// Mesajul criptat AES
        /// </summary>
        public string f_message { get; set; }
        /// <summary>
        /// Cheia AES criptata RSA
        /// </summary>
        public string f_crypt_message { get; set; }
    }
}
