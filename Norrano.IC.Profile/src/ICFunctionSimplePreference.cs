using System.Collections.Generic;

namespace Norrano.IC.Profile
{
    /// <summary>
    /// ICFunctionPreference for applications whose profile is a single T: each group's file holds
    /// a one-element list.
    /// </summary>
    public class ICFunctionSimplePreference<T> : ICFunctionPreference<T>
    {
        public ICFunctionSimplePreference(ICAPPTypes appType)
            : base(appType)
        {
        }

        /// <summary>
        /// The group's setting, or default(T) with false when it cannot be read.
        /// </summary>
        public bool ReadProfile(ICFileInfoIndex fileInfo, out T config)
        {
            List<T> configs = new List<T>();
            config = default(T);
            if (!ReadProfile(fileInfo, ref configs) || configs.Count == 0)
            {
                return false;
            }
            config = configs[0];
            return true;
        }

        public bool Add(ICFileInfoIndex fileInfo, T config)
        {
            if (config == null)
            {
                return false;
            }
            return Add(fileInfo, new List<T> { config });
        }
    }
}
