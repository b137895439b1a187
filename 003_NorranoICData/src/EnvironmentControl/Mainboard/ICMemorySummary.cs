using System;
using System.Globalization;

namespace Norrano.IC.Data.EnvironmentControl.Mainboard
{
    /// <summary>
    /// Memory 情報の概要
    /// </summary>
    [Serializable]
    public class ICMemorySummary : IEquatable<ICMemorySummary>
    {
        #region Constructors

        /// <summary>
        /// Defaults give an empty type with zero capacity and speed, so ToString of a fresh
        /// instance yields " 0GB".
        /// </summary>
        public ICMemorySummary()
        {
            this.MemoryType = string.Empty;
            this.Capacity = 0;
            this.Speed = 0;
        }

        #endregion Constructors

        /// <summary>
        /// Gets or sets the type of memory.
        /// <br/>
        /// メモリーの規格の種類を取得、および設定する。
        /// </summary>
        public string MemoryType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the size of the entire memory.
        /// <br/>
        /// メモリー全体のサイズを取得、および設定する。
        /// </summary>
        public ulong Capacity
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the standard operation frequency of the memory's native use.
        /// <br/>
        /// メモリーのネイティブ使用の規定動作周波数を取得、および設定する。
        /// </summary>
        public uint Speed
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
            var obj = new ICMemorySummary()
            {
                MemoryType = MemoryType,
                Capacity = Capacity,
                Speed = Speed,
            };

            return obj;
        }

        /// <summary>
        /// 一文字列に変換する
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Capacity is taken as bytes and divided down by 1024 three times, truncating:
            // 17179869184 bytes gives 16, and anything under 1073741824 gives 0.
            ulong gbCapacity = 0;
            if (Capacity > 0)
            {
                gbCapacity = Capacity / 1024 / 1024 / 1024;
            }

            var text = $"{MemoryType} {gbCapacity}GB";
            return text;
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
        public bool Equals(ICMemorySummary other)
        {
            bool _Value = false;

            // A null other throws here. MemoryType compares ignoring case; Capacity and Speed must
            // match exactly.
            if (string.Compare(MemoryType, other.MemoryType, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (Capacity != other.Capacity)
            {
                return _Value;
            }

            if (Speed != other.Speed)
            {
                return _Value;
            }

            _Value = true;
            return _Value;
        }

        #endregion
    }
}
