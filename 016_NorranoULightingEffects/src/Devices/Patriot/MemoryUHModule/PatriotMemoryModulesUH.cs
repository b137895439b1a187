using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Norrano.ULightingEffects.Devices.Patriot.MemoryUHModule
{
    /// <summary>
    /// Defines the <see cref="PatriotLedModeUH" />
    /// </summary>
    internal enum PatriotLedModeUH
    {
        /// <summary>
        /// The members after OFF take implicit values counting up from 0, so Pulse is 1 and DFlash
        /// is 6. Inserting or reordering a member shifts every code after it.
        /// </summary>
        OFF = 0,
        Pulse,
        Music,
        ColorCycle,
        Static,
        Flash,
        DFlash,
    }

    /// <summary>
    /// Defines the <see cref="PatriotNativeMethodsUH" />
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public static class PatriotNativeMethodsUH
    {
        /// <summary>
        /// Defines the ModuleName
        /// </summary>
        [NonSerialized]
        public const string ModuleName = "MSIO32_UH.dll";

        /// <summary>
        /// The InitializeSMB
        /// </summary>
        /// <param name="hwnd">The hwnd<see cref="IntPtr"/></param>
        /// <returns>The <see cref="bool"/></returns>
        [DllImport(PatriotNativeMethodsUH.ModuleName, EntryPoint = "InitializeSMB", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool InitializeSMB(IntPtr hwnd);

        /// <summary>
        /// The ShutdownSMB
        /// </summary>
        [DllImport("MSIO32_UH.dll", EntryPoint = "ShutdownSMB", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern void ShutdownSMB();

        /// <summary>
        /// The SetGAEffect
        /// </summary>
        /// <param name="Reserve0">The Reserve0<see cref="byte"/></param>
        /// <param name="LedMode">The LedMode<see cref="byte"/></param>
        /// <param name="MaxBrightness">The MaxBrightness<see cref="byte"/></param>
        /// <param name="MinBrightness">The MinBrightness<see cref="byte"/></param>
        /// <param name="dwColor">The dwColor<see cref="uint"/></param>
        /// <param name="wTime0">The wTime0<see cref="ushort"/></param>
        /// <param name="wTime1">The wTime1<see cref="ushort"/></param>
        /// <param name="wTime2">The wTime2<see cref="ushort"/></param>
        /// <param name="CtrlVal0">The CtrlVal0<see cref="byte"/></param>
        /// <param name="CtrlVal1">The CtrlVal1<see cref="byte"/></param>
        [DllImport("MSIO32_UH.dll", EntryPoint = "SetGAEffect", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern void SetGAEffect(byte Reserve0, byte LedMode, byte MaxBrightness, byte MinBrightness, uint dwColor, ushort wTime0, ushort wTime1, ushort wTime2, byte CtrlVal0, byte CtrlVal1);

        /// <summary>
        /// The CheckSPD
        /// </summary>
        [DllImport("MSIO32_UH.dll", EntryPoint = "CheckSPD", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern byte CheckSPD();
    }
}
