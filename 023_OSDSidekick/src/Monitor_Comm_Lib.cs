using System;
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;

namespace Monitor_Comm_Lib
{
    /// <summary>
    /// The JSON the monitor plug-in exchanges with the host (Newtonsoft.Json, like the rest of the plug-in).
    /// </summary>
    public static class JsonFunc
    {
        public static string Serialize(object o)
        {
            return JsonConvert.SerializeObject(o);
        }

        public static T Deserialize<T>(string s)
        {
            return JsonConvert.DeserializeObject<T>(s);
        }
    }

    /// <summary>
    /// Whether a command reads or writes; SET/GET and GBT_SET/GBT_GET are the same two values
    /// under the names the two command parsers use.
    /// </summary>
    public enum CMD_Order
    {
        GET = 0,
        SET = 1,
        GBT_GET = GET,
        GBT_SET = SET,
    }

    /// <summary>
    /// How a command is meant. The hotkey edits (SET 145/146) send 1 enable, 2 change the keys,
    /// 3 disable as plain numbers; CMD_FROM_DLL marks a crosshair drawn by the host (SET 55).
    /// </summary>
    public enum CMD_Action
    {
        CMD_FROM_DLL = 4,
    }

    /// <summary>
    /// One command from the host: {"Cmd":..,"ItemID":..,"ItemValue":..,"Action":..,"ItemDataOrTemp":".."}.
    /// </summary>
    public class MonitorCmd
    {
        public CMD_Order Cmd { get; set; }

        public int ItemID { get; set; }

        public int ItemValue { get; set; }

        public CMD_Action Action { get; set; }

        public string ItemDataOrTemp { get; set; }

        /// <summary>
        /// Parses the command's JSON; false when it is not a command.
        /// </summary>
        public static bool TryPhase(string json, out MonitorCmd cmd)
        {
            cmd = null;
            try
            {
                cmd = JsonFunc.Deserialize<MonitorCmd>(json);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// One setting as the host shows it: its value, its name or its choices (JSON) and whether it is enabled.
    /// </summary>
    public class MonitorItem
    {
        public int ItemID { get; set; }

        public int ItemValue { get; set; }

        public string ItemName { get; set; }

        public string ItemDateOrTemplate { get; set; }

        public int ItemEnabled { get; set; }
    }

    /// <summary>
    /// One choice of a setting's list.
    /// </summary>
    public class GBT_Item_Name
    {
        public string Name { get; set; }

        public int Id { get; set; }
    }

    /// <summary>
    /// A hotkey or picture mode: its id and name and the two selected combo entries (modifier and key).
    /// </summary>
    public class HotKeyItem
    {
        public string Name { get; set; }

        public int Id { get; set; }

        public int Combo1Select { get; set; }

        public int Combo2Select { get; set; }
    }

    public enum MonitorType
    {
        HDIM,
        USB_C,
        TV,
    }

    /// <summary>
    /// A monitor's model name, connection type and picture modes (GET 196).
    /// </summary>
    public class MonitorModel
    {
        public string ModelName { get; set; }

        public MonitorType Type { get; set; }

        public List<HotKeyItem> PictureModeList { get; set; } = new List<HotKeyItem>();
    }

    /// <summary>
    /// A picture mode another application asks for on a monitor model (SET 197).
    /// </summary>
    public class APLinkNotify
    {
        public string ModelName { get; set; }

        public int PictureModeID { get; set; }
    }

    /// <summary>
    /// A crosshair drawn by the host (SET 55): its colour index and its 72x72 pixels.
    /// </summary>
    public class CrossFile
    {
        public int color { get; set; }

        public byte[] bArray { get; set; }
    }

    public static class MyHelper
    {
        private static PerformanceCounter cpuCounter;

        /// <summary>
        /// The processor's load in percent, as a number in text.
        /// </summary>
        public static string CurrentCPUusage
        {
            get
            {
                if (cpuCounter == null)
                {
                    cpuCounter = new PerformanceCounter("Processor", "% Processor Time", "_Total");
                    cpuCounter.NextValue();
                }
                return Math.Round(cpuCounter.NextValue()).ToString();
            }
        }
    }
}
