/*
 * Translates one text command into monitor actions or JSON replies for a UI host, through a
 * monitor-control layer (OSD_DDCCI) that keeps a list of detected monitors and an active index.
 * The command is parsed into a MonitorCmd, and then a SET or GET switch on ItemID picks the
 * action; replies come back in retStr, and the firmware-update check is also delivered through
 * UI_Event. Instance fields carry state between calls: the selected monitor, the last crosshair,
 * an audio toggle, detection results and a one-shot update marker. The firmware calls depend on
 * order: 177 detects and clears the marker, 192 checks the web list and flags a device, and 193
 * installs the selected items for flagged devices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ServiceProcess;
using System.Management;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.XPath;

using System.Security.Cryptography;
using System.IO;
using System.Windows.Interop;
using System.Resources;
using System.ComponentModel;
using GBT_Comm_Fun;
using Monitor_Comm_Lib;
using HTTP_LIB;
using Newtonsoft.Json;
using Microsoft.Win32;

namespace OSDSidekick
{
    public partial class OSD : GBT_Comm_Fun.IGBT_UWP_Capability_interface
    {
        /// <summary>
        /// Returns true only when the text parses into a non-null command whose Cmd is SET or GET,
        /// whether or not the ItemID is known. It returns false, with retStr left empty, when
        /// parsing fails or Cmd is anything else. retStr carries the JSON or plain-text reply.
        /// Several SET cases leave it empty.
        /// </summary>
        public bool Get_SetCapability_wpf(string Command, out string retStr)
        {
            bool result = false;

            retStr = string.Empty;

            string curDir = Directory.GetCurrentDirectory();

            MonitorCmd cmd;
            // TryPhase both checks and builds the command. The null check below guards against a
            // successful parse that still yields no object.
            if (MonitorCmd.TryPhase(Command, out cmd))
            {
                if (cmd == null)
                {
                    return result;
                }

                string retString = string.Empty;

                if (cmd.Cmd == CMD_Order.SET)
                {
                    // Listeners get a readable trace of every SET before it is carried out.
                    // Because of the null-conditional call, having no subscribers is allowed.
                    retString = "Command is Set + Item ID = " + cmd.ItemID + " Item Value = " + cmd.ItemValue + " Command Action = " + cmd.Action + "\n";
                    GBT_RecivedCommand_Event?.Invoke(retString);

                    switch (cmd.ItemID)
                    {
                        // Keeps the class-level Monitor_Index and the control layer's active index
                        // in step. Case 177 later resets only Monitor_act_Index to 0, so the two
                        // can differ, and the hotkey cases and GET 132 read Monitor_Index.
                        case 1: //MonitorIndex
                            Monitor_Index = cmd.ItemValue;

                            OSD_DDCCI.Monitor_act_Index = Monitor_Index;

                            // When the selected device's handle reports index 1, its HID channel
                            // is opened through RTK_HUB with the handle stored on the device
                            // entry.
                            if (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].m_handle.index == 1)
                            {
                                RTK_HUB.RTK_Open_mutiHID(OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].m_handle.Realtek);
                            }

                            break;

                        case 44://Audio Surrond 
                            // Changing item 44 changes the picture mode, so the mode is re-read
                            // after the write, with pauses of 20 ms and 700 ms. The name of the
                            // resulting mode is returned in retStr.
                            OSD_DDCCI.SetMonitorFunc(cmd.ItemID, cmd.ItemValue);
                            Thread.Sleep(20);
                            OSD_DDCCI.PictureModeChange();
                            Thread.Sleep(700);   
                            retStr = GetNewPictureMode(cmd.ItemID, cmd.ItemValue); //new PictureMode                    
                            break;

                        case 14:

                            // Both branches send the value and return the resulting picture-mode
                            // name, so callers get the same reply for every model.
                            if ((OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model == "FO48U") || (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model == "FV43U"))
                            {
         
                                OSD_DDCCI.SetMonitorFunc(cmd.ItemID, cmd.ItemValue);
                                retStr = GetNewPictureMode(cmd.ItemID, cmd.ItemValue);                                            
                            }
                            else
                            {
                                OSD_DDCCI.SetMonitorFunc(cmd.ItemID, cmd.ItemValue);
                                retStr = GetNewPictureMode(cmd.ItemID, cmd.ItemValue);//new PictureMode
                            }
                           
                            break;

                        // Accepted with no action, but the method still returns true.
                        case 195:
                            break;

                        case 197:

                            // The payload names a model and a picture-mode ID. Every connected
                            // monitor whose trimmed model equals ModelName gets that mode, so two
                            // identical monitors are both changed.
                            APLinkNotify apmsg = Monitor_Comm_Lib.JsonFunc.Deserialize<APLinkNotify>(cmd.ItemDataOrTemp);

                            for (int i = 0; i < OSD_DDCCI.MonitorDev.Count; i++)
                            {
                                //Picture ID
                                int picID = apmsg.PictureModeID;

                                // Text from the first underscore onward is dropped before the
                                // comparison, so "ABC_X" is compared as "ABC".
                                string model = OSD_DDCCI.MonitorDev[i].Soc_model;
                                int f = model.IndexOf("_"); //I don't want to see model name with extend character = "_"
                                if (f != -1)
                                {
                                    model = model.Substring(0, f);
                                }

                                if (model == apmsg.ModelName)
                                {
                                    // Only the active monitor is re-read and named. For any other
                                    // match retStr is set to empty. retStr therefore reflects the
                                    // last matching monitor in index order: if the active monitor
                                    // is index 0 and a second match is index 1, the reply ends up
                                    // empty.
                                    if (i == OSD_DDCCI.Monitor_act_Index) //Target to Active Monitor
                                    {
                                        OSD_DDCCI.APP_Link_SetPicture(i, picID);
                                        OSD_DDCCI.PictureModeChange();                                     
                                        retStr = GetNewPictureMode(44, picID); //new PictureMode
                                    }
                                    else                             //Target to other monitor
                                    {
                                        OSD_DDCCI.APP_Link_SetPicture(i, picID);                                     
                                        retStr = "";
                                    }
                                }
                            }
                            break;

                        case 194:
                            // The language code is upper-cased before it is passed to
                            // LangArrayFill, so "en" and "EN" are treated the same.
                            LangArrayFill(cmd.ItemDataOrTemp.ToUpper());
                            break;
                     
                        case 192:
                            // The firmware-check result is delivered only through UI_Event, never
                            // through retStr. With no subscriber this case does nothing, not even
                            // the web query.
                            if (UI_Event != null)
                            {
                                List<Device_Capability_Desp> retDev = new List<Device_Capability_Desp>();

                                // Refreshes OSD_DDCCI.WebFW_Info, the list of published firmware
                                // entries that the loop below compares against.
                                OSD_DDCCI.Web_GetInfo();

                                // Counts the update entries added. Zero means the device is still
                                // reported, with an empty Update_List.
                                int f_count = 0;

                                // One descriptor is built for the device at index cmd.ItemValue
                                // and added to retDev at most once.
                                Device_Capability_Desp tmp_Dev = new Device_Capability_Desp();

                                List<UpdateItemInfo> tmpItem = new List<UpdateItemInfo>();
                                // This item describes the installed firmware. It is placed under
                                // Update_List_UpToDate whether or not an update exists.
                                UpdateItemInfo item_up_tmp = new UpdateItemInfo();

                                item_up_tmp.isSelected = false;
                                item_up_tmp.Product = Category_ID_Enum.MONITOR;
                                item_up_tmp.ItemType = UpdateType.MONITOR;
                                item_up_tmp.GroupName = UpdateGroup.MONITOR;

                                string ModelType = " ";

                                string model = OSD_DDCCI.MonitorDev[cmd.ItemValue].Soc_model;
                                int f = model.IndexOf("_"); //I don't want to see model name with extend character = "_"
                                if (f != -1)
                                {
                                    model = model.Substring(0, f);
                                }

                                // AOR_GBT_flag picks one of two brand prefixes for the display
                                // name. Any non-zero value takes the second prefix.
                                if (OSD_DDCCI.MonitorDev[cmd.ItemValue].AOR_GBT_flag == 0)
                                {
                                    ModelType = "SELTEVIA　" + model + " Gaming Monitor";

                                }
                                else
                                {
                                    ModelType = "NORRANO　" + model + " Gaming Monitor";
                                }

                                item_up_tmp.Name = ModelType;
                                item_up_tmp.FileSize = "0";
                                item_up_tmp.Link = "";

                                //===========Keep local version of firmware===========
                                int devFW_Ver = int.Parse(OSD_DDCCI.MonitorDev[cmd.ItemValue].fw_version);
                                // fw_version must be an integer string, or int.Parse throws before
                                // anything is sent. Values below 10 are zero-padded: "9" gives
                                // "09" and Version "F09", while "12" stays "12" and gives "F12".
                                string CurDevVersion;
                                if (devFW_Ver < 10)
                                {
                                    CurDevVersion = string.Format("{0:D2}", devFW_Ver); //If less than 10, i.e. 09, then show 09, not 9
                                }
                                else
                                {
                                    CurDevVersion = OSD_DDCCI.MonitorDev[cmd.ItemValue].fw_version;
                                }

                                item_up_tmp.Version = "F" + CurDevVersion;

                                // The up-to-date entry has no newer version, so it carries the
                                // placeholder "F00".
                                item_up_tmp.NewVersion = "F00";

                                item_up_tmp.ItemDescription = new DetailInformation { Category = UpdateType.MONITOR, ProductType = Category_ID_Enum.MONITOR };


                                item_up_tmp.Status = new StatusInfo
                                {
                                    StatusMsg = SetupStatus.AVAILABLE,
                                    ProgressValue = 0
                                };


                                tmpItem.Add(item_up_tmp);
                                // This JSON list holds the one local item. It is the value stored
                                // under Update_List_UpToDate.
                                string up_to_date_json = Newtonsoft.Json.JsonConvert.SerializeObject(tmpItem);
                                List<string> NewList1 = JsonConvert.DeserializeObject(up_to_date_json) as List<string>;



                                // A new dictionary for each request. The Add calls below throw if
                                // a key repeats, which the one-shot break prevents.
                                tmp_Dev.Ext_Desp = new Dictionary<string, string>();
                                tmp_Dev.Ext_Desp.Add("Update_List_UpToDate", up_to_date_json);


                                // Looks for a web entry whose model equals the device's full
                                // Soc_model, suffix included, and whose version is numerically
                                // higher. Both are converted to integers, so "9" counts as lower
                                // than "10".
                                for (int i = 0; i < OSD_DDCCI.WebFW_Info.Count; i++)
                                {

                                    // After the first update is reported, update_1_only is 1 and
                                    // every later pass breaks at once, even on a later call. That
                                    // keeps a second "Update_List" key out of Ext_Desp. Only case
                                    // 177 sets it back to 0.
                                    if ((update_1_only != 0)  || (cmd.ItemValue >= OSD_DDCCI.MonitorDev.Count) )
                                    {
                                        break; //update_1_only;
                                    }

                                    if (OSD_DDCCI.MonitorDev[cmd.ItemValue].Soc_model == OSD_DDCCI.WebFW_Info[i].Model)
                                    {
                                        // Found that target Model same as Web Info

                                        if ( Convert.ToInt32(OSD_DDCCI.MonitorDev[cmd.ItemValue].fw_version) < Convert.ToInt32(OSD_DDCCI.WebFW_Info[i].FW_Ver))
                                        {
                                            // Fills in the device fields only when an update is
                                            // found. On the empty-list path these stay at their
                                            // defaults.
                                            tmp_Dev.Support_Flag = 64;
                                            tmp_Dev.Device_Category_ID = (int)Category_ID_Enum.MONITOR;

                                            tmp_Dev.Device_ID = cmd.ItemValue;


                                            tmp_Dev.Device_Desp_Name = OSD_DDCCI.WebFW_Info[i].Model;
                                            tmp_Dev.Ext_Desp.Add("Cap_Update", "Update_List");

                                            List<UpdateItemInfo> tmpItem2 = new List<UpdateItemInfo>();
                                            UpdateItemInfo item_up = new UpdateItemInfo();

                                            item_up.isSelected = false;

                                            // The update entry uses the full Soc_model, suffix
                                            // included, with two spaces before the suffix text.
                                            // The up-to-date entry uses the trimmed model.
                                            ModelType = " ";
                                            if (OSD_DDCCI.MonitorDev[cmd.ItemValue].AOR_GBT_flag == 0)
                                            {
                                                ModelType = "SELTEVIA　" + OSD_DDCCI.MonitorDev[cmd.ItemValue].Soc_model + "  Gaming Monitor";
                                            }
                                            else
                                            {
                                                ModelType = "NORRANO　" + OSD_DDCCI.MonitorDev[cmd.ItemValue].Soc_model + "  Gaming Monitor";
                                            }
                                            item_up.Name = ModelType;


                                            item_up.ItemType = UpdateType.MONITOR;
                                            item_up.Product = Category_ID_Enum.MONITOR;

                                            //===========Keep local version of firmware===========
                                            item_up.Version = "F" + CurDevVersion;
                                            //====================================================


                                            //========= Now come to web version of firmware =========
                                            int devFW_NewVer = int.Parse(OSD_DDCCI.WebFW_Info[i].FW_Ver); //Got new version from Web

                                            // A web version outside 0 to 99 is shown as "N/A", so
                                            // NewVersion becomes "FN/A". Inside that range the
                                            // padding test reads devFW_Ver, the installed version,
                                            // not the web version.
                                            string CurWebVersion = "N/A";

                                            if ((devFW_NewVer >= 0) && (devFW_NewVer <= 99))
                                            {
                                                if (devFW_Ver < 10)
                                                {
                                                    CurWebVersion = string.Format("{0:D2}", devFW_NewVer); //If less than 10, i.e. 09, then show 09, not 9
                                                }
                                                else
                                                {
                                                    CurWebVersion = OSD_DDCCI.WebFW_Info[i].FW_Ver;
                                                }

                                            }
                                            //====================================================

                                            item_up.NewVersion = "F" + CurWebVersion;

                                            // Descriptions holds the full Soc_model and Version
                                            // holds the raw web version string. Case 193 matches
                                            // on exactly these two values, so they must keep this
                                            // form.
                                            item_up.ItemDescription = new DetailInformation
                                            {
                                                Version = OSD_DDCCI.WebFW_Info[i].FW_Ver,
                                                Category = UpdateType.MONITOR,
                                                ProductType = Category_ID_Enum.MONITOR,
                                                ReleasedDate = OSD_DDCCI.WebFW_Info[i].Date,
                                                FileSize = OSD_DDCCI.WebFW_Info[i].size.ToString(),
                                                Descriptions = OSD_DDCCI.MonitorDev[cmd.ItemValue].Soc_model,

                                            };


                                            item_up.FileSize = OSD_DDCCI.WebFW_Info[i].size.ToString();

                                            item_up.RequireRestart = false;

                                            item_up.Status = new StatusInfo
                                            {
                                                StatusMsg = SetupStatus.AVAILABLE,
                                                ProgressValue = 0
                                            };

                                            item_up.GroupName = UpdateGroup.MONITOR;


                                            string webFWlUrl = OSD_Interface.Get_FW_Server_Addr("http://updates.example/base3/GCCDB/monitor/"
                                                + OSD_DDCCI.WebFW_Info[i].Model + "/" + OSD_DDCCI.WebFW_Info[i].Model
                                                + "_F" + OSD_DDCCI.WebFW_Info[i].FW_Ver + ".exe");

                                            item_up.Link = "";
                                            tmpItem2.Add(item_up);
                                            f_count++;

                                            // The JSON of the one-item update list is what the UI
                                            // receives under Update_List.
                                            string json = Newtonsoft.Json.JsonConvert.SerializeObject(tmpItem2);

                                            tmpItem2 = JsonConvert.DeserializeObject(json) as List<UpdateItemInfo>;

                                            tmp_Dev.Ext_Desp.Add("Update_List", json);
                                            // Marks the device as having an update on offer. Case
                                            // 193 skips any device whose update_flag is not 1.
                                            OSD_DDCCI.Change_Update_Flag(cmd.ItemValue, 1);
                                            retDev.Add(tmp_Dev);

                                            // Sets the one-shot marker, so later 192 requests
                                            // report no update for any device until 177 runs
                                            // again.
                                            update_1_only = 1;

                                        }
                                    }
                                }

                                // When no newer web version is found, the device is still
                                // reported, with an empty Update_List next to its up-to-date
                                // entry.
                                if (f_count == 0)
                                {
                                    tmp_Dev.Ext_Desp.Add("Update_List", "");
                                    retDev.Add(tmp_Dev);
                                }

                                UI_Event?.Invoke(retDev);
                            }

                            break;
                        
                        case 193:
                            List<UpdateItemInfo> UpItemFW = new List<UpdateItemInfo>();
                            // The payload is the list the UI sent back, with the user's choices in
                            // isSelected. cmd.ItemValue names the device the request is for.
                            UpItemFW = JsonConvert.DeserializeObject<List<UpdateItemInfo>>(cmd.ItemDataOrTemp);

                            for (int i = 0; i < UpItemFW.Count; i++)
                            {
                                UpdateItemInfo SelectUpItems = new UpdateItemInfo();

                                SelectUpItems = UpItemFW[i];

                                // An item is installed only if it is a selected monitor entry, its
                                // Descriptions equals the requested device's Soc_model, and that
                                // device was flagged by an earlier 192 call.
                                if ((SelectUpItems.ItemType == UpdateType.MONITOR) &&
                                    (SelectUpItems.Product == Category_ID_Enum.MONITOR) &&
                                    (SelectUpItems.isSelected == true) &&
                                    (OSD_DDCCI.MonitorDev[cmd.ItemValue].Soc_model == SelectUpItems.ItemDescription.Descriptions) &&
                                    (OSD_DDCCI.MonitorDev[cmd.ItemValue].update_flag == 1)
                                    ) //Let's Update Firmware               
                                {
                                    // Every connected monitor with the same model is checked. A
                                    // monitor is updated when its installed version equals the
                                    // item's Version without the leading "F": "F09" gives 9, which
                                    // matches fw_version "9" or "09".
                                    for (int monitor_idx = 0; monitor_idx < OSD_DDCCI.MonitorDev.Count; monitor_idx++)
                                    {
                                        if ((OSD_DDCCI.MonitorDev[monitor_idx].Soc_model == SelectUpItems.ItemDescription.Descriptions) &&
                                           (int.Parse(OSD_DDCCI.MonitorDev[monitor_idx].fw_version) == int.Parse(SelectUpItems.Version.Substring(1))))
                                        {
                                            for (int Web_id = 0; Web_id < OSD_DDCCI.WebFW_Info.Count; Web_id++)
                                            {
                                                // The web entry is found by exact string match on
                                                // version and model, both taken from ItemDescription
                                                // as filled in by case 192.
                                                if ((OSD_DDCCI.WebFW_Info[Web_id].FW_Ver == SelectUpItems.ItemDescription.Version) &&
                                                   (OSD_DDCCI.WebFW_Info[Web_id].Model == SelectUpItems.ItemDescription.Descriptions)) //Model Name Right OK
                                                {
                                                    string Webpath = OSD_Interface.Get_FW_Server_Addr("http://updates.example/base3/GCCDB/monitor");
                                                    string filename = "model+ver+date";
                                                    // The file name is model, version and date joined
                                                    // with no separators, plus ".bin". Spaces are then
                                                    // replaced by underscores, so a date text "X Y"
                                                    // becomes "X_Y" in the name.
                                                    filename = OSD_DDCCI.WebFW_Info[Web_id].Model + OSD_DDCCI.WebFW_Info[Web_id].FW_Ver + OSD_DDCCI.WebFW_Info[Web_id].Date + ".bin";
                                                    filename = filename.Replace(' ', '_');


                                                    string download_url = Webpath + "/" + filename;

                                                    string setupfilename;
                                                    // The existence check, and the download below, each
                                                    // count a non-zero return as success. On a zero
                                                    // return the item is skipped with no status report.
                                                    if (OSD_DDCCI.Check_WEB_Exists(download_url, out setupfilename) != 0)
                                                    {
                                                        // The UI sees DOWNLOADING before the transfer begins
                                                        // and Started once the file is on disk.
                                                        report_downloading_event(monitor_idx, Web_id, SetupStatus.DOWNLOADING);

                                                        if (HTTP_DL_LIB.Get_File_By_HTTP_Request_2(download_url, filename) != 0)
                                                        {
                                                            report_downloading_event(monitor_idx, Web_id, SetupStatus.Started);


                                                            Update_args args;
                                                            args = new Update_args()
                                                            {
                                                            };

                                                            // The flash runs on a BackgroundWorker, so this call
                                                            // returns before the update ends. UpdateProgress
                                                            // does the work, During_UpdateProgress handles
                                                            // progress reports and After_UpdateProgress handles
                                                            // completion.
                                                            BackgroundWorker backgroundWorker = new BackgroundWorker()
                                                            {
                                                                WorkerSupportsCancellation = true,
                                                                WorkerReportsProgress = true
                                                            };


                                                            backgroundWorker.DoWork += new DoWorkEventHandler(UpdateProgress);

                                                            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(During_UpdateProgress);

                                                            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(After_UpdateProgress);


                                                            // The worker gets the monitor index, the model, the
                                                            // downloaded file name and the matching web entry
                                                            // index through Update_args. status starts at 2.
                                                            args.update_index = monitor_idx;
                                                            args.Update_model = OSD_DDCCI.MonitorDev[monitor_idx].Soc_model;
                                                            args.Update_file_name = filename;
                                                            args.MapWeb_ID = Web_id;

                                                            args.status = 2;

                                                            // One worker starts for each matching monitor and
                                                            // web entry, so two identical monitors each get
                                                            // their own update running at the same time.
                                                            backgroundWorker.RunWorkerAsync(argument: args);
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }



                            }
                            break;



                        case 55:
                            // Commands from the DLL carry a full crosshair image. Other sources
                            // send only an index, which goes out as a normal DDC write.
                            if (cmd.Action == CMD_Action.CMD_FROM_DLL)  //By DLL and Crosshair SDK
                            {
                                // The deserialized CrossFile supplies the colour and the byte
                                // pattern. The index is stored and saved before the pattern is
                                // drawn, so DrawCrosshair and later reads see the new index.
                                CrossFile cross_info = Monitor_Comm_Lib.JsonFunc.Deserialize<CrossFile>(cmd.ItemDataOrTemp);
                                int tmp_cross_color = cross_info.color;

                                OSD_DDCCI.Crosshair_Index = cmd.ItemValue;


                                byte[] tmp_cross_Array = new byte[5184];
                                tmp_cross_Array = cross_info.bArray;

                                OSD_DDCCI.SaveCrosshairIndex(OSD_DDCCI.Crosshair_Index);
                                OSD_DDCCI.DrawCrosshair(tmp_cross_Array, tmp_cross_color, OSD_DDCCI.Crosshair_Index);

                            }
                            else
                            {
                                OSD_DDCCI.SetMonitorFunc(cmd.ItemID, cmd.ItemValue);
                                // A value of 0 is sent but not remembered, so lastCrosshair keeps
                                // the last non-zero crosshair for GET 55 to restore.
                                if (cmd.ItemValue != 0)
                                {
                                    lastCrosshair = cmd.ItemValue;
                                }
                            }

                            break;


                        case 145:
                            // HOTKEY_Type of the monitor at Monitor_Index picks the file: 0 gives
                            // HOTKEY.xml and 1 to 4 give HOTKEY_1.xml to HOTKEY_4.xml. Any other
                            // type leaves all files untouched. cmd.Action is passed as an integer
                            // to RefreshHOTKEY.
                            HotKeyItem tmp_hot_item = Monitor_Comm_Lib.JsonFunc.Deserialize<HotKeyItem>(cmd.ItemDataOrTemp);
                            if (OSD_DDCCI.MonitorDev[Monitor_Index].HOTKEY_Type == 0)
                            {
                                OSD_DDCCI.RefreshHOTKEY("HOTKEY.xml", (int)cmd.Action, tmp_hot_item.Id, tmp_hot_item.Name, tmp_hot_item.Combo1Select, tmp_hot_item.Combo2Select);
                            }
                            else if (OSD_DDCCI.MonitorDev[Monitor_Index].HOTKEY_Type == 1)
                            {
                                OSD_DDCCI.RefreshHOTKEY("HOTKEY_1.xml", (int)cmd.Action, tmp_hot_item.Id, tmp_hot_item.Name, tmp_hot_item.Combo1Select, tmp_hot_item.Combo2Select);
                            }
                            else if (OSD_DDCCI.MonitorDev[Monitor_Index].HOTKEY_Type == 2)
                            {
                                OSD_DDCCI.RefreshHOTKEY("HOTKEY_2.xml", (int)cmd.Action, tmp_hot_item.Id, tmp_hot_item.Name, tmp_hot_item.Combo1Select, tmp_hot_item.Combo2Select);
                            }
                            else if (OSD_DDCCI.MonitorDev[Monitor_Index].HOTKEY_Type == 3)
                            {
                                OSD_DDCCI.RefreshHOTKEY("HOTKEY_3.xml", (int)cmd.Action, tmp_hot_item.Id, tmp_hot_item.Name, tmp_hot_item.Combo1Select, tmp_hot_item.Combo2Select);
                            }
                            else if (OSD_DDCCI.MonitorDev[Monitor_Index].HOTKEY_Type == 4)
                            {
                                OSD_DDCCI.RefreshHOTKEY("HOTKEY_4.xml", (int)cmd.Action, tmp_hot_item.Id, tmp_hot_item.Name, tmp_hot_item.Combo1Select, tmp_hot_item.Combo2Select);
                            }
                            

                            break;

                        case 146:
                            // Same file choice as case 145, driven by the same payload fields.
                            // Only the ItemID differs.
                            HotKeyItem tmp_hot_item_2 = Monitor_Comm_Lib.JsonFunc.Deserialize<HotKeyItem>(cmd.ItemDataOrTemp);

                            if (OSD_DDCCI.MonitorDev[Monitor_Index].HOTKEY_Type == 0)
                            {
                                OSD_DDCCI.RefreshHOTKEY("HOTKEY.xml", (int)cmd.Action, tmp_hot_item_2.Id, tmp_hot_item_2.Name, tmp_hot_item_2.Combo1Select, tmp_hot_item_2.Combo2Select);
                            }
                            else if (OSD_DDCCI.MonitorDev[Monitor_Index].HOTKEY_Type == 1)
                            {
                                OSD_DDCCI.RefreshHOTKEY("HOTKEY_1.xml", (int)cmd.Action, tmp_hot_item_2.Id, tmp_hot_item_2.Name, tmp_hot_item_2.Combo1Select, tmp_hot_item_2.Combo2Select);
                            }
                            else if (OSD_DDCCI.MonitorDev[Monitor_Index].HOTKEY_Type == 2)
                            {
                                OSD_DDCCI.RefreshHOTKEY("HOTKEY_2.xml", (int)cmd.Action, tmp_hot_item_2.Id, tmp_hot_item_2.Name, tmp_hot_item_2.Combo1Select, tmp_hot_item_2.Combo2Select);
                            }
                            else if (OSD_DDCCI.MonitorDev[Monitor_Index].HOTKEY_Type == 3)
                            {
                                OSD_DDCCI.RefreshHOTKEY("HOTKEY_3.xml", (int)cmd.Action, tmp_hot_item_2.Id, tmp_hot_item_2.Name, tmp_hot_item_2.Combo1Select, tmp_hot_item_2.Combo2Select);
                            }
                            else if (OSD_DDCCI.MonitorDev[Monitor_Index].HOTKEY_Type == 4)
                            {
                                OSD_DDCCI.RefreshHOTKEY("HOTKEY_4.xml", (int)cmd.Action, tmp_hot_item_2.Id, tmp_hot_item_2.Name, tmp_hot_item_2.Combo1Select, tmp_hot_item_2.Combo2Select);
                            }


                            break;

                        case 177://Send VID and PID of USB to Fireware for monitor detect

                            // Clears the one-shot update marker, so the next 192 request can
                            // report an update again.
                            update_1_only = 0;

                            // The text must contain "VID_" and "PID_", each followed by at least
                            // four characters. The four characters after each marker are the
                            // values compared below.
                            string input = cmd.ItemDataOrTemp;
                            int startIndex = input.IndexOf("VID_", 0);
                            string subString = input.Substring(startIndex + 4, 4);

                            startIndex = input.IndexOf("PID_", 0);

                            string subString2 = input.Substring(startIndex + 4, 4);


                            // Starts as "FAIL" and becomes "OK" only when a VID and PID pair is
                            // accepted, even though the scan result is stored separately.
                            retStr = "FAIL";
                            // Values are upper-cased before comparison, so lower-case hex in the
                            // device path also matches. There are two accepted VID values, the
                            // first with two accepted PIDs and the second with one.
                            if (subString.ToUpper() == "2109")
                            {

                                if ((subString2.ToUpper() == "8883") || (subString2.ToUpper() == "8886"))
                                {
                                    // A recognised device triggers a full re-scan whose result is
                                    // kept in monitor_support for GET 1. The active monitor and
                                    // the crosshair index are then reset to 0, and the crosshair
                                    // index is saved.
                                    monitor_support = OSD_DDCCI.GetMonitorAllInfo();
                                    

                                    OSD_DDCCI.Monitor_act_Index = 0;
                                    OSD_DDCCI.Crosshair_Index = 0;
                                    OSD_DDCCI.SaveCrosshairIndex(OSD_DDCCI.Crosshair_Index);
                                    retStr = "OK";
                                }
                            }
                            else if (subString.ToUpper() == "0BDA")
                            {
                                if (subString2.ToUpper() == "1100")
                                {
                                    monitor_support = OSD_DDCCI.GetMonitorAllInfo();
                                    

                                    OSD_DDCCI.Monitor_act_Index = 0;
                                    OSD_DDCCI.Crosshair_Index = 0;
                                    OSD_DDCCI.SaveCrosshairIndex(OSD_DDCCI.Crosshair_Index);

                                    retStr = "OK";
                                }
                            }

                            break;
                        case 178:
                            // ItemValue is taken as the integer value of a window handle and
                            // stored for the control layer.
                            OSD_DDCCI.Wnd_Handle = new IntPtr(cmd.ItemValue);

                            break;


                        case 179:
                            // Only hotkey Id 786 is handled. Any other Id leaves retStr empty.
                            byte newValue = 0;
                            HotKeyItem tmp_hot_item2 = Monitor_Comm_Lib.JsonFunc.Deserialize<HotKeyItem>(cmd.ItemDataOrTemp);


                            retStr = "";
                            if (tmp_hot_item2.Id == 786) //Hotkey is DDC_64
                            {                               
                                // Looks for the active monitor's hotkey entry whose reg equals
                                // Combo1Select, runs its DDC ID and value, and keeps the byte that
                                // SetHotKeyFun returns. If several entries match, each runs and
                                // the last one decides retStr.
                                for (int i = 0; i < OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].monitor_hotkey.Count; i++) //Find Hotkey to DDC
                                {
                                    if (tmp_hot_item2.Combo1Select == OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].monitor_hotkey[i].reg)
                                    {
                                        newValue = OSD_DDCCI.SetHotKeyFun(OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].monitor_hotkey[i].DDC_ID, OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].monitor_hotkey[i].DDC_value); //Excute Hotkey DDC

                                        // For DDC ID 44 the reply carries the new picture-mode
                                        // name with the ID and value that were sent. For other IDs
                                        // it carries the ID and the byte returned by the device.
                                        if (44 == OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].monitor_hotkey[i].DDC_ID)
                                        {
                                            Thread.Sleep(20);
                                            OSD_DDCCI.PictureModeChange();
                                            Thread.Sleep(20);
                                            //Audio Surond only need return PictureMode Name, PictureMode ID will be unavailable

                                            HotKeyItem AudioSurond_newItem = new HotKeyItem()                                                           
                                            {
                                                Name = GetNewPictureMode(OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].monitor_hotkey[i].DDC_ID, OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].monitor_hotkey[i].DDC_value), 
                                                Id = OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].monitor_hotkey[i].DDC_ID, 
                                                Combo1Select = OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].monitor_hotkey[i].DDC_value
                                            };
                                            retStr = Monitor_Comm_Lib.JsonFunc.Serialize(AudioSurond_newItem); //new PictureMode
                                        }
                                        else
                                        {
                                            HotKeyItem newItem = new HotKeyItem()
                                            {
                                                Id = OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].monitor_hotkey[i].DDC_ID,
                                                Combo1Select = newValue
                                            };
                                            retStr = Monitor_Comm_Lib.JsonFunc.Serialize(newItem);
                                        }
                                    }                                  
                                }                                                                                  
                            }
                            break;

                        case 19:
                        case 17:
                            // Items 19 and 17 share one toggle. Either command flips
                            // global_audio_sw (0 becomes 1, anything else becomes 0), and both
                            // items are then written with that value. The command's own ItemValue
                            // is ignored.
                            if (global_audio_sw == 0)
                            {
                                global_audio_sw = 1;
                            }
                            else
                            {
                                global_audio_sw = 0;
                            }
                            OSD_DDCCI.SetMonitorFunc(19, global_audio_sw);
                            OSD_DDCCI.SetMonitorFunc(17, global_audio_sw);
                            break;
                        default:
                            // Any other SET ItemID is passed straight to the monitor as an ID and
                            // value pair.
                            OSD_DDCCI.SetMonitorFunc(cmd.ItemID, cmd.ItemValue);
                            break;
                    }

                    // A SET is reported as handled even for no-op cases and unmatched inputs, such
                    // as an unknown VID.
                    result = true;
                }
                else if (cmd.Cmd == CMD_Order.GET)
                {
                    // Same listener trace as for SET, without the action field.
                    retString = "Command is Get + Item ID = " + cmd.ItemID + " Item Value = " + cmd.ItemValue + "\n";
                    GBT_RecivedCommand_Event?.Invoke(retString);

                    switch (cmd.ItemID)
                    {
                        // Returns the monitor at cmd.ItemValue as JSON: its trimmed model name,
                        // every picture mode as a name and ID pair, and a connection type.
                        case 196:
                            MonitorModel mm = new MonitorModel();
                            string model = OSD_DDCCI.MonitorDev[cmd.ItemValue].Soc_model;
                            int f = model.IndexOf("_"); //I don't want to see model name with extend character = "_"
                            if (f != -1)
                            {
                                model = model.Substring(0, f);
                            }
                            mm.ModelName = model;

                            mm.PictureModeList.Clear();
                            for (int i = 0; i < OSD_DDCCI.MonitorDev[cmd.ItemValue].PictureMode_ID.Count; i++)
                            {
                                HotKeyItem hot1 = new HotKeyItem();
                                hot1.Name = OSD_DDCCI.MonitorDev[cmd.ItemValue].PictureMode_ID[i].Mode_Name;
                                hot1.Id = OSD_DDCCI.MonitorDev[cmd.ItemValue].PictureMode_ID[i].Mode_ID;

                                mm.PictureModeList.Add(hot1);
                            }

                            // HDIM_USB of 1 gives HDIM and 0 gives USB_C. Any other value gives
                            // TV.
                            mm.Type = MonitorType.HDIM; //default

                            if (OSD_DDCCI.MonitorDev[cmd.ItemValue].HDIM_USB == 1)
                            {
                                mm.Type = MonitorType.HDIM;
                            }
                            else if (OSD_DDCCI.MonitorDev[cmd.ItemValue].HDIM_USB == 0)
                            {
                                mm.Type = MonitorType.USB_C;
                            }
                            else
                            {
                                mm.Type = MonitorType.TV;
                            }

                            retStr = Monitor_Comm_Lib.JsonFunc.Serialize(mm);


                            break;

                        case 0:
                            // Returns GetAllData's reply. If dash_on_off is 1, item 24 is then
                            // written with 1.
                            retStr = GetAllData(); //Return DDC All

                            if (dash_on_off == 1)
                            {
                                OSD_DDCCI.SetMonitorFunc(24, 1);
                            }
                            break;

                        case 1:
                            // Reports the result of the last 177 detection, not a fresh query.
                            MonitorItem monitorItem = new MonitorItem()
                            {
                                ItemID = 1,
                                ItemValue = monitor_support,
                                ItemEnabled = event_sw.init_en
                            };
                            retStr = Monitor_Comm_Lib.JsonFunc.Serialize(monitorItem);
                            break;

                        case 45:
                            List<GBT_Item_Name> HDMI_Conbo_MG32UQ =
                             new List<GBT_Item_Name>()
                           {
                                new GBT_Item_Name(){Name="HDMI1",Id=0},
                                new GBT_Item_Name(){Name="HDMI2",Id=1},
                                new GBT_Item_Name(){Name="DP",Id=2},
                                 new GBT_Item_Name(){Name="TYPE C",Id=3}
                            };

                            List<GBT_Item_Name> KVM_Conbo_Q = new List<GBT_Item_Name>()
                            {
                                new GBT_Item_Name(){Name="HDMI1",Id=0},
                                new GBT_Item_Name(){Name="HDMI2",Id=1},
                                new GBT_Item_Name(){Name="DP",Id=2}
                            };

                            // The first character of the active model picks the input list. "M"
                            // gets the four-input list and "G" gets an empty list. Other models
                            // get the three-input list if they are among the names listed below,
                            // and the four-input list if not. An empty Soc_model throws on the
                            // index.
                            List<GBT_Item_Name> inputCombo = new List<GBT_Item_Name>();

                            if (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model[0] == 'M') //Start with "M" = Monitor
                            {
                                inputCombo = HDMI_Conbo_MG32UQ;
                            }
                            else if (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model[0] == 'G') //Start with "G" = TV, So Nothing to do
                            {

                            }
                            else //Rest other KVM
                            {
                                if ((OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model == "FI27Q") ||         //KVM 25K PRO                                                                                                                               
                                    (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model == "AD27QD") ||        //KVM 25K                                                                                                                                 
                                    (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model == "FI27Q-P") ||        //KVM 25K PRO N                                                                                                                          
                                    (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model == "FI27Q-X") ||
                                    (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model == "CV27F") ||
                                    (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model == "CVI27Q") ||
                                    //+++++The following doesn't support DDC/CI enable =====
                                    (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model == "FI25F") ||       //KD-25F-A8                                                                                                                               
                                    (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model == "KD25")                            //KD-25-A8                        
                                    )
                                {
                                    inputCombo = KVM_Conbo_Q;
                                }
                                else
                                {
                                    inputCombo = HDMI_Conbo_MG32UQ;
                                }
                            }

                            // ItemValue is fixed at 0. Only the list of choices is returned, not
                            // the current input.
                            MonitorItem videoInputItem = new MonitorItem()
                            {
                                ItemID = 45,
                                ItemValue = 0,
                                ItemDateOrTemplate = Monitor_Comm_Lib.JsonFunc.Serialize(inputCombo),
                                ItemEnabled = event_sw.init_en
                            };
                            retStr = Monitor_Comm_Lib.JsonFunc.Serialize(videoInputItem);
                            break;

                        case 55:
                            // Restores the last remembered crosshair and writes and saves it
                            // before replying. A value of 0, or any value above 4, falls back to
                            // 1: 3 stays 3, and both 0 and 5 become 1.
                            int cur_cross_index = lastCrosshair;
                            if (cur_cross_index == 0)
                            {
                                cur_cross_index = 1;
                            }

                            if (cur_cross_index > 4)
                            {
                                cur_cross_index = 1;
                            }

                            OSD_DDCCI.SetMonitorFunc(55, cur_cross_index);

                            OSD_DDCCI.SaveCrosshairIndex(cur_cross_index);
                            MonitorItem CrossItem = new MonitorItem()
                            {
                                ItemID = 55,
                                ItemValue = cur_cross_index, 
                                ItemEnabled = event_sw.init_en
                            }; //return UI index

                            retStr = Monitor_Comm_Lib.JsonFunc.Serialize(CrossItem);

                            break;
                        case 132:
                            // The current orientation is read from the monitor for every model,
                            // but only one model gets the real value back. All others get a fixed
                            // ItemValue of 99, with the same two-choice list.
                            int onoffVal = OSD_DDCCI.GetMonitorFunc(132);

                            List<GBT_Item_Name> Orientation_Conbo =
                            new List<GBT_Item_Name>()
                            {
                                new GBT_Item_Name(){Name="Landscape", Id=0},
                                new GBT_Item_Name(){Name="Portrait", Id=1}
                            };

                            //Disable this function temporarily.
                            if (OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "M28U")
                            {
                                MonitorItem item_Orientation = new MonitorItem()
                                {
                                    ItemID = 132,
                                    ItemValue = onoffVal,
                                    ItemDateOrTemplate = Monitor_Comm_Lib.JsonFunc.Serialize(Orientation_Conbo),
                                    ItemEnabled = event_sw.init_en
                                };
                                retStr = Monitor_Comm_Lib.JsonFunc.Serialize(item_Orientation);
                            }
                            else
                            {
                                MonitorItem item_Orientation = new MonitorItem()
                                {
                                    ItemID = 132,
                                    ItemValue = 99,
                                    ItemDateOrTemplate = Monitor_Comm_Lib.JsonFunc.Serialize(Orientation_Conbo),
                                    ItemEnabled = event_sw.init_en
                                };
                                retStr = Monitor_Comm_Lib.JsonFunc.Serialize(item_Orientation);
                            }


                            break;



                        // An unknown GET ItemID leaves retStr empty, yet the method still returns
                        // true.
                        default:
                            break;
                    }


                    result = true;
                }
            }

            string curDir2 = Directory.GetCurrentDirectory();

            // result is true only when a SET or GET branch ran to the end, and false after a
            // failed parse, a null command or another Cmd value.
            return result;


        }
    }
}
