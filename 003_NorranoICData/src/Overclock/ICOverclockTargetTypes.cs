namespace Norrano.IC.Data.Overclock
{
    public enum ICOverclockTargetTypes
    {
        Unknown = 0,

        /// <summary>
        /// Values count up from Unknown at 0, so inserting one renumbers later ones.
        /// </summary>
        Information,
        HardwareMonitor,
        Config,
        Level,
    }
}
