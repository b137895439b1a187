/*
 * Stand-in for GenLib_x64.dll, the vendor's library for monitors behind a Genesys USB hub (023 OSDSidekick,
 * Gen_Hub.cs; Mono loads it as libGenLib_x64.so). One monitor is present: Gen_init() finds 1, its model name is
 * "FI32Q" and every setting starts at 0. What a Set function writes is kept
 * under the setting's name and read back by the matching Get function and by AssignValues/AssignValues5051
 * (the on/off, input, picture-mode and location calls store the choice they make). preview_crosshair keeps the
 * 24 rows of 27 bytes of each uploaded crosshair. Every other call answers success.
 */
#define LIBRARY "GenLib_x64"

#include "hub_common.h"

/* The settings written so far, by name. */
#define MAX_SETTINGS 256
static struct { char key[48]; int value; } settings[MAX_SETTINGS];
static int setting_count;

static int find(const char *key)
{
    int i;
    for (i = 0; i < setting_count; i++)
        if (strcmp(settings[i].key, key) == 0)
            return i;
    return -1;
}

static int get(const char *key)
{
    int i = find(key);
    return i < 0 ? 0 : settings[i].value;
}

static void put(const char *key, int value)
{
    int i = find(key);
    if (i < 0 && setting_count < MAX_SETTINGS) {
        i = setting_count++;
        strncpy(settings[i].key, key, sizeof settings[i].key - 1);
    }
    if (i >= 0)
        settings[i].value = value;
}

#define MODEL "FI32Q"

/* Copies a NUL-terminated text into the caller's 50-byte buffer. */
static void copy_text(unsigned char *buffer, const char *text)
{
    strncpy((char *)buffer, text, 49);
    buffer[49] = 0;
}

/* The crosshair rows uploaded per style slot (0..2 custom crosshairs 2..4). */
static unsigned char crosshair[3][24][27];

static void crosshair_row(unsigned char style, unsigned char row, const void *bytes)
{
    int i;
    FILE *log;
    const char *path = getenv("MONITOR_HUB_LOG");
    if (style < 3 && row < 24)
        memcpy(crosshair[style][row], bytes, 27);
    if (!path || !*path || !(log = fopen(path, "a")))
        return;
    fprintf(log, "%s preview_crosshair %d %d", LIBRARY, style, row);
    for (i = 0; i < 27; i++)
        fprintf(log, " %02x", ((const unsigned char *)bytes)[i]);
    fprintf(log, "\n");
    fclose(log);
}

int Gen_init(void)
{
    hub_log("Gen_init", 0.0, 0);
    return 1;
}

int Gen_NovaFlash(int iHubIndex, const char *filename, int ISPFlash, int Model)
{
    hub_log("Gen_NovaFlash", 0.0, 0);
    return 0;
}

unsigned short GetOSD(Monitor_Handle m_handle, int count, unsigned char *ary)
{
    return 0;
}

void SetOSD(Monitor_Handle m_handle, int count, unsigned char *ary)
{
    hub_log("SetOSD", (double)count, 1);
}

int Gen_Close(void)
{
    hub_log("Gen_Close", 0.0, 0);
    return 1;
}

void GetSocModel_Genesys(Monitor_Handle m_handle, unsigned char *ary)
{
    copy_text(ary, MODEL);
}

unsigned short GetLocalDimming(Monitor_Handle m_handle)
{
    return (unsigned short)get("LocalDimming");
}

void SetLocalDimming(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetLocalDimming", (double)x, 1);
    put("LocalDimming", x);
}

unsigned short GetOverClock(Monitor_Handle m_handle)
{
    return (unsigned short)get("OverClock");
}

void SetOverClock(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetOverClock", (double)x, 1);
    put("OverClock", x);
}

unsigned short GetLightEnhance(Monitor_Handle m_handle)
{
    return (unsigned short)get("LightEnhance");
}

void SetLightEnhance(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetLightEnhance", (double)x, 1);
    put("LightEnhance", x);
}

unsigned short GetColorEnhance(Monitor_Handle m_handle)
{
    return (unsigned short)get("ColorEnhance");
}

void SetColorEnhance(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetColorEnhance", (double)x, 1);
    put("ColorEnhance", x);
}

unsigned short GetDarkEnhance(Monitor_Handle m_handle)
{
    return (unsigned short)get("DarkEnhance");
}

void SetDarkEnhance(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetDarkEnhance", (double)x, 1);
    put("DarkEnhance", x);
}

unsigned short GetRSaturation(Monitor_Handle m_handle)
{
    return (unsigned short)get("RSaturation");
}

void SetRSaturation(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetRSaturation", (double)x, 1);
    put("RSaturation", x);
}

unsigned short GetRHue(Monitor_Handle m_handle)
{
    return (unsigned short)get("RHue");
}

