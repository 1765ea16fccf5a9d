/*
 * Static string helpers: stripping a fixed character set, truncating to a length, spelling a
 * decimal amount as Chinese capital-numeral currency text, reading elements from an XML string,
 * and turning a JSON fragment into XML under a ydinfo root. The XML helpers log failures through
 * LogManager under AppConfiger.LogsDir and return null or an empty string rather than throw.
 */
using System;
using System.Xml;
using Newtonsoft.Json;
using MeldeNix;

namespace MeldeNix
{
    /// <summary>
    /// StringCode 的摘要说明
    /// 进行字符串操作
    /// </summary>
    public class StringCode
    {
        public StringCode()
        {

        }

        /// <summary>
        /// 将（#%&+<>"'）样式的字符转为空  (防止SQL注入和XSS)
        /// </summary>
        /// <param name="content">当前字符串</param>
        public static string ReplaceString(string content)
        {
            // Empty input is returned as is, and null input throws on Length; each token is
            // removed everywhere it occurs, one token after another.
            if (content.Length > 0)
            {
                string[] strList = new string[] { "#", "%", "&", "+", "{", "}", "<", ">", "\"", "'", "&quot" };
                for (int i = 0; i < strList.Length; i++)
                {
                    content = content.Replace(strList[i], "");
                }
            }
            return content;
        }


        /// <summary>
        /// 截取字符串
        /// </summary>
        /// <param name="content">当前字符</param>
        /// <param name="length">截取长度</param>
        public static string SubString(string content, int length)
        {
            string resultContent = "";
            int currenLength = content.Length;
            // Strings shorter than length come back whole; otherwise the first length characters
            // are kept, e.g. "abcdef" with 4 gives "abcd".
            if (currenLength < length)
            {
                resultContent = content;
            }
            else
            {
                resultContent = content.Substring(0, length);
            }
            return resultContent;
        }


        /// <summary>
        /// 金额转大写
        /// 仅能对小于999,999,999,999,999(大约小于9千万亿)，对无余额及小数的长度不用限制
        /// </summary>
        /// <param name="amount"></param>
        /// <returns></returns>
        public static string Change2Upper(decimal amount)
        {
            // s1 maps a digit to its numeral by index; s2 holds the 15 units from 万 (highest) down
            // to 分.
            string s1 = "零壹贰叁肆伍陆柒捌玖";
            string s2 = "万仟佰拾亿仟佰拾万仟佰拾元角分";
            string s3 = string.Empty; //取出每一位
            string post = string.Empty; //金额转成的整数字符串
            string s4 = string.Empty; //人民币汉语大写金额形式
            string v1 = string.Empty;
            string v2 = string.Empty;
            int ii = 0; //连续零的个数
            int digit = 0; //当前位的数字
            int j = 0;
            // The sign is dropped and the value rounded to cents, with midpoints going to even, so
            // -12.345 becomes the digit string "1234".
            amount = Math.Round(Math.Abs(amount), 2); //四舍五入保留两位小数并取绝对值
            post = ((long)(amount * 100)).ToString();//将金额到转成整数

            j = post.Length;
            // More than 15 digits, cents included, have no units left to pair with.
            if (j > 15)
            {
                return "溢出";
            }
            // Keeps the last j units so the final digit lines up with 分; for 1005.20, post
            // "100520" leaves 仟佰拾元角分.
            s2 = s2.Substring(15 - j);
            //循环取出每一位，需要对应的汉语大写数字，并加在整数部分的右边
            for (int i = 0; i < j; i++)
            {
                s3 = post.Substring(i, 1);
                digit = Convert.ToInt32(s3);
                // Positions j-3, j-7, j-11 and j-15 are the 元, 万, 亿 and top 万 slots, where a zero
                // may still need its unit written; any other zero only extends the zero run ii.
                if (i != (j - 3) && i != (j - 7) && i != (j - 11) && i != (j - 15))
                {
                    if (s3 == "0")
                    {
                        v1 = "";
                        v2 = "";
                        ii++;
                    }
                    else if (s3 != "0" && ii != 0)
                    {
                        v1 = "零" + s1.Substring(digit, 1);
                        v2 = s2.Substring(i, 1);
                        ii = 0;
                    }
                    else
                    {
                        v1 = s1.Substring(digit, 1);
                        v2 = s2.Substring(i, 1);
                        ii = 0;
                    }
                }
                else
                {
                    if (s3 != "0" && ii != 0)
                    {
                        v1 = "零" + s1.Substring(digit, 1);
                        v2 = s2.Substring(i, 1);
                        ii = 0;
                    }
                    else if (s3 != "0" && ii == 0)
                    {
                        v1 = s1.Substring(digit, 1);
                        v2 = s2.Substring(i, 1);
                        ii = 0;
                    }
                    else if (s3 == "0" && ii >= 3)
                    {
                        // Three or more zeros before a slot mean its group is empty, so neither
                        // digit nor unit is written here.
                        v1 = "";
                        v2 = "";
                        ii++;
                    }
                    else
                    {
                        // With fewer zeros before it, the slot's unit is still written; for
                        // example, 10.00 reaches 元 here and reads 壹拾元整.
                        if (j >= 11)
                        {
                            v1 = "";
                            v2 = s2.Substring(i, 1);
                            ii++;
                        }
                        else
                        {
                            v1 = "";
                            v2 = s2.Substring(i, 1);
                            ii++;
                        }
                    }
                }
                // 亿 and 元 are written even after long zero runs: 10,000.00 skips 元 above, gets it
                // back here, and reads 壹万元整.
                if (i == (j - 11) || i == (j - 3))
                {
                    v2 = s2.Substring(i, 1);
                }
                s4 = s4 + v1 + v2;
                // A zero in the 分 place ends the text with 整; 1005.20 traces to 壹仟零伍元贰角整.
                if (i == j - 1 && s3 == "0")
                {
                    s4 = s4 + '整';
                }
            }
            // For zero the loop leaves only 整, so the full zero form replaces it.
            if (amount == 0)
            {
                s4 = "零元整";
            }
            return s4;
        }


