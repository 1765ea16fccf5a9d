/*
 * Static yes/no format checks for mobile numbers, six-digit postal codes, fixed-line numbers and
 * addresses, using regular expressions or a length test.
 */
using System.Text.RegularExpressions;
namespace TALVENO.Helper
{
    /// <summary>
    /// 各种验证合法性
    /// </summary>
    public class CheckClass
    {
        /// <summary>
        /// 是否移动电话
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool IsPhoneNumber(string number)
        {
            if (!string.IsNullOrEmpty(number))
            {
                // Both patterns must match. dm allows 7 to 11 characters starting with 1, and d
                // demands at least 11 digits, so only exactly 11 digits pass. Example:
                // "13812345678" passes, and "1381234567" fails d.
                Regex dm = new Regex("^1[3|4|5|8][0-9]\\d{4,8}$"); Regex d = new Regex("^\\d{11,}$");
                if (dm.IsMatch(number.ToString()) && d.IsMatch(number.ToString())) return true;
                else
                    return false;
            }
            else return false;
        }
        /// <summary>
        /// 判断邮编是否有效
        /// </summary>
        /// <param name="obj"></param>
        public static bool CheckPostCode(string obj)
        {
            if (obj == null) return false;
            // Exactly six digits 0–9, so "100000" passes and "10000" or "1000000" fail.
            Regex reg = new Regex("^[0-9]{6}$");
            if (reg.IsMatch(obj.ToString())) return true;
            else
                return false;
        }
        /// <summary>
        /// 是否固定电话
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static bool IsTel(string source)
        {
            if (string.IsNullOrEmpty(source)) return false;
            // The first alternative matches eleven digits anywhere in the string. Otherwise the
            // whole string must be 7–8 digits, optionally led by a 3–4 digit area code and a dash,
            // and optionally followed by a dash and a 1–4 digit extension. Example:
            // "010-12345678-123" passes.
            Regex reg = new Regex(@"((\d{11})|^((\d{7,8})|(\d{4}|\d{3})-(\d{7,8})|(\d{4}|\d{3})-(\d{7,8})-(\d{4}|\d{3}|\d{2}|\d{1})|(\d{7,8})-(\d{4}|\d{3}|\d{2}|\d{1}))$)");
            if (reg.IsMatch(source.ToString())) return true;
            else
                return false;
        }
        /// <summary>
        /// 判断地址是否有效
        /// </summary>
        /// <param name="AddressStr"></param>
        /// <returns></returns>
        public static bool IsAddress(string AddressStr)
        {
            // Only length is checked: 11 characters pass, 10 do not.
            if (AddressStr.Length > 10) return true;
            else
                return false;

        }
    }
}
