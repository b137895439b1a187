/*
 * Keeps the latest LED configuration for one device and sends it through GvLedSave, either as
 * passed to Set or as stored when Save gets no argument.
 */
namespace BelveLio
{
    class XLedApi
    {
        DEVICE_ID DeviceId;

        /// <summary>
        /// Starts as a default XLed_Cfg, so calling Save() before any Set sends that default.
        /// </summary>
        XLed_Cfg config = new XLed_Cfg();

        /// <summary>մ</summary>
        /// <param name="Id">ݶID</param>
        public XLedApi(DEVICE_ID Id) { DeviceId = Id; }

        /// <summary>ûLEDƵĲã </summary>
        /// <param name="cfg">ûLEDƵĲýṹ</param>
        public uint Set(XLed_Cfg cfg)
        {
            config = cfg;

            return InvkGvLedApi.GvLedSave((int)DeviceId, cfg.ToCfg());
        }

        /// <summary>ûLEDƵĲá2</summary>
        /// <param name="cfg">ûLEDƵĲýṹ㣬ΪԶصõ</param>
        public uint Save(XLed_Cfg cfg = null)
        {
            // A null cfg keeps the stored config, which is then sent unchanged.
            if (cfg != null)
            {
                this.config = cfg;
            }
            
            return InvkGvLedApi.GvLedSave((int)DeviceId, config.ToCfg());
        }
    }    
}
