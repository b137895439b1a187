/*
 * Drives lighting effects on Corsair memory modules through the shared CorsairV4DeviceProvider
 * singleton. The constructor initializes the provider for memory modules and marks the service
 * supported only when at least one device object was loaded. SetLedEffect stops any running effect
 * thread and then either paints a static color or starts a background thread that runs a breath,
 * rainbow or flash loop. Every path ends in CorsairMemorySetColor, which writes one color to every
 * LED of every loaded device. ThreadEffectConfig holds the speed level, the double-flash flag and
 * the current effect thread, which SetLedEffect, the loops and StopLedEffectThread all share.
 */
using Norrano.ULightingEffects.Devices.CorsairV4.Native;
using Norrano.ULightingEffects.Utilities;
using System;
using System.Drawing;
using System.Linq;
using System.Threading;

namespace Norrano.ULightingEffects.Devices.CorsairV4
{
    /// <summary>
    /// Every instance works on the same provider singleton, so disposing any one instance releases
    /// the provider for all of them.
    /// </summary>
    public class CorsairV4MemoryService : IUleDevice, IDisposable
    {
        public CorsairV4MemoryService()
        {
            CorsairV4DeviceProvider corsairProvider = null;
            CorsairDeviceType memLightingMask = CorsairDeviceType.MemoryModule;

            // Defaults are set before initialization so that an early return on a failed
            // Initialize leaves the service unsupported, with Unknown vendor and None type.
            IsSupported = false;
            Vendor = UleMemDeviceVendor.Unknown; // Default value.
            Type = UleDeviceTypes.None; // Default value
            Manufacturer = string.Empty;
            // Created here because SetLedEffect, the effect loops and StopLedEffectThread use
            // ThreadEffectConfig without null checks.
            ThreadEffectConfig = new UleThreadEffectConfig();

            IsDisposed = false;

            // Get the instance.
            corsairProvider = CorsairV4DeviceProvider.Instance;
            // Initialize
            if (!corsairProvider.Initialize(memLightingMask, false))
            {
                return;
            }

            // Check if the device is supported.
            if (corsairProvider.Devices.Count() > 0)
            {
                // Devices counts both whole-device entries and per-channel DRAM entries made by
                // the provider, so any one of them is enough to mark the service supported.
                IsSupported = true;
                Vendor = UleMemDeviceVendor.Corsair;
                Type = UleDeviceTypes.MemoryModule;
                Manufacturer = "Corsair DDR";
            }
        }
        #region Public properties


        /// <summary>
        /// Indicate whether the specified device is supported or not.
        /// </summary>
        public bool IsSupported { get; set; }

        /// <summary>
        /// The vendor name.
        /// </summary>
        public UleMemDeviceVendor Vendor { get; set; }

        /// <summary>
        /// The product type.
        /// </summary>
        public UleDeviceTypes Type { get; set; }

        /// <summary>
        /// The manufacturer.
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// The efficiency mode config.
        /// </summary>
        public UleThreadEffectConfig ThreadEffectConfig
        {
            get;
            protected set;
        }

        /// <summary>
        /// Indicate whether the provider is disposed or not.
        /// </summary>
        public bool IsDisposed { get; protected set; }
        #endregion

        /// <summary>
        /// Set the specific LED lighting effect.
        /// </summary>
        /// <param name="effectMode">Lighting effect mode</param>
        /// <param name="newColor">Color</param>
        /// <param name="newBrightness">Brightness</param>
        /// <param name="newSpeed">Speed</param>
        /// <returns> 0 = success, otherwise failed.</returns>
        public uint SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            // Stays 0 on every path except the unsupported check, which is the only non-zero
            // result this method returns.
            uint uResult = 0;

            // FromArgb(int) takes alpha from the top byte, so 0x00FF0000 gives alpha 0 and red
            // 255.
            Color currColor = Color.FromArgb(newColor);
            // A new config is built per call and captured by the thread lambda, so each effect
            // thread keeps its own settings.
            UleLedEffectConfig effectCfg = new UleLedEffectConfig(0, currColor, 0);

