namespace Norrano.Processor
{
    /// <summary>
    /// The processor maker by its CPUID vendor string.
    /// </summary>
    public enum ProcessorVendors
    {
        Unknown = 0,
        GenuineIntel,
        AuthenticAMD
    }
}
