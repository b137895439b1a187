using System;
using System.Collections.Generic;
using System.Linq;

namespace Norrano.IC.Data.Overclock
{
    /// <summary>
	/// Defines a class which contains input arguments of Overclock operations.
	/// </summary>
    [Serializable]
    public class ICOverclockInputArgs : IEquatable<ICOverclockInputArgs>
    {
        /// <summary>
        /// Both lists start empty rather than null, so Clone can walk them without a null check.
        /// </summary>
        public ICOverclockInputArgs()
        {
            Configs = new List<ICSaveTunningConfigData>();
            PowerProtectedConfigs = new List<ICSaveTunningConfigData>();
        }

        /// <summary>
        /// Gets or sets the list of overclock configurations.
        /// </summary>
        /// <value>A <see cref="List{T}"/> object which is default to an empty list.></value>
        public List<ICSaveTunningConfigData> Configs { get; set; }

        /// <summary>
        /// Gets or sets the list of Power Protected overclock configurations.
        /// </summary>
        /// <value>A <see cref="List{T}"/> object which is default to an empty list.></value>
        public List<ICSaveTunningConfigData> PowerProtectedConfigs { get; set; }

        /// <summary>
        /// Deep copy: each config is cloned into new lists, so editing the copy or its items leaves
        /// this instance untouched.
        /// </summary>
        public virtual object Clone()
        {
            ICOverclockInputArgs retClone = new ICOverclockInputArgs();

            foreach (ICSaveTunningConfigData item in this.Configs)
                retClone.Configs.Add((ICSaveTunningConfigData)item.Clone());

            foreach (ICSaveTunningConfigData item in this.PowerProtectedConfigs)
                retClone.PowerProtectedConfigs.Add((ICSaveTunningConfigData)item.Clone());

            return retClone;
        }

        public bool Equals(ICOverclockInputArgs other)
        {
            bool isEqual = false;

            //
            //  compare Configs.
            //
            if (false == this.Configs.SequenceEqual(other.Configs))
                return isEqual;

            //
            //  compare PowerProtectedConfigs.
            //
            if (false == this.PowerProtectedConfigs.SequenceEqual(other.PowerProtectedConfigs))
                return isEqual;

            //
            //  return the final result.
            //
            isEqual = true;
            return isEqual;
        }
    }
}
