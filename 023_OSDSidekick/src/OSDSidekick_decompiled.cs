/*
 * Exposes monitor on-screen-display settings through a string command interface. The constructor
 * reads all monitor info through OSD_DDCCI and keeps the result in monitor_support, and IsSupport
 * treats zero as unsupported. Get_SetCapability parses a command with MonitorCmd.TryPhase. A set
 * command forwards the item ID and value to OSD_DDCCI.SetMonitorFunc, and a get command builds a
 * Device_Capability_Desp whose "GDATA" entry holds JSON. Both paths send a text trace through
 * GBT_RecivedCommand_Event, and the active monitor index is read from the OSD_DDCCI instance that
 * all calls share.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using GBT_Comm_Fun;
using HTTP_LIB;
using Monitor_Comm_Lib;

namespace OSDSidekick;

public partial class OSD : IGBT_UWP_Capability_interface
{
	/// <summary>
	/// Set to 1024 in the constructor and exposed read-only through Support_Flag.
	/// </summary>
	private readonly int sflag;

	public int monitor_support;

	private int Monitor_Index;

	private OSD_Interface OSD_DDCCI = new OSD_Interface();

	private IntPtr Wnd_handle = IntPtr.Zero;

	public int lastCrosshair = 1;

	public DispatcherTimer Update_timer = new DispatcherTimer();

	private List<HotKeyItem> Picture_X = new List<HotKeyItem>();

	private List<string> LangArray = new List<string>();

	public int global_timer_cnt;

	public int global_result;

	public int global_audio_sw;

	public byte dash_on_off;

	public int update_1_only;

	public Event_Switch event_sw;

	public int Support_Flag => sflag;

	public event RecivedCommandDelegate GBT_RecivedCommand_Event;

	public event GBT_Capability_Event_delegate Capability_Event;

	public event GBT_Capability_Event_delegate UI_Event;

	public event DDC_EventPrototype DDC_Event;

	public OSD()
	{
		LangArrayFill("EN-US");
		event_sw.sRGB_ColorVib = 1;
		event_sw.sRGB_FreeSync = 1;
		event_sw.sRGB_Not = 1;
		event_sw.Standard_Brightness = 1;
		event_sw.init_en = 1;
		sflag = 1024;
		update_1_only = 0;
		monitor_support = OSD_DDCCI.GetMonitorAllInfo();
		// Runs after GetMonitorAllInfo, so the first monitor entry becomes active whatever the
		// query left in this index.
		OSD_DDCCI.Monitor_act_Index = 0;
		OSD_DDCCI.Crosshair_Index = 0;
		// Persists the zeroed crosshair index through OSD_DDCCI at startup.
		OSD_DDCCI.SaveCrosshairIndex(OSD_DDCCI.Crosshair_Index);
	}

	public bool IsSupport()
	{
		if (monitor_support == 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Once a handler is stored, later calls leave UI_Event unchanged but still return true.
	/// </summary>
	public bool SetNewEventForUpdate(GBT_Capability_Event_delegate newEvent)
	{
		if (UI_Event == null)
		{
			UI_Event = newEvent;
		}
		return true;
	}

	/// <summary>
	/// Returns true only for a parsed set command. A get fills retDesc but returns false, and an
	/// unparsable or null command leaves retDesc null and returns false.
	/// </summary>
	public bool Get_SetCapability(string Command, out Device_Capability_Desp retDesc)
	{
		string text = "";
		bool result = false;
		retDesc = null;
		if (!MonitorCmd.TryPhase(Command, out var cmd))
		{
			return result;
		}
		if (cmd == null)
		{
			return result;
		}
		if (cmd.Cmd == CMD_Order.GBT_SET)
		{
			text = "Command is Set + Item ID = " + cmd.ItemID + " Item Value = " + cmd.ItemValue + " Command Action = " + cmd.Action.ToString() + "\n";
			this.GBT_RecivedCommand_Event?.Invoke(text);
			// For item 44 with value 0, the picture-mode data from GetNewPictureMode is built
			// before the value is sent to the monitor.
			if (cmd.ItemID == 44 && cmd.ItemValue == 0)
			{
				retDesc = new Device_Capability_Desp();
				retDesc.Device_Desp_Name = "GBT Monitor";
				retDesc.Device_ID = 11;
				retDesc.Ext_Desp = new Dictionary<string, string>();
				retDesc.Ext_Desp.Add("GDATA", GetNewPictureMode(cmd.ItemID, cmd.ItemValue));
			}
			OSD_DDCCI.SetMonitorFunc(cmd.ItemID, cmd.ItemValue);
			result = true;
		}
		else if (cmd.Cmd == CMD_Order.GBT_GET)
		{
			// The descriptor is created for every get, so an item ID not handled below returns it
			// with an empty Ext_Desp.
			retDesc = new Device_Capability_Desp();
			retDesc.Device_Desp_Name = "GBT Monitor";
			retDesc.Device_ID = 11;
			retDesc.Ext_Desp = new Dictionary<string, string>();
			text = "Command is Get + Item ID = " + cmd.ItemID + " Item Value = " + cmd.ItemValue + "\n";
			this.GBT_RecivedCommand_Event?.Invoke(text);
			switch (cmd.ItemID)
			{
			case 0:
				// Item 0 returns the output of GetAllData as its payload.
				retDesc.Ext_Desp.Add("GDATA", GetAllData());
				break;
			case 45:
			{
				List<GBT_Item_Name> fourInputs = new List<GBT_Item_Name>
				{
					new GBT_Item_Name
					{
						Name = "HDMI1",
						Id = 0
					},
					new GBT_Item_Name
					{
						Name = "HDMI2",
						Id = 1
					},
					new GBT_Item_Name
					{
						Name = "DP",
						Id = 2
					},
					new GBT_Item_Name
					{
						Name = "TYPE C",
						Id = 3
					}
				};
				List<GBT_Item_Name> threeInputs = new List<GBT_Item_Name>
				{
					new GBT_Item_Name
					{
						Name = "HDMI1",
						Id = 0
					},
					new GBT_Item_Name
					{
						Name = "HDMI2",
						Id = 1
					},
					new GBT_Item_Name
					{
						Name = "DP",
						Id = 2
					}
				};
				List<GBT_Item_Name> list = new List<GBT_Item_Name>();
				// With AOR_GBT_flag 1, a Soc_model starting with 'M' gives four inputs, 'G' gives
				// three, and any other first letter leaves the list empty. Otherwise the seven
				// named models get three inputs and all others get four. For example, "KD25"
				// without the flag yields HDMI1, HDMI2 and DP.
				if (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].AOR_GBT_flag == 1)
				{
					if (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model[0] == 'M')
					{
						list = fourInputs;
					}
					else if (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model[0] == 'G')
					{
						list = threeInputs;
					}
				}
				else if (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model == "FI27Q" || OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model == "AD27QD" || OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model == "FI27Q-X" || OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model == "CV27F" || OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model == "CVI27Q" || OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model == "FI25F" || OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model == "KD25")
				{
					list = threeInputs;
				}
				else
				{
					list = fourInputs;
				}
				// The reply is serialized twice: the input list goes into ItemDateOrTemplate, then
				// the whole item with value 0 becomes the GDATA string.
				MonitorItem monitorItem = new MonitorItem();
				monitorItem.ItemID = 45;
				monitorItem.ItemValue = 0;
				monitorItem.ItemDateOrTemplate = JsonFunc.Serialize(list);
				retDesc.Ext_Desp.Add("GDATA", JsonFunc.Serialize(monitorItem));
				break;
			}
			}
		}
		return result;
	}
}
