/*
 * Defines the dictionary keys that carry storage inputs and results, and the helpers that write
 * and read them. Inputs go under either the general arguments key or a per-target key chosen from
 * the target type. Outputs are read back in two steps: ParseOutputParameter finds which known
 * output key is present, then ExtractOutputParameterToString fetches its text. A target with no
 * mapped key gives an empty key, so the add helper does nothing and the extract helper returns an
 * empty string.
 */
using System.Collections.Generic;

using System.Globalization;

namespace Norrano.IC.Data.Storage
{
	public static class ICStorageStringValue
	{
		#region - Text -

		public static string TXT_DEVICE_DESCRIPTION = "Storage";

		#endregion

		#region - Name -

		public static string KEY_IN_FIRST_ARGUMENTS = "StorageArguments";
		public static string KEY_SECURE_ERASE_INPUT_PARAMETER = "StorageSecureErase@IN";
		public static string KEY_UPDATE_FIRMWARE_INPUT_PARAMETER = "StorageFirmwareUpdate@IN";

		public static string KEY_HARDWARE_MONITOR_OUTPUT_PARAMETER = "StorageHardwareMonitor@OUT";
		public static string KEY_INFORMATION_OUTPUT_PARAMETER = "StorageInformation@OUT";
		public static string KEY_SMART_OUTPUT_PARAMETER = "StorageSmart@OUT";

		
		#endregion

		#region - Add -

		/// <summary>
		/// Stores sourceText under the general arguments key, replacing any earlier value instead
		/// of letting Add throw on a duplicate key.
		/// </summary>
		public static void AddInputParameter(string sourceText, ref Dictionary<string, string> destinationDictionary)
		{
			string strKey = KEY_IN_FIRST_ARGUMENTS;
			string strContent = string.Empty;

			if (destinationDictionary.TryGetValue(strKey, out strContent) == true)
			{
				destinationDictionary[strKey] = sourceText;
			}
			else
			{
				destinationDictionary.Add(strKey, sourceText);
			}
		}

		public static void AddInputParameter(ICStorageTargetTypes sourceControlType, string sourceText, ref Dictionary<string, string> destinationDictionary)
		{
			string strKey = KEY_IN_FIRST_ARGUMENTS;
			string strContent = string.Empty;

			// Only SecureErase and UpdateFirmware map to a key; for any other target the method
			// returns without touching the dictionary.
			strKey = ToInputParameterString(sourceControlType);

			if ((string.IsNullOrEmpty(strKey) == true) || (string.IsNullOrWhiteSpace(strKey) == true))
				return;

			if (destinationDictionary.TryGetValue(strKey, out strContent) == true)
			{
				destinationDictionary[strKey] = sourceText;
			}
			else
			{
				destinationDictionary.Add(strKey, sourceText);
			}
		}
		#endregion

		#region - Extract -

		/// <summary>
		/// Reads only the general arguments key, never the per-target input keys, and returns an
		/// empty string when the dictionary is empty or lacks that key.
		/// </summary>
		public static string ExtractInputParameterToString(Dictionary<string, string> sourceDictionary)
		{
			string strResult = string.Empty;
			string strContent = string.Empty;
			
			if (sourceDictionary.Count == 0)
				return strResult;

			if (sourceDictionary.TryGetValue(KEY_IN_FIRST_ARGUMENTS, out strContent) == false)
				return strResult;

			strResult = strContent;

			return strResult;
		}

		/// <summary>
		/// SecureErase and UpdateFirmware have input keys; every other target gives an empty
		/// string.
		/// </summary>
		public static string ToInputParameterString(ICStorageTargetTypes targetType)
		{
			string strResult = string.Empty;

			switch (targetType)
			{
				case ICStorageTargetTypes.SecureErase:
					strResult = KEY_SECURE_ERASE_INPUT_PARAMETER;
					break;

				case ICStorageTargetTypes.UpdateFirmware:
					strResult = KEY_UPDATE_FIRMWARE_INPUT_PARAMETER;
					break;

				default:
					break;
			}

			return strResult;
		}
		#endregion

		#region - Parse -

		/// <summary>
		/// Scans the keys in the dictionary's enumeration order, matching the three output keys
		/// ignoring case, so a key "storagesmart@out" yields SMART. If several output keys are
		/// present, the one enumerated first wins; if none match, the result is Unknown.
		/// </summary>
		public static ICStorageTargetTypes ParseOutputParameter(Dictionary<string, string> destinationDictionary)
		{
			ICStorageTargetTypes enResult = ICStorageTargetTypes.Unknown;
			string strContent = string.Empty;
			Dictionary<string, string>.KeyCollection keys = null;

			keys = destinationDictionary.Keys;


			if (keys.Count == 0)
				return enResult;

			foreach (string strKey in keys)
			{
				if (string.Compare(strKey, KEY_INFORMATION_OUTPUT_PARAMETER, true, CultureInfo.InvariantCulture) == 0)
				{
					enResult = ICStorageTargetTypes.Information;
				}
				else if (string.Compare(strKey, KEY_HARDWARE_MONITOR_OUTPUT_PARAMETER, true, CultureInfo.InvariantCulture) == 0)
				{
					enResult = ICStorageTargetTypes.HardwareMonitor;
				}
				else if (string.Compare(strKey, KEY_SMART_OUTPUT_PARAMETER, true, CultureInfo.InvariantCulture) == 0)
				{
					enResult = ICStorageTargetTypes.SMART;
				}

				// Stops at the first recognized key, so a later key cannot overwrite the result.
				if (enResult != ICStorageTargetTypes.Unknown)
					break;
			}

			return enResult;
		}
		#endregion

		#region - Extract -

		/// <summary>
		/// Returns an empty string for an empty dictionary, an Unknown or unmapped target, or a
		/// missing key; otherwise it returns the stored text.
		/// </summary>
		public static string ExtractOutputParameterToString(ICStorageTargetTypes sourceControlType, Dictionary<string, string> sourceDictionary)
		{
			string strResult = string.Empty;
			string strContent = string.Empty;
			string strKey = string.Empty;

			if (sourceDictionary.Count == 0)
				return strResult;

			if (sourceControlType == ICStorageTargetTypes.Unknown)
				return strResult;

			strKey = ToOutputParameterString(sourceControlType);

			if ((string.IsNullOrEmpty(strKey) == true) || (string.IsNullOrWhiteSpace(strKey) == true))
				return strResult;

			if (sourceDictionary.TryGetValue(strKey, out strContent) == false)
				return strResult;

			strResult = strContent;

			return strResult;
		}

		/// <summary>
		/// Only HardwareMonitor, Information and SMART map to output keys; every other target falls
		/// to the default and gives an empty string.
		/// </summary>
		public static string ToOutputParameterString(ICStorageTargetTypes targetType)
		{
			string strResult = string.Empty;

			switch (targetType)
			{
				case ICStorageTargetTypes.HardwareMonitor:
					strResult = KEY_HARDWARE_MONITOR_OUTPUT_PARAMETER;
					break;

				case ICStorageTargetTypes.Information:
					strResult = KEY_INFORMATION_OUTPUT_PARAMETER;
					break;

				case ICStorageTargetTypes.SMART:
					strResult = KEY_SMART_OUTPUT_PARAMETER;
					break;

				default:
					break;
			}

			return strResult;
		}
		#endregion
	}
}
