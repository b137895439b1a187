using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Norrano.IC.Data;
using Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan;
using Norrano.IC.Data.EnvironmentControl.HardwareMonitor;
using Norrano.IC.Data.EnvironmentControl.Mainboard;
using Norrano.IC.Data.EnvironmentControl.Mainboard.GroupNumber;
using Norrano.IC.Data.Globalization;
using Norrano.IC.Data.Storage;
using Xunit;

namespace Apps.Tests
{
    /// <summary>003: the key strings of the capability contracts and the rules the jobs rest on.</summary>
    public class NorranoICDataTests
    {
        [Fact]
        public void StorageKeys_AddExtractAndParse()
        {
            var arguments = new Dictionary<string, string>();
            ICStorageStringValue.AddInputParameter("{\"FunctionSelection\":1}", ref arguments);
            ICStorageStringValue.AddInputParameter("{\"FunctionSelection\":4}", ref arguments);
            ICStorageStringValue.AddInputParameter(ICStorageTargetTypes.SecureErase, "erase", ref arguments);
            ICStorageStringValue.AddInputParameter(ICStorageTargetTypes.Information, "ignored", ref arguments);

            Assert.Equal("{\"FunctionSelection\":4}", ICStorageStringValue.ExtractInputParameterToString(arguments));
            Assert.Equal("erase", arguments["StorageSecureErase@IN"]);
            Assert.Equal(2, arguments.Count);
            Assert.Equal("StorageFirmwareUpdate@IN", ICStorageStringValue.ToInputParameterString(ICStorageTargetTypes.UpdateFirmware));

            var reply = new Dictionary<string, string> { { "EventArgs", "{}" }, { "storagesmart@out", "report" } };
            Assert.Equal(ICStorageTargetTypes.SMART, ICStorageStringValue.ParseOutputParameter(reply));
            // Parse matches the key ignoring case, Extract only with the dictionary's own comparer.
            Assert.Equal(string.Empty, ICStorageStringValue.ExtractOutputParameterToString(ICStorageTargetTypes.SMART, reply));
            reply = new Dictionary<string, string> { { "StorageHardwareMonitor@OUT", "42" } };
            Assert.Equal("42", ICStorageStringValue.ExtractOutputParameterToString(ICStorageTargetTypes.HardwareMonitor, reply));
            Assert.Equal(string.Empty, ICStorageStringValue.ExtractOutputParameterToString(ICStorageTargetTypes.SecureErase, reply));
            Assert.Equal(ICStorageTargetTypes.Unknown, ICStorageStringValue.ParseOutputParameter(new Dictionary<string, string> { { "Other", "" } }));
        }

        [Fact]
        public void FanKeys_ToExtractAndParameterStrings()
        {
            Assert.Equal(ICFanTargetTypes.CalibrationPwmReaset, ICFanStringValueEx.To("FanCommandTypeCalibrationReset"));
            Assert.Equal(ICFanTargetTypes.TemperatureInputSelection, ICFanStringValueEx.To("FanCommandTypeTemperatureInputSelection"));
            Assert.Equal(ICFanTargetTypes.Unknown, ICFanStringValueEx.To("fancommandtypeconfig"));
            Assert.Equal(ICFanTargetTypes.Unknown, ICFanStringValueEx.To(" "));

            var arguments = new Dictionary<string, string>
            {
                { "FanArguments", "config" }, { "FanConfig@IN", "in" }, { "FanSensorInfoArguments", "titles" },
            };
            Assert.Equal("config", ICFanStringValueEx.ExtractToString(ICFanTargetTypes.Config, arguments));
            Assert.Equal("titles", ICFanStringValueEx.ExtractToString(ICFanTargetTypes.HardwareMonitorTitle, arguments));
            Assert.Equal(string.Empty, ICFanStringValueEx.ExtractToString(ICFanTargetTypes.CalibrationPwm, arguments));
            Assert.Throws<KeyNotFoundException>(() => ICFanStringValueEx.ExtractToString(ICFanTargetTypes.HardwareMonitor, arguments));
            Assert.Equal("in", ICFanStringValueEx.ExtractInputParameterToString(ICFanTargetTypes.Config, arguments));
            Assert.Equal(string.Empty, ICFanStringValueEx.ExtractInputParameterToString(ICFanTargetTypes.HardwareMonitor, arguments));

            Assert.Equal("FanTemperatureInput@OUT", ICFanStringValueEx.ToOutputParameterString(ICFanTargetTypes.TemperatureInputSelection));
            Assert.Equal("FanHardwareMonitor@OUT", ICFanStringValueEx.ToOutputParameterString(ICFanTargetTypes.HardwareMonitor));
            Assert.Equal("FanConfig@IN", ICFanStringValueEx.ToInputParameterString(ICFanTargetTypes.Config));
            Assert.Equal(string.Empty, ICFanStringValueEx.ToInputParameterString(ICFanTargetTypes.CalibrationPwm));
        }

