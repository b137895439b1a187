/*
 * Declares native entry points for writing and reading I/O ports at byte, 16-bit and 32-bit
 * widths. Each takes a 32-bit port number and is bound by its exact export name with the cdecl
 * convention. The suppressed security check skips the stack walk on every call. The firmware base
 * class uses only the byte-wide output and input calls, pairing an address port with a data port.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Security;

namespace Norrano
{
    namespace NB
    {
        namespace Devices
        {
            namespace Win32
            {
                [Serializable]
                [SuppressUnmanagedCodeSecurity]
                public static class NativeYccV2X64Methods
                {
                    /// <summary>
                    /// Each DllImport repeats this literal instead of referencing the constant, so
                    /// renaming the module means editing every attribute.
                    /// </summary>
                    [NonSerialized]
                    public const string ModuleName = "YccDrvv3.dll";

                    [DllImport("YccDrvv3.dll", EntryPoint = "gb_outp", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
                    public static extern void gb_outp(UInt32 Port, Byte DataValue);

                    [DllImport("YccDrvv3.dll", EntryPoint = "gb_outpw", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
                    public static extern void gb_outpw(UInt32 Port, UInt16 DataValue);

                    [DllImport("YccDrvv3.dll", EntryPoint = "gb_outpd", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
                    public static extern void gb_outpd(UInt32 Port, UInt32 DataValue);


                    [DllImport("YccDrvv3.dll", EntryPoint = "gb_inp", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
                    public static extern byte gb_inp(UInt32 Port);

                    [DllImport("YccDrvv3.dll", EntryPoint = "gb_inpw", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
                    public static extern UInt16 gb_inpw(UInt32 Port);

                    [DllImport("YccDrvv3.dll", EntryPoint = "gb_inpd", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
                    public static extern UInt32 gb_inpd(UInt32 Port);
                }
            }
        }
    }
}
