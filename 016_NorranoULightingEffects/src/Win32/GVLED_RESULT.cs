namespace Norrano.ULightingEffects.Win32
{
    /// <summary>
    /// Defines the <see cref="GVLED_RESULT" />
    /// </summary>
    public enum GVLED_RESULT : uint
    {
        /// <summary>
        /// Only 0 means success; any nonzero value is a failure.
        /// </summary>
        GV_LED_API_OK = 0,
        GV_LED_API_FAIL = 1,
        GV_LED_API_DEVICE_NOT_AVAILABLE = 2,
    }
}
