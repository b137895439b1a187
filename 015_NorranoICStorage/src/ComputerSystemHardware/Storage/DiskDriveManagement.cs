using System.Collections.Generic;

namespace Norrano.ComputerSystemHardware.Storage
{
    /// <summary>
    /// Finds the disk drives of the machine by opening \\.\PhysicalDrive0, 1, ... in turn.
    /// </summary>
    public class DiskDriveManagement
    {
        /// <summary>
        /// Disk numbers can have gaps, so every number below this one is tried.
        /// </summary>
        private const int VAL_MAX_PHYSICAL_DRIVES = 32;

        public DiskDriveManagement()
        {
        }

        /// <summary>
        /// Clears the caller's list and fills that same list with one drive per disk that opens and
        /// answers, in disk-number order. A null list is left alone.
        /// </summary>
        public void Find(ref List<GenericDiskDrive> diskDrives)
        {
            GenericDiskDrive diskDrive = null;

            if (diskDrives == null)
            {
                return;
            }

            diskDrives.Clear();

            for (int nPhysicalAddress = 0; nPhysicalAddress < VAL_MAX_PHYSICAL_DRIVES; nPhysicalAddress++)
            {
                diskDrive = new GenericDiskDrive(nPhysicalAddress);

                if (diskDrive.Load())
                {
                    diskDrives.Add(diskDrive);
                }
            }
        }
    }
}