        /// <summary>
        /// 根据节点名称获取节点列表集合
        /// </summary>
        /// <param name="responeXml"></param>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public static XmlNodeList GetNodeList(string responeXml, string nodeName)
        {
            // Null or empty input returns null without logging, the same result as a parse
            // failure.
            if (string.IsNullOrEmpty(responeXml)) return null;
            XmlNodeReader reader = null;
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(responeXml);
                return xmlDocument.GetElementsByTagName(nodeName);
            }
            catch (XmlException ex)
            {
                // Only XmlException is caught and logged; other exceptions propagate to the
                // caller.
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\System", "Read XML File Error", String.Format("Read XML File Error:{0}{1}", ex.Message, ex.StackTrace));
                return null;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }


        /// <summary>
        /// 将json数据转换为XML格式的数据（只针对韵达平台提供的数据格式进行转换）
        /// </summary>
        public static string Json2XML(string nodeName)
        {
            string xml = string.Empty;
            try
            {
                if (nodeName.Length > 0)
                {
                    //以下转换json为xml采用的格式为：2.4
                    nodeName = "{\"ydinfo\":" + nodeName.Substring(nodeName.IndexOf("{"), nodeName.IndexOf("}") - nodeName.IndexOf("{") + 1) + "}";

                    XmlDocument xmlDoc = new XmlDocument();
                    XmlNodeList nodeList = null;
                    // ydinfo becomes the root element, giving <ydinfo><a>1</a></ydinfo> for the
                    // example.
                    xmlDoc = JsonConvert.DeserializeXmlNode(nodeName);
                    //Root为单号 需要该节点获取到的对象集合
                    nodeList = xmlDoc.GetElementsByTagName("ydinfo");
                    if (nodeList != null)
                    {
                        xml = JsonConvert.DeserializeXmlNode(nodeName).OuterXml;
                    }
                }
            }
            catch (Exception ex)
            {
                // Input without braces, null input or invalid JSON lands here; the error is logged
                // under the YD folder and an empty string is returned.
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\YD", "获取二维码时转换json异常", "韵达转换json异常:" + ex.Message);
            }
            return xml;
        }
    }
}
