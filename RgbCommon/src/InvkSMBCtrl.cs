using System.Diagnostics;
using System.Runtime.InteropServices;
using Norrano.DeviceDriver;

namespace RgbCommon
{
    /// <summary>
    /// The SMBus library of the board (SMBCtrl.dll): the board and LED ids and the byte, word and
    /// block transfers to the lighting controllers on the SMBus. A call returns 0 when the device
    /// answered. rw 0 writes, rw 1 reads; the *2 forms take the PCI path to the same bus, the Skx
    /// forms the memory buses of the CPU. The class is not static so that other namespaces can
    /// name it through a subclass (016: Norrano.ULightingEffects.LED_V4.InvkSMBCtrl).
    /// </summary>
    public class InvkSMBCtrl
    {
        /// <summary>
        /// The result of the last LibInitial; SMBUS_DEVICE_FAILED until it has run.
        /// </summary>
        public static uint uInitialed = (uint)SMBResult.SMBUS_DEVICE_FAILED;

        [DllImport("SMBCtrl.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_LibInitial")]
        private static extern uint dllexp_LibInitial();

        /// <summary>
        /// Opens the SMBus; 0 when it is ready. The result is kept in uInitialed.
        /// </summary>
        public static uint LibInitial()
        {
            uInitialed = dllexp_LibInitial();
            return uInitialed;
        }

        [DllImport("SMBCtrl.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_GetMBId")]
        public static extern int GetMBId();

        [DllImport("SMBCtrl.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_GetLEDId")]
        public static extern uint GetLEDId();

        /// <summary>
        /// 1 when the I2C path to the bus is usable.
        /// </summary>
        [DllImport("SMBCtrl.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_I2C_Ready")]
        public static extern int I2C_Ready();

        [DllImport("SMBCtrl.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_MCU_Rw")]
        public static extern uint MCU_Rw(byte addr, byte cmd, byte wData, ref byte rData, byte rw = 0, uint delay = 0);

        [DllImport("SMBCtrl.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_MCU_Rw2")]
        public static extern uint MCU_Rw2(byte addr, byte cmd, byte wData, ref byte rData, byte rw = 0, uint delay = 0);

        [DllImport("SMBCtrl.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_SMB_ReceiveByte")]
        public static extern uint SMB_ReceiveByte(byte addr, byte cmd, ref byte rData);

        [DllImport("SMBCtrl.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_SMB_Word_RW")]
        public static extern uint SMB_Word_RW(byte addr, byte cmd, byte rw, ushort wData, ref ushort rData);

        [DllImport("SMBCtrl.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_SMB_Word_RW2")]
        public static extern uint SMB_Word_RW2(byte addr, byte cmd, byte rw, ushort wData, ref ushort rData);

        [DllImport("SMBCtrl.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_IT8295_Block_RW")]
        public static extern uint IT8295_Block_RW(byte addr, byte cmd, ref byte len, [In, Out] byte[] data, byte rw = 0, uint delay = 0);

        [DllImport("SMBCtrl.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_IT8295_Block_RW2")]
        public static extern uint IT8295_Block_RW2(byte addr, byte cmd, ref byte len, [In, Out] byte[] data, byte rw = 0, uint delay = 0);

        [DllImport("SMBCtrl.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_Skx_SMB_ByteRW")]
        public static extern uint Skx_SMB_ByteRW(byte bus, byte addr, byte cmd, byte wData, ref byte rData, byte rw);

        [DllImport("SMBCtrl.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_Skx_SMB_WordRW")]
        public static extern uint Skx_SMB_WordRW(byte bus, byte addr, byte cmd, ushort wData, ref ushort rData, byte rw);

        /// <summary>
        /// Waits the given microseconds without giving up the thread, as the controllers' timing
        /// between transfers needs.
        /// </summary>
        public static void DelayMicroSeconds(int us)
        {
            long ticks = us * Stopwatch.Frequency / 1000000;
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedTicks < ticks)
            {
            }
        }
    }
}
