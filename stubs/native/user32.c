/*
 * Stand-in for the parts of user32.dll (the Windows system library) that the suite calls. Each part
 * sits in its own block below, named after the part that calls it. An assembly that calls these maps
 * "User32.dll"/"user32.dll" to libuser32.so with a <dllmap> in its .dll.config (file names are
 * case-sensitive here).
 */
#include <errno.h>
#include <string.h>

/* ---- 017 BelveLio (RawInputParse.cs): GetRawInputDeviceInfo ----
 * One raw-input device is present, a mouse (the HID device of the GvHidDriver stand-in); every
 * non-null handle names it. RIDI_DEVICENAME copies its narrow-character device name (size in
 * characters), RIDI_DEVICEINFO its RID_DEVICE_INFO (32 bytes); a null buffer asks for the size.
 */
#define RIDI_DEVICENAME 0x20000007
#define RIDI_DEVICEINFO 0x2000000b
#define RIM_TYPEMOUSE 0
#define ERROR_INVALID_HANDLE 6
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_PARAMETER 87

typedef struct {
    unsigned int cbSize;
    unsigned int dwType;
    union {
        struct { unsigned int dwId, dwNumberOfButtons, dwSampleRate; int fHasHorizontalWheel; } mouse;
        unsigned int other[6];
    } u;
} RID_DEVICE_INFO;

static const char *raw_mouse_name = "\\\\?\\HID#VID_048D&PID_7A36#7&0&0000#{378de44c-56ef-11d1-bc8c-00a0c91405dd}";

static unsigned int raw_input_fail(int error)
{
    errno = error;
    return (unsigned int)-1;
}

unsigned int GetRawInputDeviceInfo(void *hDevice, unsigned int uiCommand, void *pData, unsigned int *pcbSize)
{
    unsigned int size;
    if (!hDevice)
        return raw_input_fail(ERROR_INVALID_HANDLE);
    if (uiCommand == RIDI_DEVICENAME)
        size = (unsigned int)strlen(raw_mouse_name) + 1;
    else if (uiCommand == RIDI_DEVICEINFO)
        size = sizeof(RID_DEVICE_INFO);
    else
        return raw_input_fail(ERROR_INVALID_PARAMETER);
    if (!pData) {
        *pcbSize = size;
        errno = 0;
        return 0;
    }
    if (*pcbSize < size) {
        *pcbSize = size;
        return raw_input_fail(ERROR_INSUFFICIENT_BUFFER);
    }
    if (uiCommand == RIDI_DEVICENAME) {
        memcpy(pData, raw_mouse_name, size);
    } else {
        RID_DEVICE_INFO info;
        memset(&info, 0, sizeof info);
        info.cbSize = sizeof info;
        info.dwType = RIM_TYPEMOUSE;
        info.u.mouse.dwId = 256;
        info.u.mouse.dwNumberOfButtons = 5;
        memcpy(pData, &info, size);
    }
    errno = 0;
    return size;
}
/* ---- end 017 BelveLio ---- */

/* ---- 023 OSDSidekick (DDC.cs, SpecialITMSoft.cs): hotkeys and the display enumeration ----
 * RegisterHotKey/UnregisterHotKey answer success. One display is present: adapter "\\.\DISPLAY1" with one
 * attached monitor of another maker (device ID MONITOR\DEF0001\...), one mode 1920 x 1080, 32 bits, 60 Hz;
 * EnumDisplayMonitors reports its one monitor handle, GetMonitorInfoA its area and device name. The ANSI
 * (A) entry points are the ones Windows exports.
 */
typedef struct { int left, top, right, bottom; } RECT23;

typedef struct {
    unsigned int cbSize;
    RECT23 rcMonitor, rcWork;
    unsigned int dwFlags;
    char szDevice[32];
} MONITORINFOEXA23;

typedef struct {
    unsigned int cb;
    char DeviceName[32];
    char DeviceString[128];
    unsigned int StateFlags;
    char DeviceID[128];
    char DeviceKey[128];
} DISPLAY_DEVICEA23;

typedef struct {
    char dmDeviceName[32];
    unsigned short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
    unsigned int dmFields;
    int dmPositionX, dmPositionY;
    unsigned int dmDisplayOrientation, dmDisplayFixedOutput;
    short dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
    char dmFormName[32];
    unsigned short dmLogPixels;
    unsigned int dmBitsPerPel, dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency;
} DEVMODEA23;

#define DISPLAY23_ADAPTER "\\\\.\\DISPLAY1"
#define DISPLAY23_MONITOR_HANDLE ((void *)0x10001)

int RegisterHotKey(void *hWnd, int id, unsigned int fsModifiers, unsigned int vk)
{
    return 1;
}

int UnregisterHotKey(void *hWnd, int id)
{
    return 1;
}

typedef int (*MONITORENUMPROC23)(void *hMonitor, void *hdc, RECT23 *rect, void *data);

int EnumDisplayMonitors(void *hdc, const RECT23 *clip, MONITORENUMPROC23 callback, void *data)
{
    RECT23 area = { 0, 0, 1920, 1080 };
    callback(DISPLAY23_MONITOR_HANDLE, hdc, &area, data);
    return 1;
}

int GetMonitorInfoA(void *hMonitor, MONITORINFOEXA23 *info)
{
    RECT23 area = { 0, 0, 1920, 1080 };
    if (hMonitor != DISPLAY23_MONITOR_HANDLE)
        return 0;
    info->rcMonitor = area;
    info->rcWork = area;
    info->dwFlags = 1;
    if (info->cbSize >= sizeof(MONITORINFOEXA23))
        strcpy(info->szDevice, DISPLAY23_ADAPTER);
    return 1;
}

int EnumDisplayDevicesA(const char *device, unsigned int index, DISPLAY_DEVICEA23 *dd, unsigned int flags)
{
    if (index != 0)
        return 0;
    memset(dd->DeviceName, 0, sizeof *dd - sizeof dd->cb);
    if (!device) {
        strcpy(dd->DeviceName, DISPLAY23_ADAPTER);
        strcpy(dd->DeviceString, "Display adapter");
        dd->StateFlags = 0x1 | 0x4;   /* attached to the desktop, primary */
    } else if (strcmp(device, DISPLAY23_ADAPTER) == 0) {
        strcpy(dd->DeviceName, DISPLAY23_ADAPTER "\\Monitor0");
        strcpy(dd->DeviceString, "Generic PnP Monitor");
        dd->StateFlags = 0x1 | 0x2;   /* active, attached */
        strcpy(dd->DeviceID, "MONITOR\\DEF0001\\{4d36e96e-e325-11ce-bfc1-08002be10318}\\0000");
    } else {
        return 0;
    }
    return 1;
}

int EnumDisplaySettingsA(const char *device, unsigned int mode, DEVMODEA23 *dm)
{
    /* Mode 0 is the one mode; ENUM_CURRENT_SETTINGS (-1) asks for the current one. */
    if (!device || strcmp(device, DISPLAY23_ADAPTER) != 0 || (mode != 0 && mode != (unsigned int)-1))
        return 0;
    dm->dmBitsPerPel = 32;
    dm->dmPelsWidth = 1920;
    dm->dmPelsHeight = 1080;
    dm->dmDisplayFrequency = 60;
    return 1;
}
/* ---- end 023 OSDSidekick ---- */
