/*
 * Static helpers used across the program: string slicing, conversion of a money amount into
 * Chinese uppercase financial numerals, MD5 hex hashing, an HTTP form POST, lookup of a value in
 * an XML string, XML-to-DataSet readers and a daily error log. The only state these members share
 * is the file system. GetConfigPath finds a UserData folder beside the startup folder, and
 * WriteError writes its logs beneath it. PostWebRequest reports its failures through WriteError
 * instead of throwing. The XML readers set XmlResolver to null before parsing, so external
 * entities and DTDs are not resolved.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace QualeNo
{
    public class CommHelper
    {
        /// <summary>
        /// 当前数据库名称
        /// </summary>
        public static string DBName
        {
            get
            {
                // The setting is read again on each access. Dots and single quotes are stripped
                // before splitting on commas, so a value like 'srv','erp.' becomes srv,erp and
                // yields erp. Any other count of parts, including a value with no comma, gives an
                // empty name.
                string[] arrSwitch = wfp.Server.WFPWS_DataSource.DBSwitch.Replace(".", "").Replace("'", "").Split(new char[] { ',' });
                if (arrSwitch.Length == 2)
                {
                    return arrSwitch[1];
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// 分割字符串
        /// </summary>
        public static string[] strSplit(string str, string splitStr)
        {
            // Every character of splitStr is a separate delimiter, not a substring:
            // strSplit("a-b_c", "-_") gives a, b and c, and adjacent delimiters produce empty
            // entries.
            return str.Split(splitStr.ToCharArray());
        }

        /// <summary>
        /// 截取字符串
        /// </summary>
        public static string strSub(string str, int length)
        {
            string strResult = "";
            int iLength = str.Length;
            // Returns at most length characters, and shorter strings come back unchanged:
            // strSub("abc", 5) is "abc" and strSub("abcdef", 4) is "abcd".
            if (iLength < length)
            {
                strResult = str;
            }
            else
            {
                strResult = str.Substring(0, length);
            }
            return strResult;
        }

        /// <summary>
        /// 替换字符串
        /// </summary>
        public static string strReplace(string str, string replaceStr, string newStr)
        {
            return str.Replace(replaceStr, newStr);
        }

        /// <summary>
        /// 金额转换为人民币大写
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public static string CmycurD(decimal num)
        {
            // Digit glyphs are indexed by digit value. The unit string has 15 places, largest
            // first, one for each digit of the amount counted in cents.
            string strDigits = "零壹贰叁肆伍陆柒捌玖";
            string strUnits = "万仟佰拾亿仟佰拾万仟佰拾元角分";
            string strDigit = "";
            string strNumber = "";
            string strResult = "";
            int i, iLength;
            string strChinese = "";
            string strUnit = "";
            int iZeroCount = 0;
            int iValue;

            // The sign is dropped and the value is rounded to cents, then written as an integer
            // string of cents: 1234.56 becomes "123456".
            num = Math.Round(Math.Abs(num), 2);
            strNumber = ((long)(num * 100)).ToString();
            iLength = strNumber.Length;
            // Sixteen or more digits, meaning amounts of 10^13 or more, have no unit left, so the
            // overflow text is returned instead.
            if (iLength > 15)
            {
                return "溢出";
            }
            // Right-aligns the units with the digits. For six digits, Substring(9) leaves 仟佰拾元角分,
            // so digit i always pairs with unit i.
            strUnits = strUnits.Substring(15 - iLength);

            for (i = 0; i < iLength; i++)
            {
                strDigit = strNumber.Substring(i, 1);
                iValue = Convert.ToInt32(strDigit);
                // Positions iLength-3, -7, -11 and -15 are the 元, 万, 亿 and top 万 places. At any
                // other place a zero prints nothing and is only counted. The next non-zero digit
                // then gets a single 零 in front, however many zeros came before it.
                if (i != (iLength - 3) && i != (iLength - 7) && i != (iLength - 11) && i != (iLength - 15))
                {
                    if (strDigit == "0")
                    {
                        strChinese = "";
                        strUnit = "";
                        iZeroCount++;
                    }
                    else if (strDigit != "0" && iZeroCount != 0)
                    {
                        strChinese = "零" + strDigits.Substring(iValue, 1);
                        strUnit = strUnits.Substring(i, 1);
                        iZeroCount = 0;
                    }
                    else
                    {
                        strChinese = strDigits.Substring(iValue, 1);
                        strUnit = strUnits.Substring(i, 1);
                        iZeroCount = 0;
                    }
                }
                else
                {
                    // At a group place a non-zero digit prints normally. A zero there adds to the
                    // zero count, and whether its unit is printed depends on how many zeros are
                    // pending and how long the amount is.
                    if (strDigit != "0" && iZeroCount != 0)
                    {
                        strChinese = "零" + strDigits.Substring(iValue, 1);
                        strUnit = strUnits.Substring(i, 1);
                        iZeroCount = 0;
                    }
                    else if (strDigit != "0" && iZeroCount == 0)
                    {
                        strChinese = strDigits.Substring(iValue, 1);
                        strUnit = strUnits.Substring(i, 1);
                        iZeroCount = 0;
                    }
                    else if (strDigit == "0" && iZeroCount >= 3)
                    {
                        strChinese = "";
                        strUnit = "";
                        iZeroCount++;
                    }
                    else if (iLength >= 11)
                    {
                        strChinese = "";
                        iZeroCount++;
                    }
                    else
                    {
                        strChinese = "";
                        strUnit = strUnits.Substring(i, 1);
                        iZeroCount++;
                    }
                }
                // The 亿 and 元 units are always written when their place is reached, even if that
                // whole group is zero, so 100 still reads 壹佰元.
                if (i == (iLength - 11) || i == (iLength - 3))
                {
                    strUnit = strUnits.Substring(i, 1);
                }
                strResult = strResult + strChinese + strUnit;

                // A zero in the last (分) place appends 整. Traced through the code, 100 gives 壹佰元整,
                // 0.50 gives 伍角整, and 1234.56 gives 壹仟贰佰叁拾肆元伍角陆分 with no suffix.
                if (i == iLength - 1 && strDigit == "0")
                {
                    strResult = strResult + '整';
                }
            }
            // Without this override, zero would come out as just 整, because its single digit
            // writes nothing but the suffix.
            if (num == 0)
            {
                strResult = "零元整";
            }
            return strResult;
        }

        /// <summary>
        /// MD5加密
        /// </summary>
        /// <param name="pass"></param>
        /// <returns></returns>
        public static string MD5Encrypt(string pass)
        {
            // Hashes the bytes produced by Encoding.Default, so for non-ASCII input the digest
            // depends on that platform encoding. The result is 32 lowercase hex characters, with
            // BitConverter's dashes removed.
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] hash = md5.ComputeHash(Encoding.Default.GetBytes(pass));
            return BitConverter.ToString(hash).Replace("-", "").ToLower();
        }

        /// <summary>
        /// 获取用户数据目录
        /// </summary>
        /// <returns></returns>
        public static string GetConfigPath()
        {
            // Drops the last folder of the startup path and rebuilds the rest with backslashes.
            // For example, C:\App\bin gives C:\App\UserData\, and the trailing separator lets
            // callers append a name directly. A single-segment path yields just \UserData\.
            string[] arrPath = Application.StartupPath.Split(new char[] { '\\', '/' });
            string strParentPath = "";
            for (int i = 0; i < arrPath.Length - 1; i++)
            {
                if (i == arrPath.Length - 2)
                    strParentPath += arrPath[i];
                else
                    strParentPath = strParentPath + arrPath[i] + "\\";
            }
            return strParentPath + "\\UserData\\";
        }

        /// <summary>
        /// POST请求
        /// </summary>
        /// <param name="postUrl"></param>
        /// <param name="paramData"></param>
        /// <param name="dataEncode"></param>
        /// <returns></returns>
        public static string PostWebRequest(string postUrl, string paramData, Encoding dataEncode)
        {
            // Every failure, from building the URI to reading the reply, is logged through
            // WriteError and returns an empty string, the same value as an empty response body.
            string strResult = string.Empty;
            try
            {
                byte[] byteArray = dataEncode.GetBytes(paramData);
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                webRequest.Method = "POST";
                // Each call uses HTTP/1.0 without keep-alive and a 100-second timeout.
                // ContentLength is the count of encoded bytes, not the count of characters.
                webRequest.KeepAlive = false;
                webRequest.ProtocolVersion = HttpVersion.Version10;
                webRequest.Timeout = 100000;
                webRequest.ContentType = "application/x-www-form-urlencoded";
                webRequest.ContentLength = byteArray.Length;
                Stream newStream = webRequest.GetRequestStream();
                newStream.Write(byteArray, 0, byteArray.Length);
                HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse();
                // The reply is decoded with the same encoding used for the request body, whatever
                // charset the server declares.
                StreamReader reader = new StreamReader(response.GetResponseStream(), dataEncode);
                strResult = reader.ReadToEnd();
                reader.Close();
                response.Close();
                newStream.Close();
            }
            catch (Exception ex)
            {
                WriteError("http上传异常：" + ex.Message);
            }
            return strResult;
        }

        /// <summary>
        /// 获取XML中某节点的值
        /// </summary>
        /// <param name="xmlContent"></param>
        /// <param name="xmlKey"></param>
        /// <returns></returns>
        public static string GetXmlValue(string xmlContent, string xmlKey)
        {
            string strValue = "";
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xmlContent);
            // Only direct children of the root element are checked, and names match
            // case-insensitively. When several children match, the last one wins; no match returns
            // an empty string. Malformed XML throws from LoadXml to the caller.
            XmlNodeList nodeList = xmlDoc.DocumentElement.ChildNodes;
            foreach (XmlElement element in nodeList)
            {
                if (element.Name.ToLower() == xmlKey.ToLower())
                {
                    strValue = element.InnerText;
                }
            }
            return strValue;
        }

        /// <summary>
        /// XML字符串转换为DataSet
        /// </summary>
        /// <param name="xmlStr"></param>
        /// <returns></returns>
        public static DataSet ConvertToDateSetByXmlString(string xmlStr)
        {
            // An empty string returns null rather than an empty DataSet. Parse errors are rethrown
            // to the caller after the readers are closed.
            if (xmlStr.Length > 0)
            {
                StringReader stringReader = null;
                XmlTextReader xmlReader = null;
                try
                {
                    DataSet ds = new DataSet();
                    stringReader = new StringReader(xmlStr);
                    xmlReader = new XmlTextReader(stringReader);
                    xmlReader.XmlResolver = null;
                    ds.ReadXml(xmlReader);
                    return ds;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (xmlReader != null)
                    {
                        xmlReader.Close();
                        stringReader.Close();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// XML字符串转换为DataSet
        /// </summary>
        /// <param name="xmlStr"></param>
        /// <returns></returns>
        public static DataSet XmlToDataSet(string xmlStr)
        {
            // Same conversion as ConvertToDateSetByXmlString, except that a null input also
            // returns null.
            if (!string.IsNullOrEmpty(xmlStr))
            {
                StringReader stringReader = null;
                XmlTextReader xmlReader = null;
                try
                {
                    DataSet ds = new DataSet();
                    stringReader = new StringReader(xmlStr);
                    xmlReader = new XmlTextReader(stringReader);
                    xmlReader.XmlResolver = null;
                    ds.ReadXml(xmlReader);
                    return ds;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (xmlReader != null)
                    {
                        xmlReader.Close();
                        stringReader.Close();
                        stringReader.Dispose();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// XML文件转换为DataSet
        /// </summary>
        /// <param name="xmlFilePath"></param>
        /// <returns></returns>
        public static DataSet XmlFileToDataSet(string xmlFilePath)
        {
            // Stays null if the path is empty or loading the file fails. Because every exception
            // here is swallowed, a failure inside ReadXml returns the DataSet as far as it was
            // filled.
            DataSet ds = null;
            if (!string.IsNullOrEmpty(xmlFilePath))
            {
                StringReader stringReader = null;
                XmlTextReader xmlReader = null;
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;
                    // The file is first loaded into an XmlDocument, and its markup is then read
                    // back through a string reader into the DataSet.
                    xmlDoc.Load(xmlFilePath);
                    stringReader = new StringReader(xmlDoc.InnerXml);
                    xmlReader = new XmlTextReader(stringReader);
                    xmlReader.XmlResolver = null;
                    ds = new DataSet();
                    ds.ReadXml(xmlReader);
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (xmlReader != null)
                    {
                        xmlReader.Close();
                        stringReader.Close();
                        stringReader.Dispose();
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// 写错误日志
        /// </summary>
        /// <param name="errorMessage"></param>
        public static void WriteError(string errorMessage)
        {
            // Every exception is swallowed, so logging never fails the caller, including
            // PostWebRequest's error path.
            try
            {
                // Logs go to a RMDYLogs folder under the UserData path, one file per day named by
                // year, month and day. Each entry is a header line, the local time in general
                // format, the message and a separator line.
                string strLogPath = GetConfigPath() + "RMDYLogs";
                if (!Directory.Exists(strLogPath))
                    Directory.CreateDirectory(strLogPath);
                string strFileName = strLogPath + "\\" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
                if (!File.Exists(strFileName))
                {
                    File.Create(strFileName).Close();
                }
                using (StreamWriter writer = File.AppendText(strFileName))
                {
                    writer.WriteLine(" 日志记录 : ");
                    writer.WriteLine("{0}", DateTime.Now.ToString("G"));
                    writer.WriteLine(errorMessage);
                    writer.WriteLine("___________________________________________________");
                    writer.Flush();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
