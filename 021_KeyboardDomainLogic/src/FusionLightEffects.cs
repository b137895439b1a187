namespace KeyboardDomainLogic
{
    /// <summary>Keyboard lighting effects; the value is the effect byte sent to the device and saved in profiles.</summary>
    public enum FusionLightEffect
    {
        Static = 1,
        Breathing,
        Wave,
        FadeOnKeypress,
        Marquee,
        Ripple,
        FlashOnKeypress,
        Neon,
        RainbowMarquee,
        RainDrop,
        CircleMarquee,
        Hedge,
        Rotate,
        Custom1,
        Custom2,
        Custom3,
        Custom4,
        Custom5
    }

    /// <summary>Zone-RGB keyboard effects; 1..7 are the light bar's codes for the same effects.</summary>
    public enum FusionLightEffectZoneRgb
    {
        Static = 1,
        Breathing = 2,
        Wave = 3,
        Neon = 4,
        Sunset = 5,
        SunsetBreathing = 6,
        SunsetNeon = 7,
        Custom = 8
    }

    /// <summary>Light-bar effect codes, as Helpers maps the effect names.</summary>
    public enum FusionLightbarEffect
    {
        Static = 1,
        Breathing = 2,
        Wave = 3,
        Neon = 4,
        Sunset = 5,
        SunsetBreathing = 6,
        SunsetNeon = 7,
        Marquee = 8,
        RainDrop = 9,
        Hedge = 10,
        Rotate = 11,
        Curtain = 12,
        Comet = 13,
        Chase = 16
    }

    /// <summary>Light-bar colour number, as stored in the profiles.</summary>
    public enum FusionLightColor
    {
    }
}
