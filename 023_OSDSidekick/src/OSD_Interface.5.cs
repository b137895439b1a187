using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;

namespace OSDSidekick
{
    #region class_All
    public partial class OSD_Interface
    {
        #region public Methods

        /// <summary>
        /// Builds the picture-mode list for the model. Mode_ID always equals the entry's position,
        /// starting at 0. Unlisted models get one of two default lists, chosen by AOR_GBT_flag,
        /// with 0 selecting the list that includes "Arcade". A new list is returned on every call.
        /// </summary>
        public List<PictureMode> FillPicture(ref All_Monitor A_MonitorDev)
        {
            List<PictureMode> modes = new List<PictureMode>();
            if (A_MonitorDev.Soc_model == "GS27F" || A_MonitorDev.Soc_model == "GS27Q" || A_MonitorDev.Soc_model == "GS27FC" || A_MonitorDev.Soc_model == "GS27QC"
                || A_MonitorDev.Soc_model == "GS32Q" || A_MonitorDev.Soc_model == "GS32QC" || A_MonitorDev.Soc_model == "GS34WQC")
            {
                modes.Add(new PictureMode { Mode_Name = "Standard", Mode_ID = 0 });
                modes.Add(new PictureMode { Mode_Name = "Gaming", Mode_ID = 1 });
                modes.Add(new PictureMode { Mode_Name = "Movie", Mode_ID = 2 });
                modes.Add(new PictureMode { Mode_Name = "Reader", Mode_ID = 3 });
                modes.Add(new PictureMode { Mode_Name = "sRGB", Mode_ID = 4 });
                modes.Add(new PictureMode { Mode_Name = "Custom", Mode_ID = 5 });
                modes.Add(new PictureMode { Mode_Name = "ECO", Mode_ID = 6 });
            }
            else if (A_MonitorDev.Soc_model == "M32U")
            {
                modes.Add(new PictureMode { Mode_Name = "Standard", Mode_ID = 0 });
                modes.Add(new PictureMode { Mode_Name = "FPS", Mode_ID = 1 });
                modes.Add(new PictureMode { Mode_Name = "RTS/RPG", Mode_ID = 2 });
                modes.Add(new PictureMode { Mode_Name = "Movie", Mode_ID = 3 });
                modes.Add(new PictureMode { Mode_Name = "Reader", Mode_ID = 4 });
                modes.Add(new PictureMode { Mode_Name = "sRGB", Mode_ID = 5 });
                modes.Add(new PictureMode { Mode_Name = "Gamer 1", Mode_ID = 6 });
                modes.Add(new PictureMode { Mode_Name = "Gamer 2", Mode_ID = 7 });
                modes.Add(new PictureMode { Mode_Name = "ECO", Mode_ID = 8 });
            }
            else if (A_MonitorDev.Soc_model == "FO42U")
            {
                modes.Add(new PictureMode { Mode_Name = "Standard", Mode_ID = 0 });
                modes.Add(new PictureMode { Mode_Name = "FPS", Mode_ID = 1 });
                modes.Add(new PictureMode { Mode_Name = "MOBA", Mode_ID = 2 });
                modes.Add(new PictureMode { Mode_Name = "RPG", Mode_ID = 3 });
                modes.Add(new PictureMode { Mode_Name = "Racing", Mode_ID = 4 });
                modes.Add(new PictureMode { Mode_Name = "Movie", Mode_ID = 5 });
                modes.Add(new PictureMode { Mode_Name = "Reader", Mode_ID = 6 });
                modes.Add(new PictureMode { Mode_Name = "sRGB", Mode_ID = 7 });
                modes.Add(new PictureMode { Mode_Name = "Gamer 1", Mode_ID = 8 });
                modes.Add(new PictureMode { Mode_Name = "ECO", Mode_ID = 9 });
            }
            else if (A_MonitorDev.Soc_model == "FO48U")
            {
                modes.Add(new PictureMode { Mode_Name = "Standard", Mode_ID = 0 });
                modes.Add(new PictureMode { Mode_Name = "Arcade", Mode_ID = 1 });
                modes.Add(new PictureMode { Mode_Name = "FPS", Mode_ID = 2 });
                modes.Add(new PictureMode { Mode_Name = "RTS/RPG", Mode_ID = 3 });
                modes.Add(new PictureMode { Mode_Name = "Movie", Mode_ID = 4 });
                modes.Add(new PictureMode { Mode_Name = "Reader", Mode_ID = 5 });
                modes.Add(new PictureMode { Mode_Name = "sRGB", Mode_ID = 6 });
                modes.Add(new PictureMode { Mode_Name = "Gamer 1", Mode_ID = 7 });
                modes.Add(new PictureMode { Mode_Name = "Gamer 2", Mode_ID = 8 });
                modes.Add(new PictureMode { Mode_Name = "Gamer 3", Mode_ID = 9 });
            }
            else if (A_MonitorDev.Soc_model == "FI25F")
            {
                modes.Add(new PictureMode { Mode_Name = "Standard", Mode_ID = 0 });
                modes.Add(new PictureMode { Mode_Name = "Seltevia", Mode_ID = 1 });
                modes.Add(new PictureMode { Mode_Name = "FPS", Mode_ID = 2 });
                modes.Add(new PictureMode { Mode_Name = "RTS/RPG", Mode_ID = 3 });
                modes.Add(new PictureMode { Mode_Name = "Movie", Mode_ID = 4 });
                modes.Add(new PictureMode { Mode_Name = "Reader", Mode_ID = 5 });
                modes.Add(new PictureMode { Mode_Name = "sRGB", Mode_ID = 6 });
                modes.Add(new PictureMode { Mode_Name = "Gamer 1", Mode_ID = 7 });
                modes.Add(new PictureMode { Mode_Name = "Gamer 2", Mode_ID = 8 });
                modes.Add(new PictureMode { Mode_Name = "Gamer 3", Mode_ID = 9 });
            }
            else if (A_MonitorDev.Soc_model == "FI27Q-X")
            {
                modes.Add(new PictureMode { Mode_Name = "Standard", Mode_ID = 0 });
                modes.Add(new PictureMode { Mode_Name = "Seltevia", Mode_ID = 1 });
                modes.Add(new PictureMode { Mode_Name = "FPS", Mode_ID = 2 });
                modes.Add(new PictureMode { Mode_Name = "RTS/RPG", Mode_ID = 3 });
                modes.Add(new PictureMode { Mode_Name = "Movie", Mode_ID = 4 });
                modes.Add(new PictureMode { Mode_Name = "Reader", Mode_ID = 5 });
                modes.Add(new PictureMode { Mode_Name = "sRGB", Mode_ID = 6 });
                modes.Add(new PictureMode { Mode_Name = "Gamer 1", Mode_ID = 7 });
                modes.Add(new PictureMode { Mode_Name = "Gamer 2", Mode_ID = 8 });
                modes.Add(new PictureMode { Mode_Name = "Gamer 3", Mode_ID = 9 });
            }
            else
            {
                // Only exactly 0 selects the ten-entry list. Any other flag value gets the
                // nine-entry list without "Arcade", which shifts every later ID down by one.
                if (A_MonitorDev.AOR_GBT_flag == 0)
                {
                    modes.Add(new PictureMode { Mode_Name = "Standard", Mode_ID = 0 });
                    modes.Add(new PictureMode { Mode_Name = "Arcade", Mode_ID = 1 });
                    modes.Add(new PictureMode { Mode_Name = "FPS", Mode_ID = 2 });
                    modes.Add(new PictureMode { Mode_Name = "RTS/RPG", Mode_ID = 3 });
                    modes.Add(new PictureMode { Mode_Name = "Movie", Mode_ID = 4 });
                    modes.Add(new PictureMode { Mode_Name = "Reader", Mode_ID = 5 });
                    modes.Add(new PictureMode { Mode_Name = "sRGB", Mode_ID = 6 });
                    modes.Add(new PictureMode { Mode_Name = "Gamer 1", Mode_ID = 7 });
                    modes.Add(new PictureMode { Mode_Name = "Gamer 2", Mode_ID = 8 });
                    modes.Add(new PictureMode { Mode_Name = "Gamer 3", Mode_ID = 9 });
                }
                else
                {
                    modes.Add(new PictureMode { Mode_Name = "Standard", Mode_ID = 0 });
                    modes.Add(new PictureMode { Mode_Name = "FPS", Mode_ID = 1 });
                    modes.Add(new PictureMode { Mode_Name = "RTS/RPG", Mode_ID = 2 });
                    modes.Add(new PictureMode { Mode_Name = "Movie", Mode_ID = 3 });
                    modes.Add(new PictureMode { Mode_Name = "Reader", Mode_ID = 4 });
                    modes.Add(new PictureMode { Mode_Name = "sRGB", Mode_ID = 5 });
                    modes.Add(new PictureMode { Mode_Name = "Gamer 1", Mode_ID = 6 });
                    modes.Add(new PictureMode { Mode_Name = "Gamer 2", Mode_ID = 7 });
                    modes.Add(new PictureMode { Mode_Name = "Gamer 3", Mode_ID = 8 });
                }
            }
            return modes;
        }

