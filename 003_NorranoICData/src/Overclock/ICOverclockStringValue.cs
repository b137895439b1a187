/*
 * Names the string keys used to pass overclock arguments and results through string-to-string
 * dictionaries, and helps write and read those dictionaries. Input keys end in @IN and output keys
 * in @OUT. ICOverclockTargetTypes values map to them through ToInputParameterString and
 * ToOutputParameterString, which return an empty string for types they do not cover. The Add
 * methods insert or overwrite a single entry, the Extract methods read one back or return an empty
 * string, and ParseOutputParameter reports which kind of output a result dictionary holds. The
 * keys are mutable public static fields, so reassigning one changes every later lookup.
 */
using System;
using System.Collections.Generic;

namespace Norrano.IC.Data.Overclock
{
    public static class ICOverclockStringValue
    {
        public static string TXT_DEVICE_DESCRIPTION = "Cap_OCOV";

        #region "Input parameter keys"

        public static string KEY_IN_FIRST_ARGUMENTS = "OverclockArguments";
        public static string KEY_OC_CONFIG_INPUT_PARAMETER = "OverclockConfig@IN";
        public static string KEY_OC_LEVEL_INPUT_PARAMETER = "OverclockLevel@IN";

        #endregion

        #region "Output parameter keys"

        public static string KEY_OC_CONFIGURATION_OUTPUT_PARAMETER = "OverclockConfig@OUT";
        public static string KEY_OC_HARDWARE_MONITOR_OUTPUT_PARAMETER = "OverclockHardwareMonitor@OUT";
        public static string KEY_OC_LEVEL_OUTPUT_PARAMETER = "OverclockLevel@OUT";
        public static string KEY_OC_INFORMATION_OUTPUT_PARAMETER = "OverclockInformation@OUT";

        #endregion

        #region "Methods"

        /// <summary>
        /// Stores sourceText under the generic argument key and replaces any earlier value, so the
        /// dictionary holds at most one entry for that key.
        /// </summary>
        public static void AddInputParameter(string sourceText, ref Dictionary<string, string> destinationDictionary)
        {
            string key = KEY_IN_FIRST_ARGUMENTS;
            string value = string.Empty;

            if (destinationDictionary.TryGetValue(key, out value))
                destinationDictionary[key] = sourceText;
            else
                destinationDictionary.Add(key, sourceText);
        }

        /// <summary>
        /// Only Config and Level have input keys. For any other target type the key comes back
        /// empty and the dictionary is left unchanged.
        /// </summary>
        public static void AddInputParameter(ICOverclockTargetTypes sourceControlType, string sourceText, ref Dictionary<string, string> destinationDictionary)
        {
            string key = KEY_IN_FIRST_ARGUMENTS;
            string value = string.Empty;

            key = ToInputParameterString(sourceControlType);
            if (string.IsNullOrEmpty(key) || string.IsNullOrWhiteSpace(key)) { return; }

            if (destinationDictionary.TryGetValue(key, out value))
                destinationDictionary[key] = sourceText;
            else
                destinationDictionary.Add(key, sourceText);
        }

        /// <summary>
        /// Returns the value stored under the generic argument key, or an empty string when the
        /// dictionary is empty or lacks that key.
        /// </summary>
        public static string ExtractInputParameterToString(Dictionary<string, string> sourceDictionary)
        {
            string retString = string.Empty;
            string currentKey = KEY_IN_FIRST_ARGUMENTS;
            string currentValue = string.Empty;

            //Check the matched key-value pair is exist or not.
            if (sourceDictionary.Count == 0) { return retString; }

            if (false == sourceDictionary.TryGetValue(currentKey, out currentValue)) { return retString; }

            retString = currentValue;

            return retString;
        }

        public static string ToInputParameterString(ICOverclockTargetTypes targetType)
        {
            string retString = string.Empty;

            switch (targetType)
            {
                case ICOverclockTargetTypes.Config:
                    retString = KEY_OC_CONFIG_INPUT_PARAMETER;
                    break;

                case ICOverclockTargetTypes.Level:
                    retString = KEY_OC_LEVEL_INPUT_PARAMETER;
                    break;
            }

            return retString;
        }

