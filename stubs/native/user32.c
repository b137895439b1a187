/*
 * Stand-in for the parts of user32.dll (the Windows system library) that the suite calls. Each part
 * sits in its own block below, named after the part that calls it. An assembly that calls these maps
 * "User32.dll"/"user32.dll" to libuser32.so with a <dllmap> in its .dll.config (file names are
 * case-sensitive here).
 */
#include <dlfcn.h>
#include <errno.h>
#include <pthread.h>
#include <stdlib.h>
#include <string.h>

/* ---- 017 BelveLio (RawInputParse.cs): GetRawInputDeviceInfo ----
 * One raw-input device is present, a mouse (the HID device of the GvHidDriver stand-in); every
 * non-null handle names it. RIDI_DEVICENAME copies its narrow-character device name (size in
 * characters), RIDI_DEVICEINFO its RID_DEVICE_INFO (32 bytes); a null buffer asks for the size.
 */
#define RIDI_DEVICENAME 0x20000007
#define RIDI_DEVICEINFO 0x2000000b
#define RIM_TYPEMOUSE 0
#define ERROR_INVALID_HANDLE 6
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_PARAMETER 87

typedef struct {
    unsigned int cbSize;
    unsigned int dwType;
    union {
        struct { unsigned int dwId, dwNumberOfButtons, dwSampleRate; int fHasHorizontalWheel; } mouse;
        unsigned int other[6];
    } u;
} RID_DEVICE_INFO;

static const char *raw_mouse_name = "\\\\?\\HID#VID_048D&PID_7A36#7&0&0000#{378de44c-56ef-11d1-bc8c-00a0c91405dd}";

static unsigned int raw_input_fail(int error)
{
    errno = error;
    return (unsigned int)-1;
}

unsigned int GetRawInputDeviceInfo(void *hDevice, unsigned int uiCommand, void *pData, unsigned int *pcbSize)
{
    unsigned int size;
    if (!hDevice)
        return raw_input_fail(ERROR_INVALID_HANDLE);
    if (uiCommand == RIDI_DEVICENAME)
        size = (unsigned int)strlen(raw_mouse_name) + 1;
    else if (uiCommand == RIDI_DEVICEINFO)
        size = sizeof(RID_DEVICE_INFO);
    else
        return raw_input_fail(ERROR_INVALID_PARAMETER);
    if (!pData) {
        *pcbSize = size;
        errno = 0;
        return 0;
    }
    if (*pcbSize < size) {
        *pcbSize = size;
        return raw_input_fail(ERROR_INSUFFICIENT_BUFFER);
    }
    if (uiCommand == RIDI_DEVICENAME) {
        memcpy(pData, raw_mouse_name, size);
    } else {
        RID_DEVICE_INFO info;
        memset(&info, 0, sizeof info);
        info.cbSize = sizeof info;
        info.dwType = RIM_TYPEMOUSE;
        info.u.mouse.dwId = 256;
        info.u.mouse.dwNumberOfButtons = 5;
        memcpy(pData, &info, size);
    }
    errno = 0;
    return size;
}
/* ---- end 017 BelveLio ---- */

/* ---- Layered popup windows (024 OSDwindow): GetDC, ReleaseDC, ShowWindow, UpdateLayeredWindow ----
 * A window handle from Mono's System.Windows.Forms is an X11 window inside Mono's outer (top-level)
 * window. ShowWindow maps or unmaps the outer window. UpdateLayeredWindow puts the bitmap selected into
 * the source DC (gdi32.c; under Mono a GDI+ bitmap) at the given screen point and size, each pixel
 * blended by its alpha over black (a screen with no compositor), and shapes the outer window to that
 * rectangle, so the rest of it lets the screen show through as a layered window's transparent part does.
 * (Moving or sizing Mono's window from outside would make Mono take the popup for a Control.) The
 * window keeps its last bitmap and gets it again when shown; before any, it shows nothing. Libraries are
 * opened at run time (libX11, libXext, libgdiplus); without a display the calls only answer success. */

