/*
 * Binds entry points in the three native modules named by the constants below and defines two
 * tables of mode codes. All the calls use Cdecl and report status as an int, except one that
 * returns bool. Each module is loaded on the first call into any of its functions, so a missing
 * file fails only when that call is made.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Norrano.ULightingEffects.Devices.ENE
{
    /// <summary>
    /// Shares 80, 81 and 255 with EneLedNewMode, but the lower codes differ: 5 is Wave here and
    /// eneRainbow there, and double flash is 6 here but 254 there. A mode number therefore has to
    /// come from the table that the receiving call expects.
    /// </summary>
    internal enum EneLedMode
    {
        OFF = 0,
        Still = 1,
        Breath = 2,
        Flash = 3,
        Auto = 4,
        Wave = 5,
        DoubleFlash = 6,

        SELTEVIA_RAINBOW = 80,
        SELTEVIA_COLD_RAINBOW = 81,

        Unspecified = 255
    }

    internal enum EneLedNewMode
    {
        eneOFF = 0,
        eneStatic = 1,
        eneBreathing = 2,
        eneFlash = 3,
        eneColorCycle = 4,
        eneRainbow = 5,
        eneBreathingRainbow = 6,
        eneComet = 7,
        eneCometRainbow = 8,
        eneMovingFlash = 9,
        eneMovingFlashRainbow = 10,
        eneWave = 11,
        eneGlowingYoyo = 12,
        eneStarryNight = 13,

        SELTEVIA_RAINBOW = 80,
        SELTEVIA_COLD_RAINBOW = 81,

        eneDoubleFlash = 254,
        Unspecified = 255
    }

    [SuppressUnmanagedCodeSecurity]
    public static class EneNativeMethods
    {
        [NonSerialized]
        public const string DDRModuleName = "AACDDR_Lib.dll";

        [NonSerialized]
        public const string SSDModuleName = "AACSSD_Lib.dll";

        [NonSerialized]
        public const string PCIeSSDModuleName = "AACPCIeSSD_Lib.dll";

        [DllImport(DDRModuleName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AACDDR_Fun(int Fun_Sel);

        [DllImport(DDRModuleName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AACDDR_SetMode(int Mode_Sel, int R, int G, int B, int SP, int Br);

        /// <summary>
        /// colorArrayPtr is a raw pointer, so the caller fills and owns the memory, which must stay
        /// valid until the call returns.
        /// </summary>
        [DllImport(DDRModuleName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AACDDR_SetSingleMode(int Mode_Sel, int dimmIdx, nint colorArrayPtr, int SP, int Br);

        /// <summary>
        /// Both counts are passed by reference, so the native code writes its results straight into
        /// the caller's variables.
        /// </summary>
        [DllImport(DDRModuleName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AACDDR_GetLedCapability(ref int iDimmCount, ref int iLedCount);

        [DllImport(DDRModuleName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AACDDR_Synchronize();

        /// <summary>
        /// For an [Out] StringBuilder, the marshaller allocates a native buffer sized from the
        /// builder's capacity and copies the ANSI text back, so each builder needs enough capacity
        /// before the call.
        /// </summary>
        [DllImport(DDRModuleName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetFwId(
            [Out] System.Text.StringBuilder CtmId,
            [Out] System.Text.StringBuilder ChipId,
            [Out] System.Text.StringBuilder LedId
        );

        [DllImport(SSDModuleName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AAC_SSD_Fun(int Fun_Sel);

        [DllImport(SSDModuleName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AAC_SSD_SetMode(int Mode_Sel, int R, int G, int B, int SP, int Br);

        [DllImport(PCIeSSDModuleName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AAC_PCIeSSD_Fun(int Fun_Sel);

        [DllImport(PCIeSSDModuleName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AAC_PCIeSSD_SetMode(int Mode_Sel, int R, int G, int B, int SP, int Br);

        [DllImport(PCIeSSDModuleName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MiscellaneousDeviceCheck(int deviceId);

        [DllImport(PCIeSSDModuleName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AAC_PCIeSSD_SetDeviceMode(int Device_Sel, int Mode_Sel, int R, int G, int B, int SP, int Br);

        /// <summary>
        /// A bool return is marshalled by default as a 4-byte Win32 BOOL, and any nonzero value
        /// becomes true.
        /// </summary>
        [DllImport(PCIeSSDModuleName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool AAC_PCIeSSD_GetArrayListIndex(ref int order1, ref int order2, ref int order3);
    }
}
