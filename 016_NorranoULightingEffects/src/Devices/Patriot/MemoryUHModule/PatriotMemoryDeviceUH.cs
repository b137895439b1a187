/*
 * Drives the LEDs of Patriot modules through PatriotNativeMethodsUH, whose SetGAEffect call takes
 * a mode, two brightness bytes and a packed colour. Support requires a non-empty module list, an
 * SPD dump whose every entry carries four fixed bytes, a successful SMBus initialisation, and
 * CheckSPD returning 2. Still, Rainbow and Off are written once. Breath, Cycle, Flash and DFlash
 * each start a background thread that rewrites the colour in an endless timed loop, computing it
 * from HSL for the breathing and cycling effects. OrgColor, sp_level and IsDoubleFlash are set by
 * SetLedEffect and read by those threads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using Norrano.ULightingEffects.Drawing;
using Norrano.ULightingEffects.Metadata.SPD;
using Norrano.ULightingEffects.Utilities;

namespace Norrano.ULightingEffects.Devices.Patriot.MemoryUHModule
{
    internal class PatriotMemoryDeviceUH : IUleDevice
    {
        /// <summary>
        /// Colour carried between calls and handed to each new effect through its config.
        /// </summary>
        private Color OrgColor;

        public PatriotMemoryDeviceUH(List<UleRamModuleInformation> lstRamInfos)
        {
            IsSupported = false;
            IsDoubleFlash = false;
            // Default speed row for the flash timing tables and the breathing hold index.
            sp_level = 6;
            IsSupported = IsPatriotLedRamModuleUH(lstRamInfos);
            if (IsSupported)
            {
                Vendor = UleMemDeviceVendor.Patriot_UH;
                Type = UleDeviceTypes.MemoryModule;
                Manufacturer = "PatriotUH DDR";
            }
        }

        public bool IsSupported { get; set; }

        public UleMemDeviceVendor Vendor { get; set; }

        public UleDeviceTypes Type { get; set; }

        public string Manufacturer { get; set; }

        public uint SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            uint result = 0u;
            var patriotLedModeUH = ConvertToPatriot_LedMode(effectMode);
            // Unlike DarkOff, which returns 50 for an unsupported device, this returns 0x10dd.
            if (!IsSupported)
            {
                result = 0x10dd;
                return result;
            }

            if (patriotLedModeUH == PatriotLedModeUH.DFlash)
            {
                IsDoubleFlash = true;
            }
            else
            {
                IsDoubleFlash = false;
            }

            if (newColor != -1)
            {
                OrgColor = Color.FromArgb(newColor);
            }

            var effectCfg = new UleLedEffectConfig(0, OrgColor, 0);
            if (newSpeed != -1)
            {
                sp_level = newSpeed;
            }

            // Any running effect thread is stopped before a new one starts or a fixed colour is
            // written.
            StopLedEffectThread();
            switch (patriotLedModeUH)
            {
                case PatriotLedModeUH.Pulse:
                    // Negative speeds become 0 before UleBreathTiming.To converts the level into
                    // the value the breathing thread divides into step and hold delays.
                    newSpeed = newSpeed < 0 ? 0 : newSpeed;
                    effectCfg.Speed = UleBreathTiming.To(newSpeed);
                    effectCfg.Brightness = newBrightness;
                    gModeLedEffThd = new Thread(delegate(object o) { PollingLedEffBreathThd(effectCfg); });
                    gModeLedEffThd.IsBackground = true;
                    gModeLedEffThd.Start();
                    break;
                case PatriotLedModeUH.ColorCycle:
                    effectCfg.Brightness = newBrightness;
                    // The speed is passed unclamped here; the cycle thread clamps it to 0..9
                    // itself.
                    effectCfg.Speed = newSpeed;
                    gModeLedEffThd = new Thread(delegate(object o) { PollingLedEffAutoThd(effectCfg); });
                    gModeLedEffThd.IsBackground = true;
                    gModeLedEffThd.Start();
                    break;
                case PatriotLedModeUH.OFF:
                    // Off shows black as a still colour with brightness 0, as DarkOff does.
                    PatriotNativeMethodsUH.SetGAEffect(0, (byte)PatriotLedModeUH.Static, 0, 0, 0u, 0, 0, 0, 0, 0);
                    break;
                case PatriotLedModeUH.Static:
                    // Static writes OrgColor, so a call with -1 keeps the last colour.
                    PatriotNativeMethodsUH.SetGAEffect(0, (byte)patriotLedModeUH, (byte)newBrightness, (byte)newBrightness, (uint)OrgColor.ToArgb(), 0, 0, 0, 0, 0);
                    break;
                case PatriotLedModeUH.Flash:
                case PatriotLedModeUH.DFlash:
                    newSpeed = (newSpeed >= 0) ? newSpeed : 0;
                    // Clamped to 0..9, while the thread's timing row comes from sp_level.
                    effectCfg.Speed = (newSpeed <= 9) ? newSpeed : 9;
                    effectCfg.Brightness = newBrightness;
                    gModeLedEffThd = new Thread(delegate(object o) { PollingLedEffFlashThd(effectCfg); });
                    gModeLedEffThd.IsBackground = true;
                    gModeLedEffThd.Start();
                    break;
            }
            return result;
        }

        public void Reset()
        {
        }

        public uint DarkOff()
        {
            if (!IsSupported)
            {
                LogFile.wrLog("Patriot.TurnOff() - bCanControl is false.");
                return 50u;
            }
            // As side effects this sets sp_level to 0 and OrgColor to black, since speed 0 and
            // colour 0 are not -1.
            return SetLedEffect(UleLightingEffectModes.Still, 0, 0, 0);
        }

        private bool IsDoubleFlash
        {
            get;
            set;
        }

        private Thread gModeLedEffThd
        {
            get;
            set;
        }

        private int sp_level
        {
            get;
            set;
        }

        private bool IsPatriotLedRamModuleUH(List<UleRamModuleInformation> lstRam)
        {
            var isLedModule = true;
            // An empty list is rejected before any hardware access.
            if (lstRam.Count < 1)
            {
                return false;
            }
            try
            {
                foreach (var item in lstRam)
                {
                    item.Manufacture.ToLower().Trim();
                }
                // The SPD bytes are checked first, then SMBus is initialised, then CheckSPD must
                // return 2; each stage runs only if the previous one passed.
                isLedModule = ChkSpdCondition("");
                if (isLedModule)
                {
                    isLedModule = PatriotNativeMethodsUH.InitializeSMB(IntPtr.Zero);
                }
                if (isLedModule && PatriotNativeMethodsUH.CheckSPD() != 2)
                {
                    isLedModule = false;
                }
            }
            catch (Exception ex)
            {
                isLedModule = false;
                LogFile.wrLog("PatriotUH.IsPatriotLedRamModule get exception:" + ex.Message);
            }
            return isLedModule;
        }

        private bool ChkSpdCondition(string xmlFilePath)
        {
            var matched = false;
            var folderPath = string.Empty;
            MemorySPDDumpFile memorySPDDumpFile = null;
            bool result;
            try
            {
                // SPDDumpFilePath.Get reports whether a dump location was found and returns it
                // through folderPath.
                matched = SPDDumpFilePath.Get(xmlFilePath, out folderPath);
                if (!matched)
                {
                    result = matched;
                }
                else
                {
                    matched = false;
                    // Both tests together hold only when folderPath is null or empty; a
                    // whitespace-only path goes on to CreateInstance.
                    if (string.IsNullOrEmpty(folderPath) && string.IsNullOrWhiteSpace(folderPath))
                    {
                        result = matched;
                    }
                    else
                    {
                        memorySPDDumpFile = MemorySPDDumpFile.CreateInstance(folderPath);
                        // If the returned instance refers to another path, compared ignoring case,
                        // it is pointed at folderPath and re-read before its entries are checked.
                        if (string.Compare(memorySPDDumpFile.FilePath, folderPath, true, CultureInfo.InvariantCulture) != 0)
                        {
                            memorySPDDumpFile.FilePath = folderPath;
                            memorySPDDumpFile.Refresh();
                        }
                        foreach (var memorySPDInfo in memorySPDDumpFile.SPDInfos)
                        {
                            // Every entry must carry all four bytes, and the first mismatch ends
                            // with false. An empty dump leaves matched false.
                            if (memorySPDInfo.X140 != 255 || memorySPDInfo.X141 != 255 || memorySPDInfo.X161 != 80 || memorySPDInfo.X162 != 68)
                            {
                                matched = false;
                                break;
                            }
                            matched = true;
                        }
                        result = matched;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from CreateInstance or Refresh, yields false after
                // logging.
                matched = false;
                Console.WriteLine(ex);
                LogFile.wrLog("Patriot.ChkSpdCondition get exception:" + ex.Message);
                result = matched;
            }
            return result;
        }

        private PatriotLedModeUH ConvertToPatriot_LedMode(UleLightingEffectModes iPattern)
        {
            switch (iPattern)
            {
                case UleLightingEffectModes.Off:
                    return PatriotLedModeUH.OFF;
                case UleLightingEffectModes.Still:
                    return PatriotLedModeUH.Static;
                case UleLightingEffectModes.Breath:
                    return PatriotLedModeUH.Pulse;
                case UleLightingEffectModes.Cycle:
                    return PatriotLedModeUH.ColorCycle;
                case UleLightingEffectModes.Rainbow:
                    // Rainbow is mapped to Static, as are modes without a case.
                    return PatriotLedModeUH.Static;
                case UleLightingEffectModes.Flash:
                    return PatriotLedModeUH.Flash;
                case UleLightingEffectModes.DFlash:
                    return PatriotLedModeUH.DFlash;
            }
            return PatriotLedModeUH.Static;
        }

        /// <summary>
        /// Breathing loop: after showing the base colour, it walks HSL lightness from 0.5 down to 0
        /// in 25 steps of 0.02, holds, walks back up to 0.5, holds, and repeats until aborted. Hue
        /// and saturation come from the configured colour, and its own lightness is discarded.
        /// </summary>
        private void PollingLedEffBreathThd(UleLedEffectConfig newLedEffectConfig)
        {
            var dimming = true;
            var step = 0;
            var steps = 25;
            var stepDelay = 0;
            var holdDelay = 100;
            double hue = 0;
            double saturation = 0;
            double ligtness = 0;
            var lightness = 0.5;
            const double lightnessStep = 0.02;
            ColorUtil.RGB2HSL(Color.FromArgb((int)Convert.ToUInt32(newLedEffectConfig.LedColor)), out hue, out saturation, out ligtness);
            var holdTimes = new ushort[]
            {
                300,
                300,
                300,
                300,
                300,
                300
            };
            // Integer division: a Speed of 2000 gives a step delay of 2000 / 2 / 25 = 40 ms and a
            // hold of 1000 - 300 = 700 ms.
            stepDelay = newLedEffectConfig.Speed / 2 / steps;
            // sp_level is clamped into the 0..5 index range of holdTimes. Since every entry is
            // 300, the hold is half the speed value minus 300, and no hold happens when that is
            // zero or less.
            holdDelay = newLedEffectConfig.Speed / 2 - holdTimes[Math.Max(0, Math.Min(sp_level, holdTimes.Length - 1))];
            // The first frame uses the configured colour itself, not a lightness-derived one.
            PatriotNativeMethodsUH.SetGAEffect(0, 4, (byte)newLedEffectConfig.Brightness, (byte)newLedEffectConfig.Brightness, Convert.ToUInt32(newLedEffectConfig.LedColor), 0, 0, 0, 0, 0);
            if (holdDelay > 0)
            {
                Thread.Sleep(holdDelay);
            }
            while (true)
            {
                if (dimming)
                {
                    step = steps - 1;
                    for (; step > -1; step--)
                    {
                        // Lightness is decreased before each write, so the first frame uses 0.48
                        // and the last about 0.0.
                        lightness -= lightnessStep;
                        var color = ColorUtil.ColorToUInt(ColorUtil.HSL2RGB(hue, saturation, lightness));
                        PatriotNativeMethodsUH.SetGAEffect(0, 4, (byte)newLedEffectConfig.Brightness, (byte)newLedEffectConfig.Brightness, color, 0, 0, 0, 0, 0);
                        Thread.Sleep(stepDelay);
                    }
                    dimming = false;
                    if (holdDelay > 0)
                    {
                        Thread.Sleep(holdDelay);
                    }
                }
                else
                {
                    step = 1;
                    for (; step < steps + 1; step++)
                    {
                        // Rising from about 0.0, the 25 increments end back at about 0.5, the
                        // starting point of the next dimming pass.
                        lightness += lightnessStep;
                        var color = ColorUtil.ColorToUInt(ColorUtil.HSL2RGB(hue, saturation, lightness));
                        PatriotNativeMethodsUH.SetGAEffect(0, 4, (byte)newLedEffectConfig.Brightness, (byte)newLedEffectConfig.Brightness, color, 0, 0, 0, 0, 0);
                        Thread.Sleep(stepDelay);
                    }
                    dimming = true;
                    if (holdDelay > 0)
                    {
                        Thread.Sleep(holdDelay);
                    }
                }
            }
        }

        /// <summary>
        /// Flash loop: each flash writes the configured colour for time_color ms, then colour 0 at
        /// the same brightness for time_black - time_color ms. There is one flash per round for
        /// Flash and two for DFlash, followed by the rest of time_cycle if any remains.
        /// </summary>
        private void PollingLedEffFlashThd(UleLedEffectConfig newLedEffectConfig)
        {
            var time_color = 0;
            var time_black = 0;
            var time_cycle = 0;
            var time_sum = 0;
            var time_cycle_sum = 0;
            var i = 0;
            var flash_times = 1;
            if (!IsDoubleFlash)
            {
                flash_times = 1;
                // The row comes from sp_level, which holds whatever the caller last passed as
                // speed, not the clamped config speed.
                time_color = LEDTiming.DDR_FlashTiming[sp_level, 0];
                time_black = LEDTiming.DDR_FlashTiming[sp_level, 1];
                time_cycle = LEDTiming.DDR_FlashTiming[sp_level, 2];
            }
            else
            {
                flash_times = 2;
                time_color = LEDTiming.DDR_DFlashTiming[sp_level, 0];
                time_black = LEDTiming.DDR_DFlashTiming[sp_level, 1];
                time_cycle = LEDTiming.DDR_DFlashTiming[sp_level, 2];
            }
            time_sum = time_black - time_color;
            // Example for Flash with a row of 200, 500, 1500: black lasts 300 ms, and the rest is
            // 1500 - 500 = 1000 ms.
            time_cycle_sum = time_cycle - time_black * flash_times;
            while (true)
            {
                i = 0;
                for (; i < flash_times; i++)
                {
                    PatriotNativeMethodsUH.SetGAEffect(0, 4, (byte)newLedEffectConfig.Brightness, (byte)newLedEffectConfig.Brightness, Convert.ToUInt32(newLedEffectConfig.LedColor), 0, 0, 0, 0, 0);
                    Thread.Sleep(time_color);
                    PatriotNativeMethodsUH.SetGAEffect(0, 4, (byte)newLedEffectConfig.Brightness, (byte)newLedEffectConfig.Brightness, 0u, 0, 0, 0, 0, 0);
                    Thread.Sleep(time_sum);
                }
                if (time_cycle_sum > 0)
                {
                    Thread.Sleep(time_cycle_sum);
                }
            }
        }

        /// <summary>
        /// Colour-cycle loop: each pass writes the next colour from an HSLObject and sleeps, with a
        /// longer hold every 30 degrees of a locally tracked hue angle.
        /// </summary>
        private void PollingLedEffAutoThd(UleLedEffectConfig newLedEffectConfig)
        {
            var stepDelay = 0;
            var holdDelay = 0;
            var hueAngle = 0;
            var speedLevel = 0;

            // The speed is clamped to 0..9 before it indexes Mem_CycleTiming.
            if (newLedEffectConfig.Speed <= 0)
            {
                speedLevel = 0;
            }
            else if (newLedEffectConfig.Speed >= 9)
            {
                speedLevel = 9;
            }
            else
            {
                speedLevel = newLedEffectConfig.Speed;
            }

            const int hueStep = 3;
            // With a 3-degree step there are 10 writes per 30-degree segment, so column 1 of the
            // timing row is spread over them: 500 ms there gives 50 ms per step.
            var stepsPerSegment = 30 / hueStep;
            stepDelay = LEDTiming.Mem_CycleTiming[speedLevel, 1] / stepsPerSegment;
            // The hold at each segment boundary is column 0 minus column 1, for example 800 - 500
            // = 300 ms.
            holdDelay = LEDTiming.Mem_CycleTiming[speedLevel, 0] - LEDTiming.Mem_CycleTiming[speedLevel, 1];

            ////Initialize the HSL Parameter...//
            var myHSLObject = new HSLObject();
            myHSLObject.Init_Obj(0, 9, hueStep);
            var argb = 0;
            while (true)
            {
                argb = myHSLObject.GetColor().ToArgb();

                PatriotNativeMethodsUH.SetGAEffect(0, 4, (byte)newLedEffectConfig.Brightness, (byte)newLedEffectConfig.Brightness, (uint)argb, 0, 0, 0, 0, 0);

                // Angles 0, 30, 60 and so on get the hold, and the nine angles between them get
                // the step delay. 120 writes make one full 360-degree round, with 12 holds.
                if (hueAngle % 30 != 0)
                {
                    Thread.Sleep(stepDelay);
                }
                else
                {
                    Thread.Sleep(holdDelay);
                }
                hueAngle += hueStep;
                // Reset exactly at 360, which 3-degree steps from 0 always reach.
                if (hueAngle == 360)
                {
                    hueAngle = 0;
                }
            }
        }
        
        private void StopLedEffectThread()
        {
            // Aborts only a live thread and clears the reference, so each effect runs in its own
            // new thread.
            if (gModeLedEffThd != null && gModeLedEffThd.IsAlive)
            {
                gModeLedEffThd.Abort();
                gModeLedEffThd = null;
            }
        }
    }
}
