/*
 * Groups the shipping contact and address with a same_info_as string. same_info_as starts as "0",
 * whereas the matching field in card_holder_info starts as null. Contact and address are created
 * up front so that nested fields can be set directly, and the setters may replace them or set them
 * to null.
 */
using Po.Requests.Abstract;
using System.ComponentModel.Design;

namespace Po.Requests.Authorization.Objects
{
    public class shipping_info : XmlNodeBase
    {
        string _same_info_as = "0";
        contact _contact = new contact();
        address _address = new address();

        public string same_info_as
        {
            get
            {
                return _same_info_as;
            }
            set
            {
                _same_info_as = value;
            }
        }

        public contact contact
        {
            get
            {
                return _contact;
            }
            set
            {
                _contact = value;
            }
        }

        public address address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
            }
        }
    }
}
