using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Norrano.IC.Data.EnvironmentControl.HardwareMonitor;
using Norrano.IC.Data.Globalization;

namespace Norrano.HardwareMonitor.Hardware.GraphicsCard
{
    /// <summary>
    /// Reads the sensors of the AMD and NVIDIA graphics cards through their vendors' driver
    /// libraries (ADL, NVML) and converts the raw values to degrees Celsius, RPM, percent, MHz,
    /// volts and watts. Initialize first; Dispose releases both libraries.
    /// </summary>
    public class GraphicsCardHardwareMonitor : IDisposable
    {
        /// <summary>
        /// ADL allocates its returned buffers through this callback; static so that it outlives
        /// every native call.
        /// </summary>
        private static readonly AdlNativeMethods.MallocCallback AdlMalloc = Marshal.AllocHGlobal;

        /// <summary>
        /// One ADL adapter index per GPU; a position in this list is the gpuIndex of Read.
        /// </summary>
        private readonly List<int> m_amdAdapterIndexes = new List<int>();
        /// <summary>
        /// NVML handles, usable only until nvmlShutdown, so Dispose clears them first.
        /// </summary>
        private readonly List<IntPtr> m_nvidiaDevices = new List<IntPtr>();
        /// <summary>
        /// Set once the library is initialised, even if listing GPUs fails later, so Dispose still
        /// shuts it down.
        /// </summary>
        private bool m_adlCreated;
        private bool m_nvmlInitialized;

        public GraphicsCardHardwareMonitor()
        {
        }

        /// <summary>
        /// Gets a value indicating whether at least one graphics card was found.
        /// </summary>
        public bool IsSupported
        {
            get { return AmdGpuCount + NvidiaGpuCount > 0; }
        }

        public int AmdGpuCount
        {
            get { return m_amdAdapterIndexes.Count; }
        }

        public int NvidiaGpuCount
        {
            get { return m_nvidiaDevices.Count; }
        }

        /// <summary>
        /// Loads the vendor libraries and lists their GPUs. Returns false when neither library
        /// could be loaded (no graphics driver).
        /// </summary>
        public bool Initialize()
        {
            // The flags keep a repeated Initialize from creating a library twice or listing its
            // GPUs again.
            if (!m_adlCreated)
                InitializeAmd();
            if (!m_nvmlInitialized)
                InitializeNvidia();

            // True also when a library loaded but found no GPU; callers check IsSupported as well.
            return m_adlCreated || m_nvmlInitialized;
        }

        /// <summary>
        /// Appends the readings of one GPU of a vendor to the list. An index out of range adds nothing.
        /// </summary>
        public void Read(GraphicsCardHardwareVendors vendor, int gpuIndex, ref List<ICHardwareMonitoredData> sensorDatas)
        {
            // A null list is replaced; through ref the caller gets the new list.
            if (sensorDatas == null)
                sensorDatas = new List<ICHardwareMonitoredData>();

            switch (vendor)
            {
                case GraphicsCardHardwareVendors.AMD:
                    if (gpuIndex >= 0 && gpuIndex < m_amdAdapterIndexes.Count)
                        ReadAmd(gpuIndex, m_amdAdapterIndexes[gpuIndex], sensorDatas);
                    break;
                case GraphicsCardHardwareVendors.NVIDIA:
                    if (gpuIndex >= 0 && gpuIndex < m_nvidiaDevices.Count)
                        ReadNvidia(gpuIndex, m_nvidiaDevices[gpuIndex], sensorDatas);
                    break;
            }
        }

        public void Dispose()
        {
            // Indexes and handles belong to the libraries, so they are cleared before shutdown.
            // Clearing the flags makes a second Dispose do nothing.
            m_amdAdapterIndexes.Clear();
            m_nvidiaDevices.Clear();
            if (m_adlCreated)
            {
                AdlNativeMethods.ADL_Main_Control_Destroy();
                m_adlCreated = false;
            }
            if (m_nvmlInitialized)
            {
                NvmlNativeMethods.nvmlShutdown();
                m_nvmlInitialized = false;
            }
        }

