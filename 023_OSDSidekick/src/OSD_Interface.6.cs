using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Reflection;
using System.Threading;
using System.Xml;

namespace OSDSidekick
{
    public partial class OSD_Interface
    {   
        public void ModelMapFlash(string Model, ref All_Monitor a_monitor)
        {
            switch (Model)
            {
                case "G32QC A":
                case "G32QC A_1":
                case "G32QC":
                case "M27Q":
                case "G24F":
                case "G24F 2":
                    a_monitor.NovaFlash_Part = 5;
                    a_monitor.NovaFlash_Monitor_Model = 0;
                    break;
                case "FI25F":
                case "G27FC A":
                case "G27FC V2":
                    a_monitor.NovaFlash_Part = 7;
                    a_monitor.NovaFlash_Monitor_Model = 0;
                    break;
                case "M27F":
                case "G27F":
                case "G27F 2":
                    a_monitor.NovaFlash_Part = 5;
                    a_monitor.NovaFlash_Monitor_Model = 1;
                    break;
                case "G27Q":
                    a_monitor.NovaFlash_Part = 5;
                    a_monitor.NovaFlash_Monitor_Model = 2;
                    break;
                case "M27Q_1":
                case "M32Q":
                case "M32QC":
                case "G32QC A_2":
                    a_monitor.Rflash_srcType = 4;
                    a_monitor.Rflash_vid = 3034;
                    a_monitor.Rflash_pid = 4352;
                    a_monitor.Rflash_BootCode = false;
                    break;
                case "M28U":
                case "M27Q X":
                case "M27Q X_1":
                case "M34WQ":
                case "M32U":
                case "M32U_1":
                case "M32UC":
                case "FI27Q-X":
                case "FI32Q":
                case "FI32U":
                case "FI32Q X":
                case "FV43U":
                case "FO48U":
                case "M27U":
                case "FO42U":
                    a_monitor.Rflash_srcType = 2;
                    a_monitor.Rflash_vid = 3034;
                    a_monitor.Rflash_pid = 4352;
                    a_monitor.Rflash_BootCode = false;
                    break;
            }
        }

        public string ModelMapID(string Model)
        {
            string result = "";
            switch (Model)
            {
                default:
                    result = "";
                    break;
                case "CV27F":
                    result = "GBT2702";
                    break;
                case "G27F":
                    result = "GBT2708";
                    break;
                case "G27Q":
                    result = "GBT2709";
                    break;
                case "M27F":
                    result = "GBT270C";
                    break;
                case "M27Q":
                    result = "GBT270D";
                    break;
                case "FI27Q-X":
                    result = "GBT270E";
                    break;
                case "G27FC V2":
                    result = "GBT270F";
                    break;
                case "M27FC":
                    result = "GBT2711";
                    break;
                case "M27QC":
                    result = "GBT2712";
                    break;
                case "M27F A":
                    result = "GBT2713";
                    break;
                case "M27Q X":
                case "M27Q X_1":
                    result = "GBT2714";
                    break;
                case "G27FC A":
                    result = "GBT2715";
                    break;
                case "G27QC A":
                case "G27QC A_1":
                    result = "GBT2716";
                    break;
                case "G27F A":
                    result = "GBT2717";
                    break;
                case "M27Q P":
                    result = "GBT2718";
                    break;
                case "M27F X":
                    result = "GBT2719";
                    break;
                case "M27U":
                    result = "GBT271A";
                    break;
                case "G27F 2":
                case "G27F 2_1":
                    result = "GBT271B";
                    break;
                case "M28U":
                    result = "GBT2800";
                    break;
                case "FI25F":
                case "G24F":
                    result = "GBT2402";
                    break;
                case "G24F 2":
                case "G24F 2_1":
                    result = "GBT2403";
                    break;
                case "FI32Q":
                    result = "GBT3201";
                    break;
                case "FI32U":
                    result = "GBT3202";
                    break;
                case "M32Q":
                    result = "GBT3203";
                    break;
                case "M32U":
                    result = "GBT3204";
                    break;
                case "M32U_1":
                    result = "GBT3204";
                    break;
                case "M32QC":
                    result = "GBT3205";
                    break;
                case "G32QC A":
                case "G32QC A_1":
                case "G32QC A_2":
                    result = "GBT3206";
                    break;
                case "FI32Q X":
                    result = "GBT3207";
                    break;
                case "P32U":
                    result = "GBT3208";
                    break;
                case "M32UC":
                    result = "GBT3209";
                    break;
                case "M34WQ":
                    result = "GBT3402";
                    break;
                case "FO42U":
                    result = "GBT4200";
                    break;
                case "FV43U":
                    result = "GBT4300";
                    break;
                case "FO48U":
                    result = "GBT4800";
                    break;
            }
            return result;
        }