            // Check corsair memory device
            if (!IsSupported)
            {
                uResult = 4317;
                return uResult;
            }

            // -1 keeps the previous speed level; other values are clamped to 0..9, so 12 becomes 9
            // and -5 becomes 0. spLevel indexes the breath and flash timing tables.
            if (newSpeed != -1)
            {
                ThreadEffectConfig.spLevel = (newSpeed < 0) ? 0 : ((newSpeed <= 9) ? newSpeed : 9);
            }

            // Stop all effect threads.
            this.StopLedEffectThread();

            // Set on every call so a later Flash doesn't inherit the double-flash setting;
            // LedEffFlashThd reads it once when it starts.
            if (effectMode == UleLightingEffectModes.DFlash)
            {
                ThreadEffectConfig.IsDoubleFlash = true;
            }
            else
            {
                ThreadEffectConfig.IsDoubleFlash = false;
            }

            // Master Color
            if ((currColor.R >= 0) && (currColor.G >= 0) && (currColor.B >= 0))
            {
                effectCfg.LedColor.Red = currColor.R;
                effectCfg.LedColor.Green = currColor.G;
                effectCfg.LedColor.Blue = currColor.B;
            }

            // Brightness
            effectCfg.Brightness = newBrightness;

            // Breath converts the raw speed into a period through UleBreathTiming, while Cycle,
            // Rainbow, Flash and DFlash store the clamped level 0..9 directly.
            switch (effectMode)
            {
                case UleLightingEffectModes.Breath:
                    {
                        // A negative speed, including the -1 keep value, is passed to the timing
                        // conversion as 0.
                        if (newSpeed < 0)
                        {
                            newSpeed = 0;
                        }
                        effectCfg.Speed = UleBreathTiming.To(newSpeed);

                        {
                            // The background flag keeps the endless loop from holding the process
                            // open; storing the thread lets StopLedEffectThread end it on the next
                            // call.
                            ThreadEffectConfig.gModeLedEffThd = new Thread(new ParameterizedThreadStart(o => { LedEffBreathThd(effectCfg); }));
                            ThreadEffectConfig.gModeLedEffThd.IsBackground = true;
                            ThreadEffectConfig.gModeLedEffThd.Start();
                        }
                    }
                    break;

                // Cycle and Rainbow share one loop.
                case UleLightingEffectModes.Cycle:
                case UleLightingEffectModes.Rainbow:
                    {
                        newSpeed = (newSpeed < 0) ? 0 : newSpeed;
                        effectCfg.Speed = (newSpeed <= 9) ? newSpeed : 9;
                        {
                            ThreadEffectConfig.gModeLedEffThd = new Thread(new ParameterizedThreadStart(o => { LedEffRainbowThd(effectCfg); }));
                            ThreadEffectConfig.gModeLedEffThd.IsBackground = true;
                            ThreadEffectConfig.gModeLedEffThd.Start();
                        }
                    }
                    break;

                case UleLightingEffectModes.Off:
                    // Off paints black once without a thread, so nothing repaints after the
                    // earlier effect was stopped.
                    CorsairMemorySetColor(Color.Black);
                    break;

                // Flash falls through to DFlash; the two differ only in IsDoubleFlash.
                case UleLightingEffectModes.Flash:

                case UleLightingEffectModes.DFlash:
                    {
                        newSpeed = (newSpeed < 0) ? 0 : newSpeed;
                        effectCfg.Speed = (newSpeed <= 9) ? newSpeed : 9;
                        {
                            ThreadEffectConfig.gModeLedEffThd = new Thread(new ParameterizedThreadStart(o => { LedEffFlashThd(effectCfg); }));
                            ThreadEffectConfig.gModeLedEffThd.IsBackground = true;
                            ThreadEffectConfig.gModeLedEffThd.Start();
                        }
                    }
                    break;

                default:

                    // Any other mode is a static color: alpha is forced to 255 and R, G and B are
                    // kept, so 0x00123456 becomes 0xFF123456.
                    int isColor = currColor.ToArgb();
                    currColor = Color.FromArgb(255, (byte)(isColor >> 16), (byte)(isColor >> 8), (byte)(isColor));

                    CorsairMemorySetColor(currColor);
                    break;
            }

