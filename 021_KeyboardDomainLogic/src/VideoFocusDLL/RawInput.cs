using System;
using System.Runtime.InteropServices;

namespace VideoFocusDLL.DomainModel
{
    /// <summary>dwType of a raw-input header (user32 RIM_TYPE*).</summary>
    public enum RawInputDeviceType : uint
    {
        RIM_TYPEMOUSE = 0,
        RIM_TYPEKEYBOARD = 1,
        RIM_TYPEHID = 2
    }

    /// <summary>user32 RAWINPUTDEVICE: one usage page/usage to receive WM_INPUT for.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RAWINPUTDEVICE
    {
        public ushort usUsagePage;
        public ushort usUsage;
        public int dwFlags;
        public IntPtr hwndTarget;
    }

    /// <summary>user32 RAWINPUTHEADER, at the start of every GetRawInputData answer.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RAWINPUTHEADER
    {
        public uint dwType;
        public uint dwSize;
        public IntPtr hDevice;
        public IntPtr wParam;
    }
}
