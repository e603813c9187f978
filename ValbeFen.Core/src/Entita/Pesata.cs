/*
 * Holds one reading of six load values, three for the left side (S1–S3) and three for the right
 * (D1–D3), and converts them to and from a two-byte little-endian format in which each raw count
 * is scaled by k. The static Parse methods decode twelve value bytes and may check an additive
 * checksum seeded with a start byte, counting failures in the shared ErroriCRC. Parse and
 * ParseNoCRC also subtract a tare reading, so a tare from ParseTara or ParseTaraNoCRC must exist
 * first. GetBuffer and SetBuffer read and write the same twelve-byte layout at an offset in a
 * larger array. The derived properties weight fixed sensor coordinates by these values to give
 * totals, centres of pressure and per-sensor load bands.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;


namespace ValbeFen.Entita
{
    [DataContract]
    public class Pesata : Interfaces.IPesata
    {
        #region Costanti
        /// <summary>
        /// Scale from a raw 16-bit count to a load value: 20/1024 = 0.01953125 per count, so the
        /// count 1024 (bytes 0x00, 0x04) decodes to 20 and the largest count 65535 decodes to about
        /// 1279.98.
        /// </summary>
        const double k = (double)20 / (double)1024;
        /// <summary>
        /// Fixed planar coordinates of the six sensors: P1–P3 go with S1–S3 and P4–P6 with D1–D3,
        /// and each right point mirrors a left one in X (P4 mirrors P1, P5 mirrors P2, P6 mirrors
        /// P3).
        /// </summary>
        const int P1X = -61;
        const int P1Y = 195;

        const int P2X = -220;
        const int P2Y = 60;

        const int P3X = -26;
        const int P3Y = -255;

        const int P4X = 61;
        const int P4Y = 195;

        const int P5X = 220;
        const int P5Y = 60;

        const int P6X = 26;
        const int P6Y = -255;

        const double CBX = 0;
        const double CBY = 0;

        /// <summary>
        /// Centroid of each side's three sensor points: left X is (-61-220-26)/3 ≈ -102.33 and
        /// right X is +102.33, while both Y values are (195+60-255)/3 = 0, so BDY, BSY and their
        /// Centrato forms return their input unchanged.
        /// </summary>
        public const double CBSX = CBX + ((P1X + P2X + P3X) / 3.0);
        public const double CBSY = CBY + ((P1Y + P2Y + P3Y) / 3.0);

        public const double CBDX = CBX + ((P4X + P5X + P6X) / 3.0);
        public const double CBDY = CBY + ((P4Y + P5Y + P6Y) / 3.0);

        /// <summary>
        /// Byte size of one reading: six values of two bytes each, as used by GetBuffer and
        /// SetBuffer.
        /// </summary>
        public const int PesataLength = 12;
        #endregion

        /// <summary>
        /// Count of checksum mismatches, shared by all instances; Parse, ParseTara, ParseDat and
        /// ParseCrc increment it, and the setter lets callers reset it.
        /// </summary>
        static int _ErroriCRC = 0;
        public static int ErroriCRC
        {
            get { return _ErroriCRC; }
            set { _ErroriCRC = value; }
        }
        int _NPesata;
        double _S1;
        double _S2;
        double _S3;
        double _D1;
        double _D2;
        double _D3;


        public Pesata()
        {
        }
        /// <summary>
        /// Sets the six values through their properties; NPesata stays 0.
        /// </summary>
        public Pesata(double S1, double S2, double S3, double D1, double D2, double D3)
        {
            this.S1 = S1;
            this.S2 = S2;
            this.S3 = S3;
            this.D1 = D1;
            this.D2 = D2;
            this.D3 = D3;
        }

        /// <summary>
        /// Decodes a little-endian pair: b1 is the low byte and b2 the high one, so (0x00, 0x04)
        /// gives 1024 * k = 20. The array overload reads b[index] and b[index+1] the same way.
        /// </summary>
        public static double GetPesoBytes(byte b1, byte b2)
        {
            return ((double)b1 + ((double)b2) * 256) * k;
        }
        public static double GetPesoBytes(byte[] b, int index)
        {
            return ((double)b[index] + ((double)b[index + 1]) * 256) * k;
        }
        /// <summary>
        /// Inverse of GetPesoBytes: negative loads are clamped to 0, the value is turned back into
        /// a count by dividing by k, and each byte is capped at 255, so loads above about 1279.98
        /// saturate. Example: 10 gives a count of 512, so b1 = 0 and b2 = 2.
        /// </summary>
        public static void SetPesoBytes(double d, out byte b1, out byte b2)
        {
            if (d < 0)
                d = 0;

            d = d / k;
            // Convert.ToByte rounds the fractional remainder to the nearest integer rather than
            // truncating it, while the high byte uses Math.Floor.
            byte b__1 = Convert.ToByte(Math.Min(d % 256, 255));
            byte b__2 = Convert.ToByte(Math.Min(Math.Floor(d / 256), 255));

                               
            b1 = b__1;
            b2 = b__2;
        }
        /// <summary>
        /// Same encoding as the out overload, returned as a two-byte array with the low byte first;
        /// SetBuffer depends on that order.
        /// </summary>
        public static byte[] SetPesoBytes(double d)
        {
            if (d < 0)
                d = 0;

            d = d / k;
            byte b__1 = Convert.ToByte(Math.Min(d % 256, 255));
            byte b__2 = Convert.ToByte(Math.Min(Math.Floor(d / 256), 255));

            byte[] ret = { b__1, b__2 };

            return ret;
        }
        /// <summary>
        /// Additive checksum: init_byte plus every byte in val, reduced to its last two hex digits,
        /// which equals the sum modulo 256. Example: a sum of 419 is "1a3" in hex, trimmed to "a3",
        /// giving 163. Any conversion exception yields 0.
        /// </summary>
        public static byte ComputeCRC(byte init_byte, params byte[] val)
        {
            int sum = init_byte;
            for (int i = 0; i < val.Length; i++)
            {
                sum += val[i];
            }

            try
            {
                string s = Convert.ToString(sum, 16);
                if (s != null && s.Length >= 0)
                {
                    // Pads a single hex digit so the two-digit parse below works, for instance "7"
                    // becomes "07".
                    if (s.Length == 1)
                        s = "0" + s;
                    else if (s.Length > 2)
                        s = s.Substring(s.Length - 2);

                    return Convert.ToByte(s, 16);
                }
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Decodes a reading and returns it net of the tare. Returns null when no tare is given or
        /// when the checksum, seeded with bstart, does not match crc. Each pair is low byte first
        /// (sx_1a low, sx_1b high).
        /// </summary>
        public static Pesata Parse(byte sx_1a, byte sx_1b, byte sx_2a, byte sx_2b, byte sx_3a, byte sx_3b, byte dx_1a, byte dx_1b, byte dx_2a, byte dx_2b, byte dx_3a, byte dx_3b, byte crc, byte bstart, Pesata Tara)
        {
            if (Tara == null)
                return null;

            Pesata p = new Pesata();
            p._S1 = ((double)sx_1a + ((double)sx_1b) * 256) * k;
            p._S2 = ((double)sx_2a + ((double)sx_2b) * 256) * k;
            p._S3 = ((double)sx_3a + ((double)sx_3b) * 256) * k;

            p._D1 = ((double)dx_1a + ((double)dx_1b) * 256) * k;
            p._D2 = ((double)dx_2a + ((double)dx_2b) * 256) * k;
            p._D3 = ((double)dx_3a + ((double)dx_3b) * 256) * k;

            // The checksum covers the twelve value bytes plus bstart, not crc itself; on a
            // mismatch the decoded values are discarded and the error is counted.
            byte cc = ComputeCRC(bstart, sx_1a, sx_1b, sx_2a, sx_2b, sx_3a, sx_3b, dx_1a, dx_1b, dx_2a, dx_2b, dx_3a, dx_3b);
            if (crc != cc)
            {
                _ErroriCRC++;
                return null;
            }

            // The net value can go negative when the current load is below the tare.
            p._S1 -= Tara._S1;
            p._S2 -= Tara._S2;
            p._S3 -= Tara._S3;

            p._D1 -= Tara._D1;
            p._D2 -= Tara._D2;
            p._D3 -= Tara._D3;

            // Dead band: any net value strictly between -0.2 and 0.2 becomes exactly 0, so small
            // drift around the tare does not show as load, while 0.2 itself is kept. Example: tare
            // 5.0 and raw 5.1 give 0.1, which is stored as 0.
            if (p._S1 > -0.2 && p._S1 < 0.2)
                p._S1 = 0;
            if (p._S2 > -0.2 && p._S2 < 0.2)
                p._S2 = 0;
            if (p._S3 > -0.2 && p._S3 < 0.2)
                p._S3 = 0;

            if (p._D1 > -0.2 && p._D1 < 0.2)
                p._D1 = 0;
            if (p._D2 > -0.2 && p._D2 < 0.2)
                p._D2 = 0;
            if (p._D3 > -0.2 && p._D3 < 0.2)
                p._D3 = 0;

            return p;
        }
        /// <summary>
        /// Decodes a reading to serve as the tare passed to Parse. It uses the same checksum rule,
        /// but there is no subtraction and no dead band, so the raw scaled values are kept.
        /// </summary>
        public static Pesata ParseTara(byte sx_1a, byte sx_1b, byte sx_2a, byte sx_2b, byte sx_3a, byte sx_3b, byte dx_1a, byte dx_1b, byte dx_2a, byte dx_2b, byte dx_3a, byte dx_3b, byte crc, byte bstart)
        {
            Pesata p = new Pesata();
            p._S1 = ((double)sx_1a + ((double)sx_1b) * 256) * k;
            p._S2 = ((double)sx_2a + ((double)sx_2b) * 256) * k;
            p._S3 = ((double)sx_3a + ((double)sx_3b) * 256) * k;

            p._D1 = ((double)dx_1a + ((double)dx_1b) * 256) * k;
            p._D2 = ((double)dx_2a + ((double)dx_2b) * 256) * k;
            p._D3 = ((double)dx_3a + ((double)dx_3b) * 256) * k;

            byte cc = ComputeCRC(bstart, sx_1a, sx_1b, sx_2a, sx_2b, sx_3a, sx_3b, dx_1a, dx_1b, dx_2a, dx_2b, dx_3a, dx_3b);
            if (crc != cc)
            {
                _ErroriCRC++;
                return null;
            }

            return p;
        }
        /// <summary>
        /// Like Parse but with no checksum check, so ErroriCRC is never touched; it still needs a
        /// tare and applies the same dead band.
        /// </summary>
        public static Pesata ParseNoCRC(byte sx_1a, byte sx_1b, byte sx_2a, byte sx_2b, byte sx_3a, byte sx_3b, byte dx_1a, byte dx_1b, byte dx_2a, byte dx_2b, byte dx_3a, byte dx_3b, Pesata Tara)
        {
            if (Tara == null)
                return null;

            Pesata p = new Pesata();
            p._S1 = ((double)sx_1a + ((double)sx_1b) * 256) * k;
            p._S2 = ((double)sx_2a + ((double)sx_2b) * 256) * k;
            p._S3 = ((double)sx_3a + ((double)sx_3b) * 256) * k;

            p._D1 = ((double)dx_1a + ((double)dx_1b) * 256) * k;
            p._D2 = ((double)dx_2a + ((double)dx_2b) * 256) * k;
            p._D3 = ((double)dx_3a + ((double)dx_3b) * 256) * k;

            p._S1 -= Tara._S1;
            p._S2 -= Tara._S2;
            p._S3 -= Tara._S3;

            p._D1 -= Tara._D1;
            p._D2 -= Tara._D2;
            p._D3 -= Tara._D3;

            if (p._S1 > -0.2 && p._S1 < 0.2)
                p._S1 = 0;
            if (p._S2 > -0.2 && p._S2 < 0.2)
                p._S2 = 0;
            if (p._S3 > -0.2 && p._S3 < 0.2)
                p._S3 = 0;

            if (p._D1 > -0.2 && p._D1 < 0.2)
                p._D1 = 0;
            if (p._D2 > -0.2 && p._D2 < 0.2)
                p._D2 = 0;
            if (p._D3 > -0.2 && p._D3 < 0.2)
                p._D3 = 0;
            
            return p;
        }
        /// <summary>
        /// Decodes the raw scaled values only, with no tare, dead band or checksum; the counterpart
        /// of ParseTara when no checksum byte is available.
        /// </summary>
        public static Pesata ParseTaraNoCRC(byte sx_1a, byte sx_1b, byte sx_2a, byte sx_2b, byte sx_3a, byte sx_3b, byte dx_1a, byte dx_1b, byte dx_2a, byte dx_2b, byte dx_3a, byte dx_3b)
        {
            Pesata pp = new Pesata() { _S1 = ((double)sx_1a + ((double)sx_1b) * 256) * k, _S2 = ((double)sx_2a + ((double)sx_2b) * 256) * k, _S3 = ((double)sx_3a + ((double)sx_3b) * 256) * k, _D1 = ((double)dx_1a + ((double)dx_1b) * 256) * k, _D2 = ((double)dx_2a + ((double)dx_2b) * 256) * k, _D3 = ((double)dx_3a + ((double)dx_3b) * 256) * k };
            return pp;
        }
        /// <summary>
        /// Checks a checksum over a list range: sums Buf[startindex] through Buf[endindex]
        /// inclusive, with no seed byte, and compares the low byte of that sum with actualcrc. A
        /// match returns true. A mismatch, or any exception such as an index outside the list,
        /// increments ErroriCRC and returns false.
        /// </summary>
        public static bool ParseCrc(byte actualcrc,List<byte> Buf, int startindex, int endindex)
        {
            try
            {
                int ris = 0;
                for (int i = startindex; i <= endindex; i++)
                    ris += Buf[i];

                string s = Convert.ToString(ris, 16);
                if (s != null && s.Length >= 0)
                {
                    if (s.Length == 1)
                        s = "0" + s;
                    else if (s.Length > 2)
                        s = s.Substring(s.Length - 2);
                    
                    byte ccrc = Convert.ToByte(s, 16);

                    if (actualcrc == ccrc)
                        return true;
                }
            }
            catch { }

             _ErroriCRC++;
            return false; 
        }
        /// <summary>
        /// Decodes raw scaled values and records a checksum mismatch in ErroriCRC, but unlike
        /// ParseTara it still returns the reading when the checksum is wrong.
        /// </summary>
        public static Pesata ParseDat(byte sx_1a, byte sx_1b, byte sx_2a, byte sx_2b, byte sx_3a, byte sx_3b, byte dx_1a, byte dx_1b, byte dx_2a, byte dx_2b, byte dx_3a, byte dx_3b, byte crc, byte bstart)
        {
            Pesata p = new Pesata();
            p._S1 = ((double)sx_1a + ((double)sx_1b) * 256) * k;
            p._S2 = ((double)sx_2a + ((double)sx_2b) * 256) * k;
            p._S3 = ((double)sx_3a + ((double)sx_3b) * 256) * k;

            p._D1 = ((double)dx_1a + ((double)dx_1b) * 256) * k;
            p._D2 = ((double)dx_2a + ((double)dx_2b) * 256) * k;
            p._D3 = ((double)dx_3a + ((double)dx_3b) * 256) * k;

            byte cc = ComputeCRC(bstart, sx_1a, sx_1b, sx_2a, sx_2b, sx_3a, sx_3b, dx_1a, dx_1b, dx_2a, dx_2b, dx_3a, dx_3b);
            if (crc != cc)
                _ErroriCRC++;

            return p;
        }
        /// <summary>
        /// Reads one reading from buffer at index, in the twelve-byte layout S1, S2, S3, D1, D2, D3
        /// with each pair low byte first, and tags it with nPesata. Returns null when the twelve
        /// bytes would run past the end; for a 24-byte buffer the last accepted index is 12, since
        /// 12 + 11 = 23.
        /// </summary>
        public static Pesata GetBuffer(int nPesata,byte[] buffer, int index)
        {
            Pesata p = new Pesata();
            p.NPesata = nPesata;
            if (index + Pesata.PesataLength - 1 >= buffer.Length)
                return null;
            p.S1 = Pesata.GetPesoBytes(buffer, index);
            index += 2;
            p.S2 = Pesata.GetPesoBytes(buffer, index);
            index += 2;
            p.S3 = Pesata.GetPesoBytes(buffer, index);
            index += 2;

            p.D1 = Pesata.GetPesoBytes(buffer, index);
            index += 2;
            p.D2 = Pesata.GetPesoBytes(buffer, index);
            index += 2;
            p.D3 = Pesata.GetPesoBytes(buffer, index);

            return p;
        }
        /// <summary>
        /// Writes p at index in the layout GetBuffer reads, so reading it back gives the values
        /// quantized to steps of k, with negatives as 0 and oversized values capped. Does nothing
        /// when the twelve bytes would not fit; NPesata is not written.
        /// </summary>
        public static void SetBuffer(Pesata p, byte[] buffer, int index)
        {
            if (index + Pesata.PesataLength - 1 >= buffer.Length)
                return;

            byte[] s1 = Pesata.SetPesoBytes(p.S1);
            byte[] s2 = Pesata.SetPesoBytes(p.S2);
            byte[] s3 = Pesata.SetPesoBytes(p.S3);

            byte[] d1 = Pesata.SetPesoBytes(p.D1);
            byte[] d2 = Pesata.SetPesoBytes(p.D2);
            byte[] d3 = Pesata.SetPesoBytes(p.D3);

            // Each loop advances the shared index by two, so the six pairs land back to back in
            // the same order GetBuffer reads them.
            for (int i = 0; i < s1.Length && index < buffer.Length; index++, i++)
                buffer[index] = s1[i];
            for (int i = 0; i < s2.Length && index < buffer.Length; index++, i++)
                buffer[index] = s2[i];
            for (int i = 0; i < s3.Length && index < buffer.Length; index++, i++)
                buffer[index] = s3[i];
            for (int i = 0; i < d1.Length && index < buffer.Length; index++, i++)
                buffer[index] = d1[i];
            for (int i = 0; i < d2.Length && index < buffer.Length; index++, i++)
                buffer[index] = d2[i];
            for (int i = 0; i < d3.Length && index < buffer.Length; index++, i++)
                buffer[index] = d3[i];
        }
                #region Properties
        [DataMember]
        public int NPesata
        {
            get { return _NPesata; }
            set { _NPesata = value; }
        }

        [DataMember]
        public double S1
        {
            get { return _S1; }
            set { _S1 = value; }
        }

        [DataMember]
        public double S2
        {
            get { return _S2; }
            set { _S2 = value; }
        }

        [DataMember]
        public double S3
        {
            get { return _S3; }
            set { _S3 = value; }
        }

        [DataMember]
        public double D1
        {
            get { return _D1; }
            set { _D1 = value; }
        }

        [DataMember]
        public double D2
        {
            get { return _D2; }
            set { _D2 = value; }
        }

        [DataMember]
        public double D3
        {
            get { return _D3; }
            set { _D3 = value; }
        }

        /// <summary>
        /// Sum of all six values; the general centroid and VerificaCarico's percentages divide by
        /// it.
        /// </summary>
        public double PesoTotale
        {
            get { return PesoTotaleDestro + PesoTotaleSinistro; }
        }

        /// <summary>
        /// Peso dell'arto Destro
        /// </summary>
        public double PesoTotaleDestro
        {
            get { return _D1 + _D2 + _D3; }
        }

        /// <summary>
        /// Peso dell'arto Sinistro
        /// </summary>
        public double PesoTotaleSinistro
        {
            get { return _S1 + _S2 + _S3; }
        }

        public double MediaDestro
        {
            // Arithmetic mean of the right side's three values; MediaSinistro below does the same
            // for the left side.
            get { return PesoTotaleDestro / (double)3; }
        }

        public double MediaSinistro
        {
            get { return PesoTotaleSinistro / (double)3; }
        }

        public double SinistroMenoDestro
        {
            get { return PesoTotaleSinistro - PesoTotaleDestro; }
        }

        /// <summary>
        /// Centre of pressure over all six sensors: each sensor point is weighted by its value and
        /// the sum is divided by the total, giving (0, 0) when the total is 0. Example: left values
        /// 10, 10, 10 and right values 0 give (-102.33, 0), which is CBSX, CBSY.
        /// </summary>
        public System.Drawing.PointF BaricentroGenerale
        {
            get
            {
                double RetX = P1X * S1 + P2X * S2 + P3X * S3 + P4X * D1 + P5X * D2 + P6X * D3;
                if (PesoTotale != 0)
                    RetX /= PesoTotale;
                else RetX = 0;
                double RetY = P1Y * S1 + P2Y * S2 + P3Y * S3 + P4Y * D1 + P5Y * D2 + P6Y * D3;
                if (PesoTotale != 0)
                    RetY /= PesoTotale;
                else RetY = 0;

                return new System.Drawing.PointF((float)RetX, (float)RetY);
            }
        }

        /// <summary>
        /// Sensor point P1 scaled by S1's share of the left total. It sits at P1 when S1 carries
        /// all the left load, and at the origin when S1 carries none or the left total is 0. The
        /// other Posizione properties do the same for their own point and side.
        /// </summary>
        public System.Drawing.PointF PosizioneS1
        {
            get
            {
                double RetX = P1X * (PesoTotaleSinistro != 0 ? S1 / PesoTotaleSinistro : 0);
                double RetY = P1Y * (PesoTotaleSinistro != 0 ? S1 / PesoTotaleSinistro : 0);

                return new System.Drawing.PointF((float)RetX, (float)RetY);
            }
        }

        public System.Drawing.PointF PosizioneS2
        {
            get
            {
                double RetX = P2X * (PesoTotaleSinistro != 0 ? S2 / PesoTotaleSinistro : 0);
                double RetY = P2Y * (PesoTotaleSinistro != 0 ? S2 / PesoTotaleSinistro : 0);

                return new System.Drawing.PointF((float)RetX, (float)RetY);
            }
        }

        public System.Drawing.PointF PosizioneS3
        {
            get
            {
                double RetX = P3X * (PesoTotaleSinistro != 0 ? S3 / PesoTotaleSinistro : 0);
                double RetY = P3Y * (PesoTotaleSinistro != 0 ? S3 / PesoTotaleSinistro : 0);

                return new System.Drawing.PointF((float)RetX, (float)RetY);
            }
        }

        public System.Drawing.PointF PosizioneD1
        {
            get
            {
                double RetX = P4X * (PesoTotaleDestro != 0 ? D1 / PesoTotaleDestro : 0);
                double RetY = P4Y * (PesoTotaleDestro != 0 ? D1 / PesoTotaleDestro : 0);

                return new System.Drawing.PointF((float)RetX, (float)RetY);
            }
        }

        public System.Drawing.PointF PosizioneD2
        {
            get
            {
                double RetX = P5X * (PesoTotaleDestro != 0 ? D2 / PesoTotaleDestro : 0);
                double RetY = P5Y * (PesoTotaleDestro != 0 ? D2 / PesoTotaleDestro : 0);

                return new System.Drawing.PointF((float)RetX, (float)RetY);
            }
        }

        public System.Drawing.PointF PosizioneD3
        {
            get
            {
                double RetX = P6X * (PesoTotaleDestro != 0 ? D3 / PesoTotaleDestro : 0);
                double RetY = P6Y * (PesoTotaleDestro != 0 ? D3 / PesoTotaleDestro : 0);

                return new System.Drawing.PointF((float)RetX, (float)RetY);
            }
        }

        /// <summary>
        /// Centre of pressure over the left sensors only, divided by the left total and (0, 0) when
        /// that total is 0; BaricentroDestro below does the same for the right side.
        /// </summary>
        public System.Drawing.PointF BaricentroSinistro
        {
            get
            {
                double RetX = P1X * S1 + P2X * S2 + P3X * S3;
                if (PesoTotaleSinistro != 0)
                    RetX /= PesoTotaleSinistro;
                else RetX = 0;
                double RetY = P1Y * S1 + P2Y * S2 + P3Y * S3;
                if (PesoTotaleSinistro != 0)
                    RetY /= PesoTotaleSinistro;
                else RetY = 0;
                
                return new System.Drawing.PointF((float)RetX, (float)RetY);
            }
        }

        public System.Drawing.PointF BaricentroDestro
        {
            get
            {
                double RetX =  P4X * D1 + P5X * D2 + P6X * D3;
                if (PesoTotaleDestro != 0)
                    RetX /= PesoTotaleDestro;
                else RetX = 0;

                double RetY = P4Y * D1 + P5Y * D2 + P6Y * D3;
                if (PesoTotaleDestro != 0)
                    RetY /= PesoTotaleDestro;
                else RetY = 0;

                return new System.Drawing.PointF((float)RetX, (float)RetY);
            }
        }

        /// <summary>
        /// Integer forms of the centroids: Convert.ToInt32 rounds each float coordinate to the
        /// nearest integer, with halves going to the even neighbour. Each getter recomputes the
        /// centroid once per coordinate.
        /// </summary>
        public System.Drawing.Point BaricentroGeneraleInt
        {
            get
            {
                return new System.Drawing.Point(Convert.ToInt32(BaricentroGenerale.X), Convert.ToInt32(BaricentroGenerale.Y));
            }
        }

        public System.Drawing.Point BaricentroSinistroInt
        {
            get
            {
                return new System.Drawing.Point(Convert.ToInt32(BaricentroSinistro.X), Convert.ToInt32(BaricentroSinistro.Y));
            }
        }

        public System.Drawing.Point BaricentroDestroInt
        {
            get
            {
                return new System.Drawing.Point(Convert.ToInt32(BaricentroDestro.X), Convert.ToInt32(BaricentroDestro.Y));
            }
        }
        #endregion
        /// <summary>
        /// Lists the six stored values, left then right, each followed by one space, so a space
        /// also trails the last one; numbers use the current culture's formatting.
        /// </summary>
        public string StampaValori()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(_S1);
            sb.Append(" ");
            sb.Append(_S2);
            sb.Append(" ");
            sb.Append(_S3);
            sb.Append(" ");
            sb.Append(_D1);
            sb.Append(" ");
            sb.Append(_D2);
            sb.Append(" ");
            sb.Append(_D3);
            sb.Append(" ");
            return sb.ToString();
        }

        /// <summary>
        /// Classifies one sensor's share of the whole load into a band from -3 to 3. Sensore 1–3
        /// picks S1–S3 and 4–6 picks D1–D3, and any other number reads a value of 0. In every case
        /// the share is taken over PesoTotale of both sides.
        /// </summary>
        public int VerificaCarico(int Sensore)
        {
            // Reads the current exam from a shared instance; when it is an Esame whose
            // MonoPodalico is not Entrambi, the percentage is halved before banding.
            Interfaces.IEsame Ese = ValbeFen.Data.Istanze.IstanzaEsame;
            double Valore, Perc;
            if (Sensore <= 3)
            {
                Valore = 0;
                if (Sensore == 1)
                    Valore = _S1;
                else if (Sensore == 2)
                    Valore = _S2;
                else if (Sensore == 3)
                    Valore = _S3;
                Perc = CalcolaPercentuale(Valore, PesoTotale);
                if (Ese != null && Ese is Esame && (Ese as Esame).MonoPodalico != MonoPodalicoEnum.Entrambi)
                    Perc /= 2;
                // Bands by percentage: [16.667, 18.667) gives 1, [14.667, 16.667) gives -1,
                // [12.667, 14.667) gives -2, [18.667, 20.667) gives 2, 20.667 and above gives 3,
                // and below 12.667 gives -3. Example: S1 = 12 with a total of 60 is 20% and gives
                // 2; halved to 10% it gives -3.
                if (Perc >= 14.667 && Perc < 18.667)
                {
                    if (Perc >= 16.667)
                        return 1;
                    return -1;
                }
                else if (Perc >= 12.667 && Perc < 14.667)
                    return -2;
                else if (Perc >= 18.667 && Perc < 20.667)
                    return 2;
                else if (Perc >= 20.666)
                    return 3;
                else if (Perc < 12.667)
                    return -3;
                return 3;
            }

            // Right side: same percentage, halving and bands as the left branch above, but reading
            // D1–D3; Sensore values above 6 also land here with a value of 0.
            Valore = 0;
            if (Sensore == 4)
                Valore = _D1;
            else if (Sensore == 5)
                Valore = _D2;
            else if (Sensore == 6)
                Valore = _D3;

            Perc = CalcolaPercentuale(Valore, PesoTotale);
            if (Ese != null && Ese is Esame && (Ese as Esame).MonoPodalico != MonoPodalicoEnum.Entrambi)
                Perc /= 2;
            if (Perc >= 14.667 && Perc < 18.667)
            {
                if (Perc >= 16.667)
                    return 1;
                return -1;
            }
            else if (Perc >= 12.667 && Perc < 14.667)
                return -2;
            else if (Perc >= 18.667 && Perc < 20.667)
                return 2;
            else if (Perc >= 20.666)
                return 3;
            else if (Perc < 12.667)
                return -3;
            return 3;
        }

        /// <summary>
        /// Percentage of valore in totale, returning 0 instead of dividing by zero; there is no
        /// clamping, so negative or above-100 results pass through.
        /// </summary>
        public static double CalcolaPercentuale(double valore, double totale)
        {
            if (totale == 0)
                return 0;

            return ((valore * 100) / totale);
        }

        /// <summary>
        /// Shifts a right-side X coordinate so that the right centroid CBDX becomes 0, for instance
        /// BDX(102.33) ≈ 0. The BS methods do the same with the left centroid.
        /// </summary>
        public static double BDX(double BarX)
        {
            return BarX - CBDX;

        }

        public static double BDY(double BarY)
        {
            return BarY - CBDY; ;
        }

        public static double BSX(double BarX)
        {
            return BarX - CBSX; ;
        }

        public static double BSY(double BarY)
        {
            return BarY - CBSY; ;
        }

        /// <summary>
        /// Inverse shifts that add the side centroid back, so BDXCentrato(BDX(x)) returns x.
        /// </summary>
        public static double BDXCentrato(double BarX)
        {
            return BarX + CBDX;

        }

        public static double BDYCentrato(double BarY)
        {
            return BarY + CBDY; ;
        }

        public static double BSXCentrato(double BarX)
        {
            return BarX + CBSX; ;
        }

        public static double BSYCentrato(double BarY)
        {
            return BarY + CBSY; ;
        }
    }
}
