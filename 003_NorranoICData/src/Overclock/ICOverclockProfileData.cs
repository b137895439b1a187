/*
 * Holds one overclock profile entry: an application id, a tuning data type, a current unsigned
 * value and an editable flag, with a copy method and field-by-field equality.
 */
using System;

namespace Norrano.IC.Data.Overclock
{
    [Serializable]
    public class ICOverclockProfileData : IEquatable<ICOverclockProfileData>
    {
        public ICOverclockProfileData()
        {
            this.ApplicationId = 0;
            this.Type = ICTuningConfigDataType.None;
            this.CurrentValue = 0;
            // New entries are editable by default, with id 0 and type None.
            this.IsEditable = true;
        }

        public int ApplicationId { get; set; }
        public ICTuningConfigDataType Type { get; set; }
        public uint CurrentValue { get; set; }
        public bool IsEditable { get; set; }

        public object Clone()
        {
            
            return new ICOverclockProfileData
            {
                ApplicationId = this.ApplicationId,
                Type = this.Type,
                CurrentValue = this.CurrentValue,
                IsEditable = this.IsEditable
            };
        }

        /// <summary>
        /// Compares the four fields in turn and returns false at the first difference, so two newly
        /// constructed instances are equal.
        /// </summary>
        public bool Equals(ICOverclockProfileData other)
        {
            bool isEqual = false;

            if (this.ApplicationId != other.ApplicationId)
                return isEqual;

            if (this.Type != other.Type)
                return isEqual;

            if (this.CurrentValue != other.CurrentValue)
                return isEqual;

            if (this.IsEditable != other.IsEditable)
                return isEqual;

            isEqual = true;

            return isEqual;
        }
    }
}
