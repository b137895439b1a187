/*
 * Bundles the input for one storage operation: the target function, the drive's physical address
 * and the firmware-update arguments. Clone copies the nested arguments rather than sharing them,
 * and Equals compares field by field.
 */
using System;


namespace Norrano.IC.Data.Storage
{
	[Serializable()]
	public class ICStorageComboInputArgs : IEquatable<ICStorageComboInputArgs>
	{
		#region - Construct/Destruct -

		public ICStorageComboInputArgs()
		{
			FunctionSelection = ICStorageTargetTypes.Unknown;
			PhysicalAddress = 0;
			FirmwareUpdateArgs = new ICStorageFirmwareUpdateInputArgs();
		}
		#endregion

		#region - Property -

		public ICStorageTargetTypes FunctionSelection
		{
			get;
			set;
		}

		public int PhysicalAddress
		{
			get;
			set;
		}

		public ICStorageFirmwareUpdateInputArgs FirmwareUpdateArgs
		{
			get;
			set;
		}
		#endregion

		#region - Clone -
		public virtual object Clone()
		{
			ICStorageComboInputArgs args = new ICStorageComboInputArgs();

			args.FunctionSelection = this.FunctionSelection;
			args.PhysicalAddress = this.PhysicalAddress;
			// Cloned rather than shared, so changing the copy's file path leaves this instance
			// unchanged; FirmwareUpdateArgs must be non-null here.
			args.FirmwareUpdateArgs = (ICStorageFirmwareUpdateInputArgs)this.FirmwareUpdateArgs.Clone();

			return args;
		}
		#endregion


		#region - Equal-

		public bool Equals(ICStorageComboInputArgs other)
		{
			bool blResult = false;
			if (this.FunctionSelection != other.FunctionSelection)
				return blResult;
			if (this.PhysicalAddress != other.PhysicalAddress)
				return blResult;
			// The nested Equals compares the file path ignoring case, so paths that differ only in
			// letter case still count as equal.
			if (this.FirmwareUpdateArgs.Equals(other.FirmwareUpdateArgs) == false)
				return blResult;

			blResult = true;

			return blResult;
		}
		#endregion
	}
}
