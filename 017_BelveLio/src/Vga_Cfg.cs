/*
 * VGA lighting settings for one area, built from defaults or from a LedCfg, with one converter for
 * each native protocol: V1, N20, N30 area, N30 water and the common struct. Each converter scales
 * or remaps fields as its protocol requires. When On is false, each converter sets the type to 1
 * and clears the colour, brightness or both. ToN30Cfg and ToN30WO hand out clrArray itself, so
 * their output shares it with this object.
 */
using System;
using System.Collections.Generic;

namespace BelveLio
{
    public class Vga_Cfg
    {
        public int Type;
        public int Speed;
        public int Bright;
        public int Dirt;
        public int ClrIndex;
        public int ClrCount;
        public bool GlobalClr;
        public uint Color;
        public uint[] clrArray;
        public uint[] fanClrArray;
        public bool On;
        public int Area;
        public int Mode;
        public enum Direction
        {
            Left = 1, Right = 2, Default = 3, Invert = 4
        }
        /// <summary>
        /// The values 0 to 5 match the slot order that VgaLedApi.ToCfg uses.
        /// </summary>
        public enum AreaContorl
        {
            All = 0, Front1 = 1, Front2, Front3, Side, Back
        }
        public Vga_Cfg()
        {
            this.Type = 0;
            this.Speed = 10;
            this.Bright = 10;
            this.On = true;
            this.ClrCount = 1;
            this.clrArray = new uint[8] { 0xFF0000, 0, 0, 0, 0, 0, 0, 0 };
            this.GlobalClr = false;
            this.Color = 0xFF0000;
            this.Area = 0;
            this.Mode = 1;
            this.Dirt = 1;
            Array.Clear(this.clrArray, 0, this.clrArray.Length);
        }
        public Vga_Cfg(LedCfg cfg)
        {
            this.Type = cfg.Style;
            this.Speed = cfg.Speed;
            this.Bright = cfg.On ? cfg.Bright : 0;
            this.On = cfg.On;
            this.ClrCount = cfg.ClrCount;
            this.ClrIndex = cfg.ColorIndex;
            this.GlobalClr = cfg.GlobalClr;
            this.Color = cfg.Color;
            // The arrays are new, so the colours are copied rather than shared. Up to 8 colours
            // and 24 fan colours are taken, and neither source array may be null.
            this.clrArray = new uint[8];
            this.fanClrArray = new uint[24];
            this.Dirt = cfg.Angle;
            this.Area = cfg.Area;
            this.Mode = cfg.Mode;
            for (int i = 0; i < cfg.clrArray.Length && i < 8; i++)
                this.clrArray[i] = cfg.clrArray[i];
            for (int i = 0; i < cfg.fanClrArray.Length && i < 24; i++)
                this.fanClrArray[i] = cfg.fanClrArray[i];
            // A count of 0 falls back to the single Color. For example, ClrCount 0 with Color
            // 0x00FF00 yields clrArray[0] = 0x00FF00 and ClrCount 1.
            if (ClrCount == 0)
            {
                clrArray[0] = this.Color;
                ClrCount = 1;
            }
        }
        /// <summary>
        /// Shallow copy: the clone shares clrArray and fanClrArray with this object until one of
        /// them is reassigned.
        /// </summary>
        public Vga_Cfg Clone()
        {
            return (Vga_Cfg)MemberwiseClone();
        }
        public GVLED_CFG_V1 ToCfgV1()
        {
            // Types are renumbered for the V1 struct: 1 stays 1, 2 stays 2, 4 becomes 3, 8 becomes
            // 4 and 3 becomes 5. Any other type becomes 1.
            Dictionary<int, int> map = new() { { 1, 1 }, { 2, 2 }, { 4, 3 }, { 8, 4 }, { 3, 5 } };
            GVLED_CFG_V1 ret = new GVLED_CFG_V1()
            {
                nType = map.ContainsKey(this.Type) ? map[this.Type] : 1,
                nSpeed = this.Speed,
                nMinBright = 0,
                nMaxBright = this.Bright,
                nOn = this.On ? 1 : 0,
                dwColor = this.Color,
                nSync = 0,
            };
            // The off state sends type 1 with colour 0. Brightness stays as given, and it is
            // already 0 when built from an off LedCfg.
            if (!this.On)
            {
                ret.nType = 1;
                ret.dwColor = 0;
            }

            return ret;
        }
        public GVLED_VCFG_N20 ToN20Cfg()
        {
            // Brightness is scaled by 10, so 7 becomes 70. ClrCount is passed in the colour-index
            // position, but nClrIndex is then set to 0; GlobalClr becomes nMixCtrl.
            GVLED_VCFG_N20 ret = new GVLED_VCFG_N20(this.Type, this.Speed, this.Bright * 10, this.ClrCount,
                                                    this.GlobalClr ? 1 : 0, this.Color, 0, 0, 0);
            ret.nClrIndex = 0;
            // The 8 colours are copied into the first 8 of the 24-entry field; the rest stay 0.
            this.clrArray.CopyTo(ret.lFan1Clr, 0);
            if (!this.On)
            {
                ret.nType = 1;
                ret.lGlobalClr = 0;
                ret.nBright = 0;
            }
            return ret;
        }
        public GVLED_N30_CFG ToN30Cfg()
        {
            // Dirt becomes nDirection directly and ClrCount becomes nClrCount. Brightness is
            // scaled by 10, and nClrIndex is always sent as 0.
            GVLED_N30_CFG ret = new GVLED_N30_CFG(this.Type, this.Speed, this.Bright * 10, this.Dirt, this.ClrIndex, this.ClrCount);
            ret.nClrIndex = 0;
            // lClrArr is this object's clrArray, not a copy, so when off, writing 0 to its first
            // entry also clears clrArray[0] here.
            ret.lClrArr = this.clrArray;
            if (!this.On)
            {
                ret.nType = 1;
                ret.lClrArr[0] = 0;
                ret.nBright = 0;
            }
            return ret;
        }
        public GVLED_N30WATER_CFG ToN30WO()
        {
            GVLED_N30WATER_CFG ret = new(this.Type, this.Speed, this.Bright * 10, this.Color, this.GlobalClr ? 1 : 0);
            // Dirt 0 maps to direction 1, and Dirt 1 maps to 0. Any other value is first reset to
            // 0 on this object, so it sends 1.
            int[] dirs = new int[] { 1, 0 };
            if (this.Dirt >= dirs.Length || this.Dirt < 0)
                this.Dirt = 0;
            ret.nArea = this.Area;
            ret.nDirection = dirs[this.Dirt];
            ret.nClrIndex = this.ClrIndex;
            // The colours are shared with this object. nClrIndex ends as 8 for type 6 and 0
            // otherwise, replacing ClrIndex.
            ret.lFan1Clr = this.clrArray;
            ret.nClrIndex = (this.Type == 6) ? 8 : 0;
            // The off state gets a new zeroed colour array, so clrArray itself is left intact.
            if (!this.On)
            {
                ret.nType = 1;
                ret.lGlobalClr = 0;
                ret.lFan1Clr = new uint[8];
                ret.nClrIndex = 0;
            }
            return ret;
        }

