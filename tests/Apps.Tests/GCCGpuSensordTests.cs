using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Norrano.EnvironmentControl.Common;
using Norrano.EnvironmentControl.Common.CoolingDevice.Fan;
using Norrano.HardwareMonitor.Hardware;
using Norrano.HardwareMonitor.Hardware.GraphicsCard;
using Norrano.HardwareMonitor.Hardware.Mainboard;
using Norrano.IC.Data.Globalization;
using Norrano.IC.Profile;
using Norrano.NB.Devices.Win32;
using Xunit;
using SmartFanDataPointConfig = Norrano.SIV.Profile.CoolingDevice.Fan.CoordinateSystemDepositary.SmartFanDataPointConfig;

namespace Apps.Tests
{
    /// <summary>
    /// 014: the classes that GCCGpuSensord's (WPF) window joins, called as the window calls them: the
    /// GPU readings of the ADL and NVML stand-ins relayed to the board's controller (YccDrvv3 stand-in),
    /// and the check of the selected smart-fan profile. The profile folder is the real one (common
    /// application data); one that was there before is moved aside and put back.
    /// </summary>
    public class GCCGpuSensordTests : IDisposable
    {
        private readonly ProfileFolderAside m_profiles = new ProfileFolderAside(ICAPPTypes.CS_EnvironmentControlSvc);
        private readonly byte m_savedExternalTemperature;

        public GCCGpuSensordTests()
        {
            m_savedExternalTemperature = EcRam(MotherboardTemperatureTransmitter.ExternalTemperatureAddress, null);
        }

        public void Dispose()
        {
            EcRam(MotherboardTemperatureTransmitter.ExternalTemperatureAddress, m_savedExternalTemperature);
            m_profiles.Dispose();
        }

        /// <summary>
        /// Reads (value null) or writes a byte of the controller's RAM straight through the ports:
        /// LPC 0x4E/0x4F, sub-index 0x11 high address, 0x10 low address, 0x12 data.
        /// </summary>
        private static byte EcRam(uint address, byte? value)
        {
            Action<byte, byte> sub = (index, data) =>
            {
                NativeYccV2X64Methods.gb_outp(0x4E, 0x2E);
                NativeYccV2X64Methods.gb_outp(0x4F, index);
                NativeYccV2X64Methods.gb_outp(0x4E, 0x2F);
                NativeYccV2X64Methods.gb_outp(0x4F, data);
            };
            sub(0x11, (byte)(address >> 8));
            sub(0x10, (byte)address);
            NativeYccV2X64Methods.gb_outp(0x4E, 0x2E);
            NativeYccV2X64Methods.gb_outp(0x4F, 0x12);
            NativeYccV2X64Methods.gb_outp(0x4E, 0x2F);
            if (value.HasValue)
            {
                NativeYccV2X64Methods.gb_outp(0x4F, value.Value);
            }
            return NativeYccV2X64Methods.gb_inp(0x4F);
        }

        /// <summary>
        /// The window's CheckSmartFanProfile4AnyGpuTemperatureInput: the selected group of the
        /// index, its configs, any whose temperature input is the GPU's.
        /// </summary>
        private static bool SelectedProfileUsesGpuTemperature()
        {
            var manager = new ICFunctionPreference<SmartFanDataPointConfig>(ICAPPTypes.CS_EnvironmentControlSvc);
            var fileInfos = new List<ICFileInfoIndex>();
            manager.Read(ref fileInfos);
            int indexOfSelection = ICFileInfoIndex.IndexOfSelection(fileInfos);
            var configs = new List<SmartFanDataPointConfig>();
            if (indexOfSelection >= 0)
            {
                manager.ReadProfile(fileInfos[indexOfSelection], ref configs);
            }
            return configs.Any(c => SmartFanMultiCurveConfigConverter.ToProductDeviceType(c.TemperatureInputSelection) == ProductDeviceTypes.GPU_Thermistor);
        }

        private static List<SmartFanDataPointConfig> Curves(params int[] inputs)
        {
            return inputs.Select(i => new SmartFanDataPointConfig { TemperatureInputSelection = i }).ToList();
        }

