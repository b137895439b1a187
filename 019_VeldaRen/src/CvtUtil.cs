/*
 * Lenient conversion helpers for strings and boxed values. Each numeric, date and boolean
 * converter wraps a Convert or DateTime.Parse call and, on any exception, returns a fallback
 * instead of throwing: 0, the default DateTime, or a "1"/"Y"/"y" test. The date helpers build on
 * ToDateTime and treat any year at or below 1900 as invalid, so failed parses become empty strings
 * in ToDateString. The string helpers join arrays with a separator and split on multi-character
 * separators. IsNumeric and IsInteger accept plain digits or correctly grouped thousands, and
 * reject leading zeros.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace VeldaRen
{
    public class CvtUtil
    {
        /// <summary>
        /// Every integer and floating-point converter below follows this pattern. A null string
        /// gives 0 from Convert, and a format or overflow failure also yields 0, so a caller can't
        /// tell "0" from bad input. For example, "40000" overflows Int16 and returns 0.
        /// </summary>
        public static short ToInt16(string sValue)
        {
            try
            {
                return Convert.ToInt16(sValue);
            }
            catch{
                return 0;
            }
        }

        public static short ToInt16(object oValue)
        {
            try
            {
                return Convert.ToInt16(oValue);
            }
            catch{
                return 0;
            }
        }

        public static int ToInt32(string sValue)
        {
            try
            {
                return Convert.ToInt32(sValue);
            }
            catch{
                return 0;
            }
        }

        public static int ToInt32(object oValue)
        {
            try
            {
                return Convert.ToInt32(oValue);
            }
            catch{
                return 0;
            }
        }

        public static Int64 ToInt64(string sValue)
        {
            try
            {
                return Convert.ToInt64(sValue);
            }
            catch
            {
                return 0;
            }
        }

        public static Int64 ToInt64(object oValue)
        {
            try
            {
                return Convert.ToInt64(oValue);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Parsing of strings follows the current culture, so whether "1,5" or "1.5" is read as one
        /// and a half depends on it.
        /// </summary>
        public static float ToSingle(string sValue)
        {
            try
            {
                return Convert.ToSingle(sValue);
            }
            catch
            {
                return 0f;
            }
        }

        public static float ToSingle(object oValue)
        {
            try
            {
                return Convert.ToSingle(oValue);
            }
            catch
            {
                return 0f;
            }
        }

        public static double ToDouble(string sValue)
        {
            try
            {
                return Convert.ToDouble(sValue);
            }
            catch{
                return 0.0;
            }
        }

        public static double ToDouble(object oValue)
        {
            try
            {
                return Convert.ToDouble(oValue);
            }
            catch
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Any failure, including a null string, returns new DateTime(), which is year 1;
        /// IsDateValid then rejects it.
        /// </summary>
        public static DateTime ToDateTime(string sValue)
        {
            try
            {
                return DateTime.Parse(sValue);
            }
            catch{
                return new DateTime();
            }
        }

        /// <summary>
        /// On a null object, ToString throws inside the try, so null also yields year 1 rather than
        /// an exception.
        /// </summary>
        public static DateTime ToDateTime(object oValue)
        {
            try
            {
                return DateTime.Parse(oValue.ToString());
            }
            catch{
                return new DateTime();
            }
        }

        /// <summary>
        /// Convert accepts "True" or "False" in any letter case, and null gives false. Any other
        /// text falls into the catch, where only "1", "Y" or "y" count as true.
        /// </summary>
        public static bool ToBoolean(string sValue)
        {
            try
            {
                return Convert.ToBoolean(sValue);
            }
            catch{
                return "1" == sValue || "Y" == sValue || "y" == sValue;
            }
        }

        /// <summary>
        /// Numbers convert by a non-zero test, so 2 gives true, and a null object gives false. A
        /// string such as "1" fails Convert first and is then matched in the catch.
        /// </summary>
        public static bool ToBoolean(object oValue)
        {
            try
            {
                return Convert.ToBoolean(oValue);
            }catch{
                return "1" == oValue.ToString() || "Y" == oValue.ToString() || "y" == oValue.ToString();
            }
        }

        public static String ToString(bool bValue)
        {
            return bValue ? "1" : "0";
        }

        public static String ToYesNo(bool bValue)
        {
            return bValue ? "Y" : "N";
        }

        public static String ToOneZero(bool bValue)
        {
            return bValue ? "1" : "0";
        }

        // 短文字描述，仅保留前nLenKeep个字符
        public static string ToShortString(string sText, int nLenKeep)
        {
            // Text is cut only when a positive limit is shorter than it. For example, ("abcdef",
            // 3) gives "abc...", so the result is nLenKeep + 3 characters long; null, empty or
            // short text comes back unchanged.
            if (nLenKeep > 0 && !string.IsNullOrEmpty(sText) && sText.Length > nLenKeep)
            {
                return sText.Substring(0, nLenKeep) + "...";
            }

            return sText;
        }

        /// <summary>
        /// The validity test is a year above 1900. The year-1 fallback from ToDateTime therefore
        /// counts as invalid, as does any real date in 1900 or earlier.
        /// </summary>
        public static bool IsDateValid(DateTime time)
        {
            return time.Year > 1900;
        }

        public static bool IsDateValid(object oValue)
        {
            return ToDateTime(oValue).Year > 1900;
        }

        /// <summary>
        /// Invalid dates become "" rather than "0001-01-01"; valid ones are formatted as
        /// yyyy-MM-dd.
        /// </summary>
        public static string ToDateString(DateTime time)
        {
            if (IsDateValid(time) == false)
            {
                return "";
            }

            return time.ToString("yyyy-MM-dd");
        }

        public static string ToDateString(string sTime)
        {
            return ToDateString(ToDateTime(sTime));
        }

        /// <summary>
        /// A null or empty array gives "". With no separator the items are simply concatenated;
        /// otherwise the separator goes only between items, so {"a","b","c"} with ";" gives
        /// "a;b;c". Null items add nothing.
        /// </summary>
        public static string FormatStringWithSeparator(string[] lstValues, string sSeparator)
        {
            string sValue = "";
            if (lstValues == null || lstValues.Length == 0)
            {
                return "";
            }

            if (string.IsNullOrEmpty(sSeparator))
            {
                for (int i = 0; i < lstValues.Length; i++)
                {
                    sValue += lstValues[i];
                }

                return sValue;
            }

            for (int i = 0; i < lstValues.Length; i++)
            {
                sValue = sValue + lstValues[i] + (i == lstValues.Length - 1 ? "" : sSeparator);
            }

            return sValue;
        }

        public static string FormatStringWithSemicolon(string[] lstValues)
        {
            return FormatStringWithSeparator(lstValues, ";");
        }

        public static string FormatStringWithComma(string[] lstValues)
        {
            return FormatStringWithSeparator(lstValues, ",");
        }

        /// <summary>
        /// Unlike the char-based semicolon and comma variants below, this matches the whole
        /// separator string through Split.
        /// </summary>
        public static string[] SplitStringWithSeparator(string sValue, string sSeparator)
        {
            return Split(sValue, sSeparator);
        }

        public static string[] SplitStringWithSemicolon(string sValue)
        {
            return sValue.Split(';');
        }

        public static string[] SplitStringWithComma(string sValue)
        {
            return sValue.Split(',');
        }

        /// <summary>
        /// Splits on the whole separator and keeps empty pieces: "a,,b" on "," gives {"a","","b"},
        /// and a trailing separator adds a final "". Null or empty input gives {""}, and an empty
        /// separator returns the input whole.
        /// </summary>
        public static string[] Split(string sValue, string sSeparator)
        {
            if (string.IsNullOrEmpty(sValue))
            {
                return new string[] { "" };
            }

            if (string.IsNullOrEmpty(sSeparator))
            {
                return new string[] { sValue };
            }

            int sepLen = sSeparator.Length;
            List<string> lst = new List<string>();
            string item;
            int index;
            // Each pass takes the text before the first match, then drops that text together with
            // the separator. Once no match is left, the remainder is added and the loop ends.
            do
            {
                item = "";
                index = sValue.IndexOf(sSeparator);
                if(index < 0)
                {
                    item = sValue;
                }
                else {
                    item = sValue.Substring(0, index);
                    sValue = sValue.Substring(index+sepLen, sValue.Length - index - sepLen);
                }
                lst.Add(item);
            } while (index >= 0);

            return lst.ToArray();
        }

        /// <summary>
        /// First tries an optional minus, digits and an optional fraction. If that fails, it
        /// retries with thousands commas removed and then checks their grouping. It ends by
        /// rejecting leading zeros. For example, "1,234.5" passes, while "12,34" and "0123" fail.
        /// </summary>
        public static bool IsNumeric(string sStr)
        {
            try
            {
                if (string.IsNullOrEmpty(sStr))
                {
                    return false;
                }

                sStr = sStr.Trim();

                Regex regex = new Regex(@"^(-?\d+)(\.\d+)?$");
                if (!regex.IsMatch(sStr))
                {
                    if (sStr.Contains(",") == false)
                    {
                        return false;
                    }

                    string sTemp = sStr.Replace(",", "");
                    if (regex.IsMatch(sTemp) == false)
                    {
                        return false;
                    }

                    // Commas in the fraction are rejected. The integer part is split on commas:
                    // the first group may hold at most 3 digits and each later group exactly 3, so
                    // "1234,567" fails and "1,234,567" passes.
                    string[] arr1 = sStr.Split('.');
                    string sInt = arr1[0].TrimStart('-');
                    string sDec = arr1.Length > 1 ? arr1[1] : "";
                    if (sDec.Contains(","))
                    {
                        return false;
                    }

                    bool bSeperatorValid = true;
                    string[] arr2 = sInt.Split(',');
                    for (int j = 0; j < arr2.Length; j++)
                    {
                        if (j == 0 && arr2[j].Length >= 4)
                        {
                            bSeperatorValid = false;
                            break;
                        }
                        else if (j != 0 && arr2[j].Length != 3)
                        {
                            bSeperatorValid = false;
                            break;
                        }
                    }

                    if (bSeperatorValid == false)
                    {
                        return false;
                    }

                    sStr = sStr.Replace(",", "").TrimStart('-');
                }
                else
                {
                    sStr = sStr.TrimStart('-');
                }

                // The sign is already stripped here, so "-0.5" becomes "0.5" and passes via the
                // "0." case, "-0" passes as "0", and "007" fails.
                return sStr.Equals("0") || !sStr.StartsWith("0") || sStr.StartsWith("0.");
            }
            catch
            { }

            return false;
        }

        /// <summary>
        /// Uses the same approach as IsNumeric but allows no fraction. "-1,000" passes; "01",
        /// "1,00" and "1.0" fail.
        /// </summary>
        public static bool IsInteger(string sStr)
        {
            try
            {
                if (string.IsNullOrEmpty(sStr))
                {
                    return false;
                }

                sStr = sStr.Trim();

                Regex regex = new Regex(@"^-?\d+$");
                if (!regex.IsMatch(sStr))
                {
                    if (sStr.Contains(",") == false)
                    {
                        return false;
                    }

                    string sTemp = sStr.Replace(",", "");
                    if (regex.IsMatch(sTemp) == false)
                    {
                        return false;
                    }

                    sStr = sStr.TrimStart('-');

                    bool bSeperatorValid = true;
                    string[] arr2 = sStr.Split(',');
                    for (int j = 0; j < arr2.Length; j++)
                    {
                        if (j == 0 && arr2[j].Length >= 4)
                        {
                            bSeperatorValid = false;
                            break;
                        }
                        else if (j != 0 && arr2[j].Length != 3)
                        {
                            bSeperatorValid = false;
                            break;
                        }
                    }

                    if (bSeperatorValid == false)
                    {
                        return false;
                    }

                    sStr = sStr.Replace(",", "");
                }
                else
                {
                    sStr = sStr.TrimStart('-');
                }

                return sStr.Equals("0") || !sStr.StartsWith("0");
            }
            catch
            { }

            return false;
        }

        /**
         * @brief 获取一个日期是该年的第几周（以周日为一周的第一天）
         * @param date 日期
         * @return int 表示在第几周
         */ 
        public static int GetWeek(string date, System.Globalization.CalendarWeekRule rule)
        {
            System.Globalization.GregorianCalendar gc = new System.Globalization.GregorianCalendar();
            return gc.GetWeekOfYear(CvtUtil.ToDateTime(date), rule, DayOfWeek.Sunday);
        }

        /**
         * @brief 获取某年度第几周的起止日期
         * @param year 年份
         * @param index 周数
         * @param first 开始日期
         * @param last 结束日期
         * @return 成功与否
         */
        public static bool GetDaysOfWeeks(int year, int index, out DateTime first, out DateTime last)
        {
            // Both outputs are assigned up front so they are set even on the early false returns.
            first = DateTime.MinValue;
            last = DateTime.MinValue;

            if (year < 1700 || year > 9999)
            {
                return false;
            }

            if (index < 1 || index > 53)
            {
                return false;
            }

            DateTime time, end;
            time = new DateTime(year, 1, 1);
            end = new DateTime(year+1, 1, 1);
            // end is the last millisecond of the year. Later week ranges are clipped to it, and
            // first > end detects a week that starts after the year is over.
            end = end.AddMilliseconds(-1);

            int nInterval = 0;
            // DayOfWeek formatted with "d" gives 0 for Sunday through 6 for Saturday. nInterval is
            // therefore how many days the year starts after a Sunday.
            if (Convert.ToInt32(time.DayOfWeek.ToString("d")) > 0)
            {
                //如果不是周日，则要把今年的算在第一周
                nInterval = Convert.ToInt32(time.DayOfWeek.ToString("d"));
            }

            if (nInterval == 7)
            {
                nInterval = 0;
            }

            if (index == 1)
            {
                first = time;
                // Week 1 runs from the first day of the year to the first Saturday, so a year that
                // starts on a Saturday has a one-day week 1.
                if (nInterval == 6)
                {
                    last = first;
                }
                else
                { 
                    last = time.AddDays(6-nInterval);
                }
            }
            else
            {
                // Week 2 starts 7 - nInterval days after the first day of the year, which is the
                // first Sunday, and each later index adds 7. For example, with nInterval 3 and
                // index 4, the start is 4 + 14 = 18 days in, and the week ends 6 days later.
                first = time.AddDays(7-nInterval+(index-2)*7);
                last = first.AddDays(6);
                if (last > end)
                {
                    last = end;
                }
            }

            // A high index such as 53 can start past the year's end; false is returned then, yet
            // first and last are already filled in.
            if (first > end)
            {
                return false;
            }

            return true;            
        }
    }

}
