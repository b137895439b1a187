using System;
using Norrano.IC.Data.EnvironmentControl.Mainboard.GroupNumber;

namespace Norrano.SystemInformation.Mainboard
{
    /// <summary>
    /// The platform field (bits 28..31) of a motherboard group number.
    /// </summary>
    internal enum MotherboardPlatformIDs
    {
        First = 0,
        GET = 1
    }

    /// <summary>
    /// The group number of this motherboard: its platform, special case and sensor resources.
    /// </summary>
    internal class MotherboardGroupNumber
    {
        private static MotherboardGroupNumber m_instance;

        public static MotherboardGroupNumber Instance
        {
            get { return m_instance ?? (m_instance = new MotherboardGroupNumber()); }
        }

        /// <summary>
        /// Nothing in the tree reports the board's group number, so it is 0 (no board known).
        /// </summary>
        public void GetGroupNumber(out ulong groupNumber)
        {
            groupNumber = 0;
        }
    }

    /// <summary>
    /// Decodes a group number by the rule of 003's ICMainboardGroupIdentificationBasicDescription.
    /// </summary>
    internal static class MotherboardGroupConverter
    {
        public static void To(ulong groupNumber, out MotherboardPlatformIDs platformID)
        {
            platformID = (MotherboardPlatformIDs)new ICMainboardGroupIdentificationBasicDescription(groupNumber).PlatformNumber;
        }
    }
}
