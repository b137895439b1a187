/*
 * Converts between hardware monitor sensor type names and the ICHardwareMonitorSensorTypes enum in
 * both directions, and holds the key and value strings used in sensor argument dictionaries. To
 * matches a name against the VALUE_HWM_SENSOR_TYPE_* strings. NumericalTextTo casts parsed
 * unsigned text straight to the enum. ToString maps an enum value back to the same strings.
 * Because the strings are public static fields that are not read-only, reassigning one changes
 * both To and ToString at once.
 */
namespace Norrano.IC.Data.EnvironmentControl.HardwareMonitor
{
	using System;

	/// <summary>
	/// String value.
	/// </summary>
	public static class ICHardwareMonitorStringValue
	{
		/// <summary>
		/// To ~.
		/// </summary>
		/// <param name="controlTypeSelection">String.</param>
		public static ICHardwareMonitorSensorTypes To(string controlTypeSelection)
		{
			// All is the starting value, so blank input and any name matching none of the branches
			// both come back as All; VALUE_HWM_SENSOR_TYPE_ALL has no branch of its own and
			// reaches All only through this default.
			ICHardwareMonitorSensorTypes icFanType = ICHardwareMonitorSensorTypes.All;
			StringComparison comparisonType = StringComparison.InvariantCulture;
			// Null, empty or whitespace-only input returns the All default before any comparison.
			if (string.IsNullOrEmpty(controlTypeSelection) || string.IsNullOrWhiteSpace(controlTypeSelection))
			{
				return icFanType;
			}

			// InvariantCulture comparison ignores the current culture but stays case-sensitive, so
			// "hwmsensortypevoltage" matches nothing and the method returns All.
			if (string.Compare(controlTypeSelection, VALUE_HWM_SENSOR_TYPE_VOLTAGE, comparisonType) == 0)
			{
				icFanType = ICHardwareMonitorSensorTypes.Voltage;
			}
			else if (string.Compare(controlTypeSelection, VALUE_HWM_SENSOR_TYPE_FREQUENCY, comparisonType) == 0)
			{
				icFanType = ICHardwareMonitorSensorTypes.Frequency;
			}
			else if (string.Compare(controlTypeSelection, VALUE_HWM_SENSOR_TYPE_TEMPERATURE, comparisonType) == 0)
			{
				icFanType = ICHardwareMonitorSensorTypes.Temperature;
			}
			else if (string.Compare(controlTypeSelection, VALUE_HWM_SENSOR_TYPE_FAN, comparisonType) == 0)
			{
				icFanType = ICHardwareMonitorSensorTypes.Fan;
			}
			else if (string.Compare(controlTypeSelection, VALUE_HWM_SENSOR_TYPE_CONTROL, comparisonType) == 0)
			{
				icFanType = ICHardwareMonitorSensorTypes.Control;
			}
			else if (string.Compare(controlTypeSelection, VALUE_HWM_SENSOR_TYPE_POWER, comparisonType) == 0)
			{
				icFanType = ICHardwareMonitorSensorTypes.Power;
			}
			else if (string.Compare(controlTypeSelection, VALUE_HWM_SENSOR_TYPE_CURRENT, comparisonType) == 0)
			{
				icFanType = ICHardwareMonitorSensorTypes.Current;
			}
			else if (string.Compare(controlTypeSelection, VALUE_HWM_SENSOR_TYPE_FLOW, comparisonType) == 0)
			{
				icFanType = ICHardwareMonitorSensorTypes.Flow;
			}
			else if (string.Compare(controlTypeSelection, VALUE_HWM_SENSOR_TYPE_SOUND, comparisonType) == 0)
			{
				icFanType = ICHardwareMonitorSensorTypes.Sound;
			}

			return icFanType;
		}

		/// <summary>
		/// Numerical text to ~.
		/// </summary>
		/// <param name="controlTypeSelection">String.</param>
		public static ICHardwareMonitorSensorTypes NumericalTextTo(string controlTypeSelection)
		{
			// Unlike To, the fallback here is None, which is returned whenever the text is not a
			// valid unsigned integer, for example "-1", "abc", "" or null.
			ICHardwareMonitorSensorTypes icFanType = ICHardwareMonitorSensorTypes.None;
			uint outValue = 0;
			if (uint.TryParse(controlTypeSelection, out outValue) == false)
			{
				return icFanType;
			}

			// The cast does no range check: "5" becomes the enum value 5 whether or not a named
			// member has that value, so a number with no member passes through as an unnamed enum
			// value.
			icFanType = (ICHardwareMonitorSensorTypes)outValue;
			return icFanType;
		}

