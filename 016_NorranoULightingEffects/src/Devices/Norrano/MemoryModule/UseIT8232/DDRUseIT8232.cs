using System.Collections.Generic;
using System.Drawing;

using Norrano.ULightingEffects.Win32;
using Norrano.ULightingEffects.Metadata.SPD;
using Norrano.ULightingEffects.Devices.Rules;
using Norrano.ULightingEffects.Utilities;

namespace Norrano.ULightingEffects.Devices.Norrano.MemoryModule.UseIT8232
{
    /// <summary>
    /// DDR device with Use IT-8232 controlller
    /// </summary>
    public class DDRUseIT8232 : IUleDevice
    {
        /// <summary>
        /// Error code returned when the operation is not supported
        /// </summary>
        private const uint ERROR_INVALID_OPERATION = 4317;

        /// <summary>
        /// Is device supported current color effect mode
        /// </summary>
        public bool IsSupported { get; set; }
        /// <summary>
        /// Device hardware vendor name
        /// </summary>
        public UleMemDeviceVendor Vendor { get; set; }
        /// <summary>
        /// Ule device type
        /// </summary>
        public UleDeviceTypes Type { get; set; }
        /// <summary>
        /// Device model manufacturer name
        /// </summary>
        public string Manufacturer { get; set; }
        /// <summary>
        /// Is Wrong Vcolor module
        /// </summary>
        public bool bWrongVColorModule { get; private set; }
        /// <summary>
        /// Peripheral manufacturer
        /// </summary>
        public Peripheral_Manufacturer peripheralManufacturer { get; private set; }
        /// <summary>
        /// Is Seltevia a mixed module?
        /// </summary>
        public bool IsSelteviaMixed { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DDRUseIT8232" /> class.
        /// </summary>
        /// <param name="spdDumpInfos">The spd dump info.</param>
        /// <param name="lstRamInfos">The ram information list.</param>
        /// <param name="mom">The memory mode.</param>
        /// <param name="uMcuOnMBFwVer">The motherboard mcu firmware ver.</param>
        public DDRUseIT8232(MemorySPDDumpFile spdDumpInfos, List<UleRamModuleInformation> lstRamInfos, UleMcuTypes mom, uint uMcuOnMBFwVer,bool bIsSkx=false)
        {
            // Two detection passes run in order. The first is a strict pass that needs signature
            // 0x82 / 0x32 on every entry. If it fails, a mixed pass also accepts 0x82 / 0x95
            // entries. The strict pass must run first, because the mixed pass would also accept
            // pure 0x32 sets and label them as mixed.
            int iDevType = 0;
            uint uFWVersion = 0;

            //Check spd content
            IsSupported = false;
            pphIteObj = null;
            bWrongVColorModule = false;
            // This is reset here because it is set only after one of the detection passes
            // succeeds.
            IsAmdTrx40 = false;
            peripheralManufacturer = Peripheral_Manufacturer.Unknown_Manufacturer;
            IsSelteviaMixed = false;
           
            IsSupported = ChkSpdCondition(spdDumpInfos, ref uFWVersion);
            if (true == IsSupported)
            {
                // Device type 12 selects this controller in Peripherals_UseITE. The 8295 class
                // uses 5.
                iDevType = 12;
                IsAmdTrx40 = MotherboardSpecialCase.IsAMDTrx40();
                // Both branches pass the same final argument, because in the else branch
                // IsAmdTrx40 is false anyway.
                if (IsAmdTrx40)
                {
                    pphIteObj = new Peripherals_UseITE(Peripheral_Device.DDR, peripheralManufacturer, iDevType, bIsSkx, IsAmdTrx40);
                }
                else
                {
                    pphIteObj = new Peripherals_UseITE(Peripheral_Device.DDR, peripheralManufacturer, iDevType, bIsSkx, false);
                }
                
                pphIteObj.uFwVerOnSPD = uFWVersion;

                // A nonzero MCU firmware version from the motherboard overrides the SPD version.
                if (0 != uMcuOnMBFwVer)
                {
                    pphIteObj.SetMcuFwVerOnSPD(uMcuOnMBFwVer);
                }
                else
                {
                    pphIteObj.SetMcuFwVerOnSPD(uFWVersion);
                }

                bWrongVColorModule = pphIteObj.bIsWrongVColorModule;
                Type = UleDeviceTypes.MemoryModule;
                // Returning here stops the mixed pass from running again and overwriting the
                // vendor and controller object.
                return;
            }

            // This pass is reached only when the strict pass failed. Values it set, such as
            // uFWVersion or Vendor from an earlier entry, may already be present and are
            // overwritten only when the mixed pass writes them.
            IsSupported = ChkSpdCondition_Mixed(spdDumpInfos, ref uFWVersion);
            if (true == IsSupported)
            {
                iDevType = 12;
                IsAmdTrx40 = MotherboardSpecialCase.IsAMDTrx40();
                if (IsAmdTrx40)
                {
                    pphIteObj = new Peripherals_UseITE(Peripheral_Device.DDR, peripheralManufacturer, iDevType, bIsSkx, IsAmdTrx40);
                }
                else
                {
                    pphIteObj = new Peripherals_UseITE(Peripheral_Device.DDR, peripheralManufacturer, iDevType, bIsSkx, false);
                }

                pphIteObj.uFwVerOnSPD = uFWVersion;

                if (0 != uMcuOnMBFwVer)
                {
                    pphIteObj.SetMcuFwVerOnSPD(uMcuOnMBFwVer);
                }
                else
                {
                    pphIteObj.SetMcuFwVerOnSPD(uFWVersion);
                }

                bWrongVColorModule = pphIteObj.bIsWrongVColorModule;
                Type = UleDeviceTypes.MemoryModule;
            }
        }


  
        /// <summary>
        /// Set the device led effect.
        /// Note:
        /// along with eIndex will get the correct led unit
        /// </summary>
        /// <param name="effectMode">The effect mode.</param>
        /// <param name="newColor">The new color (RGB).</param>
        /// <param name="newBrightness">The brightness value (0-100) </param>
        /// <param name="newSpeed">The speed value (0 - 100)</param>
        /// <returns></returns>
        public uint SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            // The plain overload is never supported. Callers must use SetLedEffectEx.
            return ERROR_INVALID_OPERATION;
        }

