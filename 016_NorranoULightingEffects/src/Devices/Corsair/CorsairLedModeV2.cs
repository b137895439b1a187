namespace Norrano.ULightingEffects.Devices.Corsair
{
    /// <summary>
    /// Defines the CorsairLedModeV2
    /// </summary>
    enum CorsairLedModeV2
    {
        /// <summary>
        /// Defines the Unknown
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Defines the Color_Shift
        /// </summary>
        Color_Shift = 0,

        /// <summary>
        /// Defines the Color_Pulse
        /// </summary>
        Color_Pulse = 1,

        /// <summary>
        /// Defines the Spiral_RainBow
        /// </summary>
        Spiral_RainBow = 2,

        /// <summary>
        /// Defines the Rainbow_Wave
        /// </summary>
        Rainbow_Wave = 3,

        /// <summary>
        /// Defines the Color_Wave
        /// </summary>
        Color_Wave = 4,

        /// <summary>
        /// Defines the Visor
        /// </summary>
        Visor = 5,

        /// <summary>
        /// Defines the Rain
        /// </summary>
        Rain = 6,

        /// <summary>
        /// Defines the Marquee
        /// </summary>
        Marquee = 7,

        /// <summary>
        /// Defines the Rainbow
        /// </summary>
        Rainbow = 8,

        /// <summary>
        /// Defines the Sequential
        /// </summary>
        Sequential = 9,

        /// <summary>
        /// Defines the Static
        /// </summary>
        Static = 16
    }
}
