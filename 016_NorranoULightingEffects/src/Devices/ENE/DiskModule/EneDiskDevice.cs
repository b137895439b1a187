using System;
using System.Drawing;
using Norrano.ULightingEffects.Utilities;

namespace Norrano.ULightingEffects.Devices.ENE.DiskModule
{
    /// <summary>
    /// Lighting of an M.2 SSD with an ENE controller, through the ENE SSD library (AACSSD_Lib).
    /// Each effect is one library call; the controller runs the effect itself.
    /// </summary>
    public class EneDiskDevice : IUleDevice
    {
        public EneDiskDevice()
        {
            IsSupported = false;
            Vendor = UleMemDeviceVendor.Unknown;
            Vendor4Disk = UleDiskDeviceVendor.Unknown;
            Type = UleDeviceTypes.None;
            Manufacturer = string.Empty;

            try
            {
                // The library answers -1 when no ENE SSD is present.
                if (EneNativeMethods.AAC_SSD_Fun(0) != -1)
                {
                    IsSupported = true;
                    Vendor = UleMemDeviceVendor.ENE;
                    Vendor4Disk = UleDiskDeviceVendor.ENE;
                    Type = UleDeviceTypes.SSDModuleM2;
                    Manufacturer = "ENE";
                }
                else
                {
                    LogFile.wrLog("ENE SSD is not supported.", true);
                }
            }
            catch (Exception ex)
            {
                LogFile.wrLog("EneDiskDevice get exception = " + ex.Message, true);
            }
        }

        public bool IsSupported { get; set; }
        public UleMemDeviceVendor Vendor { get; set; }
        public UleDiskDeviceVendor Vendor4Disk { get; set; }
        public UleDeviceTypes Type { get; set; }
        public string Manufacturer { get; set; }

        /// <summary>
        /// Sends the mode, colour (0xAARRGGBB), speed and brightness. Returns 4317 when no SSD was
        /// found, otherwise 0.
        /// </summary>
        public uint SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            Color ledColor = Color.FromArgb(newColor);
            EneLedMode ledMode = ENE.MiscModule.EneMiscDevice.ConvertToEne_LedMode(effectMode);

            if (!IsSupported)
                return 4317;

            if (ledMode == EneLedMode.OFF)
                EneNativeMethods.AAC_SSD_SetMode(0, 0, 0, 0, 0, newBrightness);
            else
                EneNativeMethods.AAC_SSD_SetMode((int)ledMode, ledColor.R, ledColor.G, ledColor.B, newSpeed, newBrightness);

            return 0;
        }

        public void Reset()
        {
        }

        /// <summary>
        /// Writes a black still colour with zero brightness.
        /// </summary>
        public uint DarkOff()
        {
            if (!IsSupported)
                return 4317;

            EneNativeMethods.AAC_SSD_SetMode(1, 0, 0, 0, 0, 0);
            return 0;
        }
    }
}
