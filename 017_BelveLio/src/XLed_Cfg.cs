/*
 * Settings for single-colour devices, built from defaults, from a LedCfg or from explicit values.
 * ToCfg reduces them to GVLED_CFG_V1 for XLedApi.
 */
using System;

namespace BelveLio
{
    /// <summary>
    /// Single-Color device configuration.
    /// </summary>
    public class XLed_Cfg
    {
        public int Bright;
        public int Speed;
        public uint Color;
        public int Type;
        public bool GlobalClr;
        public bool On;
        public XLed_Cfg()
        {
            Type = 0;
            Color = 0u;
            Bright = 10;
            Speed = 10;
            GlobalClr = false;
            On = true;
        }
        public XLed_Cfg(LedCfg cfg)
        {
            this.Type = cfg.Style;
            this.Color = cfg.Color;
            // Brightness is copied even when the source is off. Unlike the other config classes,
            // the off state reaches the device only through nOn.
            this.Bright = cfg.Bright;
            this.Speed = cfg.Speed;
            this.GlobalClr = cfg.GlobalClr;
            this.On = cfg.On;
        }
        public XLed_Cfg(int _mode, uint _color, int _bri, int _speed, bool _global_flag)
        {
            this.Type = _mode;
            this.Color = _color;
            this.Bright = _bri;
            this.Speed = _speed;
            this.GlobalClr = _global_flag;
            this.On = true;
        }
        /// <summary>
        /// Convert to the structure for calling.
        /// </summary>
        /// <returns></returns>
        public GVLED_CFG_V1 ToCfg()
        {
            // Type and brightness pass through unchanged whatever On is. nMinBright stays 0, and
            // GlobalClr becomes nSync.
            GVLED_CFG_V1 gkcfg = new();
            gkcfg.dwColor = this.Color;
            gkcfg.nMaxBright = this.Bright;
            gkcfg.nOn = this.On ? 1 : 0;
            gkcfg.nSpeed = this.Speed;
            gkcfg.nSync = this.GlobalClr ? 1 : 0;
            gkcfg.nType = this.Type;
            return gkcfg;
        }
    }
}
