/*
 * Drives the lighting of one video capture device from a WPF panel and keeps its settings in named
 * profile groups. Construction creates the device manager and the profile store, loads or
 * generates the selected profile, and publishes one capability descriptor. After that, the host
 * calls the interface methods to sync, change language or forward window messages. The
 * Configuration dependency property is the hub: assigning it refreshes the pattern buttons,
 * sliders and color picker with their handlers detached, then sends the settings to the device.
 * User edits in those controls change Configuration in place, send it to the device and save it
 * into the selected profile group.
 */
namespace MB.CPNT.Internal.LED.DorteRo
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Threading;

    using GBT_Comm_Fun;

    using Norrano.IC.Data.LED;
    using Norrano.IC.Profile;
    using Norrano.ULightingEffects.Devices;

    using NLog;

    using Pattern_But_Usercontrol;
    using Pattern_Args_Usercontrol;
    using Color_Setting_Usercontrol;
    using MB.CPNT.Internal.Languages;

    public partial class VideoCaptureBoxPanel : UserControl, IGBT_Usercontrol_Interface, IDisposable
    {
        /// <summary>
        /// Assigning Configuration runs OnConfigurationPropertyChanged, which refreshes the
        /// controls and writes the settings to the device. Code that only changes fields of the
        /// current object skips that path, so it must push to the device itself.
        /// </summary>
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register(
            "Configuration",
            typeof(ICLedConfig),
            typeof(VideoCaptureBoxPanel),
            new PropertyMetadata(new ICLedConfig(), OnConfigurationPropertyChanged)); // end

        /// <summary>
        /// Holds the language that is already loaded. UICulture compares against it to skip a
        /// reload, and only the panel itself can set it.
        /// </summary>
        public static readonly DependencyProperty LocaleNameProperty =
            DependencyProperty.Register(
            "LocaleName",
            typeof(string),
            typeof(VideoCaptureBoxPanel),
            new PropertyMetadata("en-US"));  // end

        /// <summary>
        /// Holds the capability descriptors the host reads. The constructor fills this list in
        /// place with exactly one entry.
        /// </summary>
        public static readonly DependencyProperty lstEventArgsProperty = DependencyProperty.Register(
            "lstEventArgs",
            typeof(List<Device_Capability_Desp>),
            typeof(VideoCaptureBoxPanel),
            new PropertyMetadata(new List<Device_Capability_Desp>()));  // end

        /// <summary>
        /// If SyncDevice receives any entry with this category id, it returns without reloading the
        /// profile.
        /// </summary>
        private const int SyncSkipCategoryId = 2;

        /// <summary>
        /// Created in InitVideoObjects, so it is null only when the constructor stopped for design
        /// mode. Its IsSupported flag gates device writes.
        /// </summary>
        private PeripheralDeviceManagement m_devMgmnt;

        /// <summary>
        /// Profile store for the video capture app type. InitProfileIndexTable creates it lazily,
        /// and only once.
        /// </summary>
        private ICFunctionSimplePreference<ICLedConfig> m_profileManager;

        /// <summary>
        /// Pattern button list shown by Pattern_Obj. It is cleared and refilled rather than
        /// replaced.
        /// </summary>
        private ObservableCollection<Pattern_Info> Sync_But;
        private CulturesHelper m_culturesHelper;
        private Logger m_loger;

        public VideoCaptureBoxPanel()
        {
            InitializeComponent();
            // In the designer the constructor stops here, so no device manager, profile store or
            // event hooks are created.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            List<Device_Capability_Desp> newDeviceCapabilityDesps;
            
            m_devMgmnt = null;
            m_profileManager = null;
            Sync_But = null;
            m_culturesHelper = null;

            IsDisposed = false;
            m_loger = InternalLogManager.Instance.GetCurrentClassLogger();
            m_loger.Info("VideoCaptureBoxPanel is creating.");
            // On failure the constructor stops before filling lstEventArgs and before hooking
            // Loaded and Unloaded, so Loaded never runs for this instance.
            if (!InitObjects())
            {
                m_loger.Info("Init VideoCaptureBoxPanel Objects is failed, it cause by spddump.exe or ycc dll not exist.");
                return;
            }

            // Fills the list held by lstEventArgs in place, so the host sees the descriptor
            // without the property being reassigned.
            newDeviceCapabilityDesps = this.lstEventArgs;
            GenerateRgbVideoCapture(ref newDeviceCapabilityDesps);

            Loaded += new RoutedEventHandler(VideoCapturePanel_Loaded);
            Unloaded += new RoutedEventHandler(VideoCpaturePanel_Unloaded);
        }

        /// <summary>
        /// Reads and writes go through the dependency property, so a set that changes the value
        /// raises the change callback.
        /// </summary>
        private ICLedConfig Configuration
        {
            get { return (ICLedConfig)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        /// <summary>
        /// Maps the combo box selection to its profile group entry. It returns null when nothing is
        /// selected, and RetrieveProfileConfig and UpdateDescription4ProfileIndexTable treat null
        /// as a no-op.
        /// </summary>
        public ICFileInfoIndex ProfileGroupSelection
        {
            get
            {
                int selectedIndex = -1;

                selectedIndex = UcProfileComboBox.SelectedIndex;
                if (selectedIndex < 0) return null;

                return UcProfileComboBox.Configurations[selectedIndex];
            }
        }

        public string LocaleName
        {
            get { return (string)GetValue(LocaleNameProperty); }
            private set { SetValue(LocaleNameProperty, value); }
        }
        public bool IsDisposed { get; protected set; }
        public event GBT_Capability_Event_delegate device_Plug_Event;
        public event GBT_Capability_Event_delegate UI_Event;

        public List<Device_Capability_Desp> lstEventArgs
        {
            get { return (List<Device_Capability_Desp>)GetValue(lstEventArgsProperty); }
            set { SetValue(lstEventArgsProperty, value); }
        }

        public void SyncUI(UI_Ini_Device_Args_Class DevInfo)
        {
        }

        public void SyncDevice(List<Device_Sync_Info> lsDevInfo)
        {
            bool bIsFirst = false;
            ICLedConfig newConfig = null;

            // The scan stops at the first entry with SyncSkipCategoryId. For example, ids 1, 2, 5
            // stop at 2 and the method returns with nothing reloaded.
            foreach (Device_Sync_Info dsi in lsDevInfo)
            {
                bIsFirst = (int)dsi.Device_Category_ID == SyncSkipCategoryId ? true : false;
                if (bIsFirst) break;
            }
            if (bIsFirst) return;

            // Rereads the selected profile. A clone is assigned only when both the current and the
            // stored config exist, and that assignment runs the property callback that repaints
            // the controls and rewrites the device.
            RetrieveProfileConfig(ProfileGroupSelection, out newConfig);
            if (Configuration != null && newConfig != null)
            {
                Configuration = (ICLedConfig)newConfig.Clone();
            }
            ChangeColorAreaRectangle(Configuration);

            #region update profile description
            UpdateDescription4ProfileIndexTable(ProfileGroupSelection);
            #endregion
        }

        /// <summary>
        /// The top byte of uiColor selects the path. For 0x45FF0000, (0x45FF0000 &gt;&gt; 24) &amp;
        /// 0xFF is 0x45, which is 69, so a fixed preset (brightness 9, speed 5, esports mode) is
        /// sent instead of the color. Any other top byte sends the color as a static effect with
        /// speed 0.
        /// </summary>
        public void SyncRGB(uint uiColor)
        {
            // An unsupported device ignores the call, which also keeps Win32UpdateRgbControl(uint)
            // from throwing NotSupportedException.
            if (!m_devMgmnt.IsSupported) return;

            byte rootType = (byte)((uiColor >> 24) & 0xFF);
            if (69 == rootType)
            {
                ICLedConfig preConfig = new ICLedConfig()
                {
                    BrightnessLv = 9,
                    SpeedLv = 5,
                    EffectMode = ICLightingEffectModes.LELPC_EFAPP_ESPORTS,
                };
                Win32UpdateRgbControl(preConfig);
                return;
            }
            else
            {
                Win32UpdateRgbControl(uiColor);
            }
        }

        /// <summary>
        /// Ignores devpath and returns false with a newly created empty descriptor, so this panel
        /// never claims a USB device.
        /// </summary>
        public bool CheckUSBDeviceOwner(out Device_Capability_Desp devInfo, string devpath)
        {
            bool bExisted = false;
            devInfo = null;

            devInfo = new Device_Capability_Desp();

            return bExisted;
        }

        /// <summary>
        /// Resolves the culture to a language name and a resource file name. If the language
        /// differs from LocaleName, it swaps the resource dictionary, sets the language on the
        /// pattern control, rebuilds the pattern buttons and passes the culture to both sliders.
        /// </summary>
        public void UICulture(string CurrentUICulture)
        {
            var defaultCultureInfo = new CultureInfo("en-US");
            string currentLanguage = string.Empty, currentLanguageFileName = string.Empty;

            if (m_culturesHelper == null)
            {
                m_culturesHelper = new CulturesHelper();
            }
            m_culturesHelper.ToFileName(CurrentUICulture, out currentLanguage, out currentLanguageFileName);
            // The compare is case-sensitive, so "en-US" against "en-us" counts as different and
            // triggers a reload.
            if (string.Compare(currentLanguage, LocaleName, false, defaultCultureInfo) == 0) return;

            LocaleName = currentLanguage;
            LoadLanguageFile(currentLanguageFileName);
            Pattern_Obj.Set_Lang(CurrentUICulture);
            Create_Sync_Pattern_But_Common_Effect();
            B_Args.LocaleName = CurrentUICulture;
            S_Args.LocaleName = CurrentUICulture;
        }

        /// <summary>
        /// Message 61536 reapplies the selected profile at once. Message 536 with wParam 7
        /// reapplies it one second later through a one-shot timer. Every other message is only
        /// logged.
        /// </summary>
        public void Message_handler(int message, IntPtr wParam, IntPtr lParam)
        {
            m_loger.Info("DorteRo Video Message_handler is enter");
            if (61536 == message)
            {
                SettingsByPowerResume();
            }
            else if (536 == message)
            {
                if (7 == wParam.ToInt32())
                {
                    StartPowerResumeTimer(TimeSpan.FromMilliseconds(1000d));
                }
            }
        }

        /// <summary>
        /// The panel offers no separate settings page, so hosts receive null.
        /// </summary>
        public Page Get_Setting_Page()
        {
            return null;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sets IsDisposed the first time; later calls find the flag set and do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.IsDisposed)
            {
                this.IsDisposed = true;
            }
        }

        /// <summary>
        /// Replaces the first merged dictionary in place, so Resources.MergedDictionaries must
        /// already hold at least one entry, or the index access throws. The file name may be
        /// relative or absolute.
        /// </summary>
        private void LoadLanguageFile(string languagefileName)
        {
            this.Resources.MergedDictionaries[0] = new ResourceDictionary
            {
                Source = new Uri(
                        languagefileName,
                        UriKind.RelativeOrAbsolute)
            };
        }

        /// <summary>
        /// Returns false at once when the device is unsupported. If groups exist but no config
        /// comes back for the selected one, every stored group is removed and the lookup repeated,
        /// and the now empty table makes GetVideoCaptureProfile write the default profile. On
        /// success the config is assigned and the groups are loaded into the combo box.
        /// </summary>
        private bool InitObjects()
        {
            bool bInitialization = false;
            List<ICFileInfoIndex> newUserConfiguration = null;
            ICLedConfig newConfig = null;

            bInitialization = InitVideoObjects();
            if (!bInitialization) return bInitialization;

            bInitialization = GetVideoCaptureProfile(out newUserConfiguration, out newConfig);
            if (null == newConfig && 0 != newUserConfiguration.Count)
            {
                foreach (ICFileInfoIndex item in newUserConfiguration)
                {
                    m_profileManager.RemoveGroup(item);
                }
                newUserConfiguration = null;
                newConfig = null;

                bInitialization = GetVideoCaptureProfile(out newUserConfiguration, out newConfig);
                if (!bInitialization) return bInitialization;
                if (null == newConfig) return bInitialization;
            }
            // newConfig is non-null on every path that reaches here, because GenerateProfile
            // always sets it and the retry path returns on null.
            Configuration = newConfig;
            RefreshProfileInfos(newUserConfiguration);

            bInitialization = true;
            return bInitialization;
        }

        /// <summary>
        /// With an empty store, writes the default profile, rereads the table and returns the
        /// store's Add result with the default config. Otherwise it returns the config of the group
        /// marked selected, or null and false when none is marked.
        /// </summary>
        private bool GetVideoCaptureProfile(out List<ICFileInfoIndex> fileInfoTbl,
            out ICLedConfig devCfg)
        {
            bool bExisted = false;
            ICFileInfoIndex fileInfo = null;
            int nIndex = 0;

            devCfg = null;

            // Makes sure the store exists before the table is read.
            InitProfileIndexTable();

            fileInfoTbl = new List<ICFileInfoIndex>();
            RetrieveProfileIndexTable(ref fileInfoTbl);
            if (0 == fileInfoTbl.Count)
            {
                bExisted = GenerateProfile(out devCfg);
                RetrieveProfileIndexTable(ref fileInfoTbl);
            }
            else
            {
                nIndex = ICFileInfoIndex.IndexOfSelection(fileInfoTbl);
                if (nIndex >= 0)
                {
                    fileInfo = fileInfoTbl[nIndex];
                    bExisted = RetrieveProfileConfig(fileInfo, out devCfg);
                }
            }

            return bExisted;
        }


        /// <summary>
        /// IsSupported is read only after the manager's device-object call. Pattern buttons are
        /// built only when the device reports support.
        /// </summary>
        private bool InitVideoObjects()
        {
            m_devMgmnt = new PeripheralDeviceManagement();
            m_devMgmnt.DorteRo_VideoCaptureBoxObject();

            var bExisted = m_devMgmnt.IsSupported;
            if (bExisted)
            {
                Create_Sync_Pattern_But_Common_Effect();
            }
            return bExisted;
        }

        /// <summary>
        /// Runs on every Loaded, so each reload reapplies the stored profile. A missing or
        /// unsupported device only gets the pattern buttons. Otherwise the panel rereads the
        /// selected profile, repaints, writes the group entry back, and sets which color and slider
        /// controls are usable for the current mode.
        /// </summary>
        private void VideoCapturePanel_Loaded(object sender, RoutedEventArgs e)
        {
            m_loger.Info("VideoCapturePanel_Loaded is enter");

            ICLedConfig newConfigs = null;
            if (null == this.m_devMgmnt || !this.m_devMgmnt.IsSupported)
            {
                this.Create_Sync_Pattern_But_Common_Effect();
                return;
            }

            RetrieveProfileConfig(ProfileGroupSelection, out newConfigs);
            if (Configuration != null && newConfigs != null)
            {
                Configuration = (ICLedConfig)newConfigs.Clone();
            }
            ChangeColorAreaRectangle(Configuration);

            #region update profile description
            UpdateDescription4ProfileIndexTable(ProfileGroupSelection);
            #endregion

            EnableUI4ColorPicker(Configuration.EffectMode);
            EnableUI4BrightnessAndSpeed(Configuration.EffectMode);
        }

        private void VideoCpaturePanel_Unloaded(object sender, RoutedEventArgs e)
        {
             m_loger.Info("VideoCpaturePanel_Unloaded is enter");
        }

        /// <summary>
        /// The default is static mode, brightness 2, speed 2 and color 0x00FF0000, stored as group
        /// key 0 with a localized default description and marked selected. The out config is set
        /// even when storing fails; the return value is only the store's Add result.
        /// </summary>
        private bool GenerateProfile(out ICLedConfig pCurrentConfigs)
        {
            ICLedConfig _Config = null;
            ICFileInfoIndex _defaultInfoIndex = null;
            string _newDescription = null;

            pCurrentConfigs = new ICLedConfig();

            _Config = new ICLedConfig()
            {
                BrightnessLv = 2,
                SpeedLv = 2,
                EffectMode = ICLightingEffectModes.LELPC_EFAPP_STATIC,
                LedColor0 = 0x00FF0000,
            };
            pCurrentConfigs = _Config;

            _defaultInfoIndex = new ICFileInfoIndex();
            _defaultInfoIndex.KeyIndex = 0;
            _defaultInfoIndex.APPIndex = ICAPPTypes.ICAPP_VIDEO_CAPTURE;
            CulturesHelper.GetProfileDefaultDescription(_defaultInfoIndex.KeyIndex,
                out _newDescription);
            _defaultInfoIndex.Description = _newDescription;
            _defaultInfoIndex.IsSelected = true;

            return UpdateProfileIndexTable(_defaultInfoIndex, pCurrentConfigs);
        }

        /// <summary>
        /// Builds six buttons in a fixed order: STATIC, PULSE, FLASH, CYCLE, WAVE, OFF. Clearing an
        /// existing collection keeps repeated calls, such as from UICulture, from adding
        /// duplicates. PatternConverter.ToLibLedMode later maps each PatternType to a device mode.
        /// </summary>
        private void Create_Sync_Pattern_But_Common_Effect()
        {
            if (Sync_But == null)
            {
                Sync_But = new ObservableCollection<Pattern_Info>();
            }
            else
            {
                Sync_But.Clear();
            }

            Pattern_Info sb = new Pattern_Info();

            sb.PatternType = (int)UiPatterns.Type_Static;
            sb.PatternName = "STATIC";
            Sync_But.Add(sb);

            sb = new Pattern_Info();
            sb.PatternType = (int)UiPatterns.Type_Breath;
            sb.PatternName = "PULSE";
            Sync_But.Add(sb);

            sb = new Pattern_Info();
            sb.PatternType = (int)UiPatterns.Type_SinglePress;
            sb.PatternName = "FLASH";
            Sync_But.Add(sb);

            sb = new Pattern_Info();
            sb.PatternType = (int)UiPatterns.Type_Lightning;
            sb.PatternName = "CYCLE";
            Sync_But.Add(sb);

            sb = new Pattern_Info();
            sb.PatternType = (int)UiPatterns.Type_Wave;
            sb.PatternName = "WAVE";
            Sync_But.Add(sb);

            sb = new Pattern_Info();
            sb.PatternType = (int)UiPatterns.Type_LightsOff;
            sb.PatternName = "OFF";
            Sync_But.Add(sb);

            Pattern_Obj.Pattern_List_Property = Sync_But;
        }

        /// <summary>
        /// Rainbow and esports modes show the gradient resource, and if that resource is not found
        /// the previous fill stays. Every other mode shows LedColor0 as a solid color.
        /// </summary>
        private void ChangeColorAreaRectangle(ICLedConfig newConfig)
        {
            LinearGradientBrush newLinearGradientBrush = null;
            Color newMediaColor;

            switch(newConfig.EffectMode)
            {
                case ICLightingEffectModes.LELPC_EFAPP_RAINBOW:
                case ICLightingEffectModes.LELPC_EFAPP_ESPORTS:
                    newLinearGradientBrush = this.TryFindResource("Gbt.CPNT.Brushes.Rainbow") as LinearGradientBrush;
                    if (newLinearGradientBrush != null)
                    {
                        ColorAreaRectangle.Fill = newLinearGradientBrush;
                    }
                    break;
                default:
                    newMediaColor = LedConverter.ToMediaColor(newConfig.LedColor0);
                    ColorAreaRectangle.Fill = new SolidColorBrush(newMediaColor);
                    break;
            }
        }

        private void ChangeColorAreaRectangle(Color newMediaColor)
        {
            ColorAreaRectangle.Fill = new SolidColorBrush(newMediaColor);
        }

        /// <summary>
        /// Null is ignored. The color picker, pattern and slider handlers are detached while their
        /// values are set from args, so these programmatic changes do not write back to the device
        /// or profile. They are reattached afterwards and the config is sent once. Removing a
        /// handler that was never attached does nothing, so the first call also attaches each
        /// handler only once.
        /// </summary>
        private void HandleOnConfigurationPropertyChanged(ICLedConfig args)
        {
            UiPatterns uiPattern = UiPatterns.Type_Default;
            bool bEnableEventHandler = false;
            Color newMediaColor;

            if (null == args) return;
            m_loger.Info("HandleOnConfigurationPropertyChanged is enter");

            EnableEventHandler4ucColorPicker(bEnableEventHandler);
            EnableEventHandler4Pattern_ButUserControl(bEnableEventHandler);
            EnableEventHandler4BrightnessAndSpeed(bEnableEventHandler);

            // The enum cast keeps the numeric mode value when it maps the device mode to a UI
            // pattern.
            uiPattern = PatternConverter.ToGenUiPattern((UleLightingEffectModes)args.EffectMode);
            Pattern_Obj.Set_But_Selected((int)uiPattern);
            B_Args.Value = args.BrightnessLv;
            S_Args.Value = args.SpeedLv;

            ChangeColorAreaRectangle(args);
            newMediaColor = LedConverter.ToMediaColor(args.LedColor0);
            Color_Area_Control.SetColor(newMediaColor);

            bEnableEventHandler = true;
            EnableEventHandler4ucColorPicker(bEnableEventHandler);
            EnableEventHandler4Pattern_ButUserControl(bEnableEventHandler);
            EnableEventHandler4BrightnessAndSpeed(bEnableEventHandler);

            // The callback runs after the property holds the new value, so Configuration here is
            // args.
            Win32UpdateRgbControl(Configuration);
        }

        /// <summary>
        /// When the selected profile cannot be read, returns false and leaves the UI and device
        /// untouched. Otherwise it applies a clone of the stored config.
        /// </summary>
        private bool SettingsByPowerResume()
        {
            bool bState = false;
            ICLedConfig newConfig = null;
            bState = RetrieveProfileConfig(ProfileGroupSelection, out newConfig);
            if (!bState) return bState;

            #region update profile
            if (Configuration != null && newConfig != null)
            {
                Configuration = (ICLedConfig)newConfig.Clone();
            }
            ChangeColorAreaRectangle(Configuration);
            #endregion update profile

            #region update profile description
            UpdateDescription4ProfileIndexTable(ProfileGroupSelection);
            #endregion update profile description

            return bState;
        }

        /// <summary>
        /// Each call creates its own timer, and the tick handler stops it after the first tick.
        /// </summary>
        private void StartPowerResumeTimer(TimeSpan newInterval)
        {
            var dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += new EventHandler(PowerModeResumeTimer_Tick);
            dispatcherTimer.Interval = newInterval;
            dispatcherTimer.Start();
        }

        private void PowerModeResumeTimer_Tick(object sender, EventArgs e)
        {
            DispatcherTimer dispatcher = null;
            dispatcher = sender as DispatcherTimer;
            if (null == dispatcher) return;

            // Stopping the timer before applying makes each timer fire only once.
            dispatcher.Stop();
            SettingsByPowerResume();
        }

        #region "UI setting LDE color"

        /// <summary>
        /// Only static, breathing, strobing and two-color modes enable the picker, at 0.9 opacity.
        /// Every other mode dims it to 0.5 and disables it.
        /// </summary>
        private void EnableUI4ColorPicker(ICLightingEffectModes mode)
        {
            switch (mode)
            {
                case ICLightingEffectModes.LELPC_EFAPP_STATIC:
                case ICLightingEffectModes.LELPC_EFAPP_BREATHING:
                case ICLightingEffectModes.LELPC_EFAPP_STROBING:
                case ICLightingEffectModes.LELPC_EFAPP_TWOCOLOR:
                    Color_Area_Control.Opacity = 0.9;
                    Color_Area_Control.IsEnabled = true;
                    break;
                default:
                    Color_Area_Control.Opacity = 0.5;
                    Color_Area_Control.IsEnabled = false;
                    break;
            }
        }

        /// <summary>
        /// Delegates for the same method and target compare equal, so removing a newly created
        /// delegate detaches the one added earlier.
        /// </summary>
        private void EnableEventHandler4ucColorPicker(bool bEnableEventHandler)
        {
            if (bEnableEventHandler)
            {
                Color_Area_Control.OnColorChange += new ColorChangeEventHandler(UserControl1_OnColorChange);
            }
            else
            {
                Color_Area_Control.OnColorChange -= new ColorChangeEventHandler(UserControl1_OnColorChange);
            }
        }

        /// <summary>
        /// Stores the picked color in LedColor0, then sends the config to the device and saves it
        /// into the selected group.
        /// </summary>
        private void UserControl1_OnColorChange(object sender, ColorEvent e)
        {
            uint uiColor = e.Color_Value;
            Color newMediaColor;
            if (Configuration == null && !m_devMgmnt.IsSupported) return;

            Configuration.LedColor0 = uiColor;
            newMediaColor = LedConverter.ToMediaColor(uiColor);

            // Only the listed single-color modes repaint the rectangle; rainbow-type modes keep
            // their gradient.
            switch(Configuration.EffectMode)
            {
                case ICLightingEffectModes.LELPC_EFAPP_BREATHING:
                case ICLightingEffectModes.LELPC_EFAPP_COLOROFF:
                case ICLightingEffectModes.LELPC_EFAPP_TWOCOLOR:
                case ICLightingEffectModes.LELPC_EFAPP_STROBING:
                case ICLightingEffectModes.LELPC_EFAPP_STATIC:
                    ChangeColorAreaRectangle(newMediaColor);
                    break;
            }
            
            Win32UpdateRgbControl(Configuration);
            UpdateProfile(Configuration);
        }

        #endregion

        #region "UI setting common LDE effect"

        private void EnableEventHandler4Pattern_ButUserControl(bool bEnableEventHandler)
        {
            if (bEnableEventHandler)
            {
                Pattern_Obj.OnRGBPatternChange += new PatternChangeEventHandler(UserControl1_OnPatternChange);
            }
            else
            {
                Pattern_Obj.OnRGBPatternChange -= new PatternChangeEventHandler(UserControl1_OnPatternChange);
            }
        }

        /// <summary>
        /// Maps the button type to a device mode, updates which controls are usable, then moves
        /// colors so the lit color survives an off and on round trip. Example: with LedColor0
        /// 0x00FF0000, choosing OFF sets LedColor1 to 0x00FF0000 and LedColor0 to 0. Choosing
        /// STATIC next finds LedColor0 at 0, restores it from LedColor1 and resets LedColor1 to 0.
        /// </summary>
        private void UserControl1_OnPatternChange(object sender, PatternEvent e)
        {
            int uiPatternType = e.Pattern_Type;
            ICLightingEffectModes newMode;

            if (Configuration == null) return;

            newMode = (ICLightingEffectModes)PatternConverter.ToLibLedMode(uiPatternType);
            EnableUI4ColorPicker(newMode);
            EnableUI4BrightnessAndSpeed(newMode);

            Configuration.EffectMode = newMode;
            if (ICLightingEffectModes.LELPC_EFAPP_COLOROFF == newMode)
            {
                // A zero color is not saved, so a second OFF keeps the color stored earlier.
                if (0x00000000 != Configuration.LedColor0)
                {
                    Configuration.LedColor1 = Configuration.LedColor0;
                }
                Configuration.LedColor0 = 0x00000000;
            }
            else
            {
                // 0xff000000 is handled like zero here. If LedColor1 is zero, LedColor0 stays as
                // it is.
                if (0x00000000 == Configuration.LedColor0 || 0xff000000 == Configuration.LedColor0)
                {
                    if (0x00000000 != Configuration.LedColor1)
                    {
                        Configuration.LedColor0 = Configuration.LedColor1;
                    }
                }
                Configuration.LedColor1 = 0x00000000;
            }
            ChangeColorAreaRectangle(Configuration);

            Win32UpdateRgbControl(Configuration);
            UpdateProfile(Configuration);
        }

        /// <summary>
        /// The speed slider is hidden and disabled for off and static modes and shown at 0.9
        /// opacity otherwise. The brightness slider is hidden and disabled for every mode.
        /// </summary>
        private void EnableUI4BrightnessAndSpeed(ICLightingEffectModes mode)
        {
            if (mode == ICLightingEffectModes.LELPC_EFAPP_COLOROFF ||
                mode == ICLightingEffectModes.LELPC_EFAPP_STATIC)
            {
                this.S_Args.IsEnabled = false;
                this.S_Args.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.S_Args.IsEnabled = true;
                this.S_Args.Visibility = Visibility.Visible;
                this.S_Args.Opacity = 0.9;
            }
            this.B_Args.IsEnabled = false;
            this.B_Args.Visibility = Visibility.Collapsed;
        }

        private void EnableEventHandler4BrightnessAndSpeed(bool bEnableEventHandler)
        {
            if (bEnableEventHandler)
            {
                this.B_Args.ValueChanged += new RoutedPropertyChangedEventHandler<double>(B_Args_ValueChanged);
                this.S_Args.ValueChanged += new RoutedPropertyChangedEventHandler<double>(S_Args_ValueChanged);
            }
            else
            {
                this.B_Args.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(B_Args_ValueChanged);
                this.S_Args.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(S_Args_ValueChanged);
            }
        }

        /// <summary>
        /// Only events raised by a Pattern_Args control count. The double is truncated to int, so
        /// 4.7 becomes level 4, and then the config is sent to the device and saved to the profile.
        /// </summary>
        private void B_Args_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double newBrightness = 0;

            if (!(sender is Pattern_Args_Usercontrol.Pattern_Args))
            {
                return;
            }

            newBrightness = e.NewValue;
            if (Configuration != null)
            {
                Configuration.BrightnessLv = (int)newBrightness;
                Win32UpdateRgbControl(Configuration);
                UpdateProfile(Configuration);
            }
        }

        /// <summary>
        /// Same handling as brightness, applied to SpeedLv.
        /// </summary>
        private void S_Args_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double newSpeed = 0;

            if (!(sender is Pattern_Args_Usercontrol.Pattern_Args))
            {
                return;
            }

            newSpeed = e.NewValue;
            if (Configuration != null)
            {
                Configuration.SpeedLv = (int)newSpeed;
                Win32UpdateRgbControl(Configuration);
                UpdateProfile(Configuration);
            }
        }
        #endregion

        #region "private LDE usb control interface"
        /// <summary>
        /// Splits LedColor0 into red, green and blue and sends them with SpeedLv and the mode;
        /// BrightnessLv is not part of this call. Callers must pass a config, since null throws
        /// ArgumentException.
        /// </summary>
        private void Win32UpdateRgbControl(ICLedConfig sourceArgs)
        {
            int red = 0x00, green = 0x00, blue = 0x00;

            if (null == sourceArgs) throw new ArgumentException();
            
            LedConverter.ToColorValue(sourceArgs.LedColor0, out red, out green, out blue);
            m_devMgmnt.SetLEDEffect(red, green, blue, sourceArgs.SpeedLv, (int)sourceArgs.EffectMode, true);
        }

        /// <summary>
        /// Throws NotSupportedException when the manager is missing or unsupported. Otherwise it
        /// sends the color as a static effect with speed 0.
        /// </summary>
        private void Win32UpdateRgbControl(uint newColor)
        {
            int red = 0x00, green = 0x00, blue = 0x00;

            if (null == m_devMgmnt || !m_devMgmnt.IsSupported)
            {
                throw new NotSupportedException();
            }
            
            LedConverter.ToColorValue(newColor, out red, out green, out blue);
            m_devMgmnt.SetLEDEffect(red, green, blue, 0, (int)ICLightingEffectModes.LELPC_EFAPP_STATIC, true);
        }

        /// <summary>
        /// A null list is left alone. Otherwise the list ends up holding one descriptor with
        /// restore-color support, device id 0 and an empty extra description map.
        /// </summary>
        private static void GenerateRgbVideoCapture(ref List<Device_Capability_Desp> newDeviceCapabilityDesps)
        {
            Device_Capability_Desp dev = null;

            if (null == newDeviceCapabilityDesps) return;
            if (newDeviceCapabilityDesps.Count > 0) newDeviceCapabilityDesps.Clear();

            dev = new Device_Capability_Desp();
            dev.Support_Flag = (uint)Feature_Flag_Enum.Feature_Restore_Color_Enable;
            dev.Device_Category_ID = (uint)Category_ID_Enum.DorteRo_Video_Capture;
            dev.Device_ID = 0x00;
            dev.Device_Desp_Name = "DorteRo VideoCapture";

            dev.Ext_Desp = new System.Collections.Generic.Dictionary<string, string>();
            newDeviceCapabilityDesps.Add(dev);
        }
        #endregion

        #region Profiles
        /// <summary>
        /// Saves the config through the store's Add under the currently selected group entry. Every
        /// control edit and every import reaches the store this way.
        /// </summary>
        private void UpdateProfile(ICLedConfig config)
        {
            ICFileInfoIndex currentGroup = null;
            currentGroup = this.ProfileGroupSelection;
            UpdateProfileIndexTable(currentGroup, config);
        }

        /// <summary>
        /// An empty input leaves the combo box untouched. Entries found by primary key are updated
        /// field by field in place, and new ones are inserted as clones just before the last
        /// existing entry, so with three entries they go in at index 2. An empty combo box gets
        /// every entry appended as a clone.
        /// </summary>
        public void RefreshProfileInfos(List<ICFileInfoIndex> newUserConfiguration)
        {
            int profileIndex = 0;
            int currentIndex = 0;
            int addIndex = 0;
            
            if (newUserConfiguration.Count == 0) return;

            if (UcProfileComboBox.Configurations.Count > 0)
            {
                foreach (ICFileInfoIndex item in newUserConfiguration)
                {
                    profileIndex = ICFileInfoIndex.IndexOfPrimaryKey(UcProfileComboBox.Configurations, item);
                    if (profileIndex >= 0)
                    {
                        UcProfileComboBox.Configurations[profileIndex].KeyIndex = item.KeyIndex;
                        UcProfileComboBox.Configurations[profileIndex].APPIndex = item.APPIndex;
                        UcProfileComboBox.Configurations[profileIndex].Description = item.Description;
                        UcProfileComboBox.Configurations[profileIndex].CreatedTime = item.CreatedTime;
                        UcProfileComboBox.Configurations[profileIndex].IsSelected = item.IsSelected;
                    }
                    else
                    {
                        addIndex = UcProfileComboBox.Configurations.Count - 1;
                        UcProfileComboBox.Configurations.Insert(addIndex, (ICFileInfoIndex)item.Clone());
                    }
                }
            }
            else
            {
                foreach (ICFileInfoIndex item in newUserConfiguration)
                {
                    UcProfileComboBox.Configurations.Add((ICFileInfoIndex)item.Clone());
                }
            }

            // The selection follows the input entry marked selected, or falls back to index 0.
            currentIndex = ICFileInfoIndex.IndexOfSelection(newUserConfiguration);
            if (currentIndex < 0)
            {
                currentIndex = 0;
            }
            UcProfileComboBox.SelectedIndex = currentIndex;

            // Enables the add button once any entry exists; it is never disabled here.
            if (!UcProfileComboBox.IsEnabledAddButton)
            {
                UcProfileComboBox.IsEnabledAddButton = UcProfileComboBox.Configurations.Count > 0;
            }
        }

        private void UcProfileComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ProfileComboBox comboBox = null;
            int selectIndex = 0;
            ICLedConfig newConfigs = null;

            comboBox = sender as ProfileComboBox;
            if (null == comboBox) return;
            m_loger.Info("UcProfileComboBox_SelectionChanged is enter.");

            // Does nothing until a Configuration exists.
            if (null == Configuration) return;
            // A change with nothing removed is treated as the first load: it only aligns
            // SelectedIndex with the added item and does not reload the profile.
            if (0 == e.RemovedItems.Count && e.AddedItems.Count > 0)
            {
                // first time loading 
                m_loger.Info("Loading for the first time, the e.RemovedItems.Count is empty");
                selectIndex = comboBox.Configurations.IndexOf(e.AddedItems[0] as ICFileInfoIndex);
                if (UcProfileComboBox.SelectedIndex != selectIndex)
                {
                    UcProfileComboBox.SelectedIndex = selectIndex;
                }
            }
            else
            {
                // On a real change the newly selected profile is applied through Configuration, so
                // the controls and device follow it.
                RetrieveProfileConfig(ProfileGroupSelection, out newConfigs);
                if (Configuration != null && newConfigs != null)
                {
                    Configuration = (ICLedConfig)newConfigs.Clone();
                }
                ChangeColorAreaRectangle(Configuration);

                #region update profile description
                UpdateDescription4ProfileIndexTable(ProfileGroupSelection);
                #endregion
            }
        }

        /// <summary>
        /// Writes the current Configuration as XML to the chosen path. Any failure is logged and
        /// not rethrown.
        /// </summary>
        private void UcProfileComboBox_ExportButtonClick(object sender,
            ProfileExportButtonClickRoutedEventArgs e)
        {
            if (!(sender is ProfileComboBox)) return;

            try
            {
                ICXmlGenerater.SerializeObjectToXML(this.Configuration, e.NewFilePath);
            }
            catch (Exception ex)
            {
                m_loger.Info(ex);
            }
        }

        /// <summary>
        /// Assigning the imported config pushes it to the controls and device, and it is then saved
        /// into the selected group. If reading the file throws, the error is logged and
        /// Configuration keeps its previous value.
        /// </summary>
        private void UcProfileComboBox_ImportButtonClick(object sender,
            ProfileImportButtonClickRoutedEventArgs e)
        {
            ICLedConfig newConfiguration = null;

            if (!(sender is ProfileComboBox)) return;

            try
            {
                newConfiguration = ICXmlGenerater.SerializeObjectFromXML<ICLedConfig>(e.NewFilePath);
                Configuration = newConfiguration;
                UpdateProfile(this.Configuration);
            }
            catch (Exception ex)
            {
                m_loger.Info(ex);
            }
        }

        /// <summary>
        /// Writes the edited entry back and marks the event handled so it stops routing.
        /// </summary>
        private void UcProfileComboBox_EditButtonClick(object sender,
            ProfileEditButtonClickRoutedEventArgs e)
        {
            if (!(sender is ProfileComboBox)) return;
            if (null == e.NewItem) return;

            UpdateDescription4ProfileIndexTable(e.NewItem);
            e.Handled = true;
        }

        /// <summary>
        /// Copies the source group to the destination; the result is only logged.
        /// </summary>
        private void UcProfileComboBox_AddButtonClick(object sender,
            ProfileAddButtonClickRoutedEventArgs e)
        {
            if (!(sender is ProfileComboBox)) return;
            if (null == e.SourceItem || null == e.DestinationItem) return;

            if (CopyProfileIndexTable(e.SourceItem, e.DestinationItem))
            {
                m_loger.Info("copy profile group is successful");
            }
            else
            {
                m_loger.Info("copy profile group is failed");
            }
            e.Handled = true;
        }

        /// <summary>
        /// Needs a current item and at least one removed item, or the event is left unhandled.
        /// </summary>
        private void UcProfileComboBox_RemoveButtonClick(object sender,
            ProfileRemoveButtonClickRoutedEventArgs e)
        {
            if (!(sender is ProfileComboBox)) return;
            if (null == e.CurrentItem) return;
            if (0 == e.RemovedItems.Count) return;

            if (RemoveProfileIndexTable(e.CurrentItem, e.RemovedItems))
            {
                m_loger.Info("remove profile group is successful");
            }
            else
            {
                m_loger.Info("remove profile group is failed");
            }

            e.Handled = true;
        }

        /// <summary>
        /// Returns early once the store exists, so repeated calls reuse it.
        /// </summary>
        private void InitProfileIndexTable()
        {
            if (m_profileManager != null) return;
            m_profileManager = new ICFunctionSimplePreference<ICLedConfig>(ICAPPTypes.ICAPP_VIDEO_CAPTURE);
        }

        /// <summary>
        /// Clears the caller's list before reading, so it holds only stored entries. A null list is
        /// ignored, and a missing store leaves the list empty.
        /// </summary>
        private void RetrieveProfileIndexTable(ref List<ICFileInfoIndex> pUserConfiguration)
        {
            if (pUserConfiguration == null) return;
            if (pUserConfiguration.Count > 0) pUserConfiguration.Clear();
            if (null == m_profileManager) return;
            m_profileManager.Read(ref pUserConfiguration);
        }

        /// <summary>
        /// Returns false without writing when the config or the store is null.
        /// </summary>
        private bool UpdateProfileIndexTable(ICFileInfoIndex newFileInfoIndex,
            ICLedConfig newConfig)
        {
            bool bExisted = false;
            if (newConfig == null) return bExisted;
            if (null == m_profileManager) return bExisted;

            bExisted = m_profileManager.Add(newFileInfoIndex, newConfig);
            return bExisted;
        }

        /// <summary>
        /// Removes each listed group, then marks currentItem selected and writes it back. The
        /// return value reflects only that last UpdateGroup, not the removals.
        /// </summary>
        private bool RemoveProfileIndexTable(ICFileInfoIndex currentItem,
            IList<ICFileInfoIndex> removeItems)
        {
            bool bExisted = false;
            if (null == currentItem || null == removeItems || 0 == removeItems.Count) return bExisted;
            if (null == m_profileManager) return bExisted;

            foreach (ICFileInfoIndex item in removeItems)
            {
                m_profileManager.RemoveGroup(item);
            }

            currentItem.IsSelected = true;
            bExisted = m_profileManager.UpdateGroup(currentItem);

            return bExisted;
        }

        /// <summary>
        /// A null target returns false without a write.
        /// </summary>
        private bool UpdateDescription4ProfileIndexTable(ICFileInfoIndex targetItem)
        {
            bool bExisted = false;

            if (null == targetItem) return bExisted;
            bExisted = m_profileManager.UpdateGroup(targetItem);
            return bExisted;
        }

        private bool CopyProfileIndexTable(ICFileInfoIndex sourceItem, ICFileInfoIndex destinationItem)
        {
            bool bExisted = false;
            if (null == sourceItem || null == destinationItem) return bExisted;
            if (null == m_profileManager) return bExisted;

            bExisted = m_profileManager.CopyGroup(sourceItem, destinationItem);
            return bExisted;
        }

        /// <summary>
        /// A null item or a missing store gives false with a null config.
        /// </summary>
        private bool RetrieveProfileConfig(ICFileInfoIndex sourceItem,
            out ICLedConfig pCurrentConfig)
        {
            bool bExisted = false;
            pCurrentConfig = null;
            if (null == sourceItem) return bExisted;
            if (null == m_profileManager) return bExisted;

            bExisted = m_profileManager.ReadProfile(sourceItem, out pCurrentConfig);
            return bExisted;
        }
        #endregion Profiles

        /// <summary>
        /// Objects that are not this panel are ignored. Any exception from applying the new value,
        /// including from the device call, is swallowed, so the failure does not propagate out of
        /// the property assignment.
        /// </summary>
        private static void OnConfigurationPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            VideoCaptureBoxPanel recentControl = null;
            ICLedConfig rule = null;

            recentControl = obj as VideoCaptureBoxPanel;
            if (null == recentControl) return;

            try
            {
                rule = (ICLedConfig)args.NewValue;
                recentControl.HandleOnConfigurationPropertyChanged(rule);
            }
            catch (Exception)
            {
            }
        }
    }
}
