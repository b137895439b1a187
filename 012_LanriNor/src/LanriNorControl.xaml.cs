/*
 * A WPF user control, hosted through IGBT_Usercontrol_Interface, that answers motherboard-update
 * queries by building lists of available driver, BIOS and utility updates. SyncUI accepts only
 * mbupdate requests and routes "Query" or "QueryCKD" into gettingAllUpdatesList, with the disty
 * flag true or false. That method initialises the SMBus library, optionally refreshes driver data
 * over HTTP, and reads board info through the native BDR_Fun. It then resolves the platform ID and
 * CPU vendor, loads package CSVs, the PCI device list and the driver tables, and builds two update
 * lists plus exception items. Both lists are serialized to JSON inside one Device_Capability_Desp
 * raised through UI_Event. Instance fields carry the PCI list, driver tables and board info
 * between calls, while the platform ID and vendor are static and shared by every instance.
 */
namespace LanriNor
{
    using GBT_Comm_Fun;
    using Norrano.DeviceDriver;
    using MB_Update_Lib;
    using RgbCommon;
    using System;
    using System.Collections.Generic;
    using System.IO;
	using System.Linq;
    using System.Resources;
    using System.Windows.Controls;
    using GCC_Main_COMM_Fun;
    using System.Windows;
    using Microsoft.Win32;

    /// <summary>
    /// Interaction logic for MB_Update.xaml
    /// </summary>
    public partial class LanriNorControl : UserControl, IGBT_Usercontrol_Interface
    {
        /// <summary>
        /// PCI devices read from the native library. Get_Device_List fills this only while it is
        /// null, so the list from the first successful read is reused by every later query; a
        /// failed read leaves it null, and the next query retries.
        /// </summary>
        private List<PCI_Device_Info> Pci_Info_Object;
        /// <summary>
        /// Raw driver tables and lookup helpers. Check_DrvData_From_Http or Get_Driver_Data create
        /// it lazily; either one sets it to null when it throws. A null here makes the table
        /// lookups in gettingAllUpdatesList throw, which ends that query in its catch block without
        /// raising UI_Event.
        /// </summary>
        private Driver_RAW_Table_Class RAW_Table_Info;
        /// <summary>
        /// Board and BIOS data, rebuilt on every Get_Bdr_Info call. It is null when the native call
        /// returns a zero pointer or throws, and later steps check for that before using the model
        /// name or adding a BIOS item.
        /// </summary>
        private MB_BDR_Info_Class BDR_INFO_Obj;
        /// <summary>
        /// Static, so it is shared by all instances and holds whatever the last query decided.
        /// GetExcptionAppInfo reads it rather than taking a parameter.
        /// </summary>
        private static PLATFORM m_CpuVendor = PLATFORM.UNKNOWN;
        /// <summary>
        /// Static and kept between queries. When LibInitial returns nonzero and no board info is
        /// available, this keeps its previous value; on the first call that value is MB_UNKNOWN.
        /// </summary>
        private static MBIdentify m_MbPlatformID = MBIdentify.MB_UNKNOWN;

        /// <summary>
        /// Holds the single descriptor built by Ini_MB_Update, which advertises mbupdate support
        /// with category and device ID 0.
        /// </summary>
        public List<Device_Capability_Desp> lstEventArgs { get; set; }

         public event GBT_Capability_Event_delegate device_Plug_Event;

        /// <summary>
        /// The only path by which query results reach the host; OnUIEvent raises it with a
        /// one-element list.
        /// </summary>
        public event GBT_Capability_Event_delegate UI_Event;

        public LanriNorControl()

        {
            // XAML components are created before Ini_MB_Update runs.
            InitializeComponent();
            Ini_MB_Update();
        }

        #region IDevice_Interface

        /// <summary>
        /// 偵測裝置通知，檢查是否為自己想要的裝置
        /// </summary>
        /// <param name="devInfo">回傳特殊需求需要的內容.</param>
        /// <param name="devpath">路徑</param>
        /// <returns>回傳該裝置是否為想要的裝置</returns>
        public bool CheckUSBDeviceOwner(out Device_Capability_Desp devInfo, string devpath)
        {
            // The out parameter must be assigned before any return. This control claims no USB
            // device, since it returns false for every path.
            devInfo = new Device_Capability_Desp();

            return false;
        }

        /// <summary>
        /// 找到裝置后，需要做那些同步時，GBB會呼叫此函數
        /// </summary>
        /// <param name="lsDevInfo"> The device info.</param>
        public void SyncDevice(List<Device_Sync_Info> lsDevInfo)
        {
        }

        /// <summary>
        /// The sync rgb.  
        /// </summary>
        /// <param name="uiColor"> The ui color.</param>
        public void SyncRGB(uint uiColor)
        {
        }

        #endregion IDevice_Interface

        #region IGBT_Usercontrol_Interface

