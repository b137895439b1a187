using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Norrano.IC.Data.EnvironmentControl.HardwareMonitor;
using Xunit;

namespace Apps.Tests
{
    /// <summary>
    /// 009: the program run as it is started (mono UTHardwareMonitorCmd.exe ...), reading the board's
    /// sensor registers through the YccDrvv3 stand-in and the GPUs through the ADL and NVML stand-ins.
    /// </summary>
    public class UTHardwareMonitorCmdTests
    {
        private sealed class Run
        {
            public string Out;
            public string Error;
        }

        private static Run Start(string args, string libraryPath = null)
        {
            string exe = Path.Combine(Path.GetDirectoryName(typeof(UTHardwareMonitorCmdTests).Assembly.Location), "UTHardwareMonitorCmd.exe");
            // The program is run under mono as its own process. The test sees only its output, its
            // exit and the file it writes.
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            if (libraryPath != null)
            {
                // An empty folder here means the native driver libraries cannot be loaded.
                info.EnvironmentVariables["LD_LIBRARY_PATH"] = libraryPath;
            }
            using (Process process = Process.Start(info))
            {
                // Error output is drained alongside standard output. If both were read one after
                // the other, a full pipe on one side could block the child while the test waits on
                // the other.
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return new Run { Out = output, Error = error.Result };
            }
        }

        private static string[] Lines(string text)
        {
            // Blank lines, including the one after the final newline, are dropped. A trailing \r
            // is trimmed so Windows line ends compare the same.
            return text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray();
        }

        private static List<ICHardwareMonitoredData> ReadFile(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (List<ICHardwareMonitoredData>)new XmlSerializer(typeof(List<ICHardwareMonitoredData>)).Deserialize(stream);
            }
        }

        private static string TempXml()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
        }

        [Fact]
        public void All_ReadsBoardAndCards_AndSavesTheConvertedValues()
        {
            string path = TempXml();

            Run run = Start("-t All -o \"" + path + "\"");

            // 11 board readings plus 10 card readings make the 21 entries in the file.
            Assert.Equal(new[] { "Motherboard SensorData.Count = 11", "VGA SensorData.Count = 10", "Save file is successful." }, Lines(run.Out));
            List<ICHardwareMonitoredData> data = ReadFile(path);
            Assert.Equal(21, data.Count);
            // Value equality is exact on float, so each conversion must produce exactly the
            // expected float.
            Func<int, string, float> value = (i, title) => { Assert.Equal(title, data[i].Title); return data[i].Value; };
            // Board first: signed degrees, 1.35 MHz / (2 x count), ADC steps of 12 mV times the divider.
            Assert.Equal(40f, value(0, "CPU"));
            Assert.Equal("\u2103", data[0].Unit);
            // For example, 1,350,000 Hz / (2 × 375) = 1800 RPM.
            Assert.Equal(1800f, value(3, "CPU Fan"));
            Assert.Equal(0f, value(5, "System Fan 2"));
            Assert.Equal(12.024f, value(10, "+12V"));
            Assert.Equal("V", data[10].Unit);
            // Then the AMD card (millidegrees, 10 kHz, mV), then the NVIDIA card (mW).
            Assert.Equal(61f, value(11, "GPU Temperature"));
            Assert.Equal(1450f, value(12, "GPU Fan"));
            Assert.Equal(1800f, value(13, "GPU Core Clock"));
            Assert.Equal(1.15f, value(15, "GPU Core Voltage"));
            Assert.Equal(52f, value(16, "GPU Temperature"));
            Assert.Equal(123.456f, value(20, "GPU Power"));
            Assert.Equal(ICHardwareMonitorSensorTypes.Power, data[20].Type);
        }

        [Fact]
        public void CpuAndVga_ReadOnlyTheirOwnSide_AndWithoutOutputFileSaveNothing()
        {
            // "-t" and "--Type" are the same option, and a comma list selects both sides.
            Assert.Equal(new[] { "Motherboard SensorData.Count = 11" }, Lines(Start("-t CPU").Out));
            Assert.Equal(new[] { "VGA SensorData.Count = 10" }, Lines(Start("--Type VGA").Out));
            Assert.Equal(new[] { "Motherboard SensorData.Count = 11", "VGA SensorData.Count = 10" }, Lines(Start("-t CPU,VGA").Out));
        }

        [Fact]
        public void MbCpuFan_SavesOnlyTheCpuFanReading()
        {
            string path = TempXml();

            Run run = Start("-t MBCPUFAN -o \"" + path + "\"");

            Assert.Equal(new[] { "Motherboard SensorData.Count = 1", "Save file is successful." }, Lines(run.Out));
            ICHardwareMonitoredData fan = Assert.Single(ReadFile(path));
            Assert.Equal(ICHardwareMonitorSensorTypes.Fan, fan.Type);
            Assert.Equal("CPU Fan", fan.Title);
            Assert.Equal(1800f, fan.Value);
            Assert.Equal("RPM", fan.Unit);
        }

        [Fact]
        public void None_SavesAnEmptyList()
        {
            string path = TempXml();

            // None reads nothing but still writes the file, with an empty list.
            Run run = Start("-t None -o \"" + path + "\"");

            Assert.Equal(new[] { "Save file is successful." }, Lines(run.Out));
            Assert.Empty(ReadFile(path));
        }

        [Fact]
        public void WrongCaseOrUnknownValue_PrintsTheParserErrorAndHelp_AndDoesNothing()
        {
            string path = TempXml();

            // Type values are matched by name, case included, and a number is not taken as a
            // value.
            foreach (string type in new[] { "cpu", "5" })
            {
                Run run = Start("-t " + type + " -o \"" + path + "\"");

                Assert.Equal(string.Empty, run.Out);
                Assert.Contains("ERROR(S):", run.Error);
                Assert.Contains("Option 't, Type' is defined with a bad format.", run.Error);
                Assert.Contains("-o, --OutputFile", run.Error);
                // A bad option stops the run before anything is read or saved.
                Assert.False(File.Exists(path));
            }
        }

        [Fact]
        public void WithoutTheDriverLibraries_PrintsTheFailureTexts_AndSavesAnEmptyList()
        {
            string path = TempXml();
            string empty = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

            // With no driver libraries found, both sides fail but the file is still saved, with no
            // entries.
            Run run = Start("-t All -o \"" + path + "\"", empty);

            // These lines are compared word for word as printed.
            Assert.Equal(new[]
            {
                "Failed to read hradware monitor from motherboard.",
                "Failed to initialize VGA library. This may be caused by:",
                "1. VGA driver is missing.",
                "2. using onboard VGA output",
                "Failed to read hradware monitor from VGA card.",
                "Save file is successful.",
            }, Lines(run.Out));
            Assert.Empty(ReadFile(path));
        }
    }
}
