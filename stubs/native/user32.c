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