        [Fact]
        public void HardwareMonitorAndSystemInfoKeys_ToNumericalTextAndBack()
        {
            Assert.Equal(ICHardwareMonitorSensorTypes.Fan, ICHardwareMonitorStringValue.To("HWMSensorTypeFan"));
            Assert.Equal(ICHardwareMonitorSensorTypes.All, ICHardwareMonitorStringValue.To("hwmsensortypefan"));
            Assert.Equal(ICHardwareMonitorSensorTypes.All, ICHardwareMonitorStringValue.To(null));
            Assert.Equal(ICHardwareMonitorSensorTypes.Temperature | ICHardwareMonitorSensorTypes.Fan, ICHardwareMonitorStringValue.NumericalTextTo("12"));
            Assert.Equal(ICHardwareMonitorSensorTypes.None, ICHardwareMonitorStringValue.NumericalTextTo("-1"));
            Assert.Equal("HWMSensorTypeSound", ICHardwareMonitorStringValue.ToString(ICHardwareMonitorSensorTypes.Sound));
            Assert.Equal("HWMSensorTypeAll", ICHardwareMonitorStringValue.ToString(ICHardwareMonitorSensorTypes.All));
            Assert.Equal(string.Empty, ICHardwareMonitorStringValue.ToString(ICHardwareMonitorSensorTypes.Temperature | ICHardwareMonitorSensorTypes.Fan));
            Assert.Equal(string.Empty, ICHardwareMonitorStringValue.ToString(ICHardwareMonitorSensorTypes.None));

            // The system-info contract names the board "Voltage" and the CPU "Temperature".
            Assert.Equal(ICHardwareMonitorSensorTypes.Voltage, ICMainboardStringValue.To("SystemInfoTypeMotherboard"));
            Assert.Equal(ICHardwareMonitorSensorTypes.Temperature, ICMainboardStringValue.To("SystemInfoTypeCPU"));
            Assert.Equal(ICHardwareMonitorSensorTypes.All, ICMainboardStringValue.To("HWMSensorTypeVoltage"));
            Assert.Equal("SystemInfoTypeCPU", ICMainboardStringValue.ToString(ICHardwareMonitorSensorTypes.Temperature));
            Assert.Equal(ICHardwareMonitorSensorTypes.All, ICMainboardStringValue.NumericalTextTo(((uint)ICHardwareMonitorSensorTypes.All).ToString()));
        }

        [Fact]
        public void TemperatureUnits_RecognisedAndConverted()
        {
            Assert.Equal(ICTemperatureUnits.CelsiusUnit, ICTemperatureUnitConverter.GetTemperatureUnit("\u2103"));
            Assert.Equal(ICTemperatureUnits.FahrenheitUnit, ICTemperatureUnitConverter.GetTemperatureUnit("\u2109"));
            Assert.Equal(ICTemperatureUnits.Unknown, ICTemperatureUnitConverter.GetTemperatureUnit("\u00B0C"));
            Assert.False(ICTemperatureUnitConverter.IsTemperatureUnit(" "));
            Assert.Equal(212.0, ICTemperatureUnitConverter.CelsiusToFahrenheit(100), 9);
            Assert.Equal(-40.0, ICTemperatureUnitConverter.CelsiusToFahrenheit(-40), 9);
            Assert.Equal(37.0, ICTemperatureUnitConverter.FahrenheitToCelsius(98.6), 9);
        }

        [Fact]
        public void GroupNumber_DecodesItsBitFields()
        {
            var board = new ICMainboardGroupIdentificationBasicDescription(0x2307_0C05);
            Assert.Equal(new[] { 2, 3, 7, 12, 5 }, new[] { board.PlatformNumber, board.SpecialCaseNumber, board.FanControlCount, board.TemperatureInputCount, board.VoltageInputCount });

            board.GroupNumber = 0x1F3F_FFFF;
            Assert.Equal(new[] { 1, 15, 31, 31, 31 }, new[] { board.PlatformNumber, board.SpecialCaseNumber, board.FanControlCount, board.TemperatureInputCount, board.VoltageInputCount });

            // Platform 0 means unset: every count is cleared.
            board.GroupNumber = 0x0F07_0C05;
            Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { board.PlatformNumber, board.SpecialCaseNumber, board.FanControlCount, board.TemperatureInputCount, board.VoltageInputCount });

            Assert.Throws<OverflowException>(() => new ICMainboardGroupIdentificationBasicDescription(0x1_0000_0000));
        }

        [Fact]
        public void EnduranceRule_Levels()
        {
            Assert.Equal(ICStorageHealthLevels.Bad, ICStorageEnduranceRule.ToLevel(0f));
            Assert.Equal(ICStorageHealthLevels.Caution, ICStorageEnduranceRule.ToLevel(10f));
            Assert.Equal(ICStorageHealthLevels.Good, ICStorageEnduranceRule.ToLevel(10.5f));
            Assert.Equal(ICStorageHealthLevels.Caution, ICStorageEnduranceRule.ToLevel(15f, 20f));
            Assert.Equal(ICStorageHealthLevels.Caution, ICStorageEnduranceRule.ToLevel(-1f));
        }

        [Fact]
        public void EventArgsConverter_ReadsWhatTheReplyCarries()
        {
            var sent = new ICAsyncCompletedEventArgs(3, ICFeatureTypes.DISK, new InvalidOperationException("No drive."));
            var reply = new Dictionary<string, string>
            {
                { ICGeneralStringValue.EVENT_ARGUMENTS, JsonConvert.SerializeObject(sent, typeof(ICAsyncCompletedEventArgs), null) },
            };

            ICAsyncCompletedEventArgs received;
            ICEventArgsConverter.To(reply, out received);

            Assert.Equal(3, received.UICommandIndex);
            Assert.Equal(ICFeatureTypes.DISK, received.FeatureSelection);
            Assert.Equal("No drive.", received.Error.Message);
            Assert.Null(received.UserState);

            ICEventArgsConverter.To(new Dictionary<string, string> { { "StorageSmart@OUT", "{}" } }, out received);
            Assert.Null(received);
            ICEventArgsConverter.To(new Dictionary<string, string>(), out received);
            Assert.Null(received);
        }
    }
}
