/*
 * Describes one disk drive: whether it is supported, its manufacturer, bus, controller vendor,
 * sensor count, identify data and drive letters. The constructor gives both nested objects fresh
 * instances, so Clone and Equals can reach into them on a default instance. Clone copies them
 * through their own Clone methods, so the copy shares no nested state with this instance.
 */
using System;




namespace Norrano.IC.Data.Storage
{
	[Serializable()]
	public class ICStorageDiskDriveInfo
	{
		#region - Contruct/Destruct -

		public ICStorageDiskDriveInfo()
		{
			IsSupported = false;
			Manufacturer = ICStorageManufacturers.Unknown;
			BusInterface = ICStorageBusInterfaceTypes.None;
			ControllerVendor = ICStorageControllerVendors.Unknown;
			TemperatureSensorCount = 0;
			IdentifyDeviceData = new ICStorageIdentifyData();
			DriveLetter = new ICStorageDiskDriveLetterInfo();
		}
		#endregion

		#region - Property -

		public bool IsSupported
		{
			get;
			set;
		}

		public ICStorageManufacturers Manufacturer
		{
			get;
			set;
		}

		public ICStorageBusInterfaceTypes BusInterface
		{
			get;
			set;
		}

		public ICStorageIdentifyData IdentifyDeviceData
		{
			get;
			set;
		}

		public ICStorageControllerVendors ControllerVendor
		{
			get;
			set;
		}

		public int TemperatureSensorCount
		{
			get;
			set;
		}

		public ICStorageDiskDriveLetterInfo DriveLetter
		{
			get;
			set;
		}

		#endregion

		#region - Clone -
		public virtual object Clone()
		{
			ICStorageDiskDriveInfo info = new ICStorageDiskDriveInfo();

			info.IsSupported = this.IsSupported;
			info.Manufacturer = this.Manufacturer;
			info.BusInterface = this.BusInterface;
			info.ControllerVendor = this.ControllerVendor;
			info.TemperatureSensorCount = this.TemperatureSensorCount;
			// Deep copies through the nested Clone methods, so later edits to the clone's identify
			// data or letters do not reach this instance.
			info.IdentifyDeviceData = (ICStorageIdentifyData)this.IdentifyDeviceData.Clone();
			info.DriveLetter = (ICStorageDiskDriveLetterInfo)this.DriveLetter.Clone();

			return info;
		}
		#endregion

		#region - Equal -

		/// <summary>
		/// Scalars are checked first and the first mismatch returns false. DriveLetter takes no
		/// part, so drives that differ only in mounted letters compare equal.
		/// </summary>
		public bool Equals(ICStorageDiskDriveInfo other)
		{
			bool blResult = false;

			if (this.IsSupported != other.IsSupported)
				return blResult;

			if (this.Manufacturer != other.Manufacturer)
				return blResult;

			if (this.BusInterface != other.BusInterface)
				return blResult;

			if (this.ControllerVendor != other.ControllerVendor)
				return blResult;

			if (this.TemperatureSensorCount != other.TemperatureSensorCount)
				return blResult;

			// Identify data is compared field by field in both directions alike, so calling it on
			// other instead of this gives the same answer.
			if (other.IdentifyDeviceData.Equals(this.IdentifyDeviceData) == false)
				return blResult;

			blResult = true;

			return blResult;
		}

		#endregion
	}
}
