using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GBT_Comm_Fun;
using MB_RGB_Capability;
using RgbCommon;
using RgbMotherboard;
using Xunit;

namespace Apps.Tests
{
    /// <summary>
    /// 001: the board's lighting plug-in as the host drives it, through the SMBCtrl stand-in (board
    /// id 4, LED id 0x91A0) and the GHidApi stand-in's board controller (048D:8297), whose reports
    /// are read back here.
    /// </summary>
    public class MBRGBCapabilityTests
    {
        /// <summary>
        /// Every command goes through the host's JSON shape. A false result fails the test here,
        /// not later on an empty description.
        /// </summary>
        private static Device_Capability_Desp Run(MB_RGB_Cap cap, string cmd, string param = null)
        {
            string json = Json_Fun.Get_Json_String(new RGB_Command { szCmd = cmd, szParam = param }, typeof(RGB_Command));
            Assert.True(cap.Get_SetCapability(json, out Device_Capability_Desp desc));
            return desc;
        }

        /// <summary>The last report the board's controller got with this command.</summary>
        private static byte[] Report(int cmd)
        {
            // The read request names the report: byte 0 is 0xCC and byte 1 the command whose last
            // report is wanted. The read must fill all 64 bytes.
            var data = new byte[64];
            data[0] = 0xCC;
            data[1] = (byte)cmd;
            Assert.Equal(64, InvkGHidApi.ReadDataFromDevice(0x048D, 0x8297, 0, data, 64));
            return data;
        }

        // A zone report: Zone_Sel0 at 2, Mode_Sel 11, MaxBrightness 12, colour 14, time bases 22..27, CtrlVal0 30, CtrlOem0 32.
        private static int[] TimeBases(byte[] r) => new int[] { BitConverter.ToUInt16(r, 22), BitConverter.ToUInt16(r, 24), BitConverter.ToUInt16(r, 26) };

        /// <summary>
        /// The colour is read as a little-endian 32-bit value at offset 14, so 0xFF8000 comes back
        /// as 0xFF8000u.
        /// </summary>
        private static uint Colour(byte[] r) => BitConverter.ToUInt32(r, 14);

        /// <summary>
        /// Only colour 0, speed and brightness are set. devIdx 0 is the first zone, report 0x20.
        /// </summary>
        private static LEDParam Zone(PatternType mode, int color, int sp, int bri, int devIdx = 0) =>
            new LEDParam { devIdx = devIdx, ledMode = (int)mode, ledColor0 = color, spLv = sp, briLv = bri };

        private static string Zones(params LEDParam[] zones) => Json_Fun.Get_Json_String(zones.ToList(), typeof(List<LEDParam>));

        [Fact]
        public void Init_ReportsTheModelAndIdsFromTheBoard()
        {
            var cap = new MB_RGB_Cap();
            Assert.True(cap.IsSupport());
            Assert.Equal((int)SupportedModel.E_MB_RGB, cap.Support_Flag);

            Device_Capability_Desp desc = Run(cap, "init");
            Assert.Equal(0x91A0, desc.Device_ID);
            Assert.Equal("IT8297 RGB MB", desc.Ext_Desp["model"]);
            Assert.Equal("91A0", desc.Ext_Desp["led_id"]);
            Assert.Equal(((int)MBIdentify.MB_INTEL_RAPTORLAKE_DDR5).ToString(), desc.Ext_Desp["mb_id"]);
            // rgb_val carries all eight zones, the same eight that sync writes as reports 0x20 to
            // 0x27.
            Assert.Equal(8, ((List<LEDParam>)Json_Fun.From_Json_String(desc.Ext_Desp["rgb_val"], typeof(List<LEDParam>))).Count);
            Assert.Equal("True", desc.Ext_Desp["supp_gen2_strip"]);

            // The LED id names the model; an id of no model leaves the board unsupported.
            try
            {
                // SMBCTRL_LED_ID replaces the board's LED id. An id of no model gives Device_ID 0
                // from init.
                foreach (var (ledId, flag) in new[] { ("91A1", SupportedModel.E_MB_RGB), ("91A2", SupportedModel.E_MODERN_MB), ("91A3", SupportedModel.E_NONE) })
                {
                    Environment.SetEnvironmentVariable("SMBCTRL_LED_ID", ledId);
                    var other = new MB_RGB_Cap();
                    Assert.Equal((int)flag, other.Support_Flag);
                    Assert.Equal(flag != SupportedModel.E_NONE, other.IsSupport());
                    Assert.Equal(flag == SupportedModel.E_NONE ? 0 : Convert.ToInt32(ledId, 16), Run(other, "init").Device_ID);
                }
            }
            finally
            {
                // The variable is process-wide. It is cleared so every later MB_RGB_Cap sees the
                // board's own id 91A0 again.
                Environment.SetEnvironmentVariable("SMBCTRL_LED_ID", null);
            }
        }

