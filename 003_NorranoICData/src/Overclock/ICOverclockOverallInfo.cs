/*
 * Bundles the overclock parameters with motherboard, processor and memory summaries and a list of
 * user configuration entries in one serializable object. Clone delegates to each member's own
 * Clone and casts the result, and it also clones every user configuration one by one, so the copy
 * never shares the list itself. Equals walks the same members in a fixed order and stops at the
 * first mismatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norrano.IC.Data.Configuration;
using Norrano.IC.Data.EnvironmentControl.Mainboard;

namespace Norrano.IC.Data.Overclock
{
    [Serializable]
    public class ICOverclockOverallInfo : IEquatable<ICOverclockOverallInfo>
    {
        /// <summary>
        /// Clone and Equals call into each member without null checks, so they rely on the members
        /// staying non-null as they are set here.
        /// </summary>
        public ICOverclockOverallInfo()
        {

            AllConfig = new ICOverclockOverallParameters();
            MotherboardInfo = new ICMotherboardInfo();
            CPUSummary = new ICProcessorSummary();
            DDRSummary = new ICMemorySummary();
            UserConfigurations = new List<ICConfigurationIndex>();
        }

        public ICOverclockOverallParameters AllConfig { get; set; }

        public ICMotherboardInfo MotherboardInfo { get; set; }
        public ICProcessorSummary CPUSummary { get; set; }

        public ICMemorySummary DDRSummary { get; set; }

        public List<ICConfigurationIndex> UserConfigurations { get; set; }

        public virtual object Clone()
        {
            ICOverclockOverallInfo retClone = new ICOverclockOverallInfo();

            retClone.AllConfig = (ICOverclockOverallParameters)this.AllConfig.Clone();
            retClone.MotherboardInfo = (ICMotherboardInfo)this.MotherboardInfo.Clone();
            retClone.CPUSummary = (ICProcessorSummary)this.CPUSummary.Clone();
            retClone.DDRSummary = (ICMemorySummary)this.DDRSummary.Clone();

            foreach (ICConfigurationIndex item in this.UserConfigurations)
                retClone.UserConfigurations.Add((ICConfigurationIndex)item.Clone());

            return retClone;
        }

        /// <summary>
        /// Returns false at the first member whose Equals reports a difference. The user
        /// configurations must match in count and order under the default equality comparer of
        /// ICConfigurationIndex.
        /// </summary>
        public bool Equals(ICOverclockOverallInfo other)
        {
            bool isEqual = false;

            //
            //  compare all configurations.
            //
            if (false == this.AllConfig.Equals(other.AllConfig))
                return isEqual;

            //
            //  compare motherboard.
            //
            if (false == this.MotherboardInfo.Equals(other.MotherboardInfo))
                return isEqual;

            //
            //  compare cpu summary.
            //
            if (false == this.CPUSummary.Equals(other.CPUSummary))
                return isEqual;

            //
            //  compare memory summary.
            //
            if (false == this.DDRSummary.Equals(other.DDRSummary))
                return isEqual;

            //
            //  compare user configurations.
            //
            if (false == this.UserConfigurations.SequenceEqual(other.UserConfigurations))
                return isEqual;

            //
            //  return the final result.
            //
            isEqual = true;
            return isEqual;
        }
    }
}
