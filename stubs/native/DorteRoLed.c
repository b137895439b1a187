/*
 * Stand-in for DorteRoLed, the capture devices' lighting library (016 DorteRoNativeMethods, used by
 * AddonCard and VideoCaptureBox). One capture add-on card (device type 1) and one video capture box
 * (device type 2) are present. SetMode answers 0, keeps the mode and colour per device and logs one
 * line to the file named by ULE_STUB_LOG, else to stderr.
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>

#define ADDON_CARD 1
#define VIDEO_CAPTURE_BOX 2

typedef struct { int mode, r, g, b, speed, brightness; } setting;

static setting devices[3];

static void log_call(const char *format, ...)
{
    const char *path = getenv("ULE_STUB_LOG");
    FILE *out = path && *path ? fopen(path, "a") : NULL;
    va_list args;
    va_start(args, format);
    fputs("DorteRoLed ", out ? out : stderr);
    vfprintf(out ? out : stderr, format, args);
    fputc('\n', out ? out : stderr);
    va_end(args);
    if (out)
        fclose(out);
}

int DeviceCheck(int device_type)
{
    return device_type == ADDON_CARD || device_type == VIDEO_CAPTURE_BOX ? 1 : 0;
}

int SetMode(int device_type, int mode, int r, int g, int b, int speed, int brightness)
{
    if (DeviceCheck(device_type) != 1)
        return 1;
    devices[device_type] = (setting){ mode, r, g, b, speed, brightness };
    log_call("SetMode device=%d mode=%d rgb=%d,%d,%d speed=%d brightness=%d", device_type, mode, r, g, b, speed, brightness);
    return 0;
}
