using System;
using System.Globalization;

namespace Norrano.IC.Data.EnvironmentControl.HardwareMonitor
{
    [Serializable]
    public class ICHardwareMonitoredData : IEquatable<ICHardwareMonitoredData>
    {
        #region Constructors

        public ICHardwareMonitoredData()
        {
            Type = ICHardwareMonitorSensorTypes.None;
            Title = string.Empty;
            DeviceUUID = 0;
            Value = 0;
            Unit = string.Empty;
            // DetectionTime takes the local clock at construction, so two fresh instances are
            // rarely equal under Equals.
            DetectionTime = DateTime.Now;

            DisplayItem = true; // Default
        }

        #endregion Constructors

        /// <summary>
        /// Gets or sets the sensor type of hardware monitor.
        /// <br/>
        /// ハードウェアモニターのセンサータイプを取得、および設定する。
        /// </summary>
        public ICHardwareMonitorSensorTypes Type
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the title of the item associated with the hardware monitor.
        /// <br/>
        /// ハードウェアモニターに関連するセンサーの項目のタイトルを取得、および設定する。
        /// </summary>
        public string Title
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the number of the sensor.
        /// <br/>
        /// センサーの番号を取得、および設定する。
        /// </summary>
        public UInt16 DeviceUUID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the sensor’s register value.
        /// <br/>
        /// センサーの登録値を取得、および設定する。
        /// </summary>
        public float Value
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the unit of register value for the sensor.
        /// <br/>
        /// センサー登録値の単位を取得、および設定する。
        /// </summary>
        public string Unit
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the detection time of the sensor.
        /// <br/>
        /// センサーの検出時刻を取得、および設定する。 
        /// </summary>
        public DateTime DetectionTime
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to display the item.
        /// <br/>
        /// 項目の表示の有無を取得、および設定する。
        /// </summary>
        /// <remarks>値 true は表示を意味する。値 false はそれ以外を意味する。</remarks>
        public bool DisplayItem
        {
            get;
            set;
        }

        #region Public methods
        /// <summary>
        /// Create a new object that is a copy of the current instance.
        /// <br/>
        /// カレントインスタンスのコピーである新しいオブジェクトを作成する。
        /// </summary>
        /// <returns>A new object that is a copy of this instance.
        /// <br/>
        /// カレントインスタンスのコピーである新しいオブジェクト。</returns>
        public object Clone()
        {
            // The object initializer first runs the constructor, which reads DateTime.Now, then
            // replaces DetectionTime with the source's value.
            var obj = new ICHardwareMonitoredData()
            {
                Type = Type,
                Title = Title,
                DeviceUUID = DeviceUUID,
                Value = Value,
                Unit = Unit,
                DetectionTime = DetectionTime,
                DisplayItem = DisplayItem,
            };

            return obj;
        }

        /// <summary>
        /// Indicates whether the current instance is equal to another instance.
        /// <br/>
        /// 現在のオブジェクトが同じ型の他のオブジェクトと等しいかどうかを判定する。
        /// </summary>
        /// <param name="other">An instance to compare with this one.
        /// <br/>
        /// このオブジェクトと比較するオブジェクト。</param>
        /// <returns><see langword="true"/> if the current instance is logically the same as the previous instance; otherwise, <see langword="false"/>.
        ///<br/>
        /// カレントインスタンスの論理状態は、以前のインスタンスでも同じ場合<see langword="true"/>。異なる場合<see langword="false"/>。</returns>
        public bool Equals(ICHardwareMonitoredData other)
        {
            // A null other throws on the first field access instead of returning false.
            bool _Value = false;

            if (Type != other.Type)
            {
                return _Value;
            }

            if (string.Compare(Title, other.Title, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (DeviceUUID != other.DeviceUUID)
            {
                return _Value;
            }

            // Value uses exact float equality, so readings that differ only by rounding compare
            // unequal, and NaN never equals itself.
            if (Value != other.Value)
            {
                return _Value;
            }

            if (string.Compare(Unit, other.Unit, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            // DateTime.Equals compares ticks only and ignores Kind, so a local time and a UTC time
            // with the same ticks count as equal.
            if (!DetectionTime.Equals(other.DetectionTime))
            {
                return _Value;
            }

            if (DisplayItem != other.DisplayItem)
            {
                return _Value;
            }

            _Value = true;
            return _Value;
        }
        #endregion Public methods
    }
}
