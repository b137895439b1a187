using System;
using System.Linq;
using RGBFI;
using RgbCommon;
using Xunit;

namespace Apps.Tests
{
    /// <summary>RgbCommon: colour words and the pattern names that must meet.</summary>
    public class RgbCommonTests
    {
        [Fact]
        public void RGBValCollection_GivesZoneColoursAsRRGGBBWords_InZoneOrder()
        {
            IRGBValCollection rgbs = new RGBValCollection();
            rgbs.Add(new RGBVal(0xFF, 0x80, 0x00));
            rgbs.Add(new RGBVal(0x12, 0x34, 0x56));

            // 007 sends RGBs[i].RGBtoUInt32() as the zone colour, the same word that 002 parses
            // from the host's hex colour ("FF8000").
            Assert.Equal(2, rgbs.Count);
            // "FF8000" parses to 0xFF8000, with red in the high byte, as RGBtoUInt32 packs it.
            Assert.Equal((uint)Convert.ToInt32("FF8000", 16), rgbs[0].RGBtoUInt32());
            Assert.Equal(0x123456u, rgbs[1].RGBtoUInt32());
        }

        [Fact]
        public void PatternNames_OfThePages_ReachTheMonitorModes()
        {
            // Each row: the page's pattern (008), 002's and 007's names for it, 002's monitor mode
            // (TransferMode) and the mode that 007's AdvnacedSetMode picks.
            var rows = new[]
            {
                (PatternType.OFF, PatternType.VI_C_BLINK, PatternType.OFF, LMode_8297.Lighting_ViVid_ColorBlink, LMode_8297.CM_LIGHT_CTRL_MPU_NEON),
                (PatternType.Steady, PatternType.STEADY, PatternType.Static, LMode_8297.Steady, LMode_8297.CM_LIGHT_CTRL_STATIC),
                (PatternType.Breath, PatternType.BREATH, PatternType.Breathing, LMode_8297.Breath, LMode_8297.CM_LIGHT_CTRL_BREATHING),
                (PatternType.Flash, PatternType.PERCEPTION, PatternType.Flash, LMode_8297.Perception, LMode_8297.CM_LIGHT_CTRL_FLASH),
                (PatternType.DFlash, PatternType.SCOPE, PatternType.Double_Flash, LMode_8297.Scope, LMode_8297.CM_LIGHT_CTRL_DFLASH),
                (PatternType.Cycling, PatternType.WING, PatternType.Cycle, LMode_8297.Wing, LMode_8297.CM_LIGHT_CTRL_CYCLE),
                (PatternType.ModRedEffect, PatternType.SURROUND, PatternType.Monitor_Mode_EA, LMode_8297.Surround, LMode_8297.CM_LIGHT_CTRL_MONITOR_MODE_EA),
                (PatternType.ModBlueEffect, PatternType.GREEN_SLOWPULSE, PatternType.Monitor_Mode_EB, LMode_8297.Green_Slowpulse, LMode_8297.CM_LIGHT_CTRL_MONITOR_MODE_EB),
                (PatternType.ModPowerEffect, PatternType.GREEN_BLINK, PatternType.Monitor_Mode_EC, LMode_8297.Green_Blink, LMode_8297.CM_LIGHT_CTRL_MONITOR_MODE_EC),
                (PatternType.DigitalA, PatternType.GREEN_FLASH, PatternType.Star_Slide, LMode_8297.Green_Flash, LMode_8297.CM_LIGHT_CTRL_BLA_FN),
                (PatternType.DigitalB, PatternType.SELTEVIA_WAVE, PatternType.Meteor, LMode_8297.SELTEVIA_Wave, LMode_8297.CM_LIGHT_CTRL_BLA_FF_OF),
                (PatternType.DigitalC, PatternType.BARRAGE_SIDE_UP, PatternType.Shaking, LMode_8297.BarrageSide_Up, LMode_8297.CM_LIGHT_CTRL_BLA_FF_RL),
                (PatternType.DigitalD, PatternType.BARRAGE_SIDE_DOWN, PatternType.Recover, LMode_8297.BarrageSide_Down, LMode_8297.CM_LIGHT_CTRL_BLA_FE),
                (PatternType.DigitalE, PatternType.CURTAIN, PatternType.Double_Meteor, LMode_8297.Curtain, LMode_8297.CM_LIGHT_CTRL_BLA_FN_EN),
                (PatternType.DigitalF, PatternType.VI_CCOLOR_FADE, PatternType.Color_Stacking, LMode_8297.ViVidColor_Fade, LMode_8297.CM_LIGHT_CTRL_BLA_FE_RE),
                (PatternType.DigitalG, PatternType.VI_CCOLOR_STAGGERED, PatternType.Color_Cycle, LMode_8297.ViVidColor_Staggered, LMode_8297.CM_LIGHT_CTRL_BLA_FE_SC),
            };
            // Each row lists the page's name, the other names for the same pattern, and the two
            // monitor modes.
            foreach (var (page, capability, driver, mode, driverMode) in rows)
            {
                Assert.Equal(page, capability);
                Assert.Equal(page, driver);
                Assert.Equal(driverMode, mode);
            }
            // No two rows may share a page pattern or a monitor mode.
            Assert.Equal(rows.Length, rows.Select(r => r.Item1).Distinct().Count());
            Assert.Equal(rows.Length, rows.Select(r => r.Item5).Distinct().Count());

            // 008: firmware patterns are 17 < ledMode < 25, and the three Mod effects a range.
            Assert.Equal(Enumerable.Range(18, 7), new[] { PatternType.DigitalA, PatternType.DigitalB, PatternType.DigitalC,
                PatternType.DigitalD, PatternType.DigitalE, PatternType.DigitalF, PatternType.DigitalG }.Select(p => (int)p));
            // ModRed, ModBlue and ModPower must be three consecutive values.
            Assert.Equal((int)PatternType.ModRedEffect + 2, (int)PatternType.ModPowerEffect);
            Assert.Equal((int)PatternType.ModRedEffect + 1, (int)PatternType.ModBlueEffect);
            Assert.NotEqual(PatternType.Rainbow, PatternType.Cycling);

            // 007: the ten strip modes, and nothing else, lie between BLA_FF and BLA_JL.
            var strip = new[] { LMode_8297.CM_LIGHT_CTRL_BLA_FF, LMode_8297.CM_LIGHT_CTRL_BLA_FN, LMode_8297.CM_LIGHT_CTRL_BLA_FF_OF,
                LMode_8297.CM_LIGHT_CTRL_BLA_FF_RL, LMode_8297.CM_LIGHT_CTRL_BLA_FE, LMode_8297.CM_LIGHT_CTRL_BLA_FN_EN,
                LMode_8297.CM_LIGHT_CTRL_BLA_FE_RE, LMode_8297.CM_LIGHT_CTRL_BLA_JL_IL, LMode_8297.CM_LIGHT_CTRL_BLA_FE_SC,
                LMode_8297.CM_LIGHT_CTRL_BLA_JL };
            // Distinct drops enum aliases, which GetValues lists once per name.
            var inRange = Enum.GetValues(typeof(LMode_8297)).Cast<LMode_8297>().Distinct()
                .Where(m => m >= LMode_8297.CM_LIGHT_CTRL_BLA_FF && m <= LMode_8297.CM_LIGHT_CTRL_BLA_JL);
            // Both sides are sorted, so declaration order does not matter and only membership is
            // compared.
            Assert.Equal(strip.OrderBy(m => m), inRange.OrderBy(m => m));
        }
    }
}
