/*
 * Flags of controller features, so Smart | SecureErase holds 0x0A, while None (0) means no
 * feature.
 */
using System;

namespace Norrano.IC.Data.Storage
{
    [Flags]
    public enum ICStorageControllerFeatureTypes
    {
        None                = 0,

        Summary             = 0x01,
        Smart               = 0x02,
        Optimization        = 0x04,
        SecureErase         = 0x08,
        FirmwareUpdate      = 0x10,
    }
}