typedef unsigned long xid;
typedef struct { void *selected; } gdi_dc;       /* as in gdi32.c */
typedef struct { int x, y; } point;
typedef struct { int cx, cy; } size;
typedef struct { short x, y; unsigned short width, height; } x_rectangle;

static pthread_mutex_t x_lock = PTHREAD_MUTEX_INITIALIZER;
static void *x_display;
static int (*x_previous_error_handler)(void *, void *);
static void *(*pXOpenDisplay)(const char *);
static int (*pXQueryTree)(void *, xid, xid *, xid *, xid **, unsigned int *);
static int (*pXTranslateCoordinates)(void *, xid, xid, int, int, int *, int *, xid *);
static int (*pXMapWindow)(void *, xid);
static int (*pXUnmapWindow)(void *, xid);
static int (*pXDefaultScreen)(void *);
static void *(*pXDefaultVisual)(void *, int);
static int (*pXDefaultDepth)(void *, int);
static void *(*pXDefaultGC)(void *, int);
static void *(*pXCreateImage)(void *, void *, unsigned int, int, int, char *, unsigned int, unsigned int, int, int);
static int (*pXPutImage)(void *, xid, void *, void *, int, int, int, int, unsigned int, unsigned int);
static int (*pXDestroyImage)(void *);
static int (*pXSync)(void *, int);
static int (*pXFree)(void *);
static void (*pXShapeCombineRectangles)(void *, xid, int, int, int, x_rectangle *, int, int, int);
static int (*pGdipGetImageWidth)(void *, unsigned int *);
static int (*pGdipGetImageHeight)(void *, unsigned int *);
static int (*pGdipBitmapGetPixel)(void *, int, int, unsigned int *);

/* The last bitmap put into each window: where (screen), its size, 0x00RRGGBB pixels. */
typedef struct { xid window; int x, y; unsigned int width, height; unsigned int *pixels; } window_content;
#define MAX_WINDOWS 32
static window_content contents[MAX_WINDOWS];

static int x_error_handler(void *display, void *event)
{
    /* A window Mono has already destroyed answers BadWindow: ignored on this connection. */
    if (display == x_display || !x_previous_error_handler)
        return 0;
    return x_previous_error_handler(display, event);
}

static int x_open(void)
{
    static int tried;
    if (tried)
        return x_display != NULL;
    tried = 1;
    void *x11 = dlopen("libX11.so.6", RTLD_NOW);
    void *xext = dlopen("libXext.so.6", RTLD_NOW);
    void *gdiplus = dlopen("libgdiplus.so.0", RTLD_NOW);
    if (!x11 || !xext || !gdiplus)
        return 0;
#define LOAD(lib, name) (p##name = dlsym(lib, #name))
    int (*(*set_error_handler)(int (*)(void *, void *)))(void *, void *) = dlsym(x11, "XSetErrorHandler");
    if (!LOAD(x11, XOpenDisplay) || !LOAD(x11, XQueryTree) || !LOAD(x11, XTranslateCoordinates)
        || !LOAD(x11, XMapWindow) || !LOAD(x11, XUnmapWindow) || !LOAD(x11, XDefaultScreen)
        || !LOAD(x11, XDefaultVisual) || !LOAD(x11, XDefaultDepth) || !LOAD(x11, XDefaultGC)
        || !LOAD(x11, XCreateImage) || !LOAD(x11, XPutImage) || !LOAD(x11, XDestroyImage) || !LOAD(x11, XSync)
        || !LOAD(x11, XFree) || !set_error_handler || !LOAD(xext, XShapeCombineRectangles)
        || !LOAD(gdiplus, GdipGetImageWidth) || !LOAD(gdiplus, GdipGetImageHeight)
        || !LOAD(gdiplus, GdipBitmapGetPixel))
        return 0;
#undef LOAD
    x_display = pXOpenDisplay(NULL);
    if (x_display)
        x_previous_error_handler = set_error_handler(x_error_handler);
    return x_display != NULL;
}

