using System;
using System.Collections.Generic;
using System.Linq;

namespace Norrano.IC.Data.Overclock
{
	/// <summary>
	/// Defines a class which contains tuning configurations data and it is the Updated version.
	/// </summary>
    [Serializable]
    public class ICTuningConfigData : ICSaveTunningConfigData, IEquatable<ICTuningConfigData>
    {
		/// <summary>
		/// Title, Hint, Unit and SpecialString stay null. ApplicationId4Relative starts at -1, and
		/// every flag except IsEditable starts false.
		/// </summary>
		public ICTuningConfigData()
		{
            // The base constructor has already set ApplicationId, Type, CurrentValue and
            // IsEditable to these same values.
            this.ApplicationId = 0;
            this.ApplicationId4Relative = -1;
            this.Type = ICTuningConfigDataType.None;
            this.ValueRanges = new List<ICTuningValueRange>();
            this.CurrentValue = 0;
            this.DefaultValue = 0;
            this.ActiveValue = 0;
            this.IsEditable = true;
            this.IsUsingFormula = false;
            this.IsSpecialIndexBase33MHZ = false;
            this.IsDVIDBaseValueExists = false;
            this.IsAutoOption = false;
            this.IsSignSymbol = false;
		}

        /// <summary>
		/// Gets or sets the display title.
		/// </summary>
		/// <value>A <see cref="string"/> object which is null by default.</value>
        public string Title { get; set; }

        /// <summary>
		/// Gets or sets the hint.
		/// </summary>
		/// <value>A <see cref="string"/> object which is null by default.</value>
        public string Hint { get; set; }

        /// <summary>
        /// Gets or sets the application identification of category relative overclock configuration.
        /// This property is used to indicate this card is belonged to the this category.
        /// E.g. CPU base clock and base voltage.
        /// </summary>
        /// <value>An application identification in range from 0 to positive infinity with exception of -1 or a member of the <see cref="ICTuningConfigDataApplicationIds"/>. </value>
        /// <remarks>
        /// In current design we follow the new interface which is two individual control for base and offset.
        /// E.g. 1. CPU Base Clock and it's offset is the same key_id & seperated with positive and negative.
        ///      2. DRAM BCLK Frequency and it's offset is the same key_id & seperated with positive and negative.
        /// In this case 1 + 1 = 2 control in UI and they are belonged to the same overclock category which is "CPU".
        /// But integrate this two configuraion is not generic way, so we offer this property for this specific case.
		/// </remarks>
		public int ApplicationId4Relative { get; set; }

        /// <summary>
        /// Gets or sets the list of value ranges.
        /// </summary>
        /// <value>A <see cref="List{T}"/> object which is default to an empty list.</value>
        /// <remarks>
        /// This property is used to hold the MIN MAX INCREMENT value which compute by specific algorithm.
        /// And holds the previous configuration value loaded from control library query function.
        /// </remarks>
        public List<ICTuningValueRange> ValueRanges { get; set; }

        /// <summary>
        /// Gets or sets the default configuration value.
        /// This property indicate the default value of this individual configuration.
        /// FYI, all of the type is unsigned integer.
        /// </summary>
        /// <value>An unsigned integer in range from zero to positive infinity.</value>
        public uint DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the active configuration value.
        /// </summary>
        /// <value>An unsigned integer in range from zero to positive infinity.</value>
        public uint ActiveValue { get; set; }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>A <see cref="string"/> object which is null by default.</value>
        /// <remarks>
        /// <para>Commonly configurations are "Ratio" and "Percentage"</para>
        /// <para>You could add other units as you want if you need.</para>
        /// </remarks>
        public string Unit { get; set; }

        /// <summary>
        /// Gets or sets the special string for this configuration value in difference tab page.
        /// </summary>
        /// <value>A <see cref="string"/> object which is null by default.</value>
        public string SpecialString { get; set; }

        public bool IsUsingFormula { get; set; }

        public bool IsSpecialIndexBase33MHZ { get; set; }

        public bool IsDVIDBaseValueExists { get; set; }

        public bool IsAutoOption { get; set; }

        public bool IsSignSymbol { get; set; }

