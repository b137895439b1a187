/*
 * Drives the LED on a Phison M.2 SSD through the native library. The constructor probes the driver
 * and firmware and sets IsSupported. SetLedEffect then maps a generic effect mode to a
 * PhisonLedMode. Off and still colors are written once with set_giga_static. Breath, flash and
 * cycle run on a background thread that calls set_giga_static in an endless loop. Each effect
 * change and DarkOff first calls StopLedEffectThread, so a new animation does not run next to the
 * old one. The sp_level speed index is shared between SetLedEffect and the breath and flash
 * threads.
 */
using Norrano.ULightingEffects.Utilities;
using System;
using System.Linq;
using System.Threading;
using System.Drawing;
using Norrano.ULightingEffects.Devices;
using Norrano.ULightingEffects.Drawing;


namespace Norrano.ULightingEffects.Devices.Phison.DiskModule
{
    /// <summary>
    /// Exposes one Phison SSD LED through IUleDevice and owns at most one animation thread at a
    /// time, kept in gModeLedEffThd.
    /// </summary>
    public class PhisonDiskDevice : IUleDevice
    {
        /// <summary>
        /// Detection happens here and is never repeated. scan_driver must return a non-negative
        /// value before the firmware version is read. Any exception from the native calls is logged
        /// rather than thrown and leaves IsSupported false.
        /// </summary>
        public PhisonDiskDevice()
        {
            IsDoubleFlash = false;
            IsSupported = false;
            // Speed index read by the breath and flash threads until SetLedEffect receives a speed
            // other than -1.
            sp_level = 6; // default
            try
            {
                if (PhisonNativeMethods.scan_driver() > -1)
                {
                    byte maj = 0x00;
                    byte min = 0x00;
                    int res = 0x00;

                    maj = 0x00; min = 0x00;
                    res = PhisonNativeMethods.get_fw_version(ref maj, ref min);
                    // A nonzero result is still accepted when either version byte is nonzero; it
                    // is rejected only when both bytes stay 0.
                    if (res != 0x00 && maj == 0x00 && min == 0x00)
                    {
                        // failed
                        IsSupported = false;
                        LogFile.wrLog("Phison Disk get_fw_version FAILED.", true);
                        return;
                    }
                    else
                    {
                        // A success result that reports exactly A0.FF is also rejected.
                        if (res == 0x00 && maj == 0xA0 && min == 0xFF)
                        {
                            // failed
                            IsSupported = false;
                            LogFile.wrLog("Phison Disk get_fw_version FAILED.", true);
                            return;
                        }
                        else
                        {
                            IsSupported = true;

                            this.Vendor = UleMemDeviceVendor.ENE;
                            this.Vendor4Disk = UleDiskDeviceVendor.Phison;
                            this.Type = UleDeviceTypes.SSDModuleM2;

                        }
                    }

                }
                else
                {
                    IsSupported = false;
                }
            }
            catch (Exception exc)
            {
                this.IsSupported = false;
                LogFile.wrLog("Phison Disk get exception:" + exc.Message, true);
            }
        }

        public bool IsSupported { get; set; }

        public UleDiskDeviceVendor Vendor4Disk { get; set; }

        public UleMemDeviceVendor Vendor { get; set; }

        public UleDeviceTypes Type { get; set; }
        
        public string Manufacturer { get; set; }

        #region Public Functions Define
        /// <summary>
        /// Returns 0 on the normal path and 0x10DD when the device is unsupported; the return
        /// values of the native calls are not checked. newColor is read as an ARGB int.
        /// newBrightness is doubled and later cast to a byte, which keeps only the low 8 bits: 50
        /// gives 100, while 128 gives 256, which becomes 0.
        /// </summary>
        public uint SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            uint rst = 0x00000000;

            Color strColCfg = Color.FromArgb(newColor);
            PhisonLedMode ledMode = PhisonLedMode.Unspecified;

            UleLedEffectConfig effectCfg = new UleLedEffectConfig(0, strColCfg, 0);
            int brt_type = newBrightness * 2;   // new Phison SDK is 0~100 (0~255)

            if (IsSupported == false)
            {
                rst = 0x000010DD;
                return rst;
            }

