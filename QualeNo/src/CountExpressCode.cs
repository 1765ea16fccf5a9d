/*
 * Computes the next waybill number from the previous one for a fixed set of carrier types, each
 * with its own layout. Depending on the type, it keeps a prefix and suffix around an incremented
 * serial with a recomputed check digit, increments a plain serial, or does arithmetic on the whole
 * number based on its last digit. An unknown type returns an empty string.
 */
namespace QualeNo
{
    internal class CountExpressCode
    {
        /// <summary>
        /// 根据上一个快递单号计算下一个快递单号
        /// </summary>
        /// <param name="strPreCode">上一个单号</param>
        /// <param name="strType">快递类型</param>
        /// <returns></returns>
        public static string GetNextExpressCode(string strPreCode, string strType)
        {
            switch (strType)
            {
                case "EMS":
                    {
                        // Thirteen-character layout: two-character prefix, eight-digit serial,
                        // check digit at index 10, and a two-character suffix kept as is.
                        string strPrefix = strPreCode.Substring(0, 2);
                        string strSuffix = strPreCode.Substring(11, 2);
                        string strNumber = strPreCode.Substring(2, 8);
                        string strNext = (int.Parse(strNumber) + 1).ToString().PadLeft(8, '0');
                        // The check digit is 11 minus the weighted digit sum mod 11, with 11
                        // becoming 5 and 10 becoming 0. For serial 12345679 the sum is 211, and
                        // 211 mod 11 is 2, so the check digit is 9.
                        int iCheck = 11 - (int.Parse(strNext.Substring(0, 1)) * 8
                            + int.Parse(strNext.Substring(1, 1)) * 6
                            + int.Parse(strNext.Substring(2, 1)) * 4
                            + int.Parse(strNext.Substring(3, 1)) * 2
                            + int.Parse(strNext.Substring(4, 1)) * 3
                            + int.Parse(strNext.Substring(5, 1)) * 5
                            + int.Parse(strNext.Substring(6, 1)) * 9
                            + int.Parse(strNext.Substring(7, 1)) * 7) % 11;
                        string strCheck = iCheck.ToString();
                        strCheck = strCheck == "11" ? "5" : strCheck.Substring(strCheck.Length - 1, 1);
                        return strPrefix + strNext + strCheck + strSuffix;
                    }
                case "普通":
                    {
                        // The last five characters are the serial and everything before them is
                        // kept: AB00099 becomes AB00100.
                        string strPrefix = strPreCode.Substring(0, strPreCode.Length - 5);
                        string strSerial = strPreCode.Substring(strPrefix.Length, 5);
                        strSerial = (int.Parse(strSerial) + 1).ToString().PadLeft(5, '0');
                        return strPrefix + strSerial;
                    }
                case "顺丰":
                    {
                        // Twelve-character layout: three-character prefix, eight-digit serial at
                        // indexes 3 to 10, and a check digit at index 11 derived from the previous
                        // check digit and the old serial's last digits.
                        string strPrefix = strPreCode.Substring(0, 3);
                        string strNext = (long.Parse(strPreCode.Substring(3, 8)) + 1L).ToString().PadLeft(8, '0');
                        int iNinth = int.Parse(strPreCode.Substring(8, 1));
                        int iTenth = int.Parse(strPreCode.Substring(9, 1));
                        int iEleventh = int.Parse(strPreCode.Substring(10, 1));
                        int iCheck = int.Parse(strPreCode.Substring(11, 1));
                        // The branches below cover every digit combination. If the old last serial
                        // digit is not 9, the check digit drops by one and wraps 0 to 9, so
                        // XYZ123456785 gives XYZ123456794. If it is 9, the step depends on the
                        // digits at indexes 9 and 8, so XYZ123456794 gives XYZ123456800.
                        if (iEleventh != 9 && iCheck != 0)
                        {
                            return strPrefix + strNext + (iCheck - 1).ToString();
                        }
                        if (iEleventh != 9 && iCheck == 0)
                        {
                            return strPrefix + strNext + (iCheck + 9).ToString();
                        }
                        if (iEleventh == 9 && "0,1,2,4,5,7,8".IndexOf(iTenth.ToString()) >= 0)
                        {
                            return strPrefix + strNext + ((iCheck + 10 - 4) % 10).ToString();
                        }
                        if (iEleventh == 9 && "3,6".IndexOf(iTenth.ToString()) >= 0)
                        {
                            return strPrefix + strNext + ((iCheck + 10 - 5) % 10).ToString();
                        }
                        if (iNinth % 2 == 1 && iTenth == 9 && iEleventh == 9)
                        {
                            return strPrefix + strNext + ((iCheck + 10 - 7) % 10).ToString();
                        }
                        if (iNinth % 2 == 0 && iTenth == 9 && iEleventh == 9)
                        {
                            return strPrefix + strNext + ((iCheck + 10 - 8) % 10).ToString();
                        }
                        break;
                    }
                case "龙邦":
                    {
                        // This case and the next treat the whole code as a number. A last digit of
                        // 6 adds 4 and any other adds 11, so 1006 becomes 1010 and 1003 becomes
                        // 1014. Leading zeros are lost in the round trip through long.
                        string strLast = strPreCode.Substring(strPreCode.Length - 1, 1);
                        return strLast == "6" ? (long.Parse(strPreCode) + 4L).ToString() : (long.Parse(strPreCode) + 11L).ToString();
                    }
                case "全一":
                    {
                        string strLast = strPreCode.Substring(strPreCode.Length - 1, 1);
                        return strLast == "6" ? (long.Parse(strPreCode) + 4L).ToString() : (long.Parse(strPreCode) + 11L).ToString();
                    }
                case "天天":
                    {
                        // A last digit of 0, 1 or 2 adds 17, and any other adds 7: 1000 becomes
                        // 1017 and 1005 becomes 1012.
                        long lLast = long.Parse(strPreCode) % 10L;
                        if (lLast == 0L || lLast == 1L || lLast == 2L)
                        {
                            return (long.Parse(strPreCode) + 17L).ToString();
                        }
                        return (long.Parse(strPreCode) + 7L).ToString();
                    }
                case "宅急送":
                    {
                        // Adds 11 when the last digit is below 6 and 4 otherwise: 1003 becomes
                        // 1014 and 1007 becomes 1011.
                        return (long.Parse(strPreCode) + 10L + (long.Parse(strPreCode) % 10L < 6L ? 1 : -6)).ToString();
                    }
            }
            return "";
        }
    }
}
