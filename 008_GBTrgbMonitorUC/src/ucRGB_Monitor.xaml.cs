/*
 * Drives the RGB lighting of one or more monitors from a WPF control, where each monitor has a
 * Seltevia zone (zone_0) and a wing zone (zone_1). Initial() asks the capability object for
 * monitor state. lstMoniInfo[mIndex] holds the values the user edits, and UI handlers change them
 * and call SetLedEffect(), which sends them to the device and saves them to the selected profile.
 * Host calls through the interface choose the monitor, switch culture, handle power and close
 * messages, and hand control to external RGB sync devices. The profile combobox loads, imports,
 * exports and edits stored profiles that map back onto the same two zones.
 */
using RgbCommon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Norrano.IC.Profile;

namespace GBT_rgbMonitor_UC
{
    public partial class ucRGB_Monitor : UserControl, GBT_Comm_Fun.IGBT_Usercontrol_Interface
    {
        /// <summary>
        /// Index into lstMoniInfo of the monitor being edited. SyncUI sets it from Device_ID, which
        /// GetMoniInfos numbers 0..n-1 in list order. The power and close handlers step it across
        /// every monitor and then restore it.
        /// </summary>
        public int mIndex { get; set; }
        /// <summary>
        /// Registered as a dependency property holding the current profile rows. The default value
        /// is one List instance created at registration, so every control that has never set
        /// Configuration shares that same list.
        /// </summary>
        public static readonly DependencyProperty   ConfigurationProperty    =
            DependencyProperty.Register("Configuration", typeof(List<ProfileFormat>), typeof(ucRGB_Monitor), new PropertyMetadata(new List<ProfileFormat>(), OnConfigurationPropertyChanged));

        /// <summary>
        /// Private wrapper; each set replaces the whole stored list. Callers pass ToList() copies,
        /// so later edits to their local lists do not reach the stored value.
        /// </summary>
        private List<ProfileFormat> Configuration
        {
            get => (List<ProfileFormat>)GetValue(ConfigurationProperty);
            set => SetValue(ConfigurationProperty, value);
        }

        private ICFileInfoIndex ProfileGroupSelection
        {
            get
            {
                // Returns null when nothing is selected (SelectedIndex -1). Otherwise it relies on
                // SelectedIndex lining up with the Configurations collection, so index 2 returns
                // Configurations[2].
                int indexOfSelected = ucProfCombobox.SelectedIndex;
                if (indexOfSelected<0) return null;
                return ucProfCombobox.Configurations[indexOfSelected];
            }
        }
        //--------------------------
        // Globals
        //--------------------------
        enum LightArea { Seltevia = 0x01, Wing = 0x02, Both = (Seltevia | Wing) };
        /// <summary>
        /// Zone that the pattern, colour and slider handlers write to. LightArea is used as bit
        /// flags: Both is 3, so a test such as (area &amp; Seltevia) == Seltevia passes for both
        /// Seltevia and Both.
        /// </summary>
        private LightArea select_area = LightArea.Seltevia;
        /// <summary>
        /// Cached ledMode of zone_0 and zone_1, refreshed by UpdateUI and the pattern handler.
        /// UserControl_Loaded and the profile handlers read wing_zone_patt to choose between Wing
        /// and Both.
        /// </summary>
        private int seltevia_zone_patt = 0, wing_zone_patt = 0;
        /// <summary>
        /// Win32 power broadcast message and its suspend and automatic-resume event codes, compared
        /// against the message and wParam passed to Message_handler.
        /// </summary>
        private const int WM_POWERBROADCAST = 0x0218;
        private const int PBT_APMRESUMEAUTOMATIC = 0x12, PBT_APMSUSPEND = 0x04;

        /// <summary>
        /// Folder of the executing assembly, built in the constructor and used to place the log
        /// file.
        /// </summary>
        String CurrentPath = "";
        /// <summary>
        /// bSupport mirrors rgbMon.IsSupport() from the last Initial(). bTriggerBySetSelectedIndex
        /// marks a combobox selection set from code, so that SelectionChanged ignores it once.
        /// bLedEffectLoaded tells the next UserControl_Loaded to skip its send.
        /// </summary>
        bool bSupport = false, bTriggerBySetSelectedIndex = false, bLedEffectLoaded = false;
        /// <summary>
        /// Name of the area image on which the left button went down; a release counts as a click
        /// only on that same image.
        /// </summary>
        private string imgBtn_down = "img_seltevia";
        /// <summary>
        /// Culture chosen by UICulture. Any value other than en-US makes ApplyMultiLanguageResource
        /// load a string dictionary.
        /// </summary>
        String sCultureName = "en-US";
        /// <summary>
        /// Backing collection for the pattern buttons; LoadPatternBtn clears and refills this same
        /// instance.
        /// </summary>
        ObservableCollection<Pattern_But_Usercontrol.Pattern_Info> lstPattBtn = new ObservableCollection<Pattern_But_Usercontrol.Pattern_Info>();
        /// <summary>
        /// Monitor state parsed from the device's moninfos reply. lstMoniInfo[mIndex] is the
        /// working copy that every handler edits.
        /// </summary>
        List<RgbCommon.MontInfo> lstMoniInfo = new List<MontInfo>();
        /// <summary>
        /// One capability descriptor per monitor, rebuilt by GetMoniInfos and handed out as a copy
        /// through lstEventArgs.
        /// </summary>
        List<GBT_Comm_Fun.Device_Capability_Desp> lstDCD = new List<GBT_Comm_Fun.Device_Capability_Desp>();
        /// <summary>
        /// Capability object that carries every command. Initial() replaces it with a new instance
        /// each time it runs.
        /// </summary>
        MONT_RGB_Capability.MONT_RGB_Cap rgbMon;
        /// <summary>
        /// IDs of external RGB controllers that accept a synchronised colour. While it holds any
        /// ID, SyncRGB forwards colours to them, and the resume path replays the kept colour
        /// instead of this control's own effect.
        /// </summary>
        List<int> lstSycnDevs = new List<int>();
        /// <summary>
        /// Two entries rebuilt from lstMoniInfo[mIndex] by GetCurrLedParam; this is the list
        /// SetLedEffect() sends and UpdateProfile saves.
        /// </summary>
        List<LEDParam> lstLedParam = new List<LEDParam>();
        List<LEDParam> lstLedParamStandbyUsed = new List<LEDParam>();
        //
        bool bResumeByStandy = false;
        /// <summary>
        /// Last colour SyncRGB received while bResumeByStandy was set. The resume task sends it
        /// again once the device answers and then resets it to 0, so 0 means there is nothing to
        /// replay.
        /// </summary>
        UInt32 keepiColor = 0;

        /// <summary>
        /// Field initialisers, m_profileManager among them, run before this constructor body, so
        /// the profile manager is ready for the profile calls below.
        /// </summary>
        public ucRGB_Monitor()
        {
            //
            // initial profileManager
            List<ICFileInfoIndex> lstConfigs = new List<ICFileInfoIndex>();
            List<ProfileFormat> pUserConfiguration = null;
            //
            InitializeComponent();
            LogFile.wrLog("[msg_000]: ucRGB_Monitor() is called.");
            //
            Assembly asm = Assembly.GetExecutingAssembly();
            // Location is the full path of the assembly file. Cutting it at the last separator
            // leaves its folder, so C:\App\x.dll becomes C:\App and the log goes to
            // C:\App\GBT_rgbMonitor_UC_Log.txt.
            CurrentPath = asm.Location;
            int nPos = CurrentPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            CurrentPath = CurrentPath.Substring(0, nPos);
            LogFile.m_logfile = CurrentPath + "\\GBT_rgbMonitor_UC_Log.txt";
            //
            mIndex = 0;
            // Initial() fills lstMoniInfo from the device, and GetMoniInfos() turns that list into
            // descriptors. Both must run before the count check below.
            Initial();
            GetMoniInfos();

            // With no monitor found, the area images are dimmed and no profile work is done.
            if (lstMoniInfo.Count > 0)
            {
                // mIndex is 0 here. UpdateUI draws that monitor, and GetCurrLedParam copies its
                // two zones into lstLedParam, which GenerateProfile needs.
                UpdateUI();
                GetCurrLedParam();
                //
                //// Load profile setting
                RetrieveProfileIndexTable(ref lstConfigs);
                // When no profile is stored, the live LED state becomes profile 1. The index table
                // is then read again so the combobox gets the new entry.
                if(lstConfigs.Count == 0)
                {
                    //// Generate profile
                    GenerateProfile(out pUserConfiguration);
                    Configuration = pUserConfiguration.ToList<ProfileFormat>();
                    //// Retrieve Profile index table again
                    RetrieveProfileIndexTable(ref lstConfigs);
                }
                else
                {
                    // With stored profiles, the entry flagged as selected is loaded into
                    // Configuration only; lstMoniInfo keeps the values read from the device. If no
                    // entry is flagged, Configuration keeps its prior value.
                    int index = ICFileInfoIndex.IndexOfSelection(lstConfigs);
                    if(index >= 0)
                    {
                        ICFileInfoIndex pFileIndexItem = lstConfigs[index];
                        RetrieveProfileConfig(pFileIndexItem, out pUserConfiguration);
                        Configuration = pUserConfiguration.ToList<ProfileFormat>();
                    }
                }
                //// Refresh UI for Profile
                RefreshProfileInfos(lstConfigs);
                //
                bLedEffectLoaded = true;
            }
            else
            {
                EnableAreaImageBtn(false);
            }
        }

        /// <summary>
        /// Profile store for this control type, used by every retrieve, update, copy and remove
        /// helper below.
        /// </summary>
        ICFunctionPreference<ProfileFormat> m_profileManager = new ICFunctionPreference<ProfileFormat>(ICAPPTypes.UC_RGB_Monitor);

