/*
 * Maps storage manufacturers to identifier values; three members repeat the names and values used
 * in ICStorageControllerVendors.
 */
namespace Norrano.IC.Data.Storage
{
    public enum ICStorageManufacturers
    {
        Unknown = 0,

        Seltevia       = 0x0001,
        Norrano    = 0x1458,
        WDC         = 0x1B96,
        Intel       = 0x8086,
        RealTek     = 0x10EC,
    }
}
