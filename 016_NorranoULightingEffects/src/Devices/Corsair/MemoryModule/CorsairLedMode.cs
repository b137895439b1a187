namespace Norrano.ULightingEffects.Devices.Corsair.MemoryModule
{
    /// <summary>
    /// Lighting modes of the Corsair memory controller. The value is what csaApply writes to the
    /// mode register (0xA6), so the numbers must not change.
    /// </summary>
    internal enum CorsairLedMode
    {
        /// <summary>
        /// No mode applied yet.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// One colour, held.
        /// </summary>
        Static = 0x00,

        /// <summary>
        /// Fades through the colours loaded in 0xB0..0xC4.
        /// </summary>
        Cycle = 0x01,

        /// <summary>
        /// One colour, fading in and out.
        /// </summary>
        Breath = 0x02
    }
}
