using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Norrano.ComputerSystemHardware.Storage.Win32.FileSystem;
using Norrano.IC.Data.Storage;

namespace Norrano.ComputerSystemHardware.Storage
{
    /// <summary>
    /// One disk drive, \\.\PhysicalDriveN with N = IdentifyDeviceData.PhysicalAddress. Load fills the
    /// drive record from the device descriptor and the ATA IDENTIFY DEVICE or NVMe identify
    /// controller data; the other methods open the disk again for each call.
    /// </summary>
    public class GenericDiskDrive : ICStorageDiskDriveInfo
    {
        #region - Definition -

        private const int VAL_NVME_IDENTIFY_SIZE = 4096;
        private const int VAL_NVME_LOG_SIZE = 512;

        private const byte ATA_SECURITY_SET_PASSWORD = 0xF1;
        private const byte ATA_SECURITY_ERASE_PREPARE = 0xF3;
        private const byte ATA_SECURITY_ERASE_UNIT = 0xF4;
        private const byte ATA_SECURITY_DISABLE_PASSWORD = 0xF6;
        private const byte ATA_DOWNLOAD_MICROCODE = 0x92;

        /// <summary>DOWNLOAD MICROCODE subcommand: download with offsets and save.</summary>
        private const byte ATA_MICROCODE_OFFSETS_AND_SAVE = 0x03;
        private const int VAL_MICROCODE_BLOCKS_PER_COMMAND = 0x80;

        private const int VAL_COMMAND_TIMEOUT = 60;

        /// <summary>The user password that the erase sets and gives back.</summary>
        private const string TXT_ERASE_PASSWORD = "Norrano";

        /// <summary>The NVMe health log fields read as rows: offset, size, name, unit.</summary>
        private static readonly Tuple<byte, int, string, ICStorageSmartAttributeUnitTypes>[] s_nvmeHealthFields =
        {
            Tuple.Create((byte)0x00, 1, "Critical Warning", ICStorageSmartAttributeUnitTypes.None),
            Tuple.Create((byte)0x01, 2, "Composite Temperature", ICStorageSmartAttributeUnitTypes.TemperatureInKelvin),
            Tuple.Create((byte)0x03, 1, "Available Spare", ICStorageSmartAttributeUnitTypes.Percetage),
            Tuple.Create((byte)0x04, 1, "Available Spare Threshold", ICStorageSmartAttributeUnitTypes.Percetage),
            Tuple.Create((byte)0x05, 1, "Percentage Used", ICStorageSmartAttributeUnitTypes.Percetage),
            Tuple.Create((byte)0x20, 16, "Data Units Read", ICStorageSmartAttributeUnitTypes.Sectors1000),
            Tuple.Create((byte)0x30, 16, "Data Units Written", ICStorageSmartAttributeUnitTypes.Sectors1000),
            Tuple.Create((byte)0x40, 16, "Host Read Commands", ICStorageSmartAttributeUnitTypes.Count),
            Tuple.Create((byte)0x50, 16, "Host Write Commands", ICStorageSmartAttributeUnitTypes.Count),
            Tuple.Create((byte)0x60, 16, "Controller Busy Time", ICStorageSmartAttributeUnitTypes.TimeInMinumtes),
            Tuple.Create((byte)0x70, 16, "Power Cycles", ICStorageSmartAttributeUnitTypes.Count),
            Tuple.Create((byte)0x80, 16, "Power On Hours", ICStorageSmartAttributeUnitTypes.TimeInHours),
            Tuple.Create((byte)0x90, 16, "Unsafe Shutdowns", ICStorageSmartAttributeUnitTypes.Count),
            Tuple.Create((byte)0xA0, 16, "Media and Data Integrity Errors", ICStorageSmartAttributeUnitTypes.Count),
            Tuple.Create((byte)0xB0, 16, "Number of Error Information Log Entries", ICStorageSmartAttributeUnitTypes.Count),
        };

