/*
 * Drives the RGB lighting of Corsair memory modules through the shared RGB.NET
 * CorsairDeviceProvider instance. The constructor probes the provider for DRAM devices and, only
 * when it finds some, marks the object as supported with Corsair and memory-module values.
 * SetLedEffect stops any running effect, stores the speed level and double-flash flag in
 * ThreadEffectConfig, then either writes one static color or starts a background thread that loops
 * forever, calling CorsairMemorySetColor for every frame. One effect thread at a time is tracked
 * in ThreadEffectConfig.gModeLedEffThd, and StopLedEffectThread has to run before a new thread
 * replaces it.
 */
using Norrano.ULightingEffects.Drawing;
using Norrano.ULightingEffects.Utilities;
using RGB.NET.Core;
using RGB.NET.Devices.Corsair;
using System;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Security.Principal;
using System.Threading;
using Color = System.Drawing.Color;

namespace Norrano.ULightingEffects.Devices.Corsair.MemoryModule
{
    public class CorsairMemoryService : IUleDevice
    {
        public CorsairMemoryService()
        {
            // Defaults are set before the probe, so an unsupported module reports an Unknown
            // vendor, a None type and an empty manufacturer.
            IsSupported = false;
            Vendor = UleMemDeviceVendor.Unknown;
            Type = UleDeviceTypes.None;
            Manufacturer = string.Empty;
            // The effect config is created before the probe, so SetLedEffect and DarkOff can reach
            // it even when the module is not supported.
            ThreadEffectConfig = new UleThreadEffectConfig();
            // The probe also initializes the Corsair provider as a side effect, which later color
            // writes rely on.
            IsSupported = IsCorsairLedRamModule();
            if (IsSupported)
            {
                Vendor = UleMemDeviceVendor.Corsair;
                Type = UleDeviceTypes.MemoryModule;
                Manufacturer = "Corsair DDR";
            }
        }

        // interface
        // IsSupported
        public bool IsSupported { get; set; }

        // Vendor
        public UleMemDeviceVendor Vendor { get; set; }

        // Type
        public UleDeviceTypes Type { get; set; }

        // Manufacturer
        public string Manufacturer { get; set; }

        // ThreadEffectConfig
        public UleThreadEffectConfig ThreadEffectConfig { get; protected set; }

        // SetLedEffect
        public uint SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            // Returns 0 on success and 0x10DD when the module is not supported; no other code is
            // produced here.
            uint result = 0x0;

            // The integer is read as packed 0xAARRGGBB, so 0x00FF8000 gives R=255, G=128, B=0;
            // only R, G and B are used later.
            System.Drawing.Color newLedColor = System.Drawing.Color.FromArgb(newColor);
            UleLedEffectConfig newLedEffectConfig = new UleLedEffectConfig(0, newLedColor, 0);

            if (IsSupported == false)
            {
                result = 0x10DD;
                return result;
            }

            // A speed of -1 keeps the previous level; any other value is clamped to 0..9 (12
            // becomes 9, -5 becomes 0), because the flash and breath threads use spLevel as a row
            // index into their timing tables.
            if (newSpeed != -1)
                ThreadEffectConfig.spLevel = (newSpeed < 0) ? 0 : ((newSpeed <= 9) ? newSpeed : 9);

            // The old thread has to stop before gModeLedEffThd is reassigned; otherwise it would
            // keep writing colors alongside the new effect and its reference would be lost.
            StopLedEffectThread();

            // The flag is set before any thread starts because LedEffFlashThd reads it once, at
            // start-up, to choose its timing table and flash count.
            if (effectMode == UleLightingEffectModes.DFlash)
            {
                ThreadEffectConfig.IsDoubleFlash = true;
            }
            else
            {
                ThreadEffectConfig.IsDoubleFlash = false;
            }

            if ((newLedColor.R >= 0 && newLedColor.G >= 0 && newLedColor.B >= 0))
            {
                newLedEffectConfig.LedColor.Red = newLedColor.R;
                newLedEffectConfig.LedColor.Green = newLedColor.G;
                newLedEffectConfig.LedColor.Blue = newLedColor.B;
            }

            newLedEffectConfig.Brightness = newBrightness;

