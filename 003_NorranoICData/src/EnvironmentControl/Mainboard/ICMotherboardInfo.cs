using System;
using System.Globalization;

namespace Norrano.IC.Data.EnvironmentControl.Mainboard
{
    [Serializable]
    public class ICMotherboardInfo : IEquatable<ICMotherboardInfo>
    {
        /// <summary>
        /// FormFactor starts at ATX, not at an unknown value, so an unset board cannot be told
        /// apart from a real ATX board.
        /// </summary>
        public ICMotherboardInfo()
        {
            Model = string.Empty;
            BiosVersion = string.Empty;
            FormFactor = ICMotherboardFormFactors.ATX;
        }

        /// <summary>
        /// Gets or sets the model of the mainboard.
        /// <br/>
        /// メインボードのモデルを取得、および設定する。
        /// </summary>
        public string Model
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the version of the mainboard's BIOS.
        /// <br/>
        /// メインボードのBIOSのバージョンを取得、および設定する。
        /// </summary>
        public string BiosVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the form factor of the mainboard.
        /// <br/>
        /// メインボードのフォームを取得、および設定する。
        /// </summary>
        public ICMotherboardFormFactors FormFactor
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
            // Copies all three properties; any new property must be added here and in Equals.
            var obj = new ICMotherboardInfo()
            {
                Model = Model,
                BiosVersion = BiosVersion,
                FormFactor = FormFactor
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
        public bool Equals(ICMotherboardInfo other)
        {
            bool _Value = false;

            // A null other throws. Model and BiosVersion compare ignoring case; FormFactor must
            // match exactly.
            if (string.Compare(Model, other.Model, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(BiosVersion, other.BiosVersion, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (FormFactor != other.FormFactor)
            {
                return _Value;
            }

            _Value = true;
            return _Value;
        }

        #endregion Public methods
    }
}
