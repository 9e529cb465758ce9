/*
 * Holds three merchant text values (GetQueryString, PostQueryString and SoapTags) as plain
 * settable properties.
 */
using Po.Requests.Abstract;
using System.ComponentModel.Design;

namespace Po.Requests.Authorization.Objects
{
    public class merchants_fields : XmlNodeBase
    {
        public string GetQueryString { get; set; }
        public string PostQueryString { get; set; }
        public string SoapTags { get; set; }
    }
}