        [Fact]
        public void SetAdv_WritesEachZonesEffect_AndCommits()
        {
            var cap = new MB_RGB_Cap();
            Run(cap, "set_adv", Zones(Zone(PatternType.Breath, 0xFF8000, 3, 9), Zone(PatternType.Steady, 0x0000FF, -1, 5)));

            byte[] z0 = Report(0x20), z1 = Report(0x21), commit = Report(0x28);
            // Zone_Sel0 is a bit per zone, 1 << zone: zone 0 gives 1, zone 1 gives 2.
            Assert.Equal(1u, BitConverter.ToUInt32(z0, 2));
            // Mode byte 2 for breathing, brightness level 9 gives 100. The steady zone's level 5
            // gives 60.
            Assert.Equal(new byte[] { 2, 100 }, z0.Skip(11).Take(2));
            Assert.Equal(0xFF8000u, Colour(z0));
            // Breathing at speed level 3 gives the time bases 1000, 1000, 100.
            Assert.Equal(new[] { 1000, 1000, 100 }, TimeBases(z0));
            Assert.Equal(2u, BitConverter.ToUInt32(z1, 2));
            Assert.Equal(new byte[] { 1, 60 }, z1.Skip(11).Take(2));
            Assert.Equal(0xFFu, Colour(z1));
            // Commit bytes: the zone mask, then 1 to save. set_adv_ns below sends mask 3, its two
            // zones, and 0, not saved.
            Assert.Equal(new byte[] { 0xFF, 1 }, commit.Skip(2).Take(2));    // set_adv saves every zone

            Run(cap, "set_adv_ns", Zones(Zone(PatternType.Steady, 0xFF0000, 0, 9), Zone(PatternType.Steady, 0x00FF00, 0, 9)));
            Assert.Equal(new byte[] { 3, 0 }, Report(0x28).Skip(2).Take(2));
        }

