/*
 * Describes one supported drive entry (model text, media type and MCU vendor), with the lookup,
 * copying and equality used when installed drives are matched against a configuration list.
 */
namespace Norrano.ULightingEffects.Metadata.Disk
{    
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public class DiskDriveBriefInfo : IEquatable<DiskDriveBriefInfo> , ICloneable {
        public DiskDriveBriefInfo() {
            Model = string.Empty;
            MediaType = DiskDriveTypes.None;
            MCUVendor = McuVendors.Unknown;
        }

        /// <summary>
        /// Returns the index of the first entry whose Model appears anywhere in targetModel,
        /// ignoring case, or -1 if none does. For example, a drive reporting "ABC SSD 512GB ATA
        /// Device" matches an entry "ABC SSD 512GB". When several entries match, the earliest one
        /// wins.
        /// </summary>
        public static int IndexOf(string targetModel,List<DiskDriveBriefInfo> targetDiskInfos ) {
            Int32 iRet = -1;
            Int32 iLength = targetDiskInfos.Count;
            for(int i = 0; i < iLength; i++) {
                if (targetModel.IndexOf(targetDiskInfos[i].Model, StringComparison.InvariantCultureIgnoreCase) >=0) {
                    iRet = i;
                    break;
                }
            }

            return iRet;
        }

        public string Model { get; set; }

        public DiskDriveTypes MediaType { get; set; }

        public McuVendors MCUVendor { get; set; }

        public virtual object Clone() {
            return new DiskDriveBriefInfo() { Model = this.Model, MediaType = this.MediaType, MCUVendor = this.MCUVendor };
        }

        /// <summary>
        /// All three fields must agree, with the model compared case-insensitively; other must not
        /// be null.
        /// </summary>
        public bool Equals(DiskDriveBriefInfo other) {
            Boolean bRet = false;
            if (this.MediaType != other.MediaType) {
                return bRet;
            }
            if (this.MCUVendor != other.MCUVendor) {
                return bRet;
            }
            if (string.Compare(this.Model, other.Model, true, CultureInfo.InvariantCulture) != 0) {
                return bRet;
            }
            bRet = true;

            return bRet;
        }
    }
}