/* The window under the root that holds this one (Mono's outer window of a form or popup). */
static xid x_top_level(xid window, xid *root)
{
    xid parent = 0, *children = NULL;
    unsigned int count = 0;
    while (pXQueryTree(x_display, window, root, &parent, &children, &count)) {
        if (children)
            pXFree(children);
        if (parent == 0 || parent == *root)
            return window;
        window = parent;
    }
    return 0;
}

static window_content *content_of(xid window, int create)
{
    window_content *free_slot = NULL;
    for (int i = 0; i < MAX_WINDOWS; i++) {
        if (contents[i].window == window)
            return &contents[i];
        if (!contents[i].window && !free_slot)
            free_slot = &contents[i];
    }
    if (!create)
        return NULL;
    if (!free_slot) {                            /* windows long gone: reuse the first slot */
        free_slot = &contents[0];
        free(free_slot->pixels);
    }
    memset(free_slot, 0, sizeof *free_slot);
    free_slot->window = window;
    return free_slot;
}

/* Shapes the outer window to the content's rectangle (none: to nothing) and puts the pixels there. */
static void x_show_content(xid window, xid top, xid root, window_content *content)
{
    int top_x = 0, top_y = 0, window_x = 0, window_y = 0, screen = pXDefaultScreen(x_display);
    xid child;
    pXTranslateCoordinates(x_display, top, root, 0, 0, &top_x, &top_y, &child);
    pXTranslateCoordinates(x_display, window, root, 0, 0, &window_x, &window_y, &child);
    if (!content || !content->pixels) {
        pXShapeCombineRectangles(x_display, top, 0 /* ShapeBounding */, 0, 0, NULL, 0, 0 /* ShapeSet */, 0);
        return;
    }
    x_rectangle shape = { content->x - top_x, content->y - top_y, content->width, content->height };
    pXShapeCombineRectangles(x_display, top, 0 /* ShapeBounding */, 0, 0, &shape, 1, 0 /* ShapeSet */, 0);
    size_t bytes = (size_t)content->width * content->height * 4;
    char *data = malloc(bytes);
    if (!data)
        return;
    memcpy(data, content->pixels, bytes);
    void *image = pXCreateImage(x_display, pXDefaultVisual(x_display, screen), pXDefaultDepth(x_display, screen),
        2 /* ZPixmap */, 0, data, content->width, content->height, 32, 0);
    if (!image) {
        free(data);
        return;
    }
    pXPutImage(x_display, window, pXDefaultGC(x_display, screen), image, 0, 0, content->x - window_x,
        content->y - window_y, content->width, content->height);
    pXDestroyImage(image);
}

void *GetDC(void *hwnd)
{
    static gdi_dc screen_dc;
    (void)hwnd;
    return &screen_dc;
}

int ReleaseDC(void *hwnd, void *hdc)
{
    (void)hwnd;
    return hdc != NULL;
}

int ShowWindow(void *hwnd, int command)
{
    xid window = (xid)hwnd, root = 0, top;
    pthread_mutex_lock(&x_lock);
    if (hwnd && x_open() && (top = x_top_level(window, &root))) {
        if (command == 0) {
            pXUnmapWindow(x_display, top);
        } else {
            pXMapWindow(x_display, window);
            pXMapWindow(x_display, top);
            pXSync(x_display, 0);
            x_show_content(window, top, root, content_of(window, 0));
        }
        pXSync(x_display, 0);
    }
    pthread_mutex_unlock(&x_lock);
    return 1;
}

