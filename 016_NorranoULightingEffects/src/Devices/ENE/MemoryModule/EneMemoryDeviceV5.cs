/*
 * Drives the lighting of ENE-controlled memory modules through the native AACDDR calls. The
 * constructor identifies the brand from the first SPD entry and then probes the native layer,
 * which sets IsSupported and Vendor. SetLedEffect maps a generic effect mode to an ENE mode. Still
 * and off are sent once; breath, flash, cycle and wave run an endless background thread that keeps
 * calling AACDDR_SetMode. Only one such thread is kept in gModeLedEffThd, and it is stopped before
 * each new effect and by DarkOff. sp_level is shared: SetLedEffect writes it and the breath and
 * flash threads read it for timing.
 */
using Norrano.ULightingEffects.Drawing;
using Norrano.ULightingEffects.Metadata.SPD;
using Norrano.ULightingEffects.Utilities;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.AccessControl;
using System.Threading;

namespace Norrano.ULightingEffects.Devices.ENE.MemoryModule
{
    /// <summary>
    /// An IUleDevice for ENE memory modules, holding the detected DDR type, the current effect
    /// thread and the saved speed level.
    /// </summary>
    public class EneMemoryDeviceV5 : IUleDevice
    {
        /// <summary>
        /// Contructor of this class
        /// </summary>
        /// <param name="spdDumpInfos"></param>
        public EneMemoryDeviceV5(MemorySPDDumpFile spdDumpInfos)
        {
            // Set before detection so that an early return for an unknown brand still leaves a
            // defined type.
            gCurDDRType = EneDDRType.UNKNOWN_DDR;
            this.IsDoubleFlash = false;
            this.sp_level = 6;

            // This runs outside the try below, so a registry exception here leaves the constructor
            // instead of being logged.
            SetCOMRegister();

            // Brand detection reads only the first SPD entry. An unmatched, missing or failing
            // entry yields UNKNOWN_DDR, and the constructor returns with IsSupported false and
            // gColorArray never created.
            EneDDRType curDDRType = ChkSpdCondition4Name(spdDumpInfos);

            if (curDDRType == EneDDRType.UNKNOWN_DDR)
            {
                this.IsSupported = false;

                return;
            }
            else
            {
                // iCurDDRType is assigned only here, so for an unknown module it keeps its default
                // of 0.
                gCurDDRType = curDDRType;
                iCurDDRType = (int)gCurDDRType;
            }

            try
            {
                LogFile.wrLog("ENE ddrType = " + curDDRType.ToString(), true);
                Thread.Sleep(500);
                // A return of -1 from the native probe means the module is not driven; any other
                // value marks it supported. If the call throws, IsSupported is never assigned and
                // stays false.
                if (EneNativeMethods.AACDDR_Fun((int)curDDRType) != -1)
                {
                    this.IsSupported = true;

                    // Only the Norrano brand gets the Seltevia_ENE vendor; every other recognized
                    // brand is reported as plain ENE.
                    if (curDDRType.CompareTo(EneDDRType.NORRANO_DDR) == 0)
                    {
                        this.Vendor = UleMemDeviceVendor.Seltevia_ENE;
                    }
                    else
                    {
                        this.Vendor = UleMemDeviceVendor.ENE;
                    }

                    this.Type = UleDeviceTypes.MemoryModule;
                }
                else
                {
                    LogFile.wrLog("ENE is not support", true);

                    this.IsSupported = false;
                }

            }
            catch (Exception ex)
            {
                LogFile.wrLog("ENE Caught exception :" + ex.Message, true);
            }

            // Init gColorArray
            this.gColorArray = new List<Color>();

            // -1 stands for no single DIMM selected.
            this.gSingleDimmIdx = -1;
        }

        /// <summary>
        /// Get DDR type
        /// </summary>
        public int iCurDDRType
        {
            // The numeric value of gCurDDRType, exposed read-only to callers.
            get;
            private set;
        }

        /// <summary>
        /// Is the vendor's device supported
        /// </summary>
        public bool IsSupported
        {
            get; set;
        }

        /// <summary>
        /// The vendor name of this rgb memory deivce
        /// </summary>
        public UleMemDeviceVendor Vendor
        {
            get; set;
        }

        /// <summary>
        /// Device type
        /// </summary>
        public UleDeviceTypes Type
        {
            get; set;
        }

