using KeyboardDomain;
using KeyboardModel;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using VideoFocusDLL.DomainModel;
namespace KeyboardDomainLogic
{
    public class HotKeyManagerWpf : IDisposable
    {
        private const int RIDEV_INPUTSINK = 0x00000100;
        private const int RIDEV_NOHOTKEYS = 0x00000200;
        private const int WM_INPUT = 0x00FF;
        private const uint RID_INPUT = 0x10000003;
        private const int RIM_TYPEMOUSE = 0;
        private const int RIM_TYPEKEYBOARD = 1;
        private const int RIM_TYPEHID = 2;

        private HwndSourceHook hook;
        private HwndSource hwndSource;
        private bool disposed = false;

        [DllImport("User32.dll")]
        private static extern bool RegisterRawInputDevices(RAWINPUTDEVICE[] pRawInputDevice, uint uiNumDevices, uint cbSize);

        [DllImport("user32.dll")]
        public static extern uint GetRawInputData(IntPtr hrawInput, uint command, IntPtr pData, ref uint size, int headerSize);

        public bool SuppressException { get; set; }

        public bool Enabled { get; set; }
        public event LocalHotKeyEventHandler LocalHotKeyPressed;
        public event LocalHotKeyEventHandler LocalHotKeyPressedIoneVersion;

        public HotKeyManagerWpf(Window window)
            : this(window, false)
        {
        }

        public HotKeyManagerWpf(Window window, bool SupressExceptions)
        {
            if (window == null)
            {
                throw new ArgumentNullException("window");
            }
            hook = new HwndSourceHook(WndProc);
            // The window must already have a native handle, or FromVisual returns null.
            hwndSource = PresentationSource.FromVisual(window) as HwndSource;
            hwndSource.AddHook(hook);
            // WM_INPUT arrives only for registered devices: the keyboard (page 1, usage 6) and the mouse (1, 2).
            RAWINPUTDEVICE[] devices = {
                new RAWINPUTDEVICE { usUsagePage = 0x01, usUsage = 0x06, dwFlags = RIDEV_INPUTSINK, hwndTarget = hwndSource.Handle },
                new RAWINPUTDEVICE { usUsagePage = 0x01, usUsage = 0x02, dwFlags = RIDEV_INPUTSINK, hwndTarget = hwndSource.Handle } };
            RegisterRawInputDevices(devices, (uint)devices.Length, (uint)Marshal.SizeOf(typeof(RAWINPUTDEVICE)));
            SuppressException = SupressExceptions;
            Enabled = true;

            window.Closing += delegate { Dispose(); };
        }


        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (!Enabled)
            {
                return IntPtr.Zero;
            }
            if (msg == WM_INPUT)
            {
                int nSizeof = Marshal.SizeOf(typeof(RAWINPUTHEADER));
                uint dwSize = 0;

                // A null buffer asks only for the size, and 0 means success. Sizes above
                // int.MaxValue are rejected because the value is cast to int next.
                if (GetRawInputData(lParam, RID_INPUT, IntPtr.Zero, ref dwSize, nSizeof) != 0 || dwSize == 0 || dwSize > int.MaxValue)
                    return IntPtr.Zero;

                int structSize = Marshal.SizeOf(typeof(Win32Hid.InputData));
                // Allocate at least the full struct, so PtrToStructure never reads past the buffer
                // when the report is shorter than InputData.
                int bufferSize = Math.Max((int)dwSize, structSize);
                IntPtr ptr = Marshal.AllocHGlobal(bufferSize);

                if (ptr == IntPtr.Zero)
                    return IntPtr.Zero;
                // Zero-fill, so any fields beyond dwSize read as zero.
                Marshal.Copy(new byte[bufferSize], 0, ptr, bufferSize);

                uint len = dwSize;
                // This call returns the number of bytes copied. Any other count is a failure, and
                // the buffer is freed before leaving.
                if (GetRawInputData(lParam, RID_INPUT, ptr, ref len, nSizeof) != dwSize)
                {
                    Marshal.FreeHGlobal(ptr);
                    return IntPtr.Zero;
                }

                var inputData = (Win32Hid.InputData)Marshal.PtrToStructure(ptr, typeof(Win32Hid.InputData));
                Marshal.FreeHGlobal(ptr);

                if (inputData.header.dwType == (uint)RawInputDeviceType.RIM_TYPEHID)
                {
                    if (inputData.header.dwSize == 4)
                        Console.WriteLine("--------- vendor code ------");

                    if (inputData.data.keyboard.Makecode == 4)
                    {
                        uint key = inputData.data.keyboard.Message;
                        Console.WriteLine("--------- vendor code ------" + key.ToString("x8"));

                        // The code is stored as "0x" plus 8 hex digits, e.g. 0x1A gives
                        // "0x0000001a".
                        FusionMacroService.newKey = "0x" + key.ToString("x8");
                    }
                }
                else if (inputData.header.dwType == (uint)RawInputDeviceType.RIM_TYPEKEYBOARD)
                {

                    if (FusionMacroService.isRecording)
                    {
                        // The list is cleared before parsing, so listeners see only this input.
                        FusionMacroService.recordkeys.Clear();
                        Native.Pause2Stop = false;

                        // This Makecode/VKey pair is the stop key. Only the report with Flags 1
                        // (key release) stops the recording and notifies listeners. Other reports
                        // of this key are dropped.
                        if (inputData.data.keyboard.Makecode == 0x45 && inputData.data.keyboard.VKey == 0xFF)
                        {
                            if (inputData.data.keyboard.Flags == 1)
                            {
                                Native.Pause2Stop = true;
                                LocalHotKeyPressed.Invoke(this, null);
                            }
                        }
                        else
                        {
                            ParserTool.KeyboardInputParser(inputData, Native.keyboardonly);
                            LocalHotKeyPressed.Invoke(this, null);
                        }

                    }
                }
                else if (inputData.header.dwType == (uint)RawInputDeviceType.RIM_TYPEMOUSE)
                {
                    // An optionKeyboardMouse of 2 leaves mouse input out of the recording.
                    if (FusionMacroService.isRecording && Native.optionKeyboardMouse != 2)
                    {
                        // Only exact single button-flag values are recorded. Combined flags and
                        // movement-only reports are ignored.
                        if ((inputData.data.mouse.ulButtons == 0x0001 || inputData.data.mouse.ulButtons == 0x0002 || inputData.data.mouse.ulButtons == 0x0004 || inputData.data.mouse.ulButtons == 0x0008 || inputData.data.mouse.ulButtons == 0x0010 || inputData.data.mouse.ulButtons == 0x0020))
                        {
                            FusionMacroService.recordkeys.Clear();
                            ParserTool.MouseInputParser((int)inputData.data.mouse.ulButtons);
                            LocalHotKeyPressed.Invoke(this, null);
                        }

                    }

                }

            }
            // handled is never set, so WPF keeps processing every message.
            return IntPtr.Zero;
        }

        #region IDisposable members

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Only the explicit Dispose path touches hwndSource. The finalizer must not
                    // use other managed objects.
                    SuppressException = true;
                    hwndSource.RemoveHook(hook);
                }
                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~HotKeyManagerWpf()
        {
            Dispose(false);
        }
        #endregion

        public delegate void LocalHotKeyEventHandler(object sender, EventArgs e);
    }
}
