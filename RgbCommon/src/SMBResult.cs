namespace Norrano.DeviceDriver
{
    /// <summary>
    /// Results of the SMBus library's LibInitial (RgbCommon.InvkSMBCtrl.uInitialed). 012 names
    /// this namespace beside RgbCommon; InvkSMBCtrl itself is only in RgbCommon, so the name stays
    /// unambiguous where both are imported.
    /// </summary>
    public enum SMBResult : uint
    {
        SMBUS_DEVICE_FAILED = 1,
    }
}
