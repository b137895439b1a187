/*
 * Finds peripheral devices through the GvLed native API. One shared instance, reached through
 * Instance, reads the SDK version when it is created and is supported only if that call succeeds.
 * Initialize asks the library for device IDs through an unmanaged buffer of 50 Int32 slots and
 * keeps the recognized non-zero IDs in DeviceIds. IsDeviceExist looks IDs up in that list.
 */
using Norrano.ULightingEffects.Win32;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Norrano.ULightingEffects.Devices.Norrano
{
    public class IxtelioFindPeripheralDevice
    {
        /// <summary>
        /// Created on first access to Instance and reused afterwards.
        /// IxtelioGenericPeripheralDevice reads its state through it.
        /// </summary>
        private static IxtelioFindPeripheralDevice m_instance;
        public IxtelioFindPeripheralDevice()
        {
            Int32 tmpMajorVer = 0;
            Int32 tmpMinorVer = 0;

            IsSupported = false;
            SDKVersion = new Version(tmpMajorVer, tmpMinorVer);
            DeviceIds = new List<IxtelioPeripheralDeviceIds>();

            // IsSupported becomes true only when GvLedGetVersion returns 0. Any exception leaves
            // it false with version 0.0.
            try
            {
                if (InvkGvLedApi.GvLedGetVersion(ref tmpMajorVer, ref tmpMinorVer) == 0x00000000)
                {
                    SDKVersion = new Version(tmpMajorVer, tmpMinorVer);
                    IsSupported = true;
                }
            }
            catch
            {
                IsSupported = false;
            }
        }
        public static IxtelioFindPeripheralDevice Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new IxtelioFindPeripheralDevice();
                }

                return m_instance;
            }
        }

        public bool IsSupported { get; set; }

        public Version SDKVersion { get; protected set; }

        public List<IxtelioPeripheralDeviceIds> DeviceIds { get; protected set; }

        /// <summary>
        /// Clears the earlier IDs first, so a failed call leaves DeviceIds empty. It returns
        /// IXTELIO_API_NOT_EXECUTED when unsupported, the library's own status when GvLedInitial
        /// fails, and 310 when an exception occurs.
        /// </summary>
        public uint Initialize(out int pCurrentDeviceCount)
        {
            uint uiRet = SystemStatusCode.IXTELIO_SUCCESS;
            Int32[] tmpPeripheralDeviceIds = null;
            IntPtr ptrArray = IntPtr.Zero;
            IxtelioPeripheralDeviceIds tmpDeviceId = IxtelioPeripheralDeviceIds.None;

            pCurrentDeviceCount = 0;
            if (DeviceIds.Count > 0)
            {
                DeviceIds.Clear();
            }

            if (!IsSupported)
            {
                uiRet = SystemStatusCode.IXTELIO_API_NOT_EXECUTED;
                return uiRet;
            }

            try
            {
                tmpPeripheralDeviceIds = new Int32[50];
                // The zeroed managed array is copied in so the native call starts from an all-zero
                // buffer of 50 × 4 = 200 bytes.
                ptrArray = Marshal.AllocHGlobal(
                    tmpPeripheralDeviceIds.Count() * Marshal.SizeOf(tmpPeripheralDeviceIds[0]));
                Marshal.Copy(tmpPeripheralDeviceIds, 0, ptrArray, tmpPeripheralDeviceIds.Count());

                uiRet = InvkGvLedApi.GvLedInitial(ref pCurrentDeviceCount, ptrArray, 0);
                if (uiRet != SystemStatusCode.IXTELIO_SUCCESS)
                {
                    return uiRet;
                }

                if (pCurrentDeviceCount == 0)
                {
                    return uiRet;
                }

                Marshal.Copy(ptrArray, tmpPeripheralDeviceIds, 0, tmpPeripheralDeviceIds.Count());
                // The loop is bounded by the count the library reports. Zero entries and values
                // not defined in the enum are skipped. A count above 50 throws, which yields 310.
                for (int i = 0; i < pCurrentDeviceCount; i++)
                {
                    if (tmpPeripheralDeviceIds[i] == 0x00000000)
                    {
                        continue;
                    }

                    if(Enum.IsDefined(typeof(IxtelioPeripheralDeviceIds), tmpPeripheralDeviceIds[i]))
                    {
                        tmpDeviceId = (IxtelioPeripheralDeviceIds)tmpPeripheralDeviceIds[i];

                        if (tmpDeviceId == IxtelioPeripheralDeviceIds.None)
                        {
                            continue;
                        }

                        DeviceIds.Add(tmpDeviceId);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                uiRet = 310;
            }
            finally
            {
                // Runs on every path, including the early returns, so the buffer is always freed.
                if (ptrArray != IntPtr.Zero) Marshal.FreeHGlobal(ptrArray);
            }
            return uiRet;
        }
        /// <summary>
        /// Returns false until Initialize has added at least one ID.
        /// </summary>
        public bool IsDeviceExist(IxtelioPeripheralDeviceIds targetDeviceId)
        {
            bool bRet = false;
            if (DeviceIds.Count == 0)
            {
                return bRet;
            }

            bRet = (DeviceIds.IndexOf(targetDeviceId) >= 0) ? true : false;

            return bRet;
        }
    }
}
