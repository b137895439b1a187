using Norrano.ULightingEffects.Devices.Apacer.MemoryModule;
using System;
using System.Collections.Generic;

namespace Norrano.ULightingEffects.Devices.Apacer.MemoryModule
{
    /// <summary>
    /// Defines the <see cref="ApacerMemoryDevice" />
    /// </summary>
    internal class ApacerMemoryDevice : IUleDevice
    {
        /// <summary>
        /// Defines the Color_R
        /// </summary>
        private byte Color_R { get; set; }

        /// <summary>
        /// Defines the Color_G
        /// </summary>
        private byte Color_G { get; set; }

        /// <summary>
        /// Defines the Color_B
        /// </summary>
        private byte Color_B { get; set; }

        /// <summary>
        /// Defines the Speed_Value
        /// </summary>
        private byte Speed_Value { get; set; }

        /// <summary>
        /// Defines the bIsSkxCpu
        /// </summary>
        private bool bIsSkxCpu { get; set; }

        /// <summary>
        /// The SetPattern
        /// </summary>
        /// <param name="iPattn">The <see cref="int"/></param>
        /// <returns>The <see cref="uint"/></returns>
        public uint SetPattern(int iPattn)
        {
            uint ret = (uint)UleErrorCodes.ERROR_SUCCESS;
            byte setMode = 0;

            // An unsupported device makes no native call and returns ERROR_INVALID_OPERATION
            // (4317).
            if (IsSupported == false)
            {
                ret = (uint)UleErrorCodes.ERROR_INVALID_OPERATION;
            }
            else
            {
                // Indices 3 and 4 both select Flash. Any index outside 0 to 9 leaves
                // CurrentLedMode unchanged, and the call below resends the previous mode.
                switch (iPattn)
                {
                    case 0:
                        CurrentLedMode = ApacerLedMode.Close;
                        break;

                    case 1:
                        CurrentLedMode = ApacerLedMode.Static;
                        break;

                    case 2:
                        CurrentLedMode = ApacerLedMode.Breah;
                        break;

                    case 3:
                        CurrentLedMode = ApacerLedMode.Flash;
                        break;

                    case 4:
                        CurrentLedMode = ApacerLedMode.Flash;
                        break;

                    case 5:
                        CurrentLedMode = ApacerLedMode.Spectrum;
                        break;

                    case 6:
                        CurrentLedMode = ApacerLedMode.Meteor;
                        break;

                    case 7:
                        CurrentLedMode = ApacerLedMode.Default;
                        break;

                    case 8:
                        CurrentLedMode = ApacerLedMode.Domino;
                        break;

                    case 9:
                        CurrentLedMode = ApacerLedMode.Twinking;
                        break;

                    default:
                        break;
                }
                setMode = (byte)CurrentLedMode;
                // Every write sends the whole state: mode, speed and colour. SetColor and SetSpeed
                // therefore keep the pattern, and SetPattern keeps the last colour and speed.
                // Selector 1 is used for every write in this class. Selector 0 is used only by the
                // probe in Check_Apacer_DDR.
                ApacerNativeMethods.Apacer_DLL_function(1, setMode, Speed_Value, Color_R, Color_G, Color_B);
            }

            return ret;
        }

        /// <summary>
        /// The SetColor
        /// </summary>
        /// <param name="R">The <see cref="int"/></param>
        /// <param name="G">The <see cref="int"/></param>
        /// <param name="B">The <see cref="int"/></param>
        /// <returns>The <see cref="uint"/></returns>
        public uint SetColor(int R, int G, int B)
        {
            uint ret = (uint)UleErrorCodes.ERROR_SUCCESS;
            byte setMode = 0;

            if (false == IsSupported)
            {
                ret = (uint)UleErrorCodes.ERROR_INVALID_OPERATION;
            }
            else
            {
                // The byte casts keep only the low 8 bits, e.g. 300 becomes 44 and -1 becomes 255.
                Color_R = (byte)R;
                Color_G = (byte)G;
                Color_B = (byte)B;
                // Until SetPattern has stored a mode, this sends 0, the default value of the enum
                // field.
                setMode = (byte)CurrentLedMode;
                ApacerNativeMethods.Apacer_DLL_function(1, setMode, Speed_Value, Color_R, Color_G, Color_B);
            }

            return ret;
        }

