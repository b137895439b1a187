using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Norrano.HardwareMonitor.Hardware.GraphicsCard
{
    /// <summary>
    /// The calls of the AMD Display Library (atiadlxx.dll, installed with the graphics driver)
    /// that the monitor uses. Every call returns 0 (ADL_OK) on success.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static class AdlNativeMethods
    {
        /// <summary>
        /// A missing library throws DllNotFoundException on the first call; the monitor catches it
        /// as "no AMD driver".
        /// </summary>
        public const string ModuleName = "atiadlxx.dll";

        public const int Ok = 0;

        /// <summary>
        /// Value of AdapterInfo.VendorID that marks an AMD adapter; all other adapters are skipped.
        /// </summary>
        public const int VendorAmd = 1002;

        /// <summary>
        /// Sent as SpeedType, so FanSpeed comes back in RPM.
        /// </summary>
        public const int FanSpeedTypeRpm = 2;

        /// <summary>
        /// Character count of each fixed string field. Changing it moves every later field and the
        /// struct size used to step through the adapter buffer.
        /// </summary>
        public const int MaxPath = 256;

        /// <summary>
        /// The instance passed to ADL must stay reachable while the library may call it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr MallocCallback(int size);

        /// <summary>
        /// Field order and types must match the native layout, because the buffer is read in steps
        /// of Marshal.SizeOf of this struct. With Ansi, each string field takes MaxPath bytes, so
        /// one entry is 1572 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct AdapterInfo
        {
            public int Size;
            public int AdapterIndex;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxPath)]
            public string UDID;
            public int BusNumber;
            public int DeviceNumber;
            public int FunctionNumber;
            public int VendorID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxPath)]
            public string AdapterName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxPath)]
            public string DisplayName;
            public int Present;
            public int Exist;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxPath)]
            public string DriverPath;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxPath)]
            public string DriverPathExt;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxPath)]
            public string PNPString;
            public int OSDisplayIndex;
        }

        /// <summary>Temperature in millidegrees Celsius.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Temperature
        {
            /// <summary>
            /// Size must be set to the struct's size before the call, as ReadAmd does.
            /// </summary>
            public int Size;
            public int Value;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct FanSpeedValue
        {
            public int Size;
            public int SpeedType;
            public int FanSpeed;
            public int Flags;
        }

        /// <summary>Clocks in 10 kHz, Vddc in millivolts.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PMActivity
        {
            public int Size;
            public int EngineClock;
            public int MemoryClock;
            public int Vddc;
            public int ActivityPercent;
            public int CurrentPerformanceLevel;
            public int CurrentBusSpeed;
            public int CurrentBusLanes;
            public int MaximumBusLanes;
            public int Reserved;
        }

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern int ADL_Main_Control_Create(MallocCallback callback, int enumConnectedAdapters);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern int ADL_Main_Control_Destroy();

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern int ADL_Adapter_NumberOfAdapters_Get(out int numberOfAdapters);

        /// <summary>
        /// info is a buffer owned by the caller, inputSize bytes long, that ADL fills with
        /// AdapterInfo entries.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern int ADL_Adapter_AdapterInfo_Get(IntPtr info, int inputSize);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern int ADL_Overdrive5_Temperature_Get(int adapterIndex, int thermalControllerIndex, ref Temperature temperature);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern int ADL_Overdrive5_FanSpeed_Get(int adapterIndex, int thermalControllerIndex, ref FanSpeedValue fanSpeedValue);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern int ADL_Overdrive5_CurrentActivity_Get(int adapterIndex, ref PMActivity activity);
    }
}
