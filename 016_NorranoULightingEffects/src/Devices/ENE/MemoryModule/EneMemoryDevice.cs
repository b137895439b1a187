/*
 * Drives the RGB lighting of memory modules through the native calls in EneNativeMethods. One
 * constructor probes the native library directly, and the other hands detection to a DDR4 or DDR5
 * helper object built from an SPD dump. SetLedEffect and SetSingleLedEffect map a generic effect
 * mode to an EneLedMode. Each first stops any running animation, then either makes one native call
 * or starts a background thread that loops forever, writing colours and sleeping. The threads read
 * state the caller sets beforehand: sp_level, IsDoubleFlash, gCurDDRType, gColorArray and
 * gSingleDimmIdx. A separate synchronisation thread started by SetSynchronize calls the native
 * synchronise routine every ten seconds until it is stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Management;
using Microsoft.Win32;
using Norrano.ULightingEffects.Utilities;

using Norrano.ULightingEffects.Metadata.SPD;

using Norrano.ULightingEffects.Drawing;

namespace Norrano.ULightingEffects.Devices.ENE.MemoryModule
{
    /// <summary>
    /// Implements IUleDevice. Each effect change aborts the previous animation thread before it
    /// writes anything, so at most one animation loop and one sync loop write to the modules at a
    /// time.
    /// </summary>
    public class EneMemoryDevice : IUleDevice
    {
        /// <summary>
        /// Set only by the SPD constructor, and only when IsDDR5 is true; otherwise it stays null.
        /// </summary>
        private EneMemoryDeviceV5 eneV5Obj;
        /// <summary>
        /// Set only by the SPD constructor when IsDDR5 is false; at most one of the two helper
        /// objects is non-null.
        /// </summary>
        private EneMemoryDeviceV4 eneV4Obj;

        /// <summary>
        /// Probes the native library. A result of -1 from AACDDR_Fun(0) means unsupported; any
        /// other value marks the device supported and reads the firmware ids to choose Vendor and
        /// Manufacturer. This constructor does not set gColorArray or gSingleDimmIdx.
        /// </summary>
        public EneMemoryDevice()
        {
            int iRet = 0;
            StringBuilder varBuffer0 = new StringBuilder("",20);
            StringBuilder varBuffer1 = new StringBuilder("", 20);
            StringBuilder varBuffer2 = new StringBuilder("", 20);
            string DeviceVendorID = string.Empty, DeviceDeviceID = string.Empty;
            try
            {
                // Only the value -1 is treated as failure; every other return, including positive
                // codes, counts as supported.
                iRet = EneNativeMethods.AACDDR_Fun(0);

                if (iRet != -1)
                {
                    IsSupported = true;

                    // The native call fills the three 20-character buffers. Only the first two are
                    // read, and each is compared as a whole string.
                    EneNativeMethods.GetFwId(varBuffer0, varBuffer1, varBuffer2);
                    string VendorID = varBuffer0.ToString();
                    DeviceDeviceID = varBuffer1.ToString();
                    // Both ids must match exactly, and the comparison is case-sensitive. Any other
                    // pair falls back to the generic vendor.
                    if(VendorID == "AF" && DeviceDeviceID == "D5")
                    {
                        Vendor = UleMemDeviceVendor.Seltevia_ENE;
                        Manufacturer = "Norrano DDR";
                    }
                    else
                    {
                        Vendor = UleMemDeviceVendor.ENE;
                        Manufacturer = "ENE";
                    }
                }
                else
                {
                    IsSupported = false;
                    LogFile.wrLog("ENE Supported is falsed.", true);
                }
            }
            catch (Exception ex)
            {
                // On an exception IsSupported keeps whatever it had, which is false unless the
                // probe already succeeded before a later call threw.
                LogFile.wrLog("ENE Caught exception :" + ex.Message, true);
            }
        }

        /// <summary>
        /// Leaves detection to the generation-specific helper and copies its results only when the
        /// helper reports support. An unsupported helper leaves IsSupported false and Vendor,
        /// Manufacturer and Type at their defaults.
        /// </summary>
        public EneMemoryDevice(MemorySPDDumpFile spdDumpInfos, bool IsDDR5 = false)
        {
            eneV5Obj = null;
            eneV4Obj = null;

            try
            {
                // IsDDR5 defaults to false, so callers that omit it always get the DDR4 helper.
                if (IsDDR5 == true)
                {
                    eneV5Obj = new EneMemoryDeviceV5(spdDumpInfos);
                    if (eneV5Obj.IsSupported == true)
                    {
                        this.IsSupported = true;
                        this.Vendor = eneV5Obj.Vendor;
                        this.Manufacturer = eneV5Obj.Manufacturer;
                        this.Type = eneV5Obj.Type;
                        // The helper's integer type is cast straight to EneDDRType. The Auto
                        // animation later uses it to choose the order of the colour channels.
                        gCurDDRType = (EneDDRType)eneV5Obj.iCurDDRType;
                    }
                }
                else 
                {
                    eneV4Obj = new EneMemoryDeviceV4(spdDumpInfos);
                    if (eneV4Obj.IsSupported == true)
                    {
                        this.IsSupported = true;
                        this.Vendor = eneV4Obj.Vendor;
                        this.Manufacturer = eneV4Obj.Manufacturer;
                        this.Type = eneV4Obj.Type;
                        gCurDDRType = (EneDDRType)eneV4Obj.iCurDDRType;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFile.wrLog("ENE Caught exception :"+ex.Message, true);
            }

            // Set after the try block, so the list and the "no DIMM chosen" index of -1 exist even
            // when a helper constructor throws.
            gColorArray = new List<Color>();
            gSingleDimmIdx = -1;
        }

        public bool IsSupported { get; set; }

        public UleMemDeviceVendor Vendor { get; set; }

        public UleDeviceTypes Type { get; set; }

        public string Manufacturer { get; set; }

        /// <summary>
        /// The counts come back through the ref parameters.
        /// </summary>
        public uint GetLedCapability(ref int dimmCount, ref int ledCount)
        {
            int nRet = 0;

            EneNativeMethods.AACDDR_GetLedCapability(ref dimmCount, ref ledCount);

            // nRet is never assigned after initialisation, so the returned value is 0 whatever the
            // native call did.
            return (uint)nRet;
        }

        /// <summary>
        /// Applies one effect to all modules. newColor is a packed ARGB int, and newSpeed of -1
        /// keeps the previous sp_level. Breath, Flash, DoubleFlash and Auto start a background
        /// thread; the other modes make one native call and return at once.
        /// </summary>
        public uint SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            uint nRet = 0;

            Color color = Color.FromArgb(newColor);
            EneLedMode ledMode = EneLedMode.Unspecified;
            UleLedEffectConfig LedEffectConfig = new UleLedEffectConfig(0, color, 0);

            // An unsupported device returns the code 4317 without stopping threads or calling
            // native code.
            if (!IsSupported)
            {
                nRet = 4317;
                return nRet;
            }

            // sp_level is what the Breath and Flash threads read to pick their timing, so it must
            // be set before those threads start.
            if (newSpeed != -1)
            {
                sp_level = newSpeed;
            }

            // Both threads are stopped, including the sync thread, so a caller who wants periodic
            // synchronisation must call SetSynchronize again after changing the effect.
            StopLedEffectThread();
            StopSyncEffThread();

            // IsDoubleFlash is shared with the flash thread and must be set before that thread is
            // created below.
            ledMode = ConvertToEne_LedMode(effectMode);
            if (ledMode == EneLedMode.DoubleFlash)
            {
                IsDoubleFlash = true;
            }
            else
            {
                IsDoubleFlash = false;
            }

            if ((color.R >= 0) && (color.G >= 0) && (color.B >= 0))
            {
                LedEffectConfig.LedColor.Red = color.R;
                LedEffectConfig.LedColor.Green = color.G;
                LedEffectConfig.LedColor.Blue = color.B;
            }

            LedEffectConfig.Brightness = newBrightness;

            switch (ledMode)
            {
                // Mode 0 with zero colour and speed; the requested brightness is still passed
                // through.
                case EneLedMode.OFF:
                    EneNativeMethods.AACDDR_SetMode(0, 0, 0, 0, 0, newBrightness);
                    break;

                case EneLedMode.Still:
                    EneNativeMethods.AACDDR_SetMode((int)ledMode,
                                LedEffectConfig.LedColor.Red,
                                LedEffectConfig.LedColor.Green,
                                LedEffectConfig.LedColor.Blue,
                                newSpeed,
                                newBrightness);
                    break;

                case EneLedMode.Breath:
                    // Negative speeds become 0 before UleBreathTiming converts the level into the
                    // duration the breath thread divides up.
                    newSpeed = (newSpeed < 0) ? 0 : newSpeed;
                    LedEffectConfig.Speed = UleBreathTiming.To(newSpeed);
                    // The lambda captures LedEffectConfig, so the thread works from the values set
                    // above. IsBackground lets the process exit while this endless loop runs.
                    gModeLedEffThd = new Thread(o =>
                    {
                        EneModeLedEffBreathThd(LedEffectConfig);
                    });
                    gModeLedEffThd.IsBackground = true;
                    gModeLedEffThd.Start();
                    break;

                case EneLedMode.Flash:
                case EneLedMode.DoubleFlash:
                    // Speed is held to 0..9 here, but the flash thread takes its timing row from
                    // sp_level, not from LedEffectConfig.Speed.
                    newSpeed = (newSpeed >= 0) ? newSpeed : 0;
                    LedEffectConfig.Speed = (newSpeed <= 9) ? newSpeed : 9;
                    gModeLedEffThd = new Thread(o =>
                    {
                        EneModeLedEffFlashThd(LedEffectConfig);
                    });
                    gModeLedEffThd.IsBackground = true;
                    gModeLedEffThd.Start();
                    break;

                // Speed is passed unclamped. The Auto thread raises negative values to 0 before
                // indexing its timing table, but it does not cap large values.
                case EneLedMode.Auto:
                    LedEffectConfig.Brightness = newBrightness;
                    LedEffectConfig.Speed = newSpeed;
                    gModeLedEffThd = new Thread(o =>
                    {
                        EneModeLedEffAutoThd(LedEffectConfig);
                    });
                    gModeLedEffThd.IsBackground = true;
                    gModeLedEffThd.Start();
                    break;

                case EneLedMode.Wave:
                    // Runs on the caller's thread: it is a single native call, so no background
                    // thread is created.
                    EneModeLedEffWaveThd(LedEffectConfig);
                    break;

                case EneLedMode.SELTEVIA_COLD_RAINBOW:
                case EneLedMode.SELTEVIA_RAINBOW:
                    EneNativeMethods.AACDDR_SetMode((int)ledMode, 0, 0, 0, newSpeed, newBrightness);
                    break;

                // The running threads were already stopped above, so the modules keep their last
                // written state.
                case EneLedMode.Unspecified:
                    break;

                // Any other mode is shown as a still colour using the requested RGB.
                default:
                    EneNativeMethods.AACDDR_SetMode((int)EneLedMode.Still,
                               LedEffectConfig.LedColor.Red,
                               LedEffectConfig.LedColor.Green,
                               LedEffectConfig.LedColor.Blue,
                               newSpeed,
                               newBrightness);
                    break;
            }
            return nRet;
        }

        /// <summary>
        /// Applies an effect to one DIMM by passing its index and a pinned array of ARGB colours to
        /// the native single-mode call. Unlike SetLedEffect, this method starts no animation
        /// thread. It also leaves sp_level unchanged.
        /// </summary>
        public uint SetSingleLedEffect(UleLightingEffectModes effectMode,
                                        int dimmIdx,
                                        List<Color> listColor,
                                        int newBrightness,
                                        int newSpeed)
        {
            uint nRet = 0;

            Color color = Color.FromArgb(0);
            EneLedMode ledMode = EneLedMode.Unspecified;
            UleLedEffectConfig LedEffectConfig = new UleLedEffectConfig(0, color, 0);
            int curSpeed = 0;

            if (!IsSupported)
            {
                nRet = 4317;
                return nRet;
            }

            // Stopping both loops first keeps an all-module animation from overwriting the
            // per-DIMM setting made here.
            StopLedEffectThread();
            StopSyncEffThread();

            ledMode = ConvertToEne_LedMode(effectMode);
            // With newSpeed of -1, curSpeed stays 0. Values outside 0..5 also give 0.
            if (newSpeed != -1)
            {
                // Flash uses a wider signed scale. For example, newSpeed 1 becomes 3 and newSpeed
                // 4 becomes -3, so higher input levels give lower values.
                if (ledMode == EneLedMode.Flash)
                {
                    switch (newSpeed)
                    {
                        case 0:
                            curSpeed = 5;
                            break;
                        case 1:
                            curSpeed = 3;
                            break;
                        case 2:
                            curSpeed = 1;
                            break;
                        case 3:
                            curSpeed = -1;
                            break;
                        case 4:
                            curSpeed = -3;
                            break;
                        case 5:
                            curSpeed = -5;
                            break;
                        default:
                            curSpeed = 0;
                            break;
                    }
                }
                else
                {
                    // For every other mode the same 0..5 input maps to 2, 1, 0, 0, -1, -2. Levels
                    // 2 and 3 therefore send the same value.
                    switch (newSpeed)
                    {
                        case 0:
                            curSpeed = 2;
                            break;
                        case 1:
                            curSpeed = 1;
                            break;
                        case 2:
                            curSpeed = 0;
                            break;
                        case 3:
                            curSpeed = 0;
                            break;
                        case 4:
                            curSpeed = -1;
                            break;
                        case 5:
                            curSpeed = -2;
                            break;
                        default:
                            curSpeed = 0;
                            break;
                    }
                }
            }

            // Set for consistency with the flash helpers, which read IsDoubleFlash. The switch
            // below itself sends DoubleFlash as Still.
            if (ledMode == EneLedMode.DoubleFlash)
            {
                IsDoubleFlash = true;
            }
            else
            {
                IsDoubleFlash = false;
            }
            // ToList makes a new list, so later changes to the caller's list do not reach the
            // stored colours that the single-DIMM helpers pin.
            gColorArray = listColor.ToList<Color>();
            // Remembered for the single-DIMM helper methods, which take the index from here rather
            // than from a parameter.
            gSingleDimmIdx = dimmIdx;
            LedEffectConfig.Brightness = newBrightness;
            LedEffectConfig.Speed = curSpeed;
            // Color holds a reference and cannot be pinned, so the driver reads the colours' ARGB
            // values from a pinned array, released once the calls below have returned.
            GCHandle colorHandle = GCHandle.Alloc(listColor.Select(c => c.ToArgb()).ToArray(), GCHandleType.Pinned);
            IntPtr ptr = colorHandle.AddrOfPinnedObject();
            switch (ledMode)
            {
                case EneLedMode.OFF:
                    // Turns the chosen DIMM off through the single-mode call, then also sends mode
                    // 0 and mode 1 with zero colour to all modules through AACDDR_SetMode, which
                    // takes no DIMM index.
                    EneNativeMethods.AACDDR_SetSingleMode((int)ledMode,
                                dimmIdx,
                                ptr,
                                curSpeed,
                                newBrightness);
                    EneNativeMethods.AACDDR_SetMode(0, 0, 0, 0, 0, newBrightness); //0:mode, 0:R, 0:G, 0:B, 0:speed
                    EneNativeMethods.AACDDR_SetMode(1, 0, 0, 0, 0, newBrightness);
                    break;

                case EneLedMode.Still:
                case EneLedMode.Breath:
                case EneLedMode.Flash:
                case EneLedMode.Auto:
                case EneLedMode.Wave:
                case EneLedMode.SELTEVIA_COLD_RAINBOW:
                case EneLedMode.SELTEVIA_RAINBOW:
                    EneNativeMethods.AACDDR_SetSingleMode((int)ledMode,
                                dimmIdx,
                                ptr,
                                curSpeed,
                                newBrightness);
                    break;

                // DoubleFlash and any unmapped mode are sent to the chosen DIMM as Still, with the
                // given colours.
                case EneLedMode.DoubleFlash:
                case EneLedMode.Unspecified:
                default:
                    EneNativeMethods.AACDDR_SetSingleMode((int)EneLedMode.Still,
                                dimmIdx,
                                ptr,
                                curSpeed,
                                newBrightness);
                    break;
            }
            // Unpins the array only after every native call above has returned, so the pointer
            // stays valid for each of them.
            colorHandle.Free();
            return nRet;
        }

        /// <summary>
        /// Starts the ten-second synchronise loop only when no sync thread is recorded. Repeated
        /// calls do not start a second loop, and StopSyncEffThread clears the field so that a later
        /// call can start a new one.
        /// </summary>
        public void SetSynchronize()
        {
            if (gModeSyncEffThd == null)
            {
                gModeSyncEffThd = new Thread(o =>
                {
                    EneModeSynchronizeThd();
                });
                gModeSyncEffThd.IsBackground = true;
                gModeSyncEffThd.Start();
            }
        }

        public void Reset()
        {
        }

        /// <summary>
        /// Stops both loops before writing. Otherwise a running animation would write its next
        /// colour and undo the dark state.
        /// </summary>
        public uint DarkOff()
        {
            uint nRet = 0;

            StopLedEffectThread();
            StopSyncEffThread();

            // Sends mode 1 with zero colour and zero brightness to all modules. The return value
            // is always 0.
            EneNativeMethods.AACDDR_SetMode(1, 0, 0, 0, 0, 0);

            return nRet;
        }

        /// <summary>
        /// Sets ThreadingModel to "Both" under InprocServer32 for two fixed class ids in the 32-bit
        /// view of HKLM. The keys are opened with write access, which needs the matching registry
        /// rights.
        /// </summary>
        private void SetCOMRegister()
        {
            RegistryKey subkey1 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\Wow6432Node\CLSID\{05b8e7a3-7d5d-41de-b6cc-5e62-0583-7fb7}\InprocServer32", RegistryKeyPermissionCheck.ReadWriteSubTree,
      System.Security.AccessControl.RegistryRights.FullControl);

            // OpenSubKey returns null for a missing key, and that key is skipped. The second key
            // is tried either way.
            if (subkey1 != null)
            {
                // Flush commits the value before Close releases the handle; the reference is then
                // cleared so the variable can hold the second key.
                subkey1.SetValue("ThreadingModel", "Both", RegistryValueKind.String);
                subkey1.Flush();
                subkey1.Close();
                subkey1 = null;
            }

            subkey1 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\Wow6432Node\CLSID\{321A920D-0755-4501-92A8-4B3482F52410}\InprocServer32", RegistryKeyPermissionCheck.ReadWriteSubTree,
      System.Security.AccessControl.RegistryRights.FullControl);

            if (subkey1 != null)
            {
                subkey1.SetValue("ThreadingModel", "Both", RegistryValueKind.String);
                subkey1.Flush();
                subkey1.Close();
                subkey1 = null;
            }
        }

        /// <summary>
        /// Compares the lists element by element and in order. Lists of different lengths are
        /// unequal, and two empty lists are equal.
        /// </summary>
        bool ArraysEqual(List<int> a1, List<int> a2)
        {
            if (a1.Count == a2.Count)
            {
                for(int i = 0; i < a1.Count; i++ )
                {
                    if (!a1[i].Equals(a2[i]))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Chosen by the SPD constructor. The Auto threads read it to decide whether to send
        /// colours as R,G,B or R,B,G.
        /// </summary>
        EneDDRType gCurDDRType { get; set; }

        /// <summary>
        /// Written by both effect setters and read by the flash threads to choose single or double
        /// pulses.
        /// </summary>
        bool IsDoubleFlash { get; set; }

        /// <summary>
        /// The one all-module animation thread. It is replaced on each animated SetLedEffect, and
        /// StopLedEffectThread clears it.
        /// </summary>
        Thread gModeLedEffThd { get; set; }

        /// <summary>
        /// Non-null only while a sync loop has been started and not yet stopped through
        /// StopSyncEffThread.
        /// </summary>
        Thread gModeSyncEffThd { get; set; }

        /// <summary>
        /// The last speed level passed to SetLedEffect other than -1, and 0 until one is set. The
        /// breath and flash loops index their timing tables with it.
        /// </summary>
        private int sp_level { get; set; }

        /// <summary>
        /// Works out the module type from five SPD bytes. All modules in the dump must agree; the
        /// shared values are then matched against fixed signatures, and a match also sets
        /// Manufacturer. Any failure returns UNKNOWN_DDR.
        /// </summary>
        private EneDDRType ChkSpdCondition4ID(string xmlFilePath)
        {
            int cnt = 0;
            string SpdDumpFilePath;
            EneDDRType ddrType = EneDDRType.UNKNOWN_DDR;
            SpdDumpFilePath = string.Empty;
            MemorySPDDumpFile spdDumpInfos = null;

            List<int> bases = new List<int>();

            try
            {
                // The dump path is resolved from the XML file. A failed lookup returns UNKNOWN_DDR
                // before any file is read.
                if(!SPDDumpFilePath.Get(xmlFilePath, out SpdDumpFilePath))
                {
                    return ddrType;
                }
                if(string.IsNullOrEmpty(SpdDumpFilePath) && string.IsNullOrWhiteSpace(SpdDumpFilePath))
                {
                    return ddrType;
                }

                spdDumpInfos = MemorySPDDumpFile.CreateInstance(SpdDumpFilePath);

                // When the instance points at a different path, compared case-insensitively, it is
                // repointed to the resolved path and re-read.
                if (string.Compare(spdDumpInfos.FilePath, SpdDumpFilePath, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                {
                    spdDumpInfos.FilePath = SpdDumpFilePath;
                    spdDumpInfos.Refresh();
                }

                // The first module's five bytes become the reference. Each later module must match
                // them exactly, so a mix of module types gives UNKNOWN_DDR.
                foreach (MemorySPDInfo eachSPDInfo in spdDumpInfos.SPDInfos)
                {
                    List<int> tmps = new List<int>();

                    if (cnt == 0)
                    {
                        bases.Add(eachSPDInfo.X140);
                        bases.Add(eachSPDInfo.X141);
                        bases.Add(eachSPDInfo.X161);
                        bases.Add(eachSPDInfo.X162);
                        bases.Add(eachSPDInfo.X168);
                    }
                    tmps.Add(eachSPDInfo.X140);
                    tmps.Add(eachSPDInfo.X141);
                    tmps.Add(eachSPDInfo.X161);
                    tmps.Add(eachSPDInfo.X162);
                    tmps.Add(eachSPDInfo.X168);

                    // If the dump holds no SPD entries, the loop never runs and bases stays empty.
                    // Indexing bases below then throws, and the catch block turns that into
                    // UNKNOWN_DDR.
                    if (ArraysEqual(bases, tmps) != true)
                    {
                        return ddrType;
                    }

                    cnt++;
                }

                // DDR4 SPD file sample
                // Silicon Power - DDR4 2400 -  8GB IQSP4
                //7 16 77 73 2
                // GEIL - Pristine DDR4 3000 - 16GB - GP416GB3000C16AD
                // 131 19 0 0 0
                // KINGMAX - RGB Hunter Heatsink DDR4 - 2666 - 16GB
                // 131 37 0 0 0
                // Silicon Power - DDR4 2400 - 4GB - Fenno
                //134 211 0 0 3
                // APACER - DDR4 2666MHz RGB - 16GB - Steel Series
                // 1 122 0 0 0
                // Anacomda - DDR4 3000 - 16GB - EVIL
                // 255 255 77 73 4
                // GSKILL
                // 4 205 0 0 0
                // ADATA 
                // 4 203 50 73 53-57, 4-57, 4-48
                // Team Group
                // 4 239 16/24 25/23 0
                // KLEVV
                // 8 152 8 162 0

                if (bases[0] == 7 && bases[1] == 16 && bases[2] == 77 && bases[3] == 73 && bases[4] == 2)
                {
                    // All five bytes must match a signature. The ADATA and TeamGroup types accept
                    // several listed byte sets each. The first branch that matches also overwrites
                    // Manufacturer.
                    ddrType = EneDDRType.TIGO_DDR;
                    Manufacturer = "King Tiger DDR";
                }
                else if(bases[0] == 131 && bases[1] == 19 && bases[2] == 0 && bases[3] == 0 && bases[4] == 0)
                {
                    ddrType = EneDDRType.GEIL_2_DDR;
                    Manufacturer = "Geil DDR";
                }
                else if (bases[0] == 131 && bases[1] == 37 && bases[2] == 0 && bases[3] == 0 && bases[4] == 0)
                {
                    ddrType = EneDDRType.KING_MAX_DDR;
                    Manufacturer = "Kingmax DDR";
                }
                else if (bases[0] == 134 && bases[1] == 211 && bases[2] == 0 && bases[3] == 0 && bases[4] == 3)
                {
                    ddrType = EneDDRType.POWERX_DDR;
                    Manufacturer = "Silicon Power DDR";
                }
                else if (bases[0] == 1 && bases[1] == 122 && bases[2] == 0 && bases[3] == 0 && bases[4] == 0)
                {
                    ddrType = EneDDRType.APACER_DDR;
                    Manufacturer = "Apacer DDR";
                }
                else if (bases[0] == 255 && bases[1] == 255 && bases[2] == 77 && bases[3] == 73 && bases[4] == 4)
                {
                    ddrType = EneDDRType.ANACOMDA_DDR;
                    Manufacturer = "Anacomda DDR";
                }
                else if (bases[0] == 4 && bases[1] == 205 && bases[2] == 0 && bases[3] == 0 && bases[4] == 0)
                {
                    ddrType = EneDDRType.GSKILL_DDR;
                    Manufacturer = "GSKill DDR";
                }
                else if ((bases[0] == 4 && bases[1] == 203 && bases[2] == 50 && bases[3] == 73 && bases[4] == 53) ||
                        (bases[0] == 4 && bases[1] == 203 && bases[2] == 50 && bases[3] == 73 && bases[4] == 48) ||
                        (bases[0] == 4 && bases[1] == 203 && bases[2] == 50 && bases[3] == 73 && bases[4] == 57))
                {
                    ddrType = EneDDRType.ADATA_DDR;
                    Manufacturer = "ADATA DDR";
                }
                else if ((bases[0] == 4 && bases[1] == 239 && bases[2] == 24 && bases[3] == 23 && bases[4] == 0) ||
                    (bases[0] == 4 && bases[1] == 239 && bases[2] == 16 && bases[3] == 25 && bases[4] == 0))
                {
                    ddrType = EneDDRType.TEAMGROUP_DDR;
                    Manufacturer = "TeamGroup DDR";
                }
                else if (bases[0] == 8 && bases[1] == 152 && bases[2] == 8 && bases[3] == 162 && bases[4] == 0)
                {
                    ddrType = EneDDRType.KLEVV_DDR;
                    Manufacturer = "KLEVV DDR";
                }
                else
                {
                    // No signature matched, so UNKNOWN_DDR is returned and Manufacturer is left as
                    // it was.
                    return ddrType;
                }
            }
            catch (Exception e)
            {
                // Any exception, including one from reading the dump, is logged and reported as
                // UNKNOWN_DDR.
                ddrType = EneDDRType.UNKNOWN_DDR;
                LogFile.wrLog("Ene.ChkSpdCondition4ID get exception:" + e.Message, true);
            }

            return ddrType;
        }

        /// <summary>
        /// Maps the generic effect modes one-to-one onto device modes; for example, Cycle becomes
        /// Auto and Rainbow becomes Wave. Any unlisted mode becomes Still.
        /// </summary>
        private EneLedMode ConvertToEne_LedMode(UleLightingEffectModes iPattern)
        {
            EneLedMode ledMode;

            switch (iPattern)
            {
                case UleLightingEffectModes.Off:
                    ledMode = EneLedMode.OFF;
                    break;
                case UleLightingEffectModes.Still:
                    ledMode = EneLedMode.Still;
                    break;
                case UleLightingEffectModes.Breath:
                    ledMode = EneLedMode.Breath;
                    break;
                case UleLightingEffectModes.Flash:
                    ledMode = EneLedMode.Flash;
                    break;
                case UleLightingEffectModes.DFlash:
                    ledMode = EneLedMode.DoubleFlash;
                    break;
                case UleLightingEffectModes.Cycle:
                    ledMode = EneLedMode.Auto;
                    break;
                case UleLightingEffectModes.Rainbow:
                    ledMode = EneLedMode.Wave;
                    break;
                case UleLightingEffectModes.SELTEVIA_Cold_Rainbow:
                    ledMode = EneLedMode.SELTEVIA_COLD_RAINBOW;
                    break;
                case UleLightingEffectModes.SELTEVIA_Rainbow:
                    ledMode = EneLedMode.SELTEVIA_RAINBOW;
                    break;
                default:
                    ledMode = EneLedMode.Still;
                    break;
            }
            return ledMode;
        }

        /// <summary>
        /// Endless breathing loop. It writes the colour at fixed HSL hue and saturation while
        /// stepping lightness from 0.5 down to about 0 and back in 25 steps, pausing at each end.
        /// The loop ends only when the thread is aborted.
        /// </summary>
        private void EneModeLedEffBreathThd(UleLedEffectConfig newLedEffectConfig)
        {
            bool TurnLarge = true;
            int Index = 0;
            int iTotal = 25;
            int next_sleep = 0;
            int NoNAC2_sleep = 100;
            double h = 0, s = 0, l = 0;
            double initl = 0.5;
            double div = 0.02;
            Color color = Color.FromArgb(0, 0, 0);

            // LedColor is converted to a packed 32-bit value and then to a Color, so its hue and
            // saturation can be taken below.
            color = Color.FromArgb((int)Convert.ToUInt32((object)newLedEffectConfig.LedColor));

            // Only hue and saturation are used afterwards. The animation always starts from a
            // lightness of 0.5, not from the colour's own l.
            ColorUtil.RGB2HSL(color, out h, out s, out l);

            // Every entry is 300, so the clamped speed level below always subtracts 300 ms.
            ushort[] sp_DDR = new ushort[] { 300, 300, 300, 300, 300, 300 };

            // Half the breath period is split across 25 steps. For example, a Speed of 3000 gives
            // 1500 / 25 = 60 ms per step.
            next_sleep = (newLedEffectConfig.Speed / 2) / iTotal;

            int tmp_sp_level = sp_level;
            // sp_level is held to 0..5 so that it can index the six-entry table.
            if (sp_level >= 6)
            {
                tmp_sp_level = 5;
            }
            else if (sp_level < 0)
            {
                tmp_sp_level = 0;
            }
            // The pause held at each end of a ramp. With a Speed of 3000 it is 1500 - 300 = 1200
            // ms; when the result is 0 or less, no pause is taken.
            NoNAC2_sleep = (newLedEffectConfig.Speed / 2) - sp_DDR[tmp_sp_level];

            // Shows the original colour once, before the first dimming ramp starts.
            EneNativeMethods.AACDDR_SetMode(1, color.R, color.G, color.B, 0, newLedEffectConfig.Brightness);
            if (NoNAC2_sleep > 0)
            {
                Thread.Sleep(NoNAC2_sleep);
            }

            while (true)
            {

                if (TurnLarge)
                {
                    // Dims in 25 steps of 0.02: lightness goes 0.48, 0.46 and so on down to about
                    // 0.
                    for (Index = iTotal - 1; Index > -1; Index--)
                    {
                        initl -= div;
                        color = ColorUtil.HSL2RGB(h, s, initl);

                        EneNativeMethods.AACDDR_SetMode(1, color.R, color.G, color.B, 0, newLedEffectConfig.Brightness);
                        System.Threading.Thread.Sleep(next_sleep);
                    }
                    TurnLarge = false;
                    if (NoNAC2_sleep > 0)
                    {
                        Thread.Sleep(NoNAC2_sleep);
                    }
                }
                else
                {
                    // Brightens in the same 25 steps back to about 0.5. Direction then flips, so
                    // the ramps alternate for as long as the thread runs.
                    for (Index = 1; Index < iTotal + 1; Index++)
                    {
                        initl += div;
                        color = ColorUtil.HSL2RGB(h, s, initl);

                        EneNativeMethods.AACDDR_SetMode(1, color.R, color.G, color.B, 0, newLedEffectConfig.Brightness);
                        System.Threading.Thread.Sleep(next_sleep);
                    }
                    TurnLarge = true;
                    if (NoNAC2_sleep > 0)
                    {
                        Thread.Sleep(NoNAC2_sleep);
                    }
                }
            }
        }

        /// <summary>
        /// Endless flash loop. A timing row chosen by sp_level gives an on time, an on-plus-off
        /// time and a full period; double flash runs the on/off pair twice in each period.
        /// </summary>
        private void EneModeLedEffFlashThd(UleLedEffectConfig newLedEffectConfig)
        {
            int sleep1, sleep2, sleep3, sleep4, sleep5;
            int i = 0;
            sleep1 = 0;
            sleep2 = 0;
            sleep3 = 0;
            sleep4 = 0;
            sleep5 = 0;

            // The number of on/off pulses in each period: 1 for flash and 2 for double flash.
            int DoubleSleep = 1;

            if (!IsDoubleFlash)
            {
                DoubleSleep = 1;
                // sp_level picks the timing row, held within the rows of the table.
                int row = Math.Max(0, Math.Min(sp_level, LEDTiming.DDR_FlashTiming.GetLength(0) - 1));
                sleep1 = LEDTiming.DDR_FlashTiming[row, 0];
                sleep2 = LEDTiming.DDR_FlashTiming[row, 1];
                sleep3 = LEDTiming.DDR_FlashTiming[row, 2];
            }
            else
            {
                DoubleSleep = 2;
                int row = Math.Max(0, Math.Min(sp_level, LEDTiming.DDR_DFlashTiming.GetLength(0) - 1));
                sleep1 = LEDTiming.DDR_DFlashTiming[row, 0];
                sleep2 = LEDTiming.DDR_DFlashTiming[row, 1];
                sleep3 = LEDTiming.DDR_DFlashTiming[row, 2];
            }
            // For example, a row of 100, 300 and 1000 gives 100 ms on and 200 ms off. The rest
            // wait is then 700 ms for one pulse, or 1000 - 600 = 400 ms for two.
            sleep4 = sleep2 - sleep1;
            sleep5 = sleep3 - (sleep2 * DoubleSleep);

            while (true)
            {
                    // Each pulse writes the configured colour as mode 1, then writes mode 0 with
                    // zero colour to turn the LEDs off.
                    for (i = 0; i < DoubleSleep; i++)
                    {

                        EneNativeMethods.AACDDR_SetMode(1, 
                                newLedEffectConfig.LedColor.Red,
                                newLedEffectConfig.LedColor.Green,
                                newLedEffectConfig.LedColor.Blue,
                                0,
                                newLedEffectConfig.Brightness);
                        System.Threading.Thread.Sleep(sleep1);
                        EneNativeMethods.AACDDR_SetMode(0, 0, 0, 0, 0, newLedEffectConfig.Brightness); // 0:mode, 0:R, 0:G, 0:B, 0:speed
                        System.Threading.Thread.Sleep(sleep4);
                    }
                    // The rest wait is skipped when the pulses already fill or exceed the period.
                    if (sleep5 > 0)
                    {
                        System.Threading.Thread.Sleep(sleep5);
                    }
            }
        }

        /// <summary>
        /// Endless colour-cycle loop. It asks an HSLObject for successive colours, writes each in
        /// the channel order that suits gCurDDRType, and advances a 0..360 counter whose step size
        /// grows after 135.
        /// </summary>
        private void EneModeLedEffAutoThd(UleLedEffectConfig newLedEffectConfig)
        {
            int step = 0, upbound = 0, sleep = 100;
            int m = 0, times = 0;
            int tmp_speed = 0;
            bool blueChannel = false;
            Color rgbColor_n;

            // Speed 2–3 gives step 3, speed 4–5 gives step 5, and any other value gives step 1.
            switch (newLedEffectConfig.Speed)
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

            // Negative speeds index row 0. Larger values are used as given.
            tmp_speed = newLedEffectConfig.Speed;
            if(tmp_speed < 0)
            {
                tmp_speed = 0;
            }
            upbound = 30 / step;
            // The row's cycle time is spread over 30 / step writes. For example, step 3 gives 10
            // writes, so each sleep is a tenth of that time.
            sleep = LEDTiming.Mem_CycleTiming[tmp_speed, 0] / upbound;
            times = 0;

            HSLObject hslObj = new HSLObject();

            // The colour generator starts at position 0 with the configured brightness and step.
            hslObj.Init_Obj(0, (uint)newLedEffectConfig.Brightness, step);

            while (true)
            {
                m = hslObj.GetColor().ToArgb();
                
                // Rebuilds the colour from its packed bytes: alpha from the top byte, then red,
                // green and blue.
                rgbColor_n = Color.FromArgb((byte)(m >> 24), (byte)(m >> 16), (byte)(m >> 8), (byte)m);

                // Types in this list take the colour as R,G,B. Every other type, including any not
                // listed, gets green and blue swapped in the call below.
                if (gCurDDRType == EneDDRType.UNKNOWN_DDR || 
                    gCurDDRType == EneDDRType.KLEVV_DDR ||
                    gCurDDRType == EneDDRType.APACER_DDR ||
                    gCurDDRType == EneDDRType.GEIL_2_DDR ||
                    gCurDDRType == EneDDRType.ANACOMDA_DDR ||
                    gCurDDRType == EneDDRType.POWERX_DDR ||
                    gCurDDRType == EneDDRType.TIGO_DDR ||
                    gCurDDRType == EneDDRType.TEAMGROUP_DDR ||
                    gCurDDRType == EneDDRType.ADATA_DDR ||
                    gCurDDRType == EneDDRType.KING_MAX_DDR ||
                    gCurDDRType == EneDDRType.KIMTIGO_DDR ||
                    gCurDDRType == EneDDRType.OLOY_DDR ||
                    gCurDDRType == EneDDRType.GLOWAY_DDR ||
                    gCurDDRType == EneDDRType.RAMSTA_DDR ||

                    gCurDDRType == EneDDRType.V_COLOR_DDR ||
                    gCurDDRType == EneDDRType.THERMALTAKE_DDR ||
                    gCurDDRType == EneDDRType.MAXSUN_DDR ||
                    gCurDDRType == EneDDRType.TECLAST_DDR ||
                    gCurDDRType == EneDDRType.HP_DDR ||
                    gCurDDRType == EneDDRType.GALAX_OC_DDR ||
                    gCurDDRType == EneDDRType.GOLDKEY_DDR ||
                    gCurDDRType == EneDDRType.ASINT_DDR ||
                    gCurDDRType == EneDDRType.OCPC_DDR ||
                    gCurDDRType == EneDDRType.ANTEC_DDR ||
                    gCurDDRType == EneDDRType.THUNDEROBOT_DDR||
                    gCurDDRType == EneDDRType.PNY_DDR ||
                    gCurDDRType == EneDDRType.CVN_DDR ||
                    gCurDDRType == EneDDRType.DATO_DDR ||
                    gCurDDRType == EneDDRType.EUDAR_DDR ||
                    gCurDDRType == EneDDRType.LEXAR_DDR ||
                    gCurDDRType == EneDDRType.ACER_DDR ||
                    gCurDDRType == EneDDRType.NORRANO_DDR ||
                    gCurDDRType == EneDDRType.ASTRA_GEAR_DDR ||
                    gCurDDRType == EneDDRType.MUSHKIN_DDR ||
                    gCurDDRType == EneDDRType.GOODRAM_DDR ||
                    gCurDDRType == EneDDRType.NETAC_DDR ||
                    gCurDDRType == EneDDRType.LENOVO_DDR ||
                    gCurDDRType == EneDDRType.KINGBANK_DDR || 
                    gCurDDRType == EneDDRType.TIMETEC_DDR ||
                    gCurDDRType == EneDDRType.PATRIOT_DDR ||
                    gCurDDRType == EneDDRType.BALLISTIX_DDR
                    )
                {
                    blueChannel = true;
                }
                else
                {
                    blueChannel = false;
                }

                // A failing write is logged and the loop carries on with the next colour.
                try
                {
                    if(blueChannel == true)
                    {
                        EneNativeMethods.AACDDR_SetMode(1, rgbColor_n.R, rgbColor_n.G, rgbColor_n.B, 0, newLedEffectConfig.Brightness);
                    }
                    else
                    {
                        EneNativeMethods.AACDDR_SetMode(1, rgbColor_n.R, rgbColor_n.B, rgbColor_n.G, 0, newLedEffectConfig.Brightness);
                    }
                }
                catch (Exception e)
                {
                    LogFile.wrLog("[Exception]:" + e.Message, true);
                }
                // When the counter is a multiple of 30, including the first pass at 0, the thread
                // only yields instead of sleeping.
                if (times % 30 != 0)
                {
                    System.Threading.Thread.Sleep(sleep);
                }
                else
                {
                    System.Threading.Thread.Sleep(0);
                }

                {
                    int a, b;
                    // Below 135 the counter advances by step. From 135 on it advances by step plus
                    // 2, 4 or 5, so step 1, 3 or 5 becomes 3, 7 or 10.
                    a = 135;

                    if (times < a)
                    {
                        b = step;
                    }
                    else
                    {
                        int step2 = 0;
                        if (step == 1)
                        {
                            step2 = 2;
                        }
                        else if (step == 3)
                        {
                            step2 = 4;
                        }
                        else if (step == 5)
                        {
                            step2 = 5;
                        }
                        b = step + step2;

                    }

                    // Once past 360 the counter wraps to 0, and the small steps resume.
                    times = times + b;
                    if (times > 360)
                    {
                        times = 0;
                    }
                    // Steps of 1, 3 and 5 all divide 135, so the counter lands exactly on 135 and
                    // the next move reaches 135 + b. For example, step 3 reaches 142, and the
                    // generator is re-initialised at 143 with step 7.
                    if ((times == (a + b)))
                    {
                        hslObj.Init_Obj(a + b + 1, (uint)newLedEffectConfig.Brightness, b);
                    }
                }
            }
        }

        /// <summary>
        /// One native write in mode 5 with the configured colour and brightness. No loop follows.
        /// </summary>
        private void EneModeLedEffWaveThd(UleLedEffectConfig newLedEffectConfig)
        {
            EneNativeMethods.AACDDR_SetMode(5, newLedEffectConfig.LedColor.Red, newLedEffectConfig.LedColor.Green, newLedEffectConfig.LedColor.Blue, 0, newLedEffectConfig.Brightness);
        }

        /// <summary>
        /// Calls the native synchronise routine every 10 seconds, 10 × 1000 ms, until the thread is
        /// aborted.
        /// </summary>
        private void EneModeSynchronizeThd()
        {
            while (true)
            {
                EneNativeMethods.AACDDR_Synchronize();

                System.Threading.Thread.Sleep(10 * 1000);
            }
        }

        /// <summary>
        /// A copy of the colours last passed to SetSingleLedEffect. The single-DIMM helpers pin it
        /// as an ARGB int array on each use.
        /// </summary>
        List<Color> gColorArray { get; set; }

        /// <summary>
        /// The DIMM index for the single-DIMM helpers. It is -1 until SetSingleLedEffect runs after
        /// the SPD constructor.
        /// </summary>
        int gSingleDimmIdx { get; set; }

        /// <summary>
        /// Makes one mode 1 write to gSingleDimmIdx with the stored colours and the configured
        /// speed and brightness. It has no loop.
        /// </summary>
        private void EneModeSingleLedEffBreathThd(UleLedEffectConfig newLedEffectConfig)
        {
            double tmp;

            tmp = newLedEffectConfig.Brightness;
            double zz = newLedEffectConfig.Speed;
            // Pinned only for the single native call and freed right after it.
            GCHandle colorHandle = GCHandle.Alloc(gColorArray.Select(c => c.ToArgb()).ToArray(), GCHandleType.Pinned);
            IntPtr ptr = colorHandle.AddrOfPinnedObject();
            EneNativeMethods.AACDDR_SetSingleMode(1,
                    gSingleDimmIdx, 
                    ptr,
                    (int)zz,
                    (int)tmp);
            colorHandle.Free();
        }

        /// <summary>
        /// Same timing as EneModeLedEffFlashThd. The on phase writes the stored colours to
        /// gSingleDimmIdx, but the off phase uses AACDDR_SetMode, which takes no DIMM index.
        /// </summary>
        private void EneModeSingleLedEffFlashThd(UleLedEffectConfig newLedEffectConfig)
        {
            int sleep1, sleep2, sleep3, sleep4, sleep5;
            int i = 0;
            sleep1 = 0;
            sleep2 = 0;
            sleep3 = 0;
            sleep4 = 0;
            sleep5 = 0;

            int DoubleSleep = 1;

            if (!IsDoubleFlash)
            {
                DoubleSleep = 1;
                int row = Math.Max(0, Math.Min(sp_level, LEDTiming.DDR_FlashTiming.GetLength(0) - 1));
                sleep1 = LEDTiming.DDR_FlashTiming[row, 0];
                sleep2 = LEDTiming.DDR_FlashTiming[row, 1];
                sleep3 = LEDTiming.DDR_FlashTiming[row, 2];
            }
            else
            {
                DoubleSleep = 2;
                int row = Math.Max(0, Math.Min(sp_level, LEDTiming.DDR_DFlashTiming.GetLength(0) - 1));
                sleep1 = LEDTiming.DDR_DFlashTiming[row, 0];
                sleep2 = LEDTiming.DDR_DFlashTiming[row, 1];
                sleep3 = LEDTiming.DDR_DFlashTiming[row, 2];
            }
            sleep4 = sleep2 - sleep1;
            sleep5 = sleep3 - (sleep2 * DoubleSleep);

            while (true)
            {
                for (i = 0; i < DoubleSleep; i++)
                {
                    // The colours are pinned afresh on each pulse and freed before the sleep, so
                    // nothing stays pinned between writes.
                    GCHandle colorHandle = GCHandle.Alloc(gColorArray.Select(c => c.ToArgb()).ToArray(), GCHandleType.Pinned);
                    IntPtr ptr = colorHandle.AddrOfPinnedObject();
                    EneNativeMethods.AACDDR_SetSingleMode(1,
                                            gSingleDimmIdx,
                                            ptr,
                                            0,
                                            newLedEffectConfig.Brightness);
                    colorHandle.Free();
                    System.Threading.Thread.Sleep(sleep1);
                    EneNativeMethods.AACDDR_SetMode(0, 0, 0, 0, 0, newLedEffectConfig.Brightness); // 0:mode, 0:R, 0:G, 0:B, 0:speed
                    System.Threading.Thread.Sleep(sleep4);
                }
                if (sleep5 > 0)
                {
                    System.Threading.Thread.Sleep(sleep5);
                }
            }
        }

        /// <summary>
        /// Same counter and generator logic as EneModeLedEffAutoThd, but the writes go through
        /// AACDDR_SetMode to all modules. Here Speed is used as the table index without raising
        /// negatives to 0.
        /// </summary>
        private void EneModeSingleLedEffAutoThd(UleLedEffectConfig newLedEffectConfig)
        {
            int step = 0, upbound = 0, sleep = 100;
            int m = 0, times = 0;
            int tmp_speed = 0;
            Color rgbColor_n;

            switch (newLedEffectConfig.Speed)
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

            tmp_speed = newLedEffectConfig.Speed;

            upbound = 30 / step;
            sleep = LEDTiming.Mem_CycleTiming[tmp_speed, 0] / upbound;
            times = 0;

            HSLObject hslObj = new HSLObject();

            hslObj.Init_Obj(0, (uint)newLedEffectConfig.Brightness, step);

            while (true)
            {
                m = hslObj.GetColor().ToArgb();

                rgbColor_n = Color.FromArgb((byte)(m >> 24), (byte)(m >> 16), (byte)(m >> 8), (byte)m);

                // A shorter type list than in EneModeLedEffAutoThd. Types not listed here get
                // green and blue swapped.
                if (gCurDDRType == EneDDRType.UNKNOWN_DDR ||
                    gCurDDRType == EneDDRType.KLEVV_DDR ||
                    gCurDDRType == EneDDRType.APACER_DDR ||
                    gCurDDRType == EneDDRType.GEIL_2_DDR ||
                    gCurDDRType == EneDDRType.ANACOMDA_DDR ||
                    gCurDDRType == EneDDRType.POWERX_DDR ||
                    gCurDDRType == EneDDRType.TIGO_DDR ||
                    gCurDDRType == EneDDRType.TEAMGROUP_DDR ||
                    gCurDDRType == EneDDRType.ADATA_DDR ||
                    gCurDDRType == EneDDRType.KING_MAX_DDR ||
                    gCurDDRType == EneDDRType.KIMTIGO_DDR ||
                    gCurDDRType == EneDDRType.OLOY_DDR ||
                    gCurDDRType == EneDDRType.GLOWAY_DDR ||
                    gCurDDRType == EneDDRType.RAMSTA_DDR ||

                    gCurDDRType == EneDDRType.V_COLOR_DDR ||
                    gCurDDRType == EneDDRType.THERMALTAKE_DDR ||
                    gCurDDRType == EneDDRType.MAXSUN_DDR ||
                    gCurDDRType == EneDDRType.TECLAST_DDR ||
                    gCurDDRType == EneDDRType.HP_DDR ||
                    gCurDDRType == EneDDRType.GALAX_OC_DDR ||
                    gCurDDRType == EneDDRType.GOLDKEY_DDR ||
                    gCurDDRType == EneDDRType.ASINT_DDR ||
                    gCurDDRType == EneDDRType.OCPC_DDR ||
                    gCurDDRType == EneDDRType.ANTEC_DDR ||
                    gCurDDRType == EneDDRType.THUNDEROBOT_DDR
                    )
                {
                    EneNativeMethods.AACDDR_SetMode(1, rgbColor_n.R, rgbColor_n.G, rgbColor_n.B, 0, newLedEffectConfig.Brightness);
                }
                else
                {
                    EneNativeMethods.AACDDR_SetMode(1, rgbColor_n.R, rgbColor_n.B, rgbColor_n.G, 0, newLedEffectConfig.Brightness);
                }

                // On multiples of 30, including 0, the thread only yields instead of sleeping.
                if (times % 30 != 0)
                {
                    System.Threading.Thread.Sleep(sleep);
                }
                else
                {
                    System.Threading.Thread.Sleep(0);
                }

                {
                    int a, b;
                    a = 135;

                    if (times < a)
                    {
                        b = step;
                    }
                    else
                    {
                        int step2 = 0;
                        if (step == 1)
                        {
                            step2 = 2;
                        }
                        else if (step == 3)
                        {
                            step2 = 4;
                        }
                        else if (step == 5)
                        {
                            step2 = 5;
                        }
                        b = step + step2;

                    }


                    times = times + b;
                    if (times > 360)
                    {
                        times = 0;
                    }
                    // Re-initialises the generator at 135 + b + 1 with the larger step, as in the
                    // all-module version.
                    if ((times == (a + b)))
                    {
                        hslObj.Init_Obj(a + b + 1, (uint)newLedEffectConfig.Brightness, b);
                    }
                }
            }
        }

        /// <summary>
        /// One mode 5 write of the stored colours to gSingleDimmIdx. The array is pinned only for
        /// that call.
        /// </summary>
        private void EneModeSingleLedEffWaveThd(UleLedEffectConfig newLedEffectConfig)
        {
            GCHandle colorHandle = GCHandle.Alloc(gColorArray.Select(c => c.ToArgb()).ToArray(), GCHandleType.Pinned);
            IntPtr ptr = colorHandle.AddrOfPinnedObject();
            EneNativeMethods.AACDDR_SetSingleMode(5,
                            gSingleDimmIdx,
                            ptr,
                            0,
                           newLedEffectConfig.Brightness);
            colorHandle.Free();
        }

        /// <summary>
        /// Aborts the animation thread only while it is alive. A thread that has already finished
        /// stays referenced in gModeLedEffThd.
        /// </summary>
        private void StopLedEffectThread()
        {
            if ((gModeLedEffThd != null)
            && (gModeLedEffThd.IsAlive == true))
            {
                gModeLedEffThd.Abort();
                gModeLedEffThd = null;
            }
        }

        /// <summary>
        /// Aborts the sync loop and clears the field, so that SetSynchronize can start a new one.
        /// </summary>
        private void StopSyncEffThread()
        {
            if ((gModeSyncEffThd != null)
            && (gModeSyncEffThd.IsAlive == true))
            {
                gModeSyncEffThd.Abort();
                gModeSyncEffThd = null;
            }
        }
    } // class EneMemoryDevice
} // namespace Norrano.ULightingEffects.Devices.ENE.MemoryModule
