/*
 * Holds the drive letters mapped to a disk. Text formats them as root paths for display, Clone
 * copies the list, and Equals compares the lists in order, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using System.Linq;

namespace Norrano.IC.Data.Storage
{
	[Serializable()]
	public class ICStorageDiskDriveLetterInfo : IEquatable<ICStorageDiskDriveLetterInfo>
	{
		#region - Construct/Destruct -

		public ICStorageDiskDriveLetterInfo()
		{
			Drive = new List<string>();
		}

		#endregion

		#region - Property -

		public List<string> Drive
		{
			get;
			set;
		}

		/// <summary>
		/// Each letter becomes a root path and the results are joined with a comma and a space:
		/// {"C","D"} gives "C:\, D:\". An empty list gives "N/A".
		/// </summary>
		public string Text
		{
			get
			{
				string strResult = string.Empty;
				List<string> mutualiedDrive = null;


				if (Drive.Count > 0)
				{
					mutualiedDrive = new List<string>();

					for (int index = 0; index < Drive.Count; index++)
					{
						mutualiedDrive.Add(string.Format("{0}:\\", Drive[index]));
					}


					strResult = string.Join<string>(", ", mutualiedDrive.ToArray<string>());
				}
				else
				{
					strResult = "N/A";
				}

				return strResult;
			}
		}

		#endregion

		#region - Clone -
		public virtual object Clone()
		{
			ICStorageDiskDriveLetterInfo info = new ICStorageDiskDriveLetterInfo();

			foreach (string strDrive in this.Drive)
			{
				info.Drive.Add(strDrive);
			}

			return info;
		}
		#endregion

		#region - Equal -

		/// <summary>
		/// Order counts: {"C","D"} and {"D","C"} are not equal, while "c" and "C" match because
		/// case is ignored.
		/// </summary>
		public bool Equals(ICStorageDiskDriveLetterInfo other)
		{
			bool blResult = false;

			if (this.Drive.Count != other.Drive.Count)
				return blResult;

			blResult = true;
			for (int index = 0; index < this.Drive.Count; index++)
			{
				if (string.Compare(this.Drive[index], other.Drive[index], true, CultureInfo.InvariantCulture) != 0)
				{
					blResult = false;
					break;
				}
			}

			return blResult;
		}

		#endregion
	}

}
