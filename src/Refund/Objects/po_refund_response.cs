using Po.Requests.Abstract;

namespace Po.Requests.Refund.Objects
{
    /// <summary>
    /// Raspuns po_refund_response
    /// </summary>
    public class po_refund_response : XmlNodeBase
    {
    }
}
