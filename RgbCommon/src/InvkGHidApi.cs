using System.Runtime.InteropServices;

namespace RgbCommon
{
    /// <summary>
    /// What a lighting controller found on the HID bus sits in, as GHidApi.dll reports it.
    /// </summary>
    public enum McuOnDevice
    {
        DEMO = 0,
        MOTHERBOARD = 1,
        LEDBOX = 2,
        MONITOR = 3,
        OTHER = 4,
    }

    /// <summary>
    /// The report lengths of one connected controller, filled by ConnectDevice.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct HID_ReportByteLengt
    {
        public ushort FeatureLength;
        public ushort InputReportLength;
        public ushort OutputReportLength;
    }

    /// <summary>
    /// One connected controller, filled by GetConnectedList: devNum addresses it in the read and
    /// write calls.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Connected_Devices
    {
        public int devNum;
        public McuOnDevice device;
    }

    /// <summary>
    /// The HID library of the lighting controllers (GHidApi.dll). Controllers are found by vendor
    /// and product id; ConnectDevice returns how many answer and fills one entry of len per
    /// controller. Reports are 64-byte feature reports whose first byte is the report id.
    /// </summary>
    public static class InvkGHidApi
    {
        [DllImport("GHidApi.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_ConnectDevice")]
        public static extern int ConnectDevice(ushort vid, ushort pid, ushort usagePage, ushort reportId, [In, Out] HID_ReportByteLengt[] len);

        [DllImport("GHidApi.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_GetConnectedList")]
        public static extern int GetConnectedList(ushort vid, ushort pid, [In, Out] Connected_Devices[] list);

        [DllImport("GHidApi.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_ReadDataFromDevice")]
        public static extern int ReadDataFromDevice(ushort vid, ushort pid, byte devNum, [In, Out] byte[] data, byte size);

        [DllImport("GHidApi.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_WriteDataToDevice")]
        public static extern int WriteDataToDevice(ushort vid, ushort pid, byte devNum, byte[] data, byte size);
    }
}
