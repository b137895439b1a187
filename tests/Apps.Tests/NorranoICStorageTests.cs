using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GBT_Comm_Fun;
using Norrano.ComputerSystemHardware.Storage;
using Norrano.ComputerSystemHardware.Storage.Controllers;
using Norrano.IC.Data;
using Norrano.IC.Data.Storage;
using Norrano.IC.Storage;
using Xunit;

namespace Apps.Tests
{
    /// <summary>
    /// 015: the storage plug-in's jobs through ICDiskDriveDetector.Get_SetCapability, reaching the kernel32
    /// stand-in's one SATA disk (\\.\PhysicalDrive0, volumes C: and D:), and the SMART and feature rules.
    /// </summary>
    public class NorranoICStorageTests
    {
        /// <summary>
        /// Wraps the input args as JSON under KEY_IN_FIRST_ARGUMENTS inside a UI_Args_Class, which
        /// is itself sent as JSON. The reply is taken from Ext_Desp whether or not the call
        /// succeeded, so a failed request can still be checked for its event.
        /// </summary>
        private static bool Send(ICDiskDriveDetector detector, UI_Ids uiId, ICStorageComboInputArgs inputArgs, out Dictionary<string, string> reply)
        {
            var command = new UI_Args_Class
            {
                UI_ID = (int)uiId,
                Ext_Args = new Dictionary<string, string>
                {
                    { ICStorageStringValue.KEY_IN_FIRST_ARGUMENTS, Json_Fun.Get_Json_String(inputArgs, typeof(ICStorageComboInputArgs)) },
                },
            };
            bool ok = detector.Get_SetCapability(Json_Fun.Get_Json_String(command, typeof(UI_Args_Class)), out Device_Capability_Desp retDesc);
            reply = retDesc.Ext_Desp;
            return ok;
        }

        /// <summary>
        /// The firmware args are always filled in, with an empty path by default, so every request
        /// has the same shape.
        /// </summary>
        private static ICStorageComboInputArgs Args(ICStorageTargetTypes function, int physicalAddress, string filePath = "")
        {
            return new ICStorageComboInputArgs
            {
                FunctionSelection = function,
                PhysicalAddress = physicalAddress,
                FirmwareUpdateArgs = new ICStorageFirmwareUpdateInputArgs { FilePath = filePath },
            };
        }

        private static ICAsyncCompletedEventArgs EventArgsOf(Dictionary<string, string> reply)
        {
            ICEventArgsConverter.To(reply, out ICAsyncCompletedEventArgs eventArgs);
            return eventArgs;
        }

        /// <summary>
        /// An Information GET scans the disks first. Without that scan, the other requests in these
        /// tests fail.
        /// </summary>
        private static ICDiskDriveDetector ScannedDetector()
        {
            var detector = new ICDiskDriveDetector();
            Assert.True(Send(detector, UI_Ids.GET, Args(ICStorageTargetTypes.Information, 0), out _));
            return detector;
        }

        /// <summary>Runs the action with the stand-in logging each ATA pass-through command; gives the lines.</summary>
        private static string[] AtaCommands(Action action)
        {
            // The variable is process-wide, so the finally clears it and later tests' commands are
            // not logged. The lines are read inside the try, before the file is deleted.
            string log = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("KERNEL32_DISK_LOG", log);
            try
            {
                action();
                return File.ReadAllLines(log);
            }
            finally
            {
                Environment.SetEnvironmentVariable("KERNEL32_DISK_LOG", null);
                File.Delete(log);
            }
        }

        [Fact]
        public void Information_ReportsTheDiskParsedFromItsIdentifyData()
        {
            Assert.True(Send(new ICDiskDriveDetector(), UI_Ids.GET, Args(ICStorageTargetTypes.Information, 0), out var reply));

            var info = (ICStorageOverallInfo)Json_Fun.From_Json_String(reply["StorageInformation@OUT"], typeof(ICStorageOverallInfo));
            ICStorageDiskDriveInfo drive = Assert.Single(info.Infos);
            Assert.Equal("NORRANO SSD 256GB", drive.IdentifyDeviceData.ModelNumber);
            Assert.Equal("NR0000000001", drive.IdentifyDeviceData.SerialNumber);
            Assert.Equal("SN1.0", drive.IdentifyDeviceData.FirmwareRevision);
            // Capacity compares as 256, the same figure as in the model name.
            Assert.Equal(256, drive.IdentifyDeviceData.Capacity);
            Assert.Equal(ICStorageBusInterfaceTypes.SATA, drive.BusInterface);
            Assert.Equal(ICStorageManufacturers.Norrano, drive.Manufacturer);
            Assert.True(drive.IsSupported);
            Assert.Equal(new[] { "Summary", "Smart", "Optimization", "SecureErase", "FirmwareUpdate" }, drive.IdentifyDeviceData.ControllerFunction.SupportFeatures);
            Assert.Equal(new[] { "C", "D" }, drive.DriveLetter.Drive);
            Assert.Null(EventArgsOf(reply).Error);
        }