int UpdateLayeredWindow(void *hwnd, void *hdc_dst, point *destination, size *new_size, void *hdc_src,
    point *source, int color_key, void *blend, int flags)
{
    xid window = (xid)hwnd, root = 0, top, child;
    gdi_dc *dc = hdc_src;
    unsigned int bitmap_width = 0, bitmap_height = 0;
    (void)hdc_dst; (void)color_key; (void)blend; (void)flags;
    pthread_mutex_lock(&x_lock);
    if (hwnd && x_open() && new_size && new_size->cx > 0 && new_size->cy > 0 && (top = x_top_level(window, &root))
        && dc && dc->selected && pGdipGetImageWidth(dc->selected, &bitmap_width) == 0
        && pGdipGetImageHeight(dc->selected, &bitmap_height) == 0) {
        unsigned int width = new_size->cx, height = new_size->cy;
        unsigned int *pixels = calloc((size_t)width * height, 4);
        window_content *content = content_of(window, 1);
        int from_x = source ? source->x : 0, from_y = source ? source->y : 0;
        for (unsigned int y = 0; pixels && y < height; y++)
            for (unsigned int x = 0; x < width; x++) {
                unsigned int argb = 0;
                int bx = from_x + (int)x, by = from_y + (int)y;
                if (bx < 0 || by < 0 || bx >= (int)bitmap_width || by >= (int)bitmap_height
                    || pGdipBitmapGetPixel(dc->selected, bx, by, &argb) != 0)
                    continue;
                unsigned int alpha = argb >> 24;
                pixels[y * width + x] = ((((argb >> 16) & 0xff) * alpha / 255) << 16)
                    | ((((argb >> 8) & 0xff) * alpha / 255) << 8) | ((argb & 0xff) * alpha / 255);
            }
        if (pixels) {
            if (destination) {
                content->x = destination->x;
                content->y = destination->y;
            } else if (!content->pixels) {            /* no point given: where the window is */
                pXTranslateCoordinates(x_display, window, root, 0, 0, &content->x, &content->y, &child);
            }
            free(content->pixels);
            content->pixels = pixels;
            content->width = width;
            content->height = height;
            x_show_content(window, top, root, content);
        }
        pXSync(x_display, 0);
    }
    pthread_mutex_unlock(&x_lock);
    return 1;
}

/* ---- 007 RgbMonitor (RGB_Monitor.GetDisplayName): EnumDisplayDevicesA ----
 * One display adapter (\\.\DISPLAY1, attached to the desktop, primary) with one active monitor
 * whose device ID names the monitor model "GBT3201" (MONITOR\<model>\<class>\<instance>), the model
 * of the lighting controller the GHidApi stand-in reports. Device numbers past the last answer 0.
 * The structure is DISPLAY_DEVICEA (424 bytes); cb is left as the caller set it.
 */
#define DISPLAY_DEVICE_ATTACHED_TO_DESKTOP 0x1
#define DISPLAY_DEVICE_PRIMARY_DEVICE 0x4
#define DISPLAY_DEVICE_ACTIVE 0x1
#define DISPLAY_DEVICE_ATTACHED 0x2

typedef struct {
    unsigned int cb;
    char DeviceName[32];
    char DeviceString[128];
    unsigned int StateFlags;
    char DeviceID[128];
    char DeviceKey[128];
} DISPLAY_DEVICEA;

static const char *display_adapter = "\\\\.\\DISPLAY1";

static void display_device_fill(DISPLAY_DEVICEA *device, const char *name, const char *string, unsigned int flags,
    const char *id, const char *key)
{
    unsigned int cb = device->cb;
    memset(device, 0, sizeof *device);
    device->cb = cb;
    strncpy(device->DeviceName, name, sizeof device->DeviceName - 1);
    strncpy(device->DeviceString, string, sizeof device->DeviceString - 1);
    device->StateFlags = flags;
    strncpy(device->DeviceID, id, sizeof device->DeviceID - 1);
    strncpy(device->DeviceKey, key, sizeof device->DeviceKey - 1);
}

int EnumDisplayDevicesA(const char *lpDevice, unsigned int iDevNum, DISPLAY_DEVICEA *lpDisplayDevice, unsigned int dwFlags)
{
    (void)dwFlags;
    if (!lpDisplayDevice || iDevNum != 0)
        return 0;
    if (!lpDevice)
        display_device_fill(lpDisplayDevice, display_adapter, "Display adapter",
            DISPLAY_DEVICE_ATTACHED_TO_DESKTOP | DISPLAY_DEVICE_PRIMARY_DEVICE, "PCI\\VEN_0000&DEV_0000",
            "\\Registry\\Machine\\System\\CurrentControlSet\\Control\\Video\\{00000000-0000-0000-0000-000000000000}\\0000");
    else if (strcmp(lpDevice, display_adapter) == 0)
        display_device_fill(lpDisplayDevice, "\\\\.\\DISPLAY1\\Monitor0", "Generic PnP Monitor",
            DISPLAY_DEVICE_ACTIVE | DISPLAY_DEVICE_ATTACHED,
            "MONITOR\\GBT3201\\{4d36e96e-e325-11ce-bfc1-08002be10318}\\0001",
            "\\Registry\\Machine\\System\\CurrentControlSet\\Control\\Class\\{4d36e96e-e325-11ce-bfc1-08002be10318}\\0001");
    else
        return 0;
    return 1;
}
/* ---- end 007 RgbMonitor ---- */


