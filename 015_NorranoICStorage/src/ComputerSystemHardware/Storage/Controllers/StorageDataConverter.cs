using System;
using System.Collections.Generic;
using Norrano.IC.Data.Storage;

namespace Norrano.ComputerSystemHardware.Storage.Controllers
{
    /// <summary>
    /// Turns a drive's controller data into the texts the report shows.
    /// </summary>
    public static class StorageDataConverter
    {
        /// <summary>
        /// Clears the list, then adds the name of every feature flag set in FeatureFlag, in the
        /// enum's order (e.g. "Summary", "Smart", "SecureErase").
        /// </summary>
        public static void ParseEnableFeature(ICStorageIdentifyData identifyData, ref List<string> features)
        {
            if (features == null)
            {
                return;
            }

            features.Clear();

            foreach (ICStorageControllerFeatureTypes feature in Enum.GetValues(typeof(ICStorageControllerFeatureTypes)))
            {
                if (feature != ICStorageControllerFeatureTypes.None && identifyData.FeatureFlag.HasFlag(feature))
                {
                    features.Add(feature.ToString());
                }
            }
        }
    }
}
