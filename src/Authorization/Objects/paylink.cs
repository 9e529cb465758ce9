/*
 * Holds paylink options: the email2client and sms2client strings, an integer daysofvalability that
 * defaults to 0, and a stamp2expire string.
 */
using Po.Requests.Abstract;
using System.ComponentModel.Design;

namespace Po.Requests.Authorization.Objects
{
    public class paylink : XmlNodeBase
    {
        public string email2client { get; set; }
        public string sms2client { get; set; }
        public int daysofvalability { get; set; }
        public string stamp2expire { get; set; }
    }
}
