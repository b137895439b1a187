/*
 * Finds which installed drives appear in a supported-drive list. The first Find reads every
 * Win32_DiskDrive instance through WMI into DiskDriveInfo objects. The second calls it, loads
 * RGBSSDSupported.xml from the assembly's folder, and returns clones of the list entries whose
 * model text occurs in a drive's model and whose vendor fits the requested vendor flags. Both Find
 * methods clear the caller's list first and return early, leaving it empty, when there is nothing
 * to match.
 */
namespace Norrano.ULightingEffects.Metadata.Disk
{
    using System;
    using System.Collections.Generic;
    using System.Management;

    using Norrano.Xml;

    public class DiskDriveFinder
    {

        #region Private Member

        private static DiskDriveFinder m_instance = null;

        private const string TXT_XML_FILE_NAME = @"RGBSSDSupported.xml";

        #endregion

        #region Constructors

        public DiskDriveFinder() {

        }

        #endregion

        #region Public Method 

        /// <summary>
        /// Created lazily on first access and shared afterwards; the public constructor still
        /// allows separate instances to be made.
        /// </summary>
        public static DiskDriveFinder Instance {
            get {
                return m_instance ?? (m_instance = new DiskDriveFinder());
            }
        }

        public void Find(ref List<DiskDriveInfo> pDiskDriveInfos) {
           ManagementObjectCollection versions = null;
            if (pDiskDriveInfos == null) {
                return;
            }
            if (pDiskDriveInfos.Count > 0) {
                pDiskDriveInfos.Clear();
            }

            // Any WMI or conversion failure ends the loop silently, so the list keeps whatever
            // drives were added before the failure.
            try {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_DiskDrive");
                versions = searcher.Get();
                foreach (ManagementObject info in versions) {
                    DiskDriveInfo diskInfo = new DiskDriveInfo();
                    // Convert.ToString turns a missing (null) property into an empty string, which
                    // keeps the DiskDriveInfo fields non-null.
                    diskInfo.DeviceID = Convert.ToString( info["DeviceID"]);
                    diskInfo.FirmwareRevision = Convert.ToString(info["FirmwareRevision"]);
                    diskInfo.Index = Convert.ToInt32(info["Index"]);
                    diskInfo.Model = Convert.ToString(info["Model"]);
                    diskInfo.Name = Convert.ToString(info["Name"]);
                    diskInfo.SerialNumber = Convert.ToString(info["SerialNumber"]);
                    diskInfo.Size = Convert.ToString(info["Size"]);
                    diskInfo.Status = Convert.ToString(info["Status"]);
                    pDiskDriveInfos.Add(diskInfo);
                }
            } catch (Exception) {

            }            
        }

        public void Find(McuVendors targetMcuVendor,ref List<DiskDriveBriefInfo> supportedDiskDeviceInfos) {
            List<DiskDriveBriefInfo> supportedDiskList = null;
            List<DiskDriveInfo> currentDiskDriveInfos = null;
            int iPos = 0;

            if (supportedDiskDeviceInfos == null) {
                return;
            }
            if (supportedDiskDeviceInfos.Count > 0) {
                supportedDiskDeviceInfos.Clear();
            }
            // Unknown yields an empty result without querying WMI or reading the file.
            if (targetMcuVendor == McuVendors.Unknown) {
                return;
            }

            currentDiskDriveInfos = new List<DiskDriveInfo>();
            Find(ref currentDiskDriveInfos);
            if (currentDiskDriveInfos.Count == 0) {
                return;
            }
            // 枚举配置文件中的支持硬盘信息
            GenericConfigurationFile<List<DiskDriveBriefInfo>> sFile = new GenericConfigurationFile<List<DiskDriveBriefInfo>>(MetadataAssistant.GetCurrentWorkingDirectory(TXT_XML_FILE_NAME));
            supportedDiskList = new List<DiskDriveBriefInfo>();
            // If Read reports failure or the file yields no entries, the result stays empty.
            if (!sFile.Read(ref supportedDiskList) || supportedDiskList.Count==0 ) {
                return;
            }

            foreach(DiskDriveInfo pinfo in currentDiskDriveInfos) {
                // Drives with a null, empty or whitespace model are skipped.
                if ( string.IsNullOrEmpty(pinfo.Model) || string.IsNullOrWhiteSpace(pinfo.Model)) {
                    continue;
                }
                iPos= DiskDriveBriefInfo.IndexOf(pinfo.Model, supportedDiskList);
                if (iPos != -1) {
                    // HasFlag is true when every bit of the entry's vendor is set in
                    // targetMcuVendor, so a target combining several vendor flags accepts entries
                    // of each. A clone is added per matching drive, so two drives of the same
                    // model add two entries.
                    if(targetMcuVendor.HasFlag(supportedDiskList[iPos].MCUVendor)){
                        // 此硬盘驱动移至支持的驱动列表中
                        supportedDiskDeviceInfos.Add((DiskDriveBriefInfo)supportedDiskList[iPos].Clone());
                    }
                }
            }
        }

        // Just for Test
        private bool TestWriteInfo2File(string xmlFilePath) {
            List<DiskDriveBriefInfo> briefInfos = new List<DiskDriveBriefInfo>();
            GenericConfigurationFile<List<DiskDriveBriefInfo>> sFile = new GenericConfigurationFile<List<DiskDriveBriefInfo>>(xmlFilePath);
            briefInfos.Add(new DiskDriveBriefInfo() { Model = "Netac NVMe SSD 512GB", MCUVendor = McuVendors.ENE, MediaType = DiskDriveTypes.SSDModuleM2 });
            briefInfos.Add(new DiskDriveBriefInfo() { Model = "PLEXTOR PX-512M10PY", MCUVendor = McuVendors.ENE, MediaType = DiskDriveTypes.PCIeSSDModule });

            return sFile.Write(briefInfos);
        }

        #endregion
    }
}
