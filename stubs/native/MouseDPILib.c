/*
 * Stand-in for MouseDPILib.dll, the library that reads the mouse's DPI for the monitor's dashboard (023 OSDSidekick,
 * DDC.cs; Mono loads it as libMouseDPILib.so). One mouse that reports its DPI is present; its DPI is 800 in both
 * directions. Every call answers success (0).
 */
#define MOUSE_DPI 800

unsigned int dllexp_InitialMouseDPI(void)
{
    return 0;
}

unsigned int dllexp_SupportMouseDPI(unsigned char *bSupportDPI)
{
    *bSupportDPI = 1;
    return 0;
}

unsigned int dllexp_GetMouseDPI(int *iMouseDPIX, int *iMouseDPIY)
{
    *iMouseDPIX = MOUSE_DPI;
    *iMouseDPIY = MOUSE_DPI;
    return 0;
}
