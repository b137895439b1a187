/*
 * Drives the LEDs on Kingston DDR5 memory modules over SMBus through the InvkSMBCtrl library. The
 * constructor accepts the module only if its SPD data passes two checks. It then runs InitGbtMode,
 * whose first write to register 0x08 scans four slave addresses and fills mArrayMcuSAddressInfos.
 * After that, each register write goes through SMbusCommand to the found controllers in list
 * order. SetLedEffect places its writes between a start command and a done command on register
 * 0x08. Mode, color, brightness and speed are cached in private properties, so a value equal to
 * the cache is not written again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using Norrano.ULightingEffects.LED_V4;
using Norrano.ULightingEffects.Metadata.SMBus;
using Norrano.ULightingEffects.Metadata.SPD;
using Norrano.ULightingEffects.Utilities;

namespace Norrano.ULightingEffects.Devices.Kingston.MemoryModule
{
    /// <summary>
    /// Implements IUleDevice. IsSupported ends up true only when both the SPD check and the initial
    /// register setup succeed, and SetLedEffect and DarkOff test it before any bus access.
    /// </summary>
    public class KingstonMemoryDeviceV4SE
        : IUleDevice
    {
        /// <summary>
        /// Passed by ref as the read-back slot to every InvkSMBCtrl call; nothing in this class
        /// reads it afterwards.
        /// </summary>
        private byte pNull;

        /// <summary>
        /// The SPD dump decides support, and _bIsSkx picks the bus path for every write. The
        /// constructor talks to the hardware: on a supported module it scans the bus and programs
        /// the controllers before returning.
        /// </summary>
        public KingstonMemoryDeviceV4SE (MemorySPDDumpFile spdDumpInfos, UleMcuTypes mom, uint uMcuOnMBFwVer, bool _bIsSkx)
        {
            uint uErrCode = (UInt32)ErrCode.SUCCESS;

            bIsSkxCpu = false;
            // Cache defaults. Speed 6 is the top of set_speed's clamped 0..6 range, so a first
            // request for speed 6 writes nothing. Likewise, a first set_bright(7) is skipped
            // because it matches the cached 7.
            bCurrSpeed = 6;
            bCurrColorR = 128;
            bCurrColorG = 128;
            bCurrColorB = 128;
            pNull = 0x00;
            // Unknown makes the first set_mode for a drawable mode always reach the bus. It also
            // makes set_bright return 4317 until some mode has been recorded.
            curMode = KingstonLedModeV5.Unknown;
            bCurrBright = 7;
            bCurrNumOfColors = 0;
            this.IsSupported = false;

            this.bIsSkxCpu = _bIsSkx;
            this.bIsFirstTime = true;
            // The bus library is initialised before InitGbtMode makes its first bus call.
            global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.LibInitial();
            this.mArrayMcuSAddressInfos = new List<KingstonMcuSAddrInfos>();
            // IsSupported is set from the SPD check, and InitGbtMode only runs when it passes. The
            // list is empty at this point, so InitGbtMode's first StartSetCmd triggers the SMBus
            // scan that fills mArrayMcuSAddressInfos.
            this.IsSupported = this.IsKingsLedRamModule(spdDumpInfos);
            if (this.IsSupported)
            {
                uErrCode = this.InitGbtMode();
            }
            // Identity fields are filled only on full success. Otherwise IsSupported is forced
            // false, even if only the register setup failed, so later calls do not touch the bus.
            if (IsSupported && uErrCode == (UInt32)ErrCode.SUCCESS)
            {
                this.Vendor = UleMemDeviceVendor.Kingston_D5;
                this.Type = UleDeviceTypes.MemoryModule;
                this.Manufacturer = "Kingston_D5 DDR";
            }
            else
            {
                this.Vendor = UleMemDeviceVendor.Unknown;
                this.IsSupported = false;
            }
        }

        public bool IsSupported { get; set; }

        public UleMemDeviceVendor Vendor { get; set; }

        public UleDeviceTypes Type { get; set; }

        public string Manufacturer { get; set; }

        /// <summary>
        /// Selects the bus path: true sends each write through Skx_SMB_ByteRW on channel 0 and then
        /// channel 1, and false sends it once through MCU_Rw.
        /// </summary>
        private bool bIsSkxCpu { get; set; }

        private uint MbMcuFwVer { get; set; }

        private ushort ksSpeed { get; set; }

        /// <summary>
        /// Get LED mode
        /// </summary>
        private KingstonLedModeV5 curMode { get; set; }

        /// <summary>
        /// Get red color value
        /// </summary>
        private byte bCurrColorR { get; set; }

        /// <summary>
        /// Get green color value
        /// </summary>
        private byte bCurrColorG { get; set; }

        /// <summary>
        /// Get blue color value
        /// </summary>
        private byte bCurrColorB { get; set; }

        /// <summary>
        /// Get LED color brightness value
        /// </summary>
        private byte bCurrBright { get; set; }

        /// <summary>
        /// Get LED color speed value
        /// </summary>
        private Int32 bCurrSpeed { get; set; }

        /// <summary>
        /// Get number of LED color that will work at the same time
        /// </summary>
        private byte bCurrNumOfColors { get; set; }

        /// <summary>
        /// Is first time control Led
        /// </summary>
        private Boolean bIsFirstTime { get; set; }

        /// <summary>
        /// Get MCU slave infos
        /// </summary>
        private List<KingstonMcuSAddrInfos> mArrayMcuSAddressInfos { get; set; }

        /// <summary>
        /// Applies one effect as a single command session: map the mode, send the start command,
        /// write the registers for that mode, then send the done command. In most branches an
        /// argument of -1 means leave that setting alone. The value returned is the result of the
        /// closing SetCmdDone write.
        /// </summary>
        public UInt32 SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            uint uErrCode = (UInt32)ErrCode.SUCCESS;
            KingstonLedModeV5 kingsMode = KingstonLedModeV5.Unknown;
            // FromArgb splits the packed int into bytes; for example, 0x00FF8000 gives R=255,
            // G=128, B=0. The color is only used where newColor is not -1.
            Color color = System.Drawing.Color.FromArgb(newColor);

            if (!this.IsSupported)
            {
                LogFile.wrLog("KingstonRamLedObject.SetPattern() - bCanControl is false.", true);
                // Same code that set_bright returns for a mode it does not handle.
                uErrCode = 4317;
                return uErrCode;
            }

            kingsMode = this.ConvertToKingston_LedMode(effectMode);
            // A failed start returns before any mode register is touched, and SetCmdDone is not
            // sent in that case.
            uErrCode = StartSetCmd();
            if (uErrCode != (UInt32)global::Norrano.ULightingEffects.Metadata.SMBus.ErrCode.SUCCESS)
            {
                return uErrCode;
            }

            Thread.Sleep(10);
            switch (kingsMode)
            {
                case KingstonLedModeV5.Off:
                    {
                        // set_mode(Off) only records Off in the cache; the darkening comes from
                        // brightness 0. set_bright accepts Off, but it writes nothing if the
                        // cached brightness is already 0.
                        set_mode(KingstonLedModeV5.Off);
                        uErrCode = set_bright(0x00);
                        break;
                    }
                case KingstonLedModeV5.Static:
                    {
                        // Static changes the mode register only when a color is supplied. The
                        // color count is set to 1 in every case, and its result is not captured.
                        if (newColor != -1)
                        {
                            uErrCode = set_mode(kingsMode);
                        }
                        set_number_of_colors(0x01);
                        if (newColor != -1)
                        {
                            uErrCode = set_color(color.R, color.G, color.B);
                        }

                        if (newBrightness != -1)
                        {
                            uErrCode = set_bright(newBrightness);
                        }

                        break;
                    }
                case KingstonLedModeV5.Rainbow:
                    {
                        if (newColor != -1)
                        {
                            uErrCode = set_mode(kingsMode);
                        }

                        if (newSpeed != -1)
                        {
                            uErrCode = set_speed(newSpeed);
                        }

                        if (newBrightness != -1)
                        {
                            // Rainbow adds one before scaling. For example, a requested brightness
                            // of 4 becomes 5, and 50 is written to register 0x20.
                            uErrCode = set_bright(newBrightness + 1);
                        }
                        break;
                    }
                case KingstonLedModeV5.Breath:
                    {
                        if (newColor != -1)
                        {
                            uErrCode = set_mode(kingsMode);
                        }

                        if (newColor != -1)
                        {
                            uErrCode = set_color(color.R, color.G, color.B);
                        }

                        // The breath tables are written only when both speed and brightness are
                        // given. The requested brightness picks the breath brightness row;
                        // register 0x20 itself then gets the fixed value 8, which is scaled to 80.
                        if (newSpeed != -1 && newBrightness != -1)
                        {
                            uErrCode = SetBreathModeCmds(kingsMode, newSpeed, newBrightness);
                        }
                        // In Breath mode set_speed always writes timing 0x00, but only when the
                        // cached speed is not already 0. From the initial 6 it writes once, and
                        // later calls are skipped.
                        uErrCode = set_speed(0x00);
                        if (newBrightness != -1)
                        {
                            uErrCode = set_bright(0x08);
                        }
                        break;
                    }
                case KingstonLedModeV5.Dynamic:
                    {
                        // Dynamic writes the mode even when newColor is -1, unlike the other
                        // branches.
                        uErrCode = set_mode(kingsMode);
                        if (newSpeed != -1 && newBrightness != -1)
                        {
                            // Both values must be present, although the cycle tables only use the
                            // speed.
                            uErrCode = SetColorCycleModeCmds(kingsMode, newSpeed);
                        }

                        if (newBrightness != -1)
                        {
                            // As in Breath, the requested brightness only gates the write;
                            // register 0x20 receives 80.
                            uErrCode = set_bright(0x08);
                        }
                        break;
                    }
                case KingstonLedModeV5.Flash:
                    {
                        if (newColor != -1)
                        {
                            uErrCode = set_mode(kingsMode);
                        }
                        // Flash order is: mode, speed 0, color, the flash tables, then fixed
                        // brightness 8.
                        uErrCode = set_speed(0x00);
                        if (newColor != -1)
                        {
                            uErrCode = set_color(color.R, color.G, color.B);
                        }

                        if (newSpeed != -1 && newBrightness != -1)
                        {
                            uErrCode = this.SetFlashModeCmds(kingsMode, newSpeed, newBrightness);
                        }

                        if (newBrightness != -1)
                        {
                            uErrCode = set_bright(0x08);
                        }
                        break;
                    }
                // Rhythm and unmapped modes write no registers, but the session is still opened
                // above and closed below.
                case KingstonLedModeV5.Rhythm:
                    {
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            Thread.Sleep(2);
            // Runs whenever the start succeeded, even if a write inside the switch failed, so the
            // controllers receive the done command after every opened session.
            uErrCode = SetCmdDone();

            return uErrCode;
        }

        public void Reset()
        {
        }

        /// <summary>
        /// Returns SUCCESS, not 4317, when the module is unsupported. The Off branch ignores the
        /// color and speed arguments and writes brightness 0.
        /// </summary>
        public UInt32 DarkOff()
        {
            uint uErrCode = (UInt32)ErrCode.SUCCESS;

            if (!this.IsSupported)
            {
                LogFile.wrLog("Kingston.TurnOff() - bCanControl is false.", true);
                return uErrCode;
            }

            uErrCode = this.SetLedEffect(UleLightingEffectModes.Off, 0, 0, -1);
            return uErrCode;
        }

        /// <summary>
        /// Every SPD entry must report KINGSTON after upper-casing and trimming, and the first
        /// entry that does not returns false. A null Manufacture throws on ToUpper, which is logged
        /// and yields false. An empty SPDInfos list passes this loop, and ChkSpdCondition then
        /// rejects it.
        /// </summary>
        private Boolean IsKingsLedRamModule(MemorySPDDumpFile spdDumpInfos)
        {
            bool ret = true;

            if (spdDumpInfos == null)
            {
                return false;
            }

            try
            {
                foreach (MemorySPDInfo spdinfo in spdDumpInfos.SPDInfos)
                {
                    if (spdinfo.Manufacture.ToUpper().Trim() != "KINGSTON")
                    {
                        return false;
                    }
                }

                ret = this.ChkSpdCondition(spdDumpInfos);
            }
            catch (Exception ex)
            {
                ret = false;
                global::Norrano.ULightingEffects.Utilities.LogFile.wrLog("Kingston.IsKingsLedRamModule get exception:" + ex.Message, true);
            }

            return ret;
        }

        /// <summary>
        /// Every entry's X168 must be 0x20, 0x22 or 0x23, and the first other value stops the loop
        /// with false. Because ret starts false, an empty list also gives false.
        /// </summary>
        private Boolean ChkSpdCondition(MemorySPDDumpFile spdDumpInfos)
        {//To Check Kingston D5 SPD condition is here.
            Boolean ret = false;
            if (spdDumpInfos == null)
            {
                return ret;
            }

            try
            {
                foreach (var spdinfo in spdDumpInfos.SPDInfos)
                {
                    if (spdinfo.X168 == 0x20 || spdinfo.X168 == 0x22 || spdinfo.X168 == 0x23)
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                ret = false;
                global::Norrano.ULightingEffects.Utilities.LogFile.wrLog("Kingston.ChkSpdCondition get exception:" + ex.Message, true);
            }

            return ret;
        }

        /// <summary>
        /// Cycle maps to Dynamic. DFlash and any unlisted effect fall back to Static, so they take
        /// SetLedEffect's Static branch.
        /// </summary>
        private KingstonLedModeV5 ConvertToKingston_LedMode(UleLightingEffectModes iPattern)
        {
            switch (iPattern)
            {
                case UleLightingEffectModes.Off:
                    {
                        return KingstonLedModeV5.Off;
                    }
                case UleLightingEffectModes.Still:
                    {
                        return KingstonLedModeV5.Static;
                    }
                case UleLightingEffectModes.Breath:
                    {
                        return KingstonLedModeV5.Breath;
                    }
                case UleLightingEffectModes.Cycle:
                    {
                        return KingstonLedModeV5.Dynamic;
                    }
                case UleLightingEffectModes.Rainbow:
                    {
                        return KingstonLedModeV5.Rainbow;
                    }
                case UleLightingEffectModes.Flash:
                    {
                        return KingstonLedModeV5.Flash;
                    }
                case UleLightingEffectModes.DFlash:
                    {
                        return KingstonLedModeV5.Static;
                    }
                default:
                    {
                        return KingstonLedModeV5.Static;
                    }
            }
        }

        /// <summary>
        /// Upper byte of a 16-bit value; for example, 0x1234 gives 0x12.
        /// </summary>
        private byte GetMSB(UInt16 uVal)
        {
            return (byte)(uVal >> 8);
        }

        /// <summary>
        /// Lower byte of a 16-bit value; for example, 0x1234 gives 0x34.
        /// </summary>
        private byte GetLSB(UInt16 uVal)
        {
            return (byte)(uVal & 0x00FF);
        }

        /// <summary>
        /// One-time controller setup, run from the constructor. It opens a session, which triggers
        /// the scan, writes the limit register 0x0b, and loads 21 cycle colors. It then clears
        /// 0x0d, writes the controller count to 0x27 and closes the session. Any failed write
        /// returns early without the done command, which makes the constructor mark the module
        /// unsupported. A null list returns SUCCESS without touching the bus.
        /// </summary>
        private uint InitGbtMode()
        {
            uint uErrCode = (uint)ErrCode.SUCCESS;
            byte bRegOffset = 0x08;
            byte bVal = 0;

            if (this.mArrayMcuSAddressInfos == null)
            {
                return uErrCode;
            }

            uErrCode = this.StartSetCmd();
            if (uErrCode != (UInt32)ErrCode.SUCCESS)
            {
                return uErrCode;
            }
            // The list was filled by the scan inside StartSetCmd, so Count is the number of
            // controllers found. With zero found the scan failed and returned above. With four
            // found, register 0x0b gets 3 on the first controller.
            bVal = (Byte)((mArrayMcuSAddressInfos.Count) - 1);
            bRegOffset = 0x0b;
            // On the non-Skx path SMbusCommand lowers the value after each controller, so four
            // controllers receive 3, 2, 1 and 0 in list order. On the Skx path every controller
            // receives the same value.
            uErrCode = this.SMbusCommand(bRegOffset, bVal);
            if (uErrCode != (UInt32)ErrCode.SUCCESS)
            {
                return uErrCode;
            }

            // Copies KsD5CycleColor[0..20] into registers 0x31 through 0x45, so the table needs at
            // least 21 entries. An index outside it throws out of the constructor.
            for (byte i = 0; i < 0x15; i++)
            {
                bVal = LEDTiming.KsD5CycleColor[i];
                bRegOffset = (byte)(0x31 + i);
                uErrCode = this.SMbusCommand(bRegOffset, bVal);
                if (uErrCode != (UInt32)Metadata.SMBus.ErrCode.SUCCESS)
                {
                    return uErrCode;
                }
            }

            bVal = 0x00;
            bRegOffset = 0x0d;
            uErrCode = this.SMbusCommand(bRegOffset, bVal);
            if (uErrCode != (UInt32)Metadata.SMBus.ErrCode.SUCCESS)
            {
                return uErrCode;
            }

            // With four candidate addresses, this count is between 1 and 4 here.
            bVal = (Byte)mArrayMcuSAddressInfos.Count;
            bRegOffset = 0x27;
            uErrCode = this.SMbusCommand(bRegOffset, bVal);
            if (uErrCode != (UInt32)Metadata.SMBus.ErrCode.SUCCESS)
            {
                return uErrCode;
            }

            // The close command's own result is not part of the return value; uErrCode still holds
            // the result of the 0x27 write.
            this.SetCmdDone();

            return uErrCode;
        }

        /// <summary>
        /// This probes each of the four candidate slave addresses by writing 'S' to register 0x08,
        /// and it appends every address that accepts the write. On the Skx path the write goes to
        /// channel 0 and then channel 1, and an address is skipped if either write fails. On the
        /// other path a failed address is just skipped. Once at
        /// least one controller is found, success is returned even if a later probe failed.
        /// </summary>
        private UInt32 DetectSMbusDevice(List<KingstonMcuSAddrInfos> kingstonMcuSAddrInfos)
        {
            UInt32 uErrCode = (UInt32)ErrCode.SUCCESS;
            Byte bRegOffset = 0x08;
            Byte bVal = 0x53;

            // Addresses are probed in this order, so the list and every later per-controller write
            // follow ascending address order.
            List<byte> scanSAddrList = new List<byte>() { 0xB0, 0xB2, 0xB4, 0xB6 };
            if (this.bIsSkxCpu)
            {
                foreach (var sAddr in scanSAddrList)
                {
                    // The first argument selects the SMBus channel. A controller counts as found
                    // only if the probe succeeds on both channel 0 and channel 1.
                    uErrCode = InvkSMBCtrl.Skx_SMB_ByteRW(0, sAddr, bRegOffset, bVal, ref pNull, 0x00);
                    if (uErrCode != (UInt32)ErrCode.SUCCESS)
                    {
                        Thread.Sleep(2);
                        continue;
                    }

                    Thread.Sleep(2);
                    uErrCode = InvkSMBCtrl.Skx_SMB_ByteRW(1, sAddr, bRegOffset, bVal, ref pNull, 0x00);
                    if (uErrCode != (UInt32)ErrCode.SUCCESS)
                    {
                        Thread.Sleep(2);
                        continue;
                    }

                    Thread.Sleep(2);

                    //If detected SMbus controller successfully, then add SMbus  controller to kingstonMcuSAddrInfos[] array.
                    if (uErrCode == (UInt32)ErrCode.SUCCESS)
                    {
                        KingstonMcuSAddrInfos newFoundDevice = new KingstonMcuSAddrInfos(sAddr, true);
                        kingstonMcuSAddrInfos.Add(newFoundDevice);
                    }
                }
            }
            else
            {
                foreach (var sAddr in scanSAddrList)
                {
                    //Check Mcu is Offline?                
                    uErrCode = InvkSMBCtrl.MCU_Rw(sAddr, bRegOffset, bVal, ref pNull, 0x00, 0);
                    if (uErrCode == (UInt32)ErrCode.SUCCESS)
                    {
                        KingstonMcuSAddrInfos newFoundDevice = new KingstonMcuSAddrInfos(sAddr, true);
                        kingstonMcuSAddrInfos.Add(newFoundDevice);
                    }

                    Thread.Sleep(2);
                }
            }

            // With no controller found, uErrCode holds the failure from the last probe. That
            // failure makes StartSetCmd, InitGbtMode and the constructor report failure.
            if (kingstonMcuSAddrInfos.Count > 0)
            {
                uErrCode = (UInt32)ErrCode.SUCCESS;
            }

            return uErrCode;
        }

        /// <summary>
        /// Writes one register value to each found controller in list order and stops at the first
        /// failure. Controllers before the failure keep the new value, and later ones keep the old
        /// one. With an empty list and any other register, neither loop runs and SUCCESS is
        /// returned.
        /// </summary>
        private UInt32 SMbusCommand(byte bRegOffset, byte bVal)
        {
            UInt32 uErrCode = (UInt32)ErrCode.SUCCESS;
            //bVal:value

            //Nobody can write 0x0 TO RegOffset = 0x08, because (SFlag,bRegOffset and bVal) equal(RGB_D5_STAET and 'S'),
            //only Kingston code can run this condition.
            if (bRegOffset == 0x08 && bVal == 'S')
            {
                if (this.mArrayMcuSAddressInfos.Count == 0 || this.mArrayMcuSAddressInfos == null)
                {
                    // The scan's probe is itself a write of 'S' to register 0x08. Controllers it
                    // finds have therefore already received the start command, and nothing more is
                    // sent for this call.
                    uErrCode = this.DetectSMbusDevice(this.mArrayMcuSAddressInfos);
                    return uErrCode;
                }
            }

            if (this.bIsSkxCpu)
            {
                foreach (KingstonMcuSAddrInfos mInfos in this.mArrayMcuSAddressInfos)
                {//MCU not empty, polling MCU device on SMbus channel 
                    // Each address gets the write on channel 0 and then channel 1, with a 2 ms
                    // pause after each write.
                    uErrCode = InvkSMBCtrl.Skx_SMB_ByteRW(0, mInfos.bMcuSlaveAddress, bRegOffset, bVal, ref pNull, 0x00);
                    if (uErrCode != (UInt32)ErrCode.SUCCESS)
                    {
                        return uErrCode;
                    }

                    Thread.Sleep(2);
                    uErrCode = InvkSMBCtrl.Skx_SMB_ByteRW(1, mInfos.bMcuSlaveAddress, bRegOffset, bVal, ref pNull, 0x00);
                    if (uErrCode != (UInt32)ErrCode.SUCCESS)
                    {
                        return uErrCode;
                    }

                    Thread.Sleep(2);
                }
            }
            else
            {
                foreach (KingstonMcuSAddrInfos mInfos in this.mArrayMcuSAddressInfos)
                {
                    uErrCode = InvkSMBCtrl.MCU_Rw(mInfos.bMcuSlaveAddress, bRegOffset, bVal, ref pNull, 0x00, 0);
                    if (uErrCode != (UInt32)ErrCode.SUCCESS)
                    {
                        return uErrCode;
                    }

                    Thread.Sleep(2);

                    if (bRegOffset == 0x0b)
                    {
                        //when set "RGB_CYCLE_LIMIT", decrement cycle start location by one.
                        bVal--;
                    }
                }
            }

            return uErrCode;
        }

        /// <summary>
        /// Opens a command session and must come before the register writes of that session. On the
        /// first call, while the list is empty, it runs the bus scan instead.
        /// </summary>
        private UInt32 StartSetCmd()
        {
            //Need use smb protocol to trigger Mcu control Ram light

            byte bRegOffset = 0x08; // 0x08 = RGB_D5_CMD
            byte bVal = 0x53; // 0x53 = string 'S'
            return SMbusCommand(bRegOffset, bVal);
        }

        private UInt32 SetCmdDone()
        {
            //Need use smb protocol to trigger Mcu control Ram light
            byte bRegOffset = 0x08; // 0x08 = RGB_D5_CMD
            byte bVal = 0x44; // 0x44 = string 'D'
            return SMbusCommand(bRegOffset, bVal);
        }

        /// <summary>
        /// Register 0x30 receives the count, and the cache is updated only when every controller
        /// accepted it. The callers in this class do not check its result.
        /// </summary>
        private UInt32 set_number_of_colors(byte number)
        {
            UInt32 uErrCode = (UInt32)ErrCode.SUCCESS;
            byte bRegOffset = 0x30; //0x30 = RGB_COLOR_COUNT
            uErrCode = SMbusCommand(bRegOffset, number);
            if (uErrCode != (UInt32)ErrCode.SUCCESS)
            {
                return uErrCode;
            }

            this.bCurrNumOfColors = number;
            return uErrCode;
        }

        /// <summary>
        /// Set led mode
        /// </summary>
        /// <param name="mode">The new mode to led</param>
        /// <returns>Error code, if the value is 0 means success </returns>
        private UInt32 set_mode(KingstonLedModeV5 mode)
        {
            UInt32 uErrCode = (UInt32)ErrCode.SUCCESS;
            byte bRegOffset = 0x09;//09 = RGB_CMD

            switch (mode)
            {
                case KingstonLedModeV5.Static:
                case KingstonLedModeV5.Rainbow:
                case KingstonLedModeV5.Breath:
                case KingstonLedModeV5.Dynamic:
                case KingstonLedModeV5.Flash:
                case KingstonLedModeV5.DFlash:
                    {
                        if (curMode != mode)
                        {
                            if (mode == KingstonLedModeV5.Flash)
                            {
                                uErrCode = this.SMbusCommand(bRegOffset, 0x03);
                            }
                            else
                            {
                                uErrCode = this.SMbusCommand(bRegOffset, (byte)mode);
                            }
                        }

                        if (curMode != mode)
                        {
                            if (uErrCode == (UInt32)ErrCode.SUCCESS)
                            {
                                this.curMode = mode;
                                // A successful mode change makes the next set_color write all
                                // three color registers, whatever the color cache holds.
                                this.bIsFirstTime = true;
                            }
                        }
                    }
                    break;
                case KingstonLedModeV5.Off:
                    {
                        // Because this records Off, a later request for any drawable mode differs
                        // from the cache and is written again.
                        this.curMode = mode;
                    }
                    break;
            }

            return uErrCode;
        }

        /// <summary>
        /// Set color info, it only can be used in still, breath and flash mode
        /// </summary>
        /// <param name="newValR">The red value of new color</param>
        /// <param name="newValG">The green value of new color</param>
        /// <param name="newValB">The blue value of new color</param>
        /// <returns></returns>
        private UInt32 set_color(Byte newValR, Byte newValG, Byte newValB)
        {
            uint uErrCode = (UInt32)ErrCode.SUCCESS;
            byte bRegOffsetR = 0x31; //0x31 = RGB_1, stand for Red
            byte bRegOffsetG = 0x32; //0x32 = RGB_2, stand for Green
            byte bRegOffsetB = 0x33; //0x33 = RGB_3, stand for Blue
            if (this.curMode == KingstonLedModeV5.Static ||
            this.curMode == KingstonLedModeV5.Breath ||
            this.curMode == KingstonLedModeV5.Flash)
            {
                if (this.bIsFirstTime)
                {
                    uErrCode = this.SMbusCommand(bRegOffsetR, newValR);
                    if (uErrCode != (UInt32)ErrCode.SUCCESS)
                    {
                        return uErrCode;
                    }

                    this.bCurrColorR = newValR;
                    uErrCode = this.SMbusCommand(bRegOffsetG, newValG);
                    if (uErrCode != (UInt32)ErrCode.SUCCESS)
                    {
                        return uErrCode;
                    }

                    this.bCurrColorG = newValG;
                    uErrCode = this.SMbusCommand(bRegOffsetB, newValB);
                    if (uErrCode != (UInt32)ErrCode.SUCCESS)
                    {
                        return uErrCode;
                    }

                    this.bCurrColorB = newValB;
                    this.bIsFirstTime = false;
                }
                else
                {//check if it doesn't change color values then just skip write color to firmware, otherwise just write value to firmware.
                    if (this.bCurrColorR != newValR)
                    {
                        uErrCode = this.SMbusCommand(bRegOffsetR, newValR);
                        if (uErrCode != (UInt32)ErrCode.SUCCESS)
                        {
                            return uErrCode;
                        }

                        this.bCurrColorR = newValR;
                    }

                    if (this.bCurrColorG != newValG)
                    {
                        uErrCode = this.SMbusCommand(bRegOffsetG, newValG);
                        if (uErrCode != (UInt32)ErrCode.SUCCESS)
                        {
                            return uErrCode;
                        }

                        this.bCurrColorG = newValG;
                    }

                    if (this.bCurrColorB != newValB)
                    {
                        uErrCode = this.SMbusCommand(bRegOffsetB, newValB);
                        if (uErrCode != (UInt32)ErrCode.SUCCESS)
                        {
                            return uErrCode;
                        }

                        this.bCurrColorB = newValB;
                    }
                }
            }

            return uErrCode;
        }

        /// <summary>
        /// Negative values are clamped to 0, and equal values are skipped before the mode is
        /// checked. The level is multiplied by 10 into a byte, so 8 becomes 80. Values above 25
        /// wrap; for example, 26 gives 260, which becomes 4. The cache stores the unscaled level
        /// and is updated only after the write succeeds.
        /// </summary>
        private UInt32 set_bright(int newBright)
        {
            UInt32 uErrCode = (UInt32)ErrCode.SUCCESS;
            byte bRegOffset = 0x20; //20 = RGB_LIGHT
            if (newBright < 0)
            {
                newBright = 0;
            }

            if (this.bCurrBright == newBright)
            {
                return uErrCode;
            }

            byte gBright = (byte)(newBright * 10);
            switch (this.curMode)
            {
                case KingstonLedModeV5.Off:
                case KingstonLedModeV5.Static:
                case KingstonLedModeV5.Rainbow:
                case KingstonLedModeV5.Flash:
                case KingstonLedModeV5.DFlash:
                case KingstonLedModeV5.Dynamic:
                case KingstonLedModeV5.Breath:
                    {
                        uErrCode = this.SMbusCommand(bRegOffset, gBright);
                        if (uErrCode != (UInt32)ErrCode.SUCCESS)
                        {
                            return uErrCode;
                        }
                    } break;
                default:
                    {
                        // In any other mode (none set yet, Rhythm), any brightness that differs
                        // from the cache returns 4317 without a write.
                        uErrCode = 4317;
                        return uErrCode;
                    }
            }

            this.bCurrBright = (byte)newBright;
            return uErrCode;
        }

        /// <summary>
        /// The speed is clamped to 0..6 and skipped when it equals the cache. Breath and Flash
        /// write timing 0x00. Dynamic and Rainbow write SpeedTimingKsD5[speed], which needs seven
        /// entries. Other modes, such as Static and Off, only update the cache.
        /// </summary>
        private UInt32 set_speed(int newSpeed)
        {
            uint uErrCode = (UInt32)ErrCode.SUCCESS;
            byte bRegOffset = 0x0e; //0x0e = RGB_SPEED, Set LED timing.
            byte bSpeedTiming = 0x00;
            if (newSpeed <= 0)
            {
                newSpeed = 0;
            }
            else if (newSpeed > 6)
            {
                newSpeed = 6;
            }

            if (newSpeed == this.bCurrSpeed)
            {
                return uErrCode;
            }

            if (this.curMode == KingstonLedModeV5.Breath || this.curMode == KingstonLedModeV5.Flash)
            {
                bSpeedTiming = 0x00;
            }
            else if (this.curMode == KingstonLedModeV5.Dynamic || this.curMode == KingstonLedModeV5.Rainbow)
            {
                bSpeedTiming = LEDTiming.SpeedTimingKsD5[newSpeed];
            }

            //Case by KingstonLedMode, pick new speed condition to write firmware, then update bCurrSpeed
            switch (this.curMode)
            {
                case KingstonLedModeV5.Rainbow:
                case KingstonLedModeV5.Breath:
                case KingstonLedModeV5.Dynamic:
                case KingstonLedModeV5.Flash:
                    {
                        uErrCode = this.SMbusCommand(bRegOffset, bSpeedTiming);
                        if (uErrCode != (UInt32)ErrCode.SUCCESS)
                        {
                            return uErrCode;
                        }

                        this.bCurrSpeed = newSpeed;
                    }
                    break;
                default:
                    {
                        this.bCurrSpeed = newSpeed;
                    }
                    break;
            }

            return uErrCode;
        }

        /// <summary>
        /// Acts only for Breath. It sets one color, writes five timing bytes from row newSpeed to
        /// registers 0x16..0x1a, and three brightness bytes from row newBrightness to 0x1b..0x1d.
        /// The arguments index the tables without clamping; for example, speed 2 writes
        /// KsD5BreathTiming[2,0..4]. A row outside a table throws, and SetLedEffect does not catch
        /// it.
        /// </summary>
        private UInt32 SetBreathModeCmds(KingstonLedModeV5 mode, int newSpeed, int newBrightness)
        {
            uint uErrCode = (UInt32)ErrCode.SUCCESS;
            byte bRegOffset = 0xff;
            byte bVal = 0;
            byte i = 0;
            if (mode == KingstonLedModeV5.Breath)
            {
                bVal = 0x01;
                this.set_number_of_colors(bVal);
                for (i = 0; i < 0x05; i++)
                {
                    //breath Timing
                    bVal = LEDTiming.KsD5BreathTiming[newSpeed, i];
                    bRegOffset = (byte)(0x16 + i);
                    uErrCode = this.SMbusCommand(bRegOffset, bVal);
                    if (uErrCode != (UInt32)ErrCode.SUCCESS)
                    {
                        return uErrCode;
                    }
                }

                for (i = 0; i < 0x03; i++) //breath Brightness
                {
                    bVal = LEDTiming.KsD5BreathBrightness[newBrightness, i];
                    bRegOffset = (byte)(0x1b + i);
                    uErrCode = this.SMbusCommand(bRegOffset, bVal);
                    if (uErrCode != (UInt32)ErrCode.SUCCESS)
                    {
                        return uErrCode;
                    }
                }
            }

            return uErrCode;
        }

        /// <summary>
        /// Acts only for Flash. It uses the breath brightness table for registers 0x1b..0x1d and
        /// KsD5FlashTiming for 0x16..0x1a, but writes brightness before timing, the reverse of
        /// SetBreathModeCmds. A row outside a table throws, as in Breath.
        /// </summary>
        private UInt32 SetFlashModeCmds(KingstonLedModeV5 mode, int newSpeed, int newBrightness)
        {
            uint uErrCode = (UInt32)ErrCode.SUCCESS;
            byte bRegOffset = 0xff;
            byte bVal = 0;
            byte i = 0;
            if (mode == KingstonLedModeV5.Flash)
            {
                bVal = 0x01;
                //If NUMBER_OF_COLOR is not sent with FLASH mode, that will show unexpected LED color
                bRegOffset = 0x0C;
                uErrCode = this.SMbusCommand(bRegOffset, bVal);
                if (uErrCode != (UInt32)ErrCode.SUCCESS)
                {
                    return uErrCode;
                }

                for (i = 0; i < 0x03; i++) //Data "Flash_Brightness"
                {
                    bVal = LEDTiming.KsD5BreathBrightness[newBrightness, i];
                    bRegOffset = (byte)(0x1b + i);
                    uErrCode = this.SMbusCommand(bRegOffset, bVal);
                    if (uErrCode != (UInt32)ErrCode.SUCCESS)
                    {
                        return uErrCode;
                    }
                }

                for (i = 0; i < 0x05; i++) //Data "Flash_Timning"
                {
                    bVal = LEDTiming.KsD5FlashTiming[newSpeed, i];
                    bRegOffset = (byte)(0x16 + i);
                    uErrCode = this.SMbusCommand(bRegOffset, bVal);
                    if (uErrCode != (UInt32)ErrCode.SUCCESS)
                    {
                        return uErrCode;
                    }
                }

                //If user set FLASH before other mode, after reboot widget will restore last mode and set NUMBER_OF_COLOR to 0x01
                bVal = 0x01;
                this.set_number_of_colors(bVal);
            }

            return uErrCode;
        }

        /// <summary>
        /// Acts only for Dynamic. It writes four bytes of KsD5CycleTiming[newSpeed] to registers
        /// 0x12..0x15 and the first three cycle colors to 0x31..0x33. These are the color registers
        /// set_color uses, but its cache is not updated here. A later switch to another mode resets
        /// bIsFirstTime, so set_color then rewrites all three anyway.
        /// </summary>
        private UInt32 SetColorCycleModeCmds(KingstonLedModeV5 mode, int newSpeed)
        {
            uint uErrCode = (UInt32)ErrCode.SUCCESS;
            byte bRegOffset = 0xff;
            byte bVal = 0;
            byte i = 0;
            if (mode == KingstonLedModeV5.Dynamic)
            {
                //write Dynamic Timing to Mcu
                for (i = 0; i < 0x04; i++)
                {
                    bVal = LEDTiming.KsD5CycleTiming[newSpeed, i];
                    bRegOffset = (byte)(0x12 + i);
                    uErrCode = this.SMbusCommand(bRegOffset, bVal);
                    if (uErrCode != (UInt32)ErrCode.SUCCESS)
                    {
                        return uErrCode;
                    }
                }

                //write Color
                for (i = 0x00; i < 0x03; i++)
                {
                    bVal = LEDTiming.KsD5CycleColor[i];
                    bRegOffset = (byte)(0x31 + i);
                    uErrCode = this.SMbusCommand(bRegOffset, bVal);
                    if (uErrCode != (UInt32)ErrCode.SUCCESS)
                    {
                        return uErrCode;
                    }
                }

                // The cycle shows seven colors, while Static, Breath and Flash set a count of one.
                bVal = 0x07;
                this.set_number_of_colors(bVal);
            }

            return uErrCode;
        }
    }
}
