/*
 * Static helpers that read and change single flags in a 32-bit unsigned word, plus a named mask
 * for each bit position. GetBit and SetBit take a mask, not a bit number: callers pass one of the
 * BitIndexN fields or an element of the BitIndex array, and these hold 1 shifted left by N.
 * EsameOcchiale uses them to pack a flag and a small counter into its BitArr word.
 */
using System;

namespace ValbeFen.Entita
{
    static class BitArray
    {

        /// <summary>
        /// Returns true only when every bit set in index is also set in bitarray, so a zero mask
        /// always yields true. Example: bitarray 0x6 with index 0x2 gives 0x6 &amp; 0x2 = 0x2,
        /// which equals the mask, so the result is true.
        /// </summary>
        public static bool GetBit(UInt32 bitarray, UInt32 index)
        {
            return (bitarray & index) == index;
        }

        /// <summary>
        /// Returns a new word and leaves the argument unchanged, so callers must store the result.
        /// Example: SetBit(0x6, 0x2, false) gives 0x6 &amp; ~0x2 = 0x4, and SetBit(0x4, 0x1, true)
        /// gives 0x5.
        /// </summary>
        public static UInt32 SetBit(UInt32 bitarray, UInt32 index, bool value)
        {
            if (value)
            {
                return bitarray | index;
            }
            else
            {
                return bitarray & ~index;
            }
        }


        /// <summary>
        /// Each BitIndexN holds 1 shifted left by N, from bit 0 (0x1) through bit 31 (0x80000000).
        /// </summary>
        public static UInt32 BitIndex0 = 0x1;
        public static UInt32 BitIndex1 = 0x2;
        public static UInt32 BitIndex2 = 0x4;
        public static UInt32 BitIndex3 = 0x8;
        public static UInt32 BitIndex4 = 0x10;
        public static UInt32 BitIndex5 = 0x20;
        public static UInt32 BitIndex6 = 0x40;
        public static UInt32 BitIndex7 = 0x80;
        public static UInt32 BitIndex8 = 0x100;
        public static UInt32 BitIndex9 = 0x200;
        public static UInt32 BitIndex10 = 0x400;
        public static UInt32 BitIndex11 = 0x800;
        public static UInt32 BitIndex12 = 0x1000;
        public static UInt32 BitIndex13 = 0x2000;
        public static UInt32 BitIndex14 = 0x4000;
        public static UInt32 BitIndex15 = 0x8000;
        public static UInt32 BitIndex16 = 0x10000;
        public static UInt32 BitIndex17 = 0x20000;
        public static UInt32 BitIndex18 = 0x40000;
        public static UInt32 BitIndex19 = 0x80000;
        public static UInt32 BitIndex20 = 0x100000;
        public static UInt32 BitIndex21 = 0x200000;
        public static UInt32 BitIndex22 = 0x400000;
        public static UInt32 BitIndex23 = 0x800000;
        public static UInt32 BitIndex24 = 0x1000000;
        public static UInt32 BitIndex25 = 0x2000000;
        public static UInt32 BitIndex26 = 0x4000000;
        public static UInt32 BitIndex27 = 0x8000000;
        public static UInt32 BitIndex28 = 0x10000000;
        public static UInt32 BitIndex29 = 0x20000000;
        public static UInt32 BitIndex30 = 0x40000000;
        public static UInt32 BitIndex31 = 0x80000000;
        
        /// <summary>
        /// Element n equals BitIndexn. Static initializers run in textual order, so these fields
        /// must stay declared above the array; if they were moved below it, the array would be
        /// filled with zeros.
        /// </summary>
        public static UInt32[] BitIndex = new UInt32[]
        {
            BitIndex0,
            BitIndex1,
            BitIndex2,
            BitIndex3,
            BitIndex4,
            BitIndex5,
            BitIndex6,
            BitIndex7,
            BitIndex8,
            BitIndex9,
            BitIndex10,
            BitIndex11,
            BitIndex12,
            BitIndex13,
            BitIndex14,
            BitIndex15,
            BitIndex16,
            BitIndex17,
            BitIndex18,
            BitIndex19,
            BitIndex20,
            BitIndex21,
            BitIndex22,
            BitIndex23,
            BitIndex24,
            BitIndex25,
            BitIndex26,
            BitIndex27,
            BitIndex28,
            BitIndex29,
            BitIndex30,
            BitIndex31
        };
    }
}
