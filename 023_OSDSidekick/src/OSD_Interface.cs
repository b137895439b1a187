/*
 * Finds attached monitors through several USB bridge kinds and through Windows display
 * enumeration, and keeps one All_Monitor record per monitor in MonitorDev. It sends DDC/CI-style
 * commands to the monitor that Monitor_act_Index picks. GetMonitorAllInfo must run first: it fills
 * MonitorDev, VK_ALL and CTRL_ALL, and through FillDDCBase gives each record a monitor_ddc cache
 * in DDCBase order, which later code reads by fixed position and updates by ItemID. Hotkeys start
 * from the static hotkey_type rows, take saved choices from XML profiles and are registered
 * against Wnd_Handle. While DashboardRunning is 1, a DispatcherTimer starts BackgroundWorkers that
 * read sensor dumps in Get_SIV and push them with SendSIV. All_Monitor is a struct, so a change to
 * a record's value fields only lasts once the copy is assigned back into MonitorDev.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Diagnostics;
using System.Management;
using System.ComponentModel;
using System.Xml;
using System.Windows.Threading;

using Monitor_Comm_Lib;
using Microsoft.Win32;
using System.Collections;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Windows;
using static OSDSidekick.DDC;
using HTTP_LIB;
using SpecialITMSoft;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Xml.Serialization;
using System.IO.Ports;
using System.Security.Cryptography;

namespace OSDSidekick
{
    public partial class OSD_Interface
    {
        SIV_Array SIVData;
        /// <summary>
        /// Crosshair slot from 0 to 4 picked by the last crosshair step in SetHotKeyFun (id 55),
        /// where 0 means off.
        /// </summary>
        public int current_crosshair_index;
        /// <summary>
        /// Timer direction shared by the timer paths: 0 off, 1 count up, 2 count down. Hotkey id 38
        /// treats any other value as up and stores 1.
        /// </summary>
        public int game_timer_up_down;
        /// <summary>
        /// High and low bytes of the count-down start, stored by SetMonitorFunc id 38. When both
        /// are 0, the count-down paths use 5 and 0 and keep those values here for later starts.
        /// </summary>
        public byte game_H_value;
        public byte game_L_value;
        /// <summary>
        /// Window that RefreshHOTKEY registers and unregisters every hotkey against; it has to be
        /// set before RefreshHOTKEY runs.
        /// </summary>
        public IntPtr Wnd_Handle;

        /// <summary>
        /// Display-device state bit values; GetWindowsDisplay tests StateFlags against the same
        /// numbers, 1 and 8, written as literals.
        /// </summary>
        const int DISPLAY_DEVICE_ACTIVE = 0x00000001;
        const int DISPLAY_DEVICE_MIRRORING_DRIVER = 0x00000008;

        /// <summary>
        /// Text of the last Freq child that DisplayNodes_Clock found. When a dump has no Freq
        /// child, the earlier text (null at start) stays and is copied into SIVData again.
        /// </summary>
        string CPU_Freq;

        /// <summary>
        /// Worker thread that the dashboard-off path of SetMonitorFunc aborts whenever the field is
        /// not null.
        /// </summary>
        private Thread Dash_thread;
        /// <summary>
        /// Model string of the device read most recently through the type 1 branch of Set_soc_num;
        /// being static, it is shared by every instance.
        /// </summary>
        private static string Soc_Model;

        /// <summary>
        /// Gate for Get_SIV: only 1 lets a poll read files and send. The dashboard on/off paths set
        /// it, and PictureModeChange drops it to 0 around its reads so that polls skip during that
        /// time.
        /// </summary>
        private int DashboardRunning;

        /// <summary>
        /// 1 when dashboard start found mouse DPI support through dpi_support_func. Get_SIV queries
        /// the mouse DPI only while it is 1, and sends "0" otherwise.
        /// </summary>
        private int Mouse_Support = 0;
        /// <summary>
        /// Last mouse DPI title state, 0 or 1, recorded by SetMonitorFunc id 64 and by FillDDCBase.
        /// Dashboard start re-sends this state when the mouse has no DPI support.
        /// </summary>
        private int mouse_dpi_title;

        /// <summary>
        /// Dashboard poll timer. The dashboard-on command paths stop the previous timer before they
        /// replace it. A DispatcherTimer ticks on the dispatcher of the thread that created it.
        /// </summary>
        public DispatcherTimer timer1 = null;
        /// <summary>
        /// Software copy of the counter value used by the counter hotkeys, kept from 0 to 100. From
        /// 0, a decrement first clamps to 1 and lands on 0 again; from 100, an increment first
        /// clamps to 99 and lands on 100.
        /// </summary>
        private int osd_counter;

        /// <summary>
        /// Busy flag for DoWork_Dash. While one poll is still inside Get_SIV it stays 1, and
        /// workers started by later ticks return without polling.
        /// </summary>
        private int global_timer_check = 0;
        /// <summary>
        /// Timer command handed from SetMonitorFunc id 35 to the setfunc worker, which reads it
        /// when the worker actually runs.
        /// </summary>
        private int extra_cmd = 0;
        private int update_web_index;
        #region DLL import
        /// <summary>
        /// ANSI declaration of the shell32 ShellExecute function. It takes the owner window, verb,
        /// file, parameters, working folder and a Win32 show-window code.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr ShellExecute(
            IntPtr hwnd,
            string lpOperation, string lpFile, string lpParameters,
            string lpDirectory, int nShowCmd);

        #endregion



        //Monitor Index
        public int Monitor_act_Index
        {
            // Index into MonitorDev used by most commands here, and it must be below
            // MonitorDev.Count. GetMonitorAllInfo clears and rebuilds the list, so an index kept
            // from before may then point at another monitor.
            get;
            set;
        }

        //CrossHair Index
        public int Crosshair_Index
        {
            get;
            set;
        }

        /// <summary>
        /// Sets update_flag on one stored monitor. Indexing MonitorDev returns a struct copy, so
        /// the copy is changed and assigned back; the object created first is replaced by that
        /// read.
        /// </summary>
        public void Change_Update_Flag(int monitor_index, int flag)
        {
            All_Monitor act_monitor = new All_Monitor();

            act_monitor = MonitorDev[monitor_index];
            act_monitor.update_flag = flag;

            // Without this assignment the flag would change only on the local copy.
            MonitorDev[monitor_index] = act_monitor;
        }


        //Endtask
        public void EndTask(string taskname)
        {
            // GetProcessesByName wants the name without its extension, so every ".exe" is removed,
            // e.g. "tool.exe" becomes "tool". Each matching process is killed, and exceptions from
            // Kill are not caught here.
            foreach (Process process in Process.GetProcessesByName(taskname.Replace(".exe", "")))
            {
                process.Kill();
            }
        }

        /// <summary>
        /// Starts a program hidden, with no shell and no window, waits a fixed 100 ms without
        /// waiting for it to finish, and returns true. A start failure shows up as an exception
        /// from Start, not as false.
        /// </summary>
        public static bool RunProcess(string name, string arg)
        {
            Process Prc_Runner = new Process();
            ProcessStartInfo Prc_Info = new ProcessStartInfo();

            Prc_Info.FileName = name;
            Prc_Info.Arguments = arg;
            Prc_Info.CreateNoWindow = true;
            Prc_Info.UseShellExecute = false;
            Prc_Info.WindowStyle = ProcessWindowStyle.Hidden;
            Prc_Runner.StartInfo = Prc_Info;
            Prc_Runner.Start();
            Thread.Sleep(100);

            return true;
        }
        /// <summary>
        /// Echoes the node, its type and its attributes to the console, then looks only at direct
        /// children for an element named Freq. When several exist, the last one wins.
        /// </summary>
        private void DisplayNodes_Clock(XmlNode node)
        {
            if (node.NodeType == XmlNodeType.Text)
            {
                Console.WriteLine("Type = [" + node.NodeType + "] Value = " + node.Value);
            }
            else
            {
                Console.WriteLine("Type = [" + node.NodeType + "] Name = " + node.Name);
            }


            if (node.Attributes != null)
            {
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    Console.WriteLine("Attribute Name = " + attribute.Name + "; Attribute Value = " + attribute.Value);
                }
            }

            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == "Freq")
                {
                    CPU_Freq = childNode.InnerText;
                }
            }
        }


        /// <summary>
        /// Builds one SIV from the Type, Title, Value and Unit children, leaving absent ones null
        /// and ignoring other names, and appends it even when nothing matched. A null Title later
        /// makes Title.Contains in Get_SIV throw, which ends that pass in Get_SIV's catch.
        /// </summary>
        private void DisplayNodes_Sub_HW(XmlNode node)
        {
            XmlNodeList childNodes = node.ChildNodes;

            SIV item = new SIV();
            foreach (XmlNode child in childNodes)
            {
                switch (child.Name)
                {
                    case "Type":
                        item.type = child.InnerText;
                        break;
                    case "Title":
                        item.Title = child.InnerText;
                        break;
                    case "Value":
                        item.Value = child.InnerText;
                        break;
                    case "Unit":
                        item.Unit = child.InnerText;
                        break;
                    default:
                        break;
                }
            }

            hw_siv.Add(item);
        }

        /// <summary>
        /// Turns each direct child of the root into one SIV in hw_siv after echoing the root. The
        /// caller must clear hw_siv first, because entries are only appended.
        /// </summary>
        private void DisplayNodes_HW(XmlNode node)
        {
            if (node.NodeType == XmlNodeType.Text)
            {
                Console.WriteLine("Type = [" + node.NodeType + "] Value = " + node.Value);
            }
            else
            {
                Console.WriteLine("Type = [" + node.NodeType + "] Name = " + node.Name);
            }


            if (node.Attributes != null)
            {
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    Console.WriteLine("Attribute Name = " + attribute.Name + "; Attribute Value = " + attribute.Value);
                }
            }

            foreach (XmlNode childNode in node.ChildNodes)
            {
                DisplayNodes_Sub_HW(childNode);
            }
        }


        /// <summary>
        /// Runs on a BackgroundWorker thread. The flag lets only one poll run at a time; a tick
        /// that finds a poll in progress does nothing.
        /// </summary>
        private void DoWork_Dash(object sender, DoWorkEventArgs e)
        {
            if (global_timer_check == 0)
            {
                global_timer_check = 1;
                Get_SIV();
                global_timer_check = 0;
            }
        }

        /// <summary>
        /// Timer tick handler. A new BackgroundWorker per tick moves Get_SIV's file and monitor I/O
        /// off the dispatcher thread that raises the ticks.
        /// </summary>
        private void Show_siv(object sender, EventArgs e)
        {
            var worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.WorkerReportsProgress = true;
            worker.DoWork += new DoWorkEventHandler(DoWork_Dash);
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Starts dashboard polling every 3 seconds by assigning a new timer1; the dashboard-on
        /// command paths use 1 second instead.
        /// </summary>
        public void MyBackgroundTask()
        {
            timer1 = new DispatcherTimer();
            timer1.Tick += new EventHandler(Show_siv);
            timer1.Interval = TimeSpan.FromSeconds(3);
            timer1.Start();
        }

        //Send SIV to Monitor
        public void SendSIV()
        {
            // Pushes SIVData to the active monitor in a fixed order: CPU temperature, frequency,
            // fan and usage, then the four GPU values, then mouse DPI. Parsing uses the current
            // culture. The first field that fails to parse throws into the empty catch, so that
            // field and every later one are skipped for this pass; e.g. a CPU usage of " " stops
            // the GPU values and the DPI.
            All_Monitor act_monitor = new All_Monitor();

            //Get the Current Monitor
            act_monitor = MonitorDev[Monitor_act_Index];

            //Gaming Monitor
            {
                // The handle is rebuilt from the stored record on every call.
                DDC.Monitor_Handle m_handle = HandleConvert(act_monitor);

                try
                {
                    double temp;

                    //CPU Temperature
                    temp = Convert.ToDouble(SIVData.CPU_temp);
                    DDC.SetCPU_Temp(m_handle, temp);

                    //CPU Frequency
                    temp = Convert.ToDouble(SIVData.CPU_freq);
                    DDC.SetCPU_Freq(m_handle, temp);
                    //CPU Fan
                    temp = Convert.ToDouble(SIVData.CPU_fan);
                    DDC.SetCPU_Fan(m_handle, temp);

                    //CPU Usage
                    temp = Convert.ToDouble(SIVData.CPU_usage);
                    DDC.SetCPU_Usage(m_handle, temp);

                    //GPU Temperature
                    temp = Convert.ToDouble(SIVData.GPU_temp);
                    DDC.SetGPU_Temp(m_handle, temp);

                    //GPU Frequency
                    temp = Convert.ToDouble(SIVData.GPU_freq);
                    DDC.SetGPU_Freq(m_handle, temp);
                    //GPU Fan
                    temp = Convert.ToDouble(SIVData.GPU_fan);
                    DDC.SetGPU_Fan(m_handle, temp);

                    //GPU Usage
                    temp = Convert.ToDouble(SIVData.GPU_usage);
                    DDC.SetGPU_Usage(m_handle, temp);

                    //Mouse DPI
                    DDC.SetMouse_DPI(m_handle, Math.Abs(Convert.ToInt32(SIVData.Mouse_DPI)));
                }
                catch
                {

                }
            }


        }


        //Read SIV data from the hardware XML dumps
        public unsafe void Get_SIV()
        {
            // Does nothing unless DashboardRunning is 1. Both the normal path and the catch end in
            // SendSIV, so whatever SIVData holds after a partial read is still sent.
            if (DashboardRunning == 1)
            {
                try
                {
                    string exePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                    // This keeps the folder of the executing assembly with its trailing separator
                    // (a backslash on Windows), e.g. "C:\App\Tool.exe" becomes "C:\App\".
                    int index = exePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                    exePath = exePath.Substring(0, index + 1);

                    // Reused below as the hw_siv loop counter.
                    int i = 0;

                    //Get CPU Clock
                    {
                        // A missing or malformed CPU dump throws into the outer catch, and SendSIV
                        // then sends the values from the previous pass.
                        XmlDocument xmlDoc = new XmlDocument();
                        string xml_path = exePath + "\\GPU\\CPU_Dump.XML";
                        xmlDoc.Load(xml_path);

                        // Get the root element.
                        XmlNode rootNode = xmlDoc.DocumentElement;
                        DisplayNodes_Clock(rootNode);

                        //Update data
                        SIVData.CPU_freq = CPU_Freq;
                        // Reset on every pass, so a DPI from an earlier pass is never resent when
                        // mouse support is off or the read below fails.
                        SIVData.Mouse_DPI = "0";

                        if (Mouse_Support == 1)
                        {
                            try
                            {
                                int dpi;
                                int dpi_title;

                                // The native call writes through pointers to these stack locals,
                                // which is why the method is unsafe; the title value it returns is
                                // not used.
                                DDC.dllexp_GetMouseDPI(&dpi, &dpi_title);
                                SIVData.Mouse_DPI = dpi.ToString();
                            }
                            catch
                            {

                            }
                        }

                    }

                    //Get GPU data
                    {
                        XmlDocument xmlDoc = new XmlDocument();

                        // Both copies of all_hwm.xml are compared by last write time.
                        // File.GetLastWriteTime returns a fixed earliest file time for a missing
                        // file instead of throwing, so a missing copy loses the comparison.
                        DateTime localExe = DateTime.Now;
                        localExe = System.IO.File.GetLastWriteTime(exePath + "all_hwm.xml");

                        // SpecialFolder.SystemX86 is the 32-bit system folder, SysWOW64 on 64-bit
                        // Windows.
                        string syswow64_path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.SystemX86);
                        DateTime systemExe = DateTime.Now;
                        systemExe = System.IO.File.GetLastWriteTime(syswow64_path + "\\all_hwm.xml");


                        // Only a strictly newer local copy wins; equal times load the copy in the
                        // system folder.
                        if (localExe > systemExe)
                        {
                            xmlDoc.Load(exePath + "all_hwm.xml");
                        }
                        else
                        {
                            xmlDoc.Load(syswow64_path + "\\all_hwm.xml");
                        }
                        // Get the root element.
                        XmlNode rootNode = xmlDoc.DocumentElement;
                        // Cleared first because DisplayNodes_Sub_HW only appends.
                        hw_siv.Clear();
                        DisplayNodes_HW(rootNode);

                        // Each entry overwrites its SIVData field, so the last matching entry in
                        // the dump wins. Titles containing "CPU" (case-sensitive, tested before
                        // "GPU") go to fan when Unit is RPM and to temperature for any other unit.
                        // "GPU" titles split by RPM, %, MHz, and temperature for the rest. E.g. a
                        // GPU entry with Unit MHz and Value 1800 sets GPU_freq to "1800".
                        for (i = 0; i < hw_siv.Count; i++)
                        {
                            SIV item = new SIV();
                            item = hw_siv[i];
                            if (item.Title.Contains("CPU"))
                            {
                                if (item.Unit == "RPM")
                                {
                                    SIVData.CPU_fan = item.Value;
                                }
                                else
                                {
                                    SIVData.CPU_temp = item.Value;
                                }
                            }
                            else if (item.Title.Contains("GPU"))
                            {
                                if (item.Unit == "RPM")
                                {
                                    SIVData.GPU_fan = item.Value;
                                }
                                else if (item.Unit == "%")
                                {
                                    SIVData.GPU_usage = item.Value;
                                }
                                else if (item.Unit == "MHz")
                                {
                                    SIVData.GPU_freq = item.Value;
                                }
                                else
                                {
                                    SIVData.GPU_temp = item.Value;
                                }
                            }

                        }

                        //Get CPU usage
                        try
                        {
                            // When this throws, CPU_usage becomes a single space that SendSIV
                            // cannot parse, so that pass sends only CPU temperature, frequency and
                            // fan.
                            string Curr_CPU_usage = MyHelper.CurrentCPUusage;
                            SIVData.CPU_usage = Curr_CPU_usage;
                        }
                        catch
                        {
                            SIVData.CPU_usage = " ";

                        }

                    }

                    // Normal end of a poll: whatever was read gets sent.
                    SendSIV();

                }
                catch
                {
                    // A failure anywhere above still sends what SIVData holds, partly updated or
                    // left from the last pass.
                    SendSIV();

                }


            }

        }


        //Bypass command to DDC/CI for monitor control
        public void Picture_Command(int cmd, DDC.Monitor_Handle m_handle)
        {
            // Maps preset numbers 0 to 9 to their DDC calls; any other number sends nothing. The
            // same numbering serves SetHotKeyFun id 44, APP_Link_SetPicture and SetMonitorFunc id
            // 44.
            switch (cmd)
            {
                case 0:
                    DDC.SetStandard_AOR(m_handle);
                    break;
                case 1:
                    DDC.SetSELTEVIA_AOR(m_handle);
                    break;
                case 2:
                    DDC.SetFPS_AOR(m_handle);
                    break;
                case 3:
                    DDC.SetRTS_AOR(m_handle);
                    break;
                case 4:
                    DDC.SetMovie_AOR(m_handle);
                    break;
                case 5:
                    DDC.SetReader_AOR(m_handle);
                    break;
                case 6:
                    DDC.SetsRGB_AOR(m_handle);
                    break;
                case 7:
                    DDC.SetCustom1_AOR(m_handle);
                    break;
                case 8:
                    DDC.SetCustom2_AOR(m_handle);
                    break;
                case 9:
                    DDC.SetCustom3_AOR(m_handle);
                    break;
            }
        }


        /// <summary>
        /// Hotkey handler whose id and cmd_value pairs match hotkey_type's DDC_ID and DDC_value,
        /// e.g. 160 with 1 raises brightness. It reads the current state where needed, sends the
        /// new state to the active monitor and returns the value to show. Afterwards cmd_value is
        /// cached in the monitor_ddc entry whose ItemID equals id. Cases that reassign cmd_value
        /// cache the new level; the others cache the incoming value unchanged.
        /// </summary>
        public byte SetHotKeyFun(int id, int cmd_value)
        {
            // osd_value stays 0 for any id or branch that does not set it, and that 0 is returned.
            ushort cur_value = 0;
            byte osd_value = 0;

            All_Monitor act_monitor = new All_Monitor();

            //Get the Current Monitor
            act_monitor = MonitorDev[Monitor_act_Index];

            DDC.Monitor_Handle m_handle = HandleConvert(act_monitor);

            switch (id)
            {
                // Input cycle. A model that matches none of the three rules below keeps the
                // incoming cmd_value (0 in every hotkey row) and is switched to target 0. E.g. an
                // M model on input 1 moves to 2.
                case 45:
                    {
                        // The current input is read from the monitor on every press, not taken
                        // from the cache.
                        cur_value = DDC.GetInput(m_handle);
                        // Soc_model is indexed at position 0, so it must not be empty. Models
                        // starting with 'M' wrap after input 3 (TYPE C), and models starting with
                        // 'G' and the listed models without TYPE C wrap after input 2. For example,
                        // a G model at input 2 goes back to 0.
                        if (act_monitor.Soc_model[0] == 'M')
                        {
                            if (cur_value >= 3)
                            {
                                cmd_value = 0;
                            }
                            else
                            {
                                cmd_value = cur_value + 1;
                            }

                        }
                        else if (act_monitor.Soc_model[0] == 'G')
                        {
                            if (cur_value >= 2)
                            {
                                cmd_value = 0;
                            }
                            else
                            {
                                cmd_value = cur_value + 1;
                            }
                        }
                        else if (act_monitor.Soc_model == "FI27Q" || act_monitor.Soc_model == "AD27QD" || act_monitor.Soc_model == "FI27Q-P" || act_monitor.Soc_model == "FI27Q-X" || act_monitor.Soc_model == "CV27F" || act_monitor.Soc_model == "CVI27Q" || act_monitor.Soc_model == "FI25F" || act_monitor.Soc_model == "KD25")
                        {
                            if (cur_value >= 2)
                            {
                                cmd_value = 0;
                            }
                            else
                            {
                                cmd_value = cur_value + 1;
                            }
                        }


                        // Only targets 0 to 3 map to an input command; any other value sends
                        // nothing.
                        switch (cmd_value)
                        {
                            case 0:
                                DDC.SetInput_HDMI1(m_handle);
                                break;
                            case 1:
                                DDC.SetInput_HDMI2(m_handle);
                                break;
                            case 2:
                                DDC.SetInput_DP(m_handle);
                                break;
                            case 3:
                                DDC.SetInput_TYPEC(m_handle);
                                break;
                        }
                        break;
                    }
                // Brightness step: cmd_value 0 lowers by one and 1 raises by one, and the new
                // level is stored into cmd_value so it gets cached. Monitors found only through
                // Windows (HDIM_USB 0) are not read back; their level comes from the cache.
                case 160://Brightness
                    if (cmd_value == 0)
                    {
                        /*PH27_1505 MSBTools: Unable to get the DDC/CI current value,
                         * Need to replace with memory }
                        */
                        if (act_monitor.HDIM_USB == 0)
                        {
                            // monitor_ddc[0] is Brightness because the cache is built in DDCBase
                            // order.
                            cur_value = (ushort)act_monitor.monitor_ddc[0].current;
                        }
                        else
                        {
                            cur_value = DDC.GetBrightness(m_handle);
                        }

                        // Lowering only happens for levels up to 100. cur_value - 1 is an int
                        // expression, so a level of 0 gives -1, is lifted to 1 and ends at 0; a
                        // level of 37 becomes 36.
                        if (cur_value <= 100) //100
                        {
                            if ((cur_value - 1) < 0)
                            {
                                cur_value = 1;
                            }
                            osd_value = Convert.ToByte(cur_value - 1);
                            cmd_value = osd_value;
                            DDC.SetBrightness(m_handle, osd_value);
                        }
                    }
                    else if (cmd_value == 1)
                    {
                        //ref MSBTools, Unable to get the DDC/CI current value , need to replace with memory
                        if (act_monitor.HDIM_USB == 0)
                        {
                            cur_value = (ushort)act_monitor.monitor_ddc[0].current;
                        }
                        else
                        {
                            cur_value = DDC.GetBrightness(m_handle);
                        }

                        // Raising is capped at 100: a level of 100 is first lowered to 99 and so
                        // stays at 100, while 42 becomes 43.
                        if ((cur_value + 1) > 100)
                        {
                            cur_value = 99;
                        }
                        osd_value = Convert.ToByte(cur_value + 1);
                        cmd_value = osd_value;
                        DDC.SetBrightness(m_handle, osd_value);
                    }

                    break;

                // Contrast step with the same rules as brightness; the cached value sits at
                // monitor_ddc[1], Contrast in DDCBase order.
                case 161://Contrast
                    if (cmd_value == 0)
                    {
                        //ref MSBTools, Unable to get the DDC/CI current value , need to replace with memory
                        if (act_monitor.HDIM_USB == 0)
                        {
                            cur_value = (ushort)act_monitor.monitor_ddc[1].current;
                        }
                        else
                        {
                            cur_value = DDC.GetContrast(m_handle);
                        }

                        if (cur_value <= 100)//100
                        {
                            if ((cur_value - 1) < 0)
                            {
                                cur_value = 1;
                            }
                            osd_value = Convert.ToByte(cur_value - 1);
                            cmd_value = osd_value;
                            DDC.SetContrast(m_handle, osd_value);
                        }
                    }
                    else if (cmd_value == 1)
                    {
                        //ref MSBTools, Unable to get the DDC/CI current value , need to replace with memory
                        if (act_monitor.HDIM_USB == 0)
                        {
                            cur_value = (ushort)act_monitor.monitor_ddc[1].current;
                        }
                        else
                        {
                            cur_value = DDC.GetContrast(m_handle);
                        }
                        if ((cur_value + 1) > 100)
                        {
                            cur_value = 99;
                        }
                        osd_value = Convert.ToByte(cur_value + 1);
                        cmd_value = osd_value;
                        DDC.SetContrast(m_handle, osd_value);
                    }
                    break;
                // Black equalizer step with the cached value at monitor_ddc[3], Black Equalize in
                // DDCBase order; lowering follows the brightness rules.
                case 2://BlackEQ
                    if (cmd_value == 0)
                    {
                        //ref MSBTools, Unable to get the DDC/CI current value , need to replace with memory
                        if (act_monitor.HDIM_USB == 0)
                        {
                            cur_value = (ushort)act_monitor.monitor_ddc[3].current;
                        }
                        else
                        {
                            cur_value = DDC.GetBlackEQ(m_handle);
                        }
                        if (cur_value <= 100)    //100
                        {
                            if ((cur_value - 1) < 0)
                            {
                                cur_value = 1;
                            }
                            osd_value = Convert.ToByte(cur_value - 1);
                            cmd_value = osd_value;
                            DDC.SetBlackEQ(m_handle, osd_value);
                        }
                    }
                    else if (cmd_value == 1)
                    {
                        //ref MSBTools, Unable to get the DDC/CI current value , need to replace with memory
                        if (act_monitor.HDIM_USB == 0)
                        {
                            cur_value = (ushort)act_monitor.monitor_ddc[3].current;
                        }
                        else
                        {
                            cur_value = DDC.GetBlackEQ(m_handle);
                        }
                        osd_value = Convert.ToByte(cur_value + 1);
                        cmd_value = osd_value;
                        DDC.SetBlackEQ(m_handle, osd_value);
                    }
                    break;

                // AIM toggle: any non-zero reading turns it off and 0 turns it on; the new state
                // is returned.
                case 10:
                    cur_value = DDC.GetAIM(m_handle);
                    osd_value = Convert.ToByte(cur_value);

                    if (osd_value != 0)
                    {
                        osd_value = 0;
                    }
                    else
                    {
                        osd_value = 1;
                    }

                    if (osd_value == 0)
                    {
                        DDC.SetAIMOFF(m_handle);
                    }
                    if (osd_value == 1)
                    {
                        DDC.SetAIMON(m_handle);
                    }


                    break;

                // Steps the crosshair through 0 to 4 and wraps: a reading of 2 selects 3, and a
                // reading of 4 selects 0 (off). The chosen slot is also kept in
                // current_crosshair_index.
                case 55:
                    cur_value = DDC.GetCrosshair(m_handle);
                    cur_value++;
                    if (cur_value > 4)
                    {
                        cur_value = 0;
                    }
                    current_crosshair_index = cur_value;
                    osd_value = (byte)current_crosshair_index;
                    switch (osd_value)
                    {
                        case 0:
                            DDC.SetCrosshairOFF(m_handle);
                            break;
                        case 1:
                            DDC.SetCrosshair1ON(m_handle);
                            break;
                        case 2:
                            DDC.SetCrosshair2ON(m_handle);
                            break;
                        case 3:
                            DDC.SetCrosshair3ON(m_handle);
                            break;
                        case 4:
                            DDC.SetCrosshair4ON(m_handle);
                            break;
                    }

                    break;

                // Refresh display toggle; a reading other than 0 or 1 sends nothing and returns 0.
                case 34:
                    cur_value = DDC.GetRefreshOn(m_handle);
                    if (cur_value == 0)
                    {
                        DDC.SetRefreshON(m_handle);
                        osd_value = 1;
                    }
                    if (cur_value == 1)
                    {
                        DDC.SetRefreshOFF(m_handle);
                        osd_value = 0;
                    }
                    break;

                // Counter hotkeys: 0 turns the counter off, 2 decrements the local osd_counter,
                // and 1 either starts the counter or increments it. The value comes only from
                // osd_counter and is never read from the monitor.
                case 40://Counter
                    if (cmd_value == 0)    // Counter Off
                    {
                        DDC.SetCounterOFF(m_handle);
                        osd_value = 0;
                    }
                    else if (cmd_value == 2)
                    {
                        if (osd_counter <= 1)
                            osd_counter = 1;
                        osd_counter--;
                        osd_value = Convert.ToByte(osd_counter);
                        DDC.SetCounter_value(m_handle, osd_value);
                        osd_value = 1;
                    }
                    else if (cmd_value == 1)
                    {
                        //ref MSBTools, Unable to get the DDC/CI current value , need to replace with memory}
                        if (act_monitor.monitor_ddc[29].current == 0)
                        {
                            // monitor_ddc[29] is Counter ON/OFF, whose ItemID 0x28 equals 40, so
                            // the cache update at the end stores 1 there after this start. The
                            // next press then increments instead of starting again.
                            DDC.SetCounterON(m_handle);
                            osd_value = 1;
                        }
                        else
                        {
                            // Increment capped at 100: 100 is lowered to 99 and comes back to 100.
                            if ((osd_counter + 1) > 100)
                            {
                                osd_counter = 99;
                            }
                            osd_counter++;
                            osd_value = Convert.ToByte(osd_counter);
                            DDC.SetCounter_value(m_handle, osd_value);
                            osd_value = 1;
                        }
                    }

                    break;

                // Timer off; monitors reached over USB also get their timer value set to zero
                // first.
                case 35:
                    //turn off gameing timer
                    if (act_monitor.HDIM_USB != 0)
                    {
                        DDC.SetGamingTimer(m_handle, 0, 0);
                    }
                    DDC.SetGamingTimerOFF(m_handle);
                        osd_value = 0;
                    break;

                // Pause/continue toggle. For Windows-only monitors the state comes from
                // monitor_ddc[28], Game Timer P/C, whose ItemID 0x27 equals 39. The cmd_value
                // stored at the end therefore keeps that cache in step with each toggle.
                case 39:
                    if (act_monitor.HDIM_USB == 0)
                    {
                        cur_value = (ushort)act_monitor.monitor_ddc[28].current;		//Unable to get the DDC/CI current value }
                    }
                    else
                    {
                        cur_value = DDC.GetGameTimerPauseContinue(m_handle);
                    }

                    if (cur_value == 0)
                    {
                        DDC.SetGamingTimerContinue(m_handle);
                        cmd_value = 1;
                        osd_value = 1;
                    }
                    else
                    {
                        DDC.SetGamingTimerPause(m_handle);
                        cmd_value = 0;
                        osd_value = 0;
                    }

                    break;

                // Start/reset. When the monitor reports 0, the timer starts in the stored
                // direction, or up if none was stored. Otherwise it is paused, reloaded (the
                // stored count-down start, or zero for counting up) and continued. The 200 ms
                // sleeps space out the commands, and the returned value is the direction, 1 or 2.
                case 38:
                    cur_value = DDC.GetTimer_UP_DOWN(m_handle);
                    // A 200 ms pause follows the read before the next command goes out.
                    Thread.Sleep(200);
                    if (cur_value == 0)
                    {
                        if (game_timer_up_down == 1)
                        {
                            DDC.SetGamingTimerUP(m_handle);
                            Thread.Sleep(200);
                        }
                        else if (game_timer_up_down == 2)
                        {
                            DDC.SetGamingTimerDOWN(m_handle);
                            Thread.Sleep(200);
                        }
                        else
                        {
                            game_timer_up_down = 1;
                            DDC.SetGamingTimerUP(m_handle);
                        }
                    }
                    else
                    {
                        DDC.SetGamingTimerPause(m_handle);
                        Thread.Sleep(200);
                        Thread.Sleep(200);

                        if (game_timer_up_down == 2)
                        {
                            DDC.SetGamingTimer(m_handle, game_H_value, game_L_value);
                            DDC.SetGamingTimerDOWN(m_handle);
                        }
                        else
                        {
                            game_timer_up_down = 1;
                            DDC.SetGamingTimer(m_handle, 0, 0);
                            DDC.SetGamingTimerUP(m_handle);
                        }


                        Thread.Sleep(200);
                        DDC.SetGamingTimerContinue(m_handle);
                    }
                    osd_value = Convert.ToByte(game_timer_up_down);
                    break;

                // Dashboard toggle. Turning on opens the Get_SIV gate and starts a fresh 1 second
                // poll timer; turning off closes the gate and stops the timer. A reading other
                // than 0 or 1 changes nothing. This path needs a thread with a running dispatcher
                // for the new timer to tick.
                case 24:
                    cur_value = DDC.GetDASHOn(m_handle);
                    if (cur_value == 0)
                    {
                        DDC.SetDASHON(m_handle);
                        osd_value = 1;
                        // The gate opens before the timer starts, so the very first tick already
                        // polls.
                        DashboardRunning = 1;

                        if (timer1 != null)
                        {
                            timer1.Stop();
                        }
                        timer1 = new DispatcherTimer();
                        timer1.Tick += new EventHandler(Show_siv);
                        timer1.Interval = TimeSpan.FromSeconds(1);
                        timer1.Start();


                    }

                    if (cur_value == 1)
                    {
                        DDC.SetDASHOFF(m_handle);
                        osd_value = 0;
                        DashboardRunning = 0;

                        if (timer1 != null)
                        {
                            timer1.Stop();
                        }

                    }
                    break;
                // Picture preset from cmd_value. The cache update below stores it in Current
                // Picture, whose ItemID 0x2c equals 44.
                case 44:
                    Picture_Command(cmd_value, m_handle);
                    break;
                // ANC toggle, which ignores cmd_value. The record is written back at once, and
                // DDCBase has no entry with ItemID 133, so nothing is cached.
                case 133://ANC
                    if (act_monitor.ANC_ON_OFF == 0)
                    {
                        ANC_Set_ON(act_monitor);

                        act_monitor.ANC_ON_OFF = 1;
                        MonitorDev[Monitor_act_Index] = act_monitor;
                    }
                    else
                    {
                        ANC_Set_OFF(act_monitor);

                        act_monitor.ANC_ON_OFF = 0;
                        MonitorDev[Monitor_act_Index] = act_monitor;
                    }


                    osd_value = Convert.ToByte(act_monitor.ANC_ON_OFF);


                    break;
            }
            // Caches cmd_value in the first monitor_ddc entry whose ItemID equals id. DDCCI is a
            // struct, so the element is copied, changed and stored back. Hotkey ids such as 160
            // and 161 match ItemIDs 0xA0 and 0xA1.
            if (act_monitor.monitor_ddc != null)
            {
                for (int i = 0; i < act_monitor.monitor_ddc.Count; i++)
                {
                    if (act_monitor.monitor_ddc[i].ItemID == id)
                    {
                        DDCCI ddc_ddci = new DDCCI();
                        ddc_ddci = act_monitor.monitor_ddc[i];
                        ddc_ddci.current = cmd_value;
                        act_monitor.monitor_ddc[i] = ddc_ddci;
                        break;
                    }
                }
            }

            // monitor_ddc is a List shared by every copy of the record, so its element edits are
            // already visible; this write-back is what keeps value fields such as ANC_ON_OFF.
            MonitorDev[Monitor_act_Index] = act_monitor;

            return osd_value;
        }

        //Application Syncin
        public void APP_Link_SetPicture(int num, int cmd_value)
        {
            // Applies a picture preset to MonitorDev[num] rather than to the active monitor.
            // cmd_value is cut to a byte, so 258 becomes 2, and the value is cached in the entry
            // with ItemID 44, Current Picture.
            All_Monitor act_monitor = new All_Monitor();

            //Get the Current Monitor
            act_monitor = MonitorDev[num];

            DDC.Monitor_Handle m_handle = HandleConvert(act_monitor);
            byte osd_value = (byte)cmd_value;

            Picture_Command(osd_value, m_handle);
            if (act_monitor.monitor_ddc != null)
            {
                for (int i = 0; i < act_monitor.monitor_ddc.Count; i++)
                {
                    if (act_monitor.monitor_ddc[i].ItemID == 44)
                    {
                        DDCCI ddc_ddci = new DDCCI();
                        ddc_ddci = act_monitor.monitor_ddc[i];
                        ddc_ddci.current = osd_value;
                        act_monitor.monitor_ddc[i] = ddc_ddci;
                        break;
                    }
                }
            }
            MonitorDev[num] = act_monitor;
        }

        /// <summary>
        /// Only id 132 is handled: it reads the rotation, returns it, and stores a second reading
        /// in list[74], which is Rotate (ItemID 0x84 = 132) in DDCBase order. list is the record's
        /// own List, so no write-back is needed. Any other id returns 0, and the cache must hold at
        /// least 75 entries.
        /// </summary>
        public ushort GetMonitorFunc(int id)
        {
            ushort current = 0;
            All_Monitor act_monitor = new All_Monitor();
            act_monitor = MonitorDev[Monitor_act_Index];
            DDC.Monitor_Handle m_handle = HandleConvert(act_monitor);

            List<DDCCI> list;
            list = act_monitor.monitor_ddc;
            DDCCI item = new DDCCI();
            if (id == 132)
            {
                current = DDC.GetRotate(m_handle);
                item = list[74];
                item.current = DDC.GetRotate(m_handle);
                list[74] = item;
            }
            return current;
        }

        /// <summary>
        /// Worker body started by SetMonitorFunc id 35. extra_cmd 0 turns the timer off; 1 restarts
        /// it counting up from zero; 2 restarts it counting down from the stored start, or from 5
        /// and 0 when none was stored. Each sequence pauses first and spaces its steps by 200 ms.
        /// </summary>
        public void setfunc(object sender, DoWorkEventArgs e)
        {
            All_Monitor act_monitor = new All_Monitor();
            act_monitor = MonitorDev[Monitor_act_Index];
            DDC.Monitor_Handle m_handle = HandleConvert(act_monitor);

            byte cmd_value = (byte)extra_cmd;

            // The direction is stored even for values the branches below do not act on.
            game_timer_up_down = extra_cmd;


            if (extra_cmd == 0)    // turn off gameing timer
            {
                DDC.SetGamingTimerOFF(m_handle);
                return;
            }

            if (cmd_value == 1)        // count up
            {
                {
                    DDC.SetGamingTimerPause(m_handle);
                    Thread.Sleep(200);
                    DDC.SetGamingTimer(m_handle, 0, 0);
                    Thread.Sleep(200);
                    DDC.SetGamingTimerUP(m_handle);
                    Thread.Sleep(200);
                    DDC.SetGamingTimerContinue(m_handle);
                }
                return;
            }
            if (cmd_value == 2)         // count down
            {
                {
                    DDC.SetGamingTimerPause(m_handle);
                    Thread.Sleep(200);

                    // With no stored start, 5 and 0 also become the stored start for later
                    // count-downs.
                    if ((game_H_value == 0) && (game_L_value == 0))
                    {
                        game_H_value = 5;
                        game_L_value = 0;
                    }

                    DDC.SetGamingTimer(m_handle, game_H_value, game_L_value);

                    Thread.Sleep(200);
                    DDC.SetGamingTimerDOWN(m_handle);
                    Thread.Sleep(200);
                    DDC.SetGamingTimerContinue(m_handle);
                }

                return;
            }
        }


		/// <summary>
		/// General setter for the active monitor: id selects the feature and cmd_value the setting.
		/// Timer id 35 is handed to a BackgroundWorker and returns at once, so its 200 ms pauses do
		/// not block the caller. Other ids run synchronously and then cache the byte form of
		/// cmd_value in the entry whose ItemID equals id.
		/// </summary>
		public void SetMonitorFunc(int id, int cmd_value)
		{
			if (id == 35)
			{
				BackgroundWorker backgroundWorker = new BackgroundWorker();
				backgroundWorker.WorkerSupportsCancellation = true;
				backgroundWorker.WorkerReportsProgress = true;
				extra_cmd = cmd_value;
				backgroundWorker.DoWork += setfunc;
				backgroundWorker.RunWorkerAsync();
				return;
			}



			// Struct copy of the active record; changes to its value fields last only through the
			// assignments back into MonitorDev.
			All_Monitor static_p = default(All_Monitor);
			static_p = MonitorDev[Monitor_act_Index];
			DDC.Monitor_Handle m_handle = HandleConvert(static_p);
			// Most commands take only the low byte, so 300 becomes 44. The dashboard reading ids
			// take the full number as a double, and id 38 splits it into two bytes: 0x0500 gives
			// high 5 and low 0.
			byte cmd_byte = (byte)cmd_value;
			double cmd_value_double = (double)cmd_value;
			byte cmd_valueH = (byte)((cmd_value >> 8) & 0xFF);
			byte cmd_valueL = (byte)(cmd_value & 0xFF);
			switch (id)
			{
				// 0x84 (132) is the rotation entry; the hex ids in this switch equal DDCBase
				// ItemIDs, e.g. 0xA0 is Brightness.
				case 0x84:
					SetRotate(m_handle, cmd_byte);
					break;
				case 0xA0:
					SetBrightness(m_handle, cmd_byte);
					break;
				case 0xA1:
					SetContrast(m_handle, cmd_byte);
					break;
				case 0xA2:
					SetSharpness(m_handle, cmd_byte);
					break;
				case 2:
					SetBlackEQ(m_handle, cmd_byte);
					break;
				case 3:
					SetColorTemperature(m_handle, cmd_byte);
					break;
				case 4:
					SetR(m_handle, cmd_byte);
					break;
				case 5:
					SetG(m_handle, cmd_byte);
					break;
				case 6:
					SetB(m_handle, cmd_byte);
					break;
				case 7:
					SetGamma(m_handle, cmd_byte);
					break;
				case 8:
					SetColorVibrance(m_handle, cmd_byte);
					break;
				case 9:
					SetOverDrive(m_handle, cmd_byte);
					break;
				// Two-state commands act only on 0 and 1; other values send nothing but are still
				// cached below.
				case 10:
					if (cmd_byte == 0)
					{
						SetAIMOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetAIMON(m_handle);
					}
					break;
				case 11:
					SetLowBlueLight(m_handle, cmd_byte);
					break;
				case 12:
					if (cmd_byte == 0)
					{
						SetFreeSyncOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetFreeSyncON(m_handle);
					}
					break;
				case 13:
					SetSuperResolution(m_handle, cmd_byte);
					break;
				// PIP/PBP mode: 0 off, 1 PIP, 2 PBP. monitor_ddc[15] is the cached PIP/PBP MODE
				// entry (ItemID 0x0e = 14), and a command goes out only when the new mode differs
				// from it. For the two listed models, KVM_Enable_Flag becomes 1 only with the mode
				// off, and id 105 checks that flag.
				case 14:
					int monitor_KVM_model = static_p.monitor_ddc[15].current;

					if (cmd_byte == 0x02)
					{
						if (static_p.Soc_model == "FV43U" || static_p.Soc_model == "FO48U")
						{
							static_p.KVM_Enable_Flag = 0x00;
						}

						if (monitor_KVM_model != 0x02)
							SetPIP_PBP2PBP(m_handle);

					}
					if (cmd_byte == 0x01)
					{
						if (static_p.Soc_model == "FV43U" || static_p.Soc_model == "FO48U")
						{
							static_p.KVM_Enable_Flag = 0x00;
						}
						if (monitor_KVM_model != 0x01)
							SetPIP_PBP2PIP(m_handle);
					}
					if (cmd_byte == 0x00)
					{
						if (static_p.Soc_model == "FV43U" || static_p.Soc_model == "FO48U")
						{
							static_p.KVM_Enable_Flag = 0x01;
						}
						if (monitor_KVM_model != 0x00)
							SetPIP_PBPOFF(m_handle);
					}
					break;
				case 15:
					SetPBPSouce(m_handle, cmd_byte);
					break;
				// The display swap always sends 1, whatever cmd_value holds.
				case 16:
					SetPBPDisplaySW(m_handle, 1);
					break;
				case 17:
					if (cmd_byte == 1)
						SetPBPAudioSW_M(m_handle);
					if (cmd_byte == 0)
						SetPBPAudioSW_S(m_handle);
					break;
				case 19:
					if (cmd_byte == 1)
					{
						SetPBPAudioSWMain(m_handle);
					}
					if (cmd_byte == 0)
					{
						SetPBPAudioSWSub(m_handle);
					}
					break;
				case 20:
					SetPIPSize(m_handle, cmd_byte);
					break;
				case 21:
					SetPIPLocation(m_handle, cmd_byte);
					break;

				// Dashboard on/off. Turning on probes mouse DPI support and re-sends the saved
				// title state when there is none. It then enables the dashboard, opens the Get_SIV
				// gate and replaces the poll timer with a 1 second one. Turning off closes the
				// gate and clears mouse support before stopping the rest.
				case 24:
					if (cmd_byte == 1)
					{
						// This result decides whether each Get_SIV pass queries the mouse DPI.
						Boolean dpi_on_sp = dpi_support_func();
						if (dpi_on_sp == true)
						{
							Mouse_Support = 1;
						}
						else
						{
							Mouse_Support = 0;
							if (mouse_dpi_title == 0)
							{
								SetMouseDPITitleOFF(m_handle);
							}
							else
							{
								SetMouseDPITitleON(m_handle);
							}
						}
						SetDASHON(m_handle);
						DashboardRunning = 1;


						if (timer1 != null)
						{
							timer1.Stop();
						}
						// The new timer ticks on the dispatcher of the calling thread.
						timer1 = new DispatcherTimer();

						timer1.Tick += Show_siv;
						timer1.Interval = TimeSpan.FromSeconds(1.0);
						timer1.Start();

					}
					if (cmd_byte == 0)
					{
						SetDASHOFF(m_handle);
						DashboardRunning = 0;
						Mouse_Support = 0;
						// Failures while stopping the worker thread or the timer are swallowed, so
						// the cache update below still runs.
						try
						{
							if (Dash_thread != null)
							{
								Dash_thread.Abort();
							}
							SetDASHOFF(m_handle);

							if (timer1 != null)
							{
								timer1.Stop();
							}
						}
						catch
						{
						}
					}
					break;

				case 25:
					if (cmd_byte == 1)
						SetDASHLocationDOWN(m_handle);
					if (cmd_byte == 0)
						SetDASHLocationUP(m_handle);
					break;
				// Dashboard readings for ids 26 to 33 pass the whole cmd_value as a double, so
				// values above 255 go out intact; no DDCBase entry has these ItemIDs, so nothing
				// is cached.
				case 26:
					SetCPU_Temp(m_handle, cmd_value_double);
					break;
				case 27:
					SetCPU_Freq(m_handle, cmd_value_double);
					break;
				case 28:
					SetCPU_Fan(m_handle, cmd_value_double);
					break;
				case 29:
					SetCPU_Usage(m_handle, cmd_value_double);
					break;
				case 30:
					SetGPU_Temp(m_handle, cmd_value_double);
					break;
				case 31:
					SetGPU_Freq(m_handle, cmd_value_double);
					break;
				case 32:
					SetGPU_Fan(m_handle, cmd_value_double);
					break;
				case 33:
					SetGPU_Usage(m_handle, cmd_value_double);
					break;
				case 34:
					if (cmd_byte == 1)
					{
						SetRefreshON(m_handle);
					}
					if (cmd_byte == 0)
					{
						SetRefreshOFF(m_handle);
					}
					break;
				case 35:
					game_timer_up_down = cmd_byte;

					if (cmd_byte == 0)
					{
						SetGamingTimerOFF(m_handle);
					}
					else if (cmd_byte == 1)
					{
						SetGamingTimerPause(m_handle);
						System.Threading.Thread.Sleep(200);
						SetGamingTimer(m_handle, 0, 0);
						System.Threading.Thread.Sleep(200);
						SetGamingTimerUP(m_handle);
						System.Threading.Thread.Sleep(200);
						SetGamingTimerContinue(m_handle);
					}
					else if (cmd_byte == 2)
					{
						SetGamingTimerPause(m_handle);
						System.Threading.Thread.Sleep(200);

						if (game_H_value == 0 && game_L_value == 0)
						{
							game_H_value = 5;
							game_L_value = 0;
						}
						SetGamingTimer(m_handle, game_H_value, game_L_value);
						System.Threading.Thread.Sleep(200);
						SetGamingTimerDOWN(m_handle);
						System.Threading.Thread.Sleep(200);
						SetGamingTimerContinue(m_handle);

					}

					break;

				// Stores the start bytes so later count-down starts reuse them, then sends them;
				// cmd_value 0x0500 stores 5 and 0.
				case 38:
					game_H_value = cmd_valueH;
					game_L_value = cmd_valueL;
					SetGamingTimer(m_handle, cmd_valueH, cmd_valueL);
					break;

				// Continue for 1 and pause for 0.
				case 39:



					if (cmd_byte == 1)
						SetGamingTimerContinue(m_handle);
					if (cmd_byte == 0)
						SetGamingTimerPause(m_handle);


					break;

				case 40:
					if (cmd_byte == 0)
					{
						SetCounterOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetCounterON(m_handle);
					}
					break;
				case 42:
					SetCounter_value(m_handle, cmd_byte);
					break;
				// Location 0 to 5; any other value sends nothing.
				case 43:
					if (cmd_byte == 5)
					{
						SetSelteviaLocationRightBottom(m_handle);
					}
					if (cmd_byte == 4)
					{
						SetSelteviaLocationRightCenter(m_handle);
					}
					if (cmd_byte == 3)
					{
						SetSelteviaLocationRightTop(m_handle);
					}
					if (cmd_byte == 2)
					{
						SetSelteviaLocationLeftBottom(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetSelteviaLocationLeftCenter(m_handle);
					}
					if (cmd_byte == 0)
					{
						SetSelteviaLocationLeftTop(m_handle);
					}
					break;
				case 44:
					Picture_Command(cmd_byte, m_handle);
					break;
				// Direct input selection, using the same 0 to 3 numbering as the input cycle
				// hotkey.
				case 45:
					if (cmd_byte == 2)
					{
						SetInput_DP(m_handle);
					}
					if (cmd_byte == 0)
					{
						SetInput_HDMI1(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetInput_HDMI2(m_handle);
					}
					if (cmd_byte == 3)
					{
						SetInput_TYPEC(m_handle);
					}
					break;
				case 46:
					SetAudioInput(m_handle, cmd_byte);
					break;
				case 47:
					SetTrans(m_handle, cmd_byte);
					break;
				case 48:
					SetOSDDisplayTime(m_handle, cmd_byte);
					break;
				case 49:
					SetLEDIndicator(m_handle, cmd_byte);
					break;
				// Ids 50 to 53 treat cmd_byte as a position in the record's quick_sw list and send
				// that entry's command_value, so the position must be below quick_sw.Count. With
				// Quick_SW_Type 2, position 2 is Volume and sends 3.
				case 50:
					SetQuickSWUp(m_handle, (byte)static_p.quick_sw[cmd_byte].command_value);
					break;
				case 51:
					SetQuickSWDown(m_handle, (byte)static_p.quick_sw[cmd_byte].command_value);
					break;
				case 52:
					SetQuickSWRight(m_handle, (byte)static_p.quick_sw[cmd_byte].command_value);
					break;
				case 53:
					SetQuickSWLeft(m_handle, (byte)static_p.quick_sw[cmd_byte].command_value);
					break;
				case 55:
					if (cmd_byte == 1)
					{
						SetCrosshair1ON(m_handle);
					}
					if (cmd_byte == 2)
					{
						SetCrosshair2ON(m_handle);
					}
					if (cmd_byte == 3)
					{
						SetCrosshair3ON(m_handle);
					}
					if (cmd_byte == 4)
					{
						SetCrosshair4ON(m_handle);
					}
					if (cmd_byte == 0)
					{
						SetCrosshairOFF(m_handle);
					}

					break;

				// The title state is remembered in mouse_dpi_title for the dashboard start path.
				case 64:
					if (cmd_byte == 0)
					{
						SetMouseDPITitleOFF(m_handle);
						mouse_dpi_title = 0;
					}
					if (cmd_byte == 1)
					{
						SetMouseDPITitleON(m_handle);
						mouse_dpi_title = 1;
					}
					break;

				case 65:
					if (cmd_byte == 0)
					{
						SetCPUTempTitleOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetCPUTempTitleON(m_handle);
					}
					break;

				case 66:
					if (cmd_byte == 0)
					{
						SetCPUFreqTitleOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetCPUFreqTitleON(m_handle);
					}
					break;
				case 67:
					if (cmd_byte == 0)
					{
						SetCPUFanTitleOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetCPUFanTitleON(m_handle);
					}
					break;
				case 68:
					if (cmd_byte == 0)
					{
						SetCPUUsageTitleOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetCPUUsageTitleON(m_handle);
					}
					break;
				case 69:
					if (cmd_byte == 0)
					{
						SetGPUTempTitleOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetGPUTempTitleON(m_handle);
					}
					break;
				case 70:
					if (cmd_byte == 0)
					{
						SetGPUFreqTitleOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetGPUFreqTitleON(m_handle);
					}
					break;
				case 71:
					if (cmd_byte == 0)
					{
						SetGPUFanTitleOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetGPUFanTitleON(m_handle);
					}
					break;
				case 72:
					if (cmd_byte == 0)
					{
						SetGPUUsageTitleOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetGPUUsageTitleON(m_handle);
					}
					break;

				// A mouse DPI set here takes only the low byte, unlike the value SendSIV sends.
				case 74:
					SetMouse_DPI(m_handle, cmd_byte);
					break;
				case 76:
					Picture_Reset(m_handle);
					break;
				case 100:
					SetNumber(m_handle, cmd_byte);
					break;
				case 101:
					SetPictureSingleReset(m_handle, cmd_byte);
					break;

				// The KVM switch is sent only when the model supports KVM and KVM_Enable_Flag is
				// set; id 14 clears that flag for two models while PIP/PBP is on.
				case 105:
					if (static_p.KVM_Support_Flag != 0 && static_p.KVM_Enable_Flag != 0)
					{
						if (cmd_byte == 0)
							SetKVM_B(m_handle);
						if (cmd_byte == 1)
							SetKVM_C(m_handle);
					}
					break;
				// KVM input for one side, 0 to 3, with the same numbering as id 45.
				case 107:
					if (cmd_byte == 0)
						SetKVMB_Input_HDMI1(m_handle);
					if (cmd_byte == 1)
						SetKVMB_Input_HDMI2(m_handle);
					if (cmd_byte == 2)
						SetKVMB_Input_DP(m_handle);
					if (cmd_byte == 3)
						SetKVMB_Input_TYPEC(m_handle);
					break;

				case 108:
					if (cmd_byte == 0)
						SetKVMC_Input_HDMI1(m_handle);
					if (cmd_byte == 1)
						SetKVMC_Input_HDMI2(m_handle);
					if (cmd_byte == 2)
						SetKVMC_Input_DP(m_handle);
					if (cmd_byte == 3)
						SetKVMC_Input_TYPEC(m_handle);
					break;

				case 110:
					SetLocalDimming(m_handle, cmd_byte);
					break;
				case 111:
					SetOverClock(m_handle, cmd_byte);
					break;
				case 112:
					SetLightEnhance(m_handle, cmd_byte);
					break;
				case 113:
					SetColorEnhance(m_handle, cmd_byte);
					break;
				case 114:
					SetDarkEnhance(m_handle, cmd_byte);
					break;
				case 115:
					SetRSaturation(m_handle, cmd_byte);
					break;
				case 116:
					SetRHue(m_handle, cmd_byte);
					break;
				case 117:
					SetGSaturation(m_handle, cmd_byte);
					break;
				case 118:
					SetGHue(m_handle, cmd_byte);
					break;
				case 119:
					SetBSaturation(m_handle, cmd_byte);
					break;
				case 120:
					SetBHue(m_handle, cmd_byte);
					break;
				case 121:
					SetCSaturation(m_handle, cmd_byte);
					break;
				case 122:
					SetCHue(m_handle, cmd_byte);
					break;
				case 123:
					SetMSaturation(m_handle, cmd_byte);
					break;
				case 124:
					SetMHue(m_handle, cmd_byte);
					break;
				case 125:
					SetYSaturation(m_handle, cmd_byte);
					break;
				case 126:
					SetYHue(m_handle, cmd_byte);
					break;
				// ANC toggle ignores cmd_value and writes the record back at once. DDCBase has no
				// entry with ItemID 133, so only ANC_ON_OFF changes.
				case 133:
					if (static_p.ANC_ON_OFF == 0)
					{

						ANC_Set_ON(static_p);
						static_p.ANC_ON_OFF = 1;
						MonitorDev[Monitor_act_Index] = static_p;
					}
					else
					{
						ANC_Set_OFF(static_p);

						static_p.ANC_ON_OFF = 0;
						MonitorDev[Monitor_act_Index] = static_p;
					}
					break;
				// The level must be 0 to 4 for the register-based ANC kind, because it indexes
				// NC_LEVEL_VALUE.
				case 134:
					ANC_Set_NC_Level(static_p, cmd_byte);
					break;
				case 135:
					ANC_Set_MIC_POS(static_p, cmd_byte);
					break;


			}


			// Caches the byte form, so a cmd_value of 300 is stored as 44.
			if (static_p.monitor_ddc != null)
			{
				for (int i = 0; i < static_p.monitor_ddc.Count; i++)
				{
					if (static_p.monitor_ddc[i].ItemID == id)
					{
						DDCCI temp_property1 = default(DDCCI);
						temp_property1 = static_p.monitor_ddc[i];
						temp_property1.current = cmd_byte;
						static_p.monitor_ddc[i] = temp_property1;
						break;
					}
				}
			}



			// Keeps value-field changes such as KVM_Enable_Flag; this runs after id 133's
			// immediate write-back as well.
			MonitorDev[Monitor_act_Index] = static_p;
		}

		//end of SetMonitorFunc

		private int DisplayCrosshair_Index(XmlNode node)
		{

			// Echoes the node to the console and returns the last direct Index child as an int, or
			// 0 when there is none. Non-numeric text throws FormatException to the caller.
			string text = "0";
			if (node.NodeType == XmlNodeType.Text)
			{

				Console.WriteLine("Type = " + "[" + node.NodeType.ToString() + "]" + " Value = " + node.Value);
			}
			else
			{
				Console.WriteLine("Type = " + "[" + node.NodeType.ToString() + "]" + " Name = " + node.Name);
			}
			if (node.Attributes != null)
			{
				foreach (XmlAttribute attribute in node.Attributes)
				{
					Console.WriteLine("Attribute Name = " + attribute.Name + "; " + "Attribute Value = " + attribute.Value);
				}
			}
			foreach (XmlNode item in node.ChildNodes)
			{
				if (item.Name == "Index")
				{
					text = item.InnerText;
				}
			}


			return Convert.ToInt32(text);
		}
		/// <summary>
		/// Reads the slot saved by SaveCrosshairIndex from the executable's folder; the .XML and
		/// .xml spellings name the same file on Windows. A missing or malformed file throws to the
		/// caller.
		/// </summary>
		public int GetCrosshairIndexXML()
		{
			string loc = Assembly.GetExecutingAssembly().Location;
			int ij = loc.LastIndexOf('\\');
			loc = loc.Substring(0, ij + 1);

			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(Path.Combine(loc, "CrosshairIndex.XML"));
			XmlNode node = xmlDoc.DocumentElement;
			return DisplayCrosshair_Index(node);
		}
		/// <summary>
		/// Writes an empty body document, reloads it and appends a single Index element, so the
		/// saved file always holds exactly one Index. Any failure is swallowed.
		/// </summary>
		public void SaveCrosshairIndex(int Crosshair_Index)
		{
			try
			{
				string loc = Assembly.GetExecutingAssembly().Location;
				int i = loc.LastIndexOf('\\');
				loc = loc.Substring(0, i + 1);

				string path = loc + "CrosshairIndex.xml";



				
				using (XmlWriter xmlWriter = XmlWriter.Create(path))
				{
					xmlWriter.WriteStartElement("body");
					xmlWriter.WriteEndElement();
					xmlWriter.Flush();
				}
				
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(Path.Combine(loc, "CrosshairIndex.xml"));
				XmlNode xmlNode = xmlDoc.DocumentElement;
				XmlElement element = xmlDoc.CreateElement(string.Empty, "Index", string.Empty);
				XmlText text = xmlDoc.CreateTextNode(Crosshair_Index.ToString());
				element.AppendChild(text);
				xmlNode.AppendChild(element);

				xmlDoc.Save(path);

			}
			catch
			{
			}


		}


		/// <summary>
		/// Turns a 72 by 72 image, given as one byte per pixel, into 5184 bits; a pixel is on when
		/// its byte's lowest bit is 1. Shorter input leaves the trailing bits false, and the input
		/// must not exceed 5184 bytes.
		/// </summary>
		public BitArray Byte72x72_Bitary(byte[] Byte_arry)
		{
			BitArray Bitary_7272 = new BitArray(72 * 72);

			int count = 0;
			int arry_len = Buffer.ByteLength(Byte_arry);
			for (int i = 0; i < arry_len; i++)
			{
				if ((Byte_arry[i] & 0x01) == 0x01)
				{
					Bitary_7272[count] = true;
				}
				else
				{
					Bitary_7272[count] = false;
				}
				count++;
			}
			return Bitary_7272;
		}
		/// <summary>
		/// Cuts the 72 by 72 bitmap into 24 tiles of 12 columns by 18 rows, 216 bits each. Input is
		/// read in 12-bit runs: the six runs of an image row go to tiles row_index*6 to
		/// row_index*6+5 at offset count*12, where count is the row within the band. After 18 rows
		/// the next band of six tiles begins, so pixel row 20, column 30 lands in tile 8 at bit 30.
		/// </summary>
		public List<BitArray> BinaryTo24(BitArray bools_7272)
		{
			List<BitArray> bmp_ary = new List<BitArray>();
			int bmp_ary_index = 0;
			int row_index = 0;
			int bit_index = 0;
			int count = 0;

			for (int i = 0; i < 24; i++)
			{
				BitArray new1 = new BitArray(216);
				bmp_ary.Add(new1);

			}
			for (int i = 0; i < bools_7272.Count; i++)
			{
				// Every run after the first starts at a multiple of 12, and that position switches
				// tiles before its bit is written; the first run of all stays in tile 0.
				if (i % 12 != 0 || i == 0)
				{
					if (bools_7272[i] == true)
					{
						bmp_ary[bmp_ary_index][bit_index + count * 12] = true;
					}
					else
					{
						bmp_ary[bmp_ary_index][bit_index + count * 12] = false;
					}
					bit_index++;
				}
				else
				{
					bit_index = 0;
					// Tile 5 of a band holds the last run of an image row, so the next run returns
					// to the band's first tile one row lower. After 18 rows, count wraps to 0 and
					// the next band starts.
					if ((bmp_ary_index + 1) % 6 == 0)
					{
						count++;
						if (count == 18)
						{
							row_index += 1;
							count = 0;
						}
						bmp_ary_index = row_index * 6;

					}
					else
					{
						bmp_ary_index++;
					}
					if (bools_7272[i] == true)
					{
						bmp_ary[bmp_ary_index][bit_index + count * 12] = true;
					}
					else
					{
						bmp_ary[bmp_ary_index][bit_index + count * 12] = false;
					}
					bit_index++;


				}


			}
			return bmp_ary;

		}
		/// <summary>
		/// Sends the 24 tiles in the layout used for device kind 1. Each 216-bit tile becomes 54
		/// nibbles with the first bit highest, and every six nibbles n0 to n5 become three bytes
		/// n4n5, n2n3, n0n1; nibbles 1,2,3,4,5,6 give 0x56, 0x34, 0x12. Each 27-byte row goes out
		/// with its row number followed by a 350 ms wait, so an upload takes at least 300 + 24 ×
		/// 350 = 8700 ms.
		/// </summary>
		private void bmp_ary2bytes_RT(DDC.Monitor_Handle m_handle, List<BitArray> bmp_ary, byte style_number, int color_index)
		{

			byte[][] row_arry_bytes_ary = new byte[24][]; 
			List<byte> row_arry_bytes = new List<byte>(); 
			for (int i = 0; i < 24; i++)
			{
				row_arry_bytes_ary[i] = new byte[27]; 
			}

			Thread.Sleep(300);
			int columns;
			for (int row_start = 0; row_start < 24; row_start++)
			{
				
				
				row_arry_bytes.Clear();
				int index;
				columns = bmp_ary[row_start].Count;
				// The inner steps move i on by three more, so each iteration takes four bits; 216
				// bits split evenly into 54 nibbles.
				for (int i = 0; i < columns; ++i)
				{
					byte color_byte = 0;
					if (bmp_ary[row_start][i] == true)
					{
						color_byte += 8;
					}
					i += 1;
					if (bmp_ary[row_start][i] == true)
					{
						color_byte += 4;
					}
					i += 1;
					if (bmp_ary[row_start][i] == true)
					{
						color_byte += 2;
					}

					i += 1;
					if (bmp_ary[row_start][i] == true)
					{
						color_byte += 1;
					}
					row_arry_bytes.Add(color_byte);
				}
				index = 0;
				// Six nibbles per step over nine steps give the 27 bytes of a row.
				for (int i = 0; i < 54;)
				{
					row_arry_bytes_ary[row_start][index] = row_arry_bytes[i + 4];
					row_arry_bytes_ary[row_start][index] = (byte)(row_arry_bytes_ary[row_start][index] << 4);
					row_arry_bytes_ary[row_start][index] += row_arry_bytes[i + 5];
					index++;
					row_arry_bytes_ary[row_start][index] = row_arry_bytes[i + 2];
					row_arry_bytes_ary[row_start][index] = (byte)(row_arry_bytes_ary[row_start][index] << 4);
					row_arry_bytes_ary[row_start][index] += row_arry_bytes[i + 3];
					index++;
					row_arry_bytes_ary[row_start][index] = row_arry_bytes[i];
					row_arry_bytes_ary[row_start][index] = (byte)(row_arry_bytes_ary[row_start][index] << 4);
					row_arry_bytes_ary[row_start][index] += row_arry_bytes[i + 1];


					i += 6;
					index++;
				}

				// Each row is copied into 27 bytes of unmanaged memory for the native call.
				IntPtr unmanagedPointer = Marshal.AllocHGlobal(27);
				Marshal.Copy(row_arry_bytes_ary[row_start], 0, unmanagedPointer, row_arry_bytes_ary[row_start].Length);
				preview_crosshair(m_handle, style_number, (byte)row_start, unmanagedPointer, color_index, 350);
				Thread.Sleep(350);

			}
		}


		/// <summary>
		/// Reorders a 216-bit tile for the device kind 3 upload. It splits the bits into 54
		/// four-bit groups and writes each run of six groups g0 to g5 back as g3, g0, g1, g2, g4,
		/// g5, keeping the bit order inside each group. It is sized for 216 input bits and returns
		/// 216.
		/// </summary>
		public BitArray PackBoolsInByteArray1(BitArray bools)
		{
			List<BitArray> m_ary = new List<BitArray>();
			List<BitArray> bit6 = new List<BitArray>();
			List<BitArray> bmp_arry = new List<BitArray>();


			BitArray swapB = new BitArray(216);
											 
			int i = 0;
			bool[] ind = new bool[216];

			int check = 0;
			int index1;
			int index2 = 0;

			while (index2 < bools.Count)
			{
				BitArray ele = new BitArray(12);
				check = 0;
				while (check < 12)
				{
					ele[check] = bools[index2];
					ind[check] = bools[index2];
					check += 1;
					index2 += 1;

				}
				m_ary.Add(ele);
			}

			for (index1 = 0; index1 < m_ary.Count; index1++)
			{
				BitArray reg4 = new BitArray(12);
				reg4 = m_ary[index1];
				index2 = 0;
				while (index2 < 12)
				{
					BitArray final4 = new BitArray(4);
					check = 0;
					while (check < 4)
					{
						final4[check] = reg4[index2];
						index2++;
						check++;
					}
					bit6.Add(final4);
				}
			}

			for (index2 = 0; index2 < bit6.Count; index2++)
			{
				BitArray hEle = new BitArray(4);
				hEle = bit6[index2];
				check = 0;
				while (check < 4)
				{
					ind[check] = hEle[check];
					check++;
				}
			}

			for (index2 = 0; index2 < bit6.Count; index2++)
			{
				BitArray final6B11 = new BitArray(4);
				BitArray final6B12 = new BitArray(4);
				BitArray final6B13 = new BitArray(4);
				BitArray final6B14 = new BitArray(4);
				BitArray final6B15 = new BitArray(4);
				BitArray final6B16 = new BitArray(4);
				final6B11 = bit6[index2];
				index2++;
				final6B12 = bit6[index2];
				index2++;
				final6B13 = bit6[index2];
				index2++;
				final6B14 = bit6[index2];
				index2++;
				final6B15 = bit6[index2];
				index2++;
				final6B16 = bit6[index2];

				bmp_arry.Add(final6B14);
				bmp_arry.Add(final6B11);
				bmp_arry.Add(final6B12);
				bmp_arry.Add(final6B13);
				bmp_arry.Add(final6B15);
				bmp_arry.Add(final6B16);
				
			}
			
			for (index2 = 0; index2 < bmp_arry.Count; index2++)
			{
				BitArray final12 = new BitArray(4);
				final12 = bmp_arry[index2];
				check = 0;
				while (check < 4)
				{
					ind[check] = final12[check];
					check++;
				}
			}
			
			i = 0;
			for (index2 = 0; index2 < bmp_arry.Count; index2++)
			{
				check = 0;
				while (check < 4)
				{
					swapB[i] = bmp_arry[index2][check];
					ind[i] = swapB[i];
					i++;
					check++;
				}
			}
			return swapB;
		}

		/// <summary>
		/// Reorders a 216-bit tile for the upload used by device kinds other than 1 and 3. Within
		/// each 12-bit run the three groups are reversed, and neighbouring groups are then swapped
		/// in pairs, so six groups g0 to g5 come out as g1, g2, g5, g0, g3, g4.
		/// </summary>
		public BitArray PackBoolsInByteArray2(BitArray bools)
		{
			List<BitArray> m_ary = new List<BitArray>();
			List<BitArray> bit6 = new List<BitArray>();
			List<BitArray> bmp_arry = new List<BitArray>();
			List<BitArray> tmp = new List<BitArray>();


			BitArray swapB = new BitArray(216);
															  
			int i = 0;
			bool[] ind = new bool[216];

			int check = 0;
			int index1;
			int index2 = 0;

			while (index2 < bools.Count)
			{
				BitArray ele = new BitArray(12);
				check = 0;
				while (check < 12)
				{
					ele[check] = bools[index2];
					ind[check] = bools[index2];
					check += 1;
					index2 += 1;

				}
				m_ary.Add(ele);
			}

			for (index1 = 0; index1 < m_ary.Count; index1++)
			{
				BitArray reg4 = new BitArray(12);
				reg4 = m_ary[index1];
				index2 = 0;
				while (index2 < 12)
				{
					BitArray final4 = new BitArray(4);
					check = 0;
					while (check < 4)
					{
						final4[check] = reg4[index2];
						index2++;
						check++;
					}
					bit6.Add(final4);
				}
			}

			for (index2 = 0; index2 < bit6.Count; index2++)
			{
				BitArray hEle = new BitArray(4);
				hEle = bit6[index2];
				check = 0;
				while (check < 4)
				{
					ind[check] = hEle[check];
					check++;
				}
			}

			for (index2 = 0; index2 < bit6.Count; index2++)
			{
				BitArray final6B11 = new BitArray(4);
				BitArray final6B12 = new BitArray(4);
				BitArray final6B13 = new BitArray(4);

				final6B11 = bit6[index2];
				index2++;
				final6B12 = bit6[index2];
				index2++;
				final6B13 = bit6[index2];


				bmp_arry.Add(final6B13);
				bmp_arry.Add(final6B12);
				bmp_arry.Add(final6B11);
			}
			
			for (index2 = 0; index2 < bmp_arry.Count; index2++)
			{
				BitArray final12 = new BitArray(4);
				final12 = bmp_arry[index2];
				check = 0;
				while (check < 4)
				{
					ind[check] = final12[check];
					check++;
				}
			}
			
			for (index2 = 0; index2 < bmp_arry.Count; index2++)
			{
				BitArray final12B21 = new BitArray(4);
				BitArray final12B22 = new BitArray(4);
				final12B21 = bmp_arry[index2];
				index2++;
				final12B22 = bmp_arry[index2];

				tmp.Add(final12B22);
				tmp.Add(final12B21);
			}
			
			for (index2 = 50; index2 < tmp.Count; index2++)
			{
				BitArray final24 = new BitArray(4);
				final24 = tmp[index2];
				check = 0;
				while (check < 4)
				{
					ind[check] = final24[check];
					check++;
				}
			}
			
			i = 0;
			for (index2 = 0; index2 < tmp.Count; index2++)
			{
				check = 0;
				while (check < 4)
				{
					swapB[i] = tmp[index2][check];
					ind[i] = swapB[i];
					i++;
					check++;
				}
			}
			return swapB;
		}

		/// <summary>
		/// Packs the flags into one byte with the first flag as the highest bit, so T,F,F,F,F,F,F,T
		/// gives 0x81; only eight flags fit.
		/// </summary>
		private byte encodebool(bool[] arr)
		{
			byte num = 0;
			foreach (bool bit in arr)
			{
				num = (byte)(num << 1);
				if (bit)
				{
					num |= 1;
				}
			}
			return num;
		}
		/// <summary>
		/// Packs the bits eight at a time, first bit highest, into ceil(count/8) bytes, so 216 bits
		/// give 27 bytes. A byte is emitted each time the next multiple of 8 is reached, and the
		/// last one after the loop.
		/// </summary>
		public byte[] PackBoolsInByteArray(BitArray bools)
		{
			int count = bools.Count;

			int num = count >> 3;
			if ((count & 7) != 0)
			{
				num++;
			}
			byte[] ary = new byte[num];
			int num2 = 0;
			int num3 = 0;
			bool[] arr = new bool[8];
			int i;
			for (i = 0; i < bools.Count; i++)
			{
				if (i % 8 == 0 && i != 0)
				{
					ary[num3] = encodebool(arr);
					num2 = 0;
					num3++;
				}
				arr[num2] = bools[i];
				num2++;
			}
			if (i == bools.Count)
			{
				ary[num3] = encodebool(arr);
			}
			return ary;



		}

		/// <summary>
		/// Uploads a 72 by 72 crosshair into a custom slot and shows it. The caller's index is
		/// lowered by 2, so 2, 3 and 4 become slots 0, 1 and 2, and after the upload those slots
		/// turn on crosshair 2, 3 or 4. The crosshair is switched off first. Kind 1 uses the
		/// bmp_ary2bytes_RT layout, kind 3 PackBoolsInByteArray1, and all others
		/// PackBoolsInByteArray2, at 27 bytes per tile.
		/// </summary>
		public void DrawCrosshair(byte[] Byte_arry, int color_index, int current_crosshair_index)
		{

			current_crosshair_index -= 2;

			List<BitArray> arry24BitSegments = new List<BitArray>();

			for (int i = 0; i < 24; i++)
			{
				BitArray new1 = new BitArray(216);

				new1.SetAll(false);
				arry24BitSegments.Add(new1);

			}
			BitArray Arry7272 = Byte72x72_Bitary(Byte_arry);
			arry24BitSegments = BinaryTo24(Arry7272);
			All_Monitor static_p = default(All_Monitor);
			static_p = MonitorDev[Monitor_act_Index];
			DDC.Monitor_Handle m_handle = HandleConvert(static_p);
			SetCrosshairOFF(m_handle);
			if (static_p.via_or_realtek == 1)
			{
				// Kind 1 gets its own byte order and a 300 ms lead-in.
				bmp_ary2bytes_RT(m_handle, arry24BitSegments, (byte)current_crosshair_index, color_index);
			}
			else
			{
				for (int i = 0; i < 24; i++)
				{
					if (static_p.via_or_realtek == 3)
                    {
						arry24BitSegments[i] = PackBoolsInByteArray1(arry24BitSegments[i]);
					}
					else
					{
						arry24BitSegments[i] = PackBoolsInByteArray2(arry24BitSegments[i]);
					}

					// Each of the 24 tiles is sent separately with a 350 ms pause, about 8.4 s in
					// total.
					byte[] test_ar = new byte[27];
					test_ar = PackBoolsInByteArray(arry24BitSegments[i]);
					IntPtr unmanagedPointer = Marshal.AllocHGlobal(27);
					Marshal.Copy(test_ar, 0, unmanagedPointer, test_ar.Length);
					preview_crosshair(m_handle, (byte)current_crosshair_index, (byte)i, unmanagedPointer, color_index, 500);
					Thread.Sleep(350);
				}
			}
			switch (current_crosshair_index)
			{
				case 0:
                    {
						SetCrosshair2ON(m_handle);
						break;
                    }
				case 1:
					{
						SetCrosshair3ON(m_handle);
						break;
					}
				case 2:
					{
						SetCrosshair4ON(m_handle);
						break;
					}
			}



		}

		/// <summary>
		/// Reads the crosshair state straight from the active monitor without touching the cache.
		/// </summary>
		public ushort GetCurrentCrosshair()
		{

			All_Monitor static_p = default(All_Monitor);
			static_p = MonitorDev[Monitor_act_Index];

			ushort Crosshair_index = DDC.GetCrosshair(HandleConvert(static_p));

			return Crosshair_index;

		}










        /// <summary>
        /// Re-reads picture-dependent settings after a picture mode change and refreshes the active
        /// record's cache. While the poll timer runs, DashboardRunning drops to 0 around the read
        /// so Get_SIV skips rather than sending at the same time, and is then set back to 1.
        /// Entries are matched by title and taken from DDCBase, which shares positions with
        /// monitor_ddc. Only list elements change, so no write-back to MonitorDev is needed.
        /// </summary>
        public void PictureModeChange()
        {
            All_Monitor target_monitor = new All_Monitor();
            target_monitor = MonitorDev[Monitor_act_Index];
            DDC.UI_Value value = new DDC.UI_Value();
            DDC.Monitor_Handle m_handle = HandleConvert(target_monitor);
            if (timer1 != null)
            {
                if (timer1.IsEnabled)
                {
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
            // Local dimming is read on its own and replaces whatever the bulk read returned for
            // it.
            value.CurrentLocalDimming = DDC.GetLocalDimming(m_handle);
            for (int i = 0; i < DDCBase.Length; i++)
            {
                DDCCI temp = new DDCCI();
                temp = DDCBase[i];
                if (temp.title == "Local Dimming")
                {
                    temp.current = value.CurrentLocalDimming;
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
                    // A color temperature reading above 2 is cached as 0.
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
            // When Current Picture (monitor_ddc[55]) holds the Gamer 1 id of FillPicture's default
            // lists (7 with flag 0, 6 with flag 1), the six-axis values are read as well.
            if (target_monitor.AOR_GBT_flag == 0)
            {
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
        /// Rebuilds MonitorDev from scratch and returns its count. Open USB handles are closed
        /// first. Windows-enumerated monitors with listed IDs are added next, then devices from the
        /// USB searches for kinds 1, 0, 3 and 2 in that order, keeping only devices whose model
        /// could be read. A final pass fills model-derived settings, the DDC cache and ANC support.
        /// </summary>
        public int GetMonitorAllInfo()
        {
            int result = 0;
            for (result = 0; result < MonitorDev.Count; result++)
            {
                All_Monitor target = new All_Monitor();
                target = MonitorDev[result];
                // Kinds 0 and 3 share one close call and kind 1 releases its shared handles; kind
                // 2 and the Windows-only kind 5 have nothing to close here.
                if (target.via_or_realtek == 0 || target.via_or_realtek == 1 || target.via_or_realtek == 2 || target.via_or_realtek == 3)
                {
                    switch (target.via_or_realtek)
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
            MonitorDev.Clear();
            List<WindowsMonitor.A_WinMonitor> winMonitorS = new List<WindowsMonitor.A_WinMonitor>();
            winMonitorS = WindowsMonitor.GetMonitor_Array();
            if (winMonitorS.Count != 0)
            {
                for (int i = 0; i < winMonitorS.Count; i++)
                {
                    if (winMonitorS[i].ModelName == "GBT2720" || winMonitorS[i].ModelName == "GBT271E" || winMonitorS[i].ModelName == "GBT2721" || winMonitorS[i].ModelName == "GBT271F" || winMonitorS[i].ModelName == "GBT3212" || winMonitorS[i].ModelName == "GBT3213" || winMonitorS[i].ModelName == "GBT3406")
                    {
                        // Windows-only records get kind 5, HDIM_USB 0, and a handle of index 5
                        // that carries only the Windows monitor handle; a fixed table turns the
                        // Windows ID into the model string.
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
            // The key tables are appended on every call. The Map lookups return the first match,
            // so repeated entries leave their results unchanged.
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
                    RTK_HUB.RTK_HND_Release();
                    // Kind 1 devices are counted with a fixed ID pair and addressed by position 0
                    // to count-1, which becomes the record's kind 1 handle. The position, cast to
                    // byte, is also the number Set_soc_num writes to the monitor.
                    num3 = DDC.RTK_Get_MultiHID(3034, 4352);
                    if (num3 != 0)
                    {
                        for (result = 0; result < num3; result++)
                        {
                            All_Monitor temp4 = new All_Monitor();
                            temp4.realtek_handle = result;
                            temp4.via_or_realtek = 1;
                            temp4.Soc_model = "";
                            // Set_soc_num fills in the model; a device whose model stays empty is
                            // not added.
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

                // Kinds 0 and 3 come from the same search call with two different fixed ID pairs,
                // and each handle found becomes one candidate.
                via_dev = DDC.GET_VIA_USB_Device(8457, 34947);
                result = 0;
                while (result < via_dev.Count)
                {
                    All_Monitor temp5 = new All_Monitor();
                    temp5.via_or_realtek = 0;
                    temp5.via_dev_handle = via_dev[result];
                    temp5.Soc_model = "";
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
                // Kind 2 devices are also addressed by position, which becomes the record's kind 2
                // handle.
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
            // into this slot, so result stays and that entry is handled next.
            while (result < MonitorDev.Count)
            {
                All_Monitor temp8 = new All_Monitor();
                temp8.monitor_ddc = new List<DDCCI>();
                temp8 = MonitorDev[result];
                // USB records get scaler, flag, model ID, flash, KVM and quick switch settings
                // from their model string before FillDDCBase, which reads AOR_GBT_flag and
                // KVM_Support_Flag. KVM_Enable_Flag starts equal to KVM_Support_Flag.
                if (temp8.HDIM_USB == 1)
                {
                    temp8.Scaler_number = ModelMapScaler(temp8.Soc_model);
                    temp8.AOR_GBT_flag = ModelMapAorG(temp8.Soc_model);
                    temp8.ModelMapID = ModelMapID(temp8.Soc_model);
                    ModelMapFlash(temp8.Soc_model, ref temp8);
                    temp8.KVM_Support_Flag = KVMSupport(temp8.Soc_model);
                    temp8.KVM_Enable_Flag = KVMSupport(temp8.Soc_model);
                    temp8.Quick_SW_Type = QuickSWType(temp8.Soc_model);
                    temp8.quick_sw = FillQuickSW(ref temp8);
                    if (temp8.via_or_realtek == -1)
                    {
                        MonitorDev.Remove(MonitorDev[result]);
                        continue;
                    }
                    else
                    {
                        FillDDCBase(ref temp8);
                        // ANC detection runs only for flag 0. The three IDs tested first get no
                        // ANC kind. The three tested next use the second check call, and the rest
                        // use the register-based kind when dllexp_LibInitial returns 0. When
                        // detection fails the kind stays None; otherwise state, mic position and
                        // level are read through the detected kind.
                        if (temp8.AOR_GBT_flag == 0)
                        {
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
                            temp8.ANC_Support_Flag = ANC.None;
                        }
                        MonitorDev[result] = temp8;
                    }
                }
                else
                {
                    // Windows-only records get flag 1, use their Windows ID as ModelMapID and have
                    // no KVM or ANC; FillDDCBase still builds their cache.
                    if (temp8.HDIM_USB == 0)
                    {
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
        /// Adds a record to MonitorDev for each qualifying monitor whose ID is in the listed set,
        /// with its deduplicated display modes and the index of the current one. It appends without
        /// clearing and returns the DisplayName of MonitorDev[0], the first record in the list,
        /// which may not be one added here. Any exception ends the whole enumeration and keeps what
        /// was added so far.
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
                // The outer loop walks display adapters by index until EnumDisplayDevices fails;
                // the inner loop passes the adapter name to walk that adapter's monitors. cb must
                // hold the structure size before every call.
                for (uint id = 0; NativeMethods.EnumDisplayDevices(null, id, ref dd, 0); ++id)
                {
                    // Step 2. 已連線實體顯示器顯示輸出，再列舉其 Mode
                    DISPLAY_DEVICE tmp = new DISPLAY_DEVICE();
                    tmp.cb = Marshal.SizeOf(tmp);
                    uint sub_id = 0;
                    while (NativeMethods.EnumDisplayDevices(dd.DeviceName, sub_id, ref tmp, 0))
                    {
                        // Keeps entries with StateFlags bit 1 set and bit 8 clear.
                        bool IsOn = Convert.ToBoolean(tmp.StateFlags & 1);
                        bool IsPrimary = Convert.ToBoolean(tmp.StateFlags & 8);
                        if (IsOn && !IsPrimary)
                        {
                            tempDisplaySocID = tmp.DeviceID;
                            int pos = 0;
                            // The ID comes from DeviceID by dropping the first 8 characters and
                            // cutting at the next backslash, so "MONITOR\ABC1234\0001" gives
                            // "ABC1234". A DeviceID with no backslash after that point makes
                            // Remove throw.
                            tempDisplaySocID = tempDisplaySocID.Substring(8);
                            pos = tempDisplaySocID.IndexOf("\\");
                            tempDisplaySocID = tempDisplaySocID.Remove(pos, tempDisplaySocID.Length - pos);
                            string winModel = tempDisplaySocID;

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

                                // Walks mode numbers from 0 until EnumDisplaySettings returns 0.
                                // The first occurrence of each width, height, depth and refresh
                                // combination is kept, with the mode number it came from.
                                do
                                {
                                    bRet = NativeMethods.EnumDisplaySettings(dd.DeviceName, iMode, ref dm);
                                    if (bRet != 0)
                                    {
                                        temp = string.Format("{0:d} x {1:d}, {2:d} bits {3:d}htz",
                                        dm.dmPelsWidth, dm.dmPelsHeight, dm.dmBitsPerPel, dm.dmDisplayFrequency);
                                        int flag = 0;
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
                                // Mode -1 asks for the current settings, and its position in the
                                // deduplicated list becomes Resolution_Index. If nothing matches
                                // the index stays -1, and reading Res_Freq[-1] below throws into
                                // the outer catch.
                                int current_model_index = -1;

                                // Get the current settings.
                                if (0 != (NativeMethods.EnumDisplaySettings(dd.DeviceName, -1, ref dm1)))
                                {
                                    for (int i = 0; i < mF.Res_Freq.Count; i++)
                                    {
                                        Resulution_Freq temp_Res_Freq = new Resulution_Freq();
                                        temp_Res_Freq = mF.Res_Freq[i];
                                        if (temp_Res_Freq.bit == dm1.dmBitsPerPel && temp_Res_Freq.freq == dm1.dmDisplayFrequency && temp_Res_Freq.width == dm1.dmPelsWidth && temp_Res_Freq.height == dm1.dmPelsHeight)
                                        {
                                            temp_Res_Freq.iMode = i;
                                            current_model_index = i;
                                            break;
                                        }
                                    }
                                }
                                mF.Resolution_Index = current_model_index;
                                All.SELTEVIAMonitorFreq = mF;
                                All.Resolution_Index = current_model_index;
                                All.Current_Freq = mF.Res_Freq[current_model_index].freq;
                                Monitor_Handle Temp_M_hand = new Monitor_Handle();
                                All.m_handle = Temp_M_hand;
                                MonitorDev.Add(All);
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
        /// Maps a Windows monitor ID to a model string. Unknown IDs give an empty string, which
        /// Set_soc_num treats as having no fallback model.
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


        /// <summary>
        /// Reads model string, product ID and picture mode from one device of the kind in
        /// via_or_realtek, stores a handle for it and writes value to the monitor with SetNumber. A
        /// record whose handle for its kind is unset is returned unchanged. Strings keep leading
        /// bytes from 0x20 to 0x7F and stop at the first other byte, so bytes 'A','B',0 give "AB".
        /// </summary>
        public All_Monitor Set_soc_num(All_Monitor A_MonitorDev, Byte value)
        {
            byte[] Socmodel = new byte[50];
            if (A_MonitorDev.via_or_realtek == 0)
            {
                if (A_MonitorDev.via_dev_handle != IntPtr.Zero)
                {
                    DDC.Monitor_Handle Test1 = default(DDC.Monitor_Handle);
                    Test1.index = 0;
                    Test1.VIA = A_MonitorDev.via_dev_handle;
                    try
                    {
                        // Read failures here are swallowed while the firmware read, handle and
                        // number below still run. The model then stays empty, so GetMonitorAllInfo
                        // does not keep the device.
                        DDC.GetSocModel_VIA(Test1, Socmodel);
                        byte[] temp = new byte[50];
                        int index = 0;
                        while (Socmodel[index] >= 0x20 && Socmodel[index] <= 0x7f)
                        {
                            temp[index] = Socmodel[index];
                            index++;
                        }
                        temp[index] = 0x0;
                        A_MonitorDev.Soc_model = Encoding.ASCII.GetString(temp, 0, index);

                        Array.Clear(Socmodel, 0x0, Socmodel.Length);
                        DDC.GetSocProductID_VIA(Test1, Socmodel);
                        Array.Clear(temp, 0x0, temp.Length);
                        index = 0;
                        while (Socmodel[index] >= 0x20 && Socmodel[index] <= 0x7f)
                        {
                            temp[index] = Socmodel[index];
                            index++;
                        }
                        temp[index] = 0x0;
                        A_MonitorDev.Soc_ProductID = Encoding.ASCII.GetString(temp, 0, index);

                        A_MonitorDev.current_picture_mode = DDC.GetPictureMode(Test1);
                    }
                    catch
                    {

                    }

                    ushort temp_fw = DDC.GetFirmwareVer(Test1);
                    // Soc_num is the position within this device kind, so devices of different
                    // kinds can share a number.
                    A_MonitorDev.Soc_num = value;
                    A_MonitorDev.m_handle = new Monitor_Handle() { index = Test1.index, VIA = Test1.VIA, Realtek = Test1.Realtek, Genesys = Test1.Genesys };
                    A_MonitorDev.fw_version = temp_fw.ToString();

                    DDC.SetNumber(Test1, value);
                }
            }
            else if (A_MonitorDev.via_or_realtek == 1)
            {
                if (A_MonitorDev.realtek_handle != -1)
                {
                    DDC.Monitor_Handle Test1 = default(DDC.Monitor_Handle);
                    Test1.index = 1;
                    Test1.Realtek = A_MonitorDev.realtek_handle;

                    // The device at this position is opened before it is read.
                    DDC.RTK_Open_mutiHID(A_MonitorDev.realtek_handle);
                    DDC.GetSocModel_Realtek(Test1, Socmodel);

                    byte[] temp = new byte[50];
                    int index = 0;
                    while (Socmodel[index] >= 0x20 && Socmodel[index] <= 0x7f)
                    {
                        temp[index] = Socmodel[index];
                        index++;
                    }
                    temp[index] = 0x0;

                    // The kind 1 model read is retried up to 10 times, one second apart, until its
                    // first byte is one of six accepted values. A device that never matches delays
                    // detection by about 10 seconds and keeps its last reading.
                    int count = 10;
                    while (count > 0)
                    {
                        if(temp[0] == 0x46 || temp[0] == 0x47 || temp[0] == 0x4d || temp[0] == 0x41 || temp[0] == 0x4b || temp[0] == 0x43)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(1000);
                        DDC.GetSocModel_Realtek(Test1, Socmodel);
                        Array.Clear(temp, 0x0, temp.Length);
                        index = 0;
                        while (Socmodel[index] >= 0x20 && Socmodel[index] <= 0x7f)
                        {
                            temp[index] = Socmodel[index];
                            index++;
                        }
                        temp[index] = 0x0;
                        count--;
                    }

                    A_MonitorDev.Soc_model = Encoding.ASCII.GetString(temp, 0, index);

                    Array.Clear(Socmodel, 0x0, Socmodel.Length);
                    DDC.GetSocProductID_Realtek(Test1, Socmodel);
                    Array.Clear(temp, 0x0, temp.Length);
                    index = 0;
                    while (Socmodel[index] >= 0x20 && Socmodel[index] <= 0x7f)
                    {
                        temp[index] = Socmodel[index];
                        index++;
                    }
                    temp[index] = 0x0;
                    A_MonitorDev.Soc_ProductID = Encoding.ASCII.GetString(temp, 0, index);
                    A_MonitorDev.current_picture_mode = DDC.GetPictureMode(Test1);
                    // Only this branch updates the static Soc_Model.
                    Soc_Model = A_MonitorDev.Soc_model;
                    Test1.index = 1;
                    Test1.Realtek = A_MonitorDev.realtek_handle;
                    A_MonitorDev.Soc_num = value;
                    A_MonitorDev.m_handle = new Monitor_Handle() { index = Test1.index, VIA = Test1.VIA, Realtek = Test1.Realtek, Genesys = Test1.Genesys };
                    DDC.SetNumber(Test1, value);
                }
            }
            else if (A_MonitorDev.via_or_realtek == 2)
            {
                if (A_MonitorDev.genesys_handle != -1)
                {
                    DDC.Monitor_Handle Test1 = default(DDC.Monitor_Handle);
                    Test1.index = 2;
                    Test1.Genesys = A_MonitorDev.genesys_handle;
                    DDC.GetSocModel_Gen(Test1, Socmodel);

                    byte[] temp = new byte[50];

                    int index = 0;
                    while (Socmodel[index] >= 0x20 && Socmodel[index] <= 0x7f)
                    {
                        temp[index] = Socmodel[index];
                        index++;
                    }
                    temp[index] = 0x0;

                    A_MonitorDev.Soc_model = Encoding.ASCII.GetString(Socmodel, 0, index);

                    try
                    {
                        Array.Clear(Socmodel, 0x0, Socmodel.Length);
                        DDC.GetSocProductID_Gen(Test1, Socmodel);
                        Array.Clear(temp, 0x0, temp.Length);
                        index = 0;
                        while (Socmodel[index] >= 0x20 && Socmodel[index] <= 0x7f)
                        {
                            temp[index] = Socmodel[index];
                            index++;
                        }
                        temp[index] = 0x0;

                        A_MonitorDev.Soc_ProductID = Encoding.ASCII.GetString(Socmodel, 0, index);
                    }
                    catch
                    {

                    }

                    A_MonitorDev.current_picture_mode = DDC.GetPictureMode(Test1);
                    A_MonitorDev.Soc_num = value;

                    A_MonitorDev.m_handle = new Monitor_Handle() { index = Test1.index, VIA = Test1.VIA, Realtek = Test1.Realtek, Genesys = Test1.Genesys };

                    DDC.SetNumber(Test1, value);
                }
            }
            else if (A_MonitorDev.via_or_realtek == 3)
            {
                if(A_MonitorDev.mtk_dev_handle != IntPtr.Zero)
                {
                    DDC.Monitor_Handle Test1 = default(DDC.Monitor_Handle);
                    Test1.index = 3;
                    Test1.MTK = A_MonitorDev.mtk_dev_handle;
                    try
                    {
                        DDC.GetSocModel_MTK(Test1, Socmodel);
                        byte[] temp = new byte[50];
                        int index = 0;
                        while (Socmodel[index] >= 0x20 && Socmodel[index] <= 0x7f)
                        {
                            temp[index] = Socmodel[index];
                            index++;
                        }
                        temp[index] = 0x0;
                        A_MonitorDev.Soc_model = Encoding.ASCII.GetString(temp, 0, index);

                        Array.Clear(Socmodel, 0x0, Socmodel.Length);
                        DDC.GetSocProductID_MTK(Test1, Socmodel);
                        Array.Clear(temp, 0x0, temp.Length);
                        index = 0;
                        while (Socmodel[index] >= 0x20 && Socmodel[index] <= 0x7f)
                        {
                            temp[index] = Socmodel[index];
                            index++;
                        }
                        temp[index] = 0x0;
                        A_MonitorDev.Soc_ProductID = Encoding.ASCII.GetString(temp, 0, index);

                        A_MonitorDev.current_picture_mode = DDC.GetPictureMode(Test1);
                    }
                    catch
                    {

                    }

                    ushort temp_fw = DDC.GetFirmwareVer(Test1);
                    A_MonitorDev.Soc_num = value;
                    A_MonitorDev.m_handle = new Monitor_Handle() { index = Test1.index, VIA = Test1.VIA, Realtek = Test1.Realtek, Genesys = Test1.Genesys, MTK = Test1.MTK };
                    A_MonitorDev.fw_version = temp_fw.ToString();

                    DDC.SetNumber(Test1, value);
                }
            }

            // When neither model nor product ID was read, the model mapped from the Windows ID is
            // used instead, if one exists.
            if (A_MonitorDev.Soc_model == "" && A_MonitorDev.Soc_ProductID == "" && A_MonitorDev.Win_ID_Map_model != "")
            {
                A_MonitorDev.Soc_model = A_MonitorDev.Win_ID_Map_model;
            }

            return A_MonitorDev;
        }

        /// <summary>
        /// Forwards to DDC.RegisterHotKey and returns true whatever that call reports.
        /// </summary>
        public bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk)
        {
            DDC.RegisterHotKey(hWnd, id, fsModifiers, vk);
            return true;
        }

        /// <summary>
        /// Same pattern: the result of the underlying call is not passed on.
        /// </summary>
        public bool UnregisterHotKey(IntPtr hWnd, int id)
        {
            DDC.UnregisterHotKey(hWnd, id);
            return true;
        }

        /*id return CTRL ID */
        public int MapCtrl2ID(int ctrl)
        {

            // Returns the id of the first CTRL_ALL entry whose key_value equals ctrl, e.g. 3 gives
            // 3, or 0 when none matches. 0 is also the id of ALT, so a miss looks like ALT.
            // CTRL_ALL is empty until GetMonitorAllInfo fills it.
            int ret = 0;
            for (int i = 0; i < CTRL_ALL.Count; i++)
            {
                CTRL temp = new CTRL();
                temp = CTRL_ALL[i];
                if (ctrl == temp.key_value)
                {
                    return temp.id;
                }
            }

            return ret;
        }

        /*return Ctrl Value*/
        public int MapID2Ctrl(int ctrl)
        {

            // Inverse lookup: id 5 gives 6 (CTRL+SHIFT), and an unknown id gives 0.
            int ret = 0;
            for (int i = 0; i < CTRL_ALL.Count; i++)
            {
                CTRL temp = new CTRL();
                temp = CTRL_ALL[i];
                if (ctrl == temp.id)
                {
                    return temp.key_value;
                }
            }

            return ret;
        }

        /*map Virtual Key to ID*/
        public int MapVK2ID(int vk_value)
        {

            // Returns the VK_ALL id for a virtual-key code, so 0x41 gives 10. An unknown code
            // gives 0, the same as the key "0".
            int ret = 0;
            for (int i = 0; i < VK_ALL.Count; i++)
            {
                VK temp = new VK();
                temp = VK_ALL[i];
                if (vk_value == temp.key_value)
                {
                    return temp.id;
                }
            }

            return ret;
        }

        /*map id to Virtual Key*/
        public int MapID2VK(int vk_value)
        {

            // Inverse lookup: id 10 gives 0x41, and an unknown id gives 0.
            int ret = 0;
            for (int i = 0; i < VK_ALL.Count; i++)
            {
                VK temp = new VK();
                temp = VK_ALL[i];
                if (vk_value == temp.id)
                {
                    return temp.key_value;
                }
            }

            return ret;
        }

        /* read xml hotkey node*/
        private void DisplayHotKeyNodes_Sub(XmlNode node, ref HOTKEY hk)
        {

            // Fills one HOTKEY from child elements named id, title, ctrl, vk_key and select,
            // compared case-insensitively. The combo ids are recomputed from the stored key
            // values, so the file needs only the values. Non-numeric or out-of-range text throws
            // up to LoadHotKeyXML, whose catch rewrites the profile as an empty body.
            foreach (XmlNode childNode in node.ChildNodes)
            {
                string tag_name;
                tag_name = childNode.Name;
                switch (tag_name.ToLower())
                {
                    case "id":
                        hk.id = Convert.ToUInt16(childNode.InnerText);
                        break;

                    case "title":
                        hk.title = childNode.InnerText;
                        break;

                    case "ctrl":
                        hk.ctrl = Convert.ToUInt16(childNode.InnerText);
                        hk.ctrl_combo_id = MapCtrl2ID(hk.ctrl);
                        break;

                    case "vk_key":
                        hk.vk_key = Convert.ToUInt16(childNode.InnerText);
                        hk.vk_key_combo_id = MapVK2ID(hk.vk_key);
                        break;

                    case "select":
                        hk.selected = Convert.ToUInt16(childNode.InnerText);
                        break;


                    default:
                        break;
                }
            }


        }

        /*print xml content and update hotkey list*/
        private void DisplayHotKeyNodes(XmlNode node, ref List<HOTKEY> hklist)
        {
            // Each child of the root updates the template entry at position temp.id, so ids in the
            // file must be valid positions in hklist; a child without an id updates entry 0. Only
            // selection, keys and combo ids are copied, and title, reg and DDC fields stay as in
            // the template.
            if (node.NodeType == XmlNodeType.Text)
                Console.WriteLine("Type = [" + node.NodeType.ToString() + "] Value = " + node.Value);
            else
                Console.WriteLine("Type = [" + node.NodeType.ToString() + "] Name = " + node.Name);



            if (node.Attributes != null)
            {
                foreach (XmlAttribute attr in node.Attributes)
                {
                    Console.WriteLine("Attribute Name = " + attr.Name +
                                      "; Attribute Value = " + attr.Value);
                }
            }

            foreach (XmlNode childNode in node.ChildNodes)
            {
                HOTKEY temp = new HOTKEY();
                DisplayHotKeyNodes_Sub(childNode, ref temp);

                HOTKEY hklist_temp = new HOTKEY();
                hklist_temp = hklist[temp.id];
                hklist_temp.selected = temp.selected;
                hklist_temp.ctrl = temp.ctrl;
                hklist_temp.vk_key = temp.vk_key;
                hklist_temp.ctrl_combo_id = temp.ctrl_combo_id;
                hklist_temp.vk_key_combo_id = temp.vk_key_combo_id;
                hklist[temp.id] = hklist_temp;
            }
        }

        /*read xml content about hotkeys*/
        public void LoadHotKeyXML(ref List<HOTKEY> hklist, string hotkey_profile)
        {
            // Loads a saved profile into hklist. XmlResolver is null, so parsing fetches no
            // external resources. Path.Combine returns an absolute profile path unchanged, which
            // is how FillDDCBase's full paths are used. On failure, entries not yet applied keep
            // their template values and the profile is replaced by an empty body document.
            try
            {
                string path = Assembly.GetExecutingAssembly().Location;
                int splitIndex = path.LastIndexOf('\\');
                path = path.Substring(0, splitIndex + 1);

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(Path.Combine(path, hotkey_profile));


                XmlNode root = doc.DocumentElement;
                DisplayHotKeyNodes(root, ref hklist);
            }
            catch
            {
                string path = Assembly.GetExecutingAssembly().Location;
                int splitIndex = path.LastIndexOf('\\');
                path = path.Substring(0, splitIndex + 1);

                // A colon marks an absolute path, used as given; otherwise the name is taken
                // relative to the executable's folder.
                if (-1 != hotkey_profile.IndexOf(':'))
                {
                    //empty xml doc
                    using (XmlWriter writer = XmlWriter.Create(hotkey_profile))
                    {
                        writer.WriteStartElement("body");
                        writer.WriteEndElement();
                        writer.Flush();
                    }
                }
                else
                {
                    //empty xml doc
                    using (XmlWriter writer = XmlWriter.Create(path + hotkey_profile))
                    {
                        writer.WriteStartElement("body");
                        writer.WriteEndElement();
                        writer.Flush();
                    }
                }


            }


        }

        /*save xml content while set hotkey function*/
        public void RealtimeSaveHotKey(string hotkey_profile, string tag_num, HOTKEY hotkeytemp)
        {
            // Appends one selected hotkey to the profile: tag "0" with id 5, ctrl 2, vk_key 65 and
            // select 1 gives an h0 element with those four children. ctrl and vk_key hold raw key
            // values, which DisplayHotKeyNodes_Sub turns back into combo ids on load.
            string path = Assembly.GetExecutingAssembly().Location;
            int splitIndex = path.LastIndexOf('\\');
            path = path.Substring(0, splitIndex + 1);

            // The file is loaded and saved once for every entry appended. Both go through
            // Path.Combine, so an absolute profile path is used as given.
            XmlDataDocument xmlDoc = new XmlDataDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Path.Combine(path, hotkey_profile));
            XmlNode root = xmlDoc.DocumentElement;

            /*h0*/
            XmlElement EL_tag = xmlDoc.CreateElement(string.Empty, "h" + tag_num.ToString(), string.Empty);
            XmlElement EL_id = xmlDoc.CreateElement(string.Empty, "id", string.Empty);
            XmlText TL_id = xmlDoc.CreateTextNode(hotkeytemp.id.ToString());
            EL_id.AppendChild(TL_id);
            EL_tag.AppendChild(EL_id);


            XmlElement EL_ctrl = xmlDoc.CreateElement(string.Empty, "ctrl", string.Empty);
            XmlText TL_ctrl = xmlDoc.CreateTextNode(hotkeytemp.ctrl.ToString());
            EL_ctrl.AppendChild(TL_ctrl);
            EL_tag.AppendChild(EL_ctrl);

            XmlElement EL_vk_key = xmlDoc.CreateElement(string.Empty, "vk_key", string.Empty);
            XmlText TL_vk_key = xmlDoc.CreateTextNode(hotkeytemp.vk_key.ToString());
            EL_vk_key.AppendChild(TL_vk_key);
            EL_tag.AppendChild(EL_vk_key);

            XmlElement EL_act = xmlDoc.CreateElement(string.Empty, "select", string.Empty);
            XmlText TL_act = xmlDoc.CreateTextNode(hotkeytemp.selected.ToString());
            EL_act.AppendChild(TL_act);
            EL_tag.AppendChild(EL_act);



            root.AppendChild(EL_tag);

            xmlDoc.Save(Path.Combine(path, hotkey_profile));
        }



        /*refersh xml content about hotkey and set to hardware*/
        public void RefreshHOTKEY(string hotkey_profile, int act, int id, string name, int ctrl_id, int vk_id)
        {
            // Applies one hotkey change and rewrites the whole profile. act 1 selects the hotkey
            // and sets its keys, 2 sets keys only, and 3 deselects it; keys arrive as combo ids
            // and are turned into key values. The profile is then emptied, every hotkey
            // unregistered, and each selected one appended as h0, h1 and so on in list order and
            // registered again.
            int i = 0;
            int j = 0;

            for (i = 0; i < hotkeylist.Count; i++)
            {
                HOTKEY temp = new HOTKEY();
                temp = hotkeylist[i];
                if (temp.id == id)
                {
                    if (act == 1)
                    {
                        temp.selected = 1;
                        temp.ctrl = MapID2Ctrl(ctrl_id);
                        temp.vk_key = MapID2VK(vk_id);
                        temp.ctrl_combo_id = ctrl_id;
                        temp.vk_key_combo_id = vk_id;
                        hotkeylist[i] = temp;
                    }
                    else if (act == 2)
                    {
                        temp.ctrl = MapID2Ctrl(ctrl_id);
                        temp.vk_key = MapID2VK(vk_id);
                        temp.ctrl_combo_id = ctrl_id;
                        temp.vk_key_combo_id = vk_id;
                        hotkeylist[i] = temp;
                    }
                    else if (act == 3)
                    {
                        temp.selected = 0;
                        hotkeylist[i] = temp;
                    }
                }
            }

            /*refreh hotkey*/
            string path = Assembly.GetExecutingAssembly().Location;
            int splitIndex = path.LastIndexOf('\\');
            path = path.Substring(0, splitIndex + 1);

            //empty xml doc
            using (XmlWriter writer = XmlWriter.Create(Path.Combine(path, hotkey_profile)))
            {
                writer.WriteStartElement("body");
                writer.WriteEndElement();
                writer.Flush();
            }


            // Every registration is dropped first, so afterwards only the selected hotkeys are
            // registered, each with its current keys.
            for (i = 0; i < hotkeylist.Count; i++)
            {
                UnregisterHotKey(Wnd_Handle, hotkeylist[i].reg);
            }

            for (i = 0; i < hotkeylist.Count; i++)
            {
                if (hotkeylist[i].selected == 1)
                {
                    // j counts only selected hotkeys, so the saved element names have no gaps.
                    RealtimeSaveHotKey(hotkey_profile, j.ToString(), hotkeylist[i]);
                    RegisterHotKey(Wnd_Handle, hotkeylist[i].reg, (uint)hotkeylist[i].ctrl, (uint)hotkeylist[i].vk_key);
                    j++;
                }
                else
                {
                    UnregisterHotKey(Wnd_Handle, hotkeylist[i].reg);
                }
            }
        }


        /*quick switch col_index, return TMP*/
        public List<Qucik_Switch> QuickSWTMP(int index)
        {
            // Returns the quick switch entries of row index up to the first entry whose id is -1.
            List<Qucik_Switch> ret = new List<Qucik_Switch>();

            Qucik_Switch[] qstmp = new Qucik_Switch[20];
            qstmp = Quick_Switch_Type.GetRow(index);

            int count = qstmp.Length;
            for (int i = 0; i < count; i++)
            {
                Qucik_Switch tmp = new Qucik_Switch();
                tmp = qstmp[i];
                if (tmp.id == -1)
                    break;
                ret.Add(tmp);
            }

            return ret;
        }


        /*quick switch tmp type, col_index, return TMP*/
        public List<Qucik_Switch> FillQuickSW(ref All_Monitor A_MonitorDev)
        {
            // Stores the list for the record's Quick_SW_Type in the record and also returns it.
            List<Qucik_Switch> ret = new List<Qucik_Switch>();
            ret = QuickSWTMP(A_MonitorDev.Quick_SW_Type);
            A_MonitorDev.quick_sw = ret;
            return ret;
        }

        /*return HOTKEY TMP per index*/
        public List<HOTKEY> HOTKEY_TMP(int index)
        {
            // Returns the hotkey template row for index up to the first id of -1. Ids start at 0,
            // so each id is also its position in the result.
            List<HOTKEY> ret = new List<HOTKEY>();

            HOTKEY[] hktmp = new HOTKEY[32];
            hktmp = hotkey_type.GetRow(index);

            int count = hktmp.Length;
            for (int i = 0; i < count; i++)
            {
                HOTKEY tmp = new HOTKEY();
                tmp = hktmp[i];
                if (tmp.id == -1)
                    break;
                ret.Add(tmp);
            }

            return ret;
        }

        /*HOTKEYTMP type, index*/
        public List<HOTKEY> FillHOTKEYList(ref All_Monitor A_MonitorDev)
        {
            // The row follows HOTKEY_Type, which FillDDCBase sets just before the call.
            return HOTKEY_TMP(A_MonitorDev.HOTKEY_Type);
        }

        /// <summary>
        /// Turns a command value read from the monitor into the quick switch id shown for it; with
        /// Quick_SW_Type 2, command 3 gives id 2 (Volume). Values that match no entry are returned
        /// unchanged.
        /// </summary>
        public int quick_switch_func2alphID(ref All_Monitor A_MonitorDev, int fun)
        {
            for (int i = 0; i < A_MonitorDev.quick_sw.Count; i++)
            {
                if (A_MonitorDev.quick_sw[i].command_value == fun)
                {
                    return A_MonitorDev.quick_sw[i].id;
                }
            }

            return fun;
        }

        /// <summary>
        /// Reads local dimming, overclock, the three enhance values and the twelve saturation and
        /// hue values. Each one is stored at the monitor_ddc position of the DDCBase entry with the
        /// same title, so the record's cache must already exist in DDCBase order.
        /// </summary>
        public void Fill6Axi(ref All_Monitor A_MonitorDev)
        {
            /* current value*/
            DDC.UI_Value t = default(DDC.UI_Value);
            DDC.Monitor_Handle device = HandleConvert(A_MonitorDev);
            t.CurrentLocalDimming = DDC.GetLocalDimming(device);
            t.CurrentOverClock = DDC.GetOverClock(device);
            t.CurrentLightEnhance = DDC.GetLightEnhance(device);
            t.CurrentColorEnhance = DDC.GetColorEnhance(device);
            t.CurrentDarkEnhance = DDC.GetDarkEnhance(device);
            t.CurrentRSaturation = DDC.GetRSaturation(device);
            t.CurrentRHue = DDC.GetRHue(device);
            t.CurrentGSaturation = DDC.GetGSaturation(device);
            t.CurrentGHue = DDC.GetGHue(device);
            t.CurrentBSaturation = DDC.GetBSaturation(device);
            t.CurrentBHue = DDC.GetBHue(device);
            t.CurrentCSaturation = DDC.GetCSaturation(device);
            t.CurrentCHue = DDC.GetCHue(device);
            t.CurrentMSaturation = DDC.GetMSaturation(device);
            t.CurrentMHue = DDC.GetMHue(device);
            t.CurrentYSaturation = DDC.GetYSaturation(device);
            t.CurrentYHue = DDC.GetYHue(device);


            for (int i = 0, count = DDCBase.Length; i < count; i++)
            {
                DDCCI tmp = new DDCCI();
                tmp = DDCBase[i];
                if (tmp.title == "Local Dimming")
                {
                    tmp.current = t.CurrentLocalDimming;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "OverClock")
                {
                    tmp.current = t.CurrentOverClock;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "Light Enhance")
                {
                    tmp.current = t.CurrentLightEnhance;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "Color Enhance")
                {
                    tmp.current = t.CurrentColorEnhance;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "Dark Enhance")
                {
                    tmp.current = t.CurrentDarkEnhance;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "R Saturation")
                {
                    tmp.current = t.CurrentRSaturation;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "R Hue")
                {
                    tmp.current = t.CurrentRHue;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "G Saturation")
                {
                    tmp.current = t.CurrentGSaturation;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "G Hue")
                {
                    tmp.current = t.CurrentGHue;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "B Saturation")
                {
                    tmp.current = t.CurrentBSaturation;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "B Hue")
                {
                    tmp.current = t.CurrentBHue;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "C Saturation")
                {
                    tmp.current = t.CurrentCSaturation;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "C Hue")
                {
                    tmp.current = t.CurrentCHue;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "M Saturation")
                {
                    tmp.current = t.CurrentMSaturation;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "M Hue")
                {
                    tmp.current = t.CurrentMHue;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "Y Saturation")
                {
                    tmp.current = t.CurrentYSaturation;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "Y Hue")
                {
                    tmp.current = t.CurrentYHue;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
            }
        }


    #region class_All
        #region public Methods

        /// <summary>
        /// Returns the picture mode names for the model, with IDs running from 0. Named models get
        /// their own lists; any other model gets ten modes (0 to 9) with flag 0, or nine (0 to 8)
        /// otherwise, and FillDDCBase's range check follows those highest IDs.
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
        /// Builds the record's hotkey list and DDC cache. It picks a hotkey template row and
        /// profile by model, loads the saved choices, reads and range-checks the picture mode, and
        /// reads the bulk values once. It then makes one entry per DDCBase item in the same order,
        /// so fixed positions stay valid. Each entry is followed by 200 ms of sleep, so 75 entries
        /// add 15 s per monitor.
        /// </summary>
        public void FillDDCBase(ref All_Monitor A_MonitorDev)
        {
            string dllpath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            int last = dllpath.LastIndexOf('\\');
            dllpath = dllpath.Substring(0, last + 1);

            if (A_MonitorDev.Soc_model == "GS27F" || A_MonitorDev.Soc_model == "GS27Q" || A_MonitorDev.Soc_model == "GS27FC" || A_MonitorDev.Soc_model == "GS27QC"
                || A_MonitorDev.Soc_model == "GS32Q" || A_MonitorDev.Soc_model == "GS32QC" || A_MonitorDev.Soc_model == "GS34WQC")
            {
                A_MonitorDev.HOTKEY_Type = 4;
                hotkeylist = FillHOTKEYList(ref A_MonitorDev);
                LoadHotKeyXML(ref hotkeylist, dllpath + "HOTKEY_4.xml");
            }
            // Models not named in this chain fall back on AOR_GBT_flag: 0 uses row 0 with
            // HOTKEY.xml, anything else row 2 with HOTKEY_2.xml.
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

            A_MonitorDev.PictureMode_ID = FillPicture(ref A_MonitorDev);
            // The record keeps the same list object as the field hotkeylist until the next
            // FillDDCBase replaces that field.
            A_MonitorDev.monitor_hotkey = hotkeylist;
            int list_lenth = DDCBase.Length;
            int i = 0;

            DDC.UI_Value values = new DDC.UI_Value();
            DDC.Monitor_Handle h = HandleConvert(A_MonitorDev);
            // A picture mode above the range this model accepts is written back to the monitor as
            // 0, and 0 is used from here on. FO42U is tested first, so its rule wins over the
            // flag; its list holds IDs 0 to 9. For flag 0 the default list holds IDs 0 to 9, and
            // for flag 1 it holds IDs 0 to 8. When the flag is neither 0 nor 1, no check is made.
            int picture = DDC.GetPictureMode(h);
            if (A_MonitorDev.Soc_model == "FO42U")
            {
                if (picture > 9)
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

            // The loop below copies these bulk readings into entries by title.
            values = DDC.AssignValues(h);
            values.CurrentPivot = DDC.GetRotate(h);
            // KVM state is read only for models that support KVM.
            if (A_MonitorDev.KVM_Support_Flag == 1)
            {
                A_MonitorDev.KVM_BC = DDC.GetKVM_BC(h);
                A_MonitorDev.KVMB_Input = DDC.GetKVMB_Input(h);
                A_MonitorDev.KVMC_Input = DDC.GetKVMC_Input(h);
            }
            // For these two models KVM is enabled only while PIP/PBP is off, the same rule
            // SetMonitorFunc id 14 applies.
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

            for (i = 0; i < list_lenth; i++)
            {
                DDCCI d = new DDCCI();
                d = DDCBase[i];
                // Game Timer P/C is read on its own rather than taken from the bulk values.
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
                // Dashboard title entries cache 1 for any non-zero reading and 0 otherwise; the
                // mouse title state is also kept in mouse_dpi_title.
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
                // For handle kinds 0 and 3 the display time arrives in seconds and is cached as a
                // step: 5 gives 0, 20 gives 3 and 30 gives 5. Any other reading keeps the template
                // value 0. Other kinds cache the raw reading.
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
                // Quick switch directions are cached as the ids shown for them, through
                // quick_switch_func2alphID.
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
                // The six-axis group starts at 0 and is read only when the picture mode test below
                // calls Fill6Axi.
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
                // picture is the mode from above, already reset to 0 when it was out of range.
                if (d.title == "Current Picture")
                {
                    d.current = picture;
                }
                // Every entry is added whatever its title, so the list always matches DDCBase
                // position for position.
                list.Add(d);

            }
            A_MonitorDev.monitor_ddc = list;

            // Same Gamer 1 test as PictureModeChange, using monitor_ddc[55], the Current Picture
            // entry.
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
        /// Sorts model strings into scaler group 0 or 1; unknown models give -1.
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
        /// Returns 0 for the listed models and 1 for every other model string, unknown ones
        /// included. The flag chooses picture lists, hotkey rows, ANC detection and the six-axis
        /// test.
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
        /// Picks the Quick_Switch_Type row, 0 to 6; unknown models use row 0.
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
        /// Returns 1 for models with KVM and 0 for all others, unknown ones included.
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

    #endregion

        /// <summary>
        /// Sets what UpdateMonitorFW needs. Each model it flashes through the call taking
        /// NovaFlash_Part gets NovaFlash_Part and NovaFlash_Monitor_Model here, and each model it
        /// flashes through the call taking the Rflash fields gets those fields. Unlisted models
        /// keep the struct defaults.
        /// </summary>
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

        /// <summary>
        /// Maps a model string to its Windows monitor ID. Some variants share an ID, unknown models
        /// give an empty string, and GetMonitorAllInfo compares this ID to choose ANC detection.
        /// </summary>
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

        /// <summary>
        /// Returns 1 or 0 for the record's ANC kind: the register-based kind is on only when
        /// register 12 reads 1, and the other kind when its on/off getter returns 1. None always
        /// gives 0.
        /// </summary>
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

        /// <summary>
        /// Writes 1 to register 12 for the register-based kind, or switches the other kind on; None
        /// does nothing.
        /// </summary>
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

        /// <summary>
        /// Off writes 3, not 0, to register 12; ANC_Check_ON treats anything but 1 as off.
        /// </summary>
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

        /// <summary>
        /// x is a level from 0 to 4. The register-based kind writes NC_LEVEL_VALUE[x] to register
        /// 11, so an x outside that range throws. The other kind first sets its TX enable value to
        /// 1 and then sets its internal level to x.
        /// </summary>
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

        /// <summary>
        /// Reverses ANC_Set_NC_Level: register values 983, 1036, 1835 and 10362 are NC_LEVEL_VALUE
        /// entries 4 to 1 and give levels 4 to 1. Any other value, entry 0's included, gives 0. The
        /// other kind reads its internal or external level depending on whether its enable value is
        /// 1 or 2, and gives 0 otherwise.
        /// </summary>
        public static int ANC_Get_NC_Level(All_Monitor A_MonitorDev)
        {
            if (A_MonitorDev.ANC_Support_Flag == ANC.Cmedia)
            {
                switch ((int)DDC.dllexp_GetRegValue(11))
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

        /// <summary>
        /// Positions 0 and 2 are swapped before sending, so position 0 is sent as 2; 1 and any
        /// other value pass through.
        /// </summary>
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

        /// <summary>
        /// Applies the same swap to the reading, undoing ANC_Set_MIC_POS: device 2 gives 0 and 0
        /// gives 2. With no ANC kind the reading is 0, which returns 2.
        /// </summary>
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

        /// <summary>
        /// Copies the stored handle into the DDC library's handle type; the MS field becomes
        /// MS_Handle.
        /// </summary>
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

        /// <summary>
        /// Firmware entries from the last Web_GetInfo call, which clears the list first.
        /// </summary>
        public List<WebFW> WebFW_Info = new List<WebFW>();

        /// <summary>
        /// Builds one WebFW from model, version, date and size children, with names compared
        /// case-insensitively. A non-numeric size throws, and missing fields stay null or 0.
        /// </summary>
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

        /// <summary>
        /// Echoes the root to the console and turns each direct child into one WebFW.
        /// </summary>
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
            foreach (XmlNode node2 in node.ChildNodes)
            {
                DisplayWebFWNodes_Sub(node2);
            }
        }

        /// <summary>
        /// Downloads the version list into the executable's folder and parses it only when the
        /// download call returns non-zero; otherwise WebFW_Info stays empty.
        /// </summary>
        public void Web_GetInfo()
        {
            string dir = Assembly.GetExecutingAssembly().Location;
            int num = dir.LastIndexOf('\\');
            dir = dir.Substring(0, num + 1);
            WebFW_Info.Clear();
            if (HTTP_LIB.HTTP_DL_LIB.Get_File_By_HTTP_Request_2(Get_FW_Server_Addr("http://fwupdate.example/monitor/version.xml"), dir + "version.xml") != 0L)
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(Path.Combine(dir, "version.xml"));
                XmlNode documentElement = xmlDocument.DocumentElement;
                DisplayWebFWNodes(documentElement);
            }
        }

        /// <summary>
        /// The firmware servers' address: when the setting MONITOR_FW_SERVER_ADDR is given (start.sh and
        /// the tests point it at a file server on 127.0.0.1), it takes the place of the server the
        /// address names; the path stays.
        /// </summary>
        public static string Get_FW_Server_Addr(string url)
        {
            // TrimEnd drops every trailing slash of the setting before the path, which starts with
            // a slash, is appended. Query and fragment of the address are not carried over,
            // because AbsolutePath holds only the path.
            string addr = Environment.GetEnvironmentVariable("MONITOR_FW_SERVER_ADDR");
            if (string.IsNullOrEmpty(addr))
            {
                return url;
            }
            return addr.TrimEnd('/') + new Uri(url).AbsolutePath;
        }

        /// <summary>
        /// Returns the library's HTTP result code and hands back the header text it reported.
        /// </summary>
        public int Check_WEB_Exists(string URL, out string mFHeader)
        {
            string mFileHeader = null;
            int mHTTPReslut = 0;
            HTTP_LIB.HTTP_DL_LIB.Get_File_Header_VIA_HTTP(URL, out mHTTPReslut, out mFileHeader);
            mFHeader = mFileHeader;
            return mHTTPReslut;
        }

        /// <summary>
        /// Copies the image to FW.bin in the current working directory, overwriting it, waits a
        /// second and flashes with the call that fits the model; the FW.BIN spelling names the same
        /// file on Windows. Unknown models return 99 without flashing, but only after the copy. The
        /// flash fields used here come from ModelMapFlash.
        /// </summary>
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
                case "G27FC V2":
                    result = DDC.VIA_NovaFlash(A_MonitorDev.via_dev_handle, "FW.BIN", A_MonitorDev.NovaFlash_Part, A_MonitorDev.NovaFlash_Monitor_Model);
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
                    result = (int)DDC.RTK_fnNewFlashBIOS(A_MonitorDev.Rflash_srcType, A_MonitorDev.realtek_handle, (ushort)A_MonitorDev.Rflash_vid, (ushort)A_MonitorDev.Rflash_pid, A_MonitorDev.Rflash_BootCode, "FW.BIN");
                    break;
            }
            return result;
        }

        /// <summary>
        /// Filled from ctrl_key by GetMonitorAllInfo; MapCtrl2ID and MapID2Ctrl search it.
        /// </summary>
        public List<CTRL> CTRL_ALL = new List<CTRL>();

        /// <summary>
        /// Filled from vk_key by GetMonitorAllInfo; MapVK2ID and MapID2VK search it.
        /// </summary>
        public List<VK> VK_ALL = new List<VK>();

        /// <summary>
        /// Hotkey list of the monitor that FillDDCBase processed last; RefreshHOTKEY edits, saves
        /// and registers from it.
        /// </summary>
        private List<HOTKEY> hotkeylist = new List<HOTKEY>();

        private List<ms_data> ms_dev = new List<ms_data>();

        /// <summary>
        /// Handles from the kind 0 device search, replaced on every GetMonitorAllInfo.
        /// </summary>
        private List<IntPtr> via_dev = new List<IntPtr>();

        /// <summary>
        /// Handles from the kind 3 device search, replaced on every GetMonitorAllInfo.
        /// </summary>
        private List<IntPtr> mtk_dev = new List<IntPtr>();

        /// <summary>
        /// All known monitors. GetMonitorAllInfo rebuilds it, GetWindowsDisplay appends to it, and
        /// Monitor_act_Index selects the active one.
        /// </summary>
        public List<All_Monitor> MonitorDev = new List<All_Monitor>();

        /// <summary>
        /// Sensor entries parsed from all_hwm.xml during one Get_SIV pass.
        /// </summary>
        private List<SIV> hw_siv = new List<SIV>();

        public static string[] NorranoMonitor = new string[] { "IXTELIO2400", "IXTELIO4200" };

        /// <summary>
        /// Quick switch lists, one row per Quick_SW_Type 0 to 6. Each row has 14 entries because a
        /// rectangular array needs equal rows; entries with id -1 pad the row and end the list.
        /// Fields are id, label, alpha_id and command_value, and ids start at 0, so a list position
        /// equals its id.
        /// </summary>
        public static Qucik_Switch[,] Quick_Switch_Type = new Qucik_Switch[,]
        { 
        { 
        new Qucik_Switch(0,"Aim Stabilizer",3,0),
        new Qucik_Switch(1,"Black eQualizer",4,1),
        new Qucik_Switch(2,"Low Blue Light",5,2),
        new Qucik_Switch(3,"Volume",6,3),
        new Qucik_Switch(4,"Input",7,4),
        new Qucik_Switch(5,"Contrast",8,5),
        new Qucik_Switch(6,"Brightness",9,6),
        new Qucik_Switch(7,"Picture Mode",10,7),

        new Qucik_Switch(-1,"",3,0),
        new Qucik_Switch(-1,"",4,1),
        new Qucik_Switch(-1,"",5,2),
        new Qucik_Switch(-1,"",6,3),
        new Qucik_Switch(-1,"",7,4),
        new Qucik_Switch(-1,"",8,5),
        },
        { 
        new Qucik_Switch(0,"Aim Stabilizer",3,0),
        new Qucik_Switch(1,"Black eQualizer",4,1),
        new Qucik_Switch(2,"Low Blue Light",5,2),
        new Qucik_Switch(3,"Volume",6,3),
        new Qucik_Switch(4,"Input",7,4),
        new Qucik_Switch(5,"Contrast",8,5),
        new Qucik_Switch(6,"Brightness",9,6),
        new Qucik_Switch(7,"Picture Mode",10,7),
        new Qucik_Switch(8,"KVM+",11,8),

        new Qucik_Switch(-1,"",4,1),
        new Qucik_Switch(-1,"",3,0),
        new Qucik_Switch(-1,"",4,1),
        new Qucik_Switch(-1,"",5,2),
        new Qucik_Switch(-1,"",6,3),

        },
        { 
        new Qucik_Switch(0,"Aim Stabilizer",3,0),
        new Qucik_Switch(1,"Black eQualizer",4,1),
        new Qucik_Switch(2,"Volume",6,3),
        new Qucik_Switch(3,"Input",7,4),
        new Qucik_Switch(4,"Contrast",8,5),
        new Qucik_Switch(5,"Brightness",9,6),
        new Qucik_Switch(6,"Picture Mode",10,7),
        new Qucik_Switch(7,"KVM+",11,8),

        new Qucik_Switch(-1,"",3,0),
        new Qucik_Switch(-1,"",4,1),
        new Qucik_Switch(-1,"",5,2),
        new Qucik_Switch(-1,"",6,3),
        new Qucik_Switch(-1,"",7,4),
        new Qucik_Switch(-1,"",8,5),
        },
        {
        new Qucik_Switch(0,"Aim Stabilizer",3,0),
        new Qucik_Switch(1,"Black eQualizer",4,1),
        new Qucik_Switch(2,"Volume",6,3),
        new Qucik_Switch(3,"Audio",-1,9),
        new Qucik_Switch(4,"Input",7,4),
        new Qucik_Switch(5,"Contrast",8,5),
        new Qucik_Switch(6,"Brightness",9,6),
        new Qucik_Switch(7,"Picture Mode",10,7),
        new Qucik_Switch(8,"KVM+",11,8),

        new Qucik_Switch(-1,"",4,1),
        new Qucik_Switch(-1,"",5,2),
        new Qucik_Switch(-1,"",6,3),
        new Qucik_Switch(-1,"",7,4),
        new Qucik_Switch(-1,"",8,5),
        },
        {
        new Qucik_Switch(0,"Black eQualizer",4,1),
        new Qucik_Switch(1,"Volume",6,3),
        new Qucik_Switch(2,"Audio",-1,9),
        new Qucik_Switch(3,"Input",7,4),
        new Qucik_Switch(4,"Contrast",8,5),
        new Qucik_Switch(5,"Brightness",9,6),
        new Qucik_Switch(6,"Picture Mode",10,7),
        new Qucik_Switch(7,"KVM+",11,8),

        new Qucik_Switch(-1,"",3,0),
        new Qucik_Switch(-1,"",4,1),
        new Qucik_Switch(-1,"",5,2),
        new Qucik_Switch(-1,"",6,3),
        new Qucik_Switch(-1,"",7,4),
        new Qucik_Switch(-1,"",8,5),

        },
        { 
        new Qucik_Switch(0,"Aim Stabilizer",3,0),
        new Qucik_Switch(1,"Black eQualizer",4,1),
        new Qucik_Switch(2,"Volume",6,3),
        new Qucik_Switch(3,"Input",7,4),
        new Qucik_Switch(4,"Contrast",8,5),
        new Qucik_Switch(5,"Brightness",9,6),
        new Qucik_Switch(6,"Picture Mode",10,7),
        
        new Qucik_Switch(-1,"",3,0),
        new Qucik_Switch(-1,"",4,1),
        new Qucik_Switch(-1,"",5,2),
        new Qucik_Switch(-1,"",6,3),
        new Qucik_Switch(-1,"",7,4),
        new Qucik_Switch(-1,"",8,5),
        new Qucik_Switch(-1,"",8,5),

        },
        { 
        new Qucik_Switch(0,"Aim Stabilizer",3,0),
        new Qucik_Switch(1,"Black eQualizer",4,1),
        new Qucik_Switch(2,"Crosshair",84,2),
        new Qucik_Switch(3,"Low Blue Light",5,3),
        new Qucik_Switch(4,"Volume",6,4),
        new Qucik_Switch(5,"Input",7,5),
        new Qucik_Switch(6,"Contrast",8,6),
        new Qucik_Switch(7,"Brightness",9,7),
        new Qucik_Switch(8,"Picture Mode",10,8),
        
        new Qucik_Switch(-1,"",3,0),
        new Qucik_Switch(-1,"",4,1),
        new Qucik_Switch(-1,"",5,2),
        new Qucik_Switch(-1,"",6,3),
        new Qucik_Switch(-1,"",7,4),
        }
        };

        /// <summary>
        /// Template for every monitor's cache. monitor_ddc is built in this order, and code reads
        /// fixed positions: 0 Brightness, 1 Contrast, 3 Black Equalize, 15 PIP/PBP MODE, 28 Game
        /// Timer P/C, 29 Counter ON/OFF, 55 Current Picture, 74 Rotate. Inserting or removing an
        /// entry shifts them. ItemID matches the command ids used for cache updates, and titles are
        /// compared as exact strings.
        /// </summary>
        public static DDCCI[] DDCBase =
{
            new DDCCI(0xa0, "Brightness",         1, 100, 0,20),    //index  //name  //step //max //min //default
            new DDCCI(0xa1,"Contrast",            1, 100, 0,10),
            new DDCCI(0xa2,"Sharpness",           1, 10,  0,5),
            new DDCCI(0x02,"Black Equalize",      1, 20 , 0,5),
            new DDCCI(0x03,"Color Temperature",   1, 3  , 0,0),
            new DDCCI(0x04,"Color R",             1, 255, 0,128),
            new DDCCI(0x05,"Color G",             1, 255, 0,128),
            new DDCCI(0x06,"Color B",             1, 255, 0,128),
            new DDCCI(0x07,"Gamma",               1, 5  , 0,3),
            new DDCCI(0x08,"Color Vibrance",      1, 20 , 0,5),
            new DDCCI(0x09,"Overdrive",           1, 4  , 0,1),
            new DDCCI(0x0a,"Aimstabilizer",       1, 1  , 0,0),
            new DDCCI(0x0b,"Low Blue Light",      1, 10 , 0,5),
            new DDCCI(0x0c,"Free Sync",           1, 1  , 0,0),
            new DDCCI(0x0d,"SuperResolution",     1, 1  , 0,0),
            new DDCCI(0x0e,"PIP/PBP MODE",        1, 2  , 0,0),
            new DDCCI(0x0f,"PIP/PBP Source",      1, 3  , 0,0),
            new DDCCI(0x10,"PIP/PBP Display SW",  1, 1  , 0,1),
            new DDCCI(0x13,"PIP/PBP Audio SW",    1, 1  , 0,1),
            new DDCCI(0x14,"PIP Size",            1, 2  , 0,1),
            new DDCCI(0x15,"PIP Location",        1, 3  , 0,1),
            new DDCCI(0x17,"Scaler ID",           1, 3  , 0,1),
            new DDCCI(0x18,"Dashboard ON/OFF",    1, 1  , 0,1),
            new DDCCI(0x19,"Dashboard Location",  1, 1  , 0,1),
            new DDCCI(0x22,"Refresh",             1, 1  , 0,0),
            new DDCCI(0x23,"Game Timer  O/U/D",   1, 2  , 0,0),
            new DDCCI(0x25,"Game Timer Get" ,     1, 9960,0,0),
            new DDCCI(0x26, "Game Timer Set",     1, 9960,0,0),
            new DDCCI(0x27, "Game Timer P/C",     1, 1,   0,0),
            new DDCCI(0x28, "Counter ON/OFF",     1, 1,   0,0),
            new DDCCI(0x29, "Counter Get",        1, 100, 0,0),
            new DDCCI(0x2A, "Counter Set",        1, 100, 0,0),
            new DDCCI(0x2B, "Seltevia Location ",    1, 12, 0,0),

            new DDCCI(0xff, "Picture Mode ",      1, 9, 0,0),
            new DDCCI(0x2d,"Input",               1,4,0,2),
            new DDCCI(0x2e,"Audio",               1,3,0,0),
            new DDCCI(0x2F, "OSD Transparency",   1, 5, 1,3),
            new DDCCI(0x30,"Display Time",        1,5,0,0), 
            new DDCCI(0x31,"LED Indicator",       1,2,0,0),
            new DDCCI(0x32,"Quick Up",            1,4,0,0),
            new DDCCI(0x33,"Quick Down",          1,4,0,0),
            new DDCCI(0x34,"Quick Right",         1,4,0,0),
            new DDCCI(0x35,"Quick Left",          1,4,0,0),
            new DDCCI(0x36,"Crosshair Fill",      1,4,0,0),      
            new DDCCI(0x37,"Crosshair Index",     1,4,0,0),
            new DDCCI(0x38,"FirmwareVer",         1,99,1,0),
            new DDCCI(0x40,"Mouse DPI Title",     1,1,0,0),
            new DDCCI(0x41,"CPU Temp Title",      1,1,0,0),
            new DDCCI(0x42,"CPU Freq Title",      1,1,0,0),
            new DDCCI(0x43,"CPU Fan Title",       1,1,0,0),
            new DDCCI(0x44,"CPU Usage Title",     1,1,0,0),
            new DDCCI(0x45,"GPU Temp Title",      1,1,0,0),      
            new DDCCI(0x46,"GPU Freq Title",      1,1,0,0),      
            new DDCCI(0x47,"GPU Fan Title",       1,1,0,0),      
            new DDCCI(0x48,"GPU Usage Title",     1,1,0,0),       

            new DDCCI(0x2c,"Current Picture",     1,1,0,0),              

            new DDCCI(0x4c,"Picture Reset All",   1,1,0,0),

            new DDCCI(0x6e,"Local Dimming",       1,1,0,0),
            new DDCCI(0x6f,"OverClock",           1,1,0,0),
            new DDCCI(0x70,"Light Enhance",       1,3,0,0),
            new DDCCI(0x71,"Color Enhance",       1,3,0,0),
            new DDCCI(0x72,"Dark Enhance",        1,1,0,0),

            new DDCCI(0x73,"R Saturation",        1,100,0,0),
            new DDCCI(0x74,"R Hue",               1,100,0,0),
            new DDCCI(0x75,"G Saturation",        1,100,0,0),
            new DDCCI(0x76,"G Hue",               1,100,0,0),
            new DDCCI(0x77,"B Saturation",        1,100,0,0),
            new DDCCI(0x78,"B Hue",               1,100,0,0),
            new DDCCI(0x79,"C Saturation",        1,100,0,0),
            new DDCCI(0x7A,"C Hue",               1,100,0,0),
            new DDCCI(0x7B,"M Saturation",        1,100,0,0),
            new DDCCI(0x7C,"M Hue",               1,100,0,0),
            new DDCCI(0x7D,"Y Saturation",        1,100,0,0),
            new DDCCI(0x7E,"Y Hue",               1,100,0,0),

            new DDCCI(0x84,"Rotate",              1,100,0,0)
        };

        //>> Separate Dash byte codes from DDCCI[]
        public static DDCCI[] Dash =
        {
            new DDCCI(0x1a, "CPU Temperature",    1, 99,-99,1),
          new DDCCI(0x1b, "CPU Frequency",        1, 9999,     0,1),
          new DDCCI(0x1c, "CPU Fan",              1, 99999,    0,1),
          new DDCCI(0x1d, "CPU Usage",            1, 999,      0,1),
          new DDCCI(0x1e, "GPU Temperature",      1, 99, -99,  1),
          new DDCCI(0x1f, "GPU Frequency",        1, 9999,     0,1),
          new DDCCI(0x20, "GPU Fan",              1, 99999,    0,1),
          new DDCCI(0x21, "GPU Usage",            1, 999,      0,1),
          new DDCCI(0x4a, "Mouse DPI",            1, 9999,     0,0)
        };

        /// <summary>
        /// Hotkey templates, one row per HOTKEY_Type 0 to 4, 32 entries each, with id -1 as
        /// padding. Arguments are id, title, ctrl, ctrl combo id, vk_key, vk combo id, reg,
        /// visible, selected, DDC_ID and DDC_value. reg is the registration id RefreshHOTKEY passes
        /// on, and DDC_ID with DDC_value follow SetHotKeyFun's id and cmd_value: 160 with 0 lowers
        /// brightness. Ids equal positions, which DisplayHotKeyNodes relies on.
        /// </summary>
        public static HOTKEY[,] hotkey_type =
        {
        {
            new HOTKEY(0,  "Brightness +",      0, 0, 0, 0,8000,true,0,160, 1),
            new HOTKEY(1,  "Brightness -",      0, 0, 0, 0,8001,true,0,160, 0), 
            new HOTKEY(2,  "Contrast +",        0, 0, 0, 0,8002,true,0,161, 1),   
            new HOTKEY(3,  "Contrast -",        0, 0, 0, 0,8003,true,0,161, 0),    
            new HOTKEY(4,  "Black Equalizer +", 0, 0, 0, 0,8004,true,0,  2, 1),   
            new HOTKEY(5,  "Black Equalizer -", 0, 0, 0, 0,8005,true,0,  2, 0),   
            new HOTKEY(6,  "AIM Stabilizer (ON/OFF)", 0, 0, 0, 0,8006,true,0, 10, 1),   
            new HOTKEY(7,  "Crosshair (ON/OFF)",0, 0, 0, 0,8007,true,0, 55, 1),   
            new HOTKEY(8,  "Refresh Rate (ON/OFF)",0, 0, 0, 0,8008,true,0,34, 1),    
            new HOTKEY(9,  "Counter (OFF)",     0, 0, 0, 0,8009,true,0, 40, 0),   
            new HOTKEY(10,  "Counter (-)",      0, 0, 0, 0,8010,true,0, 40, 2),    
            new HOTKEY(11, "Counter (Start/+)", 0, 0, 0, 0,8011,true,0, 40, 1),    
            new HOTKEY(12, "Timer (OFF)",       0, 0, 0, 0,8012,true,0, 35, 0),    
            new HOTKEY(13, "Timer (Pause/Continue)", 0, 0, 0, 0,8013,true,0, 39, 1),    
            new HOTKEY(14, "Timer (Start/Reset)",0, 0, 0, 0,8014,true,0, 38, 0),   
            new HOTKEY(15, "Dashboard (ON/OFF)",0, 0, 0, 0,8015,true,0,24, 1),  
            new HOTKEY(16, "Picture Mode (FPS)",0, 0, 0, 0,8016,true,0,44, 2),    
            new HOTKEY(17, "Picture Mode (RTS/RPG)",0, 0, 0, 0,8017,true,0, 44, 3),
            new HOTKEY(18, "Picture Mode (Movie)", 0, 0, 0, 0,8018,true,0, 44, 4),
            new HOTKEY(19, "Picture Mode (Reader)",      0, 0, 0, 0,8019,true,0, 44, 5),
            new HOTKEY(20, "Picture Mode (Standard)",    0, 0, 0, 0,8020,true,0, 44, 0),
            new HOTKEY(21, "Picture Mode (sRGB)",        0, 0, 0, 0,8021,true,0, 44, 6),
            new HOTKEY(22, "ANC (ON/OFF)",               0, 0, 0, 0,8022,true,0, 133, 0),
            new HOTKEY(23, "Input",             0, 0, 0, 0,8023,true,0, 45, 0),    

            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
        },
        {
            new HOTKEY(0,  "Brightness +",      0, 0, 0, 0,8000,true,0,160, 1),
            new HOTKEY(1,  "Brightness -",      0, 0, 0, 0,8001,true,0,160, 0),   
            new HOTKEY(2,  "Contrast +",        0, 0, 0, 0,8002,true,0,161, 1),    
            new HOTKEY(3,  "Contrast -",        0, 0, 0, 0,8003,true,0,161, 0),    
            new HOTKEY(4,  "Black Equalizer +", 0, 0, 0, 0,8004,true,0,  2, 1),    
            new HOTKEY(5,  "Black Equalizer -", 0, 0, 0, 0,8005,true,0,  2, 0),    
            new HOTKEY(6,  "Crosshair (ON/OFF)",0, 0, 0, 0,8007,true,0, 55, 1),    
            new HOTKEY(7,  "Refresh Rate (ON/OFF)",0, 0, 0, 0,8008,true,0,34, 1),    
            new HOTKEY(8,  "Counter (OFF)",     0, 0, 0, 0,8009,true,0, 40, 0),    
            new HOTKEY(9,  "Counter (-)",       0, 0, 0, 0,8010,true,0, 40, 2),    
            new HOTKEY(10,  "Counter (Start/+)",0, 0, 0, 0,8011,true,0, 40, 1),    
            new HOTKEY(11, "Timer (OFF)",       0, 0, 0, 0,8012,true,0, 35, 0),    
            new HOTKEY(12, "Timer (Pause/Continue)", 0, 0, 0, 0,8013,true,0, 39, 1),    
            new HOTKEY(13, "Timer (Start/Reset)",0, 0, 0, 0,8014,true,0, 38, 0),   
            new HOTKEY(14, "Dashboard (ON/OFF)",0, 0, 0, 0,8015,true,0,24, 1),  
            new HOTKEY(15, "Picture Mode (FPS)", 0, 0, 0, 0,8016,true,0, 44, 1),
            new HOTKEY(16, "Picture Mode (MOBA)",0, 0, 0, 0,8006,true,0, 44, 2),
            new HOTKEY(17, "Picture Mode (RPG)", 0, 0, 0, 0,8017,true,0, 44, 3),
            new HOTKEY(18, "Picture Mode (Racing)",0, 0, 0, 0,8022,true,0,44, 4),
            new HOTKEY(19, "Picture Mode (Movie)", 0, 0, 0, 0,8018,true,0, 44, 5),
            new HOTKEY(20, "Picture Mode (Reader)",      0, 0, 0, 0,8019,true,0, 44, 6),
            new HOTKEY(21, "Picture Mode (Standard)",    0, 0, 0, 0,8020,true,0, 44, 0),
            new HOTKEY(22, "Picture Mode (sRGB)",        0, 0, 0, 0,8021,true,0, 44, 7),
            new HOTKEY(23, "Input",             0, 0, 0, 0,8023,true,0, 45, 0),    

            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
        },
        {
            new HOTKEY(0,  "Brightness +",      0, 0, 0, 0,8000,true,0,160, 1),
            new HOTKEY(1,  "Brightness -",      0, 0, 0, 0,8001,true,0,160, 0),          
            new HOTKEY(2,  "Contrast +",        0, 0, 0, 0,8002,true,0,161, 1),    
            new HOTKEY(3,  "Contrast -",        0, 0, 0, 0,8003,true,0,161, 0),    
            new HOTKEY(4,  "Black Equalizer +", 0, 0, 0, 0,8004,true,0,  2, 1),    
            new HOTKEY(5,  "Black Equalizer -", 0, 0, 0, 0,8005,true,0,  2, 0),    
            new HOTKEY(6,  "AIM Stabilizer (ON/OFF)", 0, 0, 0, 0,8006,true,0, 10, 1),    
            new HOTKEY(7,  "Crosshair (ON/OFF)",0, 0, 0, 0,8007,true,0, 55, 1),    
            new HOTKEY(8,  "Refresh Rate (ON/OFF)",0, 0, 0, 0,8008,true,0,34, 1),    
            new HOTKEY(9,  "Counter (OFF)",     0, 0, 0, 0,8009,true,0, 40, 0),    
            new HOTKEY(10,  "Counter (-)",      0, 0, 0, 0,8010,true,0, 40, 2),    
            new HOTKEY(11, "Counter (Start/+)", 0, 0, 0, 0,8011,true,0, 40, 1),    
            new HOTKEY(12, "Timer (OFF)",       0, 0, 0, 0,8012,true,0, 35, 0),    
            new HOTKEY(13, "Timer (Pause/Continue)", 0, 0, 0, 0,8013,true,0, 39, 1),    
            new HOTKEY(14, "Timer (Start/Reset)",0, 0, 0, 0,8014,true,0, 38, 0),   
            new HOTKEY(15, "Dashboard (ON/OFF)",0, 0, 0, 0,8015,true,0,24, 1),  
            new HOTKEY(16, "Picture Mode (FPS)", 0, 0, 0, 0,8016,true,0, 44, 1),
            new HOTKEY(17, "Picture Mode (RTS/RPG)",0, 0, 0, 0,8017,true,0, 44, 2),
            new HOTKEY(18, "Picture Mode (Movie)", 0, 0, 0, 0,8018,true,0, 44, 3),
            new HOTKEY(19, "Picture Mode (Reader)",      0, 0, 0, 0,8019,true,0, 44, 4),
            new HOTKEY(20, "Picture Mode (Standard)",    0, 0, 0, 0,8020,true,0, 44, 0),
            new HOTKEY(21, "Picture Mode (sRGB)",        0, 0, 0, 0,8021,true,0, 44, 5),
            new HOTKEY(22, "Input",             0, 0, 0, 0,8022,true,0, 45, 0),    

            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0) 
        },
        {
            new HOTKEY(0,  "Brightness +",      0, 0, 0, 0,8000,true,0,160, 1),
            new HOTKEY(1,  "Brightness -",      0, 0, 0, 0,8001,true,0,160, 0),   
            new HOTKEY(2,  "Contrast +",        0, 0, 0, 0,8002,true,0,161, 1),    
            new HOTKEY(3,  "Contrast -",        0, 0, 0, 0,8003,true,0,161, 0),    
            new HOTKEY(4,  "Black Equalizer +", 0, 0, 0, 0,8004,true,0,  2, 1),    
            new HOTKEY(5,  "Black Equalizer -", 0, 0, 0, 0,8005,true,0,  2, 0),    
            new HOTKEY(6,  "Crosshair (ON/OFF)",0, 0, 0, 0,8006,true,0, 55, 1),    
            new HOTKEY(7,  "Refresh Rate (ON/OFF)",0, 0, 0, 0,8007,true,0,34, 1),    
            new HOTKEY(8,  "Counter (OFF)",     0, 0, 0, 0,8008,true,0, 40, 0),    
            new HOTKEY(9,  "Counter (-)",       0, 0, 0, 0,8009,true,0, 40, 2),    
            new HOTKEY(10,  "Counter (Start/+)",0, 0, 0, 0,8010,true,0, 40, 1),    
            new HOTKEY(11, "Timer (OFF)",       0, 0, 0, 0,8011,true,0, 35, 0),    
            new HOTKEY(12, "Timer (Pause/Continue)", 0, 0, 0, 0,8012,true,0, 39, 1),    
            new HOTKEY(13, "Timer (Start/Reset)",0, 0, 0, 0,8013,true,0, 38, 0),   
            new HOTKEY(14, "Dashboard (ON/OFF)",0, 0, 0, 0,8014,true,0,24, 1),   
            new HOTKEY(15, "Picture Mode (FPS)", 0, 0, 0, 0,8015,true,0, 44, 1),
            new HOTKEY(16, "Picture Mode (MOBA)",0, 0, 0, 0,8016,true,0, 44, 2),
            new HOTKEY(17, "Picture Mode (RPG)", 0, 0, 0, 0,8017,true,0, 44, 3),
            new HOTKEY(18, "Picture Mode (Racing)",0, 0, 0, 0,8018,true,0,44, 4),
            new HOTKEY(19, "Picture Mode (Movie)", 0, 0, 0, 0,8019,true,0, 44, 5),
            new HOTKEY(20, "Picture Mode (Reader)",      0, 0, 0, 0,8020,true,0, 44, 6),
            new HOTKEY(21, "Picture Mode (Standard)",    0, 0, 0, 0,8021,true,0, 44, 0),
            new HOTKEY(22, "Picture Mode (sRGB)",        0, 0, 0, 0,8022,true,0, 44, 7),
            new HOTKEY(23, "ANC (ON/OFF)",               0, 0, 0, 0,8023,true,0, 133, 0),
            new HOTKEY(24, "Input",             0, 0, 0, 0,8024,true,0, 45, 0),

            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
        },
        {
            new HOTKEY(0,  "Brightness +",      0, 0, 0, 0,8000,true,0,160, 1),
            new HOTKEY(1,  "Brightness -",      0, 0, 0, 0,8001,true,0,160, 0),   
            new HOTKEY(2,  "Contrast +",        0, 0, 0, 0,8002,true,0,161, 1),    
            new HOTKEY(3,  "Contrast -",        0, 0, 0, 0,8003,true,0,161, 0),    
            new HOTKEY(4,  "Black Equalizer +", 0, 0, 0, 0,8004,true,0,  2, 1),    
            new HOTKEY(5,  "Black Equalizer -", 0, 0, 0, 0,8005,true,0,  2, 0),    
            new HOTKEY(6,  "Crosshair (ON/OFF)",0, 0, 0, 0,8006,true,0, 55, 1),    
            new HOTKEY(7,  "Refresh Rate (ON/OFF)",0, 0, 0, 0,8007,true,0,34, 1),    
            new HOTKEY(8, "Timer (OFF)",       0, 0, 0, 0,8011,true,0, 35, 0),    
            new HOTKEY(9, "Timer (Pause/Continue)", 0, 0, 0, 0,8012,true,0, 39, 1),    
            new HOTKEY(10, "Timer (Start/Reset)",0, 0, 0, 0,8013,true,0, 38, 0),   
            new HOTKEY(11, "Picture Mode (Gaming)",0, 0, 0, 0,8015,true,0,44, 1),
            new HOTKEY(12, "Picture Mode (Movie)", 0, 0, 0, 0,8016,true,0, 44, 2),
            new HOTKEY(13, "Picture Mode (Reader)", 0, 0, 0, 0,8017,true,0,44, 3),
            new HOTKEY(14, "Picture Mode (sRGB)",  0, 0, 0, 0,8018,true,0, 44, 4),
            new HOTKEY(15, "Picture Mode (Custom)",0, 0, 0, 0,8019,true,0,  44, 5),
            new HOTKEY(16, "Picture Mode (ECO)",   0, 0, 0, 0,8020,true,0,44, 6),
            new HOTKEY(17, "Picture Mode (Standard)",    0, 0, 0, 0,8021,true,0, 44, 0),
            new HOTKEY(18, "Input",             0, 0, 0, 0,8024,true,0, 45, 0),    

            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),      
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),     
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),     
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),     
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),    
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),    
            new HOTKEY(-1,"",0,0,0,0,8999,true,0,0,0),    
  
        }

        };

        /// <summary>
        /// Selectable keys: id is the combo position and key_value the Win32 virtual-key code, so
        /// id 10 "A" is 0x41. The ids 0 to 46 are consecutive.
        /// </summary>
        public static VK[] vk_key =
        {
                    new VK(0 ,"0", 0x30),
          new VK(1 ,"1", 0x31),
          new VK(2 ,"2", 0x32),
          new VK(3 ,"3", 0x33),
          new VK(4 ,"4", 0x34),
          new VK(5 ,"5", 0x35),
          new VK(6 ,"6", 0x36),
          new VK(7 ,"7", 0x37),
          new VK(8 ,"8", 0x38),
          new VK(9 ,"9", 0x39),
          new VK(10,"A", 0x41),
          new VK(11,"B", 0x42),
          new VK(12,"C", 0x43),
          new VK(13,"D", 0x44),
          new VK(14,"E", 0x45),
          new VK(15,"F", 0x46),
          new VK(16,"G", 0x47),
          new VK(17,"H", 0x48),
          new VK(18,"I", 0x49),
          new VK(19,"J", 0x4A),
          new VK(20,"K", 0x4B),
          new VK(21,"L", 0x4C),
          new VK(22,"M", 0x4D),
          new VK(23,"N", 0x4E),
          new VK(24,"O", 0x4F),
          new VK(25,"P", 0x50),
          new VK(26,"Q", 0x51),
          new VK(27,"R", 0x52),
          new VK(28,"S", 0x53),
          new VK(29,"T", 0x54),
          new VK(30,"U", 0x55),
          new VK(31,"V", 0x56),
          new VK(32,"W", 0x57),
          new VK(33,"X", 0x58),
          new VK(34,"Y", 0x59),
          new VK(35,"Z", 0x5A),
          new VK(36,";:",0xBA),
          new VK(37,"=+",0xBB),
          new VK(38,",<",0xBC),
          new VK(39,"-_",0xBD),
          new VK(40,".>",0xBE),
          new VK(41,"/?",0xBF),
          new VK(42,"`~",0xC0),
          new VK(43,"[{",0xDB),
          new VK(44,"|", 0xDC),
          new VK(45,"}]",0xDD),
          new VK(46,"'", 0xDE)
        };

        /// <summary>
        /// Modifier choices whose key_value adds the single flags 1, 2 and 4, so ALT+CTRL is 3 and
        /// all three together are 7; RefreshHOTKEY passes the value as fsModifiers.
        /// </summary>
        public static CTRL[] ctrl_key =
        {
            new CTRL(0,  "ALT",        1),
          new CTRL(1,  "CTRL",       2),
          new CTRL(2,  "SHIFT",      4),
          new CTRL(3,  "ALT+CTRL",   3),
          new CTRL(4,  "ALT+SHIFT",  5),
          new CTRL(5,  "CTRL+SHIFT", 6),
          new CTRL(6,  "ALT+CTRL+SHIFT",7) 
        };

        /// <summary>
        /// Register values for NC levels 0 to 4, read back by ANC_Get_NC_Level.
        /// </summary>
        public static ushort[] NC_LEVEL_VALUE = { 0x8000, 0x287A, 0x72B, 0x40C, 0x3D7 };

        /// <summary>
        /// ANC kind of a record. None is the default of a new All_Monitor, and with it the ANC
        /// methods make no calls.
        /// </summary>
        public enum ANC
        {
            None,
            Cmedia,
            IGO
        }
        public enum KVM
        {
            None,
            type1
        }

        /// <summary>
        /// One distinct display mode; iMode is the first EnumDisplaySettings mode number that
        /// produced it.
        /// </summary>
        public struct Resulution_Freq
        {
            public Int32 width;
            public Int32 height;
            public Int32 freq;
            public Int32 iMode;
            public Int32 bit;

        }

        /// <summary>
        /// Modes of one Windows monitor; Resolution_Index is the current mode's position in
        /// Res_Freq, or -1.
        /// </summary>
        public struct Display_Model_Freq
        {
            public string ddDeviceName;
            public string DisplayName;
            public Int32 Resolution_Index;
            public List<Resulution_Freq> Res_Freq;
        }

        /// <summary>
        /// Everything known about one monitor. As a struct, a copy taken from MonitorDev must be
        /// assigned back for value fields to change, while list fields such as monitor_ddc and
        /// quick_sw are shared by all copies.
        /// </summary>
        public struct All_Monitor
        {
            public Int32 Scaler_number;
            public Int32 not_sure_flag;
            public Int32 genesys_handle;
            public Int32 realtek_handle;
            /// <summary>
            /// 1 for monitors found through a USB search, 0 for those found only through Windows;
            /// several hotkeys read cached values instead of querying when it is 0.
            /// </summary>
            public Int32 HDIM_USB;
            public IntPtr via_dev_handle;
            public IntPtr mtk_dev_handle;

            public string win_name;
            public string ProductIDMapModel;
            public string ModelMapID;
            public int win_num;
            /// <summary>
            /// Device kind: 0, 1, 2 and 3 for the USB searches, 5 for Windows-only records. It
            /// picks the Set_soc_num branch, the close call and the crosshair byte layout.
            /// </summary>
            public int via_or_realtek;
            public int monitor_default_number;
            public int Map2Xaml;
            public int Soc_num;
            public string Soc_model;
            public string Soc_ProductID;
            public string Win_ID_Map_model;
            public int Selected;
            public string tagM;
            public int Current_Freq;

            public int Resolution_Index;
            public int KVM_Support_Flag;
            public int KVM_Enable_Flag;
            public ushort KVM_BC;
            public ushort KVMB_Input;
            public ushort KVMC_Input;

            public ANC ANC_Support_Flag;
            public Display_Model_Freq SELTEVIAMonitorFreq;
            /// <summary>
            /// Per-feature cache in DDCBase order, built by FillDDCBase.
            /// </summary>
            public List<DDCCI> monitor_ddc;
            public Int32 ANC_NC_LEVEL;
            public Int32 ANC_MIC_Position;
            public Int32 ANC_ON_OFF;

            /// <summary>
            /// Handle whose index equals the device kind; only the field for that kind is set.
            /// </summary>
            public Monitor_Handle m_handle;

            public int current_picture_mode;
            /// <summary>
            /// 0 or 1 from ModelMapAorG; Windows-only records are forced to 1.
            /// </summary>
            public int AOR_GBT_flag;
            public int Quick_SW_Type;
            public List<Qucik_Switch> quick_sw;

            public int HOTKEY_Type;
            public List<HOTKEY> monitor_hotkey;

            public string fw_version;

            public string File_Name;

            public int Rflash_srcType;
            public int Rflash_id;
            public int Rflash_vid;
            public int Rflash_pid;
            public bool Rflash_BootCode;

            public int NovaFlash_Part;
            public int NovaFlash_Monitor_Model;

            public int update_flag;

            public List<PictureMode> PictureMode_ID;
            public IntPtr MS_Handle;
        }
        /// <summary>
        /// Cache entry: ItemID is the command id, title the exact lookup name, max and min the
        /// range, and current the last known value.
        /// </summary>
        public struct DDCCI
        {
            public UInt16 ItemID;
            public string title;
            public int support;
            public int max;
            public int min;
            public int current;

            public DDCCI(ushort id, string title, int support, int max, int min, int current)
            {
                this.ItemID = id;
                this.title = title;
                this.support = support;
                this.max = max;
                this.min = min;
                this.current = current;
            }
        }

        /// <summary>
        /// Hotkey entry. ctrl and vk_key are raw key values, the combo ids their positions in
        /// CTRL_ALL and VK_ALL, reg the registration id, selected 1 when active, and DDC_ID with
        /// DDC_value the command it triggers.
        /// </summary>
        public struct HOTKEY
        {
            public Int32 id;
            public string title;
            public Int32 ctrl;
            public Int32 ctrl_combo_id;
            public Int32 vk_key;
            public Int32 vk_key_combo_id;
            public Int32 reg;
            public bool visible;
            public Int32 selected;
            public byte DDC_ID;
            public byte DDC_value;
            public HOTKEY(Int32 id, string title, Int32 CASKey_Value,
                          Int32 ctrl_combo_id, Int32 Key_Value, Int32 vk_key_combo_id,
                          Int32 RegValue, bool visible, Int32 selected, byte DDC_ID, byte DDC_value)
            {
                this.id = id;
                this.title = title;
                this.ctrl = CASKey_Value;
                this.ctrl_combo_id = ctrl_combo_id;
                this.vk_key = Key_Value;
                this.vk_key_combo_id = vk_key_combo_id;
                this.reg = RegValue;
                this.visible = visible;
                this.selected = selected;
                this.DDC_ID = DDC_ID;
                this.DDC_value = DDC_value;
            }
        }

        public struct VK
        {
            public Int32 id;
            public string alpha;
            public int key_value;
            public VK(Int32 id, string alpha, Int32 key_value)
            {
                this.id = id;
                this.alpha = alpha;
                this.key_value = key_value;
            }
        }
        public struct CTRL
        {
            public Int32 id;
            public string alpha;

            public Int32 key_value;
            public CTRL(Int32 id, string alpha, Int32 key_value)
            {
                this.id = id;
                this.alpha = alpha;

                this.key_value = key_value;
            }
        }
        /// <summary>
        /// Quick switch entry: command_value is what the monitor stores, and id is what
        /// quick_switch_func2alphID returns for it.
        /// </summary>
        public struct Qucik_Switch
        {
            public Int32 id;
            public string alpha;
            public Int32 alpha_id;
            public Int32 command_value;
            public Qucik_Switch(Int32 id, string alpha, int alpha_id, Int32 command_value)
            {
                this.id = id;
                this.alpha = alpha;
                this.alpha_id = alpha_id;
                this.command_value = command_value;
            }
        }
        /// <summary>
        /// Unlike the other records here this is a class, so hw_siv items are shared references.
        /// </summary>
        public class SIV
        {
            public string type { get; set; }
            public string Title { get; set; }
            public string Value { get; set; }
            public string Unit { get; set; }
            public SIV()
            {

            }
        }
        /// <summary>
        /// One firmware list entry filled by DisplayWebFWNodes_Sub.
        /// </summary>
        public struct WebFW
        {
            public string Model;
            public string Date;
            public string FW_Ver;
            public int size;
            public string dw_ok;
        }
        public class ms_data
        {
            public int type { get; set; }
            public string Title { get; set; }
            public string Value { get; set; }

            public ms_data()
            {
            }
        }
        /// <summary>
        /// One picture mode name with its ID within the model's list.
        /// </summary>
        public struct PictureMode
        {
            public string Mode_Name;
            public int Mode_ID;
        }

        /// <summary>
        /// Sensor readings as text; fields stay null until the first read, and SendSIV parses null
        /// as 0.
        /// </summary>
        public struct SIV_Array
        {
            public string CPU_usage;
            public string CPU_freq;
            public string CPU_fan;
            public string CPU_temp;
            public string GPU_freq;
            public string GPU_fan;
            public string GPU_temp;
            public string GPU_usage;
            public string Mouse_DPI;
        }

        /// <summary>
        /// Handle whose index names the device kind; only the field matching that kind is set, and
        /// the others keep their defaults.
        /// </summary>
        public struct Monitor_Handle
        {
            public int index;
            public IntPtr VIA;
            public IntPtr MTK;
            public int Realtek;
            public int Genesys;
            public IntPtr MS;
        }
    }




}
