using System.Runtime.InteropServices;
using System.Security;

namespace Norrano.ULightingEffects.Devices.Apacer.MemoryModule
{
    /// <summary>
    /// The ApacerNativeMethods
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public static class ApacerNativeMethods
    {
        /// <summary>
        /// Defines the ModuleName
        /// </summary>
        [System.NonSerialized]
        public const string ModuleName = "ApacerramDLL.dll";

        /// <summary>
        /// The Apacer_DLL_function
        /// </summary>
        /// <param name="Fun_SEL">The <see cref="int"/></param>
        /// <param name="ledcmd">The <see cref="byte"/></param>
        /// <param name="speed">The <see cref="byte"/></param>
        /// <param name="color_R">The <see cref="byte"/></param>
        /// <param name="color_G">The <see cref="byte"/></param>
        /// <param name="color_B">The <see cref="byte"/></param>
        /// <returns>The <see cref="uint"/></returns>
        [DllImport("ApacerramDLL.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = true, SetLastError = false)]
        public static extern uint Apacer_DLL_function(int Fun_SEL, byte ledcmd, byte speed, byte color_R, byte color_G, byte color_B);
    }
}
