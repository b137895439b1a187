namespace Norrano.ULightingEffects.Devices
{
    /// <summary>
    /// Defines the UleMcuTypes
    /// </summary>
    public enum UleMcuTypes
    {
        /// <summary>
        /// Defines the Mcu_Unknown
        /// </summary>
        Mcu_Unknown = 0,

        /// <summary>
        /// Defines the Mcu_IT7236
        /// </summary>
        Mcu_IT7236 = 1,

        /// <summary>
        /// Defines the Mcu_IT8295
        /// </summary>
        Mcu_IT8295 = 2,

        /// <summary>
        /// Defines the Mcu_IT8297
        /// </summary>
        Mcu_IT8297 = 3,

        /// <summary>
        /// Defines the Mcu_IT8232
        /// </summary>
        Mcu_IT8232 = 4
    }
}
