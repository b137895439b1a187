/*
 * Identifies tuning settings by explicit codes grouped in ranges: 1 for USB voltage, 2 to 4 for PP
 * settings and 5 to 13 for OC settings.
 */
namespace Norrano.IC.Data.Overclock
{
    public enum ICTuningConfigDataType
    {
        /// <summary>
        /// Implicitly 0, the default value.
        /// </summary>
        None,

        USB_Voltage     = 1,

        PP_Frequency    = 2,
        PP_Phase        = 3,
        PP_Voltage      = 4,

        OC_Frequency    = 5,
        OC_Memory       = 6,
        OC_Graphic      = 7,
        OC_Cores        = 8,
        OC_PerCore      = 9,
        OC_Voltage      = 10,
        OC_PerCoreVoltage = 11,
        OC_Power        = 12,
        OC_Uncore       = 13,

    }
}
