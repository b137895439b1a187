/*
 * Stand-in for GvLedLib, the maker's peripheral LED library with dllexp_ entry points (016
 * Win32/GvLedLib.cs InvkGvLedApi, used by IxtelioFindPeripheralDevice and GbtKeyboardDevice). SDK
 * version 1.0; one device is present: a keyboard with id 0x2002 (IxtelioPeripheralDeviceIds
 * SELTEVIA_K7_Keyboard). GvLedSet/GvLedSave keep the config per index and GvLedGet reads it back;
 * the real-time start/stop and each row mapping answer 0 and are logged (device, row, colours) to
 * the file named by ULE_STUB_LOG, else to stderr.
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define KEYBOARD_ID 0x2002
#define MAX_INDEX 8

typedef struct { int v[3]; unsigned int t[3]; int minBright, maxBright; unsigned int color; int angle, on, sync; } GVLED_CFG_V1;
typedef struct { int v[7]; int on; int count; unsigned int colors[10]; } GVLED_KCFG;

static GVLED_CFG_V1 configs[MAX_INDEX];
static int real_time;

static void log_call(const char *format, ...)
{
    const char *path = getenv("ULE_STUB_LOG");
    FILE *out = path && *path ? fopen(path, "a") : NULL;
    va_list args;
    va_start(args, format);
    fputs("GvLedLib ", out ? out : stderr);
    vfprintf(out ? out : stderr, format, args);
    fputc('\n', out ? out : stderr);
    va_end(args);
    if (out)
        fclose(out);
}

unsigned int dllexp_GvLedGetVersion(int *major, int *minor)
{
    *major = 1;
    *minor = 0;
    return 0;
}

unsigned int dllexp_GvLedInitial(int *count, int *ids, int syncMBLed)
{
    (void)syncMBLed;
    *count = 1;
    ids[0] = KEYBOARD_ID;
    return 0;
}

unsigned int dllexp_GvLedGetDevicies(int *count, int *ids)
{
    *count = 1;
    ids[0] = KEYBOARD_ID;
    return 0;
}

unsigned int dllexp_GvLedGet(int index, GVLED_CFG_V1 *config)
{
    if (index < 0 || index >= MAX_INDEX)
        return 1;
    *config = configs[index];
    return 0;
}

unsigned int dllexp_GvLedSet(int index, GVLED_CFG_V1 config)
{
    if (index < 0 || index >= MAX_INDEX)
        return 1;
    configs[index] = config;
    log_call("GvLedSet index=%d", index);
    return 0;
}

unsigned int dllexp_GvLedSave(int index, GVLED_CFG_V1 config)
{
    return dllexp_GvLedSet(index, config);
}

unsigned int dllexp_GvLedGetVgaModelName(char *name)
{
    name[0] = 0;
    return 0;
}

unsigned int dllexp_GvKKBLedSet(int index, void *kbStatus, GVLED_KCFG config)
{
    (void)kbStatus;
    (void)config;
    log_call("GvKKBLedSet device=0x%X", index);
    return 0;
}

unsigned int dllexp_GvKKBRealTimeLedStart(int device)
{
    real_time = 1;
    log_call("GvKKBRealTimeLedStart device=0x%X", device);
    return 0;
}

unsigned int dllexp_GvKKBRealTimeLedStop(int device)
{
    real_time = 0;
    log_call("GvKKBRealTimeLedStop device=0x%X", device);
    return 0;
}

unsigned int dllexp_GvKKBRealTimeLedMapping(int device, int scanLine, const unsigned int *colors)
{
    log_call("GvKKBRealTimeLedMapping device=0x%X row=%d real-time=%d first=0x%08X", device, scanLine, real_time, colors ? colors[0] : 0);
    return 0;
}