            return uResult;
        }

        /// <summary>
        /// recover  from  dark mode effect.
        /// </summary>
        public void Reset()
        {

        }

        /// <summary>
        /// Disable All LED behavior.
        /// </summary>
        /// <returns> 0 = success, otherwise failed.</returns>
        public uint DarkOff()
        {
            // The thread is stopped first so a running loop can't repaint over the black; the
            // result is always 0.
            int lResult = 0;
            this.StopLedEffectThread();
            CorsairMemorySetColor(Color.Black);
            return (uint)lResult;
        }

        /// <summary>
        /// Perform application-defined tasks associated with freeing, 
        /// releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            ///  Prevents the finalizer from running the code in the 
            ///  finalizer a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose unmanaged resources.
        /// </summary>
        /// <param name="bDisposing">indicates whether the object is disposing.</param>
        protected virtual void Dispose(bool bDisposing)
        {
            // The IsDisposed guard makes repeated Dispose calls release the provider only once;
            // after release the next Instance access creates an uninitialized provider.
            if (!this.IsDisposed)
            {
                CorsairV4DeviceProvider.ReleaseInstance();

                this.IsDisposed = true;
            }
        }

        #region Private methods


        private void CorsairMemorySetColor(Color newColor)
        {
            CorsairV4DeviceProvider corsairProvider = null;
            int iDeviceLedCount = 0;
            int crColor = 0;
            string devName = string.Empty;

            // Get the instance.
            corsairProvider = CorsairV4DeviceProvider.Instance;
            // Returns silently when the provider isn't initialized, for example after Dispose
            // released the singleton.
            if (!corsairProvider.IsInitialized)
            {
                return;
            }

            // Device errors are logged and swallowed here, so an effect loop keeps running after a
            // failed write.
            try
            {
                // Determine the foreground color.
                crColor = newColor.ToArgb();

                // The same ARGB value is assigned to every LED, and each device is pushed with one
                // Update call.
                foreach (var device in corsairProvider.Devices)
                {
                    iDeviceLedCount = device.Leds.Count;
                    for (int iLed = 0; iLed < iDeviceLedCount; iLed++)
                    {
                        device.Leds[iLed].Color = crColor;
                    }
                    device.Update();
                }
            }
            catch (Exception ex)
            {
                LogFile.wrLog(string.Format("CorsairMemorySetColor: Exception, {0}", ex.Message), true);
            }
        }

