/*
 * Detects from an SPD dump whether every installed memory module carries a recognized lighting
 * controller, and if so drives its LEDs through GalaxNativeMethods. The constructor runs detection
 * once and stores the result in IsSupported, which gates SetLedEffect. SetLedEffect maps the
 * shared effect mode to a device mode. It then either makes one native call or starts a background
 * thread that animates the effect by writing a static color over and over. The thread handle,
 * sp_level and IsDoubleFlash are shared between SetLedEffect and the thread bodies, so the running
 * thread is stopped before a new one starts. DarkOff goes through the same path with the Off mode.
 */
using System;
using System.Drawing;
using System.Threading;

using Norrano.ULightingEffects.Drawing;
using Norrano.ULightingEffects.Utilities;
using Norrano.ULightingEffects.Driver;
using Norrano.ULightingEffects.Metadata.SPD;
using Norrano.ULightingEffects.Metadata.Devices;

namespace Norrano.ULightingEffects.Devices.Galax.MemoryModule
{
    public class GalaxMemoryDevice : IUleDevice
    {
        #region Property
        /// <summary>
        /// Written only by the constructor. When false, SetLedEffect returns DeviceNotAvaliable
        /// before touching the hardware.
        /// </summary>
        public bool IsSupported { get; set; } = false;
        public UleMemDeviceVendor Vendor { get; set; }
        public UleDeviceTypes Type { get; set; }
        public string Manufacturer { get; set; }

        /// <summary>
        /// Set by SetLedEffect just before a flash thread starts. The flash thread reads it once to
        /// pick the double-flash timing table and two pulses per cycle.
        /// </summary>
        private bool IsDoubleFlash { get; set; }
        /// <summary>
        /// Handle to the one animation thread. StopLedEffectThread aborts it before SetLedEffect
        /// starts another, so a new effect replaces the running one instead of competing with it.
        /// </summary>
        private Thread gModeLedEffThd { get; set; }

        /// <summary>
        /// Speed level kept across calls: SetLedEffect overwrites it with any newSpeed other than
        /// -1, so passing -1 reuses the last level. The breath and flash threads clamp it to their
        /// table size, so the initial 6 lands on index 5 of the six-entry breath array.
        /// </summary>
        private int sp_level { get; set; } = 6;

        #endregion

        #region Constructor
        public GalaxMemoryDevice(MemorySPDDumpFile spdDumpInfos)
        {
            // Detection also initializes native SMBus access, so true means the SPD checks and the
            // native initialization both succeeded.
            IsSupported = IsGalaxLedRamModule(spdDumpInfos);
            if (IsSupported)
            {
                Vendor = UleMemDeviceVendor.Galax;
                Type = UleDeviceTypes.MemoryModule;
                Manufacturer = "Galax DDR";
            }
            
        }

        ~GalaxMemoryDevice()
        {
            
        }
        #endregion

        #region Private method

        /// <summary>
        /// Returns true only when every SPD entry names one of the two accepted manufacturers,
        /// every entry passes ChkSpdCondition, and InitializeSMB succeeds. Any exception is logged
        /// and yields false.
        /// </summary>
        private bool IsGalaxLedRamModule(MemorySPDDumpFile spdDumpInfos)
        {
            #region variable
            bool retValue = true;
            #endregion

            if (spdDumpInfos == null)
            {
                return false;
            }
            try
            {
                foreach (MemorySPDInfo spdInfo in spdDumpInfos.SPDInfos)
                {
                    // The name is upper-cased and trimmed, so case and surrounding spaces don't
                    // matter. A null Manufacture throws and is caught below as a failed detection.
                    string manufacturer = spdInfo.Manufacture.ToUpper().Trim();
                    if (manufacturer != "GALAXY MICROSYSTEMS" && manufacturer != "HT MICRON")
                    {
                        return false;
                    }
                }

                // An empty SPDInfos passes the manufacturer loop but fails here, because
                // ChkSpdCondition starts from false and never sets it.
                retValue = ChkSpdCondition(spdDumpInfos);

                if (retValue)
                {
                    retValue = GalaxNativeMethods.InitializeSMB(IntPtr.Zero);
                }
            }
            catch(Exception expCode)
            {
                retValue = false;
                LogFile.wrLog($"Galax.IsGalaxLedRamModule get exception:{expCode.Message}", true);
            }
            
            return retValue;
        }

