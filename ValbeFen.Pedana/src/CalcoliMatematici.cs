/*
 * Averages six weight readings field by field over a list of Pesata samples and returns the result
 * as a new Pesata. A separate internal class holds six doubles behind plain properties, and the
 * averaging method never fills it: it builds and returns a Pesata instead.
 */
using ValbeFen.Entita;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ValbeFen.Pedana
{
    public class CalcoliMatematici
    {
        /// <summary>
        /// Each of S1–S3 and D1–D3 is summed over every entry, then divided by the count; for
        /// example, S1 values 10 and 20 give 15.
        /// </summary>
        public static Pesata CalcolaMedieDeiPesi(List<Pesata> lP)
        {
            double _S1 = 0;    // sommarizzazione
            double _S2 = 0;
            double _S3 = 0;
            double _D1 = 0;
            double _D2 = 0;
            double _D3 = 0;
            foreach (Pesata p in lP)
            {
                _S1 = _S1 + p.S1;
                _S2 = _S2 + p.S2;
                _S3 = _S3 + p.S3;
                _D1 = _D1 + p.D1;
                _D2 = _D2 + p.D2;
                _D3 = _D3 + p.D3;
            }
            // With an empty list the division is skipped, avoiding 0/0 = NaN, so the returned
            // Pesata has all six fields at zero.
            if (lP.Count > 0)   // sto dividendo li hahaha medie
            {
                _S1 = _S1 / lP.Count;
                _S2 = _S2 / lP.Count;
                _S3 = _S3 / lP.Count;
                _D1 = _D1 / lP.Count;
                _D2 = _D2 / lP.Count;
                _D3 = _D3 / lP.Count;
            }
            return new Pesata() { S1 = _S1, S2 = _S2, S3 = _S3, D1 = _D1, D2 = _D2, D3 = _D3 };
        }
    }
    /// <summary>
    /// Each of the six properties reads and writes its own backing field with no validation.
    /// </summary>
    internal class MedieDeiPesi
    {
        double _MS1;
        public double MS1
        {
            get { return _MS1; }
            set { _MS1 = value; }
        }
        double _MS2;
        public double MS2
        {
            get { return _MS2; }
            set { _MS2 = value; }
        }
        double _MS3;
        public double MS3
        {
            get { return _MS3; }
            set { _MS3 = value; }
        }
        double _MD1;
        public double MD1
        {
            get { return _MD1; }
            set { _MD1 = value; }
        }
        double _MD2;
        public double MD2
        {
            get { return _MD2; }
            set { _MD2 = value; }
        }
        double _MD3;
        public double MD3
        {
            get { return _MD3; }
            set { _MD3 = value; }
        }
    }
}
