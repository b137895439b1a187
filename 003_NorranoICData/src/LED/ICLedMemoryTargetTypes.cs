namespace Norrano.IC.Data.LED
{
    public enum ICLedMemoryTargetTypes
    {
        Unknown = 0,

        /// <summary>
        /// Values count up from Unknown at 0, so inserting one renumbers later ones.
        /// </summary>
        MemoryInformation,
        MemoryConfig,
    }
}
