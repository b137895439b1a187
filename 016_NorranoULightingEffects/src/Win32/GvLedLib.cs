/*
 * Declares the structures and P/Invoke entry points for the native GvLedLib.dll LED library. Each
 * import binds an exact exported name with the Cdecl calling convention and returns a UInt32
 * status from the library. The configuration structs are laid out sequentially and passed by value
 * or by reference, so their field order and types must stay matched to the native definitions.
 */
namespace Norrano.ULightingEffects.Win32
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>  
    /// 点灯效果
    /// </summary>  
    public struct GVLED_KCFG{
        public int nType;                       //点灯效果类型
        public int nSpeed;                      //速度
        public int nBright;                     //亮度
        public int nStartWay;                   //亮的顺序
        public int nTimes;                      //切换频率
        public int nWidth;                      // reserved
        public int nAngle;                      // reserved
        /// <summary>
        /// In a marshaled struct, a C# bool is sent as a 4-byte Win32 BOOL by default.
        /// </summary>
        public bool bOn;                        //是否打开
        public int nCount;                      //颜色个数
        /// <summary>
        /// ByValArray embeds exactly ten 32-bit colours inline in the struct, so clrList must be
        /// allocated, as the constructor does; default(GVLED_KCFG) leaves it null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10, ArraySubType = UnmanagedType.U4)]
        public UInt32[] clrList;               //颜色值

        /// <summary>
        /// Sets the defaults: speed 1, nTimes 5, two colours, light off and every colour slot zero.
        /// </summary>
        public GVLED_KCFG(int mode) {
            this.nType = 0;
            this.nSpeed = 1;
            this.nBright = 0;
            this.nStartWay = 0;
            this.nTimes = 5;
            this.nWidth = 0;
            this.nAngle = 0;
            bOn = false;
            nCount = 2;
            clrList = new UInt32[10];
        }
    };
    public struct GVLED_CFG_V1{
        /* config parameter */
        public int nType;           // mode, basic mode is "GVLED_MODE_STATIC"
        public int nSpeed;         // speed 1-10 or No Speed required
        public uint dwTime1;       // ON (triggered) time (ms) or Breath GAP time
        public uint dwTime2;      // OFF (echoed) time (ms) or Breath Rise/Down time
        public uint dwTime3;      // debounce time (ms) for Breath TIME3 time
        public int nMinBright;     // mini brightness, 0 ~ 100
        public int nMaxBright;     // max brightness, 0 ~ 100
        public uint dwColor;       // LED color in BGR order 
        public int nAngle;         // reserved
        public int nOn;            // Generic Light on
        public int nSync;			// Sync All Lighting
        /// <summary>
        /// These defaults are not taken from the parameters: speed 0, minimum brightness 0, nOn 1
        /// and nSync 1.
        /// </summary>
        public GVLED_CFG_V1(int mode, uint time1, uint time2, uint time3, int maxBrig, uint color){
            this.nType = mode;
            this.nSpeed = 0;
            this.dwTime1 = time1;
            this.dwTime2 = time2;
            this.dwTime3 = time3;
            this.nMinBright = 0;
            this.nMaxBright = maxBrig;
            this.dwColor = color;
            this.nAngle = 0;
            this.nOn = 1;
            this.nSync = 1;
        }
    };

    /// <summary>  
    /// SDK版本号
    /// </summary>  
    public struct GVLEDSDK_VER{
        public int MajorVer;
        public int MinroVer;
        /// <summary>
        /// Pairs a major and a minor number, such as those GvLedGetVersion returns through its two
        /// ref arguments; no import here takes this struct.
        /// </summary>
        public GVLEDSDK_VER(int _majVer, int _minVer) {
            MajorVer = _majVer;
            MinroVer = _minVer;
        }
    };

    public class InvkGvLedApi
    {
        /// <summary>
        /// Not referenced by the DllImport attributes, which repeat the library name as a literal,
        /// so renaming the DLL means changing each attribute.
        /// </summary>
        private const string ModuleName = "GvLedLib.dll";

        //初始化控制器
        [DllImport("GvLedLib.dll", EntryPoint = "dllexp_GvLedInitial",
            ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvLedInitial(ref int iDeviceCount, IntPtr iDeviceIdArray, int iSyncMBLed);

        /// <summary>
        /// The int array is passed as a pointer to its first element, so the caller must allocate
        /// it large enough for the IDs. iDeviceCount is passed by reference, so the library can
        /// both read and update it.
        /// </summary>
        [DllImport("GvLedLib.dll", EntryPoint = "dllexp_GvLedGetDevicies",
            ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvLedGetDevicies(ref int iDeviceCount, int[] iDeviceIdArray);

        [DllImport("GvLedLib.dll", EntryPoint = "dllexp_GvLedGetVersion",
            ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvLedGetVersion(ref int iMajorVersion, ref int iMinorVersion);
        /// <summary>
        /// config is passed by reference, so the library fills the caller's struct in place.
        /// </summary>
        [DllImport("GvLedLib.dll", EntryPoint = "dllexp_GvLedGet",
            ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvLedGet(int nIndex, ref GVLED_CFG_V1 config);
        /// <summary>
        /// Set and Save each receive a copy of config by value, so any changes the library makes to
        /// it are not seen by the caller.
        /// </summary>
        [DllImport("GvLedLib.dll", EntryPoint = "dllexp_GvLedSet",
            ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvLedSet(int nIndex, GVLED_CFG_V1 config);
        [DllImport("GvLedLib.dll", EntryPoint = "dllexp_GvLedSave",
            ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvLedSave(int nIndex, GVLED_CFG_V1 config);
        /// <summary>
        /// The byte array is the caller's buffer for the name, and the caller chooses its size.
        /// </summary>
        [DllImport("GvLedLib.dll", EntryPoint = "dllexp_GvLedGetVgaModelName",
            ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvLedGetVgaModelName(byte[] modeName);
        //KeyboarLed
        [DllImport("GvLedLib.dll", EntryPoint = "dllexp_GvKKBLedSet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvKKBLedSet(int nIndex, IntPtr bKbStatus, GVLED_KCFG config);
        /// <summary>
        /// Real-time control of keyboard LEDs by device index; GvKKBRealTimeLedMapping takes a scan
        /// line and an array of 32-bit mapping values.
        /// </summary>
        [DllImport("GvLedLib.dll", EntryPoint = "dllexp_GvKKBRealTimeLedStart", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvKKBRealTimeLedStart(int nIndex);
        [DllImport("GvLedLib.dll", EntryPoint = "dllexp_GvKKBRealTimeLedStop", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvKKBRealTimeLedStop(int nIndex);
        [DllImport("GvLedLib.dll", EntryPoint = "dllexp_GvKKBRealTimeLedMapping", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GvKKBRealTimeLedMapping(int nIndex, int nScanLine, UInt32[] dwLedMapping);
    }
}
