using System.Security;

namespace Norrano.ULightingEffects.Devices.Phison
{
    /// <summary>
    /// Defines the <see cref="PhisonLedMode" />
    /// </summary>
    internal enum PhisonLedMode
    {
        /// <summary>
        /// Unspecified is 255, well above the contiguous codes 0 to 6, so it can mark a mode that
        /// has not been set.
        /// </summary>
        OFF = 0,
        Still = 1,   // 靜態模式
        Breath = 2,   // 呼吸模式
        Flash = 3,    // 頻繁閃爍
        Auto = 4,
        Wave = 5,     // 流水模式
        DoubleFlash = 6,
        Unspecified = 255,
    }
}
