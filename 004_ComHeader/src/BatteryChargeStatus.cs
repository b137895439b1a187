/*
 * Battery charge states as combinable byte flags; Unknown sets all eight bits.
 */
using System;

namespace ComHeader
{
    [Flags]
    public enum BatteryChargeStatus : byte
    {
        High = 1,
        Low = 2,
        Critical = 4,
        Charging = 8,
        NoSystemBattery = 128,
        Unknown = 255
    }
}
