/*
 * Describes the cart's shipping line: name is cut to its first 249 characters on assignment and
 * throws on null, while price, pimg and vat are stored unchanged.
 */
using System;
using Po.Requests.Abstract;
using System.ComponentModel.Design;

namespace Po.Requests.Authorization.Objects
{
    public class shipping : XmlNodeBase
    {
        string _name;

        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value.Substring(0, Math.Min(249, value.Length));
            }
        }

        public string price { get; set; }
        public string pimg { get; set; }
        public string vat { get; set; }
    }
}
