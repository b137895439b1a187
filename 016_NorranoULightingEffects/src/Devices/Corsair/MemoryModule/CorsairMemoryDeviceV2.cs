/*
 * Drives RGB lighting on memory modules by writing bytes to a microcontroller on each module over
 * SMBus. The constructor checks that every installed module reports the expected vendor and part
 * prefix. It then probes eight bus addresses and keeps the ones that answer in DDR_ADDR, which
 * every later command loops over. SetLedEffect maps a requested mode onto an effect configuration
 * kept across calls, pushes colour and pattern frames to each module, and arms a timer whose
 * callback repeatedly writes register 0xC0 on every module. On Skx systems each write goes through
 * Skx_SMB_ByteRW with a controller chosen by address; otherwise it goes through MCU_Rw.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using Norrano.ULightingEffects.LED_V4;
using static Norrano.ULightingEffects.Utilities.LogFile;


namespace Norrano.ULightingEffects.Devices.Corsair.MemoryModule
{
    /// <summary>
    /// Implements IUleDevice for the modules found at construction. Per-device state lives in
    /// DDR_ADDR, bSkxCpu and Set_Effect_Seting, and no method probes the bus again after the
    /// constructor.
    /// </summary>
    public class CorsairMemoryDeviceV2 : IUleDevice
    {
        /// <summary>
        /// Records the mode chosen by the latest SetLedEffect call and starts as Unknown.
        /// </summary>
        private CorsairLedModeV2 CurrentLedMode { get; set; }
        /// <summary>
        /// Selects the Skx write path for every command and is fixed at construction.
        /// </summary>
        private bool bSkxCpu { get; set; }

        /// <summary>
        /// Kept between calls. When SetLedEffect gets newColor -1, the colours from the previous
        /// call are sent again, including the zeros left by Off.
        /// </summary>
        private CorsairLedEffectConfig Set_Effect_Seting;

        /// <summary>
        /// Bus addresses of the modules that answered the probe, in ascending order from the
        /// 0xB0–0xBE candidate list. When no module answered it is empty, and every command loop
        /// then does nothing.
        /// </summary>
        List<byte> DDR_ADDR = new List<byte>();

        /// <summary>
        /// Created without a schedule. SetLedEffect stops it on every call and restarts it only for
        /// the animated modes.
        /// </summary>
        private System.Threading.Timer Sync_timer;

        /// <summary>
        /// Probing happens only here, so modules added later are not seen. bSkxCpu must be set
        /// before detection because the probe itself picks the Skx or MCU path.
        /// </summary>
        public CorsairMemoryDeviceV2(List<UleRamModuleInformation> lstRamInfos, UleMcuTypes mom, UleMBIdentifyNumber mb_id ,bool bIsSkx = false)
        {           
            IsSupported = false;
            bSkxCpu = bIsSkx;
            CurrentLedMode = CorsairLedModeV2.Unknown;
            Set_Effect_Seting = new CorsairLedEffectConfig();

            // Fills DDR_ADDR as a side effect. Returns false if any module fails the vendor or
            // part-number check.
            IsSupported = IsCorsairLedRamModule_V2(lstRamInfos);

            if (IsSupported)
            {
                Vendor = UleMemDeviceVendor.CorsairV2;
                Type = UleDeviceTypes.MemoryModule;
                Manufacturer = "Corsair DDR";
                
                #region AMD X570 platform Get Control on the SMBus

                // For the listed AMD board identifiers, each found module gets 0x4B written to
                // register 0x24 before any lighting command. The loop stops at the first nonzero
                // return, and the log reports that result. With DDR_ADDR empty, ret stays 0 and
                // success is logged.
                if (mb_id == UleMBIdentifyNumber.A_AM4 || mb_id == UleMBIdentifyNumber.A_AX370 || mb_id == UleMBIdentifyNumber.A_AX470 ||
                    mb_id == UleMBIdentifyNumber.A_B450 || mb_id == UleMBIdentifyNumber.A_X399 || mb_id == UleMBIdentifyNumber.A_X570 ||
                    mb_id == UleMBIdentifyNumber.A_X599 || mb_id == UleMBIdentifyNumber.A_B550 )
                {
                    byte data = 0xff;
                    uint ret = 0;

                    foreach (byte b in this.DDR_ADDR)
                    {
                        ret = InvkSMBCtrl.MCU_Rw(b, 0x24, 0x4B, ref data, 0x00, 0);
                        if (ret != 0)
                            break;
                    }

                    if (ret == 0)
                        wrLog("AMD SMBus set 0x24 to 0x4B - Success!", true);
                    else
                        wrLog("AMD SMBus set 0x24 to 0x4B - FAIL!", true);
                }
                #endregion
            }
            // Created even when unsupported, so SetLedEffect can always call Change on it. The
            // one-argument Timer constructor leaves it idle until Change gives it a due time.
            Sync_timer = new System.Threading.Timer(Sync_Timer);
        }

        #region IUleDevice Interface
        public bool IsSupported { get; set; }
        public UleMemDeviceVendor Vendor { get; set; }
        public UleDeviceTypes Type { get; set; }
        public string Manufacturer { get; set; }

        /// <summary>
        /// Returns 0, or 0x111D when the constructor found no supported modules. Each branch
        /// returns only after its frames and commit writes have gone to every module, because
        /// SetColor and SetPattern each pause 150 ms before returning.
        /// </summary>
        public uint SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            // Stops the periodic sync before any new frames are written, since a due time of
            // Timeout.Infinite disables the callback. This runs even on the unsupported path.
            Sync_timer.Change(Timeout.Infinite, 8192);

            uint ret;

            // Default Color
            Color intcol = Color.FromArgb(newColor);

            ret = 0x00000000;

            if (!IsSupported)
            {
                ret = 0x0000111D; //UNSUPPORT
                return ret;
            }

            // A value of -1 keeps the colours already stored. Both colour slots get the same
            // value, so the second colour of an effect repeats the first.
            if (newColor != -1)
            {
                Set_Effect_Seting.ColorR1 = intcol.R;
                Set_Effect_Seting.ColorG1 = intcol.G;
                Set_Effect_Seting.ColorB1 = intcol.B;

                Set_Effect_Seting.ColorR2 = intcol.R;
                Set_Effect_Seting.ColorG2 = intcol.G;
                Set_Effect_Seting.ColorB2 = intcol.B;
            }

            switch (effectMode)
            {
                // Breath uses effect 0x01 with colour type 0x01. The sync timer then fires 150 ms
                // later and every 8192 ms after that.
                case UleLightingEffectModes.Breath:

                    CurrentLedMode = CorsairLedModeV2.Color_Pulse;
                    Set_Effect_Seting.Effect_ID = 0x01;
                    Set_Effect_Seting.Direction = 0x00;
                    Set_Effect_Seting.Color_Type = 0x01;
                    Set_Effect_Seting.Speed = 0x02;

                    // SetPattern blocks for 150 ms before the timer is armed.
                    SetPattern(Set_Effect_Seting);

                    Sync_timer.Change(150, 8192);
                    break;

                // Cycle and Rainbow both use colour type 0x00, direction 0x01 and a 20000 ms sync
                // period. They differ only in effect ID, 0x08 here versus 0x03.
                case UleLightingEffectModes.Cycle:
                    CurrentLedMode = CorsairLedModeV2.Rainbow;
                    Set_Effect_Seting.Effect_ID = 0x08;
                    Set_Effect_Seting.Direction = 0x01;
                    Set_Effect_Seting.Color_Type = 0x00;
                    Set_Effect_Seting.Speed = 0x01;

                    SetPattern(Set_Effect_Seting);
                    Sync_timer.Change(150, 20000);
                    break;

                // Off zeroes both colour slots in the shared config, so a later call with newColor
                // -1 stays black until a colour is given. It leaves the sync timer stopped.
                case UleLightingEffectModes.Off:
                    CurrentLedMode = CorsairLedModeV2.Static;
                    Set_Effect_Seting.ColorR1 = 0x00;
                    Set_Effect_Seting.ColorG1 = 0x00;
                    Set_Effect_Seting.ColorB1 = 0x00;

                    Set_Effect_Seting.ColorR2 = 0x00;
                    Set_Effect_Seting.ColorG2 = 0x00;
                    Set_Effect_Seting.ColorB2 = 0x00;
                    Set_Effect_Seting.Effect_ID = 0x10;
                    Set_Effect_Seting.Direction = 0x00;
                    Set_Effect_Seting.Color_Type = 0x01;
                    Set_Effect_Seting.Speed = 0x00;

                    // The static colour frame goes out first, then the pattern. Each is followed
                    // by its own 150 ms pause, so this branch blocks for about 300 ms.
                    SetColor(Set_Effect_Seting.ColorR1, Set_Effect_Seting.ColorG1, Set_Effect_Seting.ColorB1);
                    SetPattern(Set_Effect_Seting);
                    break;

                case UleLightingEffectModes.Rainbow:
                    CurrentLedMode = CorsairLedModeV2.Rainbow_Wave;
                    Set_Effect_Seting.Effect_ID = 0x03;
                    Set_Effect_Seting.Direction = 0x01;
                    Set_Effect_Seting.Color_Type = 0x00;
                    Set_Effect_Seting.Speed = 0x01;

                    SetPattern(Set_Effect_Seting);

                    Sync_timer.Change(150, 20000);
                    break;

                // Any other mode falls back to static effect 0x10 with the stored colours. The
                // sync timer stays stopped.
                default:
                    CurrentLedMode = CorsairLedModeV2.Static;
                    Set_Effect_Seting.Effect_ID = 0x10;
                    Set_Effect_Seting.Direction = 0x00;
                    Set_Effect_Seting.Color_Type = 0x01;
                    Set_Effect_Seting.Speed = 0x00;

                    SetColor(Set_Effect_Seting.ColorR1, Set_Effect_Seting.ColorG1, Set_Effect_Seting.ColorB1);
                    SetPattern(Set_Effect_Seting);
                    break;
            }

            return ret;
        }
        /// <summary>
        /// Each module is reset one at a time, with a 150 ms pause after each one. On Skx, the
        /// same controller split as the other commands is used.
        /// </summary>
        public void Reset()
        {
            // The calling thread blocks for 150 ms per module, for example 600 ms with four
            // modules. The sync timer is not stopped here.
            foreach (byte i in this.DDR_ADDR)
            {
                if (bSkxCpu)
                {
                    if (i < 0xB8)
                    {
                        Set_Reset_Mcu_SKY(0, i);
                    }
                    else
                    {
                        Set_Reset_Mcu_SKY(1, i);
                    }
                }
                else
                {
                    // The non-Skx path writes 0x01 to register 0x23 through MCU_Rw.
                    Set_Reset_Mcu( i);
                }
                Thread.Sleep(150);
            }
        }
        /// <summary>
        /// Same as SetLedEffect with Off. Passing 0 rather than -1 zeroes the colour slots before
        /// Off zeroes them again, and the sync timer ends up stopped.
        /// </summary>
        public uint DarkOff()
        {
            return SetLedEffect(UleLightingEffectModes.Off, 0x00000000, 0, 0);
        }
        #endregion IUleDevice Interface

        #region McuDevice Commnad Method

        /// <summary>
        /// Returns false when the list is empty, when any entry is not Corsair, when its part
        /// number is empty or lacks the "cmw" prefix, or when anything throws. Otherwise it returns
        /// true however many addresses answered, so DDR_ADDR may be empty while IsSupported is
        /// true.
        /// </summary>
        private bool IsCorsairLedRamModule_V2(List<UleRamModuleInformation> lstRam)
        {
            byte data = 0xFF;
            bool ret = true;

            // Eight candidate addresses, the even values 0xB0 through 0xBE.
            List<byte> target = new List<byte>() { 0xB0, 0xB2, 0xB4, 0xB6, 0xB8, 0xBA, 0xBC, 0xBE };

            if (lstRam.Count < 1)
                return false;
            try
            {
                //Has any not corsair ram?
                foreach (UleRamModuleInformation item in lstRam)
                {
                    // Manufacture is lower-cased and trimmed, so " CORSAIR " passes. A null
                    // Manufacture ends in the catch and returns false, and so does a part number
                    // shorter than three characters, where Substring throws.
                    if (item.Manufacture.ToLower().Trim() != "corsair")
                        return false;
                    else if (String.IsNullOrEmpty(item.PartNumber))
                        return false;
                    else if (item.PartNumber.ToLower().Trim().Substring(0, 3) != "cmw")
                        return false;
                }

                // Cleared so each detection starts from an empty list. The order of the list
                // follows target.
                DDR_ADDR.Clear();
                //Find memory module position from SMBus
                foreach (byte b in target)
                {
                    //Skx platform need m distincguish to central 1 or central 0.
                    if (bSkxCpu)
                    {
                        // During detection, addresses below 0xB8 are probed on controller 0 and
                        // the rest on controller 1, the same split as the command paths further down.
                        if (b < 0xB8)
                        {
                            // Reads register 0x44 once per address, and a reply of 1, 2 or 3 marks
                            // a module as present. Unlike the MCU path below, this path makes no
                            // retry.
                            if (InvkSMBCtrl.Skx_SMB_ByteRW(0x00, b, 0x44, 2, ref data, 1) == 0)
                                if (data == 0x03 || data == 0x02 || data == 0x01)
                                    DDR_ADDR.Add(b);
                        }
                        else
                        {
                            if (InvkSMBCtrl.Skx_SMB_ByteRW(0x01, b, 0x44, 2, ref data, 1) == 0)
                                if (data == 0x03 || data == 0x02 || data == 0x01)
                                    DDR_ADDR.Add(b);
                        }
                    }
                    else
                    {
                        // Makes up to five read attempts per address. The first reply of 1, 2 or 3
                        // adds the address and ends the retries, so each address is added at most
                        // once. A failed read or any other value moves on to the next attempt.
                        for (int j = 5; j > 0; j--)
                        {
                            if( InvkSMBCtrl.MCU_Rw(b, 0x44, 0x02, ref data, 0x01, 0) == 0)
                                if (data == 0x03 || data == 0x02 || data == 0x01)
                                {
                                    DDR_ADDR.Add(b);
                                    break;
                                }
                        }
                    }

                }

                return ret;
            }
            catch (Exception)
            {
                ret = false;
                return ret;
            }

        }
        /// <summary>
        /// Timer callback, run on a thread-pool thread. It writes 0 to register 0xC0 on every
        /// module, the same write Sync_Mcu makes. Return values are ignored, so a failed write is
        /// only repeated at the next tick.
        /// </summary>
        private void Sync_Timer(object Sender)
        {
            byte data = 0x00;

            foreach (byte i in DDR_ADDR)
            {
                if (bSkxCpu)
                {
                    if (i < 0xB8)
                    {
                        InvkSMBCtrl.Skx_SMB_ByteRW(0, i, 0xC0, 0x00, ref data, 0);
                    }
                    else
                    {
                        InvkSMBCtrl.Skx_SMB_ByteRW(1, i, 0xC0, 0x00, ref data, 0);
                    }
                }
                else
                {
                     InvkSMBCtrl.MCU_Rw(i, 0xC0, 0x00, ref data, 0 , 0);
                }
            }
        }
        /// <summary>
        /// Works in two passes: the full colour frame goes to every module, then every module gets
        /// a 0x82 write with 0x02, then a 150 ms pause follows. All data reaches all modules before
        /// any 0x82 write. R, G and B are cast to byte, so only the low eight bits are sent. Always
        /// returns 0.
        /// </summary>
        private uint SetColor(int R, int G, int B)
        {
            uint ret = 0;

            foreach (byte i in DDR_ADDR)
            {
                // On Skx, addresses 0xB0–0xB6 go to controller 0 and 0xB8–0xBE go to controller 1,
                // the same split every command uses.
                if (bSkxCpu)
                {
                    if (i < 0xB8)
                    {
                        Set_Static_Color_MCU_SKY(0, (byte)R, (byte)G, (byte)B, i);
                    }
                    else
                    {
                        Set_Static_Color_MCU_SKY(1, (byte)R, (byte)G, (byte)B, i);
                    }
                }
                else
                {
                    Set_Static_Color_MCU((byte)R, (byte)G, (byte)B, i);
                }
            }

            foreach (byte i in this.DDR_ADDR)
            {
                if (bSkxCpu)
                {
                    if (i < 0xB8)
                    {
                        Set_OK_SKY(0, i, 0x02);
                    }
                    else
                    {
                        Set_OK_SKY(1, i, 0x02);
                    }
                }
                else
                {
                    Set_OK(i, 0x02);
                }
            }
            System.Threading.Thread.Sleep(150);

            return ret;
        }
        /// <summary>
        /// Has the same two-pass shape as SetColor, but sends the 20-byte effect frame and uses
        /// 0x01 in the 0x82 write. Always returns 0.
        /// </summary>
        private uint SetPattern(CorsairLedEffectConfig Setting_Effect)
        {
            // Timestamps are taken before and after each non-Skx frame, indexed by C. On Skx, C
            // stays 0 and the arrays keep their default values.
            DateTime[] T1 = new DateTime[this.DDR_ADDR.Count];
            DateTime[] T2 = new DateTime[this.DDR_ADDR.Count];
            int C = 0;
            uint ret = 0;

            foreach (byte i in DDR_ADDR)
            {
                if (bSkxCpu)
                {
                    if (i < 0xB8)
                    {
                        Set_Effect_Mcu_SKY(0, Setting_Effect.Effect_ID, Setting_Effect.Speed, Setting_Effect.Color_Type, Setting_Effect.Direction,
                            Setting_Effect.ColorR1, Setting_Effect.ColorG1, Setting_Effect.ColorB1, Setting_Effect.ColorR2, Setting_Effect.ColorG2, Setting_Effect.ColorB2, i);
                    }
                    else
                    {
                        Set_Effect_Mcu_SKY(1, Setting_Effect.Effect_ID, Setting_Effect.Speed, Setting_Effect.Color_Type, Setting_Effect.Direction,
                            Setting_Effect.ColorR1, Setting_Effect.ColorG1, Setting_Effect.ColorB1, Setting_Effect.ColorR2, Setting_Effect.ColorG2, Setting_Effect.ColorB2, i);
                    }
                }
                else
                {
                    T1[C] = System.DateTime.Now;
                    Set_Effect_Mcu(Setting_Effect.Effect_ID, Setting_Effect.Speed, Setting_Effect.Color_Type, Setting_Effect.Direction,
                            Setting_Effect.ColorR1, Setting_Effect.ColorG1, Setting_Effect.ColorB1, Setting_Effect.ColorR2, Setting_Effect.ColorG2, Setting_Effect.ColorB2, i);
                    T2[C] = System.DateTime.Now;
                    C++;
                }
            }
            foreach (byte i in this.DDR_ADDR)
            {
                if (bSkxCpu)
                {
                    if (i < 0xB8)
                    {
                        Set_OK_SKY(0, i, 0x01);
                    }
                    else
                    {
                        Set_OK_SKY(1, i, 0x01);
                    }
                }
                else
                {
                    Set_OK(i, 0x01);
                }
            }
            Thread.Sleep(150);

            return ret;
        }
        /// <summary>
        /// Scales a 0–10 level to 0–100 before sending it to register 0x10; for example, 7 becomes
        /// 70. A level above 25 no longer fits a byte after scaling and wraps: 26 gives 260, which
        /// is sent as 4.
        /// </summary>
        private uint SetBrightness(int briLevel)
        {
            briLevel = briLevel * 10; // 0 ~ 10 * 10 = 0 ~ 100

            uint ret = 0;

            foreach (byte i in DDR_ADDR)
            {
                if (bSkxCpu)
                {
                    if (i < 0xB8)
                    {
                        Set_Brighness_Mcu_SKY(0, (byte)briLevel, i);
                    }
                    else
                    {
                        Set_Brighness_Mcu_SKY(1, (byte)briLevel, i);

                    }
                }
                else
                {
                    Set_Brighness_Mcu((byte)briLevel, i);
                }
            }

            return ret;
        }
        #endregion

        #region Skx SMBus Slave Address method
        /// <summary>
        /// This is the Skx form of the reset write to register 0x23. Reset calls it on Skx.
        /// </summary>
        private uint Set_Reset_Mcu_SKY(byte Sel_Control, byte Mcu_Addr)
        {
            byte data = 0xff;
            uint ret;

            ret = InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x23, 0x01, ref data, 0);

            return ret;
        }

        /// <summary>
        /// Non-Skx form of the reset. It writes 0x01 to register 0x23 and returns the status from
        /// MCU_Rw.
        /// </summary>
        private uint Set_Reset_Mcu(byte Mcu_Addr)
        {
            byte data = 0xff;
            uint ret = 0;

            ret = InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x23, 0x01, ref data, 0,ret);

            return ret;
        }
        /// <summary>
        /// Sends the 0xC0 sync write to each module using the controller split. The helpers'
        /// results are discarded, so it always returns 0.
        /// </summary>
        private uint Sync_Mcu()
        {
            uint ret = 0;

            foreach (byte i in this.DDR_ADDR)
            {
                if (bSkxCpu)
                {
                    if (i < 0xB8)
                    {
                        Set_Sync_Mcu_SKY(0, i); //Central 0
                    }
                    else
                    {
                        Set_Sync_Mcu_SKY(1, i); //Central 1
                    }
                }
                else
                {
                    Set_Sync_Mcu(i);
                }
            }

            return ret;
        }

        private uint Set_Sync_Mcu_SKY(byte Sel_Control, byte Mcu_Addr)
        {
            byte data = 0xff;
            uint ret;

            ret = InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0xC0, 0x00, ref data, 0);

            return ret;
        }

        /// <summary>
        /// MCU_Rw form of the 0xC0 sync write.
        /// </summary>
        private uint Set_Sync_Mcu(byte Mcu_Addr)
        {
            byte data = 0xff;
            uint ret = 0;

            ret = InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0xC0, 0x00, ref data, 0, ret);

            return ret;
        }

        /// <summary>
        /// Writes the brightness byte to register 0x10 on the chosen controller and returns the
        /// status of that write.
        /// </summary>
        private uint Set_Brighness_Mcu_SKY(byte Sel_Control, byte Bri, byte Mcu_Addr)
        {
            byte data = 0xff;
            uint ret;

            ret = InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x10, Bri, ref data, 0);

            return ret;
        }

        /// <summary>
        /// MCU_Rw form of the brightness write to register 0x10.
        /// </summary>
        private uint Set_Brighness_Mcu(byte Bri, byte Mcu_Addr)
        {
            byte data = 0xff;
            uint ret = 150;

            ret = InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x10, Bri, ref data, 0, ret);

            return ret;
        }
        /// <summary>
        /// Frame layout: a 0 to register 0x21, then 20 bytes to register 0x20 in this order:
        /// effect, speed, colour type, direction, R1, G1, B1, 0xFF, R2, G2, B2, 0xFF, then eight
        /// zeros. Every field goes to the same register, so dropping or reordering one write shifts
        /// all the fields after it. Return values are not checked.
        /// </summary>
        private void Set_Effect_Mcu_SKY(byte Sel_Control, byte Effect_ID, byte Speed, byte Color_Type, byte Direction,
                                        byte R1, byte G1, byte B1, byte R2, byte G2, byte B2, byte Mcu_Addr)
        {
            byte data = 0xff;

            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x21, 0x00, ref data, 0); 
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, Effect_ID, ref data, 0); 
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, Speed, ref data, 0); 
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, Color_Type, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, Direction, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, R1, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, G1, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, B1, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, 0xFF, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, R2, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, G2, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, B2, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, 0xFF, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, 0x00, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, 0x00, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, 0x00, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, 0x00, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, 0x00, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, 0x00, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, 0x00, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, 0x00, ref data, 0);

        }
        /// <summary>
        /// Sends the same 20-byte frame as Set_Effect_Mcu_SKY through MCU_Rw. A layout change has
        /// to be made in both methods.
        /// </summary>
        private void Set_Effect_Mcu(byte Effect_ID, byte Speed, byte Color_Type, byte Direction,
                                    byte R1, byte G1, byte B1, byte R2, byte G2, byte B2, byte Mcu_Addr)
        {
            byte data = 0xff;
            uint ret = 0;

            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x21, 0x00, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, Effect_ID, ref data, 0, 0);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, Speed, ref data, 0, 0);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, Color_Type, ref data, 0, 0);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, Direction, ref data, 0, 0);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, R1, ref data, 0, 0);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, G1, ref data, 0, 0);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, B1, ref data, 0, 0);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, 0xFF, ref data, 0, 0);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, R2, ref data, 0, 0);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, G2, ref data, 0, 0);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, B2, ref data, 0, 0);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, 0xFF, ref data, 0, 0);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, 0x00, ref data, 0, 0);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, 0x00, ref data, 0, 0);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, 0x00, ref data, 0, 0);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, 0x00, ref data, 0, 0);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, 0x00, ref data, 0, 0);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, 0x00, ref data, 0, 0);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, 0x00, ref data, 0, 0);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, 0x00, ref data, 0, 0);
        }
        /// <summary>
        /// Static colour frame: a 0 to register 0x21, then nine groups of R, G, B and 0xFF to
        /// register 0x20, 36 bytes in all. Return values are not checked.
        /// </summary>
        private void Set_Static_Color_MCU_SKY(byte Sel_Control, byte R, byte G, byte B, byte Mcu_Addr)
        {
            byte data = 0xff;

            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x21, 0x00, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, R, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, G, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, B, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, 0xFF, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, R, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, G, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, B, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, 0xFF, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, R, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, G, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, B, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, 0xFF, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, R, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, G, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, B, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, 0xFF, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, R, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, G, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, B, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, 0xFF, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, R, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, G, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, B, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, 0xFF, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, R, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, G, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, B, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, 0xFF, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, R, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, G, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, B, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, 0xFF, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, R, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, G, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, B, ref data, 0);
            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x20, 0xFF, ref data, 0);
        }
        /// <summary>
        /// MCU_Rw form of the same 36-byte static colour frame.
        /// </summary>
        private void Set_Static_Color_MCU(byte R, byte G, byte B, byte Mcu_Addr)
        {
            byte data = 0xff;
            uint ret = 0;

            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x21, 0x00, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, R, ref data, 0, ret); 
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, G, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, B, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, 0xFF, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, R, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, G, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, B, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, 0xFF, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, R, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, G, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, B, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, 0xFF, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, R, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, G, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, B, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, 0xFF, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, R, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, G, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, B, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, 0xFF, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, R, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, G, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, B, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, 0xFF, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, R, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, G, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, B, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, 0xFF, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, R, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, G, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, B, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, 0xFF, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, R, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, G, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, B, ref data, 0, ret);
            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x20, 0xFF, ref data, 0, ret);
        }
        /// <summary>
        /// Writes Command to register 0x82. SetColor passes 0x02 after the colour frames, and
        /// SetPattern passes 0x01 after the effect frames.
        /// </summary>
        private void Set_OK_SKY(byte Sel_Control, byte Mcu_Addr, byte Command)
        {
            byte data = 0xff;

            InvkSMBCtrl.Skx_SMB_ByteRW(Sel_Control, Mcu_Addr, 0x82, Command, ref data, 0);
        }
        /// <summary>
        /// MCU_Rw form of the register 0x82 write, with the same command values as Set_OK_SKY.
        /// </summary>
        private void Set_OK(byte Mcu_Addr, byte Command)
        {
            byte data = 0xff;
            uint ret = 0;

            InvkSMBCtrl.MCU_Rw(Mcu_Addr, 0x82, Command, ref data, 0, ret);
        }
        #endregion
    }
}
