/*
 * Stand-in for RTKLib_x64.dll, the vendor's monitor library for the Realtek HID hubs (RTK_Hub.cs, handle index 1)
 * (023 OSDSidekick; Mono loads it as libRTKLib_x64.so). No device of this family is present: the searches find
 * none, every Get and AssignValues answers 0, every Set and flash call answers success without effect.
 */
#define LIBRARY "RTKLib_x64"

#include "hub_common.h"

int DLL_init(void)
{
    hub_log("DLL_init", 0.0, 0);
    return 0;
}

int RTK_Get_MultiHID(unsigned short vendor_id, unsigned short product_id)
{
    hub_log("RTK_Get_MultiHID", 0.0, 0);
    return 0;
}

int RTK_Open_mutiHID(int mutiHIDindex)
{
    hub_log("RTK_Open_mutiHID", 0.0, 0);
    return 0;
}

void RTK_HID_Close(void)
{
    hub_log("RTK_HID_Close", 0.0, 0);
}

void RTK_HND_Release(void)
{
    hub_log("RTK_HND_Release", 0.0, 0);
}

void GetSocModel_Realtek(Monitor_Handle m_handle, unsigned char *ary)
{

}

void GetSocProductID_Realtek(Monitor_Handle m_handle, unsigned char *str)
{

}

unsigned int fnNewFlashBIOS(int srcType, int id, unsigned short vid, unsigned short pid, int BootCode, const char *FilePath)
{
    hub_log("fnNewFlashBIOS", 0.0, 0);
    return 0;
}

#define HUB_NODEVICE_OSD_SET
#include "hub_nodevice.h"
