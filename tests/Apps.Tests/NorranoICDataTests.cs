/*
 * Checks the contract key strings, converters and data rules with plain values and no device.
 * Storage, fan, hardware-monitor and system-info keys are mapped to and from enums, and
 * temperature units are recognised and converted. The board group number is decoded, and fan and
 * overclock objects are compared with their clones. Overclock tuning ranges are turned into option
 * lists and back into saved values, endurance is mapped to health levels, and completion event
 * arguments are read back from JSON. Each test builds its own inputs, so none depends on another's
 * state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Norrano.IC.Data;
using Norrano.IC.Data.Configuration;
using Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan;
using Norrano.IC.Data.EnvironmentControl.HardwareMonitor;
using Norrano.IC.Data.EnvironmentControl.Mainboard;
using Norrano.IC.Data.EnvironmentControl.Mainboard.GroupNumber;
using Norrano.IC.Data.Globalization;
using Norrano.IC.Data.Overclock;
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
            // A second JSON parameter replaces the first under the same key, so extraction returns
            // the FunctionSelection 4 text.
            ICStorageStringValue.AddInputParameter("{\"FunctionSelection\":1}", ref arguments);
            ICStorageStringValue.AddInputParameter("{\"FunctionSelection\":4}", ref arguments);
            ICStorageStringValue.AddInputParameter(ICStorageTargetTypes.SecureErase, "erase", ref arguments);
            // Information adds no entry, which leaves the JSON parameter and the secure-erase key:
            // two in all.
            ICStorageStringValue.AddInputParameter(ICStorageTargetTypes.Information, "ignored", ref arguments);

            Assert.Equal("{\"FunctionSelection\":4}", ICStorageStringValue.ExtractInputParameterToString(arguments));
            Assert.Equal("erase", arguments["StorageSecureErase@IN"]);
            Assert.Equal(2, arguments.Count);
            // Input keys append @IN to the target's key name, and UpdateFirmware's name is
            // FirmwareUpdate.
            Assert.Equal("StorageFirmwareUpdate@IN", ICStorageStringValue.ToInputParameterString(ICStorageTargetTypes.UpdateFirmware));

            var reply = new Dictionary<string, string> { { "EventArgs", "{}" }, { "storagesmart@out", "report" } };
            // The EventArgs entry is passed over, and the lower-case smart key still parses as
            // SMART.
            Assert.Equal(ICStorageTargetTypes.SMART, ICStorageStringValue.ParseOutputParameter(reply));
            // Parse matches the key ignoring case, Extract only with the dictionary's own comparer.
            Assert.Equal(string.Empty, ICStorageStringValue.ExtractOutputParameterToString(ICStorageTargetTypes.SMART, reply));
            reply = new Dictionary<string, string> { { "StorageHardwareMonitor@OUT", "42" } };
            // An exactly matching key returns its value; a target with no key in the reply returns
            // the empty string.
            Assert.Equal("42", ICStorageStringValue.ExtractOutputParameterToString(ICStorageTargetTypes.HardwareMonitor, reply));
            Assert.Equal(string.Empty, ICStorageStringValue.ExtractOutputParameterToString(ICStorageTargetTypes.SecureErase, reply));
            // A reply with no storage key parses as Unknown.
            Assert.Equal(ICStorageTargetTypes.Unknown, ICStorageStringValue.ParseOutputParameter(new Dictionary<string, string> { { "Other", "" } }));
        }

        [Fact]
        public void FanKeys_ToExtractAndParameterStrings()
        {
            // Command names map to targets whose enum names differ, such as CalibrationReset to
            // CalibrationPwmReaset.
            Assert.Equal(ICFanTargetTypes.CalibrationPwmReaset, ICFanStringValueEx.To("FanCommandTypeCalibrationReset"));
            Assert.Equal(ICFanTargetTypes.TemperatureInputSelection, ICFanStringValueEx.To("FanCommandTypeTemperatureInputSelection"));
            // To is case-sensitive and returns Unknown for lower-case or blank text.
            Assert.Equal(ICFanTargetTypes.Unknown, ICFanStringValueEx.To("fancommandtypeconfig"));
            Assert.Equal(ICFanTargetTypes.Unknown, ICFanStringValueEx.To(" "));

            var arguments = new Dictionary<string, string>
            {
                { "FanArguments", "config" }, { "FanConfig@IN", "in" }, { "FanSensorInfoArguments", "titles" },
            };
            // Config reads FanArguments and HardwareMonitorTitle reads FanSensorInfoArguments.
            // CalibrationPwm's missing key gives the empty string, but HardwareMonitor's missing
            // key throws KeyNotFoundException.
            Assert.Equal("config", ICFanStringValueEx.ExtractToString(ICFanTargetTypes.Config, arguments));
            Assert.Equal("titles", ICFanStringValueEx.ExtractToString(ICFanTargetTypes.HardwareMonitorTitle, arguments));
            Assert.Equal(string.Empty, ICFanStringValueEx.ExtractToString(ICFanTargetTypes.CalibrationPwm, arguments));
            Assert.Throws<KeyNotFoundException>(() => ICFanStringValueEx.ExtractToString(ICFanTargetTypes.HardwareMonitor, arguments));
            // The input extractor uses the @IN key and returns the empty string where that key is
            // absent.
            Assert.Equal("in", ICFanStringValueEx.ExtractInputParameterToString(ICFanTargetTypes.Config, arguments));
            Assert.Equal(string.Empty, ICFanStringValueEx.ExtractInputParameterToString(ICFanTargetTypes.HardwareMonitor, arguments));

            Assert.Equal("FanTemperatureInput@OUT", ICFanStringValueEx.ToOutputParameterString(ICFanTargetTypes.TemperatureInputSelection));
            Assert.Equal("FanHardwareMonitor@OUT", ICFanStringValueEx.ToOutputParameterString(ICFanTargetTypes.HardwareMonitor));
            Assert.Equal("FanConfig@IN", ICFanStringValueEx.ToInputParameterString(ICFanTargetTypes.Config));
            // CalibrationPwm has no input key and maps to the empty string.
            Assert.Equal(string.Empty, ICFanStringValueEx.ToInputParameterString(ICFanTargetTypes.CalibrationPwm));
        }

        [Fact]
        public void HardwareMonitorAndSystemInfoKeys_ToNumericalTextAndBack()
        {
            Assert.Equal(ICHardwareMonitorSensorTypes.Fan, ICHardwareMonitorStringValue.To("HWMSensorTypeFan"));
            // Unlike the fan keys, an unmatched or null sensor name falls back to All rather than
            // to an unknown value.
            Assert.Equal(ICHardwareMonitorSensorTypes.All, ICHardwareMonitorStringValue.To("hwmsensortypefan"));
            Assert.Equal(ICHardwareMonitorSensorTypes.All, ICHardwareMonitorStringValue.To(null));
            // Numeric text is read as the flags value: 12 is Temperature and Fan together, and -1
            // gives None.
            Assert.Equal(ICHardwareMonitorSensorTypes.Temperature | ICHardwareMonitorSensorTypes.Fan, ICHardwareMonitorStringValue.NumericalTextTo("12"));
            Assert.Equal(ICHardwareMonitorSensorTypes.None, ICHardwareMonitorStringValue.NumericalTextTo("-1"));
            Assert.Equal("HWMSensorTypeSound", ICHardwareMonitorStringValue.ToString(ICHardwareMonitorSensorTypes.Sound));
            Assert.Equal("HWMSensorTypeAll", ICHardwareMonitorStringValue.ToString(ICHardwareMonitorSensorTypes.All));
            // ToString names single types and All only; combined flags and None give the empty
            // string.
            Assert.Equal(string.Empty, ICHardwareMonitorStringValue.ToString(ICHardwareMonitorSensorTypes.Temperature | ICHardwareMonitorSensorTypes.Fan));
            Assert.Equal(string.Empty, ICHardwareMonitorStringValue.ToString(ICHardwareMonitorSensorTypes.None));

            // The system-info contract names the board "Voltage" and the CPU "Temperature".
            Assert.Equal(ICHardwareMonitorSensorTypes.Voltage, ICMainboardStringValue.To("SystemInfoTypeMotherboard"));
            Assert.Equal(ICHardwareMonitorSensorTypes.Temperature, ICMainboardStringValue.To("SystemInfoTypeCPU"));
            // The system-info converter does not accept hardware-monitor names and falls back to
            // All.
            Assert.Equal(ICHardwareMonitorSensorTypes.All, ICMainboardStringValue.To("HWMSensorTypeVoltage"));
            Assert.Equal("SystemInfoTypeCPU", ICMainboardStringValue.ToString(ICHardwareMonitorSensorTypes.Temperature));
            // All's numeric value survives a round trip through text.
            Assert.Equal(ICHardwareMonitorSensorTypes.All, ICMainboardStringValue.NumericalTextTo(((uint)ICHardwareMonitorSensorTypes.All).ToString()));
        }

        [Fact]
        public void TemperatureUnits_RecognisedAndConverted()
        {
            Assert.Equal(ICTemperatureUnits.CelsiusUnit, ICTemperatureUnitConverter.GetTemperatureUnit("\u2103"));
            Assert.Equal(ICTemperatureUnits.FahrenheitUnit, ICTemperatureUnitConverter.GetTemperatureUnit("\u2109"));
            // Only the single-character Celsius and Fahrenheit signs count as units; a degree sign
            // followed by C is Unknown.
            Assert.Equal(ICTemperatureUnits.Unknown, ICTemperatureUnitConverter.GetTemperatureUnit("\u00B0C"));
            Assert.False(ICTemperatureUnitConverter.IsTemperatureUnit(" "));
            // F = C × 9 / 5 + 32, so 100 gives 212 and -40 stays -40, while 98.6 F gives 37 C;
            // each is checked to 9 decimal places.
            Assert.Equal(212.0, ICTemperatureUnitConverter.CelsiusToFahrenheit(100), 9);
            Assert.Equal(-40.0, ICTemperatureUnitConverter.CelsiusToFahrenheit(-40), 9);
            Assert.Equal(37.0, ICTemperatureUnitConverter.FahrenheitToCelsius(98.6), 9);
        }

        [Fact]
        public void GroupNumber_DecodesItsBitFields()
        {
            // 0x2307_0C05 decodes as platform 2, special case 3, fan count 0x07, temperature count
            // 0x0C and voltage count 0x05.
            var board = new ICMainboardGroupIdentificationBasicDescription(0x2307_0C05);
            Assert.Equal(new[] { 2, 3, 7, 12, 5 }, new[] { board.PlatformNumber, board.SpecialCaseNumber, board.FanControlCount, board.TemperatureInputCount, board.VoltageInputCount });

            // Fields holding 0x3F and 0xFF read 31, so no count exceeds 31; special case 0xF reads
            // 15.
            board.GroupNumber = 0x1F3F_FFFF;
            Assert.Equal(new[] { 1, 15, 31, 31, 31 }, new[] { board.PlatformNumber, board.SpecialCaseNumber, board.FanControlCount, board.TemperatureInputCount, board.VoltageInputCount });

            // Platform 0 means unset: every count is cleared.
            board.GroupNumber = 0x0F07_0C05;
            Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { board.PlatformNumber, board.SpecialCaseNumber, board.FanControlCount, board.TemperatureInputCount, board.VoltageInputCount });

            // Only the low 32 bits are decoded; the high bits stay in GroupNumber.
            board = new ICMainboardGroupIdentificationBasicDescription(0x1_2307_0C05);
            // GroupNumber keeps the full 64-bit value.
            Assert.Equal(0x1_2307_0C05UL, board.GroupNumber);
            Assert.Equal(new[] { 2, 3, 7, 12, 5 }, new[] { board.PlatformNumber, board.SpecialCaseNumber, board.FanControlCount, board.TemperatureInputCount, board.VoltageInputCount });
        }

        [Fact]
        public void FanEquals_WithoutADataPointSetOrWithEmptyTables()
        {
            // Default objects compare equal.
            Assert.True(new ICFanInputArgs().Equals(new ICFanInputArgs()));
            var withSet = new ICSmartFanDetail { DataPointSet = new ICSmartFanDataPointSet() };
            Assert.True(new ICSmartFanDetail().Equals((ICSmartFanDetail)new ICSmartFanDetail().Clone()));
            // A null DataPointSet differs from an empty one in both directions, while two nulls
            // compare equal.
            Assert.False(new ICSmartFanDetail().Equals(withSet));
            Assert.False(withSet.Equals(new ICSmartFanDetail()));

            Assert.True(new ICFanAndTemperatureRelationship().Equals(new ICFanAndTemperatureRelationship()));
            Assert.True(new ICFanOverallParameters().Equals(new ICFanOverallParameters()));
        }

        [Fact]
        public void OverallInfos_EqualTheirClones()
        {
            // The info is built from a group number, then given one smart-fan detail and one user
            // configuration before cloning.
            var fan = new ICFanOverallInfo(0x2307_0C05);
            fan.AllConfig.Details.Add(new ICSmartFanDetail { Index = 0, Title = "CPU", TemperatureInIndex = 1 });
            fan.UserConfigurations.Add(new ICConfigurationIndex());
            Assert.True(fan.Equals((ICFanOverallInfo)fan.Clone()));

            var overclock = new ICOverclockOverallInfo();
            overclock.UserConfigurations.Add(new ICConfigurationIndex());
            var copy = (ICOverclockOverallInfo)overclock.Clone();
            Assert.True(overclock.Equals(copy));
            // Clearing the clone's list leaves the original's intact, so the clone owns its list
            // and Equals compares the lists.
            copy.UserConfigurations.Clear();
            Assert.False(overclock.Equals(copy));
        }

        [Fact]
        public void OverclockOptions_SaveTheValueThePageShows()
        {
            var tuning = new List<ICTuningConfigData>
            {
                // A formula item: its top steps 120 and 300 are options too.
                new ICTuningConfigData
                {
                    // The two formula ranges give 100 to 120 by 10 and 200 to 300 by 100.
                    ApplicationId = 1, Type = ICTuningConfigDataType.OC_Voltage, Unit = "mV", IsUsingFormula = true,
                    ValueRanges =
                    {
                        new ICTuningValueRange { Precision = 1, BaseValue = 100, Increment = 10, MaximumValue = 120 },
                        new ICTuningValueRange { Precision = 1, BaseValue = 200, Increment = 100, MaximumValue = 300 },
                    },
                    DefaultValue = 100, ActiveValue = 100, CurrentValue = 200,
                },
                // A zero placeholder range before the real one adds no option.
                new ICTuningConfigData
                {
                    ApplicationId = 2, Type = ICTuningConfigDataType.OC_Voltage, Unit = "x",
                    ValueRanges =
                    {
                        new ICTuningValueRange(),
                        new ICTuningValueRange { Precision = 1, BaseValue = 10, Increment = 1, MaximumValue = 12 },
                    },
                    DefaultValue = 10, ActiveValue = 10, CurrentValue = 12,
                },
                // A 33 MHz bclk item: raw values ending in 2 or 9 are skipped, 1006 shows as 100.6 MHz.
                new ICTuningConfigData
                {
                    ApplicationId = 3, Type = ICTuningConfigDataType.OC_Frequency, Unit = "MHz", IsSpecialIndexBase33MHZ = true,
                    ValueRanges = { new ICTuningValueRange { Precision = 10, BaseValue = 1000, Increment = 3, MaximumValue = 1020 } },
                    DefaultValue = 1000, ActiveValue = 1000, CurrentValue = 1006,
                },
                // A voltage offset from its default (DVID), also after a placeholder range.
                new ICTuningConfigData
                {
                    ApplicationId = 4, Type = ICTuningConfigDataType.OC_Voltage, Unit = "V", IsDVIDBaseValueExists = true,
                    ValueRanges =
                    {
                        new ICTuningValueRange(),
                        new ICTuningValueRange { Precision = 1000, BaseValue = 1000, Increment = 25, MaximumValue = 1100 },
                    },
                    DefaultValue = 1000, ActiveValue = 1000, CurrentValue = 1050,
                },
            };
            var controls = new List<ICControlConfigData>();
            // Each option is formatted as the value, a space and the unit.
            ICOverclockDataConverter.Instance.ToControlConfigData(ref tuning, ref controls);
            Assert.Equal(new[] { "100 mV", "110 mV", "120 mV", "200 mV", "300 mV" }, controls[0].Parameters);
            // Index 3 of the five options is 200, the item's CurrentValue.
            Assert.Equal(3, controls[0].CurrentIndex);
            // The zero placeholder range adds no option, which leaves 10 to 12 by 1.
            Assert.Equal(new[] { "10 x", "11 x", "12 x" }, controls[1].Parameters);
            // The bclk item yields seven options.
            Assert.Equal(7, controls[2].Parameters.Count);

            var saved = new List<ICSaveTunningConfigData>();
            // One saved entry comes back per tuning item here.
            ICOverclockDataConverter.Instance.ToSaveTunningConfigData(ref tuning, ref controls, ref saved);

            // Each saved value is the raw current value: 1006 rather than the 100.6 shown, and
            // 1050 rather than an offset from the DVID default.
            Assert.Equal(new uint[] { 200, 12, 1006, 1050 }, saved.ConvertAll(s => s.CurrentValue));
        }

        [Fact]
        public void OverclockOptions_SaveAFrequencyWithASingleValueRange()
        {
            var tuning = new List<ICTuningConfigData>
            {
                new ICTuningConfigData
                {
                    ApplicationId = 1, Type = ICTuningConfigDataType.OC_Frequency, Unit = "x",
                    ValueRanges =
                    {
                        new ICTuningValueRange { Precision = 1, BaseValue = 50, Increment = 0, MaximumValue = 50 },
                        new ICTuningValueRange { Precision = 1, BaseValue = 60, Increment = 5, MaximumValue = 70 },
                    },
                    DefaultValue = 50, ActiveValue = 50, CurrentValue = 65,
                },
            };
            var controls = new List<ICControlConfigData>();
            ICOverclockDataConverter.Instance.ToControlConfigData(ref tuning, ref controls);
            // The zero-increment range contributes only its base 50, followed by 60 to 70 by 5.
            Assert.Equal(new[] { "50 x", "60 x", "65 x", "70 x" }, controls[0].Parameters);

            var saved = new List<ICSaveTunningConfigData>();
            // The save runs on a task bounded by a 10-second wait, so a save that never returns
            // fails the test instead of hanging it.
            Task save = Task.Run(() => ICOverclockDataConverter.Instance.ToSaveTunningConfigData(ref tuning, ref controls, ref saved));
            Assert.True(save.Wait(TimeSpan.FromSeconds(10)), "the save does not end");
            // The single item saves 65, its current value.
            Assert.Equal(65u, Assert.Single(saved).CurrentValue);
        }

        [Fact]
        public void EnduranceRule_Levels()
        {
            // 0 is Bad, 10 is Caution and 10.5 is Good, so 10 itself is still Caution.
            Assert.Equal(ICStorageHealthLevels.Bad, ICStorageEnduranceRule.ToLevel(0f));
            Assert.Equal(ICStorageHealthLevels.Caution, ICStorageEnduranceRule.ToLevel(10f));
            Assert.Equal(ICStorageHealthLevels.Good, ICStorageEnduranceRule.ToLevel(10.5f));
            // With a second argument of 20, 15 is Caution.
            Assert.Equal(ICStorageHealthLevels.Caution, ICStorageEnduranceRule.ToLevel(15f, 20f));
            // A negative endurance gives Caution, not Bad.
            Assert.Equal(ICStorageHealthLevels.Caution, ICStorageEnduranceRule.ToLevel(-1f));
        }

        [Fact]
        public void EventArgsConverter_ReadsWhatTheReplyCarries()
        {
            // The sent arguments carry command index 3, the DISK feature and an exception, and are
            // serialised with Json.NET under the EVENT_ARGUMENTS key.
            var sent = new ICAsyncCompletedEventArgs(3, ICFeatureTypes.DISK, new InvalidOperationException("No drive."));
            var reply = new Dictionary<string, string>
            {
                { ICGeneralStringValue.EVENT_ARGUMENTS, JsonConvert.SerializeObject(sent, typeof(ICAsyncCompletedEventArgs), null) },
            };

            ICAsyncCompletedEventArgs received;
            // To reads that key and deserialises it into a new instance.
            ICEventArgsConverter.To(reply, out received);

            Assert.Equal(3, received.UICommandIndex);
            Assert.Equal(ICFeatureTypes.DISK, received.FeatureSelection);
            // The error message survives the JSON round trip; UserState was never set and reads
            // null.
            Assert.Equal("No drive.", received.Error.Message);
            Assert.Null(received.UserState);

            // A reply without the EVENT_ARGUMENTS key, or an empty reply, gives null.
            ICEventArgsConverter.To(new Dictionary<string, string> { { "StorageSmart@OUT", "{}" } }, out received);
            Assert.Null(received);
            ICEventArgsConverter.To(new Dictionary<string, string>(), out received);
            Assert.Null(received);
        }

        // Overclock parameters: a clone has its own level, and equal levels compare equal.
        [Fact]
        public void OverclockParametersClone_KeepsItsOwnLevel()
        {
            var original = new ICOverclockOverallParameters();
            var copy = (ICOverclockOverallParameters)original.Clone();
            // A fresh clone equals its original, and two default overall infos compare equal.
            Assert.True(original.Equals(copy));
            Assert.True(new ICOverclockOverallInfo().Equals(new ICOverclockOverallInfo()));

            // Setting the clone's level flags leaves the original at Unknown, so the clone has its
            // own Level and the two no longer compare equal.
            copy.Level.Flags = (ICOverclockLevels)1;
            Assert.Equal(ICOverclockLevels.Unknown, original.Level.Flags);
            Assert.False(original.Equals(copy));
        }
    }
}
