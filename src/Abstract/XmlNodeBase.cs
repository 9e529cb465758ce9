using System.Xml.Serialization;
using System.Security.Authentication;
using System.Xml.Schema;

namespace Po.Requests.Abstract
{
    /// <summary>
    /// Clasa de baza pentru nodurile comunicarii PO
    /// </summary>
    public abstract class XmlNodeBase : XmlBase
    {
        
    }    
}
