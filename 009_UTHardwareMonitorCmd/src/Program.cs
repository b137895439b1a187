/*
 * Parses the command line and sends the motherboard CPU-fan type down one path and every other
 * type down a default path. Each path fills two lists, one for motherboard or CPU readings and one
 * for graphics card readings, and prints how many entries each holds. When an output file is
 * given, Write2File clones both lists into one list and writes it through
 * GenericConfigurationFileEx. Graphics card readings come from RetrieveGpuSensorData, which
 * initializes a GraphicsCardHardwareMonitor, reads AMD cards and then NVIDIA cards, and disposes
 * the monitor. Both lists are cleared once the file step is done.
 */
using CommandLine;
using Norrano.HardwareMonitor;
using Norrano.HardwareMonitor.Hardware.GraphicsCard;
using Norrano.HardwareMonitor.Hardware.Mainboard;
using Norrano.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using UTHardwareMonitorCmd.Data;
using SensorData = Norrano.IC.Data.EnvironmentControl.HardwareMonitor.ICHardwareMonitoredData;

namespace UTHardwareMonitorCmd
{
    class Program {
        static void Main(string[] args) {
            // WithParsed runs only when parsing succeeds; on bad arguments the default parser
            // prints its help text and no sensor is read.
            Parser.Default.ParseArguments<CommandLineOptions>(args)
                .WithParsed<CommandLineOptions>(o => {
                    // Only the exact MBCPUFAN value takes the fan path; any other value, including
                    // None, goes to the default path.
                    switch (o.Type) {
                        case DeviceTypes.MBCPUFAN:
                            WriteFile4MBCPUFan(o);
                            break;
                        default:
                            WriteFile4Default(o);
                            break;
                    }
                });
        }
        /// <summary>
        /// Reads only the motherboard CPU fan sensors; the graphics card list stays empty but is
        /// still passed so Write2File gets both lists.
        /// </summary>
        private static void WriteFile4MBCPUFan(CommandLineOptions sourceCommandLine) {
            List<SensorData> currentMotherboardSensorDatas = null;
            List<SensorData> currentGpuSensorDatas = null;

            // Both lists start out empty rather than null, because Write2File reads their Count
            // without a null check.
            currentMotherboardSensorDatas = new List<SensorData>();
            currentGpuSensorDatas = new List<SensorData>();

            // Main calls this method only for MBCPUFAN, so this test holds.
            if (sourceCommandLine.Type.HasFlag(DeviceTypes.MBCPUFAN)) {
                MotherboardHardwareMonitor motherboardHardwareMonitor = null;

                motherboardHardwareMonitor = new MotherboardHardwareMonitor();
                // The list is filled by ref, and an empty list after the call is reported as a
                // read failure.
                motherboardHardwareMonitor.Read(FanSensorTypes.CPU, ref currentMotherboardSensorDatas);
                if (currentMotherboardSensorDatas.Count > 0) {
                    Console.WriteLine("Motherboard SensorData.Count = {0}", currentMotherboardSensorDatas.Count);
                } else {
                    Console.WriteLine("Failed to read hradware monitor from motherboard.");
                }
            }

            // Without a non-blank -o value nothing is written, and only the counts are printed.
            if (!string.IsNullOrEmpty(sourceCommandLine.OutputFile) && !string.IsNullOrWhiteSpace(sourceCommandLine.OutputFile)) {
                if (Write2File(currentMotherboardSensorDatas, currentGpuSensorDatas, sourceCommandLine.OutputFile))
                {
                    Console.WriteLine("Save file is successful.");
                } else {
                    Console.WriteLine("Save file is failed.");
                }
            }
            // The lists were created above, so these null checks always pass, and clearing happens
            // after the file step.
            if (currentMotherboardSensorDatas != null && currentMotherboardSensorDatas.Count > 0) {
                currentMotherboardSensorDatas.Clear();
            }
            if (currentGpuSensorDatas != null && currentGpuSensorDatas.Count > 0) {
                currentGpuSensorDatas.Clear();
            }
        }
        /// <summary>
        /// Tests the CPU and VGA bits separately: Type CPU (1) gives 1 &amp; 2 = 0, so only the
        /// motherboard is read; All (3) reads both; None reads neither, so with -o an empty list is
        /// written.
        /// </summary>
        private static void WriteFile4Default(CommandLineOptions sourceCommandLine) {
            List<SensorData> currentCpuSensorDatas = null;
            List<SensorData> currentGpuSensorDatas = null;

            currentCpuSensorDatas = new List<SensorData>();
            currentGpuSensorDatas = new List<SensorData>();

            if (sourceCommandLine.Type.HasFlag(DeviceTypes.CPU)) {
                MotherboardHardwareMonitor motherboardHardwareMonitor = null;

                motherboardHardwareMonitor = new MotherboardHardwareMonitor();
                // This Read overload has no fan filter, and its readings go into the CPU list.
                motherboardHardwareMonitor.Read(ref currentCpuSensorDatas);
                if (currentCpuSensorDatas.Count > 0) {
                    Console.WriteLine("Motherboard SensorData.Count = {0}", currentCpuSensorDatas.Count);
                } else {
                    Console.WriteLine("Failed to read hradware monitor from motherboard.");
                }
            }

            if (sourceCommandLine.Type.HasFlag(DeviceTypes.VGA)) {
                // The callee clears the list first and leaves it empty on any failure, so a count
                // of zero here means the graphics card read failed.
                RetrieveGpuSensorData(ref currentGpuSensorDatas);
                if (currentGpuSensorDatas.Count > 0) {
                    Console.WriteLine("VGA SensorData.Count = {0}", currentGpuSensorDatas.Count);
                } else {
                    Console.WriteLine("Failed to read hradware monitor from VGA card.");
                }
            }

            if (!string.IsNullOrEmpty(sourceCommandLine.OutputFile) && !string.IsNullOrWhiteSpace(sourceCommandLine.OutputFile)) {
                if (Write2File(currentCpuSensorDatas, currentGpuSensorDatas, sourceCommandLine.OutputFile)) {
                    Console.WriteLine("Save file is successful.");
                } else {
                    Console.WriteLine("Save file is failed.");
                }
            }
            if (currentCpuSensorDatas != null && currentCpuSensorDatas.Count > 0) {
                currentCpuSensorDatas.Clear();
            }
            if (currentGpuSensorDatas != null && currentGpuSensorDatas.Count > 0) {
                currentGpuSensorDatas.Clear();
            }
        }
        /// <summary>
        /// A null list makes this return with nothing done. Otherwise the caller's list is cleared
        /// and refilled with clones of AMD readings followed by NVIDIA readings. Exceptions are
        /// printed, not rethrown, and the monitor is disposed in the finally block on every path.
        /// </summary>
        public static void RetrieveGpuSensorData(ref List<SensorData> pCurrentGpuSensorDatas) {
            GraphicsCardHardwareMonitor graphicsCardHardwareMonitor = null;
            List<SensorData> amdSensorDatas = null;
            List<SensorData> nvidiaSensorDatas = null;

            if (pCurrentGpuSensorDatas == null) {
                return;
            }
            if (pCurrentGpuSensorDatas.Count > 0) {
                pCurrentGpuSensorDatas.Clear();
            }

            try {
                graphicsCardHardwareMonitor = new GraphicsCardHardwareMonitor();
                // Initialize must succeed before IsSupported and the card counts are used; each
                // early return still passes through the finally block that disposes the monitor.
                if (!graphicsCardHardwareMonitor.Initialize()) {
                    Console.WriteLine("Failed to initialize VGA library. This may be caused by:");
                    Console.WriteLine("1. VGA driver is missing.");
                    Console.WriteLine("2. using onboard VGA output");
                    return;
                }
                if (!graphicsCardHardwareMonitor.IsSupported) {
                    Console.WriteLine("VGA library is not supported. This may be caused by:");
                    Console.WriteLine("1. VGA driver is missing.");
                    Console.WriteLine("2. using onboard VGA output");
                    return;
                }

                if (pCurrentGpuSensorDatas.Count > 0) {
                    pCurrentGpuSensorDatas.Clear();
                }
                amdSensorDatas = new List<SensorData>();
                // One Read per card index goes into the same list; with two AMD cards, Read runs
                // for index 0 and index 1.
                for (int i = 0; i < graphicsCardHardwareMonitor.AmdGpuCount; i++) {
                    graphicsCardHardwareMonitor.Read(GraphicsCardHardwareVendors.AMD, i, ref amdSensorDatas);
                }

                nvidiaSensorDatas = new List<SensorData>();
                for (int i = 0; i < graphicsCardHardwareMonitor.NvidiaGpuCount; i++) {
                    graphicsCardHardwareMonitor.Read(GraphicsCardHardwareVendors.NVIDIA, i, ref nvidiaSensorDatas);
                }

                // AMD entries are copied before NVIDIA ones, which fixes their order in the
                // output, and clones are added rather than the objects that were read.
                foreach (SensorData sensorData in amdSensorDatas) {
                    pCurrentGpuSensorDatas.Add((SensorData)sensorData.Clone());
                }
                foreach (SensorData sensorData in nvidiaSensorDatas) {
                    pCurrentGpuSensorDatas.Add((SensorData)sensorData.Clone());
                }
            } catch (Exception ex) {
                // After an exception the caller keeps whatever was copied before it, which is
                // nothing if a Read call threw.
                Console.WriteLine(ex);
            } finally {
                if (graphicsCardHardwareMonitor != null) {
                    graphicsCardHardwareMonitor.Dispose();
                }
            }
        }
        /// <summary>
        /// Returns false for a blank path or for any exception; both lists must be non-null because
        /// Count is read on them, and the merged list holds the CPU entries first, then the VGA
        /// entries.
        /// </summary>
        private static bool Write2File(List<SensorData> cpuSensorDatas, List<SensorData> vgaSensorDatas, string xmlFilePath) {
            bool _result = false;
            List<SensorData> _cpuVgaHwmData = null;

            if (string.IsNullOrEmpty(xmlFilePath) || string.IsNullOrWhiteSpace(xmlFilePath)) {
                return _result;
            }

            _cpuVgaHwmData = new List<SensorData>();
            if (cpuSensorDatas.Count > 0) {
                foreach (SensorData sensorData in cpuSensorDatas) {
                    _cpuVgaHwmData.Add((SensorData)sensorData.Clone());
                }
            }
            if (vgaSensorDatas.Count > 0) {
                foreach (SensorData sensorData in vgaSensorDatas) {
                    _cpuVgaHwmData.Add((SensorData)sensorData.Clone());
                }
            }
            try {
                // The configuration file object is bound to the given path, and the result of its
                // Write call becomes the return value.
                GenericConfigurationFileEx<List<SensorData>> cpuVgaHwm =
                    new GenericConfigurationFileEx<List<SensorData>>(xmlFilePath);

                _result = cpuVgaHwm.Write(_cpuVgaHwmData);
                _cpuVgaHwmData.Clear();
                cpuVgaHwm.Dispose();
            } catch {
                // Any failure while constructing, writing or disposing is reported only as false.
                _result = false;
            }
            return _result;
        }
    }
}
