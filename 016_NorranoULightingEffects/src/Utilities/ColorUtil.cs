/*
 * Converts System.Drawing colours to and from HSL, with hue in degrees and saturation and
 * lightness from 0 to 1, and packs a colour into a 32-bit ARGB value. HSL2RGB derives each channel
 * through QqhToRgb from two bounds computed from lightness and saturation.
 */
namespace Norrano.ULightingEffects.Utilities
{
    using System;
    using System.Drawing;

    /// <summary>
    /// Color conversion helpers.
    /// </summary>
    public static class ColorUtil
    {
        /// <summary>  
        /// RGB 轉成 HSL  
        /// </summary>  
        /// <param name="_rgb">RGB颜色对象</param>  
        /// <param name="_h">Hue色相[0, 360]</param>  
        /// <param name="_s">Sat饱和度[0, 1]</param>  
        /// <param name="_l">Light亮度[0, 1]</param>  
        public static void RGB2HSL(Color _rgb, out double _h, out double _s, out double _l) {
			// cmax, cmay and cmaz are red, green and blue scaled to 0..1; cmax_val and cmix_val
			// are the largest and smallest of them.
			var cmax = _rgb.R / 255.0;
			var cmay = _rgb.G / 255.0;
			var cmaz = _rgb.B / 255.0;
			var cmax_val = cmax;
			if (cmax_val < cmay) cmax_val = cmay;
			if (cmax_val < cmaz) cmax_val = cmaz;
			var cmix_val = cmax;
			if (cmix_val > cmay) cmix_val = cmay;
			if (cmix_val > cmaz) cmix_val = cmaz;
			var v_sub = cmax_val - cmix_val;
			_l = (cmax_val + cmix_val) / 2;
			if (Math.Abs(v_sub) < 0.00001) {
				_s = 0;
				_h = 0;
			}
			else {
				if (_l < 0.5)
					_s = v_sub / (cmax_val + cmix_val);
				else
					_s = v_sub / ((2 - cmax_val) - cmix_val);
				var sr = (cmax_val - cmax) / v_sub;
				var sg = (cmax_val - cmay) / v_sub;
				var sb = (cmax_val - cmaz) / v_sub;
                // Example: pure green (0,255,0) has its maximum in green, so hue is 2 + sr - sb =
                // 2 + 1 - 1 = 2, and times 60 that gives 120.
                if (cmax == cmax_val) _h = (sb - sg);
				else if (cmay == cmax_val) _h = 2 + sr - sb;
				else _h = 4 + sg - sr;
				_h = (_h * 60);
				if (_h < 0) _h = _h + 360;
			}
		}

		/// <summary>
		/// Converts a HSL to a RGB value.
		/// </summary>
		/// <param name="_Hue">The HUE.</param>
		/// <param name="_Sat">The Sat.</param>
		/// <param name="_Light">The Light.</param>
		/// <returns></returns>
		public static Color HSL2RGB(double _Hue, double _Sat, double _Light) {
			double q;
			if (_Light <= 0.5)
				q = _Light * (1 + _Sat);
			else
				q = (_Light + _Sat) - (_Light * _Sat);
			var p = 2 * _Light - q;
			double r, g, b;
			if (_Sat == 0) {
				r = _Light;
				g = _Light;
				b = _Light;
			}
			else {
				r = QqhToRgb(p, q, _Hue + 120);
				g = QqhToRgb(p, q, _Hue);
				b = QqhToRgb(p, q, _Hue - 120);
			}

			// Channels are truncated, not rounded: lightness 0.5 at zero saturation gives 127.
			// Inputs outside 0..1 produce out-of-range channel values, which Color.FromArgb
			// rejects with an exception.
			var red = (int)(r * 255);
			var green = (int)(g * 255);
			var blue = (int)(b * 255);
			return Color.FromArgb(red, green, blue);
		}

        public static UInt32 ColorToUInt(Color color) {
            // Alpha lands in the top byte, so opaque red becomes 0xFFFF0000.
            return (UInt32)(color.A << 24 | color.R << 16 | color.G << 8 | color.B);
        }

        private static double QqhToRgb(double q1, double q2, double hue) {
			// Only one wrap is applied; HSL2RGB's offsets of ±120 on a hue of 0..360 stay within
			// one turn.
			if (hue > 360) hue -= 360;
			else if (hue < 0) hue += 360;
			if (hue < 60) return q1 + (q2 - q1) * hue / 60;
			if (hue < 180) return q2;
			if (hue < 240) return q1 + (q2 - q1) * (240 - hue) / 60;
			return q1;
		}

    }
}
