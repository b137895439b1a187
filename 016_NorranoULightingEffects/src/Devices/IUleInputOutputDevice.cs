using System;
using System.Collections.Generic;

namespace Norrano.ULightingEffects.Devices
{
 /// <summary>
 /// Defines the <see cref="IUleInputOutputDevice" /> interface for an input/output device.
 /// </summary>
 public interface IUleInputOutputDevice
 {
  /// <summary>
  /// Gets or sets the Vendor type of this device.
  /// </summary>
  UleMemDeviceVendor Vendor { get; set; }

  /// <summary>
  /// Gets or sets the Type of this device.
  /// </summary>
  UleDeviceTypes Type { get; set; }

  /// <summary>
  /// The EnableRealTimeProcedure method to enable or disable real-time processing on this device.
  /// </summary>
  /// <param name="bEnable">Enable or disable this procedure.</param>
  /// <returns></returns>
  uint EnableRealTimeProcedure(bool bEnable);

  /// <summary>
  /// The SetupColor method directly sets the current visible color array to this device.
  /// </summary>
  /// <param name="newKeyboardColorArray">The current visible color array stores as a two-dimensional array in a list of a list of unsigned integers.</param>
  /// <returns></returns>
  uint SetupColor(List<List<UInt32>> newKeyboardColorArray);
 }
}
