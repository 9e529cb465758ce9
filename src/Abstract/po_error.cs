namespace Po.Requests.Abstract
{
    /// <summary>
    /// Obiectul de eroare al cererii
    /// </summary>
    public class po_error : XmlNodeBase
    {
        /// <summary>
        /// Mesajul erorii
        /// </summary>
        public string Error { get; set; }
    }
}
