using System;

namespace Norrano.IC.Data.Configuration
{
    /// <summary>
    /// One entry of a user's saved configurations.
    /// </summary>
    [Serializable]
    public class ICConfigurationIndex : IEquatable<ICConfigurationIndex>
    {
        public ICConfigurationIndex()
        {
        }

        /// <summary>
        /// Deep copy.
        /// </summary>
        public virtual object Clone()
        {
            return new ICConfigurationIndex();
        }

        /// <summary>
        /// An entry holds no data, so entries of the same type are equal, as a clone is to its
        /// source.
        /// </summary>
        public bool Equals(ICConfigurationIndex other)
        {
            return other != null && this.GetType() == other.GetType();
        }
    }
}
