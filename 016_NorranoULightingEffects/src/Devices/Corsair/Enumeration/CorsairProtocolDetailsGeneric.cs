using Norrano.ULightingEffects.Devices.Corsair.Structure;
using System;
using System.Runtime.InteropServices;

namespace Norrano.ULightingEffects.Devices.Corsair.Enumeration
{
    /// <summary>
    ///     Basic information about the SDKs protocol version and the currently connected version.
    /// </summary>
    public class CorsairProtocolDetailsGeneric
    {
        #region Constructors

        /// <summary>
        ///     Creates a new instance of <see cref="CorsairProtocolDetailsGeneric" />-class.
        /// </summary>
        /// <param name="nativeDetails">The native <see cref="CorsairProtocolDetails" />.</param>
        internal CorsairProtocolDetailsGeneric(CorsairProtocolDetails nativeDetails)
        {
            // A zero pointer means the SDK gave no string, so the property stays null and nothing
            // is read from address zero. Otherwise the ANSI text is copied into a managed string
            // here, so the native buffer is not needed afterwards.
            SdkVersion = nativeDetails.sdkVersion == IntPtr.Zero ? null : Marshal.PtrToStringAnsi(nativeDetails.sdkVersion);
            ServerVersion = nativeDetails.serverVersion == IntPtr.Zero ? null : Marshal.PtrToStringAnsi(nativeDetails.serverVersion);
            SdkProtocolVersion = nativeDetails.sdkProtocolVersion;
            ServerProtocolVersion = nativeDetails.serverProtocolVersion;
            // The native field is an integer flag, and any non-zero value counts as true.
            BreakingChanges = nativeDetails.breakingChanges != 0;
        }

        #endregion

        #region Properties

        #region Public

        /// <summary>
        ///     Gets the version string of the SDK.
        /// </summary>
        public string SdkVersion { get; }

        /// <summary>
        ///     Gets the version string of the CUE server.
        /// </summary>
        public string ServerVersion { get; }

        /// <summary>
        ///     Gets the protocol version of the SDK.
        /// </summary>
        public int SdkProtocolVersion { get; }

        /// <summary>
        ///     Gets the protocol version of the CUE server.
        /// </summary>
        public int ServerProtocolVersion { get; }

        /// <summary>
        ///     Gets a value indicating whether breaking protocol changes occured between the version of the SDK and the server.
        /// </summary>
        public bool BreakingChanges { get; }

        #endregion

        #endregion
    }
}
