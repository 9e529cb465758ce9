using Po.Requests.Abstract;

namespace Po.Requests.Sms.Objects
{
    /// <summary>
    /// Raspuns po_sms_response
    /// </summary>
    public class po_sms_response : XmlNodeBase
    {
    }
}
