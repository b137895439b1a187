/*
 * Converts fixed-length char buffers, as read from C-style structures, into strings that end at
 * the first '\0'. The indexed overload reads one slot of a buffer that holds several equal-width
 * strings, and GetStringArray calls it for each slot in turn.
 */
using System;

namespace VeldaRen
{
    public class StringUtil
    {
        /// <summary>
        /// 获取字符(获取\0前字符，兼容c字符串)，解析C结构体时使用
        /// </summary>
        /// <param name="szData"></param>
        /// <param name="nLength"></param>
        /// <returns> </returns>
        public static string GetString(char[] szData, int nLength)
        {
            try
            {
                if (szData == null)
                {
                    return "";
                }
                string sString = "";
                // Reads at most nLength chars: ['a','b','\0','c'] with nLength 4 gives "ab". An
                // nLength past the end of the array throws inside the loop and yields "".
                for (int i = 0; i < nLength; i++)
                {
                    if (szData[i] == '\0')
                    {
                        break;
                    }
                    sString += szData[i].ToString();
                }
                return sString.Replace("\0", "");
            }
            catch (Exception ex)
            {
                LogUtil.Error("StringUtil", "GetString fail:" + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// 获取字符(获取\0前字符，兼容c字符串)，解析C结构体时使用
        /// </summary>
        /// <param name="szData">字符内存地址</param>
        /// <param name="nLength">单个字符内存长度</param>
        /// <returns> </returns>
        public static string GetString(char[] szData, int nLength, int nIndex)
        {
            try
            {
                // Unlike the first overload there is no null check; a null array or a slot past
                // the end throws and ends in the catch with "".
                string sString = "";
                for (int i = 0; i < nLength; i++)
                {
                    // Slot nIndex starts at nIndex * nLength: with nLength 8, slot 2 covers
                    // positions 16 to 23.
                    if (szData[nIndex * nLength + i] == '\0')
                    {
                        break;
                    }
                    sString += szData[nIndex * nLength + i].ToString();
                }

                return sString.Replace("\0", "");
            }
            catch (Exception ex)
            {
                LogUtil.Error("StringUtil", "GetString fail:" + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// 获取字符串(获取\0前字符，兼容c字符串)，解析C结构体时使用
        /// </summary>
        /// <param name="szData">m字符串地址</param>
        /// <param name="nLength">单个字符内存长</param>
        /// <param name="nCount">字符串数量</param>
        /// <returns> </returns>
        public static string[] GetStringArray(char[] szData, int nLength, int nCount)
        {
            try
            {
                // A negative nCount makes this allocation throw, which gives an empty array.
                var sStrings = new string[nCount];

                for (int i = 0; i < nCount; i++)
                {
                    // Each slot fails on its own: an out-of-range slot becomes "" while the other
                    // slots are still read.
                    sStrings[i] = GetString(szData, nLength, i);
                }

                return sStrings;
            }
            catch (Exception ex)
            {
                LogUtil.Error("StringUtil","GetStringArray fail:"+ex.Message);
                return new string[0];
            }
        }
    }
}
