/*
 * Pairs a controller vendor with the old firmware versions it replaces and the new firmware file
 * that replaces them. Clone copies the vendor and the version list entry by entry, but copies only
 * the new file's version and relative path. As a result the clone's release date is the moment of
 * cloning and its length is zero. Equals checks the vendor, then the old versions in order
 * ignoring case, then the new file's version and path ignoring case; release date and length take
 * no part in it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using System.Linq;

namespace Norrano.IC.Data.Storage
{
	public class ICStorageFirmwareUpdateCombinationV2 : IEquatable<ICStorageFirmwareUpdateCombinationV2>
	{
		#region - Construct/Destruct -

		public ICStorageFirmwareUpdateCombinationV2()
		{
			ControllerVendorID = ICStorageControllerVendors.Unknown;
			OldVersionTable = new List<string>();
			NewVersionFile = new ICStorageFirmwareUpdateNewBinaryInfo();
		}
		#endregion

		#region - Property -

		public ICStorageControllerVendors ControllerVendorID
		{
			get;
			set;
		}

		public List<string> OldVersionTable
		{
			get;
			set;
		}

		public ICStorageFirmwareUpdateNewBinaryInfo NewVersionFile
		{
			get;
			set;
		}

		#endregion

		#region - Clone -
		public virtual object Clone()
		{
			ICStorageFirmwareUpdateCombinationV2 info = new ICStorageFirmwareUpdateCombinationV2();

			info.ControllerVendorID = this.ControllerVendorID;
			for (int index = 0; index < this.OldVersionTable.Count; index++)
			{
				info.OldVersionTable.Add(this.OldVersionTable[index]); 
			}
			// The constructor's fresh NewVersionFile is filled in here rather than replaced, so
			// the clone owns its own file object.
			info.NewVersionFile.NewVersion = this.NewVersionFile.NewVersion;
			info.NewVersionFile.RelativePath = this.NewVersionFile.RelativePath;

			return info;
		}
		#endregion


		#region - Equal -

		public bool Equals(ICStorageFirmwareUpdateCombinationV2 other)
		{
            bool blResult = false;

            if (this.ControllerVendorID != other.ControllerVendorID)
                return blResult;

            if (this.OldVersionTable.Count != other.OldVersionTable.Count)
                return blResult;

            blResult = true;
            for (int index = 0; index < this.OldVersionTable.Count; index++)
            {
                if (string.Compare(this.OldVersionTable[index], other.OldVersionTable[index], true, CultureInfo.InvariantCulture) != 0)
                {
                    blResult = false;
                    break;
                }
            }

            // Returns as soon as any old version differs, without reaching the file comparison.
            if (blResult == false)
                return blResult;

            // Reset so that a mismatch in either file field below returns false.
            blResult = false;
            if (string.Compare(this.NewVersionFile.NewVersion, other.NewVersionFile.NewVersion, true, CultureInfo.InvariantCulture) != 0)
                return blResult;

            if (string.Compare(this.NewVersionFile.RelativePath, other.NewVersionFile.RelativePath, true, CultureInfo.InvariantCulture) != 0)
                return blResult;

            blResult = true;

            return blResult;
		}
		#endregion

	}
}