        /// <summary>
        /// UI event通知
        /// </summary>
        /// <param name="DevInfo">通知內容</param>
        public void SyncUI(UI_Ini_Device_Args_Class DevInfo)
        {
            // Requests for any other function page are ignored.
            if (DevInfo.FunctionPage != Capability_Keys.mbupdate)
            {
                return;
            }

            // The Cap_Update value selects the action. Any value other than the three handled here
            // does nothing, including the "Update_List" value this control writes into its own
            // replies.
            if (DevInfo.Ext_Desp["Cap_Update"] == "Query")
            {
                // The disty path also contacts HTTP for newer driver data and reads its tables
                // from Lib\LanriNor\DrvData.
                gettingAllUpdatesList();
            }
            else if (DevInfo.Ext_Desp["Cap_Update"] == "QueryCKD")
            {
                // The non-disty path skips the HTTP refresh, reads its tables from DrvData beside
                // the executable, and tolerates missing board info.
                gettingAllUpdatesList(false);
            }
            else if (DevInfo.Ext_Desp["Cap_Update"] == "Ext")
            {
                Json_Fun.From_Json_String(DevInfo.Ext_Desp["Update_List"], typeof(List<UpdateItemInfo>));
            }
        }

        /// <summary>
        /// The get setting page.
        /// </summary>
        /// <returns>The <see cref="Page"/>.</returns>
        public Page Get_Setting_Page()
        {
            Page page_sp = new Page();
            return null;
        }

        public void UICulture(string CurrentUICulture)
        {
        }

        public void Message_handler(int message, IntPtr wParam, IntPtr lParam)
        {
        }
        #endregion IGBT_Usercontrol_Interface
        #region EventHandler

        protected void OnUIEvent(List<Device_Capability_Desp> newDeviceCapabilityDescriptions)
        {
            // The null-conditional call makes having no subscriber harmless. Handlers run
            // synchronously on the caller's thread, so a query started from Button_Click delivers
            // its result on the UI thread.
            this.UI_Event?.Invoke(newDeviceCapabilityDescriptions);
        }
        #endregion

        #region Private fun

        private void Ini_MB_Update()
        {
            try
            {
                // A fresh list replaces any earlier one, so it always holds exactly one descriptor
                // after a successful run.
                this.lstEventArgs = new List<Device_Capability_Desp>();
                var e = new Device_Capability_Desp();
                e.Device_Category_ID = 0;
                e.Device_ID = 0;
                e.Ext_Desp = new Dictionary<string, string>();
                // The capability key is stored as its integer value, matching how
                // gettingAllUpdatesList tags its replies.
                e.Support_Flag = (int)Capability_Keys.mbupdate;
                this.lstEventArgs.Add(e);
            }
            catch (Exception ex)
            {
                // A failure is only logged; lstEventArgs may then be empty.
                Log_Fun.Save_to_Log(nameof(Ini_MB_Update), ex.Message);
            }
        }

