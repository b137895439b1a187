using System.Windows.Media;

namespace BelveLio
{
    /// <summary>
    /// Holds one colour as three separate bytes, with no alpha channel.
    /// </summary>
    public class RGB
    {
        public byte R;
        public byte G;
        public byte B;

        /// <summary>
        /// Set Color Value by a SolidColorBrush Object
        /// </summary>
        /// <param name="brush">SolidColorBrush</param>
        public RGB(SolidColorBrush brush)
        {
            R = brush.Color.R;
            G = brush.Color.G;
            B = brush.Color.B;
        }

        /// <summary>
        /// Set Color Value by a Color Object
        /// </summary>
        /// <param name="clr">Color</param>
        public RGB(Color clr)
        {
            R = clr.R;
            G = clr.G;
            B = clr.B;
        }

        /// <summary>
        /// Set Color Value by a UInt32 Value (0x00RRGGBB)
        /// </summary>
        /// <param name="clr">Color</param>
        public RGB(uint clr)
        {
            R = Common.HighByte(clr);
            G = Common.MiddByte(clr);
            B = Common.LowByte(clr);
        }

        /// <summary>
        /// Set Color Value by Red, Green, Blue value, 
        /// each one ranges from 0x00 to 0xFF
        /// </summary>
        /// <param name="r">value for Color.R</param>
        /// <param name="g">value for Color.G</param>
        /// <param name="b">value for Color.B</param>
        public RGB(byte r, byte g, byte b)
        {
            R = r;
            G = g;
            B = b;
        }

        /// <returns>A UInt32 object, its value should be 0x00RRGGBB</returns>
        public uint value => (uint)G << 8 | B | (uint)R << 16;

        /// <summary>
        /// Each read builds a new brush, and the alpha is always 0xFF.
        /// </summary>
        public SolidColorBrush brush => new SolidColorBrush(Color.FromRgb(R, G, B));
        public Color clr => Color.FromRgb(R, G, B);

        public static RGB To(uint clr)
        {
            return new RGB(clr);
        }
    }
}
