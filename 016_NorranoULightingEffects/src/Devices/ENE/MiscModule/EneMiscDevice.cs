/*
 * Detects the miscellaneous lighting devices that the ENE native library reports, and drives their
 * LEDs either through built-in hardware modes or through software animations. The constructor
 * probes each `UleMiscDeviceVendor` value and fills `DeviceList`; `IsSupported` becomes true only
 * if that list is non-empty. Every public effect call first stops any running animation thread. It
 * then maps the generic mode to an `EneLedMode` and either makes one native call or starts one
 * background thread that loops forever, writing colours through `EneNativeMethods`. The worker
 * threads read the shared fields `sp_level`, `IsDoubleFlash` and `ActiveDeviceIndex`, so callers
 * must set these before a thread starts.
 */
using System;
using System.Collections;
using System.Threading;
using System.Drawing;
using System.Runtime;
using Microsoft.Win32;
using Norrano.ULightingEffects.Drawing;
using Norrano.ULightingEffects.Utilities;

namespace Norrano.ULightingEffects.Devices.ENE.MiscModule
{
    /// <summary>
    /// Implements `IUleDevice` for devices reached through the `AAC_PCIeSSD_*` native calls, both
    /// all at once (`SetMode`) and one at a time by index (`SetDeviceMode`).
    /// </summary>
    public class EneMiscDevice : IUleDevice
    {
        /// <summary>
        /// Holds one boxed `UleMiscDeviceVendor` per detected device, in detection order. Its count
        /// is the upper bound used by the per-device index checks.
        /// </summary>
        public ArrayList DeviceList;

        #region ----- Private Properties -----

        /// <summary>
        /// Set by the public effect methods before the flash thread starts. The flash threads read
        /// it once at start-up to pick single or double flash timing.
        /// </summary>
        private bool IsDoubleFlash { get; set; }
        /// <summary>
        /// The one animation thread that may be running. `StopLedEffectThread` aborts it before any
        /// new effect is applied, so two animations never write to the LEDs at once.
        /// </summary>
        private Thread gModeLedEffThd { get; set; }
        /// <summary>
        /// The raw speed level from the last call whose speed was not -1. Breath and flash threads
        /// clamp it into their own table ranges, so the default of 6 becomes row 5 for breath.
        /// </summary>
        private int sp_level { get; set; }

        #endregion

        #region ----- Constructor -----

