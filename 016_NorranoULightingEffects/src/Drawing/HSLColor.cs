using System.Drawing;
using Norrano.ULightingEffects.Utilities;

namespace Norrano.ULightingEffects.Drawing
{
    /// <summary>
    /// A colour as hue (degrees), saturation and lightness (0..1), converted by ColorUtil.
    /// </summary>
    public class HSLColor
    {
        public HSLColor(Color color)
        {
            double hue, saturation, lightness;

            ColorUtil.RGB2HSL(color, out hue, out saturation, out lightness);
            Hue = hue;
            Saturation = saturation;
            Lightness = lightness;
        }

        public double Hue { get; set; }

        public double Saturation { get; set; }

        public double Lightness { get; set; }

        /// <summary>
        /// The RGB colour of the current hue, saturation and lightness.
        /// </summary>
        public Color Color => ColorUtil.HSL2RGB(Hue, Saturation, Lightness);
    }
}
