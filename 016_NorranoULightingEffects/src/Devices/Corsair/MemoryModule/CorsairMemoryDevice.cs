/*
 * Drives the RGB lighting on memory modules over SMBus. The constructor checks SPD data to decide
 * whether every module is a supported part, finds the bus addresses to talk to, and sets a bus
 * clock register. After that, the public methods write colour, brightness and mode registers to
 * each found address. bSkxCpu picks one of two transports for every write: Skx_SMB_ByteRW on two
 * channels with lstSkxSlvAddr_C0 and lstSkxSlvAddr_C1, or MCU_Rw with lstAvaAddr. Every effect
 * change ends in csaApply, which writes per-mode registers, records CurrentLedMode and writes the
 * mode byte to register 0xA6, and for Breath and Cycle starts a 22-second timer that keeps
 * rewriting 0xA6 until SetLedEffect or SetPattern stops it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Norrano.ULightingEffects.LED_V4;
using Norrano.ULightingEffects.Metadata.SPD;
using Norrano.ULightingEffects.Utilities;


namespace Norrano.ULightingEffects.Devices.Corsair.MemoryModule
{
    /// <summary>
    /// Corsair.
    /// </summary>
    public class CorsairMemoryDevice : IUleDevice
    {
        /// <summary>
        /// True when the SPD entry count reaches the full-population threshold in
        /// IsCorsairLedRamModule: 8 on the Skx path or for A_X399, otherwise 4. When true, all
        /// eight addresses are used without probing. It must start true, since detection only ever
        /// clears it.
        /// </summary>
        private bool bPlugFullDimm { get; set; }
        /// <summary>
        /// Selects the transport for every register write: Skx_SMB_ByteRW on channels 0 and 1 when
        /// true, MCU_Rw on lstAvaAddr when false. It is fixed at construction.
        /// </summary>
        private bool bSkxCpu { get; set; }
        /// <summary>
        /// Chooses the brightness scale in SetBrightness; any controller type other than the two
        /// handled there makes SetBrightness write nothing.
        /// </summary>
        private UleMcuTypes csMcuOnMb { get; set; }
        /// <summary>
        /// Read by detection to pick the full-population threshold, so it must be assigned before
        /// IsCorsairLedRamModule runs.
        /// </summary>
        private UleMBIdentifyNumber csMbId { get; set; }
        /// <summary>
        /// Last mode csaApply wrote; SetColor, SetBrightness and the timer handler re-send it. It
        /// stays Unknown until csaApply reaches at least one address, and csaApply refuses Unknown
        /// with 0x10DD.
        /// </summary>
        private CorsairLedMode CurrentLedMode { get; set; }

        /// <summary>
        /// Shared ref byte handed to every write call; its contents are never read back in this
        /// class.
        /// </summary>
        private byte pNull = 0x00;
        /// <summary>
        /// Addresses for the MCU_Rw path, filled by detection; it stays empty on the Skx path.
        /// </summary>
        private List<byte> lstAvaAddr = new List<byte>();
        /// <summary>
        /// Addresses used on channel 0 of the Skx path; the channel number passed as the first
        /// argument of Skx_SMB_ByteRW always matches the list being walked.
        /// </summary>
        private List<byte> lstSkxSlvAddr_C0 = new List<byte>();
        /// <summary>
        /// Channel 1 counterpart; after probing, an address can be present in one channel list and
        /// absent from the other.
        /// </summary>
        private List<byte> lstSkxSlvAddr_C1 = new List<byte>();
        /// <summary>
        /// Created unstarted; only csaApply starts it, and only SetLedEffect and SetPattern stop
        /// it.
        /// </summary>
        private System.Timers.Timer csaRamLedSyncTimer = new System.Timers.Timer();


        /// <summary>
        /// Order matters here: bSkxCpu and csMbId feed detection, detection fills the address
        /// lists, and the clock write then loops over lstAvaAddr. With a null dump or any
        /// non-matching module, IsSupported stays false, SetMemoryMcuSmbusHz is skipped, and
        /// Vendor, Type and Manufacturer keep their defaults.
        /// </summary>
        public CorsairMemoryDevice(MemorySPDDumpFile spdDumpInfos, UleMcuTypes mom, UleMBIdentifyNumber mb_id, bool bIsSkx = false)
        {
            csMcuOnMb = UleMcuTypes.Mcu_Unknown;
            csMbId = UleMBIdentifyNumber.UnknownMB;
            // Set to true before detection, which clears it when fewer modules than the threshold
            // are reported.
            bPlugFullDimm = true;

            IsSupported = false;
            bSkxCpu = bIsSkx;
            csMcuOnMb = mom;
            csMbId = mb_id;
            CurrentLedMode = CorsairLedMode.Unknown;

            // Besides the verdict, this call fills lstAvaAddr or the two Skx lists that every
            // later write loops over.
            this.IsSupported = this.IsCorsairLedRamModule(spdDumpInfos);

            if (this.IsSupported)
            {
                this.Vendor = UleMemDeviceVendor.Corsair;
                this.Type = UleDeviceTypes.MemoryModule;
                this.Manufacturer = "Corsair DDR";

				// For the ten board ids listed, register 0x24 gets 0x4B; every other board gets
				// 0x02. On the Skx path lstAvaAddr is empty, so neither value is written.
				if (mb_id == UleMBIdentifyNumber.A_AM4 ||
					mb_id == UleMBIdentifyNumber.A_AX370 ||
					mb_id == UleMBIdentifyNumber.A_AX470 ||
					mb_id == UleMBIdentifyNumber.A_B450 ||
					mb_id == UleMBIdentifyNumber.A_X399 ||
					mb_id == UleMBIdentifyNumber.A_X570 ||
					mb_id == UleMBIdentifyNumber.A_X599 ||
					mb_id == UleMBIdentifyNumber.A_B550 ||
					mb_id == UleMBIdentifyNumber.A_A520 ||
					mb_id == UleMBIdentifyNumber.A_X570S)
                {
                    this.SetMemoryMcuSmbusHz(true);
                }
                else
                {
                    this.SetMemoryMcuSmbusHz(false);
                }
            }

			// The handler is attached once per instance. Once started, Elapsed repeats every 22000
			// ms (22 s) because AutoReset keeps its default of true.
			csaRamLedSyncTimer.Elapsed += csaRamLedSyncTimer_Tick;
			csaRamLedSyncTimer.Interval = 22000;
		}

        #region IUleDevice

        /// <summary>
        /// Set only from the detection result. Each public method returns 0 at once when it is
        /// false, which is the same value it returns on success.
        /// </summary>
        public bool IsSupported { get; set; }

        /// <summary>
        /// Get device vendor.
        /// </summary>
        /// <value>The vendor.</value>
        public UleMemDeviceVendor Vendor { get; set; }

        /// <summary>
        /// Get device type.
        /// </summary>
        /// <value>The type.</value>
        public UleDeviceTypes Type { get; set; }

        /// <summary>
        /// Get device's manufacturer.
        /// </summary>
        /// <value>The manufacturer.</value>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Writes the colour to both colour triples, then the brightness, then applies the mode,
        /// each for every known address. newColor is packed ARGB read by Color.FromArgb, so
        /// 0x00FF8000 gives R=255, G=128, B=0, and the alpha byte is not used. The returned code is
        /// only that of csaApply, since each write overwrites retV.
        /// </summary>
        public uint SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            uint retV = 0;
            // Corsair RGB only.
            CorsairLedMode newMode = CorsairLedMode.Static;
            Color rgb = Color.FromArgb(newColor);

            if (!this.IsSupported)
            {
                return retV;
            }
            
            // Effects other than the three handled fall back to Static here, unlike SetPattern,
            // which falls back to Breath.
            switch (effectMode)
            {
                case UleLightingEffectModes.Still:
                    newMode = CorsairLedMode.Static;
                    break;
                case UleLightingEffectModes.Breath:
                    newMode = CorsairLedMode.Breath;
                    break;
                case UleLightingEffectModes.Cycle:
                    newMode = CorsairLedMode.Cycle;
                    break;
                default:
                    newMode = CorsairLedMode.Static;
                    break;
            }

            // Disable sync first.
            if (this.csaRamLedSyncTimer.Enabled)
            {
                // Stopping the timer here keeps it from re-sending the old mode while the new
                // values are written; csaApply restarts it for Breath or Cycle.
                this.csaRamLedSyncTimer.Stop();
            }

            #region Set color.
            // Config color.
            if (bSkxCpu)
            {
                foreach (byte addr in lstSkxSlvAddr_C0)
                {
                    // Each component goes into both 0xB0-0xB2 and 0xB3-0xB5, then 0x01 goes into
                    // 0xA7. SetColor uses the same sequence.
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB0, rgb.R, ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB1, rgb.G, ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB2, rgb.B, ref pNull, 0x00);

                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB3, rgb.R, ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB4, rgb.G, ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB5, rgb.B, ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xA7, 0x01, ref pNull, 0x00);
                }

                foreach (byte addr in lstSkxSlvAddr_C1)
                {
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB0, rgb.R, ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB1, rgb.G, ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB2, rgb.B, ref pNull, 0x00);

                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB3, rgb.R, ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB4, rgb.G, ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB5, rgb.B, ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xA7, 0x01, ref pNull, 0x00);
                }

                // Set Brightness.
                if(newBrightness < 0)
                { newBrightness = 0; }
                // The level is clamped to 0..9 and sent plus one, so 0xA9 gets 1..10: 12 becomes 9
                // and writes 10, and -3 becomes 0 and writes 1. 0xAA is written 0x0A, the top of
                // that range.
                if(9 < newBrightness)
                { newBrightness = 9; }

                foreach (byte addr in lstSkxSlvAddr_C0)
                {
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xA9, (byte)(newBrightness + 1), ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xAA, 0x0A, ref pNull, 0x00);
                }
                foreach (byte addr in lstSkxSlvAddr_C1)
                {
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xA9, (byte)(newBrightness + 1), ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xAA, 0x0A, ref pNull, 0x00);
                }
            }
            else
            {
                // Non-Skx path: the same register order as above, sent through MCU_Rw with a
                // trailing 0 argument.
                foreach (byte addr in lstAvaAddr)
                {
                    retV = InvkSMBCtrl.MCU_Rw(addr, 0xB0, rgb.R, ref pNull, 0x00, 0);
                    retV = InvkSMBCtrl.MCU_Rw(addr, 0xB1, rgb.G, ref pNull, 0x00, 0);
                    retV = InvkSMBCtrl.MCU_Rw(addr, 0xB2, rgb.B, ref pNull, 0x00, 0);

                    retV = InvkSMBCtrl.MCU_Rw(addr, 0xB3, rgb.R, ref pNull, 0x00, 0);
                    retV = InvkSMBCtrl.MCU_Rw(addr, 0xB4, rgb.G, ref pNull, 0x00, 0);
                    retV = InvkSMBCtrl.MCU_Rw(addr, 0xB5, rgb.B, ref pNull, 0x00, 0);
                    retV = InvkSMBCtrl.MCU_Rw(addr, 0xA7, 0x01, ref pNull, 0x00, 0);
                }

                // Set Brightness.
                if(newBrightness < 0)
                { newBrightness = 0; }
                if(9 < newBrightness)
                { newBrightness = 9; }

                foreach (byte addr in lstAvaAddr)
                {
                    retV = InvkSMBCtrl.MCU_Rw(addr, 0xA9, (byte)(newBrightness + 1), ref pNull, 0x00, 0);
                    retV = InvkSMBCtrl.MCU_Rw(addr, 0xAA, 0x0A, ref pNull, 0x00, 0);
                }			
            }
            #endregion   // Set color.

            #region  Apply mode.
            // Runs last, after colour and brightness. newMode is never Unknown after the switch,
            // so 0x10DD cannot come back here. Cycle overwrites 0xB0-0xC4 with its fixed palette,
            // replacing the colour just written.
            retV = this.csaApply(newMode);
			#endregion // Apply mode.

		  return retV;
        }

        /// <summary>
        /// Resets device.
        /// </summary>
        public void Reset()
        {
        }

        /// <summary>
        /// Dark off the device.
        /// </summary>
        /// <returns>0 is success, other value is error code.</returns>
        public uint DarkOff()
        {
            // retV is never reassigned, so DarkOff returns 0 whatever the writes report.
            uint retV = 0;

            if (!this.IsSupported)
            {
                LogFile.wrLog("[warr_415]: Corsair.DarkOff() - bCanControl is false.", true);
                return retV;
            }

            // Colour goes first. SetColor re-applies a mode itself (Breath if the last mode was
            // Cycle or Unknown) and may start the sync timer. SetPattern then stops the timer and
            // applies its mode over the black colour.
            this.SetColor(0,0,0);
            this.SetPattern(0x01); // still mode.

            return retV;
        }

        /// <summary>
        /// Set device's color.
        /// </summary>
        /// <param name="R">Red.</param>
        /// <param name="G">Green.</param>
        /// <param name="B">Blue.</param>
        public uint SetColor(int R, int G, int B)
        {
            // Each component is cast to byte, so unless the build turns on overflow checking only
            // the low eight bits are sent: 300 becomes 44 and -1 becomes 255. Unlike SetLedEffect,
            // this method does not stop the sync timer first.
            uint retV = 0;

            if (!this.IsSupported)
            {
                return retV;
            }
			LogFile.wrLog("CorsairRamLedObject.SetColor() is call.");


            // The same two-triple colour write as SetLedEffect, without the brightness step.
            if (bSkxCpu)
            {
                foreach (byte addr in lstSkxSlvAddr_C0)
                {
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB0, (byte)R, ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB1, (byte)G, ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB2, (byte)B, ref pNull, 0x00);

                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB3, (byte)R, ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB4, (byte)G, ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB5, (byte)B, ref pNull, 0x00);

                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xA7, 0x01, ref pNull, 0x00);
                }

                foreach (byte addr in lstSkxSlvAddr_C1)
                {
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB0, (byte)R, ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB1, (byte)G, ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB2, (byte)B, ref pNull, 0x00);

                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB3, (byte)R, ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB4, (byte)G, ref pNull, 0x00);
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB5, (byte)B, ref pNull, 0x00);

                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xA7, 0x01, ref pNull, 0x00);
                }
            }
            else
            {
                foreach (byte addr in lstAvaAddr)
                {
                    retV = InvkSMBCtrl.MCU_Rw(addr, 0xB0, (byte)R, ref pNull, 0x00, 0);
                    retV = InvkSMBCtrl.MCU_Rw(addr, 0xB1, (byte)G, ref pNull, 0x00, 0);
                    retV = InvkSMBCtrl.MCU_Rw(addr, 0xB2, (byte)B, ref pNull, 0x00, 0);

                    retV = InvkSMBCtrl.MCU_Rw(addr, 0xB3, (byte)R, ref pNull, 0x00, 0);
                    retV = InvkSMBCtrl.MCU_Rw(addr, 0xB4, (byte)G, ref pNull, 0x00, 0);
                    retV = InvkSMBCtrl.MCU_Rw(addr, 0xB5, (byte)B, ref pNull, 0x00, 0);

                    retV = InvkSMBCtrl.MCU_Rw(addr, 0xA7, 0x01, ref pNull, 0x00, 0);
                }
            }
          
            // Cycle is not re-applied because its csaApply case overwrites 0xB0-0xC4 with a fixed
            // palette, which would replace the colour just written. Unknown would be refused by
            // csaApply with 0x10DD. In both cases Breath is applied instead, which starts the sync
            // timer. csaApply's code is dropped, so SetColor returns the result of the last colour
            // write.
            if (this.CurrentLedMode == CorsairLedMode.Cycle || this.CurrentLedMode == CorsairLedMode.Unknown)
            {
                this.csaApply(CorsairLedMode.Breath);
            }
            else
            {
                this.csaApply(this.CurrentLedMode);
            }
			LogFile.wrLog("CorsairRamLedObject.SetColor() done.");

			return retV;
        }

        /// <summary>
        /// Set device's pattern.
        /// </summary>
        /// <param name="newPattnern">Pattern.</param>
        public uint SetPattern(int newPattnern)
        {
            uint retV = 0;
            CorsairLedMode newMode = CorsairLedMode.Unknown;

            if (!this.IsSupported)
            {
                return retV;
            }
			LogFile.wrLog("CorsairRamLedObject.SetPattern() is call.");


			// The timer is stopped before applying, so only a Breath or Cycle result restarts it;
			// after Static it stays off.
			if (this.csaRamLedSyncTimer.Enabled)
            {
                this.csaRamLedSyncTimer.Stop();
            }

            // newPattnern is cast straight to UleLightingEffectModes. Any value outside the three
            // handled cases, including numbers with no enum member, maps to Breath.
            switch ((UleLightingEffectModes)newPattnern)
            {
                case UleLightingEffectModes.Still:
                    newMode = CorsairLedMode.Static;
                    break;
                case UleLightingEffectModes.Breath:
                    newMode = CorsairLedMode.Breath;
                    break;
                case UleLightingEffectModes.Cycle:
                    newMode = CorsairLedMode.Cycle;
                    break;
                default:
                    newMode = CorsairLedMode.Breath;
                    break;
            }
             
            // newMode is never Unknown after the switch, so the returned code is always the last
            // write in csaApply.
            retV = this.csaApply(newMode);
			LogFile.wrLog("CorsairRamLedObject.SetPattern() done.");
			return retV;
        }
        
        /// <summary>
        /// Set device's brightness.
        /// </summary>
        /// <param name="briLevel">Bri level.</param>
        public uint SetBrightness(int briLevel)
        {
            uint retV = 0;

            if (!this.IsSupported)
            {
                return retV;
            }

            // The scale depends on the controller type. Mcu_IT7236 writes 0xA9 values 1..4 with
            // 0xAA=0x04 and uses only lstAvaAddr. Mcu_IT8295 writes 1..10 with 0xAA=0x0A on either
            // path. In both cases 0xAA holds the highest value 0xA9 can take.
            switch (csMcuOnMb)
            {
                case UleMcuTypes.Mcu_IT7236:
                    if(briLevel < 0)
                    { briLevel = 0; }
                    // Example: briLevel 5 clamps to 3, and 0xA9 gets 4.
                    if(3 < briLevel)
                    { briLevel = 3; }

                    foreach (byte addr in lstAvaAddr)
                    {
                        retV = InvkSMBCtrl.MCU_Rw(addr, 0xA9, (byte)(briLevel + 1), ref pNull, 0x00, 0);
                        retV = InvkSMBCtrl.MCU_Rw(addr, 0xAA, 0x04, ref pNull, 0x00, 0);
                    }
                    break;
                case UleMcuTypes.Mcu_IT8295:
                    if (briLevel < 0)
                    { briLevel = 0; }
                    if (9 < briLevel)
                    { briLevel = 9; }

                    // Only the Mcu_IT8295 case honours bSkxCpu; with Mcu_IT7236 the Skx lists are
                    // never written.
                    if (bSkxCpu)
                    {
                        foreach (byte addr in lstSkxSlvAddr_C0)
                        {
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xA9, (byte)(briLevel + 1), ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xAA, 0x0A, ref pNull, 0x00);
                        }
                        foreach (byte addr in lstSkxSlvAddr_C1)
                        {
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xA9, (byte)(briLevel + 1), ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xAA, 0x0A, ref pNull, 0x00);
                        }
                    }
                    else
                    {
                        foreach (byte addr in lstAvaAddr)
                        {
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xA9, (byte)(briLevel + 1), ref pNull, 0x00, 0);
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xAA, 0x0A, ref pNull, 0x00, 0);
                        }
                    }
                    break;
                default:
                    // Any other controller type returns 0 without writing and without re-applying
                    // the mode.
                    return retV;
            }

            // Re-sends the stored mode after the brightness writes, as SetLedEffect does. If the
            // mode is still Unknown, csaApply returns 0x10DD with no writes, and that code is
            // dropped, so the result is the last brightness write.
            this.csaApply(this.CurrentLedMode);

			return retV;
        }
        #endregion  // IUleDevice

        #region private.
        private bool SetMemoryMcuSmbusHz(bool isAmdFlag)
        {
            bool retV = false;

            uint iRet = 0;
            byte tHz = 0x00;

            // bit0 ~ bit2 to control SMBUS CLK.
            // bit0 / bit1 . If bit0, bit1 = 1, SMBUS = 100K. If bit0, bit1 = 0, SMBUS = 400K.
            // bit2
            // bit1 bit0      bit2               FREQ ( Khz )
            // 0      0          0                   400
            // 0      1          0                   100
            // 0      0          1                   100
            // 0      1          1                   10~100

            if(isAmdFlag)
            { tHz = 0x4B; }
            else
            { tHz = 0x02; }

            // Among the three clock bits, 0x4B sets bits 0 and 1 and clears bit 2, while 0x02 sets
            // bit 1 only. The loop stops at the first non-zero return, so later addresses are not
            // written. With an empty list, iRet stays 0 and success is logged.
            foreach (byte addr in lstAvaAddr)
            {
                iRet = InvkSMBCtrl.MCU_Rw(addr, 0x24, tHz, ref pNull, 0x00, 0);
                if(iRet != 0)
                {
                    break;
                }
            }

            // Only the last write result decides the message. tHz is interpolated in decimal, so
            // the log reads 75 or 2 rather than the hex value.
            if(iRet == 0)
            {
                LogFile.wrLog($"AMD SMBus set 0x24 to {tHz} - Success!");
            }
            else
            {
                LogFile.wrLog($"AMD SMBus set 0x24 to {tHz} - FAIL!");
            }

            return retV;
        }

        /// <summary>
        /// Determines whether this instance is corsair led ram module the specified dimInfos.
        /// </summary>
        /// <returns><c>true</c> if this instance is corsair led ram module the specified dimInfos; otherwise, <c>false</c>.</returns>
        /// <param name="spdDumpInfos">DimInfos.</param>
        private bool IsCorsairLedRamModule(MemorySPDDumpFile spdDumpInfos)
        {
            // Passes only if every SPD entry has the expected manufacturer string and a part
            // number starting with the expected three-letter prefix; one mismatch returns false
            // before any probing. It then sets bPlugFullDimm from the entry count and fills the
            // address lists: it assumes all eight addresses when the slots are full and probes
            // otherwise.
            List<UleRamModuleInformation> uleInfoList = new List<UleRamModuleInformation>();
            bool retV = true;

            // The eight candidate bus addresses, tried in this order on every probe path.
            List<byte> lstSlvAddr = new List<byte> { 0xB0, 0xB2, 0xB4, 0xB6, 0xB8, 0xBA, 0xBC, 0xBE };

            if (spdDumpInfos == null)
            {
                return false;
            }

            // Any exception makes the result false, for example a null Manufacture string or a
            // part number shorter than three characters after trimming, which makes Substring
            // throw. Addresses added before the throw stay in the lists.
            try
            {
                // An empty SPDInfos skips this loop, so the count is 0, bPlugFullDimm turns false
                // and probing follows.
                foreach (MemorySPDInfo dimm in spdDumpInfos.SPDInfos)
                {
                    // Compared in lower case after trimming, so case and surrounding spaces do not
                    // matter; the part-number prefix check works the same way.
                    string manuf = dimm.Manufacture.ToLower().Trim();
                    if (manuf != "corsair")
                    {
                        return false;
                    }

                    if (string.IsNullOrEmpty(dimm.PartNumber))
                    {
                        return false;
                    }

                    string PN = dimm.PartNumber.ToLower().Trim();

                    // Check head to see if is Corsair LED RAM.
                    if (PN.Substring(0, 3) != "cmr")
                    {
                        return false;
                    }

                    // The list is only used for its count once the loop ends.
                    UleRamModuleInformation ramInfo = new UleRamModuleInformation(manuf, PN);
                    uleInfoList.Add(ramInfo);
                }

                // Example: two entries on a non-Skx board other than A_X399 fall below 4, which
                // clears bPlugFullDimm and leads to probing.
                if (bSkxCpu)
                {
                    if (uleInfoList.Count < 8)
                    {
                        bPlugFullDimm = false;
                    }
                }
                else
                {
                    if (csMbId == UleMBIdentifyNumber.A_X399)
                    {
                        if (uleInfoList.Count < 8)
                        {
                            bPlugFullDimm = false;
                        }
                    }
                    else
                    {
                        if (uleInfoList.Count < 4)
                        {
                            bPlugFullDimm = false;
                        }
                    }
                }

                if (!bPlugFullDimm)
                {
                    if (bSkxCpu)
                    {
                        // A probe reads register 0xA1 into b, and a zero return marks the address
                        // as present. Each channel tries all eight addresses with no cap, so each
                        // list can hold up to eight.
                        foreach (byte addr in lstSlvAddr)
                        {
                            byte b = 0xFF;
                            uint u32 = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xA1, 0x00, ref b, 0x01);
                            if (u32 == 0)
                            {
                                lstSkxSlvAddr_C0.Add(addr);
                            }
                        }

                        foreach (byte addr in lstSlvAddr)
                        {
                            byte b = 0xFF;
                            uint u32 = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xA1, 0x00, ref b, 0x01);
                            if (u32 == 0)
                            {
                                lstSkxSlvAddr_C1.Add(addr);
                            }
                        }

                    }
                    else
                    {
                        // Only the default case exists, so every board id takes this path.
                        switch (csMbId)
                        {
                            default:
                                // Trace with 2 modules: 0xB0 answers and is added, 0xB2 fails, and
                                // 0xB4 answers. At i=3 the count of 2 meets the cap, so 0xB6
                                // onward are not tried. With 0 modules the loop breaks before any
                                // probe and lstAvaAddr stays empty.
                                for (int i = 0; i < lstSlvAddr.Count; i++)
                                {
                                    // Will stop detect more than installed RAM number.
                                    if (lstAvaAddr.Count >= (uleInfoList.Count))
                                    {
                                        break;
                                    }

                                    byte addr = lstSlvAddr[i];
                                    byte b = 0xFF;
                                    uint u32 = InvkSMBCtrl.MCU_Rw(addr, 0xA1, 0x00, ref b, 0x01, 0);
                                    if (u32 == 0)
                                    {
                                        lstAvaAddr.Add(addr);
                                    }
                                }
                                break;
                        }
                    }
                }
                else
                {
                    if (bSkxCpu)
                    {
                        // ToList gives each channel its own copy, so the two lists are independent
                        // objects.
                        lstSkxSlvAddr_C0 = lstSlvAddr.ToList();
                        lstSkxSlvAddr_C1 = lstSlvAddr.ToList();
                    }
                    else
                    {
                        lstAvaAddr = lstSlvAddr.ToList();
                    }
                }
            }
            catch (Exception)
            {
                retV = false;
            }

            return retV;
        }

        /// <summary>
        /// Writes the mode-specific registers per address, then the mode number (the enum value
        /// cast to byte) to 0xA6 on every address. Returns 0x10DD for Unknown without writing;
        /// otherwise it returns the code of the last write, or 0 when the lists are empty.
        /// CurrentLedMode is set inside the per-address loop, so it stays unchanged when there are
        /// no addresses. Static leaves the timer as it is; Breath and Cycle start it if it is not
        /// running.
        /// </summary>
        private uint csaApply(CorsairLedMode m)
        {
            uint retV = 0;
            bool bSync = false;

            if (m == CorsairLedMode.Unknown)
            {
                return 0x10DD;
            }

            byte rmMode = (byte)m;

            #region Apply mode.
            if (bSkxCpu)
            {
                foreach (byte addr in lstSkxSlvAddr_C0)
                {
                    switch (m)
                    {
                        case CorsairLedMode.Static:
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xA4, 0x00, ref pNull, 0x00);
                            this.CurrentLedMode = CorsairLedMode.Static; 
                            break;

                        case CorsairLedMode.Breath:
                            // Breath sets 0xA4=0x03 and 0xA5=0x07 and writes no colour, so the
                            // colour set beforehand is kept.
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xA4, 0x03, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xA5, 0x07, ref pNull, 0x00);
                            this.CurrentLedMode = CorsairLedMode.Breath;
                            bSync = true;
                            break;

                        // Cycle writes a fixed 21-byte palette across 0xB0-0xC4 in seven groups of
                        // three, replacing any colour set earlier, then 0xA4=0x04, 0xA5=0x04 and
                        // 0xA7=0x07.
                        case CorsairLedMode.Cycle:
                            // [51]: Rainbow, Cycle time 0x04 x 1.024 = 4.096 sec.
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB0, 0xFF, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB1, 0x00, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB2, 0x00, ref pNull, 0x00);

                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB3, 0xFF, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB4, 0x7F, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB5, 0x00, ref pNull, 0x00);

                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB6, 0xFF, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB7, 0xFF, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB8, 0x00, ref pNull, 0x00);

                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xB9, 0x7F, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xBA, 0xFF, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xBB, 0x00, ref pNull, 0x00);

                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xBC, 0x00, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xBD, 0xFF, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xBE, 0xFF, ref pNull, 0x00);

                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xBF, 0x00, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xC0, 0x00, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xC1, 0xFF, ref pNull, 0x00);

                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xC2, 0x4B, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xC3, 0x00, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xC4, 0x82, ref pNull, 0x00);

                            // Cycle speed.
                            // [52]: Step = speed x 15.
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xA4, 0x04, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xA5, 0x04, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xA7, 0x07, ref pNull, 0x00);
                            this.CurrentLedMode = CorsairLedMode.Cycle;
                            bSync = true;
                            break;
                    }

                }

                // Channel 1 repeats the channel 0 writes with 1 as the first argument.
                foreach (byte addr in lstSkxSlvAddr_C1)
                {
                    switch (m)
                    {
                        case CorsairLedMode.Static:
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xA4, 0x00, ref pNull, 0x00);
                            this.CurrentLedMode = CorsairLedMode.Static;
                            break;

                        case CorsairLedMode.Breath:
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xA4, 0x03, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xA5, 0x07, ref pNull, 0x00);
                            this.CurrentLedMode = CorsairLedMode.Breath;
                            bSync = true;
                            break;

                        case CorsairLedMode.Cycle:
                            // [51]: Rainbow, Cycle time 0x04 x 1.024 = 4.096 sec.
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB0, 0xFF, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB1, 0x00, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB2, 0x00, ref pNull, 0x00);

                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB3, 0xFF, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB4, 0x7F, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB5, 0x00, ref pNull, 0x00);

                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB6, 0xFF, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB7, 0xFF, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB8, 0x00, ref pNull, 0x00);

                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xB9, 0x7F, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xBA, 0xFF, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xBB, 0x00, ref pNull, 0x00);

                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xBC, 0x00, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xBD, 0xFF, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xBE, 0xFF, ref pNull, 0x00);

                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xBF, 0x00, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xC0, 0x00, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xC1, 0xFF, ref pNull, 0x00);

                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xC2, 0x4B, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xC3, 0x00, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xC4, 0x82, ref pNull, 0x00);

                            // Cycle speed.
                            // [52]: Step = speed x 15.
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xA4, 0x04, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xA5, 0x04, ref pNull, 0x00);
                            retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xA7, 0x07, ref pNull, 0x00);
                            this.CurrentLedMode = CorsairLedMode.Cycle;
                            bSync = true;
                            break;
                    }
                }

                // Update mode.
                foreach (byte addr in lstSkxSlvAddr_C0)
                {
                    // The mode byte goes out only after the setup writes on both channels are
                    // done.
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xA6, rmMode, ref pNull, 0x00);
                }
                foreach (byte addr in lstSkxSlvAddr_C1)
                {
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xA6, rmMode, ref pNull, 0x00);
                }

                // bSync gathers the Breath or Cycle outcome across both loops, so the timer is
                // started once, after the 0xA6 writes. The non-Skx branch below starts it inside
                // the loop instead, before its 0xA6 writes.
                if (bSync)
                {
                    if (!this.csaRamLedSyncTimer.Enabled)
                    {
                        this.csaRamLedSyncTimer.Start();
                    }
                }
            }
            else
            {
                for (int i = 0; i < lstAvaAddr.Count; i++)
                {
                    byte addr = lstAvaAddr[i];

                    switch (m)
                    {
                        case CorsairLedMode.Static:
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xA4, 0x00, ref pNull, 0x00, 0);
                            this.CurrentLedMode = CorsairLedMode.Static;
                            break;
                        case CorsairLedMode.Breath:
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xA4, 0x03, ref pNull, 0x00, 0);
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xA5, 0x07, ref pNull, 0x00, 0);
                            this.CurrentLedMode = CorsairLedMode.Breath;
                            // The Enabled check means the timer starts on the first address and
                            // later addresses leave it running.
                            if (!this.csaRamLedSyncTimer.Enabled)
                            {
                                this.csaRamLedSyncTimer.Start();
                            }
                            break;
                        case CorsairLedMode.Cycle:
                            // [51]: Rainbow, Cycle time 0x04 x 1.024 = 4.096 sec.
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xB0, 0xFF, ref pNull, 0x00, 0);
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xB1, 0x00, ref pNull, 0x00, 0);
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xB2, 0x00, ref pNull, 0x00, 0);

                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xB3, 0xFF, ref pNull, 0x00, 0);
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xB4, 0x7F, ref pNull, 0x00, 0);
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xB5, 0x00, ref pNull, 0x00, 0);

                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xB6, 0xFF, ref pNull, 0x00, 0);
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xB7, 0xFF, ref pNull, 0x00, 0);
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xB8, 0x00, ref pNull, 0x00, 0);

                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xB9, 0x7F, ref pNull, 0x00, 0);
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xBA, 0xFF, ref pNull, 0x00, 0);
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xBB, 0x00, ref pNull, 0x00, 0);

                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xBC, 0x00, ref pNull, 0x00, 0);
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xBD, 0xFF, ref pNull, 0x00, 0);
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xBE, 0xFF, ref pNull, 0x00, 0);

                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xBF, 0x00, ref pNull, 0x00, 0);
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xC0, 0x00, ref pNull, 0x00, 0);
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xC1, 0xFF, ref pNull, 0x00, 0);

                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xC2, 0x4B, ref pNull, 0x00, 0);
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xC3, 0x00, ref pNull, 0x00, 0);
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xC4, 0x82, ref pNull, 0x00, 0);

                            // Cycle speed.
                            // [52]: Step = speed x 15.
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xA4, 0x04, ref pNull, 0x00, 0);
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xA5, 0x04, ref pNull, 0x00, 0);
                            retV = InvkSMBCtrl.MCU_Rw(addr, 0xA7, 0x07, ref pNull, 0x00, 0);
                            this.CurrentLedMode = CorsairLedMode.Cycle;
                            if (!this.csaRamLedSyncTimer.Enabled)
                            {
                                this.csaRamLedSyncTimer.Start();
                            }
                            break;
                    }
                }

                // Update mode.
                foreach (byte addr in lstAvaAddr)
                {
                    // This is the last write, so its result is what csaApply returns on this path.
                    retV = InvkSMBCtrl.MCU_Rw(addr, 0xA6, rmMode, ref pNull, 0x00, 0);
                }
            }
            #endregion // Apply mode.

            return retV;
        }

        /// <summary>
        /// Rewrites only the mode byte 0xA6 on every address with the given mode, leaving the
        /// colour, brightness and palette registers alone, and refuses Unknown with 0x10DD. Only
        /// the timer handler calls it; the public parameterless Reset does nothing.
        /// </summary>
        private uint Reset(CorsairLedMode m)
        {
            uint retV = 0;

            if (m == CorsairLedMode.Unknown)
            {
                return 0x10DD;
            }

            byte rmMode = (byte)m;

            if (bSkxCpu)
            {
                foreach (byte addr in lstSkxSlvAddr_C0)
                {
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(0, addr, 0xA6, rmMode, ref pNull, 0x00);
                }

                foreach (byte addr in lstSkxSlvAddr_C1)
                {
                    retV = InvkSMBCtrl.Skx_SMB_ByteRW(1, addr, 0xA6, rmMode, ref pNull, 0x00);
                }
            }
            else
            {
                foreach (byte addr in lstAvaAddr)
                {
                    retV = InvkSMBCtrl.MCU_Rw(addr, 0xA6, rmMode, ref pNull, 0x00, 0);
                }
            }
            return retV;
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread pool thread, as no SynchronizingObject is
        /// set in this class, so this rewrite runs outside the caller's thread. Its return code is
        /// dropped.
        /// </summary>
        private void csaRamLedSyncTimer_Tick(object sender, EventArgs e)
        {
            this.Reset(this.CurrentLedMode);
        }
        #endregion  // private.
    }
}
