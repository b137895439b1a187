using Norrano.IC.Data.Storage;

namespace Norrano.ComputerSystemHardware.Storage
{
    /// <summary>
    /// One SMART row as the storage library reads it: an ATA attribute (Identifier = attribute ID,
    /// Original) or a field of the NVMe health log (Identifier = its byte offset, Interpret).
    /// </summary>
    public class SmartAttribute : ICStorageSmartAttribute
    {
    }
}
