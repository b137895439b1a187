using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Norrano.ULightingEffects.Devices.Patriot.MemoryModule
{
    /// <summary>
    /// Defines the <see cref="PatriotLedMode" />
    /// </summary>
    internal enum PatriotLedMode
    {
        /// <summary>
        /// Codes 0 to 10 run without gaps, but DarkOff is 100 and McuSlefControl is 250, so range
        /// checks must not assume that 10 is the largest value.
        /// </summary>
        Clean = 0,
        Breath = 1,
        Viper = 2,
        Heartbeat = 3,
        Marquee = 4,
        Raindrop = 5,
        Aurora = 6,
        Static = 7,
        ColorCycle = 8,
        Flash = 9,
        DFlash = 10,
        DarkOff = 100,
        McuSlefControl = 250,
    }

    /// <summary>
    /// Defines the <see cref="PatriotNativeMethods" />
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public static class PatriotNativeMethods
    {
        /// <summary>
        /// Defines the ModuleName
        /// </summary>
        [NonSerialized]
        public const string ModuleName = "MSIO64_Patriot.dll";

        /// <summary>
        /// The InitializeSMB
        /// </summary>
        /// <param name="hwnd">The hwnd<see cref="IntPtr"/></param>
        /// <returns>The <see cref="bool"/></returns>
        [DllImport(PatriotNativeMethods.ModuleName, EntryPoint = "InitializeSMB", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool InitializeSMB(IntPtr hwnd);

        /// <summary>
        /// The SetPattern
        /// </summary>
        /// <param name="P_Sel">The P_Sel<see cref="byte"/></param>
        /// <param name="P_Intelval">The P_Intelval<see cref="byte"/></param>
        [DllImport("MSIO64_Patriot.dll", EntryPoint = "SetPattern", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern void SetPattern(byte P_Sel, byte P_Intelval);

        /// <summary>
        /// The SetRGB
        /// </summary>
        /// <param name="Channel_Cnt">The Channel_Cnt<see cref="byte"/></param>
        /// <param name="value_R">The value_R<see cref="byte"/></param>
        /// <param name="value_G">The value_G<see cref="byte"/></param>
        /// <param name="value_B">The value_B<see cref="byte"/></param>
        [DllImport("MSIO64_Patriot.dll", EntryPoint = "SetRGB", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern void SetRGB(byte Channel_Cnt, byte value_R, byte value_G, byte value_B);

        /// <summary>
        /// The RGBI2CMode
        /// </summary>
        /// <param name="Data0">The Data0<see cref="byte"/></param>
        /// <param name="Data1">The Data1<see cref="byte"/></param>
        /// <param name="Data2">The Data2<see cref="byte"/></param>
        /// <param name="Data3">The Data3<see cref="byte"/></param>
        [DllImport("MSIO64_Patriot.dll", EntryPoint = "RGBI2CMode", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern void RGBI2CMode(byte Data0, byte Data1, byte Data2, byte Data3);

        /// <summary>
        /// The ShutdownSMB
        /// </summary>
        [DllImport("MSIO64_Patriot.dll", EntryPoint = "ShutdownSMB", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern void ShutdownSMB();
    }
}
