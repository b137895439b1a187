using System;
using System.Runtime.InteropServices;

namespace Norrano.ULightingEffects.Devices.Corsair.Structure
{
    /// <summary>
    /// The CUE SDK 2 handshake result (CorsairPerformProtocolHandshake returns it by value).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CorsairProtocolDetails
    {
        /// <summary>
        /// ANSI text of the SDK version, or zero.
        /// </summary>
        public IntPtr sdkVersion;

        /// <summary>
        /// ANSI text of the CUE server version, or zero when no server runs.
        /// </summary>
        public IntPtr serverVersion;

        public int sdkProtocolVersion;

        public int serverProtocolVersion;

        /// <summary>
        /// Non-zero when the SDK and the server protocols are not compatible.
        /// </summary>
        public byte breakingChanges;
    }
}