        /// <summary>
        /// The SetSpeed
        /// </summary>
        /// <param name="SP_Org_value">The <see cref="int"/></param>
        /// <returns>The <see cref="uint"/></returns>
        public uint SetSpeed(int SP_Org_value)
        {
            uint ret = (uint)UleErrorCodes.ERROR_SUCCESS;
            byte setMode = 0;

            if (false == IsSupported)
            {
                ret = (uint)UleErrorCodes.ERROR_INVALID_OPERATION;
            }
            else
            {
                // The UI speed index is scaled to the native value, e.g. 0 gives 10 and 4 gives
                // 50. The byte cast wraps from index 25 upward, so 25 gives 4.
                Speed_Value = (byte)((SP_Org_value + 1) * 10);
                setMode = (byte)CurrentLedMode;
                ApacerNativeMethods.Apacer_DLL_function(1, setMode, Speed_Value, Color_R, Color_G, Color_B);
            }

            return ret;
        }

        /// <summary>
        /// Defines the CurrentLedMode
        /// </summary>
        private ApacerLedMode CurrentLedMode { get; set; }

        /// <summary>
        /// The Check_Apacer_DDR
        /// </summary>
        /// <returns>The <see cref="uint"/></returns>
        private uint Check_Apacer_DDR()
        {
            uint ret = (uint)UleErrorCodes.ERROR_SUCCESS;

            try
            {
                // Any exception from the native call, such as the DLL failing to load, is written
                // to the console and reported as 0.
                ret = ApacerNativeMethods.Apacer_DLL_function(0, 0, 0, 0, 0, 0);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return 0;
            }

            return ret;
        }

        #region interface

        /// <summary>
        /// Gets or sets a value indicating whether IsSupported
        /// </summary>
        public bool IsSupported { get; set; }

        /// <summary>
        /// Gets or sets the Vendor
        /// </summary>
        public UleMemDeviceVendor Vendor { get; set; }

        /// <summary>
        /// Gets or sets the Type
        /// </summary>
        public UleDeviceTypes Type { get; set; }

        /// <summary>
        /// Gets or sets the Manufacturer
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApacerMemoryDevice"/> class.
        /// </summary>
        /// <param name="lstRamInfos">The <see cref="List{UleRamModuleInformation}"/></param>
        /// <param name="bIsSkx">The <see cref="bool"/></param>
        public ApacerMemoryDevice(List<UleRamModuleInformation> lstRamInfos, bool bIsSkx = false)
        {
            // IsSupported starts false, so every setter returns ERROR_INVALID_OPERATION until a
            // caller sets it to true.
            IsSupported = false;
            bIsSkxCpu = false;
            Color_R = 0;
            Color_G = 0;
            Color_B = 0;
        }

        /// <summary>
        /// The SetLedEffect
        /// </summary>
        /// <param name="effectMode">The <see cref="UleLightingEffectModes"/></param>
        /// <param name="newColor">The <see cref="int"/></param>
        /// <param name="newBrightness">The <see cref="int"/></param>
        /// <param name="newSpeed">The <see cref="int"/></param>
        /// <returns>The <see cref="uint"/></returns>
        public uint SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            uint ret = (uint)UleErrorCodes.ERROR_SUCCESS;

            if (false == IsSupported)
            {
                ret = (uint)UleErrorCodes.ERROR_INVALID_OPERATION;
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// The Reset
        /// </summary>
        public void Reset()
        {
            // do nothing..
        }

        /// <summary>
        /// The DarkOff
        /// </summary>
        /// <returns>The <see cref="uint"/></returns>
        public uint DarkOff()
        {
            uint ret = (uint)UleErrorCodes.ERROR_SUCCESS;

            // Pattern 0 maps to Close (255). DarkOff therefore goes through the same support check
            // and keeps the stored colour and speed.
            ret = SetPattern(0);

            return ret;
        }
       #endregion
    }
}
