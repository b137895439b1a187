namespace Norrano.ULightingEffects.Metadata.Disk
{
    /// <summary>
    /// Defines the <see cref="DiskDriveTypes" />
    /// </summary>
    public enum DiskDriveTypes {
        None,
        /// <summary>
        /// The drive type codes are spaced-out values rather than a sequence: SSDModuleM2 is 0x80
        /// and PCIeSSDModule is 0x100.
        /// </summary>
        SSDModuleM2 = 0x80,
        PCIeSSDModule = 0x100
    }
}
