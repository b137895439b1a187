namespace Norrano.ULightingEffects.Devices.Norrano.MemoryModule
{
    /// <summary>
    /// Field order and widths follow the comments' bit layout: two 32-bit zone masks, four single
    /// bytes, two 32-bit colours, four 16-bit times and four control bytes. Do not reorder the
    /// fields if this is marshalled as a block.
    /// </summary>
    public struct Peripherals_UseITE_ProtocolDetails
    {
        /* Pin Zone select low double-word*//* Pin8~Pin31 */ 
        /* (uint32*) Pin8+ (uint32)Pin9+(uint32)Pin10+ (uint32)Pin11+ ………..+(uint32)Pin30+(uint32)Pin31; */
        /* bit 0 disable; 1 enable  ; */
        public uint Zone_Sel0;  

        /* Pin Zone select high double-word Pin32~Pin39*/
        /*(uint32*) Pin32+ (uint32)Pin33+(uint32)Pin34+ (uint32)Pin35+ ………..+(uint32)Pin38+(uint32)Pin39 */
        /*bit 0 disable; 1 enable ; */
        public uint Zone_Sel1;

        /* not used === X */
        public byte Reserve0;        // + 8bit /
        
        /* 0 : SOFTWARE , 1: AUDIO , 2: REAL TIME */
        /* 3 : REBOOT ,   4 : POWER_ON, 5 : SHUTDOWN, 6~15 : reserved */
        public byte Mode_Sel;       // + 8bit
        /// <summary>
        /// The brightness ranges in these comments are not enforced by the constructor, so callers
        /// must keep within them.
        /// </summary>
        public byte MaxBrightness;  // + 8bit /* 50<= Max <= 100 */
        public byte MinBrightness;  // + 8bit /* 20<= Min <= 80 */

        public uint dwColor0;       // + 32bit /* first  color attribute */
        public uint dwColor1;       // + 32bit /* second color attribute */ 
        
        /// <summary>
        /// The time fields are stored exactly as passed, with no scaling or range check.
        /// </summary>
        public ushort wTime_base0;  // + 16bit /* 100ms ~ 1000 ms transition color time duration */ 
        public ushort wTime_base1;  // + 16bit /* 1.1 sec unit */
        public ushort wTime_base2;  // + 16bit /* 1.2 sec unit */
        public ushort wTime_base3;  // + 16bit /* 1.3 sec unit */

        /* BIOS only */
        public byte CtrlVal0;       // + 8bit /* OEM: 0x0 or RGB:1 in another Zone select double-word */
        /// <summary>
        /// CtrlVal0 and CtrlVal1 are stored as given, with no validation.
        /// </summary>
        public byte CtrlVal1;       // + 8bit

        //Customer : DWORD bit 16 ( OEM )
        public byte CtrlOem0;       // + 8bit /* OEM: Do nothing */
        public byte CtrlOem1;       // + 8bit /* OEM: Do nothing */

        /// <summary>
        /// Every field is set from a parameter, except Reserve0, which is always zero. A struct
        /// constructor must assign every field.
        /// </summary>
        public Peripherals_UseITE_ProtocolDetails(
            uint znSel0,
            uint znSel1,
            byte mode,
            byte maxBri,
            byte minBri,
            uint uColor0,
            uint uColor1,
            ushort wt0,
            ushort wt1,
            ushort wt2,
            ushort wt3,
            byte cv0,
            byte cv1,
            byte cOem0,
            byte cOem1
        ) {
            this.Zone_Sel0 = znSel0;
            this.Zone_Sel1 = znSel1;
            // The reserved byte is not a parameter and is always written as 0.
            this.Reserve0 = 0x0;
            this.Mode_Sel = mode;
            this.MaxBrightness = maxBri;
            this.MinBrightness = minBri;

            this.dwColor0 = uColor0;
            this.dwColor1 = uColor1;

            this.wTime_base0 = wt0;
            this.wTime_base1 = wt1;
            this.wTime_base2 = wt2;
            this.wTime_base3 = wt3;

            this.CtrlVal0 = cv0;
            this.CtrlVal1 = cv1;

            this.CtrlOem0 = cOem0;
            this.CtrlOem1 = cOem1;

        }
    }
}
