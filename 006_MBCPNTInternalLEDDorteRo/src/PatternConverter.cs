/*
 * Maps lighting modes between the ULightingEffects mode enum, the UiPatterns enum and the integer
 * pattern codes used by the Ene methods. Each method is a standalone switch with a fallback value.
 * The encoders and decoders are not exact inverses: modes without an Ene code all become 23, which
 * reads back as Wave, and the two decoders disagree on code 29. Callers converting both ways
 * should check the specific pairs they rely on.
 */
using Norrano.IC.Data.LED;
using Norrano.ULightingEffects.Devices;

namespace MB.CPNT.Internal.LED.DorteRo
{
    internal static class PatternConverter
    {
        #region Methods

        public static UiPatterns ToGenUiPattern(UleLightingEffectModes mode)
        {
            // Any mode not listed keeps Type_Default, including Wave and the Ddr modes, which only
            // ToIteUiPattern maps.
            UiPatterns Pattern = UiPatterns.Type_Default;
            switch (mode)
            {
                case UleLightingEffectModes.LightingMode_Still:
                    Pattern = UiPatterns.Type_Still;
                    break;

                case UleLightingEffectModes.LightingMode_Breathe:
                    Pattern = UiPatterns.Type_Breath;
                    break;

                case UleLightingEffectModes.LightingMode_Flash:
                    Pattern = UiPatterns.Type_Flash;
                    break;

                case UleLightingEffectModes.LightingMode_Dynamic:
                    // Dynamic becomes Type_DFlash in both UiPatterns mappings.
                    Pattern = UiPatterns.Type_DFlash;
                    break;

                case UleLightingEffectModes.LightingMode_Auto:
                    Pattern = UiPatterns.Type_Auto;
                    break;

                case UleLightingEffectModes.LightingMode_Off:
                    Pattern = UiPatterns.Type_Off;
                    break;

                default:
                    break;
            }

            return Pattern;
        }

        /// <summary>
        /// Uses the same mapping as ToGenUiPattern plus Wave and Ddr1 to Ddr6. There is no default
        /// branch, so unlisted modes such as RgbFusion keep Type_Default from the initializer.
        /// </summary>
        public static UiPatterns ToIteUiPattern(UleLightingEffectModes mode)
        {
            UiPatterns Pattern = UiPatterns.Type_Default;
            switch (mode)
            {
                case UleLightingEffectModes.LightingMode_Still:
                    Pattern = UiPatterns.Type_Still;
                    break;

                case UleLightingEffectModes.LightingMode_Breathe:
                    Pattern = UiPatterns.Type_Breath;
                    break;

                case UleLightingEffectModes.LightingMode_Flash:
                    Pattern = UiPatterns.Type_Flash;
                    break;

                case UleLightingEffectModes.LightingMode_Dynamic:
                    Pattern = UiPatterns.Type_DFlash;
                    break;

                case UleLightingEffectModes.LightingMode_Auto:
                    Pattern = UiPatterns.Type_Auto;
                    break;

                case UleLightingEffectModes.LightingMode_Off:
                    Pattern = UiPatterns.Type_Off;
                    break;

                case UleLightingEffectModes.LightingMode_Wave:
                    Pattern = UiPatterns.Type_Wave;
                    break;
                // Ddr6 is listed before Ddr1, but case order in a switch does not change which
                // branch matches.
                case UleLightingEffectModes.LightingMode_Ddr6:
                    Pattern = UiPatterns.Type_DDR6;
                    break;
                case UleLightingEffectModes.LightingMode_Ddr1:
                    Pattern = UiPatterns.Type_DDR1;
                    break;

                case UleLightingEffectModes.LightingMode_Ddr2:
                    Pattern = UiPatterns.Type_DDR2;
                    break;

                case UleLightingEffectModes.LightingMode_Ddr3:
                    Pattern = UiPatterns.Type_DDR3;
                    break;

                case UleLightingEffectModes.LightingMode_Ddr4:
                    Pattern = UiPatterns.Type_DDR4;
                    break;

                case UleLightingEffectModes.LightingMode_Ddr5:
                    Pattern = UiPatterns.Type_DDR5;
                    break;
            }

            return Pattern;
        }

        public static int ToEneUiPattern(UleLightingEffectModes mode)
        {
            // Still maps to 0, the same as this initializer, but every unlisted mode takes 23 from
            // the default branch.
            int Pattern = 0;
            switch (mode)
            {
                case UleLightingEffectModes.LightingMode_Still:
                    Pattern = 0;
                    break;

                case UleLightingEffectModes.LightingMode_Breathe:
                    Pattern = 1;
                    break;

                case UleLightingEffectModes.LightingMode_Flash:
                    Pattern = 4;
                    break;

                case UleLightingEffectModes.LightingMode_Auto:
                    Pattern = 9;
                    break;

                case UleLightingEffectModes.LightingMode_Off:
                    Pattern = 8;
                    break;

                case UleLightingEffectModes.LightingMode_RgbFusion:
                    // RgbFusion and DDp have Ene codes but no UiPatterns mapping in either method
                    // above.
                    Pattern = 34;
                    break;

                case UleLightingEffectModes.LightingMode_DDp:
                    Pattern = 29;
                    break;

                case UleLightingEffectModes.LightingMode_Wave:
                    Pattern = 6;
                    break;

                // Dynamic and Ddr1 to Ddr6 have no code of their own here. Ddr2, for example,
                // becomes 23, which EneUiToLibLedMode turns back into Wave.
                default:
                    Pattern = 23;
                    break;
            }

            return Pattern;
        }