            // convert speed idx to speed level
            if (newSpeed != -1)
            {
                // Stored before any thread starts, because the breath and flash threads read
                // sp_level as an index into their timing tables.
                sp_level = newSpeed;
            }            
                        
            // reset the original behavior 1st.
            StopLedEffectThread();

            // convert the specified led mode to Ene led mode
            ledMode = ConvertToEne_LedMode(effectMode);
            // Must be set before the flash thread starts, since that thread reads it once to
            // choose the single or double timing and the blink count.
            if (ledMode == PhisonLedMode.DoubleFlash)
                IsDoubleFlash = true;
            else
                IsDoubleFlash = false;

            // set color          
            if (strColCfg.R >= 0 && strColCfg.G >= 0 && strColCfg.B >= 0)
            {
                effectCfg.LedColor.Red = strColCfg.R;
                effectCfg.LedColor.Green = strColCfg.G;
                effectCfg.LedColor.Blue = strColCfg.B;
            }
            
            // set brightness
            effectCfg.Brightness = brt_type;

            // following led mode to do the led effect            
            LED_RGB led_rgb = new LED_RGB();
            led_rgb.ledR = strColCfg.R;
            led_rgb.ledG = strColCfg.G;
            led_rgb.ledB = strColCfg.B;

            switch (ledMode)
            {
                case PhisonLedMode.OFF:
                    {
                        led_rgb.ledR = 0; led_rgb.ledG = 0; led_rgb.ledB = 0;
                        PhisonNativeMethods.set_giga_static(led_rgb, (byte)brt_type);
                    }
                    break;

                case PhisonLedMode.Still:
                    {
                        PhisonNativeMethods.set_giga_static(led_rgb, (byte)brt_type);
                    }
                    break;

                case PhisonLedMode.Breath:
                    {
                        // Negative speeds become 0. UleBreathTiming turns the index into a full
                        // period in milliseconds, e.g. 3 gives 1000.
                        newSpeed = (newSpeed < 0) ? 0 : newSpeed;
                        effectCfg.Speed = UleBreathTiming.To(newSpeed);

                        // The delegate captures effectCfg. IsBackground keeps the endless loop
                        // from holding the process open at exit.
                        gModeLedEffThd = new Thread(delegate (object o)
                        {
                            EneModeLedEffBreathThd(effectCfg);
                        });
                        gModeLedEffThd.IsBackground = true;
                        gModeLedEffThd.Start();
                    }
                    break;

                case PhisonLedMode.Flash:
                case PhisonLedMode.DoubleFlash:
                    {
                        // Speeds are clamped to 0..9, e.g. 12 becomes 9. The flash thread paces
                        // itself from sp_level, not from this Speed.
                        newSpeed = (newSpeed >= 0) ? newSpeed : 0;
                        effectCfg.Speed = (newSpeed <= 9) ? newSpeed : 9;

                        gModeLedEffThd = new Thread(delegate (object o)
                        {
                            EneModeLedEffFlashThd(effectCfg);
                        });
                        gModeLedEffThd.IsBackground = true;
                        gModeLedEffThd.Start();
                    }
                    break;

                case PhisonLedMode.Auto:
                    {
                        newSpeed = (newSpeed >= 0) ? newSpeed : 0;
                        effectCfg.Speed = (newSpeed <= 9) ? newSpeed : 9;

                        gModeLedEffThd = new Thread(delegate (object o)
                        {
                            EneModeLedEffAutoThd(effectCfg);
                        });
                        gModeLedEffThd.IsBackground = true;
                        gModeLedEffThd.Start();
                    }                 
                    break;

                case PhisonLedMode.Wave:
                    {
                        // Speed is only floored at 0 here. The wave thread calls reset once and
                        // ends.
                        effectCfg.Speed = (newSpeed >= 0) ? newSpeed : 0;

                        gModeLedEffThd = new Thread(delegate (object o)
                        {
                            EneModeLedEffWaveThd(effectCfg);
                        });
                        gModeLedEffThd.IsBackground = true;
                        gModeLedEffThd.Start();
                    }       
                    break;

                // Nothing is written here, though any earlier thread has already been stopped. The
                // shown mode mapping never produces Unspecified.
                case PhisonLedMode.Unspecified:
                    break;

                default:
                    PhisonNativeMethods.set_giga_static(led_rgb, (byte)brt_type);
                    break;
            }

            return rst;
        }

