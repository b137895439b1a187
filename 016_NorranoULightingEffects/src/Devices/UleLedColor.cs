/*
 * Represents an RGB color as three int components with no range limits, compared by value through
 * Equals and convertible through IConvertible. Each numeric conversion starts from one packed uint
 * built by ConvertToUInt32 with alpha fixed at 255, then passes it to the matching System.Convert
 * method. The string conversion formats the three components instead.
 */
using System;

namespace Norrano.ULightingEffects.Devices
{
    /// <summary>
    /// Components are plain ints and nothing clamps them to 0–255, which matters for the bit
    /// packing in ConvertToUInt32.
    /// </summary>
    internal class UleLedColor : IEquatable<UleLedColor>, IConvertible
    {

        /// <summary>
        /// Gets or sets the red component of the color represented by this RGB color.
        /// </summary>
        public int Red { get; set; }

        /// <summary>
        /// Gets or sets the green component of the color represented by this RGB color.
        /// </summary>
        public int Green { get; set; }

        /// <summary>
        /// Gets or sets the blue component of the color represented by this RGB color.
        /// </summary>
        public int Blue { get; set; }

        public UleLedColor()
        {
            this.Red = 0;
            this.Green = 0;
            this.Blue = 0;
        }

        /// <summary>
        /// Returns a separate instance with the same three components, typed as object, so callers
        /// cast it back. Changing the copy leaves the original unchanged.
        /// </summary>
        public object Clone()
        {
            var newColor = new UleLedColor()
            {
                Red = this.Red,
                Green = this.Green,
                Blue = this.Blue
            };
            return newColor;
        }

        /// <summary>
        /// Checks red, then green, then blue, and returns false at the first component that
        /// differs; the result is true only when all three match.
        /// </summary>
        public bool Equals(UleLedColor other)
        {
            bool result = false;

            if (this.Red != other.Red)
            {
                return result;
            }

            if (this.Green != other.Green)
            {
                return result;
            }

            if (this.Blue != other.Blue)
            {
                return result;
            }

            result = true;
            return result;
        }

        public TypeCode GetTypeCode()
        {
            return TypeCode.Object;
        }

        /// <summary>
        /// Any nonzero component, including a negative one, gives true; only (0, 0, 0) gives false.
        /// </summary>
        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            if ((this.Red != 0) ||
                (this.Green != 0) ||
                (this.Blue != 0))
            {
                return true;
            }

            return false;
        }

        byte IConvertible.ToByte(IFormatProvider provider)
        {
            return Convert.ToByte(ConvertToUInt32(255, this.Red, this.Green, this.Blue));
        }

        char IConvertible.ToChar(IFormatProvider provider)
        {
            return Convert.ToChar(ConvertToUInt32(255, this.Red, this.Green, this.Blue));
        }

        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            return Convert.ToDateTime(ConvertToUInt32(255, this.Red, this.Green, this.Blue));
        }

        Decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            return Convert.ToDecimal(ConvertToUInt32(255, this.Red, this.Green, this.Blue));
        }

        double IConvertible.ToDouble(IFormatProvider provider)
        {
            return Convert.ToDouble(ConvertToUInt32(255, this.Red, this.Green, this.Blue));
        }

        short IConvertible.ToInt16(IFormatProvider provider)
        {
            return Convert.ToInt16(ConvertToUInt32(255, this.Red, this.Green, this.Blue));
        }

        int IConvertible.ToInt32(IFormatProvider provider)
        {
            return Convert.ToInt32(ConvertToUInt32(255, this.Red, this.Green, this.Blue));
        }

        long IConvertible.ToInt64(IFormatProvider provider)
        {
            return Convert.ToInt64(ConvertToUInt32(255, this.Red, this.Green, this.Blue));
        }

        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            return Convert.ToSByte(ConvertToUInt32(255, this.Red, this.Green, this.Blue));
        }

        float IConvertible.ToSingle(IFormatProvider provider)
        {
            return Convert.ToSingle(ConvertToUInt32(255, this.Red, this.Green, this.Blue));
        }

        /// <summary>
        /// This is an explicit interface implementation, so it is reached only through an
        /// IConvertible reference. Red 255, green 128, blue 0 gives "(255, 128, 0)".
        /// </summary>
        string IConvertible.ToString(IFormatProvider provider)
        {
            return string.Format("({0}, {1}, {2})", this.Red, this.Green, this.Blue);
        }

        /// <summary>
        /// Converts the packed uint, not the color object, to the requested type.
        /// </summary>
        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            return Convert.ChangeType(ConvertToUInt32(255, this.Red, this.Green, this.Blue), conversionType);
        }

        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            return Convert.ToUInt16(ConvertToUInt32(255, this.Red, this.Green, this.Blue));
        }

        /// <summary>
        /// The one numeric conversion that returns the packed value directly, without going through
        /// System.Convert.
        /// </summary>
        uint IConvertible.ToUInt32(IFormatProvider provider)
        {
            return ConvertToUInt32(255, this.Red, this.Green, this.Blue);
        }

        ulong IConvertible.ToUInt64(IFormatProvider provider)
        {
            return Convert.ToUInt64(ConvertToUInt32(255, this.Red, this.Green, this.Blue));
        }

        /// <summary>
        /// Packs alpha, red, green and blue into bits 24–31, 16–23, 8–15 and 0–7; an input of zero
        /// or less adds nothing. For example, 255, 255, 128, 0 gives 0xFF000000 | 0x00FF0000 |
        /// 0x00008000 = 0xFFFF8000. Nothing masks the inputs, so a value above 255 spills into the
        /// next byte up.
        /// </summary>
        private uint ConvertToUInt32(int newAlpha, int newRed, int newGreen, int newBlue)
        {
            uint result = 0;
            if (newAlpha > 0)
            {
                // 255 << 24 overflows int to a negative number, and in the default unchecked
                // context the cast to uint turns it back into 0xFF000000.
                result = (uint)(newAlpha << 24);
            }
            if (newRed > 0)
            {
                result |= (uint)(newRed << 16);
            }
            if (newGreen > 0)
            {
                result |= (uint)(newGreen << 8);
            }
            if (newBlue > 0)
            {
                result |= (uint)newBlue;
            }
            return result;
        }
    }
}