        /// <summary>
        /// The gettingALLUpdatesList.
        /// </summary>
        /// <param name="isDistyVersion">The isDistyVersion<see cref="bool"/>.</param>
        private string gettingAllUpdatesList(bool isDistyVersion = true)
        {
            // The returned string is always "driverlist", on success and on every early exit, so
            // callers learn nothing from it. A successful run is visible only as the UI_Event
            // raised at the end; every failure path returns without raising it.
            string szReslt = string.Empty;
            // Never changes. It is passed as the last argument for the second list, which becomes
            // Update_List_UpToDate in the reply.
            bool getFakeInfo = true;
            szReslt = "driverlist";
            var newDeviceCapabilityDescriptions = new List<Device_Capability_Desp>();
            Device_Capability_Desp newDev = null;
            List<UpdateItemInfo> lstUpdateItems = null;
            List<UpdateItemInfo> lstUpdateItemsUptoDate = null;
            newDeviceCapabilityDescriptions = new List<Device_Capability_Desp>();
            newDev = new Device_Capability_Desp();

            lstUpdateItems = new List<UpdateItemInfo>();
            lstUpdateItemsUptoDate = new List<UpdateItemInfo>();

            List<PackageInfo> packageInfo = new List<PackageInfo>();

            try
            {

                // The result picks how the platform is identified. A nonzero value means the ID is
                // derived from the BIOS model name, and zero means GetMbPlatformId() reads it
                // through the SMBus library.
                uint ret = InvkSMBCtrl.LibInitial();

                if (isDistyVersion)
                {
                    // Only the disty path refreshes over HTTP, and it does so before
                    // Get_Driver_Data loads the CSV tables further down.
                    Check_DrvData_From_Http();
                }

                // Board info must be read before platform resolution, because the model-name
                // branch below depends on it.
                Get_Bdr_Info(isDistyVersion);

                if (ret != 0)
                {
                    if (BDR_INFO_Obj != null) {
                        // For a model name that matches none of the known chipsets, the string
                        // overload throws NotSupportedException. The catch at the end of this try
                        // block logs it and returns without an event.
                        m_MbPlatformID = GetMbPlatformId(BDR_INFO_Obj.ModelName);
                    }
                }
                else
                {
                    m_MbPlatformID = GetMbPlatformId();
                }

                // With an unknown platform nothing is sent to the host; the query simply ends.
                if (m_MbPlatformID == MBIdentify.MB_UNKNOWN)
                {
                    Log_Fun.Save_to_Log("gettingALLUpdatesList", "Motherboard PlatformID is Unknown.");
                    return szReslt;
                }

                // This depends on the declared order of MBIdentify. Every ID from
                // MB_AMD_RAPHAEL_DDR5 upward counts as AMD, except
                // MB_INTEL_RAPTORLAKE_ZSERIES_DDR5_WHITEBOX. Inserting or reordering enum members
                // moves boards across this line.
                if (((int)m_MbPlatformID >= (int)MBIdentify.MB_AMD_RAPHAEL_DDR5) && (m_MbPlatformID != MBIdentify.MB_INTEL_RAPTORLAKE_ZSERIES_DDR5_WHITEBOX))
                    m_CpuVendor = PLATFORM.AMD;
                else
                    m_CpuVendor = PLATFORM.INTEL;

                // Vendor and platform ID decide which package CSV is read; see Get_PackageInfo.
                Get_PackageInfo(m_CpuVendor, m_MbPlatformID, ref packageInfo);

                // The flag matters only on the first successful enumeration, because a cached
                // device list is never re-read.
                Get_Device_List(isDistyVersion);

                Get_Driver_Data(isDistyVersion);

                // The two paths differ in their requirements. Non-disty needs only the PCI list
                // and packages, so board info may be null here; the later uses of BDR_INFO_Obj are
                // guarded.
                if (!isDistyVersion)
                {
                    if (Pci_Info_Object == null)
                    {
                        Log_Fun.Save_to_Log("gettingALLUpdatesList", "Pci_Info_Object or BDR_INFO_Obj is EMPTY.");
                        return szReslt;
                    }

                    if ((packageInfo == null) || (packageInfo.Count == 0))
                    {
                        Log_Fun.Save_to_Log("gettingALLUpdatesList", "packageInfo is EMPTY.");
                        return szReslt;
                    }
                }
                else
                {
                    if ((Pci_Info_Object == null) || (BDR_INFO_Obj == null))
                    {
                        Log_Fun.Save_to_Log("gettingALLUpdatesList", "Pci_Info_Object or BDR_INFO_Obj is EMPTY.");
                        return szReslt;
                    }
                    if ((packageInfo == null) || (packageInfo.Count == 0))
                    {
                        Log_Fun.Save_to_Log("gettingALLUpdatesList", "packageInfo is EMPTY.");
                        return szReslt;
                    }
                }

                // Both lists come from the same inputs, and differ only in the final flag: false
                // for Update_List and true for Update_List_UpToDate.
                lstUpdateItems = RAW_Table_Info.Get_Update_List(Pci_Info_Object, packageInfo, false);
                lstUpdateItemsUptoDate = RAW_Table_Info.Get_Update_List(Pci_Info_Object, packageInfo, getFakeInfo);

                if (BDR_INFO_Obj != null)
                {
                    // A BIOS item is considered only when board info exists, and it is added to
                    // each list with the same flag that list was built with.
                    RAW_Table_Info.Get_Bois_Update_Item(BDR_INFO_Obj.ModelName, BDR_INFO_Obj.BiosPartNumber, BDR_INFO_Obj.BiosVersion, ref lstUpdateItems, false);
                    RAW_Table_Info.Get_Bois_Update_Item(BDR_INFO_Obj.ModelName, BDR_INFO_Obj.BiosPartNumber, BDR_INFO_Obj.BiosVersion, ref lstUpdateItemsUptoDate, getFakeInfo);
                }

                // The first call may overwrite RegistryKeyPath and RegistryKeyName on shared
                // packageInfo entries (the IT8689 and dongle cases). The second call therefore
                // starts from those modified entries.
                GetExcptionAppInfo(packageInfo, Pci_Info_Object, ref lstUpdateItems, isDistyVersion);
                GetExcptionAppInfo(packageInfo, Pci_Info_Object, ref lstUpdateItemsUptoDate, isDistyVersion, getFakeInfo);
            }
            catch (Exception ex)
            {
                // Any exception in the steps above, including NotSupportedException from the
                // model-name lookup or a null RAW_Table_Info, ends the query here without a reply.
                Log_Fun.Save_to_Log("MBUpdate gettingALLUpdatesList exception", ex.Message);
                return szReslt;
            }

            // The reply descriptor uses the same capability key and category as the one advertised
            // in lstEventArgs.
            newDev.Support_Flag = (int)Capability_Keys.mbupdate;
            newDev.Device_Category_ID = 0;
            // Device_ID separates the two query kinds in the reply: 0 for QueryCKD (non-disty) and
            // 1 for Query (disty).
            if (!isDistyVersion)
            {
                newDev.Device_ID = 0;
            }
            else
            {
                newDev.Device_ID = 1;
            }

            if (BDR_INFO_Obj == null)
            {
                // Without board info the model name is sent as an empty string, not null.
                newDev.Device_Desp_Name = "";
            }
            else
            {
                newDev.Device_Desp_Name = BDR_INFO_Obj.ModelName;
            }

            newDev.Ext_Desp = new Dictionary<string, string>();
            // Marks the descriptor as a result. SyncUI does not act on this value, so a reply
            // passed back into it is ignored.
            newDev.Ext_Desp.Add("Cap_Update", "Update_List");
            string szJson = string.Empty;

            // Each list is serialized with its explicit type, matching the type SyncUI uses when
            // parsing an "Ext" request.
            szJson = Json_Fun.Get_Json_String(lstUpdateItems, typeof(List<UpdateItemInfo>));
            newDev.Ext_Desp.Add("Update_List", szJson);

            szJson = string.Empty;
            szJson = Json_Fun.Get_Json_String(lstUpdateItemsUptoDate, typeof(List<UpdateItemInfo>));
            newDev.Ext_Desp.Add("Update_List_UpToDate", szJson);

            newDeviceCapabilityDescriptions.Add(newDev);
            // The one-element list is handed to UI_Event subscribers synchronously.
            OnUIEvent(newDeviceCapabilityDescriptions);
            return szReslt;
        }

