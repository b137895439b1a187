using System;

namespace Norrano.IC.Data.Overclock
{
    /// <summary>
	/// Defines a class which contains input arguments of overclock level operations.
	/// </summary>
    public class ICOverclockLevelInputArgs : IEquatable<ICOverclockLevelInputArgs>
    {
		/// <summary>
		/// Starts at Unknown so callers can tell whether a level was ever assigned.
		/// </summary>
		public ICOverclockLevelInputArgs()
		{
            Level = ICOverclockLevels.Unknown;
		}

		/// <summary>
		/// Gets or sets the overclock level.
		/// </summary>
		/// <value>A member of the <see cref="ICOverclockLevels"/> which is <see cref="ICOverclockLevels.Unknown"/> default.></value>
		public ICOverclockLevels Level { get; set; }

        /// <summary>
        /// Level is an enum, so this member-wise copy is fully independent.
        /// </summary>
        public virtual object Clone()
        {
            return new ICOverclockLevelInputArgs {
                        Level = this.Level
                    };
        }

        public bool Equals(ICOverclockLevelInputArgs other)
        {
            bool isEqual = false;

			if (this.Level != other.Level)
				return isEqual;

			isEqual = true;
			return isEqual;
        }
    }
}
