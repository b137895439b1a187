/*
 * Stand-in for Phison, the Phison SSD lighting library (016 PhisonNativeMethods, used by
 * PhisonDiskDevice). One SSD is present (scan_driver answers 0) with SDK 1.0 and firmware 1.0.
 * Each set_* call answers 0, keeps the colour and brightness and is logged to the file named by
 * ULE_STUB_LOG, else to stderr.
 */
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

typedef struct { uint8_t r, g, b; } LED_RGB;

static LED_RGB last_rgb;
static uint8_t last_bright;

static void log_call(const char *format, ...)
{
    const char *path = getenv("ULE_STUB_LOG");
    FILE *out = path && *path ? fopen(path, "a") : NULL;
    va_list args;
    va_start(args, format);
    fputs("Phison ", out ? out : stderr);
    vfprintf(out ? out : stderr, format, args);
    fputc('\n', out ? out : stderr);
    va_end(args);
    if (out)
        fclose(out);
}

static int keep(const char *function, LED_RGB rgb, uint8_t bright)
{
    last_rgb = rgb;
    last_bright = bright;
    log_call("%s rgb=%u,%u,%u bright=%u", function, rgb.r, rgb.g, rgb.b, bright);
    return 0;
}

int scan_driver(void) { return 0; }
int reset(void) { log_call("reset"); return 0; }
int get_sdk_version(uint8_t *major, uint8_t *minor) { *major = 1; *minor = 0; return 0; }
int get_fw_version(uint8_t *major, uint8_t *minor) { *major = 1; *minor = 0; return 0; }

int set_msi_colorring(LED_RGB rgb, uint8_t bright, uint8_t time) { (void)time; return keep("set_msi_colorring", rgb, bright); }
int set_giga_static(LED_RGB rgb, uint8_t bright) { return keep("set_giga_static", rgb, bright); }
int set_giga_blink(LED_RGB rgb, uint8_t bright, uint8_t on, uint8_t off) { (void)on; (void)off; return keep("set_giga_blink", rgb, bright); }
int set_giga_twoblink(LED_RGB rgb, uint8_t bright, uint8_t on, uint8_t off, uint8_t on2, uint8_t off2)
{
    (void)on; (void)off; (void)on2; (void)off2;
    return keep("set_giga_twoblink", rgb, bright);
}
int set_giga_breath(LED_RGB rgb, uint8_t bright, uint8_t time) { (void)time; return keep("set_giga_breath", rgb, bright); }
int set_giga_off(void) { log_call("set_giga_off"); return 0; }
int set_giga_realtimecolor(LED_RGB c1, LED_RGB c2, LED_RGB c3, LED_RGB c4, LED_RGB c5, LED_RGB c6)
{
    (void)c2; (void)c3; (void)c4; (void)c5; (void)c6;
    return keep("set_giga_realtimecolor", c1, last_bright);
}
int set_giga_realtimebright(uint8_t b1, uint8_t b2, uint8_t b3, uint8_t b4, uint8_t b5, uint8_t b6)
{
    (void)b2; (void)b3; (void)b4; (void)b5; (void)b6;
    return keep("set_giga_realtimebright", last_rgb, b1);
}
