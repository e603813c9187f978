/*
 * Data-contract record holding a numeric ID, DBVER, a bit field BitArr, ExternDB and a Password
 * string, each a plain settable value with no checks; a new instance has zeros and a null
 * Password.
 */
using System.Runtime.Serialization;

namespace ValbeFen.Entita
{
    [DataContract]
    public class Versione
    {
        int _ID;
        int _DBVER;
        uint _BitArr;
        int _ExternDB;
        string _Password;

        public Versione()
        {

        }

        [DataMember]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        [DataMember]
        public int DBVER
        {
            get { return _DBVER; }
            set { _DBVER = value; }
        }

        [DataMember]
        public uint BitArr
        {
            get { return _BitArr; }
            set { _BitArr = value; }
        }

        [DataMember]
        public int ExternDB
        {
            get { return _ExternDB; }
            set { _ExternDB = value; }
        }

        [DataMember]
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }
    }
}