        public void Reset()
        {

        }

        /// <summary>
        /// Stops any animation, then writes black at brightness 0. It returns 0 in every case.
        /// </summary>
        public uint DarkOff()
        {
            int execStd = 0;
            // stop thread 1st
            StopLedEffectThread();

            PhisonNativeMethods.set_giga_static(new LED_RGB() { ledR = 0, ledG = 0, ledB = 0}, 00);

            return (uint)execStd;
        }
        #endregion
 
        #region Private Member Fields.
        /// <summary>
        /// Read by the flash thread at its start to pick one or two blinks per period.
        /// </summary>
        bool IsDoubleFlash { get; set; }       

        /// <summary>
        /// The current animation thread; null until one starts, and reset to null after
        /// StopLedEffectThread aborts it.
        /// </summary>
        Thread gModeLedEffThd { get; set; }

        PhisonLedMode CurrentLedMode { get; set; }

        int sp_level { get; set; }
        #endregion

        #region Prvate Method Functions define.
        /// <summary>
        /// Any mode not listed falls back to Still.
        /// </summary>
        private PhisonLedMode ConvertToEne_LedMode(UleLightingEffectModes iPattern)
        {
            switch (iPattern)
            {
                case UleLightingEffectModes.Off:
                    return PhisonLedMode.OFF;

                case UleLightingEffectModes.Still:
                    return PhisonLedMode.Still;

                case UleLightingEffectModes.Breath:
                    return PhisonLedMode.Breath;

                case UleLightingEffectModes.Flash:
                    return PhisonLedMode.Flash;

                case UleLightingEffectModes.DFlash:
                    return PhisonLedMode.DoubleFlash;

                case UleLightingEffectModes.Cycle:
                    return PhisonLedMode.Auto;

                case UleLightingEffectModes.Rainbow:
                    return PhisonLedMode.Wave;

                default:
                    return PhisonLedMode.Still;
            }
        }

        /// <summary>
        /// Keeps the hue and saturation of the color and steps lightness down from 0.5 by 0.02 for
        /// 25 steps to about 0, then back up 25 steps to 0.5, writing each step. Speed is the full
        /// period in milliseconds. With 1000, each step sleeps 1000/2/25 = 20 ms, and each end of
        /// the ramp pauses 500 − 300 = 200 ms.
        /// </summary>
        private void EneModeLedEffBreathThd(UleLedEffectConfig newLedEffectConfig)
        {
            bool dir = true;        // true : high to low || false : low to high
            int idx = 0;
            int nBrightnessSteps = 25;
            int sleepInterval = 0;
            int nStepInterval = 100;

            double h = 0, s = 0, l = 0;
            double ls = 0.5;
            double ds = 0.02;

            Color refColor = Color.FromArgb(0, 0, 0);

            LED_RGB led_rgb = new LED_RGB();

            // .get the HSL value from the specified color.
            refColor = Color.FromArgb((int)Convert.ToUInt32(newLedEffectConfig.LedColor));
            // The lightness read here does not drive the ramp; it always starts from ls = 0.5.
            ColorUtil.RGB2HSL(refColor, out h, out s, out l);

            // Indexed by sp_level; levels above 5 use the last entry.
            ushort[] brTiming_table = { 300, 300, 300, 300, 300, 300 };

            // calc the sleep time for Brightness control per steps
            sleepInterval = newLedEffectConfig.Speed / 2 / nBrightnessSteps;
            // The table index is clamped to its last entry, so the default sp_level of 6 still
            // reads the final slot. When Speed/2 is 300 or less, the result is not positive and
            // the end pauses below are skipped.
            nStepInterval = (newLedEffectConfig.Speed / 2) - brTiming_table[Math.Min(this.sp_level, brTiming_table.Length - 1)];

            // reset the led to 1st status.
            led_rgb.ledR = refColor.R;
            led_rgb.ledG = refColor.G;
            led_rgb.ledB = refColor.B;
            PhisonNativeMethods.set_giga_static(led_rgb,(byte)newLedEffectConfig.Brightness);
            if(nStepInterval > 0)
                Thread.Sleep(nStepInterval);

            // repeatly to do the flash
            while (true)
            {
                // Decrease
                if (dir)
                {
                    // idx only counts 25 steps; the lightness value comes from ls.
                    for (idx = (nBrightnessSteps - 1); idx > -1; idx--)
                    {
                        ls = ls - ds;
                        refColor = ColorUtil.HSL2RGB(h, s, ls);

                        led_rgb.ledR = refColor.R;
                        led_rgb.ledG = refColor.G;
                        led_rgb.ledB = refColor.B;
                        PhisonNativeMethods.set_giga_static(led_rgb, (byte)newLedEffectConfig.Brightness);

                        Thread.Sleep(sleepInterval);
                    }
                    dir = false;
                    if(nStepInterval > 0)
                        Thread.Sleep(nStepInterval);
                }
                // Increase
                else
                {
                    for (idx = 1; idx < (nBrightnessSteps + 1); idx++)
                    {
                        CancellationTokenSource cts = new CancellationTokenSource();
                        CancellationToken ct = cts.Token;

                        ls = ls + ds;
                        refColor = ColorUtil.HSL2RGB(h, s, ls);

                        led_rgb.ledR = refColor.R;
                        led_rgb.ledG = refColor.G;
                        led_rgb.ledB = refColor.B;
                        PhisonNativeMethods.set_giga_static(led_rgb, (byte)newLedEffectConfig.Brightness);

                        Thread.Sleep(sleepInterval);
                    }
                    dir = true;
                    if (nStepInterval > 0)
                        Thread.Sleep(nStepInterval);
                }
            }// while

        }

