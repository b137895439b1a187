/*
 * Holds a drive's SMART attributes together with the decoded log entries. Clone deep-copies both
 * lists through their items' Clone methods, and Equals compares both lists item by item in order.
 */
using System;
using System.Collections.Generic;

using System.Linq;

namespace Norrano.IC.Data.Storage
{
	public class ICStorageSmartAttributeReport : IEquatable<ICStorageSmartAttributeReport>
	{
		#region - Construct/Destruct -

		public ICStorageSmartAttributeReport()
		{
			Logs = new System.Collections.Generic.List<ICStorageSmartAttribute>();
			DecodeLogs = new List<ICStorageSmartLog>();
		}
		#endregion

		#region - Property -

		public List<ICStorageSmartAttribute> Logs
		{
			get;
			set;
		}

		public List<ICStorageSmartLog> DecodeLogs
		{
			get;
			set;
		}
		#endregion

		#region - Clone -
		public virtual object Clone()
		{
			ICStorageSmartAttributeReport report = null;
			report = new ICStorageSmartAttributeReport();

			foreach (ICStorageSmartAttribute smartAttribute in this.Logs)
			{
				report.Logs.Add((ICStorageSmartAttribute)smartAttribute.Clone());
			}

			foreach (ICStorageSmartLog smartLog in this.DecodeLogs)
			{
				report.DecodeLogs.Add((ICStorageSmartLog)smartLog.Clone());
			}

			return report;
		}
		#endregion


		#region - Equal -

		/// <summary>
		/// The attribute list is checked first; a count or item mismatch there returns false before
		/// the decoded logs are looked at.
		/// </summary>
		public bool Equals(ICStorageSmartAttributeReport other)
		{
			bool blResult = false;

			if (this.Logs.Count != other.Logs.Count)
				return blResult;

			blResult = true;
			for (int index = 0; index < this.Logs.Count; index++)
			{
				// Uses the attribute's own Equals, which ignores DataType and the case of the
				// name.
				if (this.Logs[index].Equals(other.Logs[index]) == false)
				{
					blResult = false;
					break;
				}
			}

			if (blResult == false)
				return blResult;

			// Reset so that a count mismatch in the decoded logs returns false.
			blResult = false;
			if (this.DecodeLogs.Count != other.DecodeLogs.Count)
				return blResult;

			blResult = true;
			for (int index = 0; index < this.DecodeLogs.Count; index++)
			{
				if (this.DecodeLogs[index].Equals(other.DecodeLogs[index]) == false)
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
