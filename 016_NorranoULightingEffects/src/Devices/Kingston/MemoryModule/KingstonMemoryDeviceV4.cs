/*
 * Drives the LEDs of memory modules whose SPD entries all report manufacturer KINGSTON and an X168
 * value of 0x10, by writing single-byte registers at bus address mcuSAddr through InvkSMBCtrl.
 * When bIsSkxCpu is set, each write goes through Skx_SMB_ByteRW to targets 0 and 1; otherwise it
 * goes once through MCU_Rw. Every hardware update is a frame: StartSetCmd writes 1 to register
 * 0xe1, then set_mode, set_color, set_bright and set_speed write settings, then SetCmdDone writes
 * 2 and Apply writes 3. SetLedEffect sends off, still, cycle and rainbow straight to the hardware,
 * while breath, flash and double flash run in software on a background thread that keeps sending
 * static-colour frames through PollingLedEffect. curMode is shared by all setters and decides
 * which registers each one writes, so the mode has to be written before colour, brightness and
 * speed.
 */
namespace Norrano.ULightingEffects.Devices.Kingston.MemoryModule
{
    using global::Norrano.ULightingEffects.LED_V4;
    using global::Norrano.ULightingEffects.Metadata;
    using global::Norrano.ULightingEffects.Metadata.SPD;
    using global::Norrano.ULightingEffects.Utilities;
    using System;
    using System.Drawing;
    using System.Threading;

    public class KingstonMemoryDeviceV4 : IUleDevice
    {
        /// <summary>
        /// Byte passed by ref to every bus call in this class. The caller's thread and the effect
        /// thread both use this one field.
        /// </summary>
        private byte pNull;

        /// <summary>
        /// The fields first get defaults. The arguments then replace bIsSkxCpu, MbMcuType and
        /// MbMcuFwVer. Support detection runs last, and Vendor, Type and Manufacturer are filled in
        /// only when it succeeds, so for an unsupported module they keep their defaults.
        /// </summary>
        public KingstonMemoryDeviceV4(MemorySPDDumpFile spdDumpInfos, UleMcuTypes mom, uint uMcuOnMBFwVer, bool _bIsSkx)
        {
            this.bIsSkxCpu = false;
            // Speed level 6 is used for timing-table lookups until a call passes a speed other
            // than -1.
            this.sp_level = 6;
            this.ksColor = 0;
            this.ksBrig_Lv = 9;
            this.MbMcuFwVer = 0;
            this.pNull = 0;
            // Bus address given to every register write in this class.
            this.mcuSAddr = 0x4e;
            this.ksSpeed = 0;
            this.curMode = KingstonLedModeV4.Static;
            this.MbMcuType = UleMcuTypes.Mcu_Unknown;
            this.gModeLedEffThd = null;
            this.IsSupported = false;
            this.bIsSkxCpu = _bIsSkx;
            this.CurrentLedMode = KingstonLedModeV4.Unknown;
            this.MbMcuType = mom;
            this.MbMcuFwVer = uMcuOnMBFwVer;
            // For example, an empty SPDInfos list passes the manufacturer loop, but
            // ChkSpdCondition returns false for it, so the module counts as unsupported.
            this.IsSupported = this.IsKingsLedRamModule(spdDumpInfos);
            if (this.IsSupported)
            {
                this.Vendor = UleMemDeviceVendor.Kingston;
                this.Type = UleDeviceTypes.MemoryModule;
                this.Manufacturer = "Kingston DDR";
            }
        }

        /// <summary>
        /// Entry point for changing the effect. It returns 0x10dd without touching the hardware
        /// when the module is unsupported. For breath, flash and double flash it returns 0 once the
        /// effect thread has started. For every other mode it returns the code from Apply, because
        /// each step overwrites result and Apply is the last one.
        /// </summary>
        public uint SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            uint result = 0;
            KingstonLedModeV4 mode = KingstonLedModeV4.Unknown;
            Color destination = Color.FromArgb(newColor);
            if (!this.IsSupported)
            {
                LogFile.wrLog("KingstonRamLedObject.SetPattern() - bCanControl is false.", true);
                return 0x10dd;
            }
            // A running effect thread is aborted first, so that its frames cannot interleave with
            // the frame written below.
            this.StopLedEffectThread();
            this.ksColor = newColor;
            mode = this.ConvertToKingston_LedMode(effectMode);
            // -1 means keep the stored speed level. Any other value becomes the level used by the
            // timing tables and by the effect thread.
            if (newSpeed != -1)
            {
                this.sp_level = newSpeed;
            }
            // These three modes are animated in software. curMode, brightness and the value from
            // UleBreathTiming.To are stored before the thread starts, because the thread reads
            // them when it begins.
            if ((mode == KingstonLedModeV4.Breath) || (mode == KingstonLedModeV4.Blink) || (mode == KingstonLedModeV4.DBlink))
            {
                this.curMode = mode;
                this.ksBrig_Lv = newBrightness;
                this.ksSpeed = UleBreathTiming.To(this.sp_level);
                this.gModeLedEffThd = new Thread(new ThreadStart(this.KingstoneLedEffThread));
                this.gModeLedEffThd.IsBackground = true;
                this.gModeLedEffThd.Start();
            }
            else
            {
                // Direct path: one frame bracketed by StartSetCmd and SetCmdDone/Apply. set_mode
                // runs first because the colour, brightness and speed setters decide what to write
                // from the curMode it leaves behind.
                result = this.StartSetCmd();
                // ConvertToKingston_LedMode turns unmapped effects into KeepCurrentMode. set_mode
                // rejects that value with 0x10dd and leaves curMode unchanged, so the following
                // writes use the previous mode.
                if (mode != KingstonLedModeV4.Unknown)
                {
                    result = this.set_mode(mode);
                }
                // -1 means leave the colour alone. Otherwise the alpha byte is dropped and only R,
                // G and B are sent.
                if (newColor != -1)
                {
                    result = this.set_color(destination.R, destination.G, destination.B);
                }
                if (newBrightness != -1)
                {
                    // The level is shifted by one before set_bright scales it by ten. For example,
                    // 9 becomes 10, and register 0xdd receives 100.
                    result = this.set_bright(newBrightness + 1);
                }
                if (newSpeed != -1)
                {
                    // set_mode has already called set_speed with the stored level. This writes the
                    // new level again, and in modes without speed registers it returns 0x10dd and
                    // writes nothing.
                    result = this.set_speed(newSpeed);
                }
                result = this.SetCmdDone();
                result = this.Apply();
            }
            return result;
        }