        /// <summary>
        /// Checks fixed byte values at five SPD offsets on every module, and X168 accepts either of
        /// two values. The flag ends true only if all modules match; an empty list returns false.
        /// </summary>
        private Boolean ChkSpdCondition(MemorySPDDumpFile spdDumpInfos)
        {
            bool isGalaxPattern = false;
            if (spdDumpInfos == null)
            {
                return isGalaxPattern;
            }
            try
            {
                foreach (MemorySPDInfo spdInfo in spdDumpInfos.SPDInfos)
                {
                    if (spdInfo.X140 == 0x88 && spdInfo.X141 == 0x92 && spdInfo.X161 == 0x4D &&
                        spdInfo.X162 == 0x49 && (spdInfo.X168 == 0x45 || spdInfo.X168 == 0x46))
                    {
                        isGalaxPattern = true;
                    }
                    else
                    {
                        isGalaxPattern = false;
                        // The first non-matching module settles the result, so later modules are
                        // not checked.
                        break;
                    }
                }
            }
            catch(Exception expCode)
            {
                isGalaxPattern = false;
                LogFile.wrLog($"Galax.ChkSpdCondition get exception:{expCode.Message}", true);
            }
            
            return isGalaxPattern;
        }

        /// <summary>
        /// Shared Cycle becomes the device Rainbow mode, which is a software color-cycling thread.
        /// Shared Rainbow becomes the device Aurora mode, which runs in hardware. Any unlisted mode
        /// falls back to Static.
        /// </summary>
        private GalaxLedMode ConvertToGalax_LedMode(UleLightingEffectModes iPattern)
        {
            switch (iPattern)
            {
                case UleLightingEffectModes.Off:
                    return GalaxLedMode.OFF;
                case UleLightingEffectModes.Still:
                    return GalaxLedMode.Static;
                case UleLightingEffectModes.Breath:
                    return GalaxLedMode.Breathing;
                case UleLightingEffectModes.Flash:
                    return GalaxLedMode.Flash;
                case UleLightingEffectModes.DFlash:
                    return GalaxLedMode.DoubleFlash;
                case UleLightingEffectModes.Cycle:
                    return GalaxLedMode.Rainbow;
                case UleLightingEffectModes.Rainbow:
                    return GalaxLedMode.Aurora;
                default:
                    return GalaxLedMode.Static;
            }
        }

        /// <summary>
        /// Software breathing that never returns; it ends only when StopLedEffectThread aborts the
        /// thread. Each pass ramps HSL lightness down 25 steps and then back up 25 steps, writing
        /// every step as a static color and holding at each end.
        /// </summary>
        private void GalaxModeLedEffBreathThd(UleLedEffectConfig newLedEffectConfig)
        {
            #region variable
            //新燈效模式All Device
            bool g_bFlag = true;

            int mode_timeslice_num; //燈效模式時間切割數量
            int mode_times; //燈效模式循環次數

            int delay_time;//燈效模式校正時間
            uint led_color;
            double h, s, l;
            // The ramp starts at 0.5 whatever the source color's own lightness l is, so it always
            // runs 0.5 to 0.0 and back to 0.5. Only hue and saturation come from the chosen color.
            double level_l = 0.5;
            double level_step = 0.02;
            Color c = Color.FromArgb(0, 0, 0);
            #endregion

            //LED 設定值
            c = Color.FromArgb((int)Convert.ToUInt32(newLedEffectConfig.LedColor));
            led_color = Convert.ToUInt32(newLedEffectConfig.LedColor);
            ColorUtil.RGB2HSL(c, out h, out s, out l);
            ushort[] speed_timing_arr = new ushort[6] { 300, 300, 300, 300, 300, 300 };

            // Example: a Speed of 1000 gives a half of 500, and 500 / 25 gives 20 ms per step.
            // Each 25-step half-ramp therefore takes about 500 ms.
            mode_timeslice_num = ((newLedEffectConfig.Speed / 2) / 25);
            // sp_level indexes a six-entry array and is held within 0..5 for the lookup.
            delay_time = ((newLedEffectConfig.Speed / 2) - speed_timing_arr[Math.Min(Math.Max(sp_level, 0), speed_timing_arr.Length - 1)]);

            //====================================================================
            GalaxNativeMethods.SetGalaxEffect((byte)GalaxLedMode.Static, 0, 0, led_color);
            // Every table entry is 300, so a Speed of 1000 gives a hold of 500 - 300 = 200 ms at
            // each end. A Speed of 600 or less gives no hold.
            if (delay_time > 0)
            {
                Thread.Sleep(delay_time);
            }

            for (; ; )
            {
                if (g_bFlag)
                {
                    // The step is subtracted before converting, so the first color written has
                    // lightness 0.48 and the 25th reaches 0.0.
                    for (mode_times = 25 - 1; mode_times > -1; mode_times--)
                    {

                        level_l -= level_step;
                        c = ColorUtil.HSL2RGB(h, s, level_l);
                        led_color = (uint)c.ToArgb();
                        GalaxNativeMethods.SetGalaxEffect((byte)GalaxLedMode.Static, 0, 0, led_color);
                        Thread.Sleep(mode_timeslice_num);
                    }
                    g_bFlag = false;
                    if (delay_time > 0)
                    {
                        Thread.Sleep(delay_time);
                    }
                }
                else
                {
                    // Climbs back through 0.02 up to 0.5, so the next downward ramp starts from
                    // the same lightness as the first.
                    for (mode_times = 1; mode_times < 25 + 1; mode_times++)
                    {

                        CancellationTokenSource cts = new CancellationTokenSource();
                        CancellationToken ct = cts.Token;
                        level_l += level_step;
                        c = ColorUtil.HSL2RGB(h, s, level_l);
                        led_color = (uint)c.ToArgb();
                        GalaxNativeMethods.SetGalaxEffect((byte)GalaxLedMode.Static, 0, 0, led_color);
                        Thread.Sleep(mode_timeslice_num);
                    }
                    g_bFlag = true;
                    if (delay_time > 0)
                    {
                        Thread.Sleep(delay_time);
                    }
                }

            }
        }

