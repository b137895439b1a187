/*
 * Stand-in for VIALib_x64.dll, the vendor's monitor library for the VIA and MTK USB hubs (VIA_Hub.cs, handle index 0 and 3)
 * (023 OSDSidekick; Mono loads it as libVIALib_x64.so). No device of this family is present: the searches find
 * none, every Get and AssignValues answers 0, every Set and flash call answers success without effect.
 */
#define LIBRARY "VIALib_x64"

#include "hub_common.h"

static void *none[1];

void ** Check_VIA_USB_Device(unsigned short VID, unsigned short PID)
{
    hub_log("Check_VIA_USB_Device", 0.0, 0);
    return none;
}

int VIA_find_Device(void)
{
    hub_log("VIA_find_Device", 0.0, 0);
    return 0;
}

void VIA_Close(void *dev)
{
    hub_log("VIA_Close", 0.0, 0);
}

void GetSocModel_VIA(Monitor_Handle m_handle, unsigned char *ary)
{

}

void GetSocProductID_VIA(Monitor_Handle m_handle, unsigned char *str)
{

}

void GetSocModel_MTK(Monitor_Handle m_handle, unsigned char *ary)
{

}

void GetSocProductID_MTK(Monitor_Handle m_handle, unsigned char *str)
{

}

int VIA_NovaFlash(void *dev, const char *filename, int ISPFlash, int Model)
{
    hub_log("VIA_NovaFlash", 0.0, 0);
    return 0;
}

int MTKFlash(void *dev, const char *filename)
{
    hub_log("MTKFlash", 0.0, 0);
    return 0;
}

#define HUB_NODEVICE_OSD_SET
#include "hub_nodevice.h"