void SetRHue(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetRHue", (double)x, 1);
    put("RHue", x);
}

unsigned short GetGSaturation(Monitor_Handle m_handle)
{
    return (unsigned short)get("GSaturation");
}

void SetGSaturation(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetGSaturation", (double)x, 1);
    put("GSaturation", x);
}

unsigned short GetGHue(Monitor_Handle m_handle)
{
    return (unsigned short)get("GHue");
}

void SetGHue(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetGHue", (double)x, 1);
    put("GHue", x);
}

unsigned short GetBSaturation(Monitor_Handle m_handle)
{
    return (unsigned short)get("BSaturation");
}

void SetBSaturation(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetBSaturation", (double)x, 1);
    put("BSaturation", x);
}

unsigned short GetBHue(Monitor_Handle m_handle)
{
    return (unsigned short)get("BHue");
}

void SetBHue(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetBHue", (double)x, 1);
    put("BHue", x);
}

unsigned short GetCSaturation(Monitor_Handle m_handle)
{
    return (unsigned short)get("CSaturation");
}

void SetCSaturation(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetCSaturation", (double)x, 1);
    put("CSaturation", x);
}

unsigned short GetCHue(Monitor_Handle m_handle)
{
    return (unsigned short)get("CHue");
}

void SetCHue(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetCHue", (double)x, 1);
    put("CHue", x);
}

unsigned short GetMSaturation(Monitor_Handle m_handle)
{
    return (unsigned short)get("MSaturation");
}

void SetMSaturation(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetMSaturation", (double)x, 1);
    put("MSaturation", x);
}

unsigned short GetMHue(Monitor_Handle m_handle)
{
    return (unsigned short)get("MHue");
}

void SetMHue(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetMHue", (double)x, 1);
    put("MHue", x);
}

unsigned short GetYSaturation(Monitor_Handle m_handle)
{
    return (unsigned short)get("YSaturation");
}

void SetYSaturation(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetYSaturation", (double)x, 1);
    put("YSaturation", x);
}

unsigned short GetYHue(Monitor_Handle m_handle)
{
    return (unsigned short)get("YHue");
}

void SetYHue(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetYHue", (double)x, 1);
    put("YHue", x);
}

unsigned short GetRotate(Monitor_Handle m_handle)
{
    return (unsigned short)get("Rotate");
}

void SetRotate(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetRotate", (double)x, 1);
    put("Rotate", x);
}

unsigned short GetBrightness(Monitor_Handle m_handle)
{
    return (unsigned short)get("Brightness");
}

void SetBrightness(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetBrightness", (double)x, 1);
    put("Brightness", x);
}

unsigned short GetContrast(Monitor_Handle m_handle)
{
    return (unsigned short)get("Contrast");
}

void SetContrast(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetContrast", (double)x, 1);
    put("Contrast", x);
}

unsigned short GetSharpness(Monitor_Handle m_handle)
{
    return (unsigned short)get("Sharpness");
}

void SetSharpness(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetSharpness", (double)x, 1);
    put("Sharpness", x);
}

unsigned short GetVolume(Monitor_Handle m_handle)
{
    return (unsigned short)get("Volume");
}

void SetVolume(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetVolume", (double)x, 1);
    put("Volume", x);
}

unsigned short GetBlackEQ(Monitor_Handle m_handle)
{
    return (unsigned short)get("BlackEQ");
}

void SetBlackEQ(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetBlackEQ", (double)x, 1);
    put("BlackEQ", x);
}

unsigned short GetColorTemperature(Monitor_Handle m_handle)
{
    return (unsigned short)get("ColorTemperature");
}

void SetColorTemperature(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetColorTemperature", (double)x, 1);
    put("ColorTemperature", x);
}

unsigned char GetR(Monitor_Handle m_handle)
{
    return (unsigned char)get("R");
}

void SetR(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetR", (double)x, 1);
    put("R", x);
}

unsigned char GetG(Monitor_Handle m_handle)
{
    return (unsigned char)get("G");
}

void SetG(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetG", (double)x, 1);
    put("G", x);
}

unsigned char GetB(Monitor_Handle m_handle)
{
    return (unsigned char)get("B");
}

void SetB(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetB", (double)x, 1);
    put("B", x);
}

unsigned char GetGamma(Monitor_Handle m_handle)
{
    return (unsigned char)get("Gamma");
}

void SetGamma(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetGamma", (double)x, 1);
    put("Gamma", x);
}

unsigned short GetColorVibrance(Monitor_Handle m_handle)
{
    return (unsigned short)get("ColorVibrance");
}

void SetColorVibrance(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetColorVibrance", (double)x, 1);
    put("ColorVibrance", x);
}

unsigned short GetOverDrive(Monitor_Handle m_handle)
{
    return (unsigned short)get("OverDrive");
}