        public int ANC_Check_ON(All_Monitor A_MonitorDev)
        {
            if (A_MonitorDev.ANC_Support_Flag == ANC.Cmedia)
            {
                if (DDC.dllexp_GetRegValue(12) == 1)
                {
                    return 1;
                }
                return 0;
            }
            if (A_MonitorDev.ANC_Support_Flag == ANC.IGO)
            {
                if (DDC.IGO_ANC_OnOff_Get() == 1)
                {
                    return 1;
                }
                return 0;
            }
            return 0;
        }

        public static void ANC_Set_ON(All_Monitor A_MonitorDev)
        {
            if (A_MonitorDev.ANC_Support_Flag == ANC.Cmedia)
            {
                DDC.dllexp_SetRegValue(12, 1);
            }
            if (A_MonitorDev.ANC_Support_Flag == ANC.IGO)
            {
                DDC.IGO_ANC_OnOff(1);
            }
        }

        public static void ANC_Set_OFF(All_Monitor A_MonitorDev)
        {
            if (A_MonitorDev.ANC_Support_Flag == ANC.Cmedia)
            {
                DDC.dllexp_SetRegValue(12, 3);
            }
            if (A_MonitorDev.ANC_Support_Flag == ANC.IGO)
            {
                DDC.IGO_ANC_OnOff(0);
            }
        }

        public static void ANC_Set_NC_Level(All_Monitor A_MonitorDev, int x)
        {
            if (A_MonitorDev.ANC_Support_Flag == ANC.Cmedia)
            {
                ushort uint16 = Convert.ToUInt16(x);
                DDC.dllexp_SetRegValue(11, NC_LEVEL_VALUE[uint16]);
            }
            if (A_MonitorDev.ANC_Support_Flag == ANC.IGO)
            {
                DDC.IGO_UL_TX_EN_Set(1);
                DDC.IGO_LEVEL_INT(x);
            }
        }

        public static int ANC_Get_NC_Level(All_Monitor A_MonitorDev)
        {
            if (A_MonitorDev.ANC_Support_Flag == ANC.Cmedia)
            {
                int num = (int)DDC.dllexp_GetRegValue(11);
                switch (num)
                {
                    default:
                        return 0;
                    case 983:
                        return 4;
                    case 1036:
                        return 3;
                    case 1835:
                        return 2;
                    case 10362:
                        return 1;
                }
            }
            if (A_MonitorDev.ANC_Support_Flag == ANC.IGO)
            {
                int num2 = DDC.IGO_UL_TX_EN_Get();
                int result = 0;
                if (num2 == 1)
                {
                    result = DDC.IGO_LEVEL_INT_Get();
                }
                else if (num2 == 2)
                {
                    result = DDC.IGO_LEVEL_EXT_Get();
                }
                return result;
            }
            return 0;
        }

        public static void ANC_Set_MIC_POS(All_Monitor A_MonitorDev, int x)
        {
            int num = x;
            switch (x)
            {
                case 0:
                    num = 2;
                    break;
                case 2:
                    num = 0;
                    break;
            }
            if (A_MonitorDev.ANC_Support_Flag == ANC.Cmedia)
            {
                DDC.dllexp_SetRegValue(10, (ushort)num);
            }
            if (A_MonitorDev.ANC_Support_Flag == ANC.IGO)
            {
                DDC.IGO_VOICE_STR(num);
            }
        }

        public static int ANC_Get_MIC_POS(All_Monitor A_MonitorDev)
        {
            int num = 0;
            if (A_MonitorDev.ANC_Support_Flag == ANC.Cmedia)
            {
                num = (int)DDC.dllexp_GetRegValue(10);
            }
            if (A_MonitorDev.ANC_Support_Flag == ANC.IGO)
            {
                num = DDC.IGO_VOICE_STR_Get();
            }
            switch (num)
            {
                case 0:
                    num = 2;
                    break;
                case 1:
                    num = 1;
                    break;
                case 2:
                    num = 0;
                    break;
            }
            return num;
        }

        public DDC.Monitor_Handle HandleConvert(All_Monitor A_MonitorDev)
        {
            return new DDC.Monitor_Handle
            {
                index = A_MonitorDev.m_handle.index,
                VIA = A_MonitorDev.m_handle.VIA,
                Realtek = A_MonitorDev.m_handle.Realtek,
                Genesys = A_MonitorDev.m_handle.Genesys,
                MTK = A_MonitorDev.m_handle.MTK,
                MS_Handle = A_MonitorDev.m_handle.MS
            };
        }

        public List<WebFW> WebFW_Info = new List<WebFW>();

