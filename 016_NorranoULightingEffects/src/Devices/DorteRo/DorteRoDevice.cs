using System;
using System.Drawing;
using Norrano.ULightingEffects.Utilities;

namespace Norrano.ULightingEffects.Devices.DorteRo
{
    /// <summary>
    /// A capture device's lighting: found by DeviceCheck, set by one SetMode call per effect (the
    /// controller runs the effect itself).
    /// </summary>
    public abstract class DorteRoDevice : IUleDevice
    {
        /// <summary>
        /// Probes the hardware while constructing. If the probe throws, for example when
        /// DorteRoLed.dll cannot be loaded, the exception is only logged and the device stays
        /// unsupported.
        /// </summary>
        protected DorteRoDevice(UleDorteRoDevice deviceType)
        {
            AvDeviceType = deviceType;
            // Defaults are set before the probe so that any failure leaves a consistent
            // unsupported state.
            IsSupported = false;
            // Nothing in this class changes Vendor from Unknown, even for a found device.
            Vendor = UleMemDeviceVendor.Unknown;
            Type = UleDeviceTypes.None;
            Manufacturer = string.Empty;

            try
            {
                if (DorteRoNativeMethods.DeviceCheck((int)deviceType) == 1)
                {
                    IsSupported = true;
                    Type = UleDeviceTypes.DorteRo;
                    Manufacturer = "DorteRo";
                }
            }
            catch (Exception ex)
            {
                LogFile.wrLog("DorteRo " + deviceType + " get exception = " + ex.Message, true);
            }
        }

        public bool IsSupported { get; set; }
        public UleMemDeviceVendor Vendor { get; set; }
        public UleDeviceTypes Type { get; set; }
        public string Manufacturer { get; set; }
        public UleDorteRoDevice AvDeviceType { get; private set; }

        /// <summary>
        /// Sends the mode, colour (0xAARRGGBB), speed and brightness. Returns 4317 when the device
        /// was not found, otherwise the library's result.
        /// </summary>
        public uint SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            // Only R, G and B of newColor are sent; its alpha byte is dropped.
            Color ledColor = Color.FromArgb(newColor);
            EneLedMode ledMode = ConvertToEne_LedMode(effectMode);

            if (!IsSupported)
                return 4317;

            // Off sends zero colour and speed but keeps newBrightness.
            if (ledMode == EneLedMode.OFF)
                return (uint)DorteRoNativeMethods.SetMode((int)AvDeviceType, (int)EneLedMode.OFF, 0, 0, 0, 0, newBrightness);

            return (uint)DorteRoNativeMethods.SetMode((int)AvDeviceType, (int)ledMode, ledColor.R, ledColor.G, ledColor.B, newSpeed, newBrightness);
        }

        public void Reset()
        {
        }

        /// <summary>
        /// Turns the device's LEDs off.
        /// </summary>
        public uint DarkOff()
        {
            if (!IsSupported)
                return 4317;

            // Unlike the Off path of SetLedEffect, brightness is 0 here too.
            return (uint)DorteRoNativeMethods.SetMode((int)AvDeviceType, (int)EneLedMode.OFF, 0, 0, 0, 0, 0);
        }

        /// <summary>
        /// Modes without a case fall back to Still, so an unknown effect lights the device rather
        /// than turning it off.
        /// </summary>
        private EneLedMode ConvertToEne_LedMode(UleLightingEffectModes iPattern)
        {
            switch (iPattern)
            {
                case UleLightingEffectModes.Off: return EneLedMode.OFF;
                case UleLightingEffectModes.Still: return EneLedMode.Still;
                case UleLightingEffectModes.Breath: return EneLedMode.Breath;
                case UleLightingEffectModes.Flash: return EneLedMode.Flash;
                case UleLightingEffectModes.DFlash: return EneLedMode.DoubleFlash;
                case UleLightingEffectModes.Cycle: return EneLedMode.Auto;
                case UleLightingEffectModes.Rainbow: return EneLedMode.Wave;
                default: return EneLedMode.Still;
            }
        }
    }

    /// <summary>
    /// The capture add-on card.
    /// </summary>
    public class AddonCard : DorteRoDevice
    {
        public AddonCard() : base(UleDorteRoDevice.Addon_Card)
        {
        }
    }

    /// <summary>
    /// The video capture box.
    /// </summary>
    public class VideoCaptureBox : DorteRoDevice
    {
        public VideoCaptureBox() : base(UleDorteRoDevice.Video_Capture_Box)
        {
        }
    }
}
