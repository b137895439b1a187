/*
 * Wraps one LED-bearing device exposed through the CUESDK native API and keeps a managed list of
 * LED id and packed ARGB color pairs. Construction reads the device's LED positions and takes the
 * slice chosen by the device info's LedOffset and LedCount. It then asks the SDK for those LEDs'
 * current colors through an unmanaged buffer and converts the result into Leds. Update runs the
 * reverse path: Leds become native color structs, which are copied into a fresh buffer and sent to
 * the SDK. A non-success SDK code surfaces as an InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;

using Norrano.ULightingEffects.Devices.CorsairV4.Native;

namespace Norrano.ULightingEffects.Devices.CorsairV4
{
	public class CorsairV4RGBDevice<TDeviceInfo> : ICorsairV4RGBDevice
		where TDeviceInfo : CorsairV4RGBDeviceInfo
	{

		/// <summary>
		/// Leds is passed through a ref local, so RetrieveLedColors fills the very list object
		/// stored in Leds. A null deviceInfo leaves Leds empty, which makes Update do nothing. Any
		/// failure while reading throws out of the constructor.
		/// </summary>
		protected CorsairV4RGBDevice(TDeviceInfo deviceInfo)
		{
			List<CorsairV4Led> pCurrentLedColor = null;


			this.DeviceInfo = deviceInfo;
			this.Leds = new List<CorsairV4Led>();

			if (deviceInfo != null) {
				pCurrentLedColor = this.Leds;

				this.RetrieveLedColors(deviceInfo, ref pCurrentLedColor);
			}

			return;
		}



		public TDeviceInfo DeviceInfo { get; set; }

		/// <summary>
		/// Update sends exactly the entries in this list, in order, so editing Color values here
		/// and then calling Update is how new colors reach the device.
		/// </summary>
		public List<CorsairV4Led> Leds { get; set; }



		/// <summary>
		/// Returns silently when there is nothing to send or no usable DeviceId, so the throwing
		/// guards in UpdateLedColors are not reached from here. SDK failures still throw.
		/// </summary>
		public virtual void Update()
		{
			if (this.Leds == null || this.Leds.Count == 0)
				return;

			if (this.DeviceInfo == null)
				return;

			if (string.IsNullOrEmpty(this.DeviceInfo.DeviceId) || string.IsNullOrWhiteSpace(this.DeviceInfo.DeviceId))
				return;

			this.UpdateLedColors(this.DeviceInfo.DeviceId, this.Leds);

			return;
		}

		/// <summary>
		/// Clears the caller's list first, so if a later step throws, the list is left empty rather
		/// than holding stale entries. A zero LedCount is rejected here before any native call.
		/// </summary>
		protected void RetrieveLedColors(TDeviceInfo deviceInfo, ref List<CorsairV4Led> currentLedColors)
		{
			CorsairError ret = CorsairError.CE_Success;

			List<NmCorsairLedColor> pCurrentLedColors = null;
			List<NmCorsairLedPosition> pDeviceLedPositions = null;

			string errorMessage = string.Empty;


			if (currentLedColors == null)
				throw new ArgumentNullException();


			if (currentLedColors.Count > 0)
				currentLedColors.Clear();

			if (deviceInfo == null)
				throw new ArgumentNullException();

			if (string.IsNullOrEmpty(deviceInfo.DeviceId) || string.IsNullOrWhiteSpace(deviceInfo.DeviceId))
				throw new ArgumentNullException();

			if (deviceInfo.LedCount == 0)
				throw new ArgumentNullException();


			pDeviceLedPositions = new List<NmCorsairLedPosition>();
			// Positions come first because their ids tell the SDK which LEDs to report colors for.
			ret = CUESDK.CorsairGetLedPositions(deviceInfo.DeviceId, ref pDeviceLedPositions);
			if (ret != CorsairError.CE_Success)
				throw new InvalidOperationException(string.Format("Failed to read device led positions '{0}'. (ErrorCode: {1})", deviceInfo.DeviceId, ret));


			pCurrentLedColors = new List<NmCorsairLedColor>();
			ret = this.NativeRetrieveLedColors(deviceInfo, pDeviceLedPositions, ref pCurrentLedColors);
			if (ret != CorsairError.CE_Success)
				throw new InvalidOperationException(string.Format("Failed to read device led positions '{0}'. (ErrorCode: {1})", deviceInfo.DeviceId, ret));

			this.NmToCorsairV4Led(pCurrentLedColors, ref currentLedColors);

			return;
		}

		/// <summary>
		/// Unlike Update, this throws on an empty list instead of returning. Any non-success SDK
		/// code is wrapped in an InvalidOperationException that names the device.
		/// </summary>
		protected void UpdateLedColors(string deviceId, List<CorsairV4Led> newLedColors)
		{
			CorsairError ret = CorsairError.CE_Success;


			string errorMessage = string.Empty;


			if (string.IsNullOrEmpty(deviceId) || string.IsNullOrWhiteSpace(deviceId))
				throw new ArgumentNullException();

			if (newLedColors == null || newLedColors.Count == 0)
				throw new ArgumentOutOfRangeException();


			List<NmCorsairLedColor> pNewDeviceLedColors = new List<NmCorsairLedColor>();
			this.ToNmCorsairLedColor(newLedColors, ref pNewDeviceLedColors);


			ret = this.NativeUpdateLedColors(deviceId, pNewDeviceLedColors);
			if (ret != CorsairError.CE_Success)
				throw new InvalidOperationException(string.Format("Failed to update device '{0}'. (ErrorCode: {1})", deviceId, ret));

			return;
		}



		protected CorsairLedGroup ToNmLedGroup(CorsairDeviceType targetValue)
		{
			CorsairLedGroup retValue = CorsairLedGroup.MemoryModule;

			if (targetValue == CorsairDeviceType.MemoryModule)
				retValue = CorsairLedGroup.MemoryModule;

			return retValue;
		}



		private void GenerateLedColor(TDeviceInfo deviceInfo, ref List<NmCorsairLedColor> pNewLedColors)
		{
			if (pNewLedColors == null)
				return;


			if (pNewLedColors.Count > 0)
				pNewLedColors.Clear();

			return;
		}

		/// <summary>
		/// Builds the request for NativeRetrieveLedColors: one color struct per LED in the device's
		/// slice of the position list. Each struct carries that position's id and zeroed channels
		/// for the SDK to overwrite. Any rejected input leaves the list empty, which the caller
		/// treats as invalid arguments.
		/// </summary>
		private void GenerateLedColor(TDeviceInfo deviceInfo, List<NmCorsairLedPosition> deviceLedPositions, ref List<NmCorsairLedColor> pNewLedColors)
		{

			int deviceLedPositionCount = 0;

			int startIndex = 0;
			int maxIndex = 0;


			NmCorsairLedColor pNmTargetCorsairLedColor = new NmCorsairLedColor();


			if (pNewLedColors == null)
				return;

			if (pNewLedColors.Count > 0)
				pNewLedColors.Clear();

			if (deviceInfo == null)
				return;

			if (string.IsNullOrEmpty(deviceInfo.DeviceId) || string.IsNullOrWhiteSpace(deviceInfo.DeviceId) || deviceInfo.LedCount == 0)
				return;

			if (deviceLedPositions == null || deviceLedPositions.Count == 0)
				return;


			deviceLedPositionCount = deviceLedPositions.Count;

			startIndex = deviceInfo.LedOffset;
			if (startIndex >= deviceLedPositionCount)
				return;

			// ToForLoop recomputes both bounds. If it rejects the slice it returns 0 and 0, and
			// the loop below adds nothing.
			this.ToForLoop(deviceInfo, deviceLedPositionCount, out startIndex, out maxIndex);

			for (int index = startIndex; index < maxIndex; index += 1) {
				pNmTargetCorsairLedColor = new NmCorsairLedColor(new NmCorsairLedId(deviceLedPositions[index].id), 0, 0, 0, 0);

				pNewLedColors.Add(pNmTargetCorsairLedColor);
			}

			return;
		}

		/// <summary>
		/// Turns LedOffset and LedCount into a half-open index range over the position list and
		/// returns 0 and 0 for anything out of range. For example, 10 positions with LedOffset 4
		/// and LedCount 3 give startIndex 4 and maxIndex 7, covering indexes 4, 5 and 6. LedOffset
		/// 8 with LedCount 3 is rejected, since only 2 positions remain.
		/// </summary>
		private void ToForLoop(TDeviceInfo deviceInfo, int deviceLedPositionCount, out int startIndex, out int maxIndex)
		{
			startIndex = 0;
			maxIndex = 0;


			if (deviceLedPositionCount == 0)
				return;

			// LedCount above the position count is rejected, and so is a slice whose offset plus
			// count runs past it.
			if (deviceInfo == null || deviceInfo.LedCount == 0 || deviceInfo.LedCount > deviceLedPositionCount || deviceInfo.LedOffset >= deviceLedPositionCount || deviceInfo.LedCount > deviceLedPositionCount - deviceInfo.LedOffset)
				return;

			startIndex = deviceInfo.LedOffset;

			// Both branches yield LedOffset plus LedCount; an offset of 0 just makes the sum equal
			// LedCount.
			if (startIndex == 0) {
				maxIndex = deviceInfo.LedCount;
			} else {
				maxIndex = startIndex + deviceInfo.LedCount;
			}

			return;
		}



		/// <summary>
		/// Packs each native color's alpha, red, green and blue into one ARGB int. For a=255, r=16,
		/// g=32, b=48 the stored Color is 0xFF102030.
		/// </summary>
		private void NmToCorsairV4Led(List<NmCorsairLedColor> sourceValue, ref List<CorsairV4Led> destinationValue)
		{
			if (destinationValue == null)
				return;


			if (destinationValue.Count > 0)
				destinationValue.Clear();


			if (sourceValue == null || sourceValue.Count == 0)
				return;


			foreach (NmCorsairLedColor p in sourceValue) {
				NmCorsairLedColor item = p;
				CorsairV4Led new_item = new CorsairV4Led();


				new_item.Id = item.ledId.Id;

				Color c = Color.FromArgb(item.a, item.r, item.g, item.b);
				new_item.Color = c.ToArgb();


				destinationValue.Add(new_item);
			}


			return;
		}

		/// <summary>
		/// Reverse of NmToCorsairV4Led: Color.FromArgb(int) splits each packed value back into its
		/// four channels, so 0xFF102030 becomes a=255, r=16, g=32, b=48, paired with the same LED
		/// id.
		/// </summary>
		private void ToNmCorsairLedColor(List<CorsairV4Led> sourceValue, ref List<NmCorsairLedColor> destinationValue)
		{
			int sourceValueCount = 0;


			if (destinationValue == null)
				return;


			if (destinationValue.Count > 0)
				destinationValue.Clear();


			if (sourceValue == null || sourceValue.Count == 0)
				return;


			sourceValueCount = sourceValue.Count;

			for (int index = 0; index < sourceValueCount; index += 1) {
				NmCorsairLedColor cl_item;


				Color c = Color.FromArgb(sourceValue[index].Color);
				cl_item = new NmCorsairLedColor(new NmCorsairLedId(sourceValue[index].Id), c);


				destinationValue.Add(cl_item);
			}


			return;
		}



		/// <summary>
		/// Writes the structs back to back at a stride of Marshal.SizeOf(NmCorsairLedColor), so the
		/// caller must supply a buffer of at least count times that size. fDeleteOld is false
		/// because the buffer comes fresh from AllocHGlobal and holds nothing to release.
		/// </summary>
		private void ListToIntPtr(List<NmCorsairLedColor> sourceValue, IntPtr destincationValue)
		{
			int sourceValueCount = 0;

			int nmStructSize = 0;
			long nextDataIntP = 0;


			if (sourceValue == null || sourceValue.Count == 0)
				return;
			if (destincationValue == IntPtr.Zero)
				return;


			sourceValueCount = sourceValue.Count;
			nmStructSize = Marshal.SizeOf(typeof(NmCorsairLedColor));
			nextDataIntP = destincationValue.ToInt64();

			for (int index = 0; index < sourceValueCount; index += 1) {
				var pAfterIntP = new IntPtr(nextDataIntP);

				Marshal.StructureToPtr(sourceValue[index], pAfterIntP, false);

				nextDataIntP = nextDataIntP + nmStructSize;
			}

			return;
		}

		/// <summary>
		/// Reads sourceValueCount structs from consecutive slots at the same stride ListToIntPtr
		/// uses to write them, so both sides must agree on the element type.
		/// </summary>
		private void IntPtrToList(IntPtr sourceValue, int sourceValueCount, ref List<NmCorsairLedColor> destincationValue)
		{
			int valueCount = 0;

			long nextDataIntP = 0;


			if (destincationValue == null)
				return;
			if (destincationValue.Count > 0)
				destincationValue.Clear();


			if (sourceValue == IntPtr.Zero)
				return;
			if (sourceValueCount == 0)
				return;


			valueCount = sourceValueCount;

			nextDataIntP = sourceValue.ToInt64();

			var structure = Marshal.PtrToStructure(sourceValue, typeof(NmCorsairLedColor));

			for (int index = 0; index < valueCount; index += 1) {
				var pAfterIntP = new IntPtr(nextDataIntP);

				nextDataIntP += Marshal.SizeOf<NmCorsairLedColor>();


				var nm_item = new NmCorsairLedColor();

				nm_item = (NmCorsairLedColor)(Marshal.PtrToStructure(pAfterIntP, nm_item.GetType()));


				destincationValue.Add(nm_item);
			}

			return;
		}



		/// <summary>
		/// The buffer is pre-filled with the requested LED ids so the SDK knows which colors to
		/// return, and it is then read back in place. Its size is LedCount structs, which matches
		/// the list GenerateLedColor built: that list holds maxIndex minus startIndex entries,
		/// which equals LedCount. If the SDK call fails, currentLedColors stays empty and the error
		/// code goes back to RetrieveLedColors.
		/// </summary>
		private CorsairError NativeRetrieveLedColors(TDeviceInfo deviceInfo, List<NmCorsairLedPosition> deviceLedPositions,  ref List<NmCorsairLedColor> currentLedColors)
		{
			CorsairError ret = CorsairError.CE_Success;

			string deviceId = string.Empty;

			int deviceLedCount = 0;

			int nmStructSize = 0;
			int allocSize = 0;
			IntPtr deviceLedColorIntPtr = IntPtr.Zero;


			List<NmCorsairLedColor> pNewLedColors = null;


			string errorMessage = string.Empty;


			if (currentLedColors == null)
				throw new ArgumentNullException();


			if (currentLedColors.Count > 0)
				currentLedColors.Clear();


			if (deviceInfo == null) {
				ret = CorsairError.CE_InvalidArguments;
				return ret;
			}
			if (string.IsNullOrEmpty(deviceInfo.DeviceId) || string.IsNullOrWhiteSpace(deviceInfo.DeviceId) || deviceInfo.LedCount == 0) {
				ret = CorsairError.CE_InvalidArguments;
				return ret;
				}


			if (deviceLedPositions == null || deviceLedPositions.Count == 0) {
				ret = CorsairError.CE_InvalidArguments;
				return ret;
			}


			pNewLedColors = new List<NmCorsairLedColor>();
			this.GenerateLedColor(deviceInfo, deviceLedPositions, ref pNewLedColors);
			if (pNewLedColors.Count == 0) {
				ret = CorsairError.CE_InvalidArguments;
				return ret;
			}


			deviceId = deviceInfo.DeviceId;
			deviceLedCount = deviceInfo.LedCount;

			nmStructSize = Marshal.SizeOf(typeof(NmCorsairLedColor));
			allocSize = nmStructSize * deviceLedCount;

			try {
				deviceLedColorIntPtr = Marshal.AllocHGlobal(allocSize);

				this.ListToIntPtr(pNewLedColors, deviceLedColorIntPtr);

				ret = CUESDK.CorsairGetLedColors(deviceId, deviceLedCount, deviceLedColorIntPtr);
				if (ret == CorsairError.CE_Success) {
					this.IntPtrToList(deviceLedColorIntPtr, deviceLedCount, ref currentLedColors);
				}
			} catch {
				throw;
			} finally {
				// The unmanaged buffer is released whether the SDK call succeeds, fails or throws.
				if (deviceLedColorIntPtr != IntPtr.Zero) {
					Marshal.FreeHGlobal(deviceLedColorIntPtr);
					deviceLedColorIntPtr = IntPtr.Zero;
				}
			}


			return ret;
		}

		private CorsairError NativeUpdateLedColors(string deviceId, List<NmCorsairLedColor> newLedColors)
		{
			CorsairError ret = CorsairError.CE_Success;

			int ledCount = 0;
			int nmStructSize = 0;
			int allocSize = 0;
			IntPtr ledColorsIntPtr = IntPtr.Zero;


			string errorMessage = string.Empty;


			if (string.IsNullOrEmpty(deviceId) || string.IsNullOrWhiteSpace(deviceId)) {
				ret = CorsairError.CE_InvalidArguments;
				return ret;
			}
			if (newLedColors == null || newLedColors.Count == 0) {
				ret = CorsairError.CE_InvalidArguments;
				return ret;
			}


			ledCount = newLedColors.Count;

			// The element size comes from the first entry. The count comes from the list itself,
			// not from the device info.
			nmStructSize = Marshal.SizeOf(newLedColors[0]);
			allocSize = nmStructSize * ledCount;

			errorMessage = string.Format("CorsairSetLedColors, {0}(buffer size) = {1}(structure size) x {2}(amount)", nmStructSize, allocSize, ledCount);


			try {
				ledColorsIntPtr = Marshal.AllocHGlobal(allocSize);

				this.ListToIntPtr(newLedColors, ledColorsIntPtr);

				// The SDK result is returned as is; UpdateLedColors decides whether it is an
				// error.
				ret = CUESDK.CorsairSetLedColors(deviceId, ledCount, ledColorsIntPtr);
			} catch {
				throw;
			} finally {
				if (ledColorsIntPtr != IntPtr.Zero) {
					Marshal.FreeHGlobal(ledColorsIntPtr);
					ledColorsIntPtr = IntPtr.Zero;
				}
			}


			return ret;
		}


	}
}