        /// <summary>
        /// Every property is listed by hand. A new property must be added here and in Equals, or it
        /// is dropped on copy and ignored in comparison.
        /// </summary>
        public override object Clone()
        {
            return new ICTuningConfigData
            {
                Title = this.Title,
                Hint = this.Hint,

                ApplicationId = this.ApplicationId,
                ApplicationId4Relative = this.ApplicationId4Relative,
                Type = this.Type,

                ValueRanges = this.ValueRanges == null ? null : this.ValueRanges.Select(r => r == null ? null : (ICTuningValueRange)r.Clone()).ToList(),

                CurrentValue = this.CurrentValue,

                DefaultValue = this.DefaultValue,

                ActiveValue = this.ActiveValue,

                Unit = this.Unit,
                SpecialString = this.SpecialString,

                IsEditable = this.IsEditable,
                IsUsingFormula = this.IsUsingFormula,
                IsSpecialIndexBase33MHZ = this.IsSpecialIndexBase33MHZ,
                IsDVIDBaseValueExists = this.IsDVIDBaseValueExists,
                IsAutoOption = this.IsAutoOption,
                IsSignSymbol = this.IsSignSymbol
            };
        }

        /// <summary>
        /// String members compare ignoring case with the invariant culture, so "Ratio" equals
        /// "RATIO". Numbers and flags must match exactly. The first mismatch returns false.
        /// </summary>
        public bool Equals(ICTuningConfigData other)
        {
            bool isEqual = false;

            // string.Compare treats two nulls as equal, and null as unequal to any string,
            // including an empty one.
            if (string.Compare(this.Title, other.Title, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                return isEqual;

            if (string.Compare(this.Hint, other.Hint, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                return isEqual;

            if (this.ApplicationId != other.ApplicationId)
                return isEqual;

            if (this.ApplicationId4Relative != other.ApplicationId4Relative)
                return isEqual;

            if (this.Type != other.Type)
                return isEqual;

            if (this.ValueRanges != other.ValueRanges && (this.ValueRanges == null || other.ValueRanges == null || !this.ValueRanges.SequenceEqual(other.ValueRanges)))
                return isEqual;

            if (this.CurrentValue != other.CurrentValue)
                return isEqual;

            if (this.DefaultValue != other.DefaultValue)
                return isEqual;

            if (this.ActiveValue != other.ActiveValue)
                return isEqual;

            if (string.Compare(this.Unit, other.Unit, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                return isEqual;

            if (string.Compare(this.SpecialString, other.SpecialString, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                return isEqual;

            if (this.IsEditable != other.IsEditable)
                return isEqual;

            if (this.IsUsingFormula != other.IsUsingFormula)
                return isEqual;

            if (this.IsSpecialIndexBase33MHZ != other.IsSpecialIndexBase33MHZ)
                return isEqual;

            if (this.IsDVIDBaseValueExists != other.IsDVIDBaseValueExists)
                return isEqual;

            if (this.IsAutoOption != other.IsAutoOption)
                return isEqual;

            if (this.IsSignSymbol != other.IsSignSymbol)
                return isEqual;

            isEqual = true;
            return isEqual;
        }

    }

	/// <summary>
	/// Defines a class which contains overclock value range.
	/// </summary>
    [Serializable]
    public class ICTuningValueRange : IEquatable<ICTuningValueRange>
    {
		/// <summary>
		/// Gets or sets the precision of value.
		/// The precision integral part + decimal point (precision)
		/// </summary>
		/// <value> The precision of value which is zero default.</value>
		public uint Precision { get; set; }

		/// <summary>
		/// Gets or sets the default (lowest) value which could be set.
		/// </summary>
		/// <value>The lowest value supported by overclock. The value must be greater than or equal 0 default.</value>
		public uint BaseValue { get; set; }

		/// <summary>
		/// Gets or sets the value that is added to the current value when a wheel change.
		/// </summary>
		/// <value>The foregoing value + current value. The value is zero default.</value>
        public uint Increment { get; set; }

		/// <summary>
		/// Gets or sets the maximum value which could be set.
		/// </summary>
		/// <value>The highest value supported by overclock. The value is zero default.</value>
		public uint MaximumValue { get; set; }

        /// <summary>
        /// All four members are uint values, so the copy shares nothing with the original.
        /// </summary>
        public object Clone()
        {
            return new ICTuningValueRange
            {
                Precision = this.Precision,
                BaseValue = this.BaseValue,
                Increment = this.Increment,
                MaximumValue = this.MaximumValue
            };
        }

        /// <summary>
        /// All four values must match exactly. The first mismatch returns false.
        /// </summary>
        public bool Equals(ICTuningValueRange other)
        {
            bool isEqual = false;

            if (this.Precision != other.Precision)
                return isEqual;

            if (this.BaseValue != other.BaseValue)
                return isEqual;

            if (this.Increment != other.Increment)
                return isEqual;

            if (this.MaximumValue != other.MaximumValue)
                return isEqual;

            isEqual = true;
            return isEqual;
        }
    }
}
