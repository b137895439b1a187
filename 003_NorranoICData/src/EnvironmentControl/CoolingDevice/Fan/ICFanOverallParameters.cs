namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// IC FAN overall information.
	/// </summary>
	[Serializable]
	public class ICFanOverallParameters : IEquatable<ICFanOverallParameters>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ICFanOverallParameters" /> class.
		/// </summary>
		public ICFanOverallParameters()
		{
			// The level defaults to UserCustom, and the list starts empty so callers can add
			// details without a null check.
			this.Level = ICFanLevels.UserCustom;
			this.Details = new List<ICSmartFanDetail>();
		}

		/// <summary>
		/// Gets or sets the overall FAN level.
		/// </summary>
		public ICFanLevels Level { get; set; }

		/// <summary>
		/// Gets or sets each FAN detail settings.
		/// </summary>
		public List<ICSmartFanDetail> Details { get; set; }

		/// <summary>
		/// Deep copy.
		/// </summary>
		public virtual object Clone()
		{
			ICFanOverallParameters result = new ICFanOverallParameters() { Level = this.Level };
			// This guard covers Details being set to null after construction; the clone then gets
			// an empty list.
			if (this.Details != null)
			{
				foreach (ICSmartFanDetail detail in this.Details)
				{
					result.Details.Add((ICSmartFanDetail)detail.Clone());
				}
			}

			return result;
		}

		/// <summary>
		/// Compare.
		/// </summary>
		/// <param name="other">IC FAN overall parameters.</param>
		public bool Equals(ICFanOverallParameters other)
		{
			bool result = false;
			int count = 0;
			if (other == null)
			{
				return result;
			}

			// If both references point to the same instance, they are equal without walking the
			// list.
			if (object.ReferenceEquals(this, other) == true)
			{
				result = true;
				return result;
			}

			// A subclass instance never equals a base instance, even with the same details.
			if (this.GetType() != other.GetType())
			{
				return result;
			}

			if (this.Details.Count != other.Details.Count)
			{
				return result;
			}

			// Level is not compared; the details are compared pairwise, in order.
			result = true;
			count = this.Details.Count;
			for (int i = 0; i < count; ++i)
			{
				result = this.Details[i].Equals(other.Details[i]);
				if (!result)
				{
					break;
				}
			}

			return result;
		}
	}
}
