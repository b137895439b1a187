namespace Norrano.ULightingEffects.Devices.Corsair.Enumeration
{
    /// <summary>
    /// Defines the CorsairDevicePropertyType
    /// </summary>
    public enum CorsairDevicePropertyType
    {
        /// <summary>
        /// Defines the CDPT_Boolean
        /// </summary>
        CDPT_Boolean = 0x1000,

        /// <summary>
        /// Defines the CDPT_Int32
        /// </summary>
        CDPT_Int32 = 0x2000
    }
}
