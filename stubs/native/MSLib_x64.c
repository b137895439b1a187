/*
 * Stand-in for MSLib_x64.dll, the vendor's monitor library for monitors reached through their Windows handle (MS_Hub.cs, handle index 5)
 * (023 OSDSidekick; Mono loads it as libMSLib_x64.so). No device of this family is present: the searches find
 * none, every Get and AssignValues answers 0, every Set and flash call answers success without effect.
 */
#define LIBRARY "MSLib_x64"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
    int index;
    void *VIA;
    void *MTK;
    int Realtek;
    int Genesys;
    void *MS_Handle;
} Monitor_Handle;

/* The 70 settings AssignValues returns, in the order of Gen_HUB.UI_Value. */
#define UI_FIELDS \
    FIELD(CurrentRefreshOn, "RefreshOn") \
    FIELD(CurrentCounter_OnOff, "Counter_OnOff") \
    FIELD(CurrentGameTimer_On, "GameTimerOn") \
    FIELD(CurrentSelteviaLocation, "SelteviaLocation") \
    FIELD(CurrentAudioInput, "AudioInput") \
    FIELD(CurrentBlackEQ, "BlackEQ") \
    FIELD(CurrentBrightness, "Brightness") \
    FIELD(CurrentAimstabilizer, "AIM") \
    FIELD(CurrentColorVibrance, "ColorVibrance") \
    FIELD(CurrentColorTemperature, "ColorTemperature") \
    FIELD(CurrentContrast, "Contrast") \
    FIELD(CurrentCounter_UP_Dwon, "Timer_UP_DOWN") \
    FIELD(CurrentCounter_value, "Counter_value") \
    FIELD(CurrentCrosshair, "Crosshair") \
    FIELD(CurrentDASHLocation, "DASHLocation") \
    FIELD(CurrentDyacOn, "DyacOn") \
    FIELD(CurrentFreeSync, "FreeSync") \
    FIELD(CurrentFirmwareVer, "FirmwareVer") \
    FIELD(CurrentGamma, "Gamma") \
    FIELD(CurrentGameTimer, "GameTimer") \
    FIELD(CurrentInput, "Input") \
    FIELD(CurrentLEDIndicator, "LEDIndicator") \
    FIELD(CurrentLowBlueLight, "LowBlueLight") \
    FIELD(CurrentSuperResolution, "SuperResolution") \
    FIELD(CurrentOverDriver, "OverDrive") \
    FIELD(CurrentOSDDisplayTime, "OSDDisplayTime") \
    FIELD(CurrentPIP_PBP_ON_OFF, "PIP_PBP_ON_OFF") \
    FIELD(CurrentPBPSouce, "PBPSouce") \
    FIELD(CurrentPBPDisplaySW, "PBPDisplaySW") \
    FIELD(CurrentPBPAudioSW, "PBPAudioSW") \
    FIELD(CurrentPIPSize, "PIPSize") \
    FIELD(CurrentPIPLocation, "PIPLocation") \
    FIELD(CurrentQuickSWUp, "QuickSWUp") \
    FIELD(CurrentQuickSWDown, "QuickSWDown") \
    FIELD(CurrentQuickSWRight, "QuickSWRight") \
    FIELD(CurrentQuickSWLeft, "QuickSWLeft") \
    FIELD(CurrentSharpness, "Sharpness") \
    FIELD(CurrentTrans, "Trans") \
    FIELD(CurrentDASHOn, "DASHOn") \
    FIELD(CurrentNC_Level, "NC_Level") \
    FIELD(CurrentENC_Mode, "ENC_Mode") \
    FIELD(CurrentDSP_Mode, "DSP_Mode") \
    FIELD(CurrentMouseDPI, "MouseDPITitle") \
    FIELD(CurrentCPUTemp, "CPUTempTitle") \
    FIELD(CurrentCPUFreq, "CPUFreqTitle") \
    FIELD(CurrentCPUFan, "CPUFanTitle") \
    FIELD(CurrentCPUUsage, "CPUUsageTitle") \
    FIELD(CurrentGPUTemp, "GPUTempTitle") \
    FIELD(CurrentGPUFreq, "GPUFreqTitle") \
    FIELD(CurrentGPUFan, "GPUFanTitle") \
    FIELD(CurrentGPUUsage, "GPUUsageTitle") \
    FIELD(CurrentFPS, "FPS") \
    FIELD(CurrentLocalDimming, "LocalDimming") \
    FIELD(CurrentOverClock, "OverClock") \
    FIELD(CurrentLightEnhance, "LightEnhance") \
    FIELD(CurrentColorEnhance, "ColorEnhance") \
    FIELD(CurrentDarkEnhance, "DarkEnhance") \
    FIELD(CurrentRSaturation, "RSaturation") \
    FIELD(CurrentRHue, "RHue") \
    FIELD(CurrentGSaturation, "GSaturation") \
    FIELD(CurrentGHue, "GHue") \
    FIELD(CurrentBSaturation, "BSaturation") \
    FIELD(CurrentBHue, "BHue") \
    FIELD(CurrentCSaturation, "CSaturation") \
    FIELD(CurrentCHue, "CHue") \
    FIELD(CurrentMSaturation, "MSaturation") \
    FIELD(CurrentMHue, "MHue") \
    FIELD(CurrentYSaturation, "YSaturation") \
    FIELD(CurrentYHue, "YHue") \
    FIELD(CurrentPivot, "Rotate")