/* ---- 023 OSDSidekick (DDC.cs, SpecialITMSoft.cs): hotkeys and the display enumeration ----
 * RegisterHotKey/UnregisterHotKey answer success. One display is present: adapter "\\.\DISPLAY1" with one
 * attached monitor (listed by the 007 block's EnumDisplayDevicesA), one mode 1920 x 1080, 32 bits, 60 Hz;
 * EnumDisplayMonitors reports its one monitor handle, GetMonitorInfoA its area and device name. The ANSI
 * (A) entry points are the ones Windows exports.
 */
typedef struct { int left, top, right, bottom; } RECT23;

typedef struct {
    unsigned int cbSize;
    RECT23 rcMonitor, rcWork;
    unsigned int dwFlags;
    char szDevice[32];
} MONITORINFOEXA23;

typedef struct {
    unsigned int cb;
    char DeviceName[32];
    char DeviceString[128];
    unsigned int StateFlags;
    char DeviceID[128];
    char DeviceKey[128];
} DISPLAY_DEVICEA23;

typedef struct {
    char dmDeviceName[32];
    unsigned short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
    unsigned int dmFields;
    int dmPositionX, dmPositionY;
    unsigned int dmDisplayOrientation, dmDisplayFixedOutput;
    short dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
    char dmFormName[32];
    unsigned short dmLogPixels;
    unsigned int dmBitsPerPel, dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency;
} DEVMODEA23;

#define DISPLAY23_ADAPTER "\\\\.\\DISPLAY1"
#define DISPLAY23_MONITOR_HANDLE ((void *)0x10001)

int RegisterHotKey(void *hWnd, int id, unsigned int fsModifiers, unsigned int vk)
{
    return 1;
}

int UnregisterHotKey(void *hWnd, int id)
{
    return 1;
}

typedef int (*MONITORENUMPROC23)(void *hMonitor, void *hdc, RECT23 *rect, void *data);

int EnumDisplayMonitors(void *hdc, const RECT23 *clip, MONITORENUMPROC23 callback, void *data)
{
    RECT23 area = { 0, 0, 1920, 1080 };
    callback(DISPLAY23_MONITOR_HANDLE, hdc, &area, data);
    return 1;
}

int GetMonitorInfoA(void *hMonitor, MONITORINFOEXA23 *info)
{
    RECT23 area = { 0, 0, 1920, 1080 };
    if (hMonitor != DISPLAY23_MONITOR_HANDLE)
        return 0;
    info->rcMonitor = area;
    info->rcWork = area;
    info->dwFlags = 1;
    if (info->cbSize >= sizeof(MONITORINFOEXA23))
        strcpy(info->szDevice, DISPLAY23_ADAPTER);
    return 1;
}

/* EnumDisplayDevicesA: the 007 block above answers for the same adapter. */

int EnumDisplaySettingsA(const char *device, unsigned int mode, DEVMODEA23 *dm)
{
    /* Mode 0 is the one mode; ENUM_CURRENT_SETTINGS (-1) asks for the current one. */
    if (!device || strcmp(device, DISPLAY23_ADAPTER) != 0 || (mode != 0 && mode != (unsigned int)-1))
        return 0;
    dm->dmBitsPerPel = 32;
    dm->dmPelsWidth = 1920;
    dm->dmPelsHeight = 1080;
    dm->dmDisplayFrequency = 60;
    return 1;
}
/* ---- end 023 OSDSidekick ---- */
