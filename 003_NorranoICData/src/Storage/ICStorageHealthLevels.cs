/*
 * Three health levels numbered 0, 1 and 2 in order, with Good as the default.
 */
namespace Norrano.IC.Data.Storage
{
    public enum ICStorageHealthLevels
    {
        Good,
        Caution,
        Bad,
    }
}