typedef struct {
#define FIELD(name, key) unsigned short name;
    UI_FIELDS
#undef FIELD
} UI_Value;

/* Every call that writes to the monitor is appended to the file MONITOR_HUB_LOG names (when set) as
 * "<library> <function> [value]", so that a run can see which library a handle reached and what it sent. */
static void hub_log(const char *function, double value, int has_value)
{
    const char *path = getenv("MONITOR_HUB_LOG");
    FILE *log;
    if (!path || !*path)
        return;
    log = fopen(path, "a");
    if (!log)
        return;
    if (has_value)
        fprintf(log, "%s %s %g\n", LIBRARY, function, value);
    else
        fprintf(log, "%s %s\n", LIBRARY, function);
    fclose(log);
}


unsigned short GetLocalDimming(Monitor_Handle m_handle)
{
    return 0;
}

unsigned short GetOverClock(Monitor_Handle m_handle)
{
    return 0;
}

void SetOverClock(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetOverClock", (double)x, 1);
}

unsigned short GetBrightness(Monitor_Handle m_handle)
{
    return 0;
}

void SetBrightness(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetBrightness", (double)x, 1);
}

unsigned short GetContrast(Monitor_Handle m_handle)
{
    return 0;
}

void SetContrast(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetContrast", (double)x, 1);
}

unsigned short GetSharpness(Monitor_Handle m_handle)
{
    return 0;
}

void SetSharpness(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetSharpness", (double)x, 1);
}

unsigned short GetBlackEQ(Monitor_Handle m_handle)
{
    return 0;
}

void SetBlackEQ(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetBlackEQ", (double)x, 1);
}

unsigned short GetColorTemperature(Monitor_Handle m_handle)
{
    return 0;
}

void SetColorTemperature(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetColorTemperature", (double)x, 1);
}

void SetR(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetR", (double)x, 1);
}

void SetG(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetG", (double)x, 1);
}

void SetB(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetB", (double)x, 1);
}

unsigned char GetGamma(Monitor_Handle m_handle)
{
    return 0;
}

void SetGamma(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetGamma", (double)x, 1);
}

unsigned short GetColorVibrance(Monitor_Handle m_handle)
{
    return 0;
}

void SetColorVibrance(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetColorVibrance", (double)x, 1);
}

unsigned short GetOverDrive(Monitor_Handle m_handle)
{
    return 0;
}

void SetOverDrive(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetOverDrive", (double)x, 1);
}

unsigned short GetAIM(Monitor_Handle m_handle)
{
    return 0;
}

void SetAIMON(Monitor_Handle m_handle)
{
    hub_log("SetAIMON", 0.0, 0);
}

void SetAIMOFF(Monitor_Handle m_handle)
{
    hub_log("SetAIMOFF", 0.0, 0);
}

unsigned short GetLowBlueLight(Monitor_Handle m_handle)
{
    return 0;
}

void SetLowBlueLight(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetLowBlueLight", (double)x, 1);
}

unsigned short GetFreeSync(Monitor_Handle m_handle)
{
    return 0;
}

void SetFreeSyncOFF(Monitor_Handle m_handle)
{
    hub_log("SetFreeSyncOFF", 0.0, 0);
}