        /// <summary>
        /// Loops forever, lighting the stored color and then black, once per period or twice for
        /// double flash. Row sp_level of the chosen LEDTiming table gives the on time from column
        /// 0. The off sleep is column 1 minus column 0. The gap after the blinks is column 2 minus
        /// column 1 times the blink count. For example, a double-flash row of 100, 300, 1000 gives
        /// 100 ms on, 200 ms off, and a 1000 − 600 = 400 ms gap.
        /// </summary>
        private void EneModeLedEffFlashThd(UleLedEffectConfig newLedEffectConfig)
        {
            // .variables
            int nFon = 0, nFoff = 0, nTOTOff = 0;
            int repeat = 0;
            int loopCnts = 1;
            LED_RGB led_rgb = new LED_RGB();

            if(IsDoubleFlash == false)
            {
                loopCnts = 1;
                nFon = LEDTiming.DDR_FlashTiming[this.sp_level, 0];
                nFoff = LEDTiming.DDR_FlashTiming[this.sp_level, 1];
                nTOTOff = LEDTiming.DDR_FlashTiming[this.sp_level, 2];
            }
            else
            {
                loopCnts = 2;
                nFon = LEDTiming.DDR_DFlashTiming[this.sp_level, 0];
                nFoff = LEDTiming.DDR_DFlashTiming[this.sp_level, 1];
                nTOTOff = LEDTiming.DDR_DFlashTiming[this.sp_level, 2];
            }

            // Column 1 must not be below column 0, because Thread.Sleep rejects negative values
            // other than -1.
            int outputTOff = nFoff - nFon;
            int nTOT = nTOTOff - nFoff * loopCnts;

            // repeatly to do the flash
            while (true)
            {                
                for (repeat = 0; repeat < loopCnts; repeat++)
                {  
                    led_rgb.ledR = (byte)newLedEffectConfig.LedColor.Red;
                    led_rgb.ledG = (byte)newLedEffectConfig.LedColor.Green;
                    led_rgb.ledB = (byte)newLedEffectConfig.LedColor.Blue;
                    PhisonNativeMethods.set_giga_static(led_rgb, (byte)newLedEffectConfig.Brightness);                   
                    Thread.Sleep(nFon);

                    led_rgb.ledR = 0;
                    led_rgb.ledG = 0;
                    led_rgb.ledB = 0;
                    PhisonNativeMethods.set_giga_static(led_rgb, (byte)newLedEffectConfig.Brightness);
                    Thread.Sleep(outputTOff);
                }

                // When the blinks already fill the period, no extra gap is added.
                if (nTOT > 0)
                {
                    Thread.Sleep(nTOT);
                }
            }
            // while

        }

