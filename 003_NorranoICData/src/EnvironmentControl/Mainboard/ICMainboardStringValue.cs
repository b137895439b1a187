/*
 * Maps between ICHardwareMonitorSensorTypes values and text keys held in public static string
 * fields, alongside other key strings. To turns a key string back into a sensor type and ToString
 * turns a sensor type into its key string, both reading the fields' current values.
 * NumericalTextTo instead parses an unsigned integer in text form and casts it. The mappings
 * differ at the edges: unmatched text becomes All in To, while None and values without a case
 * become an empty string in ToString.
 */
using System;

using Norrano.IC.Data.EnvironmentControl.HardwareMonitor;

namespace Norrano.IC.Data.EnvironmentControl.Mainboard
{
    /// <summary>
    /// Mainboard 制御にて使用されている定数を定義を行う。
    /// </summary>
    public static class ICMainboardStringValue
    {
        /// <summary>
        /// 制御マネージャーに対して関連付けられているデバイスの説明
        /// </summary>
        public static string TXT_DEVICE_DESCRIPTION = "Cap_SystemIno";

        #region HWM SensorTypes

        /// <summary>
        /// HWM センサータイプのキー
        /// </summary>
        public static string KEY_HWM_SENSOR_TYPE_SELECTION = "SystemInfoTypeSelection";

        /// <summary>
        /// HWM センサータイプ → All のキー
        /// </summary>
        public static string VALUE_HWM_SENSOR_TYPE_ALL = "SystemInfoTypeAll";

        /// <summary>
        /// HWM センサータイプ → Voltage のキー
        /// </summary>
        public static string VALUE_HWM_SENSOR_TYPE_VOLTAGE = "SystemInfoTypeMotherboard";

        /// <summary>
        /// HWM センサータイプ → Frequency のキー
        /// </summary>
        public static string VALUE_HWM_SENSOR_TYPE_FREQUENCY = "HWMSensorTypeFrequency";

        /// <summary>
        /// HWM センサータイプ → Temperature のキー
        /// </summary>
        public static string VALUE_HWM_SENSOR_TYPE_TEMPERATURE = "SystemInfoTypeCPU";

        /// <summary>
        /// HWM センサータイプ → Fan のキー
        /// </summary>
        public static string VALUE_HWM_SENSOR_TYPE_FAN = "HWMSensorTypeFan";

        /// <summary>
        /// HWM センサータイプ → Control のキー
        /// </summary>
        public static string VALUE_HWM_SENSOR_TYPE_CONTROL = "HWMSensorTypeControl";

        /// <summary>
        /// HWM センサータイプ → Power のキー
        /// </summary>
        public static string VALUE_HWM_SENSOR_TYPE_POWER = "HWMSensorTypePower";

        /// <summary>
        /// HWM センサータイプ → Current のキー
        /// </summary>
        public static string VALUE_HWM_SENSOR_TYPE_CURRENT = "HWMSensorTypeCurrent";

        /// <summary>
        /// HWM センサータイプ → Flow のキー
        /// </summary>
        public static string VALUE_HWM_SENSOR_TYPE_FLOW = "HWMSensorTypeFlow";

        /// <summary>
        /// HWM センサータイプ → Sound のキー
        /// </summary>
        public static string VALUE_HWM_SENSOR_TYPE_SOUND = "HWMSensorTypeSound";

        #endregion HWM SensorTypes

        #region For Common I/O Parameter

        /// <summary>
        /// ビットマスク文字列のキー
        /// <br/>
        /// ICHardwareMonitorSensorTypes を使用する。
        /// </summary>
        public static string KEY_HWM_SENSOR_TYPE_SELECTION_MASK = "HWMSensorTypeSelectionMask";

        /// <summary>
        /// センサー情報ICHardwareMonitoredData辞書保存のキー
        /// </summary>
        public static string KEY_HWM_SENSOR_DATAS = "HWMSensorDatas";

        #endregion For Common I/O Parameter

        #region public methods