        /// <summary>
        /// Reads DrvDataVer from the 64-bit HKLM view, whatever the process bitness. CreateSubKey
        /// opens the key for writing and creates it when missing, so a caller without write access
        /// to HKLM gets an exception here. That exception is caught, and the method returns an
        /// empty string.
        /// </summary>
        private string Get_DrvDataVer_From_Registry()
        {
            string ver = string.Empty;

            try
            {
                RegistryKey localKey_software_in = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);

                RegistryKey subKey_software_in = localKey_software_in.CreateSubKey(@"SOFTWARE\Norrano\Control Center");
                var rlt = subKey_software_in.GetValue("DrvDataVer");
                // A missing value gives null, which is normalized, like an empty value, to an
                // empty string.
                ver = rlt?.ToString();
                if (string.IsNullOrEmpty(ver))
                    ver = string.Empty;
            }
            catch (Exception e)
            {
                ver = string.Empty;
                Log_Fun.Save_to_Log("Get_DrvData_From_Registry get exception: ", e.Message);
            }

            return ver;
        }

        /// <summary>
        /// Refuses null or empty versions and returns false for them. It returns true only after
        /// SetValue completes; the version is stored as a string value beside the one the getter
        /// reads.
        /// </summary>
        private bool Set_DrvDataVer_to_Registry(string szVersion)
        {
            bool bRet = false;

            if (string.IsNullOrEmpty(szVersion))
                return bRet;

            try
            {
                RegistryKey localKey_software_in = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);

                RegistryKey subKey_software_in = localKey_software_in.CreateSubKey(@"SOFTWARE\Norrano\Control Center");
                subKey_software_in.SetValue("DrvDataVer", szVersion);

                bRet = true;
            }
            catch (Exception e)
            {
                Log_Fun.Save_to_Log("Set_DrvData_From_Registry get exception: ", e.Message);
            }

