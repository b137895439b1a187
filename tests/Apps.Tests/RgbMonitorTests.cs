using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using RGBFI;
using RgbCommon;
using RgbMonitor;
using Xunit;

namespace Apps.Tests
{
    /// <summary>
    /// The monitor controller's reports as the GHidApi stand-in keeps them: the last report written
    /// with each command is read back with that command. Zone reports (0x20 zone 0, 0x21 zone 1)
    /// carry DataFormat_8297 from byte 2.
    /// </summary>
    internal static class MonitorReports
    {
        private const ushort Vid = 0x048D;
        private const ushort Pid = 0x8295;

        public static byte[] Read(byte command)
        {
            var data = new byte[64];
            data[0] = 0xCC;
            data[1] = command;
            InvkGHidApi.ReadDataFromDevice(Vid, Pid, 0, data, 64);
            return data;
        }

        public static void Write(byte[] report)
        {
            InvkGHidApi.WriteDataToDevice(Vid, Pid, 0, report, 64);
        }

        /// <summary>Writes an empty report with each command, so a later read shows only what came after.</summary>
        public static void Clear(params byte[] commands)
        {
            foreach (byte command in commands)
            {
                var data = new byte[64];
                data[0] = 0xCC;
                data[1] = command;
                Write(data);
            }
        }

        public static byte Mode(byte[] r) => r[11];
        public static byte MaxBrightness(byte[] r) => r[12];
        public static uint Colour(byte[] r) => BitConverter.ToUInt32(r, 14);
        public static int[] TimeBases(byte[] r) => new[] { 22, 24, 26, 28 }.Select(i => (int)BitConverter.ToUInt16(r, i)).ToArray();

        /// <summary>
        /// Runs the action with the stand-in logging every report to a file (GHIDAPI_LOG), waits,
        /// runs stop, and gives the strip frames streamed meanwhile (reports 0x58, offset in bytes
        /// 2-3, length in byte 4), each frame joined from its chunks.
        /// </summary>
        public static List<byte[]> StripFrames(Action action, int waitMs, Action stop)
        {
            string log = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("GHIDAPI_LOG", log);
            try
            {
                action();
                Thread.Sleep(waitMs);
                stop();
            }
            finally
            {
                Environment.SetEnvironmentVariable("GHIDAPI_LOG", null);
            }
            var frames = new List<byte[]>();
            List<byte> frame = null;
            foreach (string line in File.ReadAllLines(log))
            {
                byte[] r = line.Substring(line.IndexOf(':', line.IndexOf("dev")) + 1)
                    .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(h => Convert.ToByte(h, 16)).ToArray();
                if (r[1] != 0x58)
                {
                    continue;
                }
                int offset = r[2] | (r[3] << 8);
                if (offset == 0)
                {
                    frame = new List<byte>();
                    frames.Add(null);
                }
                if (frame != null && offset == frame.Count)
                {
                    frame.AddRange(r.Skip(5).Take(r[4]));
                    frames[frames.Count - 1] = frame.ToArray();
                }
            }
            File.Delete(log);
            return frames.Where(f => f != null).ToList();
        }
    }

    /// <summary>
    /// 007: the rules the monitor jobs rest on, through RGB_Monitor on the GHidApi stand-in (one
    /// controller, info report with the strip calibration green-red-blue) and the user32 stand-in
    /// (one monitor "GBT3201": 32-inch, two zones, 46 strip LEDs).
    /// </summary>
    public class RgbMonitorTests
    {
        private const uint ERROR_INVALID_OPERATION = 4317;

        private static RGB_Monitor NewMonitor(string folder = null)
        {
            return new RGB_Monitor(0, 64, folder ?? AppDomain.CurrentDomain.BaseDirectory);
        }

        [Fact]
        public void Enumeration_FindsTheMonitorController_AndNamesItsModel()
        {
            var monitors = new SelteviaMonitorCollection();
            monitors.EnumrateDevices();

            Assert.Equal(1, monitors.DevicesCount);
            RGB_Monitor monitor = Assert.Single(monitors.lstMonitor);
            Assert.Equal("gbt3201", monitor.DeviceName);
            Assert.Equal(0xC3201, monitor.DevId);
            Assert.Equal(2, monitor.RGBs.Count);
        }

