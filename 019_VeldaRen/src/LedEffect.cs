namespace VeldaRen
{
    /// <summary>
    /// Lighting effect ids that LedPropertyUtil's catalogue switches on. 0 is left for "no effect matched".
    /// </summary>
    public enum LedEffect
    {
        Celiang = 1,
        Yanshi,
        Colorful,
        Stripe,
        Huxi,
        Rainbow,
        Ripple,
        Wingspan,
        RotatingArrow,
        Marquee,
        ColorRing,
        Breathe,
        Normal,
        Off,
        PassingBow,
        Flow,
        AllColor,
        Cricoid,
        Linkage
    }
}
