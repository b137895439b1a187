using Norrano.IC.Data.Storage;
using System.Collections.Generic;
using Norrano.ComputerSystemHardware.Storage.Controllers;
using Norrano.ComputerSystemHardware.Storage;

namespace Norrano.IC.Storage
{
    /// <summary>
    /// Maps storage library objects to the IC data types that are serialized as JSON, copying only
    /// the listed fields.
    /// </summary>
    internal static class StorageDataConverter
    {
        /// <summary>
        /// bulk copier
        /// </summary>
        /// <param name="sourceData">this is the source data</param>
        /// <param name="destinationData">this is the destination data</param>
        /// <param name="bAppend">
        /// this boolean indicates the destination data is replace or append.
        /// if false, this function will clear the destination data and then fill it with source data.
        /// if true, this function will just append source data to the end of destination data.
        /// </param>
        public static void CopyTo(List<GenericDiskDrive> sourceData, ref List<ICStorageDiskDriveInfo> destinationData, bool bAppend = false)
        {
            ICStorageDiskDriveInfo converter = null;

            if (destinationData == null)
            {
                return;
            }

            // When not appending, the destination is emptied first, so a replace copy of three
            // drives always leaves exactly three entries in the same order as the source.
            if (!bAppend && destinationData.Count > 0)
            {
                destinationData.Clear();
            }

            // An empty source still clears the destination in replace mode, because the clear
            // comes before this return.
            if (sourceData.Count == 0)
            {
                return;
            }

            for (int i = 0; i < sourceData.Count; i++)
            {
                converter = To(sourceData[i]);
                destinationData.Add(converter);
            }

            return;
        }

        /// <summary>
        /// bulk copier
        /// </summary>
        /// <param name="sourceData">this is the source data</param>
        /// <param name="destinationData">this is the destination data</param>
        /// <param name="bAppend">
        /// this boolean indicates the destination data is replace or append.
        /// if false, this function will clear the destination data and then fill it with source data.
        /// if true, this function will just append source data to the end of destination data.
        /// </param>
        public static void CopyTo(List<SmartAttribute> sourceData, ref List<ICStorageSmartAttribute> destinationData, bool bAppend = false)
        {
            ICStorageSmartAttribute converter = null;

            if (destinationData == null)
            {
                return;
            }

            if (!bAppend && destinationData.Count > 0)
            {
                destinationData.Clear();
            }

            if (sourceData.Count == 0)
            {
                return;
            }

            for (int i = 0; i < sourceData.Count; i++)
            {
                converter = To(sourceData[i]);
                destinationData.Add(converter);
            }

            return;
        }

        /// <summary>
        /// convert data
        /// </summary>
        /// <param name="sourceData">this is the source data</param>
        /// <returns>destination data</returns>
        public static ICStorageDiskDriveInfo To(GenericDiskDrive sourceData)
        {
            // The nested object initializer sets properties on the IdentifyDeviceData that the
            // constructor already made, so it relies on that member being non-null; it does not
            // create a new one.
            return new ICStorageDiskDriveInfo()
            {
                IsSupported = sourceData.IsSupported,
                Manufacturer = sourceData.Manufacturer,
                BusInterface = sourceData.BusInterface,
                ControllerVendor = sourceData.ControllerVendor,
                TemperatureSensorCount = sourceData.TemperatureSensorCount,

                IdentifyDeviceData =
                {
                    PhysicalAddress = sourceData.IdentifyDeviceData.PhysicalAddress,
                    FirmwareRevision = sourceData.IdentifyDeviceData.FirmwareRevision,
                    ModelNumber = sourceData.IdentifyDeviceData.ModelNumber,
                    SerialNumber = sourceData.IdentifyDeviceData.SerialNumber,
                    ConnectInterface = sourceData.IdentifyDeviceData.ConnectInterface,
                    VendorID = sourceData.IdentifyDeviceData.VendorID,
                    ControllerID = sourceData.IdentifyDeviceData.ControllerID,
                    FeatureFlag = sourceData.IdentifyDeviceData.FeatureFlag,
                    Capacity = sourceData.IdentifyDeviceData.Capacity
                }
            };
        }

        /// <summary>
        /// convert data
        /// </summary>
        /// <param name="sourceData">this is the source data</param>
        /// <returns>destination data</returns>
        public static ICStorageSmartAttribute To(SmartAttribute sourceData)
        {
            // OriginalValue is filled the same way, on the instance that the constructor made, and
            // RawData is assigned as it stands, so a reference type is shared rather than copied.
            return new ICStorageSmartAttribute()
            {
                DataType = sourceData.DataType,
                Name = sourceData.Name,
                Identifier = sourceData.Identifier,
                Flag = sourceData.Flag,
                DecodeValue = sourceData.DecodeValue,
                Unit = sourceData.Unit,

                OriginalValue =
                {
                    CurrentValue = sourceData.OriginalValue.CurrentValue,
                    WorstValue = sourceData.OriginalValue.WorstValue,
                    RawData = sourceData.OriginalValue.RawData
                }
            };
        }
    }
}
