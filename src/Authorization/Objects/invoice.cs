/*
 * Carries invoice data for customer_info as plain text: company, the f_cui, f_reg_com and f_cnp
 * values, and the postal parts zip, country, state, city and address.
 */
using Po.Requests.Abstract;
using System.ComponentModel.Design;

namespace Po.Requests.Authorization.Objects
{
    public class invoice : XmlNodeBase
    {
        public string f_company { get; set; }
        public string f_cui { get; set; }
        public string f_reg_com { get; set; }
        public string f_cnp { get; set; }
        public string f_zip { get; set; }
        public string f_country { get; set; }
        public string f_state { get; set; }
        public string f_city { get; set; }
        public string f_address { get; set; }
    }
}
