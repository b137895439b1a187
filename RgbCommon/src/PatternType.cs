namespace RgbCommon
{
    /// <summary>
    /// The lighting patterns as the pages store them in LEDParam.ledMode. The pages (008's
    /// names), the monitor capability (002's upper-case names) and the monitor driver (007's
    /// names) each name the patterns their own way; one pattern is one value under all its names,
    /// so a pattern picked on a page reaches the device. Numbers follow the lighting library's
    /// modes (Off 0, Still 1, Breath 2, Flash 3, DFlash 4, Cycle 5, Rainbow 6). DigitalA..G are the
    /// firmware patterns 18..24 (008 tests 17 &lt; ledMode &lt; 25), and ModRedEffect..ModPowerEffect
    /// must stay contiguous (008 tests the range).
    /// </summary>
    public enum PatternType
    {
        OFF = 0,
        Steady = 1,
        Breath = 2,
        Flash = 3,
        DFlash = 4,
        Cycling = 5,
        Rainbow = 6,
        ModRedEffect = 15,
        ModBlueEffect = 16,
        ModPowerEffect = 17,
        DigitalA = 18,
        DigitalB = 19,
        DigitalC = 20,
        DigitalD = 21,
        DigitalE = 22,
        DigitalF = 23,
        DigitalG = 24,
        CPUTemperature = 30,

        // Other firmware states the monitor driver knows and leaves as they are.
        Disable_SP = 40,
        Disable_Full_SP = 41,
        Mic_Onoff = 42,
        Mic_SP_Off = 43,
        Mic_SP_On = 44,
        Disable_SP_OF = 45,
        Disable_Full_SP_6 = 46,

        // The monitor driver's names (007).
        Static = Steady,
        Breathing = Breath,
        Double_Flash = DFlash,
        Cycle = Cycling,
        Monitor_Mode_EA = ModRedEffect,
        Monitor_Mode_EB = ModBlueEffect,
        Monitor_Mode_EC = ModPowerEffect,
        Star_Slide = DigitalA,
        Meteor = DigitalB,
        Shaking = DigitalC,
        Recover = DigitalD,
        Double_Meteor = DigitalE,
        Color_Stacking = DigitalF,
        Color_Cycle = DigitalG,

        // The monitor capability's names (002).
        VI_C_BLINK = OFF,
        STEADY = Steady,
        BREATH = Breath,
        PERCEPTION = Flash,
        SCOPE = DFlash,
        WING = Cycling,
        SURROUND = ModRedEffect,
        GREEN_SLOWPULSE = ModBlueEffect,
        GREEN_BLINK = ModPowerEffect,
        GREEN_FLASH = DigitalA,
        SELTEVIA_WAVE = DigitalB,
        BARRAGE_SIDE_UP = DigitalC,
        BARRAGE_SIDE_DOWN = DigitalD,
        CURTAIN = DigitalE,
        VI_CCOLOR_FADE = DigitalF,
        VI_CCOLOR_STAGGERED = DigitalG,

        // The sync page's names (010); they equal its animation modes of the same number.
        Pulse = Breath,
        Spectrum = Rainbow,
    }

    /// <summary>
    /// Which slider of a pattern's arguments changed; the value is the slider's Uid.
    /// </summary>
    public enum PatternTypeOperator
    {
        Brightness = 0,
        Speed = 1,
    }

    /// <summary>
    /// The monitor controller's modes (007 RGB_Monitor.SetLedEffect). STATIC, BREATHING, FLASH and
    /// CYCLE go to the controller as its mode byte and carry the ITE controllers' codes (Static 1,
    /// Pulse 2, Flash 3, Color cycle 4); the others are only told apart. The ten strip modes run
    /// from CM_LIGHT_CTRL_BLA_FF to CM_LIGHT_CTRL_BLA_JL with no other mode between (007 tests the
    /// range). The monitor capability's names (002) are the same modes under other names: each
    /// equals the mode that 007 picks for the same PatternType.
    /// </summary>
    public enum LMode_8297
    {
        CM_LIGHT_CTRL_STATIC = 1,
        CM_LIGHT_CTRL_BREATHING = 2,
        CM_LIGHT_CTRL_FLASH = 3,
        CM_LIGHT_CTRL_CYCLE = 4,
        CM_LIGHT_CTRL_DFLASH = 5,
        CM_LIGHT_CTRL_MONITOR_MODE_EA = 8,
        CM_LIGHT_CTRL_MONITOR_MODE_EB = 9,
        CM_LIGHT_CTRL_MONITOR_MODE_EC = 10,
        CM_LIGHT_CTRL_MPU_NEON = 32,
        CM_LIGHT_CTRL_MPU_CHK = 33,
        CM_LIGHT_CTRL_MPU_OFF = 34,
        CM_LIGHT_CTRL_MPU_SYNC = 35,
        CM_LIGHT_CTRL_MPU_DEMO = 36,
        CM_LIGHT_CTRL_BLA_FF = 48,
        CM_LIGHT_CTRL_BLA_FN = 49,
        CM_LIGHT_CTRL_BLA_FF_OF = 50,
        CM_LIGHT_CTRL_BLA_FF_RL = 51,
        CM_LIGHT_CTRL_BLA_FE = 52,
        CM_LIGHT_CTRL_BLA_FN_EN = 53,
        CM_LIGHT_CTRL_BLA_FE_RE = 54,
        CM_LIGHT_CTRL_BLA_JL_IL = 55,
        CM_LIGHT_CTRL_BLA_FE_SC = 56,
        CM_LIGHT_CTRL_BLA_JL = 57,

        // The monitor capability's names (002).
        Steady = CM_LIGHT_CTRL_STATIC,
        Perception = CM_LIGHT_CTRL_FLASH,
        Breath = CM_LIGHT_CTRL_BREATHING,
        Scope = CM_LIGHT_CTRL_DFLASH,
        Wing = CM_LIGHT_CTRL_CYCLE,
        Surround = CM_LIGHT_CTRL_MONITOR_MODE_EA,
        Green_Slowpulse = CM_LIGHT_CTRL_MONITOR_MODE_EB,
        Green_Blink = CM_LIGHT_CTRL_MONITOR_MODE_EC,
        Green_Flash = CM_LIGHT_CTRL_BLA_FN,
        SELTEVIA_Wave = CM_LIGHT_CTRL_BLA_FF_OF,
        BarrageSide_Up = CM_LIGHT_CTRL_BLA_FF_RL,
        BarrageSide_Down = CM_LIGHT_CTRL_BLA_FE,
        Curtain = CM_LIGHT_CTRL_BLA_FN_EN,
        ViVidColor_Fade = CM_LIGHT_CTRL_BLA_FE_RE,
        ViVidColor_Staggered = CM_LIGHT_CTRL_BLA_FE_SC,
        Lighting_ViVid_ColorBlink = CM_LIGHT_CTRL_MPU_NEON,
    }
}
