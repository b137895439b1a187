using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using Norrano.ULightingEffects.LED_V4;
using Norrano.ULightingEffects.Utilities;
using System.IO;
using System.Threading;
using System.Drawing;
using CorsairRGBDeviceType = Norrano.ULightingEffects.Devices.CorsairV4.Native.CorsairDeviceType;
using Norrano.ULightingEffects.Metadata.SPD;
using Norrano.ULightingEffects.Metadata;
using Norrano.ULightingEffects.Metadata.Disk;


using Norrano.ULightingEffects.Devices.ENE.DiskModule;
using Norrano.ULightingEffects.Devices.ENE.MiscModule;
using Norrano.ULightingEffects.Devices.ENE.MemoryModule;
using Norrano.ULightingEffects.Devices.Kingston.MemoryModule;
using Norrano.ULightingEffects.Devices.Corsair.MemoryModule;
using Norrano.ULightingEffects.Devices.CorsairV4;
using Norrano.ULightingEffects.Devices.Patriot.MemoryModule;
using Norrano.ULightingEffects.Devices.Apacer.MemoryModule;

using Norrano.ULightingEffects.Devices.Galax.MemoryModule;
using Norrano.ULightingEffects.Devices.Norrano.MemoryModule.UseIT8295;
using Norrano.ULightingEffects.Devices.Norrano.MemoryModule.UseIT8232;
using Norrano.ULightingEffects.Devices.Phison.DiskModule;
using Norrano.ULightingEffects.Devices.Patriot.MemoryUHModule;
using Norrano.ULightingEffects.Devices.DorteRo;



namespace Norrano.ULightingEffects.Devices
{
	/// <summary>
	/// Holds at most one shared instance in m_instance; IDisposable lets ReleaseInstance free the
	/// Corsair service object before the instance is dropped.
	/// </summary>
	public class PeripheralDeviceManagement : IDisposable
    {
        /// <summary>
        /// The shared instance handed out by both CreateInstance overloads; it stays set until
        /// ReleaseInstance disposes and clears it, so later CreateInstance(path) calls return it
        /// without running detection again.
        /// </summary>
        private static PeripheralDeviceManagement m_instance;

        /// <summary>
        /// Filled only by the miscellaneous detection methods; memory, disk and DorteRo detection
        /// leave it as it was.
        /// </summary>
        public ArrayList ActiveDeviceArray;

        /// <summary>
        /// Starts unsupported with vendor Unknown and no cached DIMM or LED counts; brig_level 9 is
        /// the brightness the IT8295, IT8232, CorsairV2 and Galax memory paths send until
        /// SetBrightness stores another level.
        /// </summary>
        public PeripheralDeviceManagement()
        {
            IsSupported = false;
            szManufacturer = string.Empty;
            Manufacturer = UleMemDeviceVendor.Unknown;
            IsDisposed = false;

            LogFile.IntialFileName();
            brig_level = 9;
            MemENEDimmCount = 0;
            MemENELedCount = 0;
        }

        /// <summary>
        /// Detection runs only when no instance exists yet; on later calls the stored instance is
        /// returned unchanged, whatever path is passed.
        /// </summary>
        public static PeripheralDeviceManagement CreateInstance(string currentDirectoryPath)
        {
            if (m_instance == null)
            {
                m_instance = new PeripheralDeviceManagement();

                string currWorkDir = string.Empty;
                string spdXmlPath = string.Empty;

                // A null or empty path falls back to the metadata helper's working directory, and
                // that directory is where SPD_Dump.XML is looked for.
                if (!string.IsNullOrEmpty(currentDirectoryPath) && !string.IsNullOrEmpty(currentDirectoryPath))
                {
                    currWorkDir = currentDirectoryPath;
                }
                else
                {
                    currWorkDir = Metadata.MetadataAssistant.GetCurrentWorkingDirectory();
                }

                // The InvkSMBCtrl library is initialised before any controller object is built, so
                // it precedes the detection call below.
                InvkSMBCtrl.LibInitial();
                spdXmlPath = Path.Combine(currWorkDir, "SPD_Dump.XML");
                LogFile.wrLog("PeripheralDeviceManagement CreateInstance spdXml= " + spdXmlPath, true);
                // With no module list, firmware version 0 and board id A_X399, this probe reads
                // the modules from the SPD dump; A_X399 makes the DDR5 branch skip, and the DDR4
                // handler stops after the IT8295 and IT8232 checks, so only those two controllers
                // can be found this way.
                m_instance.RAM_MCU_LED_Object(currWorkDir, spdXmlPath, null, UleMcuTypes.Mcu_IT7236, 0x0, UleMBIdentifyNumber.A_X399);

            }

            return m_instance;
        }
        /// <summary>
        /// Unlike the path overload, the ENE and CorsairV2 cases run their detection on every call,
        /// even on an instance that already exists, replacing the earlier result.
        /// </summary>
        public static PeripheralDeviceManagement CreateInstance(UleMemDeviceVendor targetDeviceVendor, string currentDirectoryPath)
        {
            if (m_instance == null)
            {
                m_instance = new PeripheralDeviceManagement();
            }

            switch (targetDeviceVendor)
            {
                case UleMemDeviceVendor.ENE:
                    {
                        // Asks the parameterless EneMemoryDevice for an ENE or Seltevia_ENE
                        // solution; no SPD dump is read on this path.
                        m_instance.RAM_LED_EneSolutionObject();

                        break;
                    }
                case UleMemDeviceVendor.CorsairV2:
                    {
                        // Succeeds only when the Corsair service host reports major version 4 or
                        // later and lists at least one device.
                        m_instance.RAM_LED_CorsairObject();
                        break;
                    }
                default:
                    {
                        CreateInstance(currentDirectoryPath);
                        break;
                    }
            }

            return m_instance;
        }


        /// <summary>
        /// Clears the singleton after disposing it and then releases the shared MemorySPDDumpFile
        /// instance that ChkSpdCondition obtains, so a later CreateInstance(path) builds a new
        /// instance and runs detection from scratch.
        /// </summary>
        public static void ReleaseInstance()
        {
            if (m_instance != null)
            {
                m_instance.Dispose();
                m_instance = null;
                MemorySPDDumpFile.ReleaseInstance();
            }
        }

        #region "Support Properties"
        /// <summary>
        /// Set only by the detection methods and their DDR handlers; the dispatch paths test it and
        /// answer 0x110D, 4317 or nothing when it is false.
        /// </summary>
        public bool IsSupported { get; private set; }
        /// <summary>
        /// Memory vendor chosen by detection; SetBrightness, Apply and the memory dispatch paths
        /// switch on it. Disk, misc and DorteRo detection also write their device's Vendor here.
        /// </summary>
        public UleMemDeviceVendor Manufacturer { get; set; }
        /// <summary>
        /// Disk vendor, set only by Disk_LED_Object; the disk dispatch paths switch on this value
        /// rather than Manufacturer.
        /// </summary>
        public UleDiskDeviceVendor Manufacturer4Disk { get; set; }
        /// <summary>
        /// Misc vendor, set by the miscellaneous detection methods; the PCIe dispatch paths switch
        /// on this value.
        /// </summary>
        public UleMiscDeviceVendor Manufacturer4Misc { get; set; }
        /// <summary>
        /// Which DorteRo device was found; the DorteRo dispatch paths switch on it to choose
        /// between the add-on card and capture box objects.
        /// </summary>
        public UleDorteRoDevice DorteRoDeviceType { get; set; }
        /// <summary>
        /// Manufacturer text reported by the chosen memory controller object, the shared SPD
        /// manufacturer name for vendors matched by name, or "Corsair" on the CorsairV2 service
        /// path.
        /// </summary>
        public string szManufacturer { get; private set; }
        /// <summary>
        /// True once a controller taking live commands was found; the IT8295 and IT8232 paths,
        /// RAM_LED_CorsairObject and RAM_LED_EneSolutionObject leave it false.
        /// </summary>
        public bool IsRealTimeControl { get; private set; }
        /// <summary>
        /// Set for both the IT8295 and the IT8232 memory controllers.
        /// </summary>
        public bool bCtrl_By_IT8295 { get; private set; }
        /// <summary>
        /// Copied from the IT8295 or IT8232 controller object on detection, false for every other
        /// outcome.
        /// </summary>
        public bool bWrongVColorModule { get; private set; }
        /// <summary>
        /// Device family that selects the branch in SetLEDEffect, SetLEDEffect2, Software_Control
        /// and TurnOffRamLed; a value none of them names makes those calls do nothing.
        /// </summary>
        public UleDeviceTypes Type { get; set; }
        public bool IsDisposed { get; protected set; }

        #endregion
        #region "Support Functions"
        /// <summary>
        /// Initialize Miscellaneous device object.
        /// </summary>
        public void Miscellaneous_LED_Object()
        {
            // Flags are cleared first so a failed probe leaves the instance unsupported even after
            // an earlier success; vendor and Type values from an earlier probe stay, but
            // IsSupported blocks their use.
            IsSupported = false;
            IsRealTimeControl = false;

            //for misc.
            eneMiscellaneousObj = new Devices.ENE.MiscModule.EneMiscDevice();
            // On success the misc object supplies both Manufacturer and Manufacturer4Misc;
            // SetLEDEffect reaches this object only when the Type it reports is PCIeSSDModule.
            if (eneMiscellaneousObj.IsSupported)
            {
                IsSupported = true;
                IsRealTimeControl = true;

                Manufacturer = eneMiscellaneousObj.Vendor;
                Manufacturer4Misc = eneMiscellaneousObj.Vendor4Misc;
                Type = eneMiscellaneousObj.Type;
                // The ArrayList constructor copies the elements into a new list, so adding to or
                // removing from ActiveDeviceArray leaves the device object's own list alone.
                ActiveDeviceArray = new ArrayList(eneMiscellaneousObj.DeviceList);
                LogFile.wrLog("PCIe_LED_Object is Supported.", true);
            }
            else
            {
                // The failure path leaves Manufacturer, Manufacturer4Misc, Type and
                // ActiveDeviceArray from any earlier probe in place.
                LogFile.wrLog("PCIe_LED_Object is NOT Support.", true);
            }

        }

        /// <summary>
        /// Initialize Miscellaneous device object.
        /// </summary>
        public void Miscellaneous_LED_ObjectEx()
        {
            // Runs the same probe and stores the same results as Miscellaneous_LED_Object, step
            // for step.
            IsSupported = false;
            IsRealTimeControl = false;

            //for misc.
            eneMiscellaneousObj = new Devices.ENE.MiscModule.EneMiscDevice();
            if (eneMiscellaneousObj.IsSupported)
            {
                IsSupported = true;
                IsRealTimeControl = true;

                Manufacturer = eneMiscellaneousObj.Vendor;
                Manufacturer4Misc = eneMiscellaneousObj.Vendor4Misc;
                Type = eneMiscellaneousObj.Type;
                ActiveDeviceArray = new ArrayList(eneMiscellaneousObj.DeviceList);
                LogFile.wrLog("PCIe_LED_Object is Supported.", true);
            }
            else
            {
                LogFile.wrLog("PCIe_LED_Object is NOT Support.", true);
            }

        }


        /// <summary>
        /// Initialize Disk device object.
        /// </summary>

