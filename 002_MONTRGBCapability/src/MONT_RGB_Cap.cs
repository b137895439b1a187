/*
 * Drives the RGB lighting of the monitors that SelteviaMonitorCollection enumerates, through JSON
 * commands passed to Get_SetCapability. The constructor finds rgbcfg.xml next to the assembly and
 * enumerates the monitors. When any monitor exists, it reads each monitor's zone settings into
 * lstMInfo. The "init" command turns those settings into lstParam and sends them to the hardware.
 * "set_adv" and "set_adv_notrecord" replace lstParam with the caller's JSON and apply it, and
 * "set_adv" also writes it back into the XML. The "sync" commands skip lstParam and set one effect
 * directly.
 */
using GBT_Comm_Fun;
using RgbCommon;
using RgbMonitor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Runtime.CompilerServices;
using System.Globalization;

namespace MONT_RGB_Capability
{
    /// <summary>
    /// Capability plug-in for monitors found by SelteviaMonitorCollection; lstMInfo holds what was
    /// read from rgbcfg.xml, and lstParam holds a flat list of two entries per monitor, zone 0 then
    /// zone 1.
    /// </summary>
    public class MONT_RGB_Cap : IGBT_UWP_Capability_interface
    {
        /// <summary>
        /// Folder of the executing assembly, ending with a separator.
        /// </summary>
        string CurrentPath = "";
        string CfgXml = "";
        /// <summary>
        /// Even positions hold zone 0 and odd positions zone 1; LEDParam_Apply and SaveCfgXml both
        /// rely on that parity.
        /// </summary>
        List<LEDParam> lstParam = new List<LEDParam>();
        List<MontInfo> lstMInfo = new List<MontInfo>();
        private SelteviaMonitorCollection montColls;

        /// <summary>
        /// Get-only, so it can be set only in the constructor; bit 0x10 marks that at least one
        /// monitor was found.
        /// </summary>
        public int Support_Flag
        {
            get;
        }

        public MONT_RGB_Cap()
        {
            Support_Flag = 0;

            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            CurrentPath = executingAssembly.Location;
            // Keeps the trailing separator (a backslash on Windows), so the file names below are
            // appended directly to the folder.
            int startIndex = CurrentPath.LastIndexOf(Path.DirectorySeparatorChar);
            CurrentPath = CurrentPath.Substring(0, startIndex + 1);
            // This sets the shared LogFile path, but lines reach it only if the file already
            // exists there.
            MONT_RGB_Capability.LogFile.m_logfile = CurrentPath + "MONT_RGB_Capability_Log.txt";
            CfgXml = CurrentPath + "rgbcfg.xml";

            if (!File.Exists(CfgXml))
            {
                LogFile.wrLog("[warr_711]: " + CfgXml + " is not found.");
                // The fallback path is not checked here; ParseCfgXml checks it again and logs when
                // it is also missing.
                CfgXml = AppDomain.CurrentDomain.BaseDirectory + "rgbcfg.xml";
            }

            montColls = new SelteviaMonitorCollection();
            // Enumeration runs once, here; every later command uses the monitors found now.
            montColls.EnumrateDevices();
            if (montColls.DevicesCount>0)
            {
                Support_Flag |= 0x10;
                // The configuration is read only when monitors exist, so with none lstMInfo stays
                // empty and "init" reports an empty list.
                ParseCfgXml();
            }
        }

        public bool IsSupport()
        {
            // Reads the count from the single enumeration done in the constructor.
            if (montColls.DevicesCount > 0)
                return true;

            return false;
        }

        public event GBT_Capability_Event_delegate Capability_Event;

