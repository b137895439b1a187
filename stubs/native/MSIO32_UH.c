/*
 * Stand-in for MSIO32_UH, the SMBus library of the Patriot memory with the UH controller (016
 * PatriotNativeMethodsUH). The bus comes up and one UH module is present (CheckSPD answers 2, the
 * code of that module). SetGAEffect is kept and logged to the file named by ULE_STUB_LOG, else to
 * stderr.
 */
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

#define UH_MODULE 2

static uint8_t last_mode;
static uint32_t last_color;

static void log_call(const char *format, ...)
{
    const char *path = getenv("ULE_STUB_LOG");
    FILE *out = path && *path ? fopen(path, "a") : NULL;
    va_list args;
    va_start(args, format);
    fputs("MSIO32_UH ", out ? out : stderr);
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

uint8_t CheckSPD(void)
{
    return UH_MODULE;
}

void SetGAEffect(uint8_t reserve0, uint8_t ledMode, uint8_t maxBrightness, uint8_t minBrightness, uint32_t color,
                 uint16_t time0, uint16_t time1, uint16_t time2, uint8_t ctrl0, uint8_t ctrl1)
{
    (void)reserve0; (void)time0; (void)time1; (void)time2; (void)ctrl0; (void)ctrl1;
    last_mode = ledMode;
    last_color = color;
    log_call("SetGAEffect mode=%u max=%u min=%u color=0x%06X", ledMode, maxBrightness, minBrightness, color);
}
