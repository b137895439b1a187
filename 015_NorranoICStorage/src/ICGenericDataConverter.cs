using GBT_Comm_Fun;
using System.Collections.Generic;

namespace Norrano.IC.Storage
{
    /// <summary>
    /// this class will convert generic data to namespace internal data and convert itto vice versa.
    /// </summary>
    internal class ICGenericDataConverter
    {
        /// <summary>
        /// Support_Flag here carries the capability key cast to int, not the 1 or 0 support value
        /// the detector uses.
        /// </summary>
        public static Device_Capability_Desp CreateDeviceDescription(
            Category_ID_Enum sourceDevuceCategoryID,
            string sourceDeviceDescription,
            int sourceDeviceID,
            Capability_Keys sourceDeviceCapability)
        {
            return new Device_Capability_Desp
            {
                Device_Category_ID = (int)sourceDevuceCategoryID,
                Device_Desp_Name = sourceDeviceDescription,
                Device_ID = sourceDeviceID,
                Support_Flag = (int)sourceDeviceCapability,
                Ext_Desp = new Dictionary<string, string>()
            };
        }
    }
}
