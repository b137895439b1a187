/*
 * Programs an LED effect controller through InvkSMBCtrl register reads and writes, keeping one
 * effect record, PphData, that is filled in memory and then sent as its first 32 marshalled bytes.
 * The constructor probes the device with ActionSelect, which may switch phDevice to another
 * target, and on non-Skx platforms checks the chip ID and reads the firmware version. SetLedEffect
 * maps a requested mode, color, brightness and speed onto PphData using the LEDTiming tables, then
 * WriteToMCU sends it and Apply writes 0x0F to register 0x28; on the Skx path each transfer is
 * repeated for index 0 and 1 and sent word by word instead of as one block. For 12-zone modules
 * the per-DIMM paths program four controller slots with staggered delays and set isSetOneDimmFlag,
 * which makes the next mode change call ResetAllController first. A firmware value of 19 or more,
 * given through SetMcuFwVerOnSPD, enables DFlash and the newer Flash timing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Timers;
using Norrano.ULightingEffects.LED_V4;
using Norrano.ULightingEffects.Utilities;

namespace Norrano.ULightingEffects.Devices.Norrano.MemoryModule
{
    //***************** Peripherals Use ITE MCU Control  *****************
    //*******************************************************************
    class Peripherals_UseITE
    {
        //*****************  Variables Def   ********************************
        byte pNull = 0;
        /// <summary>
        /// Receives the unused read-back of word writes; pNull does the same for byte writes, and
        /// both are passed by ref to every InvkSMBCtrl call in this class.
        /// </summary>
        ushort uNull = 0;
        /// <summary>
        /// Set once from the constructor; together with phDevice == DDR or bIsWrongVColorModule it
        /// picks the Skx transfer path, where each write goes to index 0 and then index 1, instead
        /// of the single MCU_Rw or IT8295_Block_RW call.
        /// </summary>
        bool bUseSkxCpu = false;
        /// <summary>
        /// True only after a DFlash request on firmware 19 or later; it picks the DFlash timing
        /// table and CtrlOem0 = 2 in the Flash case, and every explicit mode change clears it
        /// first.
        /// </summary>
        bool bDFlash = false;
        /// <summary>
        /// Holds the bSync1 argument of the eight-parameter SetLedEffect overload; the
        /// seven-parameter overload leaves it unchanged.
        /// </summary>
        bool bSyncLED = false;
        /// <summary>
        /// Public value that nothing in this class reads for gating; the firmware checks use
        /// iFwVerOnSPD, which only SetMcuFwVerOnSPD sets.
        /// </summary>
        public uint uFwVerOnSPD { get; set; } = 0;
        /// <summary>
        /// Filled by FindIT8295 and compared with two accepted ID values there.
        /// </summary>
        ushort uIT8295_ChipId = 0;
        public bool bIT8295Exist { get; private set; } = false;
        public bool bInAdvMode { get; set; } = false;
        /// <summary>
        /// Index 0 to 9 into LEDTiming.LedBrightness; kept between calls so a brightness of -1
        /// reuses the last level.
        /// </summary>
        int curBrightness = 9;
        /// <summary>
        /// Row index 0 to 9 into the DDR timing tables; kept between calls so a speed of -1, as
        /// sent by the timer tick, reuses the last row.
        /// </summary>
        int curSpeed = 6;

        /// <summary>
        /// Last requested color; R, G and B of -1 reuse it, and ResetAllController overwrites it
        /// with Color.Green.
        /// </summary>
        Color curColor = Color.Red;
        /// <summary>
        /// Set by ActionSelect when a VColor module answered only on the retry; from then on every
        /// Skx-path check is true even though phDevice is no longer DDR.
        /// </summary>
        public bool bIsWrongVColorModule { get; private set; } = false;
        public bool bInitSucc { get; private set; }
        public Peripheral_Device phDevice { get; set; }
        public Peripheral_Manufacturer phManufacturer { get; set; }
        public Peripheral_LedMode curMode { get; private set; }
        /// <summary>
        /// True after a per-DIMM effect or single-DIMM light was programmed; it makes the
        /// eight-parameter SetLedEffect skip its own write and makes the next mode change call
        /// ResetAllController.
        /// </summary>
        bool isSetOneDimmFlag { get; set; } = false;
        /// <summary>
        /// True only for LED_Zone 12 (see constructor); gates the per-DIMM Wave path, the
        /// single-DIMM calls and the DIMM order setter.
        /// </summary>
        bool isNewSelteviaDDR2 { get; set; } = false;
        /// <summary>
        /// Cleared at the start of every SetLedEffect call and set only for Breath_Wave_V2, so it
        /// describes the current request only.
        /// </summary>
        bool isBreathWaveV2 { get; set; } = false;
        /// <summary>
        /// DIMM bit values in the order NewEffect_ControlEachDimm_WaveEx programs them; defaults to
        /// 1, 2, 4, 8.
        /// </summary>
        List<uint> iSeltevia2DimmOrder { get; set; }
        //**************************************************************************
        bool isAmdTrx40 { get; set; } = false;
        /// <summary>
        /// Filled by GetFwVersoin as low byte * 10 + high byte of the word read; stays 0 if the
        /// read fails, returns 0 or never runs.
        /// </summary>
        int iFwVerOnMcu { get; set; }
        /// <summary>
        /// Threshold value for the firmware checks in SetLedEffect: 19 or more selects the newer
        /// mode mapping and Flash timing; it stays 0 until SetMcuFwVerOnSPD is called.
        /// </summary>
        int iFwVerOnSPD { get; set; }
        //**************************************************************************
        //*****************  Peripheral_UseITE_ProtocolDetails  *************
        Peripherals_UseITE_ProtocolDetails PphData;
        /// <summary>
        /// Its Elapsed handler re-sends the current effect; every SetLedEffect call stops it first
        /// if it is running, and System.Timers raises Elapsed on a thread-pool thread.
        /// </summary>
        System.Timers.Timer pphSyncTimer = new System.Timers.Timer();

        //Call when initialize.
        /// <param name="bIsAmdTrx40">true - is AMD TRX40 platform</param>
        public Peripherals_UseITE(Peripheral_Device _dev, Peripheral_Manufacturer _mft, int LED_Zone, bool _bSkxPlatf, bool bIsAmdTrx40 = false)
        {
            // The order below matters: phDevice, phManufacturer and bUseSkxCpu must be set before
            // ActionSelect and FindIT8295, which read them and may change phDevice and
            // bIsWrongVColorModule; bInitSucc starts true and only ActionSelect can clear it.
            uFwVerOnSPD = 0;
            phDevice = _dev;
            phManufacturer = _mft;
            bUseSkxCpu = _bSkxPlatf;
            bIT8295Exist = false;
            bInAdvMode = false;
            bIsWrongVColorModule = false;
            bInitSucc = true;
            curMode = Peripheral_LedMode.Static;
            isSetOneDimmFlag = false;
            isNewSelteviaDDR2 = false;
            isBreathWaveV2 = false;
            iSeltevia2DimmOrder = new List<uint> { 0x1, 0x2, 0x4, 0x8 };

            //**************************************************************************
            uint color0 = (uint)(Math.Pow(2, LED_Zone));
            // color0 becomes a mask with the low LED_Zone bits set, e.g. LED_Zone 5 gives 2^5 - 1
            // = 31 (0x1F) and LED_Zone 12 gives 4095 (0xFFF); SetLedEffect later overwrites
            // dwColor0 with the RGB color.
            color0 -= 1;
            //**************************************************************************//*
            PphData = new Peripherals_UseITE_ProtocolDetails(color0         ///  dwColor0 
                                                            , 0             ///  dwColor1
                                                            , 1             ///  Mode_Sel Default:Static
                                                            , 50            ///  MaxBrightness 
                                                            , 0             ///  Brightness        
                                                            , 0xFF0000      ///  dwColor2 Red
                                                            , 0           ///  dwColor3
                                                            , 0            ///  wTime_base0
                                                            , 0             ///  wTime_base1
                                                            , 0             ///  wTime_base2
                                                            , 0             ///  wTime_base3
                                                            , 0             ///  CtrlVal0
                                                            , 0             ///  CtrlVal1
                                                            , 0             ///  CtrlOem0
                                                            , 0);           ///  CtrlOem1
            // Runs before FindIT8295 because it may switch phDevice to PCIe_SSD_Card and set
            // bIsWrongVColorModule, which changes the target and path of every later transfer.
            ActionSelect();
            isAmdTrx40 = bIsAmdTrx40;
            // On Skx platforms the chip check is skipped, so bIT8295Exist stays false and
            // GetFwVersoin never runs, leaving iFwVerOnMcu at 0.
            if (!_bSkxPlatf)
            {
                bIT8295Exist = FindIT8295();
            }
            // The handler is attached here, but the constructor neither sets an interval nor
            // starts the timer.
            pphSyncTimer.Elapsed += pphSyncTimer_Tick;

            // A 12-zone module enables the per-DIMM paths (Breath Wave V2, single-DIMM light, DIMM
            // order).
            if (LED_Zone == 12)
            {
                isNewSelteviaDDR2 = true;
            }

            // Five zones keep the generic behaviour; this leaves the flag at its constructor value
            // of false.
            if (LED_Zone == 5)  //GeneralDDR
            {
                isNewSelteviaDDR2 = false;
            }
            //**********************************************************
        }

        /// <param name="_Brig">0 ~ 9, -1:keep current setting</param>
        /// <param name="_Speed">0 ~ 9, -1:keep current setting</param>
        public uint SetLedEffect(Peripheral_LedMode _LMode, int R, int G, int B, int _Brig, int _Speed, bool bSync1, bool bApply = true)
        {
            // Builds PphData from the request and, unless a per-DIMM effect has been programmed,
            // writes it and optionally applies it; the return value is the status of the last
            // InvkSMBCtrl call, 0 if nothing was sent.
            uint sRet = 0;

            isBreathWaveV2 = false;
            // Stops the re-apply timer so a tick cannot send PphData while this call is rewriting
            // it.
            if (pphSyncTimer.Enabled)
            {
                pphSyncTimer.Stop();

            }

            bSyncLED = bSync1;
            // KeepCurrentMode leaves Mode_Sel, curMode and bDFlash as they are, so the timing
            // switch below recomputes the stored mode with the new speed or brightness.
            if (_LMode != Peripheral_LedMode.KeepCurrentMode)
            {
                bDFlash = false;
                curMode = _LMode;

                // A previous per-DIMM effect must be cleared before a new mode; ResetAllController
                // also sets curColor to green, so a following -1 color keeps green.
                if (isSetOneDimmFlag && isNewSelteviaDDR2)
                {
                    ResetAllController();
                }

                // curMode keeps the requested variant such as Breath_Wave or Meteor_Mono, while
                // Mode_Sel receives the base effect the controller runs.
                if (iFwVerOnSPD >= 19)
                {
                    switch (_LMode)
                    {
                        case Peripheral_LedMode.DFlash:
                            bDFlash = true;
                            // DFlash is sent as Flash; bDFlash then picks the DFlash timing row
                            // and CtrlOem0 = 2 in the Flash case below.
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Flash;
                            break;
                        case Peripheral_LedMode.Breath_Wave:
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Wave;
                            break;
                        case Peripheral_LedMode.Breath_Wave_V2:
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Wave;
                            //Set a flag to let Wave effect modify.
                            isBreathWaveV2 = true;
                            break;
                        case Peripheral_LedMode.Meteor_Mono:
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Meteor;
                            break;
                        case Peripheral_LedMode.Ripple_Mono:
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Ripple;
                            break;
                        default:
                            // Every other mode is sent with its own enum value, so that value must
                            // match the controller's mode number.
                            PphData.Mode_Sel = (byte)_LMode;
                            break;
                    }
                }
                else
                {
                    // Firmware below 19, including the default 0 before SetMcuFwVerOnSPD is
                    // called, has no DFlash, so that request becomes Static and curMode records
                    // Static too.
                    switch (_LMode)
                    {
                        case Peripheral_LedMode.DFlash:
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Static;
                            curMode = Peripheral_LedMode.Static;
                            break;
                        case Peripheral_LedMode.Breath_Wave:
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Wave;
                            break;
                        case Peripheral_LedMode.Breath_Wave_V2:
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Wave;
                            //Set a flag to let Wave effect modify.
                            isBreathWaveV2 = true;
                            break;
                        case Peripheral_LedMode.Meteor_Mono:
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Meteor;
                            break;
                        case Peripheral_LedMode.Ripple_Mono:
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Ripple;
                            break;
                        default:
                            PphData.Mode_Sel = (byte)_LMode;
                            break;
                    }
                }
            }
            // The color changes only if all three components are given; a single -1 keeps
            // curColor, and values outside 0 to 255 make Color.FromArgb throw.
            if (!(R == -1 || G == -1 || B == -1))
            {
                curColor = Color.FromArgb(R, G, B);
            }
            // Only the RGB bits are kept, e.g. R=255, G=128, B=0 gives 0xFF8000.
            PphData.dwColor0 = (uint)(curColor.ToArgb() & 0x00FFFFFF);
            // Ripple_Mono copies the same color into dwColor1; for other modes dwColor1 keeps
            // whatever an earlier call left there.
            if (_LMode == Peripheral_LedMode.Ripple_Mono)
            {
                PphData.dwColor1 = PphData.dwColor0;
            }
            // Only the upper bound is clamped to 9; a value below -1 reaches the LedBrightness
            // index unchanged.
            if (_Brig != -1)
            {
                if (_Brig > 9)
                {
                    _Brig = 9;
                }
                curBrightness = _Brig;
                PphData.MaxBrightness = LEDTiming.LedBrightness[curBrightness];
            }
            // Speed above 9 becomes 9; as with brightness, values below -1 are not clamped before
            // indexing the timing tables.
            if (_Speed != -1)
            {
                curSpeed = _Speed > 9 ? 9 : _Speed;
            }
            // The switch uses Mode_Sel, not _LMode, so variants such as Breath_Wave or Meteor_Mono
            // land in their base case and KeepCurrentMode still gets timings.
            switch ((Peripheral_LedMode)PphData.Mode_Sel)
            {
                case Peripheral_LedMode.Static:
                    // Static needs no timing, so all time bases and both control values are
                    // cleared.
                    PphData.wTime_base0 = 0;
                    PphData.wTime_base1 = 0;
                    PphData.wTime_base2 = 0;
                    PphData.wTime_base3 = 0;
                    PphData.CtrlVal0 = 0;
                    PphData.CtrlVal1 = 0;
                    break;
                case Peripheral_LedMode.Pulse:
                    // Example with table values T0 = 1000 and T1 = 1500 at speed 3: local200 =
                    // 1000 - 500 = 500 and local202 = 1500 - 500 = 1000; the ushort casts truncate
                    // rather than clamp.
                    ushort local200 = (ushort)(LEDTiming.DDR_PluseTiming[curSpeed, 0] - LEDTiming.DDR_PluseTiming[curSpeed, 0] / 2);
                    ushort local202 = (ushort)(LEDTiming.DDR_PluseTiming[curSpeed, 1] - LEDTiming.DDR_PluseTiming[curSpeed, 0] / 2);
                    ushort local205 = 0;
                    // Speeds 0 to 7 take 220 off local200 and use MinBrightness 0; speed 8 takes
                    // 120 and 9 takes 100, both with MinBrightness 1. Continuing the example,
                    // speed 3 gives local205 = 280.
                    switch (curSpeed)
                    {
                        case 0:
                            local205 = (ushort)(local200 - 220);
                            PphData.MinBrightness = 0;
                            break;
                        case 1:
                            local205 = (ushort)(local200 - 220);
                            PphData.MinBrightness = 0;
                            break;
                        case 2:
                            local205 = (ushort)(local200 - 220);
                            PphData.MinBrightness = 0;
                            break;
                        case 3:
                            local205 = (ushort)(local200 - 220);
                            PphData.MinBrightness = 0;
                            break;
                        case 4:
                            local205 = (ushort)(local200 - 220);
                            PphData.MinBrightness = 0;
                            break;
                        case 5:
                            local205 = (ushort)(local200 - 220);
                            PphData.MinBrightness = 0;
                            break;
                        case 6:
                            local205 = (ushort)(local200 - 220);
                            PphData.MinBrightness = 0;
                            break;
                        case 7:
                            local205 = (ushort)(local200 - 220);
                            PphData.MinBrightness = 0;
                            break;
                        case 8:
                            local205 = (ushort)(local200 - 120);
                            PphData.MinBrightness = 1;
                            break;
                        default:
                            local205 = (ushort)(local200 - 100);
                            PphData.MinBrightness = 1;
                            break;
                    }
                    // With the example above, wTime_base0 = 500, wTime_base1 = 1000 - 280 = 720
                    // and wTime_base2 = 500 + 280 / 2 = 640.
                    PphData.wTime_base0 = local200;
                    PphData.wTime_base1 = (ushort)(local202 - local205);
                    PphData.wTime_base2 = (ushort)(local200 + local205 / 2);
                    PphData.wTime_base3 = 0; //Delay Time
                    PphData.CtrlVal0 = 0;
                    PphData.CtrlVal1 = 0;
                    break;

                case Peripheral_LedMode.Flash:
                    // Newer firmware takes the second time base as the gap between table columns 1
                    // and 0, e.g. columns 200 and 700 give 500; older firmware takes column 2
                    // directly and leaves wTime_base2 at 0.
                    if (iFwVerOnSPD >= 19)
                    {
                        if (bDFlash)
                        {
                            // CtrlOem0 is set only in these Flash branches and by
                            // NewEffect_ControlEachDimm_Wave, so its value carries into later
                            // writes of other modes.
                            PphData.wTime_base0 = (ushort)(LEDTiming.DDR_DFlashTiming[curSpeed, 0]);
                            PphData.wTime_base1 = (ushort)(LEDTiming.DDR_DFlashTiming[curSpeed, 1] - LEDTiming.DDR_DFlashTiming[curSpeed, 0]);
                            PphData.wTime_base2 = (ushort)(LEDTiming.DDR_DFlashTiming[curSpeed, 2]);
                            PphData.wTime_base3 = 0; //Delay Time
                            PphData.CtrlVal0 = 0;
                            PphData.CtrlVal1 = 1;
                            PphData.CtrlOem0 = 2;    //Color cut
                        }
                        else
                        {
                            PphData.wTime_base0 = (ushort)(LEDTiming.DDR_FlashTiming[curSpeed, 0]);
                            PphData.wTime_base1 = (ushort)(LEDTiming.DDR_FlashTiming[curSpeed, 1] - LEDTiming.DDR_FlashTiming[curSpeed, 0]);
                            PphData.wTime_base2 = (ushort)(LEDTiming.DDR_FlashTiming[curSpeed, 2]);
                            PphData.wTime_base3 = 0; //Delay Time
                            PphData.CtrlVal0 = 0;
                            PphData.CtrlVal1 = 1;
                            PphData.CtrlOem0 = 1;    //Tri-Color
                        }
                    }
                    else
                    {
                        // This older branch leaves CtrlOem0 untouched.
                        PphData.wTime_base0 = (ushort)(LEDTiming.DDR_FlashTiming[curSpeed, 0]);
                        PphData.wTime_base1 = (ushort)(LEDTiming.DDR_FlashTiming[curSpeed, 2]);
                        PphData.wTime_base2 = 0;
                        PphData.wTime_base3 = 0; //Delay Time
                        PphData.CtrlVal0 = 0;
                        PphData.CtrlVal1 = 1;
                    }
                    break;

                case Peripheral_LedMode.ColorCycle:
                    // Both time bases take the same per-speed value from a one-dimensional table.
                    PphData.wTime_base0 = (ushort)(LEDTiming.DDR_CycleTiming[curSpeed]);
                    PphData.wTime_base1 = (ushort)(LEDTiming.DDR_CycleTiming[curSpeed]);
                    PphData.wTime_base2 = 0;
                    PphData.wTime_base3 = 0;

                    PphData.CtrlVal0 = 0x7;
                    break;

                case Peripheral_LedMode.Wave:
                    // Modules that are not 12-zone, and 12-zone modules with a plain Wave or
                    // Breath_Wave request, use table timing; only Breath_Wave_V2 on a 12-zone
                    // module takes the per-DIMM path.
                    if (!isNewSelteviaDDR2)
                    {
                        PphData.wTime_base0 = (ushort)(LEDTiming.DDR_WaveTiming[curSpeed, 0]);
                        PphData.wTime_base1 = (ushort)(LEDTiming.DDR_WaveTiming[curSpeed, 1]);
                        PphData.wTime_base2 = (ushort)(LEDTiming.DDR_WaveTiming[curSpeed, 2]);
                        PphData.wTime_base3 = 0; //Delay Time

                        PphData.CtrlVal0 = 0x7;
                        // CtrlVal1 is 0 for plain Wave, requested now or kept from before, and 1
                        // for the Breath variants, because curMode keeps the requested variant.
                        if ((_LMode == Peripheral_LedMode.Wave) ||
                        ((_LMode == Peripheral_LedMode.KeepCurrentMode) && (curMode == Peripheral_LedMode.Wave)))
                        {
                            PphData.CtrlVal1 = 0;
                        }
                        else
                        {
                            PphData.CtrlVal1 = 1;
                        }
                    }
                    else
                    {
                        //Breath Wave V2
                        if (isBreathWaveV2)
                        {
                            // Writes 1 to register 0x2C before the four slots are programmed;
                            // ResetAllController writes 0 there to undo it. The Skx path waits 200
                            // microseconds before each index.
                            if (bUseSkxCpu && (phDevice == Peripheral_Device.DDR || bIsWrongVColorModule))
                            {
                                for (byte j = 0; j < 2; j++)
                                {
                                    global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.DelayMicroSeconds(2000 / 10);
                                    sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_ByteRW(j, (byte)phDevice, 0x2C, 1, ref pNull, 0);
                                }
                            }
                            else
                            {
                                sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0x2C, 1, ref pNull, 0);
                            }
                            // Gives the controller 10 ms after the 0x2C write before the slot data
                            // arrives.
                            Thread.Sleep(10);

                            // This call writes and syncs all four slots itself and sets
                            // isSetOneDimmFlag, so the write and apply at the end of this method
                            // are skipped.
                            NewEffect_ControlEachDimm_Wave(_LMode);
                        }
                        else
                        {
                            PphData.wTime_base0 = (ushort)(LEDTiming.DDR_WaveTiming[curSpeed, 0]);
                            PphData.wTime_base1 = (ushort)(LEDTiming.DDR_WaveTiming[curSpeed, 1]);
                            PphData.wTime_base2 = (ushort)(LEDTiming.DDR_WaveTiming[curSpeed, 2]);
                            PphData.wTime_base3 = 0; //Delay Time

                            PphData.CtrlVal0 = 0x7;
                            if ((_LMode == Peripheral_LedMode.Wave) ||
                            ((_LMode == Peripheral_LedMode.KeepCurrentMode) && (curMode == Peripheral_LedMode.Wave)))
                            {
                                PphData.CtrlVal1 = 0;
                            }
                            else
                            {
                                PphData.CtrlVal1 = 1;
                            }
                        }
                    }
                    break;

                case Peripheral_LedMode.Meteor:
                    PphData.wTime_base0 = (ushort)(LEDTiming.DDR_MeteorTiming[curSpeed, 0]);
                    PphData.wTime_base1 = (ushort)(LEDTiming.DDR_MeteorTiming[curSpeed, 1]);
                    PphData.wTime_base2 = (ushort)(LEDTiming.DDR_MeteorTiming[curSpeed, 2]);
                    PphData.wTime_base3 = 0;
                    // Here Meteor_Mono and also a KeepCurrentMode request get CtrlVal0 = 0; the
                    // seven-parameter overload keeps CtrlVal0 on KeepCurrentMode instead.
                    if (_LMode == Peripheral_LedMode.Meteor)
                    {
                        PphData.CtrlVal0 = 0x7;
                    }
                    else
                    {
                        PphData.CtrlVal0 = 0x0;
                    }
                    break;

                case Peripheral_LedMode.Ripple:
                    PphData.wTime_base0 = (ushort)(LEDTiming.DDR_RippleTiming[curSpeed, 0]);
                    PphData.wTime_base1 = (ushort)(LEDTiming.DDR_RippleTiming[curSpeed, 1]);
                    PphData.wTime_base2 = (ushort)(LEDTiming.DDR_RippleTiming[curSpeed, 2]);
                    PphData.wTime_base3 = 0;
                    if (_LMode == Peripheral_LedMode.Ripple)
                    {
                        PphData.CtrlVal0 = 0x7;
                    }
                    else
                    {
                        PphData.CtrlVal0 = 0x0;
                    }
                    break;
            }

            // After a per-DIMM effect PphData holds slot data, so the single write is skipped
            // until ResetAllController clears the flag.
            if (!isSetOneDimmFlag)
            {
                sRet = WriteToMCU();
                if (bApply)
                {
                    // Waits 100 microseconds between the data write and the apply command; the
                    // seven-parameter overload waits even when bApply is false.
                    global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.DelayMicroSeconds(100);
                    sRet = Apply();
                }
            }
            return sRet;
        }

        /// <summary>
        /// Same mapping as the eight-parameter overload, but without the per-DIMM Breath Wave V2
        /// path and without the isSetOneDimmFlag check: it always writes PphData. TurnOffLed and
        /// the timer tick resolve to this overload because all seven of their arguments match
        /// without a default.
        /// </summary>
        public uint SetLedEffect(Peripheral_LedMode _LMode, int R, int G, int B, int _Brig, int _Speed, bool bApply = true)
        {
            uint sRet = 0;

            //Reset the flag
            isBreathWaveV2 = false;
            // Stopped for the same reason as in the other overload: a tick would re-send PphData
            // mid-update.
            if (pphSyncTimer.Enabled)
            {
                pphSyncTimer.Stop();

            }
            if (_LMode != Peripheral_LedMode.KeepCurrentMode)
            {
                bDFlash = false;
                curMode = _LMode;

                // Clears any per-DIMM programming, and sets curColor to green, before the new mode
                // is written.
                if (isSetOneDimmFlag && isNewSelteviaDDR2)
                {
                    ResetAllController();
                }

                // Same firmware split as the other overload; 19 or more is needed for DFlash and
                // the two-column Flash timing.
                if (iFwVerOnSPD >= 19)
                {
                    switch (_LMode)
                    {
                        case Peripheral_LedMode.DFlash:
                            bDFlash = true;
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Flash;
                            break;
                        case Peripheral_LedMode.Breath_Wave:
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Wave;
                            break;
                        case Peripheral_LedMode.Breath_Wave_V2:
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Wave;
                            isBreathWaveV2 = true;
                            break;
                        case Peripheral_LedMode.Meteor_Mono:
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Meteor;
                            break;
                        case Peripheral_LedMode.Ripple_Mono:
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Ripple;
                            break;
                        default:
                            PphData.Mode_Sel = (byte)_LMode;
                            break;
                    }
                }
                else
                {
                    switch (_LMode)
                    {
                        case Peripheral_LedMode.DFlash:
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Static;
                            curMode = Peripheral_LedMode.Static;
                            break;
                        case Peripheral_LedMode.Breath_Wave:
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Wave;
                            break;
                        case Peripheral_LedMode.Breath_Wave_V2:
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Wave;
                            isBreathWaveV2 = true;
                            break;
                        case Peripheral_LedMode.Meteor_Mono:
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Meteor;
                            break;
                        case Peripheral_LedMode.Ripple_Mono:
                            PphData.Mode_Sel = (int)Peripheral_LedMode.Ripple;
                            break;
                        default:
                            PphData.Mode_Sel = (byte)_LMode;
                            break;
                    }
                }
            }
            // All three components must be set to change the color; TurnOffLed passes 0, 0, 0,
            // which gives black.
            if (!(R == -1 || G == -1 || B == -1))
            {
                curColor = Color.FromArgb(R, G, B);
            }
            PphData.dwColor0 = (uint)(curColor.ToArgb() & 0x00FFFFFF);
            if (_LMode == Peripheral_LedMode.Ripple_Mono)
            {
                PphData.dwColor1 = PphData.dwColor0;
            }
            if (_Brig != -1)
            {
                if (_Brig > 9)
                {
                    _Brig = 9;
                }
                curBrightness = _Brig;
                PphData.MaxBrightness = LEDTiming.LedBrightness[curBrightness];
            }
            if (_Speed != -1)
            {
                curSpeed = _Speed > 9 ? 9 : _Speed;
            }
            // As in the other overload, timings follow the mapped Mode_Sel so the stored mode is
            // recomputed on KeepCurrentMode.
            switch ((Peripheral_LedMode)PphData.Mode_Sel)
            {
                case Peripheral_LedMode.Static:
                    PphData.wTime_base0 = 0;
                    PphData.wTime_base1 = 0;
                    PphData.wTime_base2 = 0;
                    PphData.wTime_base3 = 0;
                    PphData.CtrlVal0 = 0;
                    PphData.CtrlVal1 = 0;
                    break;
                case Peripheral_LedMode.Pulse:
                    ushort local200 = (ushort)(LEDTiming.DDR_PluseTiming[curSpeed, 0] - LEDTiming.DDR_PluseTiming[curSpeed, 0] / 2);
                    ushort local202 = (ushort)(LEDTiming.DDR_PluseTiming[curSpeed, 1] - LEDTiming.DDR_PluseTiming[curSpeed, 0] / 2);
                    ushort local205 = 0;
                    // Same speed split as the other overload: 220 off for speeds 0 to 7, 120 for 8
                    // and 100 for 9.
                    switch (curSpeed)
                    {
                        case 0:
                            local205 = (ushort)(local200 - 220);
                            PphData.MinBrightness = 0;
                            break;
                        case 1:
                            local205 = (ushort)(local200 - 220);
                            PphData.MinBrightness = 0;
                            break;
                        case 2:
                            local205 = (ushort)(local200 - 220);
                            PphData.MinBrightness = 0;
                            break;
                        case 3:
                            local205 = (ushort)(local200 - 220);
                            PphData.MinBrightness = 0;
                            break;
                        case 4:
                            local205 = (ushort)(local200 - 220);
                            PphData.MinBrightness = 0;
                            break;
                        case 5:
                            local205 = (ushort)(local200 - 220);
                            PphData.MinBrightness = 0;
                            break;
                        case 6:
                            local205 = (ushort)(local200 - 220);
                            PphData.MinBrightness = 0;
                            break;
                        case 7:
                            local205 = (ushort)(local200 - 220);
                            PphData.MinBrightness = 0;
                            break;
                        case 8:
                            local205 = (ushort)(local200 - 120);
                            PphData.MinBrightness = 1;
                            break;
                        default:
                            local205 = (ushort)(local200 - 100);
                            PphData.MinBrightness = 1;
                            break;
                    }
                    PphData.wTime_base0 = local200;
                    PphData.wTime_base1 = (ushort)(local202 - local205);
                    PphData.wTime_base2 = (ushort)(local200 + local205 / 2);
                    PphData.wTime_base3 = 0; //Delay Time
                    PphData.CtrlVal0 = 0;
                    PphData.CtrlVal1 = 0;
                    break;
                case Peripheral_LedMode.Flash:
                    // CtrlOem0 set here persists into later modes until something else overwrites
                    // it.
                    if (iFwVerOnSPD >= 19)
                    {
                        if (bDFlash)
                        {
                            PphData.wTime_base0 = (ushort)(LEDTiming.DDR_DFlashTiming[curSpeed, 0]);
                            PphData.wTime_base1 = (ushort)(LEDTiming.DDR_DFlashTiming[curSpeed, 1] - LEDTiming.DDR_DFlashTiming[curSpeed, 0]);
                            PphData.wTime_base2 = (ushort)(LEDTiming.DDR_DFlashTiming[curSpeed, 2]);
                            PphData.wTime_base3 = 0; //Delay Time
                            PphData.CtrlVal0 = 0;
                            PphData.CtrlVal1 = 1;
                            PphData.CtrlOem0 = 2;    //Color cut
                        }
                        else
                        {
                            PphData.wTime_base0 = (ushort)(LEDTiming.DDR_FlashTiming[curSpeed, 0]);
                            PphData.wTime_base1 = (ushort)(LEDTiming.DDR_FlashTiming[curSpeed, 1] - LEDTiming.DDR_FlashTiming[curSpeed, 0]);
                            PphData.wTime_base2 = (ushort)(LEDTiming.DDR_FlashTiming[curSpeed, 2]);
                            PphData.wTime_base3 = 0; //Delay Time
                            PphData.CtrlVal0 = 0;
                            PphData.CtrlVal1 = 1;
                            PphData.CtrlOem0 = 1;    //Tri-Color
                        }
                    }
                    else
                    {
                        PphData.wTime_base0 = (ushort)(LEDTiming.DDR_FlashTiming[curSpeed, 0]);
                        PphData.wTime_base1 = (ushort)(LEDTiming.DDR_FlashTiming[curSpeed, 2]);
                        PphData.wTime_base2 = 0;
                        PphData.wTime_base3 = 0; //Delay Time
                        PphData.CtrlVal0 = 0;
                        PphData.CtrlVal1 = 1;
                    }
                    break;
                case Peripheral_LedMode.ColorCycle:
                    PphData.wTime_base0 = (ushort)(LEDTiming.DDR_CycleTiming[curSpeed]);
                    PphData.wTime_base1 = (ushort)(LEDTiming.DDR_CycleTiming[curSpeed]);
                    PphData.wTime_base2 = 0;
                    PphData.wTime_base3 = 0;

                    PphData.CtrlVal0 = 0x7;
                    break;
                // Breath_Wave_V2 is handled like Breath_Wave here, since this overload has no
                // per-DIMM branch; isBreathWaveV2 is set but not read.
                case Peripheral_LedMode.Wave:
                    PphData.wTime_base0 = (ushort)(LEDTiming.DDR_WaveTiming[curSpeed, 0]);
                    PphData.wTime_base1 = (ushort)(LEDTiming.DDR_WaveTiming[curSpeed, 1]);
                    PphData.wTime_base2 = (ushort)(LEDTiming.DDR_WaveTiming[curSpeed, 2]);
                    PphData.wTime_base3 = 0; //Delay Time

                    PphData.CtrlVal0 = 0x7;
                    if ((_LMode == Peripheral_LedMode.Wave) ||
                    ((_LMode == Peripheral_LedMode.KeepCurrentMode) && (curMode == Peripheral_LedMode.Wave)))
                    {
                        PphData.CtrlVal1 = 0;
                    }
                    else
                    {
                        PphData.CtrlVal1 = 1;
                    }
                    break;
                case Peripheral_LedMode.Meteor:
                    PphData.wTime_base0 = (ushort)(LEDTiming.DDR_MeteorTiming[curSpeed, 0]);
                    PphData.wTime_base1 = (ushort)(LEDTiming.DDR_MeteorTiming[curSpeed, 1]);
                    PphData.wTime_base2 = (ushort)(LEDTiming.DDR_MeteorTiming[curSpeed, 2]);
                    PphData.wTime_base3 = 0;
                    // On KeepCurrentMode CtrlVal0 keeps its earlier value, so a re-apply does not
                    // turn Meteor_Mono into Meteor.
                    if (_LMode != Peripheral_LedMode.KeepCurrentMode)
                    {
                        if (_LMode == Peripheral_LedMode.Meteor)
                        {
                            PphData.CtrlVal0 = 0x7;
                        }
                        else
                        {
                            PphData.CtrlVal0 = 0x0;
                        }
                    }
                    break;
                case Peripheral_LedMode.Ripple:
                    PphData.wTime_base0 = (ushort)(LEDTiming.DDR_RippleTiming[curSpeed, 0]);
                    PphData.wTime_base1 = (ushort)(LEDTiming.DDR_RippleTiming[curSpeed, 1]);
                    PphData.wTime_base2 = (ushort)(LEDTiming.DDR_RippleTiming[curSpeed, 2]);
                    PphData.wTime_base3 = 0;
                    // Same rule as Meteor: KeepCurrentMode preserves the earlier CtrlVal0.
                    if (_LMode != Peripheral_LedMode.KeepCurrentMode)
                    {
                        if (_LMode == Peripheral_LedMode.Ripple)
                        {
                            PphData.CtrlVal0 = 0x7;
                        }
                        else
                        {
                            PphData.CtrlVal0 = 0x0;
                        }
                    }
                    break;
            }
            // Always writes, even after a per-DIMM effect when the mode is kept, and always waits
            // 100 microseconds before the optional apply.
            sRet = WriteToMCU();
            global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.DelayMicroSeconds(100);
            if (bApply)
            {
                sRet = Apply();
            }
            return sRet;
        }

        public uint TurnOffLed()
        {
            // Resolves to the seven-parameter overload with bApply true; brightness and speed stay
            // as they were, and if a per-DIMM effect is active on a 12-zone module it is reset
            // first because the mode is not KeepCurrentMode.
            return SetLedEffect(Peripheral_LedMode.Static, 0, 0, 0, -1, -1, true);
        }
        public int GetFwVerOnMcu()
        {
            // Returns 0 until GetFwVersoin has read a nonzero version.
            return iFwVerOnMcu;
        }
        public void SetMcuFwVerOnSPD(uint _uFwVer)
        {
            // The cast keeps the bit pattern, so values above int.MaxValue become negative and
            // fail the 19 check.
            iFwVerOnSPD = (int)_uFwVer;
        }
        //Call at the end of Set function
        public uint Apply()
        {
            // Writes 0x0F to register 0x28, the OR of the values 1, 2, 4 and 8 that the per-DIMM
            // sync writes one at a time; returns the last status.
            uint sRet = 0;
            // On the Skx path each index is preceded by a 10 ms delay, and only the status of
            // index 1 is returned.
            if (bUseSkxCpu && (phDevice == Peripheral_Device.DDR || bIsWrongVColorModule))
            {
                for (byte j = 0; j < 2; j++)
                {
                    global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.DelayMicroSeconds(10000);
                    sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_ByteRW(j, (byte)phDevice, 0x28, 0x0F, ref pNull, 0);
                }
            }
            else
            {
                sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0x28, 0x0F, ref pNull, 0);
            }

            return sRet;
        }
        //Call at the end of Set function
        public uint SaveSetting()
        {
            // Writes 0 to register 0x5E on index 0 and then 1, or once through MCU_Rw; only the
            // last status is returned.
            uint sRet = 0;
            if (bUseSkxCpu && (phDevice == Peripheral_Device.DDR || bIsWrongVColorModule))
            {
                sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_ByteRW(0, (byte)phDevice, 0x5E, 0, ref pNull, 0);
                sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_ByteRW(1, (byte)phDevice, 0x5E, 0, ref pNull, 0);
            }
            else
            {
                sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0x5E, 0, ref pNull, 0);
            }

            return sRet;
        }
        //For SELTEVIA DDR4 2nd Gen, control each independently by dim number.
        //Call before SetLedEffect().
        //Call once, isSetOneDimmFlag will be set to true.
        public uint SetOneDimmLight4Seltevia2(int dimm)
        {
            // Does nothing and returns 0 unless the module is 12-zone; otherwise returns the
            // status from SetOneDimmLight.
            uint sRet = 0;

            if (isNewSelteviaDDR2)
            {
                sRet = SetOneDimmLight(dimm);
            }

            return sRet;
        }
        //For SELTEVIA DDR4 2nd Gen
        public uint SetDimmOrder4Seltevia2(List<uint> order)
        {
            // 0x10DD is returned unchanged when the module is not 12-zone and the order is
            // ignored.
            uint sRet = 0x10DD;

            if (isNewSelteviaDDR2)
            {
                // The list reference is stored, not copied, so later changes by the caller affect
                // the order; null is not checked here.
                iSeltevia2DimmOrder = order;

                sRet = 0;
            }
            return sRet;
        }
        public void ResetOneDimeController()
        {
            // Has an effect only when a per-DIMM setting is active on a 12-zone module.
            if (isSetOneDimmFlag && isNewSelteviaDDR2)
            {
                ResetAllController();
            }
        }
        //Call one after initializing
        private void GetFwVersoin()
        {
            // Reads one 16-bit version word; the byte array and BImajor default are not sent
            // anywhere.
            uint sRet = 0;
            int pMouduleNum = 4;
            byte[] ucFwVer = new byte[pMouduleNum];
            byte BImajor = 0;
            ushort MCU_Fw_Ver = 0;
            if (bUseSkxCpu && (phDevice == Peripheral_Device.DDR || bIsWrongVColorModule))
            {
                // Each Skx read waits 200 ms first; the second read overwrites MCU_Fw_Ver and
                // sRet, so only index 1 counts.
                System.Threading.Thread.Sleep(200);
                sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_WordRW(0, (byte)phDevice, 0xEC, 0, ref MCU_Fw_Ver, 1);
                System.Threading.Thread.Sleep(200);
                sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_WordRW(1, (byte)phDevice, 0xEC, 0, ref MCU_Fw_Ver, 1);
            }
            else
            {
                sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.SMB_Word_RW((byte)phDevice, 0xEB, 1, 0, ref MCU_Fw_Ver);
            }
            // On failure iFwVerOnMcu keeps its previous value, 0 for a new instance.
            if (sRet != 0)
            {
                LogFile.wrLog("[Peripherals_UseITE]: GetFwVersoin() fail.", true);
                return;
            }
            if (MCU_Fw_Ver != 0)
            {
                // Example: a word of 0x0203 gives low byte 3 and high byte 2, so iFwVerOnMcu = 3 *
                // 10 + 2 = 32; a word of 0 leaves the value unchanged.
                BImajor = (byte)(MCU_Fw_Ver >> 8);
                iFwVerOnMcu = ((MCU_Fw_Ver & 0xFF) * 10) + (BImajor);
            }
        }
        private bool FindIT8295()
        {
            // Reads the chip ID word from register 0xED and accepts either of two ID values; a
            // match also reads the firmware version.
            bool bRet = false;
            uint sRet = 0;
            if (bUseSkxCpu && (phDevice == Peripheral_Device.DDR || bIsWrongVColorModule))
            {
                System.Threading.Thread.Sleep(500);
                // Each read waits 500 ms first, and only sRet of index 1 survives.
                sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_WordRW(0, (byte)phDevice, 0xED, 0, ref uIT8295_ChipId, 1);
                System.Threading.Thread.Sleep(500);
                sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_WordRW(1, (byte)phDevice, 0xED, 0, ref uIT8295_ChipId, 1);
                // The stored ID is then set to the first accepted value, so on this path the
                // result rests only on the status of the second read.
                uIT8295_ChipId = 0x9582;
            }
            else
            {
                sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.SMB_Word_RW((byte)phDevice, 0xED, 1, 0, ref uIT8295_ChipId);
            }
            if (sRet == 0)
            {
                // Any other ID, or a failed read, returns false and skips GetFwVersoin.
                bRet = (uIT8295_ChipId == 0x9582);
                if (!bRet)
                {
                    bRet = (uIT8295_ChipId == 0x3282);
                }
                if (bRet)
                {
                    GetFwVersoin();
                }
            }
            else
            {
                bRet = false;
            }
            return bRet;
        }
        private uint ActionSelect()
        {
            // Writes register 0xE1 to check that the device answers; returns the last status and
            // sets bInitSucc false when no target answers.
            uint sRet = 0;
            if (bUseSkxCpu && phDevice == Peripheral_Device.DDR)
            {
                sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_ByteRW(0, (byte)phDevice, 0xE1, 0, ref pNull, 0);
                // Index 1 is written only if index 0 succeeded; when index 0 succeeded, bInitSucc
                // stays true whatever index 1 returns.
                if (sRet == 0)
                {
                    sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_ByteRW(1, (byte)phDevice, 0xE1, 0, ref pNull, 0); //Check whether both are successful.
                }
                else if (phManufacturer == Peripheral_Manufacturer.VColor)
                {
                    // VColor modules get a second try of the same pair; only on that retry are the
                    // module flagged and phDevice switched.
                    sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_ByteRW(0, (byte)phDevice, 0xE1, 0, ref pNull, 0);
                    if (sRet == 0)
                    {
                        sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_ByteRW(1, (byte)phDevice, 0xE1, 0, ref pNull, 0); //Check whether both are successful.
                        bIsWrongVColorModule = true;
                        bInitSucc = true;
                        // After the switch every Skx check stays true through
                        // bIsWrongVColorModule, even though phDevice is no longer DDR.
                        phDevice = Peripheral_Device.PCIe_SSD_Card; //Set to SSD to do the PPH writing.
                    }
                    else
                    {
                        bInitSucc = false;
                    }
                }
                else
                {
                    bInitSucc = false;
                }
            }
            else
            {
                // The non-Skx probe writes 1 to 0xE1 at phDevice; failure leads to a retry only
                // for DDR from VColor.
                sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0xE1, 1, ref pNull, 0);
                if (sRet != 0)
                {
                    if (phDevice == Peripheral_Device.DDR && phManufacturer == Peripheral_Manufacturer.VColor)
                    {
                        // The retry goes to the fixed target 0x0CC, but later transfers use
                        // (byte)PCIe_SSD_Card after phDevice is switched.
                        sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw(0x0CC, 0xE1, 1, ref pNull, 0);
                        if (sRet == 0)
                        {
                            bIsWrongVColorModule = true;
                            bInitSucc = true;
                            phDevice = Peripheral_Device.PCIe_SSD_Card; //Set to SSD to do the PPH writing.
                        }
                        else
                        {
                            bInitSucc = false;
                        }
                    }
                    else
                    {
                        bInitSucc = false;
                    }
                }
            }
            return sRet;
        }
        private uint WriteToMCU()
        {
            // Marshals PphData and sends it; the status returned is from the last transfer
            // attempted.
            uint sRet = 0;
            byte pphLen = 32;
            byte[] pSendData = new byte[pphLen];
            // 32 bytes of unmanaged memory are used as a staging buffer and freed right after the
            // copy, so the send uses only the managed pSendData array.
            IntPtr structPtr = Marshal.AllocHGlobal(pphLen);
            Marshal.StructureToPtr(PphData, structPtr, true);
            Marshal.Copy(structPtr, pSendData, 0, pphLen);
            Marshal.FreeHGlobal(structPtr);

            if (bUseSkxCpu && (phDevice == Peripheral_Device.DDR || bIsWrongVColorModule))
            {
                for (byte j = 0; j < 2; j++)
                {
                    // Writes 0 to register 0x29 before the data words; its status is overwritten
                    // by the first data write.
                    sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_WordRW(j, (byte)phDevice, 0x29, 0, ref uNull, 0);
                    for (int i = 0; i < pphLen; i += 2)
                    {
                        ushort usWrData = (ushort)(0x0000);
                        // Words are built big-endian from byte pairs, e.g. bytes 0x01 and 0x02
                        // give 0x0102; 16 words cover the 32 bytes, with 500 microseconds before
                        // each.
                        usWrData = (ushort)(pSendData[i]);
                        usWrData <<= 8;
                        usWrData += pSendData[(i + 1)];
                        global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.DelayMicroSeconds(500);
                        // The first word goes to 0x2A and the other 15 to 0x2B.
                        if (i == 0)
                        {
                            sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_WordRW(j, (byte)phDevice, 0x2A, usWrData, ref uNull, 0);
                            if (sRet != 0)
                            {
                                LogFile.wrLog("[err_736]: WriteToMCU(), SMB_Word_RW fail.", true);
                                // A failure stops only the current index; the outer loop still
                                // tries the next index, and its result replaces sRet.
                                break;
                            }
                        }
                        else
                        {
                            sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_WordRW(j, (byte)phDevice, 0x2B, usWrData, ref uNull, 0);
                            if (sRet != 0)
                            {
                                LogFile.wrLog("[err_737]: WriteToMCU(), SMB_Word_RW fail.", true);
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // The non-Skx path sends all 32 bytes as one block to register 0x20.
                sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x20, ref pphLen, pSendData, 0);
            }
            return sRet;
        }
        private uint WriteToMCU4IT8232(int dimm, Peripherals_UseITE_ProtocolDetails pphData)
        {
            // Sends PphData into the slot named by dimm; on the Skx path each word is preceded by
            // an address word in register 0x29.
            uint sRet = 0;
            byte pphLen = 32;
            byte[] pSendData = new byte[pphLen];
            IntPtr structPtr = Marshal.AllocHGlobal(pphLen);
            Marshal.StructureToPtr(pphData, structPtr, true);
            Marshal.Copy(structPtr, pSendData, 0, pphLen);
            Marshal.FreeHGlobal(structPtr);

            if (bUseSkxCpu && (phDevice == Peripheral_Device.DDR || bIsWrongVColorModule))
            {
                for (byte j = 0; j < 2; j++)
                {
                    for (int i = 0; i < pphLen; i += 2)
                    {
                        ushort usWrData;
                        // The address word is dimm in the high byte and the byte offset in the low
                        // byte, e.g. dimm 3 and offset 6 give 0x0306.
                        usWrData = (ushort)dimm;
                        usWrData <<= 8;
                        usWrData += (ushort)i;
                        sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_WordRW(j, (byte)phDevice, 0x29, usWrData, ref uNull, 0);
                        if (sRet != 0)
                        {
                            LogFile.wrLog("[err_736]: WriteToMCU4IT8232(), SMB_Word_RW fail.", true);
                            break;
                        }
                        global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.DelayMicroSeconds(100);
                        usWrData = 0;
                        usWrData = (ushort)(pSendData[i]);
                        usWrData <<= 8;
                        usWrData += pSendData[i + 1];
                        // The data word follows 100 microseconds after the address, always to
                        // 0x2A; a failure breaks only the current index loop.
                        sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_WordRW(j, (byte)phDevice, 0x2A, usWrData, ref uNull, 0);
                        if (sRet != 0)
                        {
                            LogFile.wrLog("[err_736]: WriteToMCU4IT8232(), SMB_Word_RW fail.", true);
                            break;
                        }
                    }
                }
            }
            else
            {
                // The non-Skx path ignores dimm and writes to slot register 0x20.
                sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x20, ref pphLen, pSendData, 0);
            }
            return sRet;
        }
        private uint PphApply()
        {
            // Sends PphData and then writes 1 to register 0x28, but only if the data transfer
            // succeeded.
            uint sRet = 0;
            byte pphLen = 32;
            byte[] pSendData = new byte[pphLen];
            byte[] addrData = new byte[] { 0x20, 0x21, 0x22 };
            IntPtr structPtr = Marshal.AllocHGlobal(pphLen);
            Marshal.StructureToPtr(PphData, structPtr, true);
            Marshal.Copy(structPtr, pSendData, 0, pphLen);
            Marshal.FreeHGlobal(structPtr);

            if (bUseSkxCpu && (phDevice == Peripheral_Device.DDR || bIsWrongVColorModule))
            {
                for (byte j = 0; j < 2; j++)
                {
                    sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_WordRW(j, (byte)phDevice, 0x29, 0, ref uNull, 0);
                    for (int i = 0; i < pphLen; i += 2)
                    {
                        ushort usWrData = (ushort)(0x0000);
                        usWrData = (ushort)(pSendData[i]);
                        usWrData <<= 8;
                        usWrData += pSendData[(i + 1)];
                        global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.DelayMicroSeconds(500);
                        if (i == 0)
                        {
                            sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_WordRW(j, (byte)phDevice, 0x2A, usWrData, ref uNull, 0);
                            if (sRet != 0)
                            {
                                LogFile.wrLog("[err_716]: PphApply(), SMB_Word_RW fail.", true);
                                break;
                            }
                        }
                        else
                        {
                            sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_WordRW(j, (byte)phDevice, 0x2B, usWrData, ref uNull, 0);
                            if (sRet != 0)
                            {
                                LogFile.wrLog("[err_717]: PphApply(), SMB_Word_RW fail.", true);
                                break;
                            }
                        }
                    }
                    // The apply byte follows 200 microseconds after the last word and is skipped,
                    // with a log entry, if any word failed.
                    if (sRet == 0)
                    {
                        global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.DelayMicroSeconds(200);
                        sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_ByteRW(j, (byte)phDevice, 0x28, 1, ref pNull, 0);
                    }
                    else
                    {
                        LogFile.wrLog("[err_126]: PphApply() fail.", true);
                    }
                }
            }
            else
            {
                // On the non-Skx path a failed block write is logged and the apply byte is not
                // sent.
                sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x20, ref pphLen, pSendData, 0);
                if (sRet == 0)
                {
                    sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0x28, 1, ref pNull, 0);
                }
                else
                {
                    LogFile.wrLog("[err_127]: PphApply() fail.", true);
                }
            }
            return sRet;
        }
        /// <summary>
        /// Wave effect with each DIMM controlled on its own.
        /// </summary>
        private void NewEffect_ControlEachDimm_Wave(Peripheral_LedMode _LMode)
        {
            //Used for the DDR4 controller with independently controlled DIMMs (DIMM 1, 2, 3, 4).
            byte pphLen = 32;
            // Programs four slots with the same Wave record but different wTime_base3 start
            // delays, then syncs them in turn.
            byte[] pSendData = new byte[pphLen];

            // Fixed settings override the table timing and brightness: wTime_base0 is 400 and
            // MaxBrightness 100, while dwColor0 keeps the current color.
            PphData.Mode_Sel = (byte)Peripheral_LedMode.Wave;
            PphData.wTime_base0 = 400;
            PphData.wTime_base1 = 0;
            PphData.wTime_base2 = 0;
            PphData.wTime_base3 = 0;
            PphData.CtrlVal0 = 0x7;  //Ctrl: Forward, Enable, Forward on power on
            PphData.MaxBrightness = (byte)(100);
            PphData.CtrlVal1 = 0;     //Join to Sync1
            PphData.CtrlOem0 = 0;    //Color cut off 0:off
            PphData.CtrlOem1 = 0;    //Increase 0:off

            //****************************************************
            IntPtr structPtr = Marshal.AllocHGlobal(pphLen);
            // One unmanaged buffer is reused for all four marshals and freed after the last one.
            Marshal.StructureToPtr(PphData, structPtr, true);
            Marshal.Copy(structPtr, pSendData, 0, pphLen);
            //********************************       
            if (bUseSkxCpu && (phDevice == Peripheral_Device.DDR || bIsWrongVColorModule))
            {
                // The Skx path sends the record to DIMM index 1 with delay 0; pSendData is used
                // only by the non-Skx path.
                WriteToMCU4IT8232(1, PphData);
            }
            else
            {
                global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x20, ref pphLen, pSendData, 0);
            }

            // Second slot gets delay 400 * 2 = 800.
            PphData.wTime_base3 = (ushort)(PphData.wTime_base0 * 2);
            Marshal.StructureToPtr(PphData, structPtr, true);
            Marshal.Copy(structPtr, pSendData, 0, pphLen);
            //********************************
            if (bUseSkxCpu && (phDevice == Peripheral_Device.DDR || bIsWrongVColorModule))
            {
                WriteToMCU4IT8232(3, PphData);
            }
            else
            {
                // Modules that are not 12-zone, and 12-zone modules on TRX40, send this 800 record
                // to 0x21; other 12-zone modules send it to 0x22.
                if (!isNewSelteviaDDR2)
                {
                    global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x21, ref pphLen, pSendData, 0);
                }
                else
                {
                    if (isAmdTrx40)
                    {
                        global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x22, ref pphLen, pSendData, 0);
                    }
                    else
                    {
                        global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x21, ref pphLen, pSendData, 0);
                    }
                }
            }

            // Third slot gets delay 400; with the previous step, TRX40 ends with 0x20=0, 0x21=400,
            // 0x22=800, while other modules get 0x21=800 and 0x22=400.
            PphData.wTime_base3 = PphData.wTime_base0;
            Marshal.StructureToPtr(PphData, structPtr, true);
            Marshal.Copy(structPtr, pSendData, 0, pphLen);
            //********************************
            if (bUseSkxCpu && (phDevice == Peripheral_Device.DDR || bIsWrongVColorModule))
            {
                WriteToMCU4IT8232(0, PphData);
            }
            else
            {
                if (!isNewSelteviaDDR2)
                {
                    global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x22, ref pphLen, pSendData, 0);
                }
                else
                {
                    if (isAmdTrx40)
                    {
                        global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x21, ref pphLen, pSendData, 0);
                    }
                    else
                    {
                        global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x22, ref pphLen, pSendData, 0);
                    }
                }
            }

            // Fourth slot always gets delay 400 * 3 = 1200, at 0x23 or DIMM index 2.
            PphData.wTime_base3 = (ushort)(PphData.wTime_base0 * 3);
            Marshal.StructureToPtr(PphData, structPtr, true);
            Marshal.Copy(structPtr, pSendData, 0, pphLen);
            //********************************
            if (bUseSkxCpu && (phDevice == Peripheral_Device.DDR || bIsWrongVColorModule))
            {
                WriteToMCU4IT8232(2, PphData);
            }
            else
            {
                global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x23, ref pphLen, pSendData, 0);
            }

            // The buffer is released only after the last marshal that uses it.
            Marshal.FreeHGlobal(structPtr);
            //Sync Effect
            if (bUseSkxCpu && (phDevice == Peripheral_Device.DDR || bIsWrongVColorModule))
            {
                // Sync writes 1, 2, 4 and 8 to register 0x28 in that order, 10 ms apart; the order
                // matches the staggered delays.
                for (byte j = 0; j < 2; j++)
                {
                    global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_ByteRW(j, (byte)phDevice, 0x28, 1, ref pNull, 0);
                    global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.DelayMicroSeconds(10000);
                    global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_ByteRW(j, (byte)phDevice, 0x28, 2, ref pNull, 0);
                    global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.DelayMicroSeconds(10000);
                    global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_ByteRW(j, (byte)phDevice, 0x28, 4, ref pNull, 0);
                    global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.DelayMicroSeconds(10000);
                    global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_ByteRW(j, (byte)phDevice, 0x28, 8, ref pNull, 0);
                    global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.DelayMicroSeconds(10000);
                }
            }
            else
            {
                // Without the 10 ms gaps the four slots would be started too close together for
                // the staggered delays to line up.
                global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0x28, 1, ref pNull, 0);
                //Wait 10ms for sync each.
                System.Threading.Thread.Sleep(10);
                global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0x28, 2, ref pNull, 0);
                System.Threading.Thread.Sleep(10);
                global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0x28, 4, ref pNull, 0);
                System.Threading.Thread.Sleep(10);
                global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0x28, 8, ref pNull, 0);
            }
            // Marks the per-DIMM state so SetLedEffect skips its single write and the next mode
            // change resets all slots.
            isSetOneDimmFlag = true;
        }
        private void NewEffect_ControlEachDimm_WaveEx(Peripheral_LedMode _LMode)
        {
            //Used for the DDR4 controller with independently controlled DIMMs (DIMM 1, 2, 3, 4).
            byte pphLen = 32;
            byte[] pSendData = new byte[pphLen];

            // Same fixed Wave record as NewEffect_ControlEachDimm_Wave; this version follows
            // iSeltevia2DimmOrder and has only the non-Skx path.
            PphData.Mode_Sel = (byte)Peripheral_LedMode.Wave;
            PphData.wTime_base0 = 400;
            PphData.wTime_base1 = 0;
            PphData.wTime_base2 = 0;
            PphData.wTime_base3 = 0;
            PphData.CtrlVal0 = 0x7;  //Ctrl: Forward, Enable, Forward on power on
            PphData.MaxBrightness = (byte)(100);
            PphData.CtrlVal1 = 0;     //Join to Sync1
            PphData.CtrlOem0 = 0;    //Color cut off 0:off
            PphData.CtrlOem1 = 0;    //Increase 0:off

            //****************************************************
            IntPtr structPtr = Marshal.AllocHGlobal(pphLen);

            // Each entry selects a slot: 1 is slot 0x20 with delay 0, 2 is 0x21 with 400, 4 is
            // 0x22 with 800, and 8 is 0x23 with 1200. A repeated entry is written again, while 3
            // and any other value send nothing.
            foreach (var dimm in iSeltevia2DimmOrder)
            {
                switch (dimm)
                {
                    case 0x01:
                        PphData.wTime_base3 = 0;
                        //****************************************************
                        Marshal.StructureToPtr(PphData, structPtr, true);
                        Marshal.Copy(structPtr, pSendData, 0, pphLen);
                        //********************************       
                        global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x20, ref pphLen, pSendData, 0);
                        break;
                    case 0x02:
                        PphData.wTime_base3 = PphData.wTime_base0;
                        //****************************************************
                        Marshal.StructureToPtr(PphData, structPtr, true);
                        Marshal.Copy(structPtr, pSendData, 0, pphLen);
                        //********************************       
                        global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x21, ref pphLen, pSendData, 0);
                        break;
                    case 0x04:
                        PphData.wTime_base3 = (ushort)(PphData.wTime_base0 * 2);
                        //****************************************************
                        Marshal.StructureToPtr(PphData, structPtr, true);
                        Marshal.Copy(structPtr, pSendData, 0, pphLen);
                        //********************************       
                        global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x22, ref pphLen, pSendData, 0);
                        break;
                    case 0x08:
                        PphData.wTime_base3 = (ushort)(PphData.wTime_base0 * 3);
                        //****************************************************
                        Marshal.StructureToPtr(PphData, structPtr, true);
                        Marshal.Copy(structPtr, pSendData, 0, pphLen);
                        //********************************
                        global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x23, ref pphLen, pSendData, 0);
                        break;
                    case 0x03:
                        break;
                }
            }
            // The sync below always writes 1, 2, 4, 8 in that order, whatever the list order was.
            Marshal.FreeHGlobal(structPtr);

            //Sync Effect
            global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0x28, 1, ref pNull, 0);
            //Wait 10ms for sync each.
            System.Threading.Thread.Sleep(10);

            global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0x28, 2, ref pNull, 0);
            System.Threading.Thread.Sleep(10);

            global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0x28, 4, ref pNull, 0);
            System.Threading.Thread.Sleep(10);

            global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0x28, 8, ref pNull, 0);
            // Set even if the list produced no writes.
            isSetOneDimmFlag = true;
        }
        private void ResetAllController()
        {
            // Writes 0 to register 0x2C, which clears the per-DIMM state, then sends a static
            // green record and applies it to all four slots with 0x0F.
            byte pphLen = 32;
            byte[] pSendData = new byte[pphLen];
            // The Skx path waits 10 microseconds before each index.
            if (bUseSkxCpu && (phDevice == Peripheral_Device.DDR || bIsWrongVColorModule))
            {
                for (byte j = 0; j < 2; j++)
                {
                    global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.DelayMicroSeconds(10);
                    global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_ByteRW(j, (byte)phDevice, 0x2C, 0, ref pNull, 0);
                }
            }
            else
            {
                global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0x2C, 0, ref pNull, 0);
            }

            // PphData is left static and green, so the caller's later mode mapping starts from
            // that state.
            PphData.Mode_Sel = (byte)Peripheral_LedMode.Static;
            PphData.wTime_base0 = 0;
            PphData.wTime_base1 = 0;
            PphData.wTime_base2 = 0;
            PphData.wTime_base3 = 0;
            PphData.CtrlVal0 = 0;
            PphData.CtrlVal1 = 0;
            // Color.Green is (0, 128, 0), so dwColor0 becomes 0x008000 and curColor keeps green
            // for later -1 color requests.
            curColor = Color.Green;
            PphData.dwColor0 = (uint)(curColor.ToArgb() & 0x00FFFFFF);

            IntPtr structPtr = Marshal.AllocHGlobal(pphLen);
            Marshal.StructureToPtr(PphData, structPtr, true);
            Marshal.Copy(structPtr, pSendData, 0, pphLen);
            Marshal.FreeHGlobal(structPtr);

            //Apply
            if (bUseSkxCpu && (phDevice == Peripheral_Device.DDR || bIsWrongVColorModule))
            {
                // On the Skx path the record goes to DIMM index 0, then 0x0F is applied on both
                // indexes with 1 ms before each.
                WriteToMCU4IT8232(0, PphData);
                for (byte j = 0; j < 2; j++)
                {
                    global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.DelayMicroSeconds(1000);
                    global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.Skx_SMB_ByteRW(j, (byte)phDevice, 0x28, 0x0F, ref pNull, 0);
                }
            }
            else
            {
                // Sent to slot 0x20 only; the 0x0F apply then covers all four.
                global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x20, ref pphLen, pSendData, 0);

                global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0x28, 0x0F, ref pNull, 0);
            }

            // Cleared last, so SetLedEffect writes normally again.
            isSetOneDimmFlag = false;
        }
        private uint SetOneDimmLight(int dimm)
        {
            // Lights one slot red after switching the others off; returns 0x10DD only if nothing
            // is sent, otherwise the last status.
            uint sRet = 0x10DD;
            byte pphLen = 32;
            byte[] pSendData = new byte[pphLen];

            //Close
            TurnOffLed();
            // TurnOffLed first writes black with the normal path, resetting any earlier per-DIMM
            // state; then 1 is written to 0x2C to enter per-DIMM mode.
            sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0x2C, 1, ref pNull, 0);

            PphData.Mode_Sel = (byte)Peripheral_LedMode.Static;
            // 0xFF << 16 is 0xFF0000, full red in the same RGB layout that SetLedEffect builds
            // from curColor.
            PphData.dwColor0 = (uint)(0xFF << 16);
            IntPtr structPtr = Marshal.AllocHGlobal(pphLen);
            Marshal.StructureToPtr(PphData, structPtr, true);
            Marshal.Copy(structPtr, pSendData, 0, pphLen);
            Marshal.FreeHGlobal(structPtr);

            // Values 1, 2, 4 and 8 pick slot 0x20 to 0x23 and write the same value to 0x28 to
            // start that slot; any other value sends nothing more.
            switch (dimm)
            {
                case 0x01:
                    sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x20, ref pphLen, pSendData, 0);
                    sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0x28, 1, ref pNull, 0);
                    break;
                case 0x02:
                    sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x21, ref pphLen, pSendData, 0);
                    sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0x28, 2, ref pNull, 0);
                    break;
                case 0x04:
                    sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x22, ref pphLen, pSendData, 0);
                    sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0x28, 4, ref pNull, 0);
                    break;
                case 0x08:
                    sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.IT8295_Block_RW((byte)phDevice, 0x23, ref pphLen, pSendData, 0);
                    sRet = global::Norrano.ULightingEffects.LED_V4.InvkSMBCtrl.MCU_Rw((byte)phDevice, 0x28, 8, ref pNull, 0);
                    break;
                case 0x03:
                    break;
            }
            // Set even when dimm matched no slot, so the next mode change still resets all
            // controllers.
            isSetOneDimmFlag = true;
            return sRet;
        }

        //Timer tick: re-apply the current effect.
        private void pphSyncTimer_Tick(object sender, EventArgs e)
        {
            // Uses the seven-parameter overload with KeepCurrentMode and all -1 values, so the
            // stored mode, color, brightness and speed are recomputed and re-sent, then applied.
            SetLedEffect(Peripheral_LedMode.KeepCurrentMode, -1, -1, -1, -1, -1, true);
            LogFile.wrLog("[msg_844]: pphSyncTimer_Tick() is called.", false);
        }

    }
}
