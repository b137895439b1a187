using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using GBT_Comm_Fun;
using MONT_RGB_Capability;
using RgbCommon;
using Xunit;

namespace Apps.Tests
{
    /// <summary>
    /// 002: the host's commands to the monitor capability, as the host sends them, through 007 and
    /// the GHidApi and user32 stand-ins (one monitor "gbt3201"), with rgbcfg.xml beside the assembly.
    /// </summary>
    public class MONTRGBCapabilityTests
    {
        /// <summary>
        /// rgbcfg.xml is looked up next to the assembly of MONT_RGB_Cap. Both the cap and the tests
        /// use that file.
        /// </summary>
        private static readonly string CfgXml =
            Path.Combine(Path.GetDirectoryName(typeof(MONT_RGB_Cap).Assembly.Location), "rgbcfg.xml");

        private static Device_Capability_Desp Send(MONT_RGB_Cap cap, string szCmd, string szParam = null)
        {
            string command = Json_Fun.Get_Json_String(new RGB_Command { szCmd = szCmd, szParam = szParam }, typeof(RGB_Command));
            Assert.True(cap.Get_SetCapability(command, out Device_Capability_Desp retDesc));
            return retDesc;
        }

        /// <summary>
        /// moninfos is a JSON list of MontInfo, one entry per monitor.
        /// </summary>
        private static List<MontInfo> Init(MONT_RGB_Cap cap)
        {
            Device_Capability_Desp desc = Send(cap, "init");
            return (List<MontInfo>)Json_Fun.From_Json_String(desc.Ext_Desp["moninfos"], typeof(List<MontInfo>));
        }

        [Fact]
        public void Init_DescribesTheMonitor_WithItsTwoZonesFromRgbcfg_AndAppliesThem()
        {
            var cap = new MONT_RGB_Cap();
            Assert.True(cap.IsSupport());
            Assert.Equal(0x10, cap.Support_Flag);

            // The reports are cleared first, so what is read next was written by init.
            MonitorReports.Clear(0x20, 0x21, 0x28);
            Device_Capability_Desp desc = Send(cap, "init");
            Assert.Equal(0x10, desc.Support_Flag);
            Assert.Equal(11, desc.Device_Category_ID);
            // The description carries 0x000C0000, while the monitor's own id is 0xC3201.
            Assert.Equal(0x000C0000, desc.Device_ID);
            var infos = (List<MontInfo>)Json_Fun.From_Json_String(desc.Ext_Desp["moninfos"], typeof(List<MontInfo>));
            MontInfo info = Assert.Single(infos);
            Assert.Equal(0xC3201, info.iDevId);
            Assert.Equal("gbt3201", info.szDeviceName);
            Assert.Equal(0, info.iMIdx);
            foreach (LEDParam zone in new[] { info.zone_0, info.zone_1 })
            {
                Assert.Equal((int)PatternType.Steady, zone.ledMode);
                Assert.Equal(0xFF0000, zone.ledColor0);
                Assert.Equal(3, zone.spLv);
                Assert.Equal(10, zone.briLv);
            }

            // Both zones static red at brightness level 10 (100 %), then the commit.
            foreach (byte command in new byte[] { 0x20, 0x21 })
            {
                byte[] r = MonitorReports.Read(command);
                Assert.Equal((byte)1, MonitorReports.Mode(r));
                Assert.Equal((byte)100, MonitorReports.MaxBrightness(r));
                Assert.Equal(0xFF0000u, MonitorReports.Colour(r));
            }
            // Commit mask 3 covers both zones.
            Assert.Equal(3, MonitorReports.Read(0x28)[2]);
        }

