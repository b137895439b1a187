/*
 * Collects the disk-drive descriptions for a whole system. Clone deep-copies each drive through
 * its own Clone, and Equals compares the two lists position by position.
 */
using System;


namespace Norrano.IC.Data.Storage
{
	[Serializable()]
	public class ICStorageOverallInfo
	{
		#region - Construct/Destruct -

		public ICStorageOverallInfo()
		{
			Infos = new System.Collections.Generic.List<ICStorageDiskDriveInfo>();
		}

		#endregion

		#region - Property -

		public System.Collections.Generic.List<ICStorageDiskDriveInfo> Infos
		{
			get;
			set;
		}

		#endregion

		#region - Clone -
		public virtual object Clone()
		{
			ICStorageOverallInfo info = new ICStorageOverallInfo();

			foreach (ICStorageDiskDriveInfo subInfo in this.Infos)
			{
				info.Infos.Add((ICStorageDiskDriveInfo)subInfo.Clone());
			}

			return info;
		}
		#endregion


		#region - Equal -

		public bool Equals(ICStorageOverallInfo other)
		{
			bool blResult = false;

			if (this.Infos.Count != other.Infos.Count)
				return blResult;

			for (int i = 0; i < this.Infos.Count; i++)
			{
				// A null entry matches only a null entry at the same position in the other list;
				// otherwise the drive's own Equals decides, so list order counts.
				if (this.Infos[i] == null ? other.Infos[i] != null : this.Infos[i].Equals(other.Infos[i]) == false)
					return blResult;
			}

			blResult = true;

			return blResult;
		}

		#endregion
	}
}
