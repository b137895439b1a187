namespace Norrano.ULightingEffects.Devices.DorteRo
{
    #region enum EneLedMode|EneLedNewMode
    /// <summary>
    /// Defines the EneLedMode
    /// </summary>
    enum EneLedMode
    {
        /// <summary>
        /// Defines the OFF
        /// </summary>
        OFF = 0x00,

        /// <summary>
        /// Defines the Still
        /// </summary>
        Still = 0x01,

        /// <summary>
        /// Defines the Breath
        /// </summary>
        Breath = 0x02,

        /// <summary>
        /// Defines the Flash
        /// </summary>
        Flash = 0x03,

        /// <summary>
        /// Defines the Auto
        /// </summary>
        Auto = 0x04,

        /// <summary>
        /// Defines the Wave
        /// </summary>
        Wave = 0x05,

        /// <summary>
        /// Defines the DoubleFlash
        /// </summary>
        DoubleFlash = 0x06,

        /// <summary>
        /// Defines the SELTEVIA_RAINBOW
        /// </summary>
        SELTEVIA_RAINBOW = 0x50,

        /// <summary>
        /// Defines the SELTEVIA_COLD_RAINBOW
        /// </summary>
        SELTEVIA_COLD_RAINBOW = 0x51,

        /// <summary>
        /// Defines the Unspecified
        /// </summary>
        Unspecified = 0xFF,
    }

    /// <summary>
    /// Defines the EneLedNewMode
    /// </summary>
    enum EneLedNewMode
    {
        /// <summary>
        /// Defines the eneOFF
        /// </summary>
        eneOFF = 0x00,

        /// <summary>
        /// Defines the eneStatic
        /// </summary>
        eneStatic = 0x01,

        /// <summary>
        /// Defines the eneBreathing
        /// </summary>
        eneBreathing = 0x02,

        /// <summary>
        /// Defines the eneFlash
        /// </summary>
        eneFlash = 0x03,

        /// <summary>
        /// Defines the eneColorCycle
        /// </summary>
        eneColorCycle = 0x04,

        /// <summary>
        /// Defines the eneRainbow
        /// </summary>
        eneRainbow = 0x05,

        /// <summary>
        /// Defines the eneBreathingRainbow
        /// </summary>
        eneBreathingRainbow = 0x06,

        /// <summary>
        /// Defines the eneComet
        /// </summary>
        eneComet = 0x07,

        /// <summary>
        /// Defines the eneCometRainbow
        /// </summary>
        eneCometRainbow = 0x08,

        /// <summary>
        /// Defines the eneMovingFlash
        /// </summary>
        eneMovingFlash = 0x09,

        /// <summary>
        /// Defines the eneMovingFlashRainbow
        /// </summary>
        eneMovingFlashRainbow = 0x0A,

        /// <summary>
        /// Defines the eneWave
        /// </summary>
        eneWave = 0x0B,

        /// <summary>
        /// Defines the eneGlowingYoyo
        /// </summary>
        eneGlowingYoyo = 0x0C,

        /// <summary>
        /// Defines the eneStarryNight
        /// </summary>
        eneStarryNight = 0x0D,

        /// <summary>
        /// Defines the SELTEVIA_RAINBOW
        /// </summary>
        SELTEVIA_RAINBOW = 0x50,

        /// <summary>
        /// Defines the SELTEVIA_COLD_RAINBOW
        /// </summary>
        SELTEVIA_COLD_RAINBOW = 0x51,

        /// <summary>
        /// Defines the eneDoubleFlash
        /// </summary>
        eneDoubleFlash = 0xFE,

        /// <summary>
        /// Defines the Unspecified
        /// </summary>
        Unspecified = 0xFF
    }
    #endregion

    /// <summary>
    /// Defines the UleDorteRoDevice
    /// </summary>
    public enum UleDorteRoDevice
    {
        /// <summary>
        /// Defines the Unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Defines the Addon_Card
        /// </summary>
        Addon_Card = 1,

        /// <summary>
        /// Defines the Video_Capture_Box
        /// </summary>
        Video_Capture_Box = 2
    }
}
