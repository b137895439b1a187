using System;
using System.Linq;

namespace Norrano.IC.Data.Overclock
{
    /// <summary>
    ///   This library is to translate unsigned value from GUI to signed value for command
    /// </summary>
    public static class ICEasyUnsignedValueConvert
    {
        /// <summary>
        ///   Converts a specified value of UInt32 to its equivalent <see cref="decimal"/> number.
        /// </summary>
        /// <param name="value">A value of UInt32</param>
        /// <returns>A <see cref="decimal"/> number that is equivalent to <paramref name="value"/>.</returns>
        public static decimal ToDecimal(UInt32 value)
        {
            Int32 destVal = 0;
            TranslateUInt32ToInt32(value, ref destVal);
            if ((destVal < Decimal.MinValue) || (destVal > Decimal.MaxValue))
            {
                throw new OverflowException(string.Format("{0} is out of range of the decimal data type.", value));
            }
            return destVal;
        }
        /// <summary>
        ///  Converts the a specified value of UInt32 to its equivalent double-precision floating-point number.
        /// </summary>
        /// <param name="value">A value of UInt32</param>
        /// <returns>A double-precision floating-point number that is equivalent to <paramref name="value"/></returns>
        public static double ToDouble(UInt32 value)
        {
            Int32 destVal = 0;
            TranslateUInt32ToInt32(value, ref destVal);
            if ((destVal < Double.MinValue) || (destVal > Double.MaxValue))
            {
                throw new OverflowException(string.Format("{0} is out of range of the double data type.", value));
            }
            return destVal;
        }
        /// <summary>
        ///  Converts a specified value of UInt32 to an equivalent 16-bit signed integer.
        /// </summary>
        /// <param name="value">A value of UInt32</param>
        /// <returns>A Int16 value that is equivalent to <paramref name="value"/></returns>
        public static Int16 ToInt16(UInt32 value)
        {
            Int32 destVal = 0;
            TranslateUInt32ToInt32(value, ref destVal);
            // The range check runs on the translated signed value. 0xFFFF8000 becomes -32768 and
            // passes, while 0x00008000 becomes 32768 and throws. The message shows the original
            // unsigned value.
            if ((destVal < Int16.MinValue) || (destVal > Int16.MaxValue))
            {
                throw new OverflowException(string.Format("{0} is out of range of the short data type.", value));
            }
            return (Int16)destVal;
        }
        /// <summary>
        ///  Converts the a specified value of UInt32 to its equivalent 32-bit signed integer.
        /// </summary>
        /// <param name="value">A value of UInt32.</param>
        /// <returns>A 32-bit sigend integer that is equivalent to <paramref name="value"/>.</returns>
        public static Int32 ToInt32(UInt32 value)
        {
            Int32 destVal = 0;
            TranslateUInt32ToInt32(value, ref destVal);
            if ((destVal < Int32.MinValue) || (destVal > Int32.MaxValue))
            {
                throw new OverflowException(string.Format("{0} is out of range of the Int32 data type.", value));
            }
            return destVal;
        }
        /// <summary>
        ///  Converts the a specified value of UInt32 to its equivalent 64-bit signed integer.
        /// </summary>
        /// <param name="value">A value of UInt32.</param>
        /// <returns>A 64-bit singed integer that is equivalent value <paramref name="value"/>.</returns>
        public static Int64 ToInt64(UInt32 value)
        {
            Int32 destVal = 0;
            TranslateUInt32ToInt32(value, ref destVal);
            // The translated Int32 is widened with its sign, so 0xFFFFFFFF gives -1, not
            // 4294967295.
            return destVal;
        }
        /// <summary>
        ///  Converts the a specified value of UInt32 to its equivalent signed byte value.
        /// </summary>
        /// <param name="value">A value of UInt32.</param>
        /// <returns>A signed byte value that is equivalent value <paramref name="value"/>.</returns>
        public static SByte ToSByte(UInt32 value)
        {
            Int32 destVal = 0;
            TranslateUInt32ToInt32(value, ref destVal);
            // 0xFFFFFF80 becomes -128 and passes, while 0x80 becomes 128 and throws.
            if ((destVal < SByte.MinValue) || (destVal > SByte.MaxValue))
            {
                throw new OverflowException(string.Format("{0} is out of range of the SByte data type.", value));
            }
            return (SByte)destVal;
        }
        /// <summary>
        ///  Converts the a specified value of UInt32 to its equivalent single-precision floating-point number.
        /// </summary>
        /// <param name="value">A value of UInt32.</param>
        /// <returns>A single-precision floating-point number that is equivalent value <paramref name="value"/>.</returns>
        public static float ToSingle(UInt32 value)
        {
            Int32 destVal = 0;
            TranslateUInt32ToInt32(value, ref destVal);
            // A float holds 24 bits of mantissa, so translated values beyond 16777216 in magnitude
            // may be rounded.
            return (float)destVal;
        }

