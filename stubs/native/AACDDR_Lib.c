/*
 * Stand-in for AACDDR_Lib, the ENE memory-lighting library (016 EneNativeMethods, DDRModuleName).
 * One set of ENE-controlled memory modules is present: 2 DIMMs with 8 LEDs each, firmware ids
 * "00"/"00"/"00" (a plain ENE module). AACDDR_Fun answers 0 (present) for every DDR type. Each
 * SetMode/SetSingleMode/Synchronize answers 0, keeps the mode and colour it got (all modules, and
 * per DIMM) and logs one line to the file named by ULE_STUB_LOG, else to stderr.
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define DIMM_COUNT 2
#define LED_COUNT 8

typedef struct { int mode, r, g, b, speed, brightness; } setting;

static setting all_modules;
static setting dimms[DIMM_COUNT];

static void log_call(const char *format, ...)
{
    const char *path = getenv("ULE_STUB_LOG");
    FILE *out = path && *path ? fopen(path, "a") : NULL;
    va_list args;
    va_start(args, format);
    fputs("AACDDR_Lib ", out ? out : stderr);
    vfprintf(out ? out : stderr, format, args);
    fputc('\n', out ? out : stderr);
    va_end(args);
    if (out)
        fclose(out);
}

int AACDDR_Fun(int fun_sel)
{
    (void)fun_sel;
    return 0;
}

int AACDDR_SetMode(int mode, int r, int g, int b, int speed, int brightness)
{
    all_modules = (setting){ mode, r, g, b, speed, brightness };
    for (int i = 0; i < DIMM_COUNT; i++)
        dimms[i] = all_modules;
    log_call("AACDDR_SetMode mode=%d rgb=%d,%d,%d speed=%d brightness=%d", mode, r, g, b, speed, brightness);
    return 0;
}

/* The colour array is the caller's; only the mode, speed and brightness are kept. */
int AACDDR_SetSingleMode(int mode, int dimm, const void *colors, int speed, int brightness)
{
    (void)colors;
    if (dimm < 0 || dimm >= DIMM_COUNT) {
        log_call("AACDDR_SetSingleMode dimm=%d out of range", dimm);
        return -1;
    }
    dimms[dimm].mode = mode;
    dimms[dimm].speed = speed;
    dimms[dimm].brightness = brightness;
    log_call("AACDDR_SetSingleMode mode=%d dimm=%d speed=%d brightness=%d", mode, dimm, speed, brightness);
    return 0;
}

int AACDDR_GetLedCapability(int *dimm_count, int *led_count)
{
    *dimm_count = DIMM_COUNT;
    *led_count = LED_COUNT;
    return 0;
}

int AACDDR_Synchronize(void)
{
    log_call("AACDDR_Synchronize");
    return 0;
}

int GetFwId(char *ctm_id, char *chip_id, char *led_id)
{
    strcpy(ctm_id, "00");
    strcpy(chip_id, "00");
    strcpy(led_id, "00");
    return 0;
}
