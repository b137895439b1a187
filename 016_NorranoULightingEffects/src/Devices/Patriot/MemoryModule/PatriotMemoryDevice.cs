/*
 * Drives the LEDs of a Patriot DDR module through PatriotNativeMethods, using mode writes
 * (RGBI2CMode) and colour writes (SetRGB). The constructor accepts the module only if every SPD
 * entry carries the expected manufacturer string and five fixed SPD bytes, and the SMBus layer
 * then initialises. SetLedEffect stops any running effect thread and updates the remembered colour
 * and speed. It then either programs a hardware mode directly or, for Flash and DFlash, starts a
 * background thread that toggles colour and black in a loop. OrgColor, sp_level and IsDoubleFlash
 * are shared between SetLedEffect and that thread.
 */
using System;
using System.Drawing;
using System.Threading;
using Norrano.ULightingEffects.Drawing;
using Norrano.ULightingEffects.Metadata.SPD;
using Norrano.ULightingEffects.Utilities;

namespace Norrano.ULightingEffects.Devices.Patriot.MemoryModule
{
    internal class PatriotMemoryDevice : IUleDevice
    {
        /// <summary>
        /// Last colour requested; it is kept between calls so that passing -1 as the colour reuses
        /// it.
        /// </summary>
        private Color OrgColor;

        public PatriotMemoryDevice(MemorySPDDumpFile spdDumpInfos)
        {
            IsSupported = false;
            IsDoubleFlash = false;
            // Default speed level, used as the row index into the flash timing tables until a call
            // supplies a speed.
            sp_level = 6;
            IsSupported = IsPatriotLedRamModule(spdDumpInfos);
            if (IsSupported)
            {
                Vendor = UleMemDeviceVendor.Patriot;
                Type = UleDeviceTypes.MemoryModule;
                Manufacturer = "Patriot DDR";
            }
        }

        public bool IsSupported { get; set; }

        public UleMemDeviceVendor Vendor { get; set; }

        public UleDeviceTypes Type { get; set; }

        public string Manufacturer { get; set; }

        public uint SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            var result = 0u;
            var eLedMode = ConvertToPatriot_LedMode(effectMode);
            var bFadeDelayTimes = 0x00;

            // An unsupported device gets the code 0x10dd and no hardware access.
            if (!IsSupported)
            {
                result = 0x10dd;
                return result;
            }

            // Stopping the previous thread first keeps its loop from interleaving writes with the
            // sequence this call sends.
            StopLedEffectThread();
            if (eLedMode == PatriotLedMode.DFlash)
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
            var newLedEffectConfig = new UleLedEffectConfig(0, OrgColor, 0);

            if (newSpeed != -1)
            {
                sp_level = newSpeed;
            }

            // This all-0xff write is sent for every mode. For Off, which maps to DarkOff and has
            // no case below, it is the only write made.
            PatriotNativeMethods.RGBI2CMode(0xff, 0xff, 0xff, 0xff);

