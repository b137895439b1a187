namespace Norrano.ULightingEffects.Devices.Corsair.Enumeration
{
    /// <summary>
    /// Defines the CorsairDeviceCaps
    /// </summary>
    public enum CorsairDeviceCaps
    {
        /// <summary>
        /// Defines the CDC_None
        /// </summary>
        CDC_None = 0x0000,

        /// <summary>
        /// Defines the CDC_Lighting
        /// </summary>
        CDC_Lighting = 0x0001,

        /// <summary>
        /// Defines the CDC_PropertyLookup
        /// </summary>
        CDC_PropertyLookup = 0x0002
    }
}
