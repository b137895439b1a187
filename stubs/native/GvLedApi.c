/*
 * Stand-in for GvLedApi, the vendor's LED library for keyboards, mice, single-LED devices, cases and
 * graphics cards (017 BelveLio, NativeMeta.cs InvkGvLedApi). Three devices are present: a keyboard
 * (USB PID 31276), a mouse (USB PID 31286) and one graphics card (id 0x000C: card 0, protocol 12);
 * the environment variable GVLEDAPI_DEVICES (ids separated by commas, decimal or 0x hex) replaces that
 * list. Every Set/Apply/Save call answers success and logs one line: the function, the device id and
 * the bytes of the config it received (hex, in memory order); the line goes to the file named by
 * GVLEDAPI_LOG, else to stderr.
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define GV_LED_API_OK 0
#define GV_LED_API_DEVICE_NOT_AVAILABLE 2

/* The configs as NativeMeta.cs lays them out (Pack = 1, every field 4 bytes). */
typedef struct { int v[7]; } GVLED_CFG_V1;                 /* 28 bytes */
typedef struct { int v[5]; int keys[23]; } GVLED_M5CFG;    /* 112 */
typedef struct { int v[10]; unsigned int clr[10]; int keys[132]; } GVLED_KCFG2; /* 608 */
typedef struct { int v[7]; unsigned int fan[24]; } GVLED_COMM_CFG;              /* 124 */
typedef struct { int v[9]; unsigned int fan1[24]; } GVLED_VCFG_N20;             /* 132 */
typedef struct { int v[6]; unsigned int clr[8]; } GVLED_N30_CFG;                /* 56 */
typedef struct { int nAllControl; GVLED_N30_CFG cfg[6]; } VCFG_N30_LED_CFG;     /* 340 */
typedef struct { int v[8]; unsigned int fan1[8]; } GVLED_N30WATER_CFG;          /* 64 */

static const int default_devices[] = { 31276, 31286, 0x000C };
static const char *vga_model_name = "Stand-in graphics card";

static void log_call(const char *function, int device, const void *data, size_t size, const char *extra, ...)
{
    const char *path = getenv("GVLEDAPI_LOG");
    FILE *out = path && *path ? fopen(path, "a") : NULL;
    FILE *to = out ? out : stderr;
    fprintf(to, "GvLedApi %s device=%d", function, device);
    if (extra) {
        va_list args;
        va_start(args, extra);
        fputc(' ', to);
        vfprintf(to, extra, args);
        va_end(args);
    }
    if (data) {
        fprintf(to, " bytes=%zu:", size);
        for (size_t i = 0; i < size; i++)
            fprintf(to, " %02X", ((const unsigned char *)data)[i]);
    }
    fputc('\n', to);
    if (out)
        fclose(out);
}

unsigned int GvLedInitial2(int *DeviceNum, int *DeviceArry, int uHIDVersion, int bFuzzyMatch)
{
    const char *list = getenv("GVLEDAPI_DEVICES");
    int count = 0;
    (void)uHIDVersion;
    (void)bFuzzyMatch;
    if (list && *list) {
        char *copy = strdup(list), *save = NULL;
        for (char *item = strtok_r(copy, ",", &save); item && count < 100; item = strtok_r(NULL, ",", &save))
            DeviceArry[count++] = (int)strtol(item, NULL, 0);
        free(copy);
    } else {
        for (size_t i = 0; i < sizeof default_devices / sizeof default_devices[0]; i++)
            DeviceArry[count++] = default_devices[i];
    }
    *DeviceNum = count;
    return GV_LED_API_OK;
}

void GvSetRealTimeColor(int DevId, unsigned int uARGB)
{
    log_call("GvSetRealTimeColor", DevId, NULL, 0, "color=0x%08X", uARGB);
}

#define LOG_CFG(name, type)                                       \
    unsigned int name(int DeviceId, type cfg)                     \
    {                                                             \
        log_call(#name, DeviceId, &cfg, sizeof cfg, NULL);        \
        return GV_LED_API_OK;                                     \
    }

LOG_CFG(GvKKBLedSet, GVLED_KCFG2)
LOG_CFG(GvKKBLedApply, GVLED_KCFG2)
LOG_CFG(GvM5LedSet, GVLED_M5CFG)
LOG_CFG(GvM5LedApply, GVLED_M5CFG)
LOG_CFG(GvLedSave, GVLED_CFG_V1)
LOG_CFG(GvLedApply_ex, GVLED_CFG_V1)
LOG_CFG(GvAC700GLedSet, GVLED_M5CFG)
LOG_CFG(GvAC700GLedApply, GVLED_M5CFG)
LOG_CFG(GvVGAN30LedSet, VCFG_N30_LED_CFG)
LOG_CFG(GvCommLedSet, GVLED_COMM_CFG)
LOG_CFG(GvVGAN20LedSet, GVLED_VCFG_N20)
LOG_CFG(GvN30WATERLedSet, GVLED_N30WATER_CFG)
LOG_CFG(GvN30WATERLedApply, GVLED_N30WATER_CFG)
LOG_CFG(GvN307SelteviaLedSet, GVLED_N30WATER_CFG)
LOG_CFG(GvN307SelteviaLedApply, GVLED_N30WATER_CFG)

unsigned int GvVGAN30PanelAreaSet(int DeviceId, int area, GVLED_N30_CFG cfg, unsigned int dwLeftColor)
{
    log_call("GvVGAN30PanelAreaSet", DeviceId, &cfg, sizeof cfg, "area=%d left=0x%08X", area, dwLeftColor);
    return GV_LED_API_OK;
}

unsigned int GvVGAN30LedApply(int DeviceId)
{
    log_call("GvVGAN30LedApply", DeviceId, NULL, 0, NULL);
    return GV_LED_API_OK;
}

/* One graphics card: the first card answers with its model name, cards 2 to 4 are not present. */
unsigned int GvLedGetVgaModelName(char *szModelName)
{
    strcpy(szModelName, vga_model_name);
    return GV_LED_API_OK;
}

unsigned int GvLedGetVgaModelNameCard2(char *szModelName)
{
    (void)szModelName;
    return GV_LED_API_DEVICE_NOT_AVAILABLE;
}

unsigned int GvLedGetVgaModelNameCard3(char *szModelName)
{
    (void)szModelName;
    return GV_LED_API_DEVICE_NOT_AVAILABLE;
}

unsigned int GvLedGetVgaModelNameCard4(char *szModelName)
{
    (void)szModelName;
    return GV_LED_API_DEVICE_NOT_AVAILABLE;
}