        /// <summary>
        /// Device name
        /// </summary>
        public string Manufacturer
        {
            get; set;
        }

        /// <summary>
        /// Get led capability
        /// </summary>
        /// <param name="dimmCount"></param>
        /// <param name="ledCount"></param>
        /// <returns></returns>
        public uint GetLedCapability(ref int dimmCount, ref int ledCount)
        {
            // The result stays 0 whatever the native call does; only the ref arguments carry data
            // back.
            Int32 retStatus = 0;


            // The native layer fills dimmCount and ledCount through the ref parameters.
            EneNativeMethods.AACDDR_GetLedCapability(ref dimmCount, ref ledCount);

            return (uint)retStatus;
        }

        /// <summary>
        /// Set led effect
        /// </summary>
        /// <param name="effectMode"></param>
        /// <param name="newColor"></param>
        /// <param name="newBrightness"></param>
        /// <param name="newSpeed"></param>
        /// <returns></returns>
        public uint SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {

            // Stays 0 on every path except the unsupported check, which returns 4317.
            uint dwStatus = 0u;
            // parse 
            Color aColor = Color.FromArgb(newColor);

            EneLedMode gLedMode = EneLedMode.Unspecified;

            UleLedEffectConfig ledEffectCfg = new UleLedEffectConfig(0, aColor, 0);

            // Rejects the call before touching sp_level or the running thread, so an unsupported
            // device keeps its earlier state.
            if (this.IsSupported == false)
            {
                dwStatus = 4317u;
                return dwStatus;
            }

            //user defined speed
            if (newSpeed != -1)
            {
                // sp_level keeps its value when -1 is passed, and the breath and flash threads
                // read it when they start.
                this.sp_level = newSpeed;
            }

            //cuz aura doesn't stop thread, so we have to stop thread when we change effect to other modes.
            this.StopLedEffectThread();

            // Unknown generic modes fall back to Still, so only the seven mapped ENE modes reach
            // the switch.
            gLedMode = ConvertToEne_LedMode(effectMode);

            // Must be set before the flash thread starts, because EneModeLedEffFlashThd reads it
            // once to choose the single or double timing table.
            this.IsDoubleFlash = (gLedMode == EneLedMode.DoubleFlash);

            //1. parsing color
            if (aColor.R >= 0 && aColor.G >= 0 && aColor.B >= 0)
            {
                ledEffectCfg.LedColor.Red = aColor.R;
                ledEffectCfg.LedColor.Green = aColor.G;
                ledEffectCfg.LedColor.Blue = aColor.B;
            }

            // Brightness is passed unchanged to the native calls in every branch.
            ledEffectCfg.Brightness = newBrightness;

            switch (gLedMode)
            {
                case EneLedMode.OFF:
                    // Mode 0 with a zero colour turns the LEDs off but still passes the requested
                    // brightness.
                    EneNativeMethods.AACDDR_SetMode(0, 0, 0, 0, 0, newBrightness);
                    break;
                case EneLedMode.Still:
                    // A still colour is a single native call and starts no thread.
                    EneNativeMethods.AACDDR_SetMode((Int32)gLedMode, ledEffectCfg.LedColor.Red, ledEffectCfg.LedColor.Green, ledEffectCfg.LedColor.Blue, newSpeed, newBrightness);
                    break;
                case EneLedMode.Breath:
                    // Negative speeds are raised to 0 before being converted by
                    // UleBreathTiming.To; the breath thread then halves the result for its timing.
                    newSpeed = (newSpeed >= 0) ? (newSpeed) : 0;
                    ledEffectCfg.Speed = UleBreathTiming.To(newSpeed);

                    // Each animated branch replaces gModeLedEffThd; the earlier thread was stopped
                    // above, so only one effect thread runs at a time. As a background thread, it
                    // will not keep the process alive.
                    gModeLedEffThd = new Thread(new ParameterizedThreadStart((o) => {
                        EneModeLedEffBreathThd(ledEffectCfg);
                    }));
                    gModeLedEffThd.IsBackground = true;
                    gModeLedEffThd.Start();
                    break;
                case EneLedMode.Flash:
                case EneLedMode.DoubleFlash:
                    newSpeed = (newSpeed >= 0) ? (newSpeed) : 0;
                    // The speed is held to 0..9 here, but the flash thread takes its timing from
                    // sp_level, not from this value.
                    ledEffectCfg.Speed = (newSpeed <= 9) ? newSpeed : 9;

                    gModeLedEffThd = new Thread(new ParameterizedThreadStart((o) => {
                        EneModeLedEffFlashThd(ledEffectCfg);
                    }));
                    gModeLedEffThd.IsBackground = true;
                    gModeLedEffThd.Start();
                    break;
                case EneLedMode.Auto:
                    // The cycle thread gets the raw speed, including -1; it raises negatives to 0
                    // itself.
                    ledEffectCfg.Brightness = newBrightness;
                    ledEffectCfg.Speed = newSpeed;

                    gModeLedEffThd = new Thread(new ParameterizedThreadStart((o) => {
                        EneModeLedEffAutoThd(ledEffectCfg);
                    }));
                    gModeLedEffThd.IsBackground = true;
                    gModeLedEffThd.Start();
                    break;
                case EneLedMode.Wave:
                    // Wave only lifts negative speeds to 0; its thread does not use the speed.
                    ledEffectCfg.Speed = (newSpeed >= 0) ? (newSpeed) : 0;

                    gModeLedEffThd = new Thread(new ParameterizedThreadStart((o) => {
                        EneModeLedEffWaveThd(ledEffectCfg);
                    }));

                    gModeLedEffThd.IsBackground = true;
                    gModeLedEffThd.Start();
                    break;
                case EneLedMode.Unspecified:
                    break;

                default:
                    EneNativeMethods.AACDDR_SetMode(1, ledEffectCfg.LedColor.Red, ledEffectCfg.LedColor.Green, ledEffectCfg.LedColor.Blue, newSpeed, newBrightness);

                    break;
            }

            return dwStatus;
        }

