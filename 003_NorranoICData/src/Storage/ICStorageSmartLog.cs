/*
 * Records one decoded SMART log entry as an identifier, a log type and a decoded value. Clone
 * copies all three fields, and Equals requires all three to match.
 */
using System;


namespace Norrano.IC.Data.Storage
{
	public class ICStorageSmartLog : IEquatable<ICStorageSmartLog>
	{
		#region - Construct/Destruct -

		public ICStorageSmartLog()
		{
			Identifier = 0;
			LogType = ICStorageSmartLogTypes.None;
			DecodeValue = 0;
		}
		#endregion

		#region - Property -

		public byte Identifier
		{
			get;
			set;
		}

		public ICStorageSmartLogTypes LogType
		{
			get;
			set;
		}

		public float DecodeValue
		{
			get;
			set;
		}
		#endregion

		#region - Clone -
		public virtual object Clone()
		{
			return new ICStorageSmartLog()
			{
				Identifier = this.Identifier,
				LogType = this.LogType,
				DecodeValue = this.DecodeValue
			};
		}
		#endregion


		#region - Equal -

		public bool Equals(ICStorageSmartLog other)
		{
			bool blResult = false;

			if (this.Identifier != other.Identifier)
				return blResult;

			if (this.LogType != other.LogType)
				return blResult;

			// Exact float equality, so an entry whose decoded value is NaN is unequal even to its
			// own clone.
			if (this.DecodeValue != other.DecodeValue)
				return blResult;

			blResult = true;

			return blResult;
		}
		#endregion
	}
}
