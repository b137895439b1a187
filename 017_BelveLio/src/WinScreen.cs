/*
 * Gives the primary screen's pixel size, read anew from Windows Forms on each access.
 */
using System.Windows.Forms;

namespace BelveLio
{
    public class WinScreen
    {
        public static int Width => Screen.PrimaryScreen.Bounds.Width;
        public static int Height => Screen.PrimaryScreen.Bounds.Height;
    }
}