void SetOverDrive(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetOverDrive", (double)x, 1);
    put("OverDrive", x);
}

unsigned short GetAIM(Monitor_Handle m_handle)
{
    return (unsigned short)get("AIM");
}

void SetAIMON(Monitor_Handle m_handle)
{
    hub_log("SetAIMON", 0.0, 0);
    put("AIM", 1);
}

void SetAIMOFF(Monitor_Handle m_handle)
{
    hub_log("SetAIMOFF", 0.0, 0);
    put("AIM", 0);
}

unsigned short GetLowBlueLight(Monitor_Handle m_handle)
{
    return (unsigned short)get("LowBlueLight");
}

void SetLowBlueLight(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetLowBlueLight", (double)x, 1);
    put("LowBlueLight", x);
}

unsigned short GetFreeSync(Monitor_Handle m_handle)
{
    return (unsigned short)get("FreeSync");
}

void SetFreeSyncOFF(Monitor_Handle m_handle)
{
    hub_log("SetFreeSyncOFF", 0.0, 0);
    put("FreeSync", 0);
}

void SetFreeSyncON(Monitor_Handle m_handle)
{
    hub_log("SetFreeSyncON", 0.0, 0);
    put("FreeSync", 1);
}

unsigned short GetSuperResolution(Monitor_Handle m_handle)
{
    return (unsigned short)get("SuperResolution");
}

void SetSuperResolution(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetSuperResolution", (double)x, 1);
    put("SuperResolution", x);
}

unsigned short GetPIP_PBP_ON_OFF(Monitor_Handle m_handle)
{
    return (unsigned short)get("PIP_PBP_ON_OFF");
}

void SetPIP_PBPOFF(Monitor_Handle m_handle)
{
    hub_log("SetPIP_PBPOFF", 0.0, 0);
    put("PIP_PBP_ON_OFF", 0);
}

void SetPIP_PBP2PIP(Monitor_Handle m_handle)
{
    hub_log("SetPIP_PBP2PIP", 0.0, 0);
    put("PIP_PBP_ON_OFF", 1);
}

void SetPIP_PBP2PBP(Monitor_Handle m_handle)
{
    hub_log("SetPIP_PBP2PBP", 0.0, 0);
    put("PIP_PBP_ON_OFF", 2);
}

unsigned short GetPBPSouce(Monitor_Handle m_handle)
{
    return (unsigned short)get("PBPSouce");
}

void SetPBPSouce(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetPBPSouce", (double)x, 1);
    put("PBPSouce", x);
}

unsigned short GetPBPDisplaySW(Monitor_Handle m_handle)
{
    return (unsigned short)get("PBPDisplaySW");
}

void SetPBPDisplaySW(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetPBPDisplaySW", (double)x, 1);
    put("PBPDisplaySW", x);
}

unsigned short GetPBPAudioSW(Monitor_Handle m_handle)
{
    return (unsigned short)get("PBPAudioSW");
}

void SetPBPAudioSW_M(Monitor_Handle m_handle)
{
    hub_log("SetPBPAudioSW_M", 0.0, 0);
    put("PBPAudioSW", 0);
}

void SetPBPAudioSW_S(Monitor_Handle m_handle)
{
    hub_log("SetPBPAudioSW_S", 0.0, 0);
    put("PBPAudioSW", 1);
}

void SetPBPAudioSWMain(Monitor_Handle m_handle)
{
    hub_log("SetPBPAudioSWMain", 0.0, 0);
    put("PBPAudioSW", 0);
}

void SetPBPAudioSWSub(Monitor_Handle m_handle)
{
    hub_log("SetPBPAudioSWSub", 0.0, 0);
    put("PBPAudioSW", 1);
}

unsigned short GetPIPSize(Monitor_Handle m_handle)
{
    return (unsigned short)get("PIPSize");
}

void SetPIPSize(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetPIPSize", (double)x, 1);
    put("PIPSize", x);
}

unsigned short GetPIPLocation(Monitor_Handle m_handle)
{
    return (unsigned short)get("PIPLocation");
}

void SetPIPLocation(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetPIPLocation", (double)x, 1);
    put("PIPLocation", x);
}

unsigned short GetDASHOn(Monitor_Handle m_handle)
{
    return (unsigned short)get("DASHOn");
}

void SetDASHON(Monitor_Handle m_handle)
{
    hub_log("SetDASHON", 0.0, 0);
    put("DASHOn", 1);
}

void SetDASHOFF(Monitor_Handle m_handle)
{
    hub_log("SetDASHOFF", 0.0, 0);
    put("DASHOn", 0);
}

unsigned short GetDASHLocation(Monitor_Handle m_handle)
{
    return (unsigned short)get("DASHLocation");
}

void SetDASHLocationUP(Monitor_Handle m_handle)
{
    hub_log("SetDASHLocationUP", 0.0, 0);
}

