/*
 * Flags enum whose single-bit values combine, so Frequency | Voltage holds 0x05.
 */
using System;

namespace Norrano.IC.Data.Overclock.Voltage
{
    [Flags]
    public enum ICPowerProtectionTypes
    {
        None            = 0,

        Frequency       = 0x01,
        Phase           = 0x02,
        Voltage         = 0x04,

    }
}
