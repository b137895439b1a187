/*
 * Drives the RGB lighting of Kingston DDR5 memory modules by writing registers on MCUs reached
 * over the SMBus. The constructor first checks the SPD dump for a matching module. InitIxtelioMode
 * then detects the MCU slave addresses and writes the initial register set. SetLedEffect maps a
 * generic effect to a Kingston mode and sends its register writes between StartSetCmd and
 * SetCmdDone. Every write goes through SMbusCommand, which repeats it on each detected MCU using
 * either the Skx or the plain MCU bus call, chosen by bIsSkxCpu. Cached values such as curMode,
 * bCurrBright, bCurrSpeed and the current colour let the setters skip writes whose value has not
 * changed.
 */
using System;
using System.Collections.Generic;
using Norrano.ULightingEffects.LED_V4;
using Norrano.ULightingEffects.Metadata.SPD;
using Norrano.ULightingEffects.Utilities;
using System.Threading;
using Norrano.Processor;
using System.Drawing;

namespace Norrano.ULightingEffects.Devices.Kingston.MemoryModule
{
    /// <summary>
    /// SetLedEffect and DarkOff both test IsSupported before touching the bus, so a module that
    /// failed detection is never written to.
    /// </summary>
    public class KingstonMemoryDeviceV5:IUleDevice
    {
        #region  -- Create my instance --

        /// <summary>
        /// Seeds the caches with speed 6, colour 128/128/128, brightness 7 and mode Unknown before
        /// any bus access. If either the SPD check or the bus initialisation fails, the object ends
        /// with Vendor Unknown and IsSupported false.
        /// </summary>
        public KingstonMemoryDeviceV5(MemorySPDDumpFile spdDumpInfos,
            UleMcuTypes mom,
            uint uMcuOnMBFwVer,
            bool _bIsSkx)
        {
            // When IsSupported is false this stays at success, so the failure branch below is
            // reached through the IsSupported test alone.
            uint uiRet = SystemStatusCode.IXTELIO_SUCCESS;

            bIsSkxCpu = false;
            bCurrSpeed = 6;
            bCurrColorR = 128;
            bCurrColorG = 128;
            bCurrColorB = 128;
            pNull = 0;
            curMode = KingstonLedModeV5.Unknown;
            bCurrBright = 7;
            bCurrNumOfColors = 0;
            IsSupported = false;
            // Selects the bus path for every later write, including the detection run inside
            // InitIxtelioMode, so it has to be set before that call.
            bIsSkxCpu = _bIsSkx;
            bIsFirstTime = true;

            // The SMBus library is initialised before any probe or register write below.
            InvkSMBCtrl.LibInitial();

            // Starts empty; the first start command inside InitIxtelioMode finds it empty and
            // fills it through DetectSMbusDevice.
            mArrayMcuSAddressInfos = new List<KingstonMcuSAddrInfos>();

            IsSupported = IsKingsLedRamModule(spdDumpInfos);

            // Init runs only when the SPD check passed, so the bus is probed only for a module
            // match.
            if (IsSupported) uiRet = InitIxtelioMode();
            // Only a matching SPD and a fully successful register initialisation mark the object
            // as Kingston DDR5 memory.
            if (IsSupported && uiRet == SystemStatusCode.IXTELIO_SUCCESS)
            {
                Vendor = UleMemDeviceVendor.Kingston_D5;
                Type = UleDeviceTypes.MemoryModule;
                Manufacturer = "Kingston_D5 DDR";
                return;
            }

            // Reached when the SPD did not match or initialisation failed. IsSupported is cleared
            // so that later calls return early.
            Vendor = UleMemDeviceVendor.Unknown;
            IsSupported = false;
        }

        public bool IsSupported { get; set; }
        public UleMemDeviceVendor Vendor { get; set; }
        public UleDeviceTypes Type { get; set; }
        public string Manufacturer { get; set; }

        #endregion