        /// <summary>
        /// Set the led effect ex.
        /// Note:
        /// along with eIndex will get the correct led unit
        /// Extended parameter
        /// </summary>
        /// <param name="effectMode">The effect mode.</param>
        /// <param name="newColor">The new color.</param>
        /// <param name="newBrightness">The new brightness.</param>
        /// <param name="newSpeed">The new speed.</param>
        /// <param name="bSync">if set to <c>true</c> [b synchronize].</param>
        /// <param name="bApplyNow">apply color change now or save to cache</param>
        public uint SetLedEffectEx(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed, bool bSync,bool bApplyNow=true)
        {
            int rVal, gVal, bVal;
            rVal = gVal = bVal = 0;
            Peripheral_LedMode mode = Peripheral_LedMode.Null;
            if (false == IsSupported)
            {
                return ERROR_INVALID_OPERATION;
            }
            
            // -1 means keep the current colour. Otherwise the colour is unpacked as 0xRRGGBB; for
            // example, 0xFAFAFA gives r = g = b = 250.
            if (newColor!=-1)
            {
                rVal = ((newColor & 0xff0000) >> 16); //0~255
                gVal = ((newColor & 0xff00) >> 8);
                bVal = newColor & 0xff;

                // Exactly 0xFAFAFA is replaced by (98, 255, 143) before it is sent to this
                // controller. No other colour is changed.
                if ((0xfa == bVal) && (0xfa == gVal) && (0xfa == rVal))
                {
                    rVal = 98;
                    gVal = 255;
                    bVal = 143;
                }
            }
            else
            {
                rVal = gVal = bVal = -1;
            }
            mode = ConverToPeripheral_LedMode(effectMode);
         
            return pphIteObj.SetLedEffect(mode, rVal, gVal, bVal, newBrightness, newSpeed, bSync, bApplyNow);
            
        }

       


        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
           
        }


        // OC WA
        public uint SetBrightness(int briLevel)
        {
            if (false == IsSupported)
            {
                return ERROR_INVALID_OPERATION;
            }

            // Changes brightness only. Mode KeepCurrentMode and -1 for colour and speed leave the other
            // settings as they are.
            return pphIteObj.SetLedEffect(Peripheral_LedMode.KeepCurrentMode, -1, -1, -1, briLevel, -1, true);
        }

        public uint DarkOff()
        {
            if (false == IsSupported)
            {
                return ERROR_INVALID_OPERATION;
            }
            return pphIteObj.TurnOffLed();
        }
        /// <summary>
        /// Returns 0 when the device is supported but no controller object exists.
        /// </summary>
        public uint Apply()
        {
            uint uRet = 0;
           
            if (false == IsSupported)
            {
                uRet = ERROR_INVALID_OPERATION;           
                return uRet;
            }
            if(null!=pphIteObj){
                uRet= pphIteObj.Apply();
            }

            return uRet;     
        }

