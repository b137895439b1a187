/*
 * Keeps the last Kb_Cfg for one keyboard and sends it converted to GVLED_KCFG2. Set uses
 * GvKKBLedSet and Save uses GvKKBLedApply. Save without an argument resends the stored config,
 * which is a default Kb_Cfg until one is given.
 */
namespace BelveLio
{
    internal class KbLedApi
    {
        private DEVICE_ID DeviceId;
        public Kb_Cfg config = new Kb_Cfg();

        public KbLedApi(DEVICE_ID Id)
        {
            this.DeviceId = Id;
        }
        public uint Set(Kb_Cfg cfg)
        {
            this.config = cfg;
            return InvkGvLedApi.GvKKBLedSet((int)DeviceId, cfg.ToCfg());
        }
        public uint Save(Kb_Cfg cfg = null)
        {
            if (cfg != null)
                this.config = cfg;
            return InvkGvLedApi.GvKKBLedApply((int)DeviceId, this.config.ToCfg());
        }
    }
}
