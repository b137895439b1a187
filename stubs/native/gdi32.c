/*
 * Stand-in for gdi32.dll (the Windows graphics device interface) under Mono: the memory device contexts
 * that hold a bitmap for user32's UpdateLayeredWindow. A DC is a small record of the object selected
 * into it (user32.c reads it back with the same layout). Under Mono, Bitmap.GetHbitmap hands out a GDI+
 * bitmap (libgdiplus), so DeleteObject releases one with GdipDisposeImage. An assembly maps "gdi32.dll"
 * to this library with a <dllmap> in its .config, because Mono's own configuration maps gdi32.dll to
 * libgdiplus.
 */
#include <dlfcn.h>
#include <stdlib.h>

/* Shared with user32.c: the object selected into a device context. */
typedef struct { void *selected; } gdi_dc;

void *CreateCompatibleDC(void *hdc)
{
    (void)hdc;
    return calloc(1, sizeof(gdi_dc));
}

int DeleteDC(void *hdc)
{
    free(hdc);
    return hdc != NULL;
}

void *SelectObject(void *hdc, void *object)
{
    gdi_dc *dc = hdc;
    void *previous;
    if (!dc)
        return NULL;
    previous = dc->selected;
    dc->selected = object;
    return previous;
}

int DeleteObject(void *object)
{
    static int (*dispose)(void *);
    if (!object)
        return 0;
    if (!dispose) {
        void *gdiplus = dlopen("libgdiplus.so.0", RTLD_NOW);
        if (gdiplus)
            dispose = (int (*)(void *))dlsym(gdiplus, "GdipDisposeImage");
    }
    if (dispose)
        dispose(object);
    return 1;
}
