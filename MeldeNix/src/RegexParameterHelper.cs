/*
 * Checks and tidies user-supplied strings. One method flags text that holds a listed SQL keyword
 * as a whole word or any single quote; others test formats such as URLs, six-digit codes, ID
 * numbers, email, passwords, phone numbers, numbers and dates with regular expressions; a few
 * rewrite text by doubling quotes or collapsing spaces. The class has no state, and only CheckUrl
 * calls another method, CheckSqlInjection. The format checks that test obj for null return false
 * for it, while CheckInt and CheckMoney pass null to Regex.IsMatch, which throws
 * ArgumentNullException.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace MeldeNix
{
    public class RegexParameterHelper
    {
        //正则：
        //防注入问题！
        private const string StrKeyWord = "select|insert|delete|from|count(|drop table|update|truncate|asc(|mid(|char(|xp_cmdshell|exec|master|net local group administrators|net user|or|and";
        private const string StrRegex = "'";

        /// <summary>
        /// 防注入问题！
        /// </summary>
        /// <param name="_key"></param>
        /// <returns></returns>
        public bool CheckSqlInjection(string _key)
        {
            // Null or empty text returns false, meaning nothing was found; true means a keyword or
            // a quote was found.
            if (string.IsNullOrEmpty(_key)) return false;
            //加载正则关键字
            string[] sArr = StrKeyWord.Split('|');
            string[] sArr1 = StrRegex.Split('|');
            // Example: 'order' does not match 'or' because the next letter 'd' is a word
            // character, but 'a or b' does; entries ending in '(' get no trailing check, so
            // 'count(*)' matches.
            foreach (string i in sArr)
            {
                // A keyword counts in any case, as a whole word: bounded by the text's ends or by
                // anything but a letter, digit or underscore (a space, a comment, a semicolon).
                if (Regex.IsMatch(_key, @"(?<!\w)" + Regex.Escape(i) + (char.IsLetter(i, i.Length - 1) ? @"(?!\w)" : ""), RegexOptions.IgnoreCase))
                {
                    return true;
                }
            }
            foreach (string i in sArr1)
            {
                // Any single quote anywhere flags the text, so text such as "it's" returns true.
                if (_key.Contains(i))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        ///限制字符串最大值为N/2个汉字,最长为N个字母或数字字符
        /// </summary>
        /// <param name="strInput"></param>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        public  bool CheckString(string strInput, int maxLength)
        {
            // The limit is counted in bytes of Encoding.Default, not in characters: 'abc' is 3
            // bytes, so a maxLength of 3 passes it and 2 fails, and characters outside ASCII can
            // take more than one byte each. Null input throws ArgumentNullException from GetBytes.
            int intNumber = GetStringBytes(strInput);
            if (intNumber > maxLength)
            {
                int intMaxWordsNo = maxLength / 2;
                return false;
            }
            else
            {
                return true;
            }
        }
        public int GetStringBytes(string strInput)
        {
            string strAnsi = strInput;
            byte[] byteLen = System.Text.Encoding.Default.GetBytes(strAnsi);
            return byteLen.Length;
        }

        /// <summary>
        /// 把特殊的字符转义
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string FilterStr(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            string strDB = str;
            //这些方法必须以下面的顺序进行替换。
            strDB = strDB.Replace("'", "''");


            strDB = strDB.Trim();
            return strDB;
        }
        /// <summary>
        /// Url
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool CheckUrl(string obj)
        {
            if (obj == null) return false;
            // A URL that contains a listed keyword as a whole word, or any single quote, is
            // rejected.
            if (CheckSqlInjection(obj)) { return false; }
            Regex reg = new Regex(@"^([hH][tT]{2}[pP]:\/\/|[hH][tT]{2}[pP][sS]:\/\/)");
            if (reg.IsMatch(obj.ToString())) return true; else return false;

        }
        /// <summary>
        ///地址码
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool CheckPostCode(string obj)
        {
            if (obj == null) return false;
            // Exactly six ASCII digits: '123456' passes and '12345' fails.
            Regex reg = new Regex(@"^[0-9]{6}$");
            if (reg.IsMatch(obj.ToString())) return true; else return false;

        }
        public  bool CheckInt(string obj)
        {

           // An optional leading minus and one or more digits; there is no range check, so values
           // too large for int still pass.
           return Regex.IsMatch(obj, @"^-?\d+$");
        }


 
        /// <summary>
        /// 金额
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool CheckMoney(string obj)
        {
            // Accepts digits only, or digits, a dot and digits.
            return System.Text.RegularExpressions.Regex.IsMatch(obj, @"^(^\d+$)|(^\d+\.\d+$)");
        }

        /// <summary>
        ///身份证号码
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool CheckIdentitycard(string obj)
        {
            if (obj == null) return false;
            // Accepts 15 digits, 18 digits, or 17 digits ending in X or x; only the form is
            // checked, and no check digit is computed.
            Regex reg = new Regex(@"^(\d{15}$|^\d{18}$|^\d{17}(\d|X|x))$");
            if (reg.IsMatch(obj.ToString())) return true; else return false;

        }


        /// <summary>
        /// Email 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool CheckEmail(string obj)
        {
            if (obj == null) return false;
            Regex reg = new Regex(@"^([a-zA-Z0-9_-])+@([a-zA-Z0-9_-])+(\.[a-zA-Z0-9_-])+");
            if (reg.IsMatch(obj.ToString())) return true; else return false;

        }

        /// <summary>
        /// 密码
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool CheckPassword(string obj)
        {
            if (obj == null) return false;
            // A letter followed by 5 to 17 word characters, 6 to 18 in all: 'a12345' passes, while
            // '123456' and 'a1234' fail.
            Regex reg = new Regex(@"^[a-zA-Z]\w{5,17}$");
            if (reg.IsMatch(obj.ToString())) return true; else return false;

        }
        /// <summary>
        /// 数字
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool CheckNumber(string obj)
        {
            if (obj == null) return false;
            Regex reg = new Regex(@"^[0-9]*$");
            // The pattern alone accepts the empty string, so the second test rejects it.
            if (reg.IsMatch(obj.ToString()) && obj.ToString() != "") return true; else return false;

        }
        /// <summary>
        /// 汉字
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool CheckChinese(string obj)
        {
            if (obj == null) return false;
            // Accepts only characters from U+4E00 to U+9FA5; the second test rejects the empty
            // string.
            Regex reg = new Regex(@"^[\u4e00-\u9fa5]{0,}$");
            if (reg.IsMatch(obj.ToString()) && obj.ToString() != "") return true; else return false;

        }

        /// <summary>
        /// 固定电话
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool CheckFixedPhone(string obj)
        {
            if (obj == null) return false;
            // The first alternative, eleven digits, is not anchored, so eleven digits anywhere in
            // the text pass. The anchored forms allow 7 or 8 digits with an optional 3- or 4-digit
            // area code and a 1- to 4-digit extension, as in '010-12345678-123'.
            Regex reg = new Regex(@"((\d{11})|^((\d{7,8})|(\d{4}|\d{3})-(\d{7,8})|(\d{4}|\d{3})-(\d{7,8})-(\d{4}|\d{3}|\d{2}|\d{1})|(\d{7,8})-(\d{4}|\d{3}|\d{2}|\d{1}))$)");
            if (reg.IsMatch(obj.ToString())) return true; else return false;

        }

        /// <summary>
        /// 英文和数字
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool CheckEnglishAndNumber1(string obj)
        {
            if (obj == null) return false;
            // \w also admits underscores and non-ASCII letters such as Chinese characters, unlike
            // CheckEnglishAndNumber2.
            Regex reg = new Regex(@"^\w+$");
            if (reg.IsMatch(obj.ToString())) return true; else return false;

        }
        /// <summary>
        /// 英文和数字
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool CheckEnglishAndNumber2(string obj)
        {
            if (obj == null) return false;
            Regex reg = new Regex(@"^[A-Za-z0-9]+$");
            if (reg.IsMatch(obj.ToString())) return true; else return false;

        }


        /// <summary>
        /// 电话号码
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool CheckPhoneNumber(string obj)
        {
            if (obj == null) return false;
            // The first pattern allows 7 to 11 characters that start with 1 and a second character
            // from its set; the second pattern demands at least 11 digits, so together only
            // exactly 11 digits pass, as in '13812345678'.
            Regex reg = new Regex(@"^1[3|4|5|8|7][0-9]\d{4,8}$");
            Regex reg2 = new Regex(@"^\d{11,}$");
            if (reg.IsMatch(obj.ToString()) && reg2.IsMatch(obj.ToString())) return true; else return false;

        }

        /// <summary>
        /// 匹配数字和逗号
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool CheckPoint(string obj)
        {
            if (obj == null) return false;
           // Digit groups separated by single commas: '1,22,333' passes, while '1,,2', '1,' and '
           // 1' fail.
           return Regex.IsMatch(obj, @"^(\d+[,])*(\d+)$");
        }

        public bool CheckDecimal(string obj)
        {
            if (obj == null) return false;
            // An optional minus, then digits with an optional dot and fraction, or a dot followed
            // by digits: '5.', '-.5' and '12' pass, while '.' and '-' fail.
            return Regex.IsMatch(obj, @"(^-?\d\d*\.\d*$)|^(-?\d\d*$)|^(-?\.\d\d*$)");
        }

        public bool CheckPrice(string obj)
        {
           if (obj == null) return false;
           // Stricter than CheckDecimal, since a dot needs digits on both sides: '5.' and '.5'
           // fail, '-3.25' passes.
           return Regex.IsMatch(obj, @"^(-?\d+)(\.\d+)?$");
        }
 

        /// <summary>
        /// 验证输入日期是否正确
        /// </summary>
        /// <param name="strValue">字符串表示的日期</param>
        /// <returns></returns>
        public bool CheckDateTime(string strValue)
        {
            // The pattern is anchored at both ends, so the whole string must be a date.
            string strRegex = @"^[1-2]{1}[0-9]{3}((-|\/){1}(([0]?[1-9]{1})|(1[0-2]{1}))((-|\/){1}((([0]?[1-9]{1})|([1-2]{1}[0-9]{1})|(3[0-1]{1})))( (([0-1]{1}[0-9]{1})|2[0-3]{1}):([0-5]{1}[0-9]{1}):([0-5]{1}[0-9]{1})(\.[0-9]{3})?)?)?)?$";
            if (null != strValue)
            {
                if (Regex.IsMatch(strValue, strRegex))
                {
                    int nFirstSplit = -1;
                    int nSecondSplit = -1;
                    int nColon = -1;
                    // The first separator found decides the kind: if a '-' is present, only '-' is
                    // searched for after it; otherwise '/' is used.
                    if (-1 != (nFirstSplit = strValue.IndexOf("-")))
                    {
                        nSecondSplit = strValue.IndexOf("-", nFirstSplit + 1);
                        nColon = strValue.IndexOf(":");
                    }
                    else
                    {
                        nFirstSplit = strValue.IndexOf("/");
                        nSecondSplit = strValue.IndexOf("/", nFirstSplit + 1);
                        nColon = strValue.IndexOf(":");
                    }

                    // Also reached for a four-digit year alone, where no separator exists, so only
                    // the regex decides.
                    if (-1 == nSecondSplit) return true;    //说明只有年月

                    if (-1 == nColon)
                    {
                        // Length + 3 makes the day length below come out right without a time: for
                        // a 'yyyy-mm-dd' string of length 10 the second '-' is at 7, so nColon is
                        // 13 and the day is Substring(8, 13 - 7 - 4 = 2). When a time is present,
                        // the colon sits three characters after the day.
                        nColon = strValue.Length + 3;
                    }

                    int nYear = Convert.ToInt32(strValue.Substring(0, nFirstSplit));
                    int nMonth = Convert.ToInt32(strValue.Substring(nFirstSplit + 1, nSecondSplit - nFirstSplit - 1));
                    int nDay = Convert.ToInt32(strValue.Substring(nSecondSplit + 1, nColon - nSecondSplit - 4));
                    // Months 1, 3, 5 and 7 (odd below 8) and 8, 10 and 12 (even from 8) have 31
                    // days; the day must be below 32, 31, 30 or 29 according to the month and leap
                    // year.
                    if (((8 > nMonth) && (1 == nMonth % 2)) || ((8 <= nMonth) && (0 == nMonth % 2)))
                    {
                        //大月
                        if (32 > nDay) return true;
                    }
                    else if (2 != nMonth)
                    {
                        //小月
                        if (31 > nDay) return true;
                    }
                    else
                    {
                        //2月
                        if (0 == nYear % 400 || (0 == nYear % 4 && 0 != nYear % 100))
                        {
                            //润年
                            if (30 > nDay) return true;
                        }
                        else
                        {
                            //非润年
                            if (29 > nDay) return true;
                        }
                    }
                }
            }
            // Reached for null, a regex mismatch, or a day too large for its month, such as day 29
            // of February in a year divisible by 100 but not by 400.
            return false;
        }

        /// <summary>
        /// 字符串通用化
        /// 功  能：把字符串中中间多余空格删掉只保留一个，去掉首部和尾部的空格。
        /// 使  用   ：GetString();
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string getString(string str)
        {
            //左右两边去除空格
            string str1 = str.Trim();
            //去除中间多的空格
            while (str1.Contains("  "))
            {
                // Each pass halves runs of spaces, so 'a    b' with four spaces becomes 'a  b' and
                // then 'a b'. Tabs and other whitespace are left as they are, and a null str
                // throws NullReferenceException at Trim.
                str1 = str1.Replace("  ", " ");
            }
            return str1;
        }
    }
}
