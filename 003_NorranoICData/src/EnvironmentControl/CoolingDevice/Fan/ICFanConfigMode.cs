namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
    public enum ICFanConfigMode
    {
        /// <summary>
        /// Unknown is 0, the value an unset field holds.
        /// </summary>
        Unknown = 0,
    }
}
