/*
 * Picks one byte out of a 64-bit value by shifting and masking with 0xff, covering bits 0–7, 8–15,
 * 16–23 and 24–31; higher bits are never read.
 */
using System;

namespace VeldaRen
{
    public class ByteUtil
    {
        public static byte LowByte(UInt64 x)
        {
            return (byte)(x & 0xff);
        }

        public static byte MiddByte(UInt64 x)
        {
            return (byte)((x >> 8) & 0xff);
        }

        public static byte HighByte(UInt64 x)
        {
            return (byte)((x >> 16) & 0xff);
        }

        public static byte TopByte(UInt64 x)
        {
            return (byte)((x >> 24) & 0xff);
        }
    }
}
