using System;
using System.Runtime.InteropServices;
using System.Security;
using Norrano.ULightingEffects.Devices.Corsair.Enumeration;
using Norrano.ULightingEffects.Devices.Corsair.Structure;

namespace Norrano.ULightingEffects.Devices.Corsair
{
    /// <summary>
    /// The NativeCueMethods
    /// </summary>
    [Serializable]
    [SuppressUnmanagedCodeSecurity]
    public static class NativeCueMethods
    {
        /// <summary>
        /// Defines the ModuleName
        /// </summary>
        [System.NonSerialized]
        public const string ModuleName = "CUESDK_2017.dll";

        /// <summary>
        /// The CorsairSetLedsColors
        /// </summary>
        /// <param name="size">The <see cref="int"/></param>
        /// <param name="ledsColors">The <see cref="IntPtr"/></param>
        /// <returns>The <see cref="bool"/></returns>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, SetLastError = false)]
        public static extern bool CorsairSetLedsColors(int size, IntPtr ledsColors);

        /// <summary>
        /// The CorsairSetLedsColorsBufferByDeviceIndex
        /// </summary>
        /// <param name="deviceIndex">The <see cref="int"/></param>
        /// <param name="size">The <see cref="int"/></param>
        /// <param name="ledsColors">The <see cref="IntPtr"/></param>
        /// <returns>The <see cref="bool"/></returns>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, SetLastError = false)]
        public static extern bool CorsairSetLedsColorsBufferByDeviceIndex(int deviceIndex, int size, IntPtr ledsColors);

        /// <summary>
        /// The CorsairSetLedsColorsFlushBuffer
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, SetLastError = false)]
        public static extern bool CorsairSetLedsColorsFlushBuffer();

        /// <summary>
        /// The CorsairGetLedsColors
        /// </summary>
        /// <param name="size">The <see cref="int"/></param>
        /// <param name="ledsColors">The <see cref="IntPtr"/></param>
        /// <returns>The <see cref="bool"/></returns>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, SetLastError = false)]
        public static extern bool CorsairGetLedsColors(int size, IntPtr ledsColors);

        /// <summary>
        /// The CorsairGetLedsColorsByDeviceIndex
        /// </summary>
        /// <param name="deviceIndex">The <see cref="int"/></param>
        /// <param name="size">The <see cref="int"/></param>
        /// <param name="ledsColors">The <see cref="IntPtr"/></param>
        /// <returns>The <see cref="bool"/></returns>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, SetLastError = false)]
        public static extern bool CorsairGetLedsColorsByDeviceIndex(int deviceIndex, int size, IntPtr ledsColors);

        /// <summary>
        /// The CorsairGetDeviceCount
        /// </summary>
        /// <returns>The <see cref="int"/></returns>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, SetLastError = false)]
        public static extern int CorsairGetDeviceCount();

        /// <summary>
        /// The CorsairGetDeviceInfo
        /// </summary>
        /// <param name="deviceIndex">The <see cref="int"/></param>
        /// <returns>The <see cref="IntPtr"/></returns>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, SetLastError = false)]
        public static extern IntPtr CorsairGetDeviceInfo(int deviceIndex);

        /// <summary>
        /// The CorsairGetLedPositions
        /// </summary>
        /// <returns>The <see cref="IntPtr"/></returns>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, SetLastError = false)]
        public static extern IntPtr CorsairGetLedPositions();

        /// <summary>
        /// The CorsairGetLedPositionsByDeviceIndex
        /// </summary>
        /// <param name="deviceIndex">The <see cref="int"/></param>
        /// <returns>The <see cref="IntPtr"/></returns>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, SetLastError = false)]
        public static extern IntPtr CorsairGetLedPositionsByDeviceIndex(int deviceIndex);

        /// <summary>
        /// The CorsairGetLedIdForKeyName
        /// </summary>
        /// <param name="keyName">The <see cref="char"/></param>
        /// <returns>The <see cref="CorsairLedId"/></returns>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, SetLastError = false)]
        public static extern CorsairLedId CorsairGetLedIdForKeyName(char keyName);

        /// <summary>
        /// The CorsairRequestControl
        /// </summary>
        /// <param name="accessMode">The <see cref="CorsairAccessMode"/></param>
        /// <returns>The <see cref="bool"/></returns>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, SetLastError = false)]
        public static extern bool CorsairRequestControl(CorsairAccessMode accessMode);

        /// <summary>
        /// The CorsairPerformProtocolHandshake
        /// </summary>
        /// <returns>The <see cref="CorsairProtocolDetails"/></returns>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, SetLastError = false)]
        public static extern CorsairProtocolDetails CorsairPerformProtocolHandshake();

        /// <summary>
        /// The CorsairGetLastError
        /// </summary>
        /// <returns>The <see cref="CorsairError"/></returns>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, SetLastError = false)]
        public static extern CorsairError CorsairGetLastError();

        /// <summary>
        /// The CorsairReleaseControl
        /// </summary>
        /// <param name="accessMode">The <see cref="CorsairAccessMode"/></param>
        /// <returns>The <see cref="bool"/></returns>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, SetLastError = false)]
        public static extern bool CorsairReleaseControl(CorsairAccessMode accessMode);

        /// <summary>
        /// The CorsairSetLayerPriority
        /// </summary>
        /// <param name="priority">The <see cref="int"/></param>
        /// <returns>The <see cref="bool"/></returns>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, SetLastError = false)]
        public static extern bool CorsairSetLayerPriority(int priority);

        /// <summary>
        /// The CorsairGetBoolPropertyValue
        /// </summary>
        /// <param name="deviceIndex">The <see cref="int"/></param>
        /// <param name="propertyId">The <see cref="CorsairDevicePropertyId"/></param>
        /// <param name="propertyValue">The <see cref="bool"/></param>
        /// <returns>The <see cref="bool"/></returns>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, SetLastError = false)]
        public static extern bool CorsairGetBoolPropertyValue(int deviceIndex, CorsairDevicePropertyId propertyId, out bool propertyValue);

        /// <summary>
        /// The CorsairGetInt32PropertyValue
        /// </summary>
        /// <param name="deviceIndex">The <see cref="int"/></param>
        /// <param name="propertyId">The <see cref="CorsairDevicePropertyId"/></param>
        /// <param name="propertyValue">The <see cref="int"/></param>
        /// <returns>The <see cref="bool"/></returns>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, SetLastError = false)]
        public static extern bool CorsairGetInt32PropertyValue(int deviceIndex, CorsairDevicePropertyId propertyId, out int propertyValue);
    }
}
