/*
 * Stand-in for GvPeripheral, the vendor's mouse and keyboard settings library (017 BelveLio,
 * InvkGvPeripheral.cs). One mouse is present: VID 0x048D, PID 0x7A36, firmware "1.00", 8 keys,
 * profiles 1 to 5, five DPI stages. Everything written is kept (for the life of the process) where the
 * matching get reads it back; the other calls answer success. GvPerilNew gives a handle only for the
 * mouse's VID/PID; calls on a null handle answer GV_LED_API_DEVICE_NOT_AVAILABLE.
 */
#include <stdlib.h>
#include <string.h>

#define GV_LED_API_OK 0
#define GV_LED_API_FAIL 1
#define GV_LED_API_DEVICE_NOT_AVAILABLE 2

#define MOUSE_VID 0x048D
#define MOUSE_PID 0x7A36
#define DEVICE_TYPE_MOUSE 1
#define KEY_COUNT 8
#define PROFILES 6      /* profile numbers 0 to 5 */
#define DPI_STAGES 5
#define MACROS_MAX 16
#define MACROS_MAX_STEPS 64

/* The structs as DefEnum.cs lays them out (sequential, natural alignment). */
typedef struct { unsigned int uVID, uPID; char sVersion[32]; } DEVICE_INFO;
typedef struct { int nIndex, nX, nY; } DPI_VAL;
typedef struct { int nSqualMin, nShutterLower, nShutterUpper; } LOD_SETTING;
typedef struct {
    int mouse;                                   /* MOUSE_FUN */
    unsigned char modifier, keycode;             /* KEYBOARD_FUN */
    int loop_button; unsigned char loop_times, loop_delay; /* MOUSELOOP_FUN */
    int scroll;                                  /* SCROLL_FUN */
    int macro_index, macro_run; unsigned char macro_times; /* MACROS_FUN */
    int media;                                   /* MEDIA_FUN */
} KEY_FUN_VAL;
typedef struct { int nIndex, nProfile, type; KEY_FUN_VAL val; } KEY_FUN;
typedef struct { int nIndex, nCount, type[MACROS_MAX_STEPS], value[MACROS_MAX_STEPS]; } MACROS;
typedef struct { int nIndex, nCount; } MACROS_ATTR;

static struct {
    int profile, side_button, report_rate, lod_height, dpi_current;
    DPI_VAL dpi[DPI_STAGES];
    KEY_FUN keys[PROFILES][KEY_COUNT];
    MACROS macros[MACROS_MAX];
    LOD_SETTING lod;
} mouse = {
    .profile = 1,
    .report_rate = 1000,
    .dpi = { { 0, 400, 400 }, { 1, 800, 800 }, { 2, 1600, 1600 }, { 3, 3200, 3200 }, { 4, 5200, 5200 } },
};

static void mouse_info(DEVICE_INFO *info)
{
    memset(info, 0, sizeof *info);
    info->uVID = MOUSE_VID;
    info->uPID = MOUSE_PID;
    strcpy(info->sVersion, "1.00");
}

#define CHECK(p) do { if (!(p)) return GV_LED_API_DEVICE_NOT_AVAILABLE; } while (0)

void *GvPerilNew(unsigned int dwVID, unsigned int dwPID)
{
    if (dwVID != MOUSE_VID || dwPID != MOUSE_PID)
        return NULL;
    return malloc(1);
}

void GvPerilDelete(void *p)
{
    free(p);
}

int GvPerilGetCount(void *p)
{
    return p ? 1 : 0;
}

int GvPerilDestroy(void *p)
{
    CHECK(p);
    return GV_LED_API_OK;
}

int GvPerilLoadMemory(void *p, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    return GV_LED_API_OK;
}

int GvPerilGetInfo(void *p, DEVICE_INFO *info, int nDevIndex)
{
    CHECK(p);
    if (nDevIndex != 0)
        return GV_LED_API_FAIL;
    mouse_info(info);
    return GV_LED_API_OK;
}

unsigned int GvPerilGetType(void *p)
{
    (void)p;
    return DEVICE_TYPE_MOUSE;
}

int GvPerilGetKeyCount(void *p, int *nCount, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    *nCount = KEY_COUNT;
    return GV_LED_API_OK;
}

int GvPerilSetProfile(void *p, int nProfile, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    if (nProfile < 1 || nProfile >= PROFILES)
        return GV_LED_API_FAIL;
    mouse.profile = nProfile;
    return GV_LED_API_OK;
}

int GvPerilGetProfile(void *p, int *nProfile, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    *nProfile = mouse.profile;
    return GV_LED_API_OK;
}

int GvPerilSelDPI(void *p, int nDpiIndex, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    if (nDpiIndex < 0 || nDpiIndex >= DPI_STAGES)
        return GV_LED_API_FAIL;
    mouse.dpi_current = nDpiIndex;
    return GV_LED_API_OK;
}

