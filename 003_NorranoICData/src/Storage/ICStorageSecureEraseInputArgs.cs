/*
 * Identifies the drive for a secure-erase request by its physical address alone, which starts at
 * 0. Clone copies that address, and Equals compares nothing else.
 */
using System;


namespace Norrano.IC.Data.Storage
{
	[Serializable()]
	public class ICStorageSecureEraseInputArgs : IEquatable<ICStorageSecureEraseInputArgs>
	{
		#region - Construct/Destruct -

		public ICStorageSecureEraseInputArgs()
		{
			PhysicalAddress = 0;
		}
		#endregion

		#region - Property -

		public int PhysicalAddress
		{
			get;
			set;
		}
		#endregion

		#region - Clone -
		public virtual object Clone()
		{
			return new ICStorageSecureEraseInputArgs()
			{
				PhysicalAddress = this.PhysicalAddress
			};
		}
		#endregion

		#region - Equal -

		public bool Equals(ICStorageSecureEraseInputArgs other)
		{
			bool blResult = false;

			if (this.PhysicalAddress != other.PhysicalAddress)
				return blResult;

			blResult = true;

			return blResult;
		}

		#endregion
	}
}
