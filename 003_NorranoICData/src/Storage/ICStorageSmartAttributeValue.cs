/*
 * Holds a SMART attribute's current value, worst value and raw 64-bit data. Clone copies all three
 * fields, and Equals requires all three to match. ToString writes one "Name = value" line per
 * field.
 */
using System;


namespace Norrano.IC.Data.Storage
{
	public class ICStorageSmartAttributeValue : IEquatable<ICStorageSmartAttributeValue>
	{
		#region - Construct/Destruct -

		public ICStorageSmartAttributeValue()
		{
			CurrentValue = 0;
			WorstValue = 0;
			RawData = 0;	
		}
		#endregion

		#region - Property -

		public Int32 CurrentValue
		{
			get;
			set;
		}

		public Int32 WorstValue
		{
			get;
			set;
		}

		public UInt64 RawData
		{
			get;
			set;
		}
		#endregion

		#region - Clone -
		public virtual object Clone()
		{
			ICStorageSmartAttributeValue value = new ICStorageSmartAttributeValue();

			value.CurrentValue = this.CurrentValue;
			value.WorstValue = this.WorstValue;
			value.RawData = this.RawData;

			return value;
		}
		#endregion



		#region - Equal -

		public bool Equals(ICStorageSmartAttributeValue other)
		{
			bool blResult = false;

			if (this.CurrentValue != other.CurrentValue)
				return blResult;

			if (this.WorstValue != other.WorstValue)
				return blResult;

			if (this.RawData != other.RawData)
				return blResult;

			blResult = true;

			return blResult;
		}
		#endregion

		#region - Method -

		/// <summary>
		/// A default instance gives "CurrentValue = 0", "WorstValue = 0" and "RawData = 0", each
		/// followed by Environment.NewLine, so the text ends with a line break.
		/// </summary>
		public override string ToString()
		{
			string strResult = string.Empty;

			strResult = string.Empty +
						string.Format("CurrentValue = {0}{1}", CurrentValue, Environment.NewLine) +
						string.Format("WorstValue = {0}{1}", WorstValue, Environment.NewLine) +
						string.Format("RawData = {0}{1}", RawData, Environment.NewLine);

			return strResult;
		}
		#endregion
	}
}
