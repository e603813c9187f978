/*
 * Holds one patient as plain settable properties with no logic. The data-contract serializer
 * writes and reads only members marked DataMember, so a copy that goes through it comes back with
 * the two circumference values at 0.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace ValbeFen.Entita
{
    /// <summary>
    /// Patient record (table Pazienti), also the wire type of WebServicePaziente.Paziente (same
    /// data-contract name and namespace). Cognome holds the display form of the surname.
    /// </summary>
    [DataContract]
    public class Paziente
    {
        /// <summary>
        /// Leaves every property at its type default: numbers 0, strings and bitmaps null, Sesso
        /// '\0', dates DateTime.MinValue.
        /// </summary>
        public Paziente()
        {
        }

        /// <summary>
        /// Stays 0 until a value is assigned, since the constructor sets no id.
        /// </summary>
        [DataMember] public int IDPAZIENTE { get; set; }
        [DataMember] public int IDUTENTE { get; set; }
        [DataMember] public string Nome { get; set; }
        [DataMember] public string Cognome { get; set; }
        [DataMember] public string Indirizzo { get; set; }
        [DataMember] public string Citta { get; set; }
        [DataMember] public string CAP { get; set; }
        [DataMember] public string Telefono { get; set; }
        [DataMember] public char Sesso { get; set; }
        [DataMember] public DateTime DataNascita { get; set; }
        [DataMember] public Bitmap Foto { get; set; }
        /// <summary>
        /// Not nullable: when no last exam was ever set, this holds DateTime.MinValue rather than
        /// null, so a test for "no exam" has to compare against that value.
        /// </summary>
        [DataMember] public DateTime UltimoEsame { get; set; }
        [DataMember] public string Titolo { get; set; }
        [DataMember] public string Provincia { get; set; }
        [DataMember] public string Stato { get; set; }
        [DataMember] public string Professione { get; set; }
        [DataMember] public int Peso_g { get; set; }
        [DataMember] public int Scarpe_num { get; set; }
        [DataMember] public int Altezza_cm { get; set; }
        [DataMember] public bool Mancino { get; set; }
        [DataMember] public bool Fumatore { get; set; }
        [DataMember] public string CodStudioEsterno { get; set; }
        [DataMember] public string CodDottoreEsterno { get; set; }
        [DataMember] public int Canale { get; set; }
        [DataMember] public uint BitArr { get; set; }
        [DataMember] public string Note { get; set; }
        [DataMember] public Bitmap FotoThumb { get; set; }
        [DataMember] public Bitmap FotoThumbBig { get; set; }
        [DataMember] public bool Importa { get; set; }
        [DataMember] public bool Mantieni { get; set; }

        // Read by the BMI chart only; not stored and not exchanged, so they stay 0.
        public float CirconferenzaVita_cm { get; set; }
        public float CirconferenzaFianchi_cm { get; set; }
    }
}
