/*
 * Keeps a list of disk drives that a DiskDriveManagement object fills on each Find call, and maps
 * a drive's physical address to its position in that list. The list starts empty and IndexOf only
 * searches it, so Find must run first or every lookup returns -1.
 */
using System.Collections.Generic;
using Norrano.ComputerSystemHardware.Storage;

namespace Norrano.IC.Storage
{
    internal class ICDiskDriveCoordination
    {
        private DiskDriveManagement m_diskDriveManager;

        private List<GenericDiskDrive> m_diskDriveTable;

        public List<GenericDiskDrive> Items
        {
            get => m_diskDriveTable;
            set => m_diskDriveTable = value;
        }

        public ICDiskDriveCoordination()
        {
            m_diskDriveManager = new DiskDriveManagement();
            m_diskDriveTable = new List<GenericDiskDrive>();
        }

        public int Find()
        {
            int nDeviceNum = 0;

            List<GenericDiskDrive> listDrives = null;

            if (m_diskDriveManager == null)
            {
                return nDeviceNum;
            }

            // Clearing first keeps drives from an earlier scan out of the new result, because the
            // table itself is handed to the manager to fill.
            if (m_diskDriveTable.Count > 0)
            {
                m_diskDriveTable.Clear();
            }

            listDrives = m_diskDriveTable;

            m_diskDriveManager.Find(ref listDrives);

            if (listDrives.Count == 0)
            {
                return nDeviceNum;
            }

            nDeviceNum = listDrives.Count;

            return nDeviceNum;
        }

        /// <summary>
        /// Linear search comparing each drive's IdentifyDeviceData.PhysicalAddress and returning
        /// the first match; for drives at addresses 0 and 2, IndexOf(2) gives 1, while an empty
        /// list, a negative address or no match gives -1.
        /// </summary>
        public int IndexOf(int targetPhysicalAddress)
        {
            int nResult = -1;

            /* parameter arrangement */
            int nInternalIndex = -1;

            /* internal arrangement */
            int nDriveSum = 0;
            int nIteratorIndex = 0;

            if (Items == null || Items.Count == 0)
            {
                return nResult;
            }

            if (targetPhysicalAddress < 0)
            {
                return nResult;
            }

            nDriveSum = Items.Count;

            nInternalIndex = targetPhysicalAddress;

            for (nIteratorIndex = 0; nIteratorIndex < nDriveSum; nIteratorIndex++)
            {
                if (nInternalIndex == Items[nIteratorIndex].IdentifyDeviceData.PhysicalAddress)
                {
                    nResult = nIteratorIndex;

                    break;
                }
            }

            return nResult;
        }
    }
}
