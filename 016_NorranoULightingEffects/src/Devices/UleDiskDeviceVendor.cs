namespace Norrano.ULightingEffects.Devices
{
    /// <summary>
    /// Defines the UleDiskDeviceVendor
    /// </summary>
    public enum UleDiskDeviceVendor
    {
        /// <summary>
        /// Defines the Unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Defines the ENE
        /// </summary>
        ENE,

        /// <summary>
        /// Defines the Patriot
        /// </summary>
        Patriot,

        /// <summary>
        /// Defines the Phison
        /// </summary>
        Phison
    }
}