            return bRet;
        }

        private void Check_DrvData_From_Http()
        {
            // Compares the locally recorded driver-data version with the remote one, and stores
            // the remote version only when the HTTP call reports success and supplies a non-empty
            // version.
            string szLocalVer = string.Empty;
            string szRemoteVer = string.Empty;

            szLocalVer = Get_DrvDataVer_From_Registry();
            // With nothing stored yet, this fixed version string is what gets sent to the HTTP
            // check.
            if (string.IsNullOrEmpty(szLocalVer))
                szLocalVer = "22090101";

            try
            {
                if (RAW_Table_Info == null)
                {
                    RAW_Table_Info = new Driver_RAW_Table_Class();
                }

                // szRemoteVer is filled by reference. When the call returns false, the registry is
                // left unchanged even if a version came back.
                if (RAW_Table_Info.Get_Driver_Data_from_Http(szLocalVer, ref szRemoteVer))
                {
                    if (!string.IsNullOrEmpty(szRemoteVer))
                    {
                        Set_DrvDataVer_to_Registry(szRemoteVer);
                    }
                }
            }
            catch (Exception ex)
            {
                // Dropping the table object here is harmless to the load step, because
                // Get_Driver_Data recreates it when it is null.
                RAW_Table_Info = null;
                Log_Fun.Save_to_Log("Get_Driver_Data get exception: ", ex.Message);
            }
        }

        private void Get_Driver_Data(MBIdentify mbPlatformID)
        {
            string DrvData_Path = string.Empty;
            string Driver_Data_Path = string.Empty;

            DrvData_Path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Lib\LanriNor\DrvData\");

            try
            {
                if (RAW_Table_Info == null)
                {
                    RAW_Table_Info = new Driver_RAW_Table_Class();
                }

                RAW_Table_Info.DriverDesp_RAW = Driver_Fun.Get_Driver_info(DrvData_Path + @"DriverDesp.csv");
                RAW_Table_Info.DriverTable_RAW = Driver_Fun.Get_Driver_info(DrvData_Path + @"DriverTable.csv");
                RAW_Table_Info.IDtoDriver_RAW = Driver_Fun.Get_Driver_info(DrvData_Path + @"IDtoDriver.csv");
                RAW_Table_Info.PCITable_RAW = Driver_Fun.Get_Driver_info(DrvData_Path + @"PCITable.csv");
            }
            catch (Exception ex)
            {
                RAW_Table_Info = null;
                Log_Fun.Save_to_Log("Get_Driver_Data get exception: ", ex.Message);
            }

        }

        /// <summary>
        /// Loads the four CSV tables into RAW_Table_Info, replacing any tables from an earlier
        /// query, so each query works from freshly read files.
        /// </summary>
        private void Get_Driver_Data(bool isDistyVersion)
        {
            string DrvData_Path = string.Empty;
            string Driver_Data_Path = string.Empty;

            if (!isDistyVersion)
            {
                // The non-disty tables come from DrvData beside the executable, and the disty
                // tables from Lib\LanriNor\DrvData. The trailing backslash is needed because the
                // file names are concatenated onto this path.
                DrvData_Path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"DrvData\");
            }
            else
            {
                DrvData_Path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Lib\LanriNor\DrvData\");
            }

            try
            {
                if (RAW_Table_Info == null)
                {
                    RAW_Table_Info = new Driver_RAW_Table_Class();
                }

                // Each table is read by concatenating a fixed file name onto the folder path; one
                // missing or unreadable file aborts all four.
                RAW_Table_Info.DriverDesp_RAW = Driver_Fun.Get_Driver_info(DrvData_Path + @"DriverDesp.csv");
                RAW_Table_Info.DriverTable_RAW = Driver_Fun.Get_Driver_info(DrvData_Path + @"DriverTable.csv");
                RAW_Table_Info.IDtoDriver_RAW = Driver_Fun.Get_Driver_info(DrvData_Path + @"IDtoDriver.csv");
                RAW_Table_Info.PCITable_RAW = Driver_Fun.Get_Driver_info(DrvData_Path + @"PCITable.csv");
            }
            catch (Exception ex)
            {
                // A failure discards the whole object rather than leaving a partly loaded set of
                // tables.
                RAW_Table_Info = null;
                Log_Fun.Save_to_Log("Get_Driver_Data get exception: ", ex.Message);
            }

        }

        /// <summary>
        /// Reads the board ID through the SMBus library unless initialisation is marked as failed.
        /// The raw number is cast straight to MBIdentify, so a value with no named member passes
        /// through. The vendor test in gettingAllUpdatesList then classifies it purely by its
        /// number.
        /// </summary>
        public static MBIdentify GetMbPlatformId()
        {
            MBIdentify id = MBIdentify.MB_UNKNOWN;

            if (InvkSMBCtrl.uInitialed != (int)SMBResult.SMBUS_DEVICE_FAILED)
            {
                id = (MBIdentify)(InvkSMBCtrl.GetMBId());
            }
            return id;
        }

        /// <summary>
        /// Matching is by substring, tested in order. For example "Z790 SELTEVIA" gives
        /// MB_INTEL_RAPTORLAKE_DDR5, and "B650M DS3H" gives MB_AMD_RAPHAEL_DDR5. A name containing
        /// "B650" without "M" matches nothing. This overload never returns MB_UNKNOWN.
        /// </summary>
        public static MBIdentify GetMbPlatformId(string szMbModelName)
        {
            // String.IndexOf(string) is case-sensitive, so for example "z790" in lower case
            // matches no branch.
            MBIdentify id = MBIdentify.MB_UNKNOWN;

            if ((szMbModelName.IndexOf("Z790") >= 0) || (szMbModelName.IndexOf("B760") >= 0))
            {
                id = MBIdentify.MB_INTEL_RAPTORLAKE_DDR5;
            } else if ((szMbModelName.IndexOf("Z690") >= 0) || (szMbModelName.IndexOf("B660") >= 0) || (szMbModelName.IndexOf("H610") >= 0))
            {
                id = MBIdentify.MB_INTEL_ALDERLAKE_DDR4;
            } else if ((szMbModelName.IndexOf("X670") >= 0) || (szMbModelName.IndexOf("B650M") >= 0) || (szMbModelName.IndexOf("A620") >= 0))
            {
                id = MBIdentify.MB_AMD_RAPHAEL_DDR5;
            }

            if (id == MBIdentify.MB_UNKNOWN)
            {
                // The throw reaches gettingAllUpdatesList's catch block, which logs it and ends
                // the query.
                throw (new NotSupportedException());
            }
            return id;
        }

        /// <summary>
        /// Enumerates PCI devices through the native BDR_Fun, which takes a 256-byte buffer whose
        /// first Int32 receives the number of devices. It then walks that many PCI_Device
        /// structures, starting at the returned pointer and following each node's Perv pointer.
        /// </summary>
        private void Get_Device_List(bool bIsDistyVersion)
        {
            try
            {
                if (Pci_Info_Object == null)
                {
                    IntPtr counter = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
                    // The count slot is zeroed first so it reads 0 if the native side writes
                    // nothing, and the loop below then adds no devices.
                    System.Runtime.InteropServices.Marshal.WriteInt32(counter, 0);

                    Pci_Info_Object = new List<PCI_Device_Info>();
                    int iType = (int)BIOS_INFO_TYPES.BDR_INFO_NONE;
                    int PCIStructLength = 0;

                    // The length argument passed in is 0; the real count comes back through the
                    // buffer, not through this variable.
                    IntPtr BDR_list = Driver_Lib.BDR_Fun(iType, counter, PCIStructLength, bIsDistyVersion);

                    PCIStructLength = System.Runtime.InteropServices.Marshal.ReadInt32(counter);

                    // Only the count was needed from this buffer, so it is freed before the
                    // structures are read.
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(counter);   //Clear data
                    counter = IntPtr.Zero;

                    for (int i = 0; i < PCIStructLength; i++)
                    {
                        // Each structure is copied into managed memory and wrapped in
                        // PCI_Device_Info, so the list does not depend on the native pointers
                        // after this loop.
                        PCI_Device obj_tmp = (PCI_Device)System.Runtime.InteropServices.Marshal.PtrToStructure(BDR_list, typeof(PCI_Device));
                        PCI_Device_Info obj_tmp_info = new PCI_Device_Info(obj_tmp);
                        Pci_Info_Object.Add(obj_tmp_info);
                        if (obj_tmp.Perv != IntPtr.Zero)
                        {
                            BDR_list = obj_tmp.Perv;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Nulling the list forces a fresh enumeration on the next query, because the list
                // is only fetched while null.
                Pci_Info_Object = null;
                Log_Fun.Save_to_Log("Get_Device_List get exception: ", ex.Message);
            }

        }

        private void Get_Bdr_Info(bool isDistyVersion = false)
        {
            // Reads board and BIOS identification through the native BDR_Fun. A fresh
            // MB_BDR_Info_Class replaces the old one before the call, so data from an earlier read
            // never survives a failed one.
            IntPtr bdr_info = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            int Type = (int)BIOS_INFO_TYPES.BDR_INFO_BDR;
            int PCIStructLength = 0;
            string str = string.Empty;

            try
            {
                BDR_INFO_Obj = new MB_BDR_Info_Class();

                IntPtr p = Driver_Lib.BDR_Fun(Type, bdr_info, PCIStructLength, isDistyVersion);
                if (p != IntPtr.Zero)
                {
                    BDRStruct obj_Tmp = (BDRStruct)System.Runtime.InteropServices.Marshal.PtrToStructure(p, typeof(BDRStruct));

                    // The two-argument PtrToStringAnsi copies exactly the given number of
                    // characters: 8 for the part number and 5 for ProjectID. The model name and
                    // raw BIOS version are read up to their terminating null.
                    BDR_INFO_Obj.BiosPartNumber = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj_Tmp.BiosPartNumber, 8);

                    str = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj_Tmp.BiosVersion);
                    // Only the leading letters and digits of the BIOS version are kept; see
                    // RegexIsBiosVersion.
                    BDR_INFO_Obj.BiosVersion = RegexIsBiosVersion(str);

                    BDR_INFO_Obj.ModelName = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj_Tmp.ModelName);
                    BDR_INFO_Obj.ProjectID = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj_Tmp.ProjectID, 5);

                    Log_Fun.Save_to_Log("Get_Bdr_Info", BDR_INFO_Obj.BiosPartNumber + ":" + BDR_INFO_Obj.BiosVersion + ":" + BDR_INFO_Obj.ModelName + ":" + BDR_INFO_Obj.ProjectID);
                }
                else
                {
                    // A zero pointer means no board info. The null then makes
                    // gettingAllUpdatesList skip the BIOS item and send an empty model name.
                    BDR_INFO_Obj = null;
                }
            }
            catch (Exception ex)
            {
                BDR_INFO_Obj = null;
                Log_Fun.Save_to_Log("Get_Bdr_Info et exception:", ex.Message);
            }
        }

        /// <summary>
        /// No regular expression is involved: the method returns the longest prefix made of ASCII
        /// digits and letters. For example, "F12a.B" stops at index 4 and gives "F12a", ".F1" gives
        /// "", and an empty string gives "".
        /// </summary>
        private string RegexIsBiosVersion(string s)
        {
            int i = 0;
            string str = string.Empty;

            for (i = 0; i < s.Length; i++)
            {
                if (((s[i] < '0') || (s[i] > '9')) &&
                ((s[i] < 'a') || (s[i] > 'z')) &&
                ((s[i] < 'A') || (s[i] > 'Z')))
                {
                    break;
                }
            }
            return s.Substring(0, i);
        }

        /// <summary>
        /// Builds the package list from two CSVs in the folder of the assistant's default FilePath.
        /// The platform file is read first, then the shared Package.csv is appended. Any exception
        /// sets packageInfo to null, which gettingAllUpdatesList treats like an empty list.
        /// </summary>
        private void Get_PackageInfo(PLATFORM cpuPlatform, MBIdentify mbPlatformID, ref List<PackageInfo> packageInfo)
        {
            string package_path = string.Empty;

            PackageInfoAssistant package_info_assistant = new PackageInfoAssistant();
            List<PackageInfo> itemsPkg = new List<PackageInfo>();

            try
            {
                string filename = string.Empty;
                string filepath = string.Empty;
                var fpath = package_info_assistant.FilePath;
                // The folder is everything before the last backslash. A default path without one
                // makes LastIndexOf return -1, and Substring then throws, so packageInfo becomes
                // null.
                var pos = fpath.LastIndexOf("\\");
                filepath = fpath.Substring(0, pos);

                if (cpuPlatform == PLATFORM.AMD)
                    filename = @"Package-AMD.csv";
                else
                {
                    // Any AMD board uses one file. Among Intel boards, these three Alder Lake IDs
                    // use the 600-series file, and every other Intel ID, including unnamed numeric
                    // ones, uses the 700-series file.
                    if ((mbPlatformID == MBIdentify.MB_INTEL_ALDERLAKE_DDR4) ||
                        (mbPlatformID == MBIdentify.MB_INTEL_ALDERLAKE_DDR5_WHITEBOX) ||
                        (mbPlatformID == MBIdentify.MB_INTEL_ALDERLAKE_W680))
                        filename = @"Package-Intel-600.csv";
                    else
                        filename = @"Package-Intel-700.csv";
                }

                package_path = Path.Combine(filepath, filename);
                package_info_assistant.FilePath = package_path;

                // A missing file is only logged; Read is still called, and whatever it does with a
                // missing path decides the outcome.
                if (!File.Exists(package_info_assistant.FilePath))
                {
                    Log_Fun.Save_to_Log("Package info is NOT Exist, the path:", package_info_assistant.FilePath);
                }

                package_info_assistant.Read(ref itemsPkg);

                // Entries are copied into new objects carrying just these six properties. This
                // replaces the caller's list, including the empty list it passed in.
                packageInfo = itemsPkg.Select(s => new PackageInfo
                {
                    DriverID = s.DriverID,
                    DisplayName = s.DisplayName,
                    PackageType = s.PackageType,
                    RegistryKeyView = s.RegistryKeyView,
                    RegistryKeyPath = s.RegistryKeyPath,
                    RegistryKeyName = s.RegistryKeyName
                }).ToList();

                itemsPkg = new List<PackageInfo>();
                filename = @"Package.csv";
                package_path = Path.Combine(filepath, filename);
                package_info_assistant.FilePath = package_path;

                if (!File.Exists(package_info_assistant.FilePath))
                {
                    Log_Fun.Save_to_Log("Package info is NOT Exist, the path:", package_info_assistant.FilePath);
                }

                package_info_assistant.Read(ref itemsPkg);

                // Shared entries are appended as read, after the platform-specific ones, so the
                // platform entries come first in the list.
                foreach (PackageInfo everyPkg in itemsPkg) {
                    packageInfo.Add(everyPkg);
                }
            }
            catch (Exception ex)
            {
                packageInfo = null;
                Log_Fun.Save_to_Log("Get_PackageInfo", ex.Message);
            }
        }

        /// <summary>
        /// Appends exception-type update items to lstUpdateItems, examining only packages whose
        /// PackageType is not exception. In non-disty mode only the RAIDXpert2 entry can qualify;
        /// in disty mode the switch decides. Each qualifying package is looked up by registry,
        /// tagged UpdateType.exception, and added.
        /// </summary>
        private void GetExcptionAppInfo(List<PackageInfo> packageInfos, List<PCI_Device_Info> HW_Devices, ref List<UpdateItemInfo> lstUpdateItems, bool isDistyFlag = true, bool isGetFakeInfoFlag = false)
        {
            bool bRet = false;
            UpdateItemInfo exBDriverItemInfo = new UpdateItemInfo();
            PLATFORM platformSeries = PLATFORM.UNKNOWN;
            string szVersion = string.Empty;
            string szFwCode = string.Empty;

            IteDevFw iteDevObj = null;
            iteDevObj = new IteDevFw(isDistyFlag);

            if (packageInfos == null)
            {
                return;
            }

            // The static vendor set by gettingAllUpdatesList is used, so this must run after the
            // vendor has been decided.
            platformSeries = m_CpuVendor;

            foreach (PackageInfo packageInfo in packageInfos)
            {
                // The flag is reset for every package, so one entry's result never carries over to
                // the next.
                bRet = false;
                if (packageInfo.PackageType != PackageTypes.exception)
                {
                    szFwCode = string.Empty;
                    if (!isDistyFlag)
                    {
                        if (packageInfo.DriverID == (int)ExceptionDriverID.ITE_RAIDXpert2_SATAController)
                        {
                            bRet = RAW_Table_Info.Check_RAIDXpert_List(HW_Devices);
                        }
                    }
                    else
                    {
                        switch ((ExceptionDriverID)packageInfo.DriverID)
                        {
                            case ExceptionDriverID.SVS_Mystic_Light:
                            // These two IDs qualify unconditionally in disty mode.
                            case ExceptionDriverID.autorun:
                                {
                                    bRet = true;
                                    break;
                                }
                            case ExceptionDriverID.ITE_RAIDXpert2_SATAController:
                                {
                                    bRet = RAW_Table_Info.Check_RAIDXpert_List(HW_Devices);
                                    break;
                                }
                            case ExceptionDriverID.Realtek_Lan_Diagnostic_Utility:
                                {
                                    bRet = RAW_Table_Info.Check_RealtekLan_List(HW_Devices);
                                    break;
                                }
                            case ExceptionDriverID.Feature_Tool_HistroyRecord:
                                {
                                    IntPtr bdr_info = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
                                    int Type = (int)BIOS_INFO_TYPES.BDR_INFO_PID;
                                    int PCIStructLength = 0;

                                    // The entry qualifies when the native BDR_INFO_PID query
                                    // returns a non-zero pointer; the returned data itself is not
                                    // read.
                                    IntPtr p = Driver_Lib.BDR_Fun(Type, bdr_info, PCIStructLength, isDistyFlag);
                                    if (p != IntPtr.Zero)
                                    {
                                        bRet = true;
                                    }
                                    break;
                                }
                            case ExceptionDriverID.Desktop_Recovery:
                                {
                                    // Desktop_Recovery is offered only on AMD boards.
                                    if (platformSeries == PLATFORM.AMD)
                                    {
                                        bRet = true;
                                    }
                                    break;
                                }
                            case ExceptionDriverID.DirectX_9_June_2010:
                                {
                                    // Evaluation short-circuits, so CheckXTUSupport is only called
                                    // on Intel boards.
                                    if ((platformSeries == PLATFORM.INTEL) && (RAW_Table_Info.CheckXTUSupport()))
                                    {
                                        bRet = true;
                                    }
                                    break;
                                }

                            // it8689 lan eeprom update start
                            case ExceptionDriverID.SMICEnable_IT8689FN_1:
                            case ExceptionDriverID.SMICEnable_IT8689FN_2:
                            case ExceptionDriverID.SMICEnable_IT8689FN_3:
                            case ExceptionDriverID.SMICEnable_IT8689FN_4:
                            case ExceptionDriverID.SMICEnable_IT8689FN_5:
                            case ExceptionDriverID.SMICEnable_IT8689FN_6:
                            case ExceptionDriverID.SMICEnable_IT8689FN_7:
                            case ExceptionDriverID.SMICEnable_IT8689FN_8:
                            case ExceptionDriverID.SMICEnable_IT8689FN_9:
                            case ExceptionDriverID.SMICEnable_IT8689FN_10:
                                {
                                    // The firmware code is chosen from the driver ID, and
                                    // GetDevIte5701FwUpdateInfo reports the matching version by
                                    // reference. On success the code and version overwrite the
                                    // package's registry fields. The registry lookup below, and
                                    // the second pass for the up-to-date list, then see those
                                    // values.
                                    if (iteDevObj != null)
                                    {
                                        szFwCode = iteDevObj.GetFwCodebyDriverId((ExceptionDriverID)packageInfo.DriverID);
                                    }

                                    bRet = iteDevObj.GetDevIte5701FwUpdateInfo(szFwCode, ref szVersion);
                                    if (bRet)
                                    {
                                        packageInfo.RegistryKeyPath = szFwCode;
                                        packageInfo.RegistryKeyName = szVersion;
                                        Log_Fun.Save_to_Log("ExDrv_FW_Update_5701 szFwCode:", szFwCode + "szFwVersion:" + szVersion);
                                    }
                                    break;
                                }
                            case ExceptionDriverID.SMICEnable_IT8689FN_Dual_1:
                            case ExceptionDriverID.SMICEnable_IT8689FN_Dual_2:
                            case ExceptionDriverID.SMICEnable_IT8689FN_Dual_3:
                            case ExceptionDriverID.SMICEnable_IT8689FN_Dual_4:
                                {
                                    // Same flow as the single-port cases, but the availability
                                    // check goes through GetDevIte5702FwUpdateInfo.
                                    if (iteDevObj != null)
                                    {
                                        szFwCode = iteDevObj.GetFwCodebyDriverId((ExceptionDriverID)packageInfo.DriverID);
                                    }

                                    bRet = iteDevObj.GetDevIte5702FwUpdateInfo(szFwCode, ref szVersion);
                                    if (bRet)
                                    {
                                        packageInfo.RegistryKeyPath = szFwCode;
                                        packageInfo.RegistryKeyName = szVersion;
                                        Log_Fun.Save_to_Log("ExDrv_FW_Update_5702 szFwCode:", szFwCode + "szFwVersion:" + szVersion);
                                    }
                                    break;
                                }
                            case ExceptionDriverID.FWUpdate_Dongle:
                                {
                                    // The dongle needs no firmware code, so RegistryKeyPath is
                                    // cleared and only the version is stored.
                                    bRet = iteDevObj.GetDevIteDongleFwUpdateInfo(ref szVersion);
                                    if (bRet)
                                    {
                                        packageInfo.RegistryKeyPath = "";
                                        packageInfo.RegistryKeyName = szVersion;
                                        Log_Fun.Save_to_Log("ExDrv_Dongle_FW_Update_5702 szFwVersion:", szVersion);
                                    }
                                    break;

                                }
                            default:
                                {
                                    // Any other driver ID never qualifies in disty mode.
                                    bRet = false;
                                    break;
                                }
                        }
                    }

                    if (bRet)
                    {
                        // The lookup is keyed on the package's driver ID and registry fields, with
                        // the fake flag passed through unchanged. A null result adds nothing.
                        exBDriverItemInfo = RAW_Table_Info.Get_Update_Special_List_By_Registry(packageInfo.DriverID, packageInfo, isGetFakeInfoFlag);
                        if (exBDriverItemInfo != null)
                        {
                            exBDriverItemInfo.ItemType = UpdateType.exception;
                            if (packageInfo.DriverID == (int)ExceptionDriverID.SVS_Mystic_Light)
                            {
                                // SVS_Mystic_Light goes to the front of the list; every other
                                // exception item is appended at the end.
                                lstUpdateItems.Insert(0, exBDriverItemInfo);
                            }
                            else
                            {
                                lstUpdateItems.Add(exBDriverItemInfo);
                            }
                        }
                    }
                }
            }
        }

        #endregion Private fun

        /// <summary>
        /// The Button_Click.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="RoutedEventArgs"/>.</param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The button's Uid selects the action. 0 sends a "Query" request through SyncUI,
            // exactly as the host would, and 1 only re-reads board info with the non-disty flag. A
            // non-numeric Uid or any other number is ignored.
            int btnId;

            // The cast throws InvalidCastException if the handler is attached to something other
            // than a Button.
            if (int.TryParse(((Button)sender).Uid, out btnId))
            {
                switch (btnId)
                {
                    case 0:
                        {
                            var Ext_Desp = new UI_Ini_Device_Args_Class();
                            Ext_Desp.FunctionPage = Capability_Keys.mbupdate;
                            Ext_Desp.Ext_Desp = new Dictionary<string, string>();
                            Ext_Desp.Ext_Desp.Add("Cap_Update", "Query");
                            SyncUI(Ext_Desp);
                            break;
                        }
                    case 1:
                        {
                            Get_Bdr_Info();
                            break;
                        }
                    default:
                        break;
                }
            }
        }
    }
}