        public void Disk_LED_Object(UleMcuTypes mon, uint uMcuOnMBFwVer, UleMBIdentifyNumber mb_id, bool _bIsSkx = false)
        {
            // bSupported records whether either loop found a working controller; the ENE loop
            // returns as soon as it succeeds, so the Phison loop runs only after ENE and Patriot
            // probing failed or none were listed.
            bool bSupported = false;

            IsSupported = false;
            IsRealTimeControl = false;
            // The flags combine so one DiskDriveFinder search returns disks with ENE, Patriot or
            // Phison controllers; each entry's MCUVendor says which one it has.
            McuVendors target_vendors = McuVendors.ENE | McuVendors.Patriot | McuVendors.Phison;
            List<DiskDriveBriefInfo> found_disk_infos = new List<DiskDriveBriefInfo>();
            DiskDriveFinder.Instance.Find(target_vendors, ref found_disk_infos);


            // An empty search result logs and returns with IsSupported false and Manufacturer4Disk
            // untouched.
            if (found_disk_infos.Count == 0)
            {
                LogFile.wrLog("Disk_LED_Object get support count is ZERO.", true);
                return;
            }

            // ENE and Patriot disks are probed before any Phison disk whatever the list order; for
            // example a list [Phison, ENE] ends with the ENE object when it reports support.
            // EneDiskDevice takes no arguments, so every matching entry builds the same kind of
            // probe.
            foreach (var disk_brief_info in found_disk_infos)
            {
                if (disk_brief_info.MCUVendor == McuVendors.ENE || disk_brief_info.MCUVendor == McuVendors.Patriot)
                {
                    eneDiskObj = new EneDiskDevice();
                    if (eneDiskObj.IsSupported)
                    {
                        IsSupported = true;
                        IsRealTimeControl = true;

                        Manufacturer = eneDiskObj.Vendor;
                        Manufacturer4Disk = eneDiskObj.Vendor4Disk;
                        Type = eneDiskObj.Type;
                        bSupported = true;


                        // Returning here keeps the Phison loop from overwriting the ENE result;
                        // the disk path does not fill ActiveDeviceArray.
                        return;
                    }
                }

            }

            // Runs only when no ENE or Patriot disk gave a supported object; after a Phison
            // success bSupported stops further Phison probes.
            foreach (var disk_brief_info in found_disk_infos)
            {
                if (disk_brief_info.MCUVendor == McuVendors.Phison && !bSupported)
                {
                    phisonDiskObj = new PhisonDiskDevice();
                    if (phisonDiskObj.IsSupported)
                    {
                        IsSupported = true;
                        IsRealTimeControl = true;

                        Manufacturer = phisonDiskObj.Vendor;
                        Manufacturer4Disk = phisonDiskObj.Vendor4Disk;
                        Type = phisonDiskObj.Type;

                        bSupported = true;
                    }
                }
            }




            // Reached after a non-empty search in which no controller object reported support.
            if (!bSupported)
            {
                LogFile.wrLog("Disk_LED_Object is NOT Support.", true);
            }
        }

        /// <summary>
        /// Detects memory lighting from the SPD dump and hands DDR4 or DDR5 modules to the MCU
        /// handlers, which, unlike RAM_LED_Object's handlers, never fall back to the generic ENE
        /// memory device.
        /// </summary>
        public void RAM_MCU_LED_Object(string cur_path, string _spdXml,
            List<UleRamModuleInformation> lstRamInfos, UleMcuTypes mon,
            uint uMcuOnMBFwVer, UleMBIdentifyNumber mb_id, bool _bIsSkx = false)
        {

            string szMemVendor = string.Empty;


            // All four flags are reset first, so each early return below leaves the instance
            // unsupported.
            IsSupported = false;
            bCtrl_By_IT8295 = false;
            IsRealTimeControl = false;
            bWrongVColorModule = false;

            spdXml = _spdXml;

            MemorySPDDumpFile spdInfoParser = null;
            string sDramType = String.Empty;

            // Fails when the dump path cannot be resolved or the parser throws; detection then
            // stops with IsSupported false.
            if (!ChkSpdCondition(_spdXml, out spdInfoParser))
            {
                LogFile.wrLog("Peripheral.ChkSpdCondition(), ChkSpdCondition is failed.", true);
                Thread.Sleep(1);
                return;
            }

            LogFile.wrLog("Peripheral spdXml = " + spdXml, true);

            // A caller-supplied non-empty list is used as given; otherwise the list is built from
            // every SPD entry, with manufacturer and part number upper-cased and trimmed.
            if (lstRamInfos == null || lstRamInfos.Count == 0)
            {
                lstRamInfos = new List<UleRamModuleInformation>();
                GetMemorySpdInfo(spdInfoParser, ref lstRamInfos);
            }
            // An empty list is only logged; SameManufacturerName accepts it with an empty vendor,
            // and the generation check below then decides.
            if (lstRamInfos.Count == 0)
            {
                LogFile.wrLog(@"Peripheral lstRamInfos.count = " + lstRamInfos.Count.ToString(), true);
            }

            // Mixed vendors stop detection because only one vendor object is chosen for all
            // modules; for example KINGSTON and CORSAIR modules give false and an empty vendor
            // string.
            if (!SameManufacturerName(lstRamInfos, out szMemVendor))
            {
                LogFile.wrLog("Peripheral.SameManufacturerName(), not all module are the same Manufacturer.", true);
                Thread.Sleep(1);
                return;
            }

            GetMemoryType(spdInfoParser, ref sDramType);

            string[] sDr = sDramType.Split(' ');

            // sDramType comes from the first SPD entry's type string split on spaces, so the
            // second word must be the generation numeral, e.g. "DDR IV" gives "IV" and "DDR V"
            // gives "V". An empty SPD list or a one-word type gives a single element: unsupported.
            if (sDr.Length > 1 && sDr[1].Equals("IV"))
            {
                IsSupported = RAM_MCU_LED_Object_DDR4(spdInfoParser, lstRamInfos, szMemVendor, mon, uMcuOnMBFwVer, mb_id, _bIsSkx);
            }
            else if (sDr.Length > 1 && sDr[1].Equals("V"))
            {
                // Board A_X399 skips DDR5 handling entirely, leaving IsSupported false.
                if (mb_id != UleMBIdentifyNumber.A_X399)
                    IsSupported = RAM_MCU_LED_Object_DDR5(spdInfoParser, lstRamInfos, szMemVendor, mon, uMcuOnMBFwVer, mb_id, _bIsSkx);
            }
            else
            {
                IsSupported = false;
            }
            // Overrides whatever Type the chosen controller reported, so every successful memory
            // detection goes to the memory dispatch paths.
            if (IsSupported)
                Type = UleDeviceTypes.MemoryModule;
        }

        /// <summary>
        /// Same pipeline as RAM_MCU_LED_Object, but its DDR4 and DDR5 handlers try the generic
        /// EneMemoryDevice when the module vendor maps to Unknown, on DDR4 only when the board is
        /// not A_X399.
        /// </summary>
        public void RAM_LED_Object(string cur_path, string _spdXml,
            List<UleRamModuleInformation> lstRamInfos, UleMcuTypes mon,
            uint uMcuOnMBFwVer, UleMBIdentifyNumber mb_id, bool _bIsSkx = false)
        {

            string szMemVendor = string.Empty;


            IsSupported = false;
            bCtrl_By_IT8295 = false;
            IsRealTimeControl = false;
            bWrongVColorModule = false;

            spdXml = _spdXml;

            MemorySPDDumpFile spdInfoParser = null;
            string sDramType = String.Empty;
            if (!ChkSpdCondition(_spdXml, out spdInfoParser))
            {
                LogFile.wrLog("Peripheral.ChkSpdCondition(), ChkSpdCondition is failed.", true);
                Thread.Sleep(1);
                return;
            }

            LogFile.wrLog("Peripheral spdXml = " + spdXml, true);

            if (lstRamInfos == null || lstRamInfos.Count == 0)
            {
                lstRamInfos = new List<UleRamModuleInformation>();
                GetMemorySpdInfo(spdInfoParser, ref lstRamInfos);
            }
            if(lstRamInfos.Count == 0)
            {
                LogFile.wrLog(@"Peripheral lstRamInfos.count = " + lstRamInfos.Count.ToString(), true);
            }

            if (!SameManufacturerName(lstRamInfos, out szMemVendor))
            {
                LogFile.wrLog("Peripheral.SameManufacturerName(), not all module are the same Manufacturer.", true);
                Thread.Sleep(1);
                return;
            }

            GetMemoryType(spdInfoParser, ref sDramType);

            string[] sDr = sDramType.Split(' ');

            // The generation is read from the second space-separated word of the first module's
            // type, e.g. "DDR IV" gives "IV". With no SPD entries or a one-word type there is no
            // second word and the modules are unsupported.
            if (sDr.Length > 1 && sDr[1].Equals("IV"))
            {
                IsSupported = RAM_LED_Object_DDR4(spdInfoParser, lstRamInfos, szMemVendor, mon, uMcuOnMBFwVer, mb_id, _bIsSkx);
            }
            else if (sDr.Length > 1 && sDr[1].Equals("V"))
            {
                if (mb_id != UleMBIdentifyNumber.A_X399)
                    IsSupported = RAM_LED_Object_DDR5(spdInfoParser, lstRamInfos, szMemVendor, mon, uMcuOnMBFwVer, mb_id, _bIsSkx);
            }
            else
            {
                IsSupported = false;
            }
            if (IsSupported)
                Type = UleDeviceTypes.MemoryModule;
        }


        /// <summary>
        /// Detects Corsair memory through the CorsairV4 service alone, without the SPD dump; both
        /// the host version check and a non-zero device count must pass before the service object
        /// is built.
        /// </summary>
        public void RAM_LED_CorsairObject()
        {
            UleMemDeviceVendor corsairDeviceVendor = UleMemDeviceVendor.Unknown;
            int corsairDeviceCount = 0;

            LogFile.wrLog("Entry RAM_LED_CorsairObject process.", true);


            IsSupported = false;
            bCtrl_By_IT8295 = false;
            IsRealTimeControl = false;
            bWrongVColorModule = false;

            RetrieveCorsairDeviceCount(UleDeviceTypes.MemoryModule, out corsairDeviceVendor, out corsairDeviceCount);

            // RetrieveCorsairDeviceCount leaves the vendor Unknown when the provider fails to
            // initialise or the host version is below 4 or cannot be parsed.
            if (corsairDeviceVendor != UleMemDeviceVendor.CorsairV2)
                return;

            // A reachable service that lists no devices ends detection here with IsSupported
            // false.
            if (corsairDeviceCount == 0)
                return;

            // IsSupported follows from the version and count checks above; IsRealTimeControl stays
            // false on this path.
            corsairServiceObj = new CorsairV4MemoryService();

            IsSupported = true;
            Manufacturer = UleMemDeviceVendor.CorsairV2;
            szManufacturer = "Corsair";
            Type = UleDeviceTypes.MemoryModule;

            LogFile.wrLog("End RAM_LED_CorsairObject process.", true);
        }

        /// <summary>
        /// Probes with the parameterless EneMemoryDevice, which also becomes eneDeviceObj, and
        /// accepts only the ENE and Seltevia_ENE vendors it can report.
        /// </summary>
        public void RAM_LED_EneSolutionObject()
        {
            UleMemDeviceVendor eneSDKSolVendorType = UleMemDeviceVendor.Unknown;
            string eneSDKSolManufacturer = string.Empty;

            IsSupported = false;
            bCtrl_By_IT8295 = false;
            IsRealTimeControl = false;
            bWrongVColorModule = false;

            RetrieveEneSolution(UleDeviceTypes.MemoryModule, out eneSDKSolVendorType, out eneSDKSolManufacturer);

            // Any other vendor from the probe leaves IsSupported false, while eneDeviceObj keeps
            // the probe object.
            if ((eneSDKSolVendorType == UleMemDeviceVendor.ENE) ||
                (eneSDKSolVendorType == UleMemDeviceVendor.Seltevia_ENE))
            {
                IsSupported = true;
                Manufacturer = eneSDKSolVendorType;
                szManufacturer = eneSDKSolManufacturer;
                Type = UleDeviceTypes.MemoryModule;
            }
        }