        //============================
        // functions
        //============================
        public event GBT_Comm_Fun.GBT_Capability_Event_delegate UI_Event;
        /// <summary>
        /// Both accessors are empty, so handlers added here are dropped and never invoked.
        /// </summary>
        public event GBT_Comm_Fun.GBT_Capability_Event_delegate device_Plug_Event
        {
            add { }
            remove { }
        }
        //
        public List<GBT_Comm_Fun.Device_Capability_Desp> lstEventArgs
        {
            // Returns a copy, so callers cannot change lstDCD through it. The setter replaces the
            // list reference.
            get { return lstDCD.ToList(); }
            set { lstDCD = value; }
        }
        //
        public void SyncUI(GBT_Comm_Fun.UI_Ini_Device_Args_Class DevInfo)
        {
            //// Check FunctionPage key, make sure to call RGB Monitor.
            //// Get current device IDX
            if (DevInfo.FunctionPage == GBT_Comm_Fun.Capability_Keys.MONITOR_RGB)
            {
                // Device_ID is the index GetMoniInfos gave the monitor, so it selects the matching
                // lstMoniInfo entry. An ID past the end of the list makes GetMonitorName throw.
                mIndex = DevInfo.Device_ID;

                txblk_ModName.Text = GetMonitorName(mIndex, lstMoniInfo);
                //
                LoadRgbSetting(LightArea.Both);
            }
        }

        /// <summary>
        /// Rebuilds the list of sync targets from scratch on every call, so a device that no longer
        /// reports SupportSyncRGB drops out.
        /// </summary>
        public void SyncDevice(List<GBT_Comm_Fun.Device_Sync_Info> lsDevInfo)
        {
            if (lstSycnDevs.Count > 0)
            {
                lstSycnDevs.Clear();
            }

            foreach (var it in lsDevInfo)
            {
                if (it.Device_Category_ID == GBT_Comm_Fun.Category_ID_Enum.CATEGORY_RGB_CONTROLLER)
                {
                    // Only RGB controllers with the SupportSyncRGB bit set are kept; other
                    // categories and flags are ignored.
                    if (((int)it.Support_Flag & (int)GBT_Comm_Fun.Support_Flag_Enum.SupportSyncRGB) != 0)
                    {
                        lstSycnDevs.Add(it.Device_ID);
                    }
                }
            }
            //// While synchronizing RGB function mode is off, set LED effect.
            if (lstSycnDevs.Count == 0)
            {
                // With no sync target left, this control's own effect is sent again. The flag then
                // makes the next UserControl_Loaded skip its own send.
                SetLedEffect();
                bLedEffectLoaded = true;
            }
        }

        /// <summary>
        /// Forwards one colour to every ID in lstSycnDevs with a single command. With an empty list
        /// it returns before anything is sent.
        /// </summary>
        public void SyncRGB(uint uiColor)
        {
            var rgb_cmd = new RGB_Command();
            GBT_Comm_Fun.Device_Capability_Desp re;
            var sDevID = "";
            if (lstSycnDevs.Count == 0)
                return;

            // The top byte carries the function bits described below, so 0x00FF8000 gives 0 and
            // 0x01FF8000 gives 1.
            var _anyLEDEff_Fun_ON = (byte)((uiColor >> 24) & 0xFF);
            // Builds the device list as 'id-' pairs with a trailing dash; IDs 0 and 2 give "0-2-".
            foreach (var id in lstSycnDevs)
            {
                sDevID += id.ToString();
                sDevID += "-";
            }

            //// AnyLED uColor = { Fun_bits + LC }
            ////      Fun_bits = { 8'Blink + 8'BD + 8'Zone +8'rainbow }
            ////      LC = { 8'R + 8'G + 8'B }
            if (_anyLEDEff_Fun_ON == 0)
            {
                // For a plain colour the parameter is the hex colour followed by the device list;
                // 0x00FF8000 with IDs 0 and 2 gives "FF8000,0-2-".
                rgb_cmd.szCmd = "sync_dev";
                rgb_cmd.szParam = uiColor.ToString("X") + "," + sDevID;
                LogFile.wrLog("[ex998]: SyncRGB " + uiColor.ToString("X") + "," + sDevID);
            }
            else
            {
                // When any function bit is set, the colour itself is not sent; only the fixed
                // value 46 and the device list go out.
                rgb_cmd.szCmd = "sync_dev_ext";
                rgb_cmd.szParam = 46.ToString() + "," + sDevID;
                LogFile.wrLog("[ex999]: " + uiColor.ToString("X") + "," + sDevID);
            }

            // A failed send is logged and swallowed, so the keep-colour step below still runs.
            try
            {
                string s = GBT_Comm_Fun.Json_Fun.Get_Json_String(rgb_cmd, typeof(RGB_Command));
                rgbMon.Get_SetCapability(s, out re);
            }
            catch (Exception ex)
            {
                LogFile.wrLog("[ex589]: " + ex.Message);
            }

            // After a resume the last colour is stored so the resume task can replay it once the
            // device is ready. That task clears bResumeByStandy only when sync devices exist.
            if (bResumeByStandy)
            {
                keepiColor = uiColor;
                LogFile.wrLog("[msg_590]: Keep uiColor value when system is power back from standby.\n");
            }
        }

