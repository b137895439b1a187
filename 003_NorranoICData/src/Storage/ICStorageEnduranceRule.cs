/*
 * Maps a remaining-endurance figure to a health level. Exactly zero is Bad, any value up to the
 * threshold (10 by default) is Caution, and anything above it is Good; for example 10 gives
 * Caution and 10.5 gives Good.
 */
using System;


namespace Norrano.IC.Data.Storage
{
	[Serializable()]
	public static class ICStorageEnduranceRule
	{
		#region - Method -

		public static ICStorageHealthLevels ToLevel(float newEndurance)
		{
			return ToLevel(newEndurance, 10.0f);
		}

		public static ICStorageHealthLevels ToLevel(float newEndurance, float referenceThresholdValue)
		{
			ICStorageHealthLevels enResult = ICStorageHealthLevels.Good;

			if (newEndurance == 0f)
			{
				enResult = ICStorageHealthLevels.Bad;
			}
			else if (newEndurance <= referenceThresholdValue)
			{
				enResult = ICStorageHealthLevels.Caution;
			}

			return enResult;
		}
		#endregion
	}
}