void SetFreeSyncON(Monitor_Handle m_handle)
{
    hub_log("SetFreeSyncON", 0.0, 0);
}

unsigned short GetSuperResolution(Monitor_Handle m_handle)
{
    return 0;
}

void SetSuperResolution(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetSuperResolution", (double)x, 1);
}

unsigned short GetRefreshOn(Monitor_Handle m_handle)
{
    return 0;
}

void SetRefreshON(Monitor_Handle m_handle)
{
    hub_log("SetRefreshON", 0.0, 0);
}

void SetRefreshOFF(Monitor_Handle m_handle)
{
    hub_log("SetRefreshOFF", 0.0, 0);
}

unsigned short GetTimer_UP_DOWN(Monitor_Handle m_handle)
{
    return 0;
}

void SetGamingTimerUP(Monitor_Handle m_handle)
{
    hub_log("SetGamingTimerUP", 0.0, 0);
}

void SetGamingTimerDOWN(Monitor_Handle m_handle)
{
    hub_log("SetGamingTimerDOWN", 0.0, 0);
}

void SetGamingTimerOFF(Monitor_Handle m_handle)
{
    hub_log("SetGamingTimerOFF", 0.0, 0);
}

unsigned short GetGameTimer(Monitor_Handle m_handle)
{
    return 0;
}

void SetGamingTimer(Monitor_Handle m_handle, unsigned char min, unsigned char sec)
{
    hub_log("SetGamingTimer", 0.0, 1);
}

unsigned short GetGameTimerPauseContinue(Monitor_Handle m_handle)
{
    return 0;
}

void SetGamingTimerContinue(Monitor_Handle m_handle)
{
    hub_log("SetGamingTimerContinue", 0.0, 0);
}

void SetGamingTimerPause(Monitor_Handle m_handle)
{
    hub_log("SetGamingTimerPause", 0.0, 0);
}

unsigned short GetCounter_OnOff(Monitor_Handle m_handle)
{
    return 0;
}

unsigned short GetSelteviaLocation(Monitor_Handle m_handle)
{
    return 0;
}

void SetSelteviaLocationLeftTop(Monitor_Handle m_handle)
{
    hub_log("SetSelteviaLocationLeftTop", 0.0, 0);
}

void SetSelteviaLocationLeftCenter(Monitor_Handle m_handle)
{
    hub_log("SetSelteviaLocationLeftCenter", 0.0, 0);
}

void SetSelteviaLocationLeftBottom(Monitor_Handle m_handle)
{
    hub_log("SetSelteviaLocationLeftBottom", 0.0, 0);
}

void SetSelteviaLocationRightTop(Monitor_Handle m_handle)
{
    hub_log("SetSelteviaLocationRightTop", 0.0, 0);
}

void SetSelteviaLocationRightCenter(Monitor_Handle m_handle)
{
    hub_log("SetSelteviaLocationRightCenter", 0.0, 0);
}

void SetSelteviaLocationRightBottom(Monitor_Handle m_handle)
{
    hub_log("SetSelteviaLocationRightBottom", 0.0, 0);
}

unsigned short GetPictureMode(Monitor_Handle m_handle)
{
    return 0;
}

void SetStandard_GBT(Monitor_Handle m_handle)
{
    hub_log("SetStandard_GBT", 0.0, 0);
}

void SetStandard_AOR(Monitor_Handle m_handle)
{
    hub_log("SetStandard_AOR", 0.0, 0);
}

void SetSELTEVIA_AOR(Monitor_Handle m_handle)
{
    hub_log("SetSELTEVIA_AOR", 0.0, 0);
}

void SetFPS_AOR(Monitor_Handle m_handle)
{
    hub_log("SetFPS_AOR", 0.0, 0);
}

void SetFPS_GBT(Monitor_Handle m_handle)
{
    hub_log("SetFPS_GBT", 0.0, 0);
}

void SetRTS_AOR(Monitor_Handle m_handle)
{
    hub_log("SetRTS_AOR", 0.0, 0);
}

void SetRTS_GBT(Monitor_Handle m_handle)
{
    hub_log("SetRTS_GBT", 0.0, 0);
}

void SetMovie_AOR(Monitor_Handle m_handle)
{
    hub_log("SetMovie_AOR", 0.0, 0);
}

void SetMovie_GBT(Monitor_Handle m_handle)
{
    hub_log("SetMovie_GBT", 0.0, 0);
}

