/*
 * Carries the file path of a firmware image for an update request. The path starts empty, Clone
 * copies it to a new instance, and Equals compares it ignoring case under the invariant culture.
 */
using System;

using System.Globalization;


namespace Norrano.IC.Data.Storage
{
	[Serializable()]
	public class ICStorageFirmwareUpdateInputArgs : IEquatable<ICStorageFirmwareUpdateInputArgs>
	{
		#region - Construct/Destruct -

		public ICStorageFirmwareUpdateInputArgs()
		{
			FilePath = string.Empty;
		}

		#endregion

		#region - Property -

		public string FilePath
		{
			get;
			set;
		}

		#endregion
		
		#region - Clone -
		public virtual object Clone()
		{
			return new ICStorageFirmwareUpdateInputArgs()
			{
				FilePath = this.FilePath
			};
		}
		#endregion

		#region - Equal -

		public bool Equals(ICStorageFirmwareUpdateInputArgs other)
		{
			bool blResult = false;

			// Case is ignored, so "C:\FW.bin" equals "c:\fw.bin".
			if (string.Compare(other.FilePath, this.FilePath, true, CultureInfo.InvariantCulture) != 0)
				return blResult;

			blResult = true;

			return blResult;
		}

		#endregion
	}
}