        /// <summary>
        /// These helpers check only for a controller object, and that object exists only after a
        /// successful detection pass.
        /// </summary>
        public uint SetOneDimmLight4Seltevia2(int dimm)
        {
            uint uRet = ERROR_INVALID_OPERATION;
            if (null != pphIteObj)
            {
                uRet = pphIteObj.SetOneDimmLight4Seltevia2(dimm);
            }
            return uRet;
        }

        public void ResetOneDimeController()
        {
            if (null != pphIteObj)
            {
                pphIteObj.ResetOneDimeController();
            }
        }

        public uint SetDimmOrder4Seltevia2(List<uint> order)
        {
            uint uRet = ERROR_INVALID_OPERATION;
            if (null != pphIteObj)
            {
                uRet = pphIteObj.SetDimmOrder4Seltevia2(order);
            }
            return uRet;
        }

        /// <summary>
        /// Peripherals_UseITE Class instance 
        /// </summary>
        private Peripherals_UseITE pphIteObj { get; set; }

        /// <summary>
        /// Is AMD TRX40 MB
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is AMD TRX40 MB; otherwise, <c>false</c>.
        /// </value>
        private bool IsAmdTrx40 { get; set; }

        /// <summary>
        /// Check spd dump info condition
        /// </summary>
        /// <param name="spdInfoParser">The spd dump info parser.</param>
        /// <param name="uFWVersion">The u fw version.</param>
        /// <returns>
        ///   <c>true</c> [check spd ok?] ; otherwise, <c>false</c>.
        /// </returns>
        private bool ChkSpdCondition_Mixed(MemorySPDDumpFile spdInfoParser, ref uint uFWVersion)
        {
            int count = 0;
            bool bRet = false;
            string model_Name = string.Empty;
            string manuf = "Unknown Manufactorer";

            try
            {
                foreach (MemorySPDInfo memorySPDInfo in spdInfoParser.SPDInfos)
                {

                    // An entry passes if it has either signature, 0x82 / 0x32 or 0x82 / 0x95. Any
                    // other entry rejects the whole set and clears IsSelteviaMixed.
                    if (memorySPDInfo.XC8 != 0x82 || memorySPDInfo.XC9 != 0x32)
                    {
                        if (memorySPDInfo.XC8 != 0x82 || memorySPDInfo.XC9 != 0x95)
                        {
                            bRet = false;
                            IsSelteviaMixed = false;
                            break;
                        }                        
                    }
                    bRet = true;
                    // Unlike the strict pass, this has no count == 0 guard. Every passing entry
                    // with nonzero version bytes overwrites the firmware version and vendor, so
                    // the last such entry decides.
                    if ((0 != memorySPDInfo.XCA) && (0 != memorySPDInfo.XCB))
                    {
                        uFWVersion = (uint)(memorySPDInfo.XCA * 10 + memorySPDInfo.XCB);
                        manuf = memorySPDInfo.Manufacture.ToLower();
                        if (manuf.Contains("norrano"))
                        {
                            this.Vendor = UleMemDeviceVendor.Seltevia_Mixed;
                            Manufacturer = memorySPDInfo.Manufacture.ToLower();
                            peripheralManufacturer = Peripheral_Manufacturer.Norrano;
                            // Vendor may still keep the value set by an earlier entry when a later
                            // non-matching manufacturer is not Norrano. Only this flag marks the
                            // set as mixed.
                            IsSelteviaMixed = true;
                        }
                        else
                        {
                            this.Vendor = UleMemDeviceVendor.Use_IT8232;
                            Manufacturer = "DDR Use IT8232";
                        }
                    }
                    count++;
                }

                // manuf is updated only for entries with nonzero version bytes, so this checks the
                // last such name. If there was none, it checks the initial placeholder.
                if (manuf.Contains("v-color"))
                {
                    peripheralManufacturer = Peripheral_Manufacturer.VColor;
                }
            }
            catch (System.Exception ex)
            {
                bRet = false;
                LogFile.wrLog("DDRUseIT8232.ChkSpdCondition() get exception:" + ex.Message, true);
            }

            return bRet;
        }

