namespace Norrano.IC.Data.LED.Memory
{
    public enum ICLightingSupportMode
    {
        /// <summary>
        /// None is 0, the value an unset field holds.
        /// </summary>
        None = 0,
    }
}