        [Fact]
        public void Relay_HottestGpuReadingIsWrittenToTheBoardsController()
        {
            var transmitter = new MotherboardTemperatureTransmitter();
            Assert.True(transmitter.IsSupported);
            var written = new ManualResetEventSlim();
            List<TemperatureSensorData> polled = null;
            bool writeResult = false;
            var monitor = new GraphicsCardThermistorMonitor();
            monitor.DataAvailable += (sender, e) =>
            {
                // As the window's GPUThermistorMonitor_DataAvailable and Write2H2RAM do.
                int indexOfMax = e.Data.Count > 1 ? FindSensorData.IndexOfMax(e.Data) : 0;
                var input = new SmartFanTemperatureInputData();
                TemperatureSensorDataConverter.To(e.Data[indexOfMax], 0, ref input);
                writeResult = transmitter.Write(new List<SmartFanTemperatureInputData> { input });
                polled = e.Data;
                written.Set();
            };
            monitor.Interval = 50;

            Assert.True(monitor.Start());
            Assert.True(monitor.IsRunning());
            Assert.True(written.Wait(5000));
            monitor.Stop();
            Assert.False(monitor.IsRunning());

            // The AMD card (61 000 millidegrees) and the NVIDIA card (52 degrees).
            Assert.Equal(new[] { 61f, 52f }, polled.Select(d => d.Value));
            Assert.True(writeResult);
            Assert.Equal(61, EcRam(MotherboardTemperatureTransmitter.ExternalTemperatureAddress, null));
        }

        [Fact]
        public void HottestReading_Conversion_AndWrite_KeepTheirRules()
        {
            Func<float[], int> indexOfMax = values => FindSensorData.IndexOfMax(values.Select(v => new TemperatureSensorData { Value = v }).ToList());
            Assert.Equal(1, indexOfMax(new[] { 30f, 75f, 75f, 40f }));
            Assert.Equal(2, indexOfMax(new[] { 30f, 40f, 75.5f }));
            Assert.Equal(-1, indexOfMax(new float[0]));

            var input = new SmartFanTemperatureInputData();
            TemperatureSensorDataConverter.To(new TemperatureSensorData { Value = 149f, Unit = ICTemperatureUnitConverter.FahrenheitUnit }, 0, ref input);
            Assert.Equal(65f, input.Value, 3);
            Assert.Equal(0, input.Index);

            var transmitter = new MotherboardTemperatureTransmitter();
            Func<float, byte> write = value =>
            {
                Assert.True(transmitter.Write(new List<SmartFanTemperatureInputData> { new SmartFanTemperatureInputData { Index = 0, Value = value } }));
                return EcRam(MotherboardTemperatureTransmitter.ExternalTemperatureAddress, null);
            };
            Assert.Equal(61, write(60.5f));
            Assert.Equal(255, write(300f));
            Assert.Equal(0, write(-5f));
            Assert.False(transmitter.Write(null));
            Assert.False(transmitter.Write(new List<SmartFanTemperatureInputData>()));
            Assert.False(transmitter.Write(new List<SmartFanTemperatureInputData> { new SmartFanTemperatureInputData { Index = 1, Value = 70f } }));
            Assert.False(transmitter.Write(new List<SmartFanTemperatureInputData> { new SmartFanTemperatureInputData() }));
        }

        [Fact]
        public void ProfileCheck_FindsTheGpuInputOnlyInTheSelectedProfile()
        {
            var manager = new ICFunctionPreference<SmartFanDataPointConfig>(ICAPPTypes.CS_EnvironmentControlSvc);
            Assert.False(SelectedProfileUsesGpuTemperature());

            // Board inputs 0..2 only in the selected profile; the GPU input (3) in another one.
            Assert.True(manager.Add(new ICFileInfoIndex { KeyIndex = 1, Description = "Quiet", IsSelected = true }, Curves(0, 1, 2)));
            Assert.True(manager.Add(new ICFileInfoIndex { KeyIndex = 2, Description = "Gaming", IsSelected = false }, Curves(0, 3)));
            Assert.False(SelectedProfileUsesGpuTemperature());

            Assert.True(manager.UpdateGroup(new ICFileInfoIndex { KeyIndex = 2, Description = "Gaming", IsSelected = true }));
            Assert.True(SelectedProfileUsesGpuTemperature());

            // None chosen (-1) and numbers past the external input measure nothing known.
            Assert.Equal(ProductDeviceTypes.Unknown, SmartFanMultiCurveConfigConverter.ToProductDeviceType(-1));
            Assert.Equal(ProductDeviceTypes.Unknown, SmartFanMultiCurveConfigConverter.ToProductDeviceType(4));
        }
    }
}
