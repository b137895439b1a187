/*
 * Keyboard lighting settings, built from defaults, from explicit mode, brightness, speed and
 * global values, or from a LedCfg. ToCfg converts them to the GVLED_KCFG2 struct, replacing type
 * and brightness when the lighting is off.
 */
using System;

namespace BelveLio
{
    public class Kb_Cfg
    {
        public int Type;
        public int Speed;
        public int Bright;
        public bool StartWay;
        public int Times;
        public int Width;
        public int Angle;
        public bool On;
        public int ClrCount;
        public uint[] clrArray;
        public bool GlobalClr;
        public int[] EachKeyArr;
        public Kb_Cfg()
        {
            this.Type = 0;
            this.Speed = 10;
            this.Bright = 10;
            this.StartWay = false;
            this.Times = 0;
            this.Width = 0;
            this.Angle = 0;
            this.On = true;
            this.ClrCount = 1;
            // The first of ten colours is 0xFF0000, matching the default in the GVLED_KCFG2
            // constructor. The 132 per-key entries match the marshalled key field.
            this.clrArray = new uint[10] { 0xFF0000, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
            this.GlobalClr = false;
            this.EachKeyArr = new int[132];
            Array.Clear(this.EachKeyArr, 0, this.EachKeyArr.Length);
        }
        /// <summary>
        /// Uses the same defaults as the parameterless constructor, except for mode, brightness,
        /// speed and the global flag, which come from the arguments.
        /// </summary>
        public Kb_Cfg(int _mode, int _brig, int _sp, bool _global_flag)
        {
            this.Type = _mode;
            this.Speed = _sp;
            this.Bright = _brig;
            this.StartWay = false;
            this.Times = 0;
            this.Width = 0;
            this.Angle = 0;
            this.On = true;
            this.ClrCount = 1;
            this.clrArray = new uint[10] { 0xFF0000, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
            this.GlobalClr = _global_flag;
            this.EachKeyArr = new int[132];
            Array.Clear(this.EachKeyArr, 0, this.EachKeyArr.Length);
        }
        public Kb_Cfg(LedCfg cfg)
        {
            this.Type = cfg.Style;
            this.Speed = cfg.Speed;
            // Brightness becomes 0 when the source is off, for example On false with Bright 8
            // gives Bright 0.
            this.Bright = cfg.On ? cfg.Bright : 0;
            this.StartWay = cfg.StartWay;
            this.Times = cfg.Times;
            this.Width = cfg.Width;
            this.Angle = cfg.Angle;
            this.On = cfg.On;
            this.ClrCount = cfg.ClrCount;
            // clrArray and EachKeyArr are taken by reference from the LedCfg. ToCfg reads
            // clrArray.Length, so the source must supply a non-null colour array.
            this.clrArray = cfg.clrArray;
            this.GlobalClr = cfg.GlobalClr;
            this.EachKeyArr = cfg.EachKeyArr;
        }
        public GVLED_KCFG2 ToCfg()
        {
            // When On is false, the type falls back to 1 here and brightness is set to 0 further
            // down. For example, Type 5, Bright 8 and On false give nType 1 and nBright 0.
            GVLED_KCFG2 ret = new GVLED_KCFG2(this.On ? this.Type : 1, this.Bright, this.Speed, this.GlobalClr ? 1 : 0);
            ret.nStartWay = this.StartWay ? 1 : 0;
            ret.nTimes = this.Times;
            ret.nWidth = this.Width;
            ret.nAngle = this.Angle;
            ret.nOn = this.On ? 1 : 0;
            ret.nCount = this.ClrCount;
            // Copies only as many colours as both arrays hold. A longer source is cut to the
            // struct's ten entries; a shorter one leaves the remaining entries at the
            // constructor's defaults.
            for (int i = 0; i < this.clrArray.Length && i < ret.clrArray.Length; i++)
                ret.clrArray[i] = this.clrArray[i];
            // The key array is handed over by reference rather than copied.
            ret.iEachKeyArr = this.EachKeyArr;
            ret.nGlobalClr = this.GlobalClr ? 1 : 0;
            ret.nBright = this.On ? this.Bright : 0;
            ret.nSpeed = this.Speed;
            return ret;
        }
    }
}