        /// <summary>
        /// LED breath effect thread.
        /// </summary>
        /// <param name="newLedEffectConfig">effect config</param>
        private void LedEffBreathThd(UleLedEffectConfig newLedEffectConfig)
        {
            // Breath keeps the color's hue and saturation and ramps lightness in 25 steps of 0.02
            // from a start of 0.5, so one half-cycle moves 0.5 in total: down to 0, then back to
            // 0.5.
            bool isIncreaseBrightnessExpression = true;
            int i = 0;
            int iSubdivision = 25;
            int iSleepTimeMs = 0;
            int iUserDelayTimeMs = 0;
            double hueNew = 0;
            double saturationNew = 0;
            double lightnessHsl = 0;
            double lightnessNew = 0.5f;
            double incNew = 0.02;
            Color currentColor = Color.FromArgb(0, 0, 0);

            currentColor = Color.FromArgb((int)Convert.ToUInt32(newLedEffectConfig.LedColor));
            ColorUtil.RGB2HSL(currentColor, out hueNew, out saturationNew, out lightnessHsl);

            ushort[] m_privTiming = new ushort[] {
                300, 300, 300, 300, 300, 300,
            };

            // Half the period is spread over 25 steps with integer division; a Speed of 3000 gives
            // 3000 / 2 / 25 = 60 ms per step.
            iSleepTimeMs = newLedEffectConfig.Speed / 2 / iSubdivision;
            // The hold at each end is half the period minus 300 ms; for example, 3000 gives 1200
            // ms. spLevel indexes a six-entry array here, so it is capped at the last entry.
            iUserDelayTimeMs = newLedEffectConfig.Speed / 2 - m_privTiming[Math.Min(ThreadEffectConfig.spLevel, m_privTiming.Length - 1)];
            // The unmodified color is shown first and held before the ramp starts.
            CorsairMemorySetColor(currentColor);
            if (iUserDelayTimeMs > 0)
            {
                Thread.Sleep(iUserDelayTimeMs);
            }

            // The loop never exits by itself; it ends only when StopLedEffectThread aborts the
            // thread.
            while (true)
            {
                if (isIncreaseBrightnessExpression)
                {
                    // The branch taken first lowers the lightness; the other branch raises it
                    // back. The user delay follows each ramp in both branches.
                    for (i = (iSubdivision - 1); i > -1; i--)
                    {
                        lightnessNew -= incNew;
                        currentColor = ColorUtil.HSL2RGB(hueNew, saturationNew, lightnessNew);

                        CorsairMemorySetColor(currentColor);

                        Thread.Sleep(iSleepTimeMs);
                    }
                    isIncreaseBrightnessExpression = false;

                    // User delay
                    if (iUserDelayTimeMs > 0)
                    {
                        Thread.Sleep(iUserDelayTimeMs);
                    }
                }
                else
                {
                    for (i = 1; i < (iSubdivision + 1); i++)
                    {
                        lightnessNew += incNew;
                        currentColor = ColorUtil.HSL2RGB(hueNew, saturationNew, lightnessNew);

                        CorsairMemorySetColor(currentColor);

                        Thread.Sleep(iSleepTimeMs);
                    }

                    isIncreaseBrightnessExpression = true;


                    // User delay
                    if (iUserDelayTimeMs > 0)
                    {
                        Thread.Sleep(iUserDelayTimeMs);
                    }
                }
            }
        }

        /// <summary>
        /// LED flashing effect thread.
        /// </summary>
        /// <param name="newLedEffectConfig">effect config</param>
        private void LedEffFlashThd(UleLedEffectConfig newLedEffectConfig)
        {
            // The row at spLevel gives column 0 as lit time per blink, column 1 minus column 0 as
            // the dark gap after each blink, and column 2 minus column 1 times the blink count as
            // the extra hold. With a row of 100, 300 and 1000, a single flash is lit 100, dark 200
            // and then holds 700; a double flash runs that blink twice and then holds 400.
            int iTimeInterval = 0;
            int iOnTime = 0;
            int iOffTime = 0;
            int iHoldOnTime = 0;
            int iHoldOffTime = 0;
            int iLightOnTimes = 1;
            int i = 0;
            Color targetColor = Color.Black;

            // spLevel and IsDoubleFlash are read once, so later changes only affect the next
            // thread.
            if (!ThreadEffectConfig.IsDoubleFlash)
            {
                iLightOnTimes = 1;
                iTimeInterval = LEDTiming.FlashTiming[ThreadEffectConfig.spLevel, 0];
                iOnTime = LEDTiming.FlashTiming[ThreadEffectConfig.spLevel, 1];
                iOffTime = LEDTiming.FlashTiming[ThreadEffectConfig.spLevel, 2];
            }
            else
            {
                iLightOnTimes = 2;
                iTimeInterval = LEDTiming.DFlashTiming[ThreadEffectConfig.spLevel, 0];
                iOnTime = LEDTiming.DFlashTiming[ThreadEffectConfig.spLevel, 1];
                iOffTime = LEDTiming.DFlashTiming[ThreadEffectConfig.spLevel, 2];
            }
            iHoldOnTime = iOnTime - iTimeInterval;
            iHoldOffTime = iOffTime - iOnTime * iLightOnTimes;

            // Built from R, G and B only, so the flash color is always fully opaque.
            targetColor = Color.FromArgb(newLedEffectConfig.LedColor.Red, newLedEffectConfig.LedColor.Green, newLedEffectConfig.LedColor.Blue);

            do
            {
                for (i = 0; i < iLightOnTimes; i++)
                {
                    CorsairMemorySetColor(targetColor);
                    Thread.Sleep(iTimeInterval);
                    CorsairMemorySetColor(Color.Black);
                    Thread.Sleep(iHoldOnTime);
                }

                // Thread.Sleep rejects negative values other than -1, so the hold is only taken
                // when positive.
                if (iHoldOffTime > 0)
                {
                    Thread.Sleep(iHoldOffTime);
                }
            }
            while (true);
        }


