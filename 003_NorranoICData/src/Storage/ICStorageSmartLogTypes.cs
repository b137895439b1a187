/*
 * Kinds of SMART log, numbered implicitly from None at 0 to AverageEraseCount at 4.
 */
namespace Norrano.IC.Data.Storage
{
    public enum ICStorageSmartLogTypes
    {
        None,

        Temperature,
        PowerOnTime,
        Endurance,
        AverageEraseCount,
    }
}
