/*
 * Units for SMART attribute values, numbered implicitly from None at 0 to TimeInHours at 8, so
 * reordering members changes their values.
 */
namespace Norrano.IC.Data.Storage
{
    public enum ICStorageSmartAttributeUnitTypes
    {
        None,

        TemperatureInCelsius,
        TemperatureInFahrenheit,
        TemperatureInKelvin,

        Percetage,
        Sectors1000,

        Count,
        TimeInMinumtes,
        TimeInHours,
    }
}