        [Fact]
        public void SetLedEffect_TurnsEachModeIntoItsZoneReport()
        {
            RGB_Monitor monitor = NewMonitor();

            // Static: mode byte 1, brightness level through the table (level 3 = 40 %), colour as
            // the word 0x00RRGGBB (bytes blue, green, red); -1 keeps brightness 0, a bad level is 70 %.
            MonitorReports.Clear(0x20, 0x21, 0x28);
            Assert.Equal(0u, monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_STATIC, 0x123456, 0, 3, 0));
            byte[] r = MonitorReports.Read(0x20);
            Assert.Equal(new byte[] { 0xCC, 0x20, 0x01 }, r.Take(3));
            Assert.Equal((byte)1, MonitorReports.Mode(r));
            Assert.Equal((byte)40, MonitorReports.MaxBrightness(r));
            Assert.Equal(new byte[] { 0x56, 0x34, 0x12, 0x00 }, r.Skip(14).Take(4));
            Assert.Equal((byte)0, MonitorReports.Mode(MonitorReports.Read(0x21)));
            Assert.Equal(0, MonitorReports.Read(0x28)[2]);
            monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_STATIC, 0x123456, 0, -1, 0);
            Assert.Equal((byte)0, MonitorReports.MaxBrightness(MonitorReports.Read(0x20)));
            monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_STATIC, 0x123456, 0, 12, 0);
            Assert.Equal((byte)70, MonitorReports.MaxBrightness(MonitorReports.Read(0x20)));

            // Breathing at speed 5 (row 800, 800, 200): 400, 220, 490.
            monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_BREATHING, 0xFF0000, 5, 9, 0);
            r = MonitorReports.Read(0x20);
            Assert.Equal((byte)2, MonitorReports.Mode(r));
            Assert.Equal(new[] { 400, 220, 490, 0 }, MonitorReports.TimeBases(r));
            Assert.Equal(1, r[31]);

            // Flash and double flash share mode byte 3; CtrlOem0 1 or 2 and their own tables tell them apart.
            monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_FLASH, 0xFF, 1, 9, 1);
            r = MonitorReports.Read(0x21);
            Assert.Equal(new byte[] { 0xCC, 0x21, 0x02 }, r.Take(3));
            Assert.Equal((byte)3, MonitorReports.Mode(r));
            Assert.Equal(new[] { 100, 100, 2200, 0 }, MonitorReports.TimeBases(r));
            Assert.Equal(1, r[32]);
            monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_DFLASH, 0xFF, 1, 9, 1);
            r = MonitorReports.Read(0x21);
            Assert.Equal((byte)3, MonitorReports.Mode(r));
            Assert.Equal(new[] { 100, 100, 2400, 0 }, MonitorReports.TimeBases(r));
            Assert.Equal(2, r[32]);

            // Cycle: mode 4 with its two time bases and CtrlVal0 7.
            monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_CYCLE, -1, 2, 9, 0);
            r = MonitorReports.Read(0x20);
            Assert.Equal((byte)4, MonitorReports.Mode(r));
            Assert.Equal(new[] { 1000, 800, 0, 0 }, MonitorReports.TimeBases(r));
            Assert.Equal(7, r[30]);

            // EA keeps its own colour; "off" (MPU_NEON) is static black at full brightness.
            monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_MONITOR_MODE_EA, 0x0000FF, -1, -1, 0);
            r = MonitorReports.Read(0x20);
            Assert.Equal((byte)8, MonitorReports.Mode(r));
            Assert.Equal(0xFF4000u, MonitorReports.Colour(r));
            monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_MPU_NEON, 0x0000FF, 0, 0, 0);
            r = MonitorReports.Read(0x20);
            Assert.Equal((byte)1, MonitorReports.Mode(r));
            Assert.Equal((byte)100, MonitorReports.MaxBrightness(r));
            Assert.Equal(0u, MonitorReports.Colour(r));

            // A mode the driver does not know writes nothing and fails.
            MonitorReports.Clear(0x20);
            Assert.Equal(ERROR_INVALID_OPERATION, monitor.SetLedEffect((LMode_8297)99, 0xFF, 0, 9, 0));
            Assert.Equal((byte)0, MonitorReports.Mode(MonitorReports.Read(0x20)));

            // All zones (-1) and apply now: zone 0 select 1, zone 1 select 2, then commit bits 3.
            MonitorReports.Clear(0x20, 0x21, 0x28);
            Assert.Equal(0u, monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_STATIC, 0x00FF00, 0, 9, -1, true));
            Assert.Equal(new byte[] { 0xCC, 0x20, 0x01 }, MonitorReports.Read(0x20).Take(3));
            Assert.Equal(new byte[] { 0xCC, 0x21, 0x02 }, MonitorReports.Read(0x21).Take(3));
            Assert.Equal(0x00FF00u, MonitorReports.Colour(MonitorReports.Read(0x21)));
            Assert.Equal(3, MonitorReports.Read(0x28)[2]);
        }

        [Fact]
        public void HostApi_AppliesZoneColours_AndThePagesPatternsByName()
        {
            RGB_Monitor monitor = NewMonitor();
            IRGBDev dev = monitor;

            // Apply(1): each RGBs entry as the static colour of its zone, then the commit.
            dev.RGBs = new RGBValCollection();
            dev.RGBs.Add(new RGBVal(0x11, 0x22, 0x33));
            dev.RGBs.Add(new RGBVal(0x44, 0x55, 0x66));
            MonitorReports.Clear(0x20, 0x21, 0x28);
            Assert.Equal(0, dev.Apply(1));
            Assert.Equal(0x112233u, MonitorReports.Colour(MonitorReports.Read(0x20)));
            Assert.Equal(0x445566u, MonitorReports.Colour(MonitorReports.Read(0x21)));
            Assert.Equal(3, MonitorReports.Read(0x28)[2]);

            // Apply(3): sInfo's JSON list, one LEDParam per zone, patterns by the pages' names.
            dev.sInfo = "[{\"devIdx\":0,\"ledMode\":" + (int)PatternType.DFlash + ",\"ledColor0\":255,\"spLv\":0,\"briLv\":9},"
                + "{\"devIdx\":0,\"ledMode\":" + (int)PatternType.Cycling + ",\"ledColor0\":255,\"spLv\":0,\"briLv\":9}]";
            Assert.Equal(0, dev.Apply(3));
            byte[] zone0 = MonitorReports.Read(0x20);
            byte[] zone1 = MonitorReports.Read(0x21);
            Assert.Equal((byte)3, MonitorReports.Mode(zone0));
            Assert.Equal(2, zone0[32]);
            Assert.Equal(0xFFu, MonitorReports.Colour(zone0));
            Assert.Equal((byte)4, MonitorReports.Mode(zone1));
            Assert.Equal(0u, MonitorReports.Colour(zone1));

            // SetAllLedColor: both zones static; an unknown option is a failure.
            Assert.Equal(0, dev.SetAllLedColor(0xABCDEF));
            Assert.Equal(0xABCDEFu, MonitorReports.Colour(MonitorReports.Read(0x20)));
            Assert.Equal(0xABCDEFu, MonitorReports.Colour(MonitorReports.Read(0x21)));
            Assert.NotEqual(0, dev.Apply(7));
        }

        [Fact]
        public void StripModes_StreamTheScenarioFrames_TiledOverTheStrip()
        {
            RGB_Monitor monitor = NewMonitor();

            // Star slide (scenario mode_B_star_slide: 8 LEDs, one foreground LED moving) in red at
            // full brightness on zone 1, slowest speed (230 ms a frame, shown every 50 ms).
            List<byte[]> frames = MonitorReports.StripFrames(
                () =>
                {
                    monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_BLA_FN, 0xFF0000, 0, 9, 1);
                    monitor.inner_Apply(4);
                },
                700,
                () => monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_STATIC, 0, 0, 9, -1, true));

            // The strip was switched on (0x32 bit 0), and off again by the static mode.
            Assert.Equal(0, MonitorReports.Read(0x32)[2]);
            List<byte[]> shown = frames.Where(f => f.Any(b => b != 0)).ToList();
            Assert.True(shown.Count >= 4, "frames shown: " + shown.Count);
            Assert.All(shown, f => Assert.Equal(46 * 3, f.Length));
            var lit = shown.Select(f => Enumerable.Range(0, 46).Where(led => f[led * 3 + 1] != 0).ToArray()).ToList();
            foreach (int[] leds in lit)
            {
                // One lit LED per group of 8, the same one in each group (5 groups and 6 LEDs over).
                int first = leds[0];
                Assert.InRange(first, 0, 7);
                Assert.Equal(Enumerable.Range(0, 6).Select(g => first + g * 8).Where(led => led < 46), leds);
            }
            // The frames follow the scenario: the star moves on one LED at a time, from the first.
            List<int> positions = lit.Select(l => l[0]).Distinct().ToList();
            Assert.Equal(Enumerable.Range(0, positions.Count), positions);
            Assert.True(positions.Count >= 2);
        }

        [Fact]
        public void StripModes_CommittedAgain_StreamFromOnePairOfThreads()
        {
            RGB_Monitor monitor = NewMonitor();

            // Each commit while star slide streams restarts the stream, so frames still come one a
            // show period (50 ms), plus one at each restart; threads left running would add their own.
            List<byte[]> frames = MonitorReports.StripFrames(
                () =>
                {
                    monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_BLA_FN, 0xFF0000, 0, 9, 1);
                    for (int i = 0; i < 5; i++)
                    {
                        monitor.inner_Apply(4);
                    }
                },
                500,
                () => monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_STATIC, 0, 0, 9, -1, true));

            Assert.InRange(frames.Count, 1, 25);
        }

        [Fact]
        public void BluePatch_LightnessStartsAgainOnEveryHueCycle()
        {
            // Hue step 1 at full brightness: lightness rises 0.01 a call from hue 220 to 240 and
            // falls from 241 to 260, so each cycle shows the same colour at hue 230.
            var hsl = new HSLObject();
            hsl.Init_Obj(0, 9, 1);
            var atHue230 = new List<int>();
            for (int cycle = 0; cycle < 40; cycle++)
            {
                for (int hue = 0; hue < 360; hue++)
                {
                    System.Drawing.Color colour = hsl.GetColor(true);
                    if (hue == 230)
                    {
                        atHue230.Add(colour.ToArgb());
                    }
                }
            }
            Assert.All(atHue230, argb => Assert.Equal(atHue230[0], argb));
        }

        [Fact]
        public void InfoReportCalibration_OrdersTheStripChannels()
        {
            byte[] info = MonitorReports.Read(0x60);
            try
            {
                // The stand-in's controller: CalStrip1 puts green, red, blue on the wire.
                Assert.Equal(new byte[] { 2, 0, 1 }, info.Skip(48).Take(3));
                Assert.Equal(new byte[] { 0x00, 0xFF, 0x00 }, FirstLitLed(NewMonitor(), 0xFF0000));
                Assert.Equal(new byte[] { 0xFF, 0x00, 0x00 }, FirstLitLed(NewMonitor(), 0x00FF00));

                // A controller whose calibration says red, green, blue (bytes: blue 2, green 1, red 0).
                byte[] rgb = (byte[])info.Clone();
                rgb[48] = 2;
                rgb[49] = 1;
                rgb[50] = 0;
                MonitorReports.Write(rgb);
                Assert.Equal(new byte[] { 0xFF, 0x00, 0x00 }, FirstLitLed(NewMonitor(), 0xFF0000));
                Assert.Equal(new byte[] { 0x00, 0x00, 0xFF }, FirstLitLed(NewMonitor(), 0x0000FF));
            }
            finally
            {
                MonitorReports.Write(info);
                NewMonitor();
            }
        }

        private static byte[] FirstLitLed(RGB_Monitor monitor, int colour)
        {
            List<byte[]> frames = MonitorReports.StripFrames(
                () =>
                {
                    monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_BLA_FN, colour, 9, 9, 1);
                    monitor.inner_Apply(4);
                },
                150,
                () => monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_STATIC, 0, 0, 9, -1, true));
            byte[] frame = frames.First(f => f.Any(b => b != 0));
            int led = Enumerable.Range(0, frame.Length / 3).First(i => frame[i * 3] + frame[i * 3 + 1] + frame[i * 3 + 2] != 0);
            return frame.Skip(led * 3).Take(3).ToArray();
        }

        [Fact]
        public void SpeedTables_ComeFromSpXml_AndOnlyLevels0To5AreTaken()
        {
            string folder = Path.Combine(Path.GetTempPath(), "rgbmonitor-sp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // Without sp.xml the driver's own tables: flash level 2 is 100, 100, 2000.
                RGB_Monitor monitor = NewMonitor(folder + Path.DirectorySeparatorChar);
                monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_FLASH, 0xFF, 2, 9, 0);
                Assert.Equal(new[] { 100, 100, 2000, 0 }, MonitorReports.TimeBases(MonitorReports.Read(0x20)));

                // sp.xml's rows fill the table in order; a row that does not parse takes no place.
                var rows = new List<string> { "<sp wtBase0=\"x\" wtBase1=\"1\" wtBase2=\"1\" />" };
                rows.AddRange(Enumerable.Range(0, 10).Select(i => $"<sp wtBase0=\"{10 + i}\" wtBase1=\"{20 + i}\" wtBase2=\"{30 + i}\" />"));
                File.WriteAllText(Path.Combine(folder, "sp.xml"),
                    "<html><Monitor_IT8295><Flash>" + string.Concat(rows) + "</Flash></Monitor_IT8295></html>");
                monitor = NewMonitor(folder + Path.DirectorySeparatorChar);
                monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_FLASH, 0xFF, 2, 9, 0);
                Assert.Equal(new[] { 12, 22, 32, 0 }, MonitorReports.TimeBases(MonitorReports.Read(0x20)));

                // A level above 5 keeps the last one taken; 5 is the fastest.
                monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_FLASH, 0xFF, 7, 9, 0);
                Assert.Equal(new[] { 12, 22, 32, 0 }, MonitorReports.TimeBases(MonitorReports.Read(0x20)));
                monitor.SetLedEffect(LMode_8297.CM_LIGHT_CTRL_FLASH, 0xFF, 5, 9, 0);
                Assert.Equal(new[] { 15, 25, 35, 0 }, MonitorReports.TimeBases(MonitorReports.Read(0x20)));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
