namespace Norrano.ULightingEffects.Metadata.SMBus
{
    /// <summary>
    /// Result of an SMBus transfer; InvkSMBCtrl returns 0 when the device answered.
    /// </summary>
    public enum ErrCode : uint
    {
        SUCCESS = 0
    }
}
