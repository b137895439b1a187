/*
 * Stand-in for IGO.dll, the library of the monitor's noise-cancelling audio chip of the second kind (023
 * OSDSidekick, DDC.cs; Mono loads it as libIGO.so). One chip is present: IGO_Check answers true, each setter keeps
 * its value (noise cancelling on/off, voice strength, internal and external level, uplink) where its getter reads
 * it back; everything starts at 0 and every other call answers success.
 */
static int anc_on_off, voice_str, level_int, level_ext, ul_tx_en;

int IGO_Check(void) { return 1; }
int IGO_ANC_OnOff(int on_off) { anc_on_off = on_off; return 1; }
int IGO_ANC_OnOff_Get(void) { return anc_on_off; }
int IGO_VOICE_STR(int level) { voice_str = level; return 1; }
int IGO_VOICE_STR_Get(void) { return voice_str; }
int IGO_LEVEL_INT(int level) { level_int = level; return 1; }
int IGO_LEVEL_INT_Get(void) { return level_int; }
int IGO_LEVEL_EXT(int level) { level_ext = level; return 1; }
int IGO_LEVEL_EXT_Get(void) { return level_ext; }
int IGO_FLASH_OP(int val) { return 0; }
int IGO_MIC_TYPE_Get(void) { return 0; }
int IGO_UL_TX_EN_Get(void) { return ul_tx_en; }
int IGO_UL_TX_EN_Set(int in_ext) { ul_tx_en = in_ext; return 1; }
int CloseDevice(void) { return 1; }