        //For Galax only 
        private void GalaxModeLedEffFlashThd(UleLedEffectConfig newLedEffectConfig)
        {
            #region variable
            int i; //mode times
            int delay_time;//燈效模式校正時間
            uint led_color;

            int timing_On = 0;
            int timing_Off = 0;
            int timing_Base = 0;
            int timing_Other = 0;
            int timeslice_num; //燈效模式時間切割數量
            #endregion

            // Flash thread: it reads its timing once from sp_level and IsDoubleFlash, then loops
            // forever until aborted. Only the color comes from the config.
            timing_On = timing_Off = timing_Base = timing_Other = 0;
            timeslice_num = 1;

            int speedLevel = newLedEffectConfig.Speed;
            led_color = Convert.ToUInt32(newLedEffectConfig.LedColor);

            //====================================================================

            //燈效的設定與計時
            if (IsDoubleFlash == false)
            {
                timeslice_num = 1;
                // These table lookups are indexed by sp_level, the raw caller speed held within
                // the table's rows, and not by the clamped Speed in the config.
                int row = Math.Min(Math.Max(sp_level, 0), LEDTiming.FlashTiming.GetLength(0) - 1);
                timing_On = LEDTiming.FlashTiming[row, 0];
                timing_Off = LEDTiming.FlashTiming[row, 1];
                timing_Base = LEDTiming.FlashTiming[row, 2];
            }
            else
            {
                timeslice_num = 2;
                int row = Math.Min(Math.Max(sp_level, 0), LEDTiming.DFlashTiming.GetLength(0) - 1);
                timing_On = LEDTiming.DFlashTiming[row, 0];
                timing_Off = LEDTiming.DFlashTiming[row, 1];
                timing_Base = LEDTiming.DFlashTiming[row, 2];
            }
            // The table's off value acts as the full pulse period: the LED is lit for timing_On
            // and dark for the remainder. delay_time fills whatever is left of timing_Base after
            // timeslice_num pulses. Example: a single-flash row of 100, 300, 1000 gives 100 ms on,
            // 200 ms dark, then a 700 ms wait.
            timing_Other = (timing_Off - timing_On);
            delay_time = timing_Base - (timing_Off * timeslice_num);

            // With a double-flash row of 100, 200, 1000, each cycle is two 200 ms pulses followed
            // by a 600 ms wait.
            for (; ; )
            {
                for (i = 0; i < timeslice_num; i++)
                {
                    GalaxNativeMethods.SetGalaxEffect((byte)GalaxLedMode.Static, 0, 0, led_color);
                    Thread.Sleep(timing_On);

                    // Opaque black, with every color channel zero, turns the LED dark while
                    // staying in Static mode.
                    GalaxNativeMethods.SetGalaxEffect((byte)GalaxLedMode.Static, 0, 0, 0xFF000000);
                    Thread.Sleep(timing_Other);
                }

                if (delay_time > 0)
                {
                    Thread.Sleep(delay_time);
                }
            }
        }

