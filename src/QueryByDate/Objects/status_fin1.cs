/*
 * One of two fin status pairs on a Tranzaction, the other being status_fin2. Its timestamp and
 * code are text fields that start as empty strings and are stored exactly as assigned, with no
 * parsing.
 */
using Po.Requests.Abstract;
using System.ComponentModel.Design;
using Po.Requests.QueryByDate.Objects;


#region Querydate
namespace Po.Requests.QueryByDate.Objects
{
    public class status_fin1 : XmlNodeBase
    {
        string _timestamp = "";
        string _code = "";

        public string timestamp
        {
            get
            {
                return _timestamp;
            }
            set
            {
                _timestamp = value;
            }
        }

        public string code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }
    }
}
#endregion