        [Fact]
        public void Effects_BecomeTheControllersModeBytes()
        {
            var cap = new MB_RGB_Cap();
            // Zone 0 is set first to orange breathing at speed 3, so the all -1 entry below can
            // show what it keeps.
            Run(cap, "set_adv_ns", Zones(Zone(PatternType.Breath, 0xFF8000, 3, 9)));

            // set_adv2 names the zones; -1 keeps a zone's colour, speed and brightness.
            Run(cap, "set_adv2", Zones(Zone(PatternType.OFF, 0x123456, 0, 9, 2), Zone(PatternType.Flash, 0x00FF00, 0, 9, 3),
                Zone(PatternType.DFlash, 0x00FF00, 9, 0, 4), Zone(PatternType.Cycling, -1, 7, 9, 5), Zone(PatternType.Flash, -1, -1, -1, 0)));
            // Each zone's report is 0x20 plus its devIdx, so devIdx 2 is read as 0x22.
            byte[] off = Report(0x22), flash = Report(0x23), dflash = Report(0x24), cycle = Report(0x25), kept = Report(0x20);
            // The commit mask is the zones just written: 0, 2, 3, 4, 5 = 1 + 4 + 8 + 16 + 32 =
            // 0x3D.
            Assert.Equal(0x3Du, (uint)Report(0x28)[2]);
            Assert.Equal(1, off[11]);
            // OFF writes colour 0 whatever colour was sent.
            Assert.Equal(0u, Colour(off));
            // CtrlOem0 holds the flash count: 1 for flash, 2 for double flash.
            Assert.Equal(new byte[] { 3, 1 }, new[] { flash[11], flash[32] });
            Assert.Equal(new[] { 100, 100, 2400 }, TimeBases(flash));
            // Brightness level 0 still gives 15, not 0.
            Assert.Equal(new byte[] { 3, 2, 15 }, new[] { dflash[11], dflash[32], dflash[12] });
            Assert.Equal(new[] { 100, 100, 800 }, TimeBases(dflash));
            Assert.Equal(new byte[] { 4, 7 }, new[] { cycle[11], cycle[30] });
            Assert.Equal(new[] { 500, 300, 0 }, TimeBases(cycle));
            // Speed -1 keeps zone 0's level 3, so flash time bases come out 1800 here against 2400
            // at level 0. The colour stays 0xFF8000, while the mode becomes Flash.
            Assert.Equal(new[] { 100, 100, 1800 }, TimeBases(kept));
            Assert.Equal(0xFF8000u, Colour(kept));

            // A pattern the zones do not run is not written.
            Run(cap, "set_adv2", Zones(Zone(PatternType.DigitalA, 0xFFFFFF, 0, 9, 3)));
            // Zone 3's report is the one from the flash write, byte for byte.
            Assert.Equal(flash, Report(0x23));

            // The host reads the settings back from the controller.
            var zones = (List<LEDParam>)Json_Fun.From_Json_String(Run(cap, "init").Ext_Desp["rgb_val"], typeof(List<LEDParam>));
            Assert.Equal(new[] { PatternType.Flash, PatternType.OFF, PatternType.Flash, PatternType.DFlash, PatternType.Cycling },
                new[] { 0, 2, 3, 4, 5 }.Select(z => (PatternType)zones[z].ledMode).ToArray());
            // Zone 3 keeps speed 0, the DigitalA request having left it untouched.
            Assert.Equal(new[] { 3, 0, 9, 7 }, new[] { 0, 3, 4, 5 }.Select(z => zones[z].spLv));
            Assert.Equal(0, zones[4].briLv);

            // The controller's wave on digital header 1 (zone 6), saved.
            Run(cap, "set_wave1", "{\"spLv\":9,\"briLv\":9}");
            byte[] wave = Report(0x26);
            Assert.Equal(new byte[] { 6, 7 }, new[] { wave[11], wave[30] });
            Assert.Equal(new[] { 50, 10, 40 }, TimeBases(wave));
            // The wave commit saves every zone: mask 0xFF, then 1.
            Assert.Equal(new byte[] { 0xFF, 1 }, Report(0x28).Skip(2).Take(2));
        }

        [Fact]
        public void Sync_SetsEveryZoneStatic_AndTakesTheHeadersBack()
        {
            var cap = new MB_RGB_Cap();
            Run(cap, "set_sw_wave1");
            // Byte 2 of report 0x32 shows who drives the headers: 1 during a software wave, 2
            // during colour correction, 0 when the controller has them back.
            Assert.Equal(1, Report(0x32)[2]);
            // The wait lets the software wave run before sync has to stop it.
            Thread.Sleep(120);

            // The sync colour is plain hex, with no prefix.
            Run(cap, "sync", "00FF00");
            for (int zone = 0; zone < 8; zone++)
            {
                byte[] r = Report(0x20 + zone);
                Assert.Equal(new byte[] { 1, 100 }, r.Skip(11).Take(2));
                Assert.Equal(0x00FF00u, Colour(r));
            }
            Assert.Equal(0xFF, Report(0x28)[2]);
            Assert.Equal(0, Report(0x32)[2]);

            // The software wave has stopped: no new frame after sync.
            byte[] frame = Report(0x58);
            // The wait is longer than the one above. A wave still running would have sent a new
            // frame in that time.
            Thread.Sleep(150);
            Assert.Equal(frame, Report(0x58));
        }

