/*
 * Describes one device and the slice of the SDK's LED positions it owns, given by LedOffset and
 * LedCount, and supports value comparison and copying. The internal constructors build it from a
 * native device record. The public constructor leaves every property except Manufacturer at its
 * default.
 */
using System;
using System.Globalization;

using Norrano.ULightingEffects.Devices.CorsairV4.Native;

namespace Norrano.ULightingEffects.Devices.CorsairV4
{
	public class CorsairV4RGBDeviceInfo : IEquatable<CorsairV4RGBDeviceInfo>, ICloneable
	{

		public CorsairV4RGBDeviceInfo()
		{
			this.Manufacturer = "Corsair";

			return;
		}

		internal CorsairV4RGBDeviceInfo(NmCorsairDeviceInfo nativeInfo, int ledCount, int ledOffset)
		{
			this.Manufacturer = "Corsair";

			this.DeviceType = nativeInfo.type;
			this.Model = nativeInfo.model;
			// A null native id becomes an empty string, which the device class's DeviceId checks
			// treat as unusable.
			this.DeviceId = (nativeInfo.id == null) ? string.Empty : nativeInfo.id;
			this.LedCount = ledCount;
			this.LedOffset = ledOffset;

			return;
		}

		/// <summary>
		/// Works like the other native constructor, except that Model comes from modelName instead
		/// of the native record.
		/// </summary>
		internal CorsairV4RGBDeviceInfo(NmCorsairDeviceInfo nativeInfo, int ledCount, int ledOffset, string modelName)
		{
			this.Manufacturer = "Corsair";

			this.DeviceType = nativeInfo.type;
			this.Model = modelName;
			this.DeviceId = (nativeInfo.id == null) ? string.Empty : nativeInfo.id;
			this.LedCount = ledCount;
			this.LedOffset = ledOffset;

			return;
		}



		public CorsairDeviceType DeviceType { get; set; }

		public string Manufacturer { get; set; }

		public string Model { get; set; }

		public string DeviceId { get; set; }

		public int LedCount { get; set; }

		public int LedOffset { get; set; }



		/// <summary>
		/// Device type, LED count and offset must match exactly. Manufacturer, Model and DeviceId
		/// match ignoring case under the invariant culture, so "ABC" equals "abc".
		/// </summary>
		public bool Equals(CorsairV4RGBDeviceInfo other) {
			bool retValue = false;

			if (this.DeviceType != other.DeviceType)
				return retValue;

			if (string.Compare(this.Manufacturer, other.Manufacturer, true, CultureInfo.InvariantCulture) != 0)
				return retValue;

			if (string.Compare(this.Model, other.Model, true, CultureInfo.InvariantCulture) != 0)
				return retValue;

			if (string.Compare(this.DeviceId, other.DeviceId, true, CultureInfo.InvariantCulture) != 0)
				return retValue;

			if (this.LedCount != other.LedCount)
				return retValue;

			if (this.LedOffset != other.LedOffset)
				return retValue;


			retValue = true;
			return retValue;
		}

		/// <summary>
		/// Copies every property into a new instance. The strings are shared, and since strings are
		/// immutable, later edits to either copy do not affect the other.
		/// </summary>
		public virtual object Clone()
		{
			var myClone = new CorsairV4RGBDeviceInfo();


			myClone.DeviceType = this.DeviceType;
			myClone.Manufacturer = this.Manufacturer;
			myClone.Model = this.Model;
			myClone.DeviceId = this.DeviceId;
			myClone.LedCount = this.LedCount;
			myClone.LedOffset = this.LedOffset;

			return myClone;
		}


	}
}