void SetDASHLocationDOWN(Monitor_Handle m_handle)
{
    hub_log("SetDASHLocationDOWN", 0.0, 0);
}

void SetCPU_Temp(Monitor_Handle m_handle, double x)
{
    hub_log("SetCPU_Temp", (double)x, 1);
    put("CPU_Temp", x);
}

void SetCPU_Freq(Monitor_Handle m_handle, double x)
{
    hub_log("SetCPU_Freq", (double)x, 1);
    put("CPU_Freq", x);
}

void SetCPU_Fan(Monitor_Handle m_handle, double x)
{
    hub_log("SetCPU_Fan", (double)x, 1);
    put("CPU_Fan", x);
}

void SetCPU_Usage(Monitor_Handle m_handle, double x)
{
    hub_log("SetCPU_Usage", (double)x, 1);
    put("CPU_Usage", x);
}

void SetGPU_Temp(Monitor_Handle m_handle, double x)
{
    hub_log("SetGPU_Temp", (double)x, 1);
    put("GPU_Temp", x);
}

void SetGPU_Freq(Monitor_Handle m_handle, double x)
{
    hub_log("SetGPU_Freq", (double)x, 1);
    put("GPU_Freq", x);
}

void SetGPU_Fan(Monitor_Handle m_handle, double x)
{
    hub_log("SetGPU_Fan", (double)x, 1);
    put("GPU_Fan", x);
}

void SetGPU_Usage(Monitor_Handle m_handle, double x)
{
    hub_log("SetGPU_Usage", (double)x, 1);
    put("GPU_Usage", x);
}

unsigned short GetRefreshOn(Monitor_Handle m_handle)
{
    return (unsigned short)get("RefreshOn");
}

void SetRefreshON(Monitor_Handle m_handle)
{
    hub_log("SetRefreshON", 0.0, 0);
    put("RefreshOn", 1);
}

void SetRefreshOFF(Monitor_Handle m_handle)
{
    hub_log("SetRefreshOFF", 0.0, 0);
    put("RefreshOn", 0);
}

unsigned short GetTimer_UP_DOWN(Monitor_Handle m_handle)
{
    return (unsigned short)get("Timer_UP_DOWN");
}

void SetGamingTimerUP(Monitor_Handle m_handle)
{
    hub_log("SetGamingTimerUP", 0.0, 0);
    put("GameTimerOn", 1);
}

void SetGamingTimerDOWN(Monitor_Handle m_handle)
{
    hub_log("SetGamingTimerDOWN", 0.0, 0);
    put("GameTimerOn", 2);
}

void SetGamingTimerOFF(Monitor_Handle m_handle)
{
    hub_log("SetGamingTimerOFF", 0.0, 0);
    put("GameTimerOn", 0);
}

unsigned short GetGameTimer(Monitor_Handle m_handle)
{
    return (unsigned short)get("GameTimer");
}

void SetGamingTimer(Monitor_Handle m_handle, unsigned char min, unsigned char sec)
{
    hub_log("SetGamingTimer", 0.0, 1);
    put("GameTimer", min * 60 + sec);
}

unsigned short GetGameTimerPauseContinue(Monitor_Handle m_handle)
{
    return (unsigned short)get("GameTimerPauseContinue");
}

void SetGamingTimerContinue(Monitor_Handle m_handle)
{
    hub_log("SetGamingTimerContinue", 0.0, 0);
    put("GameTimerPauseContinue", 0);
}

void SetGamingTimerPause(Monitor_Handle m_handle)
{
    hub_log("SetGamingTimerPause", 0.0, 0);
    put("GameTimerPauseContinue", 1);
}

unsigned short GetCounter_OnOff(Monitor_Handle m_handle)
{
    return (unsigned short)get("Counter_OnOff");
}

void SetCounterON(Monitor_Handle m_handle)
{
    hub_log("SetCounterON", 0.0, 0);
    put("Counter_OnOff", 1);
}

void SetCounterOFF(Monitor_Handle m_handle)
{
    hub_log("SetCounterOFF", 0.0, 0);
    put("Counter_OnOff", 0);
}

unsigned short GetCounter_value(Monitor_Handle m_handle)
{
    return (unsigned short)get("Counter_value");
}

void SetCounter_value(Monitor_Handle m_handle, unsigned char value)
{
    hub_log("SetCounter_value", (double)value, 1);
    put("Counter_value", value);
}

unsigned short GetSelteviaLocation(Monitor_Handle m_handle)
{
    return (unsigned short)get("SelteviaLocation");
}

void SetSelteviaLocationLeftTop(Monitor_Handle m_handle)
{
    hub_log("SetSelteviaLocationLeftTop", 0.0, 0);
    put("SelteviaLocation", 0);
}

