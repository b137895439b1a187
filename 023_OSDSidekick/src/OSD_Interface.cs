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

namespace OSDSidekick
{
    public partial class OSD_Interface
    {
        SIV_Array SIVData;
        public int current_crosshair_index;
        public int game_timer_up_down;
        public byte game_H_value;
        public byte game_L_value;
        public IntPtr Wnd_Handle;

        const int DISPLAY_DEVICE_ACTIVE = 0x00000001;
        const int DISPLAY_DEVICE_MIRRORING_DRIVER = 0x00000008;

        string CPU_Freq;

        private Thread Dash_thread;
        private static string Soc_Model;

        private int DashboardRunning;

        private int Mouse_Support = 0;
        private int mouse_dpi_title;

        public DispatcherTimer timer1 = null;
        private int osd_counter;

        private int global_timer_check = 0;
        private int extra_cmd = 0;
        private int update_web_index;
        #region DLL import
        [DllImport("shell32.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr ShellExecute(
            IntPtr hwnd,
            string lpOperation, string lpFile, string lpParameters,
            string lpDirectory, int nShowCmd);

        #endregion



        //Monitor Index
        public int Monitor_act_Index
        {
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
        /// Reads the monitor entry, changes it and stores it back; without the final store the flag
        /// change would be lost on the copy.
        /// </summary>
        public void Change_Update_Flag(int monitor_index, int flag)
        {
            All_Monitor act_monitor = new All_Monitor();

            act_monitor = MonitorDev[monitor_index];
            act_monitor.update_flag = flag;

            MonitorDev[monitor_index] = act_monitor;
        }


        //Endtask
        public void EndTask(string taskname)
        {
            foreach (Process process in Process.GetProcessesByName(taskname.Replace(".exe", "")))
            {
                process.Kill();
            }
        }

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
        /// The flag lets only one Get_SIV run at a time; a tick that arrives while the previous
        /// read is still going does nothing instead of stacking a second read.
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
        /// Each tick starts a fresh BackgroundWorker, so the XML reads and DDC writes run off the
        /// dispatcher thread and do not block the UI between ticks.
        /// </summary>
        private void Show_siv(object sender, EventArgs e)
        {
            var worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.WorkerReportsProgress = true;
            worker.DoWork += new DoWorkEventHandler(DoWork_Dash);
            worker.RunWorkerAsync();
        }

        public void MyBackgroundTask()
        {
            timer1 = new DispatcherTimer();
            timer1.Tick += new EventHandler(Show_siv);
            // The dashboard toggle (hotkey 24) replaces this timer with one that ticks every
            // second.
            timer1.Interval = TimeSpan.FromSeconds(3);
            timer1.Start();
        }

        //Send SIV to Monitor
        public void SendSIV()
        {
            All_Monitor act_monitor = new All_Monitor();

            //Get the Current Monitor
            act_monitor = MonitorDev[Monitor_act_Index];

            //Gaming Monitor
            {
                DDC.Monitor_Handle m_handle = HandleConvert(act_monitor);

                // One try covers all sends, so the first value that fails to convert stops every
                // send after it in this pass.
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
            // Nothing is read or sent unless DashboardRunning is 1.
            if (DashboardRunning == 1)
            {
                try
                {
                    string exePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                    // This keeps the folder of the executing assembly with its trailing backslash,
                    // e.g. "C:\App\Tool.exe" becomes "C:\App\".
                    int index = exePath.LastIndexOf('\\');
                    exePath = exePath.Substring(0, index + 1);

                    int i = 0;

                    //Get CPU Clock
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        string xml_path = exePath + "\\GPU\\CPU_Dump.XML";
                        xmlDoc.Load(xml_path);

                        // Get the root element.
                        XmlNode rootNode = xmlDoc.DocumentElement;
                        DisplayNodes_Clock(rootNode);

                        //Update data
                        SIVData.CPU_freq = CPU_Freq;
                        // The DPI is reset on every pass, so the monitor is sent 0 whenever mouse
                        // support is off or the DPI read fails.
                        SIVData.Mouse_DPI = "0";

                        if (Mouse_Support == 1)
                        {
                            try
                            {
                                int dpi;
                                int dpi_title;

                                // Both outputs are stack locals passed by address, which is why
                                // the method is unsafe; only dpi is used afterwards.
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

                        DateTime localExe = DateTime.Now;
                        localExe = System.IO.File.GetLastWriteTime(exePath + "all_hwm.xml");

                        string syswow64_path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.SystemX86);
                        DateTime systemExe = DateTime.Now;
                        systemExe = System.IO.File.GetLastWriteTime(syswow64_path + "\\all_hwm.xml");


                        // The newer of the two dumps is loaded. File.GetLastWriteTime returns a
                        // fixed early date for a missing file, so a missing copy always loses to
                        // one that exists.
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
                        DisplayNodes_HW(rootNode);

                        // Items are matched by substring of Title, and a later match overwrites an
                        // earlier one, so the last matching entry in the dump wins for each field.
                        // Any CPU item whose unit is not RPM is taken as the temperature.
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
                            string Curr_CPU_usage = MyHelper.CurrentCPUusage;
                            SIVData.CPU_usage = Curr_CPU_usage;
                        }
                        catch
                        {
                            SIVData.CPU_usage = " ";

                        }

                    }

                    SendSIV();

                }
                catch
                {
                    // On any read failure the values kept from the previous pass are still sent,
                    // so the dashboard keeps showing the last known readings.
                    SendSIV();

                }


            }

        }


        //Bypass command to DDC/CI for monitor control
        public void Picture_Command(int cmd, DDC.Monitor_Handle m_handle)
        {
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
        /// Runs one hotkey action on the active monitor and returns the value the OSD should show.
        /// After the switch, cmd_value is stored as the cached current value in the monitor_ddc
        /// entry whose ItemID equals id.
        /// </summary>
        public byte SetHotKeyFun(int id, int cmd_value)
        {
            ushort cur_value = 0;
            byte osd_value = 0;

            All_Monitor act_monitor = new All_Monitor();

            //Get the Current Monitor
            act_monitor = MonitorDev[Monitor_act_Index];

            DDC.Monitor_Handle m_handle = HandleConvert(act_monitor);

            switch (id)
            {
                case 45:
                    {
                        cur_value = DDC.GetInput(m_handle);
                        // Soc_model is indexed at position 0, so it must not be empty. Models
                        // starting with 'M' wrap after input 3, and models starting with 'G' wrap
                        // after input 2. For example, a G model at input 2 goes back to 0.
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
                            if (cur_value >= 3)
                            {
                                cmd_value = 0;
                            }
                            else
                            {
                                cmd_value = cur_value + 1;
                            }
                        }


                        // Only targets 0 to 2 map to an input command; any other value sends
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
                        }
                        break;
                    }
                case 160://Brightness
                    if (cmd_value == 0)
                    {
                        /*PH27_1505 MSBTools: Unable to get the DDC/CI current value,
                         * Need to replace with memory }
                        */
                        if (act_monitor.HDIM_USB == 0)
                        {
                            cur_value = (ushort)act_monitor.monitor_ddc[0].current;
                        }
                        else
                        {
                            cur_value = DDC.GetBrightness(m_handle);
                        }

                        // Values above 100 are left unchanged. cur_value - 1 is computed as an
                        // int, so a value of 0 gives -1 and is clamped to 1 first. For example, 50
                        // becomes 49, and 0 stays 0.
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

                        // The upper bound is clamped so the step never goes past 100. For example,
                        // 100 is set to 99 and then becomes 100.
                        if ((cur_value + 1) > 100)
                        {
                            cur_value = 99;
                        }
                        osd_value = Convert.ToByte(cur_value + 1);
                        cmd_value = osd_value;
                        DDC.SetBrightness(m_handle, osd_value);
                    }

                    break;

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

                        // Uses the same step-down rule as brightness but on cached entry 1: 0
                        // stays 0, and 30 becomes 30 - 1 = 29.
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
                case 2://BlackEQ
                    if (cmd_value == 0)
                    {
                        //ref MSBTools, Unable to get the DDC/CI current value , need to replace with memory
                        if (act_monitor.HDIM_USB == 0)
                        {
                            // Black level uses cached entry 3. This step-up has no 100 ceiling,
                            // unlike brightness and contrast.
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

                case 10:
                    cur_value = DDC.GetAIM(m_handle);
                    osd_value = Convert.ToByte(cur_value);

                    // Toggles the current state: any nonzero value turns the feature off, and 0
                    // turns it on.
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

                case 55:
                    cur_value = DDC.GetCrosshair(m_handle);
                    // Cycles crosshair 0 to 4 and then back to 0. For example, 4 goes to 0, and 2
                    // goes to 3.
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

                case 34:
                    cur_value = DDC.GetRefreshOn(m_handle);
                    // Only states 0 and 1 are toggled. Any other reading sends nothing and returns
                    // 0.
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

                case 40://Counter
                    if (cmd_value == 0)    // Counter Off
                    {
                        DDC.SetCounterOFF(m_handle);
                        osd_value = 0;
                    }
                    else if (cmd_value == 2)
                    {
                        // Steps down with a floor at 0. For example, 5 goes to 4, and 0 stays 0.
                        // The OSD is then told the counter is on, which is why 1 is returned.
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
                            DDC.SetCounterON(m_handle);
                            osd_value = 1;
                        }
                        else
                        {
                            // Steps up with a ceiling at 100. For example, 100 is set to 99 and
                            // then becomes 100 again.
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

                case 35:
                    //turn off gameing timer
                    if (act_monitor.HDIM_USB != 0)
                    {
                        // The time is zeroed before switching off only when HDIM_USB is nonzero.
                        DDC.SetGamingTimer(m_handle, 0, 0);
                    }
                    DDC.SetGamingTimerOFF(m_handle);
                        osd_value = 0;
                    break;

                case 39:
                    if (act_monitor.HDIM_USB == 0)
                    {
                        // When HDIM_USB is 0, pause state comes from cached entry 28. State 0
                        // resumes the timer, and any other value pauses it.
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

                case 38:
                    cur_value = DDC.GetTimer_UP_DOWN(m_handle);
                    // The 200 ms sleeps space out consecutive DDC/CI commands to the monitor.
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
                        // A running timer is paused, reloaded (with game_H_value:game_L_value for
                        // count-down, or 0:0 for count-up), given its direction and then resumed,
                        // in that order.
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

                case 24:
                    cur_value = DDC.GetDASHOn(m_handle);
                    if (cur_value == 0)
                    {
                        DDC.SetDASHON(m_handle);
                        osd_value = 1;

                        // The old timer is stopped before a new one is created, so only one timer
                        // drives Show_siv.
                        if (timer1 != null)
                        {
                            timer1.Stop();
                        }
                        timer1 = new DispatcherTimer();
                        timer1.Tick += new EventHandler(Show_siv);
                        timer1.Interval = TimeSpan.FromSeconds(1);
                        timer1.Start();


                    }

                    // The state is checked again, not with else, so a reading of 0 turns the
                    // dashboard on and leaves it on.
                    if (cur_value == 1)
                    {
                        DDC.SetDASHOFF(m_handle);
                        osd_value = 0;

                        if (timer1 != null)
                        {
                            timer1.Stop();
                        }

                    }
                    break;
                case 44:
                    Picture_Command(cmd_value, m_handle);
                    break;
                case 133://ANC
                    if (act_monitor.ANC_ON_OFF == 0)
                    {
                        ANC_Set_ON(act_monitor);

                        // The changed copy is written back to MonitorDev; otherwise the ANC state
                        // would not be kept for the next toggle.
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
            // Saves cmd_value as the cached value for this id. The updated element and the monitor
            // are stored back, because each is read as a copy.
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

            MonitorDev[Monitor_act_Index] = act_monitor;

            return osd_value;
        }

        //Application Syncin
        public void APP_Link_SetPicture(int num, int cmd_value)
        {
            All_Monitor act_monitor = new All_Monitor();

            //Get the Current Monitor
            act_monitor = MonitorDev[num];

            DDC.Monitor_Handle m_handle = HandleConvert(act_monitor);
            // The cast keeps only the low byte of cmd_value. Picture modes 0 to 9 map to commands,
            // and other values send nothing.
            byte osd_value = (byte)cmd_value;

            Picture_Command(osd_value, m_handle);
            if (act_monitor.monitor_ddc != null)
            {
                for (int i = 0; i < act_monitor.monitor_ddc.Count; i++)
                {
                    // The chosen picture mode is cached in the entry with ItemID 44, the same id
                    // that the hotkey path uses.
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
                item.current = DDC.GetRotate(m_handle);
                // Writes to a fixed index, so monitor_ddc must already hold at least 75 entries.
                // Rotation is read from the monitor twice.
                list[74] = item;
            }
            return current;
        }

        /// <summary>
        /// Applies extra_cmd to the game timer: 0 turns it off, 1 counts up from 0:0, and 2 counts
        /// down. Any other value only updates game_timer_up_down.
        /// </summary>
        public void setfunc(object sender, DoWorkEventArgs e)
        {
            All_Monitor act_monitor = new All_Monitor();
            act_monitor = MonitorDev[Monitor_act_Index];
            DDC.Monitor_Handle m_handle = HandleConvert(act_monitor);

            // The byte cast means values of 256 and above wrap around. game_timer_up_down stores
            // the unwrapped value.
            byte cmd_value = (byte)extra_cmd;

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

                    // A count-down with no time set defaults to game_H_value 5 and game_L_value 0.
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
    }




}
