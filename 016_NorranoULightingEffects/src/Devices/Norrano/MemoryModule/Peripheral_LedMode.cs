/*
 * Byte-sized LED mode codes: general modes 0x01 to 0x07, a further block from 0x64, 0x00 as Null
 * and 0xFF to keep the current mode.
 */
namespace Norrano.ULightingEffects.Devices.Norrano.MemoryModule
{
    public enum Peripheral_LedMode : byte
    {
        Null = 0x00,
        // General
        Static = 0x01,
        Pulse = 0x02,
        Flash = 0x03,
        ColorCycle = 0x04,
        Meteor = 0x05,
        Wave = 0x06,
        Ripple = 0x07,

        // For LIGHT FX
        DFlash = 0x64,
        Breath_Wave = 0x65,
        Meteor_Mono = 0x66,
        Ripple_Mono = 0x67,
        Breath_Wave_V2 = 0x68,

        KeepCurrentMode = 0xFF
    }
}