        #region -- IUle Object functions --
        /// <summary>
        /// A value of -1 for newColor, newSpeed or newBrightness skips the writes that depend on
        /// it. The status written to the brightness, speed and colour registers depends on the
        /// Kingston mode chosen. It returns 4317 when the device is unsupported and the first
        /// failing status of the start command or of a Static step. In every other case it returns
        /// the status of SetCmdDone.
        /// </summary>
        public uint SetLedEffect(UleLightingEffectModes effectMode,
            int newColor,
            int newBrightness,
            int newSpeed)
        {
            uint uiRet = SystemStatusCode.IXTELIO_SUCCESS;
            KingstonLedModeV5 kSCurrMode = KingstonLedModeV5.Unknown;
            // newColor is a packed ARGB int, and only R, G and B are sent. For example, 0x00FF8000
            // gives R=255, G=128, B=0. The value is decoded even for -1, but it is only written
            // when newColor is not -1.
            Color cRGB = Color.FromArgb(newColor);

            if (IsSupported == false)
            {
                LogFile.wrLog("KingstonRamLedObject.SetPattern() - bCanControl is false.", true);
                return 4317;
            }

            kSCurrMode = ConvertToKingston_LedMode(effectMode);
            LogFile.wrLog("KingstonRamLedObject SetLedEffect is Entry.", true);

            #region SetStart
            // Every register write below is sent between this start command and SetCmdDone. A
            // failure here returns before any LED register is touched.
            uiRet = StartSetCmd();
            if (uiRet != SystemStatusCode.IXTELIO_SUCCESS)
            {
                LogFile.wrLog("KingstonRamLedObject.StartSetCmd is false.", true);
                return uiRet;
            }

            Thread.Sleep(10);
            #endregion


            switch (kSCurrMode)
            {
                #region Off
                // set_mode(Off) only records Off in curMode without a bus write. set_bright(0)
                // then goes through its Off case and writes 0 to register 0x20, unless the cached
                // level is already 0.
                case KingstonLedModeV5.Off:
                    set_mode(KingstonLedModeV5.Off);
                    uiRet = set_bright(0);
                    
                    break;
                #endregion

                #region Static
                case KingstonLedModeV5.Static:
                    LogFile.wrLog("KingstonRamLedObject.Static is Entry.", true);
                    // With newColor -1 the mode register is left as it was, and only the
                    // brightness can change.
                    if (newColor != -1)
                    {
                        uiRet = set_mode(kSCurrMode);
                        if (uiRet != SystemStatusCode.IXTELIO_SUCCESS)
                        {
                            LogFile.wrLog("KingstonRamLedObject.Static set_mode is false.", true);
                            return uiRet;
                        }
                    }


                    // The colour count is written as 1 whether or not a colour was given.
                    set_number_of_colors(0x01);


                    if (newColor != -1)
                    {
                        // set_color writes only in Static, Breath and Flash. set_mode has just set
                        // curMode to Static, so the write is sent.
                        uiRet = set_color(cRGB.R, cRGB.G, cRGB.B);
                        if (uiRet != SystemStatusCode.IXTELIO_SUCCESS)
                        {
                            LogFile.wrLog("KingstonRamLedObject.Static set_color set_mode is false.", true);
                            return uiRet;
                        }
                    }



                    if (newBrightness != -1)
                    {
                        uiRet = set_bright(newBrightness);
                        if (uiRet != SystemStatusCode.IXTELIO_SUCCESS)
                        {
                            LogFile.wrLog("KingstonRamLedObject.Static set_bright set_mode is false.", true);
                            return uiRet;
                        }
                    }

                    break;
                #endregion

                #region Rainbow
                // As in Static, the mode is only changed when a colour value is passed.
                case KingstonLedModeV5.Rainbow:

                    if (newColor != -1)
                    {
                        uiRet = set_mode(kSCurrMode);

                    }

                    if (newSpeed != -1)
                    {
                        uiRet = set_speed(newSpeed);

                    }

                    // The requested level is raised by one before it is stored. For example, 3
                    // becomes 4 and is sent as 40.
                    if (newBrightness != -1)
                    {
                        newBrightness = newBrightness + 1;
                        uiRet = set_bright(newBrightness);

                    }

                    break;
                #endregion

                #region Breath
                // Here speed and brightness reach the module through the breath tables in
                // SetBreathModeCmds. Afterwards the generic speed register gets 0 and brightness
                // gets the fixed level 8, which is sent as 80.
                case KingstonLedModeV5.Breath:

                    if (newColor != -1)
                    {
                        uiRet = set_mode(kSCurrMode);
                    }

                    if (newColor != -1)
                    {
                        uiRet = set_color(cRGB.R, cRGB.G, cRGB.B);
                    }

                    // Both values are needed because SetBreathModeCmds uses them as row indexes
                    // into two tables.
                    if (newSpeed != -1 && newBrightness != -1)
                    {
                        uiRet = SetBreathModeCmds(kSCurrMode, newSpeed, newBrightness);
                    }

                    // In Breath mode set_speed writes 0 to register 0x0E, unless the cached speed
                    // is already 0.
                    uiRet = set_speed(0);

                    if (newBrightness != -1)
                    {
                        uiRet = set_bright(8);
                    }
                    break;
                #endregion

                #region Dynamic
                // The mode is written unconditionally here, but set_mode still skips the bus write
                // if Dynamic is already current.
                case KingstonLedModeV5.Dynamic:

                    uiRet = set_mode(kSCurrMode);

                    // SetColorCycleModeCmds uses only the speed, yet it runs only when a
                    // brightness is given as well.
                    if (newSpeed != -1 && newBrightness != -1)
                    {
                        uiRet = SetColorCycleModeCmds(kSCurrMode, newSpeed);
                    }

                    if (newBrightness != -1)
                    {
                        uiRet = set_bright(8);
                    }
                    break;
                #endregion

                #region Flash
                // set_mode sends 0x03 to register 0x09 for Flash instead of the enum's value.
                case KingstonLedModeV5.Flash:

                    if (newColor != -1) uiRet = set_mode(kSCurrMode);

                    // This runs after set_mode so that curMode is already Flash, which makes
                    // set_speed write 0.
                    uiRet = set_speed(0);

                    if (newColor != -1) uiRet = set_color(cRGB.R, cRGB.G, cRGB.B);

                    if (newSpeed != -1 && newBrightness != -1)
                    {
                        uiRet = SetFlashModeCmds(kSCurrMode, newSpeed, newBrightness);
                    }

                    if (newBrightness != -1)
                    {
                        uiRet = set_bright(8);
                    }

                    break;
                #endregion

                #region Rhythm
                // ConvertToKingston_LedMode never yields Rhythm, so this branch writes nothing and
                // only the done command follows.
                case KingstonLedModeV5.Rhythm:

                    break;
                    #endregion
            }             //end of switch

            Thread.Sleep(2);

            #region Set CommandDone
            // Sent after every branch, including Off and Rhythm. Its status replaces whatever the
            // branch left in uiRet.
            uiRet = SetCmdDone();
            if (uiRet != SystemStatusCode.IXTELIO_SUCCESS)
            {
                LogFile.wrLog("KingstonRamLedObject.SetCmdDone is false.", true);
                return uiRet;
            }
            #endregion

            return uiRet;
        }
        public void Reset()
        {

        }
        #endregion

