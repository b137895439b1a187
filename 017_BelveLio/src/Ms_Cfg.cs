/*
 * Mouse lighting settings, built from defaults, from explicit values or from a LedCfg. They are
 * converted either to GVLED_M5CFG, which carries per-key values, or to the shorter GVLED_CFG_V1.
 * Both conversions express the off state by switching the type to 1 and brightness to 0.
 */
using System;
using System.Windows;

namespace BelveLio
{
    public class Ms_Cfg
    {
        public int Bright;
        public int Speed;
        public uint Color;
        public int Type;
        public bool GlobalClr;
        public bool On;
        public int[] EachKeyArr;
        public Ms_Cfg()
        {
            this.Type = 0;
            // The default colour is 0, and the 23 per-key entries start at zero, which is the
            // count ToCfg copies.
            this.Color = 0x000000;
            this.Bright = 10;
            this.Speed = 10;
            this.GlobalClr = false;
            this.EachKeyArr = new int[23];
            this.On = true;
        }
        public Ms_Cfg(int _mode, uint _color, int _bri, int _speed, bool _global_flag)
        {
            this.Type = _mode;
            this.Color = _color;
            this.Bright = _bri;
            this.Speed = _speed;
            this.GlobalClr = _global_flag;
            this.EachKeyArr = new int[23];
            this.On = true;
        }
        public Ms_Cfg(LedCfg cfg)
        {
            this.Type = cfg.Style;
            this.Color = cfg.Color;
            // Brightness is 0 when the source is off; On keeps the state for the converters.
            this.Bright = cfg.On ? cfg.Bright : 0;
            this.Speed = cfg.Speed;
            this.GlobalClr = cfg.GlobalClr;
            this.On = cfg.On;
            // Taken by reference. A null array is replaced by a zeroed one.
            this.EachKeyArr = cfg.EachKeyArr ?? new int[23];
        }
        public GVLED_M5CFG ToCfg()
        {
            GVLED_M5CFG cfg = new GVLED_M5CFG();
            cfg.nType = this.Type;
            cfg.uColor = this.Color;
            cfg.nBright = this.Bright;
            cfg.nSpeed = this.Speed;
            cfg.nGlobalClr = this.GlobalClr ? 1 : 0;
            cfg.iEachKeyArr = new int[23];
            // Copies at most 23 keys: a longer array is cut, and a shorter one leaves the
            // remaining entries at 0. EachKeyArr must not be null.
            for (int i = 0; i < this.EachKeyArr.Length && i < 23; i++)
                cfg.iEachKeyArr[i] = this.EachKeyArr[i];
            // The off state overrides whatever type and brightness were set. For example, Type 3,
            // Bright 9 and On false give nType 1 and nBright 0.
            if (!this.On)
            {
                cfg.nType = 1;
                cfg.nBright = 0;
            }
            return cfg;
        }
        public GVLED_CFG_V1 ToCfgV1()
        {
            // nMinBright keeps its default of 0, and GlobalClr is carried as nSync. nOn mirrors
            // On, in addition to the type and brightness override below.
            GVLED_CFG_V1 cfg = new GVLED_CFG_V1();
            cfg.dwColor = this.Color;
            cfg.nMaxBright = this.Bright;
            cfg.nOn = this.On ? 1 : 0;
            cfg.nSpeed = this.Speed;
            cfg.nSync = this.GlobalClr ? 1 : 0;
            cfg.nType = this.Type;
            if (!this.On)
            {
                cfg.nType = 1;
                cfg.nMaxBright = 0;
            }
            return cfg;
        }
    }
}