void SetSelteviaLocationLeftCenter(Monitor_Handle m_handle)
{
    hub_log("SetSelteviaLocationLeftCenter", 0.0, 0);
    put("SelteviaLocation", 1);
}

void SetSelteviaLocationLeftBottom(Monitor_Handle m_handle)
{
    hub_log("SetSelteviaLocationLeftBottom", 0.0, 0);
    put("SelteviaLocation", 2);
}

void SetSelteviaLocationRightTop(Monitor_Handle m_handle)
{
    hub_log("SetSelteviaLocationRightTop", 0.0, 0);
    put("SelteviaLocation", 3);
}

void SetSelteviaLocationRightCenter(Monitor_Handle m_handle)
{
    hub_log("SetSelteviaLocationRightCenter", 0.0, 0);
    put("SelteviaLocation", 4);
}

void SetSelteviaLocationRightBottom(Monitor_Handle m_handle)
{
    hub_log("SetSelteviaLocationRightBottom", 0.0, 0);
    put("SelteviaLocation", 5);
}

unsigned short GetPictureMode(Monitor_Handle m_handle)
{
    return (unsigned short)get("PictureMode");
}

void SetStandard_GBT(Monitor_Handle m_handle)
{
    hub_log("SetStandard_GBT", 0.0, 0);
    put("PictureMode", 0);
}

void SetStandard_AOR(Monitor_Handle m_handle)
{
    hub_log("SetStandard_AOR", 0.0, 0);
    put("PictureMode", 0);
}

void SetSELTEVIA_AOR(Monitor_Handle m_handle)
{
    hub_log("SetSELTEVIA_AOR", 0.0, 0);
    put("PictureMode", 1);
}

void SetFPS_AOR(Monitor_Handle m_handle)
{
    hub_log("SetFPS_AOR", 0.0, 0);
    put("PictureMode", 2);
}

void SetFPS_GBT(Monitor_Handle m_handle)
{
    hub_log("SetFPS_GBT", 0.0, 0);
    put("PictureMode", 2);
}

void SetRTS_AOR(Monitor_Handle m_handle)
{
    hub_log("SetRTS_AOR", 0.0, 0);
    put("PictureMode", 3);
}

void SetRTS_GBT(Monitor_Handle m_handle)
{
    hub_log("SetRTS_GBT", 0.0, 0);
    put("PictureMode", 3);
}

void SetMovie_AOR(Monitor_Handle m_handle)
{
    hub_log("SetMovie_AOR", 0.0, 0);
    put("PictureMode", 4);
}

void SetMovie_GBT(Monitor_Handle m_handle)
{
    hub_log("SetMovie_GBT", 0.0, 0);
    put("PictureMode", 4);
}

void SetReader_AOR(Monitor_Handle m_handle)
{
    hub_log("SetReader_AOR", 0.0, 0);
    put("PictureMode", 5);
}

void SetReader_GBT(Monitor_Handle m_handle)
{
    hub_log("SetReader_GBT", 0.0, 0);
    put("PictureMode", 5);
}

void SetsRGB_AOR(Monitor_Handle m_handle)
{
    hub_log("SetsRGB_AOR", 0.0, 0);
    put("PictureMode", 6);
}

void SetsRGB_GBT(Monitor_Handle m_handle)
{
    hub_log("SetsRGB_GBT", 0.0, 0);
    put("PictureMode", 6);
}

void SetCustom1_GBT(Monitor_Handle m_handle)
{
    hub_log("SetCustom1_GBT", 0.0, 0);
    put("PictureMode", 7);
}

void SetCustom1_AOR(Monitor_Handle m_handle)
{
    hub_log("SetCustom1_AOR", 0.0, 0);
    put("PictureMode", 7);
}

void SetCustom2_GBT(Monitor_Handle m_handle)
{
    hub_log("SetCustom2_GBT", 0.0, 0);
    put("PictureMode", 8);
}

void SetCustom2_AOR(Monitor_Handle m_handle)
{
    hub_log("SetCustom2_AOR", 0.0, 0);
    put("PictureMode", 8);
}

void SetCustom3_GBT(Monitor_Handle m_handle)
{
    hub_log("SetCustom3_GBT", 0.0, 0);
    put("PictureMode", 9);
}

void SetCustom3_AOR(Monitor_Handle m_handle)
{
    hub_log("SetCustom3_AOR", 0.0, 0);
    put("PictureMode", 9);
}

unsigned short GetInput(Monitor_Handle m_handle)
{
    return (unsigned short)get("Input");
}

void SetInput_HDMI1(Monitor_Handle m_handle)
{
    hub_log("SetInput_HDMI1", 0.0, 0);
    put("Input", 0);
}

void SetInput_HDMI2(Monitor_Handle m_handle)
{
    hub_log("SetInput_HDMI2", 0.0, 0);
    put("Input", 1);
}