        /// <summary>
        /// LED rainbow effect thread.
        /// </summary>
        /// <param name="newLedEffectConfig">effect config</param>
        private void LedEffRainbowThd(UleLedEffectConfig newLedEffectConfig)
        {
            int iRgb = 0;
            int i = 0;
            int backColor = 0;
            int newHue = 0;
            int iEffRainbowSpeedIndex = 0;
            int iHue = 0;
            Color targetColor = Color.Black;

            // Speed is clamped to 0..9 again here because it indexes the cycle timing table.
            if (newLedEffectConfig.Speed <= 0)
            {
                iEffRainbowSpeedIndex = 0;
            }
            else if (newLedEffectConfig.Speed >= 9)
            {
                iEffRainbowSpeedIndex = 9;
            }
            else
            {
                iEffRainbowSpeedIndex = newLedEffectConfig.Speed;
            }

            // With a hue step of 3, newHue is 30 / 3 = 10 steps per 30 degrees. backColor is the
            // per-step delay, column 1 divided by 10, and i is the delay at each 30-degree mark,
            // column 0 minus column 1.
            iRgb = 3;
            newHue = 30 / iRgb;

            backColor = LEDTiming.Mem_CycleTiming[iEffRainbowSpeedIndex, 1] / newHue;
            i = LEDTiming.Mem_CycleTiming[iEffRainbowSpeedIndex, 0] - LEDTiming.Mem_CycleTiming[iEffRainbowSpeedIndex, 1];

            // Colors come from GetColor on each pass; iHue only drives the timing and isn't passed
            // to the color object.
            Drawing.HSLObject ObjHslResult = new Drawing.HSLObject();
            ObjHslResult.Init_Obj(0, 9u, iRgb);

            do
            {
                newHue = ObjHslResult.GetColor().ToArgb();
                // Unpacks the ARGB value into its four bytes, which rebuilds the same color with
                // its alpha kept.
                targetColor = Color.FromArgb((byte)(newHue >> 24), (byte)(newHue >> 16), (byte)(newHue >> 8), (byte)(newHue));
                CorsairMemorySetColor(targetColor);

                // iHue steps by 3 and wraps at 360, giving 120 steps per cycle. Only the 12 steps
                // where it is a multiple of 30 use the longer delay; with column values 500 and
                // 200, the other steps sleep 20 ms and those 12 sleep 300 ms.
                if ((iHue % 30) != 0)
                {
                    Thread.Sleep(backColor);
                }
                else
                {
                    Thread.Sleep(i);
                }

                iHue += iRgb;

                if (iHue == 360)
                {
                    iHue = 0;
                }
            }
            while (true);
        }

        /// <summary>
        /// Galax Aurora effect MODE=3 thread.
        /// </summary>
        /// <param name="newLedEffectConfig">effect config</param>
        private void GalaxModeLedEffAuroraThd(UleLedEffectConfig newLedEffectConfig)
        {

        }

        /// <summary>
        /// Cancle effect thread.
        /// </summary>
        private void StopLedEffectThread()
        {
            // The effect loops never return on their own, so this abort is the only way an effect
            // ends. The reference is cleared only when the thread was alive; a thread that already
            // finished stays referenced until SetLedEffect replaces it.
            if (ThreadEffectConfig.gModeLedEffThd != null)
            {
                if (ThreadEffectConfig.gModeLedEffThd.IsAlive)
                {
                    ThreadEffectConfig.gModeLedEffThd.Abort();
                    ThreadEffectConfig.gModeLedEffThd = null;
                }
            }
        }

        #endregion
    }
}
