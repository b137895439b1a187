using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SpecialITMSoft
{
    /// <summary>
    /// The monitors Windows lists: each display monitor's product code (the second part of its
    /// device ID, e.g. "GBT2720" from "MONITOR\GBT2720\{...}\0001") and its physical-monitor
    /// handle, which the monitors reached through their Windows handle are driven with.
    /// </summary>
    public static class WindowsMonitor
    {
        public struct A_WinMonitor
        {
            public string ModelName;
            public IntPtr hdl;
        }

        /// <summary>
        /// Lists the monitors; a failing system call ends the list (never throws).
        /// </summary>
        public static List<A_WinMonitor> GetMonitor_Array()
        {
            List<A_WinMonitor> monitors = new List<A_WinMonitor>();
            // Any exception ends the scan but still returns the monitors gathered so far.
            try
            {
                List<IntPtr> hMonitors = new List<IntPtr>();
                // The callback runs during EnumDisplayMonitors, so the handles are all collected
                // before it returns. Returning true keeps the enumeration going.
                NativeMethods.EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero, (IntPtr hMonitor, IntPtr hdc, IntPtr rect, IntPtr data) =>
                {
                    hMonitors.Add(hMonitor);
                    return true;
                }, IntPtr.Zero);
                foreach (IntPtr hMonitor in hMonitors)
                {
                    NativeMethods.MONITORINFOEX info = new NativeMethods.MONITORINFOEX();
                    // cbSize must equal the size of the extended structure, or GetMonitorInfo does
                    // not fill szDevice.
                    info.cbSize = Marshal.SizeOf(info);
                    if (!NativeMethods.GetMonitorInfo(hMonitor, ref info))
                    {
                        continue;
                    }
                    DISPLAY_DEVICE dd = new DISPLAY_DEVICE();
                    dd.cb = Marshal.SizeOf(dd);
                    // szDevice names the adapter output that the monitor is on. Index 0 asks for
                    // the first monitor on that output, whose DeviceID has the form
                    // "MONITOR\GBT2720\{...}\0001".
                    if (!NativeMethods.EnumDisplayDevices(info.szDevice, 0, ref dd, 0))
                    {
                        continue;
                    }
                    // parts[1] is the product code, e.g. "GBT2720". A DeviceID with no backslash
                    // gives one part and is skipped.
                    string[] parts = dd.DeviceID.Split('\\');
                    if (parts.Length < 2)
                    {
                        continue;
                    }
                    uint count;
                    NativeMethods.GetNumberOfPhysicalMonitorsFromHMONITOR(hMonitor, out count);
                    NativeMethods.PHYSICAL_MONITOR[] physical = new NativeMethods.PHYSICAL_MONITOR[count];
                    // With a count of 0 there is nothing to fetch, so the monitor is skipped.
                    // Allocating an empty array first is harmless.
                    if (count == 0 || !NativeMethods.GetPhysicalMonitorsFromHMONITOR(hMonitor, count, physical))
                    {
                        continue;
                    }
                    // Only the first physical monitor of each Windows monitor is listed.
                    monitors.Add(new A_WinMonitor { ModelName = parts[1], hdl = physical[0].hPhysicalMonitor });
                }
            }
            catch (Exception)
            {
            }
            return monitors;
        }
    }

    public static class NativeMethods
    {
        public delegate bool MonitorEnumProc(IntPtr hMonitor, IntPtr hdcMonitor, IntPtr lprcMonitor, IntPtr dwData);

        /// <summary>
        /// Field order and sizes must match the Windows structure, since it is filled in place. The
        /// rectangles are flattened into four ints each.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct MONITORINFOEX
        {
            public int cbSize;
            public int rcMonitorLeft, rcMonitorTop, rcMonitorRight, rcMonitorBottom;
            public int rcWorkLeft, rcWorkTop, rcWorkRight, rcWorkBottom;
            public int dwFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szDevice;
        }

        /// <summary>
        /// Unicode, because the description comes back as 128 wide characters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct PHYSICAL_MONITOR
        {
            public IntPtr hPhysicalMonitor;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szPhysicalMonitorDescription;
        }

        /// <summary>
        /// The ANSI entry points match the CharSet.Ansi structures. Pairing them with the wide
        /// versions would misread the string fields and the size fields.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "EnumDisplayDevicesA", CharSet = CharSet.Ansi)]
        public static extern bool EnumDisplayDevices(string lpDevice, uint iDevNum, ref DISPLAY_DEVICE lpDisplayDevice, uint dwFlags);

        [DllImport("user32.dll", EntryPoint = "EnumDisplaySettingsA", CharSet = CharSet.Ansi)]
        public static extern int EnumDisplaySettings(string deviceName, int modeNum, ref DEVMODE devMode);

        [DllImport("user32.dll")]
        public static extern bool EnumDisplayMonitors(IntPtr hdc, IntPtr lprcClip, MonitorEnumProc lpfnEnum, IntPtr dwData);

        [DllImport("user32.dll", EntryPoint = "GetMonitorInfoA", CharSet = CharSet.Ansi)]
        public static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFOEX lpmi);

        [DllImport("dxva2.dll")]
        public static extern bool GetNumberOfPhysicalMonitorsFromHMONITOR(IntPtr hMonitor, out uint pdwNumberOfPhysicalMonitors);

        [DllImport("dxva2.dll")]
        public static extern bool GetPhysicalMonitorsFromHMONITOR(IntPtr hMonitor, uint dwPhysicalMonitorArraySize, [Out] PHYSICAL_MONITOR[] pPhysicalMonitorArray);
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct DISPLAY_DEVICE
    {
        public int cb;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string DeviceName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string DeviceString;
        public int StateFlags;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string DeviceID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string DeviceKey;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct DEVMODE
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmDeviceName;
        public short dmSpecVersion;
        public short dmDriverVersion;
        public short dmSize;
        public short dmDriverExtra;
        public int dmFields;
        public int dmPositionX;
        public int dmPositionY;
        public int dmDisplayOrientation;
        public int dmDisplayFixedOutput;
        public short dmColor;
        public short dmDuplex;
        public short dmYResolution;
        public short dmTTOption;
        public short dmCollate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmFormName;
        public short dmLogPixels;
        public int dmBitsPerPel;
        public int dmPelsWidth;
        public int dmPelsHeight;
        public int dmDisplayFlags;
        public int dmDisplayFrequency;
        public int dmICMMethod;
        public int dmICMIntent;
        public int dmMediaType;
        public int dmDitherType;
        public int dmReserved1;
        public int dmReserved2;
        public int dmPanningWidth;
        public int dmPanningHeight;
    }
}
