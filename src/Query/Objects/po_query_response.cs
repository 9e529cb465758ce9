using Po.Requests.Abstract;

namespace Po.Requests.Query.Objects
{
    /// <summary>
    /// Raspuns po_query_response
    /// </summary>
    public class po_query_response : XmlNodeBase
    {
    }
}
