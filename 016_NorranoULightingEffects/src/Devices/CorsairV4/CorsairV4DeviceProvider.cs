using Norrano.ULightingEffects.Devices.CorsairV4.Native;
using Norrano.ULightingEffects.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;

namespace Norrano.ULightingEffects.Devices.CorsairV4
{
    /// <summary>
    /// This provider requests the corsair engine of Corsair-RGB Series devices.
    /// </summary>
    public class CorsairV4DeviceProvider : ICorsairV4DeviceProvider, IDisposable
    {
        /// <summary>
        /// One shared instance. Instance and ReleaseInstance take no lock.
        /// </summary>
        private static CorsairV4DeviceProvider m_instance;

        /// <summary>
        /// Gets or sets the timeout to wait for Corsair engine.
        /// </summary>
        public static TimeSpan ConnectionTimeout { get; set; } = TimeSpan.FromMilliseconds(500);

        /// <summary>
        /// Gets or sets the flag indicating whether exlusive access should be requested or not.
        /// </summary>
        public static bool ExclusiveAccess { get; set; } = false;

        #region Public functions

        /// <summary>
        /// Create a new instance of the <see cref="CorsairV4DeviceProvider"/> class.
        /// </summary>
        public CorsairV4DeviceProvider()
        {
            m_sessionDetails = null;

            SessionDetails = new CorsairV4SessionDetails();
            IsInitialized = false;
            ThrowsExceptions = false;
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        public static CorsairV4DeviceProvider Instance
        {
            get
            {
                // Created lazily, so after ReleaseInstance a new, uninitialized provider is made.
                if (m_instance == null)
                {
                    m_instance = new CorsairV4DeviceProvider();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Release the instance.
        /// </summary>
        public static void ReleaseInstance()
        {
            if (m_instance != null)
            {
                // The SDK is disconnected before the reference is dropped.
                m_instance.Dispose();
                m_instance = null;
            }
        }

        /// <summary>
        /// Occurs when an exception is thrown within the device provider.
        /// </summary>
        public event EventHandler<UleExceptionEventArgs> Exception;

        /// <summary>
        /// Gets the detailed session information.
        /// </summary>
        /// <exception cref="InvalidOperationException">The CUE session is not created or could not be initialized.</exception>
        public CorsairV4SessionDetails SessionDetails
        {
            get
            {
                // Null only until a session object is set; the constructor assigns an empty one.
                if (m_sessionDetails == null)
                {
                    return null;
                }

                // An empty host version means the details were never loaded. The SDK is queried
                // again on each get until it succeeds; until then the empty object is returned.
                if (string.IsNullOrEmpty(m_sessionDetails.ServerHostVersion) || string.IsNullOrEmpty(m_sessionDetails.ServerHostVersion))
                {
                    NmCorsairSessionDetails nativeDetails = null;

                    if (CUESDK.CorsairGetSessionDetails(out nativeDetails) == CorsairError.CE_Success)
                    {
                        m_sessionDetails = new CorsairV4SessionDetails(nativeDetails);
                    }
                }
                return m_sessionDetails;
            }
            private set
            {
                m_sessionDetails = value;
            }
        }

        /// <summary>
        /// Gets a <see cref="Boolean"/> value indicating whether the provider is initialized or not.
        /// </summary>
        public bool IsInitialized { get; protected set; }

        /// <summary>
        /// Gets a <see cref="Boolean"/> value indicating whether the provider throws exceptions or not.
        /// </summary>
        public bool ThrowsExceptions { get; protected set; }

        /// <summary>
        /// Gets a <see cref="Boolean"/> value indicating whether the provider is disposed or not.
        /// </summary>
        public bool IsDisposed { get; protected set; }

        /// <summary>
        /// Gets the loaded devices.
        /// </summary>
        public virtual IEnumerable<ICorsairV4RGBDevice> Devices { get; protected set; } = Enumerable.Empty<ICorsairV4RGBDevice>();

        /// <summary>
        /// Initializes the specified device provider.
        /// </summary>
        /// <param name="deviceTypeMask">A <see cref="CorsairDeviceType"/> value indicating which types of devices should be lighted up.</param>
        /// <param name="throwExceptions">A <see cref="Boolean"/> value indicating whether the provider should throw exceptions or log them.</param>
        /// <returns>A <see cref="Boolean"/> value indicating whether the method was successful (<see langword="true" />) or not (<see langword="false"/>).</returns>
        public bool Initialize(CorsairDeviceType deviceTypeMask = CorsairDeviceType.MemoryModule, bool throwExceptions = false)
        {
            bool success = false;

            ThrowsExceptions = throwExceptions;

            // An Unknown mask returns false without contacting the SDK, and IsInitialized is left
            // unchanged.
            if (deviceTypeMask == CorsairDeviceType.Unknown)
            {
                return success;
            }

            try
            {
                InitializeSDK();
                if (CUESDK.SesionState != CorsairSessionState.Connected)
                {
                    return false;
                }
                // ToList runs LoadDevices right here, so its SDK calls and errors fall inside this
                // try. The result is wrapped as read-only.
                this.Devices = new ReadOnlyCollection<ICorsairV4RGBDevice>(LoadDevices(deviceTypeMask).ToList());

                LogFile.wrLog("CorsairV4DeviceProvider Initialize OK.", true);
                IsInitialized = true;
                success = true;
            }
            catch (Exception ex)
            {
                LogFile.wrLog("CorsairV4DeviceProvider Initialize Exception: " + ex.Message, true);
                // With throwExceptions false, the error is only raised as an event and the method
                // returns false.
                Throw(ex, true);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Perform application-defined tasks associated with freeing, 
        /// releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            ///  Prevents the finalizer from running the code in the 
            ///  finalizer a second time.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Private functions

        private CorsairV4SessionDetails m_sessionDetails;

        /// <summary>
        /// Dispose unmanaged resources.
        /// </summary>
        /// <param name="disposing">indicates whether the object is disposing.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                try
                {
                    // Disconnect is attempted once. IsDisposed is set even if it fails, so there
                    // is no retry.
                    CUESDK.CorsairDisconnect();
                    IsInitialized = false;
                }
                catch (Exception ex)
                {
                    Throw(ex, true);
                }

                IsDisposed = true;
            }
        }

        /// <summary>
        /// Initializes the Corsair engine and requests a session.
        /// </summary>
        protected virtual void InitializeSDK()
        {
            CorsairError error = CorsairError.CE_Success;
            ManualResetEventSlim waitEvent = new ManualResetEventSlim(false);

            NmCorsairSessionDetails nativeDetails = null;
            string errorMessage = string.Empty;

            // Connecting is asynchronous. This handler signals when the state reaches Connected,
            // so the wait below can end early.
            EventHandler<CorsairSessionState> sessionStateHandler = (sender, state) =>
            {
                if (state == CorsairSessionState.Connected)
                {
                    waitEvent.Set();
                }
            };

            try
            {
                // We need to watch the session status. So we register to the event.
                CUESDK.SessionStateChanged += sessionStateHandler;

                error = CUESDK.CorsairConnect();

                if (error != CorsairError.CE_Success)
                {
                    errorMessage = $"Failed to initialized Corsair-SDK. (ErrorCode: {error})";
                    Throw(new InvalidOperationException(errorMessage), false);
                }

                // Waits up to ConnectionTimeout, which defaults to 500 ms.
                if (!waitEvent.Wait(ConnectionTimeout))
                {
                    errorMessage = $"Failed to initialized Corsair-SDK. (Timeout - Current connection state: {CUESDK.SesionState})";
                    Throw(new TimeoutException(errorMessage), false);
                }

                error = CUESDK.CorsairGetSessionDetails(out nativeDetails);

                if (error != CorsairError.CE_Success)
                {
                    errorMessage = $"Failed to get session details. (ErrorCode: {error})";
                    Throw(new InvalidOperationException(errorMessage), false);
                }

                SessionDetails = new CorsairV4SessionDetails(nativeDetails);
            }
            catch (Exception stException)
            {
                LogFile.wrLog("InitializeSDK Exception: " + stException.Message, true);
                // Failures from the steps above pass through Throw again here. Whether they
                // propagate depends on ThrowsExceptions and the event handlers.
                Throw(stException, false);
            }
            finally
            {
                // The handler is removed on every path, so the static SDK event does not keep this
                // handler and its wait event alive.
                CUESDK.SessionStateChanged -= sessionStateHandler;
            }
        }

        /// <summary>
        /// Gets alls devices matching the specified type mask.
        /// </summary>
        /// <param name="deviceTypeMask">A <see cref="CorsairDeviceType"/> value indicating which types of devices should be included.</param>
        /// <returns>The Corsair devices matching the specified type mask.</returns>
        protected virtual IEnumerable<ICorsairV4RGBDevice> LoadDevices(CorsairDeviceType deviceTypeMask)
        {
            CorsairError error = CorsairError.CE_Success;
            List<ICorsairV4RGBDevice> foundDevices = new List<ICorsairV4RGBDevice>();
            List<NmCorsairDeviceInfo> nativeInfos;

            if (deviceTypeMask == CorsairDeviceType.Unknown)
            {
                return foundDevices;
            }

            nativeInfos = new List<NmCorsairDeviceInfo>();
            error = CUESDK.CorsairGetDevices(new NmCorsairDeviceFilter(deviceTypeMask), ref nativeInfos);

            if (error != CorsairError.CE_Success)
            {
                string tmpMsg = $"Failed to load devices. (ErrorCode: {error})";
                LogFile.wrLog("LoadDevices : " + tmpMsg, true);
                Throw(new InvalidOperationException(tmpMsg), false);
            }

            foreach (NmCorsairDeviceInfo nativeInfo in nativeInfos)
            {
                int channelLedCount = 0;
                int ledOffset = 0;

                // A device without an id cannot be addressed, so it is skipped.
                if (string.IsNullOrEmpty(nativeInfo.id) || string.IsNullOrWhiteSpace(nativeInfo.id))
                {
                    continue;
                }

                // Access is Shared by default, so other lighting software can keep control.
                var accessLevel = ExclusiveAccess ? CorsairAccessLevel.ExclusiveLightingControl : CorsairAccessLevel.Shared;
                error = CUESDK.CorsairRequestControl(nativeInfo.id, accessLevel);


                if (error != CorsairError.CE_Success)
                {
                    string tmpMsg = $"Failed to take control of device '{nativeInfo.id}'. (ErrorCode: {error})";
                    Throw(new InvalidOperationException(tmpMsg), false);
                }

                // Get the dominator.
                ReadChannelLedCount(nativeInfo, out channelLedCount);

                // Get device...
                FindDevice(nativeInfo, channelLedCount, ref foundDevices, false);

                // Get  device offset
                ledOffset = 0;
                // The device's own LEDs are the total minus the channel LEDs; for example, 20
                // total with 12 on channels gives 8. Channel devices are indexed after these.
                ledOffset = nativeInfo.ledCount - channelLedCount;

                // Get channel device
                FindChannelDevice(nativeInfo, ledOffset, ref foundDevices, false);
            }

            return foundDevices;
        }

        /// <summary>
        /// Called when an exception is thrown.
        /// </summary>
        /// <param name="args">A <see cref="UleExceptionEventArgs"/> instance containing the event data.</param>
        protected virtual void OnException(UleExceptionEventArgs args)
        {
            Exception?.Invoke(this, args);
        }

        /// <summary>
        /// Throws or logs an exception.
        /// </summary>
        /// <param name="ex">The exception to log or throw.</param>
        /// <param name="isCritical">A <see cref="Boolean"/> value indicating whether the exception is critical.</param>
        protected virtual void Throw(Exception ex, bool isCritical = false)
        {
            UleExceptionEventArgs exceptionArgs = null;

            try
            {
                // Handlers may change Throw on the args; its starting value comes from
                // ThrowsExceptions.
                exceptionArgs = new UleExceptionEventArgs(ex, isCritical, ThrowsExceptions);
                OnException(exceptionArgs);
            }
            catch
            {
                // The exception was handled by the user and he decided to throw.
            }

            if (exceptionArgs.Throw)
            {
                throw new UleDeviceProviderException(ex, isCritical);
            }
        }

        /// <summary>
        /// Create a single Corsair device instance.
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <param name="channelLedCount"></param>
        /// <param name="foundDevices"></param>
        /// <param name="bClearFoundDevice"></param>
        private void FindDevice(NmCorsairDeviceInfo deviceInfo, int channelLedCount, ref List<ICorsairV4RGBDevice> foundDevices, bool bClearFoundDevice = false)
        {
            int deviceLedOffset = 0;

            if (null == deviceInfo)
            {
                return;
            }

            if (null == foundDevices)
            {
                return;
            }

            /// Clear founded device
            if (bClearFoundDevice)
            {
                if (foundDevices.Count > 0)
                {
                    foundDevices.Clear();
                }
            }

            // Get device led offset.
            deviceLedOffset = deviceInfo.ledCount - channelLedCount;
            // A device entry at offset 0 is made only when the device has its own LEDs. With none,
            // only its channel devices are added.
            if (deviceLedOffset > 0)
            {
                if (deviceInfo.type == CorsairDeviceType.MemoryModule)
                {
                    CorsairV4MemoryRGBDeviceInfo nativeInfo = new CorsairV4MemoryRGBDeviceInfo(deviceInfo, deviceLedOffset, 0);
                    CorsairMemoryRGBDevice corsairDevice = new CorsairMemoryRGBDevice(nativeInfo);
                    foundDevices.Add(corsairDevice);
                }
                else
                {
                    Throw(new InvalidOperationException("Unknown Device-Type"), false);
                }
            }
        }

        /// <summary>
        /// Create a channel device instances.
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <param name="deviceLedCount"></param>
        /// <param name="foundDevices"></param>
        /// <param name="bClearFoundDevice"></param>
        private void FindChannelDevice(NmCorsairDeviceInfo deviceInfo, int deviceLedCount,
                                                                ref List<ICorsairV4RGBDevice> foundDevices, bool bClearFoundDevice = false)
        {
            int dominatorOffset = 0;
            int memChannelNumber = 0;
            int channelDevLedCount = 0;

            if (null == deviceInfo)
            {
                return;
            }

            if (null == foundDevices)
            {
                return;
            }

            /// Clear founded device
            if (bClearFoundDevice)
            {
                if (foundDevices.Count > 0)
                {
                    foundDevices.Clear();
                }
            }


            // Channel LEDs follow the device's own LEDs, and each channel device starts where the
            // previous one ended. For example, 8 own LEDs and two channel devices of 10 give
            // offsets 8 and 18.
            dominatorOffset = deviceLedCount;
            for (int iChIndex = 0; iChIndex < deviceInfo.channelCount; iChIndex++)
            {
                memChannelNumber = 0;
                memChannelNumber = CUESDK.ReadDevicePropertySimpleInt32(deviceInfo.id, CorsairDevicePropertyId.ChannelDeviceCount, (uint)iChIndex);
                if (memChannelNumber > 0)
                {
                    int[] memChannelArr = CUESDK.ReadDevicePropertySimpleInt32Array(deviceInfo.id, CorsairDevicePropertyId.ChannelDeviceLedCountArray, (uint)iChIndex);
                    int[] memChannelTypeArr = CUESDK.ReadDevicePropertySimpleInt32Array(deviceInfo.id, CorsairDevicePropertyId.ChannelDeviceTypeArray, (uint)iChIndex);

                    for (int iMemChn = 0; iMemChn < memChannelNumber; iMemChn++)
                    {
                        channelDevLedCount = 0;
                        int devType = memChannelTypeArr[iMemChn];

                        channelDevLedCount = memChannelArr[iMemChn];
                        // Non-DRAM devices are skipped, but the offset still advances so later
                        // DRAM devices keep correct offsets.
                        if (devType == (int)CorsairChannelDeviceType.DRAM)
                        {
                            CorsairV4MemoryRGBDeviceInfo memDevStructInfo = new CorsairV4MemoryRGBDeviceInfo(
                                                                                            deviceInfo, channelDevLedCount, dominatorOffset, "DRAM");
                            CorsairMemoryRGBDevice corsairDevice = new CorsairMemoryRGBDevice(memDevStructInfo);
                            foundDevices.Add(corsairDevice);
                        }

                        dominatorOffset += channelDevLedCount;
                    }   // for (int iMemChn = 0; iMemChn < memChannelNumber; iMemChn++)
                }
            }

        }

        /// <summary>
        /// Sums the LED counts over all channels; the result is 0 for a null info or when there are
        /// no channels.
        /// </summary>
        private void ReadChannelLedCount(NmCorsairDeviceInfo deviceInfo, out int channelLedCount)
        {
            channelLedCount = 0;
            if (null == deviceInfo)
            {
                return;
            }

            // Get channel led count.
            for (int iChIndex = 0; iChIndex < deviceInfo.channelCount; iChIndex++)
            {
                channelLedCount += CUESDK.ReadDevicePropertySimpleInt32(deviceInfo.id, CorsairDevicePropertyId.ChannelLedCount, (uint)iChIndex);
            }
        }

        #endregion Private functions

    }
}
