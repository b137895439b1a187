/*
 * Stand-in for MSIO64_Patriot, the Patriot memory-lighting SMBus library (016 PatriotNativeMethods).
 * The bus comes up (InitializeSMB answers true); each call is kept and logged to the file named by
 * ULE_STUB_LOG, else to stderr.
 */
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

static uint8_t last_rgb[3];

static void log_call(const char *format, ...)
{
    const char *path = getenv("ULE_STUB_LOG");
    FILE *out = path && *path ? fopen(path, "a") : NULL;
    va_list args;
    va_start(args, format);
    fputs("MSIO64_Patriot ", out ? out : stderr);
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

void SetPattern(uint8_t pattern, uint8_t interval)
{
    log_call("SetPattern pattern=%u interval=%u", pattern, interval);
}

void SetRGB(uint8_t channel, uint8_t r, uint8_t g, uint8_t b)
{
    last_rgb[0] = r;
    last_rgb[1] = g;
    last_rgb[2] = b;
    log_call("SetRGB channel=%u rgb=%u,%u,%u", channel, r, g, b);
}

void RGBI2CMode(uint8_t d0, uint8_t d1, uint8_t d2, uint8_t d3)
{
    log_call("RGBI2CMode %02X %02X %02X %02X", d0, d1, d2, d3);
}
