/*
 * Holds the typed result of a token payment. FromXml fills it from the child elements of the
 * decrypted reply whose names match these properties. Every property is a string, so values arrive
 * as raw element text.
 */
using Po.Requests.Abstract;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Po.Requests.AuthorizationToken.Objects
{
    /// <summary>
    /// Raspuns tranzactie cu token
    /// </summary>
    /// <see cref="AuthorizationToken.AuthorizationToken"/>
    public class po_auth_by_token_response : XmlNodeBase
    {
        [Required]
        public string f_login { get; set; }
        [Required]
        public string f_website { get; set; }
        [Required]
        [Range(0, 1)]
        public string f_test_request { get; set; }
        [Required]
        public string f_timestamp { get; set; }
        [Required]
        public string f_order_number { get; set; }
        [Required]
        [Range(25, 25)]
        public string f_action { get; set; }
        [Required]
        [RegularExpression("/d+(/./d{1,2})?")]
        public string f_amount { get; set; } 
        [Required]
        [RegularExpression("((R|r)(O|o)(N|n))|((U|u)(S|s)(D|d))|((E|e)(U|u)(R|r))")]
        public string f_currency { get; set; }
        /// <summary>
        /// The annotation lists the accepted codes, but the shown mapping does not enforce it;
        /// other codes are stored as they are.
        /// </summary>
        [Required]
        [RegularExpression("2|6|8|10|13")]
        public string x_response_code { get; set; }
        [Required]
        public string x_response_reason_code { get; set; }
        [Required]
        public string x_response_reason_text { get; set; }
        /// <summary>
        /// These stay null when their elements are absent.
        /// </summary>
        public string x_auth_code { get; set; }
        public string x_trans_id { get; set; }
    }
}
