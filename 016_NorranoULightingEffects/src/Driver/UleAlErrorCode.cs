namespace Norrano.ULightingEffects.Driver
{
    /// <summary>
    /// Results of the Galax memory calls.
    /// </summary>
    public enum UleAlErrorCode : uint
    {
        NoError = 0,
        DeviceNotAvaliable = 1
    }
}