            switch (effectMode)
            {
                case UleLightingEffectModes.Breath:
                    // A -1 speed becomes 0 here, and UleBreathTiming.To turns the level into the
                    // period the breath thread treats as milliseconds.
                    newSpeed = (newSpeed < 0) ? 0 : newSpeed;
                    newLedEffectConfig.Speed = UleBreathTiming.To(newSpeed);

                    // The lambda captures this call's config, and storing the thread lets a later
                    // StopLedEffectThread find and end it.
                    ThreadEffectConfig.gModeLedEffThd = new Thread((o) =>
                    {
                        LedEffBreathThd(newLedEffectConfig);
                    });

                    // A background thread stops its endless loop when the process exits instead of
                    // keeping the process alive.
                    ThreadEffectConfig.gModeLedEffThd.IsBackground = true;
                    ThreadEffectConfig.gModeLedEffThd.Start();
                    break;

                case UleLightingEffectModes.Cycle:
                    // The rainbow thread uses this value directly as its timing level, so it is
                    // clamped to 0..9 here and again inside the thread.
                    newSpeed = (newSpeed < 0) ? 0 : newSpeed;
                    newLedEffectConfig.Speed = (newSpeed > 9) ? 9 : newSpeed;

                    ThreadEffectConfig.gModeLedEffThd = new Thread((o) =>
                    {
                        LedEffRainbowThd(newLedEffectConfig);
                    });

                    ThreadEffectConfig.gModeLedEffThd.IsBackground = true;
                    ThreadEffectConfig.gModeLedEffThd.Start();
                    break;

                case UleLightingEffectModes.Off:
                    // Off writes black once and starts no thread; the earlier effect was already
                    // stopped above.
                    CorsairMemorySetColor(new RGB.NET.Core.Color(0, 0, 0));
                    break;

                // Flash and DFlash share one thread body; IsDoubleFlash alone decides between one
                // and two flashes per cycle.
                case UleLightingEffectModes.Flash:
                case UleLightingEffectModes.DFlash:
                    newSpeed = (newSpeed < 0) ? 0 : newSpeed;
                    newLedEffectConfig.Speed = (newSpeed > 9) ? 9 : newSpeed;

                    ThreadEffectConfig.gModeLedEffThd = new Thread((o) =>
                    {
                        LedEffFlashThd(newLedEffectConfig);
                    });

                    ThreadEffectConfig.gModeLedEffThd.IsBackground = true;
                    ThreadEffectConfig.gModeLedEffThd.Start();
                    break;

                // Rainbow starts nothing and writes no color, so the LEDs keep whatever the
                // stopped thread last wrote.
                case UleLightingEffectModes.Rainbow:
                    break;

                default:
                    // Any other mode shows the requested color as a static fill.
                    CorsairMemorySetColor(new RGB.NET.Core.Color(newLedColor.R, newLedColor.G, newLedColor.B));
                    break;
            }

            return result;
        }

        // reset
        public void Reset()
        {

        }

        // dark off
        public uint DarkOff()
        {
            int result = 0x0;

            // The thread is stopped before writing black so a running effect cannot paint over it;
            // the result is always 0.
            StopLedEffectThread();
            CorsairMemorySetColor(new RGB.NET.Core.Color(0, 0, 0));

            return (uint)result;
        }