        /// <summary>
        /// DorteRoDeviceType is taken from the card object's own AvDeviceType, and the DorteRo
        /// dispatch paths switch on that value to pick an object.
        /// </summary>
        public void DorteRo_AddonCardObject()
        {
            IsSupported = false;
            IsRealTimeControl = false;

            amAddonCardObj = new AddonCard();
            if (amAddonCardObj.IsSupported)
            {
                IsSupported = amAddonCardObj.IsSupported;
                IsRealTimeControl = true;

                Manufacturer = amAddonCardObj.Vendor;
                Type = amAddonCardObj.Type;
                DorteRoDeviceType = amAddonCardObj.AvDeviceType;
                LogFile.wrLog("DorteRo AddonCard is Supported.", true);
            }
            else
            {
                LogFile.wrLog("DorteRo AddonCard is NOT Support.", true);
            }
        }

        /// <summary>
        /// Running this probe after the add-on card probe replaces IsSupported, Type and
        /// DorteRoDeviceType, so the last DorteRo probe run decides whether commands go through.
        /// </summary>
        public void DorteRo_VideoCaptureBoxObject()
        {
            IsSupported = false;
            IsRealTimeControl = false;

            amVideoCaptureBoxObj = new VideoCaptureBox();
            if (amVideoCaptureBoxObj.IsSupported)
            {
                IsSupported = amVideoCaptureBoxObj.IsSupported;
                IsRealTimeControl = true;

                Manufacturer = amVideoCaptureBoxObj.Vendor;
                Type = amVideoCaptureBoxObj.Type;
                DorteRoDeviceType = amVideoCaptureBoxObj.AvDeviceType;
                LogFile.wrLog("DorteRo VideoCaptureBox is Supported.", true);
            }
            else
            {
                LogFile.wrLog("DorteRo VideoCaptureBox is NOT Support.", true);
            }
        }

        /// <summary>
        /// Routes an RGB, speed and pattern command by Type; -1 in a colour, speed or pattern
        /// argument marks that value as not being changed, and each family decides what to resend.
        /// A Type none of the four branches names returns 0 without contacting a device.
        /// </summary>
        public uint SetLEDEffect(int Red, int Green, int Blue, int Speed, int Pattern, bool bSync = false)
        {
            uint ret = 0;

            if (Type == UleDeviceTypes.MemoryModule)
            {
                ret = SetLEDEffectToMem(Red,Green,Blue, Speed, Pattern, bSync);
            }
            else if (Type == UleDeviceTypes.SSDModuleM2)
            {
                ret = SetLEDEffectToDisk(Red, Green, Blue,  Speed, Pattern, bSync);
            }
            else if (Type == UleDeviceTypes.PCIeSSDModule)
            {
                ret = SetLEDEffectToPCIe(Red, Green, Blue, Speed, Pattern, bSync);
            }
            else if (Type == UleDeviceTypes.DorteRo)
            {
                ret = SetLEDEffectToAver(Red, Green, Blue, Speed, Pattern, bSync);
            }

            return ret;
        }

        /// <summary>
        /// Sends pattern, packed colour, speed and brightness together; unlike SetLEDEffect no
        /// value is remembered, and an unmatched Type returns 0.
        /// </summary>
        public uint SetLEDEffect2(int Pattern, int iColor, int Speed, int Brightness, bool bSync, bool bApplyNow = true)
        {
            uint ret = 0;

            if (Type == UleDeviceTypes.MemoryModule)
            {
                ret = SetLEDEffect2ToMem(Pattern, iColor, Speed, Brightness, bSync, bApplyNow);
            }
            else if (Type == UleDeviceTypes.SSDModuleM2)
            {
                ret = SetLEDEffect2ToDisk(Pattern, iColor, Speed, Brightness, bSync, bApplyNow);
            }
            else if (Type == UleDeviceTypes.PCIeSSDModule)
            {
                ret = SetLEDEffect2ToPCIe(Pattern, iColor, Speed, Brightness, bSync, bApplyNow);
            }
            else if (Type == UleDeviceTypes.DorteRo)
            {
                ret = SetLEDEffect2ToAver(Pattern, iColor, Speed, Brightness, bSync, bApplyNow);
            }
            return ret;
        }

        /// <summary>
        /// Routes a pattern and packed ARGB colour by Type; several vendor paths replace Brightness
        /// or Speed with fixed values, and an unmatched Type returns 0.
        /// </summary>
        public uint Software_Control(int Pattern, int iColor, int Speed, int Brightness, bool bApplyNow = true)
        {
            uint ret = 0;

            if (Type == UleDeviceTypes.MemoryModule)
            {
                ret = Software_ControlToMem(Pattern, iColor, Speed, Brightness, bApplyNow);
            }
            else if (Type == UleDeviceTypes.SSDModuleM2)
            {
                ret = Software_ControlToDisk(Pattern, iColor, Speed, Brightness, bApplyNow);
            }
            else if (Type == UleDeviceTypes.PCIeSSDModule)
            {
                ret = Software_ControlToPCIe(Pattern, iColor, Speed, Brightness, bApplyNow);
            }
            else if (Type == UleDeviceTypes.DorteRo)
            {
                ret = Software_ControlToAver(Pattern, iColor, Speed, Brightness, bApplyNow);
            }

            return ret;
        }

        /// <summary>
        /// Turns off whichever family Type selects, memory, disk, PCIe or DorteRo, and does nothing
        /// before a successful detection.
        /// </summary>
        public void TurnOffRamLed()
        {

            if (!IsSupported)
                return;

            if (Type == UleDeviceTypes.MemoryModule)
            {
                TurnOffRamLedToMem();
                return;
            }

            else if (Type == UleDeviceTypes.SSDModuleM2)
            {
                TurnOffRamLedToDisk();
                return;
            }
            else if (Type == UleDeviceTypes.PCIeSSDModule)
            {
                TurnOffRamLedToPCIe();
                return;
            }
            else if (Type == UleDeviceTypes.DorteRo)
            {
                TurnOffRamLedToAver();
                return;
            }



        }
        /// <summary>
        /// Level is stored in brig_level before the vendor switch, so even a vendor answered with
        /// 0x110D, such as CorsairV2, gets the new level on its next SetLEDEffect colour call.
        /// </summary>
        public UInt32 SetBrightness(Int32 Level)
        {
            uint ret = 0;

            if (!IsSupported)
            {
                ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                return ret;
            }

            brig_level = Level;

            switch (Manufacturer)
            {
                case UleMemDeviceVendor.Kingston:
                case UleMemDeviceVendor.Kingston_D5:
                    {
                        // Kingston receives a brightness-only update: Unknown mode and -1 for
                        // colour and speed leave those values as they are.
                        ret = kingstonDeviceObj.SetLedEffect(UleLightingEffectModes.Unknown, -1, Level, -1);

                        break;
                    }
                case UleMemDeviceVendor.Use_IT8295:
                case UleMemDeviceVendor.Seltevia:
                    {
                        // The IT8295 and IT8232 SetBrightness results are not passed back, so
                        // these vendors answer 0.
                        useIT8295DeviceObj.SetBrightness(Level);
                        break;
                    }
                case UleMemDeviceVendor.Use_IT8232:
                case UleMemDeviceVendor.SelteviaV2:
                case UleMemDeviceVendor.Seltevia_Mixed:
                    {
                        useIT8232DeviceObj.SetBrightness(Level);
                        break;
                    }

                // No Corsair device call is made; 0 is returned.
                case UleMemDeviceVendor.Corsair:
                    {
                        break;
                    }
                default:
                    {
                        ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                        break;
                    }
            }

            return ret;
        }

        /// <summary>
        /// Only the IT8295 and IT8232 families get an Apply call; every other supported vendor
        /// returns 0 with nothing sent.
        /// </summary>
        public UInt32 Apply()
        {
            uint ret = 0;

            if (!IsSupported)
            {
                ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                return ret;
            }

            if (Manufacturer == UleMemDeviceVendor.Use_IT8295 || Manufacturer == UleMemDeviceVendor.Seltevia)
            {
                if (useIT8295DeviceObj != null) { useIT8295DeviceObj.Apply(); }
            }


            if (Manufacturer == UleMemDeviceVendor.Use_IT8232 || Manufacturer == UleMemDeviceVendor.SelteviaV2 || Manufacturer == UleMemDeviceVendor.Seltevia_Mixed)
            {
                if (useIT8232DeviceObj != null) { useIT8232DeviceObj.Apply(); }
            }


            return ret;
        }
        /// <summary>
        /// Fills the caller's counts from eneDeviceObj and caches them for MemENESetLedEffect;
        /// without an ENE object it returns 4317 and leaves the refs and caches as they were.
        /// IsSupported is not tested here.
        /// </summary>
        public uint MemENEGetLedCapability(ref int dimmCount, ref int ledCount)
        {
            uint ret = 4317; //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM;

            if (eneDeviceObj != null)
            {
                eneDeviceObj.GetLedCapability(ref dimmCount, ref ledCount);
                MemENEDimmCount = dimmCount;
                MemENELedCount = ledCount;
                ret = 0; //WRAP_SUCCESS = 0   
            }
            return ret;
        }
        /// <summary>
        /// Sets one DIMM's effect; call it for each DIMM, ending with the last index, because the
        /// synchronize step runs only on that call. With 2 DIMMs of 8 LEDs, a pattern 1, 2 or 3
        /// call needs exactly 8 colours, and a pattern 5 call for index 1 triggers SetSynchronize.
        /// </summary>
        public uint MemENESetLedEffect(int Pattern, int dimmIdx, List<Color> listColor, int newBrightness, int newSpeed)
        {
            uint ret = 4317; //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM;
            UleLightingEffectModes Mode = UleLightingEffectModes.Unknown;

            if (!IsSupported)
                return ret;

            // DIMM indexes are zero-based, so the last one is MemENEDimmCount - 1. The count comes
            // from the last MemENEGetLedCapability call and stays 0 until that call is made.
            if (dimmIdx >= MemENEDimmCount)
                return ret;

            // Patterns 4, 5, 80 and 81 are mapped explicitly; every other number is cast straight
            // to the mode enum, with 1 to 3 first checked for one colour per LED.
            if (Pattern == 4)
                Mode = UleLightingEffectModes.Cycle;
            else if (Pattern == 5)
                Mode = UleLightingEffectModes.Rainbow;
            else if (Pattern == 80)
                Mode = UleLightingEffectModes.SELTEVIA_Rainbow;
            else if (Pattern == 81)
                Mode = UleLightingEffectModes.SELTEVIA_Cold_Rainbow;
            else if (Pattern == 1 || Pattern == 2 || Pattern == 3)
            {
                // A colour list whose length differs from the cached LED count is rejected with
                // 4317 before anything is sent.
                if (listColor.Count != MemENELedCount)
                    return ret;
                else
                    Mode = (UleLightingEffectModes)Pattern;
            }
            else
            {
                Mode = (UleLightingEffectModes)Pattern;
            }

            if (eneDeviceObj != null)
            {
                eneDeviceObj.SetSingleLedEffect(Mode, dimmIdx, listColor, newBrightness, newSpeed);
            }

            // These six modes are followed by SetSynchronize, but only on the last DIMM's call,
            // for example on index 3 with 4 DIMMs.
            if (Mode == UleLightingEffectModes.Breath ||
                Mode == UleLightingEffectModes.Rainbow ||
                Mode == UleLightingEffectModes.Cycle ||
                Mode == UleLightingEffectModes.Flash ||
                Mode == UleLightingEffectModes.SELTEVIA_Rainbow ||
                Mode == UleLightingEffectModes.SELTEVIA_Cold_Rainbow)
            {
                if (dimmIdx == MemENEDimmCount - 1)
                    eneDeviceObj.SetSynchronize();
            }

            ret = 0; //WRAP_SUCCESS = 0
            return ret;
        }

        /// <summary>
        /// Targets one device by index on the misc object; the device method takes brightness
        /// before speed, the reverse of this signature's order.
        /// </summary>
        public uint MiscENESingleDeviceLedEffect(int deviceIdx, int Pattern, int iColor, int Speed, int Brightness, bool bSync, bool bApplyNow = true)
        {
            uint ret = 0;
            UleLightingEffectModes new_Pattern = UleLightingEffectModes.Unknown;

            if (!IsSupported)
            {
                ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                return ret;
            }

            new_Pattern = (UleLightingEffectModes)Pattern;
            eneMiscellaneousObj.SetSingleDeviceLedEffect(deviceIdx, new_Pattern, iColor, Brightness, Speed);


            return ret;
        }


