namespace MB.CPNT.Internal.LED.DorteRo
{
    /// <summary>
    /// The pattern-button numbers of the panels: what a button's PatternType holds and what
    /// PatternConverter.ToLibLedMode turns into a lighting mode (0 Still, 1 Breath, 4 Flash,
    /// 9 Auto, 23 Wave, 8 Off, 11 Dynamic, 24..29 Ddr1..Ddr6). The panels' button names are
    /// aliases of the same numbers, so the button of a stored mode is found again.
    /// </summary>
    public enum UiPatterns
    {
        Type_Default = -1,
        Type_Still = 0,
        Type_Breath = 1,
        Type_Flash = 4,
        Type_Off = 8,
        Type_Auto = 9,
        Type_DFlash = 11,
        Type_Wave = 23,
        Type_DDR1 = 24,
        Type_DDR2 = 25,
        Type_DDR3 = 26,
        Type_DDR4 = 27,
        Type_DDR5 = 28,
        Type_DDR6 = 29,

        Type_Static = Type_Still,
        Type_SinglePress = Type_Flash,
        Type_Lightning = Type_DFlash,
        Type_LightsOff = Type_Off
    }
}