        public bool Get_SetCapability(string Command, out Device_Capability_Desp retDesc)
        {
            int color0 = 0;
            bool bRet = true;
            string sRet = "";

            retDesc = new Device_Capability_Desp();
            retDesc.Ext_Desp = new Dictionary<string, string>();

            try
            {
                // The command is JSON with szCmd choosing the action and szParam carrying its
                // argument as a string.
                RGB_Command thisCmd = (RGB_Command)Json_Fun.From_Json_String(Command, typeof(RGB_Command));

                switch (thisCmd.szCmd)
                {
                    case ("init"):
                        {
                            retDesc.Support_Flag = Support_Flag;
                            retDesc.Device_ID = 0x00_0C_0000;
                            retDesc.Device_Category_ID = 11;
                            retDesc.Device_Desp_Name = "SELTEVIA Monitor";
                            sRet = Json_Fun.Get_Json_String(lstMInfo, typeof(List<MontInfo>));
                            retDesc.Ext_Desp.Add("moninfos", sRet);
                            // minfo_to_param appends to lstParam, so this step builds the list
                            // that LEDParam_Apply sends next.
                            minfo_to_param();

                            LEDParam_Apply();

                        }
                        break;

                    case ("sync"):
                        //02_03_02_0001ff
                        color0 = Convert.ToInt32(thisCmd.szParam, 16);      //hex, to int
                        // In the positions where LEDParam_Apply passes zero-based speed and
                        // brightness, this call passes 0 and 9.
                        montColls.SetLedEffect(-1,
                                            LMode_8297.Steady,
                                            color0,
                                            0,
                                            9,
                                            -1,
                                            true);
                        break;
                    case ("sync_dev"):
                        //02_03_03_0001ff,dev_list
                        {
                            // szParam is "color,list", for example "0001ff,1-2-"; with no comma
                            // the command does nothing.
                            int colonPos = thisCmd.szParam.IndexOf(',');
                            if (colonPos == -1)
                                break;

                            string scolor = thisCmd.szParam.Substring(0, colonPos);
                            string slist = thisCmd.szParam.Substring(colonPos + 1);

                            List<int> syncDLst = GetSyncDevList(slist);

                            color0 = Convert.ToInt32(scolor, 16);      //hex, to int
                            foreach (int devId in syncDLst)
                            {
                                montColls.SetLedEffect(devId,
                                            LMode_8297.Steady,
                                            color0,
                                            0,
                                            9,
                                            -1,
                                            true);
                            }
                        }
                        break;
                    case ("sync_dev_ext"):
                        //mode,dev_list
                        {
                            // szParam is "mode,list" with a decimal mode, for example "3,0-1-";
                            // the mode number goes through TransferMode.
                            int colonPos = thisCmd.szParam.IndexOf(',');
                            if (colonPos == -1)
                                break;

                            string smode = thisCmd.szParam.Substring(0, colonPos);
                            string slist = thisCmd.szParam.Substring(colonPos + 1);

                            List<int> syncDLst = GetSyncDevList(slist);

                            int mode = Convert.ToInt32(smode, 10);      //decimal, to int
                            foreach (int devId in syncDLst)
                            {
                                // Only the mode comes from the caller; the color 0xFF0000, speed 5
                                // and brightness 8 are fixed here.
                                montColls.SetLedEffect(devId,
                                            TransferMode(mode),
                                            0xFF0000,
                                            5,
                                            8,
                                            -1,
                                            true);
                            }
                        }
                        break;
                    case ("set_adv"):
                        // Replaces lstParam entirely, so the JSON must keep the
                        // two-entries-per-monitor order that LEDParam_Apply and SaveCfgXml expect.
                        lstParam = (List<LEDParam>)Json_Fun.From_Json_String(thisCmd.szParam, typeof(List<LEDParam>));
                        LEDParam_Apply();
                        // Saving runs after the hardware has been updated, so a failure while
                        // saving does not undo the applied lighting.
                        SaveCfgXml();
                        break;
                    case ("set_adv_notrecord"):
                        lstParam = (List<LEDParam>)Json_Fun.From_Json_String(thisCmd.szParam, typeof(List<LEDParam>));
                        LEDParam_Apply();
                        break;

                    default:
                        retDesc.Ext_Desp.Add("none", "none");
                        break;
                }          
            }
            catch (Exception e)
            {
                bRet = false;
                retDesc.Ext_Desp.Add("none", "none");
                // Every exception is rethrown with only its message, so a caller never gets a
                // false return; any value that does return is true.
                throw new System.InvalidOperationException(e.Message);
            }

            return bRet;
        }