        [Fact]
        public void Correction_FindsTheStripsColourOrder()
        {
            var cap = new MB_RGB_Cap();
            // What the user reports seeing at each of the three steps.
            var seen = new[] { "1", "0", "2" };     // a strip wired green, red, blue
            for (int step = 1; step <= 3; step++)
            {
                // Only step 1 names the header, as the number of its StripLight value.
                Run(cap, "corr_step" + step, step == 1 ? ((int)StripLight.E_D_LED2).ToString() : null);
                byte[] lit = Report(0x59);
                // The frame covers the last 6 of 120 LEDs: offset 114 × 3 = 342, little-endian,
                // and length 6 × 3 = 18 bytes.
                Assert.Equal(new byte[] { 342 & 0xFF, 342 >> 8, 18 }, lit.Skip(2).Take(3));   // the tail of 120 LEDs
                // Step n lights only channel n - 1, at 0xFF.
                Assert.Equal(Enumerable.Range(0, 3).Select(b => b == step - 1 ? (byte)0xFF : (byte)0), lit.Skip(5).Take(3));
                Assert.Equal(2, Report(0x32)[2]);
                Run(cap, "color_see", seen[step - 1]);
            }

            // Header 2's order: red on the second byte, green on the first, blue on the third.
            Assert.Equal(new byte[] { 1, 0x02, 0x00, 0x01, 0 }, Report(0x33).Skip(2).Take(5));
            Assert.Equal(0, Report(0x32)[2]);

            // A header that is not a number fails with InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => Run(cap, "corr_step1", "right"));
        }

        [Fact]
        public void Gen2Scan_FindsTheStripAndCountsItsLeds()
        {
            var cap = new MB_RGB_Cap();
            Run(cap, "scan_argb20_ph1");
            // Phase 1 before phase 0 finds no strip. The scan only works in order.
            Assert.Equal("E_NO_GEN2_STRIP", Run(cap, "get_gen2_init_state").Ext_Desp["gen2_init_state"]);

            Run(cap, "scan_argb20_ph0");
            Assert.Equal("E_PH0_DONE", Run(cap, "get_gen2_init_state").Ext_Desp["gen2_init_state"]);
            Assert.Equal(new byte[] { 0, 3 }, Report(0x62).Skip(2).Take(2));
            Run(cap, "scan_argb20_ph1");
            Assert.Equal("E_PH1_DONE", Run(cap, "get_gen2_init_state").Ext_Desp["gen2_init_state"]);
            Assert.Equal(new byte[] { 1, 1 }, Report(0x62).Skip(2).Take(2));
            var cfg = (Dictionary<string, int>)Json_Fun.From_Json_String(Run(cap, "get_digital_header_cfg").Ext_Desp["digital_header_cfg"], typeof(Dictionary<string, int>));
            Assert.Equal(1, cfg["gen2_mask"]);
            // One Gen2 strip, on header 1, counted at 30 LEDs.
            Assert.Equal(30, cfg["dled1_count"]);

            // The effect runs over the 30 LEDs counted: 90 bytes, the tail at offset 57.
            Run(cap, "start_ph1_argb20_eff");
            Assert.Equal(1, Report(0x32)[2]);
            Thread.Sleep(120);
            Run(cap, "stop_all_eff_thd");
            // 30 LEDs are 90 bytes. The last frame's piece starts at 57 = 19 × 3 and runs 33 = 11
            // × 3 bytes, ending at byte 90.
            Assert.Equal(new byte[] { 57, 0, 33 }, Report(0x58).Skip(2).Take(3));
            // Stopping the effect threads leaves the headers with software; only ntf_stop_scenes
            // hands them back.
            Assert.Equal(1, Report(0x32)[2]);
            Run(cap, "ntf_stop_scenes");
            Assert.Equal(0, Report(0x32)[2]);
        }

        [Fact]
        public void LedSuspendOption_IsSetAndReadBack_UnknownCommandAnswersNone()
        {
            var cap = new MB_RGB_Cap();
            Run(cap, "set_led_susp_pwr_sta", "1");
            Assert.Equal("1", Run(cap, "init").Ext_Desp["led_susp_opt"]);
            Run(cap, "set_led_susp_pwr_sta", "0");
            Assert.Equal("0", Run(cap, "init").Ext_Desp["led_susp_opt"]);

            // An unknown command still returns true, with the single pair none/none as its
            // description.
            Assert.Equal(new Dictionary<string, string> { { "none", "none" } }, Run(cap, "no_such_command").Ext_Desp);
        }
    }
}
