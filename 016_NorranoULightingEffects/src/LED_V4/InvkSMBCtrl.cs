namespace Norrano.ULightingEffects.LED_V4
{
    /// <summary>
    /// The board's SMBus library under the name the memory paths use; the binding is RgbCommon's.
    /// </summary>
    public class InvkSMBCtrl : RgbCommon.InvkSMBCtrl { }
}
