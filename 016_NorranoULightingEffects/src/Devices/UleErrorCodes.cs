namespace Norrano.ULightingEffects.Devices
{
    /// <summary>
    /// Defines the UleErrorCodes
    /// </summary>
    public enum UleErrorCodes
    {
        /// <summary>
        /// Defines the ERROR_SUCCESS
        /// </summary>
        ERROR_SUCCESS = 0x00000000,

        /// <summary>
        /// Defines the ERROR_NOT_SUPPORTED
        /// </summary>
        ERROR_NOT_SUPPORTED = 0x00000032,

        /// <summary>
        /// Defines the ERROR_INVALID_OPERATION
        /// </summary>
        ERROR_INVALID_OPERATION = 4317
    }
}
