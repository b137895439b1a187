/*
 * Produces a sequence of colors by stepping a hue around the color wheel at full saturation. An
 * Init_Obj overload sets the start hue, a brightness level that scales lightness, and the hue
 * step. Each GetColor or GetColorArray call then returns the current color and advances the hue,
 * so Init_Obj must run first. GetColorArray needs the overload that takes an RGBCalibration,
 * because that overload creates the channel-ordering object; without it, GetColorArray returns
 * three zero bytes.
 */
using System.Drawing;

using Norrano.ULightingEffects.Utilities;

namespace Norrano.ULightingEffects.Drawing
{
    /// <summary>
    /// Represents the structure of a Hue, Saturation and Luminosity color 
    /// system
    /// </summary>
    public class HSLObject
    {

        #region Private Variables
        private uint bri_lv;
        private double Lightness;
        private double Hue;
        private int iStep;
        private myColorObj cobj;

        private double light2 = 0.5;
        private double step2 = 1.0;


        /// <summary>
        /// Indexed by the brightness level, clamped to 0–9. Lightness is half the entry, so level 9
        /// gives 0.5 and level 0 gives 0.05.
        /// </summary>
        private static double[] Brightness = new double[] { 0.1, 0.2, 0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9, 1.0 };
        #endregion

        #region Functions
        #region Public Methods

        public void Init_Obj(double start_hue, uint Bri_Lv, int Step, RGBCalibration _rgbCal)
        {
            cobj = new myColorObj(_rgbCal);
            Hue = start_hue;

            if (Bri_Lv > 9)
            {
                Bri_Lv = 9;
            }

            bri_lv = Bri_Lv;


            Lightness = 0.5 * Brightness[Bri_Lv];
            iStep = Step;

            // step2 is the per-call lightness change used in the blue band of GetColor(bool); a
            // Step of 5 gives 0.05.
            step2 = 0.01 * Step;
        }

        public void Init_Obj(double start_hue, uint Bri_Lv, int Step)
        {
            Hue = start_hue;

            if (Bri_Lv > 9)
            {
                Bri_Lv = 9;
            }

            bri_lv = Bri_Lv;

            Lightness = 0.5 * Brightness[Bri_Lv];
            iStep = Step;

            step2 = 0.01 * Step;
        }

        public Color GetColor()
        {
            double _lum = 0;

            _lum = Lightness;

                  
            Color _colorObject = ColorUtil.HSL2RGB(Hue, 1.0, _lum);

            Hue += iStep;

            // The hue wraps to 0 rather than having 360 subtracted, so with a step of 7 a hue that
            // reaches 364 becomes 0, not 4.
            if (Hue >= 360)
            {
                Hue = 0;
            }

            return _colorObject;
        }


        public Color GetColor(bool bPatchBlue = false)
        {
            double _lum = 0;

            // light2 persists across calls while the hue stays in the band below; outside it, it
            // starts again at 0.5. It rises by step2 per call for hues above 219 and below 241,
            // and falls for hues above 240 and below 261.
            if (bPatchBlue && (Hue > 219) && (Hue < 241))
            {
                _lum = light2 +=  step2; // Up
            }
            else if (bPatchBlue && Hue > 240 && Hue < 261)
            {
                _lum = light2 -= step2;
            }
            else
            {
                _lum = Lightness;
                light2 = 0.5;
            }


            Color _colorObject = ColorUtil.HSL2RGB(Hue, 1.0, _lum);

            Hue += iStep;

            if (Hue >= 360)
            {
                Hue = 0;
            }
              
            return _colorObject;
        }

        public byte[] GetColorArray()
        {
            byte[] _byteArray;
            // Without cobj the hue is not advanced, so repeated calls stay on the same point of
            // the wheel.
            if (cobj != null)
            {
                Color _colorObject = ColorUtil.HSL2RGB(Hue, 1.0, Lightness);
                cobj.Set(_colorObject);
                _byteArray = cobj.GetArray();

                Hue += iStep;

                if (Hue >= 360)
                {
                    Hue = 0;
                }
               
            }
            else
                _byteArray = new byte[3];

            return _byteArray;
        }
        #endregion

        #endregion
    }

}
