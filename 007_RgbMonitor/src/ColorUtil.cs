/*
 * Converts colours between RGB and HSL, and produces a colour sequence that cycles through the
 * hues. ColorUtil does the conversion both ways. HSLObject keeps a current hue with fixed
 * saturation 1. Each GetColor or GetColorArray call converts that hue to RGB and then moves the
 * hue on by the step. GetColorArray also passes the colour through a calibration object, which
 * only the four-argument Init_Obj creates. So either Init_Obj must run before the getters are
 * used.
 */
using System;
using System.Drawing;

namespace RgbMonitor
{
    #region -- class ColorUtil --------

    public static class ColorUtil
    {
        public static void RGB2HSL(System.Drawing.Color _rgb, out double _h, out double _s, out double _l)
        {
            // Each channel is scaled to 0..1. For example, Color(255, 0, 128) gives r = 1, g = 0
            // and b ≈ 0.502.
            double r = (double)_rgb.R / 255;
            double g = (double)_rgb.G / 255;
            double b = (double)_rgb.B / 255;

            double cmax = r;
            if (cmax < g)
                cmax = g;
            if (cmax < b)
                cmax = b;

            double cmin = r;
            if (cmin > g)
                cmin = g;
            if (cmin > b)
                cmin = b;

            double delta = cmax - cmin;

            _l = (cmax + cmin) / 2.0;
            // Grey input has no hue. The tolerance keeps delta from being used as a near-zero
            // divisor below.
            if (Math.Abs(delta) < 1.0e-5)
            {
                // R == G == B のとき
                _s = 0;
                _h = 0;
                return;
            }

            // At L = 0.5 both formulas give the same value. For pure red (1, 0, 0), L = 0.5, and
            // the second branch gives S = 1 / (2 − 1) = 1.
            if (_l < 0.5)
                _s = delta / (cmax + cmin);
            else
                _s = delta / (2 - cmax - cmin);

            // Each value is how far a channel sits below the maximum, measured in units of delta.
            // They place the hue inside the 60-degree sector picked next.
            double cr = (cmax - r) / delta;
            double cg = (cmax - g) / delta;
            double cb = (cmax - b) / delta;

            // 分岐
            if (r == cmax)
            {
                // MAX値が「r」の場合
                _h = cb - cg;
            }
            else if (g == cmax)
            {
                // MAX値が「g」の場合
                _h = 2 + cr - cb;
            }
            else
            {
                // MAX値が「b」の場合
                _h = 4 + cg - cr;
            }

            _h = _h * 60;
            // A red-dominant colour with more blue than green comes out negative. For (1, 0,
            // 0.502): cb − cg = 0.498 − 1 = −0.502, times 60 gives −30.1, and adding 360 gives
            // 329.9.
            if (_h < 0)
            {
                _h += 360;
            }
        }

        public static Color HSL2RGB(double _Hue, double _Sat, double _Light)
        {
            double temp1;
            // temp1 is the top channel value and temp2 the bottom one. For L = 0.5 and S = 1,
            // temp1 = 1 and temp2 = 0.
            if (_Light <= 0.5)
                temp1 = _Light * (1.0 + _Sat);
            else
                temp1 = _Light + _Sat - _Light * _Sat;

            double temp2 = 2 * _Light - temp1;

            double r, g, b;

            if (_Sat == 0.0d)
            {
                r = _Light;
                g = _Light;
                b = _Light;
            }
            else
            {
                // The three channels read the same hue curve 120 degrees apart. For hue 0: red is
                // evaluated at 120 and gives temp1, green at 0 gives temp2, and blue at −120
                // (shifted to 240) gives temp2, so the result is (255, 0, 0).
                r = QqhToRgb(temp2, temp1, _Hue + 120);
                g = QqhToRgb(temp2, temp1, _Hue);
                b = QqhToRgb(temp2, temp1, _Hue - 120);
            }

            // The cast truncates instead of rounding, so 0.5 × 255 = 127.5 becomes 127.
            int R = (int)(r * 255);
            int G = (int)(g * 255);
            int B = (int)(b * 255);

            return Color.FromArgb(R, G, B);
        }