        [Fact]
        public void SmartAndHardwareMonitor_ReportTheAttributesAndWhatIsDecodedFromThem()
        {
            ICDiskDriveDetector detector = ScannedDetector();

            Assert.True(Send(detector, UI_Ids.GET, Args(ICStorageTargetTypes.SMART, 0), out var reply));
            var report = (ICStorageSmartAttributeReport)Json_Fun.From_Json_String(reply["StorageSmart@OUT"], typeof(ICStorageSmartAttributeReport));
            // Exactly these eight identifiers come back, in this order. Row 0xC2 decodes to 35.
            Assert.Equal(new byte[] { 0x01, 0x05, 0x09, 0x0C, 0xAD, 0xC2, 0xE7, 0xF1 }, report.Logs.Select(log => log.Identifier));
            Assert.Equal(35f, report.Logs.Single(log => log.Identifier == 0xC2).DecodeValue);
            Assert.Equal(
                new[] { "Temperature 194 35", "PowerOnTime 9 1234", "Endurance 231 97", "AverageEraseCount 173 42" },
                report.DecodeLogs.Select(log => log.LogType + " " + log.Identifier + " " + log.DecodeValue));

            // HardwareMonitor answers under its own key with the same report type, and it carries
            // the same temperature.
            Assert.True(Send(detector, UI_Ids.GET, Args(ICStorageTargetTypes.HardwareMonitor, 0), out reply));
            report = (ICStorageSmartAttributeReport)Json_Fun.From_Json_String(reply["StorageHardwareMonitor@OUT"], typeof(ICStorageSmartAttributeReport));
            Assert.Equal(35f, report.DecodeLogs.First(log => log.LogType == ICStorageSmartLogTypes.Temperature).DecodeValue);
        }

        [Fact]
        public void Requests_ForADiskNotScannedFail()
        {
            var detector = new ICDiskDriveDetector();
            // There has been no Information scan yet, so the GET fails and the event carries an
            // InvalidOperationException.
            Assert.False(Send(detector, UI_Ids.GET, Args(ICStorageTargetTypes.SMART, 0), out var reply));
            Assert.NotNull(EventArgsOf(reply).Error);
            Assert.Contains("\"ClassName\":\"System.InvalidOperationException\"", reply["EventArgs"]);

            Assert.True(Send(detector, UI_Ids.GET, Args(ICStorageTargetTypes.Information, 0), out _));
            // The scan never found address 3. The request fails the same way and adds no output
            // key.
            Assert.False(Send(detector, UI_Ids.GET, Args(ICStorageTargetTypes.HardwareMonitor, 3), out reply));
            Assert.NotNull(EventArgsOf(reply).Error);
            Assert.Contains("\"ClassName\":\"System.InvalidOperationException\"", reply["EventArgs"]);
            Assert.False(reply.ContainsKey("StorageHardwareMonitor@OUT"));
            // A SET for the unknown address also returns false, but unlike the GETs above, its
            // event holds no error.
            Assert.False(Send(detector, UI_Ids.SET, Args(ICStorageTargetTypes.SecureErase, 3), out reply));
            Assert.Null(EventArgsOf(reply).Error);
        }

        [Fact]
        public void SecureErase_SetsThePasswordThenPreparesAndErases()
        {
            ICDiskDriveDetector detector = ScannedDetector();
            bool ok = false;

            // The log lines are compared in order, so the three ATA commands must go out exactly
            // in this sequence.
            string[] commands = AtaCommands(() => ok = Send(detector, UI_Ids.SET, Args(ICStorageTargetTypes.SecureErase, 0), out _));

            Assert.True(ok);
            Assert.Equal(new[] { "ata F1 00 00 00 00 00 200", "ata F3 00 00 00 00 00 0", "ata F4 00 00 00 00 00 200" }, commands);
        }

