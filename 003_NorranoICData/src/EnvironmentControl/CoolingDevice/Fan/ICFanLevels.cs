namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
    public enum ICFanLevels
    {
        Unknown = 0,

        /// <summary>
        /// UserCustom is 1. Unknown is 0, the value an unset field holds.
        /// </summary>
        UserCustom,
    }
}