        /// <summary>
        /// Software color cycle. The Speed in the config was already clamped to 0..9 by
        /// SetLedEffect and selects the row of Mem_CycleTiming.
        /// </summary>
        private void GalaxModeLedEffRainbowThd(UleLedEffectConfig newLedEffectConfig)
        {
            #region variable
            int h_step;
            int s_max;
            int timeslice_num;
            int pic;
            int delay_time;
            int timing_time;

            int mode_speed_level;
            int mode_level = 0;
            Color c = Color.FromArgb(0, 0, 0);
            #endregion
            mode_speed_level = newLedEffectConfig.Speed;

            h_step = 3;
            // Hue moves in 3-degree steps, so 30 degrees take 10 writes. The column-1 time is
            // spread over those 10 writes, and delay_time is the column-0 time minus column 1.
            s_max = (30 / h_step);
            timeslice_num = LEDTiming.Mem_CycleTiming[mode_speed_level, 1] / s_max;
            delay_time = LEDTiming.Mem_CycleTiming[mode_speed_level, 0] - LEDTiming.Mem_CycleTiming[mode_speed_level, 1];

            //====================================================================

            HSLObject sysColor = new HSLObject();
            sysColor.Init_Obj(0, 9, h_step);

            for (; ; )
            {
                pic = sysColor.GetColor().ToArgb();
                GalaxNativeMethods.SetGalaxEffect((byte)GalaxLedMode.Static, 0, 0, (uint)pic);

                // mode_level grows by 3 on each write. Every tenth write, where mode_level is a
                // multiple of 30, waits delay_time and the others wait timeslice_num. It wraps at
                // 360, so one lap is 120 writes.
                if ((mode_level % 30) != 0)
                {
                    Thread.Sleep(timeslice_num);
                }
                else
                {
                    Thread.Sleep(delay_time);
                }
                mode_level = (mode_level + h_step);
                if (mode_level == 360)
                {
                    mode_level = 0;
                }
            }
        }

        /// <summary>
        /// Maps speeds 0 to 5 onto six hardware levels; anything else, including -1, gets level
        /// four. It makes one native call and the thread then ends.
        /// </summary>
        private void GalaxModeLedEffAuroraThd(UleLedEffectConfig newLedEffectConfig)
        {
            ushort newSpeed = 0;

            switch (newLedEffectConfig.Speed)
            {
                case 0:
                    newSpeed = (ushort)UleSpdSetting.LevelOne;
                    break;
                case 1:
                    newSpeed = (ushort)UleSpdSetting.LevelTwo;
                    break;
                case 2:
                    newSpeed = (ushort)UleSpdSetting.LevelThree;
                    break;
                case 3:
                    newSpeed = (ushort)UleSpdSetting.LevelFour;
                    break;
                case 4:
                    newSpeed = (ushort)UleSpdSetting.LevelFive;
                    break;
                case 5:
                    newSpeed = (ushort)UleSpdSetting.LevelSix;
                    break;
                default:
                    newSpeed = (ushort)UleSpdSetting.LevelFour;
                    break;
            }
            GalaxNativeMethods.SetGalaxEffect((byte)GalaxLedMode.Aurora, newSpeed, 0, 0);
        }
        #endregion

        #region public method
        /// <summary>
        /// newColor is a packed ARGB int. The method returns NoError, or DeviceNotAvaliable when
        /// detection failed.
        /// </summary>
        public uint SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            #region variable
            //設定值轉換
            uint retCode = (uint)UleAlErrorCode.NoError;

            Color led_color = Color.FromArgb(newColor);

            // 顏色
            uint effectColor = 0;//設定值初始化
            //紀錄Effect設定
            GalaxLedMode iPattern = GalaxLedMode.Unspecified;

            //for Grapics Thread parameter
            UleLedEffectConfig effectCfg = new UleLedEffectConfig(0, led_color, 0);
            #endregion


            //CheckError
            if (IsSupported == false)
            {
                retCode = (uint)UleAlErrorCode.DeviceNotAvaliable;
                return retCode;
            }
            //--refine speed value
            if (newSpeed != -1)
            {
                // Thread bodies read sp_level only when they start, so the new level takes effect
                // with the thread started below.
                sp_level = newSpeed;
            }

            //Stop the running LED thread
            StopLedEffectThread();

            //整合參數
            iPattern = ConvertToGalax_LedMode(effectMode);
            // The alpha is forced to 0xFF whatever newColor carried; for example, 0x00112233
            // becomes 0xFF112233.
            effectColor = (uint)((0xFF << 24) | (led_color.R << 16) | (led_color.G << 8) | (led_color.B));

