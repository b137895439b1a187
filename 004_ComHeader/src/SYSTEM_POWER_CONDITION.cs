/*
 * Power condition values from zero to three; PoAc is zero.
 */
using System;

namespace ComHeader
{
    [Flags]
    public enum SYSTEM_POWER_CONDITION
    {
        PoAc = 0,
        PoDc = 1,
        PoHot = 2,
        PoConditionMaximum = 3
    }
}
