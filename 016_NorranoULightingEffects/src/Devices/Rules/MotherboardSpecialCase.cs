using System;
using System.Linq;

using Norrano.SystemInformation.Mainboard;
using Norrano.ULightingEffects.Utilities;

/// <summary>
/// To handle the special case from known devices
/// </summary>
namespace Norrano.ULightingEffects.Devices.Rules
{
    /// <summary>
    /// Describe the spcial motherboard
    /// </summary>
    internal static class MotherboardSpecialCase
    {
        /// <summary>
        /// Check the platform is AMD TRX40 or not
        /// </summary>
        public static bool IsAMDTrx40()
        {
            // Only an AMD processor can report true; Intel and unknown vendors always give false.
            bool rst = false;
            // .variables
            Processor.ProcessorVendors cpuVendor = Processor.ProcessorVendors.Unknown;
            UInt32 _cpuSignaature = 0;

            // The vendor decides the branch, and the signature is passed on to the AMD check.
            Processor.ProcessorInterpretor.GetManuature(out cpuVendor, out _cpuSignaature);

            switch (cpuVendor)
            {
                case Processor.ProcessorVendors.AuthenticAMD:
                    rst = CheckSpecialCase4AMDPlatform(_cpuSignaature);
                    break;
                case Processor.ProcessorVendors.GenuineIntel:
                    rst = false;
                    break;
                default:
                    rst = false;
                    break;
            }

            return rst;
        }

        /// <summary>
        /// Check the special case for AMD platform
        /// </summary>
        private static bool CheckSpecialCase4AMDPlatform(UInt32 cpuSignature)
        {
            bool rst = false;
            // .variables
            UInt64 _groupNumber = 0;
            MotherboardPlatformIDs _platformID = MotherboardPlatformIDs.First;

            // A group number of zero means no board was found, so the check stops and reports
            // false.
            MotherboardGroupNumber.Instance.GetGroupNumber(out _groupNumber);
            if (_groupNumber == 0)
                return rst;

            MotherboardGroupConverter.To(_groupNumber, out _platformID);
            // Only the GET platform ID counts as the special case; the processor signature is not
            // used in this decision.
            if (_platformID == MotherboardPlatformIDs.GET)
                rst = true;
             
            return rst;
        }
    }
}