        public GVLED_COMM_CFG ToComm()
        {
            // Area picks the area mask: 0 gives 0, 1 gives 2, 2 gives 3, 3 gives 5, 4 gives 6, and
            // 5 or 6 give 0. Global colour uses mask 1 instead, and only when it is off is the
            // array indexed, so an Area above 6 throws only then.
            int[] maskArr = new int[] { 0, 2, 3, 5, 6, 0, 0 };
            GVLED_COMM_CFG ret = new GVLED_COMM_CFG(this.Type, this.Speed, this.Bright * 10, this.ClrIndex,
                                                     this.GlobalClr ? 1 : 0, this.GlobalClr ? 1 : maskArr[this.Area],
                                                     this.Color, 0, 0, 0);
            ret.nClrIndex = (this.Type == 9 || this.Type == 6) ? 8 : 0;

            // Types other than 1, 2, 4 and 8 send the eight colours in the first fan array and
            // leave the other two at zero. clrArray needs at least eight entries.
            if (this.Type != 1 && this.Type != 2 && this.Type != 4 && this.Type != 8)
            {
                for (int i = 0; i < 8; i++)
                    ret.lFan1Clr[i] = this.clrArray[i];
            }
            else
            {
                // For types 1, 2, 4 and 8, each fan gets its own eight colours from fanClrArray
                // entries 0-7, 8-15 and 16-23, or Color everywhere when global. nClrIndex is then
                // 8 whatever the type check above set.
                for (int i = 0; i < 8; i++)
                {
                    ret.lFan1Clr[i] = this.GlobalClr ? this.Color : this.fanClrArray[i];
                    ret.lFan2Clr[i] = this.GlobalClr ? this.Color : this.fanClrArray[i + 8];
                    ret.lFan3Clr[i] = this.GlobalClr ? this.Color : this.fanClrArray[i + 16];
                }
                ret.nClrIndex = 8;
            }

            if (!this.On)
            {
                ret.nType = 1;
                ret.lGlobalClr = 0;
                ret.lFan1Clr = new uint[8];
                ret.lFan2Clr = new uint[8];
                ret.lFan3Clr = new uint[8];
                ret.nClrIndex = 0;
            }

            return ret;
        }
    }
}