        /// <summary>Names and units of the common ATA attributes; other IDs are vendor specific.</summary>
        private static readonly Dictionary<byte, Tuple<string, ICStorageSmartAttributeUnitTypes>> s_ataAttributes = new Dictionary<byte, Tuple<string, ICStorageSmartAttributeUnitTypes>>
        {
            { 0x01, Tuple.Create("Raw Read Error Rate", ICStorageSmartAttributeUnitTypes.None) },
            { 0x05, Tuple.Create("Reallocated Sectors Count", ICStorageSmartAttributeUnitTypes.Count) },
            { 0x09, Tuple.Create("Power-On Hours", ICStorageSmartAttributeUnitTypes.TimeInHours) },
            { 0x0C, Tuple.Create("Power Cycle Count", ICStorageSmartAttributeUnitTypes.Count) },
            { 0xA5, Tuple.Create("Total Erase Count", ICStorageSmartAttributeUnitTypes.Count) },
            { 0xA9, Tuple.Create("Remaining Life Percentage", ICStorageSmartAttributeUnitTypes.Percetage) },
            { 0xAD, Tuple.Create("Average Erase Count", ICStorageSmartAttributeUnitTypes.Count) },
            { 0xAE, Tuple.Create("Unexpected Power Loss Count", ICStorageSmartAttributeUnitTypes.Count) },
            { 0xBB, Tuple.Create("Reported Uncorrectable Errors", ICStorageSmartAttributeUnitTypes.Count) },
            { 0xBE, Tuple.Create("Airflow Temperature", ICStorageSmartAttributeUnitTypes.TemperatureInCelsius) },
            { 0xC2, Tuple.Create("Temperature", ICStorageSmartAttributeUnitTypes.TemperatureInCelsius) },
            { 0xC4, Tuple.Create("Reallocation Event Count", ICStorageSmartAttributeUnitTypes.Count) },
            { 0xC5, Tuple.Create("Current Pending Sector Count", ICStorageSmartAttributeUnitTypes.Count) },
            { 0xC6, Tuple.Create("Uncorrectable Sector Count", ICStorageSmartAttributeUnitTypes.Count) },
            { 0xC7, Tuple.Create("UltraDMA CRC Error Count", ICStorageSmartAttributeUnitTypes.Count) },
            { 0xCA, Tuple.Create("Percent Lifetime Remaining", ICStorageSmartAttributeUnitTypes.Percetage) },
            { 0xE7, Tuple.Create("SSD Life Left", ICStorageSmartAttributeUnitTypes.Percetage) },
            { 0xE9, Tuple.Create("Media Wearout Indicator", ICStorageSmartAttributeUnitTypes.Percetage) },
            { 0xF1, Tuple.Create("Total LBAs Written", ICStorageSmartAttributeUnitTypes.Count) },
            { 0xF2, Tuple.Create("Total LBAs Read", ICStorageSmartAttributeUnitTypes.Count) },
        };

        #endregion

        #region - Construct/Destruct -

        public GenericDiskDrive(int physicalAddress) : base()
        {
            IdentifyDeviceData.PhysicalAddress = physicalAddress;
        }

        #endregion

        #region - Property -

        /// <summary>ATA-command drives: SATA and parallel ATA.</summary>
        private bool IsAta => BusInterface == ICStorageBusInterfaceTypes.SATA || BusInterface == ICStorageBusInterfaceTypes.IDE;

        private bool IsNvme => BusInterface == ICStorageBusInterfaceTypes.PCIe;

        #endregion

        #region - Method -

        /// <summary>
        /// Opens the disk and fills the record; false when there is no such disk or it gives no
        /// device descriptor.
        /// </summary>
        internal bool Load()
        {
            int nBusType = 0;
            string productId = null;
            string productRevision = null;
            string serialNumber = null;
            byte[] identify = null;

            using (DiskDevice device = DiskDevice.OpenPhysicalDrive(IdentifyDeviceData.PhysicalAddress))
            {
                if (device == null || !device.QueryDeviceDescriptor(out nBusType, out productId, out productRevision, out serialNumber))
                {
                    return false;
                }

                BusInterface = ToBusInterface(nBusType);
                IdentifyDeviceData.ConnectInterface = nBusType;
                IdentifyDeviceData.ModelNumber = productId;
                IdentifyDeviceData.FirmwareRevision = productRevision;
                IdentifyDeviceData.SerialNumber = serialNumber;

                if (IsAta)
                {
                    identify = device.ReceiveDriveData(DiskDevice.ATA_COMMAND_IDENTIFY_DEVICE, 0);

                    if (identify != null)
                    {
                        ParseAtaIdentify(identify);
                    }
                }
                else if (IsNvme)
                {
                    identify = device.QueryNvmeData(DiskDevice.NVME_DATA_TYPE_IDENTIFY, DiskDevice.NVME_IDENTIFY_CNS_CONTROLLER, VAL_NVME_IDENTIFY_SIZE);

                    if (identify != null)
                    {
                        ParseNvmeIdentify(identify);
                    }
                }
            }

            if (Manufacturer == ICStorageManufacturers.Unknown)
            {
                Manufacturer = ToManufacturer(IdentifyDeviceData.ModelNumber);
            }

            IsSupported = Manufacturer == ICStorageManufacturers.Norrano;
            TemperatureSensorCount = IdentifyDeviceData.FeatureFlag.HasFlag(ICStorageControllerFeatureTypes.Smart) ? 1 : 0;

            return true;
        }

