namespace Norrano.ULightingEffects.Devices
{
    /// <summary>
    /// Results of the peripheral and SMBus calls; 0 is success.
    /// </summary>
    public static class SystemStatusCode
    {
        public const uint IXTELIO_SUCCESS = 0;

        public const uint IXTELIO_API_NOT_EXECUTED = 1;

        public const uint IXTELIO_DEVICE_NOT_CONNECTED = 2;
    }
}