        /// <summary>
        ///   Coverts the value of this instance to its equivalent string representation.
        /// </summary>
        /// <param name="value">A value to return as a string value</param>
        /// <returns>A string representation of value.</returns>
        public static string ToString(UInt32 value)
        {
            Int32 destVal = 0;
            TranslateUInt32ToInt32(value, ref destVal);
            // Returns the signed text, so 4294967295 gives "-1".
            return destVal.ToString();
        }
        /// <summary>
        ///  Converts the a specified value of UInt32 to its equivalent 16-bit unsigned integer.
        /// </summary>
        /// <param name="value">A value of UInt32</param>
        /// <returns>A 16-bit unsigned integer that is equivalent value <paramref name="value"/>.</returns>
        public static UInt16 ToUInt16(UInt32 value)
        {
            // No signed translation here. The value stays unsigned, so 0xFFFF passes and 0x10000
            // throws.
            if ((value < UInt16.MinValue) || (value > UInt16.MaxValue))
            {
                throw new OverflowException(string.Format("{0} is out of range of the UInt16 data type.", value));
            }
            return (UInt16)value;
        }
        /// <summary>
        ///  Converts the a specified value of UInt32 to its equivalent 32-bit unsigned integer.
        /// </summary>
        /// <param name="value">A value of UInt32</param>
        /// <returns>A 32-bit unsigned integer that is equivalent value <paramref name="value"/>.</returns>
        public static UInt32 ToUInt32(UInt32 value)
        {
            if ((value < UInt32.MinValue) || (value > UInt32.MaxValue))
            {
                throw new OverflowException(string.Format("{0} is out of range of the UInt32 data type.", value));
            }
            return value;
        }
        /// <summary>
        ///  Converts the a specified value of UInt32 to its equivalent 64-bit unsigned integer.
        /// </summary>
        /// <param name="value">A value of UInt32</param>
        /// <returns>A 64-bit unsigned integer that is equivalent value <paramref name="value"/>.</returns>
        public static UInt64 ToUInt64(UInt32 value)
        {
            // No signed translation, so 0xFFFFFFFF gives 4294967295, unlike ToInt64.
            return value;
        }
        #region Private method
        /// <summary>
        /// Reinterprets the bit pattern as a two's-complement Int32. In the default unchecked
        /// context, values above Int32.MaxValue come out negative: 0xFFFFFFFF gives -1, 0xFFFFFFF6
        /// gives -10 and 0x80000000 gives Int32.MinValue.
        /// </summary>
        private static void TranslateUInt32ToInt32(UInt32 srcVal, ref Int32 destVal)
        {
            Int32 tmpDestVal = 0;
            destVal = 0;
            // Zero returns early with destVal already cleared, which matches what the cast would
            // give.
            if (srcVal == 0)
            {
                return;
            }
            tmpDestVal = (Int32)srcVal;
            destVal = tmpDestVal;
        }
        #endregion
    }
}
