/*
 * Groups the overclock level with two ordered lists of tuning configurations, one normal and one
 * power-protected. Clone gives a deep copy in which the level and every configuration are cloned.
 * Equals checks null, identity and exact runtime type, then compares the level, then each list by
 * length and index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norrano.IC.Data.Overclock
{
    /// <summary>
    /// Defines a class which contains all things of overclock object.
    /// </summary>
    [Serializable]
    public class ICOverclockOverallParameters : IEquatable<ICOverclockOverallParameters>
    {
        public ICOverclockOverallParameters()
        {

            //
            //root node, one way.
            //
            Level = new ICOverclockLevelInfo();

            //
            //child node1, two way.
            //
            Configs = new List<ICTuningConfigData>();
            // Both lists start empty, not null, and Equals reads their counts directly.
            PowerProtectedConfigs = new List<ICTuningConfigData>();
        }

        //
        //child node 1.
        //
        public ICOverclockLevelInfo Level { get; set; }

        //
        //child node 2.
        //
        public List<ICTuningConfigData> Configs { get; set; }
        public List<ICTuningConfigData> PowerProtectedConfigs { get; set; }

        public virtual object Clone()
        {
            // The level is cloned without a null check, so Level must be non-null when Clone runs.
            ICOverclockOverallParameters retClone = new ICOverclockOverallParameters { Level = (ICOverclockLevelInfo)this.Level.Clone() };

            // A null source list is skipped and the clone keeps its fresh empty list, so a null
            // list in the source becomes an empty one in the copy.
            if (false == (this.Configs is null))
            {
                foreach (ICTuningConfigData item in this.Configs)
                    retClone.Configs.Add((ICTuningConfigData)item.Clone());
            }

            if (false == (this.PowerProtectedConfigs is null))
            {
                foreach (ICTuningConfigData item in this.PowerProtectedConfigs)
                    retClone.PowerProtectedConfigs.Add((ICTuningConfigData)item.Clone());
            }

            return retClone;
        }

        public bool Equals(ICOverclockOverallParameters other)
        {
            bool isEqual = false;
            int count = 0;

            //Parameter check
            if (other is null) { return isEqual; }

            //Same object check
            if (ReferenceEquals(this, other)) { isEqual = true; return isEqual;  }

            //Type check
            if (this.GetType() != other.GetType())
                return isEqual;

            //Level compare...
            if (false == this.Level.Equals(other.Level))
                return isEqual;

            //Sequence compare
            if (this.Configs.Count != other.Configs.Count)
                return isEqual;
            else
            {
                // ICTuningConfigData's Equals compares titles, hints, units and special strings
                // case-insensitively and value ranges in order. For example, titles "Ratio" and
                // "RATIO" count as equal here.
                count = this.Configs.Count;
                for (int loop = 0; loop < count; loop++)
                {
                    if (false == this.Configs[loop].Equals(other.Configs[loop])) { return isEqual; }
                }
            }

            if (this.PowerProtectedConfigs.Count != other.PowerProtectedConfigs.Count)
                return isEqual;
            else
            {
                count = this.PowerProtectedConfigs.Count;
                for (int loop = 0; loop < count; loop++)
                {
                    if (false == this.PowerProtectedConfigs[loop].Equals(other.PowerProtectedConfigs[loop])) { return isEqual; }
                }
            }

            // This is reached only when the level, both list lengths and every item at the same
            // index match.
            isEqual = true;
            return isEqual;
        }
    }
}