        /// <summary>
        /// Cycles through hues from HSLObject at a clamped speed index of 0..9. hueStart advances 3
        /// per write and wraps at 360, so every tenth write, when hueStart is a multiple of 30, is
        /// followed by the longer dark sleep. The dark sleep is column 0 minus column 1 of
        /// Mem_CycleTiming, and the other writes sleep column 1 divided by 10.
        /// </summary>
        private void EneModeLedEffAutoThd(UleLedEffectConfig newLedEffectConfig)
        {
            // .variables
            int nPerCycle = 0;
            int sleepInterval_colo = 0, sleepInterval_dark = 0;
            int nDelayTime = 0;
            int hueStart = 0;
            int sp_idx = 0;
            LED_RGB led_rgb = new LED_RGB();
            Color refColor = Color.FromArgb(0, 0, 0);

            // .prepare data & parameters
            if (newLedEffectConfig.Speed <= 0)
                sp_idx = 0;
            else if (newLedEffectConfig.Speed >= 9)
                sp_idx = 9;
            else
                sp_idx = newLedEffectConfig.Speed;

            nPerCycle = 3;
            // 30 / 3 = 10 writes make up one 30-degree segment, so the color time in column 1 is
            // split across those 10 steps.
            int stepsOnCycle = 30 / nPerCycle;

            sleepInterval_colo = LEDTiming.Mem_CycleTiming[sp_idx, 1] / stepsOnCycle;

            sleepInterval_dark = LEDTiming.Mem_CycleTiming[sp_idx, 0] - LEDTiming.Mem_CycleTiming[sp_idx, 1];

            HSLObject _objParamCtrl = new HSLObject();
            _objParamCtrl.Init_Obj(0.0, 9, nPerCycle);

            // .do the effect.
            while (true)
            {
                // calc the HSL color first.                
                uint rgb_uint = (uint)_objParamCtrl.GetColor().ToArgb();
                // get RGB data from HSL.
                refColor = Color.FromArgb((int)((rgb_uint >> 24) & 0xFF), (int)((rgb_uint >> 16) & 0xFF), (int)((rgb_uint >> 8) & 0xFF), (int)(rgb_uint) & 0xFF);

                led_rgb.ledR = refColor.R;
                led_rgb.ledG = refColor.G;
                led_rgb.ledB = refColor.B;
                PhisonNativeMethods.set_giga_static(led_rgb, (byte)newLedEffectConfig.Brightness);

                // sleep for speed control
                if ((hueStart % 30) == 0)
                {
                    Thread.Sleep(sleepInterval_dark);
                }
                else
                {
                    Thread.Sleep(sleepInterval_colo);
                }

                hueStart += nPerCycle;
                // Because the step is 3, hueStart reaches 360 exactly and wraps to 0.
                if (hueStart == 360)
                {
                    hueStart = 0;
                }
            } //while

        }

        /// <summary>
        /// Does no animation: it calls the library reset once, and the thread then ends.
        /// </summary>
        private void EneModeLedEffWaveThd(UleLedEffectConfig newLedEffectConfig)
        {
            PhisonNativeMethods.reset();
        }
        #endregion


        #region Thread Release
        /// <summary>
        /// Aborts the animation thread so its endless loop stops writing colors. A thread that has
        /// finished or never started is left as it is.
        /// </summary>
        private void StopLedEffectThread()
        {
            if (gModeLedEffThd != null && gModeLedEffThd.IsAlive)
            {
                gModeLedEffThd.Abort();
                gModeLedEffThd = null;
            }
        }
        #endregion
    }
}

namespace Norrano.ULightingEffects.Devices
{
    #region Supporting Functions
    /// <summary>
    /// Maps a breath speed index to the full breath period in milliseconds used by the breath
    /// thread. Index 0 gives 1600, falling to 800 at index 5. Any other index, including 6 or a
    /// negative one, gives 1600.
    /// </summary>
    internal static class UleBreathTiming
    {
        public static UInt16 To(int timingIdex)
        {
            UInt16 rst = 0;
            switch (timingIdex)
            {
                case 0:
                    rst = 1600;
                    break;
                case 1:
                    rst = 1400;
                    break;
                case 2:
                    rst = 1200;
                    break;
                case 3:
                    rst = 1000;
                    break;
                case 4:
                    rst = 900;
                    break;
                case 5:
                    rst = 800;
                    break;
                default:
                    rst = 1600;
                    break;
            }
            return rst;
        }
    }
    #endregion

}
