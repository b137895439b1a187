/*
 * Shared by the stand-ins of the monitor hub libraries (GenLib_x64.c, RTKLib_x64.c, VIALib_x64.c, MSLib_x64.c):
 * the handle and settings layout of 023's hub wrappers and the MONITOR_HUB_LOG call log. The including file
 * defines LIBRARY (its library's name) first.
 */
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
