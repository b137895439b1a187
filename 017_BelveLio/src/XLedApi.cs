/*
 * Forwards single-colour device lighting to the V1 native calls. Set stores the config and calls
 * GvLedSave, and Save sends the given or stored config through GvLedApply_ex.
 */
namespace BelveLio;

internal class XLedApi
{
    private DEVICE_ID DeviceId;
    private XLed_Cfg config = new();
    public XLedApi(DEVICE_ID Id)
    {
        this.DeviceId = Id;
    }
    public uint Set(XLed_Cfg cfg)
    {
        config = cfg;
        return InvkGvLedApi.GvLedSave((int)this.DeviceId, cfg.ToCfg());
    }
    public uint Save(XLed_Cfg cfg = null)
    {
        if (cfg != null)
            config = cfg;
        return InvkGvLedApi.GvLedApply_ex((int)this.DeviceId, config.ToCfg());
    }
}