        [Fact]
        public void SetAdv_SendsEachZonesReport_AndRewritesRgbcfg()
        {
            // set_adv rewrites rgbcfg.xml. The original text is restored whatever fails.
            string saved = File.ReadAllText(CfgXml);
            try
            {
                var cap = new MONT_RGB_Cap();
                var zones = new List<LEDParam>
                {
                    new LEDParam { devIdx = 0, ledMode = (int)PatternType.Breath, ledColor0 = 0x0000FF, spLv = 4, briLv = 8 },
                    new LEDParam { devIdx = 0, ledMode = (int)PatternType.DFlash, ledColor0 = 0x00FF00, spLv = 2, briLv = 5 },
                };
                MonitorReports.Clear(0x20, 0x21, 0x28);
                Send(cap, "set_adv", Json_Fun.Get_Json_String(zones, typeof(List<LEDParam>)));

                // Levels are 1-based in the settings: breathing at level 3 (1000, 1000, 200 ->
                // 500, 220, 640), double flash at level 1 (100, 100, 2400) with brightness 50 %.
                byte[] zone0 = MonitorReports.Read(0x20);
                Assert.Equal((byte)2, MonitorReports.Mode(zone0));
                Assert.Equal(0x0000FFu, MonitorReports.Colour(zone0));
                // Monitor reports carry four time bases; the fourth stays 0 here.
                Assert.Equal(new[] { 500, 220, 640, 0 }, MonitorReports.TimeBases(zone0));
                byte[] zone1 = MonitorReports.Read(0x21);
                Assert.Equal((byte)3, MonitorReports.Mode(zone1));
                // Byte 32 holds the flash count, 2 for double flash.
                Assert.Equal(2, zone1[32]);
                Assert.Equal(0x00FF00u, MonitorReports.Colour(zone1));
                Assert.Equal((byte)50, MonitorReports.MaxBrightness(zone1));
                Assert.Equal(new[] { 100, 100, 2400, 0 }, MonitorReports.TimeBases(zone1));
                Assert.Equal(3, MonitorReports.Read(0x28)[2]);

                // rgbcfg.xml holds the new settings (colour as 8 hex digits); the next start reads them.
                var doc = new XmlDocument();
                doc.Load(CfgXml);
                XmlElement zone1Xml = (XmlElement)doc.SelectSingleNode("html/monitors/*[@idx='0']/*[@idx='1']");
                // The file's mode numbering is not the report's: this zone is 4 in the file and 3
                // in its report.
                Assert.Equal("4", zone1Xml.GetAttribute("mode"));
                Assert.Equal("0000FF00", zone1Xml.GetAttribute("color0"));
                // A new capability reads back the rewritten file.
                MontInfo info = Assert.Single(Init(new MONT_RGB_Cap()));
                Assert.Equal((int)PatternType.Breath, info.zone_0.ledMode);
                Assert.Equal(0x0000FF, info.zone_0.ledColor0);
                Assert.Equal(4, info.zone_0.spLv);
                Assert.Equal(8, info.zone_0.briLv);
                Assert.Equal((int)PatternType.DFlash, info.zone_1.ledMode);
                Assert.Equal(5, info.zone_1.briLv);

                // set_adv_notrecord applies without rewriting the file.
                string written = File.ReadAllText(CfgXml);
                zones[0].ledMode = (int)PatternType.Steady;
                Send(cap, "set_adv_notrecord", Json_Fun.Get_Json_String(zones, typeof(List<LEDParam>)));
                Assert.Equal((byte)1, MonitorReports.Mode(MonitorReports.Read(0x20)));
                Assert.Equal(written, File.ReadAllText(CfgXml));
            }
            finally
            {
                File.WriteAllText(CfgXml, saved);
            }
        }

        [Fact]
        public void Sync_ColoursEveryZone_AndTheListedMonitors()
        {
            var cap = new MONT_RGB_Cap();

            // sync: the host's hex colour on every zone of every monitor, static at 100 %, committed.
            MonitorReports.Clear(0x20, 0x21, 0x28);
            Send(cap, "sync", "FF8000");
            foreach (byte command in new byte[] { 0x20, 0x21 })
            {
                byte[] r = MonitorReports.Read(command);
                Assert.Equal((byte)1, MonitorReports.Mode(r));
                Assert.Equal((byte)100, MonitorReports.MaxBrightness(r));
                Assert.Equal(0xFF8000u, MonitorReports.Colour(r));
            }
            Assert.Equal(3, MonitorReports.Read(0x28)[2]);

            // sync_dev "colour,ids-": the colour on the listed monitors.
            Send(cap, "sync_dev", "0000FF,0-");
            Assert.Equal(0x0000FFu, MonitorReports.Colour(MonitorReports.Read(0x20)));
            Assert.Equal(0x0000FFu, MonitorReports.Colour(MonitorReports.Read(0x21)));

            // sync_dev_ext "mode,ids-": the mode through TransferMode in fixed red at level 8 (90 %);
            // the page's 46 is no monitor pattern and falls back to steady.
            Send(cap, "sync_dev_ext", "46,0-");
            byte[] zone1 = MonitorReports.Read(0x21);
            Assert.Equal((byte)1, MonitorReports.Mode(zone1));
            Assert.Equal((byte)90, MonitorReports.MaxBrightness(zone1));
            Assert.Equal(0xFF0000u, MonitorReports.Colour(zone1));
            // A real monitor pattern passes through: Flash becomes mode byte 3.
            Send(cap, "sync_dev_ext", (int)PatternType.Flash + ",0-");
            Assert.Equal((byte)3, MonitorReports.Mode(MonitorReports.Read(0x21)));
        }

        [Fact]
        public void Commands_ThatDoNothing_OrFail()
        {
            var cap = new MONT_RGB_Cap();

            // An unknown command gives the failure result; a sync_dev without a list applies nothing.
            Device_Capability_Desp desc = Send(cap, "no_such_command");
            Assert.Equal("none", desc.Ext_Desp["none"]);
            MonitorReports.Clear(0x20);
            Send(cap, "sync_dev", "00FF00");
            // The colour is still 0 from the clear, so nothing was written.
            Assert.Equal(0u, MonitorReports.Colour(MonitorReports.Read(0x20)));

            // A parameter that does not parse surfaces as InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() =>
                cap.Get_SetCapability("{\"szCmd\":\"sync\",\"szParam\":\"not hex\"}", out Device_Capability_Desp _));
            Assert.Throws<InvalidOperationException>(() =>
                cap.Get_SetCapability("{\"szCmd\":\"set_adv\",\"szParam\":\"[{\"}", out Device_Capability_Desp _));
        }
    }
}
