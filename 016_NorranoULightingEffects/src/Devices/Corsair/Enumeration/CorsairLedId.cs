namespace Norrano.ULightingEffects.Devices.Corsair.Enumeration
{
    /// <summary>
    /// LED ids of the CUE SDK 2; only the invalid id is named here.
    /// </summary>
    public enum CorsairLedId
    {
        /// <summary>
        /// No LED (CorsairGetLedIdForKeyName's answer for an unknown key).
        /// </summary>
        CLI_Invalid = 0
    }
}