        /// <summary>
        /// Reset the effect
        /// </summary>
        public void Reset()
        {

        }

        /// <summary>
        /// Turn off the light
        /// </summary>
        /// <returns></returns>
        public uint DarkOff()
        {
            int dwStatus = 0;

            // The effect thread is stopped first, so it cannot overwrite the dark state with a
            // later frame.
            this.StopLedEffectThread();

            // Unlike the OFF mode in SetLedEffect, this sends mode 1 with black and brightness 0.
            EneNativeMethods.AACDDR_SetMode(1, 0, 0, 0, 0, 0);


            return (uint)dwStatus;
        }

        /// <summary>
        /// Get ddr type
        /// </summary>
        private EneDDRType gCurDDRType
        {
            // The brand type found by ChkSpdCondition4Name. The cycle thread reads it to choose
            // the colour channel order.
            get; set;
        }

        private bool IsDoubleFlash
        {
            // True while the current mode is DoubleFlash; set by SetLedEffect and read by the
            // flash thread.
            get; set;
        }

        /// <summary>
        /// Mode thread
        /// </summary>
        private Thread gModeLedEffThd
        {
            // The one running effect thread, or null when none has been started or it was stopped
            // while alive.
            get; set;
        }

        /// <summary>
        /// local saved speed level
        /// </summary>
        private int sp_level
        {
            // Starts at 6. The breath thread clamps it to index 0..5, and the flash thread clamps
            // it to its table's row count.
            get; set;
        }


        // For Support more inprocserver platform
        private void SetCOMRegister()
        {
            // Opens the 32-bit (Wow6432Node) registration of a COM in-process server under HKLM
            // with write access. Without the needed rights, OpenSubKey throws, and that exception
            // reaches the constructor.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\Wow6432Node\CLSID\{321A920D-0755-4501-92A8-4B3482F52410}\InprocServer32", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl);
            if (key != null)
            {
                // "Both" registers the server as usable from both apartment and free-threaded
                // callers; when the key is absent, nothing is written.
                key.SetValue("ThreadingModel", "Both", RegistryValueKind.String);
                key.Flush();
                key.Close();
                key = null;
            }
        }

        /// <summary>
        /// single zone
        /// </summary>
        private List<Color>  gColorArray {
            get; set;
        }
        private int gSingleDimmIdx
        {
            get; set;
        }

