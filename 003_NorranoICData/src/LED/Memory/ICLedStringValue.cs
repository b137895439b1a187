/*
 * Builds and reads string-to-string parameter dictionaries whose key names are held in public
 * static fields. Input goes in through AddInputParameter, either under the general arguments key
 * or under a key chosen by target type through ToInputParameterString, and comes out through the
 * ExtractInputParameterToString overloads. On the output side, ParseOutputParameter finds which
 * known output key a dictionary holds, and ExtractOutputParameterToString, using
 * ToOutputParameterString, returns the value stored under that type's key. The readers return an
 * empty string or Unknown when the dictionary has no entries or lacks the key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Norrano.IC.Data.LED.Memory
{
    /// <summary>
    /// Memory 控制所使用的字串常數。傳遞或回送資訊時若包含字串值的選項，一律使用在此定義的字串常數而不使用直接輸入字串的方式。
    /// </summary>
    public static class ICLedStringValue
    {
        /// <summary>
        /// 與控制管理器關聯的裝置說明文字。
        /// </summary>
        public static string TXT_DEVICE_DESCRIPTION = "Cap_MemoryControl";

        /// <summary>
        /// 一般使用的輸入參數名稱，型態為 <see cref="String"/>。<br/>
        /// 字串內容與 <see cref="ICLedMemoryTargetTypes"/> 列舉值相對應。
        /// </summary>
        public static string KEY_IN_FIRST_ARGUMENTS = "MemoryArguments";

        /// <summary>
        /// KEY_MEM_CONFIGURATION_INPUT_PARAMETER
        /// </summary>
        public static string KEY_MEM_CONFIGURATION_INPUT_PARAMETER = "MemoryConfig@IN";

        /// <summary>
        /// KEY_MEM_CONFIGURATION_OUTPUT_PARAMETER
        /// </summary>
        public static string KEY_MEM_CONFIGURATION_OUTPUT_PARAMETER = "MemoryConfig@OUT";

        /// <summary>
        /// KEY_MEM_INFORMATION_OUTPUT_PARAMETER
        /// </summary>
        public static string KEY_MEM_INFORMATION_OUTPUT_PARAMETER = "MemoryInformation@OUT";

        #region Public methods

        /// <summary>
        /// 加入一般傳遞資訊到字典放置
        /// </summary>
        /// <param name="sourceText"></param>
        /// <param name="destinationDictionary"></param>
        public static void AddInputParameter(string sourceText, ref Dictionary<string, string> destinationDictionary)
        {
            // The TryGetValue check picks between overwrite and Add, so calling this twice
            // replaces the first value instead of raising the ArgumentException that a second Add
            // would throw.
            string _Key = string.Empty;
            _Key = KEY_IN_FIRST_ARGUMENTS;
            string _Buffer = string.Empty;
            // destinationDictionary must not be null; the change is made in place on the caller's
            // dictionary object.
            if (destinationDictionary.TryGetValue(_Key, out _Buffer))
            {
                // Over Write
                destinationDictionary[_Key] = sourceText;
            }
            else
            {
                // Add New
                destinationDictionary.Add(_Key, sourceText);
            }
        }

        /// <summary>
        /// 加入一般傳遞資訊到字典放置
        /// </summary>
        /// <param name="sourceControlType"></param>
        /// <param name="sourceText"></param>
        /// <param name="destinationDictionary"></param>
        public static void AddInputParameter(ICLedMemoryTargetTypes sourceControlType, string sourceText, ref Dictionary<string, string> destinationDictionary)
        {
            string _Key = string.Empty;
            _Key = KEY_IN_FIRST_ARGUMENTS;
            string _Buffer = string.Empty;

            // Only MemoryConfig maps to a key, so for MemoryInformation, Unknown or any other type
            // the call returns without touching the dictionary and sourceText is discarded.
            _Key = ToInputParameterString(sourceControlType);
            if (string.IsNullOrEmpty(_Key) || string.IsNullOrWhiteSpace(_Key))
            {
                return;
            }

            // The same overwrite-or-add step as the single-argument overload, but under
            // KEY_MEM_CONFIGURATION_INPUT_PARAMETER, which the obsolete
            // ExtractInputParameterToString overload reads back.
            if (destinationDictionary.TryGetValue(_Key, out _Buffer))
            {
                // Over Write
                destinationDictionary[_Key] = sourceText;
            }
            else
            {
                // Add New
                destinationDictionary.Add(_Key, sourceText);
            }
        }

        /// <summary>
        /// 取得一般傳遞資訊
        /// </summary>
        /// <param name="sourceDictionary"></param>
        /// <returns></returns>
        public static string ExtractInputParameterToString(Dictionary<string, string> sourceDictionary)
        {
            /* 
             * 取得通知後會回傳所點選的資訊。
             * 範例： { MemoryArguments, "MemoryControlDeviceInformation" }
             * sourceDictionary－傳入的參數列表包含全部的值。
             */
            string _Value = string.Empty;
            string _Buffer = string.Empty;
            // An empty dictionary short-circuits to an empty string, and a missing key gives the
            // same result, so an empty return does not show whether the key was present with an
            // empty value.
            if (sourceDictionary.Count == 0)
            {
                return _Value;
            }
            if (sourceDictionary.TryGetValue(KEY_IN_FIRST_ARGUMENTS, out _Buffer) == false)
            {
                return _Value;
            }

            // A stored null value is returned as null, not converted to empty.
            _Value = _Buffer;
            return _Value;
        }

        /// <summary>
        /// 從傳入的資訊取出如何讀取対象的種類 <br/>
        /// 回送の内容書式
        /// </summary>
        /// <param name="targetType"></param>
        /// <param name="sourceDictionary"></param>
        /// <returns></returns>
        [System.Obsolete]
        public static string ExtractInputParameterToString(ICLedMemoryTargetTypes targetType, Dictionary<string, string> sourceDictionary)
        {
            /* 
             * 取得通知後會回傳所點選的資訊。
             * targetType－対象の得る方針定義
             * sourceDictionary－傳入の參數列表包含全部的值。
             */
            string _Value = string.Empty;
            string _Buffer = string.Empty;
            if (sourceDictionary.Count == 0)
            {
                return _Value;
            }
            // Only MemoryConfig is read here, from KEY_MEM_CONFIGURATION_INPUT_PARAMETER; every
            // other target type returns an empty string, and the general KEY_IN_FIRST_ARGUMENTS
            // entry is never consulted.
            if (targetType == ICLedMemoryTargetTypes.MemoryConfig)
            {
                if (sourceDictionary.TryGetValue(KEY_MEM_CONFIGURATION_INPUT_PARAMETER, out _Buffer))
                {
                    _Value = _Buffer;
                }
            }
            return _Value;
        }

        /// <summary>
        /// 對応する入力パラメーターの名称を取得する
        /// </summary>
        /// <param name="targetType">入力パラメーターの種類</param>
        /// <returns>入力パラメーターの名称</returns>
        public static string ToInputParameterString(ICLedMemoryTargetTypes targetType)
        {
            string _Value = string.Empty;
            // MemoryConfig is the only target type with an input key; every other type maps to an
            // empty string.
            if (targetType == ICLedMemoryTargetTypes.MemoryConfig)
            {
                _Value = KEY_MEM_CONFIGURATION_INPUT_PARAMETER;
            }
            return _Value;
        }

        /// <summary>
        /// 解析回传参数
        /// </summary>
        /// <param name="destinationDictionary"></param>
        /// <returns></returns>
        public static ICLedMemoryTargetTypes ParseOutputParameter(Dictionary<string, string> destinationDictionary)
        {
            // Unknown is returned for an empty dictionary or when no key matches either output
            // name.
            ICLedMemoryTargetTypes _Value = ICLedMemoryTargetTypes.Unknown;

            var _Keys = destinationDictionary.Keys;
            if (_Keys.Count == 0)
            {
                return _Value;
            }

            foreach (string _Key in _Keys)
            {
                // Key names match here ignoring case under the invariant culture, while
                // ExtractOutputParameterToString looks keys up through the dictionary's own
                // comparer, which for a default Dictionary is case-sensitive.
                if (string.Compare(_Key, KEY_MEM_INFORMATION_OUTPUT_PARAMETER, true, CultureInfo.InvariantCulture) == 0)
                {
                    _Value = ICLedMemoryTargetTypes.MemoryInformation;
                }
                else if (string.Compare(_Key, KEY_MEM_CONFIGURATION_OUTPUT_PARAMETER, true, CultureInfo.InvariantCulture) == 0)
                {
                    _Value = ICLedMemoryTargetTypes.MemoryConfig;
                }

                // The loop stops at the first recognised key, so when both output keys are present
                // the result depends on the dictionary's enumeration order.
                if (_Value != ICLedMemoryTargetTypes.Unknown)
                {
                    break;
                }
            }

            return _Value;
        }

        /// <summary>
        /// 從傳入的資訊取出如何讀取対象的種類 <br/>
        /// 回送の内容書式
        /// </summary>
        /// <param name="sourceControlType">分別類型界限設定的定義</param>
        /// <param name="sourceDictionary"></param>
        /// <returns></returns>
        public static string ExtractOutputParameterToString(ICLedMemoryTargetTypes sourceControlType, Dictionary<string, string> sourceDictionary)
        {
            /*
             * 取得通知後會回傳所點選的資訊。
             * sourceControlType－対象の得る方針定義
             * sourceDictionary－傳入の參數列表包含全部的值。
             */
            string _Value = string.Empty;
            string _Buffer = string.Empty;
            string _Key = string.Empty;
            if (sourceDictionary.Count == 0)
            {
                return _Value;
            }
            // Unknown returns early; other types without an output key are caught by the empty-key
            // check that follows.
            if (sourceControlType == ICLedMemoryTargetTypes.Unknown)
            {
                return _Value;
            }
            // A type returned by ParseOutputParameter names a key present in the dictionary up to
            // letter case, so the two calls can be chained, though TryGetValue still needs the
            // key's exact case under a default comparer.
            _Key = ToOutputParameterString(sourceControlType);
            if (string.IsNullOrEmpty(_Key) || string.IsNullOrWhiteSpace(_Key))
            {
                return _Value;
            }
            if (sourceDictionary.TryGetValue(_Key, out _Buffer) == false)
            {
                return _Value;
            }

            // As with the input reader, a stored null value passes through as null.
            _Value = _Buffer;
            return _Value;
        }

        /// <summary>
        /// 対応する出力パラメータの名称を取得する。
        /// </summary>
        /// <param name="targetType">出力パラメータの種類</param>
        /// <returns>出力パラメータの名称</returns>
        public static string ToOutputParameterString(ICLedMemoryTargetTypes targetType)
        {
            string _Value = string.Empty;
            // MemoryInformation and MemoryConfig each map to their own output key; Unknown and any
            // other value give an empty string.
            if (targetType == ICLedMemoryTargetTypes.MemoryInformation)
            {
                _Value = KEY_MEM_INFORMATION_OUTPUT_PARAMETER;
            }
            else if (targetType == ICLedMemoryTargetTypes.MemoryConfig)
            {
                _Value = KEY_MEM_CONFIGURATION_OUTPUT_PARAMETER;
            }
            return _Value;
        }

        #endregion Public methods
    }
}
