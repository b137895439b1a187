/*
 * Holds one effect setting: a speed, a brightness and a UleLedColor. One constructor sets
 * everything to zero, and another copies the channels of a System.Drawing.Color into a new
 * UleLedColor.
 */
using System.Drawing;

namespace Norrano.ULightingEffects.Devices
{
    internal class UleLedEffectConfig
    {
        public UleLedEffectConfig() : this(0, 0, 0, 0, 0)
        {
        }

        /// <summary>
        /// Only R, G and B are copied; the alpha channel of the Color is dropped.
        /// </summary>
        public UleLedEffectConfig(int newSpeed, Color newColor, int newBrightness)
            : this(newSpeed, newColor.R, newColor.G, newColor.B, newBrightness)
        {
        }

        public UleLedEffectConfig(
            int newSpeed, int colorR, int colorG, int colorB, int newBrightness)
        {
            this.Speed = newSpeed;
            this.LedColor = new UleLedColor()
            {
                Red = colorR,
                Green = colorG,
                Blue = colorB
            };
            this.Brightness = newBrightness;
        }

        public int Speed { get; set; }

        public UleLedColor LedColor { get; set; }

        public int Brightness { get; set; }
    }
}
