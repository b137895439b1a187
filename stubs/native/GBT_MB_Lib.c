/*
 * Stand-in for GBT_MB_Lib.dll, the board library that 022 (MB_Update_Lib.Driver_Lib.BDR_Fun) asks for the
 * board's PCI devices and BIOS data. One board with plain values:
 *   FunSel 0 (BDR_INFO_NONE): writes the device count into the caller's buffer and returns the first node of
 *     the PCI device list; each node links to the following one through Perv (the way 012 walks it).
 *     Devices: a host bridge, a Realtek LAN controller (installed driver 1.0.0.0), a SATA controller
 *     (3.1.0.0) and an audio controller (10.0.0.1); DevID is device << 16 | vendor.
 *   FunSel 1 (BDR_INFO_BDR): returns the BIOS data: part number, version, project id and model name.
 *   FunSel 2 (BDR_INFO_PID): answers success (the caller's buffer).
 * Other selectors return NULL.
 */
#include <stddef.h>
#include <stdint.h>

typedef struct pci_device {
    int32_t DevID;
    int32_t SubID;
    int32_t RevID;
    const char *Source_ID;
    const char *PCI_ver;
    struct pci_device *Next;
    struct pci_device *Perv;
} pci_device;

typedef struct {
    const char *BiosPartNumber;
    const char *BiosVersion;
    const char *ProjectID;
    const char *ModelName;
} bdr_struct;

#define DEVICE_COUNT 4

static pci_device devices[DEVICE_COUNT] = {
    { (int32_t)0xA7008086u, 0, 0x01, "PCI\\VEN_8086&DEV_A700", "1.0.0.0", NULL, NULL },
    { (int32_t)0x812510ECu, 0, 0x05, "PCI\\VEN_10EC&DEV_8125", "1.0.0.0", NULL, NULL },
    { (int32_t)0x7AE28086u, 0, 0x11, "PCI\\VEN_8086&DEV_7AE2", "3.1.0.0", NULL, NULL },
    { (int32_t)0x7AD08086u, 0, 0x11, "PCI\\VEN_8086&DEV_7AD0", "10.0.0.1", NULL, NULL },
};

static bdr_struct bdr = { "MBZ790M1", "F10", "P0790", "Z790 M1" };

void *BDR_Fun(int32_t FunSel, void *Fun_str, int32_t Byte_Size, int32_t bIsDistyFlag)
{
    (void)Byte_Size;
    (void)bIsDistyFlag;
    switch (FunSel) {
    case 0:
        for (int i = 0; i < DEVICE_COUNT; i++) {
            devices[i].Next = i > 0 ? &devices[i - 1] : NULL;
            devices[i].Perv = i + 1 < DEVICE_COUNT ? &devices[i + 1] : NULL;
        }
        if (Fun_str)
            *(int32_t *)Fun_str = DEVICE_COUNT;
        return &devices[0];
    case 1:
        return &bdr;
    case 2:
        return Fun_str;
    default:
        return NULL;
    }
}
