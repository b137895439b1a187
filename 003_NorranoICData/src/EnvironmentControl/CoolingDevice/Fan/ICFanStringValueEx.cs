namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// IC FAN string value.
	/// </summary>
	public static class ICFanStringValueEx
	{
		/// <summary>
		/// To ~.
		/// </summary>
		/// <param name="controlTypeSelection">String.</param>
		public static ICFanTargetTypes To(string controlTypeSelection)
		{
			// Null, empty, whitespace-only and unmatched text all give Unknown.
			ICFanTargetTypes icFanType = ICFanTargetTypes.Unknown;
			// Matching is exact and case-sensitive under the invariant culture.
			StringComparison comparisonType = StringComparison.InvariantCulture;
			if (string.IsNullOrEmpty(controlTypeSelection) || string.IsNullOrWhiteSpace(controlTypeSelection))
			{
				return icFanType;
			}

			if (string.Compare(controlTypeSelection, VALUE_PARAMETER_TYPE_CONFIGURATION, comparisonType) == 0)
			{
				icFanType = ICFanTargetTypes.Config;
			}
			else if (string.Compare(controlTypeSelection, VALUE_PARAMETER_TYPE_HARDWARE_MONITOR, comparisonType) == 0)
			{
				icFanType = ICFanTargetTypes.HardwareMonitor;
			}
			else if (string.Compare(controlTypeSelection, VALUE_PARAMETER_TYPE_HARDWARE_MONITOR_TITLE, comparisonType) == 0)
			{
				icFanType = ICFanTargetTypes.HardwareMonitorTitle;
			}
			else if (string.Compare(controlTypeSelection, VALUE_PARAMETER_TYPE_TEMPERATURE_INPUT_SELECTION, comparisonType) == 0)
			{
				icFanType = ICFanTargetTypes.TemperatureInputSelection;
			}
			else if (string.Compare(controlTypeSelection, VALUE_PARAMETER_TYPE_CALIBRATION_PWM, comparisonType) == 0)
			{
				icFanType = ICFanTargetTypes.CalibrationPwm;
			}
			else if (string.Compare(controlTypeSelection, VALUE_PARAMETER_TYPE_CALIBRATION_PWM_RESET, comparisonType) == 0)
			{
				// The text key for a PWM calibration reset maps to the CalibrationPwmReaset
				// member.
				icFanType = ICFanTargetTypes.CalibrationPwmReaset;
			}

			return icFanType;
		}

		/// <summary>
		/// Extract to ~ value.
		/// </summary>
		/// <param name="targetType">IC FAN target types.</param>
		/// <param name="sourceDictionary">String arguments.</param>
		public static string ExtractToString(ICFanTargetTypes targetType, Dictionary<string, string> sourceDictionary)
		{
			string result = string.Empty;
			// An empty dictionary gives an empty string. Otherwise a missing key for a handled
			// type makes the indexer throw KeyNotFoundException.
			if (sourceDictionary.Count == 0)
			{
				return result;
			}

			// CalibrationPwm, the reset type and Unknown have no case here and give an empty
			// string.
			switch (targetType)
			{
				case ICFanTargetTypes.Config:
					result = sourceDictionary[KEY_FAN_ARGUMENTS];
					break;
				case ICFanTargetTypes.HardwareMonitor:
					result = sourceDictionary[KEY_FAN_HARDWARE_MONITOR_ARGUMENTS];
					break;
				case ICFanTargetTypes.HardwareMonitorTitle:
					result = sourceDictionary[KEY_FAN_SENSOR_INFO_ARGUMENTS];
					break;
				case ICFanTargetTypes.TemperatureInputSelection:
					result = sourceDictionary[KEY_FAN_TEMPERATURE_INPUT_ARGUMENTS];
					break;
			}

			return result;
		}

		/// <summary>
		/// Extract to input parameter string.
		/// </summary>
		/// <param name="targetType">IC FAN target types.</param>
		/// <param name="sourceDictionary">String arguments.</param>
		public static string ExtractInputParameterToString(ICFanTargetTypes targetType, Dictionary<string, string> sourceDictionary)
		{
			string result = string.Empty;
			if (sourceDictionary.Count == 0)
			{
				return result;
			}

			// Only Config and TemperatureInputSelection carry an input parameter; every other type
			// gives an empty string.
			switch (targetType)
			{
				case ICFanTargetTypes.Config:
					result = sourceDictionary[KEY_FAN_CONFIGURATION_INPUT_PARAMETER];
					break;
				case ICFanTargetTypes.TemperatureInputSelection:
					result = sourceDictionary[KEY_FAN_TEMPERATURE_INPUT_INPUT_PARAMETER];
					break;
			}

			return result;
		}

		/// <summary>
		/// Extract to output parameter string.
		/// </summary>
		/// <param name="targetType">IC FAN target types.</param>
		public static string ToOutputParameterString(ICFanTargetTypes targetType)
		{
			string result = string.Empty;

			// Calibration types and Unknown have no output key and give an empty string.
			switch (targetType)
			{
				case ICFanTargetTypes.Config:
					result = KEY_FAN_CONFIGURATION_OUTPUT_PARAMETER;
					break;
				case ICFanTargetTypes.HardwareMonitor:
					result = KEY_FAN_HARDWARE_MONITOR_OUTPUT_PARAMETER;
					break;
				case ICFanTargetTypes.HardwareMonitorTitle:
					result = KEY_FAN_SENSOR_INFO_OUTPUT_PARAMETER;
					break;
				case ICFanTargetTypes.TemperatureInputSelection:
					result = KEY_FAN_TEMPERATURE_INPUT_OUTPUT_PARAMETER;
					break;
			}

			return result;
		}

		/// <summary>
		/// Extract to input parameter string.
		/// </summary>
		/// <param name="targetType">IC FAN target types.</param>
		public static string ToInputParameterString(ICFanTargetTypes targetType)
		{
			string result = string.Empty;

			// This uses the same two input keys that ExtractInputParameterToString reads, so the
			// two methods must change together.
			switch (targetType)
			{
				case ICFanTargetTypes.Config:
					result = KEY_FAN_CONFIGURATION_INPUT_PARAMETER;
					break;
				case ICFanTargetTypes.TemperatureInputSelection:
					result = KEY_FAN_TEMPERATURE_INPUT_INPUT_PARAMETER;
					break;
			}

			return result;
		}

		#region Device Info

		/// <summary>
		/// Device description.
		/// </summary>
		public static string TXT_DEVICE_DESCRIPTION = "Cap_FanControl";

		#endregion

		#region Arguments - Global

		/// <summary>
		/// Parameter type selection.
		/// </summary>
		public static string KEY_PARAMETER_TYPE_SELECTION = "FanCommandTypeSelection";

		/// <summary>
		/// Parameter type - Config.
		/// </summary>
		public static string VALUE_PARAMETER_TYPE_CONFIGURATION = "FanCommandTypeConfig";

		/// <summary>
		/// Parameter type - HardwareMonitor.
		/// </summary>
		public static string VALUE_PARAMETER_TYPE_HARDWARE_MONITOR = "FanCommandTypeHardwareMonitor";

		/// <summary>
		/// Parameter type - HardwareMonitorTitle.
		/// </summary>
		public static string VALUE_PARAMETER_TYPE_HARDWARE_MONITOR_TITLE = "FanCommandTypeHardwareMonitorTitle";

		/// <summary>
		/// Parameter type - temperature in selection.
		/// </summary>
		public static string VALUE_PARAMETER_TYPE_TEMPERATURE_INPUT_SELECTION = "FanCommandTypeTemperatureInputSelection";

		/// <summary>
		/// Parameter type - calibration PWM.
		/// </summary>
		public static string VALUE_PARAMETER_TYPE_CALIBRATION_PWM = "FanCommandTypeCalibration";

		/// <summary>
		/// Parameter type - calibration PWM reset.
		/// </summary>
		public static string VALUE_PARAMETER_TYPE_CALIBRATION_PWM_RESET = "FanCommandTypeCalibrationReset";

		#endregion

		#region Arguments - Config, Direct_I/O

		/// <summary>
		/// FAN arguments.
		/// </summary>
		public static string KEY_FAN_ARGUMENTS = "FanArguments";

		#endregion

		#region Arguments - Hardware monitor matching

		/// <summary>
		/// FAN hardware monitor arguments.
		/// </summary>
		public static string KEY_FAN_HARDWARE_MONITOR_ARGUMENTS = "FanHardwareMonitorArguments";

		/// <summary>
		/// FAN sensor info arguments.
		/// </summary>
		public static string KEY_FAN_SENSOR_INFO_ARGUMENTS = "FanSensorInfoArguments";

		#endregion

		#region Arguments - Temperature input matching

		/// <summary>
		/// FAN temperature input arguments.
		/// </summary>
		public static string KEY_FAN_TEMPERATURE_INPUT_ARGUMENTS = "FanTemperatureInputArguments";

		#endregion


		#region Output parameter - Config, Direct_I/O

		/// <summary>
		/// FAN configuration output parameter.
		/// </summary>
		public static string KEY_FAN_CONFIGURATION_OUTPUT_PARAMETER = "FanConfig@OUT";

		#endregion

		#region Output parameter - Hardware monitor matching

		/// <summary>
		/// FAN hardware monitor output parameter.
		/// </summary>
		public static string KEY_FAN_HARDWARE_MONITOR_OUTPUT_PARAMETER = "FanHardwareMonitor@OUT";

		/// <summary>
		/// FAN sensor info output parameter.
		/// </summary>
		public static string KEY_FAN_SENSOR_INFO_OUTPUT_PARAMETER = "FanSensorInfo@OUT";

		#endregion

		#region Output parameter - Temperature input matching

		/// <summary>
		/// FAN temperature input output parameter.
		/// </summary>
		public static string KEY_FAN_TEMPERATURE_INPUT_OUTPUT_PARAMETER = "FanTemperatureInput@OUT";

		#endregion


		#region Input parameter - Config, Direct_I/O

		/// <summary>
		/// FAN configuration input parameter.
		/// </summary>
		public static string KEY_FAN_CONFIGURATION_INPUT_PARAMETER = "FanConfig@IN";

		#endregion

		#region Input parameter - Temperature input matching

		/// <summary>
		/// FAN temperature input input parameter.
		/// </summary>
		public static string KEY_FAN_TEMPERATURE_INPUT_INPUT_PARAMETER = "FanTemperatureInput@IN";

		#endregion
	}
}
