/*
 * Defines LED mode codes 0 to 10, with 255 as Unspecified, and StdCall bindings into one native
 * module, unlike the Cdecl imports used elsewhere. Only InitializeSMB returns a result; the effect
 * and command calls return void, so the caller cannot see whether they failed.
 */
using System;
using System.Security;

namespace Norrano.ULightingEffects.Devices.Galax.MemoryModule
{
    internal enum GalaxLedMode
    {
        OFF = 0,
        Static = 1,
        Breathing = 2,
        Flash = 3,
        DoubleFlash = 4,
        Rainbow = 5,
        Aurora = 6,
        Meteor = 7,
        Marquee = 8,
        Twinkling = 9,
        ColorCycle = 10,

        Unspecified = 255
    }

    [SuppressUnmanagedCodeSecurity]
    public static class GalaxNativeMethods
    {
        [NonSerialized]
        public const string ModuleName = "MsIo32_Galax.dll";

        /// <summary>
        /// The window handle is passed as is, and the bool result uses the default 4-byte BOOL
        /// marshalling.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(ModuleName, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool InitializeSMB(IntPtr hwnd);
        
        /// <summary>
        /// Every argument is a fixed-width byte, ushort or uint, so callers must narrow wider
        /// values themselves; in unchecked code a cast from int drops the high bits without any
        /// error.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(ModuleName, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void SetGAEffect(byte Reserve0, byte LedMode, byte MaxBrightness, byte MinBrightness, uint dwColor, ushort wTime0, ushort wTime1, ushort wTime2, byte CtrlVal0, byte CtrlVal1);

        [System.Runtime.InteropServices.DllImport(ModuleName, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void RGBSMBCMD(byte para_1, byte para_2, byte para_3, byte para_4);

        [System.Runtime.InteropServices.DllImport(ModuleName, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void SetGalaxEffect(byte LedMode, ushort Speed, byte ColorIndex, uint dwColor);

        [System.Runtime.InteropServices.DllImport(ModuleName, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void ShutdownSMB();
    }
}
