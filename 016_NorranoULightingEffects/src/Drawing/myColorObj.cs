/*
 * Stores an RGB color as three bytes whose positions come from a calibration, so a device can
 * receive channels in its own order. RGBCalibration gives, for each of R, G and B, the array index
 * where that channel is written; myColorObj reads and writes through those indexes. GetArray hands
 * out the internal array itself, so later Set or SetBrightness calls change what earlier callers
 * hold. Brightness levels 0–9 scale each channel through a percentage table. myColorObj_Old does
 * the same with a single static channel order shared by all its instances.
 */
using System.Drawing;

namespace Norrano.ULightingEffects.Drawing
{
    /// <summary>
    /// Each field is an index 0–2 into the three-byte color array; for example (1, 0, 2) writes red
    /// to byte 1 and green to byte 0, giving a green-red-blue order.
    /// </summary>
    public struct RGBCalibration
    {
        public byte R;
        public byte G;
        public byte B;

        public RGBCalibration(int cal_r, int cal_g, int cal_b)
        {
            // The cast keeps the low eight bits of each int, and the result is used directly as an
            // array index.
            R = (byte)cal_r;
            G = (byte)cal_g;
            B = (byte)cal_b;
        }
    }

    public class myColorObj
    {
        #region Properties
        /// <summary>
        /// These defaults give green-red-blue order (red at byte 1, green at 0, blue at 2) and are
        /// what the parameterless constructor uses.
        /// </summary>
        private int R_Cal = 1;
        private int G_Cal;
        private int B_Cal = 2;

        private byte[] RGB_Array = new byte[3];
        #endregion

        #region Variables
        public byte R
        {
            get { return (RGB_Array[R_Cal]); }
        }

        public byte G
        {
            get { return (RGB_Array[G_Cal]); }
        }

        public byte B
        {
            get { return (RGB_Array[B_Cal]); }
        }

        /// <summary>
        /// Packs the channels as 0xRRGGBB, read through the calibration indexes, so it reports
        /// logical RGB whatever the byte order in the array.
        /// </summary>
        public int RGB_Val
        {
            get { return RGB_Array[R_Cal] << 16 | RGB_Array[G_Cal] << 8 | RGB_Array[B_Cal]; }
        }
        #endregion

        #region private member
        /// <summary>
        /// Maps brightness level 0–9 to a channel multiplier; level 0 keeps 5 percent and level 9
        /// keeps the full value.
        /// </summary>
        private double[] Bright_Percentage = new double[] { 0.05, 0.1, 0.2, 0.3, 0.4, 0.6, 0.7, 0.8, 0.9, 1.0 };
        #endregion
        #region Functions

        #region Constructors
        public myColorObj()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="myColorObj"/> class.
        /// </summary>
        /// <param name="_R">The r.</param>
        /// <param name="_G">The g.</param>
        /// <param name="_B">The b.</param>
        public myColorObj(byte _R, byte _G, byte _B, int bri_Lv, RGBCalibration _Cal)
        {
            R_Cal = _Cal.R;
            G_Cal = _Cal.G;
            B_Cal = _Cal.B;
            // An out-of-range level falls back to full brightness, whereas SetBrightness ignores
            // an out-of-range level.
            if (bri_Lv < 0 || bri_Lv > 9)
                bri_Lv = 9;

            if (_R != 0)
            {
                // Scaling then casting truncates toward zero: R = 200 at level 4 gives 200 × 0.4 =
                // 80, and R = 3 at level 0 gives 0.15, which is stored as 0.
                double confainR = (_R * Bright_Percentage[bri_Lv]);
                RGB_Array[R_Cal] = (byte)confainR;
            }
            else
                RGB_Array[R_Cal] = (0);

            if (_G != 0)
            {
                double confaaiG = (_G * Bright_Percentage[bri_Lv]);
                RGB_Array[G_Cal] = (byte)confaaiG;
            }
            else
                RGB_Array[G_Cal] = 0;

            if (_B != 0)
            {
                double confaaiB = (_B * Bright_Percentage[bri_Lv]);
                RGB_Array[B_Cal] = (byte)confaaiB;
            }
            else
                RGB_Array[B_Cal] = 0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="myColorObj" /> class.
        /// </summary>
        /// <param name="_color">The color.</param>
        public myColorObj(Color _color, RGBCalibration _Cal)
        {
            R_Cal = _Cal.R;
            G_Cal = _Cal.G;
            B_Cal = _Cal.B;
            // Set writes the raw channel values with no brightness scaling.
            Set(_color);
        }
        public myColorObj(RGBCalibration _Cal)
        {
            R_Cal = _Cal.R;
            G_Cal = _Cal.G;
            B_Cal = _Cal.B;
        }
        #endregion
        #region Public Methods


        /// <summary>
        /// Returns the live internal array, not a copy.
        /// </summary>
        public byte[] GetArray()
        {
            return RGB_Array;
        }

        /// <summary>
        /// Scales the values already stored, so calls compound: level 4 applied twice turns 200
        /// into 80 and then 32. An out-of-range level leaves the color unchanged.
        /// </summary>
        public void SetBrightness(int bright_level)
        {
            if (bright_level < 0 || bright_level > 9)
                return;

            byte _iPercentColor_1 = RGB_Array[R_Cal];
            // The zero check skips channels that would stay 0 anyway.
            if (_iPercentColor_1 != 0)
            {
                double iTemp_1 = (_iPercentColor_1 * Bright_Percentage[bright_level]);
                RGB_Array[R_Cal] = (byte)iTemp_1;
            }

            byte _iPercentColor_2 = RGB_Array[G_Cal];
            if (_iPercentColor_2 != 0)
            {
                double iTemp_2 = _iPercentColor_2 * Bright_Percentage[bright_level];
                RGB_Array[G_Cal] = (byte)iTemp_2;
            }

            byte _iPercentColor_3 = RGB_Array[B_Cal];
            if (_iPercentColor_3 != 0)
            {
                double iTemp_3 = _iPercentColor_3 * Bright_Percentage[bright_level];
                RGB_Array[B_Cal] = (byte)iTemp_3;
            }
        }

        public void Set(Color _color)
        {
            RGB_Array[R_Cal] = _color.R;
            RGB_Array[G_Cal] = _color.G;
            RGB_Array[B_Cal] = _color.B;
        }

        #endregion
        #endregion

    }

