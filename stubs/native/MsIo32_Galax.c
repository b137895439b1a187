/*
 * Stand-in for MsIo32_Galax, the Galax memory-lighting SMBus library (016 GalaxNativeMethods). The
 * bus comes up (InitializeSMB answers true); each effect call is kept and logged to the file named
 * by ULE_STUB_LOG, else to stderr.
 */
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

static uint8_t last_mode;
static uint32_t last_color;

static void log_call(const char *format, ...)
{
    const char *path = getenv("ULE_STUB_LOG");
    FILE *out = path && *path ? fopen(path, "a") : NULL;
    va_list args;
    va_start(args, format);
    fputs("MsIo32_Galax ", out ? out : stderr);
    vfprintf(out ? out : stderr, format, args);
    fputc('\n', out ? out : stderr);
    va_end(args);
    if (out)
        fclose(out);
}

int InitializeSMB(void *hwnd)
{
    (void)hwnd;
    return 1;
}

void ShutdownSMB(void)
{
}

void SetGAEffect(uint8_t reserve0, uint8_t ledMode, uint8_t maxBrightness, uint8_t minBrightness, uint32_t color,
                 uint16_t time0, uint16_t time1, uint16_t time2, uint8_t ctrl0, uint8_t ctrl1)
{
    (void)reserve0; (void)time0; (void)time1; (void)time2; (void)ctrl0; (void)ctrl1;
    last_mode = ledMode;
    last_color = color;
    log_call("SetGAEffect mode=%u max=%u min=%u color=0x%06X", ledMode, maxBrightness, minBrightness, color);
}

void RGBSMBCMD(uint8_t p1, uint8_t p2, uint8_t p3, uint8_t p4)
{
    log_call("RGBSMBCMD %02X %02X %02X %02X", p1, p2, p3, p4);
}

void SetGalaxEffect(uint8_t ledMode, uint16_t speed, uint8_t colorIndex, uint32_t color)
{
    last_mode = ledMode;
    last_color = color;
    log_call("SetGalaxEffect mode=%u speed=%u index=%u color=0x%06X", ledMode, speed, colorIndex, color);
}
