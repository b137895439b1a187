namespace Norrano.IC.Data.LED.Memory
{
    public enum ICLedDeviceTypes
    {
        /// <summary>
        /// Unknown is 0, the value an unset field holds.
        /// </summary>
        Unknown = 0,
    }
}
