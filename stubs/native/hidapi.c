/*
 * Stand-in for hidapi.dll, the HID library (hid_open, hid_send_feature_report, hid_get_feature_report)
 * through which 021's keyboard controller is reached. One device is present: the keyboard of USB vendor
 * 0x048D (any product ID). It keeps every feature report written to it under its command and index
 * (bytes 1 and 2). A report whose command has bit 7 set asks to read: the next hid_get_feature_report
 * answers with the report kept under that command (without bit 7) and index, or with zeros if none was
 * written. Every other call succeeds.
 */
#include <stddef.h>
#include <stdint.h>
#include <string.h>
#include <wchar.h>

#define REPORT_LENGTH 65

static uint8_t reports[128][256][REPORT_LENGTH];
static uint8_t read_command, read_index;
static int keyboard;

void *hid_open(unsigned short vendor_id, unsigned short product_id, const wchar_t *serial_number)
{
    (void)product_id;
    (void)serial_number;
    return vendor_id == 0x048D ? &keyboard : NULL;
}

int hid_send_feature_report(void *device, const unsigned char *data, size_t length)
{
    if (device != &keyboard || length < 3)
        return -1;
    if (length > REPORT_LENGTH)
        length = REPORT_LENGTH;
    if (data[1] & 0x80) {
        read_command = data[1] & 0x7F;
        read_index = data[2];
    } else {
        memset(reports[data[1]][data[2]], 0, REPORT_LENGTH);
        memcpy(reports[data[1]][data[2]], data, length);
    }
    return (int)length;
}

int hid_get_feature_report(void *device, unsigned char *data, size_t length)
{
    if (device != &keyboard || length < 3)
        return -1;
    if (length > REPORT_LENGTH)
        length = REPORT_LENGTH;
    memcpy(data + 1, reports[read_command][read_index] + 1, length - 1);
    data[1] = read_command;
    data[2] = read_index;
    return (int)length;
}
