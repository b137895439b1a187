namespace Norrano.IC.Data.Overclock
{
    public enum ICOverclockLevels
    {
        /// <summary>
        /// Unknown is 0, the value an unset field holds.
        /// </summary>
        Unknown = 0,
    }
}
