/*
 * Holds one opaque RGB color and converts it between a WPF Color, a SolidColorBrush and a packed
 * uint; the static To helpers just wrap the constructors.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace VeldaRen
{
    public class RGBUtil
    {
        public byte R;
        public byte G;
        public byte B;

        public uint Value
        {
            // Packs as 0xRRGGBB with the top byte zero: R 0x12, G 0x34 and B 0x56 give 0x123456.
            get { return ((uint)R << 16) | ((uint)G << 8) | B; }
        }

        public SolidColorBrush Brush
        {
            // Builds a new brush on every read, and alpha is always 255 because FromRgb is used.
            get { return new SolidColorBrush(Color.FromRgb(R, G, B)); }
        }
        public Color Color
        {
            get { return Color.FromRgb(R, G, B); }
        }

        public RGBUtil(SolidColorBrush brush)
        {
            R = brush.Color.R;
            G = brush.Color.G;
            B = brush.Color.B;
        }

        public RGBUtil(Color color)
        {
            R = color.R;
            G = color.G;
            B = color.B;
        }

        public RGBUtil(uint color)
        {
            R = ByteUtil.HighByte(color);
            G = ByteUtil.MiddByte(color);
            B = ByteUtil.LowByte(color);
        }

        public RGBUtil(byte r, byte g, byte b)
        {
            this.R = r;
            this.G = g;
            this.B = b;
        }

        public static RGBUtil To(uint color)
        {
            return new RGBUtil(color);
        }

        public static RGBUtil To(Color color)
        {
            return new RGBUtil(color);
        }
    }
}