        /// <summary>
        /// Check spd dump info condition
        /// </summary>
        /// <param name="spdInfoParser">The spd dump info parser.</param>
        /// <param name="uFWVersion">The u fw version.</param>
        /// <returns>
        ///   <c>true</c> [check spd ok?] ; otherwise, <c>false</c>.
        /// </returns>
        private bool ChkSpdCondition(MemorySPDDumpFile spdInfoParser, ref uint uFWVersion)
        {
            int count = 0;
            bool bRet = false;
            string model_Name = string.Empty;
            string manuf = "Unknown Manufactorer";

            try
            {
                foreach (MemorySPDInfo memorySPDInfo in spdInfoParser.SPDInfos)
                {

                    // Every entry must carry signature 0x82 / 0x32. An empty list returns false.
                    if (memorySPDInfo.XC8 != 0x82 || memorySPDInfo.XC9 != 0x32)
                    {
                        bRet = false;
                        break;
                    }
                    bRet = true;
                    // Only the first entry supplies the firmware version and vendor. Example: XCA
                    // = 2 and XCB = 8 give version 28.
                    if (0 == count && (0 != memorySPDInfo.XCA) && (0 != memorySPDInfo.XCB))
                    {
                        uFWVersion = (uint)(memorySPDInfo.XCA * 10 + memorySPDInfo.XCB);
                        manuf= memorySPDInfo.Manufacture.ToLower();
                        if (manuf.Contains("norrano"))
                        {
                            // For a Norrano module, Vendor is set only for version bytes 2 / 8.
                            // For any other version it keeps whatever value it already had.
                            if ((0x02 == memorySPDInfo.XCA) && (0x08 == memorySPDInfo.XCB))
                            {
                                this.Vendor = UleMemDeviceVendor.SelteviaV2;
                            }
                            Manufacturer = memorySPDInfo.Manufacture.ToLower();
                            peripheralManufacturer = Peripheral_Manufacturer.Norrano;
                        }
                        else
                        {
                            this.Vendor = UleMemDeviceVendor.Use_IT8232;
                            Manufacturer = "DDR Use IT8232";
                        }

                    }
                    count++;
                }

                // manuf comes from the first entry only. If that entry had zero version bytes, it
                // is still the placeholder.
                if (manuf.Contains("v-color"))
                {
                    peripheralManufacturer = Peripheral_Manufacturer.VColor;
                }
            }
            catch (System.Exception ex)
            {
                bRet = false;
                LogFile.wrLog("DDRUseIT8232.ChkSpdCondition() get exception:" + ex.Message, true);
            }

            return bRet;
        }

        /// <summary>
        /// Converts UleLightingEffectModes to Peripheral_LedMode
        /// </summary>
        /// <param name="iPattern">The i pattern.</param>
        /// <returns></returns>
        private Peripheral_LedMode ConverToPeripheral_LedMode(UleLightingEffectModes iPattern)
        {
            // Unlisted modes map to KeepCurrentMode, so the running effect stays in place.
            switch (iPattern)
            {
                case UleLightingEffectModes.Off:
                    return Peripheral_LedMode.Null;

                case UleLightingEffectModes.Still:  //Static
                    return Peripheral_LedMode.Static;

                case UleLightingEffectModes.Breath: //Pulse
                    return Peripheral_LedMode.Pulse;

                case UleLightingEffectModes.Flash:
                    return Peripheral_LedMode.Flash;

                case UleLightingEffectModes.DFlash:
                    return Peripheral_LedMode.DFlash;

                case UleLightingEffectModes.Cycle:  //ColorCycle
                    return Peripheral_LedMode.ColorCycle;

                case UleLightingEffectModes.Rainbow: //Wave
                    return Peripheral_LedMode.Wave;

                //Seltevia FY
                case UleLightingEffectModes.Seltevia_Breath_Wave:  //Breath Wave
                    return Peripheral_LedMode.Breath_Wave;
                case UleLightingEffectModes.Seltevia_Color_Meteor: //Color Meteor
                    return Peripheral_LedMode.Meteor;
                case UleLightingEffectModes.Seltevia_Mono_Meteor:  //Mono Meteor
                    return Peripheral_LedMode.Meteor_Mono;
                case UleLightingEffectModes.Seltevia_Color_Ripple: //Color Ripple
                    return Peripheral_LedMode.Ripple;
                case UleLightingEffectModes.Seltevia_Mono_Ripple:  //Mono Ripple
                    return Peripheral_LedMode.Ripple_Mono;
                case UleLightingEffectModes.Seltevia_Breath_Wave_V2:
                    return Peripheral_LedMode.Breath_Wave_V2;
                default:
                    return Peripheral_LedMode.KeepCurrentMode;

            }
        }
    }
}
