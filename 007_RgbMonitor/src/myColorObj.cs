/*
 * Holds one colour as three bytes stored at calibration indices, so the byte array can follow the
 * channel order a device needs while R, G, B and RGB_Val still read by colour. Constructors take
 * the indices from an RGBCalibration. They then either scale given components by one of ten
 * brightness levels or copy a Color. SetBrightness scales the stored bytes again.
 */
using System.Drawing;

namespace RgbMonitor
{
    class myColorObj
    {
        /*
         * ** Color Calibration **
         * Begin
         * */
        private int R_Cal = 1;
        public byte R
        {
            get
            {
                return RGB_Array[R_Cal];
            }
        }

        // G_Cal 
        private int G_Cal = 0;
        public byte G
        {
            get
            {
                return RGB_Array[G_Cal];
            }
        }

        /// <summary>
        /// With the defaults (R 1, G 0, B 2), the array stores green, red, blue. The indices must
        /// be distinct values from 0 to 2; otherwise one channel overwrites another or indexing
        /// throws.
        /// </summary>
        private int B_Cal = 2;
        // B_Cal

        public byte B
        {
            get
            {
                return RGB_Array[B_Cal];
            }
        }
        /*
         * End of Calibration'
         * **Color Calibration**
         * */

        public int RGB_Val
        {
            get
            {
                // Red always goes to the high byte, then green, then blue, whatever the storage
                // order: R 0x12, G 0x34, B 0x56 give 0x123456.
                return (RGB_Array[R_Cal] << 16) | (RGB_Array[G_Cal] << 8) | RGB_Array[B_Cal];
            }
        }

        // RGB_Array
        private byte[] RGB_Array = new byte[3];

        // Bright_Percentage
        private double[] Bright_Percentage = new double[] { 0.05, 0.1, 0.2, 0.3, 0.4, 0.6, 0.7, 0.8, 0.9, 1.0 };

        //********************************************************************
        //  Constructor Parts
        //********************************************************************
        public myColorObj()
        {
            // Blank construct
        }

        public myColorObj(byte _R, byte _G, byte _B, int bri_Lv, RGBCalibration _Cal)
        {
            R_Cal = _Cal.R;
            G_Cal = _Cal.G;  
            B_Cal = _Cal.B;

            // An out-of-range level falls back to 9, the 1.0 factor, where SetBrightness instead
            // ignores it.
            if (bri_Lv < 0 || bri_Lv > 9)
            {
                // wrong index protection
                bri_Lv = 9;
            }

            if (_R != 0)
            {
                // The cast truncates the product: 255 at level 0 gives 12.75, stored as 12; 200 at
                // level 5 gives 120.
                double result_R = _R * Bright_Percentage[bri_Lv];
                RGB_Array[R_Cal] = (byte)result_R;
            }
            else
            {
                RGB_Array[R_Cal] = 0;
            }

            if (_G != 0)
            {
                double result_G = _G * Bright_Percentage[bri_Lv];
                RGB_Array[G_Cal] = (byte)result_G;
            }
            else
            {
                RGB_Array[G_Cal] = 0;
            }

            if (_B != 0)
            {
                double result_B = _B * Bright_Percentage[bri_Lv];
                RGB_Array[B_Cal] = (byte)result_B;
            }
            else
            {
                RGB_Array[B_Cal] = 0;
            }
        }

        public myColorObj(Color _color, RGBCalibration _Cal)
        {
            R_Cal = _Cal.R;
            G_Cal = _Cal.G;
            B_Cal = _Cal.B;

            // The indices are assigned first because Set writes through them.
            Set(_color);
        }

        public myColorObj(RGBCalibration _Cal)
        {
            R_Cal = _Cal.R;
            G_Cal = _Cal.G;
            B_Cal = _Cal.B;
        }

        public byte[] GetArray()
        {
            // Returns the internal array itself in storage order, so changes made by the caller
            // alter this object.
            return RGB_Array;
        }

        /// <summary>
        /// Scales the current bytes, so calls compound: 200 at level 4 becomes 80, and a second
        /// call makes it 32. Level 9 leaves the bytes unchanged.
        /// </summary>
        public void SetBrightness(int bright_level)
        {
            if (bright_level < 0 || bright_level > 9)
            {
                return;
            }

            byte val_R = RGB_Array[R_Cal];
            byte val_G = RGB_Array[G_Cal];
            byte val_B = RGB_Array[B_Cal];

            if (val_R != 0)
            {
                double result_R = val_R * Bright_Percentage[bright_level];
                RGB_Array[R_Cal] = (byte)result_R;
            }
            
            if (val_G != 0)
            {
                double result_G = val_G * Bright_Percentage[bright_level];
                RGB_Array[G_Cal] = (byte)result_G;
            }
            
            if (val_B != 0)
            {
                double result_B = val_B * Bright_Percentage[bright_level];
                RGB_Array[B_Cal] = (byte)result_B;
            }
        }

        public void Set(Color _color)
        {
            // Copies the components as given, without brightness scaling; alpha is dropped.
            RGB_Array[R_Cal] = _color.R;
            RGB_Array[G_Cal] = _color.G;
            RGB_Array[B_Cal] = _color.B;
        }
    }
}