        /// <summary>
        /// This is a piecewise hue curve: it ramps from q1 to q2 over 0–60, holds q2 until 180,
        /// ramps back down to q1 over 180–240, and stays at q1 after that.
        /// </summary>
        private static double QqhToRgb(double q1, double q2, double hue)
        {
            // Only one shift of 360 is applied. That covers the range HSL2RGB passes in, which is
            // −120 to 480 for hues from 0 to 360.
            if (hue > 360)
                hue -= 360;
            else if (hue < 0)
                hue += 360;

            if (hue < 60)
                return q1 + (q2 - q1) * hue / 60;
            else if (hue < 180)
                return q2;
            else if (hue < 240)
                return q1 + (q2 - q1) * (240 - hue) / 60;
            else
                return q1;
        }
    }
    #endregion

    #region -- HSLObject -------

    public class HSLObject
    {

        /// <summary>
        /// The HSL lightness used is half of the selected entry, so the levels map to 0.05 through
        /// 0.5.
        /// </summary>
        private static double[] Brightness = { 0.1, 0.2, 0.3, 0.4, 0.5,
                                        0.6, 0.7, 0.8, 0.9, 1.0};

        uint bri_lv;


        double light2 = 0.5;
        double step2 = 1;

        private double Lightness;

        private double Hue;
        int iStep;

        private myColorObj cobj;

        public void Init_Obj(double start_hue, uint Bri_Lv, int Step, RGBCalibration _rgbCal)
        {
            cobj = new myColorObj(_rgbCal);

            this.Hue = start_hue;
            // Bri_Lv is unsigned, so only the upper bound needs clamping. For example, level 4
            // gives Lightness = 0.5 × 0.5 = 0.25.
            if (Bri_Lv > 9)
                Bri_Lv = 9;
            bri_lv = Bri_Lv;
            Lightness = 0.5 * HSLObject.Brightness[Bri_Lv];

            iStep = Step;
            // The blue-band lightness changes by one hundredth of the hue step. A step of 2 makes
            // it move by 0.02 per call.
            step2 = 0.01 * Step;
        }

        public void Init_Obj(double start_hue, uint Bri_Lv, int Step)
        {
            this.Hue = start_hue;
            if (Bri_Lv > 9)
                Bri_Lv = 9;
            bri_lv = Bri_Lv;
            Lightness = 0.5 * HSLObject.Brightness[Bri_Lv];

            iStep = Step;
            step2 = 0.01 * Step;
        }

        public System.Drawing.Color GetColor()
        {
            double li = 0;
            li = Lightness;

            System.Drawing.Color rgb = ColorUtil.HSL2RGB(Hue, 1, li);

            Hue += iStep;
            // The hue resets to 0 instead of keeping the remainder. For example, hue 350 with a
            // step of 20 goes to 0, not 10.
            if (Hue >= 360)
            {
                Hue = 0;
            }

            return rgb;
        }

        public System.Drawing.Color GetColor(bool bPatchBlue = false)
        {
            double li = 0;

            // With the blue option, lightness rises by step2 each call for hues 220 to 240 and
            // falls again for 241 to 260; light2 carries over between calls in that band.
            if (bPatchBlue && Hue > 219 && Hue < 241)
            {
                li = (light2 += step2);
            }
            else if (bPatchBlue && Hue > 240 && Hue < 261)
            {
                li = (light2 -= step2);
            }
            else
            {
                li = Lightness;
                // Any hue outside the blue band resets the ramp, so the next pass through the band
                // starts again from 0.5.
                light2 = 0.5;
            }

            System.Drawing.Color rgb = ColorUtil.HSL2RGB(Hue, 1, li);

            Hue += iStep;
            if (Hue >= 360)
            {
                Hue = 0;
            }

            return rgb;
        }


        public byte[] GetColorArray()
        {
            byte[] rgb;

            // Without a calibration object, three zero bytes are returned and the hue is not
            // advanced.
            if (cobj != null)
            {
                System.Drawing.Color c = ColorUtil.HSL2RGB(Hue, 1, Lightness);

                cobj.Set(c);

                rgb = cobj.GetArray();

                Hue += iStep;
                if (Hue >= 360)
                {
                    Hue = 0;
                }
            }
            else
            {
                rgb = new byte[3];
            }

            return rgb;
        }

    }
    #endregion
}