        /// <summary>
        /// Claims a plugged device when its lower-cased path contains the vendor/product pair
        /// below, then reads the monitors again. A matching path returns true even when no monitor
        /// is found; devInfo then stays at its defaults.
        /// </summary>
        public bool CheckUSBDeviceOwner(out GBT_Comm_Fun.Device_Capability_Desp devInfo, String devpath)
        {
            LogFile.wrLog("[msg_945]: CheckUSBDeviceOwner() is called.");
            devInfo = new GBT_Comm_Fun.Device_Capability_Desp();

            // Lower-cased first, so the match below does not depend on the case the caller used.
            devpath = devpath.ToLower();
            LogFile.wrLog("[msg_946]: devpath = " + devpath);

            if (devpath.IndexOf("vid_048d&pid_8295") != -1)
            {
                Initial();
                GetMoniInfos();

                if (lstMoniInfo.Count == 0)
                {
                    EnableAreaImageBtn(false);
                }
                else
                {
                    // The descriptor reports only the first monitor's name, however many monitors
                    // there are.
                    devInfo.Device_Category_ID = (int)GBT_Comm_Fun.Category_ID_Enum.CATEGORY_RGB_CONTROLLER;
                    devInfo.Device_Desp_Name = lstMoniInfo[0].szDeviceName;
                    devInfo.Device_ID = devInfo.Device_ID;

                    devInfo.Support_Flag = (uint)GBT_Comm_Fun.Support_Flag_Enum.SupportSyncRGB;
                    devInfo.Ext_Desp = new Dictionary<string, string>();
                    EnableAreaImageBtn(true);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Regional variants collapse to one supported resource culture: de-AT and de-CH both load
        /// the de-DE strings, and zh-HK loads zh-TW. Unlisted cultures fall back to en-US.
        /// </summary>
        public void UICulture(String CurrentUICulture)
        {
            Pattern_Obj.Set_Lang(CurrentUICulture);

            switch (CurrentUICulture)
            {
                //// Need to check the GUI culture name.
                //// German
                case "de-AT":
                case "de-BE":
                case "de-DE":
                case "de-IT":
                case "de-LI":
                case "de-LU":
                case "de-CH":
                    // The chained assignment gives the combobox locale and sCultureName the same
                    // value.
                    ucProfCombobox.LocaleName = sCultureName = "de-DE";
                    break;
                case "es-ES":
                    ucProfCombobox.LocaleName = sCultureName = "es-ES";
                    break;
                case "ja-JP":
                    ucProfCombobox.LocaleName = sCultureName = "ja-JP";
                    break;
                case "ko-KR":
                    ucProfCombobox.LocaleName = sCultureName = "ko-KR";
                    break;
                case "ru-RU":
                    ucProfCombobox.LocaleName = sCultureName = "ru-RU";
                    break;
                case "fr-FR":
                    ucProfCombobox.LocaleName = sCultureName = "fr-FR";
                    break;
                case "zh-HK":
                case "zh-MO":
                case "zh-SG":
                case "zh-TW":
                case "zh-CHT":
                    ucProfCombobox.LocaleName = sCultureName = "zh-TW";
                    break;
                case "zh-CN":
                    ucProfCombobox.LocaleName = sCultureName = "zh-CN";
                    break;
                default:
                    // Only sCultureName changes here; the combobox keeps whatever locale it
                    // already had.
                    sCultureName = "en-US";
                    break;
            }
            // Must come after the switch, because it reads sCultureName.
            ApplyMultiLanguageResource();
        }

        /// <summary>
        /// Handles window messages passed on by the host. Suspend turns every monitor's LEDs off.
        /// Resume waits for the device and then restores the effect or the sync colour. SC_CLOSE
        /// rewrites certain modes before exit.
        /// </summary>
        public void Message_handler(int message, IntPtr wParam, IntPtr lParam)
        {
            if (message == WM_POWERBROADCAST)
            {
                // For WM_POWERBROADCAST the event code is in wParam.
                Int32 nParam = wParam.ToInt32();
                switch (nParam)
                {
                    case PBT_APMSUSPEND:
                        {
                            LogFile.wrLog("[msg_900]: Enter Suspend\n");
                            // mIndex serves as the loop index because GetCurrLedParam reads
                            // lstMoniInfo[mIndex]; the saved value is restored after the loop.
                            var _mIndex = mIndex;

                            for (var i = 0; i < lstMoniInfo.Count; i++)
                            {
                                mIndex = i;
                                GetCurrLedParam();
                                // lstLedParam holds new LEDParam objects with copied values.
                                // Setting OFF here therefore changes only what is sent;
                                // lstMoniInfo keeps the real state for the resume path.
                                foreach (var lit in lstLedParam)
                                {
                                    lit.ledMode = (int)RgbCommon.PatternType.OFF;
                                    lit.ledColor0 = -1;
                                }
                                // This overload does not call UpdateProfile, so the OFF state is
                                // not saved to the selected profile.
                                SetLedEffect(lstLedParam);
                            }
                            mIndex = _mIndex;
                        }
                        break;
                    case PBT_APMRESUMEAUTOMATIC:
                        {
                            // The resume work runs later on the dispatcher, so the message handler
                            // returns at once. Meanwhile bResumeByStandy makes SyncRGB keep each
                            // incoming colour.
                            int nCnt = 0;
                            bResumeByStandy = true;
                            LogFile.wrLog("[msg_910]: Resume from Suspend\n");
                            // Recover to SetLedEffect() from low power.

                            this.Dispatcher.BeginInvoke(new Action(async () => {

                                // Wait the resume process
                                do
                                {
                                    // Each pass of Initial() rebuilds rgbMon and lstMoniInfo. The
                                    // loop stops once bSupport is true, or after 100 passes, about
                                    // 100 seconds with the 1000 ms delay. The await frees the UI
                                    // thread between passes.
                                    Initial();
                                    await System.Threading.Tasks.Task.Delay(1000);
                                } while (!bSupport && ++nCnt < 100);

                                // Without sync devices, the state just re-read by Initial() is
                                // sent back to the device and saved to the profile. With sync
                                // devices, the kept colour is replayed instead.
                                if (lstSycnDevs.Count == 0)
                                {
                                    LogFile.wrLog("[msg_911]: Call SetLedEffect()\n");
                                    SetLedEffect();
                                }
                                else
                                {
                                    bResumeByStandy = false;
                                    // keepiColor 0 means no colour arrived since the resume, so
                                    // nothing is replayed.
                                    if (keepiColor != 0)
                                    {
                                        SyncRGB(keepiColor);
                                        keepiColor = 0;
                                        LogFile.wrLog("[msg_912]: Restore keepiColor to syncRGB()\n");
                                    }
                                }
                            }));
                        }
                        break;
                }
            }
            else if (message == 0xf060)
                {
                    //// SC_CLOSE.
                    LogFile.wrLog("[msg_912]: Recivied SC_CLOSE on Message_handler()\n");
                    // Trun off all leds while exit.
                    if (lstSycnDevs.Count != 0)
                    {
                        // Emptying the sync list makes any later SyncRGB call return without
                        // sending.
                        lstSycnDevs.Clear();
                    }

                    // Same save, loop and restore of mIndex as the suspend path, so each monitor's
                    // own values are read.
                    var _mIndex = mIndex;
                    for (var i = 0; i < lstMoniInfo.Count; i++)
                    {
                        mIndex = i;
                        GetCurrLedParam();
                        foreach (var lit in lstLedParam)
                        {
                            //// Check if firmware pattern, change it to the cycling pattern.
                            if (17 < lit.ledMode && lit.ledMode < 25)
                                lit.ledMode = (int)RgbCommon.PatternType.Cycling;
                        }
                        // Only modes 18 to 24 become Cycling; every other mode is sent unchanged.
                        // The overload used here does not update the profile.
                        SetLedEffect(lstLedParam);
                    }
                    mIndex = _mIndex;
                }
        }

        /// <summary>
        /// Returns null: this control provides no separate settings page.
        /// </summary>
        public System.Windows.Controls.Page Get_Setting_Page()
        {
            return null;
        }

        /// <summary>
        /// Maps the device-name code of lstInfo[index] to a display name; unknown codes keep the
        /// default. A null list returns the default, but an index outside a non-null list throws,
        /// and Initial() catches and logs that exception.
        /// </summary>
        private String GetMonitorName(int index, List<MontInfo> lstInfo)
        {
            String szMonInfo = "SELTEVIA Monitor";

            if (lstInfo != null)
            {
                MontInfo it = lstInfo[index];
                switch (it.szDeviceName)
                {
                    case "gbt1234":
                    case "gbt2700": //27"
                    case "gbt2701":
                        szMonInfo = "AD27QD";
                        break;
                    case "gbt2702": //27"
                    case "gbt2703":
                        szMonInfo = "CV27F";
                        break;
                    case "gbt2704":  //27"
                    case "gbt2705":
                        szMonInfo = "CV27Q";
                        break;
                    case "gbt2706":
                    case "gbt270d":  //27"
                        szMonInfo = "FI27Q";
                        break;
                    case "gbt2707":  //27"
                        szMonInfo = "FI27Q-P";
                        break;
                    case "gbt270e":  //27"
                        szMonInfo = "FI27Q-X";
                        break;
                    case "gbt2400":  //24"
                        szMonInfo = "KD25F";
                        break;
                    case "gbt2401":  //24"
                        szMonInfo = "FI25F";
                        break;
                    case "gbt3201":  //32"
                        szMonInfo = "FI32Q";
                        break;
                    case "gbt3202":  //32"
                        szMonInfo = "FI32U";
                        break;
                    case "gbt3207":  //32"
                        szMonInfo = "FI32Q X";
                        break;
                    default:
                        break;
                }
            }

            return szMonInfo;
        }

        //============================
        // UI Event handler
        //============================
        #region
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // When the wing runs one of the three whole-monitor modes the view opens on Both,
            // otherwise on Wing. SelectArea then loads the buttons and control values for that
            // area.
            PatternType wing = (PatternType)wing_zone_patt;

            switch (wing)
            {
                case PatternType.ModRedEffect:
                case PatternType.ModBlueEffect:
                case PatternType.ModPowerEffect:
                    SelectArea(LightArea.Both);
                    break;
                default:
                    SelectArea(LightArea.Wing);
                    break;
            }

            // One-shot flag set by the constructor and by SyncDevice. The first load that sees it
            // clears it and skips the send; later loads reach SetLedEffect().
            if (bLedEffectLoaded)
            {
                bLedEffectLoaded = false;
                return;
            }

            // Sending here also saves the current values into the selected profile.
            SetLedEffect();
            
        }
        #endregion


        //---------------------------
        // Functions
        //---------------------------
        private void Initial()
        {
            ////
            if (lstMoniInfo.Count > 0)
                lstMoniInfo.Clear();
            ////

            GBT_Comm_Fun.Device_Capability_Desp ret = new GBT_Comm_Fun.Device_Capability_Desp();
            // A new capability object is created on each call, so no state from an earlier
            // instance is reused. The resume loop depends on this to retry detection.
            rgbMon = new MONT_RGB_Capability.MONT_RGB_Cap();
            bSupport = rgbMon.IsSupport();
            _ = rgbMon.Support_Flag;
            // The init command is serialised to JSON, like every other command sent through
            // Get_SetCapability.
            RGB_Command cmd = new RGB_Command() { szCmd = "init", szParam = "0" };

            try
            {
                string sCmd = GBT_Comm_Fun.Json_Fun.Get_Json_String(cmd, typeof(RGB_Command));

                if (bSupport)
                {
                    LogFile.wrLog("[msg_81]: Initial(), bSupport = true");
                    var szInfo = "";

                    // The reply's Ext_Desp is expected to hold a moninfos JSON array. If the key
                    // is missing, lstMoniInfo stays empty after the Clear above.
                    rgbMon.Get_SetCapability(sCmd, out ret);
                    if (ret.Ext_Desp.TryGetValue("moninfos", out szInfo))
                    {
                        lstMoniInfo = (List<RgbCommon.MontInfo>)(GBT_Comm_Fun.Json_Fun.From_Json_String(szInfo, typeof(List<RgbCommon.MontInfo>)));
                    }
                    // mIndex must fall inside the freshly read list; any exception from the lookup
                    // is logged by the catch below.
                    txblk_ModName.Text = GetMonitorName(mIndex, lstMoniInfo);
                }
                else
                {
                    LogFile.wrLog("[msg_82]: Initial(), bSupport = false");
                }
            }
            catch (Exception ex)
            {
                LogFile.wrLog("[ex522]: " + ex.Message);
            }
        }
        /// <summary>
        /// Builds one RGB-controller descriptor per monitor, numbered 0, 1, 2 in list order. Those
        /// IDs come back through SyncUI as mIndex.
        /// </summary>
        private void GetMoniInfos()
        {
            int nDevId = 0;

            LogFile.wrLog("[msg_751]: GetMoniInfos() is called. lstMoniInfo.Count = " + lstMoniInfo.Count.ToString());

            if (lstDCD.Count > 0)
            {
                lstDCD.Clear();
            }

            foreach (var it in lstMoniInfo)
            {
                GBT_Comm_Fun.Device_Capability_Desp tmp = new GBT_Comm_Fun.Device_Capability_Desp();
                tmp.Device_Category_ID = (int)GBT_Comm_Fun.Category_ID_Enum.CATEGORY_RGB_CONTROLLER;
                tmp.Device_Desp_Name = it.szDeviceName;
                LogFile.wrLog("[msg_752]: Device_Desp_Name = " + it.szDeviceName);

                tmp.Device_ID = nDevId++;
                // Every monitor is advertised as SupportSyncRGB, with an empty Ext_Desp.
                tmp.Support_Flag = (UInt32)GBT_Comm_Fun.Support_Flag_Enum.SupportSyncRGB;
                tmp.Ext_Desp = new Dictionary<string, string>();

                lstDCD.Add(tmp);
            }
        }

        //////The following is the work for multi-language resource files
        private void ApplyMultiLanguageResource()
        {
            /// Support zh-CN/en-US/ja-JP/ko-KR/es-ES/fr-FR/de-DE/ru-RU by default
            /// Resource files are in the folder 'Languages'
            string filepaths = string.Empty;

            //// Default culture name was set to "en-US"; it drops another culture's dictionaries.
            if (sCultureName == "en-US")
            {
                // Switching back to en-US removes all merged dictionaries, so lookups no longer
                // find the translated strings.
                this.Resources.MergedDictionaries.Clear();
                return;
            }
            try
            {
                var Dict = new ResourceDictionary();
                // Builds the pack path to the culture's dictionary; ja-JP gives
                // /GBT_rgbMonitor_UC;component/Languages/StringResource.ja-JP.xaml. A missing file
                // throws, and the exception is logged.
                filepaths = "/GBT_rgbMonitor_UC;component/Languages/StringResource." + this.sCultureName + ".xaml";
                Dict.Source = new Uri(filepaths, UriKind.RelativeOrAbsolute);
                // Added without removing earlier dictionaries. WPF searches merged dictionaries
                // starting from the last one added, so the newest culture wins on shared keys.
                this.Resources.MergedDictionaries.Add(Dict);
            }
            catch (System.Exception ex)
            {
                LogFile.wrLog("[ex482]: ApplyMultiLanguageResource(), " + ex.Message);
            }
        }

        private void GetCurrLedParam()
        {
            // lstLedParam always holds exactly two entries after this: index 0 is zone_0 (Seltevia)
            // and index 1 is zone_1 (wing). Profiles and ProfToMoniInfo rely on that order.
            if (lstMoniInfo.Count == 0) return;

            // 2020/11/25. zone_0
            if (lstLedParam.Count > 0) lstLedParam.Clear();
            // Fresh objects with copied values are built on every call, so callers may change
            // lstLedParam without touching lstMoniInfo.
            LEDParam param_0 = new LEDParam();
            param_0.devIdx = lstMoniInfo[mIndex].zone_0.devIdx;
            param_0.ledMode = lstMoniInfo[mIndex].zone_0.ledMode;
            param_0.ledColor0 = lstMoniInfo[mIndex].zone_0.ledColor0;
            param_0.briLv = lstMoniInfo[mIndex].zone_0.briLv;
            param_0.spLv = lstMoniInfo[mIndex].zone_0.spLv;
            lstLedParam.Add(param_0);

            // 2020/11/25. zone_1
            LEDParam param_1 = new LEDParam();
            // zone_1's devIdx is taken from the monitor's iMIdx, not from zone_1.
            param_1.devIdx = lstMoniInfo[mIndex].iMIdx;
            param_1.ledMode = lstMoniInfo[mIndex].zone_1.ledMode;
            param_1.ledColor0 = lstMoniInfo[mIndex].zone_1.ledColor0;
            param_1.briLv = lstMoniInfo[mIndex].zone_1.briLv;
            param_1.spLv = lstMoniInfo[mIndex].zone_1.spLv;
            lstLedParam.Add(param_1);
        }
        /// <summary>
        /// Copies the first two profile rows onto zone_0 and zone_1 of the current monitor. devIdx
        /// is left alone, rows past the second are ignored, and a list with fewer than two rows
        /// changes nothing.
        /// </summary>
        private void ProfToMoniInfo(List<ProfileFormat> lstProf)
        {
            if (lstMoniInfo.Count == 0) return;
            //// allow loading partial items from users.
            if (lstProf.Count < 2) return;

            //// 2020/11/07. retrieve user setting, synchronize data to lstMoniInfo
            lstMoniInfo[mIndex].zone_0.ledMode = lstProf[0].ledMode;
            lstMoniInfo[mIndex].zone_0.ledColor0 = lstProf[0].ledColor0;
            lstMoniInfo[mIndex].zone_0.briLv = lstProf[0].briLv;
            lstMoniInfo[mIndex].zone_0.spLv = lstProf[0].spLv;
            //
            lstMoniInfo[mIndex].zone_1.ledMode = lstProf[1].ledMode;
            lstMoniInfo[mIndex].zone_1.ledColor0 = lstProf[1].ledColor0;
            lstMoniInfo[mIndex].zone_1.briLv = lstProf[1].briLv;
            lstMoniInfo[mIndex].zone_1.spLv = lstProf[1].spLv;
        }

        /// <summary>
        /// Enables all four controls together, or dims them together; disabled controls are drawn
        /// at half opacity.
        /// </summary>
        private void EnableControl(bool bEnable = true)
        {
            if (bEnable)
            {
                Pattern_Obj.IsEnabled = true; Pattern_Obj.Opacity = 1;
                ColorPickerObj.IsEnabled = true; ColorPickerObj.Opacity = 1;
                S_Args.IsEnabled = true; S_Args.Opacity = 1;
                B_Args.IsEnabled = true; B_Args.Opacity = 1;
            }
            else
            {
                Pattern_Obj.IsEnabled = false; Pattern_Obj.Opacity = 0.5;
                ColorPickerObj.IsEnabled = false; ColorPickerObj.Opacity = 0.5;
                S_Args.IsEnabled = false; S_Args.Opacity = 0.5;
                B_Args.IsEnabled = false; B_Args.Opacity = 0.5;
            }
        }

        /// <summary>
        /// The pattern list always stays enabled. The other controls follow bits: 0x1 speed, 0x2
        /// brightness, 0x4 colour. For example, 0x6 enables brightness and colour and dims speed,
        /// and 0 dims all three.
        /// </summary>
        private void EnableControl(int En_bit)
        {
            Pattern_Obj.IsEnabled = true; Pattern_Obj.Opacity = 1;

            S_Args.IsEnabled = ((En_bit & 0x1) == 0x1) ? true : false;
            S_Args.Opacity = S_Args.IsEnabled ? 1 : 0.5;
            B_Args.IsEnabled = ((En_bit & 0x2) == 0x2) ? true : false;
            B_Args.Opacity = B_Args.IsEnabled ? 1 : 0.5;
            ColorPickerObj.IsEnabled = ((En_bit & 0x4) == 0x4) ? true : false;
            ColorPickerObj.Opacity = ColorPickerObj.IsEnabled ? 1 : 0.5;
        }

        /// <summary>
        /// Changes opacity only. The images stay clickable; clicks are filtered by bSupport in the
        /// mouse handlers.
        /// </summary>
        private void EnableAreaImageBtn(bool bEnabled = true)
        {
            if(bEnabled)
            {
                img_left_wing.Opacity = img_right_wing.Opacity = img_seltevia.Opacity = 1;
            }
            else
            {
                img_left_wing.Opacity = img_right_wing.Opacity = img_seltevia.Opacity = 0.5;
            }
        }

        /// <summary>
        /// Fills the colour bar under the Seltevia image with either the rainbow brush from
        /// resources or a solid brush made from uColor.
        /// </summary>
        private void SetSelteviaAreaColor(uint uColor, bool bSetRainbowColor = false)
        {
            //// Set color bar below pattern button
            if (bSetRainbowColor)
                rect_seltevia.Fill = (FindResource("rainbow_brush") as LinearGradientBrush);
            else
            {
                var brush = new SolidColorBrush(Color_Setting_Usercontrol.Color_Fun.Int_To_Color(uColor));
                rect_seltevia.Fill = brush;
            }
        }

        /// <summary>
        /// Works like the Seltevia version, except that both wing bars receive the same brush.
        /// </summary>
        private void SetWingAreaColor(uint uColor, bool bSetRainbowColor = false)
        {
            //// Set color bar below pattern button
            if (bSetRainbowColor)
            {
                rect_right_wing.Fill = rect_left_wing.Fill = (FindResource("rainbow_brush") as LinearGradientBrush);
            }
            else
            {
                var brush = new SolidColorBrush(Color_Setting_Usercontrol.Color_Fun.Int_To_Color(uColor));
                rect_right_wing.Fill = rect_left_wing.Fill = brush;
            }
        }

        /// <summary>
        /// ar must be Seltevia or Wing; Both matches neither branch and changes no image. Both wings
        /// always share one image, and Rainbow and Cycling share the cycle image.
        /// </summary>
        private void ChangeImg(LightArea ar, PatternType p)
        {
            if (ar == LightArea.Seltevia)
            {
                switch (p)
                {
                    case PatternType.Steady:
                        {
                            img_seltevia.Source = new BitmapImage(new Uri("pack://application:,,,/GBT_rgbMonitor_UC;component/Images/click/button_STATIC.png"));
                        }
                        break;
                    case PatternType.Breath:
                        {
                            img_seltevia.Source = new BitmapImage(new Uri("pack://application:,,,/GBT_rgbMonitor_UC;component/Images/click/button_PULSE.png"));
                        }
                        break;
                    case PatternType.Flash:
                        {
                            img_seltevia.Source = new BitmapImage(new Uri("pack://application:,,,/GBT_rgbMonitor_UC;component/Images/click/button_FLASH.png"));
                        }
                        break;
                    case PatternType.DFlash:
                        {
                            img_seltevia.Source = new BitmapImage(new Uri("pack://application:,,,/GBT_rgbMonitor_UC;component/Images/click/button_DuoFlash.png"));
                        }
                        break;
                    case PatternType.Rainbow:
                    case PatternType.Cycling:
                        {
                            img_seltevia.Source = new BitmapImage(new Uri("pack://application:,,,/GBT_rgbMonitor_UC;component/Images/click/button_CYCLE.png"));
                        }
                        break;
                    case PatternType.OFF:
                        {
                            img_seltevia.Source = new BitmapImage(new Uri("pack://application:,,,/GBT_rgbMonitor_UC;component/Images/click/button_OFF.png"));
                        }
                        break;
                    // Unlisted patterns, such as the whole-monitor and digital modes, show the
                    // static image.
                    default:
                        {
                            img_seltevia.Source = new BitmapImage(new Uri("pack://application:,,,/GBT_rgbMonitor_UC;component/Images/click/button_STATIC.png"));
                        }
                        break;
                }
            }
            else if (ar == LightArea.Wing)
            {
                switch (p)
                {
                    case PatternType.Steady:
                        {
                            img_left_wing.Source = img_right_wing.Source = new BitmapImage(new Uri("pack://application:,,,/GBT_rgbMonitor_UC;component/Images/click/button_STATIC.png"));
                        }
                        break;
                    case PatternType.Breath:
                        {
                            img_left_wing.Source = img_right_wing.Source = new BitmapImage(new Uri("pack://application:,,,/GBT_rgbMonitor_UC;component/Images/click/button_PULSE.png"));
                        }
                        break;
                    case PatternType.Flash:
                        {
                            img_left_wing.Source = img_right_wing.Source = new BitmapImage(new Uri("pack://application:,,,/GBT_rgbMonitor_UC;component/Images/click/button_FLASH.png"));
                        }
                        break;
                    case PatternType.DFlash:
                        {
                            img_left_wing.Source = img_right_wing.Source = new BitmapImage(new Uri("pack://application:,,,/GBT_rgbMonitor_UC;component/Images/click/button_DuoFlash.png"));
                        }
                        break;
                    case PatternType.Rainbow:
                    case PatternType.Cycling:
                        {
                            img_left_wing.Source = img_right_wing.Source = new BitmapImage(new Uri("pack://application:,,,/GBT_rgbMonitor_UC;component/Images/click/button_CYCLE.png"));
                        }
                        break;
                    case PatternType.OFF:
                        {
                            img_left_wing.Source = img_right_wing.Source = new BitmapImage(new Uri("pack://application:,,,/GBT_rgbMonitor_UC;component/Images/click/button_OFF.png"));
                        }
                        break;
                    // The wing uses the same fallback: unlisted patterns show the static image on
                    // both wings.
                    default:
                        {
                            img_left_wing.Source = img_right_wing.Source = new BitmapImage(new Uri("pack://application:,,,/GBT_rgbMonitor_UC;component/Images/click/button_STATIC.png"));
                        }
                        break;
                }
            }

        }

        /// <summary>
        /// Button order is STATIC, PULSE, FLASH, DFLASH, CYCLE, MODE1 to MODE3, then the seven
        /// digital patterns for Wing only, then OFF. Seltevia and Both therefore get 9 buttons and
        /// Wing gets 16.
        /// </summary>
        private void LoadPatternBtn(LightArea _area = LightArea.Seltevia)
        {
            if (lstPattBtn.Count != 0)
                lstPattBtn.Clear();

            Pattern_But_Usercontrol.Pattern_Info pt = new Pattern_But_Usercontrol.Pattern_Info();

            pt.PatternType = (int)PatternType.Steady;
            pt.PatternName = "STATIC";
            lstPattBtn.Add(pt);

            pt = new Pattern_But_Usercontrol.Pattern_Info();
            pt.PatternType = (int)PatternType.Breath;
            pt.PatternName = "PULSE";
            lstPattBtn.Add(pt);

            pt = new Pattern_But_Usercontrol.Pattern_Info();
            pt.PatternType = (int)PatternType.Flash;
            pt.PatternName = "FLASH";
            lstPattBtn.Add(pt);

            pt = new Pattern_But_Usercontrol.Pattern_Info();
            pt.PatternType = (int)PatternType.DFlash;
            pt.PatternName = "DFLASH";
            lstPattBtn.Add(pt);

            pt = new Pattern_But_Usercontrol.Pattern_Info();
            pt.PatternType = (int)PatternType.Cycling;
            pt.PatternName = "CYCLE";
            lstPattBtn.Add(pt);

            pt = new Pattern_But_Usercontrol.Pattern_Info();
            pt.PatternType = (int)PatternType.ModRedEffect;
            pt.PatternName = "MODE1";
            lstPattBtn.Add(pt);

            pt = new Pattern_But_Usercontrol.Pattern_Info();
            pt.PatternType = (int)PatternType.ModBlueEffect;
            pt.PatternName = "MODE2";
            lstPattBtn.Add(pt);

            pt = new Pattern_But_Usercontrol.Pattern_Info();
            pt.PatternType = (int)PatternType.ModPowerEffect;
            pt.PatternName = "MODE3";
            lstPattBtn.Add(pt);
            
            //// Append digital pattern.
            if (_area == LightArea.Wing)
            {
                // Digital patterns are offered only for the wing. Both does not equal Wing, so it
                // gets the shorter list.
                pt = new Pattern_But_Usercontrol.Pattern_Info();
                pt.PatternType = (int)PatternType.DigitalA;
                pt.PatternName = "DigitalA";
                lstPattBtn.Add(pt);

                pt = new Pattern_But_Usercontrol.Pattern_Info();
                pt.PatternType = (int)PatternType.DigitalB;
                pt.PatternName = "DigitalB";
                lstPattBtn.Add(pt);

                pt = new Pattern_But_Usercontrol.Pattern_Info();
                pt.PatternType = (int)PatternType.DigitalC;
                pt.PatternName = "DigitalC";
                lstPattBtn.Add(pt);

                pt = new Pattern_But_Usercontrol.Pattern_Info();
                pt.PatternType = (int)PatternType.DigitalD;
                pt.PatternName = "DigitalD";
                lstPattBtn.Add(pt);

                pt = new Pattern_But_Usercontrol.Pattern_Info();
                pt.PatternType = (int)PatternType.DigitalE;
                pt.PatternName = "DigitalE";
                lstPattBtn.Add(pt);

                pt = new Pattern_But_Usercontrol.Pattern_Info();
                pt.PatternType = (int)PatternType.DigitalF;
                pt.PatternName = "DigitalF";
                lstPattBtn.Add(pt);

                pt = new Pattern_But_Usercontrol.Pattern_Info();
                pt.PatternType = (int)PatternType.DigitalG;
                pt.PatternName = "DigitalG";
                lstPattBtn.Add(pt);
            }
            //
            pt = new Pattern_But_Usercontrol.Pattern_Info();
            pt.PatternType = (int)PatternType.OFF;
            pt.PatternName = "OFF";
            lstPattBtn.Add(pt);
            //
            Pattern_Obj.Pattern_List_Property = lstPattBtn;
        }

        /// <summary>
        /// Refreshes the images and colour bars of both zones from lstMoniInfo[mIndex] and caches
        /// their patterns in seltevia_zone_patt and wing_zone_patt.
        /// </summary>
        private void UpdateUI()
        {
            // Updates only images and colour bars; the sliders and colour picker are set by
            // LoadRgbSetting.
            if (lstMoniInfo.Count == 0) return;

            //// Update UI info
            seltevia_zone_patt = lstMoniInfo[mIndex].zone_0.ledMode;
            // Whole-monitor modes show the static image: ModRedEffect with the fixed 0xff4000 bar,
            // and the other two with the rainbow bar through default.
            switch ((PatternType)lstMoniInfo[mIndex].zone_0.ledMode)
            {
                case PatternType.OFF:
                    ChangeImg(LightArea.Seltevia, PatternType.OFF);
                    SetSelteviaAreaColor(0, false);
                    break;
                case PatternType.Steady:
                case PatternType.Breath:
                case PatternType.Flash:
                case PatternType.DFlash:
                    ChangeImg(LightArea.Seltevia, (PatternType)seltevia_zone_patt);
                    SetSelteviaAreaColor((uint)lstMoniInfo[mIndex].zone_0.ledColor0, false);
                    break;
                case PatternType.Cycling:
                    ChangeImg(LightArea.Seltevia, PatternType.Cycling);
                    SetSelteviaAreaColor(0, true);
                    break;
                case PatternType.ModRedEffect:
                    ChangeImg(LightArea.Seltevia, PatternType.Steady);
                    SetSelteviaAreaColor(0xff4000, false);
                    break;
                default:
                    ChangeImg(LightArea.Seltevia, PatternType.Steady);
                    SetSelteviaAreaColor(0, true);
                    break;
            }
            //// Update UI info
            wing_zone_patt = lstMoniInfo[mIndex].zone_1.ledMode;
            // DigitalA, B, C and E show the stored colour. D, F, G and any other unlisted mode
            // fall to the default rainbow bar, matching the colour groups in LoadRgbSetting.
            switch ((PatternType)lstMoniInfo[mIndex].zone_1.ledMode)
            {
                case PatternType.OFF:
                    ChangeImg(LightArea.Wing, (PatternType)wing_zone_patt);
                    SetWingAreaColor(0, false);
                    break;
                case PatternType.Steady:
                case PatternType.Breath:
                case PatternType.Flash:
                case PatternType.DFlash:
                    ChangeImg(LightArea.Wing, (PatternType)wing_zone_patt);
                    SetWingAreaColor((uint)lstMoniInfo[mIndex].zone_1.ledColor0, false);
                    break;
                case PatternType.Cycling:
                    ChangeImg(LightArea.Wing, PatternType.Cycling);
                    SetWingAreaColor(0, true);
                    break;
                case PatternType.ModRedEffect:
                    ChangeImg(LightArea.Wing, PatternType.Steady);
                    SetWingAreaColor(0xff4000, false);
                    break;
                case PatternType.DigitalA:
                case PatternType.DigitalB:
                case PatternType.DigitalC:
                case PatternType.DigitalE:
                    ChangeImg(LightArea.Wing, PatternType.Steady);
                    SetWingAreaColor((uint)lstMoniInfo[mIndex].zone_1.ledColor0, false);
                    break;
                default:
                    ChangeImg(LightArea.Wing, PatternType.Steady);
                    SetWingAreaColor(0, true);
                    break;
            }
        }

        /// <summary>
        /// Stores the area and dims the images and bars that are not selected to half opacity. It
        /// then reloads the pattern list and the control values for that area.
        /// </summary>
        private void SelectArea(LightArea _area)
        {
            select_area = _area;
            if (_area == LightArea.Both)
            {
                img_seltevia.Opacity = 1; rect_seltevia.Opacity = 1;
                img_left_wing.Opacity = img_right_wing.Opacity = 1;
                rect_left_wing.Opacity = rect_right_wing.Opacity = 1;
            }
            else
            {
                if ((_area & LightArea.Seltevia) == LightArea.Seltevia)
                {
                    img_seltevia.Opacity = 1; rect_seltevia.Opacity = 1;
                    img_left_wing.Opacity = img_right_wing.Opacity = 0.5;
                    rect_left_wing.Opacity = rect_right_wing.Opacity = 0.5;
                }

                if ((_area & LightArea.Wing) == LightArea.Wing)
                {
                    img_left_wing.Opacity = img_right_wing.Opacity = 1;
                    rect_left_wing.Opacity = rect_right_wing.Opacity = 1;
                    img_seltevia.Opacity = 0.5; rect_seltevia.Opacity = 0.5;
                }
            }

            // The button list must be rebuilt before LoadRgbSetting marks the selected button in
            // it.
            LoadPatternBtn(select_area);

            LoadRgbSetting(select_area);
        }

        /// <summary>
        /// For Both, the Seltevia part runs first and the wing part second. The shared controls
        /// therefore end up showing the wing zone's values.
        /// </summary>
        private void LoadRgbSetting(LightArea _area)
        {
            if (lstMoniInfo.Count == 0) return;

            if ((_area & LightArea.Seltevia) == LightArea.Seltevia)
            {
                PatternType tmpPattern;
                uint tmpColor;          int nSp, nBri;
                //
                Pattern_Obj.Set_But_Selected(lstMoniInfo[mIndex].zone_0.ledMode);
                //
                tmpPattern = (PatternType)(lstMoniInfo[mIndex].zone_0.ledMode);
                tmpColor = (uint)lstMoniInfo[mIndex].zone_0.ledColor0;
                nSp = lstMoniInfo[mIndex].zone_0.spLv;
                // Stored brightness is odd (2v-1, see Bri_Sp_ValueChanged), so (briLv+1)/2
                // recovers the slider value: briLv 5 gives 3. An even value such as 4 gives 2 by
                // integer division.
                nBri = (lstMoniInfo[mIndex].zone_0.briLv + 1) / 2;
                switch (tmpPattern)
                {
                    case PatternType.OFF:
                        // OFF and the whole-monitor modes dim speed, brightness and colour; only
                        // the pattern list stays usable.
                        EnableControl(0);
                        SetSelteviaAreaColor(0, false);
                        break;
                    case PatternType.Steady:
                        // Control mask per pattern: Steady 0x6 (brightness, colour), Breath 0x5
                        // (speed, colour), Flash and DFlash 0x7 (all three), Cycling 0x3 (speed
                        // and brightness, no colour).
                        EnableControl(0x6);
                        ColorPickerObj.SetColor(tmpColor);
                        B_Args.Value = nBri;
                        SetSelteviaAreaColor(tmpColor, false);
                        break;
                    case PatternType.Breath:
                        EnableControl(0x5);
                        ColorPickerObj.SetColor(tmpColor);
                        S_Args.Value = nSp;
                        SetSelteviaAreaColor(tmpColor, false);
                        break;
                    case PatternType.Flash:
                    case PatternType.DFlash:
                        EnableControl(0x7);
                        ColorPickerObj.SetColor(tmpColor);
                        B_Args.Value = nBri;
                        S_Args.Value = nSp;
                        SetSelteviaAreaColor(tmpColor, false);
                        break;
                    case PatternType.Cycling:
                        EnableControl(0x3);
                        B_Args.Value = nBri;
                        S_Args.Value = nSp;
                        SetSelteviaAreaColor(0, true);
                        break;
                    case PatternType.ModRedEffect:
                        EnableControl(0);
                        SetSelteviaAreaColor(0xff4000, false);
                        break;
                    case PatternType.ModBlueEffect:
                    case PatternType.ModPowerEffect:
                        EnableControl(0);
                        SetSelteviaAreaColor(0, true);
                        break;
                    // Unknown modes leave the controls as they were.
                    default:
                        break;
                }
            }

            if ((_area & LightArea.Wing) == LightArea.Wing)
            {
                PatternType tmpPattern;
                uint tmpColor;          int nSp, nBri;
                //
                Pattern_Obj.Set_But_Selected(lstMoniInfo[mIndex].zone_1.ledMode);
                //
                tmpPattern = (PatternType)(lstMoniInfo[mIndex].zone_1.ledMode);
                tmpColor = (uint)lstMoniInfo[mIndex].zone_1.ledColor0;
                nSp = lstMoniInfo[mIndex].zone_1.spLv;
                nBri = (lstMoniInfo[mIndex].zone_1.briLv + 1) / 2;
                switch (tmpPattern)
                {
                    case PatternType.OFF:
                        EnableControl(0);
                        SetWingAreaColor(0, false);
                        break;
                    case PatternType.Steady:
                        EnableControl(0x6);
                        ColorPickerObj.SetColor(tmpColor);
                        B_Args.Value = nBri;
                        SetWingAreaColor(tmpColor, false);
                        break;
                    case PatternType.Breath:
                        EnableControl(0x5);
                        ColorPickerObj.SetColor(tmpColor);
                        S_Args.Value = nSp;
                        SetWingAreaColor(tmpColor, false);
                        break;
                    case PatternType.Flash:
                    case PatternType.DFlash:
                    case PatternType.DigitalA:
                    case PatternType.DigitalB:
                    case PatternType.DigitalC:
                    case PatternType.DigitalE:
                        // DigitalA, B, C and E take a colour, like Flash; D, F and G below are
                        // handled like Cycling, with the rainbow bar.
                        EnableControl(0x7);
                        ColorPickerObj.SetColor(tmpColor);
                        B_Args.Value = nBri;
                        S_Args.Value = nSp;
                        SetWingAreaColor(tmpColor, false);
                        break;
                    case PatternType.Cycling:
                    case PatternType.DigitalD:
                    case PatternType.DigitalF:
                    case PatternType.DigitalG:
                        EnableControl(0x3);
                        B_Args.Value = nBri;
                        S_Args.Value = nSp;
                        SetWingAreaColor(0, true);
                        break;
                    case PatternType.ModRedEffect:
                        EnableControl(0);
                        SetWingAreaColor(0xff4000, false);
                        break;
                    case PatternType.ModBlueEffect:
                    case PatternType.ModPowerEffect:
                        EnableControl(0); SetWingAreaColor(0, true);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds lstLedParam from lstMoniInfo[mIndex], sends it as a set_adv command, then saves
        /// the same values to the selected profile. If anything throws, UpdateProfile is skipped
        /// and the exception is only logged.
        /// </summary>
        private void SetLedEffect()
        {
            var cmd = new RGB_Command();

            GetCurrLedParam();

            try
            {
                cmd.szCmd = "set_adv";
                // The LED list is serialised to JSON first and embedded as a string in the
                // command; the command is then serialised again.
                cmd.szParam = GBT_Comm_Fun.Json_Fun.Get_Json_String(lstLedParam, typeof(List<LEDParam>));
                GBT_Comm_Fun.Device_Capability_Desp ret;
                string sCmd = GBT_Comm_Fun.Json_Fun.Get_Json_String(cmd, typeof(RGB_Command));
                rgbMon.Get_SetCapability(sCmd, out ret);

                UpdateProfile();
            }
            catch (Exception ex)
            {
                LogFile.wrLog("[ex582]: " + ex.Message);
            }
        }

        /// <summary>
        /// Sends the given list with set_adv_notrecord and never calls UpdateProfile, so temporary
        /// states such as the suspend OFF are not saved.
        /// </summary>
        private void SetLedEffect(List<LEDParam> leds)
        {
            RGB_Command cmd = new RGB_Command();

            try
            {
                cmd.szCmd = "set_adv_notrecord";
                cmd.szParam = GBT_Comm_Fun.Json_Fun.Get_Json_String(leds, typeof(List<LEDParam>));
                GBT_Comm_Fun.Device_Capability_Desp ret;
                string sCmd = GBT_Comm_Fun.Json_Fun.Get_Json_String(cmd, typeof(RGB_Command));
                rgbMon.Get_SetCapability(sCmd, out ret);

            }
            catch (Exception ex)
            {
                LogFile.wrLog("[ex582]: " + ex.Message);
            }
        }

        //---------------------------
        // Other UI Event handler
        //---------------------------
        private void UserControl1_OnPatternChange(object sender, Pattern_But_Usercontrol.PatternEvent e)
        {
            // Set when ModRedEffect is picked, so the fixed colour is written to both zones
            // further down.
            var bSetColor = false;
            if (lstMoniInfo.Count == 0) return;

            // Example for the Seltevia branch: the wing is on MODE2 and the user picks PULSE for
            // Seltevia. The else-if below moves the wing to Cycling, then zone_0 becomes Breath,
            // so neither zone is left alone on a whole-monitor mode.
            if (select_area == LightArea.Seltevia)
            {
                if (e.Pattern_Type >= (int)PatternType.ModRedEffect && e.Pattern_Type <= (int)PatternType.ModPowerEffect)
                {
                    // Patterns from ModRedEffect through ModPowerEffect drive both zones together.
                    // Picking one while only the Seltevia zone is selected also writes it into
                    // zone_1 and switches select_area to Both. The range test needs these three
                    // values to stay contiguous in PatternType.
                    lstMoniInfo[mIndex].zone_1.ledMode = wing_zone_patt = e.Pattern_Type;
                    // ModRedEffect brings its own fixed colour, 0xff4000, which replaces the
                    // stored colours.
                    if (e.Pattern_Type == (int)PatternType.ModRedEffect)
                    {
                        bSetColor = true;
                        lstMoniInfo[mIndex].zone_1.ledColor0 = 0xff4000;
                    }
                    ChangeImg(LightArea.Wing, (PatternType)e.Pattern_Type);
                    LoadRgbSetting(LightArea.Wing);
                    img_left_wing.Opacity = img_right_wing.Opacity = 1;
                    rect_left_wing.Opacity = rect_right_wing.Opacity = 1;
                    select_area = LightArea.Both;
                }
                else if (wing_zone_patt >= (int)PatternType.ModRedEffect && wing_zone_patt <= (int)PatternType.ModPowerEffect)
                {
                    lstMoniInfo[mIndex].zone_1.ledMode = wing_zone_patt = (int)PatternType.Cycling;
                    ChangeImg(LightArea.Wing, PatternType.Cycling);
                    LoadRgbSetting(LightArea.Wing);
                }

                lstMoniInfo[mIndex].zone_0.ledMode = seltevia_zone_patt = e.Pattern_Type;
                if (bSetColor)
                {
                    lstMoniInfo[mIndex].zone_0.ledColor0 = 0xff4000;
                }
                ChangeImg(LightArea.Seltevia, (PatternType)e.Pattern_Type);
                // After a whole-monitor pick select_area is Both, so this reloads both zones;
                // otherwise it reloads only zone_0.
                LoadRgbSetting(select_area);
            }
            else if (select_area == LightArea.Wing)
            {
                // This mirrors the Seltevia branch. A whole-monitor mode picked on the wing side is
                // copied into zone_0, the Seltevia pattern list is reloaded, and select_area
                // becomes Both.
                if (e.Pattern_Type >= (int)PatternType.ModRedEffect && e.Pattern_Type <= (int)PatternType.ModPowerEffect)
                {
                    // Replaces the wing's 16-button list with the 9-button list, because the
                    // selection is about to become Both, which offers no digital patterns.
                    LoadPatternBtn(LightArea.Seltevia);
                    lstMoniInfo[mIndex].zone_0.ledMode = seltevia_zone_patt = e.Pattern_Type;
                    if (e.Pattern_Type == (int)PatternType.ModRedEffect)
                    {
                        bSetColor = true;
                        lstMoniInfo[mIndex].zone_0.ledColor0 = 0xff4000;
                    }
                    ChangeImg(LightArea.Seltevia, (PatternType)e.Pattern_Type);
                    LoadRgbSetting(LightArea.Seltevia);
                    img_seltevia.Opacity = 1;
                    rect_seltevia.Opacity = 1;
                    select_area = LightArea.Both;
                }
                else if (seltevia_zone_patt >= (int)PatternType.ModRedEffect && seltevia_zone_patt <= (int)PatternType.ModPowerEffect)
                {
                    // Mirror of the Seltevia case: a whole-monitor mode left on Seltevia falls
                    // back to Cycling when the wing gets its own pattern.
                    lstMoniInfo[mIndex].zone_0.ledMode = seltevia_zone_patt = (int)PatternType.Cycling;
                    ChangeImg(LightArea.Seltevia, PatternType.Cycling);
                    LoadRgbSetting(LightArea.Seltevia);
                }
                lstMoniInfo[mIndex].zone_1.ledMode = wing_zone_patt = e.Pattern_Type;
                if (bSetColor)
                {
                    lstMoniInfo[mIndex].zone_1.ledColor0 = 0xff4000;
                }
                ChangeImg(LightArea.Wing, (PatternType)e.Pattern_Type);
                LoadRgbSetting(select_area);
            }
            else
            {
                // With Both, one pattern is written to both zones, and zone_0's colour, brightness
                // and speed are copied to zone_1 so both sides match.
                lstMoniInfo[mIndex].zone_0.ledMode = seltevia_zone_patt = e.Pattern_Type;

                if (e.Pattern_Type == (int)PatternType.ModRedEffect)
                {
                    bSetColor = true;
                }
                ChangeImg(LightArea.Seltevia, (PatternType)e.Pattern_Type);
                ChangeImg(LightArea.Wing, (PatternType)e.Pattern_Type);

                lstMoniInfo[mIndex].zone_1.ledMode = wing_zone_patt = e.Pattern_Type;

                if(bSetColor)
                {
                    lstMoniInfo[mIndex].zone_1.ledColor0 = lstMoniInfo[mIndex].zone_0.ledColor0 = 0xff4000;
                }
                else
                {
                    //// Both sync antoher zone's ledColor while it triggered by manual MLB switch
                    lstMoniInfo[mIndex].zone_1.ledColor0 = lstMoniInfo[mIndex].zone_0.ledColor0;
                }
                lstMoniInfo[mIndex].zone_1.briLv = lstMoniInfo[mIndex].zone_0.briLv;
                lstMoniInfo[mIndex].zone_1.spLv = lstMoniInfo[mIndex].zone_0.spLv;

                // After the copy above both zones hold the same values, so the order in which the
                // shared controls are loaded makes no difference to what they show.
                LoadRgbSetting(LightArea.Seltevia);
                LoadRgbSetting(LightArea.Wing);
            }

            ////// Set LED Effect
            SetLedEffect();
        }

        /// <summary>
        /// Writes the picked colour to the zones of the current area, updates their bars and sends
        /// the effect.
        /// </summary>
        private void ucColorPicker_OnColorChange(object sender, Color_Setting_Usercontrol.ColorEvent e)
        {
            if (lstMoniInfo.Count == 0) return;

            // Both passes this test and the next one, so it writes zone_0 and zone_1.
            if (select_area == LightArea.Seltevia || select_area == LightArea.Both)
            {
                //// 2020/11/25
                lstMoniInfo[mIndex].zone_0.ledColor0 = (int)e.Color_Value;

                SetSelteviaAreaColor(e.Color_Value, false);
            }
            
            if(select_area == LightArea.Wing || select_area == LightArea.Both)
            {
                //// 2020/11/25
                lstMoniInfo[mIndex].zone_1.ledColor0 = (int)e.Color_Value;

                SetWingAreaColor(e.Color_Value, false);
            }

            //// Set LED Effect
            SetLedEffect();
        }

        /// <summary>
        /// Both sliders share this handler and are told apart by control Name. A sender with any
        /// other name changes no value but still triggers a send.
        /// </summary>
        private void Bri_Sp_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Pattern_Args_Usercontrol.Pattern_Args obj = sender as Pattern_Args_Usercontrol.Pattern_Args;
            if (obj == null) return;
            // Without a monitor there is nothing to index, so the handler returns before touching
            // lstMoniInfo.
            if (lstMoniInfo.Count == 0) return;

            switch (obj.Name)
            {
                case "B_Args":
                    // Brightness is stored as 2v-1: slider 1 gives 1 and slider 5 gives 9.
                    // LoadRgbSetting reverses this.
                    if (select_area == LightArea.Seltevia || select_area == LightArea.Both)
                    {
                        //// 2020/11/12. bri. differentation between zone0 and zone1
                        lstMoniInfo[mIndex].zone_0.briLv = ((int)(e.NewValue)*2 - 1);
                    }
                    if(select_area == LightArea.Wing || select_area == LightArea.Both)
                    {
                        //// 2020/11/12.
                        lstMoniInfo[mIndex].zone_1.briLv = ((int)(e.NewValue)*2 - 1);
                    }
                    break;
                case "S_Args":
                    // Speed is stored as the slider value, truncated to int.
                    if (select_area == LightArea.Seltevia || select_area == LightArea.Both)
                        {
                        //// 2020/11/12. Sp. differentation between zone0 and zone1
                        lstMoniInfo[mIndex].zone_0.spLv = (int)(e.NewValue);
                        }
                    if (select_area == LightArea.Wing || select_area == LightArea.Both)
                    {
                        //// 2020/11/12.
                        lstMoniInfo[mIndex].zone_1.spLv = (int)(e.NewValue);
                    }
                    break;
                default:
                    break;
            }

            //// Set LED Effect
            SetLedEffect();
        }

        private void img_MouseEnter(object sender, MouseEventArgs e)
        {
            // The hand cursor appears only when the device is supported, matching the bSupport
            // check on clicks.
            if (!bSupport) return;
            this.Cursor = Cursors.Hand;
        }

        private void img_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void img_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Image img = sender as Image;
            if (img == null || !bSupport) return;

            // Remembers the pressed image, so the release handler can require the same one.
            imgBtn_down = img.Name;
        }

        private void img_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Image img = sender as Image;
            if (img == null || !bSupport) return;
            if (img.Name != imgBtn_down)
                return;

            // The Seltevia image selects Seltevia; any other image, such as the left or right
            // wing, selects Wing.
            if (img.Name == "img_seltevia")
            {
                SelectArea(LightArea.Seltevia);
            }
            else
            {
                SelectArea(LightArea.Wing);
            }
        }

        private void GbtMB_Capability_Event_Handler(GBT_Comm_Fun.Device_Capability_Desp Eventargs)
        {
            var support_flag = Eventargs.Support_Flag;
            var devid = Eventargs.Device_ID;
            var category = Eventargs.Device_Category_ID;
            var devname = Eventargs.Device_Desp_Name;
        }


        #region 20201119 Profile Manager
        /// ----------------------
        /// Profile manager 2020/11/09
        /// ----------------------
        private static void OnConfigurationPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Acts only when the owner is a ucRGB_Monitor. The new value is cast, and a failed
            // cast is logged.
            if (!(obj is ucRGB_Monitor)) return;
            //
            try
            {
                _ = (List<ProfileFormat>)args.NewValue;
            }
            catch (Exception ex)
            {
                LogFile.wrLog("[ex5566]: OnConfigurationPropertyChanged(), " + ex.Message);
            }
        }
        //////
        private void RetrieveProfileIndexTable(ref List<ICFileInfoIndex> pUserConfiguration)
        {
            // A null list means nothing is read. Otherwise the list is emptied first, so
            // afterwards it holds only what Read returns.
            if (pUserConfiguration == null) return;
            if (pUserConfiguration.Count>0) pUserConfiguration.Clear();
            if (m_profileManager == null) return;

            m_profileManager.Read(ref pUserConfiguration);
        }

        private bool RetrieveProfileConfig(ICFileInfoIndex sourceItem, out List<ProfileFormat> pCurrentConfig)
        {
            bool bRet = false;
            // The out list is always a new list, so callers get an empty list rather than null
            // when this returns false.
            pCurrentConfig = new List<ProfileFormat>();

            // A null source item or a missing manager returns false before storage is read.
            if (sourceItem == null) return bRet;
            if (m_profileManager == null) return bRet;

            bRet = m_profileManager.ReadProfile(sourceItem, ref pCurrentConfig);
            return bRet;
        }

        /// <summary>
        /// Passes the index entry and its rows to the profile manager's Add. A null config returns
        /// false without touching storage.
        /// </summary>
        private bool UpdateProfileIndexTable(ICFileInfoIndex newFileInfoIndex, List<ProfileFormat> newConfig)
        {
            bool bRet = false;

            if (newConfig == null) return bRet;
            if (m_profileManager == null) return bRet;

            bRet = m_profileManager.Add(newFileInfoIndex, newConfig);
            return bRet;
        }
        /// <summary>
        /// Converts lstLedParam into profile rows, with ledColor1 and ledColor2 always 0. It stores
        /// a copy in Configuration and writes the rows to the combobox's selected group; with
        /// nothing selected it returns before doing either.
        /// </summary>
        private void UpdateProfile()
        {
            List<ProfileFormat> pCurrentConfig = new List<ProfileFormat>();
            ICFileInfoIndex pFileIndexItem;

            //// 2020/11/7. Transfer data from 
            ///// lstMoniInfo[mIndex] to the derived local variables Module const
            for (int i = 0; i < lstLedParam.Count; i++)
            {
                var _param = new ProfileFormat()
                {
                    ledMode = lstLedParam[i].ledMode,
                    ledColor0 = lstLedParam[i].ledColor0,
                    ledColor1 = 0,
                    ledColor2 = 0,
                    spLv = lstLedParam[i].spLv,
                    briLv = lstLedParam[i].briLv
                };

                pCurrentConfig.Add(_param);
            }

            pFileIndexItem = ProfileGroupSelection;
            if (pFileIndexItem == null) return;
            Configuration = pCurrentConfig.ToList<ProfileFormat>();
            UpdateProfileIndexTable(pFileIndexItem, pCurrentConfig);
        }

        /// <summary>
        /// Creates the first profile from lstLedParam, with KeyIndex 0, described as "Profile 1"
        /// and flagged selected. GetCurrLedParam must have run first, or the profile has no rows.
        /// </summary>
        private bool GenerateProfile(out List<ProfileFormat> pCurrentConfigs)
        {
            ICFileInfoIndex pFileIndexItem = null;
            //
            pCurrentConfigs = new List<ProfileFormat>();
            //// 
            //// Duplicate live moni info into ProfileFormat
            for (var nCnt = 0; nCnt < lstLedParam.Count; nCnt++)
            {
                ProfileFormat tmp = new ProfileFormat();
                tmp.ledMode = lstLedParam[nCnt].ledMode;
                tmp.ledColor0 = lstLedParam[nCnt].ledColor0;
                tmp.spLv = lstLedParam[nCnt].spLv;
                tmp.briLv = lstLedParam[nCnt].briLv;
                pCurrentConfigs.Add(tmp);
            }
            //
            pFileIndexItem = new ICFileInfoIndex();
            pFileIndexItem.KeyIndex = 0;
            pFileIndexItem.APPIndex = ICAPPTypes.UC_RGB_Monitor;
            pFileIndexItem.Description = string.Format("Profile {0}", pFileIndexItem.KeyIndex + 1);
            pFileIndexItem.IsSelected = true;
            return UpdateProfileIndexTable(pFileIndexItem, pCurrentConfigs);
        }

        /// <summary>
        /// Merges the index table into the combobox. Entries matched by primary key have their
        /// fields overwritten; the others are cloned and inserted. An empty table changes nothing.
        /// </summary>
        private void RefreshProfileInfos(List<ICFileInfoIndex> newUserConfiguration)
        {
            int nAddedIndex = 0;
            int nSelected = 0;
            int nCntPos = 0;

            if (newUserConfiguration.Count == 0) return;
            //
            if (ucProfCombobox.Configurations.Count > 0)
            {
                //// update modified items
                foreach (ICFileInfoIndex item in newUserConfiguration)
                {
                    //// find index of incoming item
                    nAddedIndex = ICFileInfoIndex.IndexOfPrimaryKey(ucProfCombobox.Configurations, item);
                    if (nAddedIndex >= 0)
                    {
                        ucProfCombobox.Configurations[nAddedIndex].KeyIndex = item.KeyIndex;
                        ucProfCombobox.Configurations[nAddedIndex].APPIndex = item.APPIndex;
                        ucProfCombobox.Configurations[nAddedIndex].Description = item.Description;
                        ucProfCombobox.Configurations[nAddedIndex].CreatedTime = item.CreatedTime;
                        ucProfCombobox.Configurations[nAddedIndex].IsSelected = item.IsSelected;
                    }
                    else
                    {
                        //// append new item to Collection
                        nCntPos = ucProfCombobox.Configurations.Count - 1;
                        // The insert index is Count-1, so with 3 entries a new one lands at
                        // position 2, ahead of the last entry. Count is at least 1 in this branch,
                        // so the index is never negative.
                        ucProfCombobox.Configurations.Insert(nCntPos, (ICFileInfoIndex)item.Clone());
                    }
                }
            }
            else
            {
                //// add items to  collection
                foreach (ICFileInfoIndex item in newUserConfiguration)
                {
                    ucProfCombobox.Configurations.Add((ICFileInfoIndex)item.Clone());
                }
            }
            //// find index of selection
            nSelected = ICFileInfoIndex.IndexOfSelection(newUserConfiguration);
            // When no entry is flagged, the first one is selected.
            nSelected = (nSelected >= 0) ? nSelected : 0;

            //// update selection
            bTriggerBySetSelectedIndex = true;
            // bTriggerBySetSelectedIndex, set just before this line, tells SelectionChanged to
            // skip the reload for this change.
            ucProfCombobox.SelectedIndex = nSelected;

            // This only ever switches the add button on, never off.
            if (!ucProfCombobox.IsEnabledAddButton)
            ucProfCombobox.IsEnabledAddButton = (ucProfCombobox.Configurations.Count > 0);
        }
        /// <summary>
        /// Saves the group's index-table data. It is called after a rename and after a selection
        /// change.
        /// </summary>
        private bool UpdateDescription4ProfileIndexTable(ICFileInfoIndex targetItem)
        {
            return m_profileManager.UpdateGroup(targetItem);
        }
        private bool CopyProfileIndexTable(ICFileInfoIndex sourceItem, ICFileInfoIndex destinationItem)
        {
            bool bRet = false;
            // Both items are required; a missing one returns false before storage is touched.
            if (sourceItem == null || destinationItem == null) return bRet;
            if (m_profileManager == null) return bRet;

            bRet = m_profileManager.CopyGroup(sourceItem, destinationItem);
            return bRet;
        }
        /// <summary>
        /// Removes each listed group, then marks currentItem selected and saves it. The return
        /// value reflects only that final UpdateGroup.
        /// </summary>
        private bool RemoveProfileIndexTable(ICFileInfoIndex currentItem, IList<ICFileInfoIndex> removeItems)
        {
            //
            bool bRet = false;
            if (currentItem == null || removeItems == null || removeItems.Count == 0) return bRet;
            if (m_profileManager == null) return bRet;

            foreach (var iter in removeItems)
            {
                m_profileManager.RemoveGroup(iter);
            }
            currentItem.IsSelected = true;
            bRet = m_profileManager.UpdateGroup(currentItem);
            return bRet;
        }


        //// Profile event controllers
        private void ucProfCombobox_ExportBtnClick(object sender, MB.CPNT.ProfileExportButtonClickRoutedEventArgs e)
        {
            try
            {
                // Exports the rows last stored in Configuration, which UpdateProfile refreshes on
                // every send.
                ICXmlGenerater.SerializeObjectToXML(Configuration, e.NewFilePath);
            }
            catch (Exception ex)
            {
                LogFile.wrLog("[ex687]: ucProfCombobox_ExportBtnClick(), " + ex.Message);
            }
        }
        private void ucProfCombobox_ImportBtnClick(object sender, MB.CPNT.ProfileImportButtonClickRoutedEventArgs e)
        {
            List<ProfileFormat> pCurrentConfigs = new List<ProfileFormat>();
            try
            {
                // Rows from the file replace the current monitor's zone values at once; sending to
                // the device and refreshing the UI are deferred to the dispatcher.
                pCurrentConfigs = ICXmlGenerater.SerializeObjectFromXML<List<ProfileFormat>>(e.NewFilePath);
                //
                ProfToMoniInfo(pCurrentConfigs);
                //
                //// 2020/11/13. UI need to wait for updating, use delay.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // SetLedEffect also saves the imported values into the currently selected
                    // profile.
                    SetLedEffect();
                    UpdateUI();
                    {
                        // Chooses the area the same way UserControl_Loaded does.
                        PatternType wing = (PatternType)wing_zone_patt;

                        switch (wing)
                        {
                            case PatternType.ModRedEffect:
                            case PatternType.ModBlueEffect:
                            case PatternType.ModPowerEffect:
                                SelectArea(LightArea.Both);
                                break;
                            default:
                                SelectArea(LightArea.Wing);
                                break;
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                LogFile.wrLog("[ex447]: ucProfCombobox_ImportBtnClick(), " + ex.Message);
            }
        }
        private void ucProfCombobox_EditBtnClick(object sender, MB.CPNT.ProfileEditButtonClickRoutedEventArgs e)
        {
            // A null item returns early and leaves the event unhandled; otherwise the group is
            // saved and the event marked handled.
            if (e.NewItem == null) return;

            UpdateDescription4ProfileIndexTable(e.NewItem);
            e.Handled = true;
        }
        private void ucProfCombobox_AddBtnClick(object sender, MB.CPNT.ProfileAddButtonClickRoutedEventArgs e)
        {
            if (e.SourceItem == null || e.DestinationItem == null) return;

            // Copies the source group to the destination in storage.
            CopyProfileIndexTable(e.SourceItem, e.DestinationItem);
            e.Handled = true;
        }
        private void ucProfCombobox_RemoveBtnClick(object sender, MB.CPNT.ProfileRemoveButtonClickRoutedEventArgs e)
        {
            // Nothing is removed when no current item or no removed items are given.
            if (e.CurrentItem == null) return;
            if (e.RemovedItems.Count == 0) return;
            //
            RemoveProfileIndexTable(e.CurrentItem, e.RemovedItems);
            e.Handled = true;
        }
        private void ucProfCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ICFileInfoIndex pAddedItem = null;
            List<ICFileInfoIndex> lstConfigItems = new List<ICFileInfoIndex>();
            List<ProfileFormat> pCurrentConfigs = null;
            //
            // if add items is Zero, return.
            //
            if (e.AddedItems.Count == 0) return;

            //// determine whether triggered by selectedIndex Property
            if (bTriggerBySetSelectedIndex)
            {
                //// return back to false value
                bTriggerBySetSelectedIndex = false;

                //// trigger by SelectedIndex property
                return;
            }
            // Only the first added item is used.
            pAddedItem = e.AddedItems[0] as ICFileInfoIndex;
            if (pAddedItem == null) return;
            //
            // in regard to the only added item, to show up the corresponding profile config
            //
            if (!RetrieveProfileConfig(pAddedItem, out pCurrentConfigs)) return;
            if (pCurrentConfigs.Count == 0) return;
            //
            ProfToMoniInfo(pCurrentConfigs);
            // The zone values are applied now. Sending, UI refresh and the area choice run later
            // on the dispatcher, after this handler returns.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                SetLedEffect();
                UpdateUI();

                {
                    PatternType wing = (PatternType)wing_zone_patt;

                    switch (wing)
                    {
                        case PatternType.ModRedEffect:
                        case PatternType.ModBlueEffect:
                        case PatternType.ModPowerEffect:
                            SelectArea(LightArea.Both);
                            break;
                        default:
                            SelectArea(LightArea.Wing);
                            break;
                    }
                }
            }));

            //
            //// update selected group information.
            UpdateDescription4ProfileIndexTable(pAddedItem);
            e.Handled = true;
        }
#endregion 20201109 Profile manager


    }
}