        /// <summary>
        /// Pairs monitor nodes with enumerated monitors by position: the first node that parses
        /// goes to lstMonitor[0], the next to lstMonitor[1], and so on. The node's own idx
        /// attribute is stored but is not used for the pairing. If there are fewer nodes than
        /// monitors, the extra monitors get no entry.
        /// </summary>
        private void ParseCfgXml()
        {
            int devIdx = 0;
            XmlDocument doc = new XmlDocument();

            if (File.Exists(CfgXml) == false)
            {
                LogFile.wrLog("[warr_6621]: rgbcfg.xml is not found. Path = " + CfgXml);
                return;
            }

            try
            {
                doc.Load(CfgXml);
                XmlNodeList nodes = doc.SelectSingleNode("html/monitors").ChildNodes;
                foreach (XmlNode xn in nodes)
                {
                    MontInfo mfo = new MontInfo();
                    // A node that fails to parse does not advance devIdx, so the next node is
                    // paired with the same monitor.
                    mfo.iDevId = montColls.lstMonitor[devIdx].DevId;
                    mfo.szDeviceName = montColls.lstMonitor[devIdx].DeviceName;
                    mfo.zone_0 = new LEDParam();
                    mfo.zone_1 = new LEDParam();

                    try
                    {
                        string sAttr = ((XmlElement)xn).GetAttribute("idx");
                        mfo.iMIdx = Int32.Parse(sAttr);

                        foreach (XmlElement xe in xn.ChildNodes)
                        {
                            sAttr = xe.GetAttribute("idx");
                            int thisIdx = Int32.Parse(sAttr);

                            sAttr = xe.GetAttribute("mode");
                            int mode = Int32.Parse(sAttr);

                            sAttr = xe.GetAttribute("color0");
                            int color0 = Int32.Parse(sAttr, NumberStyles.HexNumber);

                            sAttr = xe.GetAttribute("sp");
                            int spLv = Int32.Parse(sAttr);

                            sAttr = xe.GetAttribute("bri");
                            int briLv = Int32.Parse(sAttr);

                            // A zone idx of 0 fills zone_0; any other value, not just 1, fills
                            // zone_1.
                            if (thisIdx == 0)
                            {
                                mfo.zone_0.ledMode = mode;
                                mfo.zone_0.ledColor0 = color0;
                                mfo.zone_0.spLv = spLv;
                                mfo.zone_0.briLv = briLv;
                            }
                            else
                            {
                                mfo.zone_1.ledMode = mode;
                                mfo.zone_1.ledColor0 = color0;
                                mfo.zone_1.spLv = spLv;
                                mfo.zone_1.briLv = briLv;
                            }
                        }

                        lstMInfo.Add(mfo);

                        // Stops once every enumerated monitor has an entry, so extra nodes in the
                        // XML are ignored.
                        if (++devIdx == montColls.DevicesCount)
                            break;
                    }
                    catch (Exception e)
                    {
                        LogFile.wrLog("[ex546]: ParseCfgXml(), " + e.Message);
                    }

                }

            }
            catch (Exception e)
            {
                LogFile.wrLog("[ex146]: GetSpecialCaseInfo(), " + e.Message);
            }
        }

        /// <summary>
        /// Writes lstParam back into the zone attributes of an existing rgbcfg.xml; no file is
        /// created when it is missing.
        /// </summary>
        private void SaveCfgXml()
        {
            XmlDocument doc = new XmlDocument();

            if (File.Exists(CfgXml) == false)
            {
                return;
            }

            try
            {
                doc.Load(CfgXml);
                XmlNodeList nodes = doc.SelectSingleNode("html/monitors").ChildNodes;
                int iPass = 0;

                // Each pass walks all monitor nodes and consumes lstParam entries in order, so
                // entries listed in a different order than the nodes are picked up on later
                // passes.
                while(iPass < lstParam.Count)
                {
                    int iBefore = iPass;

                    foreach (XmlNode xn in nodes)
                    {
                        string sAttr = ((XmlElement)xn).GetAttribute("idx");
                        int iMidx = Int32.Parse(sAttr);

                        if (iPass >= lstParam.Count)
                            break;

                        // Only the entry at the current position is matched against the node's
                        // idx. For example, with node idx 0 and lstParam[0].devIdx 0, zone 0 takes
                        // entry 0. Then zone 1 takes entry 1 because 1 % 2 matches its idx, so the
                        // odd entry's own devIdx is never compared.
                        if (iMidx == lstParam[iPass].devIdx)
                        {
                            foreach (XmlElement xe in xn.ChildNodes)
                            {
                                sAttr = xe.GetAttribute("idx");
                                int thisIdx = Int32.Parse(sAttr);

                                if (iPass % 2 == thisIdx)
                                {
                                    XmlAttribute xApply = xe.Attributes["mode"];
                                    int iApply = lstParam[iPass].ledMode;
                                    xApply.Value = iApply.ToString();

                                    xApply = xe.Attributes["color0"];
                                    iApply = lstParam[iPass].ledColor0;
                                    // Written as eight hex digits, the form ParseCfgXml reads back
                                    // with NumberStyles.HexNumber.
                                    xApply.Value = iApply.ToString("X8");

                                    xApply = xe.Attributes["sp"];
                                    iApply = lstParam[iPass].spLv;
                                    xApply.Value = iApply.ToString();

                                    xApply = xe.Attributes["bri"];
                                    iApply = lstParam[iPass].briLv;
                                    xApply.Value = iApply.ToString();

                                    iPass++;
                                }
                            }
                        }
                    }

                    // A pass that writes nothing stops the loop, so an entry whose devIdx matches
                    // no node ends the save with the remaining entries unwritten, and the document
                    // is still saved.
                    if (iPass == iBefore)
                        break;
                }

                doc.Save(CfgXml);

            }
            catch (Exception e)
            {
                LogFile.wrLog("[ex5789]: SaveCfgXml(), " + e.Message);
            }
        }

