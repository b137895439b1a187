using System;
using System.Collections.Generic;
using Norrano.IC.Data.Storage;

namespace Norrano.ComputerSystemHardware.Storage
{
    /// <summary>
    /// Decodes readings from a drive's SMART rows. ATA drives: attribute IDs; NVMe drives (PCIe,
    /// USB_NVME): the health log rows, whose identifier is the field's offset. Each parser gives the
    /// position of the row it used (or -1) and false when the drive has no such row.
    /// </summary>
    public static class SmartAttributeConverter
    {
        #region - Definition -

        private const byte ATA_TEMPERATURE = 0xC2;
        private const byte ATA_AIRFLOW_TEMPERATURE = 0xBE;
        private const byte ATA_POWER_ON_HOURS = 0x09;
        private const byte ATA_AVERAGE_ERASE_COUNT = 0xAD;
        private const byte ATA_TOTAL_ERASE_COUNT = 0xA5;

        /// <summary>Wear attributes whose current value is the life left in percent.</summary>
        private const byte ATA_SSD_LIFE_LEFT = 0xE7;
        private const byte ATA_REMAINING_LIFE = 0xA9;
        private const byte ATA_PERCENT_LIFETIME_REMAINING = 0xCA;
        private const byte ATA_MEDIA_WEAROUT_INDICATOR = 0xE9;

        private const byte NVME_COMPOSITE_TEMPERATURE = 0x01;
        private const byte NVME_PERCENTAGE_USED = 0x05;
        private const byte NVME_POWER_ON_HOURS = 0x80;

        private const float VAL_KELVIN_OFFSET = 273;

        #endregion

        #region - Method -

        /// <summary>
        /// ATA: the low byte of the temperature attribute (0xC2, else airflow 0xBE) in Celsius.
        /// NVMe: the composite temperature, Kelvin turned into Celsius.
        /// </summary>
        public static bool ParseTemperature(ICStorageBusInterfaceTypes busInterface, List<SmartAttribute> attributes, out int index, out float temperature)
        {
            temperature = 0;

            if (IsNvme(busInterface))
            {
                index = IndexOf(attributes, NVME_COMPOSITE_TEMPERATURE);

                if (index != -1)
                {
                    temperature = attributes[index].OriginalValue.RawData - VAL_KELVIN_OFFSET;
                }
            }
            else
            {
                index = IndexOf(attributes, ATA_TEMPERATURE, ATA_AIRFLOW_TEMPERATURE);

                if (index != -1)
                {
                    temperature = attributes[index].OriginalValue.RawData & 0xFF;
                }
            }

            return index != -1;
        }

        /// <summary>
        /// ATA: the low 32 bits of the raw power-on hours (0x09). NVMe: the power-on hours field.
        /// </summary>
        public static bool ParsePowerOnTime(ICStorageBusInterfaceTypes busInterface, List<SmartAttribute> attributes, out int index, out int hours)
        {
            hours = 0;
            index = IndexOf(attributes, IsNvme(busInterface) ? NVME_POWER_ON_HOURS : ATA_POWER_ON_HOURS);

            if (index != -1)
            {
                hours = (int)Math.Min(attributes[index].OriginalValue.RawData & 0xFFFFFFFF, int.MaxValue);
            }

            return index != -1;
        }

        /// <summary>
        /// The life left in percent. NVMe: 100 minus "percentage used" (at least 0). ATA: the current
        /// value of the controller vendor's wear attribute (Phison 0xE7, RealTek 0xA9, Intel 0xE9);
        /// for other vendors, or when that row is missing, the first of 0xE7, 0xA9, 0xCA, 0xE9 found.
        /// </summary>
        public static bool ParseEndurance(GenericDiskDrive diskDrive, List<SmartAttribute> attributes, out int index, out float percent)
        {
            percent = 0;

            if (IsNvme(diskDrive.BusInterface))
            {
                index = IndexOf(attributes, NVME_PERCENTAGE_USED);

                if (index != -1)
                {
                    percent = Math.Max(0, 100f - attributes[index].OriginalValue.RawData);
                }

                return index != -1;
            }

            index = -1;

            switch (diskDrive.ControllerVendor)
            {
                case ICStorageControllerVendors.Phison:
                    index = IndexOf(attributes, ATA_SSD_LIFE_LEFT);
                    break;

                case ICStorageControllerVendors.RealTek:
                    index = IndexOf(attributes, ATA_REMAINING_LIFE);
                    break;

                case ICStorageControllerVendors.Intel:
                    index = IndexOf(attributes, ATA_MEDIA_WEAROUT_INDICATOR);
                    break;

                default:
                    break;
            }

            if (index == -1)
            {
                index = IndexOf(attributes, ATA_SSD_LIFE_LEFT, ATA_REMAINING_LIFE, ATA_PERCENT_LIFETIME_REMAINING, ATA_MEDIA_WEAROUT_INDICATOR);
            }

            if (index != -1)
            {
                percent = Math.Min(100, attributes[index].OriginalValue.CurrentValue);
            }

            return index != -1;
        }

        /// <summary>
        /// ATA only: the low 32 bits of the raw average erase count (0xAD, else the total erase count
        /// 0xA5). NVMe logs have no such field.
        /// </summary>
        public static bool ParseAverageEraseCount(ICStorageControllerVendors controllerVendor, ICStorageBusInterfaceTypes busInterface, List<SmartAttribute> attributes, out int index, out int count)
        {
            count = 0;
            index = IsNvme(busInterface) ? -1 : IndexOf(attributes, ATA_AVERAGE_ERASE_COUNT, ATA_TOTAL_ERASE_COUNT);

            if (index != -1)
            {
                count = (int)Math.Min(attributes[index].OriginalValue.RawData & 0xFFFFFFFF, int.MaxValue);
            }

            return index != -1;
        }

        #endregion

        #region - Helper -

        private static bool IsNvme(ICStorageBusInterfaceTypes busInterface)
        {
            return busInterface == ICStorageBusInterfaceTypes.PCIe || busInterface == ICStorageBusInterfaceTypes.USB_NVME;
        }

        /// <summary>
        /// The position of the first row with the first of the identifiers that is present, or -1.
        /// </summary>
        private static int IndexOf(List<SmartAttribute> attributes, params byte[] identifiers)
        {
            foreach (byte identifier in identifiers)
            {
                int nIndex = attributes.FindIndex(attribute => attribute.Identifier == identifier);

                if (nIndex != -1)
                {
                    return nIndex;
                }
            }

            return -1;
        }

        #endregion
    }
}