        public EneMiscDevice()
        {
            IsDoubleFlash = false;
            IsSupported = false;
            DeviceList = new ArrayList();
            // The start value is kept until a caller passes a speed other than -1.
            sp_level = 6;

            // Any exception during the COM registry change or the probing is logged. Devices
            // already added before the exception still count, because `IsSupported` is recomputed
            // from `DeviceList` after the catch.
            try
            {
                Vendor = UleMemDeviceVendor.ENE;
                // Runs before any native probe, inside the try, so an exception here skips
                // detection entirely.
                SetCOMRegister();

                // `Enum.GetValues` yields the values sorted by their numeric value. `Vendor4Misc`
                // therefore ends up holding the last detected vendor in that order.
                foreach(UleMiscDeviceVendor vendor in Enum.GetValues(typeof(UleMiscDeviceVendor)))
                {
                    // A return of 1 means the native library found this vendor. Any other value
                    // skips the vendor.
                    if (EneNativeMethods.MiscellaneousDeviceCheck((int)vendor) == 1)
                    {
                        switch((int)vendor)
                        {
                            case (int)UleMiscDeviceVendor.ENE:
                                Vendor4Misc = UleMiscDeviceVendor.ENE;
                                break;
                            case (int)UleMiscDeviceVendor.WD_AN1500:
                                Vendor4Misc = UleMiscDeviceVendor.WD_AN1500;
                                break;
                            case (int)UleMiscDeviceVendor.WD_D50:
                                Vendor4Misc = UleMiscDeviceVendor.WD_D50;
                                break;
                            case (int)UleMiscDeviceVendor.JMICRON:
                                Vendor4Misc = UleMiscDeviceVendor.JMICRON;
                                break;
                            // `continue` here applies to the enclosing foreach, so FLEXMIX and
                            // DATABYTE found by this direct check are neither listed nor change
                            // `Type`. They can still be added through the JMICRON index lookup
                            // below.
                            case (int)UleMiscDeviceVendor.FLEXMIX:
                                continue;
                            case (int)UleMiscDeviceVendor.DATABYTE:
                                continue;
                            // A WD PCIe SSD is recorded as `WD_D50` in both `Vendor4Misc` and
                            // `DeviceList`.
                            case (int)UleMiscDeviceVendor.WD_PCIE_SSD:
                                Vendor4Misc = UleMiscDeviceVendor.WD_D50;
                                break;
                            case (int)UleMiscDeviceVendor.SureFire:
                                Vendor4Misc = UleMiscDeviceVendor.SureFire;
                                break;
                            case (int)UleMiscDeviceVendor.EC_MousePad:
                                Vendor4Misc = UleMiscDeviceVendor.EC_MousePad;
                                break;
                            default:
                                Vendor4Misc = UleMiscDeviceVendor.Unknown;
                                break;
                        }
                        // For JMICRON, one hit can stand for up to three devices. The native call
                        // returns three indexes, each -1 when absent, and each present index is
                        // mapped through `GetActiveVender`.
                        if (vendor == UleMiscDeviceVendor.JMICRON)
                        {
                            int _d_id_index = -1;
                            int _d_id_jmc_index = -1;
                            int _d_id_emp_index = -1;

                            // The three indexes are passed by ref and are filled in by the native
                            // call.
                            bool margin = EneNativeMethods.AAC_PCIeSSD_GetArrayListIndex(ref _d_id_index, ref _d_id_jmc_index, ref _d_id_emp_index);
                            if (!margin)
                            {
                                // This `break` is outside the switch, so it ends the whole vendor
                                // loop. Vendors after JMICRON are not probed, and `Type` is not
                                // set for this hit.
                                break;
                            }
                            else
                            {
                                // Each present index adds one entry. With indexes 4, -1 and 6, the
                                // list gains JMICRON and DATABYTE, and `Vendor4Misc` is left as
                                // DATABYTE.
                                if (_d_id_index != -1)
                                {
                                    Vendor4Misc = GetActiveVender(_d_id_index);
                                    DeviceList.Add(Vendor4Misc);
                                }
                                if (_d_id_jmc_index != -1)
                                {
                                    Vendor4Misc = GetActiveVender(_d_id_jmc_index);
                                    DeviceList.Add(Vendor4Misc);
                                }
                                if (_d_id_emp_index != -1)
                                {
                                    Vendor4Misc = GetActiveVender(_d_id_emp_index);
                                    DeviceList.Add(Vendor4Misc);
                                }
                            }
                        }
                        else
                        {
                            DeviceList.Add(Vendor4Misc);
                        }

                        // Set for every listed hit, and also for a JMICRON hit whose three indexes
                        // are all -1.
                        Type = UleDeviceTypes.PCIeSSDModule;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFile.wrLog((string.Format("EneMiscDevice get exception = " + ex.Message)), true);
                IsSupported = false;
            }
            // Support depends only on whether at least one device was listed, even if an exception
            // occurred after it.
            if (DeviceList.Count > 0 == true)
                IsSupported = true;
        }
        #endregion

        #region ----- IUleDevice Members -----  
        public bool IsSupported { get; set; }
        public UleMemDeviceVendor Vendor { get; set; }
        public UleDeviceTypes Type { get; set; }
        public string Manufacturer { get; set; }
        /// <summary>
        /// The last vendor assigned during detection, not a summary of `DeviceList`.
        /// </summary>
        public UleMiscDeviceVendor Vendor4Misc { get; set; }

        /// <summary>
        /// Written by `SetSingleDeviceLedEffectEx` and read on every native write by the `_Single`
        /// animation threads. It is how those threads know which device to drive.
        /// </summary>
        public int ActiveDeviceIndex { get; set; }

        /// <summary>
        /// Applies one effect to all devices at once through `AAC_PCIeSSD_SetMode`. It returns 4317
        /// when no device was detected and 0 otherwise. The native call results are not checked.
        /// </summary>
        public uint SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            uint retCode = 0;

            Color _LedColor = Color.FromArgb(newColor);
            EneLedMode _LedMode = EneLedMode.Unspecified;
            UleLedEffectConfig effectCfg = new UleLedEffectConfig(0, _LedColor, 0);

            if (IsSupported == false)
            {
                retCode = 4317;
                return retCode;
            }
            // A speed of -1 keeps the previous `sp_level`. Flash timing is picked from `sp_level`,
            // not from the clamped `effectCfg.Speed`.
            if (newSpeed != -1)
            {
                sp_level = newSpeed;
            }

            // Must run before `IsDoubleFlash` and the thread field are rewritten, so that the old
            // thread is stopped before a new one takes over.
            StopLedEffectThread();

            // Unknown generic modes come back as `Still`, so `Unspecified` and the default branch
            // below are reached only through the enum values this converter returns.
            _LedMode = ConvertToEne_LedMode(effectMode);
            if (_LedMode == EneLedMode.DoubleFlash)
            {
                IsDoubleFlash = true;
            }
            else
            {
                IsDoubleFlash = false;
            }

            // Copies the ARGB input's colour channels into the config. The alpha channel is
            // dropped here.
            if (_LedColor.R >= 0 && _LedColor.G >= 0 && _LedColor.B >= 0)
            {
                effectCfg.LedColor.Red = _LedColor.R;
                effectCfg.LedColor.Green = _LedColor.G;
                effectCfg.LedColor.Blue = _LedColor.B;
            }
            effectCfg.Brightness = newBrightness;

            switch (_LedMode)
            {
                // Off passes mode 0 with zero colour and speed but keeps the caller's brightness.
                case (EneLedMode.OFF):
                    EneNativeMethods.AAC_PCIeSSD_SetMode(0, 0, 0, 0, 0, (newBrightness));
                    break;
                case (EneLedMode.Still):
                    {
                        EneNativeMethods.AAC_PCIeSSD_SetMode((int)_LedMode, effectCfg.LedColor.Red, effectCfg.LedColor.Green, effectCfg.LedColor.Blue, newSpeed, newBrightness);
                    }
                    break;
                case (EneLedMode.Breath):
                    {
                        newSpeed = newSpeed < 0 ? 0 : newSpeed;
                        // Breath uses the speed as an index into the pulse timing table. The value
                        // read there is a full cycle time in milliseconds, which the breath thread
                        // halves. A speed of -1 becomes index 0.
                        effectCfg.Speed = LEDTiming.ENE_PCIE_PluseTiming[newSpeed];

                        // The lambda captures `effectCfg`, so the thread uses the values set
                        // above. Background threads do not keep the process alive.
                        gModeLedEffThd = new Thread((o) => EneModeLedEffBreathThd(effectCfg));
                        gModeLedEffThd.IsBackground = true;
                        gModeLedEffThd.Start();
                    }
                    break;
                case (EneLedMode.Flash):
                case (EneLedMode.DoubleFlash):
                    {
                        // The speed is clamped to 0..9 and stored, but the flash thread ignores it
                        // and reads `sp_level` instead.
                        newSpeed = newSpeed >= 0 ? newSpeed : 0;
                        effectCfg.Speed = newSpeed <= 9 ? newSpeed : 9;

                        gModeLedEffThd = new Thread((o) => EneModeLedEffFlashThd(effectCfg));
                        gModeLedEffThd.IsBackground = true;
                        gModeLedEffThd.Start();
                    }
                    break;
                // Auto clamps the speed to 0..9. The auto thread uses it directly as a row of
                // `Mem_CycleTiming` and to choose its hue step.
                case (EneLedMode.Auto):
                    {
                        newSpeed = newSpeed >= 0 ? newSpeed : 0;
                        effectCfg.Speed = newSpeed <= 9 ? newSpeed : 9;

                        gModeLedEffThd = new Thread((o) => EneModeLedEffAutoThd(effectCfg));
                        gModeLedEffThd.IsBackground = true;
                        gModeLedEffThd.Start();

                    }
                    break;
                case (EneLedMode.Wave):
                    {
                        // Runs on the calling thread, so this call blocks for about 3.3 seconds
                        // before the hardware wave mode is set.
                        EneModeLedEffWaveThd(effectCfg);
                    }
                    break;
                // The old animation has already been stopped, so this leaves the LEDs as the last
                // native write left them.
                case (EneLedMode.Unspecified):
                    break;
                default:
                    EneNativeMethods.AAC_PCIeSSD_SetMode(1, effectCfg.LedColor.Red, effectCfg.LedColor.Green, effectCfg.LedColor.Blue, newSpeed, newBrightness);
                    break;
            }
            return retCode;
        }

        /// <summary>
        /// Per-device form of `SetLedEffect`. It stores the index in `ActiveDeviceIndex` for the
        /// `_Single` threads and sends every write through `AAC_PCIeSSD_SetDeviceMode`. Its return
        /// codes and speed handling match `SetLedEffect`.
        /// </summary>
        public uint SetSingleDeviceLedEffectEx(int activedeviceindex, UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            uint retCode = 0;
            Color _LedColor = Color.FromArgb(newColor);
            EneLedMode _LedMode = EneLedMode.Unspecified;
            UleLedEffectConfig effectCfg = new UleLedEffectConfig(0, _LedColor, 0);

            if (IsSupported == false)
            {
                retCode = 4317;
                return retCode;
            }

            // Indexes below zero or above `DeviceList.Count` return 4317 without changing any
            // state.
            if (activedeviceindex < 0 || activedeviceindex > DeviceList.Count)
            {
                retCode = 4317;
                return retCode;
            }
            // Stored before the thread starts, because the `_Single` workers read this property
            // instead of taking the index as an argument.
            ActiveDeviceIndex = activedeviceindex;

            if (newSpeed != -1)
            {
                sp_level = newSpeed;
            }

            StopLedEffectThread();

            _LedMode = ConvertToEne_LedMode(effectMode);
            if (_LedMode == EneLedMode.DoubleFlash)
            {
                IsDoubleFlash = true;
            }
            else
            {
                IsDoubleFlash = false;
            }

            if (_LedColor.R >= 0 && _LedColor.G >= 0 && _LedColor.B >= 0)
            {
                effectCfg.LedColor.Red = _LedColor.R;
                effectCfg.LedColor.Green = _LedColor.G;
                effectCfg.LedColor.Blue = _LedColor.B;
            }
            effectCfg.Brightness = newBrightness;

            switch (_LedMode)
            {
                case (EneLedMode.OFF):
                    EneNativeMethods.AAC_PCIeSSD_SetDeviceMode(activedeviceindex, 0, 0, 0, 0, 0, (newBrightness));
                    break;
                case (EneLedMode.Still):
                    {
                        EneNativeMethods.AAC_PCIeSSD_SetDeviceMode(activedeviceindex, (int)_LedMode, effectCfg.LedColor.Red, effectCfg.LedColor.Green, effectCfg.LedColor.Blue, newSpeed, newBrightness);
                    }
                    break;
                case (EneLedMode.Breath):
                    {
                        newSpeed = newSpeed < 0 ? 0 : newSpeed;
                        effectCfg.Speed = LEDTiming.ENE_PCIE_PluseTiming[newSpeed];

                        gModeLedEffThd = new Thread((o) => EneModeSingleLedEffBreathThd(effectCfg));
                        gModeLedEffThd.IsBackground = true;
                        gModeLedEffThd.Start();
                    }
                    break;
                case (EneLedMode.Flash):
                case (EneLedMode.DoubleFlash):
                    {
                        newSpeed = newSpeed >= 0 ? newSpeed : 0;
                        effectCfg.Speed = newSpeed <= 9 ? newSpeed : 9;

                        gModeLedEffThd = new Thread((o) => EneModeLedEffFlashThd_Single(effectCfg));
                        gModeLedEffThd.IsBackground = true;
                        gModeLedEffThd.Start();
                    }
                    break;
                case (EneLedMode.Auto):
                    {
                        newSpeed = newSpeed >= 0 ? newSpeed : 0;
                        effectCfg.Speed = newSpeed <= 9 ? newSpeed : 9;

                        gModeLedEffThd = new Thread((o) => EneModeLedEffAutoThd_Single(effectCfg));
                        gModeLedEffThd.IsBackground = true;
                        gModeLedEffThd.Start();

                    }
                    break;
                case (EneLedMode.Wave):
                    {
                        // Unlike the all-device version, wave here runs on the worker thread, so
                        // the caller is not blocked by the 3.3-second delay.
                        effectCfg.Speed = newSpeed >= 0 ? newSpeed : 0;

                        gModeLedEffThd = new Thread((o) => EneModeLedEffWaveThd_Single(effectCfg));
                        gModeLedEffThd.IsBackground = true;
                        gModeLedEffThd.Start();
                    }
                    break;
                case (EneLedMode.Unspecified):
                    break;
                default:
                    EneNativeMethods.AAC_PCIeSSD_SetDeviceMode(activedeviceindex, 1, effectCfg.LedColor.Red, effectCfg.LedColor.Green, effectCfg.LedColor.Blue, newSpeed, newBrightness);
                    break;
            }
            return retCode;
        }

        /// <summary>
        /// Applies an effect to one device using only hardware modes; no animation thread is
        /// started. It does not update `ActiveDeviceIndex`, `sp_level` or `IsDoubleFlash`. Bad
        /// support or a bad index returns 4317, and otherwise it returns 0.
        /// </summary>
        public uint SetSingleDeviceLedEffect(int activedeviceindex, UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            uint retCode = 0;
            Color _LedColor = Color.FromArgb(newColor);
            EneLedMode _LedMode = EneLedMode.Unspecified;

            if (IsSupported == false)
            {
                retCode = 4317;
                return retCode;
            }

            if (activedeviceindex < 0 || activedeviceindex > DeviceList.Count)
            {
                retCode = 4317;
                return retCode;
            }
            // Turns the speed level into a signed offset for the native speed argument. Levels
            // 0..5 give 2, 1, 0, 0, -1 and -2; any other level, including -1, gives 0.
            int mode = 0;
            if (newSpeed != -1)
            {
                switch (newSpeed)
                {
                    case 0:
                        mode = 2;
                        break;
                    case 1:
                        mode = 1;
                        break;
                    case 2:
                        mode = 0;
                        break;
                    case 3:
                        mode = 0;
                        break;
                    case 4:
                        mode = -1;
                        break;
                    case 5:
                        mode = -2;
                        break;
                    default:
                        mode = 0;
                        break;
                }
            }

            // Any software animation must stop first, or it would keep overwriting the hardware
            // mode set below.
            StopLedEffectThread();

            _LedMode = ConvertToEne_LedMode(effectMode);
            switch (_LedMode)
            {
                case (EneLedMode.OFF):
                    EneNativeMethods.AAC_PCIeSSD_SetDeviceMode(activedeviceindex, 0, 0, 0, 0, 0, newBrightness);
                    break;
                // These modes pass their `EneLedMode` value straight through as the native mode
                // number, with the device running the animation itself.
                case (EneLedMode.Still):
                case (EneLedMode.Breath):
                case (EneLedMode.Flash):
                case (EneLedMode.DoubleFlash):
                case (EneLedMode.Auto):
                    EneNativeMethods.AAC_PCIeSSD_SetDeviceMode(activedeviceindex, (int)_LedMode, _LedColor.R, _LedColor.G, _LedColor.B, mode, newBrightness);

                    break;
                // Wave, the only other value the converter can return, is sent as native mode 5,
                // the same mode the wave threads set.
                default:
                    EneNativeMethods.AAC_PCIeSSD_SetDeviceMode(activedeviceindex, 5, _LedColor.R, _LedColor.G, _LedColor.B, mode, newBrightness);
                    break;
            }
            return retCode;
        }

        /// <summary>
        /// Does nothing. Running animations and device state are left unchanged.
        /// </summary>
        public void Reset()
        {
            return;
        }

        /// <summary>
        /// Stops any animation, then sends mode 1 with black colour and zero brightness to all
        /// devices. It returns 0 whatever the native call does.
        /// </summary>
        public uint DarkOff()
        {
            int retCode = 0;

            StopLedEffectThread();

            EneNativeMethods.AAC_PCIeSSD_SetMode(1, 0, 0, 0, 0, 0);

            return ((uint)retCode);
        }

        #endregion

        #region ----- Private Members -----

        /// <summary>
        /// GetActiveVender
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        private UleMiscDeviceVendor GetActiveVender(int iValue)
        {
            // Maps a native device index to a vendor: 4 gives JMICRON, 5 gives FLEXMIX, 6 gives
            // DATABYTE, and any other value gives Unknown.
            switch (iValue)
            {
                case 4:
                    return UleMiscDeviceVendor.JMICRON;
                case 5:
                    return UleMiscDeviceVendor.FLEXMIX;
                case 6:
                    return UleMiscDeviceVendor.DATABYTE;
                default:
                    return UleMiscDeviceVendor.Unknown;
            }
        }

        /// <summary>
        /// SetCOMRegister
        /// </summary>
        private void SetCOMRegister()
        {
            RegistryKey rKey;

            // Opens the registry key with full control, which needs administrative rights. If the
            // open throws, the exception ends the constructor's detection.
            rKey =
            Registry.LocalMachine.OpenSubKey("SOFTWARE\\Classes\\Wow6432Node\\CLSID\\{2FDB11F0-F1B9-47FE-A96F-1620D200F834}\\InprocServer32",
                                                RegistryKeyPermissionCheck.ReadWriteSubTree,
                                                System.Security.AccessControl.RegistryRights.FullControl);

            // A missing key returns null and is skipped silently.
            if (rKey != null)
            {
                // In COM, the "Both" threading model lets the in-process server be created from
                // either single-threaded or multithreaded apartments. This matters because the
                // native calls are made from both the caller's thread and background threads.
                rKey.SetValue("ThreadingModel", "Both", RegistryValueKind.String);
                rKey.Flush();
                rKey.Close();
                rKey = null;
            }
        }


        /// <summary>
        /// Unrecognised generic modes fall back to `Still`, so this method never returns
        /// `Unspecified`.
        /// </summary>
        internal static EneLedMode ConvertToEne_LedMode(UleLightingEffectModes iPattern)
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

        /// <summary>
        /// Software breathing on the device at `ActiveDeviceIndex`. It dims the chosen colour's HSL
        /// lightness from 0.5 to 0.0 in 25 steps of 0.02, holds, brightens back to 0.5, holds, and
        /// repeats until aborted.
        /// </summary>
        private void EneModeSingleLedEffBreathThd(UleLedEffectConfig newLedEffectConfig)
        {
            bool isBr = true;
            int nLoopTime = 0;
            int nFlickerTimes = 25;
            int nFlickerInterval = 0;
            int nInterval = 100;

            double H = 0.0, S = 0.0, L = 0.0;
            double temp = 0.5, Ltemp = 0.02;
            System.Drawing.Color _newColor = Color.FromArgb(0, 0, 0);

            // Converts the config's colour to an ARGB integer. Only hue and saturation are kept
            // from the conversion, since lightness is driven by `temp`.
            _newColor = Color.FromArgb((int)Convert.ToUInt32(newLedEffectConfig.LedColor));
            ColorUtil.RGB2HSL(_newColor, out H, out S, out L);

            // One hold offset per speed level. sp_level is clamped to 0..5 for this index.
            ushort[] t = new ushort[] { 300, 300, 300, 300, 300, 300 };
            // For example, Speed 1000 gives 1000 / 2 / 25 = 20 ms per step and a hold of 500 - 300
            // = 200 ms. When half the speed is 300 ms or less, the hold is skipped.
            nFlickerInterval = newLedEffectConfig.Speed / 2 / nFlickerTimes;
            nInterval = (newLedEffectConfig.Speed / 2) - t[Math.Min(Math.Max(sp_level, 0), t.Length - 1)];


            // Shows the full colour once before the first dimming pass.
            EneNativeMethods.AAC_PCIeSSD_SetDeviceMode(ActiveDeviceIndex, 1, _newColor.R, _newColor.G, _newColor.B, 0, newLedEffectConfig.Brightness);
            if (nInterval > 0)
            {
                Thread.Sleep(nInterval);
            }

            // Loops until `StopLedEffectThread` aborts this thread, because there is no exit
            // condition.
            while (true)
            {
                if (isBr == true)
                {
                    // The counter only counts 25 steps. Each step lowers lightness by 0.02 and
                    // pushes the new colour with brightness unchanged.
                    for (nLoopTime = (nFlickerTimes - 1); nLoopTime >= 0; nLoopTime--)
                    {
                        temp -= Ltemp;
                        _newColor = ColorUtil.HSL2RGB(H, S, temp);
                        EneNativeMethods.AAC_PCIeSSD_SetDeviceMode(ActiveDeviceIndex, 1, _newColor.R, _newColor.G, _newColor.B, 0, newLedEffectConfig.Brightness);
                        Thread.Sleep(nFlickerInterval);
                    }

                    isBr = false;
                    if (nInterval > 0)
                    {
                        Thread.Sleep(nInterval);
                    }
                }
                else
                {
                    for (nLoopTime = 1; nLoopTime <= (nFlickerTimes + 0); nLoopTime++)
                    {
                        temp += Ltemp;
                        _newColor = ColorUtil.HSL2RGB(H, S, temp);
                        EneNativeMethods.AAC_PCIeSSD_SetDeviceMode(ActiveDeviceIndex, 1, _newColor.R, _newColor.G, _newColor.B, 0, newLedEffectConfig.Brightness);
                        Thread.Sleep(nFlickerInterval);
                    }
                    isBr = true;
                    if (nInterval > 0)
                    {
                        Thread.Sleep(nInterval);
                    }
                }
            }
        }

        /// <summary>
        /// Per-device flash loop. Each cycle lights the colour, turns the device off, repeats this
        /// once for single flash or twice for double flash, then waits out the rest of the period.
        /// </summary>
        private void EneModeLedEffFlashThd_Single(UleLedEffectConfig newLedEffectConfig)
        {
            int j = 0;
            int nFlickerIntervalOn = 0;
            int nFlickerIntervalOff = 0;
            int nFlickerInterval = 0;
            int nFlickerTimes = 1;
            int nInterval = 0;

            // The table row comes from `sp_level`, clamped to the table's row count, so
            // out-of-range levels use the first or last row.
            if (IsDoubleFlash == false)
            {
                nFlickerTimes = 1;
                int row = Math.Max(0, Math.Min(sp_level, LEDTiming.SSD_FlashTiming.GetLength(0) - 1));
                nFlickerIntervalOn = LEDTiming.SSD_FlashTiming[row, 0];
                nFlickerIntervalOff = LEDTiming.SSD_FlashTiming[row, 1];
                nInterval = LEDTiming.SSD_FlashTiming[row, 2];
            }
            else
            {
                nFlickerTimes = 2;
                int row = Math.Max(0, Math.Min(sp_level, LEDTiming.DDR_DFlashTiming.GetLength(0) - 1));
                nFlickerIntervalOn = LEDTiming.DDR_DFlashTiming[row, 0];
                nFlickerIntervalOff = LEDTiming.DDR_DFlashTiming[row, 1];
                nInterval = LEDTiming.DDR_DFlashTiming[row, 2];
            }

            // Column 0 is the on time and column 1 is treated as the end of each on-off slot, so
            // the dark time is their difference. For example, a row of 100, 300, 1000 gives 100 ms
            // on, 200 ms off and 700 ms idle for single flash. For double flash the idle time is
            // 1000 - 2 × 300 = 400 ms.
            nFlickerInterval = nFlickerIntervalOff - nFlickerIntervalOn;
            // Column 2 is the whole period. A non-positive remainder skips the idle sleep.
            nInterval = nInterval - (nFlickerIntervalOff * nFlickerTimes);

            while (true)
            {
                for (j = 0; j < nFlickerTimes; j++)
                {
                    EneNativeMethods.AAC_PCIeSSD_SetDeviceMode(ActiveDeviceIndex, 1, newLedEffectConfig.LedColor.Red, newLedEffectConfig.LedColor.Green, newLedEffectConfig.LedColor.Blue, 0, newLedEffectConfig.Brightness);
                    Thread.Sleep(nFlickerIntervalOn);
                    EneNativeMethods.AAC_PCIeSSD_SetDeviceMode(ActiveDeviceIndex, 0, 0, 0, 0, 0, newLedEffectConfig.Brightness);
                    Thread.Sleep(nFlickerInterval);
                }
                if (nInterval > 0)
                {
                    Thread.Sleep(nInterval);
                }
            }
        }

        /// <summary>
        /// Per-device colour cycle. A hue counter `nColorRing` advances each step while `HSLObject`
        /// produces the next colour. The sleep per step comes from `Mem_CycleTiming`.
        /// </summary>
        private void EneModeLedEffAutoThd_Single(UleLedEffectConfig newLedEffectConfig)
        {
            int nStep = 0;
            int nMicroDelayTime = 0;
            int nMicroDelayTime2 = 0;
            int nLoopCount = 0;
            int ColorVal;

            int nDelayLvl = 0;

            int nColorRing = 0;

            Color _newColor = Color.FromArgb(0, 0, 0);

            // Speeds 2..5 step the ring by that many units; every other speed, including 0, 1 and
            // 6..9, steps by 1.
            switch (newLedEffectConfig.Speed)
            {
                case 2:
                case 3:
                case 4:
                case 5:
                    {
                        nStep = newLedEffectConfig.Speed;
                        break;
                    }
                default:
                    {
                        nStep = 1;
                        break;
                    }
            }
            // The clamped speed (0..9 from the caller) is also the timing row.
            nDelayLvl = newLedEffectConfig.Speed;

            // The number of steps in one 30-unit segment: 30 for step 1, 15 for 2, 10 for 3, 7 for
            // 4 and 6 for 5. The row's first column is spread evenly across them.
            nLoopCount = 30 / nStep;
            nMicroDelayTime = LEDTiming.Mem_CycleTiming[nDelayLvl, 0] / nLoopCount;
            nMicroDelayTime2 = 0;

            HSLObject _myHSLObject = new HSLObject();
            _myHSLObject.Init_Obj(0, (uint)newLedEffectConfig.Brightness, nStep);
            while (true)
            {
                ColorVal = _myHSLObject.GetColor().ToArgb();
                _newColor = Color.FromArgb((byte)(ColorVal >> 24), (byte)(ColorVal >> 16), (byte)(ColorVal >> 8), (byte)(ColorVal));
                EneNativeMethods.AAC_PCIeSSD_SetDeviceMode(ActiveDeviceIndex, 1, _newColor.R, _newColor.G, _newColor.B, 0, newLedEffectConfig.Brightness);

                // On multiples of 30 the sleep is `nMicroDelayTime2`, which is 0 here. That step
                // therefore gets no pause.
                if (nColorRing % 30 != 0)
                {
                    Thread.Sleep(nMicroDelayTime);
                }
                else
                {
                    Thread.Sleep(nMicroDelayTime2);
                }

                int upbord = 180;
                int inzel = 0;

                // Below 180 the ring moves by `nStep`. From 180 upward it moves faster: 1 becomes
                // 3, 3 becomes 7 and 5 becomes 10, while 2 and 4 stay the same.
                if (nColorRing < upbord)
                {
                    inzel = nStep;
                }
                else
                {
                    int j = 0;
                    if (nStep == 1)
                        j = 2;
                    else if (nStep == 3)
                        j = 4;
                    else if (nStep == 5)
                        j = 5;

                    inzel = nStep + j;
                }

                nColorRing += inzel;
                // Once past 360 the ring restarts at 0. `_myHSLObject` is not re-initialised at
                // the wrap.
                if (nColorRing > 360)
                {
                    nColorRing = 0;
                }

                // True on the first step past 180. For step 1, the ring goes 180 to 183, and the
                // HSL object is re-initialised with 184 and step 3. Init is also called when a
                // later step lands on this value.
                if (nColorRing == upbord + inzel)
                {
                    _myHSLObject.Init_Obj((upbord + inzel + 1), (uint)newLedEffectConfig.Brightness, inzel);
                }
            }
        }

        /// <summary>
        /// Waits 3.3 seconds on the worker thread, then sets hardware mode 5 once on the active
        /// device and ends.
        /// </summary>
        private void EneModeLedEffWaveThd_Single(UleLedEffectConfig newLedEffectConfig)
        {
            Thread.Sleep(3300);
            EneNativeMethods.AAC_PCIeSSD_SetDeviceMode(ActiveDeviceIndex, 5, newLedEffectConfig.LedColor.Red, newLedEffectConfig.LedColor.Green, newLedEffectConfig.LedColor.Blue, 0, newLedEffectConfig.Brightness);
        }
        /// <summary>
        /// All-device form of the breathing loop, with the same lightness steps and timing as
        /// `EneModeSingleLedEffBreathThd` but writing through `AAC_PCIeSSD_SetMode`.
        /// </summary>
        private void EneModeLedEffBreathThd(UleLedEffectConfig newLedEffectConfig)
        {
            bool isBr = true;
            int nLoopTime = 0;
            int nFlickerTimes = 25;
            int nFlickerInterval = 0;
            int nInterval = 100;

            double H = 0.0, S=0.0, L=0.0;
            double temp = 0.5, Ltemp = 0.02;
            Color _newColor = Color.FromArgb(0, 0, 0);

            _newColor = Color.FromArgb((int)Convert.ToUInt32(newLedEffectConfig.LedColor));
            ColorUtil.RGB2HSL(_newColor, out H, out S, out L);

            // sp_level is clamped to 0..5. Example: Speed 2000 gives 40 ms per step and a hold of
            // 1000-300 = 700 ms.
            ushort[] t = new ushort[] { 300, 300, 300, 300, 300, 300 };
            nFlickerInterval = newLedEffectConfig.Speed / 2 / nFlickerTimes;
            nInterval = (newLedEffectConfig.Speed / 2) - t[Math.Min(Math.Max(sp_level, 0), t.Length - 1)];


            // Shows the full colour once before the first dimming pass.
            EneNativeMethods.AAC_PCIeSSD_SetMode(1, _newColor.R, _newColor.G, _newColor.B, 0, newLedEffectConfig.Brightness);

            if (nInterval > 0)
            {
                Thread.Sleep(nInterval);
            }

            // Runs until aborted, alternating between dimming and brightening passes with a hold
            // after each one.
            while (true)
            {
                if (isBr == true)
                {
                    for (nLoopTime = (nFlickerTimes - 1); nLoopTime >= 0; nLoopTime--)
                    {
                        temp -= Ltemp;
                        _newColor = ColorUtil.HSL2RGB(H, S, temp);
                        EneNativeMethods.AAC_PCIeSSD_SetMode(1, _newColor.R, _newColor.G, _newColor.B, 0, newLedEffectConfig.Brightness);
                        Thread.Sleep(nFlickerInterval);
                    }

                    isBr = false;
                    if (nInterval > 0)
                    {
                        Thread.Sleep(nInterval);
                    }
                }
                else
                {
                    for (nLoopTime = 1; nLoopTime <= (nFlickerTimes + 0); nLoopTime++)
                    {
                        temp += Ltemp;
                        _newColor = ColorUtil.HSL2RGB(H, S, temp);
                        EneNativeMethods.AAC_PCIeSSD_SetMode(1, _newColor.R, _newColor.G, _newColor.B, 0, newLedEffectConfig.Brightness);
                        Thread.Sleep(nFlickerInterval);
                    }
                    isBr = true;
                    if (nInterval > 0)
                    {
                        Thread.Sleep(nInterval);
                    }
                }
            }
        }

        /// <summary>
        /// All-device flash loop. The timing is the same as `EneModeLedEffFlashThd_Single`, but
        /// writes go through `AAC_PCIeSSD_SetMode`.
        /// </summary>
        private void EneModeLedEffFlashThd(UleLedEffectConfig newLedEffectConfig)
        {
            int j = 0;
            int nFlickerIntervalOn = 0;
            int nFlickerIntervalOff = 0;
            int nFlickerInterval = 0;
            int nFlickerTimes = 1;
            int nInterval = 0;

            // `IsDoubleFlash` is read only here at start-up. A later change takes effect only when
            // a new thread is started.
            if (IsDoubleFlash == false)
            {
                nFlickerTimes = 1;
                int row = Math.Max(0, Math.Min(sp_level, LEDTiming.SSD_FlashTiming.GetLength(0) - 1));
                nFlickerIntervalOn = LEDTiming.SSD_FlashTiming[row, 0];
                nFlickerIntervalOff = LEDTiming.SSD_FlashTiming[row, 1];
                nInterval = LEDTiming.SSD_FlashTiming[row, 2];
            }
            else
            {
                nFlickerTimes = 2;
                int row = Math.Max(0, Math.Min(sp_level, LEDTiming.DDR_DFlashTiming.GetLength(0) - 1));
                nFlickerIntervalOn = LEDTiming.DDR_DFlashTiming[row, 0];
                nFlickerIntervalOff = LEDTiming.DDR_DFlashTiming[row, 1];
                nInterval = LEDTiming.DDR_DFlashTiming[row, 2];
            }

            // Dark time is column 1 minus column 0. The idle time below subtracts one slot per
            // flash from the period in column 2.
            nFlickerInterval = nFlickerIntervalOff - nFlickerIntervalOn;
            nInterval = nInterval - (nFlickerIntervalOff * nFlickerTimes);

            while (true)
            {
                for (j = 0; j < nFlickerTimes; j++)
                {
                    EneNativeMethods.AAC_PCIeSSD_SetMode(1, newLedEffectConfig.LedColor.Red, newLedEffectConfig.LedColor.Green, newLedEffectConfig.LedColor.Blue, 0, newLedEffectConfig.Brightness);
                    Thread.Sleep(nFlickerIntervalOn);
                    EneNativeMethods.AAC_PCIeSSD_SetMode(0, 0, 0, 0, 0, newLedEffectConfig.Brightness);
                    Thread.Sleep(nFlickerInterval);
                }
                if (nInterval > 0)
                {
                    Thread.Sleep(nInterval);
                }
            }
        }

        /// <summary>
        /// All-device colour cycle with the same ring stepping, speed-up past 180 and
        /// re-initialisation as `EneModeLedEffAutoThd_Single`.
        /// </summary>
        private void EneModeLedEffAutoThd(UleLedEffectConfig newLedEffectConfig)
        {
            int nStep = 0, nMicroDelayTime = 0, nMicroDelayTime2 = 0, nLoopCount = 0, ColorVal;

            int nDelayLvl = 0, nColorRing = 0;
            System.Drawing.Color _newColor = Color.FromArgb(0, 0, 0);

            //step
            switch (newLedEffectConfig.Speed)
            {
                case 2:
                case 3:
                case 4:
                case 5:
                    {
                        nStep = newLedEffectConfig.Speed;
                        break;
                    }
                default:
                    {
                        nStep = 1;
                        break;
                    }
            }
            nDelayLvl = newLedEffectConfig.Speed;

            // The row's first column divided by this count is the sleep for each step. Speed 3,
            // for instance, gives 10 steps of one tenth of that value.
            nLoopCount = 30 / nStep;
            nMicroDelayTime = LEDTiming.Mem_CycleTiming[nDelayLvl, 0] / nLoopCount;
            nMicroDelayTime2 = 0;

            HSLObject _myHSLObject = new HSLObject();
            _myHSLObject.Init_Obj(0, (uint)newLedEffectConfig.Brightness, nStep);
            while (true)
            {
                ColorVal = _myHSLObject.GetColor().ToArgb();
                _newColor = Color.FromArgb((byte)(ColorVal >> 24), (byte)(ColorVal >> 16), (byte)(ColorVal >> 8), (byte)(ColorVal));
                EneNativeMethods.AAC_PCIeSSD_SetMode(1, _newColor.R, _newColor.G, _newColor.B, 0, newLedEffectConfig.Brightness);

                // The sleep on multiples of 30 is zero, as `nMicroDelayTime2` stays 0.
                if (nColorRing % 30 != 0)
                {
                    Thread.Sleep(nMicroDelayTime);
                }
                else
                {
                    Thread.Sleep(nMicroDelayTime2);
                }

                int upbord = 180;
                int inzel = 0;

                // Step grows from 180 on; the ring resets after exceeding 360, and the HSL object
                // is re-initialised right after crossing 180.
                if (nColorRing < upbord)
                {
                    inzel = nStep;
                }
                else
                {
                    int j = 0;
                    if (nStep == 1)
                        j = 2;
                    else if (nStep == 3)
                        j = 4;
                    else if (nStep == 5)
                        j = 5;

                    inzel = nStep + j;
                }

                nColorRing += inzel;
                if (nColorRing > 360)
                {
                    nColorRing = 0;
                }

                if (nColorRing == upbord + inzel)
                {
                    _myHSLObject.Init_Obj((upbord + inzel + 1), (uint)newLedEffectConfig.Brightness, inzel);
                }
            }
        }
        /// <summary>
        /// A fixed-step colour cycle that clamps the speed itself. It advances 3 units per step and
        /// adds a longer pause at each 30-unit boundary.
        /// </summary>
        private void EneModeLedEffAutoThdEx(UleLedEffectConfig newLedEffectConfig)
        {
            int nStep = 0, nMicroDelayTime = 0, nMicroDelayTime2 = 0, nLoopCount = 0, ColorVal;
            int nDelayLvl = 0, nColorRing = 0;
            System.Drawing.Color _newColor = Color.FromArgb(0, 0, 0);

            // The speed is clamped to 0..9, matching the rows indexed below.
            if (newLedEffectConfig.Speed <= 0)
            {
                nDelayLvl = 0;
            }
            else if (newLedEffectConfig.Speed >= 9)
            {
                nDelayLvl = 9;
            }
            else
            {
                nDelayLvl = newLedEffectConfig.Speed;
            }

            nStep = 3;
            nLoopCount = 30 / nStep;
            // Column 1 is spread over the 10 steps of a segment. The remainder, column 0 minus
            // column 1, becomes the pause at each multiple of 30, so one segment takes about
            // column 0 in total.
            nMicroDelayTime = LEDTiming.Mem_CycleTiming[nDelayLvl, 1] / nLoopCount;
            nMicroDelayTime2 = LEDTiming.Mem_CycleTiming[nDelayLvl, 0] - LEDTiming.Mem_CycleTiming[nDelayLvl, 1];

            HSLObject _myHSLObject = new HSLObject();
            // The second argument is always 9 here, unlike the other cycles, which pass the
            // configured brightness.
            _myHSLObject.Init_Obj(0, 9, nStep);
            while (true)
            {
                ColorVal = _myHSLObject.GetColor().ToArgb();
                _newColor = Color.FromArgb((byte)(ColorVal >> 24), (byte)(ColorVal >> 16), (byte)(ColorVal >> 8), (byte)(ColorVal));
                EneNativeMethods.AAC_PCIeSSD_SetMode(1, _newColor.R, _newColor.G, _newColor.B, 0, newLedEffectConfig.Brightness);

                if (nColorRing % 30 != 0)
                {
                    Thread.Sleep(nMicroDelayTime);
                }
                else
                {
                    Thread.Sleep(nMicroDelayTime2);
                }

                nColorRing += nStep;

                // With step 3 the ring hits 360 exactly, after 120 steps, and restarts at 0.
                if (nColorRing == 360)
                {
                    nColorRing = 0;
                }
            }
        }

        /// <summary>
        /// Sleeps 3.3 seconds on whichever thread calls it, then sets hardware mode 5 on all
        /// devices once.
        /// </summary>
        private void EneModeLedEffWaveThd(UleLedEffectConfig newLedEffectConfig)
        {
            Thread.Sleep(3300);
            EneNativeMethods.AAC_PCIeSSD_SetMode(5, newLedEffectConfig.LedColor.Red, newLedEffectConfig.LedColor.Green, newLedEffectConfig.LedColor.Blue, 0, newLedEffectConfig.Brightness);
        }
        /// <summary>
        /// Aborts the running animation thread, if any, and clears the field so the next effect
        /// starts fresh. A thread that has already ended is left referenced.
        /// </summary>
        private void StopLedEffectThread()
        {
            if (gModeLedEffThd != null && gModeLedEffThd.IsAlive)
            {
                // The worker loops have no exit condition, so aborting the thread is the only way
                // they end.
                gModeLedEffThd.Abort();
                gModeLedEffThd = null;
            }
        }
        #endregion
    }
}