void SetInput_DP(Monitor_Handle m_handle)
{
    hub_log("SetInput_DP", 0.0, 0);
    put("Input", 2);
}

void SetInput_TYPEC(Monitor_Handle m_handle)
{
    hub_log("SetInput_TYPEC", 0.0, 0);
    put("Input", 3);
}

unsigned short GetAudioInput(Monitor_Handle m_handle)
{
    return (unsigned short)get("AudioInput");
}

void SetAudioInput(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetAudioInput", (double)x, 1);
    put("AudioInput", x);
}

unsigned short GetTrans(Monitor_Handle m_handle)
{
    return (unsigned short)get("Trans");
}

void SetTrans(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetTrans", (double)x, 1);
    put("Trans", x);
}

unsigned short GetOSDDisplayTime(Monitor_Handle m_handle)
{
    return (unsigned short)get("OSDDisplayTime");
}

void SetOSDDisplayTime(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetOSDDisplayTime", (double)x, 1);
    put("OSDDisplayTime", x);
}

unsigned short GetLEDIndicator(Monitor_Handle m_handle)
{
    return (unsigned short)get("LEDIndicator");
}

void SetLEDIndicator(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetLEDIndicator", (double)x, 1);
    put("LEDIndicator", x);
}

unsigned short GetQuickSWUp(Monitor_Handle m_handle)
{
    return (unsigned short)get("QuickSWUp");
}

void SetQuickSWUp(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetQuickSWUp", (double)x, 1);
    put("QuickSWUp", x);
}

unsigned short GetQuickSWDown(Monitor_Handle m_handle)
{
    return (unsigned short)get("QuickSWDown");
}

void SetQuickSWDown(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetQuickSWDown", (double)x, 1);
    put("QuickSWDown", x);
}

unsigned short GetQuickSWRight(Monitor_Handle m_handle)
{
    return (unsigned short)get("QuickSWRight");
}

void SetQuickSWRight(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetQuickSWRight", (double)x, 1);
    put("QuickSWRight", x);
}

unsigned short GetQuickSWLeft(Monitor_Handle m_handle)
{
    return (unsigned short)get("QuickSWLeft");
}

void SetQuickSWLeft(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetQuickSWLeft", (double)x, 1);
    put("QuickSWLeft", x);
}

void preview_crosshair(Monitor_Handle m_handle, unsigned char style_number, unsigned char y, void *little_pic, int color_index, int tm_i)
{
    crosshair_row(style_number, y, little_pic);
}

unsigned short GetCrosshair(Monitor_Handle m_handle)
{
    return (unsigned short)get("Crosshair");
}

void SetCrosshairOFF(Monitor_Handle m_handle)
{
    hub_log("SetCrosshairOFF", 0.0, 0);
    put("Crosshair", 0);
}

void SetCrosshair1ON(Monitor_Handle m_handle)
{
    hub_log("SetCrosshair1ON", 0.0, 0);
    put("Crosshair", 1);
}

void SetCrosshair2ON(Monitor_Handle m_handle)
{
    hub_log("SetCrosshair2ON", 0.0, 0);
    put("Crosshair", 2);
}

void SetCrosshair3ON(Monitor_Handle m_handle)
{
    hub_log("SetCrosshair3ON", 0.0, 0);
    put("Crosshair", 3);
}

void SetCrosshair4ON(Monitor_Handle m_handle)
{
    hub_log("SetCrosshair4ON", 0.0, 0);
    put("Crosshair", 4);
}

unsigned short GetFirmwareVer(Monitor_Handle m_handle)
{
    return (unsigned short)get("FirmwareVer");
}

unsigned short GetMouseDPITitle(Monitor_Handle m_handle)
{
    return (unsigned short)get("MouseDPITitle");
}

void SetMouseDPITitleON(Monitor_Handle m_handle)
{
    hub_log("SetMouseDPITitleON", 0.0, 0);
    put("MouseDPITitle", 1);
}

void SetMouseDPITitleOFF(Monitor_Handle m_handle)
{
    hub_log("SetMouseDPITitleOFF", 0.0, 0);
    put("MouseDPITitle", 0);
}

unsigned short GetCPUTempTitle(Monitor_Handle m_handle)
{
    return (unsigned short)get("CPUTempTitle");
}

void SetCPUTempTitleON(Monitor_Handle m_handle)
{
    hub_log("SetCPUTempTitleON", 0.0, 0);
    put("CPUTempTitle", 1);
}

void SetCPUTempTitleOFF(Monitor_Handle m_handle)
{
    hub_log("SetCPUTempTitleOFF", 0.0, 0);
    put("CPUTempTitle", 0);
}

unsigned short GetCPUFreqTitle(Monitor_Handle m_handle)
{
    return (unsigned short)get("CPUFreqTitle");
}

