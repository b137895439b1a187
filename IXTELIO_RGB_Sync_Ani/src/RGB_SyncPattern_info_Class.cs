using System.Windows.Media;

namespace IXTELIO_RGB_Sync_Ani
{
    /// <summary>
    /// The page's current pattern: the preview brush (its colour is the pattern's colour), the
    /// pattern number and the speed and brightness as stored in rgbcfg.xml (twice the slider level).
    /// </summary>
    public class RGB_SyncPattern_info_Class
    {
        public SolidColorBrush BG_Brush { get; } = new SolidColorBrush();

        public int Pattern_Type { get; set; }

        public int Speed { get; set; }

        public int Brighiness { get; set; }

        /// <summary>
        /// The brush colour, opaque (0xFFRRGGBB).
        /// </summary>
        public uint Color_rgbValue
        {
            get { return 0xFF000000 | (Color_ArgbValue & 0x00FFFFFF); }
        }

        /// <summary>
        /// The brush colour with its alpha (0xAARRGGBB).
        /// </summary>
        public uint Color_ArgbValue
        {
            get
            {
                Color c = BG_Brush.Color;
                return ((uint)c.A << 24) | ((uint)c.R << 16) | ((uint)c.G << 8) | c.B;
            }
        }
    }
}
