/*
 * Holds three settable values, Nome, Sistema and the flag Stato, with no validation; a new
 * instance starts with both strings null and Stato false.
 */
namespace ValbeFen.Entita
{
    public class PortaComDescriptor
    {
        string _Nome;
        string _Sistema;
        bool _Stato;

        public PortaComDescriptor()
        {

        }

        public string Nome
        {
            get { return _Nome; }
            set { _Nome = value; }
        }
        public string Sistema
        {
            get { return _Sistema; }
            set { _Sistema = value; }
        }
        public bool Stato
        {
            get { return _Stato; }
            set { _Stato = value; }
        }
    }
}