		/// <summary>
		/// To string.
		/// </summary>
		/// <param name="controlTypeSelection">IC PCC type.</param>
		public static String ToString(ICHardwareMonitorSensorTypes controlTypeSelection)
		{
			string result = string.Empty;

			// None returns an empty string before the switch runs.
			if (controlTypeSelection == ICHardwareMonitorSensorTypes.None)
			{
				return result;
			}

			// For the nine named sensor types, this switch is the inverse of To, so
			// ToString(To(s)) returns s for each of those names. All maps to
			// VALUE_HWM_SENSOR_TYPE_ALL, and To turns that string back into All only through its
			// default.
			switch (controlTypeSelection)
			{
				case ICHardwareMonitorSensorTypes.Voltage:
					result = VALUE_HWM_SENSOR_TYPE_VOLTAGE;
					break;
				case ICHardwareMonitorSensorTypes.Frequency:
					result = VALUE_HWM_SENSOR_TYPE_FREQUENCY;
					break;
				case ICHardwareMonitorSensorTypes.Temperature:
					result = VALUE_HWM_SENSOR_TYPE_TEMPERATURE;
					break;
				case ICHardwareMonitorSensorTypes.Fan:
					result = VALUE_HWM_SENSOR_TYPE_FAN;
					break;
				case ICHardwareMonitorSensorTypes.Control:
					result = VALUE_HWM_SENSOR_TYPE_CONTROL;
					break;
				case ICHardwareMonitorSensorTypes.Power:
					result = VALUE_HWM_SENSOR_TYPE_POWER;
					break;
				case ICHardwareMonitorSensorTypes.Current:
					result = VALUE_HWM_SENSOR_TYPE_CURRENT;
					break;
				case ICHardwareMonitorSensorTypes.Flow:
					result = VALUE_HWM_SENSOR_TYPE_FLOW;
					break;
				case ICHardwareMonitorSensorTypes.Sound:
					result = VALUE_HWM_SENSOR_TYPE_SOUND;
					break;
				case ICHardwareMonitorSensorTypes.All:
					result = VALUE_HWM_SENSOR_TYPE_ALL;
					break;
			}

			// Any value without a case here, such as an unnamed number produced by
			// NumericalTextTo, falls through and leaves the result as the empty string.
			return result;
		}

		#region Device Info

		/// <summary>
		/// Device description.
		/// </summary>
		public static string TXT_DEVICE_DESCRIPTION = "Cap_HWMonitor";

		#endregion

		#region Arguments

		/// <summary>
		/// Hardware monitor sensor type selection.
		/// </summary>
		public static string KEY_HWM_SENSOR_TYPE_SELECTION = "HWMSensorTypeSelection";

		/// <summary>
		/// Sensor type all.
		/// </summary>
		public static string VALUE_HWM_SENSOR_TYPE_ALL = "HWMSensorTypeAll";

		/// <summary>
		/// Sensor type voltage.
		/// </summary>
		public static string VALUE_HWM_SENSOR_TYPE_VOLTAGE = "HWMSensorTypeVoltage";

		/// <summary>
		/// Sensor type frequency.
		/// </summary>
		public static string VALUE_HWM_SENSOR_TYPE_FREQUENCY = "HWMSensorTypeFrequency";

		/// <summary>
		/// Sensor type temperature.
		/// </summary>
		public static string VALUE_HWM_SENSOR_TYPE_TEMPERATURE = "HWMSensorTypeTemperature";

		/// <summary>
		/// Sensor type fan(fan control).
		/// </summary>
		public static string VALUE_HWM_SENSOR_TYPE_FAN = "HWMSensorTypeFan";

		/// <summary>
		/// Sensor type control(PWM).
		/// </summary>
		public static string VALUE_HWM_SENSOR_TYPE_CONTROL = "HWMSensorTypeControl";

		/// <summary>
		/// Sensor type power.
		/// </summary>
		public static string VALUE_HWM_SENSOR_TYPE_POWER = "HWMSensorTypePower";

		/// <summary>
		/// Sensor type current.
		/// </summary>
		public static string VALUE_HWM_SENSOR_TYPE_CURRENT = "HWMSensorTypeCurrent";

		/// <summary>
		/// Sensor type water flow.
		/// </summary>
		public static string VALUE_HWM_SENSOR_TYPE_FLOW = "HWMSensorTypeFlow";

		/// <summary>
		/// Sensor type sound.
		/// </summary>
		public static string VALUE_HWM_SENSOR_TYPE_SOUND = "HWMSensorTypeSound";

		/// <summary>
		/// Hardware monitor sensor type selection mask.
		/// </summary>
		public static string KEY_HWM_SENSOR_TYPE_SELECTION_MASK = "HWMSensorTypeSelectionMask";

		/// <summary>
		/// Hardware monitor sensor datas.
		/// </summary>
		public static string KEY_HWM_SENSOR_DATAS = "HWMSensorDatas";

		#endregion
	}
}
