/*
 * Stand-in for GHidApi.dll, the HID library of the lighting controllers (RgbCommon.InvkGHidApi).
 * Two controllers are connected, each devNum 0 under its own ids: the monitor's RGB controller,
 * vendor 0x048D product 0x8295, and the board's (0x8297, row below); feature reports of 64 bytes.
 * A report starts with the report id and a command byte; the controller keeps the last report
 * written with each command and hands it back when that command is read.
 * Writes answer success (1); other vendor and product ids find nothing.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define REPORT_LENGTH 64

enum { MCU_DEMO, MCU_MOTHERBOARD, MCU_LEDBOX, MCU_MONITOR, MCU_OTHER };  /* McuOnDevice */

typedef struct { uint16_t feature, input, output; } report_lengths;     /* HID_ReportByteLengt */
typedef struct { int32_t dev_num; int32_t device; } connected_device;   /* Connected_Devices */

typedef struct {
    uint16_t vid, pid;
    int32_t device;
    uint8_t reports[256][REPORT_LENGTH];   /* last report written, by command byte */
} controller;

static controller controllers[] = {
    { 0x048D, 0x8295, MCU_MONITOR },
    /* ---- 001 MB_RGB_Capability: the board's RGB controller (IT8297, 048D:8297). Its info report
     * (command 0x60, layout of 007's IT8297_Info) names the product, firmware 1.0.0.5, a Gen2 ARGB
     * strip of 30 LEDs on digital header 1 (StripDetect bit 0, Strip_Ctrl_Length0), both headers'
     * colour order as plain R,G,B (CalStrip0/1 = channel indices 0,1,2) and the chip id. */
    { 0x048D, 0x8297, MCU_MOTHERBOARD, { [0x60] = {
        [0] = 0xCC, [1] = 0x60, [3] = 0x01, [4] = 0x01, 0x00, 0x00, 0x05, [8] = 30,
        [12] = 'I', 'T', '8', '2', '9', '7', ' ', 'R', 'G', 'B', ' ', 'M', 'B',
        [44] = 0x02, 0x01, 0x00, 0x00, [48] = 0x02, 0x01, 0x00, 0x00, [56] = 0x97, 0x82 } } },
};

#define CONTROLLER_COUNT ((int)(sizeof controllers / sizeof controllers[0]))

/* ---- 001: GHIDAPI_LOG names a file (e.g. /dev/stderr) that gets one line per report written. */
static void log_write(const controller *c, const uint8_t *data, int length)
{
    const char *path = getenv("GHIDAPI_LOG");
    FILE *log = path ? fopen(path, "a") : NULL;
    if (!log)
        return;
    fprintf(log, "GHidApi write %04X:%04X", c->vid, c->pid);
    while (length > 2 && data[length - 1] == 0)     /* trailing zero bytes left out */
        length--;
    for (int i = 0; i < length; i++)
        fprintf(log, " %02X", data[i]);
    fprintf(log, "\n");
    fclose(log);
}

/* The dev_num-th controller with this vendor and product id, or NULL. */
static controller *find(uint16_t vid, uint16_t pid, int dev_num)
{
    for (int i = 0; i < CONTROLLER_COUNT; i++)
        if (controllers[i].vid == vid && controllers[i].pid == pid && dev_num-- == 0)
            return &controllers[i];
    return NULL;
}

int dllexp_ConnectDevice(uint16_t vid, uint16_t pid, uint16_t usage_page, uint16_t report_id,
                         report_lengths *lengths)
{
    int count = 0;
    (void)usage_page;
    (void)report_id;
    while (find(vid, pid, count)) {
        lengths[count].feature = REPORT_LENGTH;
        lengths[count].input = REPORT_LENGTH;
        lengths[count].output = REPORT_LENGTH;
        count++;
    }
    return count;
}

int dllexp_GetConnectedList(uint16_t vid, uint16_t pid, connected_device *list)
{
    int count = 0;
    controller *c;
    while ((c = find(vid, pid, count))) {
        list[count].dev_num = count;
        list[count].device = c->device;
        count++;
    }
    return count;
}

int dllexp_ReadDataFromDevice(uint16_t vid, uint16_t pid, uint8_t dev_num, uint8_t *data, uint8_t size)
{
    controller *c = find(vid, pid, dev_num);
    int length = size < REPORT_LENGTH ? size : REPORT_LENGTH;
    if (!c || length < 2)
        return 0;
    memcpy(data + 2, c->reports[data[1]] + 2, length - 2);
    return length;
}

void monitor_log_report(const controller *c, uint8_t dev_num, const uint8_t *data, int length);  /* 007 block */

int dllexp_WriteDataToDevice(uint16_t vid, uint16_t pid, uint8_t dev_num, const uint8_t *data, uint8_t size)
{
    controller *c = find(vid, pid, dev_num);
    int length = size < REPORT_LENGTH ? size : REPORT_LENGTH;
    if (!c || length < 2)
        return 0;
    if (c->device == MCU_MONITOR)
        monitor_log_report(c, dev_num, data, length);
    else
        log_write(c, data, length);
    memset(c->reports[data[1]], 0, REPORT_LENGTH);
    memcpy(c->reports[data[1]], data, length);
    return 1;
}

/* ---- 007 RgbMonitor / 002 MONT_RGB_Capability: the monitor's info report and the report log ----
 * The monitor controller answers its info report (command 0x60, IT8297_Info of 007's
 * Structs_Command.cs) from the start: firmware version, product string, chip id and the strip
 * calibration CalStrip1 (bytes 48..50 = the array index of blue, green and red; a permutation of
 * 0-2: the strip takes green, red, blue). A report written with 0x60 replaces it, as any other.
 * Every report written to the monitor controller is logged as one line of hex bytes to the file
 * named by GHIDAPI_LOG (appended), else to stderr.
 */

#define INFO_COMMAND 0x60

__attribute__((constructor)) static void monitor_info_report(void)
{
    static const char product[] = "IT8295";
    controller *c = find(0x048D, 0x8295, 0);
    uint8_t *info;
    if (!c)
        return;
    info = c->reports[INFO_COMMAND];
    info[0] = 0xCC;                            /* report id */
    info[1] = INFO_COMMAND;
    info[4] = 0x01;                            /* FW_Ver 1.0.0.1, most significant byte first */
    info[7] = 0x01;
    memcpy(info + 12, product, sizeof product - 1);   /* ProductString (28 bytes) */
    info[48] = 2;                              /* CalStrip1: blue, green, red */
    info[49] = 0;
    info[50] = 1;
    info[56] = 0x95;                           /* ChipId 0x8295 */
    info[57] = 0x82;
}

void monitor_log_report(const controller *c, uint8_t dev_num, const uint8_t *data, int length)
{
    const char *path = getenv("GHIDAPI_LOG");
    FILE *out;
    if (c->device != MCU_MONITOR)
        return;
    out = path && *path ? fopen(path, "a") : stderr;
    if (!out)
        return;
    fprintf(out, "GHidApi write %04X:%04X dev %d:", c->vid, c->pid, dev_num);
    for (int i = 0; i < length; i++)
        fprintf(out, " %02X", data[i]);
    fputc('\n', out);
    if (out != stderr)
        fclose(out);
}
/* ---- end 007 RgbMonitor / 002 MONT_RGB_Capability ---- */