int GvPerilSetDPI(void *p, DPI_VAL dpi, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    if (dpi.nIndex < 0 || dpi.nIndex >= DPI_STAGES)
        return GV_LED_API_FAIL;
    mouse.dpi[dpi.nIndex] = dpi;
    return GV_LED_API_OK;
}

int GvPerilGetDPI(void *p, DPI_VAL *dpi, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    if (dpi->nIndex < 0 || dpi->nIndex >= DPI_STAGES)
        return GV_LED_API_FAIL;
    *dpi = mouse.dpi[dpi->nIndex];
    return GV_LED_API_OK;
}

int GvPerilGetCurDPI(void *p, DPI_VAL *dpi, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    *dpi = mouse.dpi[mouse.dpi_current];
    return GV_LED_API_OK;
}

int GvPerilSetSide_Button(void *p, int nSideButton, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    mouse.side_button = nSideButton;
    return GV_LED_API_OK;
}

int GvPerilGetSide_Button(void *p, int *nSideButton, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    *nSideButton = mouse.side_button;
    return GV_LED_API_OK;
}

int GvPerilSetReportRate(void *p, int nReportRate, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    mouse.report_rate = nReportRate;
    return GV_LED_API_OK;
}

int GvPerilGetReportRate(void *p, int *nReportRate, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    *nReportRate = mouse.report_rate;
    return GV_LED_API_OK;
}

static KEY_FUN *key_slot(int nProfile, int nIndex)
{
    if (nProfile < 0 || nProfile >= PROFILES || nIndex < 0 || nIndex >= KEY_COUNT)
        return NULL;
    return &mouse.keys[nProfile][nIndex];
}

int GvPerilSetKeyMapping(void *p, KEY_FUN fnkey, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    KEY_FUN *slot = key_slot(fnkey.nProfile, fnkey.nIndex);
    if (!slot)
        return GV_LED_API_FAIL;
    *slot = fnkey;
    return GV_LED_API_OK;
}

/* A key nobody mapped answers type 0 (FUN_TYPE.DEFAULT). */
int GvPerilGetKeyMapping(void *p, KEY_FUN *fnkey, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    KEY_FUN *slot = key_slot(fnkey->nProfile, fnkey->nIndex);
    if (!slot)
        return GV_LED_API_FAIL;
    int index = fnkey->nIndex, profile = fnkey->nProfile;
    *fnkey = *slot;
    fnkey->nIndex = index;
    fnkey->nProfile = profile;
    return GV_LED_API_OK;
}

int GvPerilSetKeyMappingDefault(void *p, int nProfile, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    if (nProfile < 0 || nProfile >= PROFILES)
        return GV_LED_API_FAIL;
    memset(mouse.keys[nProfile], 0, sizeof mouse.keys[nProfile]);
    return GV_LED_API_OK;
}

int GvPerilSetMacrosKey(void *p, MACROS macros, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    if (macros.nIndex < 0 || macros.nIndex >= MACROS_MAX || macros.nCount < 0 || macros.nCount > MACROS_MAX_STEPS)
        return GV_LED_API_FAIL;
    mouse.macros[macros.nIndex] = macros;
    return GV_LED_API_OK;
}

int GvPerilGetMacrosKey(void *p, MACROS *macros, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    int index = macros->nIndex;
    if (index < 0 || index >= MACROS_MAX)
        return GV_LED_API_FAIL;
    *macros = mouse.macros[index];
    macros->nIndex = index;
    return GV_LED_API_OK;
}

/* The macros that hold steps. */
int GvPerilGetMacrosList(void *p, MACROS_ATTR *attrs, int *nSize, int nDevIndex)
{
    (void)nDevIndex;
    if (!p) {
        *nSize = 0;
        return GV_LED_API_DEVICE_NOT_AVAILABLE;
    }
    int count = 0;
    for (int i = 0; i < MACROS_MAX; i++) {
        if (mouse.macros[i].nCount <= 0)
            continue;
        if (attrs) {
            if (count >= *nSize)
                break;
            attrs[count].nIndex = i;
            attrs[count].nCount = mouse.macros[i].nCount;
        }
        count++;
    }
    *nSize = count;
    return GV_LED_API_OK;
}

int GvPerilStartLiftCut(void *p, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    return GV_LED_API_OK;
}

int GvPerilSetManualCal(void *p, LOD_SETTING setting, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    mouse.lod = setting;
    return GV_LED_API_OK;
}

int GvPerilGetManualCal(void *p, LOD_SETTING *setting, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    *setting = mouse.lod;
    return GV_LED_API_OK;
}

int GvPerilSetLODHeightPercentage(void *p, int nPercentage, int nDevIndex)
{
    (void)nDevIndex;
    CHECK(p);
    mouse.lod_height = nPercentage;
    return GV_LED_API_OK;
}

int GvPerilEnumDevices(DEVICE_INFO *infos, int *nSize)
{
    if (infos) {
        if (*nSize < 1) {
            *nSize = 0;
            return GV_LED_API_OK;
        }
        mouse_info(&infos[0]);
    }
    *nSize = 1;
    return GV_LED_API_OK;
}
