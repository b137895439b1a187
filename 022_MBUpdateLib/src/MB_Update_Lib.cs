/*
 * Declares native-layout structs and P/Invoke entry points for a native board library and the
 * kernel32 INI-file API, plus integer enums used as column positions and ids in driver tables.
 * Get_Driver_info turns a comma-separated file into rows of string cells. PCI_Device_Info and
 * IteDevFw_Info copy native structs into managed objects. IteDevFw shares one static FwUpdate
 * across all its instances to query firmware models and versions, and maps exception driver ids to
 * firmware codes. Http_Network wraps static HTTP calls from HTTP_LIB.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Norrano.DeviceDriver;
using HTTP_LIB;
using System.Management;
using System.IO;
using McuFwUpdate;

namespace MB_Update_Lib
{
    #region structures

    /// <summary>
    /// Sequential layout must match the native struct field for field. Next and Perv are raw
    /// pointers that PCI_Device_Info does not follow, so reaching other entries is left to the
    /// caller.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct PCI_Device
    {
        public int DevID;
        public int SubID;
        public int RevID;
        public IntPtr Source_ID;
        public IntPtr PCI_ver;
        public IntPtr Next;
        public IntPtr Perv;
    }


    /// <summary>
    /// With sequential layout and CharSet.Ansi, the bool field marshals as a 4-byte Win32 BOOL and
    /// each string field as a pointer to an ANSI string, so the native side must use those sizes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct Ite_Device_FW
    {
        public bool bIsExist;
        public string szFwCode;
        public string szVersion;
    }


    /// <summary>
    /// Each field is a pointer to a native character buffer, not inline text. A caller must convert
    /// each pointer itself, for example with Marshal.PtrToStringAnsi.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BDRStruct
    {
        public IntPtr BiosPartNumber; //[33];
        public IntPtr BiosVersion; //[32];
        public IntPtr ProjectID; //[33];
        public IntPtr ModelName; //[274];
    };


    #endregion



    /// <summary>
    /// No member sets an explicit value after the first, so members run from 0 to 5 and can be cast
    /// to int to pick a cell position.
    /// </summary>
    public enum PCITable_Index_enum
    {
        //PCI table index
        szPCIInfo = 0,
        VendorDeviceID,
        ispeccase,
        SubSystemID,
        Item,
        Num,
    }

    /// <summary>
    /// Members count up from Num = 0 without gaps, so W1064 is 22. Inserting a member in the middle
    /// shifts every later position.
    /// </summary>
    public enum DriverTable_Index_num
    {
        //Driver table index
        Num = 0,
        Item,
        Driver_Desp_Num,
        Driver_Path,
        Driver_Exe_File,
        Driver_Ver,
        Driver_Option,
        Driver_Run_Flag,
        Win1164,
        WinME,
        Win2K,
        WinXP,
        WinNT,
        Current_Ver,
        XP64,
        Visat,
        Vista64,
        W7,
        W764,
        W8,
        W864,
        W10,
        W1064
    };

    /// <summary>
    /// Uses the same gap-free scheme as DriverTable_Index_num, but the members after WinNT come in
    /// a different order here. For example, XP64 is 7 here and 14 in the driver table, so the two
    /// enums cannot be mixed.
    /// </summary>
    public enum IDtoDriver_Index_enum
    {
        //ID to driver table index
        Num = 0,
        ID_num,
        Driver_Num,
        Win1164,
        WinME,
        Win2K,
        WinXP,
        WinNT,
        XP64,
        Vista,
        Vista64,
        W7,
        W764,
        W8,
        W864,
        W10,
        W1064
    };

    public enum DriverDesp_Index_enum
    {
        Num = 0,
        Driver_Desp,
        Driver_Tip
    };





    /// <summary>
    /// Check_Unknow = -1 makes the implicit members start at 0, so Check_Easysaver is 7. Value 8
    /// has no name, and the explicit values resume at 9. Search_REG_Key and Check_REG_Key sit far
    /// outside that range.
    /// </summary>
    public enum DriverVer_Index_enum
    {
        Check_Unknow = -1,
        Check_PCI_Device = 0,
        Check_INF,
        Check_IAA,
        Check_Enable_S3_USB_Path,
        Check_Intel_VGA_Driver,
        Check_GEST,
        Check_UltraTPM,
        Check_Easysaver,
        Check_DES2 = 9,         //Change from 7 to 9 is for GUI page array index
        Check_Smart6 = 10,      //Change from 8 to 10 is for GUI page array index
        Check_XHD = 11,          //Change from 9 to 11 is for GUI page array index

        Search_REG_Key = 98,
        Check_REG_Key = 99
    };

    /// <summary>
    /// Several names share one value, so casting an int such as 672 gives a value both names
    /// compare equal to. Enum.ToString on a shared value may return either name, so compare numeric
    /// values rather than names.
    /// </summary>
    public enum ExceptionDriverID
    {
        ExDrv_Unknow = 0,
        ExDrv_Norton = 378,
        ExDrv_Dragon = 661,
        ExDrv_CfosSpeed = 670,
        ExDrv_RaidXpert = 672,
        ExDrv_SmartBackup = 673,
        ExDrv_RyzenMaster = 676,
        ExDrv_XTU = 677,
        ExDrv_FW_Update_5701_1 = 1680,
        ExDrv_Dongle_FW_Update_5702 = 1681,
        ExDrv_FW_Update_5701_2 = 1682,
        ExDrv_FW_Update_5701_3 = 1683,
        ExDrv_FW_Update_5701_4 = 1684,
        ExDrv_FW_Update_5702_1 = 1685,
        ExDrv_FW_Update_5702_2 = 1686,
        ExDrv_FW_Update_5701_5 = 1687,
        ExDrv_FW_Update_5701_6 = 1688,
        ExDrv_FW_Update_5701_7 = 1689,
        ExDrv_FW_Update_5701_8 = 1690,
        ExDrv_FW_Update_5701_9 = 1691,
        ExDrv_FW_Update_5701_10 = 1692,
        ExDrv_FW_Update_5702_3 = 1693,
        ExDrv_FW_Update_5702_4 = 1694,

        // 012's names for the same packages.
        ITE_RAIDXpert2_SATAController = ExDrv_RaidXpert,
        DirectX_9_June_2010 = ExDrv_XTU,
        SMICEnable_IT8689FN_1 = ExDrv_FW_Update_5701_1,
        SMICEnable_IT8689FN_2 = ExDrv_FW_Update_5701_2,
        SMICEnable_IT8689FN_3 = ExDrv_FW_Update_5701_3,
        SMICEnable_IT8689FN_4 = ExDrv_FW_Update_5701_4,
        SMICEnable_IT8689FN_5 = ExDrv_FW_Update_5701_5,
        SMICEnable_IT8689FN_6 = ExDrv_FW_Update_5701_6,
        SMICEnable_IT8689FN_7 = ExDrv_FW_Update_5701_7,
        SMICEnable_IT8689FN_8 = ExDrv_FW_Update_5701_8,
        SMICEnable_IT8689FN_9 = ExDrv_FW_Update_5701_9,
        SMICEnable_IT8689FN_10 = ExDrv_FW_Update_5701_10,
        SMICEnable_IT8689FN_Dual_1 = ExDrv_FW_Update_5702_1,
        SMICEnable_IT8689FN_Dual_2 = ExDrv_FW_Update_5702_2,
        SMICEnable_IT8689FN_Dual_3 = ExDrv_FW_Update_5702_3,
        SMICEnable_IT8689FN_Dual_4 = ExDrv_FW_Update_5702_4,
        FWUpdate_Dongle = ExDrv_Dongle_FW_Update_5702,
        // No file gives these ids; the Package CSVs use these values.
        SVS_Mystic_Light = 1695,
        autorun = 1696,
        Realtek_Lan_Diagnostic_Utility = 1697,
        Feature_Tool_HistroyRecord = 1698,
        Desktop_Recovery = 1699,
    }

    //parse Driver_list
    public class Driver_Fun
    {
        /// <summary>
        /// Reads the whole file into memory, one array per line, with each line split on every
        /// comma. Quoted fields are not handled, so a comma inside a value adds a cell. An empty
        /// line gives a one-element array holding "", and rows may differ in length. A missing file
        /// throws from the StreamReader constructor.
        /// </summary>
        public static List<string[]> Get_Driver_info(string File_Path)
        {

            List<string[]> DriverList_1 = new List<string[]>();
            string tmp_string = "";

            StreamReader Driver_sr = new StreamReader(File_Path);
            while ((tmp_string = Driver_sr.ReadLine()) != null)
            {
                string[] CellList_1 = tmp_string.Split(',');
                DriverList_1.Add(CellList_1);

            }
            Driver_sr.Close();
            return DriverList_1;
        }
    }

    //PCI device
    public class PCI_Device_Info
    {
        public int DevID;
        public int SubID;
        public int RevID;
        public string Source_ID;
        public string PCI_ver;

        /// <summary>
        /// PtrToStringAnsi copies the text, so this object does not depend on the native memory
        /// afterwards. A zero pointer gives a null string.
        /// </summary>
        public PCI_Device_Info(PCI_Device Temp_info)
        {
            DevID = Temp_info.DevID;
            SubID = Temp_info.SubID;
            RevID = Temp_info.RevID;
            Source_ID = Marshal.PtrToStringAnsi(Temp_info.Source_ID);
            PCI_ver = Marshal.PtrToStringAnsi(Temp_info.PCI_ver);

        }
    }

    public class IteDevFw_Info
    {
        public bool bIsExist { get; set; }
        public string szFwCode { get; set; }
        public string szVersion { get; set; }

        public IteDevFw_Info()
        {
        }

        /// <summary>
        /// Copies the marshaled struct field by field. The parameterless constructor instead leaves
        /// the strings null unless an initializer sets them.
        /// </summary>
        public IteDevFw_Info(Ite_Device_FW Temp_info)
        {
            bIsExist = Temp_info.bIsExist;
            szFwCode = Temp_info.szFwCode;
            szVersion = Temp_info.szVersion;
        }
    }

    public class MB_BDR_Info_Class
    {
        public string BiosPartNumber ;
        public string BiosVersion;
        public string ProjectID;
        public string ModelName;
    }

    /// <summary>
    /// BDR_Fun's FunSel: NONE lists the PCI devices, BDR reads the BIOS data, PID asks for the project id.
    /// </summary>
    public enum BIOS_INFO_TYPES
    {
        BDR_INFO_NONE = 0,
        BDR_INFO_BDR = 1,
        BDR_INFO_PID = 2,
    }

    // GBT_MB_Lib.dll BDR_Fun function set
    public class Driver_Lib
    {
        [DllImport("GBT_MB_Lib.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.SysInt)]
        public static extern IntPtr BDR_Fun([MarshalAs(UnmanagedType.I4)] int FunSel, [MarshalAs(UnmanagedType.SysInt)] IntPtr Fun_str, [MarshalAs(UnmanagedType.I4)] int Byte_Size, [MarshalAs(UnmanagedType.Bool)] bool bIsDistyFlag);
    }

    //Ini file
    public class Tool_Fun
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileInt(string section, string key, int def, string filePath);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool WritePrivateProfileString(string section, string key, string val, string filePath);
    }

    public class IteDevFw
    {
        #region Member variables

        private IteDevFw_Info dev_5701_info = new IteDevFw_Info()
        {
            bIsExist = false,
            szFwCode = string.Empty,
            szVersion = string.Empty
        };

        private IteDevFw_Info dev_5702_info = new IteDevFw_Info();

        /// <summary>
        /// Static, so every IteDevFw instance and CreateInstance share one FwUpdate object.
        /// </summary>
        private static FwUpdate m_instance;


        #endregion

        /// <summary>
        /// Creates and initialises the shared instance only when the flag is true and no instance
        /// exists yet. If CreateInstance ran first, Initial is never called here, because
        /// m_instance is already set.
        /// </summary>
        public IteDevFw(bool bIsDistyFlag)
        {
            if (m_instance == null)
            {
                if (bIsDistyFlag)
                {
                    m_instance = new FwUpdate();
                    m_instance.Initial();
                }
            }
        }

        /// <summary>
        /// Returns the shared instance, creating it without calling Initial when it is missing.
        /// </summary>
        public static FwUpdate CreateInstance()
        {
            if (m_instance == null)
            {
                m_instance = new FwUpdate();
            }

            return m_instance;
        }

        /// <summary>
        /// Returns true and writes szFwVersion only when the shared instance exists, the dongle
        /// query succeeds and the reported version is non-empty. Otherwise szFwVersion keeps the
        /// caller's value.
        /// </summary>
        public bool GetDevIteDongleFwUpdateInfo(ref string szFwVersion)
        {
            bool result = false;
            string szTemp = string.Empty;

            if (m_instance != null)
            {
                if (m_instance.IsDongle5702Existed(ref szTemp) &&
                    !string.IsNullOrEmpty(szTemp))
                {
                    result = true;
                    szFwVersion = szTemp;

                }
            }

            return result;
        }

        /// <summary>
        /// Compares the expected code with the model the device reports, ignoring case. For
        /// example, "0x0E000301" matches a reported "0x0e000301". szFwCode must be non-null
        /// whenever the device is present, since ToUpper is called on it. On any mismatch or
        /// absence, the method returns false and szFwVersion is left unchanged.
        /// </summary>
        public bool GetDevIte5701FwUpdateInfo(string szFwCode, ref string szFwVersion)
        {
            bool result = false;
            string szVersion = string.Empty;
            string szModel = string.Empty;

            if (m_instance != null)
            {
                if (m_instance.Is5701Existed(ref szModel, ref szVersion))
                {
                    string szUpper_tab = szFwCode.ToUpper();
                    string szUpper_dev = szModel.ToUpper();

                    if (szUpper_tab == szUpper_dev)
                    {
                        result = true;
                        szFwVersion = szVersion;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Works like the 5701 lookup but queries Is5702Existed, so it pairs with the codes
        /// GetFwCodebyDriverId returns for the 5702 ids.
        /// </summary>
        public bool GetDevIte5702FwUpdateInfo(string szFwCode, ref string szFwVersion)
        {
            bool result = false;
            string szVersion = string.Empty;
            string szModel = string.Empty;

            if (m_instance != null)
            {
                if (m_instance.Is5702Existed(ref szModel, ref szVersion))
                {
                    string szUpper_tab = szFwCode.ToUpper();
                    string szUpper_dev = szModel.ToUpper();

                    if (szUpper_tab == szUpper_dev)
                    {
                        result = true;
                        szFwVersion = szVersion;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Maps each firmware id to the code string the Get...FwUpdateInfo methods compare against.
        /// For example, ExDrv_FW_Update_5701_3 (1683) gives "0x0e000301". Alias names reach the
        /// same case because they share values. Ids not listed, including the dongle id 1681, give
        /// string.Empty.
        /// </summary>
        public string GetFwCodebyDriverId(ExceptionDriverID iDriverid)
        {
            string szRet = string.Empty;
            switch (iDriverid)
            {
                case ExceptionDriverID.ExDrv_FW_Update_5701_1:
                    szRet = "0x07000301";
                    break;
                case ExceptionDriverID.ExDrv_FW_Update_5701_2:
                    szRet = "0x06000301";
                    break;
                case ExceptionDriverID.ExDrv_FW_Update_5701_3:
                    szRet = "0x0e000301";
                    break;
                case ExceptionDriverID.ExDrv_FW_Update_5701_4:
                    szRet = "0x08000301";
                    break;
                case ExceptionDriverID.ExDrv_FW_Update_5701_5:
                    szRet = "0x0b000301";
                    break;
                case ExceptionDriverID.ExDrv_FW_Update_5701_6:
                    szRet = "0x0a000301";
                    break;
                case ExceptionDriverID.ExDrv_FW_Update_5701_7:
                    szRet = "0x0c000301";
                    break;
                case ExceptionDriverID.ExDrv_FW_Update_5701_8:
                    szRet = "0x09000301";
                    break;
                case ExceptionDriverID.ExDrv_FW_Update_5701_9:
                    szRet = "0x10000301";
                    break;
                case ExceptionDriverID.ExDrv_FW_Update_5701_10:
                    szRet = "0x11000301";
                    break;

                case ExceptionDriverID.ExDrv_FW_Update_5702_1:
                    szRet = "0x0c000201";
                    break;
                case ExceptionDriverID.ExDrv_FW_Update_5702_2:
                    szRet = "0x05000201";
                    break;
                case ExceptionDriverID.ExDrv_FW_Update_5702_3:
                    szRet = "0x0f000201";
                    break;
                case ExceptionDriverID.ExDrv_FW_Update_5702_4:
                    szRet = "0x0d000201";
                    break;
            }
            return szRet;
        }
    }

    public class Http_Network
    {
        /// <summary>
        /// Stays null until Ini_DL_Obj runs. The other two methods call static members and do not
        /// need it.
        /// </summary>
        public HTTP_DL_LIB DL_Object;

        /// <summary>
        /// Returns the result code from the header request and passes the header text back through
        /// mFHeader.
        /// </summary>
        public int Check_WEB_Exists(string URL, out string mFHeader)
        {
            int nResultCode = 0;
            HTTP_DL_LIB.Get_File_Header_VIA_HTTP(URL, out nResultCode, out mFHeader);
            return nResultCode;
        }

        /// <summary>
        /// Returns whatever the static request call returns.
        /// </summary>
        public int DL_FILE_Direct(string URL, string Tar_File)
        {

            return HTTP_DL_LIB.Get_File_By_HTTP_Request_2(URL, Tar_File);
        }

        public void Ini_DL_Obj()
        {
            // Binds both callbacks to the empty handlers below, so progress and completion reports
            // from this object are received and discarded.
            DL_Object = new HTTP_DL_LIB(new HTTP_DL_LIB.DLProgressChange(mDLProgressCallBack), new HTTP_DL_LIB.DLCompleted(mDLCompletedCallBack));
        }

        private void mDLProgressCallBack(HTTP_DL_LIB.DL_Status_str Status)
        {
        }

        private void mDLCompletedCallBack(HTTP_DL_LIB.DL_Status_str Status)
        {
        }
    }

}