        private void InitializeAmd()
        {
            try
            {
                // An absent library or export means no AMD support rather than an error;
                // m_adlCreated stays false.
                if (AdlNativeMethods.ADL_Main_Control_Create(AdlMalloc, 1) != AdlNativeMethods.Ok)
                    return;
            }
            catch (DllNotFoundException)
            {
                return;
            }
            catch (EntryPointNotFoundException)
            {
                return;
            }
            m_adlCreated = true;

            int count;
            if (AdlNativeMethods.ADL_Adapter_NumberOfAdapters_Get(out count) != AdlNativeMethods.Ok || count <= 0)
                return;

            // ADL lists one adapter per display output; the adapters of one GPU share its bus number.
            int size = Marshal.SizeOf(typeof(AdlNativeMethods.AdapterInfo));
            // Example: 6 adapters need 6 × 1572 = 9432 bytes.
            IntPtr buffer = Marshal.AllocHGlobal(size * count);
            try
            {
                if (AdlNativeMethods.ADL_Adapter_AdapterInfo_Get(buffer, size * count) != AdlNativeMethods.Ok)
                    return;

                List<int> busNumbers = new List<int>();
                for (int i = 0; i < count; i++)
                {
                    // The offset is computed in 64 bits, so i * size cannot overflow int.
                    var info = (AdlNativeMethods.AdapterInfo)Marshal.PtrToStructure(
                        new IntPtr(buffer.ToInt64() + (long)i * size), typeof(AdlNativeMethods.AdapterInfo));
                    // ADL lists one adapter per output, so only the first adapter of each bus
                    // number is kept, which gives one entry per GPU. Other vendors are skipped.
                    if (info.VendorID != AdlNativeMethods.VendorAmd || busNumbers.Contains(info.BusNumber))
                        continue;
                    busNumbers.Add(info.BusNumber);
                    m_amdAdapterIndexes.Add(info.AdapterIndex);
                }
            }
            finally
            {
                // Freed also when AdapterInfo_Get fails and the method returns early.
                Marshal.FreeHGlobal(buffer);
            }
        }

        private void InitializeNvidia()
        {
            try
            {
                if (NvmlNativeMethods.nvmlInit_v2() != NvmlNativeMethods.Success)
                    return;
            }
            catch (DllNotFoundException)
            {
                return;
            }
            catch (EntryPointNotFoundException)
            {
                return;
            }
            m_nvmlInitialized = true;

            uint count;
            // If the count fails, no GPUs are listed, but the library stays initialised until
            // Dispose.
            if (NvmlNativeMethods.nvmlDeviceGetCount_v2(out count) != NvmlNativeMethods.Success)
                return;

            for (uint i = 0; i < count; i++)
            {
                IntPtr device;
                // A device whose handle fails is left out, so a gpuIndex can differ from the NVML
                // index.
                if (NvmlNativeMethods.nvmlDeviceGetHandleByIndex_v2(i, out device) == NvmlNativeMethods.Success)
                    m_nvidiaDevices.Add(device);
            }
        }