            //For Galax Only
            if (iPattern == GalaxLedMode.DoubleFlash)
            {
                // This must be set before the flash thread starts, because that thread reads it
                // only once at startup.
                IsDoubleFlash = true;
            }
            else
            {
                IsDoubleFlash = false;
            }

            //if the color values >= 0
            if (led_color.R >= 0 && led_color.G >= 0 && led_color.B >= 0)
            {
                effectCfg.LedColor.Red = led_color.R;
                effectCfg.LedColor.Green = led_color.G;
                effectCfg.LedColor.Blue = led_color.B;
            }

            // Off and Static are single native calls. Breath, Flash, DoubleFlash, Rainbow and
            // Aurora each start a background thread, so an effect left running does not keep the
            // process alive.
            switch (iPattern)
            {
                case GalaxLedMode.OFF:
                    GalaxNativeMethods.SetGalaxEffect((byte)iPattern, 0, 0, 0);
                    break;
                case GalaxLedMode.Static:
                    GalaxNativeMethods.SetGalaxEffect((byte)iPattern, 0, 0, effectColor);
                    break;
                case GalaxLedMode.Breathing:
                    // A negative speed, including -1, becomes 0 before UleBreathTiming.To converts
                    // it to the Speed the breath thread divides.
                    newSpeed = newSpeed < 0 ? 0 : newSpeed;
                    effectCfg.Speed = UleBreathTiming.To(newSpeed);

                    gModeLedEffThd = new Thread(delegate (Object o)
                    {
                        GalaxModeLedEffBreathThd(effectCfg);
                    });
                    gModeLedEffThd.IsBackground = true;
                    gModeLedEffThd.Start();
                    break;
                case GalaxLedMode.Flash:
                case GalaxLedMode.DoubleFlash:
                    // Clamped to 0..9. The flash thread times itself from sp_level rather than
                    // from this value.
                    newSpeed = newSpeed >= 0 ? newSpeed : 0;
                    effectCfg.Speed = newSpeed <= 9 ? newSpeed : 9;

                    gModeLedEffThd = new Thread(delegate (Object o)
                    {
                        GalaxModeLedEffFlashThd(effectCfg);
                    });
                    gModeLedEffThd.IsBackground = true;
                    gModeLedEffThd.Start();
                    break;
                case GalaxLedMode.Rainbow:
                    // Clamped to 0..9 because this value is the row index into Mem_CycleTiming.
                    newSpeed = newSpeed >= 0 ? newSpeed : 0;
                    effectCfg.Speed = newSpeed <= 9 ? newSpeed : 9;

                    gModeLedEffThd = new Thread(delegate (Object o)
                    {
                        GalaxModeLedEffRainbowThd(effectCfg);
                    });
                    gModeLedEffThd.IsBackground = true;
                    gModeLedEffThd.Start();
                    break;
                case GalaxLedMode.Aurora:
                    // The raw speed is passed through unclamped; the Aurora body maps anything
                    // outside 0 to 5 to level four.
                    effectCfg.Speed = newSpeed;
                    gModeLedEffThd = new Thread(delegate (Object o)
                    {
                        GalaxModeLedEffAuroraThd(effectCfg);
                    });
                    gModeLedEffThd.IsBackground = true;
                    gModeLedEffThd.Start();
                    break;
                case GalaxLedMode.Marquee:
                    break;
                case GalaxLedMode.Twinkling:
                    break;
                case GalaxLedMode.ColorCycle:
                    break;
                default:
                    GalaxNativeMethods.SetGalaxEffect((byte)GalaxLedMode.Static, 0, 0, effectColor);
                    break;
            }

            return retCode;
        }

        public void Reset()
        {
        }

        /// <summary>
        /// Passes speed 0, so sp_level becomes 0 for later calls that pass -1. It returns 0
        /// whatever SetLedEffect reported.
        /// </summary>
        public uint DarkOff()
        {
            int retVal = 0;
            SetLedEffect(UleLightingEffectModes.Off, 0, 0, 0);

            return (uint)retVal;
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Aborts only a thread that is still alive. A thread that has already finished, such as
        /// Aurora's, keeps its handle until the next effect replaces it.
        /// </summary>
        private void StopLedEffectThread()
        {
                 
            if (gModeLedEffThd != null)
            {
                //---Stop Breath Thread
                if (gModeLedEffThd.IsAlive)
                {
                    gModeLedEffThd.Abort();
                    gModeLedEffThd = null;
                }
            }
        }
        #endregion
    }
}
