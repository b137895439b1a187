using System;
using System.Globalization;

namespace Norrano.IC.Data.EnvironmentControl.Mainboard
{
    /// <summary>
    /// Properties hold text as read from the device; Equals compares them all ignoring case.
    /// </summary>
    [Serializable]
    public class ICMemoryInfo : IEquatable<ICMemoryInfo>
    {
        /// <summary>
        /// Gets or sets the title of the memory.
        /// <br/>
        /// メモリーのタイトルを取得、および設定する。
        /// </summary>
        public string Title
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the size of the entire memory. Datatype: string
        /// <br/>
        /// メモリー全体のサイズを取得、および設定する。Datatype: string
        /// </summary>
        public string Capacity
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date of manufacture of the memory. Datatype: string
        /// <br/>
        /// メモリーの生産日付を取得、および設定する。Datatype: string
        /// </summary>
        public string Date
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the manufacturer of the memory.
        /// <br/>
        /// メモリーのよう製造会社を取得、および設定する。
        /// </summary>
        public string Manufacture
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the standard operation frequency of the memory's native use.
        /// <br/>
        /// メモリーのネイティブ使用の規定動作周波数を取得、および設定する。
        /// </summary>
        public string MaxFrequency
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the type of memory. Datatype: string
        /// <br/>
        /// メモリーの種類を取得、および設定する。Datatype: string
        /// </summary>
        public string Type
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the part numbers of one memory's internals.
        /// <br/>
        /// メモリー内部の製造部品番号を取得、および設定する。
        /// </summary>
        public string PartNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the serial number of the memory.
        /// <br/>
        /// メモリーの製造シリアル番号を取得、および設定する。
        /// </summary>
        public string SerialNumber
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
            // Shallow copy of the eight string properties; keep this list and Equals in step when
            // adding a property.
            var obj = new ICMemoryInfo()
            {
                Title = Title,
                Capacity = Capacity,
                Date = Date,
                Manufacture = Manufacture,
                MaxFrequency = MaxFrequency,
                Type = Type,
                PartNumber = PartNumber,
                SerialNumber = SerialNumber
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
        public bool Equals(ICMemoryInfo other)
        {
            bool _Value = false;

            // A null other throws on this first access. Each field is compared ignoring case under
            // the invariant culture, and null equals only null.
            if (string.Compare(Title, other.Title, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(Capacity, other.Capacity, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            // Date is text, so "2020-01-02" and "2020/01/02" differ even for the same day.
            if (string.Compare(Date, other.Date, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(Manufacture, other.Manufacture, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(MaxFrequency, other.MaxFrequency, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(Type, other.Type, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(PartNumber, other.PartNumber, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(SerialNumber, other.SerialNumber, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            _Value = true;
            return _Value;
        }

        #endregion  Public methods
    }
}
