using Po.Requests.Abstract;

namespace Po.Requests.Void.Objects
{
    /// <summary>
    /// Raspuns po_void_response
    /// </summary>
    public class po_void_response : XmlNodeBase
    {
    }
}
