/*
 * Two sets of on/off switches, general and keyboard, each created once in ComData and shared from
 * there.
 */
namespace ComHeader
{
    public class GeneralSetting
    {
        public bool EyeCare { get; set; } = true;
        public bool Bluetooth { get; set; } = true;
        public bool Brightness { get; set; } = true;
        public bool ChargeMode { get; set; } = true;
        public bool DisplayOutput { get; set; } = true;
        public bool NightLight { get; set; } = true;
        public bool NVCtrlPanel { get; set; } = true;
        public bool OsdSwitch { get; set; } = true;
        public bool PowerMode { get; set; } = true;
        public bool VolumeControl { get; set; } = true;
        public bool Wireless { get; set; } = true;
        /// <summary>
        /// Properties from here down have no initializer, so they start false, while every property
        /// above starts true.
        /// </summary>
        public bool KBPowerSave { get; set; }
        public bool AutoPanelRefreshRate { get; set; }
        public bool Calculator { get; set; }
        public bool DolbyAccess { get; set; }
        public bool DragonTool { get; set; }
        public bool MuxSwitch { get; set; }
        public bool OledCare { get; set; }
        public bool Xrite { get; set; }
    }

    public class KeyboardSetting
    {
        /// <summary>
        /// OnlyWhite and ThreeZoneKb start false; Macro is the only keyboard switch that starts
        /// true.
        /// </summary>
        public bool OnlyWhite { get; set; }
        public bool ThreeZoneKb { get; set; }
        public bool Macro { get; set; } = true;
    }
}
