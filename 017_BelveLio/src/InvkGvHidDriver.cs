using System;
using System.Runtime.InteropServices;

namespace BelveLio
{
    /// <summary>
    /// The native HID driver library: device search and byte transfers on a device handle. The
    /// transfer calls return a GVLED_RESULT code.
    /// </summary>
    internal static class InvkGvHidDriver
    {
        private const string Lib = "GvHidDriver";

        /// <summary>
        /// With a null list only the number of matching devices is written to nCount; otherwise up
        /// to nCount entries are copied and nCount becomes the number copied.
        /// </summary>
        [DllImport(Lib)]
        private static extern int GetDeviceList(GVHID_INFO hid, IntPtr pList, ref int nCount);

        [DllImport(Lib)]
        public static extern int WriteByte(IntPtr hDevice, byte[] Buffer, int nLength, int nAddress);

        [DllImport(Lib)]
        public static extern int ReadByte(IntPtr hDevice, [In, Out] byte[] Buffer, ref int nLength, int nAddress, bool bWait);

        [DllImport(Lib)]
        public static extern int Write4KByte(IntPtr hDevice, byte[] Buffer, int nAddress);

        [DllImport(Lib)]
        public static extern int RecvData(IntPtr hDevice, byte[] Buffer, int nLength, [In, Out] byte[] szData, int nDataLength);

        public static GVDEV_INFO[] GetDeviceList(GVHID_INFO hid)
        {
            int size = 0;

            GetDeviceList(hid, IntPtr.Zero, ref size);

            GVDEV_INFO[] devs = new GVDEV_INFO[size];

            int unit_size = Marshal.SizeOf(typeof(GVDEV_INFO));
            IntPtr devs_p = Marshal.AllocHGlobal(unit_size * size);
            GetDeviceList(hid, devs_p, ref size);

            for (int i = 0; i < size; i++)
            {
                IntPtr ptr = (IntPtr)((long)devs_p + i * unit_size);
                devs[i] = (GVDEV_INFO)Marshal.PtrToStructure(ptr, typeof(GVDEV_INFO));
            }

            Marshal.FreeHGlobal(devs_p);

            return devs;
        }
    }
}
