/*
 * Converts between WPF Colors and packed 32-bit values laid out as 0xAARRGGBB, and splits such
 * values into separate red, green and blue integers.
 */
using System.Windows.Media;

namespace MB.CPNT.Internal.LED.DorteRo
{
    internal static class LedConverter
    {
        #region Methods

        public static uint ToUint(Color c)
        {
            // A=0xFF, R=0x10, G=0x20, B=0x30 gives 0xFF102030. When A is 0x80 or more the int is
            // negative and is sign-extended to long, and the mask drops those upper bits before
            // the cast.
            return (uint)(((c.A << 24) | (c.R << 16) | (c.G << 8) | (c.B & 0xff)) & 0xffffffffL);
        }

        public static Color ToColor(uint value)
        {
            return Color.FromArgb(
                a: (byte)(value >> 24 & 0xFF),
                r: (byte)(value >> 16 & 0xFF),
                g: (byte)(value >> 8 & 0xFF),
                b: (byte)(value & 0xFF));
        }

        public static Color ToMediaColor(uint value)
        {
            // OR with 0xFF sets every alpha bit, so the result is always opaque whatever the top
            // byte holds.
            return Color.FromArgb(
                a: (byte)((value >> 24) | 0xFF),
                r: (byte)(value >> 16 & 0xFF),
                g: (byte)(value >> 8 & 0xFF),
                b: (byte)(value & 0xFF));
        }

        public static void ToColorValue(uint sourceColorValue, out int redValue, out int greenValue, out int blueValue)
        {
            redValue = 0;
            greenValue = 0;
            blueValue = 0;

            // Zero gives all channels 0, the same result the shifts below would produce; alpha is
            // never returned.
            if (sourceColorValue == 0)
            {
                return;
            }

            redValue = (int)(sourceColorValue >> 16) & 0x000000FF;
            greenValue = (int)(sourceColorValue >> 8) & 0x000000FF;
            blueValue = (int)sourceColorValue & 0x000000FF;
        }

        #endregion Methods
    }
}
