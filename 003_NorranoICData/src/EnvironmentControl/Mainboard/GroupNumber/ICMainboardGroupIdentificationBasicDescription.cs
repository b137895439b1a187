using System;

namespace Norrano.IC.Data.EnvironmentControl.Mainboard.GroupNumber
{
    [Serializable]
    public class ICMainboardGroupIdentificationBasicDescription : IEquatable<ICMainboardGroupIdentificationBasicDescription>
    {
        /// <summary>
        /// グループ番号保存
        /// </summary>
        private UInt64 m_groupNumber;

        /// <summary>
        /// Group number 0 has a zero platform field, so every derived count starts at 0.
        /// </summary>
        public ICMainboardGroupIdentificationBasicDescription() : this(0)
        {

        }

        public ICMainboardGroupIdentificationBasicDescription(UInt64 newGroupNumber)
        {
            // Goes through the setter so the derived fields are decoded at construction.
            this.GroupNumber = newGroupNumber;
        }

        public UInt64 GroupNumber
        {
            get { return m_groupNumber; }
            set
            {
                m_groupNumber = value;
                // Every set of GroupNumber overwrites all five derived properties; setting them by
                // hand and then GroupNumber loses the manual values.
                this.UpdateMemberVariableByGroupNumber(m_groupNumber);
            }
        }

        /// <summary>
        /// 機種の認識番号
        /// </summary>
        public int PlatformNumber
        {
            get;
            set;
        }

        /// <summary>
        /// 特例措置の認識番号
        /// </summary>
        public int SpecialCaseNumber
        {
            get;
            set;
        }

        /// <summary>
        /// ファンリソース（コントロール可能ファン総数値）
        /// </summary>
        public int FanControlCount
        {
            get;
            set;
        }   

        /// <summary>
        /// 監視温度リソース総数値
        /// </summary>
        public int TemperatureInputCount
        {
            get;
            set;
        }

        /// <summary>
        /// 監視電圧リソース総数値
        /// </summary>
        public int VoltageInputCount
        {
            get;
            set;
        }

        /// <summary>
        /// オブジェクトコピー
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            // GroupNumber is set first and decodes its fields, then the copied values overwrite
            // them, so the clone keeps manual values that differ from the decoded ones.
            return new ICMainboardGroupIdentificationBasicDescription()
            {
                GroupNumber = this.GroupNumber,
                PlatformNumber = this.PlatformNumber,
                SpecialCaseNumber = this.SpecialCaseNumber,
                FanControlCount = this.FanControlCount,
                TemperatureInputCount = this.TemperatureInputCount,
                VoltageInputCount = this.VoltageInputCount
            };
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
        public bool Equals(ICMainboardGroupIdentificationBasicDescription other)
        {
            bool _Value = false;
            if (GroupNumber != other.GroupNumber)
            {
                return _Value;
            }
            if (PlatformNumber != other.PlatformNumber)
            {
                return _Value;
            }
            if (SpecialCaseNumber != other.SpecialCaseNumber)
            {
                return _Value;
            }
            if (FanControlCount != other.FanControlCount)
            {
                return _Value;
            }
            if (TemperatureInputCount != other.TemperatureInputCount)
            {
                return _Value;
            }
            if (VoltageInputCount != other.VoltageInputCount)
            {
                return _Value;
            }
            _Value = true;
            return _Value;
        }

        /// <summary>
        /// 各メンバー変数をグループ番号に応じて設定する
        /// </summary>
        /// <param name="newGroupNumber"></param>
        private void UpdateMemberVariableByGroupNumber(UInt64 newGroupNumber)
        {
            // Only the low 32 bits of the group number are decoded; the high 32 bits are dropped.
            var _GroupNumberLow32 = unchecked((UInt32)newGroupNumber);
            UInt32 _Buffer = 0;

            /*
            * 機種の認識番号のチェック
            * 5不位目～8位目：機種の認識番号
            */
            _Buffer = _GroupNumberLow32 >> 28 & 0b1111;
            // A zero platform number marks the rest as unset, so all counts are cleared even when
            // lower bits are nonzero.
            if (_Buffer == 0)
            {
                // 未設定
                this.PlatformNumber = 0;


                /*
                 * （機種の認識番号が未設定の場合）全て初期化して0に設定する
                 * 9不位目 : 特例措置の認識番号
                 * 17不位目～21位目 : ファンリソース（コントロール可能ファン総数値）
                 * 25不位目～29位目 : 監視温度リソース総数値
                 * 32不位目 : 監視電圧リソース総数値
                 */
                this.SpecialCaseNumber = 0;
                this.FanControlCount = 0;
                this.TemperatureInputCount = 0;
                this.VoltageInputCount = 0;
                return;
            }
            // 機種の認識番号
            this.PlatformNumber = Convert.ToInt32(_Buffer);

            /* 
             * 特例措置の認識番号
             * 9不位目 : 特例措置の認識番号
             */
            _Buffer = _GroupNumberLow32 >> 24 & 0b1111;
            this.SpecialCaseNumber = Convert.ToInt32(_Buffer);

            /*
             * ファンリソース（コントロール可能ファン総数値）
             * 17不位目～21位目 : ファンリソース（コントロール可能ファン総数値）
             */
            _Buffer = _GroupNumberLow32 >> 16 & 0b11111;
            this.FanControlCount = Convert.ToInt32(_Buffer);

            /*
             * 監視温度リソース総数値
             * 25不位目～29位目 : 監視温度リソース総数値
             */
            _Buffer = _GroupNumberLow32 >> 8 & 0b11111;
            this.TemperatureInputCount = Convert.ToInt32(_Buffer);

            /*
             * 監視電圧リソース総数値
             * 32不位目 : 監視電圧リソース総数値
             */
            _Buffer = _GroupNumberLow32 & 0b11111;
            this.VoltageInputCount = Convert.ToInt32(_Buffer);
        }
    }
}
