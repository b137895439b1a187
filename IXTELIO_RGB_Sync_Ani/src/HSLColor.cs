using System;
using System.Drawing;

namespace UIEffect.WPF_Color_wheel
{
    /// <summary>
    /// A colour kept as hue (degrees), saturation and luminosity (0 to 1) with its alpha; Color
    /// gives it back as RGB. The conversions are rounded, so an RGB colour comes back unchanged.
    /// </summary>
    public class HSLColor
    {
        private readonly byte alpha;
        private readonly double hue;
        private readonly double saturation;
        private readonly double luminosity;

        public HSLColor(Color color)
        {
            alpha = color.A;
            double r = color.R / 255.0;
            double g = color.G / 255.0;
            double b = color.B / 255.0;
            double cmax = Math.Max(r, Math.Max(g, b));
            double cmin = Math.Min(r, Math.Min(g, b));
            double delta = cmax - cmin;

            // Pure red (255, 0, 0) gives delta 1, luminosity 0.5, saturation 1 and hue 0.
            luminosity = (cmax + cmin) / 2.0;
            // Greys have no hue and no saturation.
            if (delta < 1.0e-5)
            {
                // Hue and saturation stay 0, so Color gives every channel the luminosity.
                return;
            }
            // The two denominators agree at luminosity 0.5: both are 1 when cmax + cmin is 1.
            saturation = luminosity < 0.5 ? delta / (cmax + cmin) : delta / (2 - cmax - cmin);
            // Ties go to red first. Magenta (255, 0, 255) gives (0 - 1) / 1 = -1, then -60, then
            // 300 below.
            if (r == cmax)
            {
                hue = (g - b) / delta;
            }
            else if (g == cmax)
            {
                hue = 2 + (b - r) / delta;
            }
            else
            {
                hue = 4 + (r - g) / delta;
            }
            hue *= 60;
            if (hue < 0)
            {
                hue += 360;
            }
        }

        public Color Color
        {
            get
            {
                double q = luminosity <= 0.5 ? luminosity * (1.0 + saturation) : luminosity + saturation - luminosity * saturation;
                double p = 2 * luminosity - q;
                // Red reads at hue + 120 and blue at hue - 120. For red (q 1, p 0), red gets
                // HueToRgb(120) = q = 1 and blue HueToRgb(240) = p = 0.
                return Color.FromArgb(alpha, ToByte(HueToRgb(p, q, hue + 120)), ToByte(HueToRgb(p, q, hue)), ToByte(HueToRgb(p, q, hue - 120)));
            }
        }

        private static double HueToRgb(double p, double q, double h)
        {
            // One wrap is enough because hue lies in [0, 360) and the offsets are ±120.
            if (h >= 360)
                h -= 360;
            else if (h < 0)
                h += 360;

            if (h < 60)
                return p + (q - p) * h / 60;
            else if (h < 180)
                return q;
            else if (h < 240)
                return p + (q - p) * (240 - h) / 60;
            else
                return p;
        }

        private static int ToByte(double v)
        {
            // Math.Round rounds halves to even; v is 0..1 here, so the result is 0..255.
            return (int)Math.Round(v * 255);
        }
    }
}
