/*
 * A WPF user control that lets the user choose a lighting pattern, colour, brightness and speed,
 * and streams the resulting colours to a list of sync devices. The constructor resolves the folder
 * holding rgbcfg.xml and the speed tables, then restores the saved setting into P_Color and the
 * panels. SyncDevice supplies the device list and Start_Pattern restarts the animation object,
 * whose Color_Change frames go both to every device and to the preview brush bound to P_Color.
 * Pattern, colour and slider handlers change P_Color or Current_Color and call Start_Pattern,
 * which by default writes the setting back to rgbcfg.xml. Power-broadcast messages stop the
 * animation on suspend and restart it once on resume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.IO;
using static IXTELIO_RGB_Sync_Ani.RGBAni;
using UIEffect.WPF_Color_wheel;
using Color_Setting_Usercontrol;
using Pattern_But_Usercontrol;
using Pattern_Args_Usercontrol;
using System.Xml;
using GBT_Comm_Fun;
using System.Windows.Threading;
using System.Threading.Tasks;
using IXTELIO_RGB_Sync_Ani;
using System.Collections.ObjectModel;
using System.Reflection;
using RgbCommon;
using System.Windows.Data;

namespace BelteFen
{
    public partial class RGB_Sync_UI : UserControl, IGBT_Usercontrol_Interface
    {
        //===== power management =====
        private const int WM_POWERBROADCAST = 0x0218;
        /// <summary>
        /// Message_handler switches on the wParam of WM_POWERBROADCAST; only this resume code and
        /// PBT_APMSUSPEND lead to any action there.
        /// </summary>
        private const int PBT_APMRESUMEAUTOMATIC = 18;// Resume from suspend.
        private const int PBT_APMRESUMESUSPEND = 7;   //
        private const int PBT_APMSUSPEND = 4;         // Enter to suspend.
        /// <summary>
        /// Set to 0 on suspend and raised on the first automatic-resume message, so further resume
        /// broadcasts before the next suspend do not restart the pattern again.
        /// </summary>
        private int iResume = 0;

        //===== event handler =====
        public event GBT_Capability_Event_delegate device_Plug_Event;
        public event GBT_Capability_Event_delegate UI_Event;

        #region -- Public Var --
        public List<Device_Capability_Desp> lstEventArgs { get; set; }        
        #endregion Public Var

        #region -- Private Var --
        /// <summary>
        /// Devices that each colour frame is sent to, with the first RGB Fusion device placed
        /// first; it stays null until SyncDevice runs, which Set_to_Device and SetAllRainbow both
        /// check for.
        /// </summary>
        private List<Device_Sync_Info> SyncDevList;
        private Lang Lang_Lib = new Lang();
        private IXTELIO_RGB_Sync_Ani.RGBAni.Ani_Class Ani_Obj = new IXTELIO_RGB_Sync_Ani.RGBAni.Ani_Class();
        /// <summary>
        /// Holds the current pattern type, speed, brightness and preview brush; it is the
        /// DataContext of SELTEVIA_BG, so setting BG_Brush.Color repaints the preview.
        /// </summary>
        private RGB_SyncPattern_info_Class P_Color = new RGB_SyncPattern_info_Class();
        /// <summary>
        /// Button list handed to Pattern_Obj; the builders clear and refill it rather than
        /// replacing it.
        /// </summary>
        ObservableCollection<Pattern_But_Usercontrol.Pattern_Info> Sync_But = new ObservableCollection<Pattern_But_Usercontrol.Pattern_Info>();

        /// <summary>
        /// Full ARGB colour from the picker or the config file; the patterns test only its low 24
        /// bits to treat black as colour 0.
        /// </summary>
        private uint Current_Color = 0xFFFF0000;
        /// <summary>
        /// Opaque black used as the To_Color that Pulse, Flash and double Flash fade or blink
        /// towards.
        /// </summary>
        private uint Dark_Color = 0xFF000000;
        /// <summary>
        /// Held by Start_Pattern so that stopping the animation and starting the next one happen as
        /// one step.
        /// </summary>
        private object lockObj1 = new object();
        /// <summary>
        /// Folder the speed tables are loaded from; it follows CfgXml when the constructor falls
        /// back to the application base directory.
        /// </summary>
        private string CurrentPath = "";
        private string szAssemblyPath = "";
        private string CfgXml = "";
        private string sCultureName = "en-US";
        #endregion Private Var

        /// <summary>
        /// The order matters: the assembly folder is found before the log file and config path are
        /// set, the colour-change handler is attached after Adapter.Initialize, and the preview
        /// binding exists before ReadSyncSettingFromXml writes the saved colour.
        /// </summary>
        public RGB_Sync_UI()
        {
            InitializeComponent();
            LogFile.wrLog("[msg_8115]:RGB_Sync_UI Ctor is called.");

            Assembly asm = Assembly.GetExecutingAssembly();
            szAssemblyPath = asm.Location;
            // Keeps everything up to and including the last backslash, e.g.
            // "C:\Tools\BelteFen.dll" becomes "C:\Tools\"; with no backslash iPos is -1 and the
            // result is an empty string.
            int iPos = szAssemblyPath.LastIndexOf('\\');
            CurrentPath = szAssemblyPath = szAssemblyPath.Substring(0, iPos + 1);
            // The constructor message logged above is written before this assignment, so it goes
            // to whatever log target was set earlier.
            LogFile.m_logfile = szAssemblyPath + "BelteFen_Log.txt";

            CfgXml = szAssemblyPath + "rgbcfg.xml";
            // When rgbcfg.xml is not beside the assembly, both the config file and the speed
            // tables are taken from the application base directory instead.
            if (!File.Exists(CfgXml))
            {
                LogFile.wrLog("[warr_711]: " + CfgXml + " is not found.");
                CfgXml = AppDomain.CurrentDomain.BaseDirectory + "rgbcfg.xml";
                CurrentPath = AppDomain.CurrentDomain.BaseDirectory;
            }
            LogFile.wrLog("[msg_525]: rgbcfg.xml path = " + CfgXml);

            Adapter.Initialize();
            Ani_Obj.Color_Change += new IXTELIO_RGB_Sync_Ani.RGBAni.Ani_Class.Color_Change_delegate(Ani_Obj_Color_Change);
            P_Color.BG_Brush.Color = Color.FromArgb(0xFF, 0xFF, 0x00, 0x00);
            // Fills the PluseTiming, CycleTiming, FlashTiming and DFlashTiming tables that
            // Start_Pattern indexes by P_Color.Speed.
            Ani_Time_Table_Class.LoadSpeedValFromXml("IT8295", CurrentPath);

            SELTEVIA_BG.SetBinding(System.Windows.Shapes.Shape.FillProperty, new Binding("BG_Brush"));
            SELTEVIA_BG.DataContext = P_Color;

            // Runs last because it writes to Pattern_Obj, Color_Area_Control, S_Args and B_Args,
            // which exist only after InitializeComponent.
            ReadSyncSettingFromXml();
        }

        #region -- Public Functions --
        /// <summary>
        /// DevInfo is not read; the call only rebuilds the pattern buttons and reselects the
        /// current pattern.
        /// </summary>
        public void SyncUI(UI_Ini_Device_Args_Class DevInfo)
        {
            Create_Sync_Pattern_But();
        }

        /// <summary>
        /// Stops any running animation, reorders the devices and restarts the pattern without
        /// saving. Example: [Keyboard, Fusion, Mouse] becomes [Fusion, Keyboard, Mouse]; with two
        /// Fusion devices only the first is kept, because the second loop skips every Fusion ID.
        /// </summary>
        public void SyncDevice(List<Device_Sync_Info> lstDevInfo)
        {
            //sort RGBfusion first
            int i;
            bool bFund = false;
            string LogMsg = "[msg_984]: SyncDevice() is called, SyncDevList = ";

            if (Ani_Obj.Ani_flag == true)
            {
                Ani_Obj.Stop_Ani();
            }

            SyncDevList = new List<Device_Sync_Info>();
            for (i = 0; i < lstDevInfo.Count; i++)
            {
                if (lstDevInfo[i].Device_Category_ID == Category_ID_Enum.ID_RGBLED_FUSION)
                {
                    SyncDevList.Add(lstDevInfo[i]);
                    bFund = true;
                    break;
                }
            }

            if (bFund == true)
            {
                for (i = 0; i < lstDevInfo.Count; i++)
                {
                    if (lstDevInfo[i].Device_Category_ID != Category_ID_Enum.ID_RGBLED_FUSION)
                    {
                        SyncDevList.Add(lstDevInfo[i]);
                    }
                }
            }
            else
            {
                // With no Fusion device the caller's list is used as it is, as the same list
                // object.
                SyncDevList = lstDevInfo;
            }

            foreach (Device_Sync_Info item in SyncDevList)
            {
                LogMsg += item.Device_Category_ID.ToString() + ", ";
            }
            LogFile.wrLog(string.Format(LogMsg));

            // bSaveSetting is false, so a device change does not rewrite rgbcfg.xml.
            Start_Pattern(false);
        }

        public void SyncRGB(uint uiColor)
        {
            return;
        }

        public bool CheckUSBDeviceOwner(out Device_Capability_Desp devInfo, string devpath)
        {
            devInfo = new Device_Capability_Desp();

            return false;
        }

        /// <summary>
        /// Accepts eight listed cultures and maps any other value to en-US, then updates the button
        /// language, rebuilds the buttons, sets both slider locales and swaps the string
        /// dictionary.
        /// </summary>
        public void UICulture(string CurrentUICulture)
        {
            LogFile.wrLog("[msg_982]: UICulture(), CurrentUICulture = " + CurrentUICulture);

            //[en-US], [es-ES], [zh-CN], [zh-TW], [ja-JP], [de-DE], [ko-KR], [fr-FR], [ru-RU]
            switch (CurrentUICulture)
            {
                case "zh-CN":
                case "zh-TW":
                case "ja-JP":
                case "ko-KR":
                case "fr-FR":
                case "es-ES":
                case "de-DE":
                case "ru-RU":
                        sCultureName = CurrentUICulture;
                        break;

                default:
                        sCultureName = "en-US";
                        break;
            }
            
            Pattern_Obj.Set_Lang(sCultureName);
            Create_Sync_Pattern_But();
            B_Args.LocaleName = S_Args.LocaleName = sCultureName;

            ApplyMultiLanguageResource();
        }

        /// <summary>
        /// Expects the host window to forward its messages. Suspend stops the animation and rearms
        /// iResume; the first automatic resume after that restarts the pattern with bResume set and
        /// without saving.
        /// </summary>
        public void Message_handler(int message, IntPtr wParam, IntPtr lParam)
        {
            if (message == WM_POWERBROADCAST)
            {
                switch (wParam.ToInt32())
                {
                    case PBT_APMSUSPEND:         // 04h
                        LogFile.wrLog("[msg_732]: Enter to suspend.");
                        iResume = 0;
                        if (Ani_Obj != null)
                        {
                            Ani_Obj.Stop_Ani();
                        }                        
                        break;

                    case PBT_APMRESUMEAUTOMATIC: // 18h
                        LogFile.wrLog("[msg_733]: Resume from suspend.");
                        if (iResume == 0)
                        {
                            Start_Pattern(false, true);
                            iResume++;
                        }   
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Returns null, so this control offers no settings page.
        /// </summary>
        public Page Get_Setting_Page()
        {
            return null;
        }
        #endregion Public Functions

        #region -- Functions --
        /// <summary>
        /// Called for every animation frame. With no devices it stops the animation, so frames
        /// cease; an exception from one device is logged and the remaining devices still get the
        /// colour.
        /// </summary>
        private void Set_to_Device(uint Color)
        {
            if (SyncDevList == null || SyncDevList.Count == 0)
            {
                Ani_Obj.Stop_Ani();
                return;
            }

            foreach (var item in SyncDevList)
            {                
                try
                {
                    item.syncRGB(Color);
                }
                catch (Exception ex)
                {
                    LogFile.wrLog(string.Format("[ex558]: Category_ID_Enum = {0}, {1}", item.Device_Category_ID.ToString(), ex.Message));
                }
            }
        }

        /// <summary>
        /// Sends the single command value below to each device instead of a stream of colours;
        /// Start_Pattern runs it on a background task for the Spectrum pattern.
        /// </summary>
        private void SetAllRainbow()
        {
            if (SyncDevList == null || SyncDevList.Count == 0)
            {
                return;
            }
            uint uiRainbowCmd = 0x45000000;
            foreach (var item in SyncDevList)
            {
                try
                {
                    item.syncRGB(uiRainbowCmd);
                }
                catch (Exception ex)
                {
                    LogFile.wrLog(string.Format("[ex895]: Category_ID_Enum = {0}, {1}", item.Device_Category_ID.ToString(), ex.Message));
                }
            }
        }

        /// <summary>
        /// Reads mode, color, sp and bri from html/sync_setting/param. Colour is hex, e.g.
        /// "FF00FF00" gives 0xFF00FF00, and the sliders show half the stored value, e.g. sp 6 puts
        /// S_Args at 3. A missing node or a non-numeric attribute throws; the exception is logged
        /// and the remaining fields keep their current values.
        /// </summary>
        private void ReadSyncSettingFromXml()
        {
            var xml = new XmlDocument();
            string sValue = "";

            if (!File.Exists(CfgXml))
            {
                LogFile.wrLog("[warr_6481]: ReadSyncSettingFromXml(), rgbcfg.xml is not found.");
                return;
            }

            try
            {
                xml.Load(CfgXml);
                var node = (XmlElement)xml.SelectSingleNode("html/sync_setting/param");
                sValue = node.GetAttribute("mode");
                P_Color.Pattern_Type = int.Parse(sValue);
                Pattern_Obj.Set_But_Selected(P_Color.Pattern_Type);

                sValue = node.GetAttribute("color");
                Current_Color = Convert.ToUInt32(sValue, 16);
                P_Color.BG_Brush.Color = Color_Fun.Int_To_Color(Current_Color);
                Color_Area_Control.SetColor(Current_Color);

                sValue = node.GetAttribute("sp");
                P_Color.Speed = int.Parse(sValue);
                S_Args.Value = P_Color.Speed / 2;

                sValue = node.GetAttribute("bri");
                P_Color.Brighiness = int.Parse(sValue);
                // Pulse and Spectrum show fixed slider positions instead of the stored ones:
                // brightness 5 for both, and speed 4 for Spectrum.
                switch ((RgbCommon.PatternType)P_Color.Pattern_Type)
                {
                    case RgbCommon.PatternType.Pulse:
                        B_Args.Value = 5;
                        break;
                    case RgbCommon.PatternType.Spectrum:
                        B_Args.Value = 5;
                        S_Args.Value = 4;
                        break;
                    default:
                        B_Args.Value = P_Color.Brighiness / 2;
                        break;
                }
            }
            catch (Exception ex)
            {
                LogFile.wrLog("[ex817]: ReadSyncSettingFromXml(), " + ex.Message);
            }
        }        

        /// <summary>
        /// Always writes mode; for Spectrum nothing else is written, and for Off the colour is kept
        /// as it was while speed and brightness are still written. A missing node or attribute
        /// throws and is logged, leaving the file unchanged.
        /// </summary>
        private void SaveSyncSettingToXml()
        {
            var xml = new XmlDocument();           

            if (!File.Exists(CfgXml))
            {
                LogFile.wrLog("[warr_6482]: WriteWaveSetting(), rgbcfg.xml is not found.");
                return;
            }

            try
            {
                xml.Load(CfgXml);
                var node = xml.SelectSingleNode("html/sync_setting/param");

                node.Attributes["mode"].Value = P_Color.Pattern_Type.ToString();
                if (P_Color.Pattern_Type != (int)IXTELIO_RGB_Sync_Ani.RGBAni.SP_Mode.Spectrum)
                {
                    if (P_Color.Pattern_Type != (int)IXTELIO_RGB_Sync_Ani.RGBAni.SP_Mode.Off)
                    {
                        // Eight hex digits, e.g. 0xFF00FF00 becomes "FF00FF00", which
                        // ReadSyncSettingFromXml parses back in base 16.
                        node.Attributes["color"].Value = P_Color.Color_rgbValue.ToString("X8");
                    }
                    node.Attributes["sp"].Value = P_Color.Speed.ToString();
                    node.Attributes["bri"].Value = P_Color.Brighiness.ToString();
                }

                xml.Save(CfgXml);
            }
            catch (Exception ex)
            {
                LogFile.wrLog("[ex3579]: SaveSyncSettingToXml(), " + ex.Message);
            }
        }

        /// <summary>
        /// For zh-CN the file is Lang/StringResource.zh-CN.xaml inside this assembly; en-US maps
        /// back to the default file.
        /// </summary>
        private void ApplyMultiLanguageResource()
        {
            // The XAML already merges the default StringResource.xaml, which serves en-US; it is
            // loaded again to replace another culture's dictionary.
            string sResFile = $"StringResource.{sCultureName}.xaml";
            if (sCultureName == "en-US")
            {
                sResFile = "StringResource.xaml";
            }
            try
            {
                // The new dictionary is loaded before the old one is removed, so a failed load
                // leaves the current strings in place. The old one is the XAML's default (with its
                // Source) or a dictionary loaded here (without one).
                var newResDict = Application.LoadComponent(new Uri ($"/{Assembly.GetExecutingAssembly().GetName().Name};component/Lang/{sResFile}", UriKind.Relative)) as ResourceDictionary;
                // A dictionary loaded by an earlier call has no Source, so the next culture change
                // finds and replaces it just as it would the XAML default.
                var oldResDict = this.Resources.MergedDictionaries.Where(item => item.Source == null || item.Source.OriginalString.Equals("Lang/StringResource.xaml", StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                if (oldResDict != null)
                {
                    this.Resources.MergedDictionaries.Remove(oldResDict);
                }
                this.Resources.MergedDictionaries.Add(newResDict);
            }
            catch (Exception ex)
            {
                LogFile.wrLog("[ex482]: ApplyMultiLanguageResource(), " + ex.Message);
            }
        }

        /// <summary>
        /// Builds seven buttons with fixed names in a set order, assigns them to Pattern_Obj and
        /// then reselects P_Color.Pattern_Type, since replacing the list would otherwise leave no
        /// button marked.
        /// </summary>
        private void Create_Sync_Pattern_But()
        {
            if (Sync_But.Count > 0) Sync_But.Clear();
            Pattern_Info pi = new Pattern_Info();
            pi.PatternType = (int)IXTELIO_RGB_Sync_Ani.RGBAni.SP_Mode.Still;
            pi.PatternName = "STATIC";
            Sync_But.Add(pi);

            pi = new Pattern_Info();
            pi.PatternType = (int)IXTELIO_RGB_Sync_Ani.RGBAni.SP_Mode.Pulse;
            pi.PatternName = "PULSE";
            Sync_But.Add(pi);

            pi = new Pattern_Info();
            pi.PatternType = (int)IXTELIO_RGB_Sync_Ani.RGBAni.SP_Mode.Flash;
            pi.PatternName = "FLASH";
            Sync_But.Add(pi);

            pi = new Pattern_Info();
            pi.PatternType = (int)IXTELIO_RGB_Sync_Ani.RGBAni.SP_Mode.Multi_Flash;
            pi.PatternName = "DFLASH";
            Sync_But.Add(pi);

            pi = new Pattern_Info();
            pi.PatternType = (int)IXTELIO_RGB_Sync_Ani.RGBAni.SP_Mode.Color_Cycle;
            pi.PatternName = "CYCLE";
            Sync_But.Add(pi);

            pi = new Pattern_Info();
            pi.PatternType = (int)IXTELIO_RGB_Sync_Ani.RGBAni.SP_Mode.Spectrum;
            pi.PatternName = "RAINBOW WAVE";
            Sync_But.Add(pi);

            pi = new Pattern_Info();
            pi.PatternType = (int)IXTELIO_RGB_Sync_Ani.RGBAni.SP_Mode.Off;
            pi.PatternName = "OFF";
            Sync_But.Add(pi);

            Pattern_Obj.Pattern_List_Property = Sync_But;
            Pattern_Obj.Set_But_Selected(P_Color.Pattern_Type);
        }
        #endregion Functions

        #region -- Event Handlers --
        /// <summary>
        /// Restarts the pattern, and saves it, only when devices are already known and no animation
        /// is running, so a reload does not restart a running pattern.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (SyncDevList != null && SyncDevList.Count > 0 && Ani_Obj.Ani_flag == false)
            {
                Start_Pattern(true, false);
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Turns each HSL frame into a WPF colour and drops alpha before sending, e.g. FF336699
        /// becomes 0x00336699. Devices are written first; the preview brush is then set through
        /// Adapter.Invoke.
        /// </summary>
        private void Ani_Obj_Color_Change(object Color_value)
        {
            HSLColor mhsl_Color = (HSLColor)Color_value;
            uint rgbcolor;
            var tSetcolor = mhsl_Color.Color;
            System.Windows.Media.Color Set_Color = System.Windows.Media.Color.FromArgb(tSetcolor.A, tSetcolor.R, tSetcolor.G, tSetcolor.B);
            rgbcolor = Color_Fun.Color_To_Int(Set_Color) & 0x00ffffff;

            Set_to_Device(rgbcolor);
            Adapter.Invoke((obj) =>
            {
                P_Color.BG_Brush.Color = Set_Color;
            }, null);
        }

        /// <summary>
        /// Forces the alpha byte on, e.g. 0x0000FF00 becomes 0xFF00FF00, then restarts the pattern
        /// and saves the new colour.
        /// </summary>
        private void UserControl1_OnColorChange(object sender, ColorEvent e)
        {
            uint temp_Color = e.Color_Value;
            Current_Color = temp_Color | 0xff000000;
            Start_Pattern(true);
        }

        /// <summary>
        /// Pulse and Spectrum pin the sliders as in ReadSyncSettingFromXml; other patterns show
        /// half the stored values, e.g. Brighiness 10 puts B_Args at 5. The pattern is restarted
        /// and saved.
        /// </summary>
        private void UserControl1_OnPatternChange(object sender, PatternEvent e)
        {
            P_Color.Pattern_Type = e.Pattern_Type;
            switch ((RgbCommon.PatternType)e.Pattern_Type)
            {
                case RgbCommon.PatternType.Pulse:
                    B_Args.Value = 5;
                    break;
                case RgbCommon.PatternType.Spectrum:
                    B_Args.Value = 5;
                    S_Args.Value = 4;
                    break;
                default:
                    B_Args.Value = P_Color.Brighiness / 2;
                    S_Args.Value = P_Color.Speed / 2;
                    break;
            }
            Start_Pattern(true);
        }

        /// <summary>
        /// SELTEVIA_BG_2 is the rainbow gradient rectangle. A disabled colour picker is also drawn
        /// at half opacity.
        /// </summary>
        void Set_Pattern_ArgsStstus(System.Windows.Visibility BG_Vis, bool Color_Enabled, bool Bri_Enabled, bool Sp_Enabled)
        {

            // The four arguments are rainbow rectangle visibility, colour picker, brightness panel
            // and speed panel; Start_Pattern chooses them per pattern, e.g. Pulse enables the
            // picker and speed but hides brightness.
            if (BG_Vis == Visibility.Visible)
            {
                if (SELTEVIA_BG_2.Visibility == Visibility.Collapsed)
                {
                    SELTEVIA_BG_2.Visibility = Visibility.Visible;
                }
            }
            else
            {
                if (SELTEVIA_BG_2.Visibility == Visibility.Visible)
                {
                    SELTEVIA_BG_2.Visibility = Visibility.Collapsed;
                }
            }

            if (Color_Enabled == true)
            {
                Color_Area_Control.IsEnabled = true;
                Color_Area_Control.Opacity = 1.0f;
            }
            else
            {
                Color_Area_Control.IsEnabled = false;
                Color_Area_Control.Opacity = 0.5f;
            }

            if (Bri_Enabled == true)
            {
                B_Args.Visibility = Visibility.Visible;
            }
            else
            {
                B_Args.Visibility = Visibility.Collapsed;
            }

            if (Sp_Enabled == true)
            {
                S_Args.Visibility = Visibility.Visible;
            }
            else
            {
                S_Args.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Dispatcher.Invoke runs the body on the UI thread and waits for it. Under the lock the
        /// animation is stopped and the preview blanked, then the case for P_Color.Pattern_Type
        /// sets the panels, the preview and an Ani_Pattern_Class before starting the animation.
        /// Exceptions are logged instead of being thrown.
        /// </summary>
        private void Start_Pattern(bool bSaveSetting = true, bool bResume = false)
        {
            LogFile.wrLog("[msg_148]: Start_Pattern() is called.");
            this.Dispatcher.Invoke(() =>
            {
                try
                {
                    lock (lockObj1)
                    {
                        Ani_Obj.Stop_Ani();
                        P_Color.BG_Brush.Color = Int_To_MColor(0);
                        Ani_Pattern_Class Setting_Obj = new Ani_Pattern_Class();
                        Setting_Obj.bFromResume = bResume;

                        switch ((IXTELIO_RGB_Sync_Ani.RGBAni.SP_Mode)P_Color.Pattern_Type)
                        {
                            // These pattern types only show the rainbow rectangle; no animation is
                            // started, but the setting is still saved.
                            case SP_Mode.Still_Old:
                            case SP_Mode.Flash_Old:
                            case SP_Mode.SELTEVIA:
                                Set_Pattern_ArgsStstus(Visibility.Visible, false, false, false);
                                break;

                            // Off runs the animation with From_Color 0, which the devices receive
                            // as black.
                            case SP_Mode.Off:
                                Set_Pattern_ArgsStstus(Visibility.Collapsed, false, false, false);
                                P_Color.BG_Brush.Color = Int_To_MColor(0);
                                Setting_Obj.Mode = P_Color.Pattern_Type;
                                Setting_Obj.From_Color = 0;
                                Ani_Obj.Start_Ani(Setting_Obj);
                                break;

                            // When the RGB part of Current_Color is zero, From_Color is 0;
                            // otherwise the colour is read from P_Color.
                            case SP_Mode.Still:
                                Set_Pattern_ArgsStstus(Visibility.Collapsed, true, true, false);
                                P_Color.BG_Brush.Color = Int_To_MColor(Current_Color);
                                Setting_Obj.Mode = P_Color.Pattern_Type;
                                if ((Current_Color & 0x00ffffff) == 0)
                                {
                                    Setting_Obj.From_Color = 0;
                                }
                                else
                                {
                                    Setting_Obj.From_Color = P_Color.Color_ArgbValue;
                                }
                                Ani_Obj.Start_Ani(Setting_Obj);
                                break;

                            // Pulse sets From_Color from Color_rgbValue, where Still and Flash use
                            // Color_ArgbValue. Steps follow speed: below 3 gives 50, 3 to 6 gives
                            // 25, 7 and above gives 10, so speed 4 gives 25.
                            case SP_Mode.Pulse:
                                Set_Pattern_ArgsStstus(Visibility.Collapsed, true, false, true);
                                P_Color.BG_Brush.Color = Int_To_MColor(Current_Color);
                                Setting_Obj.Mode = P_Color.Pattern_Type;
                                if ((Current_Color & 0x00ffffff) == 0)
                                {
                                    Setting_Obj.From_Color = 0;
                                }
                                else
                                {
                                    Setting_Obj.From_Color = P_Color.Color_rgbValue;
                                }
                                Setting_Obj.To_Color = Dark_Color;
                                if (P_Color.Speed < 3)
                                {
                                    Setting_Obj.Steps = 50;
                                }
                                else if (P_Color.Speed < 7)
                                {
                                    Setting_Obj.Steps = 25;
                                }
                                else
                                {
                                    Setting_Obj.Steps = 10;
                                }
                                // Speed selects the timing row; a speed beyond the table's rows
                                // throws, and the exception is logged by the catch below.
                                Setting_Obj.wtBase0 = Ani_Time_Table_Class.PluseTiming[P_Color.Speed,0];
                                Setting_Obj.wtBase1 = Ani_Time_Table_Class.PluseTiming[P_Color.Speed, 1];
                                LogFile.wrLog(string.Format("[msg_945]: Pulse Mode, wtBase= {0}, wtBase1= {1}", Setting_Obj.wtBase0, Setting_Obj.wtBase1));
                                Ani_Obj.Start_Ani(Setting_Obj);
                                break;

                            // The picker is disabled and the preview starts at mColors[0]. Steps
                            // follow speed: 0 gives 1, 2 gives 2, 4 gives 3, 6 gives 5, any other
                            // value gives 6.
                            case SP_Mode.Color_Cycle:
                                Set_Pattern_ArgsStstus(Visibility.Collapsed, false, true, true);
                                P_Color.BG_Brush.Color = Int_To_MColor(mColors[0]);
                                Setting_Obj.Mode = P_Color.Pattern_Type;
                                Setting_Obj.From_Color = P_Color.Color_ArgbValue;
                                Setting_Obj.wtBase0 = Ani_Time_Table_Class.CycleTiming[P_Color.Speed];
                                LogFile.wrLog(string.Format("[msg_946]: ColorCycle Mode, wtBase= {0}", Setting_Obj.wtBase0));
                                switch (P_Color.Speed)
                                {
                                    case 0:
                                        Setting_Obj.Steps = 1;
                                        break;
                                    case 2:
                                        Setting_Obj.Steps = 2;
                                        break;
                                    case 4:
                                        Setting_Obj.Steps = 3;
                                        break;
                                    case 6:
                                        Setting_Obj.Steps = 5;
                                        break;
                                    default:
                                        Setting_Obj.Steps = 6;
                                        break;
                                }

                                Ani_Obj.Start_Ani(Setting_Obj);
                                break;

                            // Single flash: one step between the colour and Dark_Color, with three
                            // timing values taken from FlashTiming.
                            case SP_Mode.Flash:
                                Set_Pattern_ArgsStstus(Visibility.Collapsed, true, true, true);
                                P_Color.BG_Brush.Color = Int_To_MColor(Current_Color);
                                Setting_Obj.Mode = P_Color.Pattern_Type;
                                if ((Current_Color & 0x00ffffff) == 0)
                                {
                                    Setting_Obj.From_Color = 0;
                                }
                                else
                                {
                                    Setting_Obj.From_Color = P_Color.Color_ArgbValue;
                                }
                                Setting_Obj.To_Color = Dark_Color;
                                Setting_Obj.Steps = 1;
                                Setting_Obj.wtBase0 = Ani_Time_Table_Class.FlashTiming[P_Color.Speed, 0];
                                Setting_Obj.wtBase1 = Ani_Time_Table_Class.FlashTiming[P_Color.Speed, 1];
                                Setting_Obj.wtBase2 = Ani_Time_Table_Class.FlashTiming[P_Color.Speed, 2];
                                Ani_Obj.Start_Ani(Setting_Obj);
                                break;

                            // Double flash runs the animation in Flash mode with Steps 2 and the
                            // DFlashTiming table.
                            case SP_Mode.Multi_Flash:
                                Set_Pattern_ArgsStstus(Visibility.Collapsed, true, true, true);
                                P_Color.BG_Brush.Color = Int_To_MColor(Current_Color);
                                Setting_Obj.Mode = (int)SP_Mode.Flash;
                                if ((Current_Color & 0x00ffffff) == 0)
                                {
                                    Setting_Obj.From_Color = 0;
                                }
                                else
                                {
                                    Setting_Obj.From_Color = P_Color.Color_ArgbValue;
                                }
                                Setting_Obj.To_Color = Dark_Color;
                                Setting_Obj.Steps = 2;
                                Setting_Obj.wtBase0 = Ani_Time_Table_Class.DFlashTiming[P_Color.Speed, 0];
                                Setting_Obj.wtBase1 = Ani_Time_Table_Class.DFlashTiming[P_Color.Speed, 1];
                                Setting_Obj.wtBase2 = Ani_Time_Table_Class.DFlashTiming[P_Color.Speed, 2];
                                Ani_Obj.Start_Ani(Setting_Obj);
                                break;

                            // No animation is started here; the rainbow command goes out on a
                            // background task so the device writes do not run on the UI thread
                            // while the lock is held.
                            case SP_Mode.Spectrum:
                                Set_Pattern_ArgsStstus(Visibility.Visible, false, false, false);
                                Task.Factory.StartNew(() =>
                                {
                                    SetAllRainbow();
                                });
                                break;

                            // An unknown pattern type stops the animation and returns before the
                            // save step.
                            default:
                                Ani_Obj.Stop_Ani();
                                return;
                        }
                        // Reached only after a known pattern was set up, so an unknown type is
                        // never written to rgbcfg.xml.
                        if (bSaveSetting == true)
                        {
                            SaveSyncSettingToXml();
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogFile.wrLog("[ex684]: Start_Pattern(), " + ex.Message);
                }
            });
        }

        /// <summary>
        /// Shared by the brightness and speed sliders; Uid chooses which field gets the doubled
        /// value, e.g. slider 3 stores 6. A Uid that is not a number still falls through to the
        /// restart.
        /// </summary>
        private void B_Args_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            int brightness = (int)e.NewValue * 2;
            int flag = -1;
            if (int.TryParse(((Pattern_Args)sender).Uid, out flag))
            {
                switch ((PatternTypeOperator)flag)
                {
                    case PatternTypeOperator.Brightness:
                        P_Color.Brighiness = brightness;
                        break;
                    case PatternTypeOperator.Speed:
                        P_Color.Speed = brightness;
                        break;
                    default:
                        return;
                }
            }

            Start_Pattern(true);
        }
        #endregion Event Handlers

        /// <summary>
        /// Switches to zh-CN, which already rebuilds the buttons, builds them once more and selects
        /// the CPUTemperature pattern type.
        /// </summary>
        private void But_Click(object sender, RoutedEventArgs e)
        {
            UICulture("zh-CN");
            Create_Sync_Pattern_But();
            Pattern_Obj.Set_But_Selected((int)PatternType.CPUTemperature);
        }

        /// <summary>
        /// For an all-white keyboard the white-only picker replaces the colour picker, the colour
        /// becomes opaque white and a four-button list is shown. Otherwise the normal picker and
        /// the seven buttons return, and Current_Color keeps its last value.
        /// </summary>
        public void ModifyUI(bool isAllWhiteKb)
        {
            if (isAllWhiteKb)
            {
                Color_Area_Control.Visibility = Visibility.Collapsed;
                Color_Area_Control_AllWhite.Visibility = Visibility.Visible;
                Current_Color = 0xFFFFFFFF;
                P_Color.BG_Brush.Color = Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF);
                Create_Sync_Pattern_But_AllWhite();
            }
            else
            {
                Color_Area_Control.Visibility = Visibility.Visible;
                Color_Area_Control_AllWhite.Visibility = Visibility.Collapsed;
                Create_Sync_Pattern_But();
            }
        }

        /// <summary>
        /// Builds four buttons with names looked up through Lang_Lib; unlike
        /// Create_Sync_Pattern_But it does not reselect the current pattern afterwards.
        /// </summary>
        private void Create_Sync_Pattern_But_AllWhite()
        {
            if (Sync_But == null)
            {
                Sync_But = new ObservableCollection<Pattern_But_Usercontrol.Pattern_Info>();
            }
            else
            {
                Sync_But.Clear();
            }
            
            Pattern_Info pi = new Pattern_Info();
            pi.PatternType = (int)IXTELIO_RGB_Sync_Ani.RGBAni.SP_Mode.Still;
            pi.PatternName = Lang_Lib.Get_Lang("STILL");
            Sync_But.Add(pi);

            pi = new Pattern_Info();
            pi.PatternType = (int)IXTELIO_RGB_Sync_Ani.RGBAni.SP_Mode.Pulse;
            pi.PatternName = Lang_Lib.Get_Lang("PULSE");
            Sync_But.Add(pi);

            pi = new Pattern_Info();
            pi.PatternType = (int)IXTELIO_RGB_Sync_Ani.RGBAni.SP_Mode.Flash;
            pi.PatternName = Lang_Lib.Get_Lang("FLASH");
            Sync_But.Add(pi);

            pi = new Pattern_Info();
            pi.PatternType = (int)IXTELIO_RGB_Sync_Ani.RGBAni.SP_Mode.Multi_Flash;
            pi.PatternName = Lang_Lib.Get_Lang("DFLASH");
            Sync_But.Add(pi);

            Pattern_Obj.Pattern_List_Property = Sync_But;
        }
    }
}
