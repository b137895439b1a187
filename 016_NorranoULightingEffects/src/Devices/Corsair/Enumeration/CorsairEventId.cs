namespace Norrano.ULightingEffects.Devices.Corsair.Enumeration
{
    /// <summary>
    /// Defines the CorsairEventId
    /// </summary>
    public enum CorsairEventId
    {
        /// <summary>
        /// Defines the CEI_Invalid
        /// </summary>
        CEI_Invalid = 0,

        /// <summary>
        /// Defines the CEI_DeviceConnectionStatusChangedEvent
        /// </summary>
        CEI_DeviceConnectionStatusChangedEvent = 1,

        /// <summary>
        /// Defines the CEI_KeyEvent
        /// </summary>
        CEI_KeyEvent = 2
    }
}
