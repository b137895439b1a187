/*
 * Keeps the names of the features a storage controller supports. Text renders them as one line,
 * Clone copies the list, and Equals compares the lists in order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using System.Linq;

namespace Norrano.IC.Data.Storage
{
	[Serializable()]
	public class ICStorageControllerFunctionInfo : IEquatable<ICStorageControllerFunctionInfo>
	{
		#region - Construct/Destruct -

		public ICStorageControllerFunctionInfo()
		{
			SupportFeatures = new List<string>();
		}

		#endregion

		#region - Property -

		public List<string> SupportFeatures
		{
			get;
			set;
		}

		/// <summary>
		/// Joins the names with single spaces, so {"A","B"} gives "A B"; an empty list gives "N/A"
		/// rather than an empty string.
		/// </summary>
		public string Text
		{
			get
			{
				string strResult = string.Empty;

				if (SupportFeatures.Count > 0)
				{
					strResult = string.Join<string>(" ", SupportFeatures.ToArray<string>());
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
		/// <summary>
		/// Builds a new list, so adding to or removing from the clone's features does not change
		/// this instance.
		/// </summary>
		public virtual object Clone()
		{
			ICStorageControllerFunctionInfo info = new ICStorageControllerFunctionInfo();

			foreach (string strSupportFeature in this.SupportFeatures)
			{
				info.SupportFeatures.Add(strSupportFeature);
			}

			return info;
		}
		#endregion


		#region - Equal -

		/// <summary>
		/// Lengths must match first; then entries are compared in position ignoring case, so
		/// {"A","B"} equals {"a","b"} but not {"B","A"}.
		/// </summary>
		public bool Equals(ICStorageControllerFunctionInfo other)
		{
			bool blResult = false;

			if (this.SupportFeatures.Count != other.SupportFeatures.Count)
				return blResult;

			blResult = true;
			for (int index = 0; index < this.SupportFeatures.Count; index++)
			{
				if (string.Compare(this.SupportFeatures[index], other.SupportFeatures[index], true, CultureInfo.InvariantCulture) != 0)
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
