using System;
using System.Collections.Generic;
using System.ComponentModel;
using GBT_Comm_Fun;
using Monitor_Comm_Lib;
using Newtonsoft.Json;

namespace OSDSidekick
{
    public partial class OSD : IGBT_UWP_Capability_interface
	{
		/// <summary>
		/// Recomputes the sRGB, FreeSync, colour-vibrance, brightness and contrast enable switches
		/// for the active monitor from the chosen picture mode Value. The first block sets baseline
		/// switches per model family, and the switch below then overrides them per model, so the
		/// order of the two blocks matters.
		/// </summary>
		public void Change_Event_Switch(int vcp_id, int Value)
		{
			// The sRGB mode index differs by family: 7 on FO42U, 6 when AOR_GBT_flag is 0, and 4
			// or 5 when the flag is 1, depending on HDIM_USB.
			if (OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FO42U")
			{
				if (Value == 7)
				{
					event_sw.sRGB_Not = 0;
					event_sw.sRGB_FreeSync = 0;
					event_sw.sRGB_ColorVib = 0;
					event_sw.Standard_Brightness = 1;
				}
				else
				{
					event_sw.sRGB_Not = 1;
					event_sw.sRGB_FreeSync = 1;
					event_sw.sRGB_ColorVib = 1;
					event_sw.Standard_Brightness = 1;
				}
			}
			else if (OSD_DDCCI.MonitorDev[Monitor_Index].AOR_GBT_flag == 0)
			{
				if (Value == 6)
				{
					event_sw.sRGB_Not = 0;
					event_sw.sRGB_FreeSync = 0;
					event_sw.sRGB_ColorVib = 0;
					event_sw.Standard_Brightness = 1;
				}
				else
				{
					event_sw.sRGB_Not = 1;
					event_sw.sRGB_FreeSync = 1;
					event_sw.sRGB_ColorVib = 1;
					event_sw.Standard_Brightness = 1;
				}
			}
			else if (OSD_DDCCI.MonitorDev[Monitor_Index].AOR_GBT_flag == 1)
			{
				if (OSD_DDCCI.MonitorDev[Monitor_Index].HDIM_USB == 0 && Value == 4)
				{
					event_sw.sRGB_Not = 0;
					event_sw.sRGB_FreeSync = 0;
					event_sw.sRGB_ColorVib = 0;
					event_sw.Standard_Brightness = 1;
				}
				else if (OSD_DDCCI.MonitorDev[Monitor_Index].HDIM_USB == 1 && Value == 5)
				{
					event_sw.sRGB_Not = 0;
					event_sw.sRGB_FreeSync = 0;
					event_sw.sRGB_ColorVib = 0;
					event_sw.Standard_Brightness = 1;
				}
				else
				{
					event_sw.sRGB_Not = 1;
					event_sw.sRGB_FreeSync = 1;
					event_sw.sRGB_ColorVib = 1;
					event_sw.Standard_Brightness = 1;
				}
			}
			string model;
			if (OSD_DDCCI.MonitorDev[Monitor_Index].AOR_GBT_flag == 0)
			{
				string soc_model = OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model;
				model = soc_model;
				switch (model)
				{
				case "FI27Q":
					if (Value == 6)
					{
						event_sw.sRGB_Not = 0;
						event_sw.sRGB_FreeSync = 0;
						event_sw.Standard_Brightness = 1;
						event_sw.sRGB_ColorVib = 1;
					}
					break;
				case "FO42U":
					if (Value == 7)
					{
						event_sw.sRGB_Not = 0;
						event_sw.sRGB_FreeSync = 0;
					}
					break;
				// On these models mode 0 disables Standard_Brightness, which the baseline block
				// above always sets to 1.
				case "FV43U":
					if (Value == 0)
					{
						event_sw.Standard_Brightness = 0;
					}
					else if (Value == 6)
					{
						event_sw.sRGB_Not = 0;
						event_sw.sRGB_FreeSync = 0;
					}
					break;
				case "FO48U":
					if (Value == 0)
					{
						event_sw.Standard_Brightness = 0;
					}
					else if (Value == 6)
					{
						event_sw.sRGB_Not = 0;
						event_sw.sRGB_FreeSync = 1;
					}
					break;
				case "FI32Q X":
				case "FI32U":
					if (Value == 6)
					{
						event_sw.sRGB_Not = 0;
						event_sw.sRGB_FreeSync = 1;
					}
					break;
				// This model changes Standard_Contrast only, and sets it in both branches so the
				// value never carries over from an earlier mode.
				case "FI27Q-X":
					if (Value == 6)
					{
						event_sw.Standard_Contrast = 0;
					}
					else
					{
						event_sw.Standard_Contrast = 1;
					}
					break;
				default:
					if (Value == 6)
					{
						event_sw.sRGB_Not = 0;
						event_sw.sRGB_FreeSync = 0;
					}
					break;
				}
			}
			else if (OSD_DDCCI.MonitorDev[Monitor_Index].AOR_GBT_flag == 1)
			{
				string soc_model = OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model;
				model = soc_model;
				switch (model)
				{
				case "M32U":
				case "M32U_1":
				case "M28U":
				case "M34WQ":
				case "G27F 2":
				case "G27F 2_1":
				case "M27Q P":
				case "G32QC A":
				case "M27F":
				case "G32QC":
				case "M27F A":
				case "G27Q":
				case "G27F":
					if (Value == 5)
					{
						event_sw.sRGB_Not = 0;
						event_sw.sRGB_FreeSync = 1;
					}
					break;
				default:
					if (Value == 5 && OSD_DDCCI.MonitorDev[Monitor_Index].HDIM_USB == 1)
					{
						event_sw.sRGB_Not = 0;
						event_sw.sRGB_FreeSync = 0;
					}
					break;
				}
				// This check runs after the model switch, so with HDIM_USB at 0 and mode 4 it
				// overrides the FreeSync switch for every model in this family, including the
				// default case.
				if (OSD_DDCCI.MonitorDev[Monitor_Index].HDIM_USB == 0 && Value == 4)
				{
					event_sw.sRGB_Not = 0;
					event_sw.sRGB_FreeSync = 1;
				}
			}
		}

		private string GetNewPictureMode(int vcp_id, int Value)
		{
			List<MonitorItem> list = new List<MonitorItem>();
			list.Clear();
			// Only VCP 14 and 44 produce items; any other id sends and returns an empty list.
			if (vcp_id != 14)
			{
				if (vcp_id == 44)
				{
					Change_Event_Switch(44, Value);
					A0_6E(ref list);
				}
			}
			else
			{
				List<GBT_Item_Name> list2 = new List<GBT_Item_Name>();
				list2.Clear();
				list2.Add(new GBT_Item_Name
				{
					Name = LangArray[18],
					Id = 0
				});
				list2.Add(new GBT_Item_Name
				{
					Name = LangArray[17],
					Id = 1
				});
				list2.Add(new GBT_Item_Name
				{
					Name = LangArray[16],
					Id = 2
				});
				// The lists are enabled only when monitor_ddc[15] is 1, and are otherwise reported
				// as disabled while still carrying their current value.
				if (OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[15].current == 1)
				{
					MonitorItem item = new MonitorItem
					{
						ItemID = 20,
						ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[19].current,
						ItemDateOrTemplate = JsonFunc.Serialize(list2),
						ItemEnabled = event_sw.init_en
					};
					list.Add(item);
				}
				else
				{
					MonitorItem item2 = new MonitorItem
					{
						ItemID = 20,
						ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[19].current,
						ItemDateOrTemplate = JsonFunc.Serialize(list2),
						ItemEnabled = 0
					};
					list.Add(item2);
				}
				// list2 is reused; it is cleared only after the first list has been serialized, so
				// the two option lists stay separate.
				list2.Clear();
				list2.Add(new GBT_Item_Name
				{
					Name = LangArray[12],
					Id = 0
				});
				list2.Add(new GBT_Item_Name
				{
					Name = LangArray[13],
					Id = 1
				});
				list2.Add(new GBT_Item_Name
				{
					Name = LangArray[14],
					Id = 2
				});
				list2.Add(new GBT_Item_Name
				{
					Name = LangArray[15],
					Id = 3
				});
				if (OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[15].current == 1)
				{
					MonitorItem item3 = new MonitorItem
					{
						ItemID = 21,
						ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[20].current,
						ItemDateOrTemplate = JsonFunc.Serialize(list2),
						ItemEnabled = event_sw.init_en
					};
					list.Add(item3);
				}
				else
				{
					MonitorItem item4 = new MonitorItem
					{
						ItemID = 21,
						ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[20].current,
						ItemDateOrTemplate = JsonFunc.Serialize(list2),
						ItemEnabled = 0
					};
					list.Add(item4);
				}
				string soc_model = OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model;
				if (soc_model == "FO48U" || soc_model == "FV43U")
				{
					MonitorItem item5 = new MonitorItem
					{
						ItemID = 105,
						ItemEnabled = OSD_DDCCI.MonitorDev[Monitor_Index].KVM_Enable_Flag,
						ItemValue = (int)OSD_DDCCI.MonitorDev[Monitor_Index].KVM_BC
					};
					list.Add(item5);
				}
			}
			// Exceptions thrown by subscribers are discarded so that the serialized list is still
			// returned.
			try
			{
				if (list != null)
				{
					DDC_Event?.Invoke(list);
				}
			}
			catch
			{
			}
			return JsonFunc.Serialize(list);
		}
		public void report_downloading_event(int j, int i, SetupStatus st)
		{
			List<Device_Capability_Desp> list = new List<Device_Capability_Desp>();
			Device_Capability_Desp device_Capability_Desp = new Device_Capability_Desp();
			// This descriptor header matches the one in report_event; the host reads both as the
			// same device's update status.
			device_Capability_Desp.Support_Flag = 64;
			device_Capability_Desp.Device_Category_ID = 11;
			device_Capability_Desp.Device_ID = 1;
			device_Capability_Desp.Device_Desp_Name = OSD_DDCCI.MonitorDev[j].Soc_model;
			device_Capability_Desp.Ext_Desp = new Dictionary<string, string>();
			device_Capability_Desp.Ext_Desp.Add("Cap_Update", "Update_Status");
			List<UpdateItemInfo> list2 = new List<UpdateItemInfo>();
			UpdateItemInfo updateItemInfo = new UpdateItemInfo();
			updateItemInfo.isSelected = false;
			updateItemInfo.Name = OSD_DDCCI.MonitorDev[j].Soc_model;
			updateItemInfo.ItemType = UpdateType.FirmwareUpdate;
			updateItemInfo.Product = Category_ID_Enum.Display;
			updateItemInfo.Version = OSD_DDCCI.MonitorDev[j].fw_version;
			updateItemInfo.NewVersion = OSD_DDCCI.WebFW_Info[i].FW_Ver;
			DetailInformation detailInformation = new DetailInformation
			{
				Version = OSD_DDCCI.WebFW_Info[i].FW_Ver,
				Category = UpdateType.FirmwareUpdate,
				ProductType = Category_ID_Enum.Display,
				ReleasedDate = OSD_DDCCI.WebFW_Info[i].Date,
				FileSize = OSD_DDCCI.WebFW_Info[i].size.ToString(),
				Descriptions = OSD_DDCCI.MonitorDev[j].Soc_model
			};
			updateItemInfo.ItemDescription = detailInformation;
			updateItemInfo.FileSize = OSD_DDCCI.WebFW_Info[i].size.ToString();
			updateItemInfo.RequireRestart = false;
			StatusInfo statusInfo = new StatusInfo();
			statusInfo.StatusMsg = st;
			// This one-shot report has no timer state, so anything short of Completed shows a
			// fixed 50.
			if (st == SetupStatus.Completed)
			{
				statusInfo.ProgressValue = 100;
			}
			else
			{
				statusInfo.ProgressValue = 50;
			}
			updateItemInfo.Status = statusInfo;
			updateItemInfo.GroupName = UpdateGroup.Others;
			list2.Add(updateItemInfo);
			string value = JsonConvert.SerializeObject(list2);
			device_Capability_Desp.Ext_Desp.Add("Update_List", value);
			List<UpdateItemInfo> list3 = new List<UpdateItemInfo>();
			string value2 = JsonConvert.SerializeObject(list3);
			// An empty up-to-date list is always sent alongside the one pending item.
			device_Capability_Desp.Ext_Desp.Add("Update_List_UpToDate", value2);
			if (device_Capability_Desp != null)
			{
				list.Add(device_Capability_Desp);
			}
			if (list != null)
			{
				UI_Event?.Invoke(list);
			}
		}

		private void report_event(object sneder, System.EventArgs e)
		{
			Update_args update_args = (Update_args)(Update_timer.Tag);
			List<Device_Capability_Desp> list = new List<Device_Capability_Desp>();
			int update_index = update_args.update_index;
			int mapWeb_ID = update_args.MapWeb_ID;
			SetupStatus st = SetupStatus.Started;
			// An update index beyond the current device list, for example after a monitor was
			// unplugged, ends the tick with no report and leaves the timer running.
			if (update_index >= OSD_DDCCI.MonitorDev.Count)
			{
				return;
			}
			// Completion is signalled only by After_UpdateProgress setting the counter to exactly
			// 100; the tick path caps it at 90, so the timer never reaches 100 by itself and stops
			// only once the worker has finished.
			if (global_timer_cnt == 100)
			{
				global_timer_cnt = 0;
				Update_timer.Stop();
				Update_timer.Tick -= report_event;
				// The timer is stopped and the handler detached before the final report, so a late
				// tick cannot send a second Completed status or take the counter past 100.
				OSD_DDCCI.Change_Update_Flag(update_index, 0);
				st = SetupStatus.Completed;
			}
			else
			{
				global_timer_cnt++;
				// Progress climbs one point per 7-second tick and then holds at 90 while the flash
				// runs, e.g. about 630 seconds to reach 90, so the bar never reports completion
				// early.
				if (global_timer_cnt > 90)
				{
					global_timer_cnt = 90;
				}
			}
			Device_Capability_Desp device_Capability_Desp = new Device_Capability_Desp();
			device_Capability_Desp.Support_Flag = 64;
			device_Capability_Desp.Device_Category_ID = 11;
			device_Capability_Desp.Device_ID = 1;
			device_Capability_Desp.Device_Desp_Name = OSD_DDCCI.MonitorDev[update_index].Soc_model;
			device_Capability_Desp.Ext_Desp = new Dictionary<string, string>();
			device_Capability_Desp.Ext_Desp.Add("Cap_Update", "Update_Status");
			List<UpdateItemInfo> list2 = new List<UpdateItemInfo>();
			UpdateItemInfo updateItemInfo = new UpdateItemInfo();
			updateItemInfo.isSelected = false;
			updateItemInfo.Name = OSD_DDCCI.MonitorDev[update_index].Soc_model;
			updateItemInfo.ItemType = UpdateType.FirmwareUpdate;
			updateItemInfo.Product = Category_ID_Enum.Display;
			updateItemInfo.Version = OSD_DDCCI.MonitorDev[update_index].fw_version;
			updateItemInfo.NewVersion = OSD_DDCCI.WebFW_Info[mapWeb_ID].FW_Ver;
			DetailInformation detailInformation = new DetailInformation();
			detailInformation.Version = OSD_DDCCI.WebFW_Info[mapWeb_ID].FW_Ver;
			detailInformation.Category = UpdateType.FirmwareUpdate;
			detailInformation.ProductType = Category_ID_Enum.Display;
			detailInformation.ReleasedDate = OSD_DDCCI.WebFW_Info[mapWeb_ID].Date;
			detailInformation.FileSize = OSD_DDCCI.WebFW_Info[mapWeb_ID].size.ToString();
			detailInformation.Descriptions = OSD_DDCCI.MonitorDev[update_index].Soc_model;
			updateItemInfo.ItemDescription = detailInformation;
			updateItemInfo.FileSize = OSD_DDCCI.WebFW_Info[mapWeb_ID].size.ToString();
			updateItemInfo.RequireRestart = false;
			StatusInfo statusInfo = new StatusInfo();
			statusInfo.StatusMsg = st;
			statusInfo.ProgressValue = global_timer_cnt;
			updateItemInfo.Status = statusInfo;
			updateItemInfo.GroupName = UpdateGroup.Others;
			list2.Add(updateItemInfo);
			string value = JsonConvert.SerializeObject(list2);
			device_Capability_Desp.Ext_Desp.Add("Update_List", value);
			List<UpdateItemInfo> list3 = new List<UpdateItemInfo>();
			string value2 = JsonConvert.SerializeObject(list3);
			device_Capability_Desp.Ext_Desp.Add("Update_List_UpToDate", value2);
			if (device_Capability_Desp != null)
			{
				list.Add(device_Capability_Desp);
			}
			if (list != null)
			{
				UI_Event?.Invoke(list);
			}
		}

		public void UpdateProgress(object sender, DoWorkEventArgs e)
		{
			Update_args update_args = default(Update_args);
			update_args = (Update_args)e.Argument;
			global_timer_cnt = 0;
			Update_args tag = default(Update_args);
			tag = update_args;
			Update_timer.Tag = tag;
			Update_timer.Tick += report_event;
			// Seven-second ticks times the 90 cap give roughly ten and a half minutes of reported
			// progress before the bar waits at 90.
			Update_timer.Interval = TimeSpan.FromSeconds(7.0);
			Update_timer.Start();
			// This call blocks the background worker until flashing ends; the timer started above
			// reports progress in the meantime, so it must be armed before this line.
			global_result = OSD_DDCCI.UpdateMonitorFW(OSD_DDCCI.MonitorDev[update_args.update_index], update_args.Update_model, update_args.Update_file_name);
		}

		public void During_UpdateProgress(object sender, ProgressChangedEventArgs e)
		{
		}

		public void After_UpdateProgress(object sender, RunWorkerCompletedEventArgs e)
		{
			// Setting exactly 100 is what the next report_event tick treats as completion; any
			// other value would leave the timer ticking.
			global_timer_cnt = 100;
		}

		public void LangFill(string[] ary_lang)
		{
			LangArray.Clear();
			// The loop length comes from Cht, so every language array must have at least as many
			// entries as Cht, or the indexing throws.
			for (int i = 0; i < Cht.Length; i++)
			{
				string item = ary_lang[i];
				LangArray.Add(item);
			}
		}

		public void LangArrayFill(string lang)
		{
			string text = lang.ToUpper();
			if (text == "ZH-TW")
			{
				LangFill(Cht);
			}
			else if (text == "ZH-CN")
			{
				LangFill(Chs);
			}
			else
			{
				// Languages other than the two full-tag Chinese variants match on the two-letter
				// prefix, so regional tags such as "de-AT" fall into the same case. A tag shorter
				// than two characters makes Substring throw, and unmatched languages fall back to
				// Eng.
				switch (lang.Substring(0, 2).ToUpper())
				{
				case "JA":
					LangFill(Jpn);
					break;
				case "DE":
					LangFill(Gemem);
					break;
				case "KO":
					LangFill(Kor);
					break;
				case "RU":
					LangFill(Rus);
					break;
				case "ES":
					LangFill(Spa);
					break;
				case "FR":
					LangFill(Fre);
					break;
				default:
					LangFill(Eng);
					break;
				}
			}
		}
	}
}