        // non-interface function
        bool IsCorsairLedRamModule()
        {
            // Starts as true so an already initialized provider skips straight to the device count
            // check.
            bool bSuccess = true;
            CorsairDeviceProvider corsairDeviceProvider = null;
            try
            {
                if (RGB.NET.Devices.Corsair.CorsairDeviceProvider.Instance.IsInitialized == false)
                {
                    LogFile.wrLog("CorsairLedRamModule IsInitialize is false ", true);
                    // Initialize loads only DRAM devices, requests no exclusive access and lets
                    // errors throw into the catch below.
                    bSuccess = RGB.NET.Devices.Corsair.CorsairDeviceProvider.Instance.Initialize(RGBDeviceType.DRAM, false, true);
                    LogFile.wrLog("CorsairLedRamModule bSuccess  = " + bSuccess, true);
                }

                // A failed first initialization gets exactly one retry before the module is
                // reported unsupported.
                if (bSuccess == false)
                {
                    bSuccess = RGB.NET.Devices.Corsair.CorsairDeviceProvider.Instance.Initialize(RGBDeviceType.DRAM, false, true);
                    if (bSuccess == false)
                    {
                        LogFile.wrLog("CorsairLedRamModule bSuccess 2 = " + bSuccess, true);
                        return bSuccess;
                    }
                }

                corsairDeviceProvider = CorsairDeviceProvider.Instance;

                LogFile.wrLog("RGBDeviceType.DRAM count 1 = " + corsairDeviceProvider.Devices.Count(), true);
                // Zero devices triggers one more initialization and recount; if the count is still
                // zero, the module is unsupported.
                if (corsairDeviceProvider.Devices.Count() == 0)
                {
                    bSuccess = RGB.NET.Devices.Corsair.CorsairDeviceProvider.Instance.Initialize(RGBDeviceType.DRAM, false, true);
                    if (bSuccess == false)
                    {
                        LogFile.wrLog("CorsairLedRamModule bSuccess 3 = " + bSuccess, true);
                        return bSuccess;
                    }

                    if (corsairDeviceProvider.Devices.Count() == 0)
                    {
                        LogFile.wrLog("RGBDeviceType.DRAM count 2 = " + corsairDeviceProvider.Devices.Count(), true);
                        bSuccess = false;
                        return bSuccess;
                    }
                }
            }
            catch (Exception ex)
            {
                // After logging, one last initialization runs with exceptions suppressed, and its
                // return value, not a device count, becomes the answer.
                LogFile.wrLog($"Corsair service don't support - get exception: {ex.Message}", true);
                bSuccess = RGB.NET.Devices.Corsair.CorsairDeviceProvider.Instance.Initialize(RGBDeviceType.DRAM, false, false);
                LogFile.wrLog("CorsairLedRamModule bSuccess 4  = " + bSuccess, true);
            }

            // Reaching this point means either the provider is initialized with at least one
            // device, or the catch path's result is returned.
            return bSuccess;
        }