            switch (eLedMode)
            {
                case PatriotLedMode.Breath:
                    // Uses newSpeed directly, not sp_level: speed 4 gives 10 - 4 = 6 as the delay
                    // byte.
                    bFadeDelayTimes = 0x0A - newSpeed; //from 10 to 1
                    PatriotNativeMethods.RGBI2CMode(0x03, 0xFA, 0x00, 0x00); //init CPLD
                    PatriotNativeMethods.SetRGB(0x05, OrgColor.R, OrgColor.G, OrgColor.B); //change static color
                    PatriotNativeMethods.RGBI2CMode(0x03, 0xAA, (byte)bFadeDelayTimes, 0x00);
                    PatriotNativeMethods.RGBI2CMode(0x03, (byte)eLedMode, (byte)bFadeDelayTimes, 0x00); //breath
                    PatriotNativeMethods.RGBI2CMode(0x03, 0xFA, (byte)bFadeDelayTimes, 0x00);
                    break;

                case PatriotLedMode.ColorCycle:
                    // Example: speed 3 gives 180 - 60 = 120; the result is cast to byte when sent.
                    bFadeDelayTimes = 0xB4 - (0x14 * newSpeed); //from 180 to 20
                    PatriotNativeMethods.RGBI2CMode(0x03, 0x00, 0x00, 0x00);
                    PatriotNativeMethods.RGBI2CMode(0x03, 0xFA, 0x00, 0x00); //init CPLD
                    PatriotNativeMethods.RGBI2CMode(0x03, (byte)eLedMode, (byte)bFadeDelayTimes, 0x00);
                    break;

                case PatriotLedMode.Viper:
                    // Viper ignores the requested speed and uses the fixed delay 0x3C.
                    bFadeDelayTimes = 0x3C;
                    PatriotNativeMethods.RGBI2CMode(0x03, 0x00, 0x00, 0x00);
                    PatriotNativeMethods.RGBI2CMode(0x03, 0xFA, 0x00, 0x00); //init CPLD
                    PatriotNativeMethods.RGBI2CMode(0x03, (byte)eLedMode, (byte)bFadeDelayTimes, 0x00);
                    break;

                case PatriotLedMode.Static:
                    bFadeDelayTimes = 0;
                    PatriotNativeMethods.RGBI2CMode(0x03, 0xFA, 0x00, 0x00); //init CPLD
                    PatriotNativeMethods.RGBI2CMode(0x03, 0x07, (byte)bFadeDelayTimes, 0x00);
                    PatriotNativeMethods.SetRGB(0x05, OrgColor.R, OrgColor.G, OrgColor.B); //change static color
                    PatriotNativeMethods.RGBI2CMode(0x03, (byte)eLedMode, (byte)bFadeDelayTimes, 0x00);
                    break;

                case PatriotLedMode.Flash:
                case PatriotLedMode.DFlash:
                    // The speed is clamped to 0..9 for the config, while the thread itself reads
                    // sp_level for its timing row.
                    newSpeed = (newSpeed >= 0) ? newSpeed : 0;
                    newLedEffectConfig.Speed = (newSpeed <= 9) ? newSpeed : 9;

                    // As a background thread it does not keep the process alive; it runs until
                    // StopLedEffectThread aborts it.
                    gModeLedEffThd = new Thread(delegate(object o) { EneModeLedEffFlashThd(newLedEffectConfig); });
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
            var result = 0u;
            if (!IsSupported)
            {
                LogFile.wrLog("Patriot.TurnOff() - bCanControl is false.");
                return result;
            }
            // Turning off is a Still effect with colour 0. OrgColor therefore becomes black, and
            // later calls with colour -1 keep black.
            result = SetLedEffect(UleLightingEffectModes.Still, 0, 0, 0);
            return result;
        }

        private bool IsDoubleFlash { get; set; }

        private Thread gModeLedEffThd { get; set; }

        private int sp_level { get; set; }

        private bool IsPatriotLedRamModule(MemorySPDDumpFile spdDumpInfos)
        {
            var isLedModule = true;
            if (spdDumpInfos == null)
            {
                return false;
            }
            try
            {
                // Every SPD entry must match, so one module with another manufacturer rejects the
                // whole set. An empty list passes this loop but then fails ChkSpdCondition.
                foreach (var memorySPDInfo in spdDumpInfos.SPDInfos)
                {
                    var manufacture = memorySPDInfo.Manufacture.ToUpper().Trim();

                    if (manufacture != "PATRIOT MEMORY (PDP SYSTEMS)")
                    {
                        return false;
                    }
                }


                isLedModule = ChkSpdCondition(spdDumpInfos);

                if (isLedModule)
                {
                    // The SMBus layer is initialised only after the SPD checks pass, and its
                    // result becomes the support flag.
                    isLedModule = PatriotNativeMethods.InitializeSMB(IntPtr.Zero);
                }
            }
            catch (Exception ex)
            {
                isLedModule = false;
                LogFile.wrLog("Patriot.IsPatriotLedRamModule get exception:" + ex.Message);
            }
            return isLedModule;
        }

        private bool ChkSpdCondition(MemorySPDDumpFile spdDumpInfos)
        {
            var result = false;
            if (spdDumpInfos == null)
            {
                return result;
            }
            try
            {
                foreach (var memorySPDInfo in spdDumpInfos.SPDInfos)
                {
                    // All five bytes must match on an entry, and the first mismatch ends the loop
                    // with false. True survives only when the last entry matched, so an empty list
                    // returns false.
                    if (memorySPDInfo.X140 != 0x85 || memorySPDInfo.X141 != 0x02 || memorySPDInfo.X161 != 0x4D || memorySPDInfo.X162 != 0x49 || memorySPDInfo.X168 != 0x44)
                    {
                        result = false;
                        break;
                    }
                    result = true;
                }
            }
            catch (Exception ex)
            {
                result = false;
                Console.WriteLine(ex);
                LogFile.wrLog("Patriot.ChkSpdCondition get exception:" + ex.Message);
            }

            return result;
        }

