using System.Collections.Generic;
using Norrano.ULightingEffects.Win32;
using Norrano.ULightingEffects.Metadata.SPD;
using Norrano.ULightingEffects.Utilities;


namespace Norrano.ULightingEffects.Devices.Norrano.MemoryModule.UseIT8295
{
    /// <summary>
    /// Memory module whose lighting controller is recognised from the SPD dump. A module counts as
    /// supported only when every SPD entry carries the controller signature 0x82 / 0x95 in XC8 /
    /// XC9. All lighting calls go through one Peripherals_UseITE object, which exists only when
    /// IsSupported is true.
    /// </summary>
    public class DDRUseIT8295 : IUleDevice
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
        public string Manufacturer { get; set ; }
        /// <summary>
        /// Is Wrong Vcolor module
        /// </summary>
        public bool bWrongVColorModule { get; private set ; }
        /// <summary>
        /// Peripheral manufacturer
        /// </summary>
        public Peripheral_Manufacturer peripheralManufacturer { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DDRUseIT8295" /> class.
        /// </summary>
        /// <param name="spdDumpInfos">The spd dump infos.</param>
        /// <param name="lstRamInfos">The lst ram infos.</param>
        /// <param name="mom">The memory mode.</param>
        /// <param name="uMcuOnMBFwVer">The motherboard mcu firmware ver.</param>
        /// <param name="bIsSkx">Is SKX mode?</param>
        public DDRUseIT8295(MemorySPDDumpFile spdDumpInfos, List<UleRamModuleInformation> lstRamInfos, UleMcuTypes mom, uint uMcuOnMBFwVer,bool bIsSkx=false)
        {
            int iDevType = 0;
            uint uFWVersion = 0;

            //Check spd content
            IsSupported = false;
            // Start from a not-supported state, so that an unrecognised dump leaves pphIteObj null
            // and every public call returns an error code or does nothing.
            pphIteObj = null;
            bWrongVColorModule = false;
            peripheralManufacturer = Peripheral_Manufacturer.Unknown_Manufacturer;
            // ChkSpdCondition also sets Vendor, Manufacturer, peripheralManufacturer and the
            // firmware version. It must run before the controller object is built, because that
            // object takes peripheralManufacturer as an argument.
            IsSupported = ChkSpdCondition(spdDumpInfos, ref uFWVersion);
            if (true==IsSupported)
            {
                // Device type 5 selects this controller in Peripherals_UseITE. The 8232 class
                // passes 12.
                iDevType = 5;
                pphIteObj = new Peripherals_UseITE(Peripheral_Device.DDR, peripheralManufacturer, iDevType, bIsSkx, false);
                pphIteObj.uFwVerOnSPD = uFWVersion;
                // A nonzero firmware version reported by the motherboard MCU takes priority over
                // the one read from the SPD. The SPD value is the fallback when the MCU reports 0.
                if (0 != uMcuOnMBFwVer)
                {
                    pphIteObj.SetMcuFwVerOnSPD(uMcuOnMBFwVer);
                }
                else
                {
                    pphIteObj.SetMcuFwVerOnSPD(uFWVersion);
                }                
                // Read this only after SetMcuFwVerOnSPD, since the flag is taken from the
                // controller object once its firmware version has been set.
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
            // The plain overload is never supported on this device. Callers must use
            // SetLedEffectEx.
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
                       
            // A colour of -1 is passed through as r = g = b = -1, which leaves the colour
            // unchanged while mode, brightness or speed change. Otherwise the colour is unpacked
            // as 0xRRGGBB. For example, 0x12AB34 gives r = 0x12, g = 0xAB, b = 0x34, and any bits
            // above 24 are ignored.
            if (newColor!=-1)
            {
                rVal = ((newColor & 0xff0000) >> 16); //0~255
                gVal = ((newColor & 0xff00) >> 8);
                bVal = newColor & 0xff;
            }
            else
            {
                rVal = gVal = bVal = -1;
            }
            mode = ConverToPeripheral_LedMode(effectMode);
            
            return pphIteObj.SetLedEffect(mode, rVal, gVal, bVal, newBrightness, newSpeed, bSync,bApplyNow);            
        }


     

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            
        }

        //OC WA
        public uint SetBrightness(int briLevel)
        {
            if (false == IsSupported)
            {
                return ERROR_INVALID_OPERATION;
            }

            // Changes brightness only. Mode KeepCurrentMode and -1 for colour and speed keep the other
            // settings, and the change is applied immediately with sync on.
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
        /// Returns 0 when the device is supported but no controller object exists, so a caller
        /// cannot tell that case apart from success.
        /// </summary>
        public uint Apply()
        {
            uint uRet = 0;

            if (false == IsSupported)
            {
                uRet = ERROR_INVALID_OPERATION;
                return uRet;
            }
            if (null!=pphIteObj)
            {
                uRet = pphIteObj.Apply();
            }
            return uRet;
        }

        /// <summary>
        /// Unlike the calls above, these three Seltevia helpers check only for a controller object and
        /// not IsSupported. The result is the same, because the object exists only when the device
        /// is supported.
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
        /// Check spd dump info condition
        /// </summary>
        /// <param name="spdDumpInfos">The spd dump infos.</param>
        /// <param name="uFWVersion">The u fw version.</param>
        /// <returns>
        ///   <c>true</c> [check spd ok?] ; otherwise, <c>false</c>.
        /// </returns>
        private bool ChkSpdCondition(MemorySPDDumpFile spdDumpInfos, ref uint uFWVersion)
        {
            int count = 0;
            bool bRet = false;
            string model_Name = string.Empty;
            string manuf = "Unknown Manufactorer";

            try
            {
                // Every SPD entry must pass, and the first failing entry rejects the whole set. An
                // empty SPDInfos list leaves the result false.
                foreach (MemorySPDInfo memorySPDInfo in spdDumpInfos.SPDInfos)
                {
                    manuf = memorySPDInfo.Manufacture.ToUpper().Trim();
                    // Modules reporting this manufacturer are always rejected, even when the
                    // controller signature matches.
                    if (0 == manuf.CompareTo("THERMALTAKE"))
                    {
                        bRet = false;
                        break;
                    }
                    if (memorySPDInfo.XC8 != 0x82 || memorySPDInfo.XC9 != 0x95)
                    {
                        bRet = false;
                        break;
                    }
                    bRet = true;
                    // Only the first entry (count 0) sets the firmware version and vendor, and
                    // only when both version bytes are nonzero. Example: XCA = 2 and XCB = 8 give
                    // 2 * 10 + 8 = 28.
                    if (0 == count && (0 != memorySPDInfo.XCA) && (0 != memorySPDInfo.XCB))
                    {
                        uFWVersion = (uint)(memorySPDInfo.XCA * 10 + memorySPDInfo.XCB);
                        manuf = memorySPDInfo.Manufacture.ToLower();
                        if (manuf.Contains("norrano"))
                        {
                            this.Vendor = UleMemDeviceVendor.Seltevia;
                            Manufacturer = memorySPDInfo.Manufacture.ToLower();
                            peripheralManufacturer = Peripheral_Manufacturer.Norrano;
                        }
                        else
                        {
                            this.Vendor = UleMemDeviceVendor.Use_IT8295;
                            Manufacturer = "DDR Use IT8295";
                        }
                    }
                    count++;
                }
                // manuf holds the name from the last entry the loop reached, which may be an entry
                // that failed the checks. This check therefore uses that entry's name.
                if (manuf.ToLower().Contains("v-color"))
                {
                    peripheralManufacturer = Peripheral_Manufacturer.VColor;
                }
            }
            catch (System.Exception ex)
            {
                bRet = false;
                LogFile.wrLog("DDRUseIT8295.ChkSpdCondition() get exception:" + ex.Message, true);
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
            // Effect modes not listed here map to KeepCurrentMode, so the controller keeps its
            // running effect. Off maps to Null.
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