        [Fact]
        public void UpdateFirmware_DownloadsTheFileInBlocks_AndAMissingFileFails()
        {
            ICDiskDriveDetector detector = ScannedDetector();
            string image = Path.GetTempFileName();
            // 0x80 * 512 + 700 = 66236 bytes: one full block of 0x80 sectors (65536 bytes,
            // 0x10000) plus a 700-byte tail.
            File.WriteAllBytes(image, new byte[0x80 * 512 + 700]);
            bool ok = false;
            try
            {
                string[] commands = AtaCommands(() => ok = Send(detector, UI_Ids.SET, Args(ICStorageTargetTypes.UpdateFirmware, 0, image), out _));

                // The second command covers 2 sectors at offset 0x80, so 1024 bytes (0x400) carry
                // the 700-byte tail.
                Assert.True(ok);
                // Block count in sector count and LBA low, offset in LBA mid and high; the tail padded to 2 sectors.
                Assert.Equal(new[] { "ata 92 03 80 00 00 00 10000", "ata 92 03 02 00 80 00 400" }, commands);
            }
            finally
            {
                File.Delete(image);
            }

            // The missing file is refused before the drive is looked up: false, and the event carries no error.
            Assert.False(Send(detector, UI_Ids.SET, Args(ICStorageTargetTypes.UpdateFirmware, 0, image), out var reply));
            Assert.Null(EventArgsOf(reply).Error);
        }

        /// <summary>
        /// Only the fields the converters read are set: identifier, current value and raw data.
        /// </summary>
        private static SmartAttribute Row(byte identifier, int current, ulong raw)
        {
            var row = new SmartAttribute { Identifier = identifier };
            row.OriginalValue.CurrentValue = current;
            row.OriginalValue.RawData = raw;
            return row;
        }