        /// <summary>
        /// Compares element by element with Equals. Lists of different length are unequal, two
        /// empty lists are equal, and a null list throws.
        /// </summary>
        private bool ArraysEqual(List<int> a1, List<int> a2)
        {
            if (a1.Count == a2.Count)
            {
                for (int i = 0; i < a1.Count; i++)
                {
                    if (a1[i].Equals(a2[i]) == false)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Check if the memory is specific one
        /// </summary>
        /// <param name="spdDumpInfos"></param>
        /// <returns></returns>
        private EneDDRType ChkSpdCondition4Name(MemorySPDDumpFile spdDumpInfos)
        {
            string sPartNumber = string.Empty;
            string sManufacturer = string.Empty;
            string sMEMinfo = string.Empty;
            EneDDRType eRetDdrType = EneDDRType.UNKNOWN_DDR;

            // A null dump gives UNKNOWN_DDR without logging.
            if (spdDumpInfos == null)
            {
                return eRetDdrType;
            }

            try
            {
                // Only the first SPD entry is read because of the break. An empty SPDInfos leaves
                // both strings empty, which matches no brand. A null Manufacture or PartNumber
                // throws and is caught below.
                foreach (MemorySPDInfo curSpdInfo in spdDumpInfos.SPDInfos)
                {
                    sManufacturer = curSpdInfo.Manufacture.ToUpper().Trim();
                    sPartNumber = curSpdInfo.PartNumber.ToUpper().Trim();

                    break;
                }

                // Matching is exact on the upper-cased, trimmed manufacturer string; the part
                // number is read but never compared. Each match also sets the Manufacturer display
                // name.
                if (sManufacturer.CompareTo("G SKILL INTL") == 0)
                {
                    eRetDdrType = EneDDRType.GSKILL_DDR;
                    Manufacturer = "GSKill DDR";
                }
                else if (sManufacturer.CompareTo("A-DATA TECHNOLOGY") == 0)
                {
                    eRetDdrType = EneDDRType.ADATA_DDR;
                    Manufacturer = "ADATA DDR";
                }
                else if (sManufacturer.CompareTo("TEAM GROUP INC") == 0)
                {
                    eRetDdrType = EneDDRType.TEAMGROUP_DDR;
                    Manufacturer = "TeamGroup DDR";
                }
                else if (sManufacturer.CompareTo("OLOY TECHNOLOGY CO.LTD.") == 0)
                {
                    eRetDdrType = EneDDRType.OLOY_DDR;
                    Manufacturer = "OLOy DDR";
                }
                else if (sManufacturer.CompareTo("OCPC") == 0)
                {
                    eRetDdrType = EneDDRType.OCPC_DDR;
                    Manufacturer = "OCPC DDR";
                }
                else if (sManufacturer.CompareTo("GOLDEN EMPIRE") == 0)
                {
                    eRetDdrType = EneDDRType.GEIL_2_DDR;
                    Manufacturer = "Geil DDR";
                }
                else if (sManufacturer.CompareTo("NORRANO") == 0)
                {
                    eRetDdrType = EneDDRType.NORRANO_DDR;
                    Manufacturer = "Norrano DDR";
                }
                else if (sManufacturer.CompareTo("PATRIOT MEMORY") == 0)
                {
                    eRetDdrType = EneDDRType.PATRIOT_DDR;
                    Manufacturer = "Patriot DDR"; 
                }
                else if (sManufacturer.CompareTo("THERMALTAKE") == 0)
                {
                    eRetDdrType = EneDDRType.THERMALTAKE_DDR;
                    Manufacturer = "Thermaltake DDR"; 
                }
                else if (sManufacturer.CompareTo("V-COLOR TECHNOLOGY INC.") == 0)
                {
                    eRetDdrType = EneDDRType.V_COLOR_DDR;
                    Manufacturer = "V-Color DDR"; 
                }
                else if (sManufacturer.CompareTo("ACER") == 0)
                {
                    eRetDdrType = EneDDRType.ACER_DDR;
                    Manufacturer = "Acer DDR";
                }
                else if (sManufacturer.CompareTo("KINGBANK TECHNOLOGY CO LTD") == 0)
                {
                    eRetDdrType = EneDDRType.KINGBANK_DDR;
                    Manufacturer = "Kingbank DDR";
                }
                else if (sManufacturer.CompareTo("PNY ELECTRONICS") == 0)
                {
                    eRetDdrType = EneDDRType.PNY_DDR;
                    Manufacturer = "PNY DDR";
                }
                else if (sManufacturer.CompareTo("LEXAR CO. LIMITED") == 0)
                {
                    eRetDdrType = EneDDRType.LEXAR_DDR;
                    Manufacturer = "Lexar DDR";
                }
                else if (sManufacturer.CompareTo("CUSO") == 0)
                {
                    // CUSO, ASGARD and GLOWAY all map to GLOWAY_DDR and differ only in the display
                    // name.
                    eRetDdrType = EneDDRType.GLOWAY_DDR;
                    Manufacturer = "CUSO DDR";
                }
                else if (sManufacturer.CompareTo("ASGARD") == 0)
                {
                    eRetDdrType = EneDDRType.GLOWAY_DDR;
                    Manufacturer = "ASGARD DDR";
                }
                else if (sManufacturer.CompareTo("GLOWAY") == 0)
                {
                    eRetDdrType = EneDDRType.GLOWAY_DDR;
                    Manufacturer = "GLOWAY DDR";
                }
                else if (sManufacturer.CompareTo("PROXMEM") == 0)
                {
                    eRetDdrType = EneDDRType.PROXMEM_DDR;
                    Manufacturer = "ProXmem DDR";
                }
                else
                {
                    // An unlisted manufacturer returns UNKNOWN_DDR at once and leaves Manufacturer
                    // unchanged.
                    return eRetDdrType;
                }

            }
            catch (Exception ex)
            {
                // Any exception during matching, such as a null field, is logged and reported as
                // an unknown module.
                eRetDdrType = EneDDRType.UNKNOWN_DDR;
                LogFile.wrLog("Ene.ChkSpdCondition4Name get exception:" + ex.Message, true);
            }
            
            return eRetDdrType;
        }

        /// <summary>
        /// Convert to Led Mode
        /// </summary>
        /// <param name="iPattern"></param>
        /// <returns></returns>
        private EneLedMode ConvertToEne_LedMode(UleLightingEffectModes iPattern)
        {
            // Maps Cycle to Auto and Rainbow to Wave; any value not listed becomes Still, so this
            // never returns Unspecified.
            switch (iPattern)
            {
                case UleLightingEffectModes.Still:
                    return EneLedMode.Still;
                case UleLightingEffectModes.Breath:
                    return EneLedMode.Breath;
                case UleLightingEffectModes.Flash:
                    return EneLedMode.Flash;
                case UleLightingEffectModes.DFlash:
                    return EneLedMode.DoubleFlash;
                case UleLightingEffectModes.Cycle:
                    return EneLedMode.Auto;
                case UleLightingEffectModes.Rainbow:
                    return EneLedMode.Wave;
                case UleLightingEffectModes.Off:
                    return EneLedMode.OFF;
                default:
                    return EneLedMode.Still;
            }
        }

        /// <summary>
        /// The breath effect thread.
        /// </summary>
        /// <param name="newLedEffectConfig"></param>
        private void EneModeLedEffBreathThd(UleLedEffectConfig newLedEffectConfig)
        {
            bool isDown = true;

            int i = 0;
            int level = 25;
            int step = 0;
            int delay = 100;
            double hue = 0;
            double saturation = 0;
            double tmpLight = 0;
            double light = 0.5;
            double gap = 0.02;


            Color tmpColor = Color.FromArgb(0, 0, 0);

            //update new parameter into local
            tmpColor = Color.FromArgb((int)(Convert.ToUInt32(newLedEffectConfig.LedColor)));

            // Only hue and saturation are kept. The breath then starts from lightness 0.5, not
            // from the colour's own lightness.
            ColorUtil.RGB2HSL(tmpColor, out hue, out saturation, out tmpLight);

            // Every entry is 300, so the hold delay is always Speed/2 - 300 whatever the level.
            ushort[] Def_Delay_ms = { 300, 300, 300, 300, 300, 300 };

            // Each half of the breath is 25 steps. For example, a Speed of 1500 gives 750 / 25 =
            // 30 ms per step.
            step = (newLedEffectConfig.Speed / 2) / level;

            // sp_level is clamped to 0..5 because Def_Delay_ms has six entries; the default of 6
            // becomes 5.
            int gSpeedLv = sp_level;

            if (gSpeedLv >= 6)
            {
                gSpeedLv = 5; //for safety
            }
            else if (gSpeedLv < 0)
            {
                gSpeedLv = 0;
            }

            // With Speed 1500 the hold delay is 750 - 300 = 450 ms. For a Speed of 600 or less it
            // is 0 or below, and the holds are skipped.
            delay = (newLedEffectConfig.Speed / 2) - Def_Delay_ms[gSpeedLv];

            // The requested colour is shown once before the loop starts dimming.
            EneNativeMethods.AACDDR_SetMode(1, tmpColor.R, tmpColor.G, tmpColor.B, 0/*NULL*/, newLedEffectConfig.Brightness);

            if (delay > 0)
            {
                Thread.Sleep(delay);
            }

            while (true)
            {
                if (isDown)
                {
                    // Dims in 25 steps of 0.02, from lightness 0.5 down to about 0.0. The upward
                    // pass below climbs back to 0.5, so the cycle repeats with no drift beyond
                    // rounding.
                    for (i = (level - 1); i > -1; i--)
                    {
                        light -= gap;
                        tmpColor = ColorUtil.HSL2RGB(hue, saturation, light);

                        // Send lighting control command with new color               
                        EneNativeMethods.AACDDR_SetMode(1, tmpColor.R, tmpColor.G, tmpColor.B, 0, newLedEffectConfig.Brightness);

                        Thread.Sleep(step);
                    }
                    isDown = false;
                    if (delay > 0)
                    {
                        Thread.Sleep(delay);
                    }
                }
                else
                {
                    // Brightens in 25 steps back to the starting lightness, then holds for the
                    // same delay as at the dark end.
                    for (i = 1; i < (level + 1); i++)
                    {
                        light += gap;
                        tmpColor = ColorUtil.HSL2RGB(hue, saturation, light);

                        EneNativeMethods.AACDDR_SetMode(1, tmpColor.R, tmpColor.G, tmpColor.B, 0, newLedEffectConfig.Brightness);

                        Thread.Sleep(step);
                    }
                    isDown = true;
                    if (delay > 0)
                    {
                        Thread.Sleep(delay);
                    }
                }
            }
        }

        /// <summary>
        /// The flash effect thread
        /// </summary>
        /// <param name="newLedEffectConfig"></param>
        private void EneModeLedEffFlashThd(UleLedEffectConfig newLedEffectConfig)
        {
            int i, on_period, off_period, soft_off_period, extra_delay, flash_times;
            int color_num = 0;
            on_period = 0; off_period = 0; soft_off_period = 0; extra_delay = 0; flash_times = 0;
            int numerator = 1;

            // A single flash uses one on/off pair per cycle; a double flash uses two, taken from a
            // separate table.
            if (IsDoubleFlash == false)
            {
                numerator = 1;
                // sp_level picks the timing row, held within the rows of the table.
                int row = Math.Max(0, Math.Min(this.sp_level, LEDTiming.DDR_FlashTiming.GetLength(0) - 1));
                // Columns 0, 1 and 2 of the chosen row are read as on time, off time and full
                // cycle time.
                on_period = LEDTiming.DDR_FlashTiming[row, 0];
                off_period = LEDTiming.DDR_FlashTiming[row, 1];
                soft_off_period = LEDTiming.DDR_FlashTiming[row, 2];
            }
            else
            {
                numerator = 2;
                int row = Math.Max(0, Math.Min(this.sp_level, LEDTiming.DDR_DFlashTiming.GetLength(0) - 1));
                on_period = LEDTiming.DDR_DFlashTiming[row, 0];
                off_period = LEDTiming.DDR_DFlashTiming[row, 1];
                soft_off_period = LEDTiming.DDR_DFlashTiming[row, 2];
            }

            // The off time between flashes is the off column minus the on column. For a row of
            // 100, 300 and 1000, the LEDs are on 100 ms and off 200 ms.
            flash_times = (off_period - on_period);
            // The rest of the cycle after the flashes. With the row above it is 1000 - 300 = 700
            // ms for a single flash; a double flash subtracts the off column twice.
            extra_delay = (soft_off_period - (off_period * numerator));

            while (true)
            {
                // Runs one on/off pair per flash, so a double flash repeats it twice before the
                // extra delay.
                for (color_num = 0; color_num < numerator; color_num++)
                {
                    //on
                    EneNativeMethods.AACDDR_SetMode(1, newLedEffectConfig.LedColor.Red, newLedEffectConfig.LedColor.Green, newLedEffectConfig.LedColor.Blue, 0, newLedEffectConfig.Brightness);
                    Thread.Sleep(on_period);

                    //off
                    EneNativeMethods.AACDDR_SetMode(0, 0, 0, 0, 0, newLedEffectConfig.Brightness);
                    Thread.Sleep(flash_times);
                }
                if (extra_delay > 0)
                {
                    Thread.Sleep(extra_delay);
                }
            }
        }

        /// <summary>
        /// The Auto(cycle) effect thread
        /// </summary>
        /// <param name="newLedEffectConfig"></param>
        private void EneModeLedEffAutoThd(UleLedEffectConfig newLedEffectConfig)
        {
            int step = 0;
            int delay = 0;
            int extra_delay = 0;
            int hue = 0;
            int speedLevel = 0;

            Color tmpColor = Color.FromArgb(0, 0, 0);
            HSLObject cycle_color;
            int gSpeedLv = newLedEffectConfig.Speed;

            // The step grows with speed: levels 2 and 3 step 3, levels 4 and 5 step 5, and every
            // other level, including negatives and 0 to 1, steps 1.
            switch (gSpeedLv)
            {
                case 2:
                case 3:
                    step = 3;
                    break;
                case 4:
                case 5:
                    step = 5;
                    break;
                default:
                    step = 1;
                    break;
            }

            // Only a lower bound is applied here, so speedLevel indexes Mem_CycleTiming directly.
            speedLevel = newLedEffectConfig.Speed;
            if (speedLevel < 0)
            {
                speedLevel = 0;
            }

            // The table value is divided by 30/step, which is 30, 10 or 6. For a table value of
            // 300 and step 3, each frame waits 300 / 10 = 30 ms.
            delay = LEDTiming.Mem_CycleTiming[speedLevel, 0] / (30 / step);

            // Always 0, so frames where hue is a multiple of 30 get a zero-length sleep instead of
            // delay.
            extra_delay = 0;

            cycle_color = new HSLObject();

            // The colour source starts at hue 0 with the config brightness and the chosen step; it
            // is restarted later with a larger step.
            cycle_color.Init_Obj(0, (UInt32)newLedEffectConfig.Brightness, step);

            while (true)
            {
                int skin_color_value = 0;

                skin_color_value = cycle_color.GetColor().ToArgb();

                // Unpacks the ARGB integer into alpha, red, green and blue bytes.
                tmpColor = Color.FromArgb((byte)(skin_color_value >> 24), (byte)(skin_color_value >> 16),
                                                  (byte)(skin_color_value >> 8), (byte)(skin_color_value >> 0));

                /*b- Send now color*/
                if ((gCurDDRType == EneDDRType.V_COLOR_DDR) ||
                    (gCurDDRType == EneDDRType.THERMALTAKE_DDR) ||
                    (gCurDDRType == EneDDRType.KING_MAX_DDR) ||
                    (gCurDDRType == EneDDRType.APACER_DDR) ||
                    (gCurDDRType == EneDDRType.MAXSUN_DDR) ||
                    (gCurDDRType == EneDDRType.TECLAST_DDR) ||
                    (gCurDDRType == EneDDRType.HP_DDR) ||
                    (gCurDDRType == EneDDRType.GALAX_OC_DDR) ||
                    (gCurDDRType == EneDDRType.GOLDKEY_DDR) ||
                    (gCurDDRType == EneDDRType.ASINT_DDR) ||
                    (gCurDDRType == EneDDRType.ANTEC_DDR) ||
                    (gCurDDRType == EneDDRType.THUNDEROBOT_DDR) ||
                    (gCurDDRType == EneDDRType.PNY_DDR) ||
                    (gCurDDRType == EneDDRType.CVN_DDR) ||
                    (gCurDDRType == EneDDRType.DATO_DDR) ||
                    (gCurDDRType == EneDDRType.EUDAR_DDR) ||
                    (gCurDDRType == EneDDRType.NORRANO_DDR) ||
                    (gCurDDRType == EneDDRType.ACER_DDR) ||
                    (gCurDDRType == EneDDRType.LEXAR_DDR) ||
                    (gCurDDRType == EneDDRType.KINGBANK_DDR) ||
                    (gCurDDRType == EneDDRType.KLEVV_DDR) ||
                    (gCurDDRType == EneDDRType.GEIL_2_DDR) ||
                    (gCurDDRType == EneDDRType.GSKILL_DDR) ||
                    (gCurDDRType == EneDDRType.ADATA_DDR) ||
                    (gCurDDRType == EneDDRType.OLOY_DDR) ||
                    (gCurDDRType == EneDDRType.OCPC_DDR) ||
                    (gCurDDRType == EneDDRType.TEAMGROUP_DDR) ||
                    (gCurDDRType == EneDDRType.GLOWAY_DDR) ||
                    (gCurDDRType == EneDDRType.POWERX_DDR) ||
                    (gCurDDRType == EneDDRType.TIGO_DDR) ||
                    (gCurDDRType == EneDDRType.KIMTIGO_DDR) ||
                    (gCurDDRType == EneDDRType.RAMSTA_DDR) ||
                    (gCurDDRType == EneDDRType.ANACOMDA_DDR) ||
                    (gCurDDRType == EneDDRType.ASTRA_GEAR_DDR) ||
                    (gCurDDRType == EneDDRType.MUSHKIN_DDR) ||
                    (gCurDDRType == EneDDRType.GOODRAM_DDR) ||
                    (gCurDDRType == EneDDRType.NETAC_DDR) ||
                    (gCurDDRType == EneDDRType.LENOVO_DDR))
                {
                    // The listed brands get red, green, blue in that order.
                    EneNativeMethods.AACDDR_SetMode(1, tmpColor.R, tmpColor.G, tmpColor.B, 0, newLedEffectConfig.Brightness);
                }
                else
                {
                    // Every other type gets green and blue swapped. Of the brands detected in this
                    // file, only PATRIOT_DDR and PROXMEM_DDR take this path.
                    EneNativeMethods.AACDDR_SetMode(1, tmpColor.R, tmpColor.B, tmpColor.G, 0, newLedEffectConfig.Brightness);
                }

                /*c- Thread extra_delay*/
                if (hue % 30 != 0)
                {
                    Thread.Sleep(delay);
                }
                else
                {
                    Thread.Sleep(extra_delay);
                }


                /*d- end action*/
                int tmp_hue = 135;
                int tmp_step = 0;

                // Below hue 135 the counter advances by step; from 135 on, the advance grows to 3,
                // 7 or 10 for steps 1, 3 and 5.
                if (hue < tmp_hue)
                {
                    tmp_step = step;
                }
                else
                {
                    int step_now = 0;
                    if (step == 1) { step_now = 2; }
                    else if (step == 3) { step_now = 4; }
                    else if (step == 5) { step_now = 5; }
                    tmp_step = step + step_now;
                }

                //a- get color
                hue = hue + tmp_step;
                /*a- init a loop*/
                if (hue > 360)
                {
                    // Past 360 the counter restarts at 0, where the base step applies again.
                    hue = 0;
                }

                // Fires once per lap, the first time the counter crosses 135. With step 3, hue
                // goes from 135 to 142, and the colour source restarts at 143 with step 7.
                if (hue == (tmp_hue + tmp_step))
                {
                    cycle_color.Init_Obj((tmp_hue + tmp_step + 1), (UInt32)newLedEffectConfig.Brightness, tmp_step);
                }
            }
        }

        /// <summary>
        /// The wave effect thread
        /// </summary>
        /// <param name="newLedEffectConfig"></param>
        private void EneModeLedEffWaveThd(UleLedEffectConfig newLedEffectConfig)
        {
            while (true)
            {
                // Mode 5 is sent once per second with the config colour and brightness, with the
                // first send one second after start.
                Thread.Sleep(1000);
                EneNativeMethods.AACDDR_SetMode(5, newLedEffectConfig.LedColor.Red, newLedEffectConfig.LedColor.Green, newLedEffectConfig.LedColor.Blue, 0, newLedEffectConfig.Brightness);
            }
        }

        /// <summary>
        /// Stop thread
        /// </summary>
        private void StopLedEffectThread()
        {
            // The reference is cleared only when the thread was alive; a finished thread stays
            // referenced until the next effect replaces it.
            if (gModeLedEffThd != null)
            {
                if (gModeLedEffThd.IsAlive == true)
                {
                    // Abort ends the endless effect loop so that the caller can send a new mode
                    // without this thread overwriting it.
                    gModeLedEffThd.Abort();
                    gModeLedEffThd = null;
                }
            }
        }
    }
}
