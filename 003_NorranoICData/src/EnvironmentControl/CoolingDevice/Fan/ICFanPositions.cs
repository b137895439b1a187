namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
    public enum ICFanPositions
    {
        /// <summary>
        /// Unknown is 0, the value an unset field holds.
        /// </summary>
        Unknown = 0,
    }
}
