/*
 * Manufacturer codes 1 to 4, with 0 for an unknown manufacturer.
 */
namespace Norrano.ULightingEffects.Devices.Norrano.MemoryModule
{
    public enum Peripheral_Manufacturer
    {
        Unknown_Manufacturer = 0,
        TeamGroup = 1,
        LiteOn = 2,
        VColor = 3,
        Norrano = 4
    }
}
