/*
 * Adds one level of nesting between Tranzaction and a QueryByDate po_auth_request. The inner
 * request is created on construction, so xml_auth_request.po_auth_request is never null unless a
 * setter assigns null.
 */
using Po.Requests.Abstract;
using System.ComponentModel.Design;
using Po.Requests.Authorization.Objects;
using Po.Requests.QueryByDate.Objects;


#region Querybydata
namespace Po.Requests.QueryByDate.Objects
{
    public class xml_auth_request : XmlNodeBase
    {
        po_auth_request _po_auth_request = new po_auth_request();

        public po_auth_request po_auth_request
        {
            get
            {
                return _po_auth_request;
            }
            set
            {
                _po_auth_request = value;
            }
        }
    }
}
#endregion
