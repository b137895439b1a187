/*
 * Declares the native side of the lighting library: byte-packed structs, the P/Invoke entry points
 * in InvkGvLedApi, and the DEVICE_ID and LED_TYPE enums. Each struct's field order and fixed array
 * sizes set the memory layout the native functions read. The config classes fill these structs,
 * and the per-family API classes pass them by value to the Set or Apply calls. Because every
 * struct uses Pack = 1 with sequential layout, reordering fields or changing a SizeConst changes
 * the bytes the library receives.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using static System.Net.Mime.MediaTypeNames;

#nullable disable
namespace BelveLio;

/// <summary>
/// Three fixed-width ANSI text fields of 200, 64 and 64 bytes, laid end to end for 328 bytes in
/// all. A longer string is cut to fit its field.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct LogoCfg
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
    public string szLogoUri;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
    public string szLogoGuid;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
    public string szLogoVersion;
}

/// <summary>
/// Keyboard struct of 608 bytes: ten ints (40 bytes), then ten uint colours (40) and 132 int key
/// values (528). The two arrays are declared after the constructor but still follow nCount, because
/// sequential layout uses declaration order.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct GVLED_KCFG2
{
    public int nType;
    public int nBright;
    public int nSpeed;
    public int nGlobalClr;
    public int nOn;
    public int nStartWay;
    public int nTimes;
    public int nWidth;
    public int nAngle;
    public int nCount;
    /// <summary>
    /// Starts with the lighting on, one colour whose first entry is 16711680 (0xFF0000), and zeroed
    /// keys. Kb_Cfg.ToCfg overwrites most of these fields afterwards.
    /// </summary>
    public GVLED_KCFG2(int _mode, int _brig, int _sp, int _global_flag)
    {
        nType = _mode;
        nBright = _brig;
        nSpeed = _sp;
        nGlobalClr = _global_flag;
        nOn = 1;
        nStartWay = 0;
        nTimes = 0;
        nWidth = 0;
        nAngle = 0;
        nCount = 1;
        clrArray = new uint[10] { 16711680u, 0u, 0u, 0u, 0u, 0u, 0u, 0u, 0u, 0u };
        iEachKeyArr = new int[132];
        Array.Clear(iEachKeyArr, 0, iEachKeyArr.Length);
    }

    /// <summary>
    /// ByValArray places SizeConst elements inline in the struct rather than a pointer to them.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public uint[] clrArray;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 132)]
    public int[] iEachKeyArr;
}
/// <summary>
/// Shared by the mouse (M5/M4) and case calls: five 4-byte fields followed by 23 key values, 112
/// bytes in all.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct GVLED_M5CFG
{
    public int nBright;
    public int nSpeed;
    public uint uColor;
    public int nType;
    public int nGlobalClr;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 23)]
    public int[] iEachKeyArr;
}
/// <summary>
/// Seven 4-byte fields, 28 bytes in all. It is used by the single-colour, mouse and VGA V1 calls.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct GVLED_CFG_V1
{
    public int nMinBright;
    public int nMaxBright;
    public int nSpeed;
    public int nOn;
    public int nType;
    public uint dwColor;
    public int nSync;
}

/// <summary>
/// 124 bytes: seven 4-byte fields followed by three fan arrays of eight colours each.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct GVLED_COMM_CFG
{
    public int nType;
    public int nSpeed;
    public int nBright;
    public int nClrIndex;
    public int nMixCtrl;
    public int nAreaMask;
    public uint lGlobalClr;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public uint[] lFan1Clr;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public uint[] lFan2Clr;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public uint[] lFan3Clr;
    /// <summary>
    /// Each fan array starts as eight zeros; Vga_Cfg.ToComm fills them afterwards.
    /// </summary>
    public GVLED_COMM_CFG(
      int nType,
      int nSpeed,
      int nBright,
      int nClrIndex,
      int nMixCtrl,
      int nAreaMask,
      uint lGlobalClr,
      uint dwSrcClr1,
      uint dwDstClr1,
      uint dwLeftClr1)
    {
        this.nType = nType;
        this.nSpeed = nSpeed;
        this.nBright = nBright;
        this.nClrIndex = nClrIndex;
        this.nMixCtrl = nMixCtrl;
        this.nAreaMask = nAreaMask;
        this.lGlobalClr = lGlobalClr;
        lFan1Clr = new uint[8];
        lFan2Clr = new uint[8];
        lFan3Clr = new uint[8];
    }
}
/// <summary>
/// 132 bytes: nine 4-byte fields followed by a 24-colour array.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct GVLED_VCFG_N20
{
    public int nType;
    public int nSpeed;
    public int nBright;
    public int nClrIndex;
    public int nMixCtrl;
    public uint lGlobalClr;
    public uint lSrcClr;
    public uint lFan2Clr;
    public uint lFan3Clr;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
    public uint[] lFan1Clr;
    /// <summary>
    /// dwSrcClr1, dwDstClr1 and dwLeftClr1 are stored in lSrcClr, lFan2Clr and lFan3Clr. The colour
    /// array starts as 24 zeros.
    /// </summary>
    public GVLED_VCFG_N20(
      int nType,
      int nSpeed,
      int nBright,
      int nClrIndex,
      int nMixCtrl,
      uint lGlobalClr,
      uint dwSrcClr1,
      uint dwDstClr1,
      uint dwLeftClr1)
    {
        this.nType = nType;
        this.nSpeed = nSpeed;
        this.nBright = nBright;
        this.nClrIndex = nClrIndex;
        this.nMixCtrl = nMixCtrl;
        this.lGlobalClr = lGlobalClr;
        lSrcClr = dwSrcClr1;
        lFan2Clr = dwDstClr1;
        lFan3Clr = dwLeftClr1;
        lFan1Clr = new uint[24];
    }
}
/// <summary>
/// Per-area config of 56 bytes: six ints followed by eight colours. It is embedded six times in
/// VCFG_N30_LED_CFG and also sent alone for panel areas.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]

public struct GVLED_N30_CFG
{
    public int nType;
    public int nSpeed;
    public int nBright;
    public int nDirection;
    public int nClrIndex;
    public int nClrCount;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public uint[] lClrArr;
    public GVLED_N30_CFG(
      int nType,
      int nSpeed,
      int nBright,
      int nDirection,
      int nClrIndex,
      int nClrCount)
    {
        this.nType = nType;
        this.nSpeed = nSpeed;
        this.nBright = nBright;
        this.nDirection = nDirection;
        this.nClrIndex = nClrIndex;
        this.nClrCount = nClrCount;
        lClrArr = new uint[8];
    }
}
/// <summary>
/// 64 bytes: seven 4-byte fields and the global-colour flag, followed by eight colours.
/// Vga_Cfg.ToN30WO fills it.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]

public struct GVLED_N30WATER_CFG
{
    public int nType;
    public int nSpeed;
    public int nBright;
    public int nArea;
    public int nDirection;
    public int nClrIndex;
    public uint lGlobalClr;
    public int nGlobalClr;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public uint[] lFan1Clr;
    /// <summary>
    /// Area, direction and colour index start at 0, and the eight colours at zero.
    /// </summary>
    public GVLED_N30WATER_CFG(int nType, int nSpeed, int nBright, uint lGlobalClr, int nGlobalClr)
    {
        this.nType = nType;
        this.nSpeed = nSpeed;
        this.nBright = nBright;
        nArea = 0;
        nDirection = 0;
        nClrIndex = 0;
        this.lGlobalClr = lGlobalClr;
        this.nGlobalClr = nGlobalClr;
        lFan1Clr = new uint[8];
    }
}
/// <summary>
/// The nested structs are laid out inline one after another, giving 4 + 6 × 56 = 340 bytes.
/// VgaLedApi.ToCfg fills the six slots from its config entries 0 to 5.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]

public struct VCFG_N30_LED_CFG
{
    public int nAllControl;
    public GVLED_N30_CFG AllCfg;
    public GVLED_N30_CFG Front1Cfg;
    public GVLED_N30_CFG Front2Cfg;
    public GVLED_N30_CFG Front3Cfg;
    public GVLED_N30_CFG SideCfg;
    public GVLED_N30_CFG BackCfg;
}

/// <summary>
/// A block of 616 uint values, 2464 bytes, marshalled inline.
/// </summary>
internal struct EachKeyPack
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 616)]
    public uint[] keys;
}

/// <summary>
/// P/Invoke declarations for the native GvLedApi library, which is loaded on the first call made.
/// Arrays marked [In, Out] are copied back after the call, ref parameters receive output values,
/// and structs marked [In] are passed by value.
/// </summary>
internal class InvkGvLedApi
{
    [DllImport("GvLedApi")]
    public static extern uint GvLedInitial(ref int DeviceNum, int[] DeviceArry, int uHIDVersion);
    /// <summary>
    /// Called by LedApi.Init. DeviceNum receives the device count, and DeviceArry must be large
    /// enough to hold that many ids.
    /// </summary>
    [DllImport("GvLedApi")]
    public static extern uint GvLedInitial2(
        ref int DeviceNum,
        int[] DeviceArry,
        int uHIDVersion,
        int bFuzzyMatch);

    [DllImport("GvLedApi")]
    public static extern uint GvLedInitial3(
        ref int DeviceNum,
        int[] DeviceArry,
        int uHIDVersion,
        int bFuzzyMatch,
        uint mcu_num);

    [DllImport("GvLedApi")]
    public static extern uint GvD50Elite_GetMcNumber(ref int nDeviceId, int nFanMaxNum);

    [DllImport("GvLedApi")]
    public static extern uint GvD50Elite_GetFanNumber(int nDeviceId, int nMcIndex, ref int nFanNum);

    [DllImport("GvLedApi")]
    public static extern uint GvD50Elite_GetFanStatus(
        int nDeviceId,
        int nMcIndex,
        int nFanIndex,
        ref int nStatus);

    [DllImport("GvLedApi")]
    public static extern uint GvD50Elite_GetFanType(
        int nDeviceId,
        int nMcIndex,
        int nFanIndex,
        ref int nType);

    [DllImport("GvLedApi")]
    public static extern uint GvD50Elite_GetFanId(
        int nDeviceId,
        int nMcIndex,
        ref int nFanId,
        int nFanIndex);

    [DllImport("GvLedApi")]
    public static extern uint GvD50Elite_GetFanFwVersion(int nDeviceId, int nMcIndex, ref uint uFwVer);

    [DllImport("GvLedApi")]
    public static extern uint GvD50Elite_GetFanHwVersion(int nDeviceId, int nMcIndex, ref uint uHwVer);

    [DllImport("GvLedApi")]
    public static extern uint GvD50Elite_GetCurrentClamp(
        int nDeviceId,
        int nMcIndex,
        ref GVLED_CURRENT_RES pRes);

    [DllImport("GvLedApi")]
    public static extern uint GvInitial_UsbName(int nDevId, byte[] szUsbName, int nMaxNameLen);

    [DllImport("GvLedApi")]
    public static extern uint GvM5GetConfigEachKeys_v5(
        int nDevId,
        [In, Out] int[] iEachKey,
        int nMaxCnt);

    [DllImport("GvLedApi")]
    public static extern uint GvM5LedSet_v5(int nDevId, [In] int[] iEachKey, int nMaxCnt);

    [DllImport("GvLedApi")]
    public static extern uint GvKeBoardGetConfig(
        int DeviceId,
        [In, Out] GVLED_KCFG2[] KBCfg,
        [In, Out] int[] property,
        [In, Out] int[] support,
        [In, Out] int[] version);

    [DllImport("GvLedApi")]
    public static extern uint GvLedApply_ex([In] int DeviceId, [In] GVLED_CFG_V1 lcfg);

    [DllImport("GvLedApi")]
    public static extern uint GvM5LedSet(int nDevId, [In] GVLED_M5CFG M5Cfg);

    [DllImport("GvLedApi")]
    public static extern uint GvM5LedApply(int nDevId, [In] GVLED_M5CFG M5Cfg);

    [DllImport("GvLedApi")]
    public static extern uint GvM5GetConfigEachKeys(int nDevId, [In, Out] int[] iEachKey);

    [DllImport("GvLedApi")]
    public static extern uint GvLedSave(int DeviceId, [In] GVLED_CFG_V1 lcfg);

    [DllImport("GvLedApi")]
    public static extern uint GvCommLedSet(int DeviceId, [In] GVLED_COMM_CFG LedCfg);

    [DllImport("GvLedApi")]
    public static extern uint GvCommLedApply(int DeviceId, [In] GVLED_COMM_CFG LedCfg);

    [DllImport("GvLedApi")]
    public static extern uint GvVGAN20LedSet(int DeviceId, [In] GVLED_VCFG_N20 LedCfg);

    [DllImport("GvLedApi")]
    public static extern uint GvVGAN20LedApply(int DeviceId, [In] GVLED_VCFG_N20 LedCfg);

    [DllImport("GvLedApi")]
    public static extern uint GvN30WATERLedSet(int DeviceId, [In] GVLED_N30WATER_CFG LedCfg);

    [DllImport("GvLedApi")]
    public static extern uint GvN30WATERLedApply(int DeviceId, [In] GVLED_N30WATER_CFG LedCfg);

    [DllImport("GvLedApi")]
    public static extern uint GvN30WATERControlled(int DeviceId, int nWaterControlled);

    [DllImport("GvLedApi")]
    public static extern uint GvN307SelteviaLedSet(int DeviceId, [In] GVLED_N30WATER_CFG LedCfg);

    [DllImport("GvLedApi")]
    public static extern uint GvN307SelteviaLedApply(int DeviceId, [In] GVLED_N30WATER_CFG LedCfg);

    [DllImport("GvLedApi")]
    public static extern uint GvLedGetConfig(
        int DeviceId,
        [In, Out] GVLED_CFG_V1[] Cfg,
        int nCfgNum);

    [DllImport("GvLedApi")]
    public static extern uint GvKKBLedSet(int DevId, [In] GVLED_KCFG2 KBCfg);

    [DllImport("GvLedApi")]
    public static extern uint GvKKBLedApply(int DevId, [In] GVLED_KCFG2 KBCfg);

    [DllImport("GvLedApi")]
    public static extern uint GvVGAN30LedSet(int DeviceId, [In] VCFG_N30_LED_CFG LedCfg);

    /// <summary>
    /// Takes only the device id. VgaLedApi.Save calls it right after Set has sent GvVGAN30LedSet.
    /// </summary>
    [DllImport("GvLedApi")]
    public static extern uint GvVGAN30LedApply(int DeviceId);

    /// <summary>
    /// area packs two values: VgaLedApi puts a panel number in the low bits and mode + 1 from bit 4
    /// upward.
    /// </summary>
    [DllImport("GvLedApi")]
    public static extern uint GvVGAN30PanelAreaSet(
        int DeviceId,
        int area,
        [In] GVLED_N30_CFG LedCfg,
        uint dwLeftColor);

    [DllImport("GvLedApi")]
    public static extern uint GvAC700GLedSet(int DeviceId, [In] GVLED_M5CFG LedCfg);

    [DllImport("GvLedApi")]
    public static extern uint GvAC700GLedApply(int DeviceId, [In] GVLED_M5CFG LedCfg);

    [DllImport("GvLedApi")]
    public static extern uint GvAC700GSetLedSideSource(int DevId, int nSource);

    [DllImport("GvLedApi")]
    public static extern uint GvAC700GGetLedSideSource(int DevId, ref int nSource);

    [DllImport("GvLedApi")]
    public static extern uint GvAC700GCheckMBLed(int DevId, ref int lpFlag);

    [DllImport("GvLedApi")]
    public static extern uint GvAC700GSetLedSource(int DevId, int nSource);

    [DllImport("GvLedApi")]
    public static extern uint GvAC700GGetLedSource(int DevId, ref int nSource);

    /// <summary>
    /// Of the entry points declared here, only GvSetRealTimeColor returns no status code.
    /// </summary>
    [DllImport("GvLedApi")]
    public static extern void GvSetRealTimeColor(int DevId, uint uARGB);

    /// <summary>
    /// The four model-name calls write into a caller-supplied buffer. VgaLedApi passes 200 bytes
    /// and picks the call from bits 8 to 11 of the device id.
    /// </summary>
    [DllImport("GvLedApi")]
    public static extern uint GvLedGetVgaModelName([Out] byte[] szModelName);

    [DllImport("GvLedApi")]
    public static extern uint GvLedGetVgaModelNameCard2([Out] byte[] szModelName);

    [DllImport("GvLedApi")]
    public static extern uint GvLedGetVgaModelNameCard3([Out] byte[] szModelName);

    [DllImport("GvLedApi")]
    public static extern uint GvLedGetVgaModelNameCard4([Out] byte[] szModelName);
}

/// <summary>
/// Six bytes, one per field.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
internal struct GVLED_MAC_INFO
{
    public byte iMacVal0;
    public byte iMacVal1;
    public byte iMacVal2;
    public byte iMacVal3;
    public byte iMacVal4;
    public byte iMacVal5;
}

/// <summary>
/// 10 bytes with Pack = 1: a count followed by three ushort values, filled through
/// GvD50Elite_GetCurrentClamp.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
internal struct GVLED_CURRENT_RES
{
    public int nCurrCount;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public ushort[] usCurrValues;
}

/// <summary>
/// Each value equals the USB product id it stands for, so casting a member to int gives the id
/// passed to the native calls.
/// </summary>
public enum DEVICE_ID
{
    K_XK700_104 = 31257,
    K_XK700_105 = 31258,
    K_XK700_109 = 31275,
    K_K7_104 = 31276,
    K_K7_105 = 31277,
    K_K7_106 = 31278,
    K_XK700_106 = 31274,
    K_K1_104 = 31306,
    K_K1_105 = 31307,
    K_K9_104 = 31285,
    M_XM300 = 31251,
    M_M3 = 31272,
    M_M5 = 31286,
    M_M2 = 31296,
    M_M4 = 31295,
    X_1070IXEB = 31271,
    X_1080IXEB = 31292,
    X_XTC700 = 31267,
    X_XC300W = 31265,
    X_XC700W = 31266,
    X_XH300 = 31268,
    X_H5 = 31284,
    X_AC300W = 31280,
    X_AC300W_LITE = 31293,
    X_GAMINGBOX = 31294,
    X_ATC700 = 31273,
    X_P7 = 31282,
    X_AMP900 = 31304,
    X_208TIXEB = 31305,
    X_AC700G = 31308,
    X_ATC800 = 31298,
    X_AIO = 31302,
    X_AIOV2 = 31309,
    X_AIO_NO_LED = 31310,
    X_AIO_NO_LED_V2 = 31311,
    X_P1200W = 31312,
}
/// <summary>
/// The families GetDeviceType sorts PIDs into. UNKNOWN is 0, the default value, and GetDeviceType
/// never produces POWER or NODE.
/// </summary>
internal enum LED_TYPE
{
    UNKNOWN,
    KEYBOARD,
    MOUSE,
    SINGLE,
    VGA,
    POWER,
    CASE,
    COOLER,
    NODE,
}
