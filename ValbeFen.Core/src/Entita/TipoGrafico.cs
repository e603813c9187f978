/*
 * Describes one selectable chart: a resource code shown localized, two legend flags and a legend
 * type. GetListaGrafici builds the fixed catalogue in one order for the UI and another for
 * reports. The same code carries the same legend settings in both orders.
 */
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.Threading;

namespace ValbeFen.Entita
{
    /// <summary>
    /// Under DataContract only [DataMember] members serialize, so only CodGrafico survives a round
    /// trip. The legend flags, TipoLegenda and Checked come back at their defaults.
    /// </summary>
    [DataContract]
    public class TipoGrafico
    {
        /// <summary>
        /// Costruttore vuoto per serializer
        /// </summary>
        public TipoGrafico() { }
        /// <summary>
        /// The defaults give legend type 1 with both foot options off. The parameterless
        /// constructor instead leaves TipoLegenda at 0.
        /// </summary>
        public TipoGrafico(string codGrafico, bool ConPiedi = false, bool ConPiediAssi = false, int tipoLegenda = 1)
        {
            this.CodGrafico = codGrafico;
            this.LegendaConPiedi = ConPiedi;
            this.LegendaConPiediAssi = ConPiediAssi;
            this.TipoLegenda = tipoLegenda;
        }

        /// <summary>
        /// Ritorna la lista dei grafici possibili da mostrare
        /// </summary>
        public static List<TipoGrafico> GetListaGrafici(bool GetListaPerReport)
        {
            List<TipoGrafico> ret = new List<TipoGrafico>();

            // The UI list has 17 entries and the report list 15, which omits BUT_GR_1_RIEPCAR and
            // BUT_GR_4_DATIBAT. Each call returns new instances, so Checked set on one list does
            // not carry over to another.
            if (!GetListaPerReport)
            {
                #region grafici UI
                // Each code's flags and legend type repeat in the report branch below, so a change
                // to one entry belongs in both.
                ret.Add(new TipoGrafico("BUT_GR_1_RIEPCAR", false, false, 0));
                ret.Add(new TipoGrafico("BUT_GR_4_DATIBAT", false, false, 0));
                ret.Add(new TipoGrafico("BUT_GR_14_CONTIN", false, false, 5));
                ret.Add(new TipoGrafico("BUT_GR_3_ANDCAR", true, false, 1));
                ret.Add(new TipoGrafico("BUT_GR_7_CARDS", true, false, 2));
                ret.Add(new TipoGrafico("BUT_GR_5_PUNTPRSIM", true, false, 3));
                ret.Add(new TipoGrafico("BUT_GR_10_ANDBAR", false, true, 4));
                ret.Add(new TipoGrafico("BUT_GR_6_ISTOSC", false, true, 1));
                ret.Add(new TipoGrafico("BUT_GR_8_STATCDP", false, true, 1));
                ret.Add(new TipoGrafico("BUT_GR_12_BARGEN", false, false, 0));
                ret.Add(new TipoGrafico("BUT_GR_13_BARSD", false, false, 0));
                ret.Add(new TipoGrafico("BUT_GR_11_ANDTEOAP", false, false, 0));
                ret.Add(new TipoGrafico("BUT_GR_9_VETAPPSD", false, false, 0));
                ret.Add(new TipoGrafico("BUT_GR_15_PRONOSUP", false, false, 0));
                ret.Add(new TipoGrafico("BUT_GR_2_FFT", false, true, 4));
                ret.Add(new TipoGrafico("BUT_GR_X_PEDANA", false, false, 0));
                ret.Add(new TipoGrafico("BUT_GR_16_BMI", false, false, 0));
                #endregion
            }
            else
            {
                #region grafici per report
                // This is the report order, starting with BUT_GR_X_PEDANA and ending with
                // BUT_GR_14_CONTIN and BUT_GR_16_BMI.
                ret.Add(new TipoGrafico("BUT_GR_X_PEDANA", false, false, 0));
                ret.Add(new TipoGrafico("BUT_GR_12_BARGEN", false, false, 0));
                ret.Add(new TipoGrafico("BUT_GR_13_BARSD", false, false, 0));
                ret.Add(new TipoGrafico("BUT_GR_11_ANDTEOAP", false, false, 0));
                ret.Add(new TipoGrafico("BUT_GR_3_ANDCAR", true, false, 1));
                ret.Add(new TipoGrafico("BUT_GR_7_CARDS", true, false, 2));
                ret.Add(new TipoGrafico("BUT_GR_5_PUNTPRSIM", true, false, 3));
                ret.Add(new TipoGrafico("BUT_GR_10_ANDBAR", false, true, 4));
                ret.Add(new TipoGrafico("BUT_GR_6_ISTOSC", false, true, 1));
                ret.Add(new TipoGrafico("BUT_GR_8_STATCDP", false, true, 1));
                ret.Add(new TipoGrafico("BUT_GR_9_VETAPPSD", false, false, 0));
                ret.Add(new TipoGrafico("BUT_GR_15_PRONOSUP", false, false, 0));
                ret.Add(new TipoGrafico("BUT_GR_2_FFT", false, true, 4));
                ret.Add(new TipoGrafico("BUT_GR_14_CONTIN", false, false, 5));
                ret.Add(new TipoGrafico("BUT_GR_16_BMI", false, false, 0));
                #endregion
            }

            return ret;
        }

        [DataMember]
        public string CodGrafico { get; set; }

        public string CodGraficoLocalizzato
        {
            get
            {
                // Looks the code up in the Lingue resources for the current thread's culture. When
                // nothing is found it falls back to the raw code, so an unknown code still
                // displays.
                string s = Lingue.ResourceManager.GetString(CodGrafico, Thread.CurrentThread.CurrentCulture);
                if(string.IsNullOrEmpty(s))
                {
                    return CodGrafico;
                }
                return s;
            }
        }
        public bool LegendaConPiedi { get; set; }
        public bool LegendaConPiediAssi { get; set; }

        /// <summary>
        /// Non usato al momento
        /// </summary>
        public bool NascondiLegenda { get; set; }

        public bool Checked { get; set; }

        /// <summary>
        /// The catalogue uses values from 0 to 5, and several charts share 1 and 4.
        /// </summary>
        public int TipoLegenda { get; set; }

        public override string ToString()
        {
            return CodGraficoLocalizzato;
        }
       
    }
}
