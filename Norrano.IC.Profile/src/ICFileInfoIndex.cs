using System;
using System.Collections.Generic;

namespace Norrano.IC.Profile
{
    /// <summary>
    /// One entry of an application's profile index: the profile's key (its file is
    /// Profile-&lt;KeyIndex&gt;.xml), its name as the user sees it, when it was made and whether it
    /// is the selected one.
    /// </summary>
    [Serializable]
    public class ICFileInfoIndex : ICloneable
    {
        public int KeyIndex { get; set; }

        public ICAPPTypes APPIndex { get; set; }

        public string Description { get; set; }

        public DateTime CreatedTime { get; set; }

        public bool IsSelected { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Position of the first entry marked selected, -1 when none is.
        /// </summary>
        public static int IndexOfSelection(IList<ICFileInfoIndex> items)
        {
            if (items == null)
            {
                return -1;
            }
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] != null && items[i].IsSelected)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Position of the entry with the same application and key as target, -1 when none has.
        /// </summary>
        public static int IndexOfPrimaryKey(IList<ICFileInfoIndex> items, ICFileInfoIndex target)
        {
            if (items == null || target == null)
            {
                return -1;
            }
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] != null && items[i].APPIndex == target.APPIndex && items[i].KeyIndex == target.KeyIndex)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
