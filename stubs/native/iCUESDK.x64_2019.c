/*
 * Stand-in for iCUESDK.x64_2019, the iCUE SDK 4 library of the Corsair service (016
 * CUENativeX64Methods; iCUESDK_2019.c builds the same for CUENativeX86Methods). One device is
 * present: a memory module kit with 10 LEDs and no channels. CorsairConnect reports the session
 * states Connecting and Connected to the callback at once; the session has client 4.0.48, server
 * 4.0.1 and host 5.0.0; with ICUESDK_SERVICE=stopped the service is not running (the session stays
 * Connecting, and session details and devices answer CE_NotConnected). The LED colours set with
 * CorsairSetLedColors are kept by LED id and read back by CorsairGetLedColors; connect, disconnect
 * and each set (device, count, first colour) are logged to the file named by ULE_STUB_LOG, else to
 * stderr. Everything else answers CE_Success (0).
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

enum { CE_Success = 0, CE_NotConnected = 1, CE_InvalidArguments = 4, CE_DeviceNotFound = 6 };
enum { CSS_Closed = 1, CSS_Connecting = 2, CSS_Connected = 6 };
#define CDT_MemoryModule (1u << 7)
#define CLG_MemoryModule 8
#define LED_COUNT 10
#define DEVICE_ID "{stand-in-memory-module}"

typedef struct { int major, minor, patch; } CorsairVersion;
typedef struct { CorsairVersion clientVersion, serverVersion, serverHostVersion; } CorsairSessionDetails;
typedef struct { int state; CorsairSessionDetails details; } CorsairSessionStateChanged;
typedef struct {
    unsigned int type;
    char id[128];
    char serial[128];
    char model[128];
    int ledCount;
    int channelCount;
} CorsairDeviceInfo;
typedef struct { unsigned int deviceTypeMask; } CorsairDeviceFilter;
typedef struct { unsigned int id; double cx, cy; } CorsairLedPosition;
typedef struct { unsigned int id; unsigned char r, g, b, a; } CorsairLedColor;
typedef struct { int type; union { int int32; double float64; struct { void *items; unsigned int count; } array; } value; } CorsairProperty;
typedef void (*CorsairSessionStateChangedHandler)(void *context, const CorsairSessionStateChanged *eventData);

static const CorsairSessionDetails session = { { 4, 0, 48 }, { 4, 0, 1 }, { 5, 0, 0 } };
static int connected;
static CorsairLedColor colors[LED_COUNT];

static void log_call(const char *format, ...)
{
    const char *path = getenv("ULE_STUB_LOG");
    FILE *out = path && *path ? fopen(path, "a") : NULL;
    va_list args;
    va_start(args, format);
    fputs("iCUESDK ", out ? out : stderr);
    vfprintf(out ? out : stderr, format, args);
    fputc('\n', out ? out : stderr);
    va_end(args);
    if (out)
        fclose(out);
}

static unsigned int led_id(int index) { return (CLG_MemoryModule << 16) | (unsigned int)(index + 1); }

static void fill_device(CorsairDeviceInfo *info)
{
    memset(info, 0, sizeof *info);
    info->type = CDT_MemoryModule;
    strcpy(info->id, DEVICE_ID);
    strcpy(info->serial, "0001");
    strcpy(info->model, "Stand-in memory module");
    info->ledCount = LED_COUNT;
    info->channelCount = 0;
}

int CorsairConnect(CorsairSessionStateChangedHandler onStateChanged, void *context)
{
    CorsairSessionStateChanged change = { CSS_Connecting, session };
    for (int i = 0; i < LED_COUNT; i++)
        colors[i].id = led_id(i);
    const char *service = getenv("ICUESDK_SERVICE");
    log_call("CorsairConnect");
    if (onStateChanged)
        onStateChanged(context, &change);
    if (service && strcmp(service, "stopped") == 0)
        return CE_Success;
    connected = 1;
    change.state = CSS_Connected;
    if (onStateChanged)
        onStateChanged(context, &change);
    return CE_Success;
}

int CorsairGetSessionDetails(CorsairSessionDetails *details)
{
    if (!connected)
        return CE_NotConnected;
    *details = session;
    return CE_Success;
}

int CorsairDisconnect(void)
{
    log_call("CorsairDisconnect");
    connected = 0;
    return CE_Success;
}

int CorsairGetDevices(const CorsairDeviceFilter *filter, int sizeMax, CorsairDeviceInfo *devices, int *size)
{
    *size = 0;
    if (!connected)
        return CE_NotConnected;
    if (filter && (filter->deviceTypeMask & CDT_MemoryModule) && sizeMax > 0) {
        fill_device(&devices[0]);
        *size = 1;
    }
    return CE_Success;
}

int CorsairGetDeviceInfo(const char *deviceId, CorsairDeviceInfo *info)
{
    if (strcmp(deviceId, DEVICE_ID) != 0)
        return CE_DeviceNotFound;
    fill_device(info);
    return CE_Success;
}

int CorsairGetLedPositions(const char *deviceId, int sizeMax, CorsairLedPosition *positions, int *size)
{
    *size = 0;
    if (strcmp(deviceId, DEVICE_ID) != 0)
        return CE_DeviceNotFound;
    for (int i = 0; i < LED_COUNT && i < sizeMax; i++) {
        positions[i].id = led_id(i);
        positions[i].cx = 0;
        positions[i].cy = 4.0 * i;
        *size = i + 1;
    }
    return CE_Success;
}

int CorsairSetLedColors(const char *deviceId, int size, const CorsairLedColor *ledColors)
{
    if (strcmp(deviceId, DEVICE_ID) != 0)
        return CE_DeviceNotFound;
    for (int n = 0; n < size; n++)
        for (int i = 0; i < LED_COUNT; i++)
            if (colors[i].id == ledColors[n].id)
                colors[i] = ledColors[n];
    if (size > 0)
        log_call("CorsairSetLedColors device=%s count=%d first=%u rgb=%d,%d,%d", deviceId, size,
                 ledColors[0].id, ledColors[0].r, ledColors[0].g, ledColors[0].b);
    return CE_Success;
}

int CorsairGetLedColors(const char *deviceId, int size, CorsairLedColor *ledColors)
{
    if (strcmp(deviceId, DEVICE_ID) != 0)
        return CE_DeviceNotFound;
    for (int n = 0; n < size; n++)
        for (int i = 0; i < LED_COUNT; i++)
            if (colors[i].id == ledColors[n].id)
                ledColors[n] = colors[i];
    return CE_Success;
}

int CorsairRequestControl(const char *deviceId, int accessLevel)
{
    (void)deviceId;
    (void)accessLevel;
    return CE_Success;
}

int CorsairReleaseControl(const char *deviceId)
{
    (void)deviceId;
    return CE_Success;
}

int CorsairGetDevicePropertyInfo(const char *deviceId, int propertyId, unsigned int index, int *dataType, int *flags)
{
    (void)deviceId;
    (void)propertyId;
    (void)index;
    *dataType = 1; /* Int32 */
    *flags = 1;    /* CanRead */
    return CE_Success;
}

/* No channels: every channel property reads as Int32 0. */
int CorsairReadDeviceProperty(const char *deviceId, int propertyId, unsigned int index, CorsairProperty *property)
{
    (void)deviceId;
    (void)propertyId;
    (void)index;
    memset(property, 0, sizeof *property);
    property->type = 1;
    return CE_Success;
}