        /// <summary>
        /// Resolves the hotkey layout, picture-mode list and current settings of one monitor,
        /// storing all of them back on A_MonitorDev. Each DDCBase entry is paced by a 200 ms sleep,
        /// so the call blocks roughly 200 ms times the entry count, e.g. 60 entries take about 12
        /// seconds.
        /// </summary>
        public void FillDDCBase(ref All_Monitor A_MonitorDev)
        {
            // The hotkey XML files are looked up in the folder of the running assembly, not the
            // working directory. Everything after the last backslash is cut, keeping the trailing
            // separator so a file name can be appended directly.
            string dllpath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            int last = dllpath.LastIndexOf('\\');
            dllpath = dllpath.Substring(0, last + 1);

            // Model names are compared with ordinal, case-sensitive string equality, so "gs27f" or
            // a trailing space falls through to the flag-based default below.
            if (A_MonitorDev.Soc_model == "GS27F" || A_MonitorDev.Soc_model == "GS27Q" || A_MonitorDev.Soc_model == "GS27FC" || A_MonitorDev.Soc_model == "GS27QC"
                || A_MonitorDev.Soc_model == "GS32Q" || A_MonitorDev.Soc_model == "GS32QC" || A_MonitorDev.Soc_model == "GS34WQC")
            {
                A_MonitorDev.HOTKEY_Type = 4;
                hotkeylist = FillHOTKEYList(ref A_MonitorDev);
                LoadHotKeyXML(ref hotkeylist, dllpath + "HOTKEY_4.xml");
            }
            // GS models also reach the matching branch further down this chain, which fills the
            // list and loads HOTKEY_4.xml again with the same values.
            if (A_MonitorDev.Soc_model == "FV43U")
            {
                A_MonitorDev.HOTKEY_Type = 2;
                hotkeylist = FillHOTKEYList(ref A_MonitorDev);
                LoadHotKeyXML(ref hotkeylist, dllpath + "HOTKEY_2.xml");

            }
            else if (A_MonitorDev.Soc_model == "FI25F")
            {
                A_MonitorDev.HOTKEY_Type = 3;
                hotkeylist = FillHOTKEYList(ref A_MonitorDev);
                LoadHotKeyXML(ref hotkeylist, dllpath + "HOTKEY_3.xml");
            }
            else if (A_MonitorDev.Soc_model == "FO42U")
            {
                A_MonitorDev.HOTKEY_Type = 1;
                hotkeylist = FillHOTKEYList(ref A_MonitorDev);
                LoadHotKeyXML(ref hotkeylist, dllpath + "HOTKEY_1.xml");
            }
            else if (A_MonitorDev.Soc_model == "GS27F" || A_MonitorDev.Soc_model == "GS27Q" || A_MonitorDev.Soc_model == "GS27FC" || A_MonitorDev.Soc_model == "GS27QC"
                || A_MonitorDev.Soc_model == "GS32Q" || A_MonitorDev.Soc_model == "GS32QC" || A_MonitorDev.Soc_model == "GS34WQC")
            {
                A_MonitorDev.HOTKEY_Type = 4;
                hotkeylist = FillHOTKEYList(ref A_MonitorDev);
                LoadHotKeyXML(ref hotkeylist, dllpath + "HOTKEY_4.xml");
            }
            else
            {
                // Any model not named above takes its hotkey layout from AOR_GBT_flag: 0 selects
                // type 0 and HOTKEY.xml, anything else selects type 2 and HOTKEY_2.xml.
                if (A_MonitorDev.AOR_GBT_flag == 0)
                {
                    A_MonitorDev.HOTKEY_Type = 0;
                    hotkeylist = FillHOTKEYList(ref A_MonitorDev);
                    LoadHotKeyXML(ref hotkeylist, dllpath + "HOTKEY.xml");
                }
                else
                {
                    A_MonitorDev.HOTKEY_Type = 2;
                    hotkeylist = FillHOTKEYList(ref A_MonitorDev);
                    LoadHotKeyXML(ref hotkeylist, dllpath + "HOTKEY_2.xml");
                }
            }

            // FillPicture reads Soc_model and AOR_GBT_flag, so both must be set before this point.
            A_MonitorDev.PictureMode_ID = FillPicture(ref A_MonitorDev);
            A_MonitorDev.monitor_hotkey = hotkeylist;
            int list_lenth = DDCBase.Length;
            int i = 0;

            DDC.UI_Value values = new DDC.UI_Value();
            DDC.Monitor_Handle h = HandleConvert(A_MonitorDev);
            // A picture mode above the range this model accepts is written back to the monitor as
            // 0, and 0 is used from here on. FO42U is tested first, so its rule wins over the
            // flag. For flag 0 the default list holds IDs 0 to 9, and for flag 1 it holds IDs 0 to
            // 8. When the flag is neither 0 nor 1, no check is made.
            int picture = DDC.GetPictureMode(h);
            if (A_MonitorDev.Soc_model == "FO42U")
            {
                if (picture > 8)
                {
                    SetMonitorFunc(44, 0);
                    picture = 0;
                }
            }
            else if (A_MonitorDev.AOR_GBT_flag == 0)
            {
                if (picture > 9)
                {
                    SetMonitorFunc(44, 0);
                    picture = 0;
                }
            }
            else if (A_MonitorDev.AOR_GBT_flag == 1)
            {
                if (picture >= 9)
                {
                    SetMonitorFunc(44, 0);
                    picture = 0;
                }
            }

            // One bulk read fills most fields. The loop below only copies them out, except for the
            // game timer pause state, which is read per entry.
            values = DDC.AssignValues(h);
            values.CurrentPivot = DDC.GetRotate(h);
            // The three KVM values are read only when KVM_Support_Flag is exactly 1. Otherwise the
            // fields keep whatever they held before.
            if (A_MonitorDev.KVM_Support_Flag == 1)
            {
                A_MonitorDev.KVM_BC = DDC.GetKVM_BC(h);
                A_MonitorDev.KVMB_Input = DDC.GetKVMB_Input(h);
                A_MonitorDev.KVMC_Input = DDC.GetKVMC_Input(h);
            }
            // On these two models KVM is enabled only while PIP/PBP is off. Any nonzero PIP/PBP
            // mode clears KVM_Enable_Flag.
            if (A_MonitorDev.Soc_model == "FV43U" || A_MonitorDev.Soc_model == "FO48U")
            {
                if (values.CurrentPIP_PBP_ON_OFF != 0)
                {
                    A_MonitorDev.KVM_Enable_Flag = 0;
                }
                else
                {
                    A_MonitorDev.KVM_Enable_Flag = 1;
                }
            }

            List<DDCCI> list = new List<DDCCI>();

            // Entries keep the order of DDCBase, so a position in monitor_ddc always matches the
            // same position in DDCBase.
            for (i = 0; i < list_lenth; i++)
            {
                // This new instance is immediately replaced by the DDCBase element. Entries whose
                // title matches no branch below keep the current value they had in DDCBase.
                DDCCI d = new DDCCI();
                d = DDCBase[i];
                if (d.title == "Game Timer P/C")
                {
                    d.current = DDC.GetGameTimerPauseContinue(h);
                }
                System.Threading.Thread.Sleep(200);
                if (d.title == "Rotate")
                {
                    d.current = values.CurrentPivot;
                }
                if (d.title == "Refresh")
                {
                    d.current = values.CurrentRefreshOn;
                }
                if (d.title == "Counter ON/OFF")
                {
                    d.current = values.CurrentCounter_OnOff;
                }
                // Titles must match exactly, including the double space here and the trailing
                // space in "Seltevia Location ".
                if (d.title == "Game Timer  O/U/D")
                {
                    d.current = values.CurrentGameTimer_On;
                }
                if (d.title == "Seltevia Location ")
                {
                    d.current = values.CurrentSelteviaLocation;
                }
                if (d.title == "Audio")
                {
                    d.current = values.CurrentAudioInput;
                }
                if (d.title == "Black Equalize")
                {
                    d.current = values.CurrentBlackEQ;
                }
                if (d.title == "Brightness")
                {
                    d.current = values.CurrentBrightness;
                }
                if (d.title == "Aimstabilizer")
                {
                    d.current = values.CurrentAimstabilizer;
                }
                if (d.title == "Color Vibrance")
                {
                    d.current = values.CurrentColorVibrance;
                }
                if (d.title == "Color Temperature")
                {
                    d.current = values.CurrentColorTemperature;
                }
                if (d.title == "Contrast")
                {
                    d.current = values.CurrentContrast;
                }
                if (d.title == "Counter Get")
                {
                    d.current = values.CurrentCounter_value;
                }
                if (d.title == "Crosshair Index")
                {
                    d.current = values.CurrentCrosshair;
                }
                if (d.title == "Dashboard Location")
                {
                    d.current = values.CurrentDASHLocation;
                }
                if (d.title == "Free Sync")
                {
                    d.current = values.CurrentFreeSync;
                }
                if (d.title == "FirmwareVer")
                {
                    d.current = values.CurrentFirmwareVer;
                    A_MonitorDev.fw_version = values.CurrentFirmwareVer.ToString();
                }
                if (d.title == "Gamma")
                {
                    d.current = values.CurrentGamma;
                }
                // The monitor-readout titles are reduced to a 0/1 switch: any nonzero reading
                // becomes 1 and zero stays 0.
                if (d.title == "Mouse DPI Title")
                {
                    if (values.CurrentMouseDPI != 0)
                    {
                        d.current = 1;
                    }
                    else
                    {
                        d.current = values.CurrentMouseDPI;
                    }
                    // Only the mouse DPI result is also kept on the instance, in mouse_dpi_title.
                    mouse_dpi_title = d.current;
                }
                if (d.title == "CPU Temp Title")
                {
                    if (values.CurrentCPUTemp != 0)
                    {
                        d.current = 1;
                    }
                    else
                    {
                        d.current = values.CurrentCPUTemp;
                    }
                }
                if (d.title == "CPU Freq Title")
                {
                    if (values.CurrentCPUFreq != 0)
                    {
                        d.current = 1;
                    }
                    else
                    {
                        d.current = values.CurrentCPUFreq;
                    }
                }
                if (d.title == "CPU Fan Title")
                {
                    if (values.CurrentCPUFan != 0)
                    {
                        d.current = 1;
                    }
                    else
                    {
                        d.current = values.CurrentCPUFan;
                    }
                }
                if (d.title == "CPU Usage Title")
                {
                    if (values.CurrentCPUUsage != 0)
                    {
                        d.current = 1;
                    }
                    else
                    {
                        d.current = values.CurrentCPUUsage;
                    }
                }
                if (d.title == "Game Timer Get")
                {
                    d.current = values.CurrentGameTimer;
                }
                if (d.title == "Input")
                {
                    d.current = values.CurrentInput;
                }
                if (d.title == "LED Indicator")
                {
                    d.current = values.CurrentLEDIndicator;
                }
                if (d.title == "Low Blue Light")
                {
                    d.current = values.CurrentLowBlueLight;
                }
                if (d.title == "SuperResolution")
                {
                    d.current = values.CurrentSuperResolution;
                }
                if (d.title == "Overdrive")
                {
                    d.current = values.CurrentOverDriver;
                }
                // For handle index 0 or 3, the raw display time in seconds is turned into a list
                // position: 5→0, 10→1, 15→2, 20→3, 25→4, 30→5. For example, 20 gives 3. Any other
                // raw value leaves the entry's existing current untouched. For other handle
                // indexes, the raw value is stored as is.
                if (d.title == "Display Time")
                {
                    if (h.index == 0 || h.index == 3)
                    {
                        if (values.CurrentOSDDisplayTime == 5)
                        {
                            d.current = 0;
                        }
                        else if (values.CurrentOSDDisplayTime == 10)
                        {
                            d.current = 1;
                        }
                        else if (values.CurrentOSDDisplayTime == 15)
                        {
                            d.current = 2;
                        }
                        else if (values.CurrentOSDDisplayTime == 20)
                        {
                            d.current = 3;
                        }
                        else if (values.CurrentOSDDisplayTime == 25)
                        {
                            d.current = 4;
                        }
                        else if (values.CurrentOSDDisplayTime == 30)
                        {
                            d.current = 5;
                        }
                    }
                    else
                    {
                        d.current = values.CurrentOSDDisplayTime;
                    }
                }
                if (d.title == "PIP/PBP MODE")
                {
                    d.current = values.CurrentPIP_PBP_ON_OFF;
                }
                if (d.title == "PIP/PBP Source")
                {
                    d.current = values.CurrentPBPSouce;
                }
                if (d.title == "PIP Size")
                {
                    d.current = values.CurrentPIPSize;
                }
                if (d.title == "PIP Location")
                {
                    d.current = values.CurrentPIPLocation;
                }
                // Quick-switch directions are stored after translation by
                // quick_switch_func2alphID, not as the raw monitor values.
                if (d.title == "Quick Up")
                {
                    d.current = quick_switch_func2alphID(ref A_MonitorDev, values.CurrentQuickSWUp);
                }
                if (d.title == "Quick Down")
                {
                    d.current = quick_switch_func2alphID(ref A_MonitorDev, values.CurrentQuickSWDown);
                }
                if (d.title == "Quick Right")
                {
                    d.current = quick_switch_func2alphID(ref A_MonitorDev, values.CurrentQuickSWRight);
                }
                if (d.title == "Quick Left")
                {
                    d.current = quick_switch_func2alphID(ref A_MonitorDev, values.CurrentQuickSWLeft);
                }
                if (d.title == "Sharpness")
                {
                    d.current = values.CurrentSharpness;
                }
                if (d.title == "OSD Transparency")
                {
                    d.current = values.CurrentTrans;
                }
                if (d.title == "Dashboard ON/OFF")
                {
                    d.current = values.CurrentDASHOn;
                }
                if (d.title == "GPU Temp Title")
                {
                    if (values.CurrentGPUTemp != 0)
                    {
                        d.current = 1;
                    }
                    else
                    {
                        d.current = values.CurrentGPUTemp;
                    }
                }
                if (d.title == "GPU Freq Title")
                {
                    if (values.CurrentGPUFreq != 0)
                    {
                        d.current = 1;
                    }
                    else
                    {
                        d.current = values.CurrentGPUFreq;
                    }
                }
                if (d.title == "GPU Fan Title")
                {
                    if (values.CurrentGPUFan != 0)
                    {
                        d.current = 1;
                    }
                    else
                    {
                        d.current = values.CurrentGPUFan;
                    }
                }
                if (d.title == "GPU Usage Title")
                {
                    if (values.CurrentGPUUsage != 0)
                    {
                        d.current = 1;
                    }
                    else
                    {
                        d.current = values.CurrentGPUUsage;
                    }
                }
                // These titles are always given 0 here and are not read from the monitor.
                if (d.title == "Local Dimming")
                {
                    d.current = 0;
                }
                if (d.title == "OverClock")
                {
                    d.current = 0;
                }
                if (d.title == "Light Enhance")
                {
                    d.current = 0;
                }
                if (d.title == "Color Enhance")
                {
                    d.current = 0;
                }
                if (d.title == "Dark Enhance")
                {
                    d.current = 0;
                }
                if (d.title == "R Saturation")
                {
                    d.current = 0;
                }
                if (d.title == "R Hue")
                {
                    d.current = 0;
                }
                if (d.title == "G Saturation")
                {
                    d.current = 0;
                }
                if (d.title == "G Hue")
                {
                    d.current = 0;
                }
                if (d.title == "B Saturation")
                {
                    d.current = 0;
                }
                if (d.title == "B Hue")
                {
                    d.current = 0;
                }
                if (d.title == "C Saturation")
                {
                    d.current = 0;
                }
                if (d.title == "C Hue")
                {
                    d.current = 0;
                }
                if (d.title == "M Saturation")
                {
                    d.current = 0;
                }
                if (d.title == "M Hue")
                {
                    d.current = 0;
                }
                if (d.title == "Y Saturation")
                {
                    d.current = 0;
                }
                if (d.title == "Y Hue")
                {
                    d.current = 0;
                }
                // The picture value stored here is the one after the range reset above, not
                // necessarily the raw reading.
                if (d.title == "Current Picture")
                {
                    d.current = picture;
                }
                list.Add(d);

            }
            A_MonitorDev.monitor_ddc = list;

            // This fixed index needs at least 56 entries in DDCBase; a shorter table throws
            // ArgumentOutOfRangeException. Value 7 for flag 0 and value 6 for flag 1 are the IDs
            // "Gamer 1" has in the default picture lists for those flags.
            if (A_MonitorDev.AOR_GBT_flag == 0)
            {
                if (A_MonitorDev.monitor_ddc[55].current == 7)
                {
                    Fill6Axi(ref A_MonitorDev);
                }
            }
            else if (A_MonitorDev.AOR_GBT_flag == 1)
            {
                if (A_MonitorDev.monitor_ddc[55].current == 6)
                {
                    Fill6Axi(ref A_MonitorDev);
                }
            }
        }