        #region  -- IDevice --
        /// <summary>
        /// Unlike SetLedEffect, this returns success rather than 4317 for an unsupported device.
        /// </summary>
        public uint DarkOff()
        {
            uint uiRet = SystemStatusCode.IXTELIO_SUCCESS;

            if (IsSupported == false)
            {
                LogFile.wrLog("Kingston.TurnOff() - bCanControl is false.", true);
                return uiRet;
            }

            // The Off branch uses only the mode. The 0 colour, 0 brightness and -1 speed do not
            // change what is written.
            uiRet = SetLedEffect(UleLightingEffectModes.Off, 0, 0, -1);

            return uiRet;
        }
        #endregion

        #region -- Utility -- 
        private bool bIsSkxCpu { get; set; }
        private uint MbMcuFwVer { get; set; }
        private ushort ksSpeed { get; set; }             //Kingston speed value (1-6)
        private KingstonLedModeV5 curMode { get; set; }               //Current mode
        private byte bCurrColorR { get; set; }                   //Current color R value (0-255)
        private byte bCurrColorG { get; set; }                   //Current color G value (0-255)
        private byte bCurrColorB { get; set; }                   //Current color B value (0-255)
        /// <summary>
        /// Holds the level passed to set_bright. The byte written to the module is ten times this
        /// value.
        /// </summary>
        private byte bCurrBright { get; set; } //Current brightness value (0-255, defalt 7)
        private int bCurrSpeed { get; set; }                    //Current speed value (0-6, deifalt 6)
        private byte bCurrNumOfColors { get; set; }              //Current number of colors (0-7, default 7)
        /// <summary>
        /// Passed by ref as the data slot to each InvkSMBCtrl call in this class.
        /// </summary>
        private byte pNull=0;
        /// <summary>
        /// Set true by the constructor and by every successful mode change. While it is true,
        /// set_color writes all three channels and then clears it.
        /// </summary>
        private bool bIsFirstTime { get; set; }                 //Is a first time setting to MCU

        /// <summary>
        /// Detected MCU slave addresses in probe order. Each SMbusCommand write is repeated across
        /// all of them in this order.
        /// </summary>
        private List<KingstonMcuSAddrInfos> mArrayMcuSAddressInfos { get; set; }

