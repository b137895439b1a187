using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Norrano.HardwareMonitor.Hardware.GraphicsCard
{
    /// <summary>
    /// The calls of the NVIDIA Management Library (nvml.dll, installed with the graphics driver)
    /// that the monitor uses. Every call returns 0 (NVML_SUCCESS) on success.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static class NvmlNativeMethods
    {
        /// <summary>
        /// A missing library throws DllNotFoundException on the first call, which
        /// GraphicsCardHardwareMonitor catches.
        /// </summary>
        public const string ModuleName = "nvml.dll";

        public const int Success = 0;

        public const int TemperatureGpu = 0;

        public const int ClockGraphics = 0;

        public const int ClockMemory = 2;

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern int nvmlInit_v2();

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern int nvmlShutdown();

        /// <summary>
        /// ExactSpelling: the names must match the library's exports, including the _v2 suffix.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern int nvmlDeviceGetCount_v2(out uint deviceCount);

        /// <summary>
        /// The handle stays valid only until nvmlShutdown.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern int nvmlDeviceGetHandleByIndex_v2(uint index, out IntPtr device);

        /// <summary>Degrees Celsius.</summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern int nvmlDeviceGetTemperature(IntPtr device, int sensorType, out uint temperature);

        /// <summary>Fan duty in percent.</summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern int nvmlDeviceGetFanSpeed(IntPtr device, out uint speed);

        /// <summary>MHz.</summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern int nvmlDeviceGetClockInfo(IntPtr device, int clockType, out uint clockMHz);

        /// <summary>Milliwatts.</summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern int nvmlDeviceGetPowerUsage(IntPtr device, out uint powerMilliwatts);
    }
}
