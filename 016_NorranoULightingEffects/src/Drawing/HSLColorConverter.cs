using System;
using System.Collections.Generic;
using System.Drawing;


namespace Norrano.ULightingEffects.Drawing
{
    /// <summary>
    /// Builds packed ARGB colour tables by stepping the hue of a base colour.
    /// </summary>
    public static class HSLColorConverter
    {

        #region Public Methods

        /// <summary>
        /// Converts to rainbowcolor.
        /// </summary>
        /// <param name="sourceBaseColor">Color of the source base.</param>
        /// <param name="sourceBandCount">The source band count.</param>
        /// <param name="destinationColorTable">The destination color table.</param>
        public static void ToRainbowColor(Color sourceBaseColor, int sourceBandCount, ref List<uint> destinationColorTable)
        {
            // Only Hue is assigned per band, so saturation and lightness stay those of the base
            // colour.
            HSLColor hslColorObject = new HSLColor(sourceBaseColor);
            // Rainbow color equal distribution
            double bandsDegree = 0;
            if (destinationColorTable == null)
            {
                return;
            }
            // The table is emptied before the band check, so zero bands leaves it empty. A null
            // table is left untouched.
            if (destinationColorTable.Count > 0)
            {
                destinationColorTable.Clear();
            }
            if (sourceBandCount == 0)
            {
                return;
            }
            // This is integer division, then one degree more. For 5 bands, 360 / 6 = 60, so the
            // step is 61 and the hues are 279, 218, 157, 96 and 35.
            bandsDegree = 360 / (sourceBandCount + 1);
            bandsDegree++;
            for (int i = 0; i < sourceBandCount; i++)
            {
                if (i < sourceBandCount)
                {
                    double keyColor = 340 - bandsDegree * (i + 1);
                    if (keyColor >= 0)
                    {
                        hslColorObject.Hue = keyColor;
                    }
                    else
                    {
                        // When the hue would fall below zero, it steps on from the previous band
                        // instead.
                        hslColorObject.Hue += bandsDegree;
                    }

                    // Add rainbow band to color table.
                    destinationColorTable.Add(ColorToUInt(hslColorObject.Color));
                    // HSLColor to Color to UInt
                }
            }
        }

        /// <summary>
        /// Colors to uint.
        /// </summary>
        /// <param name="color">The color.</param>
        /// <returns>System.UInt32.</returns>
        public static uint ColorToUInt(Color color) => (uint)((color.A << 24) | (color.R << 16) |
                       (color.G << 8) | (color.B << 0));
        #endregion

    }
}
