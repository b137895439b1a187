/*
 * Holds one disk drive's WMI properties as filled in by DiskDriveFinder, keeping every value as a
 * string except the numeric Index.
 */
namespace Norrano.ULightingEffects.Metadata.Disk
{
    using System;
    using System.Linq;

    public class DiskDriveInfo:ICloneable
    {
        #region Public Constructors
        /// <summary>
        /// Strings start empty rather than null, so callers can compare or print them without null
        /// checks.
        /// </summary>
        public DiskDriveInfo() {
            DeviceID = string.Empty;
            Model = string.Empty;
            Size = string.Empty;
            FirmwareRevision = string.Empty;
            Name = string.Empty;
            Index = 0;
            SerialNumber = string.Empty;
            Status = string.Empty;
        }
        #endregion

        #region Public Properties

        public string DeviceID { get; set; }
        public string Model { get; set; }
        public string Size { get; set; }
        public string FirmwareRevision { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
        public string SerialNumber { get; set; }
        public string Status { get; set; }

        #endregion

        /// <summary>
        /// A member-wise copy; because strings are immutable, the copy shares nothing that can
        /// change.
        /// </summary>
        public virtual object Clone() {
            return new DiskDriveInfo() { DeviceID = this.DeviceID, Model = this.Model, Size = this.Size, FirmwareRevision = this.FirmwareRevision, Name = this.Name, Index = this.Index, SerialNumber = this.SerialNumber, Status = this.Status };
        }
    }
}
