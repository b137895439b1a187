/*
 * Sends mouse lighting in one of two native formats chosen by the model. M5 and M4 use the
 * GVLED_M5CFG calls, while M3 and M2 use the GVLED_CFG_V1 save call for both Set and Save. Any
 * other DEVICE_ID, including M_XM300, returns 0 without a native call, although the config is
 * still stored.
 */
namespace BelveLio
{
    internal class MsLedApi
    {
        private DEVICE_ID DeviceId;
        private Ms_Cfg config = new();
        public MsLedApi(DEVICE_ID Id)
        {
            this.DeviceId = Id;
        }
        public uint Set(Ms_Cfg cfg)
        {
            this.config = cfg;
            switch (DeviceId)
            {
                case DEVICE_ID.M_M5:
                case DEVICE_ID.M_M4:
                    return InvkGvLedApi.GvM5LedSet((int)this.DeviceId, cfg.ToCfg());
                case DEVICE_ID.M_M3:
                case DEVICE_ID.M_M2:
                    return InvkGvLedApi.GvLedSave((int)this.DeviceId, cfg.ToCfgV1());
                default:
                    return 0;
            }
        }
        public uint Save(Ms_Cfg cfg = null)
        {
            if(cfg != null)
                this.config = cfg;
            switch (this.DeviceId)
            {
                case DEVICE_ID.M_M5:
                case DEVICE_ID.M_M4:
                    // With no argument, the stored config is sent. Before any Set, this is a
                    // default Ms_Cfg.
                    return InvkGvLedApi.GvM5LedApply((int)this.DeviceId, this.config.ToCfg());
                case DEVICE_ID.M_M3:
                case DEVICE_ID.M_M2:
                    return InvkGvLedApi.GvLedSave((int)this.DeviceId, this.config.ToCfgV1());
                default:
                    return 0;
            }
        }
    }
}