        [Fact]
        public void SmartConversion_AtaAndNvmeRows_AndVendorWearAttributes()
        {
            // ATA: temperature is the raw low byte of 0xC2, else of airflow 0xBE; hours the low 32 bits of 0x09.
            var ata = new List<SmartAttribute> { Row(0x09, 100, 0x0000_0001_0000_04D2), Row(0xBE, 60, 0x1E_28), Row(0xC2, 65, 0x28_14_23) };
            // Worked values: row 0x09 has low 32 bits 0x4D2 = 1234 hours, row 0xBE has low byte
            // 0x28 = 40, and row 0xC2 has low byte 0x23 = 35. When both temperature rows are
            // present, 0xC2 is used.
            Assert.True(SmartAttributeConverter.ParseTemperature(ICStorageBusInterfaceTypes.SATA, ata, out int index, out float temperature));
            Assert.Equal((2, 35f), (index, temperature));
            // The first two rows have no 0xC2, so the 0xBE row at index 1 gives 40.
            Assert.True(SmartAttributeConverter.ParseTemperature(ICStorageBusInterfaceTypes.SATA, ata.Take(2).ToList(), out index, out temperature));
            Assert.Equal((1, 40f), (index, temperature));
            Assert.True(SmartAttributeConverter.ParsePowerOnTime(ICStorageBusInterfaceTypes.SATA, ata, out index, out int hours));
            Assert.Equal((0, 1234), (index, hours));
            // With no 0xA5 row, the unknown vendor finds no erase count and the index is -1. Once
            // 0xA5 is added, its raw 900 is taken at index 3.
            Assert.False(SmartAttributeConverter.ParseAverageEraseCount(ICStorageControllerVendors.Unknown, ICStorageBusInterfaceTypes.SATA, ata, out index, out int eraseCount));
            Assert.Equal(-1, index);
            ata.Add(Row(0xA5, 100, 900));
            Assert.True(SmartAttributeConverter.ParseAverageEraseCount(ICStorageControllerVendors.Unknown, ICStorageBusInterfaceTypes.SATA, ata, out index, out eraseCount));
            Assert.Equal((3, 900), (index, eraseCount));

            // NVMe health log rows (identifier = offset): Kelvin to Celsius, hours at 0x80, life = 100 - used (>= 0).
            var nvme = new List<SmartAttribute> { Row(0x01, 0, 318), Row(0x05, 0, 7), Row(0x80, 0, 4321), Row(0x09, 0, 1), Row(0xAD, 0, 5) };
            var nvmeDrive = new GenericDiskDrive(0) { BusInterface = ICStorageBusInterfaceTypes.PCIe };
            // 318 K - 273 = 45 °C, from the row at index 0.
            Assert.True(SmartAttributeConverter.ParseTemperature(ICStorageBusInterfaceTypes.PCIe, nvme, out index, out temperature));
            Assert.Equal((0, 45f), (index, temperature));
            // USB_NVME is read like PCIe: the hours come from the 0x80 row, 4321 at index 2.
            Assert.True(SmartAttributeConverter.ParsePowerOnTime(ICStorageBusInterfaceTypes.USB_NVME, nvme, out index, out hours));
            Assert.Equal((2, 4321), (index, hours));
            // A used value of 7 in row 0x05 (index 1) gives 100 - 7 = 93.
            Assert.True(SmartAttributeConverter.ParseEndurance(nvmeDrive, nvme, out index, out float life));
            Assert.Equal((1, 93f), (index, life));
            // A used value of 130 would give -30, so the life is clamped to 0.
            nvme[1] = Row(0x05, 0, 130);
            Assert.True(SmartAttributeConverter.ParseEndurance(nvmeDrive, nvme, out index, out life));
            Assert.Equal(0f, life);
            // These NVMe rows give Phison no erase count, so the call fails.
            Assert.False(SmartAttributeConverter.ParseAverageEraseCount(ICStorageControllerVendors.Phison, ICStorageBusInterfaceTypes.PCIe, nvme, out index, out eraseCount));

            // ATA wear: the controller vendor's attribute first, else the first of 0xE7, 0xA9, 0xCA, 0xE9.
            var wear = new List<SmartAttribute> { Row(0xE9, 88, 0), Row(0xA9, 91, 0), Row(0xE7, 97, 0) };
            var drive = new GenericDiskDrive(0) { BusInterface = ICStorageBusInterfaceTypes.SATA };
            var results = new List<(int, float)>();
            // Intel takes 0xE9 (index 0, 88) and RealTek takes 0xA9 (index 1, 91). Phison and WDC
            // both end on 0xE7 at index 2.
            foreach (ICStorageControllerVendors vendor in new[] { ICStorageControllerVendors.Intel, ICStorageControllerVendors.RealTek, ICStorageControllerVendors.Phison, ICStorageControllerVendors.WDC })
            {
                drive.ControllerVendor = vendor;
                Assert.True(SmartAttributeConverter.ParseEndurance(drive, wear, out index, out life));
                results.Add((index, life));
            }
            Assert.Equal(new[] { (0, 88f), (1, 91f), (2, 97f), (2, 97f) }, results);
            drive.ControllerVendor = ICStorageControllerVendors.Phison;
            // When 0xCA is present, Phison takes it (75) ahead of 0xE9.
            Assert.True(SmartAttributeConverter.ParseEndurance(drive, new List<SmartAttribute> { Row(0xCA, 75, 0), Row(0xE9, 60, 0) }, out index, out life));
            Assert.Equal((0, 75f), (index, life));
            // A list with no wear attribute fails and leaves the index at -1.
            Assert.False(SmartAttributeConverter.ParseEndurance(drive, new List<SmartAttribute> { Row(0x09, 100, 1) }, out index, out life));
            Assert.Equal(-1, index);
        }

        [Fact]
        public void ParseEnableFeature_ClearsTheListAndNamesTheSetFlags()
        {
            // The stale entry shows that the list is cleared before the set flags are added.
            var features = new List<string> { "from the drive before" };
            var identify = new ICStorageIdentifyData { FeatureFlag = ICStorageControllerFeatureTypes.Smart | ICStorageControllerFeatureTypes.FirmwareUpdate };

            StorageDataConverter.ParseEnableFeature(identify, ref features);
            Assert.Equal(new[] { "Smart", "FirmwareUpdate" }, features);

            identify.FeatureFlag = ICStorageControllerFeatureTypes.None;
            StorageDataConverter.ParseEnableFeature(identify, ref features);
            // With no flags set, the list ends empty rather than untouched.
            Assert.Empty(features);
        }
    }
}
