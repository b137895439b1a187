/*
 * Stand-in for CMCtl.dll, the library of the monitor's noise-cancelling audio chip of the first kind (023
 * OSDSidekick, DDC.cs; Mono loads it as libCMCtl.so). One chip is present: dllexp_LibInitial answers 0 (found),
 * dllexp_SetRegValue keeps the value in the register and dllexp_GetRegValue reads it back; registers start at 0.
 */
static unsigned short registers[256];

unsigned int dllexp_LibInitial(void)
{
    return 0;
}

void dllexp_ExitLib(void)
{
}

unsigned int dllexp_GetRegValue(unsigned char reg)
{
    return registers[reg];
}

unsigned int dllexp_SetRegValue(unsigned char reg, unsigned short data)
{
    registers[reg] = data;
    return 0;
}