        /// <summary>
        /// Keys are matched against the four output keys case-insensitively with the invariant
        /// culture, and the loop stops at the first key that matches any of them. If a dictionary
        /// holds several output keys, the result depends on its enumeration order. A dictionary
        /// holding only input keys yields Unknown.
        /// </summary>
        public static ICOverclockTargetTypes ParseOutputParameter(Dictionary<string, string> destinationDictionary)
        {
            ICOverclockTargetTypes retValue = ICOverclockTargetTypes.Unknown;
            Dictionary<string, string>.KeyCollection allKeys = destinationDictionary.Keys;

            //Neccessary condition of function success is the dictionary contains item.
            if (allKeys.Count == 0) { return retValue; }

            foreach (string loopKey in allKeys)
            {
                if (string.Compare(loopKey, KEY_OC_INFORMATION_OUTPUT_PARAMETER, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    retValue = ICOverclockTargetTypes.Information;
                }
                else if (string.Compare(loopKey, KEY_OC_CONFIGURATION_OUTPUT_PARAMETER, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    retValue = ICOverclockTargetTypes.Config;
                }
                else if (string.Compare(loopKey, KEY_OC_HARDWARE_MONITOR_OUTPUT_PARAMETER, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    retValue = ICOverclockTargetTypes.HardwareMonitor;
                }
                else if (string.Compare(loopKey, KEY_OC_LEVEL_OUTPUT_PARAMETER, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    retValue = ICOverclockTargetTypes.Level;
                }

                // Continuing past a match would let a later matching key overwrite the result, so
                // the loop exits here.
                if (retValue != ICOverclockTargetTypes.Unknown)
                    break;
            }

            return retValue;
        }

        /// <summary>
        /// Looks up the output key for the given type with TryGetValue, which uses the dictionary's
        /// own key comparer rather than the case-insensitive match in ParseOutputParameter.
        /// Unknown, an unmapped type, an empty dictionary or an absent key all give an empty
        /// string.
        /// </summary>
        public static string ExtractOutputParameterToString(ICOverclockTargetTypes sourceControlType, Dictionary<string, string> sourceDictionary)
        {
            string retString = string.Empty;
            string currentValue = string.Empty;
            string currentKey = string.Empty;

            //Check the matched key-value pair is exist or not.
            if (sourceDictionary.Count == 0) { return retString; }

            //If give unknown control type, just return with empty string.
            if (sourceControlType == ICOverclockTargetTypes.Unknown) { return retString; }

            //Take the key by Control Type.
            currentKey = ToOutputParameterString(sourceControlType);
            if (string.IsNullOrEmpty(currentKey) || string.IsNullOrWhiteSpace(currentKey)) { return retString; }

            //Give the out value if we found it by current key.
            if (false == sourceDictionary.TryGetValue(currentKey, out currentValue)) { return retString; }

            retString = currentValue;

            return retString;
        }

        /// <summary>
        /// Information has an output key but no input key, and HardwareMonitor likewise appears
        /// only here.
        /// </summary>
        public static string ToOutputParameterString(ICOverclockTargetTypes targetType)
        {
            string retString = string.Empty;

            switch (targetType)
            {
                case ICOverclockTargetTypes.Config:
                    retString = KEY_OC_CONFIGURATION_OUTPUT_PARAMETER;
                    break;

                case ICOverclockTargetTypes.HardwareMonitor:
                    retString = KEY_OC_HARDWARE_MONITOR_OUTPUT_PARAMETER;
                    break;

                case ICOverclockTargetTypes.Level:
                    retString = KEY_OC_LEVEL_OUTPUT_PARAMETER;
                    break;

                case ICOverclockTargetTypes.Information:
                    retString = KEY_OC_INFORMATION_OUTPUT_PARAMETER;
                    break;

            }

            return retString;
        }

        #endregion

    }
}
