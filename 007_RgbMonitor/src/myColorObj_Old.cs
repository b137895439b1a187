/*
 * Stores a three-byte colour with brightness scaling, but the storage indices are public static
 * fields shared by every instance, and no constructor takes a calibration. Components are written
 * at R_Cal, G_Cal and B_Cal and read back through the same indices.
 */
using System.Drawing;

namespace RgbMonitor
{
    class myColorObj_Old
    {
        /// <summary>
        /// Changing these affects every instance at once, including ones already built. Their bytes
        /// stay where they were written but are read through the new indices, so setting R_Cal to 0
        /// while G_Cal stays 0 makes R return the byte stored as green.
        /// </summary>
        public static int R_Cal = 1;
        public byte R
        {
            get
            {
                return RGB_Array[R_Cal];
            }
        }

        public static int G_Cal = 0;
        public byte G
        {
            get
            {
                return RGB_Array[G_Cal];
            }
        }

        // B_Cal
        public static int B_Cal = 2;
        public byte B
        {
            get
            {
                return RGB_Array[B_Cal];
            }
        }

        public int RGB_Val
        {
            get
            {
                // Packs red into the high byte, then green, then blue, whatever the storage order.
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
        public myColorObj_Old()
        {
            // Blank construct
        }

        public myColorObj_Old(byte _R, byte _G, byte _B, int bri)
        {
            // Levels outside 0 to 9 become 9, the 1.0 factor, so the components are stored
            // unscaled.
            if (bri < 0 || bri > 9)
            {
                // wrong index protection
                bri = 9;
            }

            if (_R != 0)
            {
                // The cast truncates: 100 at level 2 gives 20, and 99 at level 0 gives 4.95,
                // stored as 4.
                double result_R = _R * Bright_Percentage[bri];
                RGB_Array[R_Cal] = (byte)result_R;
            }
            else
            {
                RGB_Array[R_Cal] = 0;
            }

            if (_G != 0)
            {
                double result_G = _G * Bright_Percentage[bri];
                RGB_Array[G_Cal] = (byte)result_G;
            }
            else
            {
                RGB_Array[G_Cal] = 0;
            }

            if (_B != 0)
            {
                double result_B = _B * Bright_Percentage[bri];
                RGB_Array[B_Cal] = (byte)result_B;
            }
            else
            {
                RGB_Array[B_Cal] = 0;
            }
        }

        public myColorObj_Old(Color _color)
        {
            Set(_color);
        }

        public byte[] GetArray()
        {
            // The internal array is returned directly, so edits made by the caller change this
            // object.
            return RGB_Array;
        }

        /// <summary>
        /// Each call multiplies the current bytes again, so levels compound; an out-of-range level
        /// leaves the bytes as they are.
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
            // Copies the components unscaled into the shared index positions; alpha is not kept.
            RGB_Array[R_Cal] = _color.R;
            RGB_Array[G_Cal] = _color.G;
            RGB_Array[B_Cal] = _color.B;
        }
    }
}
