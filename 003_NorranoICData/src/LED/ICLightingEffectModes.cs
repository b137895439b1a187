namespace Norrano.IC.Data.LED
{
    /// <summary>
    /// Lighting effects. The numbers are those of the lighting library's effect modes (Off 0,
    /// Still 1, Breath 2, Flash 3, DFlash 4, Cycle 5, Rainbow 6), because the panels send
    /// (int)EffectMode to it. Each device family names them in its own way, so one number has
    /// several names; -1 means no mode.
    /// </summary>
    public enum ICLightingEffectModes
    {
        Unknown = -1,

        LightingMode_Off = 0,
        LightingMode_Still = 1,
        LightingMode_Breathe = 2,
        LightingMode_Flash = 3,
        LightingMode_Auto = 5,
        LightingMode_Wave = 6,
        LightingMode_DDr = 15,

        Mode_Off = 0,
        Mode_Static = 1,
        Mode_Breath = 2,
        Mode_SinglePress = 3,
        Mode_Lightning = 4,
        Mode_Spectrum = 5,
        Mode_ColorShift = 6,

        LELPC_EFAPP_COLOROFF = 0,
        LELPC_EFAPP_STATIC = 1,
        LELPC_EFAPP_BREATHING = 2,
        LELPC_EFAPP_STROBING = 3,
        LELPC_EFAPP_TWOCOLOR = 4,
        LELPC_EFAPP_ESPORTS = 5,
        LELPC_EFAPP_RAINBOW = 6,
    }
}
