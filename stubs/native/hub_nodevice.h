/*
 * Shared by the stand-ins of the hub libraries with no device present (RTKLib_x64.c, VIALib_x64.c, MSLib_x64.c):
 * the setting calls that all of them export, answering 0 or success and logging the Set calls through
 * hub_log. HUB_NODEVICE_OSD_SET adds the further on-screen-display calls that RTKLib and VIALib export.
 */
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

void SetGamma(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetGamma", (double)x, 1);
}

void SetColorVibrance(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetColorVibrance", (double)x, 1);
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

void SetLowBlueLight(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetLowBlueLight", (double)x, 1);
}

void SetFreeSyncOFF(Monitor_Handle m_handle)
{
    hub_log("SetFreeSyncOFF", 0.0, 0);
}

void SetFreeSyncON(Monitor_Handle m_handle)
{
    hub_log("SetFreeSyncON", 0.0, 0);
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

void SetTrans(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetTrans", (double)x, 1);
}

void SetOSDDisplayTime(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetOSDDisplayTime", (double)x, 1);
}

void SetLEDIndicator(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetLEDIndicator", (double)x, 1);
}

void SetQuickSWUp(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetQuickSWUp", (double)x, 1);
}

void SetQuickSWDown(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetQuickSWDown", (double)x, 1);
}

void SetQuickSWRight(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetQuickSWRight", (double)x, 1);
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

#ifdef HUB_NODEVICE_OSD_SET
void SetLocalDimming(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetLocalDimming", (double)x, 1);
}

unsigned short GetLightEnhance(Monitor_Handle m_handle)
{
    return 0;
}

void SetLightEnhance(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetLightEnhance", (double)x, 1);
}

unsigned short GetColorEnhance(Monitor_Handle m_handle)
{
    return 0;
}

void SetColorEnhance(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetColorEnhance", (double)x, 1);
}

unsigned short GetDarkEnhance(Monitor_Handle m_handle)
{
    return 0;
}

void SetDarkEnhance(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetDarkEnhance", (double)x, 1);
}

unsigned short GetRSaturation(Monitor_Handle m_handle)
{
    return 0;
}

void SetRSaturation(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetRSaturation", (double)x, 1);
}

unsigned short GetRHue(Monitor_Handle m_handle)
{
    return 0;
}

void SetRHue(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetRHue", (double)x, 1);
}

unsigned short GetGSaturation(Monitor_Handle m_handle)
{
    return 0;
}

void SetGSaturation(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetGSaturation", (double)x, 1);
}

unsigned short GetGHue(Monitor_Handle m_handle)
{
    return 0;
}

void SetGHue(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetGHue", (double)x, 1);
}

unsigned short GetBSaturation(Monitor_Handle m_handle)
{
    return 0;
}

void SetBSaturation(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetBSaturation", (double)x, 1);
}

unsigned short GetBHue(Monitor_Handle m_handle)
{
    return 0;
}

void SetBHue(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetBHue", (double)x, 1);
}

unsigned short GetCSaturation(Monitor_Handle m_handle)
{
    return 0;
}

void SetCSaturation(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetCSaturation", (double)x, 1);
}

unsigned short GetCHue(Monitor_Handle m_handle)
{
    return 0;
}

void SetCHue(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetCHue", (double)x, 1);
}

unsigned short GetMSaturation(Monitor_Handle m_handle)
{
    return 0;
}

void SetMSaturation(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetMSaturation", (double)x, 1);
}

unsigned short GetMHue(Monitor_Handle m_handle)
{
    return 0;
}

void SetMHue(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetMHue", (double)x, 1);
}

unsigned short GetYSaturation(Monitor_Handle m_handle)
{
    return 0;
}

void SetYSaturation(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetYSaturation", (double)x, 1);
}

unsigned short GetYHue(Monitor_Handle m_handle)
{
    return 0;
}

void SetYHue(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetYHue", (double)x, 1);
}

unsigned short GetRotate(Monitor_Handle m_handle)
{
    return 0;
}

void SetRotate(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetRotate", (double)x, 1);
}

void SetPIP_PBPOFF(Monitor_Handle m_handle)
{
    hub_log("SetPIP_PBPOFF", 0.0, 0);
}

void SetPIP_PBP2PIP(Monitor_Handle m_handle)
{
    hub_log("SetPIP_PBP2PIP", 0.0, 0);
}

void SetPIP_PBP2PBP(Monitor_Handle m_handle)
{
    hub_log("SetPIP_PBP2PBP", 0.0, 0);
}

void SetPBPSouce(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetPBPSouce", (double)x, 1);
}

void SetPBPDisplaySW(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetPBPDisplaySW", (double)x, 1);
}

void SetPBPAudioSW_M(Monitor_Handle m_handle)
{
    hub_log("SetPBPAudioSW_M", 0.0, 0);
}

void SetPBPAudioSW_S(Monitor_Handle m_handle)
{
    hub_log("SetPBPAudioSW_S", 0.0, 0);
}

void SetPBPAudioSWMain(Monitor_Handle m_handle)
{
    hub_log("SetPBPAudioSWMain", 0.0, 0);
}

void SetPBPAudioSWSub(Monitor_Handle m_handle)
{
    hub_log("SetPBPAudioSWSub", 0.0, 0);
}

void SetPIPSize(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetPIPSize", (double)x, 1);
}

void SetPIPLocation(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetPIPLocation", (double)x, 1);
}

unsigned short GetDASHOn(Monitor_Handle m_handle)
{
    return 0;
}

void SetDASHON(Monitor_Handle m_handle)
{
    hub_log("SetDASHON", 0.0, 0);
}

void SetDASHOFF(Monitor_Handle m_handle)
{
    hub_log("SetDASHOFF", 0.0, 0);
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
}

void SetCPU_Freq(Monitor_Handle m_handle, double x)
{
    hub_log("SetCPU_Freq", (double)x, 1);
}

void SetCPU_Fan(Monitor_Handle m_handle, double x)
{
    hub_log("SetCPU_Fan", (double)x, 1);
}

void SetCPU_Usage(Monitor_Handle m_handle, double x)
{
    hub_log("SetCPU_Usage", (double)x, 1);
}

void SetGPU_Temp(Monitor_Handle m_handle, double x)
{
    hub_log("SetGPU_Temp", (double)x, 1);
}

void SetGPU_Freq(Monitor_Handle m_handle, double x)
{
    hub_log("SetGPU_Freq", (double)x, 1);
}

void SetGPU_Fan(Monitor_Handle m_handle, double x)
{
    hub_log("SetGPU_Fan", (double)x, 1);
}

void SetGPU_Usage(Monitor_Handle m_handle, double x)
{
    hub_log("SetGPU_Usage", (double)x, 1);
}

void SetCounterON(Monitor_Handle m_handle)
{
    hub_log("SetCounterON", 0.0, 0);
}

void SetCounterOFF(Monitor_Handle m_handle)
{
    hub_log("SetCounterOFF", 0.0, 0);
}

unsigned short GetCounter_value(Monitor_Handle m_handle)
{
    return 0;
}

void SetCounter_value(Monitor_Handle m_handle, unsigned char value)
{
    hub_log("SetCounter_value", (double)value, 1);
}

void SetAudioInput(Monitor_Handle m_handle, unsigned char x)
{
    hub_log("SetAudioInput", (double)x, 1);
}

void preview_crosshair(Monitor_Handle m_handle, unsigned char style_number, unsigned char y, void *little_pic, int color_index, int tm_i)
{
    hub_log("preview_crosshair", 0.0, 1);
}

unsigned short GetMouseDPITitle(Monitor_Handle m_handle)
{
    return 0;
}

void SetMouseDPITitleON(Monitor_Handle m_handle)
{
    hub_log("SetMouseDPITitleON", 0.0, 0);
}

void SetMouseDPITitleOFF(Monitor_Handle m_handle)
{
    hub_log("SetMouseDPITitleOFF", 0.0, 0);
}

void SetCPUTempTitleON(Monitor_Handle m_handle)
{
    hub_log("SetCPUTempTitleON", 0.0, 0);
}

void SetCPUTempTitleOFF(Monitor_Handle m_handle)
{
    hub_log("SetCPUTempTitleOFF", 0.0, 0);
}

void SetCPUFreqTitleON(Monitor_Handle m_handle)
{
    hub_log("SetCPUFreqTitleON", 0.0, 0);
}

void SetCPUFreqTitleOFF(Monitor_Handle m_handle)
{
    hub_log("SetCPUFreqTitleOFF", 0.0, 0);
}

void SetCPUFanTitleON(Monitor_Handle m_handle)
{
    hub_log("SetCPUFanTitleON", 0.0, 0);
}

void SetCPUFanTitleOFF(Monitor_Handle m_handle)
{
    hub_log("SetCPUFanTitleOFF", 0.0, 0);
}

void SetCPUUsageTitleON(Monitor_Handle m_handle)
{
    hub_log("SetCPUUsageTitleON", 0.0, 0);
}

void SetCPUUsageTitleOFF(Monitor_Handle m_handle)
{
    hub_log("SetCPUUsageTitleOFF", 0.0, 0);
}

void SetGPUTempTitleON(Monitor_Handle m_handle)
{
    hub_log("SetGPUTempTitleON", 0.0, 0);
}

void SetGPUTempTitleOFF(Monitor_Handle m_handle)
{
    hub_log("SetGPUTempTitleOFF", 0.0, 0);
}

void SetGPUFreqTitleON(Monitor_Handle m_handle)
{
    hub_log("SetGPUFreqTitleON", 0.0, 0);
}

void SetGPUFreqTitleOFF(Monitor_Handle m_handle)
{
    hub_log("SetGPUFreqTitleOFF", 0.0, 0);
}

void SetGPUFanTitleON(Monitor_Handle m_handle)
{
    hub_log("SetGPUFanTitleON", 0.0, 0);
}

void SetGPUFanTitleOFF(Monitor_Handle m_handle)
{
    hub_log("SetGPUFanTitleOFF", 0.0, 0);
}

void SetGPUUsageTitleON(Monitor_Handle m_handle)
{
    hub_log("SetGPUUsageTitleON", 0.0, 0);
}

void SetGPUUsageTitleOFF(Monitor_Handle m_handle)
{
    hub_log("SetGPUUsageTitleOFF", 0.0, 0);
}

void SetMouse_DPI(Monitor_Handle m_handle, int x)
{
    hub_log("SetMouse_DPI", (double)x, 1);
}

void SetNumber(Monitor_Handle m_handle, unsigned char number)
{
    hub_log("SetNumber", (double)number, 1);
}

void SetPictureSingleReset(Monitor_Handle m_handle, unsigned char number)
{
    hub_log("SetPictureSingleReset", (double)number, 1);
}

unsigned short GetKVM_BC(Monitor_Handle m_handle)
{
    return 0;
}

void SetKVM_B(Monitor_Handle m_handle)
{
    hub_log("SetKVM_B", 0.0, 0);
}

void SetKVM_C(Monitor_Handle m_handle)
{
    hub_log("SetKVM_C", 0.0, 0);
}

unsigned short GetKVMB_Input(Monitor_Handle m_handle)
{
    return 0;
}

void SetKVMB_Input_HDMI1(Monitor_Handle m_handle)
{
    hub_log("SetKVMB_Input_HDMI1", 0.0, 0);
}

void SetKVMB_Input_HDMI2(Monitor_Handle m_handle)
{
    hub_log("SetKVMB_Input_HDMI2", 0.0, 0);
}

void SetKVMB_Input_DP(Monitor_Handle m_handle)
{
    hub_log("SetKVMB_Input_DP", 0.0, 0);
}

void SetKVMB_Input_TYPEC(Monitor_Handle m_handle)
{
    hub_log("SetKVMB_Input_TYPEC", 0.0, 0);
}

unsigned short GetKVMC_Input(Monitor_Handle m_handle)
{
    return 0;
}

void SetKVMC_Input_HDMI1(Monitor_Handle m_handle)
{
    hub_log("SetKVMC_Input_HDMI1", 0.0, 0);
}

void SetKVMC_Input_HDMI2(Monitor_Handle m_handle)
{
    hub_log("SetKVMC_Input_HDMI2", 0.0, 0);
}

void SetKVMC_Input_DP(Monitor_Handle m_handle)
{
    hub_log("SetKVMC_Input_DP", 0.0, 0);
}

void SetKVMC_Input_TYPEC(Monitor_Handle m_handle)
{
    hub_log("SetKVMC_Input_TYPEC", 0.0, 0);
}

UI_Value AssignValues(Monitor_Handle m_handle)
{
    hub_log("AssignValues", 0.0, 0);
    UI_Value v;
    memset(&v, 0, sizeof v);
    return v;
}

UI_Value AssignValues5051(Monitor_Handle m_handle)
{
    hub_log("AssignValues5051", 0.0, 0);
    UI_Value v;
    memset(&v, 0, sizeof v);
    return v;
}

#endif
