using System;
using System.Collections.Generic;

namespace GBT_Comm_Fun
{
    /// <summary>
    /// One device or result as a plug-in describes it to the host; Ext_Desp carries the
    /// command-specific values as strings.
    /// </summary>
    public class Device_Capability_Desp
    {
        public long Support_Flag { get; set; }

        public long Device_Category_ID { get; set; }

        public int Device_ID { get; set; }

        public string Device_Desp_Name { get; set; }

        public Dictionary<string, string> Ext_Desp { get; set; }
    }

    /// <summary>
    /// A device the host keeps in sync with a plug-in; syncRGB sends a colour to that device.
    /// </summary>
    public class Device_Sync_Info
    {
        public Category_ID_Enum Device_Category_ID { get; set; }

        public int Device_ID { get; set; }

        public long Support_Flag { get; set; }

        public Action<uint> syncRGB { get; set; }
    }

    /// <summary>
    /// What the host tells a user control when it shows one of its pages.
    /// </summary>
    public class UI_Ini_Device_Args_Class
    {
        public Capability_Keys FunctionPage { get; set; }

        public int Device_ID { get; set; }

        public Dictionary<string, string> Ext_Desp { get; set; }
    }

    /// <summary>
    /// A command as the host sends it to a capability plug-in: UI_ID is a UI_Ids value.
    /// </summary>
    public class UI_Args_Class
    {
        public int UI_ID { get; set; }

        public Dictionary<string, string> Ext_Args { get; set; }
    }
}