    /// <summary>
    /// Works like myColorObj, but its channel order comes from public static fields, so changing
    /// R_Cal, G_Cal or B_Cal changes how every instance reads and writes its array.
    /// </summary>
    public class myColorObj_Old
    {
        #region Properties

        #endregion

        #region Variables
        public byte R
        {
            get { return (RGB_Array[R_Cal]); }
        }

        public byte G
        {
            get { return (RGB_Array[G_Cal]); }
        }

        public byte B
        {
            get { return (RGB_Array[B_Cal]); }
        }

        public int RGB_Val
        {
            get { return RGB_Array[R_Cal] << 16 | RGB_Array[G_Cal] << 8 | RGB_Array[B_Cal]; }
        }
        #endregion

        #region private member
        private byte[] RGB_Array = new byte[3];
        private double[] Bright_Percentage = new double[] { 0.05, 0.1, 0.2, 0.3, 0.4, 0.6, 0.7, 0.8, 0.9, 1.0 };
        #endregion
        #region Functions

        #region Constructors
        public myColorObj_Old()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="myColorObj_Old"/> class.
        /// </summary>
        /// <param name="_R">The r.</param>
        /// <param name="_G">The g.</param>
        /// <param name="_B">The b.</param>
        public myColorObj_Old(byte _R, byte _G, byte _B, int bri)
        {
            // As in myColorObj, an out-of-range level falls back to 9, which is full brightness.
            if (bri < 0 || bri > 9)
                bri = 9;

            if (_R != 0)
            {
                double confainR = (_R * Bright_Percentage[bri]);
                RGB_Array[R_Cal] = (byte)confainR;
            }
            else
                RGB_Array[R_Cal] = (0);

            if (_G != 0)
            {
                double confaaiG = (_G * Bright_Percentage[bri]);
                RGB_Array[G_Cal] = (byte)confaaiG;
            }
            else
                RGB_Array[G_Cal] = 0;

            if (_B != 0)
            {
                double confaaiB = (_B * Bright_Percentage[bri]);
                RGB_Array[B_Cal] = (byte)confaaiB;
            }
            else
                RGB_Array[B_Cal] = 0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="myColorObj_Old" /> class.
        /// </summary>
        /// <param name="_color">The color.</param>
        public myColorObj_Old(Color _color)
        {
            Set(_color);
        }


        #endregion
        #region Public Methods


        public byte[] GetArray()
        {
            return RGB_Array;
        }

        public void SetBrightness(int bright_level)
        {
            if (bright_level < 0 || bright_level > 9)
                return;

            byte _iPercentColor_1 = RGB_Array[R_Cal];
            if (_iPercentColor_1 != 0)
            {
                double iTemp_1 = (_iPercentColor_1 * Bright_Percentage[bright_level]);
                RGB_Array[R_Cal] = (byte)iTemp_1;
            }

            byte _iPercentColor_2 = RGB_Array[G_Cal];
            if (_iPercentColor_2 != 0)
            {
                double iTemp_2 = _iPercentColor_2 * Bright_Percentage[bright_level];
                RGB_Array[G_Cal] = (byte)iTemp_2;
            }

            byte _iPercentColor_3 = RGB_Array[B_Cal];
            if (_iPercentColor_3 != 0)
            {
                double iTemp_3 = _iPercentColor_3 * Bright_Percentage[bright_level];
                RGB_Array[B_Cal] = (byte)iTemp_3;
            }
        }

        public void Set(Color _color)
        {
            RGB_Array[R_Cal] = _color.R;
            RGB_Array[G_Cal] = _color.G;
            RGB_Array[B_Cal] = _color.B;
        }

        #endregion
        #endregion

        #region Private Method
        /// <summary>
        /// These fields are static and public, so assigning them reorders channels for all
        /// instances at once; by default green sits at byte 0.
        /// </summary>
        public static int R_Cal = 1;
        public static int G_Cal = 0;
        public static int B_Cal = 2;
        #endregion

    }
}
