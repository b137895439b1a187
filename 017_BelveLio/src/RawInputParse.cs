/*
 * Looks up raw-input details for a device handle through user32's GetRawInputDeviceInfo. Get first
 * asks for the device name's size, fetches the name into unmanaged memory, prints the result and
 * frees it. It then fills an RID_DEVICE_INFO through a second unmanaged buffer and returns it.
 */
using System;
using System.Runtime.InteropServices;

namespace BelveLio
{
    public class RawInputParse
    {
        /// <summary>
        /// CharSet.Auto binds the wide-character export on Windows, so the RIDI_DEVICENAME size is
        /// counted in chars, not bytes.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "GetRawInputDeviceInfo", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern uint GetRawInputDeviceInfo(
            [In] IntPtr hDevice,
            [In] RawInputDeviceInformationCommand uiCommand,
            [In, Out] IntPtr pData,
            [In, Out] ref uint pcbSize);

        public static RID_DEVICE_INFO Get(IntPtr deviceHandle)
        {
            var DeviceName = IntPtr.Zero;
            var nLength = 0U;
            // With a null data pointer, this call only writes the needed size into nLength.
            var nRet = GetRawInputDeviceInfo(deviceHandle, RawInputDeviceInformationCommand.RIDI_DEVICENAME, DeviceName, ref nLength);
            // Doubling turns wide chars into bytes; for example, a 60-char name needs 120 bytes.
            DeviceName = Marshal.AllocHGlobal((int)nLength * 2);
            nRet = GetRawInputDeviceInfo(deviceHandle, RawInputDeviceInformationCommand.RIDI_DEVICENAME, DeviceName, ref nLength);
            Console.WriteLine("Result = " + nRet + " ErrorCode = " + Marshal.GetLastWin32Error());
            Marshal.FreeHGlobal(DeviceName);

            //This block get the Device Info
            //
            var uiSize = (uint)Marshal.SizeOf(typeof(RID_DEVICE_INFO));
            RID_DEVICE_INFO info = new RID_DEVICE_INFO();
            // cbSize must hold the structure's size before the RIDI_DEVICEINFO request.
            info.cbSize = (int)uiSize;
            DeviceName = Marshal.AllocHGlobal((int)uiSize);
            Marshal.StructureToPtr(info, DeviceName, false);
            nRet = GetRawInputDeviceInfo(deviceHandle, RawInputDeviceInformationCommand.RIDI_DEVICEINFO, DeviceName, ref uiSize);
            // The local struct, with its cbSize, is copied to native memory before the call and the
            // result is read back from there when the call succeeds.
            if (nRet != uint.MaxValue)
                info = (RID_DEVICE_INFO)Marshal.PtrToStructure(DeviceName, typeof(RID_DEVICE_INFO));
            Marshal.FreeHGlobal(DeviceName);

            return info;
        }
    }
}
