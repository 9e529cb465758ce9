/*
 * Holds the reply to an Itsn message. The constructor stamps merchServerStamp with local time as
 * date, T, time and offset, and Itsn.ItsnResponse sets it again just before building the XML.
 */
using System;
using Po.Requests.Abstract;
using System.ComponentModel.Design;

//raspuns bank itsn -  catre merchant
namespace Po.Requests.Itsn.Objects
{
    public class po_itsn_response : XmlNodeBase
    {     
        #region required params common
        public string f_response_code { get; set; }
        public string merchServerStamp { get; set; }
        public string x_trans_id { get; set; }
        #endregion

    
        public po_itsn_response()
        {
            merchServerStamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
        }        
    }
}