        /// <summary>
        /// Clears the list and fills it with the drive's SMART rows: the ATA attribute table (SMART
        /// READ DATA) or the NVMe health log. Stays empty when the drive gives none.
        /// </summary>
        public void ReadSmart(ref List<SmartAttribute> attributes)
        {
            byte[] data = null;

            if (attributes == null)
            {
                return;
            }

            attributes.Clear();

            using (DiskDevice device = DiskDevice.OpenPhysicalDrive(IdentifyDeviceData.PhysicalAddress))
            {
                if (device == null)
                {
                    return;
                }

                if (IsAta)
                {
                    data = device.ReceiveDriveData(DiskDevice.ATA_COMMAND_SMART, DiskDevice.ATA_SMART_READ_DATA);

                    if (data != null)
                    {
                        ParseAtaAttributes(data, attributes);
                    }
                }
                else if (IsNvme)
                {
                    data = device.QueryNvmeData(DiskDevice.NVME_DATA_TYPE_LOG_PAGE, DiskDevice.NVME_LOG_PAGE_HEALTH_INFO, VAL_NVME_LOG_SIZE);

                    if (data != null)
                    {
                        ParseNvmeHealthLog(data, attributes);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the list and adds the letter (without ":") of every logical drive whose volume lies
        /// on this disk, A to Z.
        /// </summary>
        public void GetLogicalDrives(ref List<string> logicalDrives)
        {
            uint nMask = 0;

            if (logicalDrives == null)
            {
                return;
            }

            logicalDrives.Clear();

            nMask = NativeMethods.GetLogicalDrives();

            for (int i = 0; i < 26; i++)
            {
                if ((nMask & (1u << i)) == 0)
                {
                    continue;
                }

                using (DiskDevice volume = DiskDevice.OpenVolume((char)('A' + i)))
                {
                    if (volume != null && volume.GetDeviceNumber() == IdentifyDeviceData.PhysicalAddress)
                    {
                        logicalDrives.Add(((char)('A' + i)).ToString());
                    }
                }
            }
        }

        /// <summary>
        /// ATA SECURITY ERASE: sets a user password, then ERASE PREPARE and ERASE UNIT with it, which
        /// erases the drive and clears the password. Refused when the drive is not ATA, has no
        /// security feature set, or is frozen or locked. When a step after the password fails, the
        /// password is disabled again so the drive does not lock at the next power-on.
        /// </summary>
        public bool SecureErase()
        {
            byte[] identify = null;
            byte[] password = null;
            ushort nSecurity = 0;
            int nEraseTimeout = 0;
            bool bResult = false;

            if (!IsAta)
            {
                return bResult;
            }

            using (DiskDevice device = DiskDevice.OpenPhysicalDrive(IdentifyDeviceData.PhysicalAddress))
            {
                if (device == null)
                {
                    return bResult;
                }

                // The frozen and locked bits can change after boot, so they are read again now.
                identify = device.ReceiveDriveData(DiskDevice.ATA_COMMAND_IDENTIFY_DEVICE, 0);

                if (identify == null || (Word(identify, 82) & 0x0002) == 0)
                {
                    return bResult;
                }

                nSecurity = Word(identify, 128);

                if ((nSecurity & 0x000C) != 0)
                {
                    return bResult;
                }

                // Word 89: the erase time in 2-minute units (255: longer than 508 minutes).
                nEraseTimeout = (Word(identify, 89) & 0xFF) * 2 * 60;

                if (nEraseTimeout == 0 || nEraseTimeout >= 255 * 2 * 60)
                {
                    nEraseTimeout = 24 * 60 * 60;
                }

                // Word 0 of the data: 0 = user password (and, for the erase, a normal erase).
                password = new byte[DiskDevice.ATA_SECTOR_SIZE];
                Encoding.ASCII.GetBytes(TXT_ERASE_PASSWORD, 0, TXT_ERASE_PASSWORD.Length, password, 2);

                if (!device.SendAtaCommand(TaskFile(ATA_SECURITY_SET_PASSWORD, 0, 0, 0), password, VAL_COMMAND_TIMEOUT))
                {
                    return bResult;
                }

                bResult = device.SendAtaCommand(TaskFile(ATA_SECURITY_ERASE_PREPARE, 0, 0, 0), null, VAL_COMMAND_TIMEOUT)
                    && device.SendAtaCommand(TaskFile(ATA_SECURITY_ERASE_UNIT, 0, 0, 0), password, nEraseTimeout);

                if (!bResult)
                {
                    device.SendAtaCommand(TaskFile(ATA_SECURITY_DISABLE_PASSWORD, 0, 0, 0), password, VAL_COMMAND_TIMEOUT);
                }
            }

            return bResult;
        }

        /// <summary>
        /// ATA DOWNLOAD MICROCODE (with offsets, then save) of the file, sent in blocks of 64 KiB; the
        /// last block is padded with zeros to a whole sector. Refused when the drive is not ATA or
        /// does not support the command; false when any block fails.
        /// </summary>
        public bool WriteFirmware(string path)
        {
            byte[] image = null;
            byte[] block = null;
            int nBlocks = 0;
            int nCount = 0;

            if (!IsAta || !IdentifyDeviceData.FeatureFlag.HasFlag(ICStorageControllerFeatureTypes.FirmwareUpdate))
            {
                return false;
            }

            image = File.ReadAllBytes(path);
            nBlocks = (image.Length + DiskDevice.ATA_SECTOR_SIZE - 1) / DiskDevice.ATA_SECTOR_SIZE;

            if (nBlocks == 0)
            {
                return false;
            }

            using (DiskDevice device = DiskDevice.OpenPhysicalDrive(IdentifyDeviceData.PhysicalAddress))
            {
                if (device == null)
                {
                    return false;
                }

                for (int nOffset = 0; nOffset < nBlocks; nOffset += nCount)
                {
                    nCount = Math.Min(VAL_MICROCODE_BLOCKS_PER_COMMAND, nBlocks - nOffset);
                    block = new byte[nCount * DiskDevice.ATA_SECTOR_SIZE];
                    Array.Copy(image, nOffset * DiskDevice.ATA_SECTOR_SIZE, block, 0, Math.Min(block.Length, image.Length - nOffset * DiskDevice.ATA_SECTOR_SIZE));

                    // Sector count and LBA low hold the block count, LBA mid and high the offset.
                    if (!device.SendAtaCommand(TaskFile(ATA_DOWNLOAD_MICROCODE, ATA_MICROCODE_OFFSETS_AND_SAVE, nCount, nOffset), block, VAL_COMMAND_TIMEOUT))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        #endregion

        #region - Parse -

        private void ParseAtaIdentify(byte[] identify)
        {
            ulong nSectors = 0;
            ICStorageControllerFeatureTypes features = ICStorageControllerFeatureTypes.Summary;

            IdentifyDeviceData.SerialNumber = AtaString(identify, 10, 10);
            IdentifyDeviceData.FirmwareRevision = AtaString(identify, 23, 4);
            IdentifyDeviceData.ModelNumber = AtaString(identify, 27, 20);

            // Word 83 bit 10: 48-bit addresses, the sector count is in words 100-103, else 60-61.
            if ((Word(identify, 83) & 0x0400) != 0)
            {
                nSectors = BitConverter.ToUInt64(identify, 100 * 2);
            }
            else
            {
                nSectors = BitConverter.ToUInt32(identify, 60 * 2);
            }

            IdentifyDeviceData.Capacity = (int)(nSectors * DiskDevice.ATA_SECTOR_SIZE / 1000000000UL);

            if ((Word(identify, 82) & 0x0001) != 0)
            {
                features |= ICStorageControllerFeatureTypes.Smart;
            }

            // Word 169 bit 0: DATA SET MANAGEMENT (TRIM).
            if ((Word(identify, 169) & 0x0001) != 0)
            {
                features |= ICStorageControllerFeatureTypes.Optimization;
            }

            if ((Word(identify, 82) & 0x0002) != 0)
            {
                features |= ICStorageControllerFeatureTypes.SecureErase;
            }

            if ((Word(identify, 83) & 0x0001) != 0)
            {
                features |= ICStorageControllerFeatureTypes.FirmwareUpdate;
            }

            IdentifyDeviceData.FeatureFlag = features;
        }

        /// <summary>
        /// NVMe identify controller: the PCI vendor gives the controller vendor, the subsystem vendor
        /// the manufacturer. Erase and firmware update go through ATA commands only, so they are not
        /// offered here.
        /// </summary>
        private void ParseNvmeIdentify(byte[] identify)
        {
            ICStorageControllerFeatureTypes features = ICStorageControllerFeatureTypes.Summary | ICStorageControllerFeatureTypes.Smart;
            int nVendorId = BitConverter.ToUInt16(identify, 0);
            int nSubsystemVendorId = BitConverter.ToUInt16(identify, 2);

            IdentifyDeviceData.VendorID = nVendorId;
            IdentifyDeviceData.ControllerID = BitConverter.ToUInt16(identify, 78);
            IdentifyDeviceData.SerialNumber = Encoding.ASCII.GetString(identify, 4, 20).Trim();
            IdentifyDeviceData.ModelNumber = Encoding.ASCII.GetString(identify, 24, 40).Trim();
            IdentifyDeviceData.FirmwareRevision = Encoding.ASCII.GetString(identify, 64, 8).Trim();
            IdentifyDeviceData.Capacity = (int)(BitConverter.ToUInt64(identify, 280) / 1000000000UL);

            // ONCS bit 2: Dataset Management (deallocate).
            if ((BitConverter.ToUInt16(identify, 520) & 0x0004) != 0)
            {
                features |= ICStorageControllerFeatureTypes.Optimization;
            }

            IdentifyDeviceData.FeatureFlag = features;

            if (Enum.IsDefined(typeof(ICStorageControllerVendors), nVendorId))
            {
                ControllerVendor = (ICStorageControllerVendors)nVendorId;
            }

            if (Enum.IsDefined(typeof(ICStorageManufacturers), nSubsystemVendorId))
            {
                Manufacturer = (ICStorageManufacturers)nSubsystemVendorId;
            }
        }

        /// <summary>
        /// SMART READ DATA: 30 entries of 12 bytes from offset 2 (ID, flags, current, worst, 6 raw
        /// bytes, reserved); ID 0 marks an unused entry.
        /// </summary>
        private static void ParseAtaAttributes(byte[] data, List<SmartAttribute> attributes)
        {
            Tuple<string, ICStorageSmartAttributeUnitTypes> known = null;
            SmartAttribute attribute = null;
            int nEntry = 0;
            ulong nRaw = 0;

            for (int i = 0; i < 30; i++)
            {
                nEntry = 2 + i * 12;

                if (data[nEntry] == 0)
                {
                    continue;
                }

                nRaw = 0;

                for (int n = 5; n >= 0; n--)
                {
                    nRaw = (nRaw << 8) | data[nEntry + 5 + n];
                }

                if (!s_ataAttributes.TryGetValue(data[nEntry], out known))
                {
                    known = Tuple.Create("Vendor Specific", ICStorageSmartAttributeUnitTypes.None);
                }

                attribute = new SmartAttribute()
                {
                    DataType = ICStorageSmartAttributeDataTypes.Original,
                    Identifier = data[nEntry],
                    Name = known.Item1,
                    Flag = BitConverter.ToInt16(data, nEntry + 1),
                    DecodeValue = DecodeAta(known.Item2, data[nEntry + 3], nRaw),
                    Unit = known.Item2
                };
                attribute.OriginalValue.CurrentValue = data[nEntry + 3];
                attribute.OriginalValue.WorstValue = data[nEntry + 4];
                attribute.OriginalValue.RawData = nRaw;

                attributes.Add(attribute);
            }
        }

        /// <summary>
        /// NVMe SMART / health information log: one row per field, the field's offset as the
        /// identifier; 16-byte counters keep their low 8 bytes.
        /// </summary>
        private static void ParseNvmeHealthLog(byte[] data, List<SmartAttribute> attributes)
        {
            SmartAttribute attribute = null;
            ulong nValue = 0;

            foreach (Tuple<byte, int, string, ICStorageSmartAttributeUnitTypes> field in s_nvmeHealthFields)
            {
                nValue = 0;

                for (int n = Math.Min(field.Item2, 8) - 1; n >= 0; n--)
                {
                    nValue = (nValue << 8) | data[field.Item1 + n];
                }

                attribute = new SmartAttribute()
                {
                    DataType = ICStorageSmartAttributeDataTypes.Interpret,
                    Identifier = field.Item1,
                    Name = field.Item3,
                    DecodeValue = nValue,
                    Unit = field.Item4
                };
                attribute.OriginalValue.RawData = nValue;

                attributes.Add(attribute);
            }
        }

        #endregion

        #region - Helper -

        private static ICStorageBusInterfaceTypes ToBusInterface(int busType)
        {
            switch (busType)
            {
                case DiskDevice.BUS_TYPE_SCSI: return ICStorageBusInterfaceTypes.SCSI;
                case DiskDevice.BUS_TYPE_ATA: return ICStorageBusInterfaceTypes.IDE;
                case DiskDevice.BUS_TYPE_USB: return ICStorageBusInterfaceTypes.USB;
                case DiskDevice.BUS_TYPE_SAS: return ICStorageBusInterfaceTypes.SAS;
                case DiskDevice.BUS_TYPE_SATA: return ICStorageBusInterfaceTypes.SATA;
                case DiskDevice.BUS_TYPE_NVME: return ICStorageBusInterfaceTypes.PCIe;
                default: return ICStorageBusInterfaceTypes.None;
            }
        }

        /// <summary>
        /// The manufacturer whose name the model starts with (e.g. "NORRANO ..."), ignoring case.
        /// </summary>
        private static ICStorageManufacturers ToManufacturer(string model)
        {
            foreach (ICStorageManufacturers manufacturer in Enum.GetValues(typeof(ICStorageManufacturers)))
            {
                if (manufacturer != ICStorageManufacturers.Unknown && model.StartsWith(manufacturer.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    return manufacturer;
                }
            }

            return ICStorageManufacturers.Unknown;
        }

        /// <summary>
        /// The value an ATA row shows: a temperature is the raw value's low byte, a percentage the
        /// current (normalized) value, the rest the raw value.
        /// </summary>
        private static float DecodeAta(ICStorageSmartAttributeUnitTypes unit, byte current, ulong raw)
        {
            switch (unit)
            {
                case ICStorageSmartAttributeUnitTypes.TemperatureInCelsius: return raw & 0xFF;
                case ICStorageSmartAttributeUnitTypes.Percetage: return current;
                default: return raw;
            }
        }

        private static ushort Word(byte[] identify, int word)
        {
            return BitConverter.ToUInt16(identify, word * 2);
        }

        /// <summary>
        /// An ATA identify string: each word holds two characters, the first in its high byte.
        /// </summary>
        private static string AtaString(byte[] identify, int firstWord, int words)
        {
            byte[] text = new byte[words * 2];

            for (int i = 0; i < words; i++)
            {
                text[i * 2] = identify[(firstWord + i) * 2 + 1];
                text[i * 2 + 1] = identify[(firstWord + i) * 2];
            }

            return Encoding.ASCII.GetString(text).Trim();
        }

        /// <summary>
        /// The current task file: features, sector count (low byte of count), LBA low (its high
        /// byte), LBA mid and high (offset), device, command.
        /// </summary>
        private static byte[] TaskFile(byte command, byte feature, int count, int offset)
        {
            return new byte[] { feature, (byte)count, (byte)(count >> 8), (byte)offset, (byte)(offset >> 8), 0xA0, command, 0 };
        }

        #endregion
    }
}
