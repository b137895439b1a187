using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Norrano.ULightingEffects.Devices.CorsairV4.Native
{
    /// <summary>
    /// The iCUE SDK 4 CorsairVersion.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct NmCorsairVersion
    {
        internal int major;
        internal int minor;
        internal int patch;

        public override string ToString() => $"{major}.{minor}.{patch}";
    }

    /// <summary>
    /// The iCUE SDK 4 CorsairSessionDetails.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal class NmCorsairSessionDetails
    {
        internal NmCorsairVersion clientVersion;
        internal NmCorsairVersion serverVersion;
        internal NmCorsairVersion serverHostVersion;
    }

    /// <summary>
    /// The iCUE SDK 4 CorsairSessionStateChanged, handed by pointer to the state callback.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal class NmCorsairSessionStateChanged
    {
        internal CorsairSessionState state;
        internal NmCorsairVersion clientVersion;
        internal NmCorsairVersion serverVersion;
        internal NmCorsairVersion serverHostVersion;
    }

    /// <summary>
    /// The iCUE SDK 4 CorsairDeviceInfo.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal class NmCorsairDeviceInfo
    {
        internal CorsairDeviceType type;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        internal string id;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        internal string serial;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        internal string model;

        internal int ledCount;

        internal int channelCount;
    }

    /// <summary>
    /// The iCUE SDK 4 CorsairDeviceFilter (handed by pointer).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal class NmCorsairDeviceFilter
    {
        internal CorsairDeviceType deviceTypeMask;

        internal NmCorsairDeviceFilter(CorsairDeviceType filter)
        {
            this.deviceTypeMask = filter;
        }
    }

    /// <summary>
    /// The iCUE SDK 4 CorsairLedLuid.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct NmCorsairLedId
    {
        internal uint Id;

        internal NmCorsairLedId(uint id)
        {
            this.Id = id;
        }
    }

    /// <summary>
    /// The iCUE SDK 4 CorsairLedColor: the LED id and its r, g, b, a.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct NmCorsairLedColor
    {
        internal NmCorsairLedId ledId;
        internal byte r;
        internal byte g;
        internal byte b;
        internal byte a;

        internal NmCorsairLedColor(NmCorsairLedId ledId, byte r, byte g, byte b, byte a)
        {
            this.ledId = ledId;
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        internal NmCorsairLedColor(NmCorsairLedId ledId, Color color)
            : this(ledId, color.R, color.G, color.B, color.A)
        {
        }
    }

    /// <summary>
    /// The iCUE SDK 4 CorsairLedPosition (mm from the device's top left).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct NmCorsairLedPosition
    {
        internal uint id;
        internal double cx;
        internal double cy;
    }

    /// <summary>
    /// An array value of a device property: the items and their count.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct NmCorsairDataArray
    {
        internal IntPtr items;
        internal uint count;
    }

    /// <summary>
    /// The iCUE SDK 4 CorsairDataValue union; NmCorsairProperty.type tells which member holds the
    /// value.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct NmCorsairDataValue
    {
        [FieldOffset(0)]
        [MarshalAs(UnmanagedType.U1)]
        internal bool boolean;

        [FieldOffset(0)]
        internal int int32;

        [FieldOffset(0)]
        internal double float64;

        [FieldOffset(0)]
        internal IntPtr @string;

        [FieldOffset(0)]
        internal NmCorsairDataArray array;
    }
}
