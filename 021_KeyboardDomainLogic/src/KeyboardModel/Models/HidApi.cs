using System;
using System.Runtime.InteropServices;

namespace KeyboardModel.Models
{
    /// <summary>The HID calls of hidapi (hidapi.dll) that reach the keyboard controller: open, feature reports.</summary>
    public static class HidApi
    {
        /// <summary>
        /// Product id 0 matches any product of the vendor, and a zero serial picks the first match.
        /// The call returns IntPtr.Zero when nothing opens.
        /// </summary>
        [DllImport("hidapi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr hid_open(ushort vendorId, ushort productId, IntPtr serialNumber);

        /// <summary>
        /// data[0] must be the report ID. Both report calls return -1 on failure.
        /// </summary>
        [DllImport("hidapi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int hid_send_feature_report(IntPtr device, byte[] data, UIntPtr length);

        [DllImport("hidapi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int hid_get_feature_report(IntPtr device, byte[] data, UIntPtr length);
    }
}
