using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Norrano.ULightingEffects.Devices.CorsairV4.Native
{
    /// <summary>
    /// The managed face of the iCUE SDK 4: picks the 64-bit or 32-bit library for the process,
    /// keeps the session state the SDK reports, and copies the SDK's buffers to managed lists.
    /// </summary>
    internal static class CUESDK
    {
        /// <summary>
        /// The SDK is told the buffer holds exactly this many entries, so no single call lists more
        /// devices than this.
        /// </summary>
        private const int DevicesSizeMax = 64;
        private const int LedPositionsSizeMax = 512;

        /// <summary>
        /// The state callback handed to CorsairConnect; CorsairSessionStateHandler keeps it alive
        /// while the SDK may call it.
        /// </summary>
        private static readonly CorsairSessionStateChangedHandler SessionStateChangedCallback = OnSessionStateChanged;

        /// <summary>
        /// Raised on each session state the SDK reports.
        /// </summary>
        internal static event EventHandler<CorsairSessionState> SessionStateChanged;

        /// <summary>
        /// The last session state the SDK reported.
        /// </summary>
        internal static CorsairSessionState SesionState { get; private set; } = CorsairSessionState.Invalid;

        /// <summary>
        /// Follows the bitness of the process, not of Windows, so a 32-bit process on 64-bit
        /// Windows uses the x86 entry points.
        /// </summary>
        private static bool Is64Bit => Environment.Is64BitProcess;

        internal static CorsairError CorsairConnect()
        {
            // A normal GCHandle keeps the delegate alive but does not pin it. CorsairDisconnect
            // drops it through ReleaseInstance.
            CorsairSessionStateHandler.Instance.AllocatesHandle = GCHandle.Alloc(SessionStateChangedCallback);

            // The context pointer is zero, and OnSessionStateChanged never reads it.
            return Is64Bit ? CUENativeX64Methods.CorsairConnect(SessionStateChangedCallback, IntPtr.Zero)
                           : CUENativeX86Methods.CorsairConnect(SessionStateChangedCallback, IntPtr.Zero);
        }

        internal static CorsairError CorsairDisconnect()
        {
            CorsairError error = Is64Bit ? CUENativeX64Methods.CorsairDisconnect() : CUENativeX86Methods.CorsairDisconnect();

            // The release comes after the native disconnect returns, so the callback stays alive
            // for any state reported while disconnecting. It happens whatever error is returned.
            CorsairSessionStateHandler.ReleaseInstance();
            return error;
        }

        /// <summary>
        /// Gives the session details; never null when CE_Success is returned.
        /// </summary>
        internal static CorsairError CorsairGetSessionDetails(out NmCorsairSessionDetails details)
        {
            // Sized by the managed layout: three NmCorsairVersion of three ints each, so 36 bytes.
            IntPtr buffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NmCorsairSessionDetails)));

            try
            {
                CorsairError error = Is64Bit ? CUENativeX64Methods.CorsairGetSessionDetails(buffer) : CUENativeX86Methods.CorsairGetSessionDetails(buffer);

                // On any error the buffer is not read and details stays null.
                details = (error == CorsairError.CE_Success) ? (NmCorsairSessionDetails)Marshal.PtrToStructure(buffer, typeof(NmCorsairSessionDetails)) : null;
                return error;
            }
            finally
            {
                // PtrToStructure has copied the data into a new managed object, so freeing the
                // buffer leaves details intact.
                Marshal.FreeHGlobal(buffer);
            }
        }

        internal static CorsairError CorsairGetDevices(NmCorsairDeviceFilter filter, ref List<NmCorsairDeviceInfo> devices)
        {
            int structSize = Marshal.SizeOf(typeof(NmCorsairDeviceInfo));
            // With a 4-byte type field, one NmCorsairDeviceInfo is 4 + 3 * 128 + 4 + 4 = 396
            // bytes, so this buffer is 396 * 64 = 25344 bytes.
            IntPtr buffer = Marshal.AllocHGlobal(structSize * DevicesSizeMax);

            try
            {
                int size;
                CorsairError error = Is64Bit ? CUENativeX64Methods.CorsairGetDevices(filter, DevicesSizeMax, buffer, out size)
                                             : CUENativeX86Methods.CorsairGetDevices(filter, DevicesSizeMax, buffer, out size);

                // Entries are appended to whatever the caller's list already holds. On an error
                // the list is left unchanged.
                if (error == CorsairError.CE_Success)
                {
                    for (int index = 0; index < size; index++)
                    {
                        // ToInt64 keeps the offset arithmetic right in both 32-bit and 64-bit
                        // processes.
                        devices.Add((NmCorsairDeviceInfo)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + index * structSize), typeof(NmCorsairDeviceInfo)));
                    }
                }
                return error;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        internal static CorsairError CorsairRequestControl(string deviceId, CorsairAccessLevel accessLevel)
        {
            return Is64Bit ? CUENativeX64Methods.CorsairRequestControl(deviceId, accessLevel) : CUENativeX86Methods.CorsairRequestControl(deviceId, accessLevel);
        }

        internal static CorsairError CorsairGetLedPositions(string deviceId, ref List<NmCorsairLedPosition> ledPositions)
        {
            int structSize = Marshal.SizeOf(typeof(NmCorsairLedPosition));
            // One NmCorsairLedPosition is 24 bytes (uint, 4 bytes of padding, two doubles), so 512
            // entries take 12288 bytes.
            IntPtr buffer = Marshal.AllocHGlobal(structSize * LedPositionsSizeMax);

            try
            {
                int size;
                CorsairError error = Is64Bit ? CUENativeX64Methods.CorsairGetLedPositions(deviceId, LedPositionsSizeMax, buffer, out size)
                                             : CUENativeX86Methods.CorsairGetLedPositions(deviceId, LedPositionsSizeMax, buffer, out size);

                if (error == CorsairError.CE_Success)
                {
                    for (int index = 0; index < size; index++)
                    {
                        // Same append-only rule as in CorsairGetDevices.
                        ledPositions.Add((NmCorsairLedPosition)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + index * structSize), typeof(NmCorsairLedPosition)));
                    }
                }
                return error;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// ledColors is caller-owned memory for size NmCorsairLedColor entries. Nothing is
        /// allocated or freed here.
        /// </summary>
        internal static CorsairError CorsairGetLedColors(string deviceId, int size, IntPtr ledColors)
        {
            return Is64Bit ? CUENativeX64Methods.CorsairGetLedColors(deviceId, size, ledColors) : CUENativeX86Methods.CorsairGetLedColors(deviceId, size, ledColors);
        }

        internal static CorsairError CorsairSetLedColors(string deviceId, int size, IntPtr ledColors)
        {
            return Is64Bit ? CUENativeX64Methods.CorsairSetLedColors(deviceId, size, ledColors) : CUENativeX86Methods.CorsairSetLedColors(deviceId, size, ledColors);
        }

        /// <summary>
        /// Reads an Int32 property; 0 when it cannot be read.
        /// </summary>
        internal static int ReadDevicePropertySimpleInt32(string deviceId, CorsairDevicePropertyId propertyId, uint index)
        {
            NmCorsairProperty property;

            if (!ReadDeviceProperty(deviceId, propertyId, index, out property))
                return 0;

            return property.value.int32;
        }

        /// <summary>
        /// Reads an Int32Array property; empty when it cannot be read.
        /// </summary>
        internal static int[] ReadDevicePropertySimpleInt32Array(string deviceId, CorsairDevicePropertyId propertyId, uint index)
        {
            NmCorsairProperty property;

            // A successful read whose item pointer is zero also gives an empty array.
            if (!ReadDeviceProperty(deviceId, propertyId, index, out property) || property.value.array.items == IntPtr.Zero)
                return new int[0];

            int[] values = new int[property.value.array.count];
            // Copies count Int32 values from the SDK's memory into the managed array.
            Marshal.Copy(property.value.array.items, values, 0, values.Length);
            return values;
        }

        private static bool ReadDeviceProperty(string deviceId, CorsairDevicePropertyId propertyId, uint index, out NmCorsairProperty property)
        {
            IntPtr buffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NmCorsairProperty)));

            try
            {
                CorsairError error = Is64Bit ? CUENativeX64Methods.CorsairReadDeviceProperty(deviceId, propertyId, index, buffer)
                                             : CUENativeX86Methods.CorsairReadDeviceProperty(deviceId, propertyId, index, buffer);

                // Read even when the call failed. Both callers check the returned bool before
                // using the value.
                property = (NmCorsairProperty)Marshal.PtrToStructure(buffer, typeof(NmCorsairProperty));
                return error == CorsairError.CE_Success;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        private static void OnSessionStateChanged(IntPtr context, NmCorsairSessionStateChanged eventData)
        {
            // Stored before the event is raised, so handlers already see the new SesionState.
            SesionState = eventData.state;
            SessionStateChanged?.Invoke(null, eventData.state);
        }
    }
}