        /// <summary>
        /// Returns the scaler group for an exact model name: 0 or 1, and -1 for any name not
        /// listed, including null.
        /// </summary>
        public int ModelMapScaler(string Model)
        {
            int result = -1;
            switch (Model)
            {
                case "FI25F":
                case "G27F":
                case "G27Q":
                case "M27F":
                case "M27Q":
                case "G27FC V2":
                case "M27FC":
                case "M27QC":
                case "M27F A":
                case "M27Q X":
                case "M27Q X_1":
                case "G27FC A":
                case "G27FC A_1":
                case "G27FC A_2":
                case "G27QC A":
                case "G27QC A_1":
                case "G24F":
                case "G24F 2":
                case "G24F 2_1":
                case "G32QC A":
                case "G32QC A_1":
                    result = 0;
                    break;
                case "FI32Q":
                case "FI32U":
                case "FI32Q X":
                case "FV43U":
                case "FO48U":
                case "FI27Q-X":
                case "M28U":
                case "M27U":
                case "M32Q":
                case "M32U":
                case "M32U_1":
                case "M32UC":
                case "M32QC":
                case "M34WQ":               
                case "G32QC A_2":
                    result = 1;
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns 0 for the listed FI, FV and FO models and 1 for everything else, including
        /// unknown names. This is the value compared as AOR_GBT_flag elsewhere in this class.
        /// </summary>
        public int ModelMapAorG(string Model)
        {
            int result = 1;
            switch (Model)
            {
                case "FI25F":
                case "FI27Q":
                case "FI27Q-X":
                case "FI27Q-P":
                case "FI32Q":
                case "FI32U":
                case "FI32Q X":
                case "FV43U":
                case "FO48U":
                case "FO42U":
                    result = 0;
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns the quick-switch layout number, from 0 to 6. Unlisted names return 0, the same
        /// as the explicit group 0 models.
        /// </summary>
        public int QuickSWType(string Model)
        {
            int result = 0;
            switch (Model)
            {
                case "GS27F":
                case "GS27FC":
                case "GS27Q":
                case "GS27QC":
                case "GS32Q":
                case "GS32QC":
                case "GS34WQC":

                    result = 6;
                    break;

                case "FI32Q":
                case "FI32U":
                case "M32U":
                case "M28U":
                    result = 2;
                    break;

                case "FO48U":
                case "FV43U":
                    result = 3;
                    break;

                case "FI32Q X":
                case "M27F":
                case "M27FC":
                case "M27QC":
                case "M27Q X":
                case "M27Q X_1":
                case "M27U":
                case "M32U_1":
                case "M32QC":
                case "M32UC":
                    result = 1;
                    break;

                case "FI27Q-X":
                case "FI25F":
                case "G27F":
                case "G27Q":
                case "G27FC V2":
                case "G27FC A":
                case "G27QC A_1":
                case "G32QC A":
                case "G32QC A_1":
                case "G32QC A_2":
                case "M27Q":
                case "M34WQ":
                case "M32Q":
                case "M27F A":
                    result = 0;
                    break;

                case "FO42U":
                    result = 4;
                    break;

                case "G24F":
                case "G24F 2":
                case "G24F 2_1":
                    result = 5;
                    break;

                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns 1 for models with KVM and 0 otherwise. Unknown names return 0, the same as the
        /// explicitly listed group.
        /// </summary>
        public int KVMSupport(string Model)
        {
            int result = 0;
            switch (Model)
            {
                case "FI27Q-X":
                case "FI25F":
                case "G27F":
                case "G27Q":
                case "G27FC":
                case "G27QC":
                case "G27FC V2":
                case "G27FC A":
                case "G27QC A":
                case "G27QC A_1":
                case "G24F":
                case "G24F 2":
                case "G24F 2_1":
                case "G32QC A":
                case "G32QC A_1":
                case "G32QC A_2":
                    result = 0;
                    break;

                case "FI32Q":
                case "FI32U":
                case "FI32Q X":
                case "FV43U":
                case "FO48U":
                case "FO42U":
                case "M27F":
                case "M27Q":
                case "M27Q P":
                case "M27FC":
                case "M27QC":
                case "M27F A":
                case "M27Q X":
                case "M27Q X_1":
                case "M27U":
                case "M28U":
                case "M32Q":
                case "M32U":
                case "M32U_1":
                case "M32QC":
                case "M32UC":
                case "M34WQ":
                    result = 1;
                    break;

                default:
                    break;
            }
            return result;
        }

        #endregion

    }

    #endregion
}