void SetReader_AOR(Monitor_Handle m_handle)
{
    hub_log("SetReader_AOR", 0.0, 0);
}

void SetReader_GBT(Monitor_Handle m_handle)
{
    hub_log("SetReader_GBT", 0.0, 0);
}

void SetsRGB_AOR(Monitor_Handle m_handle)
{
    hub_log("SetsRGB_AOR", 0.0, 0);
}

void SetsRGB_GBT(Monitor_Handle m_handle)
{
    hub_log("SetsRGB_GBT", 0.0, 0);
}

void SetCustom1_GBT(Monitor_Handle m_handle)
{
    hub_log("SetCustom1_GBT", 0.0, 0);
}

void SetCustom1_AOR(Monitor_Handle m_handle)
{
    hub_log("SetCustom1_AOR", 0.0, 0);
}

void SetCustom2_GBT(Monitor_Handle m_handle)
{
    hub_log("SetCustom2_GBT", 0.0, 0);
}

void SetCustom2_AOR(Monitor_Handle m_handle)
{
    hub_log("SetCustom2_AOR", 0.0, 0);
}

void SetCustom3_GBT(Monitor_Handle m_handle)
{
    hub_log("SetCustom3_GBT", 0.0, 0);
}

void SetCustom3_AOR(Monitor_Handle m_handle)
{
    hub_log("SetCustom3_AOR", 0.0, 0);
}

unsigned short GetInput(Monitor_Handle m_handle)
{
    return 0;
}

void SetInput_HDMI1(Monitor_Handle m_handle)
{
    hub_log("SetInput_HDMI1", 0.0, 0);
}

void SetInput_HDMI2(Monitor_Handle m_handle)
{
    hub_log("SetInput_HDMI2", 0.0, 0);
}

void SetInput_DP(Monitor_Handle m_handle)
{
    hub_log("SetInput_DP", 0.0, 0);
}

void SetInput_TYPEC(Monitor_Handle m_handle)
{
    hub_log("SetInput_TYPEC", 0.0, 0);
}

unsigned short GetTrans(Monitor_Handle m_handle)
{
    return 0;
}

void SetTrans(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetTrans", (double)x, 1);
}

unsigned short GetOSDDisplayTime(Monitor_Handle m_handle)
{
    return 0;
}

void SetOSDDisplayTime(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetOSDDisplayTime", (double)x, 1);
}

unsigned short GetLEDIndicator(Monitor_Handle m_handle)
{
    return 0;
}

void SetLEDIndicator(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetLEDIndicator", (double)x, 1);
}

unsigned short GetQuickSWUp(Monitor_Handle m_handle)
{
    return 0;
}

void SetQuickSWUp(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetQuickSWUp", (double)x, 1);
}

unsigned short GetQuickSWDown(Monitor_Handle m_handle)
{
    return 0;
}

void SetQuickSWDown(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetQuickSWDown", (double)x, 1);
}

unsigned short GetQuickSWRight(Monitor_Handle m_handle)
{
    return 0;
}

void SetQuickSWRight(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetQuickSWRight", (double)x, 1);
}

unsigned short GetQuickSWLeft(Monitor_Handle m_handle)
{
    return 0;
}

void SetQuickSWLeft(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetQuickSWLeft", (double)x, 1);
}

unsigned short GetCrosshair(Monitor_Handle m_handle)
{
    return 0;
}

void SetCrosshairOFF(Monitor_Handle m_handle)
{
    hub_log("SetCrosshairOFF", 0.0, 0);
}

void SetCrosshair1ON(Monitor_Handle m_handle)
{
    hub_log("SetCrosshair1ON", 0.0, 0);
}

void SetCrosshair2ON(Monitor_Handle m_handle)
{
    hub_log("SetCrosshair2ON", 0.0, 0);
}

void SetCrosshair3ON(Monitor_Handle m_handle)
{
    hub_log("SetCrosshair3ON", 0.0, 0);
}

void SetCrosshair4ON(Monitor_Handle m_handle)
{
    hub_log("SetCrosshair4ON", 0.0, 0);
}

unsigned short GetFirmwareVer(Monitor_Handle m_handle)
{
    return 0;
}

void Picture_Reset(Monitor_Handle m_handle)
{
    hub_log("Picture_Reset", 0.0, 0);
}