        /// <summary>
        /// Returns true only when every SPD entry names KINGSTON, compared after upper-casing and
        /// trimming, and ChkSpdCondition also agrees. Any exception is logged and counts as
        /// unsupported.
        /// </summary>
        private bool IsKingsLedRamModule(MemorySPDDumpFile spdDumpInfos)
        {
            bool isSupported = true;
            if (spdDumpInfos == null)
            {
                return false;
            }
            try
            {
                foreach (MemorySPDInfo spdInfo in spdDumpInfos.SPDInfos)
                {
                    // A null Manufacture throws here. The catch below turns that into an
                    // unsupported result.
                    if (spdInfo.Manufacture.ToUpper().Trim() != "KINGSTON")
                    {
                        return false;
                    }
                }
                isSupported = this.ChkSpdCondition(spdDumpInfos);
            }
            catch (Exception exception)
            {
                isSupported = false;
                LogFile.wrLog("Kingston.IsKingsLedRamModule get exception:" + exception.Message, true);
            }
            return isSupported;
        }

        /// <summary>
        /// Returns true only when SPDInfos has at least one entry and every entry has X168 equal to
        /// 0x10. An empty list leaves allMatch false.
        /// </summary>
        private bool ChkSpdCondition(MemorySPDDumpFile spdDumpInfos)
        {
            bool allMatch = false;
            if (spdDumpInfos == null)
            {
                return false;
            }
            try
            {
                foreach (MemorySPDInfo spdInfo in spdDumpInfos.SPDInfos)
                {
                    if (spdInfo.X168 != 0x10)
                    {
                        allMatch = false;
                        break;
                    }
                    allMatch = true;
                }
            }
            catch (Exception exception)
            {
                allMatch = false;
                LogFile.wrLog("Kingston.ChkSpdCondition get exception:" + exception.Message, true);
            }
            return allMatch;
        }

        /// <summary>
        /// Maps the generic effect enum onto the module's modes. Any value not listed becomes
        /// KeepCurrentMode, which set_mode rejects.
        /// </summary>
        private KingstonLedModeV4 ConvertToKingston_LedMode(UleLightingEffectModes iPattern)
        {
            switch (iPattern)
            {
                case UleLightingEffectModes.Off:
                    return KingstonLedModeV4.Off;

                case UleLightingEffectModes.Still:
                    return KingstonLedModeV4.Static;

                case UleLightingEffectModes.Breath:
                    return KingstonLedModeV4.Breath;

                case UleLightingEffectModes.Flash:
                    return KingstonLedModeV4.Blink;

                case UleLightingEffectModes.DFlash:
                    return KingstonLedModeV4.DBlink;

                case UleLightingEffectModes.Cycle:
                    return KingstonLedModeV4.ColorCycle;

                case UleLightingEffectModes.Rainbow:
                    return KingstonLedModeV4.Rainbow;
            }
            return KingstonLedModeV4.KeepCurrentMode;
        }

        /// <summary>
        /// Low byte of a 16-bit value. For example, 0x07D0 gives 0xD0.
        /// </summary>
        private byte GetLSB(ushort uVal) =>
            ((byte)uVal);

        /// <summary>
        /// High byte of a 16-bit value. For example, 0x07D0 gives 0x07.
        /// </summary>
        private byte GetMSB(ushort uVal) =>
            ((byte)(uVal >> 8));

        public void Reset()
        {
        }

        /// <summary>
        /// Writes iBright * 10 to register 0xdd, but only in the modes listed. Breath, Off and
        /// Rainbow return 0x10dd without writing. The product is cast to byte, so 26 gives 260,
        /// which wraps to 4.
        /// </summary>
        private uint set_bright(int iBright)
        {
            uint result = 0;
            byte brightValue = (byte)(iBright * 10);
            switch (this.curMode)
            {
                case KingstonLedModeV4.ColorCycle:
                case KingstonLedModeV4.Blink:
                case KingstonLedModeV4.DBlink:
                case KingstonLedModeV4.Static:
                    // This pattern repeats throughout the class: write target 0, then target 1,
                    // sleeping 10 ms after each write. Only the second write's code is returned.
                    if (this.bIsSkxCpu)
                    {
                        result = InvkSMBCtrl.Skx_SMB_ByteRW(0, this.mcuSAddr, 0xdd, brightValue, ref this.pNull, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.Skx_SMB_ByteRW(1, this.mcuSAddr, 0xdd, brightValue, ref this.pNull, 0);
                        Thread.Sleep(10);
                        return result;
                    }
                    result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xdd, brightValue, ref this.pNull, 0, 0);
                    Thread.Sleep(10);
                    return result;
            }
            return 0x10dd;
        }

