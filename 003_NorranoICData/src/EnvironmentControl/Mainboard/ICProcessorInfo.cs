using System;
using System.Globalization;

namespace Norrano.IC.Data.EnvironmentControl.Mainboard
{
    /// <summary>
    /// プロセッサー詳細情報クラス
    /// </summary>
    [Serializable]
    public class ICProcessorInfo : IEquatable<ICProcessorInfo>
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

        /// <summary>
        /// Gets or sets the version information of the processor.
        /// <br/>
        /// プロセッサーのバージョン情報を取得、および設定する。
        /// </summary>
        public string CodeName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the TDP of the processor.
        /// <br/>
        /// プロセッサーのTDPを取得、および設定する。
        /// </summary>
        public string TDP
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the socket of the processor.
        /// <br/>
        /// プロセッサーのソケットを取得、および設定する。
        /// </summary>
        public string Socket
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the fabrication technology of the processor.
        /// <br/>
        /// プロセッサーの製造プロセスの制御技術を取得、および設定する。
        /// </summary>
        public string Technology
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the core voltage of the processor.
        /// <br/>
        /// プロセッサーのコアの電圧を取得、および設定する。
        /// </summary>
        public string CoreVoltage
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the processor's technology standard. Datatype: string
        /// <br/>
        /// プロセッサーの技術仕様の名称を取得、および設定する。Datatype: string
        /// </summary>
        public string Specification
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the master number of the processor. Datatype: string
        /// <br/>
        /// プロセッサーのマスター番号を取得、および設定する。Datatype: string
        /// </summary>
        public string Family
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the technical details of the processor. Datatype: string
        /// <br/>
        /// プロセッサーの技術詳細情報を取得、および設定する。Datatype: string
        /// </summary>
        public string Model
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the stepping of the processor. Datatype: string
        /// <br/>
        /// プロセッサーのステッピングを取得、および設定する。Datatype: string
        /// </summary>
        public string Stepping
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the extended master number of the processor. Datatype: string
        /// <br/>
        /// プロセッサーの拡張マスター番号を取得、および設定する。Datatype: string
        /// </summary>
        public string ExtFamily
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the extended technical details of the processor. Datatype: string
        /// <br/>
        /// プロセッサーの拡張技術詳細情報を取得、および設定する。Datatype: string
        /// </summary>
        public string ExtModel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the revision version of the processor.
        /// <br/>
        /// プロセッサーの最新のバージョンを取得、および設定する。
        /// </summary>
        public string Revision
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the instruction that the the processor can run.
        /// <br/>
        /// プロセッサーで実行可能な命令セット。
        /// </summary>
        public string Instrcutions
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the L1 data cache of the processor.
        /// <br/>
        /// プロセッサーのL1データーキャッシュを取得、および設定する。
        /// </summary>
        public string L1DataCache
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the L1 instruction cache of the processor.
        /// <br/>
        /// プロセッサーのL1命令キャッシュを取得、および設定する。
        /// </summary>
        public string L1Trace
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the L2 cache of the processor.
        /// <br/>
        /// プロセッサーのL2キャッシュを取得、および設定する。
        /// </summary>
        public string L2Cache
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the L3 cache of the processor.
        /// <br/>
        /// プロセッサーのL3キャッシュを取得、および設定する。
        /// </summary>
        public string L3Cache
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the core count of the processor.
        /// <br/>
        /// プロセッサーのコア数を取得、および設定する。
        /// </summary>
        public int CoreCount
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the thread count of the processor.
        /// <br/>
        /// プロセッサーのスレッド数を取得、および設定する。
        /// </summary>
        public int ThreadCount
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
            // Shallow copy of all twenty properties; a property left out here would silently reset
            // on clone, so keep this list and Equals in step.
            var obj = new ICProcessorInfo()
            {
                Name = Name,
                CodeName = CodeName,
                TDP = TDP,
                Socket = Socket,
                Technology = Technology,
                CoreVoltage = CoreVoltage,
                Specification = Specification,
                Family = Family,
                Model = Model,
                Stepping = Stepping,
                ExtFamily = ExtFamily,
                ExtModel = ExtModel,
                Revision = Revision,
                Instrcutions = Instrcutions,
                L1DataCache = L1DataCache,
                L1Trace = L1Trace,
                L2Cache = L2Cache,
                L3Cache = L3Cache,
                CoreCount = CoreCount,
                ThreadCount = ThreadCount,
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
        public bool Equals(ICProcessorInfo other)
        {
            bool _Value = false;

            // A null other throws on this access. Strings compare ignoring case under the
            // invariant culture, so "SSE4.2" equals "sse4.2"; null equals only null.
            if (string.Compare(Name, other.Name, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(CodeName, other.CodeName, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(TDP, other.TDP, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(Socket, other.Socket, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(Technology, other.Technology, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(CoreVoltage, other.CoreVoltage, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(Specification, other.Specification, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(Family, other.Family, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(Model, other.Model, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(Stepping, other.Stepping, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(ExtFamily, other.ExtFamily, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(ExtModel, other.ExtModel, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(Revision, other.Revision, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            // Instrcutions is the property name as declared; renaming it changes the serialized
            // member name of this [Serializable] type.
            if (string.Compare(Instrcutions, other.Instrcutions, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(L1DataCache, other.L1DataCache, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(L1Trace, other.L1Trace, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(L2Cache, other.L2Cache, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            if (string.Compare(L3Cache, other.L3Cache, true, CultureInfo.InvariantCulture) != 0)
            {
                return _Value;
            }

            // The counts are compared last and exactly; a string mismatch above returns before
            // they are checked.
            if (CoreCount != other.CoreCount)
            {
                return _Value;
            }

            if (ThreadCount != other.ThreadCount)
            {
                return _Value;
            }

            _Value = true;
            return _Value;
        }
        #endregion Public methods
    }
}
