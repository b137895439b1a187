namespace Norrano.ULightingEffects.Devices
{
    /// <summary>
    /// Defines the UleLightingEffectModes
    /// </summary>
    public enum UleLightingEffectModes
    {
        /// <summary>
        /// Defines the Unknown
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Defines the Off
        /// </summary>
        Off = 0,

        /// <summary>
        /// Defines the Still
        /// </summary>
        Still = 1,

        /// <summary>
        /// Defines the Breath
        /// </summary>
        Breath = 2,

        /// <summary>
        /// Defines the Flash
        /// </summary>
        Flash = 3,

        /// <summary>
        /// Defines the DFlash
        /// </summary>
        DFlash = 4,

        /// <summary>
        /// Defines the Cycle
        /// </summary>
        Cycle = 5,

        /// <summary>
        /// Defines the Rainbow
        /// </summary>
        Rainbow = 6,

        /// <summary>
        /// Defines the Seltevia_Breath_Wave
        /// </summary>
        Seltevia_Breath_Wave = 7,

        /// <summary>
        /// Defines the Seltevia_Mono_Meteor
        /// </summary>
        Seltevia_Mono_Meteor = 8,

        /// <summary>
        /// Defines the Seltevia_Color_Meteor
        /// </summary>
        Seltevia_Color_Meteor = 9,

        /// <summary>
        /// Defines the Seltevia_Mono_Ripple
        /// </summary>
        Seltevia_Mono_Ripple = 10,

        /// <summary>
        /// Defines the Seltevia_Color_Ripple
        /// </summary>
        Seltevia_Color_Ripple = 11,

        /// <summary>
        /// Defines the Seltevia_Breath_Wave_V2
        /// </summary>
        Seltevia_Breath_Wave_V2 = 12,

        /// <summary>
        /// Defines the SELTEVIA_Rainbow
        /// </summary>
        SELTEVIA_Rainbow = 13,

        /// <summary>
        /// Defines the SELTEVIA_Cold_Rainbow
        /// </summary>
        SELTEVIA_Cold_Rainbow = 14,

        // The names 006's panels use (its PatternConverter), on the same numbers where the mode is
        // the same (as 003's ICLightingEffectModes does); the DDR and fusion modes of the panels
        // get numbers of their own after the device modes.
        LightingMode_Off = Off,
        LightingMode_Still = Still,
        LightingMode_Breathe = Breath,
        LightingMode_Flash = Flash,
        LightingMode_Dynamic = DFlash,
        LightingMode_Auto = Cycle,
        LightingMode_Wave = Rainbow,
        LightingMode_DDp = 15,
        LightingMode_Ddr1 = 16,
        LightingMode_Ddr2 = 17,
        LightingMode_Ddr3 = 18,
        LightingMode_Ddr4 = 19,
        LightingMode_Ddr5 = 20,
        LightingMode_Ddr6 = 21,
        LightingMode_RgbFusion = 22
    }
}
