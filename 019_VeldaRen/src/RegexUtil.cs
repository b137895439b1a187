/*
 * Wraps System.Text.RegularExpressions calls so that a bad pattern or a null input is logged
 * through LogUtil instead of thrown, and offers ready-made pattern strings in RegStr. Matches is
 * the base the query helpers use, and it applies IgnoreCase unless the overload with explicit
 * options is called. Failures come back as null from Matches, as false or 0 from the tests and
 * counts, and as the unchanged input from the methods that rewrite strings.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace VeldaRen
{
    public class RegexUtil
    {
        /// <summary>
        /// 字符串是否匹配正则表达式
        /// </summary>
        /// <param name="sStr">字符串</param>
        /// <param name="sRegex">正则表达式</param>
        /// <returns></returns>
        public static MatchCollection Matches(string sStr, string sRegex)
        {
            try
            {
                // An invalid pattern throws ArgumentException and a null string throws
                // ArgumentNullException; both end in the catch and give null.
                return Regex.Matches(sStr, sRegex, RegexOptions.IgnoreCase);
            }
            catch (Exception ex)
            {
                LogUtil.Error("RegexUtil", "Matches fail:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 字符串是否匹配正则表达式
        /// </summary>
        /// <param name="sStr">字符串</param>
        /// <param name="sRegex">正则表达式</param>
        /// <returns></returns>
        public static MatchCollection Matches(string sStr, string sRegex, RegexOptions option)
        {
            try
            {
                // Unlike the two-argument form, IgnoreCase is applied only if it is part of
                // option.
                return Regex.Matches(sStr, sRegex, option);
            }
            catch (Exception ex)
            {
                LogUtil.Error("RegexUtil", "Matches fail:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Patterns here without ^ and $, such as FixedTel, PostalCode, IdentificationCard, IP and
        /// FileName, match anywhere inside a string. For example, IsMatch on a 20-digit string with
        /// IdentificationCard is true because some run of 15 digits matches.
        /// </summary>
        public static class RegStr
        {
            /// <summary>
            /// 空行/空格行的正则表示式: \n\s*\r
            /// </summary>
            public static String SpaceLine = @"\n\s*\r";

            /// <summary>
            /// 开头空白或结尾空白: ^\s*|\s*$
            /// </summary>
            public static String SpacePoint = @"^\s*|\s*$";// \s在正则表达式中代表空格,tab,换行符

            /// <summary>
            /// 以HTML格式存在的正则表达式: <(\S*?)[^>]*>.*?</\1>|<.*? />
            /// </summary>
            public static String HTML = @"<(\S*?)[^>]*>.*?</\1>|<.*? />";

            /// <summary>
            /// E-mail正则表达式: ^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$
            /// </summary>
            public static String Email = @"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$";

            /// <summary>
            /// 固定电话正则表达式: \d{3}-\d{8}|\d{4}-\d{7}
            /// </summary>
            public static String FixedTel = @"\d{3}-\d{8}|\d{4}-\d{7}";

            /// <summary>
            /// 中国邮政编码: [1-9]\d{5}(?!\d)
            /// </summary>
            public static String PostalCode = @"[1-9]\d{5}(?!\d)";

            /// <summary>
            /// 匹配身份证正则,支持15位和18位身份证两种格式: \d{15}|\d{18}
            /// </summary>
            public static String IdentificationCard = @"\d{15}|\d{18}";

            /// <summary>
            /// URL: ^http://([\w-]+\.)+[\w-]+(/[\w-./?%&=]*)?$
            /// </summary>
            public static String URL = @"^http://([\w-]+\.)+[\w-]+(/[\w-./?%&=]*)?$";

            /// <summary>
            /// 手机号码正则表达式: ^(13[0-9]|14[5|7]|15[0|1|2|3|5|6|7|8|9]|18[0|1|2|3|5|6|7|8|9])\d{8}$
            /// </summary>
            public static String MobilePhone = @"^(13[0-9]|14[5|7]|15[0|1|2|3|5|6|7|8|9]|18[0|1|2|3|5|6|7|8|9])\d{8}$";

            /// <summary>
            /// 字母开头，允许5-16字节，允许字母数字下划线的正则表达式 ^[a-zA-Z][a-zA-Z0-9_]{4,15}$
            /// </summary>
            public static String Account = @"^[a-zA-Z][a-zA-Z0-9_]{4,15}$";

            /// <summary>
            /// 文件名的正则表达式: [A-Za-z0-9一-龥-._]+
            /// </summary>
            public static String FileName = @"[A-Za-z0-9一-龥-._]+";

            /// <summary>
            /// IP地址的正则表达式: ((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)
            /// </summary>
            public static String IP = @"((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)";

            /// <summary>
            /// 纯数字的正则表达式: ^[0-9\-]+$
            /// </summary>
            public static String Number = @"^[0-9\-]+$";

            /// <summary>
            /// 纯数据和字母: ^[0-9a-zA-Z\-]+$
            /// </summary>
            public static String NumberABC = @"^[0-9a-zA-Z\-]+$";

            /// <summary>
            /// 纯小数据: ^[0-9\-\.]+$
            /// </summary>
            public static String Decimal = @"^[0-9\-\.]+$";

            /// <summary>
            /// 纯字母: ^[a-z|A-Z]+$
            /// </summary>
            public static String ABC = @"^[a-z|A-Z]+$";
        }

        /// <summary>
        /// 检测字符串是否匹配指定的正则表达式
        /// </summary>
        /// <param name="sStr">待检测的字符串</param>
        /// <param name="sRegex">正则表达式</param>
        /// <returns></returns>
        public static bool IsMatch(string sStr, string sRegex)
        {
            try
            {
                // An empty input or pattern gives a plain false before any regex is built.
                if (string.IsNullOrEmpty(sStr) || string.IsNullOrEmpty(sRegex))
                {
                    return false;
                }
                MatchCollection oCol = Matches(sStr, sRegex);
                // False also covers an invalid pattern, because Matches then returns null.
                if (oCol != null && oCol.Count > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                LogUtil.Error("RegexUtil", "IsMatch fail:" + ex.Message);
                return false;
            }
        }

        /// <summary> 
        /// 正则函数返回匹配个数
        /// </summary> 
        /// <param name="sStr">待匹配字符串</param> 
        /// <param name="sRegex">正则表达式</param> 
        public static int GetRegStrCount(string sStr, string sRegex)
        {
            try
            {
                var oMatches = Matches(sStr, sRegex);

                // Reading Count runs the whole search; a bad pattern or a null string gives 0
                // through the null from Matches.
                return oMatches == null ? 0 : oMatches.Count;
            }
            catch (Exception ex)
            {
                LogUtil.Error("RegexUtil", "GetRegStrCount fail:" + ex.Message);
                return 0;
            }
        }

        /// <summary> 
        /// 正则函数替换字符串 
        /// </summary> 
        /// <param name="sStr">待匹配字符串</param> 
        /// <param name="sRegex">正则表达式</param> 
        /// <param name="sReplace">替换内容</param> 
        /// <returns>替换后的值</returns> 
        public static string ReplaceRegStr(string sStr, string sRegex, string sReplace)
        {
            try
            {
                // Case-insensitive; sReplace may use substitutions such as $1 for captured groups,
                // and on any failure the original string is returned.
                return Regex.Replace(sStr, sRegex, sReplace, RegexOptions.IgnoreCase);
            }
            catch (Exception ex)
            {
                LogUtil.Error("RegexUtil", "ReplaceRegStr fail:" + ex.Message);
                return sStr;
            }
        }

        /// <summary>
        /// 正则查询函数
        /// </summary>
        /// <param name="sStr"></param>
        /// <param name="sRegex"></param>
        /// <returns></returns>
        public static string RemoveNonRegStr(string sStr, string sRegex)
        {
            try
            {
                var oMatches = Matches(sStr, sRegex);
                if (oMatches == null)
                {
                    // A bad pattern leaves the input untouched rather than emptying it.
                    return sStr;
                }

                // Keeps only the matched text and drops everything between matches: "a1b22c" with
                // "\d+" gives "122", and a string with no match gives "".
                var sBu = new StringBuilder();
                foreach (Match match in oMatches)
                {
                    // Groups[0] is the whole match, and appending it adds its matched text.
                    sBu.Append(match.Groups[0]);
                }
                return sBu.ToString();
            }
            catch (Exception ex)
            {
                LogUtil.Error("RegexUtil", "RemoveNonRegStr fail:" + ex.Message);
                return sStr;
            }
        }
    }
}
