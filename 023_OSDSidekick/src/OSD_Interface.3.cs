using HTTP_LIB;
using Monitor_Comm_Lib;
using SpecialITMSoft;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace OSDSidekick
{
    public partial class OSD_Interface
    {
        public void PictureModeChange()
        {
            All_Monitor target_monitor = new All_Monitor();
            // target_monitor is replaced by the selected entry, so the new All_Monitor is
            // discarded; whether edits reach MonitorDev depends on All_Monitor being a class or a
            // struct, since it is never written back here.
            target_monitor = MonitorDev[Monitor_act_Index];
            DDC.UI_Value value = new DDC.UI_Value();
            DDC.Monitor_Handle m_handle = HandleConvert(target_monitor);
            if (timer1 != null)
            {
                if (timer1.IsEnabled)
                {
                    // While the dashboard timer is running its polling is paused around the read,
                    // with 200 ms on each side, so the two do not talk to the monitor at the same
                    // time; it is set back to 1 afterwards even if it was running before.
                    DashboardRunning = 0;
                    Thread.Sleep(200);
                    value = DDC.AssignValues5051(m_handle);
                    Thread.Sleep(200);
                    DashboardRunning = 1;
                }
                else
                {
                    Thread.Sleep(200);
                    value = DDC.AssignValues5051(m_handle);
                    Thread.Sleep(200);
                }
            }
            else
            {
                Thread.Sleep(200);
                value = DDC.AssignValues5051(m_handle);
                Thread.Sleep(200);
            }
            value.CurrentLocalDimming = DDC.GetLocalDimming(m_handle);
            for (int i = 0; i < DDCBase.Length; i++)
            {
                DDCCI temp = new DDCCI();
                temp = DDCBase[i];
                if (temp.title == "Local Dimming")
                {
                    temp.current = value.CurrentLocalDimming;
                    // DDCCI is copied from the DDCBase template by title and written to the same
                    // index in monitor_ddc, so monitor_ddc must be at least as long as DDCBase.
                    target_monitor.monitor_ddc[i] = temp;
                }
                if (temp.title == "Overdrive")
                {
                    temp.current = value.CurrentOverDriver;
                    target_monitor.monitor_ddc[i] = temp;
                }
                if (temp.title == "Brightness")
                {
                    temp.current = value.CurrentBrightness;
                    target_monitor.monitor_ddc[i] = temp;
                }
                if (temp.title == "Contrast")
                {
                    temp.current = value.CurrentContrast;
                    target_monitor.monitor_ddc[i] = temp;
                }
                if (temp.title == "Sharpness")
                {
                    temp.current = value.CurrentSharpness;
                    target_monitor.monitor_ddc[i] = temp;
                }
                if (temp.title == "Low Blue Light")
                {
                    temp.current = value.CurrentLowBlueLight;
                    target_monitor.monitor_ddc[i] = temp;
                }
                if (temp.title == "SuperResolution")
                {
                    temp.current = value.CurrentSuperResolution;
                    target_monitor.monitor_ddc[i] = temp;
                }
                if (temp.title == "Black Equalize")
                {
                    temp.current = value.CurrentBlackEQ;
                    target_monitor.monitor_ddc[i] = temp;
                }
                if (temp.title == "Color Vibrance")
                {
                    temp.current = value.CurrentColorVibrance;
                    target_monitor.monitor_ddc[i] = temp;
                }
                if (temp.title == "Aimstabilizer")
                {
                    temp.current = value.CurrentAimstabilizer;
                    target_monitor.monitor_ddc[i] = temp;
                }
                if (temp.title == "Color Temperature")
                {
                    temp.current = value.CurrentColorTemperature;
                    // Color temperature values above 2 are shown as 0, so the control list only
                    // ever holds 0 to 2 for this entry.
                    if (value.CurrentColorTemperature > 2)
                    {
                        temp.current = 0;
                    }
                    target_monitor.monitor_ddc[i] = temp;
                }
                if (temp.title == "Gamma")
                {
                    temp.current = value.CurrentGamma;
                    target_monitor.monitor_ddc[i] = temp;
                }
            }
            if (target_monitor.AOR_GBT_flag == 0)
            {
                // Index 55 is assumed to exist in monitor_ddc; the value that selects the six-axis
                // fill differs by AOR_GBT_flag, 7 when it is 0 and 6 when it is 1, and any other
                // flag value never fills it.
                if (target_monitor.monitor_ddc[55].current == 7)
                {
                    Fill6Axi(ref target_monitor);
                    return;
                }
            }
            else
            {
                if (target_monitor.AOR_GBT_flag == 1)
                {
                    if (target_monitor.monitor_ddc[55].current == 6)
                    {
                        Fill6Axi(ref target_monitor);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds MonitorDev from scratch: closes hub handles of the previous list, adds
        /// Windows-listed models, then Realtek, VIA, MTK and Genesys USB hubs, and finally fills
        /// each entry's features. Returns the number of monitors found, 0 when none.
        /// </summary>
        public int GetMonitorAllInfo()
        {
            int result = 0;
            for (result = 0; result < MonitorDev.Count; result++)
            {
                All_Monitor target = new All_Monitor();
                target = MonitorDev[result];
                // Only the hub-backed kinds are closed; kind 2 is accepted but needs no close
                // step, and the Windows-only kind 5 holds no hub handle.
                if (target.via_or_realtek == 0 || target.via_or_realtek == 1 || target.via_or_realtek == 2 || target.via_or_realtek == 3)
                {
                    int via_or_realtek = target.via_or_realtek;
                    switch (via_or_realtek)
                    {
                        case 0:
                        case 3:
                            VIA_HUB.VIA_Close(target.via_dev_handle);
                            break;
                        case 1:
                            RTK_HUB.RTK_HND_Release();
                            RTK_HUB.RTK_HID_Close();
                            break;
                    }
                }
            }
            // Entries are cleared only after their handles are closed, since the handles are read
            // from these entries.
            MonitorDev.Clear();
            List<WindowsMonitor.A_WinMonitor> winMonitorS = new List<WindowsMonitor.A_WinMonitor>();
            winMonitorS = WindowsMonitor.GetMonitor_Array();
            if (winMonitorS.Count != 0)
            {
                for (int i = 0; i < winMonitorS.Count; i++)
                {
                    // These models are reached only through the Windows monitor handle, so they
                    // get kind 5, HDIM_USB 0 and no hub handles.
                    if (winMonitorS[i].ModelName == "GBT2720" || winMonitorS[i].ModelName == "GBT271E" || winMonitorS[i].ModelName == "GBT2721" || winMonitorS[i].ModelName == "GBT271F" || winMonitorS[i].ModelName == "GBT3212" || winMonitorS[i].ModelName == "GBT3213" || winMonitorS[i].ModelName == "GBT3406")
                    {
                        All_Monitor temp = new All_Monitor();
                        temp.realtek_handle = -1;
                        temp.via_or_realtek = 5;
                        if (winMonitorS[i].ModelName == "GBT2720")
                        {
                            temp.Soc_model = "GS27F";
                        }
                        if (winMonitorS[i].ModelName == "GBT2721")
                        {
                            temp.Soc_model = "GS27Q";
                        }
                        if (winMonitorS[i].ModelName == "GBT271E")
                        {
                            temp.Soc_model = "GS27FC";
                        }
                        if (winMonitorS[i].ModelName == "GBT271F")
                        {
                            temp.Soc_model = "GS27QC";
                        }
                        if (winMonitorS[i].ModelName == "GBT3212")
                        {
                            temp.Soc_model = "GS32QC";
                        }
                        if (winMonitorS[i].ModelName == "GBT3213")
                        {
                            temp.Soc_model = "GS32Q";
                        }
                        if (winMonitorS[i].ModelName == "GBT3406")
                        {
                            temp.Soc_model = "GS34WQC";
                        }
                        temp.via_dev_handle = IntPtr.Zero;
                        temp.mtk_dev_handle = IntPtr.Zero;
                        temp.genesys_handle = -1;
                        temp.MS_Handle = winMonitorS[i].hdl;
                        temp.win_name = winMonitorS[i].ModelName;
                        temp.not_sure_flag = 0;
                        temp.HDIM_USB = 0;
                        temp.m_handle = new Monitor_Handle()
                        {
                            index = 5,
                            VIA = IntPtr.Zero,
                            MTK = IntPtr.Zero,
                            Realtek = -1,
                            Genesys = -1,
                            MS = winMonitorS[i].hdl
                        };
                        MonitorDev.Add(temp);
                    }
                }
            }
            // vk_key and ctrl_key are appended on every call without clearing VK_ALL and CTRL_ALL,
            // so repeated calls add the same keys again.
            int num2 = vk_key.Length;
            result = 0;
            while (result < num2)
            {
                VK temp2 = new VK();
                temp2 = vk_key[result];
                VK_ALL.Add(temp2);
                result++;
            }
            num2 = ctrl_key.Length;
            result = 0;
            while (result < num2)
            {
                CTRL temp3 = new CTRL();
                temp3 = ctrl_key[result];
                CTRL_ALL.Add(temp3);
                result++;
            }
            int num3 = 0;
            try
            {
                if (DDC.DLL_init())
                {
                    // Any Realtek handles held earlier are released before counting the Realtek
                    // HID devices again.
                    RTK_HUB.RTK_HND_Release();
                    num3 = DDC.RTK_Get_MultiHID(3034, 4352);
                    if (num3 != 0)
                    {
                        for (result = 0; result < num3; result++)
                        {
                            All_Monitor temp4 = new All_Monitor();
                            temp4.realtek_handle = result;
                            temp4.via_or_realtek = 1;
                            temp4.Soc_model = "";
                            // Set_soc_num decides the model; a device that yields an empty or null
                            // model is dropped, so an unrecognised hub is never added.
                            temp4 = Set_soc_num(temp4, (byte)result);
                            if (temp4.Soc_model != "" && temp4.Soc_model != null)
                            {
                                temp4.via_dev_handle = IntPtr.Zero;
                                temp4.mtk_dev_handle = IntPtr.Zero;
                                temp4.genesys_handle = -1;
                                temp4.not_sure_flag = 0;
                                temp4.HDIM_USB = 1;
                                MonitorDev.Add(temp4);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            // Each hub family sits in its own try with an empty catch so a failure in one vendor
            // library does not stop the others from being probed.
            int num4 = 0;
            try
            {
                num4 = DDC.VIA_find_Device();
            }
            catch
            {
            }
            result = 0;
            try
            {
                via_dev.Clear();
                mtk_dev.Clear();

                via_dev = DDC.GET_VIA_USB_Device(8457, 34947);
                result = 0;
                while (result < via_dev.Count)
                {
                    All_Monitor temp5 = new All_Monitor();
                    temp5.via_or_realtek = 0;
                    temp5.via_dev_handle = via_dev[result];
                    temp5.Soc_model = "";
                    // The loop position is passed as the device number, so it is the index within
                    // this vendor's list, not within MonitorDev.
                    temp5 = Set_soc_num(temp5, (byte)result);
                    if (temp5.Soc_model != "" && temp5.Soc_model != null)
                    {
                        temp5.realtek_handle = -1;
                        temp5.mtk_dev_handle = IntPtr.Zero;
                        temp5.genesys_handle = -1;
                        temp5.not_sure_flag = 0;
                        temp5.HDIM_USB = 1;
                        MonitorDev.Add(temp5);
                    }
                    result++;
                }
                mtk_dev = DDC.GET_VIA_USB_Device(8457, 34950);
                result = 0;
                while (result < mtk_dev.Count)
                {
                    All_Monitor temp6 = new All_Monitor();
                    temp6.mtk_dev_handle = mtk_dev[result];
                    temp6.via_or_realtek = 3;
                    temp6.Soc_model = "";
                    temp6 = Set_soc_num(temp6, (byte)result);
                    if (temp6.Soc_model != "" && temp6.Soc_model != null)
                    {
                        temp6.realtek_handle = -1;
                        temp6.via_dev_handle = IntPtr.Zero;
                        temp6.genesys_handle = -1;
                        temp6.not_sure_flag = 0;
                        temp6.HDIM_USB = 1;
                        MonitorDev.Add(temp6);
                    }
                    result++;
                }
            }
            catch
            {
            }
            int num5 = 0;
            try
            {
                num5 = Gen_HUB.Gen_init();
                if (num5 > 0)
                {
                    for (result = 0; result < num5; result++)
                    {
                        All_Monitor temp7 = new All_Monitor();
                        temp7.genesys_handle = result;
                        temp7.via_or_realtek = 2;
                        temp7.Soc_model = "";
                        temp7 = Set_soc_num(temp7, (byte)result);
                        if (temp7.Soc_model != "" && temp7.Soc_model != null)
                        {
                            temp7.via_dev_handle = IntPtr.Zero;
                            temp7.mtk_dev_handle = IntPtr.Zero;
                            temp7.realtek_handle = -1;
                            temp7.not_sure_flag = 0;
                            temp7.HDIM_USB = 1;
                            MonitorDev.Add(temp7);
                        }
                    }
                }
            }
            catch
            {
            }
            result = 0;
            // result only advances after an entry is handled; after Remove the next entry shifts
            // into this slot and is then skipped because result is still incremented.
            while (result < MonitorDev.Count)
            {
                All_Monitor temp8 = new All_Monitor();
                // This new list is replaced by the assignment from MonitorDev on the next line.
                temp8.monitor_ddc = new List<DDCCI>();
                temp8 = MonitorDev[result];
                if (temp8.HDIM_USB == 1)
                {
                    temp8.Scaler_number = ModelMapScaler(temp8.Soc_model);
                    temp8.AOR_GBT_flag = ModelMapAorG(temp8.Soc_model);
                    temp8.ModelMapID = ModelMapID(temp8.Soc_model);
                    ModelMapFlash(temp8.Soc_model, ref temp8);
                    temp8.KVM_Support_Flag = KVMSupport(temp8.Soc_model);
                    // The enable flag starts equal to the support flag.
                    temp8.KVM_Enable_Flag = KVMSupport(temp8.Soc_model);
                    temp8.Quick_SW_Type = QuickSWType(temp8.Soc_model);
                    temp8.quick_sw = FillQuickSW(ref temp8);
                    if (temp8.via_or_realtek == -1)
                    {
                        MonitorDev.Remove(MonitorDev[result]);
                    }
                    else
                    {
                        FillDDCBase(ref temp8);
                        if (temp8.AOR_GBT_flag == 0)
                        {
                            // Noise-cancelling support is chosen by model: the three listed IDs
                            // get none, the FI32 IDs use one chip, every other model with
                            // AOR_GBT_flag 0 uses the other, and only when the chip's check or
                            // init succeeds.
                            if (!(temp8.ModelMapID == "GBT4300"))
                            {
                                if (!(temp8.ModelMapID == "GBT4800"))
                                {
                                    if (!(temp8.ModelMapID == "GBT4200"))
                                    {
                                        if (!(temp8.ModelMapID == "GBT3201") && !(temp8.ModelMapID == "GBT3202") && !(temp8.ModelMapID == "GBT3207"))
                                        {
                                            if (DDC.dllexp_LibInitial() == 0U)
                                            {
                                                temp8.ANC_Support_Flag = ANC.Cmedia;
                                                temp8.ANC_ON_OFF = ANC_Check_ON(temp8);
                                                temp8.ANC_MIC_Position = ANC_Get_MIC_POS(temp8);
                                                temp8.ANC_NC_LEVEL = ANC_Get_NC_Level(temp8);
                                            }
                                        }
                                        else
                                        {
                                            if (DDC.IGO_Check())
                                            {
                                                temp8.ANC_Support_Flag = ANC.IGO;
                                                temp8.ANC_ON_OFF = ANC_Check_ON(temp8);
                                                temp8.ANC_MIC_Position = ANC_Get_MIC_POS(temp8);
                                                temp8.ANC_NC_LEVEL = ANC_Get_NC_Level(temp8);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Models with any nonzero AOR_GBT_flag get no noise cancelling.
                            temp8.ANC_Support_Flag = ANC.None;
                        }
                        // Written back so the filled copy replaces the entry in the list.
                        MonitorDev[result] = temp8;
                    }
                }
                else
                {
                    if (temp8.HDIM_USB == 0)
                    {
                        // Windows-listed monitors are treated as AOR_GBT_flag 1 and use the
                        // Windows product ID as their model ID.
                        temp8.AOR_GBT_flag = 1;
                        temp8.ModelMapID = temp8.win_name;
                        temp8.KVM_Support_Flag = 0;
                        temp8.KVM_Enable_Flag = 0;
                        temp8.ANC_Support_Flag = ANC.None;
                        temp8.Quick_SW_Type = QuickSWType(temp8.Soc_model);
                        temp8.quick_sw = FillQuickSW(ref temp8);
                        FillDDCBase(ref temp8);
                        MonitorDev[result] = temp8;
                    }
                }
                result++;
            }
            if (MonitorDev.Count == 0)
            {
                return 0;
            }
            return MonitorDev.Count;
        }

        /// <summary>
        /// Lists every distinct display mode of each attached, non-primary supported monitor and
        /// its current mode, appending one entry per monitor to MonitorDev. Returns the display
        /// name of MonitorDev's first entry, or an empty string if nothing was added or an error
        /// stopped enumeration.
        /// </summary>
        public string GetWindowsDisplay()
        {
            string result = "";
            string tempDisplaySocID = null;
            try
            {
                // Step 1. 列舉實體顯示器裝置
                DISPLAY_DEVICE dd = new DISPLAY_DEVICE();
                dd.cb = Marshal.SizeOf(dd);
                for (uint id = 0; NativeMethods.EnumDisplayDevices(null, id, ref dd, 0); ++id)
                {
                    // Step 2. 已連線實體顯示器顯示輸出，再列舉其 Mode
                    DISPLAY_DEVICE tmp = new DISPLAY_DEVICE();
                    tmp.cb = Marshal.SizeOf(tmp);
                    uint sub_id = 0;
                    // The inner call enumerates monitors attached to adapter dd; cb must be set to
                    // the structure size before each call, which is why it is reset after each
                    // iteration.
                    while (NativeMethods.EnumDisplayDevices(dd.DeviceName, sub_id, ref tmp, 0))
                    {
                        bool IsOn = Convert.ToBoolean(tmp.StateFlags & 1);
                        bool IsPrimary = Convert.ToBoolean(tmp.StateFlags & 8);
                        // Only attached outputs that are not the primary display are examined, so
                        // a supported monitor that is the primary display is not listed here.
                        if (IsOn && !IsPrimary)
                        {
                            tempDisplaySocID = tmp.DeviceID;
                            int pos = 0;
                            // The device ID is expected to look like "MONITOR\XXXXXXX\...";
                            // skipping 8 characters drops the "MONITOR\" prefix and cutting at the
                            // next backslash leaves the product code. An ID without a later
                            // backslash makes IndexOf return -1 and Remove throw, and the outer
                            // catch then ends the whole enumeration.
                            tempDisplaySocID = tempDisplaySocID.Substring(8);
                            pos = tempDisplaySocID.IndexOf("\\");
                            tempDisplaySocID = tempDisplaySocID.Remove(pos, tempDisplaySocID.Length - pos);
                            string winModel = tempDisplaySocID;

                            // GBT23403 has no case in ProductIDMapModel, so it maps to an empty
                            // model name.
                            if (winModel == "GBT2708" || winModel == "GBT2709" || winModel == "GBT270C" || winModel == "GBT270D" || winModel == "GBT270E" || winModel == "GBT2711" || winModel == "GBT2712" || winModel == "GBT2713" || winModel == "GBT2714" || winModel == "GBT2715" || winModel == "GBT2716" || winModel == "GBT2717" || winModel == "GBT2718" || winModel == "GBT2719" || winModel == "GBT271A" || winModel == "GBT271B" || winModel == "GBT2800" || winModel == "GBT2400" || winModel == "GBT2401" || winModel == "GBT2402" || winModel == "GBT2403" || winModel == "GBT3201" || winModel == "GBT3202" || winModel == "GBT3203" || winModel == "GBT3204" || winModel == "GBT3205" || winModel == "GBT3206" || winModel == "GBT3207" || winModel == "GBT3208" || winModel == "GBT3209" || winModel == "GBT3402" || winModel == "GBT4200" || winModel == "GBT4300" || winModel == "GBT4800" || winModel == "GBT23403")
                            {
                                All_Monitor All = new All_Monitor();
                                All.win_name = winModel;
                                All.Win_ID_Map_model = ProductIDMapModel(winModel);
                                Display_Model_Freq mF = new Display_Model_Freq();
                                mF.DisplayName = winModel;
                                mF.ddDeviceName = dd.DeviceName;
                                mF.Res_Freq = new List<Resulution_Freq>();
                                
                                int iMode = 0;
                                DEVMODE dm = new DEVMODE();
                                int bRet;
                                string temp = "";
                                List<string> spare = new List<string>();
                                int z;

                                // EnumDisplaySettings returns zero past the last mode, which ends
                                // the loop; iMode counts every mode the driver reports, including
                                // duplicates that are skipped below.
                                do
                                {
                                    bRet = NativeMethods.EnumDisplaySettings(dd.DeviceName, iMode, ref dm);
                                    if (bRet != 0)
                                    {
                                        temp = string.Format("{0:d} x {1:d}, {2:d} bits {3:d}htz",
                                        dm.dmPelsWidth, dm.dmPelsHeight, dm.dmBitsPerPel, dm.dmDisplayFrequency);
                                        int flag = 0;
                                        // Modes that format to the same text are kept once; for
                                        // example two entries both reading "1920 x 1080, 32 bits
                                        // 60htz" that differ only in fields not printed here
                                        // collapse into one, and the first iMode seen wins.
                                        for (z=0;z<spare.Count;z++)
                                        {
                                            string Spare_str = spare[z];
                                            if (temp == Spare_str)
                                            {
                                                flag = 1;
                                            }
                                        }
                                        if(flag==0)
                                        {
                                            spare.Add(temp);
                                            Resulution_Freq temp_Res_Freq = new Resulution_Freq();
                                            temp_Res_Freq.iMode = iMode;
                                            temp_Res_Freq.width = dm.dmPelsWidth;
                                            temp_Res_Freq.height = dm.dmPelsHeight;
                                            temp_Res_Freq.bit = dm.dmBitsPerPel;
                                            temp_Res_Freq.freq = dm.dmDisplayFrequency;
                                            mF.Res_Freq.Add(temp_Res_Freq);
                                        }
                                        
                                    }
                                    iMode++;
                                } while (bRet != 0);

                                DEVMODE dm1 = new DEVMODE();
                                int current_model_index = -1;

                                // Get the current settings.
                                if (0 != (NativeMethods.EnumDisplaySettings(dd.DeviceName, -1, ref dm1)))
                                {
                                    for (int i = 0; i < mF.Res_Freq.Count; i++)
                                    {
                                        Resulution_Freq temp_Res_Freq = new Resulution_Freq();
                                        temp_Res_Freq = mF.Res_Freq[i];
                                        // The match is on all four fields, so the index is of the
                                        // first de-duplicated entry equal to the current mode, not
                                        // the raw iMode the driver reported.
                                        if (temp_Res_Freq.bit == dm1.dmBitsPerPel && temp_Res_Freq.freq == dm1.dmDisplayFrequency && temp_Res_Freq.width == dm1.dmPelsWidth && temp_Res_Freq.height == dm1.dmPelsHeight)
                                        {
                                            // temp_Res_Freq is a copy taken out of the list, so
                                            // this assignment does not change the stored entry;
                                            // only current_model_index carries the match out.
                                            temp_Res_Freq.iMode = i;
                                            current_model_index = i;
                                            break;
                                        }
                                    }
                                }
                                mF.Resolution_Index = current_model_index;
                                All.SELTEVIAMonitorFreq = mF;
                                All.Resolution_Index = current_model_index;
                                // current_model_index stays -1 when the current mode matches no
                                // listed entry or the current-settings query fails, and indexing
                                // Res_Freq with -1 then throws; the outer catch swallows it and
                                // this monitor is never added.
                                All.Current_Freq = mF.Res_Freq[current_model_index].freq;
                                Monitor_Handle Temp_M_hand = new Monitor_Handle();
                                All.m_handle = Temp_M_hand;
                                MonitorDev.Add(All);
                                // The result is always the first entry in MonitorDev, not the
                                // monitor just added, so it depends on what MonitorDev held before
                                // this call.
                                result = MonitorDev[0].SELTEVIAMonitorFreq.DisplayName;
                            }
                        }
                        sub_id++;
                        tmp.cb = Marshal.SizeOf(tmp);
                    }
                    dd.cb = Marshal.SizeOf(dd);
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Unknown IDs return an empty string; GBT270F has a name here but is not in
        /// GetWindowsDisplay's supported list.
        /// </summary>
        public string ProductIDMapModel(string ProductID)
        {
            switch (ProductID)
            {
                case "GBT2708":
                    return "G27F";
                case "GBT2709":
                    return "G27Q";
                case "GBT270C":
                    return "M27F";
                case "GBT270D":
                    return "M27Q";
                case "GBT270E":
                    return "FI27Q-X";
                case "GBT270F":
                    return "G27FC V2";
                case "GBT2711":
                    return "M27FC";
                case "GBT2712":
                    return "M27QC";
                case "GBT2713":
                    return "M27F A";
                case "GBT2714":
                    return "M27Q X";
                case "GBT2715":
                    return "G27FC A";
                case "GBT2716":
                    return "G27QC A";
                case "GBT2717":
                    return "G27F A";
                case "GBT2718":
                    return "M27Q P";
                case "GBT2719":
                    return "M27F X";
                case "GBT271A":
                    return "M27U";
                case "GBT271B":
                    return "G27F 2";
                case "GBT2800":
                    return "M28U";
                case "GBT2400":
                    return "KD25F";
                case "GBT2401":
                    return "FI25F";
                case "GBT2402":
                    return "G24F";
                case "GBT2403":
                    return "G24F 2";
                case "GBT3201":
                    return "FI32Q";
                case "GBT3202":
                    return "FI32U";
                case "GBT3203":
                    return "M32Q";
                case "GBT3204":
                    return "M32U";
                case "GBT3205":
                    return "M32QC";
                case "GBT3206":
                    return "G32QC A";
                case "GBT3207":
                    return "FI32Q X";
                case "GBT3208":
                    return "P32U";
                case "GBT3209":
                    return "M32UC";
                case "GBT3402":
                    return "M34WQ";
                case "GBT4200":
                    return "FO42U";
                case "GBT4300":
                    return "FV43U";
                case "GBT4800":
                    return "FO48U";
            }
            return "";
        }
    }
}
