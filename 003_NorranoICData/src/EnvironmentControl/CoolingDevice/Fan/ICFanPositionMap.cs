namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
	using System;

	/// <summary>
	/// IC FAN position map.
	/// </summary>
	[Serializable]
	public class ICFanPositionMap : IEquatable<ICFanPositionMap>
	{
		#region FUNCTION - Core

		/// <summary>
		/// Deep copy.
		/// </summary>
		public virtual object Clone()
		{
			// The class holds no state, so a fresh instance is a full copy.
			return new ICFanPositionMap();
		}

		/// <summary>
		/// Compare.
		/// </summary>
		/// <param name="other">IC FAN position map.</param>
		public bool Equals(ICFanPositionMap other)
		{
			// With no state to compare, any two maps count as equal.
			return true;
		}

		#endregion
	}
}
