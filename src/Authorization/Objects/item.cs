/*
 * Describes one cart line. Name and description are cut to 249 characters when set; quantity,
 * price, vat and the other fields are plain strings with no checks.
 */
using System;
using Po.Requests.Abstract;
using System.ComponentModel.Design;

namespace Po.Requests.Authorization.Objects
{
    public class item : XmlNodeBase
    {
        string _description;
        string _name;

        public string prodid { get; set; }

        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                // Keeps at most the first 249 characters, so a 250-character name loses its last
                // character and a 100-character name is kept whole. Null throws from Substring.
                _name = value.Substring(0, Math.Min(249, value.Length));
            }
        }

        public string description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value.Substring(0, Math.Min(249, value.Length));
            }
        }

        public string qty { get; set; }
        public string itemprice { get; set; }
        public string vat { get; set; }
        public string stamp { get; set; }
        public string prodtype_id { get; set; }
        public string categ_id { get; set; }
        public string cui { get; set; }
    }
}
