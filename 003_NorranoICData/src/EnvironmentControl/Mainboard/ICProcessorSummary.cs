using System;
using System.Globalization;

namespace Norrano.IC.Data.EnvironmentControl.Mainboard
{
    /// <summary>
    /// Holds only the processor name; equality is that name compared ignoring case.
    /// </summary>
    [Serializable]
    public class ICProcessorSummary : IEquatable<ICProcessorSummary>
    {
        /// <summary>
        /// Gets or sets the name of the processor.
        /// <br/>
        /// プロセッサーの名称を取得、および設定する。
        /// </summary>
        public string Name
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
            // Copies only Name; a new property must be added here and in Equals.
            var obj = new ICProcessorSummary()
            {
                Name = Name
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
        public bool Equals(ICProcessorSummary other)
        {
            bool _Value = false;

            // A null other throws. Two summaries with null names are equal; null and "" are not.
            if (string.Compare(Name, other.Name, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            _Value = true;
            return _Value;
        }

        #endregion  Public methods
    }
}
