/*
 * Selects between Original (0) and Interpret (1) forms of SMART attribute data.
 */
namespace Norrano.IC.Data.Storage
{
    public enum ICStorageSmartAttributeDataTypes
    {
        Original,
        Interpret,
    }
}