        /// <summary>
        /// Every SPD entry must report manufacturer KINGSTON, ignoring case and surrounding spaces.
        /// One mismatch returns false before the byte check runs. An empty SPD list passes this
        /// loop, but ChkSpdCondition then returns false. Any exception, such as a null Manufacture
        /// string, is logged and gives false.
        /// </summary>
        private bool IsKingsLedRamModule(MemorySPDDumpFile spdDumpInfos)
        {
            bool bRet = true;

            if (spdDumpInfos == null) return false;

            try
            {
                foreach (var memorySpd in spdDumpInfos.SPDInfos)
                {
                    if (memorySpd.Manufacture.ToUpper().Trim() != "KINGSTON")
                    {
                        return false;
                    }
                }

                bRet = ChkSpdCondition(spdDumpInfos);
            }
            catch (Exception ex)
            {
                bRet = false;
                LogFile.wrLog("Kingston.IsKingsLedRamModule get exception:" + ex.Message, true);
            }
            return bRet;
        }

        /// <summary>
        /// Every entry's X243/X244 pair must be one of five accepted pairs. For example, (0x02,
        /// 0x12) passes and (0x02, 0x11) fails. The first failing entry ends the loop with false,
        /// and an empty list also yields false.
        /// </summary>
        private bool ChkSpdCondition(MemorySPDDumpFile spdDumpInfos)
        {
            bool bRet = false;

            if (spdDumpInfos == null) return bRet;

            try
            {
                foreach (MemorySPDInfo memorySpd in spdDumpInfos.SPDInfos)
                {
                    if ((memorySpd.X243 == 0x00 && memorySpd.X244 == 0x11)
                        || (memorySpd.X243 == 0x01 && memorySpd.X244 == 0x10)
                        || (memorySpd.X243 == 0x02 && memorySpd.X244 == 0x12)
                        || (memorySpd.X243 == 0x03 && memorySpd.X244 == 0x12)
                        || (memorySpd.X243 == 0x04 && memorySpd.X244 == 0x12))
                    {
                        bRet = true;
                    }
                    else
                    {
                        bRet = false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                bRet = false;
                LogFile.wrLog("Kingston.ChkSpdCondition get exception:" + ex.Message, true);
            }
            return bRet;
        }
        /// <summary>
        /// DFlash and all unlisted values fall back to Static. Off, Static, Breath, Dynamic,
        /// Rainbow and Flash are the only results.
        /// </summary>
        private KingstonLedModeV5 ConvertToKingston_LedMode(UleLightingEffectModes iPattern)
        {
            switch (iPattern)
            {
                case UleLightingEffectModes.Off:
                    return KingstonLedModeV5.Off;
                case UleLightingEffectModes.Still:
                    return KingstonLedModeV5.Static;
                case UleLightingEffectModes.Breath:
                    return KingstonLedModeV5.Breath;
                case UleLightingEffectModes.Cycle:
                    return KingstonLedModeV5.Dynamic;
                case UleLightingEffectModes.Rainbow:
                    return KingstonLedModeV5.Rainbow;
                case UleLightingEffectModes.Flash:
                    return KingstonLedModeV5.Flash;
                case UleLightingEffectModes.DFlash:
                    return KingstonLedModeV5.Static;
                default:
                    return KingstonLedModeV5.Static;
            }
        }
        /// <summary>
        /// Splits a 16-bit value: 0x1234 gives 0x12 here and 0x34 from GetLSB.
        /// </summary>
        private byte GetMSB(ushort uVal)
        {
            return ((byte)(uVal >> 8));
        }
        private byte GetLSB(ushort uVal)
        {
            return ((byte)(uVal));
        }
        #endregion

        #region  -- Basic Utility --
        /// <summary>
        /// Writes the initial register set inside one start/done bracket, in this order: register
        /// 11, the 21 cycle colour bytes, register 13, then register 0x27. The first failing write
        /// returns its status. Otherwise the result is the status of the register 0x27 write.
        /// </summary>
        private uint InitIxtelioMode()
        {
            uint retVal = SystemStatusCode.IXTELIO_SUCCESS;
            byte regOffset = 0x08;
            byte regVal = 0;

            if (mArrayMcuSAddressInfos == null) return retVal;

            #region start setting

            // With no MCU known yet, this start command runs detection. It fails when no address
            // answers, so the steps below always have at least one MCU.
            retVal = StartSetCmd();
            if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
            {
                return retVal;
            }
            #endregion

            // Count - 1 is at least 0 here. On the non-Skx path SMbusCommand lowers this value for
            // each following MCU. For example, three MCUs receive 2, 1 and 0.
            regVal = (byte)((mArrayMcuSAddressInfos.Count) - 1);
            regOffset = 11;

            retVal = SMbusCommand(regOffset, regVal);
            if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
            {
                return retVal;
            }

            // Seven colours of three channels each give 21 bytes, written to registers 0x31
            // through 0x45.
            for (byte bLoop = 0; bLoop < (byte)7 * 3; bLoop++)
            {
                regVal = LEDTiming.KsD5CycleColor[(int)bLoop];

                regOffset = (byte)(0x31 + bLoop);

                retVal = SMbusCommand(regOffset, regVal);
                if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
                {
                    return retVal;
                }
            }

            regVal = 0;
            regOffset = 13;

            retVal = SMbusCommand(regOffset, regVal);
            if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
            {
                return retVal;
            }

            // Every MCU receives the total number of detected MCUs. For example, two modules both
            // get 2.
            regVal = (byte)mArrayMcuSAddressInfos.Count;
            regOffset = 0x27;

            retVal = SMbusCommand(regOffset, regVal);
            if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
            {
                return retVal;
            }

            #region  Settong completed
            SetCmdDone();

            #endregion


            return retVal;
        }

        /// <summary>
        /// Probes the four candidate addresses by writing the start value to register 0x08, and
        /// appends each address that answers. That probe is itself the start command for the new
        /// MCUs, which is why SMbusCommand does not resend it after detection. It returns success
        /// if at least one address answered. Otherwise it returns the status of the last probe.
        /// </summary>
        private uint DetectSMbusDevice(List<KingstonMcuSAddrInfos> kingstonMcuSAddrInfos)
        {
            uint retVal = SystemStatusCode.IXTELIO_SUCCESS;
            byte regOffset = 0x08;
            byte regVal = 0x53;

            List<byte> arrMcuSAddr = new List<byte>(){ 0xC0, 0xC2, 0xC4, 0xC6 };

            // On the Skx path an address counts as found only when both calls succeed, the one
            // with first argument 0x00 and then the one with 0x01.
            if(bIsSkxCpu)
            {
                foreach (byte bSAddr in arrMcuSAddr)
                {
                    retVal = InvkSMBCtrl.Skx_SMB_ByteRW(0x00, bSAddr, regOffset, regVal, ref pNull, 0);
                    // On either path a non-answering address is skipped, so later addresses are
                    // still tried.
                    if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
                    {
                        Thread.Sleep(2);
                        continue;
                    }

                    Thread.Sleep(2);

                    retVal = InvkSMBCtrl.Skx_SMB_ByteRW(0x01, bSAddr, regOffset, regVal, ref pNull, 0);
                    if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
                    {
                        Thread.Sleep(2);
                        continue;
                    }

                    Thread.Sleep(2);

                    if (retVal == SystemStatusCode.IXTELIO_SUCCESS)
                    {
                        KingstonMcuSAddrInfos tmpKSMcuInfo = new KingstonMcuSAddrInfos(bSAddr, true);
                        kingstonMcuSAddrInfos.Add(tmpKSMcuInfo);
                    }
                }
            }
            else
            {
                foreach (byte bSAddr in arrMcuSAddr)
                {
                    retVal = InvkSMBCtrl.MCU_Rw(bSAddr, regOffset, regVal, ref pNull, 0, 0);
                    if (retVal == SystemStatusCode.IXTELIO_SUCCESS)
                    {
                        KingstonMcuSAddrInfos tmpKSMcuInfo = new KingstonMcuSAddrInfos(bSAddr, true);
                        kingstonMcuSAddrInfos.Add(tmpKSMcuInfo);
                    }

                    Thread.Sleep(2);
                }
            }


            // If an earlier address answered, success is reported even when the last probe failed.
            if (kingstonMcuSAddrInfos.Count > 0)
            {
                retVal = SystemStatusCode.IXTELIO_SUCCESS;
            }

            return retVal;
        }

        /// <summary>
        /// Sends one register write to every detected MCU in list order and stops at the first
        /// failure. MCUs earlier in the list keep the new value. With an empty list and any other
        /// command, nothing is sent and success is returned.
        /// </summary>
        private uint SMbusCommand(byte bRegOffset, byte bVal)
        {
            uint retVal = SystemStatusCode.IXTELIO_SUCCESS;

            // With no MCU known, the start command is turned into detection and returns right
            // after it. It fails with status 50 when the probes report success but nothing was
            // added.
            if (bRegOffset == 0x08 && bVal == 0x53)
            {
                if (mArrayMcuSAddressInfos.Count == 0 || mArrayMcuSAddressInfos == null)
                {
                    retVal = DetectSMbusDevice(mArrayMcuSAddressInfos);

                    if (retVal != SystemStatusCode.IXTELIO_SUCCESS) return retVal;

                    if (mArrayMcuSAddressInfos.Count <= 0)
                    {
                        retVal = 50;
                        return retVal;
                    }

                    return retVal;
                }
            }

            // Each MCU gets the same write twice, first with argument 0x00 and then 0x01. There is
            // a 2 ms pause after each call, and a failure in either stops the loop.
            if(bIsSkxCpu)
            {
                foreach (KingstonMcuSAddrInfos kMcuSAddrInfo in mArrayMcuSAddressInfos)
                {
                    retVal = InvkSMBCtrl.Skx_SMB_ByteRW(0x00,
                                                     kMcuSAddrInfo.bMcuSlaveAddress,
                                                     bRegOffset,
                                                     bVal,
                                                     ref pNull,
                                                     0);
                    if (retVal != SystemStatusCode.IXTELIO_SUCCESS) return retVal;

                    Thread.Sleep(2);

                    retVal = InvkSMBCtrl.Skx_SMB_ByteRW(0x01,
                                                     kMcuSAddrInfo.bMcuSlaveAddress,
                                                     bRegOffset,
                                                     bVal,
                                                     ref pNull,
                                                     0);
                    if (retVal != SystemStatusCode.IXTELIO_SUCCESS) return retVal;

                    Thread.Sleep(2);
                }
            }
            else
            {
                foreach (KingstonMcuSAddrInfos kMcuSAddrInfo in mArrayMcuSAddressInfos)
                {
                    retVal = InvkSMBCtrl.MCU_Rw(kMcuSAddrInfo.bMcuSlaveAddress,
                                             bRegOffset,
                                             bVal,
                                             ref pNull,
                                             0,
                                             0);
                    if (retVal != SystemStatusCode.IXTELIO_SUCCESS) return retVal;

                    Thread.Sleep(2);

                    // Only on this path and only for register 11, the value is lowered by one
                    // after each MCU. Starting from Count - 1, the last MCU receives 0.
                    if (bRegOffset == 11) bVal--;
                }
            }


            return retVal;
        }

        /// <summary>
        /// Opens the bracket by writing to register 0x08. SetCmdDone writes a different value to
        /// the same register to close it.
        /// </summary>
        private uint StartSetCmd()
        {
            byte regOffset = 0x08;
            byte regVal = 0x53;

            return SMbusCommand(regOffset, regVal);
        }

        private uint SetCmdDone()
        {
            byte regOffset = 0x08;
            byte regVal = 0x44;

            return SMbusCommand(regOffset, regVal);
        }

        /// <summary>
        /// Writes register 0x30 without comparing against the cache. bCurrNumOfColors changes only
        /// when the write succeeds.
        /// </summary>
        private uint set_number_of_colors(byte number)
        {
            uint retVal = SystemStatusCode.IXTELIO_SUCCESS;
            byte regOffset = 0x30;

            retVal = SMbusCommand(regOffset, number);
            if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
            {
                return retVal;
            }

            bCurrNumOfColors = number;
            return retVal;
        }

        /// <summary>
        /// Writes register 0x09 only when the mode differs from curMode. Static, Rainbow, Breath,
        /// Dynamic and DFlash send their numeric enum value, and Flash sends 0x03. A successful
        /// change also sets bIsFirstTime, so the next set_color rewrites every channel. Off updates
        /// curMode with no bus write and leaves bIsFirstTime as it was. Unknown and Rhythm change
        /// nothing and return success.
        /// </summary>
        private uint set_mode(KingstonLedModeV5 mode)
        {
            uint retVal = SystemStatusCode.IXTELIO_SUCCESS;
            byte regOffset = 0x09;
            switch (mode)
            {
                case KingstonLedModeV5.Static:
                case KingstonLedModeV5.Rainbow:
                case KingstonLedModeV5.Breath:
                case KingstonLedModeV5.Dynamic:
                case KingstonLedModeV5.Flash:
                case KingstonLedModeV5.DFlash:
                    if (curMode != mode)
                    {
                        if (mode == KingstonLedModeV5.Flash)
                        {
                            retVal = SMbusCommand(regOffset, 0x03);
                        }
                        else
                        {
                            retVal = SMbusCommand(regOffset, (byte)(int)mode);
                        }
                    }

                    if ((curMode != mode) && (retVal == SystemStatusCode.IXTELIO_SUCCESS))
                    {
                        curMode = mode;
                        bIsFirstTime = true;
                    }
                    break;
                case KingstonLedModeV5.Off:
                    curMode = mode;
                    break;
            }

            return retVal;
        }
        /// <summary>
        /// Writes registers 0x31, 0x32 and 0x33 only while curMode is Static, Breath or Flash.
        /// Other modes return success without a write.
        /// </summary>
        private uint set_color(byte newValR, byte newValG, byte newValB)
        {
            uint retVal = SystemStatusCode.IXTELIO_SUCCESS;
            byte regOffsetR = 0x31, regOffsetG = 0x32, regOffsetB = 0x33;

            switch (curMode)
            {
                case KingstonLedModeV5.Static:
                case KingstonLedModeV5.Breath:
                case KingstonLedModeV5.Flash:
                    {
                        // A failure partway through leaves bIsFirstTime true, so the next call
                        // sends all three channels again.
                        if (bIsFirstTime)
                        {
                            retVal = SMbusCommand(regOffsetR, newValR);
                            if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
                            {
                                return retVal;
                            }
                            bCurrColorR = newValR;

                            retVal = SMbusCommand(regOffsetG, newValG);
                            if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
                            {
                                return retVal;
                            }
                            bCurrColorG = newValG;

                            retVal = SMbusCommand(regOffsetB, newValB);
                            if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
                            {
                                return retVal;
                            }
                            bCurrColorB = newValB;
                            bIsFirstTime = false;
                        }
                        else
                        {
                            // Only changed channels are sent. For example, a cached (255, 0, 0)
                            // with new (255, 128, 0) writes only register 0x32.
                            if (bCurrColorR != newValR)
                            {
                                retVal = SMbusCommand(regOffsetR, newValR);
                                if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
                                {
                                    return retVal;
                                }

                                bCurrColorR = newValR;
                            }

                            if (bCurrColorG != newValG)
                            {
                                retVal = SMbusCommand(regOffsetG, newValG);
                                if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
                                {
                                    return retVal;
                                }
                                bCurrColorG = newValG;
                            }

                            if (bCurrColorB != newValB)
                            {
                                retVal = SMbusCommand(regOffsetB, newValB);
                                if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
                                {
                                    return retVal;
                                }
                                bCurrColorB = newValB;
                            }
                        }
                        break;
                    }
                default:
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Sends level × 10 to register 0x20. For example, level 7 becomes 70 and level 8 becomes
        /// 80. The byte cast keeps only the low 8 bits, so 26 would give 4. Unknown, DFlash and
        /// Rhythm return 4317 with the cache untouched.
        /// </summary>
        private uint set_bright(int newBright)
        {
            uint retVal = SystemStatusCode.IXTELIO_SUCCESS;
            byte regOffset = 0x20;
            byte tmpValue = 0;

            // Negative levels become 0. No upper limit is applied here.
            if (newBright < 0) newBright = 0;

            // Matching the cached level sends nothing. The cache holds the level, not the ×10
            // byte.
            if (bCurrBright == newBright)
                return retVal;

            tmpValue = (byte)(newBright * 10);

            switch (curMode)
            {
                case KingstonLedModeV5.Off:
                case KingstonLedModeV5.Static:
                case KingstonLedModeV5.Rainbow:
                case KingstonLedModeV5.Breath:
                case KingstonLedModeV5.Dynamic:
                case KingstonLedModeV5.Flash:
                    retVal = SMbusCommand(regOffset, tmpValue);
                    if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
                    {
                        return retVal;
                    }
                    break;
                default:
                    retVal = 4317;
                    return retVal;
            }

            bCurrBright = (byte)newBright;
            return retVal;
        }

        /// <summary>
        /// Clamps the speed to 0..6, so 9 becomes 6 and -2 becomes 0, and skips the call when that
        /// equals the cache. Breath and Flash write 0 to register 0x0E. Rainbow and Dynamic write
        /// SpeedTimingKsD5[speed]. In Static and Off nothing is written, but the cache is still
        /// updated.
        /// </summary>
        private uint set_speed(int newSpeed)
        {
            uint retVal = SystemStatusCode.IXTELIO_SUCCESS;
            byte regOffset = 0x0E;
            byte tmpValue = 0;

            if (newSpeed <= 0) newSpeed = 0;
            else if (newSpeed >= 7)
            {
                newSpeed = 6;
            }

            if (newSpeed == bCurrSpeed)
                return retVal;

            if (curMode == KingstonLedModeV5.Breath || curMode == KingstonLedModeV5.Flash)
            {
                tmpValue = 0;
            }
            else if (curMode == KingstonLedModeV5.Dynamic || curMode == KingstonLedModeV5.Rainbow)
            {
                tmpValue = LEDTiming.SpeedTimingKsD5[newSpeed];
            }

            switch (curMode)
            {
                case KingstonLedModeV5.Rainbow:
                case KingstonLedModeV5.Breath:
                case KingstonLedModeV5.Dynamic:
                case KingstonLedModeV5.Flash:
                    retVal = SMbusCommand(regOffset, tmpValue);
                    if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
                    {
                        return retVal;
                    }
                    break;
                default:
                    break;
            }

            bCurrSpeed = newSpeed;

            return retVal;
        }

        /// <summary>
        /// Acts only in Breath mode. It sets one colour, then five timing bytes from row newSpeed
        /// into registers 0x16..0x1A, then three brightness bytes from row newBrightness into
        /// 0x1B..0x1D. The row indexes are used without clamping, so a value outside a table's rows
        /// throws IndexOutOfRangeException.
        /// </summary>
        private uint SetBreathModeCmds(KingstonLedModeV5 mode, int newSpeed, int newBrightness)
        {
            uint retVal = SystemStatusCode.IXTELIO_SUCCESS;
            byte regOffset = 0xFF;
            byte regVal = 0x00;
            byte i = 0;

            if (mode == KingstonLedModeV5.Breath)
            {
                regVal = 0x01;
                set_number_of_colors(regVal);
                /* Set breath speed */
                for (i = 0x00; i < 5; i++)
                {
                    regVal = LEDTiming.KsD5BreathTiming[newSpeed, i]; // newSpeed = 1-6
                    regOffset = (byte)(0x16 + i);
                    retVal = SMbusCommand(regOffset, regVal);
                    if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
                    {
                        return retVal;
                    }
                }

                /* Set breath brightness */
                for (i = 0x00; i < 3; i++)
                {
                    regVal = LEDTiming.KsD5BreathBrightness[newBrightness, i];//newBright = 0-7
                    regOffset = (byte)(0x1B + i);
                    retVal = SMbusCommand(regOffset, regVal);
                    if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
                    {
                        return retVal;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Acts only in Flash mode. It writes 1 to register 0x0C, then brightness bytes from the
        /// breath brightness table into 0x1B..0x1D, and flash timing bytes into 0x16..0x1A. It sets
        /// the colour count to 1 last, and that status is not part of the result.
        /// </summary>
        private uint SetFlashModeCmds(KingstonLedModeV5 mode, int newSpeed, int newBrightness)
        {
            uint retVal = SystemStatusCode.IXTELIO_SUCCESS;
            byte regOffset = 0xFF;
            byte regVal = 0x00;
            byte i = 0;



            if (mode == KingstonLedModeV5.Flash)
            {
                regVal = 0x01;
                regOffset = 0x0c;

                retVal = SMbusCommand(regOffset, regVal);
                if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
                {
                    return retVal;
                }

                /* Set flash driver timming value */
                for (i = 0x00; i < 3; i++)
                {
                    regVal = LEDTiming.KsD5BreathBrightness[newBrightness, i];
                    regOffset = (byte)(0x1B + i);
                    retVal = SMbusCommand(regOffset, regVal);
                    if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
                    {
                        return retVal;
                    }
                }

                /* Set flash time */
                for (i = 0x00; i < 5; i++)
                {
                    regVal = LEDTiming.KsD5FlashTiming[newSpeed, i];
                    regOffset = (byte)(0x16 + i);
                    retVal = SMbusCommand(regOffset, regVal);
                    if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
                    {
                        return retVal;
                    }
                }

                regVal = 0x01;

                set_number_of_colors(regVal);
            }

            return retVal;
        }

        /// <summary>
        /// Acts only in Dynamic mode. It writes four timing bytes from row newSpeed into registers
        /// 0x12..0x15, then reloads the first colour from KsD5CycleColor into 0x31..0x33.
        /// </summary>
        private uint SetColorCycleModeCmds(KingstonLedModeV5 mode, int newSpeed)
        {
            uint retVal = SystemStatusCode.IXTELIO_SUCCESS;
            byte regOffset = 0xFF;
            byte regVal = 0x00;
            byte i = 0;

            if (mode == KingstonLedModeV5.Dynamic)
            {
                for (i = 0x00; i < 4; i++)
                {
                    regVal = LEDTiming.KsD5CycleTiming[newSpeed, i];
                    regOffset = (byte)(0x12 + i);
                    retVal = SMbusCommand(regOffset, regVal);
                    if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
                    {
                        return retVal;
                    }
                }

                /* Set basic colors */
                for (i = 0x00; i < 3; i++)
                {
                    regVal = LEDTiming.KsD5CycleColor[i];
                    regOffset = (byte)(0x31 + i);
                    retVal = SMbusCommand(regOffset, regVal);
                    if (retVal != SystemStatusCode.IXTELIO_SUCCESS)
                    {
                        return retVal;
                    }
                }

                regVal = 0x07; // force 7 colors

                set_number_of_colors(regVal);
            }

            return retVal;
        }
        #endregion
    }
}
