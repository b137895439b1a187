/*
 * Builds the lighting settings panel for an add-on card. It shows effect buttons, a color picker
 * and a speed slider, saves each change to the selected profile group, and sends it to the card
 * through PeripheralDeviceManagement.SetLEDEffect. The constructor runs InitObjects, which starts
 * the device, loads or creates a stored profile, assigns the Configuration dependency property and
 * fills the profile combo box. Assigning a new Configuration object fires
 * OnConfigurationPropertyChanged, which refreshes the controls and writes to the device once. The
 * UI handlers instead change Configuration in place, write to the device and save through
 * UpdateProfile. The host calls SyncRGB, SyncDevice, UICulture and Message_handler; a power resume
 * reapplies the profile after a one-second timer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using System.Windows.Threading;

using Norrano.ULightingEffects;
using Norrano.ULightingEffects.Devices;

using Color_Setting_Usercontrol;
using GBT_Comm_Fun;
using MB.CPNT.Internal.Languages;

using Norrano.IC.Data.LED;
using Norrano.IC.Profile;
using NLog;


namespace MB.CPNT.Internal.LED.DorteRo
{
    /// <summary>
    /// Interaction logic for AddonCardPanel.xaml
    /// </summary>
    public partial class AddonCardPanel : UserControl, IGBT_Usercontrol_Interface, IDisposable
    {
        #region Private Fields
        /// <summary>
        /// Message number that Message_handler compares against; when it arrives, the selected
        /// profile is read again and applied at once.
        /// </summary>
        private const int GBT_RGB_STATUS = 61536;
        /// <summary>
        /// Win32 power broadcast message; the resume case is found by its wParam below.
        /// </summary>
        private const int WM_POWERBROADCAST = 0x0218;
        /// <summary>
        /// wParam value of WM_POWERBROADCAST that means the system resumed from suspend; it starts
        /// the delayed reapply in Message_handler.
        /// </summary>
        private const int PBT_APMRESUMESUSPEND = 0x0007;

        /// <summary>
        /// Created by InitAddonCardObjects. Its IsSupported value decides whether Loaded, SyncRGB
        /// and the uint overload of Win32UpdateRgbControl go on.
        /// </summary>
        private PeripheralDeviceManagement m_devMgmnt = null;
        /// <summary>
        /// Created lazily by InitProfileIndexTable. The profile helpers return false while it is
        /// null, except UpdateDescription4ProfileIndexTable.
        /// </summary>
        private ICFunctionSimplePreference<ICLedConfig> m_profileManager = null;
        // Create Pattern_But_Info List
        ObservableCollection<Pattern_But_Usercontrol.Pattern_Info> Sync_But = null;

        //Create CulturesHelper Instance
        private CulturesHelper m_culturesHelper = null;
        //Create Logger Instance
        private Logger m_loger = null;
        #endregion

        #region Private Methods
        /// <summary>
        /// Swaps the first merged dictionary for the language file. The XAML must therefore declare
        /// at least one merged dictionary, or the index assignment throws.
        /// </summary>
        private void LoadLanguageFile(String languagefileName)
        {
            this.Resources.MergedDictionaries[0] = new ResourceDictionary() { Source = new Uri(languagefileName, UriKind.RelativeOrAbsolute) };
        }
        //Init
        private bool InitObjects()
        {
            // Order matters: the device is set up first, and if it is unsupported the method
            // returns false, so the constructor never hooks Loaded. The profile is read next, then
            // Configuration is assigned, then the combo box is filled.
            bool bRet = false;
            List<ICFileInfoIndex> fileInfoTbl = null;
            ICLedConfig newconfig = null;

            bRet = InitAddonCardObjects();
            if (!bRet)
            {
                return bRet;
            }
            bRet = GetAddonCardProfile(ref fileInfoTbl, ref newconfig);
            // The table has entries but the selected config could not be read, or no entry is
            // marked selected. Every group is removed so that the next read finds an empty table
            // and GenerateProfile writes a fresh default.
            if ((newconfig == null) && (fileInfoTbl.Count > 0))
            {
                foreach (ICFileInfoIndex item in fileInfoTbl)
                {
                    m_profileManager.RemoveGroup(item);
                }
                fileInfoTbl = null;
                newconfig = null;
                bRet = GetAddonCardProfile(ref fileInfoTbl, ref newconfig);
                // If regeneration also fails, Configuration keeps its metadata default and the
                // combo box stays empty.
                if ((!bRet) || (newconfig == null))
                {
                    return bRet;
                }
            }
            // Assigning a new object fires OnConfigurationPropertyChanged, which updates the
            // pattern, slider and color controls and writes the config to the card.
            this.Configuration = newconfig;
            // Fills the combo box only after the table is final, so the selection index matches
            // the stored IsSelected flags.
            RefreshProfileInfos(fileInfoTbl);
            bRet = true;
            return bRet;
        }
        private bool GetAddonCardProfile(ref List<ICFileInfoIndex> fileInfoTbl, ref ICLedConfig devCfg)
        {
            bool bRet = false;
            ICFileInfoIndex selection = null;
            int iIndex = 0;
            
            // Makes sure m_profileManager exists before the table is read.
            InitProfileIndexTable();
            fileInfoTbl = new List<ICFileInfoIndex>();
            RetrieveProfileIndexTable(ref fileInfoTbl);
            // An empty table means nothing has been stored yet. A default profile is written, and
            // the table is read again so the caller gets the new entry in fileInfoTbl.
            if (fileInfoTbl.Count <= 0)
            {
                //Generate Profile
                bRet = GenerateProfile(out devCfg);
                RetrieveProfileIndexTable(ref fileInfoTbl);
            }
            else
            {
                //get selection fileInfoObj
                iIndex = ICFileInfoIndex.IndexOfSelection(fileInfoTbl);
                if (iIndex >= 0)
                {
                    selection = fileInfoTbl[iIndex];
                    bRet = RetrieveProfileConfig(selection, out devCfg);
                }
            }
            return bRet;
        }
        private bool InitAddonCardObjects()
        {
            bool bRet = false;
            string prodName = string.Empty;

            // A new manager is made on each call. DorteRo_AddonCardObject must run before
            // IsSupported is read.
            m_devMgmnt = new PeripheralDeviceManagement();
            m_devMgmnt.DorteRo_AddonCardObject();
            bRet = m_devMgmnt.IsSupported;
            // The effect buttons are only built here when the card is supported.
            // AddonCardPanel_Loaded builds them for the unsupported case.
            if (bRet)
                Create_Sync_Pattern_But_Common_Effect();

            return bRet;
        }
        private void AddonCardPanel_Loaded(object sender, RoutedEventArgs e)
        {
            m_loger.Info("AddonCardPanel_Loaded is enter");

            ICLedConfig devdefaultconfig = null;

            // With no usable device, only the effect buttons are shown; no profile is read and
            // nothing is written.
            if ((m_devMgmnt == null) || (!m_devMgmnt.IsSupported))
            {
                Create_Sync_Pattern_But_Common_Effect();
                return;
            }
            // Reloads the stored config for the current combo selection. Assigning a clone gives a
            // new object, so the change callback refreshes the controls and the card.
            RetrieveProfileConfig(this.ProfileGroupSelection, out devdefaultconfig);
            if ((this.Configuration != null) && (devdefaultconfig != null))
            {
                this.Configuration = (ICLedConfig)devdefaultconfig.Clone();
            }
            // Runs even when no stored config was found, so the swatch, saved description and
            // control enablement follow whatever Configuration holds.
            ChangeColorAreaRectangle(this.Configuration);
            UpdateDescription4ProfileIndexTable(this.ProfileGroupSelection);
            EnableUI4ColorPicker(this.Configuration.EffectMode);
            EnableUI4BrightnessAndSpeed(this.Configuration.EffectMode);
        }
        private void AddonCardPanel_Unloaded(object sender, RoutedEventArgs e)
        {
            m_loger.Info("AddonCardPanel_Unloaded is enter");
        }

        /// <summary>
        /// Builds the first-run profile: static mode, brightness and speed level 2, and a fixed
        /// color in LedColor0. It is stored under KeyIndex 0, marked selected, with a localized
        /// default description. The config is returned through pCurrentConfigs even if saving
        /// fails; only the return value reports the save.
        /// </summary>
        private bool GenerateProfile(out ICLedConfig pCurrentConfigs)
        {
            ICLedConfig newconfig = null;
            ICFileInfoIndex newFileInfo = null;
            String newDescription = null;

            pCurrentConfigs = new ICLedConfig();
            newconfig = new ICLedConfig()
            {
                BrightnessLv = 2,
                SpeedLv = 2,
                EffectMode = ICLightingEffectModes.Mode_Static,
                LedColor0 = 0x00ff0000,
            };
            pCurrentConfigs = newconfig;
            newFileInfo = new ICFileInfoIndex();
            newFileInfo.KeyIndex = 0;
            newFileInfo.APPIndex = ICAPPTypes.APP_IC_LED;
            CulturesHelper.GetProfileDefaultDescription(newFileInfo.KeyIndex, out newDescription);
            newFileInfo.Description = newDescription;
            newFileInfo.IsSelected = true;
            return UpdateProfileIndexTable(newFileInfo, pCurrentConfigs);
        }
        private void Create_Sync_Pattern_But_Common_Effect()
        {
            // The collection is reused and cleared, so calling this again (as UICulture does) does
            // not add duplicate buttons.
            if(Sync_But == null)
                Sync_But = new ObservableCollection<Pattern_But_Usercontrol.Pattern_Info>();
            else
                    Sync_But.Clear();
            // Adds six buttons in a fixed order. Each PatternType is a UiPatterns value stored as
            // int, which UserControl1_OnPatternChange later maps to an effect mode through
            // PatternConverter.ToLibLedMode. The names are fixed strings.
            Pattern_But_Usercontrol.Pattern_Info newInfo = new Pattern_But_Usercontrol.Pattern_Info();
            newInfo.PatternType = (int)UiPatterns.Type_Static;
            newInfo.PatternName = "STATIC";
            Sync_But.Add(newInfo);
            newInfo = new Pattern_But_Usercontrol.Pattern_Info();
            newInfo.PatternType = (int)UiPatterns.Type_Breath;
            newInfo.PatternName = "PULSE";
            Sync_But.Add(newInfo);
            newInfo = new Pattern_But_Usercontrol.Pattern_Info();
            newInfo.PatternType = (int)UiPatterns.Type_SinglePress;
            newInfo.PatternName = "FLASH";
            Sync_But.Add(newInfo);
            newInfo = new Pattern_But_Usercontrol.Pattern_Info();
            newInfo.PatternType = (int)UiPatterns.Type_Lightning;
            newInfo.PatternName = "CYCLE";
            Sync_But.Add(newInfo);
            newInfo = new Pattern_But_Usercontrol.Pattern_Info();
            newInfo.PatternType = (int)UiPatterns.Type_Wave;
            newInfo.PatternName = "WAVE";
            Sync_But.Add(newInfo);
            newInfo = new Pattern_But_Usercontrol.Pattern_Info();
            newInfo.PatternType = (int)UiPatterns.Type_LightsOff;
            newInfo.PatternName = "OFF";
            Sync_But.Add(newInfo);
            // Hands the rebuilt list to the pattern control.
            Pattern_Obj.Pattern_List_Property = Sync_But;     
        }
        private void ChangeColorAreaRectangle(ICLedConfig newConfig)
        {
            LinearGradientBrush rainbowBrush = null;
            Color newMediaColor;

            // ColorShift and Spectrum show the rainbow brush resource instead of a single color.
            // If that resource is not found, the break leaves the current fill unchanged. Every
            // other mode shows LedColor0 as a solid brush.
            switch (newConfig.EffectMode)
            {
                case ICLightingEffectModes.Mode_ColorShift:
                case ICLightingEffectModes.Mode_Spectrum:
                    rainbowBrush = this.TryFindResource("Gbt.CPNT.Brushes.Rainbow") as LinearGradientBrush;
                    if (rainbowBrush != null)
                    {
                        this.ColorAreaRectangle.Fill = rainbowBrush;
                        return;
                    }
                    break;
                default:
                    newMediaColor = LedConverter.ToMediaColor(newConfig.LedColor0); 
                    this.ColorAreaRectangle.Fill = new SolidColorBrush(newMediaColor); 
                    break;

            }
        }
        /// <summary>
        /// Overload used by the color picker handler to show a color directly, without going
        /// through a config.
        /// </summary>
        private void ChangeColorAreaRectangle(Color newMediaColor)
        {
            this.ColorAreaRectangle.Fill = new SolidColorBrush(newMediaColor);
        }
        //OnConfigurationPropertyChanged
        private void HandleOnConfigurationPropertyChanged(ICLedConfig args)
        {
            // Runs after Configuration is replaced. The change handlers are detached first, so
            // setting the pattern selection, slider values and picker color does not fire them and
            // write or save the same config again. They are attached again afterwards, and the
            // card is written once at the end. A null config returns before anything is detached.
            UiPatterns patternshow = UiPatterns.Type_Default;
            bool bEnableEventHandler = false;

            if (args == null)
            {
                return;
            }

            m_loger.Info("HandleOnConfigurationPropertyChanged is enter");
            EnableEventHandler4ucColorPicker(bEnableEventHandler);
            EnableEventHandler4Pattern_ButUserControl(bEnableEventHandler);
            EnableEventHandler4BrightnessAndSpeed(bEnableEventHandler);

            //update Pattern Mode
            patternshow = PatternConverter.ToGenUiPattern((UleLightingEffectModes)args.EffectMode);
            Pattern_Obj.Set_But_Selected((int)patternshow);
            //update arg values
            B_Args.Value = args.BrightnessLv;
            S_Args.Value = args.SpeedLv;
            //update color picker ui
            ChangeColorAreaRectangle(args);
            // The picker gets LedColor0 even in rainbow modes, where the swatch shows the gradient
            // instead.
            Color newMediaColor = LedConverter.ToMediaColor(args.LedColor0);
            this.Color_Area_Control.SetColor(newMediaColor);

            bEnableEventHandler = true;
            EnableEventHandler4ucColorPicker(bEnableEventHandler);
            EnableEventHandler4Pattern_ButUserControl(bEnableEventHandler);
            EnableEventHandler4BrightnessAndSpeed(bEnableEventHandler);
            // Uses this.Configuration, which by now is the object passed in as args.
            Win32UpdateRgbControl(this.Configuration);
        }
        //SettingsByPowerResume
        private bool SettingsByPowerResume()
        {
            // Reapplies the selected profile after resume or a status message. It returns false
            // when there is no selection, no manager, or the read fails. Otherwise it assigns a
            // clone, which makes the change callback write to the card.
            bool bRet = false;
            ICLedConfig pCurrentConfig = null;

            bRet = RetrieveProfileConfig(this.ProfileGroupSelection, out pCurrentConfig);
            if (!bRet)
            {
                return bRet;
            } 
            if ((this.Configuration != null) && (pCurrentConfig != null))
            {
                this.Configuration = (ICLedConfig)pCurrentConfig.Clone();
            }
            ChangeColorAreaRectangle(this.Configuration);
            UpdateDescription4ProfileIndexTable(this.ProfileGroupSelection);
            return bRet;
        }
        //StartPowerResumeTimer
        private void StartPowerResumeTimer(TimeSpan newInterval)
        {
            // A new timer is made for each call and works as a one-shot, because its Tick handler
            // stops it. Two quick resumes give two timers and two reapplies.
            DispatcherTimer powerResumeTimer = new DispatcherTimer();

            powerResumeTimer.Tick += PowerModeResumeTimer_Tick;
            powerResumeTimer.Interval = newInterval;
            powerResumeTimer.Start();
        }
        /// <summary>
        /// Only a DispatcherTimer sender is handled; it is stopped before reapplying, so each timer
        /// fires once.
        /// </summary>
        private void PowerModeResumeTimer_Tick(object sender, EventArgs e)
        {
            DispatcherTimer elapsedTimer = null;

            elapsedTimer = sender as DispatcherTimer;
            if (elapsedTimer == null)
            {
                return;
            }
            elapsedTimer.Stop();
            SettingsByPowerResume();
        }

        //EnableUI4ColorPicker
        private void EnableUI4ColorPicker(ICLightingEffectModes mode)
        {
            // Only static, breath, single-press and lightning accept a user color. Other modes dim
            // the picker to 0.5 and disable it.
            switch (mode)
            {
                case ICLightingEffectModes.Mode_Static:
                case ICLightingEffectModes.Mode_Breath:
                case ICLightingEffectModes.Mode_SinglePress:
                case ICLightingEffectModes.Mode_Lightning:
                    this.Color_Area_Control.Opacity = 0.9;
                    this.Color_Area_Control.IsEnabled = true;
                    break;
                default:
                    this.Color_Area_Control.Opacity = 0.5;
                    this.Color_Area_Control.IsEnabled = false;
                    break;
            }
        }

        //EnableEventHandler4ucColorPicker
        private void EnableEventHandler4ucColorPicker(bool bEnableEventHandler)
        {
            // Attaching the same delegate twice would make the handler run twice per change.
            // Callers therefore pair a disable with each enable, as
            // HandleOnConfigurationPropertyChanged does.
            if (bEnableEventHandler)
            {
                this.Color_Area_Control.OnColorChange += this.UserControl1_OnColorChange;
            }
            else
            {
                this.Color_Area_Control.OnColorChange -= this.UserControl1_OnColorChange;
            }
        }
        /// <summary>
        /// Stores the picked color in LedColor0. The swatch is repainted only for the listed modes,
        /// so ColorShift and Spectrum keep the rainbow. The card is then written and the profile
        /// saved.
        /// </summary>
        private void UserControl1_OnColorChange(object sender, ColorEvent e)
        {
            uint newColor = e.Color_Value;

            if ((this.Configuration == null) && (!m_devMgmnt.IsSupported))
            {
                return;
            }

            this.Configuration.LedColor0 = newColor;
            Color newMediaColor = LedConverter.ToMediaColor(newColor);

            switch (this.Configuration.EffectMode)
            {
                case ICLightingEffectModes.Mode_Static:
                case ICLightingEffectModes.Mode_Breath:
                case ICLightingEffectModes.Mode_SinglePress:
                case ICLightingEffectModes.Mode_Lightning:
                case ICLightingEffectModes.Mode_Off:
                    ChangeColorAreaRectangle(newMediaColor);
                    break;
            }

            Win32UpdateRgbControl(this.Configuration);
            UpdateProfile(this.Configuration);
        }
        //EnableEventHandler4Pattern_ButUserControl
        private void EnableEventHandler4Pattern_ButUserControl(bool bEnableEventHandler)
        {
            if (bEnableEventHandler)
            {
                this.Pattern_Obj.OnRGBPatternChange += this.UserControl1_OnPatternChange;
            }
            else
            {
                this.Pattern_Obj.OnRGBPatternChange -= this.UserControl1_OnPatternChange;
            }
        }
        /// <summary>
        /// Maps the clicked button to an effect mode, updates which controls are usable, and stores
        /// the mode. LedColor0 and LedColor1 are then adjusted before the card is written and the
        /// profile saved.
        /// </summary>
        private void UserControl1_OnPatternChange(object sender, Pattern_But_Usercontrol.PatternEvent e)
        {
            int newPatternType = e.Pattern_Type;
            ICLightingEffectModes newLibLedMode = (ICLightingEffectModes)(-1);

            if (this.Configuration == null)
            {
                return;
            }
            newLibLedMode = (ICLightingEffectModes)PatternConverter.ToLibLedMode(newPatternType);
            EnableUI4ColorPicker(newLibLedMode);
            EnableUI4BrightnessAndSpeed(newLibLedMode);
            this.Configuration.EffectMode = newLibLedMode;

            // Off keeps the last real color in LedColor1 and blanks LedColor0. Example: LedColor0
            // = 0x00123456 gives LedColor1 = 0x00123456 and LedColor0 = 0. If LedColor0 is already
            // 0, LedColor1 keeps its earlier value.
            if (newLibLedMode == ICLightingEffectModes.Mode_Off)
            {
                if (this.Configuration.LedColor0 != 0x00000000)
                {
                    this.Configuration.LedColor1 = this.Configuration.LedColor0;
                }
                this.Configuration.LedColor0 = 0x00000000;
            }
            else
            {
                // Leaving Off: a blank LedColor0 (either 0x00000000 or 0xff000000) is restored
                // from LedColor1 when that is non-zero. LedColor1 is then cleared, so in the
                // example above LedColor0 returns to 0x00123456.
                if ((this.Configuration.LedColor0 == 0x00000000) || (this.Configuration.LedColor0 == 0xff000000))
                {
                    if (this.Configuration.LedColor1 != 0x00000000)
                    {
                        this.Configuration.LedColor0 = this.Configuration.LedColor1;
                    }
                }
                this.Configuration.LedColor1 = 0x00000000;
            }
           
            ChangeColorAreaRectangle(this.Configuration);
            Win32UpdateRgbControl(this.Configuration);
            UpdateProfile(this.Configuration);
        }

        //EnableUI4BrightnessAndSpeed
        private void EnableUI4BrightnessAndSpeed(ICLightingEffectModes mode)
        {
            // The speed slider is hidden for Off and Static and shown at 0.9 opacity otherwise.
            // The brightness slider is disabled and collapsed for every mode.
            switch (mode)
            {
                case ICLightingEffectModes.Mode_Off:
                case ICLightingEffectModes.Mode_Static:
                    this.S_Args.IsEnabled = false;
                    this.S_Args.Visibility = Visibility.Collapsed;
                    break;
                default:
                    this.S_Args.IsEnabled = true;
                    this.S_Args.Visibility = Visibility.Visible;
                    this.S_Args.Opacity = 0.9;
                    break;
            }
            this.B_Args.IsEnabled = false;
            this.B_Args.Visibility = Visibility.Collapsed;
        }
        //EnableEventHandler4BrightnessAndSpeed
        private void EnableEventHandler4BrightnessAndSpeed(bool bEnableEventHandler)
        {
            // Attaches or detaches both sliders together; see EnableEventHandler4ucColorPicker for
            // the pairing rule.
            if (bEnableEventHandler)
            {
                this.B_Args.ValueChanged += this.B_Args_ValueChanged;
                this.S_Args.ValueChanged += this.S_Args_ValueChanged;
            }
            else
            {
                this.B_Args.ValueChanged -= this.B_Args_ValueChanged;
                this.S_Args.ValueChanged -= this.S_Args_ValueChanged;
            }
        }
        /// <summary>
        /// Ignores senders that are not Pattern_Args controls. The double value is truncated to int
        /// (3.7 becomes 3) before being stored, written and saved.
        /// </summary>
        private void B_Args_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double newValue = 0;

            if (!(sender is Pattern_Args_Usercontrol.Pattern_Args))
            {
                return;
            }
            newValue = e.NewValue;
            if (this.Configuration != null)
            {
                this.Configuration.BrightnessLv = (int)newValue;
                Win32UpdateRgbControl(this.Configuration);
                UpdateProfile(this.Configuration);
            }
        }
        /// <summary>
        /// Same flow as B_Args_ValueChanged, but for SpeedLv; the cast to int truncates the slider
        /// value.
        /// </summary>
        private void S_Args_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double newValue = 0;
            if(!(sender is Pattern_Args_Usercontrol.Pattern_Args))
            {
                return;
            }
            newValue = e.NewValue;
            if (this.Configuration != null)
            {
                this.Configuration.SpeedLv = (int)newValue;
                Win32UpdateRgbControl(this.Configuration);
                UpdateProfile(this.Configuration);
            }
        }

        /// <summary>
        /// A null config throws ArgumentException. LedColor0 is split into r, g and b, and the call
        /// sends speed level and mode as int values.
        /// </summary>
        private void Win32UpdateRgbControl(ICLedConfig sourceArgs)
        {
            int r = 0;
            int g = 0;
            int b = 0;

            if (sourceArgs == null)
            {
                throw new ArgumentException();
            }

            LedConverter.ToColorValue(sourceArgs.LedColor0, out r, out g, out b);
            m_devMgmnt.SetLEDEffect(r, g, b, sourceArgs.SpeedLv, (int)(sourceArgs.EffectMode), true);
            
        }
        /// <summary>
        /// Sends a plain color in static mode with speed 0. It throws NotSupportedException when
        /// the device is missing or unsupported; Configuration and the stored profile are not
        /// touched.
        /// </summary>
        private void Win32UpdateRgbControl(uint newColor)
        {
            int r = 0;
            int g = 0;
            int b = 0;

            if ((m_devMgmnt == null) || (!m_devMgmnt.IsSupported))
            {
                throw new NotSupportedException();
            }

            LedConverter.ToColorValue(newColor, out r, out g, out b);
            m_devMgmnt.SetLEDEffect(r, g, b, 0, (int)(ICLightingEffectModes.Mode_Static), true);
        }
        /// <summary>
        /// A null list is ignored. The list is cleared first, so afterwards it holds exactly one
        /// descriptor with fixed values and an empty Ext_Desp dictionary.
        /// </summary>
        private static void GenerateRgbAddonCard(ref List<Device_Capability_Desp> newDeviceCapabilityDesps)
        {
            Device_Capability_Desp newRgbDevCapDesp = null;
            if (newDeviceCapabilityDesps == null)
            {
                return;
            }
            if (newDeviceCapabilityDesps.Count > 0)
            {
                newDeviceCapabilityDesps.Clear();
            }
            newRgbDevCapDesp = new Device_Capability_Desp();
            newRgbDevCapDesp.Support_Flag = 16;
            newRgbDevCapDesp.Device_Category_ID = 22;
            newRgbDevCapDesp.Device_ID = 0;
            newRgbDevCapDesp.Device_Desp_Name = "DorteRo AddonCard";
            newRgbDevCapDesp.Ext_Desp = new Dictionary<string, string>();
            newDeviceCapabilityDesps.Add(newRgbDevCapDesp);
        }
        /// <summary>
        /// Saves the config under the current combo selection. When nothing is selected, the
        /// selection is null and is passed through as is.
        /// </summary>
        private void UpdateProfile(ICLedConfig config)
        {
            ICFileInfoIndex destinationItem = null;

            destinationItem = this.ProfileGroupSelection;
            UpdateProfileIndexTable(destinationItem, config);
        }
        /// <summary>
        /// An empty list returns at once. If the combo already has items, entries are merged by
        /// primary key: a match is updated in place, and a new entry is cloned and inserted before
        /// the last combo item (index Count - 1). An empty combo gets clones of every entry in
        /// order. The selected index is taken from the incoming list, or 0 when none is flagged.
        /// The add button is only ever switched on here, never off.
        /// </summary>
        public void RefreshProfileInfos(List<ICFileInfoIndex> newUserConfiguration)
        {
            int iIndex = 0;
            int pIndex = 0;
            int uIndex = 0;

            if (newUserConfiguration.Count == 0)
            {
                return;
            }
            if (this.UcProfileComboBox.Configurations.Count > 0)
            {
                foreach (ICFileInfoIndex item in newUserConfiguration)
                {
                    pIndex = ICFileInfoIndex.IndexOfPrimaryKey(UcProfileComboBox.Configurations, item);
                    if (pIndex >= 0)
                    {
                        this.UcProfileComboBox.Configurations[pIndex].KeyIndex = item.KeyIndex;
                        this.UcProfileComboBox.Configurations[pIndex].APPIndex = item.APPIndex;
                        this.UcProfileComboBox.Configurations[pIndex].Description = item.Description;
                        this.UcProfileComboBox.Configurations[pIndex].CreatedTime = item.CreatedTime;
                        this.UcProfileComboBox.Configurations[pIndex].IsSelected = item.IsSelected;
                    }
                    else
                    {
                        uIndex = this.UcProfileComboBox.Configurations.Count - 1;
                        this.UcProfileComboBox.Configurations.Insert(uIndex, (ICFileInfoIndex)item.Clone());
                    }
                }
            }
            else
            {
                foreach (ICFileInfoIndex item in newUserConfiguration)
                {
                    this.UcProfileComboBox.Configurations.Add((ICFileInfoIndex)item.Clone());
                }
            }
            iIndex = ICFileInfoIndex.IndexOfSelection(newUserConfiguration);
            if (iIndex < 0)
            {
                iIndex = 0;
            }
            this.UcProfileComboBox.SelectedIndex = iIndex;
            if (!UcProfileComboBox.IsEnabledAddButton)
            {
                UcProfileComboBox.IsEnabledAddButton = (this.UcProfileComboBox.Configurations.Count > 0);
            }
        }
        #endregion

        #region Handle Event
        /// <summary>
        /// Runs when the profile combo selection changes. The first load (nothing removed) only
        /// lines SelectedIndex up with the added item. Any later change loads the new group's
        /// config, assigns a clone so the callback refreshes the UI and card, and saves the group.
        /// </summary>
        private void UcProfileComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ProfileComboBox senderObj = null;
            string pCurrentDescription = string.Empty;
            int iIndex = 0;
            ICLedConfig pCurrentConfig = null;

            senderObj = (sender as ProfileComboBox);
            if (senderObj == null)
            {
                return;
            }
            m_loger.Info("UcProfileComboBox_SelectionChanged is enter.");
            if (this.Configuration == null)
            {
                return;
            }
            // The SelectedIndex assignment below fires this handler again, with the earlier item
            // in RemovedItems.
            if ((e.RemovedItems.Count == 0) && (e.AddedItems.Count > 0))
            {
                m_loger.Info("Loading for the first time, the e.RemovedItems.Count is empty");
                iIndex = senderObj.Configurations.IndexOf((e.AddedItems[0]) as ICFileInfoIndex);
                if (this.UcProfileComboBox.SelectedIndex != iIndex)
                {
                    this.UcProfileComboBox.SelectedIndex = iIndex;
                }
            }
            else
            {
                RetrieveProfileConfig(this.ProfileGroupSelection, out pCurrentConfig);
                if ((this.Configuration != null) && (pCurrentConfig != null))
                {
                    this.Configuration = (ICLedConfig)pCurrentConfig.Clone();
                }

                ChangeColorAreaRectangle(this.Configuration);
                UpdateDescription4ProfileIndexTable(this.ProfileGroupSelection);
            }
        }
        /// <summary>
        /// Writes the current Configuration to the chosen path as XML. Any exception is logged and
        /// swallowed.
        /// </summary>
        private void UcProfileComboBox_ExportButtonClick(object sender, ProfileExportButtonClickRoutedEventArgs e)
        {
            if (!(sender is ProfileComboBox))
            {
                return;
            }
            try
            {
                ICXmlGenerater.SerializeObjectToXML<ICLedConfig>(this.Configuration, e.NewFilePath);
            }
            catch (Exception exception)
            {
                m_loger.Info(exception);
                return;
            }
        }
        /// <summary>
        /// A successful import replaces Configuration, which updates the controls and the card, and
        /// then saves it under the current group. If deserializing throws, Configuration is left
        /// unchanged and the error is only logged.
        /// </summary>
        private void UcProfileComboBox_ImportButtonClick(object sender, ProfileImportButtonClickRoutedEventArgs e)
        {
            ICLedConfig newConfig = null;
            if (!(sender is ProfileComboBox))
            {
                return;
            }
            try
            {
                newConfig = ICXmlGenerater.SerializeObjectFromXML<ICLedConfig>(e.NewFilePath);
                this.Configuration = newConfig;
                UpdateProfile(this.Configuration);
            }
            catch (Exception exception)
            {
                m_loger.Info(exception);
                return;
            }
        }
        /// <summary>
        /// Saves the renamed group and marks the event handled so the combo does not process it
        /// further.
        /// </summary>
        private void UcProfileComboBox_EditButtonClick(object sender, ProfileEditButtonClickRoutedEventArgs e)
        {
            if (!(sender is ProfileComboBox))
            {
                return;
            }
            if (e.NewItem == null)
            {
                return;
            }
            UpdateDescription4ProfileIndexTable(e.NewItem);
            e.Handled = true;
        }
        /// <summary>
        /// Copies the source group's stored data into the destination group. The result is only
        /// logged; the event is marked handled either way.
        /// </summary>
        private void UcProfileComboBox_AddButtonClick(object sender, ProfileAddButtonClickRoutedEventArgs e)
        {
            if (!(sender is ProfileComboBox))
            {
                return;
            }
            if ((e.SourceItem == null) || (e.DestinationItem == null))
            {
                return;
            }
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
        /// Removes each listed group, then flags the current item as selected and saves it. It
        /// returns early when nothing is to be removed.
        /// </summary>
        private void UcProfileComboBox_RemoveButtonClick(object sender, ProfileRemoveButtonClickRoutedEventArgs e)
        {
            if (!(sender is ProfileComboBox))
            {
                return;
            }
            if (e.CurrentItem == null)
            {
                return;
            }
            if (e.RemovedItems.Count == 0)
            {
                return;
            }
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
        #endregion

        #region Profile Methods
        // InitProfileIndexTable
        private void InitProfileIndexTable()
        {
            // Keeps a single manager for the life of the panel.
            if (m_profileManager != null)
            {
                return;
            }
            m_profileManager = new ICFunctionSimplePreference<ICLedConfig>(ICAPPTypes.APP_IC_LED);
        }

        // RetrieveProfileIndexTable
        private void RetrieveProfileIndexTable(ref List<ICFileInfoIndex> pUserConfiguration)
        {
            // A null list is ignored. The list is cleared before reading, so a second read
            // replaces entries instead of appending them.
            if (pUserConfiguration == null)
            {
                return;
            }
            if (pUserConfiguration.Count > 0)
            {
                pUserConfiguration.Clear();
            }
            if (m_profileManager == null)
            {
                return;
            }
            m_profileManager.Read(ref pUserConfiguration);
        }
        /// <summary>
        /// Stores config under the given index entry through Add. A null config or a missing
        /// manager returns false.
        /// </summary>
        private bool UpdateProfileIndexTable(ICFileInfoIndex newFileInfoIndex, ICLedConfig newConfig)
        {
            bool bRet = false;

            if (newConfig == null)
            {
                return bRet;
            }
            if (m_profileManager == null)
            {
                return bRet;
            }
            bRet = m_profileManager.Add(newFileInfoIndex, newConfig);
            return bRet;
        }
        private bool RemoveProfileIndexTable(ICFileInfoIndex currentItem, IList<ICFileInfoIndex> removeItems)
        {
            bool bRet = false;

            if ((currentItem == null) || (removeItems == null) || (removeItems.Count == 0))
            {
                return bRet;
            }
            if (m_profileManager == null)
            {
                return bRet;
            }

            foreach (ICFileInfoIndex item in removeItems)
            {
                m_profileManager.RemoveGroup(item);
            }
            currentItem.IsSelected = true;
            bRet = m_profileManager.UpdateGroup(currentItem);
            return bRet;
        }
        /// <summary>
        /// Saves the group entry, including its description and IsSelected flag. A null target
        /// returns false.
        /// </summary>
        private bool UpdateDescription4ProfileIndexTable(ICFileInfoIndex targetItem)
        {
            bool bRet = false;

            if (targetItem == null)
            {
                return bRet;
            }
            bRet = m_profileManager.UpdateGroup(targetItem);
            return bRet;
        }
        /// <summary>
        /// Returns false for a null item or a missing manager; otherwise returns CopyGroup's
        /// result.
        /// </summary>
        private bool CopyProfileIndexTable(ICFileInfoIndex sourceItem, ICFileInfoIndex destinationItem)
        {
            bool bRet = false;

            if ((sourceItem == null) || (destinationItem == null))
            {
                return bRet;
            }
            if (m_profileManager == null)
            {
                return bRet;
            }
            bRet = m_profileManager.CopyGroup(sourceItem, destinationItem);
            return bRet;
        }
        /// <summary>
        /// pCurrentConfig is set to null first, so callers see null after any early return or
        /// failed read.
        /// </summary>
        private bool RetrieveProfileConfig(ICFileInfoIndex sourceItem, out ICLedConfig pCurrentConfig)
        {
            bool bRet = false;

            pCurrentConfig = null;
            if (sourceItem == null)
            {
                return bRet;
            }
            if (m_profileManager == null)
            {
                return bRet;
            }
            bRet = m_profileManager.ReadProfile(sourceItem, out pCurrentConfig);
            return bRet;
        }
        #endregion

        #region IGBT_Usercontrol_Interface
        /// <summary>
        /// Does nothing for this panel.
        /// </summary>
        public void SyncUI(UI_Ini_Device_Args_Class DevInfo)
        {
            return;
        }
        // sync device in combobox
        public void SyncDevice(List<GBT_Comm_Fun.Device_Sync_Info> lsDevInfo)
        {
            // lsDevInfo must not be null, or the foreach throws. If any listed device has category
            // Category_RGB_Custom, the method returns without change. Otherwise the stored profile
            // is reapplied as in Loaded.
            bool Sync_Match = false;
            ICLedConfig devdefaultconfig = null;

            foreach (Device_Sync_Info item in lsDevInfo)
            {
                Sync_Match = (item.Device_Category_ID == Category_ID_Enum.Category_RGB_Custom);
                if (Sync_Match)
                {
                    break;
                }
            }
            if (Sync_Match)
            {
                return;
            }
            RetrieveProfileConfig(this.ProfileGroupSelection, out devdefaultconfig);
            if ((this.Configuration != null) && (devdefaultconfig != null))
            {
                this.Configuration = (ICLedConfig)devdefaultconfig.Clone(); 
            }
            ChangeColorAreaRectangle(this.Configuration);
            UpdateDescription4ProfileIndexTable(this.ProfileGroupSelection);

        }

        // sync RGB color
        public void SyncRGB(uint uiColor)
        {
            // When the top byte of uiColor equals 0x45, a fixed spectrum effect (brightness 9,
            // speed 5) is sent instead of a color. Any other value is sent as a static color
            // through the uint overload. Neither path changes Configuration or the stored profile.
            if (!m_devMgmnt.IsSupported)
            {
                return;
            }
            if ((uiColor >> 24 & 0xFF) == 0x45)
            {
                ICLedConfig newConfig = new ICLedConfig();
                newConfig.BrightnessLv = 9;
                newConfig.SpeedLv = 5;
                newConfig.EffectMode = ICLightingEffectModes.Mode_Spectrum;
                Win32UpdateRgbControl(newConfig);
            }
            else
            {
                Win32UpdateRgbControl(uiColor);
            }
        }

        //Caps USB device owner
        public bool CheckUSBDeviceOwner(out Device_Capability_Desp devInfo, string devpath)
        {
            // Always reports false with an empty descriptor, so this panel claims no USB device.
            bool bRet = false;

            devInfo = null;
            devInfo = new Device_Capability_Desp();
            return bRet;
        }

        // Multi Language
        public void UICulture(string CurrentUICulture)
        {
            // The short name is compared case-sensitively. When the locale is unchanged, the
            // method returns before reloading resources or rebuilding the buttons.
            CultureInfo ci_eng = new CultureInfo("en-US");
            string newShortName = string.Empty;
            string newFileName = string.Empty;

            if (m_culturesHelper == null)
            {
                m_culturesHelper = new CulturesHelper();
            }
            m_culturesHelper.ToFileName(CurrentUICulture, out newShortName, out newFileName);
            if (string.Compare(newShortName, this.LocaleName, false, ci_eng) == 0)
            {
                return;
            }
            this.LocaleName = newShortName;
            // languageset
            LoadLanguageFile(newFileName);

            //Set Multi Language for each control
            this.Pattern_Obj.Set_Lang(CurrentUICulture);
            // The button list is rebuilt after the pattern control's language changes.
            Create_Sync_Pattern_But_Common_Effect();
            this.B_Args.LocaleName = CurrentUICulture;
            this.S_Args.LocaleName = CurrentUICulture;
            
        }
    
        // Recieve Sys Msg   
        public void Message_handler(int message, IntPtr wParam, IntPtr lParam)
        {
            // The two checks are independent. The status message reapplies the profile at once,
            // while a resume waits one second on a timer first.
            m_loger.Info("DorteRo AddonCard Message_handler is enter");
            if (message == GBT_RGB_STATUS)
            {
                SettingsByPowerResume();
            }
            if (message == WM_POWERBROADCAST)
            {
                if (wParam.ToInt32() == PBT_APMRESUMESUSPEND)
                {
                    StartPowerResumeTimer(TimeSpan.FromMilliseconds(1000));
                }
            }
        }

        //Get Setting UI
        public System.Windows.Controls.Page Get_Setting_Page()
        {
            // This panel supplies no settings page.
            return null;
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// Only sets IsDisposed; the disposing flag is not used.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.IsDisposed)
            {
                this.IsDisposed = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Backing property for the active config. Its change callback drives
        /// HandleOnConfigurationPropertyChanged. WPF shares the metadata default object across all
        /// instances until Configuration is set.
        /// </summary>
        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(ICLedConfig),
                       typeof(AddonCardPanel), new PropertyMetadata(new ICLedConfig(), OnConfigurationPropertyChanged));
        private ICLedConfig Configuration
        {
            get { return (ICLedConfig)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        //ProfileGroupSelection
        public ICFileInfoIndex ProfileGroupSelection
        {
            // Returns null when the combo has no selection. Otherwise it returns the combo's own
            // item object, so changes to it, such as IsSelected in RemoveProfileIndexTable, show
            // in the combo list.
            get
            {
                int selectIndex = 0;

                selectIndex = UcProfileComboBox.SelectedIndex;
                if (selectIndex < 0)
                {
                    return null;
                }
                return this.UcProfileComboBox.Configurations[selectIndex];
            }
        }
        /// <summary>
        /// Starts as "en-US"; only UICulture sets it, after comparing short names.
        /// </summary>
        public static readonly DependencyProperty LocaleNameProperty = DependencyProperty.Register("LocaleName", typeof(String), typeof(AddonCardPanel)
                                                        , new PropertyMetadata("en-US"));
        public String LocaleName
        {
            get { return (String)GetValue(LocaleNameProperty); }
            private set { SetValue(LocaleNameProperty, value); }
        }
        public bool IsDisposed
        {
            get;
            protected set;
        }

        #endregion 

        #region IGBT_Usercontrol_Interface
        public event GBT_Capability_Event_delegate device_Plug_Event;
        public event GBT_Capability_Event_delegate UI_Event;
        /// <summary>
        /// Until set, every instance gets the metadata default list, and the constructor fills that
        /// list in place through GenerateRgbAddonCard.
        /// </summary>
        public static readonly DependencyProperty lstEventArgsProperty = DependencyProperty.Register("lstEventArgs", typeof(List<GBT_Comm_Fun.Device_Capability_Desp>), typeof(AddonCardPanel), new PropertyMetadata(new List<GBT_Comm_Fun.Device_Capability_Desp>()));
        public List<GBT_Comm_Fun.Device_Capability_Desp> lstEventArgs
        {
            get
            {
                return (List<GBT_Comm_Fun.Device_Capability_Desp>)GetValue(lstEventArgsProperty);
            }
            set
            {
                SetValue(lstEventArgsProperty, value);
            }
        }

        #endregion
        #region Constructor
        /// <summary>
        /// In design mode the constructor stops after InitializeComponent, so no device or profile
        /// code runs. The logger must exist before InitObjects, because the handlers it triggers
        /// write to it. If InitObjects fails, neither the capability list nor the Loaded and
        /// Unloaded handlers are set up.
        /// </summary>
        public AddonCardPanel()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
                List<GBT_Comm_Fun.Device_Capability_Desp> newRgbCap = null;

            this.m_devMgmnt = null;
            this.m_profileManager = null;
            this.Sync_But = null;
            this.m_culturesHelper = null;
            this.IsDisposed = false;
            this.m_loger = InternalLogManager.Instance.GetCurrentClassLogger();
            this.m_loger.Info("AddonCardPanel is creating.");
            if (!InitObjects())
            {
                this.m_loger.Info("Init AddonCardPanel Objects is failed, it cause by spddump.exe or ycc dll not exist.");
                return;
            }
            newRgbCap = this.lstEventArgs;
            GenerateRgbAddonCard(ref newRgbCap);
            this.Loaded += this.AddonCardPanel_Loaded;
            this.Unloaded += this.AddonCardPanel_Unloaded;
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Static callback that forwards to the instance handler. Any exception from the UI refresh
        /// or the card write is caught here, so it never reaches the code that set Configuration.
        /// </summary>
        private static void OnConfigurationPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            AddonCardPanel senderObj = null;
            ICLedConfig newConfig = null;
            try
            {
                senderObj = obj as AddonCardPanel;
                if (senderObj == null)
                {
                    return;
                }
                newConfig = (ICLedConfig)args.NewValue;
                senderObj.HandleOnConfigurationPropertyChanged(newConfig);
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
