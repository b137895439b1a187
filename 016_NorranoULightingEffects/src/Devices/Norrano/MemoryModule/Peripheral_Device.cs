/*
 * Byte-sized device-kind codes, with 0x00 for an unknown device.
 */
namespace Norrano.ULightingEffects.Devices.Norrano.MemoryModule
{
    public enum Peripheral_Device : byte
    {
        Unknown_Device = 0x00,
        DDR = 0xCE,
        PCIe_SSD_Card = 0xCC,
        MDot2_SSD = 0xCA
    }
}
