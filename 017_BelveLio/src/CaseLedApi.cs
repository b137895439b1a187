/*
 * Forwards case lighting for one DEVICE_ID to the native GvAC700G entry points. Set and Save each
 * remember the last Case_Cfg and send it converted by ToCfg. The remaining methods read the
 * motherboard-LED flag and read or write the LED source value.
 */
namespace BelveLio
{
    internal class CaseLedApi
    {
        private DEVICE_ID DeviceId;
        private Case_Cfg config = new();

        public CaseLedApi(DEVICE_ID Id)
        {
            this.DeviceId = Id;
        }
        public uint Set(Case_Cfg cfg)
        {
            this.config = cfg;
            return InvkGvLedApi.GvAC700GLedSet((int)DeviceId, cfg.ToCfg());
        }
        public uint Save(Case_Cfg cfg = null)
        {
            if (cfg != null)
                this.config = cfg;
            // With no argument, the last config given to Set or Save is resent. Before either has
            // been called, it is a default Case_Cfg.
            return InvkGvLedApi.GvAC700GLedApply((int)DeviceId, this.config.ToCfg());
        }
        public bool IsMBLed()
        {
            int flag = 0;
            // The flag starts at 0, so the method returns false unless the native call writes 1.
            // The call's status code is discarded.
            InvkGvLedApi.GvAC700GCheckMBLed((int)DeviceId, ref flag);
            return flag == 1;
        }
        public uint GetLedSource(ref int nSource)
        {
            return InvkGvLedApi.GvAC700GGetLedSource((int)DeviceId, ref nSource);
        }
        public uint SetLedSource(int nSource)
        {
            return InvkGvLedApi.GvAC700GSetLedSource((int)DeviceId, nSource);
        }
    }
}
