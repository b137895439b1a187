/*
 * Wraps one native device handle. The constructor stores the handle, and Write, Read, Write4K,
 * Send and Recv each pass it, with the caller's buffers, to InvkGvHidDriver and return that call's
 * int unchanged. Search is static and needs no handle. SearchDevice maps a hardware ID string to a
 * model name read from Device.ini in the assembly's folder.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using BelveLio.common;

namespace BelveLio
{
    public class HidDriver
    {
        private IntPtr _hDevice = IntPtr.Zero;

        /// <summary>
        /// The handle is stored as given; this class neither opens nor closes it.
        /// </summary>
        public HidDriver(IntPtr hDevice)
        {
            _hDevice = hDevice;
        }


        /// <summary>
        /// 搜索 Glkc 的裝置
        /// </summary>
        public static GVDEV_INFO[] Search(GVHID_INFO hid)
        {
            return InvkGvHidDriver.GetDeviceList(hid);
        }

        public int Write(byte[] Buffer, int nLength, int nAddress)
        {
            return InvkGvHidDriver.WriteByte(_hDevice, Buffer, nLength, nAddress);
        }
        /// <summary>
        /// nLength is passed by ref, so the callee can write a new length back into the caller's
        /// variable.
        /// </summary>
        public int Read(byte[] Buffer, ref int nLength, int nAddress)
        {
            return InvkGvHidDriver.ReadByte(_hDevice, Buffer, ref nLength, nAddress, false);
        }

        public int Write4K(byte[] Buffer, int nAddress)
        {
            return InvkGvHidDriver.Write4KByte(_hDevice, Buffer, nAddress);
        }

        public int Send(byte[] Buffer, int nLength)
        {

            return InvkGvHidDriver.Write4KByte(_hDevice, Buffer, nLength);
        }

        public int Recv(byte[] Buffer, int nLength, byte[] szData, int nDataLength)
        {
            return InvkGvHidDriver.RecvData(_hDevice, Buffer, nLength, szData, nDataLength);
        }
        /// <summary>
        /// 搜尋裝置
        /// </summary>
        public string SearchDevice(string HardwareId)
        {
            string sPath = Path.Combine(Common.AssemblyDirectory, "Device.ini");
            Ini iniRW = new Ini(sPath);
            iniRW.ReadSection();

            // Takes the four characters after "VID_" as hex, so "VID_1A2B&PID_003C" gives 0x1A2B
            // here and 0x3C on the next line.
            uint uiVenderID = Convert.ToUInt32(HardwareId.Substring(HardwareId.IndexOf("VID_") + 4, 4), 16);
            uint uiProductID = Convert.ToUInt32(HardwareId.Substring(HardwareId.IndexOf("PID_") + 4, 4), 16);
            // "X" formats without padding, so that example becomes the section name "1A2B_3C", not
            // "1A2B_003C".
            string sPID = string.Format("{0}_{1}", uiVenderID.ToString("X"), uiProductID.ToString("X"));
            int deviceType = 0;
            string modelName = "";
            iniRW.Read(sPID, "DeviceType", ref deviceType);
            iniRW.Read(sPID, "ModelName", ref modelName);

            return modelName;
        }
    }
}
