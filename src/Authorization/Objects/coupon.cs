/*
 * Describes a cart coupon: key and workingname are cut to at most 249 characters when assigned,
 * and value, percent, type, scop and vat are stored as given.
 */
using System;
using Po.Requests.Abstract;
using System.ComponentModel.Design;

namespace Po.Requests.Authorization.Objects
{
    public class coupon : XmlNodeBase
    {
        string _key;
        string _workingname;

        public string key
        {
            get
            {
                return _key;
            }
            set
            {
                // A 300-character key is stored as its first 249 characters and a shorter one
                // stays whole. Assigning null throws, because Substring is called on the value.
                _key = value.Substring(0, Math.Min(249, value.Length));
            }
        }

        public string workingname
        {
            get
            {
                return _workingname;
            }
            set
            {
                _workingname = value.Substring(0, Math.Min(249, value.Length));
            }
        }

        public string value { get; set; }
        public string percent { get; set; }
        public string type { get; set; }
        public string scop { get; set; }
        public string vat { get; set; }
    }
}
