using System;
using System.Drawing;
using System.Windows.Forms;

namespace OSDwindow
{
    /// <summary>
    /// The native popup window under FloatingOSDWindow: the handle comes from CreateHandle, and
    /// UpdateLayeredWindow places and sizes it from Location and Size, so these hold plain values.
    /// </summary>
    public class FloatingWindow : NativeWindow, IDisposable
    {
        public Point Location { get; set; }

        public Size Size { get; set; }

        public virtual void Hide()
        {
            if (Handle != IntPtr.Zero)
                User32.ShowWindow(Handle, 0);
        }

        public virtual void Close()
        {
            Hide();
            Dispose();
        }

        /// <summary>
        /// Under Mono, destroying a native window that is not a Control throws InvalidCastException (Mono looks
        /// the handle up as a Control's); the popup is then hidden and its handle let go, so the next show
        /// creates a new one as on Windows.
        /// </summary>
        public override void DestroyHandle()
        {
            try
            {
                base.DestroyHandle();
            }
            catch (InvalidCastException)
            {
                User32.ShowWindow(Handle, 0);
                ReleaseHandle();
            }
        }

        public void Dispose()
        {
            if (Handle != IntPtr.Zero)
                DestroyHandle();
        }
    }
}
