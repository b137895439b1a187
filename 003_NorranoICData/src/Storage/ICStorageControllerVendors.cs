/*
 * Maps storage controller vendors to 16-bit identifier values, with 0 reserved for Unknown.
 */
namespace Norrano.IC.Data.Storage
{
    public enum ICStorageControllerVendors
    {
        Unknown = 0,

        Phison      = 0x1987,
        RealTek     = 0x10EC,
        WDC         = 0x1B96,
        Intel       = 0x8086,
        AsMedia     = 0x174C,
        JMicron     = 0x152D,
    }
}
