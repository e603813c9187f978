/*
 * Data-contract record of one user: a numeric id, Username, Password, the last and previous access
 * times, a bit field and an export alias. All of these are plain settable values with no
 * validation. Until set, the two DateTime fields hold DateTime.MinValue. ToString returns
 * Username, which is null on a new instance.
 */
using System;
using System.Runtime.Serialization;

namespace ValbeFen.Entita
{
    [DataContract]
    
        public class Utente
    {
        int _IDUTENTE;
        string _Username;
        string _Password;
        DateTime _UltimoAccesso;
        DateTime _UltimoAccessoPrecedente;
        uint _BitArr;
        string _AliasExport;

        public Utente()
        {

        }

        [DataMember]
         public int IDUTENTE
        {
            get { return _IDUTENTE; }
            set { _IDUTENTE = value; }
        }

        [DataMember]
        public string Username
        {
            get { return _Username; }
            set { _Username = value; }
        }

        [DataMember]
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        [DataMember]
        public DateTime UltimoAccesso
        {
            get { return _UltimoAccesso; }
            set { _UltimoAccesso = value; }
        }

        [DataMember]
        public DateTime UltimoAccessoPrecedente
        {
            get { return _UltimoAccessoPrecedente; }
            set { _UltimoAccessoPrecedente = value; }
        }

        [DataMember]
        public uint BitArr
        {
            get { return _BitArr; }
            set { _BitArr = value; }
        }

        public override string ToString()
        {
            return Username;
        }

        [DataMember]
        public string AliasExport
        {
            get { return _AliasExport; }
            set { _AliasExport = value; }
        }
    }
}
