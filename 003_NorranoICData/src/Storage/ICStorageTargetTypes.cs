/*
 * Storage operation targets with explicit codes: Unknown is 0, and Information, HardwareMonitor
 * and SMART each take a single bit.
 */
namespace Norrano.IC.Data.Storage
{
    public enum ICStorageTargetTypes
    {
        Unknown,

        Information         = 0x0001,
        HardwareMonitor     = 0x0002,
        SMART               = 0x0004,

        SecureErase         = 0x0010,
        UpdateFirmware      = 0x0011,

    }
}