        /// <summary>
        /// Fills every LED of every DRAM device with one color; exceptions are logged and swallowed
        /// so the effect loops keep running.
        /// </summary>
        private void CorsairMemorySetColor(RGB.NET.Core.Color newColor)
        {
            bool bSuccess = true;
            try
            {
                if (RGB.NET.Devices.Corsair.CorsairDeviceProvider.Instance.IsInitialized == false)
                {
                    // Lazy initialization here asks for exclusive access, unlike the probe.
                    bSuccess = RGB.NET.Devices.Corsair.CorsairDeviceProvider.Instance.Initialize(RGBDeviceType.DRAM, true, true);
                }
                if (bSuccess == false)
                    return;

                foreach (var device in RGB.NET.Devices.Corsair.CorsairDeviceProvider.Instance.Devices)
                {
                    if (device.DeviceInfo.DeviceType == RGBDeviceType.DRAM)
                    {
                        for (int index = 0; index < device.Count(); index++)
                        {
                            // LEDs are addressed as consecutive ids from DRAM1, so a device with
                            // 10 LEDs gets DRAM1 through DRAM10.
                            LedId Id = LedId.DRAM1 + index;
                            device[Id].Color = newColor;
                        }
                        // Passing true asks RGB.NET to push all LEDs to the hardware, not only
                        // those marked changed.
                        device.Update(true);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFile.wrLog($"Corsair service don't support - get exception: {ex.Message}", true);
                return;
            }

        }

        /// <summary>
        /// Breathes one hue by moving its HSL lightness from 0.5 down to 0 in 25 steps of 0.02,
        /// then back up to 0.5, pausing at both ends.
        /// </summary>
        private void LedEffBreathThd(UleLedEffectConfig newLedEffectConfig)
        {
            bool bRgbDir = true; // true : DownToUp , false : UpToDown
            int i = 0;
            int loop = 25;
            int sleepTime = 0;
            int restTime = 100;
            double H, S, L;
            double conL = 0.5;
            double conLSpace = 0.02;
            Color newRgbColor = Color.FromArgb(0, 0, 0);
            newRgbColor = Color.FromArgb((int)Convert.ToUInt32(newLedEffectConfig.LedColor));

            // Hue and saturation stay fixed for the whole effect; only lightness changes.
            ColorUtil.RGB2HSL(newRgbColor, out H, out S, out L);

            ushort[] spLevelRestTimeArray = { 300, 300, 300, 300, 300, 300 };
            // Integer division gives the per-step delay; a Speed of 2000 gives 1000 / 25 = 40 ms
            // per step.
            sleepTime = (newLedEffectConfig.Speed / 2) / loop;
            // The pause at each end is half the period minus the value for the current speed
            // level; levels above the table use its last entry. With a Speed of 2000
            // the pause is 1000 - 300 = 700 ms, and it is skipped when it is zero or less.
            restTime = (newLedEffectConfig.Speed / 2) - spLevelRestTimeArray[Math.Min(ThreadEffectConfig.spLevel, spLevelRestTimeArray.Length - 1)];

            /* Init */
            CorsairMemorySetColor(new RGB.NET.Core.Color(newRgbColor.R, newRgbColor.G, newRgbColor.B));

            // The first pause holds the original color before dimming begins.
            if (restTime > 0)
                Thread.Sleep(restTime);

            /* Loop to Bright and Dim */
            while (true)
            {
                // The first pass runs with the flag true and lowers lightness, reaching 0 after 25
                // steps.
                if (bRgbDir == true)
                {
                    for (i = (loop - 1); i > -1; i--)
                    {
                        conL = conL - conLSpace;
                        newRgbColor = ColorUtil.HSL2RGB(H, S, conL);
                        CorsairMemorySetColor(new RGB.NET.Core.Color(newRgbColor.R, newRgbColor.G, newRgbColor.B));
                        Thread.Sleep(sleepTime);
                    }
                    bRgbDir = false;

                    if (restTime > 0)
                        Thread.Sleep(restTime);
                }
                else
                {
                    // This pass raises lightness back to 0.5, so the cycle repeats without drift
                    // apart from floating-point rounding.
                    for (i = 1; i < (loop + 1); i++)
                    {
                        CancellationTokenSource cts = new CancellationTokenSource();
                        CancellationToken ct = cts.Token;
                        conL = conL + conLSpace;
                        newRgbColor = ColorUtil.HSL2RGB(H, S, conL);
                        CorsairMemorySetColor(new RGB.NET.Core.Color(newRgbColor.R, newRgbColor.G, newRgbColor.B));
                        Thread.Sleep(sleepTime);
                    }
                    bRgbDir = true;

                    if (restTime > 0)
                        Thread.Sleep(restTime);
                }
            }
        }

        // light up and on a monment
        private void LedEffFlashThd(UleLedEffectConfig newLedEffectConfig)
        {
            // Flashes the configured color; each row of the timing table gives on time, one flash
            // period and the full cycle length, chosen by spLevel.
            int iFlashCount = 0;
            int iOnDelay = 0, iOnTime = 0, iOverTime = 0;
            int iOnStartDelay = 0;
            int iOnEndDelay = 0;
            int iRepeatCount = 1;

            iOnTime = 0;
            iOnDelay = 0;
            iOverTime = 0;
            iOnStartDelay = 0;
            iOnEndDelay = 0;

            if (ThreadEffectConfig.IsDoubleFlash == false)
            {
                iRepeatCount = 1;
                iOnTime = LEDTiming.FlashTiming[ThreadEffectConfig.spLevel, 0];
                iOnDelay = LEDTiming.FlashTiming[ThreadEffectConfig.spLevel, 1];
                iOverTime = LEDTiming.FlashTiming[ThreadEffectConfig.spLevel, 2];
            }
            else
            {
                iRepeatCount = 2;
                iOnTime = LEDTiming.DFlashTiming[ThreadEffectConfig.spLevel, 0];
                iOnDelay = LEDTiming.DFlashTiming[ThreadEffectConfig.spLevel, 1];
                iOverTime = LEDTiming.DFlashTiming[ThreadEffectConfig.spLevel, 2];
            }

            // Off time after each flash is the flash period minus the on time, and the remaining
            // wait is the cycle minus all flash periods. With a row of 100, 300, 1000 and one
            // flash, that is 100 ms on, 200 ms off, then 700 ms more.
            iOnStartDelay = iOnDelay - iOnTime;
            iOnEndDelay = iOverTime - iOnDelay * iRepeatCount;

            while (true)
            {
                for (iFlashCount = 0; iFlashCount < iRepeatCount; iFlashCount++)
                {
                    CorsairMemorySetColor(new RGB.NET.Core.Color(newLedEffectConfig.LedColor.Red, newLedEffectConfig.LedColor.Green, newLedEffectConfig.LedColor.Blue));
                    Thread.Sleep(iOnTime);
                    CorsairMemorySetColor(new RGB.NET.Core.Color(0, 0, 0));
                    Thread.Sleep(iOnStartDelay);
                }

                /* over time with end point */
                if (iOnEndDelay > 0)
                {
                    Thread.Sleep(iOnEndDelay);
                }
            }
        }

        /// <summary>
        /// Steps through the colors supplied by HSLObject, advancing a 0..357 degree counter by 3
        /// per frame and wrapping at 360.
        /// </summary>
        private void LedEffRainbowThd(UleLedEffectConfig newLedEffectConfig)
        {

            int j = 0, nDelayTime = 0, nFixDelayTime = 0, iStep = 0;
            int nSpLevel = 0;
            int nStep = 3;

            // Speed is clamped again to 0..9 because it indexes Mem_CycleTiming directly.
            if (newLedEffectConfig.Speed <= 0)
            {
                nSpLevel = 0;
            }
            else
            {
                if (newLedEffectConfig.Speed >= 9)
                {
                    nSpLevel = 9;
                }
                else
                {
                    nSpLevel = newLedEffectConfig.Speed;
                }
            }

            nStep = 3;
            // 30 / 3 gives 10 frames per 30-degree segment. Column 1 is spread over those frames,
            // and column 0 minus column 1 is the longer delay at the segment boundary.
            iStep = (30 / nStep);
            nFixDelayTime = LEDTiming.Mem_CycleTiming[nSpLevel, 1] / iStep;
            nDelayTime = (LEDTiming.Mem_CycleTiming[nSpLevel, 0] - LEDTiming.Mem_CycleTiming[nSpLevel, 1]);

            HSLObject objHsl = new HSLObject();
            objHsl.Init_Obj(0, 9, nStep);

            int iColorRGB = 0;
            Color newColor = System.Drawing.Color.FromArgb(0, 0, 0);
            while (true)
            {
                iColorRGB = objHsl.GetColor().ToArgb();
                // Each shift plus byte cast keeps 8 bits of the packed ARGB value, rebuilding the
                // color channel by channel.
                newColor = Color.FromArgb((byte)(iColorRGB >> 24),
                                  (byte)(iColorRGB >> 16),
                                  (byte)(iColorRGB >> 8),
                                  (byte)(iColorRGB));

                CorsairMemorySetColor(new RGB.NET.Core.Color(newColor.R, newColor.G, newColor.B));
                // When j is a multiple of 30 (0, 30, 60 …) the long delay applies, so each segment
                // gets one long and nine short sleeps.
                if ((j % 30) != 0)
                {
                    Thread.Sleep(nFixDelayTime);
                }
                else
                {
                    Thread.Sleep(nDelayTime);
                }

                j = j + nStep;
                // The reset needs nStep to divide 360 exactly, as 3 does; otherwise j would skip
                // past 360.
                if (j == 360)
                {
                    j = 0;
                }
            }
        }

        // RGB.NET mode, no need.
        private void GalaxModeLedEffAuroraThd(UleLedEffectConfig newLedEffectConfig)
        {
        }

        /// <summary>
        /// Only a live thread is aborted and cleared; a finished thread's reference stays until the
        /// next effect overwrites it.
        /// </summary>
        private void StopLedEffectThread()
        {
            if (ThreadEffectConfig.gModeLedEffThd != null)
            {
                if ((ThreadEffectConfig.gModeLedEffThd.IsAlive) == true)
                {
                    // Abort is how the endless effect loops end, since none of them checks a stop
                    // condition.
                    ThreadEffectConfig.gModeLedEffThd.Abort();
                    ThreadEffectConfig.gModeLedEffThd = null;
                }
            }
        }

    }
}
