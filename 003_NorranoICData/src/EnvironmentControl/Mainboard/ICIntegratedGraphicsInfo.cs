using System;
using System.Globalization;

namespace Norrano.IC.Data.EnvironmentControl.Mainboard
{
    [Serializable]
    public class ICIntegratedGraphicsInfo : IEquatable<ICIntegratedGraphicsInfo>
    {
        /// <summary>
        /// Gets or sets the name of the integrated graphics device.
        /// <br/>
        /// 内蔵グラフィクスのデバイス名を取得、および設定する。
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the availability of the integrated graphics device.
        /// <br/>
        /// 内蔵グラフィクスのデバイスの有効性を取得、および設定する。
        /// </summary>
        public bool IsEnable
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the provider of the integrated graphics device's GPU driver.
        /// <br/>
        /// 内蔵グラフィクスのGPUドライバーのプロバイダを取得、および設定する。
        /// </summary>
        public string AdapterCompatibility
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the size of the integrated graphics device's RAM.
        /// <br/>
        /// 内蔵グラフィクスのRAMの大きさを取得、および設定する。
        /// </summary>
        public uint AdapterRam
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the DAC type of the integrated graphics device.
        /// <br/>
        /// 内蔵グラフィクスのDAC型式を取得、および設定する。
        /// </summary>
        public string AdapterDACType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date of the integrated graphics device's GPU driver.
        /// <br/>
        /// 内蔵グラフィクスのGPUドライバーのドライバー日付を取得、および設定する。
        /// </summary>
        public DateTime DriverDate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the version of the integrated graphics device's GPU driver.
        /// <br/>
        /// 内蔵グラフィクスのGPUドライバーのドライバーバーシャンを取得、および設定する。
        /// </summary>
        public string DriverVersion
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
            // A field-by-field shallow copy; any property added to the class must also be added
            // here and in Equals.
            var obj = new ICIntegratedGraphicsInfo()
            {
                Name = Name,
                IsEnable = this.IsEnable,
                AdapterCompatibility = this.AdapterCompatibility,
                AdapterRam = this.AdapterRam,
                AdapterDACType = this.AdapterDACType,
                DriverDate = this.DriverDate,
                DriverVersion = this.DriverVersion,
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
        public bool Equals(ICIntegratedGraphicsInfo other)
        {
            // A null other throws NullReferenceException on the first field access instead of
            // returning false.
            bool _Value = false;

            // Strings compare ignoring case under the invariant culture, so "Intel" and "INTEL"
            // count as equal; a null string equals only another null.
            if (string.Compare(Name, other.Name, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (IsEnable != other.IsEnable)
            {
                return _Value;
            }

            if (string.Compare(AdapterCompatibility, other.AdapterCompatibility, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (AdapterRam != other.AdapterRam)
            {
                return _Value;
            }

            if (string.Compare(AdapterDACType, other.AdapterDACType, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            // DriverDate is compared exactly, down to the tick, so two reads that differ only in
            // time of day are unequal.
            if (DriverDate != other.DriverDate)
            {
                return _Value;
            }

            if (string.Compare(DriverVersion, other.DriverVersion, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            _Value = true;
            return _Value;
        }
        #endregion Public methods
    }
}
