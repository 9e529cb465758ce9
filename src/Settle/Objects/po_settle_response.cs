using Po.Requests.Abstract;

namespace Po.Requests.Settle.Objects
{
    /// <summary>
    /// Raspuns po_settle_response
    /// </summary>
    public class po_settle_response : XmlNodeBase
    {
    }
}
