/*
 * Base class for peripheral devices that share the singleton IxtelioFindPeripheralDevice. The
 * constructor copies the finder's SDK version when the native library is supported. InitializeLib
 * reuses the finder's device list or refreshes it, then appends the IDs to the caller's list.
 */
using Norrano.ULightingEffects.Win32;

using System;
using System.Collections.Generic;

namespace Norrano.ULightingEffects.Devices.Norrano
{
    public class IxtelioGenericPeripheralDevice
    {
        public IxtelioGenericPeripheralDevice()
        {
            IxtelioFindPeripheralDevice tmpFindPeripheral = null;

            IsSupported = false;
            SDKVersion = new Version(0, 0);
            ID = IxtelioPeripheralDeviceIds.None;

            // Touching Instance here creates the finder, and with it the version check, if that
            // has not happened yet.
            tmpFindPeripheral = IxtelioFindPeripheralDevice.Instance;

            if (!tmpFindPeripheral.IsSupported)
            {
                return;
            }

            SDKVersion = tmpFindPeripheral.SDKVersion;
            IsSupported = false;
        }

        #region  -- IPeripheralDevice Members  --
        public bool IsSupported { get; set; }

        public Version SDKVersion { get; protected set; }


        public IxtelioPeripheralDeviceIds ID { get; protected set; }

        /// <summary>
        /// Returns IXTELIO_API_NOT_EXECUTED when the library is unsupported, the finder's status
        /// when a refresh fails, and IXTELIO_DEVICE_NOT_CONNECTED when the refresh reports zero
        /// devices.
        /// </summary>
        protected uint InitializeLib(
            bool bForceInit,
            ref List<IxtelioPeripheralDeviceIds> pCurrentDeviceIds)
        {
            uint uiRet = SystemStatusCode.IXTELIO_SUCCESS;
            IxtelioFindPeripheralDevice tmpFindPeripheral = null;
            int newDeviceCount = 0;

            tmpFindPeripheral = IxtelioFindPeripheralDevice.Instance;

            uiRet = SystemStatusCode.IXTELIO_API_NOT_EXECUTED;
            if (!tmpFindPeripheral.IsSupported)
            {
                return uiRet;
            }

            // A cached list is reused unless a refresh is forced. For example, with two IDs
            // already found and bForceInit false, no native call is made.
            if (bForceInit == true || tmpFindPeripheral.DeviceIds.Count == 0)
            {
                uiRet = tmpFindPeripheral.Initialize(out newDeviceCount);
                if (uiRet != SystemStatusCode.IXTELIO_SUCCESS)
                {
                    return uiRet;
                }

                if (newDeviceCount == 0)
                {
                    uiRet = SystemStatusCode.IXTELIO_DEVICE_NOT_CONNECTED;
                    return uiRet;
                }
            }

            // IDs are appended, so a list passed in with entries ends up holding duplicates. If
            // the library reported devices but none was recognized, success is returned and
            // nothing is added.
            for (int i = 0; i < tmpFindPeripheral.DeviceIds.Count; i++)
            {
                pCurrentDeviceIds.Add(tmpFindPeripheral.DeviceIds[i]);
            }

            uiRet = SystemStatusCode.IXTELIO_SUCCESS;
            return uiRet;
        }


        #endregion
    }
}