void SetCPUFreqTitleON(Monitor_Handle m_handle)
{
    hub_log("SetCPUFreqTitleON", 0.0, 0);
    put("CPUFreqTitle", 1);
}

void SetCPUFreqTitleOFF(Monitor_Handle m_handle)
{
    hub_log("SetCPUFreqTitleOFF", 0.0, 0);
    put("CPUFreqTitle", 0);
}

unsigned short GetCPUFanTitle(Monitor_Handle m_handle)
{
    return (unsigned short)get("CPUFanTitle");
}

void SetCPUFanTitleON(Monitor_Handle m_handle)
{
    hub_log("SetCPUFanTitleON", 0.0, 0);
    put("CPUFanTitle", 1);
}

void SetCPUFanTitleOFF(Monitor_Handle m_handle)
{
    hub_log("SetCPUFanTitleOFF", 0.0, 0);
    put("CPUFanTitle", 0);
}

unsigned short GetCPUUsageTitle(Monitor_Handle m_handle)
{
    return (unsigned short)get("CPUUsageTitle");
}

void SetCPUUsageTitleON(Monitor_Handle m_handle)
{
    hub_log("SetCPUUsageTitleON", 0.0, 0);
    put("CPUUsageTitle", 1);
}

void SetCPUUsageTitleOFF(Monitor_Handle m_handle)
{
    hub_log("SetCPUUsageTitleOFF", 0.0, 0);
    put("CPUUsageTitle", 0);
}

unsigned short GetGPUTempTitle(Monitor_Handle m_handle)
{
    return (unsigned short)get("GPUTempTitle");
}

void SetGPUTempTitleON(Monitor_Handle m_handle)
{
    hub_log("SetGPUTempTitleON", 0.0, 0);
    put("GPUTempTitle", 1);
}

void SetGPUTempTitleOFF(Monitor_Handle m_handle)
{
    hub_log("SetGPUTempTitleOFF", 0.0, 0);
    put("GPUTempTitle", 0);
}

unsigned short GetGPUFreqTitle(Monitor_Handle m_handle)
{
    return (unsigned short)get("GPUFreqTitle");
}

void SetGPUFreqTitleON(Monitor_Handle m_handle)
{
    hub_log("SetGPUFreqTitleON", 0.0, 0);
    put("GPUFreqTitle", 1);
}

void SetGPUFreqTitleOFF(Monitor_Handle m_handle)
{
    hub_log("SetGPUFreqTitleOFF", 0.0, 0);
    put("GPUFreqTitle", 0);
}

unsigned short GetGPUFanTitle(Monitor_Handle m_handle)
{
    return (unsigned short)get("GPUFanTitle");
}

void SetGPUFanTitleON(Monitor_Handle m_handle)
{
    hub_log("SetGPUFanTitleON", 0.0, 0);
    put("GPUFanTitle", 1);
}

void SetGPUFanTitleOFF(Monitor_Handle m_handle)
{
    hub_log("SetGPUFanTitleOFF", 0.0, 0);
    put("GPUFanTitle", 0);
}

unsigned short GetGPUUsageTitle(Monitor_Handle m_handle)
{
    return (unsigned short)get("GPUUsageTitle");
}

void SetGPUUsageTitleON(Monitor_Handle m_handle)
{
    hub_log("SetGPUUsageTitleON", 0.0, 0);
    put("GPUUsageTitle", 1);
}

void SetGPUUsageTitleOFF(Monitor_Handle m_handle)
{
    hub_log("SetGPUUsageTitleOFF", 0.0, 0);
    put("GPUUsageTitle", 0);
}

void SetMouse_DPI(Monitor_Handle m_handle, int x)
{
    hub_log("SetMouse_DPI", (double)x, 1);
    put("Mouse_DPI", x);
}

void Picture_Reset(Monitor_Handle m_handle)
{
    hub_log("Picture_Reset", 0.0, 0);
}

void StopISP(Monitor_Handle m_handle)
{
    hub_log("StopISP", 0.0, 0);
}

unsigned short GetHDR(Monitor_Handle m_handle)
{
    return (unsigned short)get("HDR");
}

void StopDDC(Monitor_Handle m_handle)
{
    hub_log("StopDDC", 0.0, 0);
}

void DPIDetectNA(Monitor_Handle m_handle)
{
    hub_log("DPIDetectNA", 0.0, 0);
}

void CPU_TempDetectNA(Monitor_Handle m_handle)
{
    hub_log("CPU_TempDetectNA", 0.0, 0);
}

void CPU_FreqDetectNA(Monitor_Handle m_handle)
{
    hub_log("CPU_FreqDetectNA", 0.0, 0);
}

void CPU_FanDetectNA(Monitor_Handle m_handle)
{
    hub_log("CPU_FanDetectNA", 0.0, 0);
}

