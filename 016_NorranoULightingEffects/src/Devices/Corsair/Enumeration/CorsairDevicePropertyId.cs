namespace Norrano.ULightingEffects.Devices.Corsair.Enumeration
{
    /// <summary>
    /// Defines the CorsairDevicePropertyId
    /// </summary>
    public enum CorsairDevicePropertyId
    {
        /// <summary>
        /// Defines the CDPI_Headset_MicEnabled
        /// </summary>
        CDPI_Headset_MicEnabled = 0x1000,

        /// <summary>
        /// Defines the CDPI_Headset_SurroundSoundEnabled
        /// </summary>
        CDPI_Headset_SurroundSoundEnabled = 0x1001,

        /// <summary>
        /// Defines the CDPI_Headset_SidetoneEnabled
        /// </summary>
        CDPI_Headset_SidetoneEnabled = 0x1002,

        /// <summary>
        /// Defines the CDPI_Headset_EqualizerPreset
        /// </summary>
        CDPI_Headset_EqualizerPreset = 0x2000
    }
}
