/*
 * Holds case lighting settings, built either from fixed defaults or from a shared LedCfg. ToCfg
 * reduces them to the GVLED_M5CFG struct that CaseLedApi passes to the native calls. Only type,
 * speed, brightness, the global-colour flag and colour are carried into that struct; the segment,
 * colour-array, per-LED and logo fields stay on the managed side.
 */
using System;

namespace BelveLio
{
    public class Case_Cfg
    {
        public LogoCfg Logo;
        public int Type;
        public int Speed;
        public int Bright;
        public int Direct;
        public int Position;
        public bool[] MultiSegCtrl;
        public bool GlobalClr;
        public int ClrCount;
        public uint Color;
        public uint[] clrArray;
        public uint[] EachLedArr;
        public bool On;
        public Case_Cfg()
        {
            // MultiSegCtrl holds eight flags: all false here, and all true when built from a
            // LedCfg.
            this.MultiSegCtrl = new bool[8];

            this.Type = 0;
            this.Speed = 10;
            this.Bright = 10;
            this.On = true;
            this.ClrCount = 1;
            this.clrArray = new uint[8] { 0x0000FF, 0, 0, 0, 0, 0, 0, 0 };
            this.EachLedArr = new uint[6];
            this.GlobalClr = false;
            this.Color = 0x0000FF;
            this.Position = 0;
            this.Direct = 0;
            Array.Clear(this.clrArray, 0, this.clrArray.Length);
            Array.Clear(this.EachLedArr, 0, this.EachLedArr.Length);
        }
        public Case_Cfg(LedCfg cfg)
        {
            this.MultiSegCtrl = new bool[8] { true, true, true, true, true, true, true, true };

            this.Type = cfg.Style;
            this.Speed = cfg.Speed;
            // Brightness is forced to 0 when the source is off, while On still records the state.
            // For example, On false with Bright 8 gives Bright 0.
            this.Bright = cfg.On ? cfg.Bright : 0;
            this.On = cfg.On;
            this.ClrCount = cfg.ClrCount;
            this.GlobalClr = cfg.GlobalClr;
            this.Color = cfg.Color;
            // The colour array is the LedCfg's own array, not a copy, so later edits to either
            // object are seen by both.
            this.clrArray = cfg.clrArray;
            // Per-LED values are converted from int to uint, element by element, into a new array.
            // A null source stays null.
            this.EachLedArr = cfg.EachKeyArr == null ? null : Array.ConvertAll(cfg.EachKeyArr, k => (uint)k);

            this.Position = 0;
            this.Direct = 0;
            this.Logo = new LogoCfg();
            this.Logo.szLogoUri = String.Empty;
            this.Logo.szLogoVersion = String.Empty;
            this.Logo.szLogoGuid = String.Empty;
        }
        public GVLED_M5CFG ToCfg()
        {
            // iEachKeyArr gets a fresh zeroed array of 23 entries, the size of the fixed field the
            // struct marshals.
            return new GVLED_M5CFG
            {
                nType = this.Type,
                nSpeed = this.Speed,
                nBright = this.Bright,
                nGlobalClr = this.GlobalClr ? 1 : 0,
                uColor = this.Color,
                iEachKeyArr = new int[23]
            };
        }
    }

}
