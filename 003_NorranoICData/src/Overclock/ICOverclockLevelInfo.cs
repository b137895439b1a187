using System;

namespace Norrano.IC.Data.Overclock
{
    /// <summary>
    /// Pairs the current level with a Flags value of the same enum type. Both start as Unknown, so
    /// an instance that was never filled in can be told apart.
    /// </summary>
    public class ICOverclockLevelInfo : IEquatable<ICOverclockLevelInfo>
    {
        public ICOverclockLevelInfo()
        {
            Level = ICOverclockLevels.Unknown;
            Flags = ICOverclockLevels.Unknown;
        }

        /// <summary>
        /// Gets or sets the overclock level.
        /// </summary>
        /// <value>A member of the <see cref="ICOverclockLevels"/> enumeration which is <see cref="ICOverclockLevels.Unknown"/> default.></value>
        public ICOverclockLevels Level { get; set; }

        /// <summary>
        /// Gets or sets the Flags level which is used to check user modify overclock setting or not.
        /// </summary>
        /// <value>A member of the <see cref="ICOverclockLevels"/> enumeration which is <see cref="ICOverclockLevels.Unknown"/> default.></value>
        public ICOverclockLevels Flags { get; set; }

        /// <summary>
        /// Both members are enum values, so this copy shares no state with the original.
        /// </summary>
        public virtual object Clone()
        {
            return new ICOverclockLevelInfo() { Level = this.Level, Flags = this.Flags };
        }

        public bool Equals(ICOverclockLevelInfo other)
        {
            bool isEqual = false;

            if (this.Level != other.Level)
                return isEqual;

            if (this.Flags != other.Flags)
                return isEqual;

            isEqual = true;

            return isEqual;
        }
    }
}
