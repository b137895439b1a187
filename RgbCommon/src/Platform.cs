namespace RgbCommon
{
    /// <summary>
    /// The boards the SMBus library tells apart (InvkSMBCtrl.GetMBId). The order matters: 012
    /// counts every id from MB_AMD_RAPHAEL_DDR5 upward as AMD, except
    /// MB_INTEL_RAPTORLAKE_ZSERIES_DDR5_WHITEBOX.
    /// </summary>
    public enum MBIdentify
    {
        MB_UNKNOWN = 0,
        MB_INTEL_ALDERLAKE_DDR4 = 1,
        MB_INTEL_ALDERLAKE_DDR5_WHITEBOX = 2,
        MB_INTEL_ALDERLAKE_W680 = 3,
        MB_INTEL_RAPTORLAKE_DDR5 = 4,
        MB_INTEL_ALDERLAKE_DDR4_WHITEBOX = 5,
        MB_AMD_RAPHAEL_DDR5 = 6,
        MB_INTEL_RAPTORLAKE_ZSERIES_DDR5_WHITEBOX = 7,
        B550AUM_A_ZEZ = 8,

        Unknown = MB_UNKNOWN,
    }

    /// <summary>
    /// The CPU vendor of the board; 012 spells the members in capitals, 018 not.
    /// </summary>
    public enum PLATFORM
    {
        UNKNOWN = 0,
        INTEL = 1,
        AMD = 2,

        Intel = INTEL,
    }

    /// <summary>
    /// A result code of the SMBus library, carried as its uint value.
    /// </summary>
    public enum uResult : uint
    {
    }
}
