/*
 * Carries the arguments for an LED memory request, made of a function selector and an ordered list
 * of ICLedConfig entries, plus a memory-information object holding a list of integer LED counts.
 * Both classes copy deeply: ICLedInputArgs clones every config and ICLedMemoryInfo copies its
 * integer list, so a clone never shares a list with its source. Equality is order-sensitive in
 * both, comparing lists element by element.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norrano.IC.Data.LED
{
    [Serializable]
    public class ICLedInputArgs : IEquatable<ICLedInputArgs>
    {
        /// <summary>
        /// A new instance selects MemoryInformation and starts with an empty, non-null parameter
        /// list.
        /// </summary>
        public ICLedInputArgs()
        {
            FunctionSelection = ICLedMemoryTargetTypes.MemoryInformation;
            Parameters = new List<ICLedConfig>();
        }

        #region [ Properties ]

        public ICLedMemoryTargetTypes FunctionSelection { get; set; }

        public List<ICLedConfig> Parameters { get; set; }

        #endregion [ Properties ]

        #region [ Methods ]

        #region [ Virtual Methods ]

        public virtual object Clone()
        {
            ICLedInputArgs retClone = new ICLedInputArgs();

            retClone.FunctionSelection = this.FunctionSelection;

            foreach (var item in this.Parameters)
                retClone.Parameters.Add((ICLedConfig)item.Clone());

            return retClone;
        }

        #endregion [ Virtual Methods ]

        #region [ Interface Implements ]

        #region [ IEquatable Interface ]

        public bool Equals(ICLedInputArgs other)
        {
            bool isEqual = false;

            // Parameter check.
            if (other is null)
                return isEqual;

            // Same object checking.
            if (ReferenceEquals(this, other))
            {
                isEqual = true;
                return isEqual;
            }

            // Type checking.
            if (this.GetType() != other.GetType())
                return isEqual;

            // SequenceEqual calls ICLedConfig's IEquatable Equals on each element. The lists must
            // therefore have the same length and equal entries in the same order, so [A, B] does
            // not equal [B, A].
            isEqual = this.FunctionSelection == other.FunctionSelection
                && this.Parameters.SequenceEqual(other.Parameters);

            return isEqual;
        }

        #endregion [ IEquatable Interface ]

        #endregion [ Interface implements ]

        #endregion [ Methods ]
    }

    [Serializable]
    public class ICLedMemoryInfo : IEquatable<ICLedMemoryInfo>
    {
        public ICLedMemoryInfo()
        {
            LedCount = new List<int>();
        }

        #region [ Properties ]

        public List<int> LedCount { get; set; }

        #endregion [ Properties ]

        #region [ Methods ]

        #region [ Virtual Methods ]

        public virtual object Clone()
        {
            // A null LedCount stays null in the copy; otherwise the copy gets a new list holding
            // the same integers.
            return new ICLedMemoryInfo
            {
                LedCount = this.LedCount == null ? null : new List<int>(this.LedCount)
            };
        }

        #endregion [ Virtual Methods ]

        #region [ Interface Implements ]

        #region [ IEquatable Interface ]

        public bool Equals(ICLedMemoryInfo other)
        {
            bool isEqual = false;

            List<int> _this_ = this.LedCount;
            List<int> _other_ = other.LedCount;

            // Two null lists count as equal and exactly one null list counts as unequal. Otherwise
            // the counts must match item by item in order, so {2, 4} differs from {4, 2}.
            isEqual = _this_ == null ? _other_ == null : _other_ != null && _this_.SequenceEqual(_other_);

            return isEqual;
        }

        #endregion [ IEquatable Interface ]

        #endregion [ Interface Implements ]

        #endregion [ Methods ]
    }
}