        #region "Releasing of COM Port usage"
        /// <summary>
        /// Standard dispose pattern: the release runs once through Dispose(true) and finalization
        /// is suppressed afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// IsDisposed makes repeated calls no-ops; only the Corsair service object is released,
        /// through IDisposable when it implements it, and only on the disposing path.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            IDisposable tempDisposableObj;

            if (!IsDisposed)
            {
                if (bDisposing)
                {
                    if (corsairServiceObj != null)
                    {
                        tempDisposableObj = corsairServiceObj as IDisposable;
                        if (tempDisposableObj != null)
                        {
                            tempDisposableObj.Dispose();
                        }
                    }
                }

                IsDisposed = true;
            }
        }
        #endregion
        /// <summary>
        /// Tries DDR4 controllers in a fixed order and stops at the first that reports support:
        /// IT8295, IT8232, then, except on board A_X399, the Patriot UH device for vendor "0", the
        /// SPD vendor table through SetMemoryObject, and last the generic ENE memory device when
        /// the vendor maps to Unknown.
        /// </summary>
        private bool RAM_LED_Object_DDR4(MemorySPDDumpFile spdInfoParser, List<UleRamModuleInformation> lstRamInfos, string szMemVendor, UleMcuTypes mon, uint uMcuOnMBFwVer, UleMBIdentifyNumber mb_id, bool _bIsSkx = false)
        {
            bool bResult = false;
            UleMemDeviceVendor memVendor = UleMemDeviceVendor.Unknown;

            IsSupported = false;
            bCtrl_By_IT8295 = false;
            IsRealTimeControl = false;
            bWrongVColorModule = false;



            // The IT8295 object is built and kept even when it reports no support;
            // IsRealTimeControl stays false on both controller-chip paths.
            useIT8295DeviceObj = new Devices.Norrano.MemoryModule.UseIT8295.DDRUseIT8295(spdInfoParser, lstRamInfos, mon, uMcuOnMBFwVer, _bIsSkx);
            if (useIT8295DeviceObj.IsSupported)
            {
                bCtrl_By_IT8295 = true;
                Manufacturer = useIT8295DeviceObj.Vendor;
                szManufacturer = useIT8295DeviceObj.Manufacturer;
                bWrongVColorModule = useIT8295DeviceObj.bWrongVColorModule;
                Type = useIT8295DeviceObj.Type;
                bResult = true;
                return bResult;
            }

            useIT8232DeviceObj = new DDRUseIT8232(spdInfoParser, lstRamInfos, mon, uMcuOnMBFwVer, _bIsSkx);
            if (useIT8232DeviceObj.IsSupported)
            {
                bCtrl_By_IT8295 = true;
                Manufacturer = useIT8232DeviceObj.Vendor;
                szManufacturer = useIT8232DeviceObj.Manufacturer;
                bWrongVColorModule = useIT8232DeviceObj.bWrongVColorModule;
                Type = useIT8232DeviceObj.Type;
                bResult = true;
                return bResult;
            }

            // A_X399 boards stop after the two controller-chip probes and return false.
            if (mb_id == UleMBIdentifyNumber.A_X399)
            {
                LogFile.wrLog("MB Identify Number = " + mb_id.ToString(), true);
                Thread.Sleep(1);
                return bResult;
            }

            // Only a shared manufacturer name of exactly "0" reaches the Patriot UH probe; if that
            // probe fails, the name goes on to DetectMemoryManufacturer, maps to Unknown, and the
            // ENE fallback runs.
            if (string.Equals(szMemVendor, "0"))
            {
                patriotUHDeviceObj = new PatriotMemoryDeviceUH(lstRamInfos);
                if (patriotUHDeviceObj.IsSupported)
                {
                    IsRealTimeControl = true;
                    Manufacturer = patriotUHDeviceObj.Vendor;
                    szManufacturer = patriotUHDeviceObj.Manufacturer;
                    Type = UleDeviceTypes.MemoryModule;
                    bResult = true;
                    return bResult;
                }
            }

            DetectMemoryManufacturer(szMemVendor, lstRamInfos, out memVendor);

            // A known vendor is final: if its object reports no support the method returns false
            // without trying ENE.
            if (memVendor != UleMemDeviceVendor.Unknown)
            {
                bResult = SetMemoryObject(memVendor, spdInfoParser, mon, mb_id, uMcuOnMBFwVer, _bIsSkx);

                if (bResult)
                {
                    IsRealTimeControl = true;
                    Manufacturer = memVendor;
                    szManufacturer = szMemVendor;
                    Type = UleDeviceTypes.MemoryModule;
                    LogFile.wrLog("DetectMemoryManufacturer memVendor V4 = " + memVendor.ToString(), true);
                    Thread.Sleep(1);
                }

                return bResult;
            }

            // false is passed for DDR4, while the DDR5 handler passes true; on failure the object
            // is dropped and the vendor fields are reset.
            eneDeviceObj = new EneMemoryDevice(spdInfoParser, false);
            if (eneDeviceObj.IsSupported)
            {
                bResult = true;
                IsRealTimeControl = true;
                Manufacturer = eneDeviceObj.Vendor;
                szManufacturer = eneDeviceObj.Manufacturer;
            }
            else
            {
                eneDeviceObj = null;
                bResult = false;
                IsRealTimeControl = false;
                Manufacturer = UleMemDeviceVendor.Unknown;
                szManufacturer = string.Empty;
            }
            return bResult;
        }