        private static void ReadAmd(int gpuIndex, int adapterIndex, List<ICHardwareMonitoredData> sensorDatas)
        {
            // All readings of one GPU share one timestamp.
            DateTime now = DateTime.Now;

            // Millidegrees: 65000 becomes 65 °C.
            var temperature = new AdlNativeMethods.Temperature() { Size = Marshal.SizeOf(typeof(AdlNativeMethods.Temperature)) };
            if (AdlNativeMethods.ADL_Overdrive5_Temperature_Get(adapterIndex, 0, ref temperature) == AdlNativeMethods.Ok)
            {
                sensorDatas.Add(Create(ICHardwareMonitorSensorTypes.Temperature, "GPU Temperature", gpuIndex,
                    temperature.Value / 1000f, ICTemperatureUnitConverter.CelsiusUnit, now));
            }

            var fan = new AdlNativeMethods.FanSpeedValue()
            {
                Size = Marshal.SizeOf(typeof(AdlNativeMethods.FanSpeedValue)),
                SpeedType = AdlNativeMethods.FanSpeedTypeRpm,
            };
            // Each reading is independent; one that fails is skipped, so the number of entries per
            // GPU varies.
            if (AdlNativeMethods.ADL_Overdrive5_FanSpeed_Get(adapterIndex, 0, ref fan) == AdlNativeMethods.Ok)
            {
                sensorDatas.Add(Create(ICHardwareMonitorSensorTypes.Fan, "GPU Fan", gpuIndex, fan.FanSpeed, "RPM", now));
            }

            var activity = new AdlNativeMethods.PMActivity() { Size = Marshal.SizeOf(typeof(AdlNativeMethods.PMActivity)) };
            if (AdlNativeMethods.ADL_Overdrive5_CurrentActivity_Get(adapterIndex, ref activity) == AdlNativeMethods.Ok)
            {
                // Clocks are in 10 kHz, so 85000 becomes 850 MHz. Vddc 1150 mV becomes 1.15 V.
                sensorDatas.Add(Create(ICHardwareMonitorSensorTypes.Frequency, "GPU Core Clock", gpuIndex,
                    activity.EngineClock / 100f, "MHz", now));
                sensorDatas.Add(Create(ICHardwareMonitorSensorTypes.Frequency, "GPU Memory Clock", gpuIndex,
                    activity.MemoryClock / 100f, "MHz", now));
                sensorDatas.Add(Create(ICHardwareMonitorSensorTypes.Voltage, "GPU Core Voltage", gpuIndex,
                    activity.Vddc / 1000f, "V", now));
            }
        }

        private static void ReadNvidia(int gpuIndex, IntPtr device, List<ICHardwareMonitoredData> sensorDatas)
        {
            DateTime now = DateTime.Now;
            uint value;

            if (NvmlNativeMethods.nvmlDeviceGetTemperature(device, NvmlNativeMethods.TemperatureGpu, out value) == NvmlNativeMethods.Success)
            {
                sensorDatas.Add(Create(ICHardwareMonitorSensorTypes.Temperature, "GPU Temperature", gpuIndex,
                    value, ICTemperatureUnitConverter.CelsiusUnit, now));
            }
            if (NvmlNativeMethods.nvmlDeviceGetFanSpeed(device, out value) == NvmlNativeMethods.Success)
            {
                // NVML gives fan duty in percent, so it is typed Control; the AMD fan in RPM is
                // typed Fan.
                sensorDatas.Add(Create(ICHardwareMonitorSensorTypes.Control, "GPU Fan", gpuIndex, value, "%", now));
            }
            if (NvmlNativeMethods.nvmlDeviceGetClockInfo(device, NvmlNativeMethods.ClockGraphics, out value) == NvmlNativeMethods.Success)
            {
                sensorDatas.Add(Create(ICHardwareMonitorSensorTypes.Frequency, "GPU Core Clock", gpuIndex, value, "MHz", now));
            }
            if (NvmlNativeMethods.nvmlDeviceGetClockInfo(device, NvmlNativeMethods.ClockMemory, out value) == NvmlNativeMethods.Success)
            {
                sensorDatas.Add(Create(ICHardwareMonitorSensorTypes.Frequency, "GPU Memory Clock", gpuIndex, value, "MHz", now));
            }
            if (NvmlNativeMethods.nvmlDeviceGetPowerUsage(device, out value) == NvmlNativeMethods.Success)
            {
                // Milliwatts: 150000 becomes 150 W.
                sensorDatas.Add(Create(ICHardwareMonitorSensorTypes.Power, "GPU Power", gpuIndex, value / 1000f, "W", now));
            }
        }

        /// <summary>
        /// DeviceUUID holds the gpuIndex within its vendor, so an AMD GPU and an NVIDIA GPU can
        /// share a value.
        /// </summary>
        private static ICHardwareMonitoredData Create(ICHardwareMonitorSensorTypes type, string title, int gpuIndex, float value, string unit, DateTime now)
        {
            return new ICHardwareMonitoredData()
            {
                Type = type,
                Title = title,
                DeviceUUID = (ushort)gpuIndex,
                Value = value,
                Unit = unit,
                DetectionTime = now,
            };
        }
    }
}
