/*
 * Stand-in for GvHidDriver, the vendor's HID transport library (017 BelveLio, InvkGvHidDriver.cs).
 * One HID device is present: VID 0x048D, PID 0x7A36 (the mouse of the GvPeripheral stand-in), 65-byte
 * input and output reports, with 64 KiB of device memory: WriteByte and Write4KByte store bytes at the
 * address given, ReadByte reads them back. RecvData answers success. Calls on any other handle answer
 * GV_LED_API_DEVICE_NOT_AVAILABLE.
 */
#include <string.h>

#define GV_LED_API_OK 0
#define GV_LED_API_FAIL 1
#define GV_LED_API_DEVICE_NOT_AVAILABLE 2

#define DEVICE_VID 0x048D
#define DEVICE_PID 0x7A36
#define REPORT_LEN 65
#define MEMORY_SIZE 0x10000

/* The structs as DefEnum.cs lays them out. */
typedef struct { unsigned short VID, PID; } GVHID_INFO;
typedef struct { void *hidDevice; unsigned short InputReportLen, OutputReportLen; } GVDEV_INFO;

static unsigned char memory[MEMORY_SIZE];

#define HANDLE ((void *)memory)

static int in_memory(int address, int length)
{
    return address >= 0 && length >= 0 && address + length <= MEMORY_SIZE;
}

int GetDeviceList(GVHID_INFO hid, GVDEV_INFO *list, int *nCount)
{
    int found = hid.VID == DEVICE_VID && hid.PID == DEVICE_PID;
    if (list && found) {
        if (*nCount < 1) {
            *nCount = 0;
            return GV_LED_API_OK;
        }
        list[0].hidDevice = HANDLE;
        list[0].InputReportLen = REPORT_LEN;
        list[0].OutputReportLen = REPORT_LEN;
    }
    *nCount = found;
    return GV_LED_API_OK;
}

int WriteByte(void *hDevice, const unsigned char *Buffer, int nLength, int nAddress)
{
    if (hDevice != HANDLE)
        return GV_LED_API_DEVICE_NOT_AVAILABLE;
    if (!in_memory(nAddress, nLength))
        return GV_LED_API_FAIL;
    memcpy(memory + nAddress, Buffer, nLength);
    return GV_LED_API_OK;
}

int ReadByte(void *hDevice, unsigned char *Buffer, int *nLength, int nAddress, int bWait)
{
    (void)bWait;
    if (hDevice != HANDLE)
        return GV_LED_API_DEVICE_NOT_AVAILABLE;
    if (!in_memory(nAddress, *nLength))
        return GV_LED_API_FAIL;
    memcpy(Buffer, memory + nAddress, *nLength);
    return GV_LED_API_OK;
}

int Write4KByte(void *hDevice, const unsigned char *Buffer, int nAddress)
{
    return WriteByte(hDevice, Buffer, 4096, nAddress);
}

int RecvData(void *hDevice, const unsigned char *Buffer, int nLength, unsigned char *szData, int nDataLength)
{
    (void)Buffer;
    (void)nLength;
    (void)szData;
    (void)nDataLength;
    if (hDevice != HANDLE)
        return GV_LED_API_DEVICE_NOT_AVAILABLE;
    return GV_LED_API_OK;
}
