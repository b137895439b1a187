/*
 * Stand-in for AACSSD_Lib, the ENE M.2 SSD lighting library (016 EneNativeMethods, SSDModuleName,
 * used by EneDiskDevice). One ENE SSD is present: AAC_SSD_Fun answers 0. AAC_SSD_SetMode answers 0,
 * keeps the mode and colour and logs one line to the file named by ULE_STUB_LOG, else to stderr.
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>

static int current[6];

static void log_call(const char *format, ...)
{
    const char *path = getenv("ULE_STUB_LOG");
    FILE *out = path && *path ? fopen(path, "a") : NULL;
    va_list args;
    va_start(args, format);
    fputs("AACSSD_Lib ", out ? out : stderr);
    vfprintf(out ? out : stderr, format, args);
    fputc('\n', out ? out : stderr);
    va_end(args);
    if (out)
        fclose(out);
}

int AAC_SSD_Fun(int fun_sel)
{
    (void)fun_sel;
    return 0;
}

int AAC_SSD_SetMode(int mode, int r, int g, int b, int speed, int brightness)
{
    int values[6] = { mode, r, g, b, speed, brightness };
    for (int i = 0; i < 6; i++)
        current[i] = values[i];
    log_call("AAC_SSD_SetMode mode=%d rgb=%d,%d,%d speed=%d brightness=%d", mode, r, g, b, speed, brightness);
    return 0;
}