        /// <summary>
        /// Expects each decimal id to be followed by '-'. For "1-3-": first "1" is read and iStart
        /// becomes 2, then "3" is read and iStart becomes 4. At that point iFind + 1 equals the
        /// length 4 and the loop ends, giving [1, 3].
        /// </summary>
        private List<int> GetSyncDevList(string sList)
        {
            List<int> syncDLst = new List<int>();

            int iStart = 0;
            int iFind = 0;
            while(iFind+1 < sList.Length)
            {
                iFind = sList.IndexOf('-', iStart);
                string sdev = sList.Substring(iStart, iFind - iStart);
                syncDLst.Add(Int32.Parse(sdev));
                iStart = iFind + 1;
            }

            return syncDLst.ToList();
        }

        /// <summary>
        /// Appends two entries per monitor in lstMInfo order. devIdx is set only on the zone 0
        /// entry, from the idx attribute read out of the XML.
        /// </summary>
        private void minfo_to_param()
        {
            foreach(MontInfo minfo in lstMInfo)
            {
                LEDParam param_0 = new LEDParam();
                param_0.devIdx = minfo.iMIdx;
                param_0.ledMode = minfo.zone_0.ledMode;
                param_0.ledColor0 = minfo.zone_0.ledColor0;
                param_0.briLv = minfo.zone_0.briLv;
                param_0.spLv = minfo.zone_0.spLv;
                lstParam.Add(param_0);

                LEDParam param_1 = new LEDParam();
                param_1.ledMode = minfo.zone_1.ledMode;
                param_1.ledColor0 = minfo.zone_1.ledColor0;
                param_1.briLv = minfo.zone_1.briLv;
                param_1.spLv = minfo.zone_1.spLv;
                lstParam.Add(param_1);
            }
        }

        private void LEDParam_Apply()
        {
            for (int idx = 0; idx < lstParam.Count; idx++)
            {
                // Stored speed and brightness are one-based and are passed minus one, so spLv 5 is
                // sent as 4. The list position idx is passed too, so its parity tells zone 0 from
                // zone 1.
                montColls.SetLedEffect(lstParam[idx].devIdx,
                                        TransferMode(lstParam[idx].ledMode),
                                        lstParam[idx].ledColor0,
                                        lstParam[idx].spLv - 1,
                                        lstParam[idx].briLv - 1,
                                        idx);
            }

            // Apply is called once, after every entry has been passed to SetLedEffect.
            montColls.Apply(4);
        }

        private LMode_8297 TransferMode(int mode)
        {
            // Any number the switch does not list, including numbers outside PatternType, falls
            // back to Steady.
            PatternType pType = (PatternType)mode;
            switch (pType)
            {
                case PatternType.STEADY:
                    return LMode_8297.Steady;
                case PatternType.PERCEPTION:
                    return LMode_8297.Perception;
                case PatternType.BREATH:
                    return LMode_8297.Breath;
                case PatternType.SCOPE:
                    return LMode_8297.Scope;
                case PatternType.WING:
                    return LMode_8297.Wing;
                case PatternType.SURROUND:
                    return LMode_8297.Surround;
                case PatternType.GREEN_SLOWPULSE:
                    return LMode_8297.Green_Slowpulse;
                case PatternType.GREEN_BLINK:
                    return LMode_8297.Green_Blink;
                case PatternType.GREEN_FLASH:
                    return LMode_8297.Green_Flash;
                case PatternType.SELTEVIA_WAVE:
                    return LMode_8297.SELTEVIA_Wave;
                case PatternType.BARRAGE_SIDE_UP:
                    return LMode_8297.BarrageSide_Up;
                case PatternType.BARRAGE_SIDE_DOWN:
                    return LMode_8297.BarrageSide_Down;
                case PatternType.CURTAIN:
                    return LMode_8297.Curtain;
                case PatternType.VI_CCOLOR_FADE:
                    return LMode_8297.ViVidColor_Fade;
                case PatternType.VI_CCOLOR_STAGGERED:
                    return LMode_8297.ViVidColor_Staggered;
                case PatternType.VI_C_BLINK:
                    return LMode_8297.Lighting_ViVid_ColorBlink;
                default:
                    return LMode_8297.Steady;
            }
        }
    

        /// <summary>
        /// The event is raised only when at least one handler is attached.
        /// </summary>
        private void Notify_Capability_Event(List<Device_Capability_Desp> _lstDCD)
        {
            if (Capability_Event != null)
            {
                Capability_Event(_lstDCD);
            }
        }
    }
}
