/*
 * Static lookups that return the position of a matching entry in a list, or -1 when nothing
 * matches. The list overloads match on ApplicationId and return the first hit. The string
 * overloads find a numeric value among display strings: when the entries carry a space-separated
 * unit they compare the leading token, otherwise they accept an entry that starts with the value's
 * text. The relative-key methods collect every entry whose ApplicationId4Relative equals a given
 * id, either as indexes or as those entries' ApplicationIds, and the second method builds on the
 * first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Norrano.IC.Data.Overclock
{
    public static class ICFindData
    {
        #region Const & Local variable 
        const string    STR_OPTION_AUTO = "Auto";
        const int       VAL_DATANOTFOUND = -1;
        #endregion

        #region Public API
        /// <summary>
        /// Counts past each non-matching entry and stops at the first match. For example, ids [5,
        /// 9, 9] searched for 9 give 1. An empty list or no match gives -1. The list must not be
        /// null, because Count is read first.
        /// </summary>
        public static Int32 IndexOf(Int32 applicationId, ref List<ICTuningConfigData> pTuningConfigDatas)
        {
            Int32 returnIndex = 0;
            Boolean bDataFound = false;

            if (pTuningConfigDatas.Count == 0)
            {
                returnIndex = VAL_DATANOTFOUND;
                return returnIndex;
            }
            else
            {
                foreach (ICTuningConfigData configData in pTuningConfigDatas)
                {
                    if (configData.ApplicationId != applicationId)
                    {
                        returnIndex++;
                        continue;
                    }
                    bDataFound = true;
                    break;
                }
            }
            if (!bDataFound) {returnIndex = VAL_DATANOTFOUND;}
            return returnIndex;
        }
        /// <summary>
        /// Same first-match scan over save records, with -1 for an empty list or no match.
        /// </summary>
        public static Int32 IndexOf(Int32 applicationId, ref List<ICSaveTunningConfigData> pSaveTunningConfigDatas) {
            Int32 returnIndex = 0;
            Boolean bDataFound = false;

            if (pSaveTunningConfigDatas.Count == 0) {
                returnIndex = VAL_DATANOTFOUND;
                return returnIndex;
            } else {
                foreach (ICSaveTunningConfigData configData in pSaveTunningConfigDatas) {
                    if (configData.ApplicationId != applicationId) {
                        returnIndex++;
                        continue;
                    }
                    bDataFound = true;
                    break;
                }
            }
            if (!bDataFound) { returnIndex = VAL_DATANOTFOUND; }
            return returnIndex;
        }
        /// <summary>
        /// Same first-match scan over overclock profiles, with -1 for an empty list or no match.
        /// </summary>
        public static Int32 IndexOf(Int32 applicationId, ref List<ICOverclockProfileData> pOverclockProfileDatas) {
            Int32 returnIndex = 0;
            Boolean bDataFound = false;

            if (pOverclockProfileDatas.Count == 0) {
                returnIndex = VAL_DATANOTFOUND;
                return returnIndex;
            } else {
                foreach (ICOverclockProfileData configData in pOverclockProfileDatas) {
                    if (configData.ApplicationId != applicationId) {
                        returnIndex++;
                        continue;
                    }
                    bDataFound = true;
                    break;
                }
            }
            if (!bDataFound) { returnIndex = VAL_DATANOTFOUND; }
            return returnIndex;
        }
        /// <summary>
        /// The mode is chosen from the first entry alone. For example, a first entry of "1.5 V"
        /// means every entry is compared by its first token, while "1.5" means prefix matching.
        /// </summary>
        public static Int32 IndexOf(Single targetValue, ref ObservableCollection<String> pStringArray)
        {
            Int32 returnIndex = 0;
            Boolean bDataFound = false;

            if (pStringArray.Count == 0)
            {
                returnIndex = VAL_DATANOTFOUND;
                return returnIndex;
            }
            if (IsContainUnitString(pStringArray[0]))
            {
                foreach (String valueString in pStringArray)
                {
                    // The target is formatted with the current culture, and the comparison is
                    // case-sensitive against the token before the first space.
                    if (!IsSameString(valueString, targetValue.ToString()))
                    {
                        returnIndex++;
                        continue;
                    }
                    bDataFound = true;
                    break;
                }
            }
            else
            {
                foreach (String valueString in pStringArray)
                {
                    // An index of 0 means the entry begins with the target text, ignoring case.
                    // For example, 100 matches "100" and also "1000" when that entry comes first.
                    if (valueString.IndexOf(targetValue.ToString(), StringComparison.InvariantCultureIgnoreCase) != 0)
                    {
                        returnIndex++;
                        continue;
                    }
                    bDataFound = true;
                    break;
                }
            }
            if (bDataFound)
            {
                return returnIndex;
            }
            // Fallback when the text search fails: each entry is parsed as a number with the
            // current culture and compared to the target after rounding. For example, a target of
            // 99.6 and an entry "100" both round to 100 and match. Any entry that fails to parse,
            // such as "Auto" or "1.5 V", throws, and the catch turns that into -1 even if a later
            // entry would have matched.
            try
            {
                Single tmpTargetValue =0.0f;
                Single tmpValue = 0.0f;

                returnIndex = 0;
                tmpTargetValue = Convert.ToSingle(targetValue);
                foreach (String valueString in pStringArray)
                {
                    tmpValue = Convert.ToSingle(valueString);
                    // Math.Round here works on doubles with round-half-to-even, so 2.5 and 1.5
                    // both round to 2.
                    if (Math.Round(tmpTargetValue) != Math.Round(tmpValue))
                    {
                        returnIndex++;
                        continue;
                    }
                    bDataFound = true;
                    break;
                }
                if (!bDataFound)
                {
                    returnIndex = VAL_DATANOTFOUND;
                }
            }
            catch
            {
                returnIndex = VAL_DATANOTFOUND;
            }
            return returnIndex;
        }
        public static Int32 IndexOf(Single targetValue, ref ObservableCollection<String> pStringArray, Boolean bAutoOption, Boolean bSignSymbol)
        {
            Int32 returnIndex = 0;
            Boolean bDataFound = false;
            String  to = string.Empty;

            if (pStringArray.Count == 0)
            {
                returnIndex = VAL_DATANOTFOUND;
                return returnIndex;
            }
            // A zero target becomes the literal "Auto" only when the caller says the list has that
            // option. For example, with bSignSymbol set, 5 becomes "+5", while 0 and negative
            // values keep their plain form. Unlike the overload above, this one has no rounding
            // fallback.
            if (bAutoOption && targetValue == 0)
            {
                to = STR_OPTION_AUTO;
            }
            else
            {
                to = targetValue.ToString();
                if (bSignSymbol && targetValue > 0)
                {
                    to = string.Format("+{0}", targetValue);
                }
            }
            // With more than one entry the second one decides the mode, so a single-word first
            // entry such as "Auto" does not switch off unit matching for the rest.
            if (IsContainUnitString(pStringArray.Count>1?pStringArray[1]:pStringArray[0]))
            {
                foreach (String valueString in pStringArray)
                {
                    if (!IsSameString(valueString, to))
                    {
                        returnIndex++;
                        continue;
                    }
                    bDataFound = true;
                    break;
                }
            }
            else
            {
                foreach (String valueString in pStringArray)
                {
                    if (valueString.IndexOf(to, StringComparison.InvariantCultureIgnoreCase) != 0)
                    {
                        returnIndex++;
                        continue;
                    }
                    bDataFound = true;
                    break;
                }
            }
            // Both branches leave returnIndex at the list length when nothing matched, so it is
            // reset to -1 here.
            if (!bDataFound)
            {
                returnIndex = VAL_DATANOTFOUND;
            }
            return returnIndex;
        }
        /// <summary>
        ///  Get command array index from control config data by Application ID.
        /// </summary>
        /// <param name="applicationId">Used to find command array index from control config data. </param>
        /// <param name="pControlConfigDatas">Pointer for control config data.</param>
        /// <returns>return command array index or "VAL_DATANOTFOUND" for indicating application id is not found.</returns>
        public static Int32 IndexOf(Int32 applicationId, ref List<ICControlConfigData> pControlConfigDatas)
        {
            Int32       returnIndex = 0;
            Boolean     bDataFound = false;

            returnIndex = VAL_DATANOTFOUND;
            bDataFound  = false;

            // Zero and negative ids are treated as absent and give -1 without scanning. The list
            // must not be null.
            if (   (applicationId <= 0)
                || (pControlConfigDatas.Count == 0)
                )
            {
               return returnIndex;
            }
            returnIndex = 0;
            foreach (ICControlConfigData data in pControlConfigDatas)
            {
                if (data.ApplicationId != applicationId)
                {
                    returnIndex++;
                    continue;
                }
                bDataFound = true;
                break;
            }
            if (!bDataFound)
            {
                returnIndex = VAL_DATANOTFOUND;
            }
            return returnIndex;
        }
        /// <summary>
        /// Search table for matching AppId. It stored indexs for which ICControlConfigData.ApplicationId4Relative is found.
        /// </summary>
        /// <param name="sourceApplicationId">Used to find index for which ICControlConfigData.ApplicationId4Relative is equal to the value.</param>
        /// <param name="sourceControlConfigDatas">Content is ICControlConfigData list which is to find from.</param>
        /// <param name="destinationApplicationIdIndexTable">
        /// Stored result of this search process, result include indexs for which ICControlConfigData.ApplicationId4Relative is found.
        /// </param>
        /// <returns>Return if not found any matching, the destinationApplicationIdIndexTable.count will be 0.</returns>
        public static Boolean IndexOf4RelativeByPrimaryKey(Int32 sourceApplicationId             , List<ICControlConfigData> sourceControlConfigDatas ,
                                                           ref List<Int32> destinationApplicationIdIndexTable
                                                          )
        {
            Int32       lCOM_Index      = VAL_DATANOTFOUND;
            Boolean     boolReturn      = false;

            // A null destination is left alone and the method returns false. Otherwise any earlier
            // contents are cleared before the other checks, so a false result always leaves the
            // destination empty.
            if (   (destinationApplicationIdIndexTable ==null))
            {
               return boolReturn;
            }
            if (destinationApplicationIdIndexTable.Count > 0)
            {
                destinationApplicationIdIndexTable.Clear();
            }
            // Only 0 is rejected here, so a negative id such as -1 is searched and matches entries
            // whose relative id is still -1.
            if (sourceApplicationId == 0)
            {
                return boolReturn;
            }
            if (sourceControlConfigDatas.Count == 0)
            {
                return boolReturn;
            }

            lCOM_Index      = 0;
            // Unlike IndexOf, this scan keeps going after a hit, adding indexes in ascending
            // order. For example, relative ids [-1, 7, 3, 7] searched for 7 give [1, 3].
            foreach (ICControlConfigData data in sourceControlConfigDatas)
            {
                if (data.ApplicationId4Relative != sourceApplicationId)
                {
                    lCOM_Index++;
                    continue;
                }
                destinationApplicationIdIndexTable.Add(lCOM_Index);
                lCOM_Index++;
            }

            boolReturn =    destinationApplicationIdIndexTable.Count > 0;
            return boolReturn;
        }
        /// <summary>
        /// Search table for matching AppId. It stored applications ID for which ICControlConfigData.ApplicationId4Relative is found.
        /// </summary>
        /// <param name="sourceApplicationId">Used to find index for which ICControlConfigData.ApplicationId4Relative is equal to the value.</param>
        /// <param name="sourceControlConfigDatas">Content is ICControlConfigData list which is to find from.</param>
        /// <param name="destinationApplicationIDs">
        /// Stored result of this search process, result include ICControlConfigData.ApplicationId of each matching item.
        /// </param>
        /// <returns>Return if not found any matching, the destinationApplicationIDs.count will be 0.</returns>
        public static Boolean GetApplicationId4RelativeByPrimaryKey(Int32 sourceApplicationId, List<ICControlConfigData> sourceControlConfigDatas ,
                                                                    ref List<Int32> destinationApplicationIDs
                                                                   )
        {
            Boolean         boolReturn          = false;
            List<Int32>     configIndexTable    = null;
            Int32           configIndex         = 0;

            if (destinationApplicationIDs == null)
            {
                return boolReturn;
            }
            if (destinationApplicationIDs.Count > 0)
            {
                destinationApplicationIDs.Clear();
            }
            if (sourceApplicationId == 0)
            {
                return boolReturn;
            }
            if (sourceControlConfigDatas.Count == 0)
            {
                return boolReturn;
            }

            // A private table collects the indexes, so the caller's list ends up holding only
            // ApplicationIds.
            configIndexTable    = new List<int>();
            boolReturn  =   IndexOf4RelativeByPrimaryKey(sourceApplicationId , sourceControlConfigDatas   ,
                                                         ref configIndexTable
                                                        );
            if (!boolReturn)
            {
                return boolReturn;
            }
            if (configIndexTable.Count == 0)
            {
                return boolReturn;
            }
            for (Int32 listIndex=0; listIndex < configIndexTable.Count; listIndex++)
            {
                configIndex =   configIndexTable[listIndex];
                // The indexes came from the same list just before, so these conditions recheck
                // what the search already established. Continuing the example, ApplicationIds [10,
                // 11, 12, 13] give [11, 13].
                if (   (sourceControlConfigDatas[configIndex]   !=null)
                    && (sourceControlConfigDatas[configIndex].ApplicationId4Relative !=0)
                    && (sourceControlConfigDatas[configIndex].ApplicationId4Relative == sourceApplicationId)
                    )
                {
                    destinationApplicationIDs.Add(sourceControlConfigDatas[configIndex].ApplicationId);
                }
            }

            boolReturn =    destinationApplicationIDs.Count > 0;
            return boolReturn;
        }
        #endregion

        #region Private API
        /// <summary>
        /// An empty string gives false. A null string throws.
        /// </summary>
        private static Boolean IsContainUnitString(String textString)
        {
            Boolean bContainUnitString = false;

            if (textString.Length == 0)
            {
                return bContainUnitString;
            }
            // Any single space counts as a unit separator, including a trailing one, because Split
            // keeps the empty piece after it.
            bContainUnitString =    (textString.Split(' ').Count() > 1);
            return bContainUnitString;
        }
        /// <summary>
        /// Returns false when either string is empty, otherwise compares only the part of strA
        /// before its first space with the whole of strB.
        /// </summary>
        private static Boolean IsSameString(String strA, String strB)
        {
            Boolean bIsSameString = false;

            if (strA.Length == 0)
            {
                return bIsSameString;
            }
            if (strB.Length == 0)
            {
                return bIsSameString;
            }
            String[] strAArr = strA.Split(' ');
            if (strAArr.Count() == 0)
            {
                return bIsSameString;
            }
            // string.Compare without options is culture-sensitive and case-sensitive, so "1.5"
            // matches "1.5 V" but "auto" does not match "Auto".
            bIsSameString = string.Compare(strAArr[0], strB) == 0;
            return bIsSameString;
        }
        #endregion
    }
}
