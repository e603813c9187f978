/*
 * Describes a report file by splitting its name on '-' into a date, an exam count and a patient
 * name, for display in lists.
 */
using System;
using System.Linq;
using System.Globalization;

namespace ValbeFen.Entita
{
    public class Referto
    {
        public string NomeFile { get; private set; }
        public string NomePaziente { get; private set; }
        public DateTime DataOra { get; private set; }
        /// <summary>
        /// Formatted with the current culture's short date pattern.
        /// </summary>
        public string DataOraString { get { return DataOra.ToShortDateString(); } }
        public int NumeroEsami { get; private set; }

        public bool Checked { get; set; }

        public Referto(string nomefile)
        {
            this.NomeFile = nomefile;

            if (nomefile.Contains("-"))
            {
                string[] ss = nomefile.Split('-');
                // With fewer than four fields the defaults remain: DataOra MinValue, NumeroEsami 0
                // and NomePaziente null. Fields after the fourth are ignored, so a name containing
                // '-' keeps only its first part.
                if (ss != null && ss.Length > 3)
                {
                    string d = ss[1];
                    // Expects yyyyMMdd at the start of field 1. If it is not a valid date,
                    // DataOra stays DateTime.MinValue.
                    if (d.Length >= 8)
                    {
                        DateTime data;
                        if (DateTime.TryParseExact(d.Substring(0, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out data))
                        {
                            this.DataOra = data;
                        }
                    }

                    this.NumeroEsami = intParse(ss[2]);
                    this.NomePaziente = ss[3];
                    if (NomePaziente != null)
                    {
                        // Removes every case-sensitive '.pdf' occurrence, so 'Name.pdf' becomes
                        // 'Name'.
                        this.NomePaziente = this.NomePaziente.Replace(".pdf", string.Empty);
                    }
                   
                }
            }
        }

        public override string ToString()
        {
 	         return NomePaziente + " " + DataOra.ToShortDateString() + " (" + NumeroEsami + ")";
        }



        /// <summary>
        /// Non-numeric or empty text yields 0 instead of throwing.
        /// </summary>
        private int intParse(string s)
        {
            int a;
            if (int.TryParse(s, out a))
            {
                return a;
            }
            return 0;
        }

        
    }
}
