/*
 * Holds one saved tuning value, identified by application id, with helpers to copy it, compare it
 * and find it in a list. ICTuningConfigData derives from it and overrides Clone, so cloning
 * through this type returns a copy of the actual runtime type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norrano.IC.Data.Overclock
{
    [Serializable]
    public class ICSaveTunningConfigData : IEquatable<ICSaveTunningConfigData>
    {
        public ICSaveTunningConfigData()
        {
            this.ApplicationId = 0;
            this.Type = ICTuningConfigDataType.None;
            this.CurrentValue = 0;
            this.IsEditable = true;
        }

        /// <summary>
        /// Find the object from target list by Application Id
        /// </summary>
        public static int IndexOfApplicationId(List<ICSaveTunningConfigData> targetDatas, int targetApplicationId)
        {
            // A linear search returns the index of the first item with the id, or -1 if none
            // matches. For ids [5, 7, 5], searching for 5 gives 0 and searching for 9 gives -1.
            int retGotIndex = -1;
            int count = 0;

            if (targetDatas.Count == 0) { return retGotIndex; }

            count = targetDatas.Count;
            for (int loop = 0; loop < count; loop++)
            {
                if (targetDatas[loop].ApplicationId == targetApplicationId)
                {
                    retGotIndex = loop;
                    break;
                }
            }

            return retGotIndex;
        }

        public int ApplicationId { get; set; }
        public ICTuningConfigDataType Type { get; set; }
		public uint CurrentValue { get; set; }
        public bool IsEditable { get; set; }
  
        public virtual object Clone()
        {
            return new ICSaveTunningConfigData
            {
                ApplicationId = this.ApplicationId,
                Type = this.Type,
                CurrentValue = this.CurrentValue,
                IsEditable = this.IsEditable
            };
        }

        /// <summary>
        /// This overload compares only the four fields declared here, so when derived
        /// ICTuningConfigData items are compared through this type, their extra fields are ignored.
        /// </summary>
        public bool Equals(ICSaveTunningConfigData other)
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
