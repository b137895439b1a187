/*
 * Stand-in for AACPCIeSSD_Lib, the ENE PCIe lighting library (016 EneNativeMethods,
 * PCIeSSDModuleName, used by EneMiscDevice). One device is present: an ENE PCIe card
 * (MiscellaneousDeviceCheck answers 1 for UleMiscDeviceVendor.ENE = 1, 0 for every other vendor;
 * no JMicron bridge, so AAC_PCIeSSD_GetArrayListIndex reports no index). SetMode and SetDeviceMode
 * answer 0, keep the mode and colour (of all devices / of the device) and log one line to the file
 * named by ULE_STUB_LOG, else to stderr.
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>

#define VENDOR_ENE 1

typedef struct { int mode, r, g, b, speed, brightness; } setting;

static setting all_devices;
static setting device0;

static void log_call(const char *format, ...)
{
    const char *path = getenv("ULE_STUB_LOG");
    FILE *out = path && *path ? fopen(path, "a") : NULL;
    va_list args;
    va_start(args, format);
    fputs("AACPCIeSSD_Lib ", out ? out : stderr);
    vfprintf(out ? out : stderr, format, args);
    fputc('\n', out ? out : stderr);
    va_end(args);
    if (out)
        fclose(out);
}

int AAC_PCIeSSD_Fun(int fun_sel)
{
    (void)fun_sel;
    return 0;
}

int MiscellaneousDeviceCheck(int device_id)
{
    return device_id == VENDOR_ENE ? 1 : 0;
}

int AAC_PCIeSSD_SetMode(int mode, int r, int g, int b, int speed, int brightness)
{
    all_devices = device0 = (setting){ mode, r, g, b, speed, brightness };
    log_call("AAC_PCIeSSD_SetMode mode=%d rgb=%d,%d,%d speed=%d brightness=%d", mode, r, g, b, speed, brightness);
    return 0;
}

int AAC_PCIeSSD_SetDeviceMode(int device, int mode, int r, int g, int b, int speed, int brightness)
{
    if (device == 0)
        device0 = (setting){ mode, r, g, b, speed, brightness };
    log_call("AAC_PCIeSSD_SetDeviceMode device=%d mode=%d rgb=%d,%d,%d speed=%d brightness=%d", device, mode, r, g, b, speed, brightness);
    return 0;
}

/* C# bool is a 4-byte BOOL by default. */
int AAC_PCIeSSD_GetArrayListIndex(int *order1, int *order2, int *order3)
{
    *order1 = *order2 = *order3 = -1;
    return 1;
}