        /// <summary>
        /// Maps the vendor with the DDR5 table, Kingston_D5 or CorsairV2 when the Corsair service
        /// host is version 4 or later, and otherwise falls back to the ENE memory device in DDR5
        /// mode. Unlike the DDR4 handler it does not reset the flags or try the IT8295 and IT8232
        /// chips.
        /// </summary>
        private bool RAM_LED_Object_DDR5(MemorySPDDumpFile spdInfoParser, List<UleRamModuleInformation> lstRamInfos, string szMemVendor, UleMcuTypes mon, uint uMcuOnMBFwVer, UleMBIdentifyNumber mb_id, bool _bIsSkx = false)
        {
            bool bResult = false;
            UleMemDeviceVendor memVendor = UleMemDeviceVendor.Unknown;

            // Both branches make the same call; the Corsair branch returns false when the service
            // check fails, so Corsair DDR5 modules never reach the ENE probe. For example, CORSAIR
            // modules with a version 3 host give Unknown and false.
            if (string.Compare(szMemVendor, "CORSAIR", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                DetectMemoryManufacturerV5(szMemVendor, lstRamInfos, out memVendor);
                if (memVendor == UleMemDeviceVendor.Unknown)
                    return bResult;
            }
            else
            {
                DetectMemoryManufacturerV5(szMemVendor, lstRamInfos, out memVendor);
            }

            if (memVendor != UleMemDeviceVendor.Unknown)
            {
                // The final true is bIsDdr5Flag, which only the Kingston constructor receives.
                bResult = SetMemoryObject(memVendor, spdInfoParser, mon, mb_id, uMcuOnMBFwVer, _bIsSkx, true);
                if (!bResult)
                    return bResult;

                IsRealTimeControl = true;
                Manufacturer = memVendor;
                szManufacturer = szMemVendor;
                Type = UleDeviceTypes.MemoryModule;
                LogFile.wrLog("DetectMemoryManufacturer memVendor V5 = " + memVendor.ToString(), true);
                Thread.Sleep(1);
                return bResult;
            }

            eneDeviceObj = new EneMemoryDevice(spdInfoParser, true);
            if (eneDeviceObj.IsSupported)
            {
                bResult = true;
                IsRealTimeControl = true;
                Manufacturer = eneDeviceObj.Vendor;
                szManufacturer = eneDeviceObj.Manufacturer;
            }
            else
            {
                eneDeviceObj = null;
            }
            return bResult;
        }
        /// <summary>
        /// Same probe order as RAM_LED_Object_DDR4 up to the SPD vendor table, but when the vendor
        /// maps to Unknown it clears the vendor fields and returns false instead of probing ENE.
        /// </summary>
        private bool RAM_MCU_LED_Object_DDR4(MemorySPDDumpFile spdInfoParser, List<UleRamModuleInformation> lstRamInfos, string szMemVendor, UleMcuTypes mon, uint uMcuOnMBFwVer, UleMBIdentifyNumber mb_id, bool _bIsSkx = false)
        {
            bool bResult = false;
            UleMemDeviceVendor memVendor = UleMemDeviceVendor.Unknown;

            IsSupported = false;
            bCtrl_By_IT8295 = false;
            IsRealTimeControl = false;
            bWrongVColorModule = false;



            useIT8295DeviceObj = new Devices.Norrano.MemoryModule.UseIT8295.DDRUseIT8295(spdInfoParser, lstRamInfos, mon, uMcuOnMBFwVer, _bIsSkx);
            if (useIT8295DeviceObj.IsSupported)
            {
                bCtrl_By_IT8295 = true;
                Manufacturer = useIT8295DeviceObj.Vendor;
                szManufacturer = useIT8295DeviceObj.Manufacturer;
                bWrongVColorModule = useIT8295DeviceObj.bWrongVColorModule;
                Type = useIT8295DeviceObj.Type;
                bResult = true;
                return bResult;
            }

            useIT8232DeviceObj = new DDRUseIT8232(spdInfoParser, lstRamInfos, mon, uMcuOnMBFwVer, _bIsSkx);
            if (useIT8232DeviceObj.IsSupported)
            {
                bCtrl_By_IT8295 = true;
                Manufacturer = useIT8232DeviceObj.Vendor;
                szManufacturer = useIT8232DeviceObj.Manufacturer;
                bWrongVColorModule = useIT8232DeviceObj.bWrongVColorModule;
                Type = useIT8232DeviceObj.Type;
                bResult = true;
                return bResult;
            }

            if (mb_id == UleMBIdentifyNumber.A_X399)
            {
                LogFile.wrLog("MB Identify Number = " + mb_id.ToString(), true);
                Thread.Sleep(1);
                return bResult;
            }

            if (string.Equals(szMemVendor, "0"))
            {
                patriotUHDeviceObj = new PatriotMemoryDeviceUH(lstRamInfos);
                if (patriotUHDeviceObj.IsSupported)
                {
                    IsRealTimeControl = true;
                    Manufacturer = patriotUHDeviceObj.Vendor;
                    szManufacturer = patriotUHDeviceObj.Manufacturer;
                    Type = UleDeviceTypes.MemoryModule;
                    bResult = true;
                    return bResult;
                }
            }

            DetectMemoryManufacturer(szMemVendor, lstRamInfos, out memVendor);

            if (memVendor != UleMemDeviceVendor.Unknown)
            {
                bResult = SetMemoryObject(memVendor, spdInfoParser, mon, mb_id, uMcuOnMBFwVer, _bIsSkx);

                if (bResult)
                {
                    IsRealTimeControl = true;
                    Manufacturer = memVendor;
                    szManufacturer = szMemVendor;
                    Type = UleDeviceTypes.MemoryModule;
                    LogFile.wrLog("DetectMemoryManufacturer memVendor V4 = " + memVendor.ToString(), true);
                    Thread.Sleep(1);
                }

                return bResult;
            }

            bResult = false;
            IsRealTimeControl = false;
            Manufacturer = UleMemDeviceVendor.Unknown;
            szManufacturer = string.Empty;

            return bResult;
        }

        /// <summary>
        /// DDR5 vendor table only: Kingston_D5, or CorsairV2 when the service host is version 4 or
        /// later; an Unknown vendor ends with false and no ENE probe.
        /// </summary>
        private bool RAM_MCU_LED_Object_DDR5(MemorySPDDumpFile spdInfoParser, List<UleRamModuleInformation> lstRamInfos, string szMemVendor, UleMcuTypes mon, uint uMcuOnMBFwVer, UleMBIdentifyNumber mb_id, bool _bIsSkx = false)
        {
            bool bResult = false;
            UleMemDeviceVendor memVendor = UleMemDeviceVendor.Unknown;

            if (string.Compare(szMemVendor, "CORSAIR", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                DetectMemoryManufacturerV5(szMemVendor, lstRamInfos, out memVendor);
                if (memVendor == UleMemDeviceVendor.Unknown)
                    return bResult;
            }
            else
            {
                DetectMemoryManufacturerV5(szMemVendor, lstRamInfos, out memVendor);
            }

            if (memVendor != UleMemDeviceVendor.Unknown)
            {
                bResult = SetMemoryObject(memVendor, spdInfoParser, mon, mb_id, uMcuOnMBFwVer, _bIsSkx, true);
                if (!bResult)
                    return bResult;

                IsRealTimeControl = true;
                Manufacturer = memVendor;
                szManufacturer = szMemVendor;
                Type = UleDeviceTypes.MemoryModule;
                LogFile.wrLog("DetectMemoryManufacturer memVendor V5 = " + memVendor.ToString(), true);
                Thread.Sleep(1);
                return bResult;
            }
           
            return bResult;
        }

        /// <summary>
        /// Set by the DDR4 and DDR5 ENE fallbacks and by RetrieveEneSolution; read by the ENE
        /// memory dispatch paths and the MemENE methods.
        /// </summary>
        EneMemoryDevice eneDeviceObj { get; set; }


        GalaxMemoryDevice galaxDeviceObj { get; set; }


        /// <summary>
        /// Controller-chip objects for the IT8295 and IT8232 vendor families; SetBrightness, Apply
        /// and the memory dispatch paths reach them by Manufacturer.
        /// </summary>
        DDRUseIT8295 useIT8295DeviceObj { get; set; }

        DDRUseIT8232 useIT8232DeviceObj { get; set; }


        //New for Disk device
        EneDiskDevice eneDiskObj { get; set; }


        /// <summary>
        /// Shared by the Kingston and Kingston_D5 vendors; SetMemoryObject builds it with
        /// bIsDdr5Flag set only on the DDR5 path.
        /// </summary>
        KingstonMemoryDevice kingstonDeviceObj { get; set; }


        /// <summary>
        /// Object for the SPD-detected Corsair vendor; CorsairV2 goes through corsairServiceObj
        /// instead.
        /// </summary>
        CorsairMemoryDevice corsairDeviceObj { get; set; }


        /// <summary>
        /// Set by SetMemoryObject's CorsairV2 case or by RAM_LED_CorsairObject; Dispose releases
        /// this object and no other device object.
        /// </summary>
        IUleDevice corsairServiceObj { get; set; }


        PatriotMemoryDevice patriotDeviceObj { get; set; }


        ApacerMemoryDevice apacerDeviceObj { get; set; }

        /// <summary>
        /// Dump path given to the last memory detection, kept for logging.
        /// </summary>
        string spdXml { get; set; }

        PhisonDiskDevice phisonDiskObj { get; set; }


        /// <summary>
        /// Cached by MemENEGetLedCapability; MemENESetLedEffect bounds dimmIdx by the first and,
        /// for patterns 1 to 3, matches the colour list length against the second.
        /// </summary>
        int MemENEDimmCount { get; set; }
        int MemENELedCount { get; set; }



        //EneDevice MISC Type use
        EneMiscDevice eneMiscellaneousObj { get; set; }

        /// <summary>
        /// Tried only for a manufacturer name of "0" in the DDR4 handlers.
        /// </summary>
        PatriotMemoryDeviceUH patriotUHDeviceObj { get; set; }


        /// <summary>
        /// DorteRo device objects, each built by its own probe; the DorteRo paths pick one by
        /// DorteRoDeviceType.
        /// </summary>
        AddonCard amAddonCardObj { get; set; }
        VideoCaptureBox amVideoCaptureBoxObj { get; set; }

        /// <summary>
        /// Last explicit colour from a SetLEDEffect call whose pattern was not 5; ENE memory,
        /// Galax, disk and PCIe paths resend it when a call carries a pattern but no colour.
        /// </summary>
        int mNewColor { get; set; }

        /// <summary>
        /// Brightness from the last SetBrightness call, 9 before any call.
        /// </summary>
        int brig_level { get; set; }
        /// <summary>
        /// Last pattern other than -1 given to the memory SetLEDEffect path, so a colour-only call
        /// keeps the current effect; starts at 0.
        /// </summary>
        int newPattern { get; set; }

        /// <summary>
        /// Receives one byte through InvkSMBCtrl.SMB_ReceiveByte; a zero status means success, and
        /// any other status overwrites byteVal with 0x63 and returns false.
        /// </summary>
        private bool Read_NCT5945(ref byte byteVal)
        {
            if (InvkSMBCtrl.SMB_ReceiveByte(0xe8, 0x00, ref byteVal) == 0)
            {
                return true;
            }
            else
            {
                byteVal = 0x63;

                return false;
            }

        
        }
        /// <summary>
        /// Checks that every module reports the same manufacturer and returns that name; leading
        /// empty names are skipped because temp stays empty until a non-empty name arrives.
        /// Examples: [empty, KINGSTON, KINGSTON] gives true and KINGSTON; [KINGSTON, CORSAIR] gives
        /// false and an empty string; an empty list gives true and an empty string.
        /// </summary>
        private bool SameManufacturerName(List<UleRamModuleInformation> lstRam, out string sMemVendor)
        {
            bool bIsSame = true;
            string temp = string.Empty;
            foreach (UleRamModuleInformation rModInfo in lstRam)
            {
                if (temp == string.Empty)
                {
                    temp = rModInfo.Manufacture;
                    continue;
                }
                else
                {
                    // string.Compare is case-sensitive, so names must share case; the SPD-built
                    // list is upper-cased, a caller's list is compared as given. A later empty
                    // name counts as a mismatch, so [KINGSTON, empty] gives false.
                    if (string.Compare(temp, rModInfo.Manufacture) != 0)
                    {
                        bIsSame = false;
                        break;
                    }
                }
            }

            if (bIsSame)
                sMemVendor = temp;
            else
                sMemVendor = "";
            return bIsSame;
        }

        /// <summary>
        /// Maps the shared SPD manufacturer name, upper-cased and trimmed, to a DDR4 vendor;
        /// Corsair splits by part number, two names map to Galax, and Apacer as well as any
        /// unlisted name give Unknown.
        /// </summary>
        private void DetectMemoryManufacturer(string sMemVendor, List<UleRamModuleInformation> lstRamInfos, out UleMemDeviceVendor memVendor)
        {
            string szMemVendor = sMemVendor.ToUpper().Trim();

            if (szMemVendor.CompareTo("CORSAIR") == 0)
            {
                // Part numbers decide between the SPD-driven Corsair object and the CorsairV2
                // service; see IsCorsairRamV2.
                if(!IsCorsairRamV2(lstRamInfos))
                    memVendor = UleMemDeviceVendor.Corsair;
                else
                    memVendor = UleMemDeviceVendor.CorsairV2;
            }
            else if (szMemVendor.CompareTo("GALAXY MICROSYSTEMS") == 0 ||
                    szMemVendor.CompareTo("HT MICRON") == 0)
            {
                memVendor = UleMemDeviceVendor.Galax;
            }
            else if (szMemVendor.CompareTo("KINGSTON") == 0)
            {
                memVendor = UleMemDeviceVendor.Kingston;
            }
            else if (szMemVendor.CompareTo("PATRIOT MEMORY (PDP SYSTEMS)") == 0)
            {
                memVendor = UleMemDeviceVendor.Patriot;
            }
            else if (szMemVendor.CompareTo("APACER TECHNOLOGY") == 0)
            {
                // Apacer maps to Unknown just as an unlisted name does, so Apacer modules reach
                // the ENE fallback in RAM_LED_Object_DDR4.
                memVendor = UleMemDeviceVendor.Unknown;
            }
            else
                memVendor = UleMemDeviceVendor.Unknown;
        }
        /// <summary>
        /// In the DDR5 table only Kingston and Corsair names map to vendors, and Corsair depends on
        /// the service host version rather than part numbers.
        /// </summary>
        private void DetectMemoryManufacturerV5(string sMemVendor, List<UleRamModuleInformation> lstRamInfos, out UleMemDeviceVendor memVendor)
        {
            string szMemVendor = sMemVendor.ToUpper().Trim();
            if (szMemVendor.CompareTo("KINGSTON") == 0)
            {
                memVendor = UleMemDeviceVendor.Kingston_D5;
            }
            else if (szMemVendor.CompareTo("CORSAIR") == 0)
            {
                RetrieveCorsairLibVersion(out memVendor);
            }
            else
                memVendor = UleMemDeviceVendor.Unknown;
        }
        /// <summary>
        /// Builds the device object for a vendor and reports its IsSupported; the object stays
        /// assigned even when unsupported, and Unknown or vendors without a case return false.
        /// Corsair takes the board id, Kingston the firmware version and DDR5 flag, Galax and
        /// Patriot only the SPD parser.
        /// </summary>
        private bool SetMemoryObject(UleMemDeviceVendor memVendor, MemorySPDDumpFile spdDumpInfos, UleMcuTypes mom, UleMBIdentifyNumber mb_id, uint uMcuOnMBFwVer, bool bIsSkx = false, bool bIsDdr5Flag =false)
        {
            bool bResult = false;

            switch (memVendor)
            {
                case UleMemDeviceVendor.Corsair:
                    {
                        corsairDeviceObj = new CorsairMemoryDevice(spdDumpInfos, mom, mb_id, bIsSkx);
                        if (corsairDeviceObj.IsSupported)
                            bResult = true;

                        break;
                    }
                case UleMemDeviceVendor.CorsairV2:
                    {
                        corsairServiceObj = new CorsairV4MemoryService();
                        if (corsairServiceObj.IsSupported)
                            bResult = true;

                        break;
                    }
                case UleMemDeviceVendor.Galax:
                    {
                        galaxDeviceObj = new GalaxMemoryDevice(spdDumpInfos);
                        if (galaxDeviceObj.IsSupported)
                            bResult = true;

                        break;
                    }
                case UleMemDeviceVendor.Kingston:
                case UleMemDeviceVendor.Kingston_D5:
                    {
                        kingstonDeviceObj = new KingstonMemoryDevice(spdDumpInfos, mom, uMcuOnMBFwVer, bIsSkx, bIsDdr5Flag);
                        if (kingstonDeviceObj.IsSupported)
                            bResult = true;

                        break;
                    }
                case UleMemDeviceVendor.Patriot:
                    {
                        patriotDeviceObj = new PatriotMemoryDevice(spdDumpInfos);
                        if (patriotDeviceObj.IsSupported)
                            bResult = true;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            return bResult;
        }
        /// <summary>
        /// Classifies by the first three letters of each part number, lower-cased: cmr counts as
        /// false, cmw, cmt and cmh as true. The loop keeps the latest module's answer and returns
        /// at the first empty part number or unknown prefix with the answer so far. Examples: CMW
        /// then CMR gives false; CMR then CMH gives true; an unknown first prefix gives false.
        /// </summary>
        private bool IsCorsairRamV2(List<UleRamModuleInformation> lstRamInfos)
        {
            bool bRet = false;

            foreach (UleRamModuleInformation memInfo in lstRamInfos)
            {
                if (string.IsNullOrEmpty(memInfo.PartNumber))
                    return bRet;
                string szPartNum = memInfo.PartNumber.ToLower().Trim().Substring(0, 3);

                if (szPartNum == "cmr")
                    bRet = false;
                else if (szPartNum == "cmw" || szPartNum == "cmt" || szPartNum == "cmh")
                    bRet = true;
                else
                    return bRet;
            }

            return bRet;
        }

        /// <summary>
        /// Reports CorsairV2 only for a service host of version 4 or later; a failed provider
        /// initialisation logs and leaves the vendor Unknown.
        /// </summary>
        private void RetrieveCorsairLibVersion(out UleMemDeviceVendor pDeviceVendor)
        {
            //Devices from CorsairV4 dll
            CorsairV4DeviceProvider corsairRGBDeviceMgrObj = null;

            pDeviceVendor = UleMemDeviceVendor.Unknown;
            corsairRGBDeviceMgrObj = CorsairV4DeviceProvider.Instance;
            // Initialize runs only when the shared provider is not initialised yet, so later calls
            // reuse the first session for memory modules.
            if (!corsairRGBDeviceMgrObj.IsInitialized)
            {
                if (!corsairRGBDeviceMgrObj.Initialize(CorsairRGBDeviceType.MemoryModule, false))
                {
                    LogFile.wrLog("RetrieveCorsairLibVersion Initialize false.", true);
                    return;
                }
            }

            // An empty or unparseable ServerHostVersion (service not running) leaves the vendor
            // Unknown. Only major version 4 or higher maps to CorsairV2.
            Version srvHostVer;
            if (Version.TryParse(corsairRGBDeviceMgrObj.SessionDetails.ServerHostVersion, out srvHostVer) && srvHostVer.Major >= 4)
            {
                LogFile.wrLog("RetrieveCorsairLibVersion srvHostVer.Major >= 4.", true);
                pDeviceVendor = UleMemDeviceVendor.CorsairV2;
            }
        }
        /// <summary>
        /// Same initialisation and version check as RetrieveCorsairLibVersion, plus the provider's
        /// device count; targetDeviceType only guards against None, and a failed initialisation
        /// leaves the count at 0.
        /// </summary>
        private void RetrieveCorsairDeviceCount(UleDeviceTypes targetDeviceType, out UleMemDeviceVendor deviceVendor, out int deviceCount)
        {
            //Devices from CorsairV4 dll
            CorsairV4DeviceProvider corsairRGBDeviceMgrObj = null;

            deviceVendor = UleMemDeviceVendor.Unknown;
            deviceCount = 0;

            if (targetDeviceType == UleDeviceTypes.None)
                return;

            corsairRGBDeviceMgrObj = CorsairV4DeviceProvider.Instance;
            if (!corsairRGBDeviceMgrObj.IsInitialized)
            {
                if (!corsairRGBDeviceMgrObj.Initialize(CorsairRGBDeviceType.MemoryModule, false))
                {
                    LogFile.wrLog("RetrieveCorsairDeviceCount Initialize false.", true);
                    return;
                }
            }

            Version srvHostVer;
            if (Version.TryParse(corsairRGBDeviceMgrObj.SessionDetails.ServerHostVersion, out srvHostVer) && srvHostVer.Major >= 4)
            {
                LogFile.wrLog("RetrieveCorsairDeviceCount srvHostVer.Major >= 4.", true);
                deviceVendor = UleMemDeviceVendor.CorsairV2;
            }

            // The count is taken even when the version check left the vendor Unknown.
            deviceCount = corsairRGBDeviceMgrObj.Devices.Count();
        }

        /// <summary>
        /// Copies the vendor and manufacturer out of the parameterless EneMemoryDevice when it
        /// reports support; otherwise both outputs stay Unknown and empty.
        /// </summary>
        private void RetrieveEneSolution(UleDeviceTypes targetDeviceType, out UleMemDeviceVendor deviceVendor, out string manufacturer)
        {
            deviceVendor = UleMemDeviceVendor.Unknown;
            manufacturer = string.Empty;

            if (targetDeviceType == UleDeviceTypes.None)
                return;

            // eneDeviceObj is replaced by this probe object whether or not it reports support.
            eneDeviceObj = new EneMemoryDevice();
            if (eneDeviceObj.IsSupported)
            {
                deviceVendor = eneDeviceObj.Vendor;
                manufacturer = eneDeviceObj.Manufacturer;
            }
        }

        //------------- Using SetLEDEffect ----------- (set RGB&Pattern) start

        private uint SetLEDEffectToMem(int Red, int Green, int Blue, int Speed, int Pattern, bool bSync = false)
        {
            int iColor = 0;
            uint ret = 0;

            UleLightingEffectModes new_Pattern = UleLightingEffectModes.Unknown;

            if (!IsSupported)
            {
                ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                return ret;
            }

            // Packs the channels into ARGB with full alpha; for example red 255, green 128, blue 0
            // gives 0xFFFF8000. A blue of -1 alone already fills every bit through sign extension,
            // so iColor becomes -1, the value the ENE case below tests for.
            iColor = unchecked((Int32)(0xFF000000)) | (Red << 16) | (Green << 8) | Blue;
            // Pattern -1 keeps the previous newPattern, so a colour-only call resends the current
            // effect instead of mode -1.
            if (Pattern != -1)
            {
                newPattern = Pattern;
            }

            new_Pattern = (UleLightingEffectModes)newPattern;

            // The colour is remembered in mNewColor unless this call's pattern is 5, which keeps
            // the earlier remembered colour.
            if (Red != -1)
                if (Pattern != 5)
                    mNewColor = iColor;


            switch (Manufacturer)
            {
                // Kingston gets one value per call, chosen in the order colour, pattern, speed,
                // with -1 for the others; a call with both colour and pattern changes only the
                // colour.
                case UleMemDeviceVendor.Kingston:
                case UleMemDeviceVendor.Kingston_D5:
                    if (Red != -1)
                        ret = kingstonDeviceObj.SetLedEffect(UleLightingEffectModes.Unknown, iColor, -1, -1);
                    else if (Pattern != -1)
                        ret = kingstonDeviceObj.SetLedEffect(new_Pattern, -1, -1, -1);
                    else if (Speed != -1)
                        ret = kingstonDeviceObj.SetLedEffect(UleLightingEffectModes.Unknown, -1, -1, Speed);
                    break;

                // Corsair gets the colour first, otherwise the pattern; speed is not sent on this
                // path.
                case UleMemDeviceVendor.Corsair:

                    if (Red != -1)
                        ret = corsairDeviceObj.SetColor(Red, Green, Blue);
                    else if (Pattern != -1)
                        ret = corsairDeviceObj.SetPattern(Pattern);
                    break;
                // CorsairV2 is contacted only when a colour is given, and then receives the
                // remembered pattern and current brig_level along with it.
                case UleMemDeviceVendor.CorsairV2:
                    {
                        if (Red != -1)
                            ret = corsairServiceObj.SetLedEffect(new_Pattern, iColor, brig_level, Speed);
                        break;
                    }
                // Apacer takes colour first, then speed, then pattern.
                case UleMemDeviceVendor.Apacer:

                    if (Red != -1)
                        ret = apacerDeviceObj.SetColor(Red, Green, Blue);
                    else if (Speed != -1)
                        ret = apacerDeviceObj.SetSpeed(Speed);
                    else if (Pattern != -1)
                        ret = apacerDeviceObj.SetPattern(Pattern);
                    break;
                // The controller-chip paths always send pattern, colour, brig_level and speed
                // together, with the last argument true.
                case UleMemDeviceVendor.Use_IT8295:
                case UleMemDeviceVendor.Seltevia:
                    {
                        useIT8295DeviceObj.SetLedEffectEx(new_Pattern, iColor, brig_level, Speed, bSync, true);
                        break;
                    }
                case UleMemDeviceVendor.SelteviaV2:
                case UleMemDeviceVendor.Use_IT8232:
                case UleMemDeviceVendor.Seltevia_Mixed:
                    {
                        useIT8232DeviceObj.SetLedEffectEx(new_Pattern, iColor, brig_level, Speed, bSync, true);
                        break;
                    }

                // Patriot and Patriot_UH get brightness 0 on this path.
                case UleMemDeviceVendor.Patriot:
                    patriotDeviceObj.SetLedEffect(new_Pattern, iColor, 0x00, Speed);//brig
                    break;
                case UleMemDeviceVendor.ENE:
                case UleMemDeviceVendor.Seltevia_ENE:
                    // The ENE case sends only when pattern is -1, a colour update that falls back
                    // to mNewColor when iColor is -1, or when red is -1, a pattern update with the
                    // remembered colour; a call carrying both sends nothing. Brightness is fixed
                    // at 50.
                    if (Pattern == -1)
                    {
                        if (iColor != -1)
                            eneDeviceObj.SetLedEffect(new_Pattern, iColor, 50, Speed);
                        else
                            eneDeviceObj.SetLedEffect(new_Pattern, mNewColor, 50, Speed);
                    }
                    else if (Red == -1)
                    {
                        eneDeviceObj.SetLedEffect(new_Pattern, mNewColor, 50, Speed);
                    }
                    break;
                case UleMemDeviceVendor.Galax:
                    // Galax always gets the remembered colour, which already holds this call's
                    // colour when one was given with a pattern other than 5.
                    galaxDeviceObj.SetLedEffect(new_Pattern, mNewColor, brig_level, Speed);
                    break;
                case UleMemDeviceVendor.Patriot_UH:
                    patriotUHDeviceObj.SetLedEffect(new_Pattern, iColor, 0x00, Speed);//brig
                    break;
                default:
                    ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                    break;
            }

            return ret;
        }

        private uint SetLEDEffectToDisk(int Red, int Green, int Blue, int Speed, int Pattern, bool bSync = false)
        {
            int iColor = 0;
            uint ret = 0;

            UleLightingEffectModes new_Pattern = UleLightingEffectModes.Unknown;

            if (!IsSupported)
            {
                ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                return ret;
            }

            iColor = unchecked((Int32)(0xFF000000)) | (Red << 16) | (Green << 8) | Blue;
            // The pattern is cast directly, with no remembered pattern as on the memory path, so a
            // colour-only call passes -1 as the mode.
            new_Pattern = (UleLightingEffectModes)Pattern;

            if (Red != -1)
                if (Pattern != 5)
                    mNewColor = iColor;

            switch (Manufacturer4Disk)
            {
                case UleDiskDeviceVendor.ENE:
                case UleDiskDeviceVendor.Patriot:

                    // ENE and Patriot disks get brightness 50; when both colour and pattern are
                    // given the remembered colour is sent, which equals this call's colour unless
                    // the pattern is 5.
                    if (Pattern == -1)
                        eneDiskObj.SetLedEffect(new_Pattern, iColor, 50, Speed);
                    else if (Red == -1)//no update color
                        eneDiskObj.SetLedEffect(new_Pattern, mNewColor, 50, Speed);
                    else if (Pattern != -1 && Red != -1)
                        eneDiskObj.SetLedEffect(new_Pattern, mNewColor, 50, Speed);
                    break;
                case UleDiskDeviceVendor.Phison:
                    // Phison disks get brightness 90 and only the colour-only and pattern-only
                    // cases; a call with both sends nothing.
                    if (Pattern == -1)
                        phisonDiskObj.SetLedEffect(new_Pattern, iColor, 90, Speed);
                    else if (Red == -1)//no update color
                        phisonDiskObj.SetLedEffect(new_Pattern, mNewColor, 90, Speed);
                    break;
                default:
                    ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                    break;
            }
            return ret;
        }

        private uint SetLEDEffectToPCIe(int Red, int Green, int Blue, int Speed, int Pattern, bool bSync = false)
        {
            int iColor = 0;
            uint ret = 0;

            UleLightingEffectModes new_Pattern = UleLightingEffectModes.Unknown;


            if (!IsSupported)
            {
                ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                return ret;
            }

            iColor = unchecked((Int32)(0xFF000000)) | (Red << 16) | (Green << 8) | Blue;
            new_Pattern = (UleLightingEffectModes)Pattern;

            if (Red != -1)
                if (Pattern != 5)
                    mNewColor = iColor;
            // All listed misc vendors share the one misc object, with brightness 50; as for
            // Phison, only colour-only or pattern-only calls are sent.
            switch (Manufacturer4Misc)
            {
                case UleMiscDeviceVendor.ENE:
                case UleMiscDeviceVendor.ENE_GPU:
                case UleMiscDeviceVendor.ENE_Twins:
                case UleMiscDeviceVendor.ENE_Single:
                case UleMiscDeviceVendor.ENE_VGA1:
                case UleMiscDeviceVendor.ENE_VGA2:
                case UleMiscDeviceVendor.ENE_VGA3:
                case UleMiscDeviceVendor.ENE_VGA4:
                case UleMiscDeviceVendor.JHL_Chipset:
                case UleMiscDeviceVendor.WD_AN1500:
                case UleMiscDeviceVendor.WD_D50:
                case UleMiscDeviceVendor.JMICRON:
                case UleMiscDeviceVendor.FLEXMIX:
                case UleMiscDeviceVendor.DATABYTE:
                case UleMiscDeviceVendor.SureFire:
                case UleMiscDeviceVendor.EC_MousePad:

                    if (Pattern == -1)
                        eneMiscellaneousObj.SetLedEffect(new_Pattern, iColor, 50, Speed);
                    else if (Red == -1)//no update color ,for reset default color ..
                        eneMiscellaneousObj.SetLedEffect(new_Pattern, mNewColor, 50, Speed);
                    break;
                default:
                    ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                    break;
            }
            return ret;
        }
        //------------- Using SetLEDEffect ----------- (set RGB&Pattern) end


        //------------- Using SetLEDEffect2 ----------- (set Pattern Only) start
        private uint SetLEDEffect2ToMem(int Pattern, int iColor, int Speed, int Brightness, bool bSync, bool bApplyNow = true)
        {
            uint ret = 0;

            UleLightingEffectModes new_Pattern = UleLightingEffectModes.Unknown;

            if (!IsSupported)
            {
                ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                return ret;
            }
            // Every value is passed through as given, Brightness and -1 values included, and
            // nothing is remembered for later calls.
            new_Pattern = (UleLightingEffectModes)Pattern;
            switch (Manufacturer)
            {
                case UleMemDeviceVendor.Kingston:
                case UleMemDeviceVendor.Kingston_D5:
                    ret = kingstonDeviceObj.SetLedEffect(new_Pattern, iColor, Brightness, Speed);      //brig
                    break;
                case UleMemDeviceVendor.Corsair:
                    ret = corsairDeviceObj.SetLedEffect(new_Pattern, iColor, Brightness, Speed);      //brig
                    break;
                case UleMemDeviceVendor.CorsairV2:
                    ret = corsairServiceObj.SetLedEffect(new_Pattern, iColor, Brightness, Speed);
                    break;
                case UleMemDeviceVendor.Use_IT8295:
                case UleMemDeviceVendor.Seltevia:
                    // bSync and bApplyNow reach only these two controller-chip objects.
                    ret = useIT8295DeviceObj.SetLedEffectEx(new_Pattern, iColor, Brightness, Speed, bSync, bApplyNow);
                    break;
                case UleMemDeviceVendor.SelteviaV2:
                case UleMemDeviceVendor.Use_IT8232:
                case UleMemDeviceVendor.Seltevia_Mixed:
                    ret = useIT8232DeviceObj.SetLedEffectEx(new_Pattern, iColor, Brightness, Speed, bSync, bApplyNow);
                    break;
                case UleMemDeviceVendor.ENE:
                case UleMemDeviceVendor.Seltevia_ENE:
                    // The ENE, Patriot, Galax and Patriot_UH results are not captured, so these
                    // cases return 0.
                    eneDeviceObj.SetLedEffect(new_Pattern, iColor, Brightness, Speed);      //brig
                    break;
                case UleMemDeviceVendor.Patriot:
                    patriotDeviceObj.SetLedEffect(new_Pattern, iColor, Brightness, Speed);      //brig
                    break;
                case UleMemDeviceVendor.Galax:
                    galaxDeviceObj.SetLedEffect(new_Pattern, iColor, Brightness, Speed);
                    break;
                case UleMemDeviceVendor.Patriot_UH:
                    patriotUHDeviceObj.SetLedEffect(new_Pattern, iColor, Brightness, Speed); //brig
                    break;
                // Apacer accepts the call and returns 0 without contacting a device.
                case UleMemDeviceVendor.Apacer:
                    break;
                default:
                    ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                    break;
            }

            return ret;

        }
        private uint SetLEDEffect2ToDisk(int Pattern, int iColor, int Speed, int Brightness, bool bSync, bool bApplyNow = true)
        {
            uint ret = 0;

            UleLightingEffectModes new_Pattern = UleLightingEffectModes.Unknown;

            if (!IsSupported)
            {
                ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                return ret;
            }

            new_Pattern = (UleLightingEffectModes)Pattern;

            switch (Manufacturer4Disk)
            {
                case UleDiskDeviceVendor.ENE:
                case UleDiskDeviceVendor.Patriot:
                    // Disk vendors take Brightness as given; the results are not captured, so
                    // supported cases return 0.
                    eneDiskObj.SetLedEffect(new_Pattern, iColor, Brightness, Speed);
                    break;
                case UleDiskDeviceVendor.Phison:
                    phisonDiskObj.SetLedEffect(new_Pattern, iColor, Brightness, Speed);
                    break;
                default:
                    ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                    break;
            }

            return ret;

        }
        private uint SetLEDEffect2ToPCIe(int Pattern, int iColor, int Speed, int Brightness, bool bSync, bool bApplyNow = true)
        {
            uint ret = 0;

            UleLightingEffectModes new_Pattern = UleLightingEffectModes.Unknown;

            if (!IsSupported)
            {
                ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                return ret;
            }

            new_Pattern = (UleLightingEffectModes)Pattern;

            switch (Manufacturer4Misc)
            {
                case UleMiscDeviceVendor.ENE:
                case UleMiscDeviceVendor.ENE_GPU:
                case UleMiscDeviceVendor.ENE_Twins:
                case UleMiscDeviceVendor.ENE_Single:
                case UleMiscDeviceVendor.ENE_VGA1:
                case UleMiscDeviceVendor.ENE_VGA2:
                case UleMiscDeviceVendor.ENE_VGA3:
                case UleMiscDeviceVendor.ENE_VGA4:
                case UleMiscDeviceVendor.JHL_Chipset:
                case UleMiscDeviceVendor.WD_AN1500:
                case UleMiscDeviceVendor.WD_D50:
                case UleMiscDeviceVendor.JMICRON:
                case UleMiscDeviceVendor.FLEXMIX:
                case UleMiscDeviceVendor.DATABYTE:
                case UleMiscDeviceVendor.SureFire:
                case UleMiscDeviceVendor.EC_MousePad:
                    // The misc object's result is not captured, so supported vendors return 0.
                    eneMiscellaneousObj.SetLedEffect(new_Pattern, iColor, Brightness, Speed);
                    break;
                default:
                    ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                    break;
            }

            return ret;
        }
        //------------- Using SetLEDEffect2 ----------- (set Pattern Only) end

        //------------- Software_Control ----------- start

        private uint Software_ControlToMem(int Pattern, int iColor, int Speed, int Brightness, bool bApplyNow = true)
        {
            uint ret = 0;
            Color color;
            UleLightingEffectModes new_Pattern = UleLightingEffectModes.Unknown;

            if (!IsSupported)
            {
                ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                return ret;
            }

            color = Color.FromArgb(iColor);
            new_Pattern = (UleLightingEffectModes)Pattern;

            switch (Manufacturer)
            {
                case UleMemDeviceVendor.Use_IT8295:
                case UleMemDeviceVendor.Seltevia:
                    // The controller chips take brig_level instead of Brightness, speed 0, no sync
                    // and immediate apply.
                    ret = useIT8295DeviceObj.SetLedEffectEx(new_Pattern, iColor, brig_level, 0, false, true);
                    break;
                case UleMemDeviceVendor.SelteviaV2:
                case UleMemDeviceVendor.Use_IT8232:
                case UleMemDeviceVendor.Seltevia_Mixed:
                    ret = useIT8232DeviceObj.SetLedEffectEx(new_Pattern, iColor, brig_level, 0, false, true);
                    break;
                case UleMemDeviceVendor.ENE:
                case UleMemDeviceVendor.Seltevia_ENE:
                    // ENE gets brightness 0 here while the speed passes through.
                    ret = eneDeviceObj.SetLedEffect(new_Pattern, iColor, 0x00, Speed);
                    break;
                case UleMemDeviceVendor.Galax:
                    ret = galaxDeviceObj.SetLedEffect(new_Pattern, iColor, Brightness, 3); //speed default

                    break;
                case UleMemDeviceVendor.Kingston:
                case UleMemDeviceVendor.Kingston_D5:
                    ret = kingstonDeviceObj.SetLedEffect(new_Pattern, iColor, Brightness, Speed);
                    break;
                case UleMemDeviceVendor.Corsair:
                    // Corsair gets Brightness as given and speed 0.
                    ret = corsairDeviceObj.SetLedEffect(new_Pattern, iColor, Brightness, 0x00);
                    break;
                case UleMemDeviceVendor.CorsairV2:
                    ret = corsairServiceObj.SetLedEffect(new_Pattern, iColor, Brightness, Speed);
                    break;
                case UleMemDeviceVendor.Patriot:
                    // Both Patriot kinds get brightness 0, and their results are not captured, so
                    // they return 0.
                    patriotDeviceObj.SetLedEffect(new_Pattern, iColor, 0x00, Speed);
                    break;
                case UleMemDeviceVendor.Patriot_UH:
                    patriotUHDeviceObj.SetLedEffect(new_Pattern, iColor, 0x00, Speed);
                    break;
                case UleMemDeviceVendor.Apacer:
                    break;
                default:
                    ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                    break;
            }

            return ret;
        }

        private uint Software_ControlToDisk(int Pattern, int iColor, int Speed, int Brightness, bool bApplyNow = true)
        {
            uint ret = 0;
            Color color;
            UleLightingEffectModes new_Pattern = UleLightingEffectModes.Unknown;

            if (!IsSupported)
            {
                ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                return ret;
            }

            color = Color.FromArgb(iColor);
            new_Pattern = (UleLightingEffectModes)Pattern;

            switch (Manufacturer4Disk)
            {
                case UleDiskDeviceVendor.ENE:
                case UleDiskDeviceVendor.Patriot:
                    // Disk objects get brightness 0 on this path.
                    ret = eneDiskObj.SetLedEffect(new_Pattern, iColor, 0x00, Speed);
                    break;
                case UleDiskDeviceVendor.Phison:
                    ret = phisonDiskObj.SetLedEffect(new_Pattern, iColor, 0x00, Speed);
                    break;
                default:
                    ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                    break;
            }

            return ret;
        }
        private uint Software_ControlToPCIe(int Pattern, int iColor, int Speed, int Brightness, bool bApplyNow = true)
        {
            uint ret = 0;
            Color color;
            UleLightingEffectModes new_Pattern = UleLightingEffectModes.Unknown;


            if (!IsSupported)
            {
                ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                return ret;
            }

            color = Color.FromArgb(iColor);
            new_Pattern = (UleLightingEffectModes)Pattern;

            switch (Manufacturer4Misc)
            {
                case UleMiscDeviceVendor.ENE:
                case UleMiscDeviceVendor.ENE_GPU:
                case UleMiscDeviceVendor.ENE_Twins:
                case UleMiscDeviceVendor.ENE_Single:
                case UleMiscDeviceVendor.ENE_VGA1:
                case UleMiscDeviceVendor.ENE_VGA2:
                case UleMiscDeviceVendor.ENE_VGA3:
                case UleMiscDeviceVendor.ENE_VGA4:
                case UleMiscDeviceVendor.JHL_Chipset:
                case UleMiscDeviceVendor.WD_AN1500:
                case UleMiscDeviceVendor.WD_D50:
                case UleMiscDeviceVendor.JMICRON:
                case UleMiscDeviceVendor.FLEXMIX:
                case UleMiscDeviceVendor.DATABYTE:
                case UleMiscDeviceVendor.SureFire:
                case UleMiscDeviceVendor.EC_MousePad:
                    // The misc object gets brightness 0 on this path.
                    ret = eneMiscellaneousObj.SetLedEffect(new_Pattern, iColor, 0x00, Speed);
                    break;
                default:
                    ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                    break;
            }

            return ret;
        }
        //------------- Software_Control ----------- end

        //------------- Using Aver API ----------- (set RGB&Pattern) start

        private uint SetLEDEffectToAver(int Red, int Green, int Blue, int Speed, int Pattern, bool bSync = false)
        {
            int iColor = 0;
            uint ret = 0;

            UleLightingEffectModes new_Pattern = UleLightingEffectModes.Unknown;

            if (!IsSupported)
            {
                ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                return ret;
            }

            // Packs ARGB as on the memory path; the pattern is cast directly, and the DorteRo
            // cases send this call's colour rather than mNewColor.
            iColor = unchecked((Int32)(0xFF000000)) | (Red << 16) | (Green << 8) | Blue;
            new_Pattern = (UleLightingEffectModes)Pattern;

            if (Red != -1)
                if (Pattern != 5)
                    mNewColor = iColor;

            switch (DorteRoDeviceType)
            {
                case UleDorteRoDevice.Addon_Card:
                    {
                        // DorteRo devices get a fixed brightness of 50 on this path.
                        amAddonCardObj.SetLedEffect(new_Pattern, iColor, 50, Speed);
                        break;
                    }
                case UleDorteRoDevice.Video_Capture_Box:
                    {
                        amVideoCaptureBoxObj.SetLedEffect(new_Pattern, iColor, 50, Speed);
                        break;
                    }

                default:
                    ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                    break;
            }

            return ret;
        }

        private uint SetLEDEffect2ToAver(int Pattern, int iColor, int Speed, int Brightness, bool bSync, bool bApplyNow = true)
        {
            uint ret = 0;
            UleLightingEffectModes new_Pattern = UleLightingEffectModes.Unknown;

            if (!IsSupported)
            {
                ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                return ret;
            }

            new_Pattern = (UleLightingEffectModes)Pattern;

            switch (DorteRoDeviceType)
            {
                case UleDorteRoDevice.Addon_Card:
                    {
                        // Brightness passes through, and the results are not captured, so
                        // supported devices return 0.
                        amAddonCardObj.SetLedEffect(new_Pattern, iColor, Brightness, Speed);
                        break;
                    }
                case UleDorteRoDevice.Video_Capture_Box:
                    {
                        amVideoCaptureBoxObj.SetLedEffect(new_Pattern, iColor, Brightness, Speed);
                        break;
                    }

                default:
                    ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                    break;
            }

            return ret;
        }

        private uint Software_ControlToAver(int Pattern, int iColor, int Speed, int Brightness, bool bApplyNow = true)
        {
            uint ret = 0;
            Color color;
            UleLightingEffectModes new_Pattern = UleLightingEffectModes.Unknown;

            if (!IsSupported)
            {
                ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                return ret;
            }

            color = Color.FromArgb(iColor);
            new_Pattern = (UleLightingEffectModes)Pattern;

            switch (DorteRoDeviceType)
            {
                case UleDorteRoDevice.Addon_Card:
                    {
                        // Brightness passes through, and here the device's result is returned.
                        ret = amAddonCardObj.SetLedEffect(new_Pattern, iColor, Brightness, Speed);
                        break;
                    }
                case UleDorteRoDevice.Video_Capture_Box:
                    {
                        ret = amVideoCaptureBoxObj.SetLedEffect(new_Pattern, iColor, Brightness, Speed);
                        break;
                    }

                default:
                    ret = 0x110D;  //WRAP_ERR_NO_SUPPORTED_ON_PLATFORM
                    break;
            }

            return ret;
        }

        private void TurnOffRamLedToAver()
        {
            if (!IsSupported)
                return;

            // A DorteRoDeviceType with no case does nothing.
            switch (DorteRoDeviceType)
            {
                case UleDorteRoDevice.Addon_Card:
                    {
                        amAddonCardObj.DarkOff();
                        break;
                    }
                case UleDorteRoDevice.Video_Capture_Box:
                    {
                        amVideoCaptureBoxObj.DarkOff();
                        break;
                    }
            }
        }
        //------------- Using Aver API ----------- (set RGB&Pattern) end







        //--------------- DarkOff ------------- (TurnOff) start
        private void TurnOffRamLedToMem()
        {
            if (!IsSupported)
                return;

            // Each vendor's DarkOff goes to the object detection built for it.
            switch (Manufacturer)
            {
                case UleMemDeviceVendor.Kingston:
                case UleMemDeviceVendor.Kingston_D5:
                    kingstonDeviceObj.DarkOff();
                    break;
                case UleMemDeviceVendor.Corsair:
                    corsairDeviceObj.DarkOff();
                    break;
                case UleMemDeviceVendor.CorsairV2:
                    corsairServiceObj.DarkOff();
                    break;
                case UleMemDeviceVendor.Apacer:
                    apacerDeviceObj.DarkOff();
                    break;
                case UleMemDeviceVendor.Use_IT8295:
                case UleMemDeviceVendor.Seltevia:
                    useIT8295DeviceObj.DarkOff();
                    break;
                case UleMemDeviceVendor.SelteviaV2:
                case UleMemDeviceVendor.Use_IT8232:
                case UleMemDeviceVendor.Seltevia_Mixed:
                    useIT8232DeviceObj.DarkOff();
                    break;
                case UleMemDeviceVendor.ENE:
                case UleMemDeviceVendor.Seltevia_ENE:
                    eneDeviceObj.DarkOff();
                    break;
                case UleMemDeviceVendor.Patriot:
                    patriotDeviceObj.DarkOff();
                    break;
                case UleMemDeviceVendor.Galax:
                    galaxDeviceObj.DarkOff();
                    break;
                case UleMemDeviceVendor.Patriot_UH:
                    patriotUHDeviceObj.DarkOff();
                    break;
                // Micron, Ballistix and unlisted vendors do nothing here.
                case UleMemDeviceVendor.Micron:
                case UleMemDeviceVendor.Ballistix:
                    {
                    }
                    break;
                default:
                    break;
            }
        }

        private void TurnOffRamLedToDisk()
        {
            if (!IsSupported)
                return;
            // Vendors other than ENE, Patriot and Phison do nothing here.
            switch (Manufacturer4Disk)
            {
                case UleDiskDeviceVendor.ENE:
                case UleDiskDeviceVendor.Patriot:
                    eneDiskObj.DarkOff();
                    break;
                case UleDiskDeviceVendor.Phison:
                    phisonDiskObj.DarkOff();
                    break;
                default:
                    break;
            }
        }

        private void TurnOffRamLedToPCIe()
        {
            if (!IsSupported)
                return;

            // Every listed misc vendor turns off through the one shared misc object.
            switch (Manufacturer4Misc)
            {
                case UleMiscDeviceVendor.ENE:
                case UleMiscDeviceVendor.ENE_GPU:
                case UleMiscDeviceVendor.ENE_Twins:
                case UleMiscDeviceVendor.ENE_Single:
                case UleMiscDeviceVendor.ENE_VGA1:
                case UleMiscDeviceVendor.ENE_VGA2:
                case UleMiscDeviceVendor.ENE_VGA3:
                case UleMiscDeviceVendor.ENE_VGA4:
                case UleMiscDeviceVendor.JHL_Chipset:
                case UleMiscDeviceVendor.WD_AN1500:
                case UleMiscDeviceVendor.WD_D50:
                case UleMiscDeviceVendor.JMICRON:
                case UleMiscDeviceVendor.FLEXMIX:
                case UleMiscDeviceVendor.DATABYTE:
                case UleMiscDeviceVendor.SureFire:
                case UleMiscDeviceVendor.EC_MousePad:
                    eneMiscellaneousObj.DarkOff();
                    break;
                default:
                    break;
            }
        }
        //--------------- DarkOff ------------- (TurnOff) end

        //--------------- SPD FUNCTIONS START --------------
        private bool ChkSpdCondition(string xmlFilePath, out MemorySPDDumpFile spdInfoParser)
        {
            bool bRet = false;
            string spdFilePath = string.Empty;
            spdInfoParser = null;

            try
            {
                // SPDDumpFilePath.Get turns the given XML path into the dump file path; false ends
                // the check with a null parser.
                bRet = SPDDumpFilePath.Get(xmlFilePath, out spdFilePath);
                if (!bRet)
                    return bRet;

                bRet = false;
                if (string.IsNullOrEmpty(spdFilePath) && string.IsNullOrWhiteSpace(spdFilePath))
                    return bRet;


                // MemorySPDDumpFile.CreateInstance may return a parser that still points at a file
                // from an earlier detection; it is repointed and refreshed only when the paths
                // differ, compared without regard to case.
                spdInfoParser = MemorySPDDumpFile.CreateInstance(spdFilePath);

                if (string.Compare(spdInfoParser.FilePath, spdFilePath, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                {
                    spdInfoParser.FilePath = spdFilePath;
                    spdInfoParser.Refresh();
                }

                bRet = true;
            }
            catch (Exception e)
            {
                // Any exception is logged and turns into false; spdInfoParser may already be
                // assigned at that point, but both callers stop on false.
                bRet = false;
                LogFile.wrLog("PeripheralDeviceManagment.ChkSpdCondition() get exception:" + e.Message, true);
            }

            return bRet;
        }

        /// <summary>
        /// Appends one entry per SPD record, with manufacturer and part number upper-cased and
        /// trimmed so the later case-sensitive comparisons see one spelling; it returns true after
        /// the loop.
        /// </summary>
        private bool GetMemorySpdInfo(MemorySPDDumpFile spdInfoParser, ref List<UleRamModuleInformation> lstInfo)
        {
            bool bResult = true;

            foreach (MemorySPDInfo deviceInfo in spdInfoParser.SPDInfos)
            {
                string szManufacture = deviceInfo.Manufacture.ToUpper().Trim();
                string szPartNum = deviceInfo.PartNumber.ToUpper().Trim();
                lstInfo.Add(new UleRamModuleInformation(szManufacture, szPartNum));
            }

            return bResult;
        }

        /// <summary>
        /// Same as the overload above, but also reports a DRAM type, which ends as the last
        /// record's because each pass overwrites DramType.
        /// </summary>
        private bool GetMemorySpdInfo(MemorySPDDumpFile spdInfoParser, ref List<UleRamModuleInformation> lstInfo, ref string DramType)
        {
            bool bResult = true;

            foreach (MemorySPDInfo deviceInfo in spdInfoParser.SPDInfos)
            {
                string szManufacture = deviceInfo.Manufacture.ToUpper().Trim();
                string szPartNum = deviceInfo.PartNumber.ToUpper().Trim();
                DramType = deviceInfo.Type.ToUpper().Trim();
                lstInfo.Add(new UleRamModuleInformation(szManufacture, szPartNum));
            }

            return bResult;
        }

        /// <summary>
        /// Reads only the first SPD record's type, upper-cased and trimmed; with no records
        /// DramType keeps the caller's value, an empty string in both detection pipelines.
        /// </summary>
        private bool GetMemoryType(MemorySPDDumpFile spdInfoParser , ref string DramType)
        {
            bool bResult = true;

            foreach (MemorySPDInfo deviceInfo in spdInfoParser.SPDInfos)
            {
                string szManufacture = deviceInfo.Manufacture.ToUpper().Trim();
                string szPartNum = deviceInfo.PartNumber.ToUpper().Trim();
                DramType = deviceInfo.Type.ToUpper().Trim();
                break;
            }

            return bResult;
        }
        //--------------- SPD FUNCTIONS END ----------------
    #endregion
}
}
