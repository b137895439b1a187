/*
 * Holds a drive's identify data: physical address, firmware revision, model and serial numbers,
 * interface, vendor and controller IDs, feature flags, capacity and the controller's
 * supported-feature list. Clone copies the scalar fields and deep-copies the feature list through
 * its own Clone. Equals checks the integer fields first, then the three strings ignoring case,
 * then the feature list. FeatureFlag takes no part in equality, so two instances that differ only
 * in feature flags compare equal.
 */
using System;

using System.Globalization;


namespace Norrano.IC.Data.Storage
{
	[Serializable()]
	public class ICStorageIdentifyData : IEquatable<ICStorageIdentifyData>
	{
		#region - Construct/Destruct -

		public ICStorageIdentifyData()
		{
			PhysicalAddress = 0;
			FirmwareRevision = string.Empty;
			ModelNumber = string.Empty;
			SerialNumber = string.Empty;
			ConnectInterface = 0;
			VendorID = 0;
			ControllerID = 0;
			FeatureFlag = ICStorageControllerFeatureTypes.None;
			Capacity = 0;
			// Created here so that Clone and Equals can call into ControllerFunction on a default
			// instance.
			ControllerFunction = new ICStorageControllerFunctionInfo();
		}

		#endregion

		#region - Property -

		public int PhysicalAddress
		{
			get;
			set;
		}

		public string FirmwareRevision
		{
			get;
			set;
		}

		public string ModelNumber
		{
			get;
			set;
		}

		public string SerialNumber
		{
			get;
			set;
		}

		public int ConnectInterface
		{
			get;
			set;
		}

		public int VendorID
		{
			get;
			set;
		}

		public int ControllerID
		{
			get;
			set;
		}

		public ICStorageControllerFeatureTypes FeatureFlag
		{
			get;
			set;
		}

		public int Capacity
		{
			get;
			set;
		}

		public ICStorageControllerFunctionInfo ControllerFunction
		{
			get;
			set;
		}

		#endregion

		#region - Clone -
		public virtual object Clone()
		{
			ICStorageIdentifyData data = new ICStorageIdentifyData();

			data.PhysicalAddress = this.PhysicalAddress;
			data.FirmwareRevision = this.FirmwareRevision;
			data.ModelNumber = this.ModelNumber;
			data.SerialNumber = this.SerialNumber;
			data.ConnectInterface = this.ConnectInterface;
			data.VendorID = this.VendorID;
			data.ControllerID = this.ControllerID;
			data.FeatureFlag = this.FeatureFlag;
			data.Capacity = this.Capacity;
			data.ControllerFunction = (ICStorageControllerFunctionInfo)this.ControllerFunction.Clone();


			return data;
		}
		#endregion


		#region - Equal -

		public bool Equals(ICStorageIdentifyData other)
		{
			bool blResult = false;

			// The integer checks run before the string comparisons, and the first mismatch returns
			// false.
			if (this.PhysicalAddress != other.PhysicalAddress)
				return blResult;
			if (this.ConnectInterface != other.ConnectInterface)
				return blResult;
			if (this.VendorID != other.VendorID)
				return blResult;
			if (this.ControllerID != other.ControllerID)
				return blResult;
			if (this.Capacity != other.Capacity)
				return blResult;


			// Case is ignored, so a revision "1a" matches "1A"; the same holds for the model and
			// serial numbers below.
			if (string.Compare(this.FirmwareRevision, other.FirmwareRevision, true, CultureInfo.InvariantCulture) != 0)
				return blResult;

			if (string.Compare(this.ModelNumber, other.ModelNumber, true, CultureInfo.InvariantCulture) != 0)
				return blResult;

			if (string.Compare(this.SerialNumber, other.SerialNumber, true, CultureInfo.InvariantCulture) != 0)
				return blResult;

			// Compares feature names in list order, ignoring case.
			if (this.ControllerFunction.Equals(other.ControllerFunction) == false)
				return blResult;

			blResult = true;

			return blResult;
		}
		#endregion

		#region - Method -

		/// <summary>
		/// Writes one "Name = value" line per scalar field, each ending in Environment.NewLine, and
		/// leaves out FeatureFlag and the feature list; a default instance yields lines such as
		/// "PhysicalAddress = 0" and "FirmwareRevision = ".
		/// </summary>
		public override string ToString()
		{
			string strResult = string.Empty;

			strResult = string.Empty +
						string.Format("PhysicalAddress = {0}{1}", PhysicalAddress, Environment.NewLine) +
						string.Format("FirmwareRevision = {0}{1}", FirmwareRevision, Environment.NewLine) +
						string.Format("ModelNumber = {0}{1}", ModelNumber, Environment.NewLine) +
						string.Format("SerialNumber = {0}{1}", SerialNumber, Environment.NewLine) +
						string.Format("ConnectInterface = {0}{1}", ConnectInterface, Environment.NewLine) +
						string.Format("VendorID = {0}{1}", VendorID, Environment.NewLine) +
						string.Format("ControllerID = {0}{1}", ControllerID, Environment.NewLine)+
						string.Format("Capacity = {0}{1}", Capacity, Environment.NewLine);

			return strResult;
		}
		#endregion
	}
}
