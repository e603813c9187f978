using System.Runtime.Serialization;

namespace ValbeFen.Entita
{
    /// <summary>
    /// Classe per la selezione degli esami nella schmermata esami bio 
    /// </summary>
    [DataContract]
    public class TipoEsameBio : TipoEsame
    {
        /// <summary>
        /// Costruttore vuoto per serializer
        /// </summary>
        public TipoEsameBio() { }

        public override string ToString()
        {
            return CodTitoloLocalizzato;
        }
    }
}
