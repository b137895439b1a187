using System;
using System.IO;
using System.Linq;
using MB.CPNT.Internal.LED.DorteRo;
using Norrano.IC.Data.LED;
using Norrano.ULightingEffects.Devices;
using Xunit;

namespace Apps.Tests
{
    /// <summary>006: the panels' pattern numbers (PatternConverter), as AddonCardPanel and VideoCaptureBoxPanel use them.</summary>
    public class MBCPNTInternalLEDDorteRoTests
    {
        // The six buttons both panels list (Create_Sync_Pattern_But_Common_Effect).
        private static readonly UiPatterns[] Buttons =
        {
            UiPatterns.Type_Static, UiPatterns.Type_Breath, UiPatterns.Type_SinglePress,
            UiPatterns.Type_Lightning, UiPatterns.Type_Wave, UiPatterns.Type_LightsOff,
        };

        [Fact]
        public void PatternButton_BecomesThePanelsMode_ReachesTheCard_AndSelectsItsButtonAgain()
        {
            // UserControl1_OnPatternChange: button number -> ToLibLedMode -> the panel's (IC) mode.
            ICLightingEffectModes[] modes = Buttons.Select(b => (ICLightingEffectModes)PatternConverter.ToLibLedMode((int)b)).ToArray();
            Assert.Equal(new[]
            {
                ICLightingEffectModes.Mode_Static, ICLightingEffectModes.Mode_Breath, ICLightingEffectModes.Mode_SinglePress,
                ICLightingEffectModes.Mode_Lightning, ICLightingEffectModes.Mode_ColorShift, ICLightingEffectModes.Mode_Off,
            }, modes);
            // The IC enum has a second name for each of these six values.
            Assert.Equal(new[]
            {
                ICLightingEffectModes.LELPC_EFAPP_STATIC, ICLightingEffectModes.LELPC_EFAPP_BREATHING, ICLightingEffectModes.LELPC_EFAPP_STROBING,
                ICLightingEffectModes.LELPC_EFAPP_TWOCOLOR, ICLightingEffectModes.LELPC_EFAPP_RAINBOW, ICLightingEffectModes.LELPC_EFAPP_COLOROFF,
            }, modes);

            // HandleOnConfigurationPropertyChanged: the stored mode selects its button again; Wave is
            // not among ToGenUiPattern's six and selects none.
            Assert.Equal(new[]
            {
                UiPatterns.Type_Static, UiPatterns.Type_Breath, UiPatterns.Type_SinglePress,
                UiPatterns.Type_Lightning, UiPatterns.Type_Default, UiPatterns.Type_LightsOff,
            }, modes.Select(m => PatternConverter.ToGenUiPattern((UleLightingEffectModes)m)).ToArray());

            // Win32UpdateRgbControl: colour (Off zeroes it), speed and (int)mode to the add-on card.
            var card = new PeripheralDeviceManagement();
            card.DorteRo_AddonCardObject();
            Assert.True(card.IsSupported);
            string log = Path.GetTempFileName();
            string before = Environment.GetEnvironmentVariable("ULE_STUB_LOG");
            // Each SetLEDEffect call is written as one line to the file this variable names; the
            // old value is put back afterwards, and null removes it.
            Environment.SetEnvironmentVariable("ULE_STUB_LOG", log);
            try
            {
                foreach (ICLightingEffectModes mode in modes)
                {
                    // 0x00FF8000 splits into 255, 128, 0.
                    LedConverter.ToColorValue(mode == ICLightingEffectModes.Mode_Off ? 0u : 0x00FF8000u, out int r, out int g, out int b);
                    // Speed 2 is passed each time, but Off is logged with speed 0 and black.
                    // Brightness 50 is logged for every mode although none is passed.
                    Assert.Equal(0u, card.SetLEDEffect(r, g, b, 2, (int)mode, true));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("ULE_STUB_LOG", before);
            }
            // Read after the variable is restored; the temporary file is deleted here.
            string[] lines = File.ReadAllLines(log);
            File.Delete(log);
            // The library's modes: Still 1, Breath 2, Flash 3, DoubleFlash 6, Wave 5, OFF 0.
            Assert.Equal(new[]
            {
                "DorteRoLed SetMode device=1 mode=1 rgb=255,128,0 speed=2 brightness=50",
                "DorteRoLed SetMode device=1 mode=2 rgb=255,128,0 speed=2 brightness=50",
                "DorteRoLed SetMode device=1 mode=3 rgb=255,128,0 speed=2 brightness=50",
                "DorteRoLed SetMode device=1 mode=6 rgb=255,128,0 speed=2 brightness=50",
                "DorteRoLed SetMode device=1 mode=5 rgb=255,128,0 speed=2 brightness=50",
                "DorteRoLed SetMode device=1 mode=0 rgb=0,0,0 speed=0 brightness=50",
            }, lines);
        }

        [Fact]
        public void ToLibLedMode_ReadsEveryButtonNumber_AndTheIteButtonsReadBack()
        {
            // Two numbers for Auto and for Wave, -1 for 2 and 3, Still for anything unknown.
            Assert.Equal(UleLightingEffectModes.LightingMode_Auto, PatternConverter.ToLibLedMode(5));
            Assert.Equal(UleLightingEffectModes.LightingMode_Auto, PatternConverter.ToLibLedMode(9));
            Assert.Equal(UleLightingEffectModes.LightingMode_Wave, PatternConverter.ToLibLedMode(6));
            Assert.Equal(UleLightingEffectModes.LightingMode_Wave, PatternConverter.ToLibLedMode(23));
            // Cast to the IC enum, -1 is its Unknown.
            Assert.Equal(ICLightingEffectModes.Unknown, (ICLightingEffectModes)PatternConverter.ToLibLedMode(2));
            Assert.Equal(ICLightingEffectModes.Unknown, (ICLightingEffectModes)PatternConverter.ToLibLedMode(3));
            Assert.Equal(UleLightingEffectModes.LightingMode_RgbFusion, PatternConverter.ToLibLedMode(34));
            Assert.Equal(UleLightingEffectModes.LightingMode_Still, PatternConverter.ToLibLedMode(7));
            Assert.Equal(UleLightingEffectModes.LightingMode_Still, PatternConverter.ToLibLedMode(100));

            // ToIteUiPattern's buttons (Wave and the DDR modes too) give back their mode.
            UleLightingEffectModes[] ite =
            {
                UleLightingEffectModes.LightingMode_Still, UleLightingEffectModes.LightingMode_Breathe,
                UleLightingEffectModes.LightingMode_Flash, UleLightingEffectModes.LightingMode_Dynamic,
                UleLightingEffectModes.LightingMode_Auto, UleLightingEffectModes.LightingMode_Off,
                UleLightingEffectModes.LightingMode_Wave, UleLightingEffectModes.LightingMode_Ddr1,
                UleLightingEffectModes.LightingMode_Ddr2, UleLightingEffectModes.LightingMode_Ddr3,
                UleLightingEffectModes.LightingMode_Ddr4, UleLightingEffectModes.LightingMode_Ddr5,
                UleLightingEffectModes.LightingMode_Ddr6,
            };
            Assert.Equal(ite, ite.Select(m => PatternConverter.ToLibLedMode((int)PatternConverter.ToIteUiPattern(m))).ToArray());
            // RgbFusion has no Ite button and gives Type_Default.
            Assert.Equal(UiPatterns.Type_Default, PatternConverter.ToIteUiPattern(UleLightingEffectModes.LightingMode_RgbFusion));
        }

        [Fact]
        public void EneNumbers_RoundTrip_TheListedModes_AndTheIcModesShareThem()
        {
            UleLightingEffectModes[] listed =
            {
                UleLightingEffectModes.LightingMode_Still, UleLightingEffectModes.LightingMode_Breathe,
                UleLightingEffectModes.LightingMode_Flash, UleLightingEffectModes.LightingMode_Auto,
                UleLightingEffectModes.LightingMode_Off, UleLightingEffectModes.LightingMode_RgbFusion,
                UleLightingEffectModes.LightingMode_DDp, UleLightingEffectModes.LightingMode_Wave,
            };
            // Each listed mode survives ToEneUiPattern followed by EneUiToLibLedMode.
            Assert.Equal(listed, listed.Select(m => PatternConverter.EneUiToLibLedMode(PatternConverter.ToEneUiPattern(m))).ToArray());
            // An unlisted mode is written as 23 and reads back as Wave; an unknown number as Still.
            Assert.Equal(23, PatternConverter.ToEneUiPattern(UleLightingEffectModes.LightingMode_Dynamic));
            Assert.Equal(UleLightingEffectModes.LightingMode_Wave, PatternConverter.EneUiToLibLedMode(23));
            Assert.Equal(UleLightingEffectModes.LightingMode_Still, PatternConverter.EneUiToLibLedMode(50));

            // The IC overload gives the same numbers for the same modes (Wave as 23, which both
            // readers take as Wave); DDr is 29: DDp for EneUiToLibLedMode, Ddr6 for ToLibLedMode.
            ICLightingEffectModes[] ic =
            {
                ICLightingEffectModes.LightingMode_Still, ICLightingEffectModes.LightingMode_Breathe,
                ICLightingEffectModes.LightingMode_Flash, ICLightingEffectModes.LightingMode_Auto,
                ICLightingEffectModes.LightingMode_Off,
            };
            // Casting an IC mode to the library enum and using that overload gives the same
            // numbers as the IC overload.
            Assert.Equal(ic.Select(m => PatternConverter.ToEneUiPattern((UleLightingEffectModes)m)).ToArray(),
                ic.Select(m => PatternConverter.ToEneUiPattern(m)).ToArray());
            Assert.Equal(23, PatternConverter.ToEneUiPattern(ICLightingEffectModes.LightingMode_Wave));
            Assert.Equal(29, PatternConverter.ToEneUiPattern(ICLightingEffectModes.LightingMode_DDr));
            Assert.Equal(UleLightingEffectModes.LightingMode_DDp, PatternConverter.EneUiToLibLedMode(29));
            Assert.Equal(UleLightingEffectModes.LightingMode_Ddr6, PatternConverter.ToLibLedMode(29));
            // DDr and DDp share one value, which is why 29 reads back as DDp.
            Assert.Equal(UleLightingEffectModes.LightingMode_DDp, (UleLightingEffectModes)ICLightingEffectModes.LightingMode_DDr);
        }
    }
}
