/*
 * Memory vendor codes numbered 0 to 44 without gaps, plus 255 for an unknown vendor. The values
 * are explicit, so members can be reordered freely, but every stored or exchanged code must keep
 * its number.
 */
namespace Norrano.ULightingEffects.Devices.ENE.MemoryModule
{
    internal enum EneDDRType
    {
        GSKILL_DDR = 0,
        TEAMGROUP_DDR = 1,
        GEIL_DDR = 2,
        GEIL_2_DDR = 3,
        ADATA_DDR = 4,
        KLEVV_DDR = 5,
        KING_MAX_DDR = 6,
        APACER_DDR = 7,
        ANACOMDA_DDR = 8,
        POWERX_DDR = 9,
        TIGO_DDR = 10,
        KIMTIGO_DDR = 11,
        OLOY_DDR = 12,
        GLOWAY_DDR = 13,
        RAMSTA_DDR = 14,
        V_COLOR_DDR = 15,
        THERMALTAKE_DDR = 16,
        MAXSUN_DDR = 17,
        TECLAST_DDR = 18,
        HP_DDR = 19,
        GALAX_OC_DDR = 20,
        GOLDKEY_DDR = 21,
        ASINT_DDR = 22,
        OCPC_DDR = 23,
        ANTEC_DDR = 24,
        THUNDEROBOT_DDR = 25,
        PNY_DDR = 26,
        CVN_DDR = 27,
        DATO_DDR = 28,
        EUDAR_DDR = 29,
        LEXAR_DDR = 30,
        ACER_DDR = 31,
        NORRANO_DDR = 32,
        ASTRA_GEAR_DDR = 33,
        MUSHKIN_DDR = 34,
        GOODRAM_DDR = 35,
        NETAC_DDR = 36,
        LENOVO_DDR = 37,
        KINGBANK_DDR = 38,
        TIMETEC_DDR = 39,
        PATRIOT_DDR = 40,
        BALLISTIX_DDR = 41,
        GXORE_DDR = 42,
        PROXMEM_DDR = 43,
        JUHOR_DDR = 44,
        /// <summary>
        /// 255 lies outside the contiguous 0 to 44 run, so a range check for known vendors has to
        /// handle it separately.
        /// </summary>
        UNKNOWN_DDR = 255
    }
}
