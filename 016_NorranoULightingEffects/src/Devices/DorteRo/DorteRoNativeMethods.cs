using System.Runtime.InteropServices;
using System.Security;

namespace Norrano.ULightingEffects.Devices.DorteRo
{
    /// <summary>
    /// The capture devices' lighting library (the ITE controller of the add-on card and the video
    /// capture box). deviceType is a UleDorteRoDevice value; modes are EneLedMode values.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static class DorteRoNativeMethods
    {
        public const string ModuleName = "DorteRoLed.dll";

        /// <summary>
        /// 1 when a device of the type is connected.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern int DeviceCheck(int deviceType);

        /// <summary>
        /// Sets the device's mode, colour, speed and brightness; 0 on success.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern int SetMode(int deviceType, int mode, int r, int g, int b, int speed, int brightness);
    }
}
