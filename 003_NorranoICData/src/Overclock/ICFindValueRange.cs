/*
 * Finds the position of a value when a list of stepped ranges is laid out as one flat sequence of
 * selectable values.
 */
using System;
using System.Collections.Generic;

namespace Norrano.IC.Data.Overclock
{
    public static class ICFindValueRange
    {
        const int VAL_DATANOTFOUND = -1;
        /// <summary>
        /// Each range adds one slot if it is a single value (increment 0, or increment 1 with base
        /// equal to maximum), otherwise one slot per step from base up to maximum. For example,
        /// ranges {0..10 by 5} and {20, increment 0} searched for 20 count 0, 5 and 10 as three
        /// slots, then match, returning 3. A range whose base is above its maximum adds no slots.
        /// No match gives -1.
        /// </summary>
        public static Int32 IndexOf(UInt32 targetValue, ref List<ICTuningValueRange> pTuningValueRanges)
        {
            Int32 returnIndex = 0;
            Boolean bDataFound = false;

            if (pTuningValueRanges.Count == 0)
            {
                returnIndex = VAL_DATANOTFOUND;
                return returnIndex;
            }
            else
            {
                foreach (ICTuningValueRange valueRange in pTuningValueRanges)
                {
                    if ((valueRange.Increment == 0)||((valueRange.Increment == 1)&&(valueRange.BaseValue == valueRange.MaximumValue)))
                    {
                        if ((targetValue != valueRange.BaseValue))
                        {
                            returnIndex++;
                            continue;
                        }
                        bDataFound = true;
                        break;
                    }
                    else
                    {
                        for (UInt32 index = valueRange.BaseValue; index <= valueRange.MaximumValue; index += valueRange.Increment)
                        {
                            if (targetValue != index)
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
                        break;
                    }
                }
            }
            if (!bDataFound)
            {
                returnIndex = VAL_DATANOTFOUND;
            }
            return returnIndex;
        }
    }
}
