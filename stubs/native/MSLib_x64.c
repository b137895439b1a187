/*
 * Stand-in for MSLib_x64.dll, the vendor's monitor library for monitors reached through their Windows handle (MS_Hub.cs, handle index 5)
 * (023 OSDSidekick; Mono loads it as libMSLib_x64.so). No device of this family is present: the searches find
 * none, every Get and AssignValues answers 0, every Set and flash call answers success without effect.
 */
#define LIBRARY "MSLib_x64"

#include "hub_common.h"

unsigned short GetSharpness(Monitor_Handle m_handle)
{
    return 0;
}

unsigned short GetColorTemperature(Monitor_Handle m_handle)
{
    return 0;
}

unsigned char GetGamma(Monitor_Handle m_handle)
{
    return 0;
}

unsigned short GetColorVibrance(Monitor_Handle m_handle)
{
    return 0;
}

unsigned short GetOverDrive(Monitor_Handle m_handle)
{
    return 0;
}

unsigned short GetLowBlueLight(Monitor_Handle m_handle)
{
    return 0;
}

unsigned short GetFreeSync(Monitor_Handle m_handle)
{
    return 0;
}

unsigned short GetSuperResolution(Monitor_Handle m_handle)
{
    return 0;
}

unsigned short GetGameTimer(Monitor_Handle m_handle)
{
    return 0;
}

unsigned short GetCounter_OnOff(Monitor_Handle m_handle)
{
    return 0;
}

unsigned short GetSelteviaLocation(Monitor_Handle m_handle)
{
    return 0;
}

unsigned short GetTrans(Monitor_Handle m_handle)
{
    return 0;
}

unsigned short GetOSDDisplayTime(Monitor_Handle m_handle)
{
    return 0;
}

unsigned short GetLEDIndicator(Monitor_Handle m_handle)
{
    return 0;
}

unsigned short GetQuickSWUp(Monitor_Handle m_handle)
{
    return 0;
}

unsigned short GetQuickSWDown(Monitor_Handle m_handle)
{
    return 0;
}

unsigned short GetQuickSWRight(Monitor_Handle m_handle)
{
    return 0;
}

unsigned short GetQuickSWLeft(Monitor_Handle m_handle)
{
    return 0;
}

#include "hub_nodevice.h"
