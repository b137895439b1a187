/*
 * Stand-in for atiadlxx.dll, the AMD Display Library of the graphics driver (the calls the hardware
 * monitor makes: ADL_Main_Control_Create/Destroy, the adapter list, and the Overdrive 5 temperature,
 * fan speed and current-activity reads). It reports one GPU with one adapter (bus 3) whose readings
 * are fixed raw values in the library's units: temperature in millidegrees Celsius, fan speed in RPM
 * or percent as asked, clocks in 10 kHz, core voltage in millivolts. Calls answer ADL_ERR (-1)
 * until ADL_Main_Control_Create has been called.
 */
#include <string.h>

#define ADL_OK 0
#define ADL_ERR (-1)
#define ADL_ERR_INVALID_PARAM (-3)
#define ADL_MAX_PATH 256

typedef struct {
    int iSize;
    int iAdapterIndex;
    char strUDID[ADL_MAX_PATH];
    int iBusNumber;
    int iDeviceNumber;
    int iFunctionNumber;
    int iVendorID;
    char strAdapterName[ADL_MAX_PATH];
    char strDisplayName[ADL_MAX_PATH];
    int iPresent;
    int iExist;
    char strDriverPath[ADL_MAX_PATH];
    char strDriverPathExt[ADL_MAX_PATH];
    char strPNPString[ADL_MAX_PATH];
    int iOSDisplayIndex;
} AdapterInfo;

typedef struct { int iSize; int iTemperature; } ADLTemperature;
typedef struct { int iSize; int iSpeedType; int iFanSpeed; int iFlags; } ADLFanSpeedValue;
typedef struct {
    int iSize, iEngineClock, iMemoryClock, iVddc, iActivityPercent, iCurrentPerformanceLevel,
        iCurrentBusSpeed, iCurrentBusLanes, iMaximumBusLanes, iReserved;
} ADLPMActivity;

#define ADL_DL_FANCTRL_SPEED_TYPE_PERCENT 1
#define ADL_DL_FANCTRL_SPEED_TYPE_RPM 2

static int created;
static const int temperature_millidegrees = 61000;
static const int fan_rpm = 1450, fan_percent = 35;
static const ADLPMActivity activity = { sizeof(ADLPMActivity), 180000, 87500, 1150, 12, 2, 0, 16, 16, 0 };

int ADL_Main_Control_Create(void *malloc_callback, int enumerate_connected)
{
    (void)malloc_callback; (void)enumerate_connected;
    created = 1;
    return ADL_OK;
}

int ADL_Main_Control_Destroy(void)
{
    created = 0;
    return ADL_OK;
}

int ADL_Adapter_NumberOfAdapters_Get(int *count)
{
    if (!created)
        return ADL_ERR;
    if (count == 0)
        return ADL_ERR_INVALID_PARAM;
    *count = 1;
    return ADL_OK;
}

int ADL_Adapter_AdapterInfo_Get(AdapterInfo *info, int size)
{
    if (!created)
        return ADL_ERR;
    if (info == 0 || size < (int)sizeof(AdapterInfo))
        return ADL_ERR_INVALID_PARAM;
    memset(info, 0, sizeof(AdapterInfo));
    info->iSize = sizeof(AdapterInfo);
    info->iAdapterIndex = 0;
    info->iBusNumber = 3;
    info->iVendorID = 1002;
    strcpy(info->strAdapterName, "Stand-in AMD GPU");
    info->iPresent = 1;
    info->iExist = 1;
    return ADL_OK;
}

int ADL_Overdrive5_Temperature_Get(int adapter, int thermal_controller, ADLTemperature *value)
{
    if (!created)
        return ADL_ERR;
    if (adapter != 0 || thermal_controller != 0 || value == 0)
        return ADL_ERR_INVALID_PARAM;
    value->iTemperature = temperature_millidegrees;
    return ADL_OK;
}

int ADL_Overdrive5_FanSpeed_Get(int adapter, int thermal_controller, ADLFanSpeedValue *value)
{
    if (!created)
        return ADL_ERR;
    if (adapter != 0 || thermal_controller != 0 || value == 0)
        return ADL_ERR_INVALID_PARAM;
    if (value->iSpeedType == ADL_DL_FANCTRL_SPEED_TYPE_RPM)
        value->iFanSpeed = fan_rpm;
    else if (value->iSpeedType == ADL_DL_FANCTRL_SPEED_TYPE_PERCENT)
        value->iFanSpeed = fan_percent;
    else
        return ADL_ERR_INVALID_PARAM;
    return ADL_OK;
}

int ADL_Overdrive5_CurrentActivity_Get(int adapter, ADLPMActivity *value)
{
    if (!created)
        return ADL_ERR;
    if (adapter != 0 || value == 0)
        return ADL_ERR_INVALID_PARAM;
    *value = activity;
    return ADL_OK;
}
