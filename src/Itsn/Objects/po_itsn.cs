/*
 * Holds the values read from a decrypted Itsn message: login, website, order number, amount,
 * currency and transaction id. Itsn.Response(XmlNode) fills them through FromXml.
 */
using Po.Requests.Abstract;
using System.ComponentModel.Design;
using Po.Requests.Itsn.Objects;

//raspuns itsn
namespace Po.Requests.Itsn.Objects
{
    public class po_itsn : XmlNodeBase
    {
        #region required params common
        public string f_login { get; set; }
        public string f_website { get; set; }
        public string f_order_number { get; set; }
        public string f_amount { get; set; }
        public string f_currency { get; set; }
        public string x_trans_id { get; set; }
        #endregion
    }
}
