/*
 * Lists storage bus interfaces, each with its own bit from 0x0001 to 0x0040, so no two members
 * share a value.
 */
namespace Norrano.IC.Data.Storage
{
    public enum ICStorageBusInterfaceTypes
    {
        /// <summary>
        /// Takes 0 implicitly.
        /// </summary>
        None,

        SAS             = 0x0001,
        SATA            = 0x0002,
        PCIe            = 0x0004,
        USB             = 0x0008,
        IDE             = 0x0010,
        SCSI            = 0x0020,
        USB_NVME        = 0x0040,

    }
}