void CPU_UsageDetectNA(Monitor_Handle m_handle)
{
    hub_log("CPU_UsageDetectNA", 0.0, 0);
}

void GPU_TempDetectNA(Monitor_Handle m_handle)
{
    hub_log("GPU_TempDetectNA", 0.0, 0);
}

void GPU_FreqDetectNA(Monitor_Handle m_handle)
{
    hub_log("GPU_FreqDetectNA", 0.0, 0);
}

void GPU_FanDetectNA(Monitor_Handle m_handle)
{
    hub_log("GPU_FanDetectNA", 0.0, 0);
}

void GPU_UsageDetectNA(Monitor_Handle m_handle)
{
    hub_log("GPU_UsageDetectNA", 0.0, 0);
}

void SetNumber(Monitor_Handle m_handle, unsigned char number)
{
    hub_log("SetNumber", (double)number, 1);
    put("Number", number);
}

void SetPictureSingleReset(Monitor_Handle m_handle, unsigned char number)
{
    hub_log("SetPictureSingleReset", (double)number, 1);
    put("PictureSingleReset", number);
}

unsigned short GetNumber(Monitor_Handle m_handle)
{
    return (unsigned short)get("Number");
}

unsigned short GetKVM_BC(Monitor_Handle m_handle)
{
    return (unsigned short)get("KVM_BC");
}

void SetKVM_B(Monitor_Handle m_handle)
{
    hub_log("SetKVM_B", 0.0, 0);
    put("KVM_BC", 0);
}

void SetKVM_C(Monitor_Handle m_handle)
{
    hub_log("SetKVM_C", 0.0, 0);
    put("KVM_BC", 1);
}

unsigned short GetKVMBC_Enable(Monitor_Handle m_handle)
{
    return (unsigned short)get("KVMBC_Enable");
}

unsigned short GetKVMB_Input(Monitor_Handle m_handle)
{
    return (unsigned short)get("KVMB_Input");
}

void SetKVMB_Input(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetKVMB_Input", (double)x, 1);
    put("KVMB_Input", x);
}

void SetKVMB_Input_HDMI1(Monitor_Handle m_handle)
{
    hub_log("SetKVMB_Input_HDMI1", 0.0, 0);
    put("KVMB_Input", 0);
}

void SetKVMB_Input_HDMI2(Monitor_Handle m_handle)
{
    hub_log("SetKVMB_Input_HDMI2", 0.0, 0);
    put("KVMB_Input", 1);
}

void SetKVMB_Input_DP(Monitor_Handle m_handle)
{
    hub_log("SetKVMB_Input_DP", 0.0, 0);
    put("KVMB_Input", 2);
}

void SetKVMB_Input_TYPEC(Monitor_Handle m_handle)
{
    hub_log("SetKVMB_Input_TYPEC", 0.0, 0);
    put("KVMB_Input", 3);
}

unsigned short GetKVMC_Input(Monitor_Handle m_handle)
{
    return (unsigned short)get("KVMC_Input");
}

void SetKVMC_Input(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetKVMC_Input", (double)x, 1);
    put("KVMC_Input", x);
}

void SetKVMC_Input_HDMI1(Monitor_Handle m_handle)
{
    hub_log("SetKVMC_Input_HDMI1", 0.0, 0);
    put("KVMC_Input", 0);
}

void SetKVMC_Input_HDMI2(Monitor_Handle m_handle)
{
    hub_log("SetKVMC_Input_HDMI2", 0.0, 0);
    put("KVMC_Input", 1);
}

void SetKVMC_Input_DP(Monitor_Handle m_handle)
{
    hub_log("SetKVMC_Input_DP", 0.0, 0);
    put("KVMC_Input", 2);
}

void SetKVMC_Input_TYPEC(Monitor_Handle m_handle)
{
    hub_log("SetKVMC_Input_TYPEC", 0.0, 0);
    put("KVMC_Input", 3);
}

void GetSocProductID_Genesys(Monitor_Handle m_handle, unsigned char *str)
{
    copy_text(str, "");
}

unsigned short GetSocNum_GenSys(int dev_genesys)
{
    return 1;
}

int GetCurrent_Status_50(Monitor_Handle m_handle, unsigned char *ary)
{
    return 1;
}

int GetCurrent_Status_51(Monitor_Handle m_handle, unsigned char *ary)
{
    return 1;
}

UI_Value AssignValues(Monitor_Handle m_handle)
{
    UI_Value v;
#define FIELD(field, key) v.field = (unsigned short)get(key);
    UI_FIELDS
#undef FIELD
    return v;
}

UI_Value AssignValues5051(Monitor_Handle m_handle)
{
    UI_Value v;
#define FIELD(field, key) v.field = (unsigned short)get(key);
    UI_FIELDS
#undef FIELD
    return v;
}