        /// <summary>
        /// Writes red, green and blue to registers 0xec, 0xed and 0xee. It writes only when curMode
        /// is Breath, Blink, DBlink or Static. In ColorCycle, Rainbow and Off it returns 0x10dd
        /// without writing, which is why callers set the mode first.
        /// </summary>
        private uint set_color(byte r, byte g, byte b)
        {
            uint result = 0;
            switch (this.curMode)
            {
                case KingstonLedModeV4.Breath:
                case KingstonLedModeV4.Blink:
                case KingstonLedModeV4.DBlink:
                case KingstonLedModeV4.Static:
                    if (this.bIsSkxCpu)
                    {
                        result = InvkSMBCtrl.Skx_SMB_ByteRW(0, this.mcuSAddr, 0xec, r, ref this.pNull, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.Skx_SMB_ByteRW(0, this.mcuSAddr, 0xed, g, ref this.pNull, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.Skx_SMB_ByteRW(0, this.mcuSAddr, 0xee, b, ref this.pNull, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.Skx_SMB_ByteRW(1, this.mcuSAddr, 0xec, r, ref this.pNull, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.Skx_SMB_ByteRW(1, this.mcuSAddr, 0xed, g, ref this.pNull, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.Skx_SMB_ByteRW(1, this.mcuSAddr, 0xee, b, ref this.pNull, 0);
                        Thread.Sleep(10);
                        return result;
                    }
                    result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xec, r, ref this.pNull, 0, 0);
                    Thread.Sleep(10);
                    result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xed, g, ref this.pNull, 0, 0);
                    Thread.Sleep(10);
                    result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xee, b, ref this.pNull, 0, 0);
                    Thread.Sleep(10);
                    return result;
            }
            return 0x10dd;
        }

        /// <summary>
        /// Writes the mode byte to a register chosen by mode family: 0xe4 for off, static and the
        /// blink and breath modes, 0xe3 for colour cycle, and 0xe2 for rainbow. It records the new
        /// mode in curMode. Unknown is first turned into KeepCurrentMode, so it falls into the
        /// default case and returns 0x10dd.
        /// </summary>
        private uint set_mode(KingstonLedModeV4 mode)
        {
            uint result = 0;
            if (mode == KingstonLedModeV4.Unknown)
            {
                mode = KingstonLedModeV4.KeepCurrentMode;
            }
            switch (mode)
            {
                case KingstonLedModeV4.Off:
                case KingstonLedModeV4.Breath:
                case KingstonLedModeV4.Blink:
                case KingstonLedModeV4.DBlink:
                case KingstonLedModeV4.Static:
                    if (this.bIsSkxCpu)
                    {
                        result = InvkSMBCtrl.Skx_SMB_ByteRW(0, this.mcuSAddr, 0xe4, (byte)mode, ref this.pNull, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.Skx_SMB_ByteRW(1, this.mcuSAddr, 0xe4, (byte)mode, ref this.pNull, 0);
                        Thread.Sleep(10);
                        this.curMode = mode;
                    }
                    else
                    {
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xe4, (byte)mode, ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        this.curMode = mode;
                    }
                    // curMode is updated before this call because set_speed selects its registers
                    // from curMode. For Off and Static that call returns 0x10dd and writes
                    // nothing, and its result is not kept.
                    this.set_speed(this.sp_level);
                    break;

                // Colour cycle also resends the stored speed and writes 100 to register 0xdd, the
                // register set_bright uses.
                case KingstonLedModeV4.ColorCycle:
                    if (!this.bIsSkxCpu)
                    {
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xe3, (byte)mode, ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        this.curMode = mode;
                        result = this.set_speed(this.sp_level);
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xdd, 100, ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        break;
                    }
                    result = InvkSMBCtrl.Skx_SMB_ByteRW(0, this.mcuSAddr, 0xe3, (byte)mode, ref this.pNull, 0);
                    Thread.Sleep(10);
                    this.curMode = mode;
                    result = InvkSMBCtrl.Skx_SMB_ByteRW(1, this.mcuSAddr, 0xe3, (byte)mode, ref this.pNull, 0);
                    Thread.Sleep(10);
                    result = InvkSMBCtrl.Skx_SMB_ByteRW(1, this.mcuSAddr, 0xdd, 100, ref this.pNull, 0);
                    Thread.Sleep(10);
                    this.set_speed(this.sp_level);
                    break;

                // Rainbow writes no speed or brightness registers here.
                case KingstonLedModeV4.Rainbow:
                    if (this.bIsSkxCpu)
                    {
                        result = InvkSMBCtrl.Skx_SMB_ByteRW(0, this.mcuSAddr, 0xe2, (byte)mode, ref this.pNull, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.Skx_SMB_ByteRW(1, this.mcuSAddr, 0xe2, (byte)mode, ref this.pNull, 0);
                        Thread.Sleep(10);
                    }
                    else
                    {
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xe2, (byte)mode, ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                    }
                    this.curMode = mode;
                    break;

                // Any mode not listed returns 0x10dd and keeps the old curMode.
                default:
                    return 0x10dd;
            }
            this.curMode = mode;
            return result;
        }

        /// <summary>
        /// Converts a speed level into 16-bit timing values and writes them as high and low byte
        /// pairs to the registers that the current mode uses. iSp indexes the LEDTiming tables
        /// directly without a bound check here, so it must be a valid row. Modes other than Breath,
        /// Blink, DBlink and ColorCycle return 0x10dd, and sp_level is left as it was.
        /// </summary>
        private uint set_speed(int iSp)
        {
            uint result = 0;
            ushort timeBase0 = 0;
            ushort timeBase1 = 0;
            ushort timeBase2 = 0;
            int iTmp1 = 0;
            int iTmp2 = 0;
            ushort cnt = 0;
            ushort cnt2 = 0;
            byte channel = 0;
            LogFile.wrLog(string.Format("KingstonRamLedObject.set_speed({0}).", iSp), false);
            switch (this.curMode)
            {
                case KingstonLedModeV4.Breath:
                    // On an IT8295 controller, the timing depends on the firmware version bits 16
                    // to 19. A version that matches neither case below leaves all three values at
                    // 0.
                    if (this.MbMcuType == UleMcuTypes.Mcu_IT8295)
                    {
                        switch (this.MbMcuFwVer & 0xf0000)
                        {
                            // The first firmware family takes 20 off both table values and leaves
                            // timeBase2 at 0.
                            case 0x10000:
                                timeBase0 = (ushort)(LEDTiming.PluseTiming[iSp, 0] - 20);
                                timeBase1 = (ushort)(LEDTiming.PluseTiming[iSp, 1] - 20);
                                LogFile.wrLog(string.Format("[msg_715]: KingstonMemDevice, Set set_speed 1, _uVal = {0}, _uVal2 = {1}", timeBase0, timeBase1), false);
                                break;

                            // The second family subtracts offsets that depend on the level and
                            // sets a third value. Levels 6 and above use the table values
                            // unchanged with 50 as the third value.
                            case 0x20000:
                                iTmp1 = LEDTiming.PluseTiming[iSp, 0];
                                iTmp2 = LEDTiming.PluseTiming[iSp, 1];
                                LogFile.wrLog(string.Format("[msg_715]: KingstonMemDevice, Set set_speed 2, iTmp1 = {0}, iTmp2 = {1}", iTmp1, iTmp2), false);
                                switch (iSp)
                                {
                                    case 0:
                                    case 1:
                                        timeBase2 = 800;
                                        timeBase0 = (ushort)(iTmp1 - 120);
                                        timeBase1 = (ushort)(iTmp2 - 700);
                                        break;

                                    case 2:
                                    case 3:
                                        timeBase2 = 700;
                                        timeBase0 = (ushort)(iTmp1 - 160);
                                        timeBase1 = (ushort)(iTmp2 - 500);
                                        break;

                                    case 4:
                                    case 5:
                                        timeBase2 = 460;
                                        timeBase0 = (ushort)(iTmp1 - 160);
                                        timeBase1 = (ushort)(iTmp2 - 300);
                                        break;

                                    default:
                                        timeBase2 = 50;
                                        timeBase0 = (ushort)iTmp1;
                                        timeBase1 = (ushort)iTmp2;
                                        break;
                                }
                                LogFile.wrLog(string.Format("[msg_715]: KingstonMemDevice, Set set_speed 3, _uVal = {0}, _uVal2 = {1}, _uVal3 = {2}", timeBase0, timeBase1, timeBase2), false);
                                break;
                        }
                    }
                    else
                    {
                        // Other controllers use the table values as they are, with 100 as the
                        // third value.
                        timeBase0 = (ushort)LEDTiming.PluseTiming[iSp, 0];
                        timeBase1 = (ushort)LEDTiming.PluseTiming[iSp, 1];
                        timeBase2 = 100;
                        LogFile.wrLog(string.Format("[msg_715]: KingstonMemDevice, Set set_speed 4, _uVal = {0}, _uVal2 = {1}, _uVal3 = {2}", timeBase0, timeBase1, timeBase2), false);
                    }
                    // The on and off times are capped at 2000 (0x7d0). A subtraction above that
                    // goes below zero first wraps to a large ushort, and this cap then brings it
                    // down to 2000.
                    if (timeBase0 > 0x7d0)
                    {
                        timeBase0 = 0x7d0;
                    }
                    if (timeBase1 > 0x7d0)
                    {
                        timeBase1 = 0x7d0;
                    }
                    // On the two-target path, registers 0xdb and 0xdc get the fixed values 0 and
                    // 50 rather than timeBase2.
                    if (this.bIsSkxCpu)
                    {
                        for (channel = 0; channel < 2; channel++)
                        {
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 0xd7, this.GetMSB(timeBase0), ref this.pNull, 0);
                            Thread.Sleep(10);
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 0xd8, this.GetLSB(timeBase0), ref this.pNull, 0);
                            Thread.Sleep(10);
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 0xd9, this.GetMSB(timeBase1), ref this.pNull, 0);
                            Thread.Sleep(10);
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 0xda, this.GetLSB(timeBase1), ref this.pNull, 0);
                            Thread.Sleep(10);
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 0xdb, 0, ref this.pNull, 0);
                            Thread.Sleep(10);
                            // 220 is 0xdc, so 0xdb and 0xdc hold one 16-bit value with the high
                            // byte first. The same pair is used in the blink cases below.
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 220, 50, ref this.pNull, 0);
                            Thread.Sleep(10);
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 0xde, 100, ref this.pNull, 0);
                            Thread.Sleep(10);
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 0xdf, 0, ref this.pNull, 0);
                            Thread.Sleep(10);
                        }
                    }
                    else
                    {
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xd7, this.GetMSB(timeBase0), ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xd8, this.GetLSB(timeBase0), ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xd9, this.GetMSB(timeBase1), ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xda, this.GetLSB(timeBase1), ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        // Here timeBase2 itself fills the 0xdb/0xdc pair.
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xdb, this.GetMSB(timeBase2), ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 220, this.GetLSB(timeBase2), ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xde, 100, ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xdf, 0, ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                    }
                    break;

                // Single flash writes the on time to 0xd3/0xd4 and the value (period − on time +
                // 20) to 0xdb/0xdc. For example, a row of 100, 200 and 1000 gives 920, which is
                // sent as 0x03 and then 0x98.
                case KingstonLedModeV4.Blink:
                    timeBase0 = (ushort)LEDTiming.FlashTiming[iSp, 0];
                    timeBase1 = (ushort)LEDTiming.FlashTiming[iSp, 1];
                    timeBase2 = (ushort)LEDTiming.FlashTiming[iSp, 2];
                    cnt = (ushort)(timeBase2 - timeBase0);
                    cnt += 20;
                    if (this.bIsSkxCpu)
                    {
                        for (channel = 0; channel < 2; channel++)
                        {
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 0xd3, this.GetMSB(timeBase0), ref this.pNull, 0);
                            Thread.Sleep(10);
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 0xd4, this.GetLSB(timeBase0), ref this.pNull, 0);
                            Thread.Sleep(10);
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 0xdb, this.GetMSB(cnt), ref this.pNull, 0);
                            Thread.Sleep(10);
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 220, this.GetLSB(cnt), ref this.pNull, 0);
                            Thread.Sleep(10);
                        }
                    }
                    else
                    {
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xd3, this.GetMSB(timeBase0), ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xd4, this.GetLSB(timeBase0), ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xdb, this.GetMSB(cnt), ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 220, this.GetLSB(cnt), ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                    }
                    break;

                // Double flash writes the on time and cnt = slot − on time, plus cnt2 = period −
                // 2·on − cnt + 220 to 0xea/0xeb. For example, a row of 100, 300 and 1200 gives cnt
                // 200 and cnt2 1020.
                case KingstonLedModeV4.DBlink:
                    timeBase0 = (ushort)LEDTiming.FlashTiming[iSp, 0];
                    timeBase1 = (ushort)LEDTiming.FlashTiming[iSp, 1];
                    timeBase2 = (ushort)LEDTiming.FlashTiming[iSp, 2];
                    cnt = (ushort)(timeBase1 - timeBase0);
                    cnt2 = (ushort)(timeBase2 - 2 * timeBase0 - cnt);
                    cnt2 += 220;
                    if (this.bIsSkxCpu)
                    {
                        for (channel = 0; channel < 2; channel++)
                        {
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 0xd3, this.GetMSB(timeBase0), ref this.pNull, 0);
                            Thread.Sleep(10);
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 0xd4, this.GetLSB(timeBase0), ref this.pNull, 0);
                            Thread.Sleep(10);
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 0xdb, this.GetMSB(cnt), ref this.pNull, 0);
                            Thread.Sleep(10);
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 220, this.GetLSB(cnt), ref this.pNull, 0);
                            Thread.Sleep(10);
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 0xea, this.GetMSB(cnt2), ref this.pNull, 0);
                            Thread.Sleep(10);
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 0xeb, this.GetLSB(cnt2), ref this.pNull, 0);
                            Thread.Sleep(10);
                        }
                    }
                    else
                    {
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xd3, this.GetMSB(timeBase0), ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xd4, this.GetLSB(timeBase0), ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xdb, this.GetMSB(cnt), ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 220, this.GetLSB(cnt), ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xea, this.GetMSB(cnt2), ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xeb, this.GetLSB(cnt2), ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                    }
                    break;

                // Colour cycle takes 40 off the table value and caps the result at 2000. It writes
                // the fixed 16-bit value 50 to 0xd3/0xd4 and the step time to 0xd5/0xd6.
                case KingstonLedModeV4.ColorCycle:
                    timeBase0 = (ushort)(LEDTiming.CycleTiming[iSp] - 40);
                    if (timeBase0 > 0x7d0)
                    {
                        timeBase0 = 0x7d0;
                    }
                    if (this.bIsSkxCpu)
                    {
                        for (channel = 0; channel < 2; channel++)
                        {
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 0xd3, 0, ref this.pNull, 0);
                            Thread.Sleep(10);
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 0xd4, 50, ref this.pNull, 0);
                            Thread.Sleep(10);
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 0xd5, this.GetMSB(timeBase0), ref this.pNull, 0);
                            Thread.Sleep(10);
                            result = InvkSMBCtrl.Skx_SMB_ByteRW(channel, this.mcuSAddr, 0xd6, this.GetLSB(timeBase0), ref this.pNull, 0);
                            Thread.Sleep(10);
                        }
                    }
                    else
                    {
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xd3, 0, ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xd4, 50, ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xd5, this.GetMSB(timeBase0), ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                        result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xd6, this.GetLSB(timeBase0), ref this.pNull, 0, 0);
                        Thread.Sleep(10);
                    }
                    break;

                default:
                    return 0x10dd;
            }
            // The level is stored only after a mode that uses it has been written.
            this.sp_level = iSp;
            return result;
        }

        /// <summary>
        /// Ends the settings part of a frame by writing 2 to register 0xe1. Apply must still
        /// follow.
        /// </summary>
        private uint SetCmdDone()
        {
            uint result = 0;
            if (this.bIsSkxCpu)
            {
                result = InvkSMBCtrl.Skx_SMB_ByteRW(0, this.mcuSAddr, 0xe1, 2, ref this.pNull, 0);
                Thread.Sleep(10);
                result = InvkSMBCtrl.Skx_SMB_ByteRW(1, this.mcuSAddr, 0xe1, 2, ref this.pNull, 0);
                Thread.Sleep(10);
                return result;
            }
            result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xe1, 2, ref this.pNull, 0, 0);
            return result;
        }

        /// <summary>
        /// Shows a static black colour, not mode Off. It sends colour 0 at brightness level 9,
        /// which becomes 100 in register 0xdd, and keeps the stored speed. An unsupported module
        /// logs a message and returns 0.
        /// </summary>
        public uint DarkOff()
        {
            uint result = 0;
            if (!this.IsSupported)
            {
                LogFile.wrLog("Kingston.TurnOff() - bCanControl is false.", true);
                return result;
            }
            result = this.SetLedEffect(UleLightingEffectModes.Still, 0, 9, -1);
            return result;
        }

        /// <summary>
        /// Opens a frame by writing 1 to register 0xe1.
        /// </summary>
        private uint StartSetCmd()
        {
            uint result = 0;
            if (this.bIsSkxCpu)
            {
                result = InvkSMBCtrl.Skx_SMB_ByteRW(0, this.mcuSAddr, 0xe1, 1, ref this.pNull, 0);
                Thread.Sleep(10);
                result = InvkSMBCtrl.Skx_SMB_ByteRW(1, this.mcuSAddr, 0xe1, 1, ref this.pNull, 0);
                Thread.Sleep(10);
                return result;
            }
            result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xe1, 1, ref this.pNull, 0, 0);
            return result;
        }

        /// <summary>
        /// Effect thread started by SetLedEffect. Its loops never end on their own, and
        /// StopLedEffectThread ends them. The mode is read before the first PollingLedEffect(true,
        /// …), because that call switches curMode to Static. Nothing sleeps between steps, so each
        /// frame's pace comes from the 10 ms waits in the register writes.
        /// </summary>
        private void KingstoneLedEffThread()
        {
            int stepCount = 25;
            int num2 = 1;
            int num3 = 100;
            int argb = 0;
            double h = 0.0;
            double s = 0.0;
            double max = 0.0;
            double lightness = 0.5;
            double lightnessStep = 0.02;
            Color color = Color.FromArgb(this.ksColor);
            // This has six entries; sp_level is held within them, so the default level 6 takes the
            // last.
            ushort[] defDelayMs = new ushort[] { 100, 200, 300, 300, 400, 400 };
            if (this.curMode == KingstonLedModeV4.Breath)
            {
                ColorUtil.RGB2HSL(color, out h, out s, out max);
                // Pause at each end of a breath. For example, with ksSpeed 1000 and sp_level 2 it
                // is 500 − 300 = 200 ms. A result of 0 or below skips the pause.
                num3 = (this.ksSpeed / 2) - defDelayMs[Math.Max(0, Math.Min(this.sp_level, defDelayMs.Length - 1))];
                // The first frame sets Static mode, the stored colour and brightness. Later frames
                // send only the colour.
                this.PollingLedEffect(true, this.ksColor);
                while (true)
                {
                    int step;
                    // Lightness always starts at 0.5 and moves in steps of 0.02 over 25 steps,
                    // whatever lightness the chosen colour has. Only hue and saturation come from
                    // ksColor.
                    if (num2 == 1)
                    {
                        for (step = stepCount - 1; step > -1; step--)
                        {
                            lightness -= lightnessStep;
                            // The guard skips the last step, where lightness reaches about zero.
                            // The upward loop skips its last step the same way, when lightness
                            // gets back to 0.5.
                            if (lightness > 0.0)
                            {
                                color = ColorUtil.HSL2RGB(h, s, lightness);
                                argb = color.ToArgb();
                                this.PollingLedEffect(false, argb);
                            }
                        }
                        num2 = 0;
                        if (num3 > 0)
                        {
                            Thread.Sleep(num3);
                        }
                        continue;
                    }
                    for (step = 1; step < (stepCount + 1); step++)
                    {
                        lightness += lightnessStep;
                        if (lightness < 0.5)
                        {
                            color = ColorUtil.HSL2RGB(h, s, lightness);
                            argb = color.ToArgb();
                            this.PollingLedEffect(false, argb);
                        }
                    }
                    num2 = 1;
                    if (num3 > 0)
                    {
                        Thread.Sleep(num3);
                    }
                }
            }
            // Any other mode that reaches here ends the thread right away.
            if ((this.curMode != KingstonLedModeV4.Blink) && (this.curMode != KingstonLedModeV4.DBlink))
            {
                return;
            }
            int onTime = 0;
            int flashCount = 1;
            if (this.curMode == KingstonLedModeV4.Blink)
            {
                flashCount = 1;
                onTime = LEDTiming.FlashTiming[this.sp_level, 0];
                num2 = LEDTiming.FlashTiming[this.sp_level, 1];
                num3 = LEDTiming.FlashTiming[this.sp_level, 2];
            }
            else
            {
                flashCount = 2;
                onTime = LEDTiming.DFlashTiming[this.sp_level, 0];
                num2 = LEDTiming.DFlashTiming[this.sp_level, 1];
                num3 = LEDTiming.DFlashTiming[this.sp_level, 2];
            }
            // For example, a double-flash row of 200, 500 and 2000 gives two flashes that are each
            // 200 ms on and 300 ms off, followed by 2000 − 1000 = 1000 ms of rest.
            int restTime = num3 - (num2 * flashCount);
            this.PollingLedEffect(true, this.ksColor);
            while (true)
            {
                for (int i = 0; i < flashCount; i++)
                {
                    this.PollingLedEffect(false, this.ksColor);
                    Thread.Sleep(onTime);
                    // Colour 0 sends black for the off part of each flash.
                    this.PollingLedEffect(false, 0);
                    if ((num2 - onTime) > 0)
                    {
                        Thread.Sleep(num2 - onTime);
                    }
                }
                if (restTime > 0)
                {
                    Thread.Sleep(restTime);
                }
            }
        }

        /// <summary>
        /// Breath loop driven by an effect config rather than by the stored fields. Hue and
        /// saturation come from the config colour, but the first frame sends ksColor. Every step is
        /// written without a lightness guard, and there is a fixed 100 ms pause at each end.
        /// </summary>
        private void KingstonModeLedEffBreathThd(UleLedEffectConfig newLedEffectConfig)
        {
            bool darkening = true;
            int argb = 0;
            int stepCount = 0x19;
            double h = 0.0;
            double s = 0.0;
            double max = 0.0;
            double lightness = 0.5;
            double lightnessStep = 0.02;
            int nCurrentLedBrightness = 0;
            Color brightColor = Color.FromArgb(0, 0, 0);
            brightColor = Color.FromArgb(newLedEffectConfig.LedColor.Red,
                                         newLedEffectConfig.LedColor.Green,
                                         newLedEffectConfig.LedColor.Blue);
            nCurrentLedBrightness = newLedEffectConfig.Brightness;
            ColorUtil.RGB2HSL(brightColor, out h, out s, out max);
            // Splits the config speed evenly over the 25 steps. For example, 1000 gives 40 ms per
            // step. A speed below 25 gives 0, so the steps follow each other as fast as the bus
            // writes allow.
            int speedx = newLedEffectConfig.Speed / stepCount;
            this.PollingLedEffect(true, this.ksColor, nCurrentLedBrightness);
            int endPause = 100;
            if (endPause > 0)
            {
                Thread.Sleep(endPause);
            }
            while (true)
            {
                int step;
                if (darkening)
                {
                    for (step = stepCount - 1; step > -1; step--)
                    {
                        lightness -= lightnessStep;
                        brightColor = ColorUtil.HSL2RGB(h, s, lightness);
                        argb = brightColor.ToArgb();
                        this.PollingLedEffect(false, argb, nCurrentLedBrightness);
                        Thread.Sleep(speedx);
                    }
                    darkening = false;
                    if (endPause > 0)
                    {
                        Thread.Sleep(endPause);
                    }
                    continue;
                }
                for (step = 1; step < (stepCount + 1); step++)
                {
                    lightness += lightnessStep;
                    brightColor = ColorUtil.HSL2RGB(h, s, lightness);
                    argb = brightColor.ToArgb();
                    this.PollingLedEffect(false, argb, nCurrentLedBrightness);
                    Thread.Sleep(speedx);
                }
                darkening = true;
                if (endPause > 0)
                {
                    Thread.Sleep(endPause);
                }
            }
        }

        /// <summary>
        /// Flash loop driven by an effect config. It uses the DDR timing tables at the stored
        /// sp_level. Any mode other than Blink is treated as double flash.
        /// </summary>
        private void KingstonModeLedEffFlashThd(UleLedEffectConfig newLedEffectConfig)
        {
            int i;
            int onTime = 0;
            int flashSlot = 0;
            int period = 0;
            int flashCount = 1;
            bool isFirst = true;
            int nCurrentLedBrightness = newLedEffectConfig.Brightness;
            // Packs the config colour as ARGB with alpha 0xFF. For example, red 255, green 128 and
            // blue 0 give 0xFFFF8000.
            int nLightColor = -16777216 | (newLedEffectConfig.LedColor.Red << 0x10) | (newLedEffectConfig.LedColor.Green << 8) | newLedEffectConfig.LedColor.Blue;
            if (this.curMode == KingstonLedModeV4.Blink)
            {
                flashCount = 1;
                onTime = LEDTiming.DDR_FlashTiming[this.sp_level, 0];
                flashSlot = LEDTiming.DDR_FlashTiming[this.sp_level, 1];
                period = LEDTiming.DDR_FlashTiming[this.sp_level, 2];
                LogFile.wrLog(string.Format("[msg_223]: KingstonMemDevice, Set Flash, wt0 = {0}, wt1 = {1}, wt2 = {2}", onTime, flashSlot, period), false);
            }
            else
            {
                flashCount = 2;
                onTime = LEDTiming.DDR_DFlashTiming[this.sp_level, 0];
                flashSlot = LEDTiming.DDR_DFlashTiming[this.sp_level, 1];
                period = LEDTiming.DDR_DFlashTiming[this.sp_level, 2];
                LogFile.wrLog(string.Format("[msg_223]: KingstonMemDevice, Set DFlash, wt0 = {0}, wt1 = {1}, wt2 = {2}", onTime, flashSlot, period), false);
            }
            // offTime is the dark gap between flashes in a group. restTime is the rest of the period
            // after the group, and it is skipped when it is not positive.
            int offTime = flashSlot - onTime;
            int restTime = period - (flashSlot * flashCount);
            LogFile.wrLog(string.Format("[msg_223]: KingstonMemDevice, Set (D)Flash, offtime = {0}, offtime2 = {1}", offTime, restTime), false);
            while (true)
            {
                for (i = 0; i < flashCount; i++)
                {
                    // Only the first flash sends the full setup frame with mode and brightness.
                    // After that only the colour changes.
                    if (isFirst)
                    {
                        this.PollingLedEffect(true, nLightColor, nCurrentLedBrightness);
                        isFirst = false;
                    }
                    else
                    {
                        this.PollingLedEffect(false, nLightColor, nCurrentLedBrightness);
                    }
                    Thread.Sleep(onTime);
                    this.PollingLedEffect(false, 0, nCurrentLedBrightness);
                    Thread.Sleep(offTime);
                }
                if (restTime > 0)
                {
                    Thread.Sleep(restTime);
                }
            }
        }

        /// <summary>
        /// Sends one complete frame. When bInit is set, set_mode(Static) runs before set_color and
        /// set_bright, because both of them skip Breath, and set_color also skips Off, ColorCycle
        /// and Rainbow. The colour bytes come from bits 16–23, 8–15 and 0–7, and the alpha byte is
        /// ignored.
        /// </summary>
        private void PollingLedEffect(bool bInit, int iColor)
        {
            this.StartSetCmd();
            if (bInit)
            {
                this.set_mode(KingstonLedModeV4.Static);
            }
            this.set_color((byte)(iColor >> 0x10), (byte)(iColor >> 8), (byte)iColor);
            if (bInit)
            {
                // Brightness comes from the stored level. It is shifted by one here and scaled by
                // ten in set_bright.
                this.set_bright(this.ksBrig_Lv + 1);
            }
            this.SetCmdDone();
            this.Apply();
        }

        /// <summary>
        /// Same frame as the overload above, except that brightness comes from the argument rather
        /// than from ksBrig_Lv.
        /// </summary>
        private void PollingLedEffect(bool bInit, int iColor, int curBrightness)
        {
            this.StartSetCmd();
            if (bInit)
            {
                this.set_mode(KingstonLedModeV4.Static);
            }
            this.set_color((byte)(iColor >> 0x10), (byte)(iColor >> 8), (byte)iColor);
            if (bInit)
            {
                this.set_bright(curBrightness + 1);
            }
            this.SetCmdDone();
            this.Apply();
        }

        /// <summary>
        /// Commits the frame by writing 3 to register 0xe1. This comes after SetCmdDone in every
        /// frame here.
        /// </summary>
        private uint Apply()
        {
            uint result = 0;
            if (this.bIsSkxCpu)
            {
                result = InvkSMBCtrl.Skx_SMB_ByteRW(0, this.mcuSAddr, 0xe1, 3, ref this.pNull, 0);
                Thread.Sleep(10);
                result = InvkSMBCtrl.Skx_SMB_ByteRW(1, this.mcuSAddr, 0xe1, 3, ref this.pNull, 0);
                Thread.Sleep(10);
                return result;
            }
            result = InvkSMBCtrl.MCU_Rw(this.mcuSAddr, 0xe1, 3, ref this.pNull, 0, 0);
            return result;
        }

        /// <summary>
        /// Does nothing when no thread is alive. An effect thread that has already ended keeps its
        /// reference until a new one replaces it.
        /// </summary>
        private void StopLedEffectThread()
        {
            if ((this.gModeLedEffThd != null) && this.gModeLedEffThd.IsAlive)
            {
                this.gModeLedEffThd.Abort();
                this.gModeLedEffThd = null;
            }
        }

        public string Manufacturer { get; set; }

        /// <summary>
        /// Set to Unknown by the constructor.
        /// </summary>
        private KingstonLedModeV4 CurrentLedMode { get; set; }

        /// <summary>
        /// Chooses the two-target Skx_SMB_ByteRW path over the single MCU_Rw write in every
        /// register helper.
        /// </summary>
        private bool bIsSkxCpu { get; set; }

        /// <summary>
        /// The effect thread started by SetLedEffect for breath, flash and double flash.
        /// </summary>
        private Thread gModeLedEffThd { get; set; }

        /// <summary>
        /// Result of SPD detection. SetLedEffect and DarkOff refuse to touch the hardware while it
        /// is false.
        /// </summary>
        public bool IsSupported { get; set; }

        /// <summary>
        /// Brightness level for the effect thread's setup frame. It is shifted by one and then
        /// scaled by ten before it reaches register 0xdd.
        /// </summary>
        private int ksBrig_Lv { get; set; }

        /// <summary>
        /// ARGB colour of the last request. The breath and flash threads take their base colour
        /// from it.
        /// </summary>
        private int ksColor { get; set; }

        /// <summary>
        /// Value from UleBreathTiming.To for the stored speed level. The breath thread halves it to
        /// get its end pause.
        /// </summary>
        private ushort ksSpeed { get; set; }

        private byte mcuSAddr { get; set; }

        /// <summary>
        /// Together with MbMcuFwVer, selects the breath timing rules in set_speed.
        /// </summary>
        private UleMcuTypes MbMcuType { get; set; }

        private uint MbMcuFwVer { get; set; }

        /// <summary>
        /// Last mode written by set_mode, or the animated mode chosen by SetLedEffect. The setters
        /// read it to decide which registers apply.
        /// </summary>
        private KingstonLedModeV4 curMode { get; set; }

        /// <summary>
        /// Row index into the LEDTiming tables. It is changed by SetLedEffect for any speed other
        /// than -1, and by set_speed after a successful write.
        /// </summary>
        private int sp_level { get; set; }

        public UleDeviceTypes Type { get; set; }

        public UleMemDeviceVendor Vendor { get; set; }
    }
}