        private PatriotLedMode ConvertToPatriot_LedMode(UleLightingEffectModes iPattern)
        {
            switch (iPattern)
            {
                case UleLightingEffectModes.Off:
                    return PatriotLedMode.DarkOff;
                case UleLightingEffectModes.Still:
                    return PatriotLedMode.Static;
                case UleLightingEffectModes.Breath:
                    return PatriotLedMode.Breath;
                case UleLightingEffectModes.Cycle:
                    return PatriotLedMode.ColorCycle;
                case UleLightingEffectModes.Rainbow:
                    return PatriotLedMode.Viper;
                case UleLightingEffectModes.Flash:
                    return PatriotLedMode.Flash;
                case UleLightingEffectModes.DFlash:
                    return PatriotLedMode.DFlash;
            }
            // Modes without a case fall back to Static.
            return PatriotLedMode.Static;
        }

        /// <summary>
        /// Flash loop: each round shows OrgColor for time_color ms and black for the rest of
        /// time_black, once or twice depending on IsDoubleFlash. It then rests for whatever is left
        /// of time_cycle, and never returns on its own.
        /// </summary>
        private void EneModeLedEffFlashThd(UleLedEffectConfig newLedEffectConfig)
        {
            // speedLevel becomes 9 when Speed is 9 or more and 0 otherwise; it is sent as the
            // delay byte of every mode write in the loop.
            var speedLevel = 0;
            var time_color = 0; //ms
            var time_black = 0;
            var time_cycle = 0;
            var time_cycle_sum = 0;
            var time_sum = 0;
            var flash_times = 1;
            //Flash = 1,DFlash = 2
            if (newLedEffectConfig.Speed <= 0)
            {
                speedLevel = 0;
            }
            else if (newLedEffectConfig.Speed >= 9)
            {
                speedLevel = 9;
            }
            if (!IsDoubleFlash)
            {
                flash_times = 1;
                // sp_level picks the row. Column 0 is the colour time, column 1 the
                // colour-plus-black time of one flash, and column 2 the whole cycle, all used as
                // milliseconds.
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
            // Example with a row of 100, 300, 1000 and DFlash: black lasts 300 - 100 = 200 ms, and
            // the rest after both flashes is 1000 - 2 * 300 = 400 ms.
            time_sum = time_black - time_color;
            time_cycle_sum = time_cycle - time_black * flash_times;

            while (true)
            {
                for (var i = 0; i < flash_times; i++)
                {
                    PatriotNativeMethods.RGBI2CMode(0x03, 0xFA, 0x00, 0x00); //init CPLD
                    PatriotNativeMethods.RGBI2CMode(0x03, 0x07, (byte)speedLevel, 0x00);
                    PatriotNativeMethods.SetRGB(0x05, OrgColor.R, OrgColor.G, OrgColor.B); //change static color
                    PatriotNativeMethods.RGBI2CMode(0x03, 0x07, (byte)speedLevel, 0x00);
                    Thread.Sleep(time_color);

                    PatriotNativeMethods.RGBI2CMode(0x03, 0xFA, 0x00, 0x00); //init CPLD
                    PatriotNativeMethods.RGBI2CMode(0x03, 0x07, (byte)speedLevel, 0x00);
                    PatriotNativeMethods.SetRGB(0x05, 0x00, 0x00, 0x00); //change static color //black color
                    PatriotNativeMethods.RGBI2CMode(0x03, 0x07, (byte)speedLevel, 0x00);
                    Thread.Sleep(time_sum);
                }
                // When the cycle is no longer than the flashes there is no rest, because the
                // difference is zero or negative.
                if (time_cycle_sum > 0)
                {
                    Thread.Sleep(time_cycle_sum);
                }
            }
        }

        private void StopLedEffectThread()
        {
            // Only a live thread is aborted; the reference is cleared so the next effect starts a
            // fresh thread.
            if (gModeLedEffThd != null && gModeLedEffThd.IsAlive)
            {
                gModeLedEffThd.Abort();
                gModeLedEffThd = null;
            }
        }
    }
}
