/*
 * Holds a person's first, middle and last name, email, phone, mobile number and f_send_sms flag,
 * all as strings. It is used inside customer_info, card_holder_info and shipping_info.
 */
using Po.Requests.Abstract;
using System.ComponentModel.Design;

namespace Po.Requests.Authorization.Objects
{
    public class contact : XmlNodeBase
    {
        private string GetDebuggerDisplay()
        {
            return ToString();
        }

        public string f_email { get; set; }
        public string f_phone { get; set; }
        public string f_mobile_number { get; set; }
        public string f_send_sms { get; set; }
        public string f_first_name { get; set; }
        public string f_last_name { get; set; }
        public string f_middle_name { get; set; }
    }
}
