/*
 * Groups a card holder's contact and address, both created on construction so that nested fields
 * can be set directly. It also holds a same_info_as string, which starts as null, unlike the "0"
 * default in shipping_info.
 */
using Po.Requests.Abstract;
using System.ComponentModel.Design;

namespace Po.Requests.Authorization.Objects
{
    public class card_holder_info : XmlNodeBase
    {
        contact _contact = new contact();
        address _address = new address();

        public string same_info_as { get; set; }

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
