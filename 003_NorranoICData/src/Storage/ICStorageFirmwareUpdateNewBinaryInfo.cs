/*
 * Describes a new firmware binary by version, relative path, release date and length, with the
 * release date starting at the current local time. Clone copies all four values. Equals compares
 * version and path ignoring case and the date exactly, but not the length, so binaries that differ
 * only in size compare equal.
 */
using System;

using System.Globalization;

namespace Norrano.IC.Data.Storage
{
	public class ICStorageFirmwareUpdateNewBinaryInfo : IEquatable<ICStorageFirmwareUpdateNewBinaryInfo>, ICloneable
	{
		#region - Construct/Destruct -

		public ICStorageFirmwareUpdateNewBinaryInfo()
		{
			NewVersion = string.Empty;
			RelativePath = string.Empty;
			ReleaseDate = DateTime.Now;
			Length = 0;
		}
		#endregion

		#region - Property -

		public string NewVersion
		{
			get;
			set;
		}

		public string RelativePath
		{
			get;
			set;
		}

		public DateTime ReleaseDate
		{
			get;
			set;
		}

		public long Length
		{
			get;
			set;
		}

		#endregion
		
		#region - Clone -
		public virtual object Clone()
		{
			return new ICStorageFirmwareUpdateNewBinaryInfo
			{
				NewVersion = this.NewVersion,
				RelativePath = this.RelativePath,
				ReleaseDate = this.ReleaseDate,
				Length = this.Length
			};
		}
		#endregion

		#region - Equal -

		public bool Equals(ICStorageFirmwareUpdateNewBinaryInfo other)
		{
			bool blResult = false;

			if (string.Compare(this.NewVersion, other.NewVersion, true, CultureInfo.InvariantCulture) != 0)
				return blResult;


			if (string.Compare(this.RelativePath, other.RelativePath, true, CultureInfo.InvariantCulture) != 0)
				return blResult;

			// DateTime.Compare looks only at ticks, so a UTC value and a local value with the same
			// ticks count as equal.
			if (DateTime.Compare(this.ReleaseDate, other.ReleaseDate) != 0)
				return blResult;

			blResult = true;

			return blResult;
		}
		#endregion

	}
}
