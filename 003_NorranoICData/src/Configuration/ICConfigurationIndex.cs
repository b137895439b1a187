using System;

namespace Norrano.IC.Data.Configuration
{
    /// <summary>
    /// One entry of a user's saved configurations.
    /// </summary>
    [Serializable]
    public class ICConfigurationIndex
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
    }
}