        private void DisplayWebFWNodes_Sub(XmlNode node)
        {
            WebFW item = default(WebFW);
            foreach (XmlNode childNode in node.ChildNodes)
            {
                string text = childNode.Name;
                text.ToLower();
                switch (text.ToLower())
                {
                    case "model":
                        item.Model = childNode.InnerText;
                        break;
                    case "version":
                        item.FW_Ver = childNode.InnerText;
                        break;
                    case "date":
                        item.Date = childNode.InnerText;
                        break;
                    case "size":
                        item.size = Convert.ToInt32(childNode.InnerText);
                        break;
                }
            }
            WebFW_Info.Add(item);
        }

        private void DisplayWebFWNodes(XmlNode node)
        {
            if (node.NodeType == XmlNodeType.Text)
            {
                Console.WriteLine("Type = [" + node.NodeType.ToString() + "] Value = " + node.Value);
            }
            else
            {
                Console.WriteLine("Type = [" + node.NodeType.ToString() + "] Name = " + node.Name);
            }
            if (node.Attributes != null)
            {
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    Console.WriteLine("Attribute Name = " + attribute.Name + "; Attribute Value = " + attribute.Value);
                }
            }
            XmlNodeList childNodes = node.ChildNodes;
            foreach (XmlNode node2 in childNodes)
            {
                DisplayWebFWNodes_Sub(node2);
            }
        }

        public void Web_GetInfo()
        {
            string dir = Assembly.GetExecutingAssembly().Location;
            int num = dir.LastIndexOf('\\');
            dir = dir.Substring(0, num + 1);
            WebFW_Info.Clear();
            if (HTTP_LIB.HTTP_DL_LIB.Get_File_By_HTTP_Request_2("http://fwupdate.example/monitor/version.xml", dir + "version.xml") != 0L)
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(Path.Combine(dir, "Version.xml"));
                XmlNode documentElement = xmlDocument.DocumentElement;
                DisplayWebFWNodes(documentElement);
            }
        }

        public int Check_WEB_Exists(string URL, out string mFHeader)
        {
            string mFileHeader = null;
            int mHTTPReslut = 0;
            HTTP_LIB.HTTP_DL_LIB.Get_File_Header_VIA_HTTP(URL, out mHTTPReslut, out mFileHeader);
            mFHeader = mFileHeader;
            return mHTTPReslut;
        }

        public int UpdateMonitorFW(All_Monitor A_MonitorDev, string model, string fw_name)
        {
            string sourceFileName = fw_name;
            string text = "FW.bin";
            int result = 99;
            DDC.Monitor_Handle monitor = HandleConvert(A_MonitorDev);
            System.IO.File.Copy(sourceFileName, text, overwrite: true);
            Thread.Sleep(1000);
            switch (model)
            {
                default:
                    return result;
                case "M27F A":
                case "M27Q P":
                    result = DDC.MTKFlash(A_MonitorDev.mtk_dev_handle, "FW.BIN");
                    break;
                case "G32QC A":
                case "G32QC A_1":
                case "M27Q":
                case "G32QC":
                case "FI25F":
                case "M27F":
                case "G27F":
                case "G27Q":
                case "G27F 2":
                case "G24F":
                case "G24F 2":
                case "G27FC A":
                    result = DDC.VIA_NovaFlash(A_MonitorDev.via_dev_handle, "FW.BIN", (int)A_MonitorDev.NovaFlash_Part, (int)A_MonitorDev.NovaFlash_Monitor_Model);
                    break;
                case "M27Q_1":
                case "M32Q":
                case "M32QC":
                case "G32QC A_2":
                case "M28U":
                case "M27Q X":
                case "M27Q X_1":
                case "M34WQ":
                case "M32U":
                case "M32U_1":
                case "M32UC":
                case "FI27Q-X":
                case "FI32Q":
                case "FI32U":
                case "FI32Q X":
                case "FV43U":
                case "FO48U":
                case "M27U":
                case "FO42U":
                    result = (int)DDC.RTK_fnNewFlashBIOS((int)A_MonitorDev.Rflash_srcType, A_MonitorDev.realtek_handle, (ushort)A_MonitorDev.Rflash_vid, (ushort)A_MonitorDev.Rflash_pid, A_MonitorDev.Rflash_BootCode, "FW.BIN");
                    break;
            }
            return result;
        }

        public List<CTRL> CTRL_ALL = new List<CTRL>();

        public List<VK> VK_ALL = new List<VK>();

        private List<HOTKEY> hotkeylist = new List<HOTKEY>();

        private List<ms_data> ms_dev = new List<ms_data>();

        private List<IntPtr> via_dev = new List<IntPtr>();

        private List<IntPtr> mtk_dev = new List<IntPtr>();

        public List<All_Monitor> MonitorDev = new List<All_Monitor>();

        private List<SIV> hw_siv = new List<SIV>();
    }
}
