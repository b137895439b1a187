namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
	using System;

	/// <summary>
	/// IC FAN arguments.
	/// </summary>
	[Serializable]
	public class ICFanArgs : IEquatable<ICFanArgs>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ICFanArgs" /> class.
		/// </summary>
		public ICFanArgs()
		{
			// An Index of -1 and Unknown mark a fan and function not yet chosen; the data point
			// set starts null.
			this.Index = -1;
			this.FunctionSelection = ICFanTargetTypes.Unknown;
			this.DataPointSet = null;
		}

		/// <summary>
		/// Gets or sets the fan index.
		/// </summary>
		public int Index { get; set; }

		/// <summary>
		/// Gets or sets the FAN function selection.
		/// </summary>
		public ICFanTargetTypes FunctionSelection { get; set; }

		/// <summary>
		/// Gets or sets the data point set.
		/// </summary>
		public ICSmartFanDataPointSet DataPointSet { get; set; }

		/// <summary>
		/// Deep copy.
		/// </summary>
		public virtual object Clone()
		{
			ICFanArgs icFanArgs = new ICFanArgs() { Index = this.Index, FunctionSelection = this.FunctionSelection };
			// A null set stays null in the copy; otherwise the header fields are copied and each
			// point is cloned.
			if (this.DataPointSet != null)
			{
				icFanArgs.DataPointSet = new ICSmartFanDataPointSet();
				icFanArgs.DataPointSet.Mode = this.DataPointSet.Mode;
				icFanArgs.DataPointSet.DeltaTemperature = this.DataPointSet.DeltaTemperature;
				icFanArgs.DataPointSet.FanSpeed = this.DataPointSet.FanSpeed;
				foreach (ICSmartFanDataPoint pointSetEntry in this.DataPointSet.DataPoints)
				{
					icFanArgs.DataPointSet.DataPoints.Add((ICSmartFanDataPoint)pointSetEntry.Clone());
				}
			}

			return icFanArgs;
		}

		/// <summary>
		/// Compare.
		/// </summary>
		/// <param name="other">IC FAN arguments.</param>
		public bool Equals(ICFanArgs other)
		{
			// Only Index and FunctionSelection take part in equality; DataPointSet is not
			// compared.
			bool result = false;
			if (this.Index != other.Index)
			{
				return result;
			}
			else if (this.FunctionSelection != other.FunctionSelection)
			{
				return result;
			}

			result = true;
			return result;
		}
	}
}
