using System.Management;

namespace Norrano.EnvironmentControl.Common
{
    /// <summary>
    /// Asks WMI (Win32_VideoController) for the display adapters of the machine.
    /// </summary>
    public class WmiVideoControllerCheck
    {
        public WmiVideoControllerCheck()
        {
        }

        /// <summary>
        /// True when WMI lists at least one video controller.
        /// </summary>
        public bool IsAnyExist()
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_VideoController"))
            using (ManagementObjectCollection controllers = searcher.Get())
            {
                return controllers.Count > 0;
            }
        }
    }
}
