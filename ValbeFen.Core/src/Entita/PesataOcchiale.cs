/*
 * Converts glasses orientation readings to and from a fixed-size byte record and defines the event
 * arguments and handlers that pass on one reading or a group of four. GetBuffer and SetBuffer
 * mirror each other: each double is stored as its IEEE 754 bit pattern, lowest byte first, so
 * reading k of a buffer sits at offset k * DimensioneRecord. Both check the bounds before touching
 * the buffer. When a record would run past the end, they give null or write nothing instead of
 * throwing.
 */
using System;
using System.Runtime.Serialization;

namespace ValbeFen.Entita
{
    /// <summary>
    /// One orientation reading of the glasses: yaw, pitch and roll in degrees. Stored in
    /// EsameOcchiale.DatiPesate as DimensioneRecord bytes per reading (three little-endian doubles).
    /// </summary>
    [DataContract]
    public class PesataOcchiale : Interfaces.IPesata
    {
        /// <summary>Bytes of one reading in DatiPesate.</summary>
        public const int DimensioneRecord = 24;

        public PesataOcchiale()
        {
        }

        [DataMember] public int NPesata { get; set; }
        [DataMember] public double Yaw { get; set; }
        [DataMember] public double Pitch { get; set; }
        [DataMember] public double Roll { get; set; }

        /// <summary>
        /// Returns null when fewer than DimensioneRecord bytes remain from offset.
        /// </summary>
        public static PesataOcchiale GetBuffer(int nPesata, byte[] buffer, int offset)
        {
            // Example with a 48-byte buffer: offset 24 gives 24 + 24 = 48, which is not greater
            // than 48, so the second record is read; offset 25 gives 49 > 48 and returns null.
            if (buffer == null || offset < 0 || offset + DimensioneRecord > buffer.Length)
                return null;
            PesataOcchiale p = new PesataOcchiale();
            p.NPesata = nPesata;
            // Yaw fills bytes 0 to 7 of the record, Pitch bytes 8 to 15 and Roll bytes 16 to 23,
            // matching SetBuffer.
            p.Yaw = LeggiDouble(buffer, offset);
            p.Pitch = LeggiDouble(buffer, offset + 8);
            p.Roll = LeggiDouble(buffer, offset + 16);
            return p;
        }

        /// <summary>
        /// Writes nothing if the record does not fit; otherwise the same layout GetBuffer reads.
        /// </summary>
        public static void SetBuffer(PesataOcchiale p, byte[] buffer, int offset)
        {
            if (p == null || buffer == null || offset < 0 || offset + DimensioneRecord > buffer.Length)
                return;
            ScriviDouble(p.Yaw, buffer, offset);
            ScriviDouble(p.Pitch, buffer, offset + 8);
            ScriviDouble(p.Roll, buffer, offset + 16);
        }

        /// <summary>
        /// Builds the 64-bit pattern from byte 7 down to byte 0, shifting left each time, so the
        /// byte at offset+7 ends in the top bits. This makes the layout little-endian whatever the
        /// machine's byte order, e.g. 1.0 (bits 0x3FF0000000000000) is stored as 00 00 00 00 00 00
        /// F0 3F. A byte is unsigned, so OR-ing it in adds no sign bits.
        /// </summary>
        private static double LeggiDouble(byte[] buffer, int offset)
        {
            long bits = 0;
            for (int i = 7; i >= 0; i--)
                bits = (bits << 8) | buffer[offset + i];
            return BitConverter.Int64BitsToDouble(bits);
        }

        private static void ScriviDouble(double v, byte[] buffer, int offset)
        {
            long bits = BitConverter.DoubleToInt64Bits(v);
            // Byte i takes bits shifted right by 8*i, and the cast keeps only the low 8 bits,
            // which is the exact inverse of LeggiDouble.
            for (int i = 0; i < 8; i++)
                buffer[offset + i] = (byte)(bits >> (8 * i));
        }
    }

    public class PesataOcchialeGruppoLettaEventArgs : EventArgs
    {
        public PesataOcchialeGruppoLettaEventArgs(PesataOcchiale p1, PesataOcchiale p2, PesataOcchiale p3, PesataOcchiale p4)
        {
            P1 = p1;
            P2 = p2;
            P3 = p3;
            P4 = p4;
        }

        public PesataOcchiale P1 { get; }
        public PesataOcchiale P2 { get; }
        public PesataOcchiale P3 { get; }
        public PesataOcchiale P4 { get; }
    }

    public delegate void PesataOcchialeGruppoLettaHandler(object sender, PesataOcchialeGruppoLettaEventArgs e);

    public class PesataOcchialeLettaEventArgs : EventArgs
    {
        public PesataOcchialeLettaEventArgs(PesataOcchiale p)
        {
            Pesata = p;
        }

        public PesataOcchiale Pesata { get; }
    }

    public delegate void PesataOcchialeLettaHandler(object sender, PesataOcchialeLettaEventArgs e);
}
