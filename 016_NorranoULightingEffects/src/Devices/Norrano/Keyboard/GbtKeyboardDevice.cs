using System;
using System.Linq;
using System.Collections.Generic;
using Norrano.ULightingEffects.Win32;

namespace Norrano.ULightingEffects.Devices.Norrano.Keyboard
{
    /// <summary>
    /// Norrano keyboard device
    /// </summary>
    /// <seealso cref="Norrano.ULightingEffects.Devices.Norrano.IxtelioGenericPeripheralDevice" />
    /// <seealso cref="Norrano.ULightingEffects.Devices.IUleInputOutputDevice" />
    public class GbtKeyboardDevice : IxtelioGenericPeripheralDevice, IUleInputOutputDevice
    {
        /// <summary>
        /// Error code returned when the operation cannot be performed
        /// </summary>
        private const uint ERROR_INVALID_FUNCTION = 1;

        /// <summary>
        /// Device hardware vendor name
        /// </summary>
        public UleMemDeviceVendor Vendor { get; set; }

        /// <summary>
        /// Ule device type
        /// </summary>
        public UleDeviceTypes Type { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="GbtKeyboardDevice"/> class.
        /// </summary>
        public GbtKeyboardDevice()
        {
            // Looks up supported keyboards through the HID interface first, then through the
            // generic driver. IsSupported and ID are set only when a K7 or K9 is found.
            IxtelioPeripheralDeviceIds peripheralDeviceIds = IxtelioPeripheralDeviceIds.None;
            List<IxtelioPeripheralDeviceIds> supportedIds = null;

            this.ID = IxtelioPeripheralDeviceIds.None;
            this.IsSupported = false;
            this.Type = UleDeviceTypes.Keyboard;

            supportedIds = new List<IxtelioPeripheralDeviceIds>();

            //Find device with HID
            if (0 != InitializeLib(false, ref supportedIds))
            {
                return;
            }

            peripheralDeviceIds = FindDevice(supportedIds);
            if (IxtelioPeripheralDeviceIds.None != peripheralDeviceIds)
            {
                this.IsSupported = true;
                this.ID = peripheralDeviceIds;
                return;
            }

            //if not found, find with Generic driver
            if (0 != InitializeLib(true, ref supportedIds))
            {
                return;
            }

            if (supportedIds.Count == 0 )
            {
                return;
            }

            peripheralDeviceIds = FindDevice(supportedIds);
            if (IxtelioPeripheralDeviceIds.None != peripheralDeviceIds)
            {
                this.IsSupported = true;
                this.ID = peripheralDeviceIds;
                return;
            }

        }
        /// <summary>
        /// Enables the real-time procedure.
        /// </summary>
        /// <param name="bEnable">if set to <c>true</c> [b enable].</param>
        /// <returns></returns>
        public uint EnableRealTimeProcedure(bool bEnable)
        {
            // Returns ERROR_INVALID_FUNCTION (1) when no keyboard is found. Otherwise it returns
            // the library's result code.
            uint uRet = 0;
            int deviceId = 0;
            uRet = ERROR_INVALID_FUNCTION;

            if (false == this.IsSupported)
            {
                return uRet;
            }

            if (IxtelioPeripheralDeviceIds.None == this.ID)
            {
                return uRet;
            }

            deviceId = (int)this.ID;
            if (true == bEnable)
            {
                uRet = InvkGvLedApi.GvKKBRealTimeLedStart(deviceId);
            }
            else
            {
                uRet = InvkGvLedApi.GvKKBRealTimeLedStop(deviceId);
            }

            return uRet;
        }
        /// <summary>
        /// Setups the color.
        /// </summary>
        /// <param name="newKeyboardColorArray">The new keyboard color array.</param>
        /// <returns></returns>
        public uint SetupColor(List<List<uint>> newKeyboardColorArray)
        {

            // Each inner list is the colour data for the row or zone at index i, and is sent in
            // order. Every row is sent; the result of the first row that fails is returned, or 0
            // when all succeed.
            uint uRet = 0;
            int deviceId = 0;
            uRet = ERROR_INVALID_FUNCTION;

            if (false == this.IsSupported)
            {
                return uRet;
            }

            // This is checked before the ID test. A null list throws instead of returning an error
            // code.
            if (newKeyboardColorArray.Count == 0)
            {
                return uRet;
            }
            if (IxtelioPeripheralDeviceIds.None == this.ID)
            {
                return uRet;
            }

            deviceId = (int)this.ID;
            uRet = 0;


            for (int i = 0; i < newKeyboardColorArray.Count; i++)
            {
                uint[] newRGBColor = newKeyboardColorArray[i].ToArray();
                uint rowRet = InvkGvLedApi.GvKKBRealTimeLedMapping(deviceId, i, newRGBColor);
                if (0 == uRet)
                {
                    uRet = rowRet;
                }
            }

            return uRet;
        }

        /// <summary>
        /// Finds the specified device.
        /// </summary>
        /// <param name="sourceDeviceIds">The source device ids.</param>
        /// <returns></returns>
        private IxtelioPeripheralDeviceIds FindDevice(List<IxtelioPeripheralDeviceIds> sourceDeviceIds)
        {
            IxtelioPeripheralDeviceIds retPeripheralDeviceIds = IxtelioPeripheralDeviceIds.None;
            if (sourceDeviceIds.Count == 0)
            {
                return retPeripheralDeviceIds;
            }

            // When both keyboards are present, the K7 takes priority over the K9.
            if (0 <= sourceDeviceIds.IndexOf(IxtelioPeripheralDeviceIds.SELTEVIA_K7_Keyboard))
            {
                retPeripheralDeviceIds = IxtelioPeripheralDeviceIds.SELTEVIA_K7_Keyboard;
            }
            else if (0 <= sourceDeviceIds.IndexOf(IxtelioPeripheralDeviceIds.SELTEVIA_K9_Keyboard))
            {
                retPeripheralDeviceIds = IxtelioPeripheralDeviceIds.SELTEVIA_K9_Keyboard;
            }
            else
            {
                retPeripheralDeviceIds = IxtelioPeripheralDeviceIds.None;
            }

            return retPeripheralDeviceIds;
        }
    }
}