        /// <summary>
        /// 文字列から ICHardwareMonitorSensorTypes に変換する
        /// </summary>
        /// <param name="controlTypeSelection"></param>
        /// <returns></returns>
        public static ICHardwareMonitorSensorTypes To(string controlTypeSelection)
        {
            // All is the fallback: null, empty, whitespace-only and any string that matches none
            // of the keys below return All.
            ICHardwareMonitorSensorTypes _Value = ICHardwareMonitorSensorTypes.All;
            // StringComparison.InvariantCulture compares case-sensitively, so a key that differs
            // only in letter case falls through to All.
            StringComparison cs = StringComparison.InvariantCulture;

            // Because the default is All, ToString(None) yields an empty string and To of that
            // empty string yields All, so None does not survive a round trip through text.
            if (string.IsNullOrEmpty(controlTypeSelection) || string.IsNullOrWhiteSpace(controlTypeSelection))
            {
                // NULL or Empty
                return _Value;

            }
            // 項目
            if (string.Compare(controlTypeSelection, VALUE_HWM_SENSOR_TYPE_VOLTAGE, cs) == 0)
            {
                // 電圧
                _Value = ICHardwareMonitorSensorTypes.Voltage;
            }
            else if (string.Compare(controlTypeSelection, VALUE_HWM_SENSOR_TYPE_FREQUENCY, cs) == 0)
            {
                // 周波数有係数
                _Value = ICHardwareMonitorSensorTypes.Frequency;
            }
            else if (string.Compare(controlTypeSelection, VALUE_HWM_SENSOR_TYPE_TEMPERATURE, cs) == 0)
            {
                // 温度
                _Value = ICHardwareMonitorSensorTypes.Temperature;
            }
            else if (string.Compare(controlTypeSelection, VALUE_HWM_SENSOR_TYPE_FAN, cs) == 0)
            {
                // ファンスピード
                _Value = ICHardwareMonitorSensorTypes.Fan;
            }
            else if (string.Compare(controlTypeSelection, VALUE_HWM_SENSOR_TYPE_CONTROL, cs) == 0)
            {
                // コントロール
                _Value = ICHardwareMonitorSensorTypes.Control;
            }
            else if (string.Compare(controlTypeSelection, VALUE_HWM_SENSOR_TYPE_POWER, cs) == 0)
            {
                // パワー
                _Value = ICHardwareMonitorSensorTypes.Power;
            }
            else if (string.Compare(controlTypeSelection, VALUE_HWM_SENSOR_TYPE_CURRENT, cs) == 0)
            {
                // 電流
                _Value = ICHardwareMonitorSensorTypes.Current;
            }
            else if (string.Compare(controlTypeSelection, VALUE_HWM_SENSOR_TYPE_FLOW, cs) == 0)
            {
                // 流量
                _Value = ICHardwareMonitorSensorTypes.Flow;
            }
            else if (string.Compare(controlTypeSelection, VALUE_HWM_SENSOR_TYPE_SOUND, cs) == 0)
            {
                // 騒音
                _Value = ICHardwareMonitorSensorTypes.Sound;
            }

            // Each comparison reads the public static field at call time, so reassigning a field
            // changes which text To accepts; if two fields held equal text, the earlier else-if
            // branch would decide the result.
            return _Value;
        }

        /// <summary>
        /// 数値で表記された文字列を ICHardwareMonitorSensorTypes に変換する
        /// </summary>
        /// <param name="controlTypeSelection"></param>
        /// <returns></returns>
        public static ICHardwareMonitorSensorTypes NumericalTextTo(string controlTypeSelection)
        {
            // None is the failure result here, unlike To, which falls back to All.
            ICHardwareMonitorSensorTypes _Value = ICHardwareMonitorSensorTypes.None;

            // Parse
            uint _Number = 0;
            // uint.TryParse uses the current culture and integer number style; null, empty,
            // non-numeric text, negative numbers such as -1, fractions and values above
            // uint.MaxValue all fail and return None.
            if (!uint.TryParse(controlTypeSelection, out _Number))
            {
                return _Value;
            }

            // 変換
            _Value = (ICHardwareMonitorSensorTypes)_Number;
            // The cast is not checked against the enum's named members, so a number with no named
            // member is returned as that raw value rather than as None.
            return _Value;
        }

        /// <summary>
        /// センサータイプを文字列に変換する
        /// </summary>
        /// <param name="controlTypeSelection"></param>
        /// <returns></returns>
        public static string ToString(ICHardwareMonitorSensorTypes controlTypeSelection)
        {
            // The empty string is the result for None and for any value not listed in the switch,
            // such as an undefined number produced by NumericalTextTo.
            string _Value = string.Empty;

            if (controlTypeSelection == ICHardwareMonitorSensorTypes.None)
            {
                return _Value;
            }

            // Each named type returns the current text of its own field, so the result is exactly
            // what To compares against for that same type.
            switch (controlTypeSelection)
            {
                case ICHardwareMonitorSensorTypes.Voltage:
                    // 電圧
                    _Value = VALUE_HWM_SENSOR_TYPE_VOLTAGE;
                    break;

                case ICHardwareMonitorSensorTypes.Frequency:
                    // 周波数有係数
                    _Value = VALUE_HWM_SENSOR_TYPE_FREQUENCY;
                    break;

                case ICHardwareMonitorSensorTypes.Temperature:
                    // 温度
                    _Value = VALUE_HWM_SENSOR_TYPE_TEMPERATURE;
                    break;

                case ICHardwareMonitorSensorTypes.Fan:
                    // ファンスピード
                    _Value = VALUE_HWM_SENSOR_TYPE_FAN;
                    break;

                case ICHardwareMonitorSensorTypes.Control:
                    // コントロール
                    _Value = VALUE_HWM_SENSOR_TYPE_CONTROL;
                    break;

                case ICHardwareMonitorSensorTypes.Power:
                    // パワー
                    _Value = VALUE_HWM_SENSOR_TYPE_POWER;
                    break;

                case ICHardwareMonitorSensorTypes.Current:
                    // 電流
                    _Value = VALUE_HWM_SENSOR_TYPE_CURRENT;
                    break;

                case ICHardwareMonitorSensorTypes.Flow:
                    // 流量
                    _Value = VALUE_HWM_SENSOR_TYPE_FLOW;
                    break;

                case ICHardwareMonitorSensorTypes.Sound:
                    // 騒音
                    _Value = VALUE_HWM_SENSOR_TYPE_SOUND;
                    break;

                // All maps to VALUE_HWM_SENSOR_TYPE_ALL; To has no branch for that text but still
                // returns All for it through its default.
                case ICHardwareMonitorSensorTypes.All:
                    // 全て
                    _Value = VALUE_HWM_SENSOR_TYPE_ALL;
                    break;

                // Any value without a case of its own leaves the result as the empty string, so
                // callers cannot tell it apart from None.
                default:
                    break;
            }

            return _Value;
        }

        #endregion public methods
    }
}