        /// <summary>
        /// Reverses ToEneUiPattern for the listed codes. Both 6 and 23 give Wave, and any other
        /// code, such as 5 or 24, gives Still.
        /// </summary>
        public static UleLightingEffectModes EneUiToLibLedMode(int iPattern)
        {
            UleLightingEffectModes Mode = UleLightingEffectModes.LightingMode_Still;
            switch (iPattern)
            {
                case 6:
                    Mode = UleLightingEffectModes.LightingMode_Wave;
                    break;

                case 23:
                    Mode = UleLightingEffectModes.LightingMode_Wave;
                    break;

                case 0:
                    Mode = UleLightingEffectModes.LightingMode_Still;
                    break;

                case 1:
                    Mode = UleLightingEffectModes.LightingMode_Breathe;
                    break;

                case 4:
                    Mode = UleLightingEffectModes.LightingMode_Flash;
                    break;

                case 8:
                    Mode = UleLightingEffectModes.LightingMode_Off;
                    break;

                case 9:
                    Mode = UleLightingEffectModes.LightingMode_Auto;
                    break;

                case 34:
                    Mode = UleLightingEffectModes.LightingMode_RgbFusion;
                    break;

                // Here 29 reads as DDp, matching the Ule ToEneUiPattern, whereas ToLibLedMode
                // reads 29 as Ddr6.
                case 29:
                    Mode = UleLightingEffectModes.LightingMode_DDp;
                    break;

                default:
                    Mode = UleLightingEffectModes.LightingMode_Still;
                    break;
            }

            return Mode;
        }

        /// <summary>
        /// Overload for ICLightingEffectModes. Unlike the Ule overload, Wave gives 23 rather than
        /// 6, and DDr gives 29.
        /// </summary>
        public static int ToEneUiPattern(ICLightingEffectModes mode)
        {
            int Pattern = 0;
            switch (mode)
            {
                case ICLightingEffectModes.LightingMode_Still:
                    Pattern = 0;
                    break;

                case ICLightingEffectModes.LightingMode_Breathe:
                    Pattern = 1;
                    break;

                case ICLightingEffectModes.LightingMode_Flash:
                    Pattern = 4;
                    break;

                case ICLightingEffectModes.LightingMode_Auto:
                    Pattern = 9;
                    break;

                case ICLightingEffectModes.LightingMode_Off:
                    Pattern = 8;
                    break;

                case ICLightingEffectModes.LightingMode_DDr:
                    Pattern = 29;
                    break;

                case ICLightingEffectModes.LightingMode_Wave:
                    Pattern = 23;
                    break;

                default:
                    // Any IC mode not listed shares code 23 with Wave, so once decoded it cannot
                    // be told apart from Wave.
                    Pattern = 23;
                    break;
            }

            return Pattern;
        }

        /// <summary>
        /// A wider decoder than EneUiToLibLedMode, covering codes 2, 3, 5, 11 and 24 to 29 as well;
        /// unknown codes give Still.
        /// </summary>
        public static UleLightingEffectModes ToLibLedMode(int iPattern)
        {
            UleLightingEffectModes Mode = UleLightingEffectModes.LightingMode_Still;
            switch (iPattern)
            {
                // Codes 23 and 6 both decode to Wave, so Wave encoded by either ToEneUiPattern
                // overload comes back as Wave.
                case 23:
                    Mode = UleLightingEffectModes.LightingMode_Wave;
                    break;

                case 0:
                    Mode = UleLightingEffectModes.LightingMode_Still;
                    break;

                case 1:
                    Mode = UleLightingEffectModes.LightingMode_Breathe;
                    break;

                case 4:
                    Mode = UleLightingEffectModes.LightingMode_Flash;
                    break;

                // Both 5 and 9 decode to Auto, while the encoders always produce 9 for Auto.
                case 5:
                    Mode = UleLightingEffectModes.LightingMode_Auto;
                    break;

                case 6:
                    Mode = UleLightingEffectModes.LightingMode_Wave;
                    break;

                case 8:
                    Mode = UleLightingEffectModes.LightingMode_Off;
                    break;

                case 9:
                    Mode = UleLightingEffectModes.LightingMode_Auto;
                    break;

                case 34:
                    Mode = UleLightingEffectModes.LightingMode_RgbFusion;
                    break;

                case 2:
                case 3:
                    // Codes 2 and 3 return the raw value -1 cast to the enum rather than a named
                    // member, so a caller can tell them apart from Still.
                    Mode = (UleLightingEffectModes)(-1);
                    break;

                case 11:
                    Mode = UleLightingEffectModes.LightingMode_Dynamic;
                    break;

                // Codes 24 to 29 map in order onto Ddr1 to Ddr6, so 26 gives Ddr3.
                case 24:
                    Mode = UleLightingEffectModes.LightingMode_Ddr1;
                    break;

                case 25:
                    Mode = UleLightingEffectModes.LightingMode_Ddr2;
                    break;

                case 26:
                    Mode = UleLightingEffectModes.LightingMode_Ddr3;
                    break;

                case 27:
                    Mode = UleLightingEffectModes.LightingMode_Ddr4;
                    break;

                case 28:
                    Mode = UleLightingEffectModes.LightingMode_Ddr5;
                    break;

                case 29:
                    Mode = UleLightingEffectModes.LightingMode_Ddr6;
                    break;

                default:
                    Mode = UleLightingEffectModes.LightingMode_Still;
                    break;
            }

            return Mode;
        }
        #endregion Methods
    }
}
