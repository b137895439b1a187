/*
 * Drives graphics-card lighting, choosing the native protocol from the low byte of the device id
 * and the card slot from bits 8 to 11. Set sends a batch of Vga_Cfg entries immediately. Save,
 * depending on the protocol, either runs Set and then calls an apply function, or calls a save or
 * apply function directly. A nine-slot config table indexed by Area survives between calls. For
 * the N30-style protocols, an update to one area is therefore sent together with the last-known
 * settings of the others, and each entry's Area must be 0 to 8.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BelveLio
{
    public class VgaLedApi
    {
        /// <summary>
        /// Card slot from 0 to 15, taken from bits 8 to 11 of the device id. Only slots 0 to 3
        /// select a model-name call.
        /// </summary>
        private int nIndex;
        private int nDeviceId;
        /// <summary>
        /// Last config for each Area. The constructor fills every slot with defaults, so ToCfg
        /// never meets a null slot.
        /// </summary>
        private Vga_Cfg[] config = new Vga_Cfg[9];
        public string sModelname;
        public VgaLedApi(int DeviceId)
        {
            this.nDeviceId = DeviceId;
            // Example: id 0x020C gives 0x200 >> 8 = 2, the third card.
            this.nIndex = (DeviceId & 0xF00) >> 8;
            this.sModelname = this.GetModelname();
            for (int i = 0; i < this.config.Length; i++)
                this.config[i] = new Vga_Cfg();
        }
        private string GetModelname()
        {
            byte[] bName = new byte[200];
            switch (this.nIndex)
            {
                case 0x00:
                    InvkGvLedApi.GvLedGetVgaModelName(bName);
                    break;
                case 0x01:
                    InvkGvLedApi.GvLedGetVgaModelNameCard2(bName);
                    break;
                case 0x02:
                    InvkGvLedApi.GvLedGetVgaModelNameCard3(bName);
                    break;
                case 0x03:
                    InvkGvLedApi.GvLedGetVgaModelNameCard4(bName);
                    break;
                default: break;
            }

            // The buffer is decoded as UTF-8 and every NUL is removed, so the zero tail
            // disappears. For slot 4 and above no call is made, and the result is empty.
            return Encoding.UTF8.GetString(bName).Replace("\0", "");
        }
        public void Set(Vga_Cfg[] cfg)
        {
            // The low byte selects the protocol. A value with no case here sends nothing.
            switch ((this.nDeviceId & 0xFF))
            {
                case 1:
                    {
                        // Only the first entry is used.
                        InvkGvLedApi.GvLedSave(this.nDeviceId, cfg[0].ToCfgV1());
                        break;
                    }
                case 12:
                    {
                        // flag records whether any entry targets Area 0 and becomes nAllControl.
                        // flag2 stays true only if every entry is a panel area (6 and above); in
                        // that case the six-area struct is not sent.
                        bool flag = false, flag2 = true;
                        List<Vga_Cfg> lstCfg = new();

                        // At most nine entries are read. Each is stored in its Area slot,
                        // replacing the previous config for that area.
                        for (int i = 0; i < cfg.Length && i < this.config.Length; i++)
                        {
                            flag = flag || cfg[i].Area == 0;
                            this.config[cfg[i].Area] = cfg[i];
                            if (cfg[i].Area < 6)
                                flag2 = false;
                            else
                                lstCfg.Add(cfg[i]);
                        }

                        // Slots 0 to 5 are sent together, so areas not in this batch go out with
                        // their stored settings.
                        if (flag2 == false)
                            InvkGvLedApi.GvVGAN30LedSet(this.nDeviceId, this.ToCfg(flag));

                        foreach (Vga_Cfg c in lstCfg)
                        {
                            // Panel entries are sent one at a time, and only for modes 0, 1, 2 and
                            // 4; entries with other modes are stored but not sent. Example: Area 6
                            // with Mode 1 gives (6 - 5) + (2 << 4) = 33.
                            if (c.Mode <= 2 || c.Mode == 4)
                                InvkGvLedApi.GvVGAN30PanelAreaSet(this.nDeviceId, (c.Area - 5) + ((c.Mode + 1) << 4), c.ToN30Cfg(), 0);
                        }

                        break;
                    }
                case 19:
                    {
                        // Same scheme as case 12, except that panel areas start at 5 and the
                        // whole-board data goes out through the common struct.
                        bool flag = false, flag2 = true;
                        List<Vga_Cfg> lstCfg = new();

                        for (int i = 0; i < cfg.Length && i < this.config.Length; i++)
                        {
                            flag = flag || cfg[i].Area == 0;
                            this.config[cfg[i].Area] = cfg[i];
                            if (cfg[i].Area < 5)
                                flag2 = false;
                            else
                                lstCfg.Add(cfg[i]);
                        }

                        if (flag2 == false)
                        {
                            // If the first entry uses global colour, it is sent alone; otherwise
                            // each entry with Area below 5 is sent separately.
                            if (cfg[0].GlobalClr)
                                InvkGvLedApi.GvCommLedSet(this.nDeviceId, cfg[0].ToComm());
                            else
                            {
                                for (int i = 0; i < cfg.Length; i++)
                                {
                                    if (cfg[i].Area < 5)
                                        InvkGvLedApi.GvCommLedSet(this.nDeviceId, cfg[i].ToComm());
                                }
                            }
                        }

                        foreach (Vga_Cfg c in lstCfg)
                        {
                            // Panel numbering starts at Area 5. Example: Area 5 with Mode 0 gives
                            // (5 - 4) + (1 << 4) = 17.
                            if (c.Mode <= 2 || c.Mode == 4)
                                InvkGvLedApi.GvVGAN30PanelAreaSet(this.nDeviceId, (c.Area - 4) + ((c.Mode + 1) << 4), c.ToN30Cfg(), 0);
                        }

                        break;
                    }
                case 13:
                    {
                        // Makes two calls in a row: first the first entry with its type forced to
                        // 1, then the same entry unchanged.
                        GVLED_VCFG_N20 models = cfg[0].ToN20Cfg();
                        models.nType = 1;
                        InvkGvLedApi.GvVGAN20LedSet(this.nDeviceId, models);
                        InvkGvLedApi.GvVGAN20LedSet(this.nDeviceId, cfg[0].ToN20Cfg());
                        break;
                    }
                case 14:
                case 15:
                    {
                        GVLED_N30WATER_CFG cfg3 = cfg[0].ToN30WO();
                        // A positive area is sent once. Area 0 is expanded into four calls for
                        // areas 1 to 4, with otherwise identical settings.
                        if (cfg3.nArea > 0)
                        {
                            InvkGvLedApi.GvN30WATERLedSet(this.nDeviceId, cfg3);
                        }
                        else
                        {
                            for (int i = 0; i < 4; i++)
                            {
                                cfg3.nArea = i + 1;
                                InvkGvLedApi.GvN30WATERLedSet(this.nDeviceId, cfg3);
                            }
                        }
                        break;
                    }
                case 16:
                    {
                        // With global colour, only the first entry is sent; otherwise every entry
                        // is sent in order.
                        if (cfg[0].GlobalClr)
                        {
                            InvkGvLedApi.GvN307SelteviaLedSet(this.nDeviceId, cfg[0].ToN30WO());
                        }
                        else
                        {
                            for (int i = 0; i < cfg.Length; i++)
                                InvkGvLedApi.GvN307SelteviaLedSet(this.nDeviceId, cfg[i].ToN30WO());
                        }
                        break;
                    }
                case 18:
                    {
                        // This protocol keeps two slots: config[0] for areas 0 to 3 and config[1]
                        // for area 4. Area 0 puts the same entry in both slots, and Area 5 or
                        // above changes neither slot but still resends both.
                        if (cfg[0].Area == 0)
                        {
                            this.config[0] = cfg[0];
                            this.config[1] = cfg[0];
                            // For types 1, 2, 4 and 8, the first three colours are set to Color.
                            // config[0] is the caller's object, so its clrArray is changed in
                            // place.
                            if (cfg[0].Type == 1 || cfg[0].Type == 2 || cfg[0].Type == 4 || cfg[0].Type == 8)
                                this.config[0].clrArray[0] = this.config[0].clrArray[1] = this.config[0].clrArray[2] = cfg[0].Color;
                        }
                        else if (cfg[0].Area < 4)
                        {
                            if(cfg[0].Type == 1 || cfg[0].Type == 2 || cfg[0].Type == 4 || cfg[0].Type == 8)
                            {
                                // Clone is shallow, so t is given config[0]'s colour array and the
                                // loop writes into the stored array. An entry with Area 2 and
                                // Color C sets slot 1, and an Area 0 entry fills slots 0 to 2.
                                Vga_Cfg t = cfg[0].Clone();
                                t.clrArray = this.config[0].clrArray;

                                for(int i = 0; i < cfg.Length; i++)
                                {
                                    if (cfg[i].Area > 0)
                                        t.clrArray[cfg[i].Area - 1] = cfg[i].Color;
                                    else
                                        t.clrArray[0] = t.clrArray[1] = t.clrArray[2] = cfg[i].Color;
                                }

                                this.config[0] = t;
                            }
                            else
                                this.config[0] = cfg[0];
                        }
                        else if (cfg[0].Area == 4)
                            this.config[1] = cfg[0];
                        // Both slots are always sent: the left with area 1, and the right with
                        // area 4 and its global flag set. When the left config is off, its Color
                        // is put back into lGlobalClr, which ToN30WO had set to 0.
                        GVLED_N30WATER_CFG cfgl = this.config[0].ToN30WO();
                        GVLED_N30WATER_CFG cfgr = this.config[1].ToN30WO();
                        cfgl.nArea = 1;
                        if (this.config[0].On == false)
                            cfgl.lGlobalClr = this.config[0].Color;
                        cfgr.nArea = 4;
                        cfgr.nGlobalClr = 1;
                        InvkGvLedApi.GvN307SelteviaLedSet(this.nDeviceId, cfgl);
                        InvkGvLedApi.GvN307SelteviaLedSet(this.nDeviceId, cfgr);
                        break;
                    }
            }
        }
        public void Save(Vga_Cfg[] cfg)
        {
            // Low bytes without a case here make no native call.
            switch ((this.nDeviceId & 0xFF))
            {
                case 1:
                    {
                        InvkGvLedApi.GvLedSave(this.nDeviceId, cfg[0].ToCfgV1());
                        break;
                    }
                case 12:
                    {
                        // Set runs first so the table and the device data are current; then the
                        // no-argument apply call follows.
                        this.Set(cfg);
                        InvkGvLedApi.GvVGAN30LedApply(this.nDeviceId);
                        break;
                    }
                case 13:
                    {
                        // A single call with the first entry as given, without the forced type-1
                        // call that Set makes first.
                        InvkGvLedApi.GvVGAN20LedSet(this.nDeviceId, cfg[0].ToN20Cfg());
                        break;
                    }
                case 14:
                case 15:
                    {
                        // Only the first entry is applied, with its own Area value and without
                        // expansion to four areas.
                        InvkGvLedApi.GvN30WATERLedApply(this.nDeviceId, cfg[0].ToN30WO());
                        break;
                    }
                case 16:
                    {
                        InvkGvLedApi.GvN307SelteviaLedApply(nDeviceId, cfg[0].ToN30WO());
                        break;
                    }
                case 18:
                    {
                        // Set updates both slots first; the apply call then receives only the
                        // first entry of the batch.
                        this.Set(cfg);
                        InvkGvLedApi.GvN307SelteviaLedApply(this.nDeviceId, cfg[0].ToN30WO());
                        break;
                    }
            }
        }

        /// <summary>
        /// Builds the six-area struct from slots 0 to 5 in AreaContorl order, so slots 6 to 8 are
        /// not part of it. bAll becomes nAllControl.
        /// </summary>
        public VCFG_N30_LED_CFG ToCfg(bool bAll)
        {
            return new VCFG_N30_LED_CFG
            {
                nAllControl = bAll ? 1 : 0,
                AllCfg = this.config[0].ToN30Cfg(),
                Front1Cfg = this.config[1].ToN30Cfg(),
                Front2Cfg = this.config[2].ToN30Cfg(),
                Front3Cfg = this.config[3].ToN30Cfg(),
                SideCfg = this.config[4].ToN30Cfg(),
                BackCfg = this.config[5].ToN30Cfg(),
            };
        }
    }
}
