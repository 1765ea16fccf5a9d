/*
 * Reads weights from a serial-port scale and returns them as text. InitCom builds and opens the
 * port and must run first, because sp starts null. Each ReadInfo call waits Speed milliseconds,
 * reads whatever bytes are buffered as ASCII, and then picks a parsing rule in DecodeWeightData
 * based on frame length or on markers: '=', "enter", "GS," or "NT,". Sign characters and spaces
 * are removed from the result. A failed parse yields "0.00", and an empty read becomes "0", which
 * also decodes to "0.00".
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;

namespace PelnoTix.Controls
{
    /// <summary>
    /// 针对量子精灵的,SETUP：$56 D
    /// CFG0：$6B DR 0 0 0 4 0 1 C F R
    /// CFG1：$6B DR 1 0 5 EE 9F 20 40 0 S R
    /// CFG2：$6B DR 2 14 20 3E 0 0 0 0 0 R
    /// CFG3：$6B DR 3 14 20 3E 0 0 0 0 0 R
    /// </summary>
    public class WeightReader : IDisposable
    {
        /// <summary>
        /// 运行串口对象，由于重量的变化是连续的、可以反复读取获得信息
        /// </summary>
        private SerialPort sp = null;
        /// <summary>
        /// 串口读取数据的间隔
        /// </summary>
        private int _speed = 300;

        /// <summary>
        /// 数据长度
        /// </summary>
        private int datalength = 0; 
        /// <summary>
        /// Sets the pause in milliseconds taken before each read. It defaults to 300, and the
        /// setter rejects anything under 100.
        /// </summary>
        public int Speed
        {
            get
            {
                return _speed;
            }
            set
            {
                if (value < 100) throw new Exception("串口读取缓冲时间不能小于100毫秒!");
                _speed = value;
            }
        }
        /// <summary>
        /// 初始化串口
        /// </summary>
        /// <param name="PortName">串口名称</param>
        /// <param name="BaudRate">传输波特率</param>
        /// <param name="bits">停止位</param>
        /// <param name="databits">数据位</param>
        /// <param name="ReOpen">是否强制重新打开</param>
        /// <returns>成功打开串口返回true</returns>
        public bool InitCom(string PortName, int BaudRate, int bits, int databits, bool ReOpen)
        {
            // The current _speed is passed through, so re-initialising goes through the Speed
            // setter check again.
            return InitCom(PortName, BaudRate, _speed, bits, databits, ReOpen);
        }


        private bool InitCom(string PortName, int BaudRate, int Speed, int bits, int databits, bool ReOpen)
        {
            try
            {
                // The previous port is closed only when it exists, is open and ReOpen is true.
                if (sp != null && sp.IsOpen && ReOpen)
                {
                    sp.Close();
                }
                //创建新的串口                
                sp = new SerialPort(PortName, BaudRate, Parity.None, databits);
                // This threshold only governs when the DataReceived event fires; ReadCom polls
                // BytesToRead instead.
                sp.ReceivedBytesThreshold = 10; // 满足至少接收到10个字符
                sp.Handshake = Handshake.None;
                sp.Parity = Parity.None;
                // The cast maps the number directly onto the enum: 0 None, 1 One, 2 Two, 3
                // OnePointFive.
                sp.StopBits = (StopBits)bits;
                sp.ReadBufferSize = 56;
                sp.ReadTimeout = 600;
                sp.WriteTimeout = 600;
                // Assigning through the setter means a Speed under 100 throws here, and the catch
                // below reports it as an init failure.
                this.Speed = Speed;
                if (!sp.IsOpen)
                {
                    sp.Open();
                }
                return true;
            }
            catch
            {
                // Every failure, including a bad name, a busy port or an invalid speed, is
                // rethrown as one generic message, and the inner exception is dropped.
                throw new Exception(string.Format("无法初始化串口{0}!", PortName));
            }

        }

        public string ReadInfo()
        {
            if (!sp.IsOpen) sp.Open();
            string s = ReadCom(); //读取数据
            // For example, "+ 12.345" becomes "12.345". Removing "-" also removes a minus sign, so
            // negative readings come back unsigned. An empty read returns "0", which matches no
            // rule and becomes "0.00".
            return DecodeWeightData(s, s.Length).Replace("+", "").Replace("-", "").Replace(" ", "");
        }

        /// <summary>
        /// 调用串口，读取串口数据
        /// </summary>
        /// <returns></returns>
        private string ReadCom()
        {


            if (sp.IsOpen)
            {
                //缓冲时间，保证数据从串口传递过来
                Thread.Sleep(_speed);
                // The sleep above lets a frame build up in the buffer; exactly the bytes counted
                // at this moment are read.
                string src = "";
                int length = sp.BytesToRead;

                byte[] portdata = new byte[length];

                sp.Read(portdata, 0, length);

                src = Encoding.ASCII.GetString(portdata);
                // datalength is recorded, but ReadInfo passes s.Length to the decoder instead.
                datalength = src.Length;
                if (src == "")
                {

                    // "0" is used rather than "", so the decoder still receives a non-empty
                    // string.
                    return "0";
                }
                else
                    sp.Dispose();
                return src;
            }
            else
                return "";
        }



        /// <summary>
        /// 从串口发过来的数据中解析出信息
        /// </summary>
        /// <param name="srcString">串口发过来的数据</param>
        /// <param name="length">返回值长度</param>
        /// <returns>数据解析结果</returns>
        private string DecodeWeightData(string srcString, int length)
        {
            //电子秤的型号为METTLER TOLEDO XSR005DU
            //返回数据协议格式为：(可以有两种 ST|US)+ "数据" + "空格" + "单位":
            //数据范围7位 -9999999 -- 7777777 
            //单位范围-- kg
            //格式大概为 GS,     7777777 kg
            //或者、NT,      7777777 kg
            try
            {
                if (length == 16)
                {
                    // A 16-character frame is handled by position alone: 10 characters starting at
                    // index 4, trimmed.
                    return srcString.Substring(4, 10).Trim();
                }
                else if (srcString.IndexOf('=') >= 0)
                {
                    // Matches wherever the '=' falls, including the first character.
                    return StrResv(srcString, "=");

                }
                else if (srcString.Length > 13 && srcString.Contains("enter") && srcString.Length % 14 == 0)
                {
                    // Frames containing "enter" are treated as 14-character blocks. Only the last
                    // block is kept, so a 28-character input keeps characters 14 to 27 and returns
                    // the first 7 of them.
                    srcString = srcString.Substring(srcString.Length - 14, 14);
                    return srcString.Substring(0, 7);
                }
                else if (!srcString.Contains("enter") && !srcString.Contains("="))
                {
                    // This branch is reached only without '=' and without "enter". "GS," is
                    // checked before "NT,", so a frame containing both parses as GS.
                    if (srcString.Contains("GS,"))
                    {
                        // The value is the 8 characters right after the 3-character header. If the
                        // string is too short, DecodeValue returns "0.00".
                        return DecodeValue("GS,", 3, 8, srcString);
                    }
                    else if (srcString.Contains("NT,"))
                    {
                        return DecodeValue("NT,", 3, 8, srcString);
                    }

                    else
                    {
                        return "0.00";
                    }
                }
                else
                {
                    return "0.00";
                }
            }
            catch (Exception ex)
            {
                // This catches substring overruns, for example in the fixed-length and "enter"
                // branches.
                return "0.00";
            }


        }

        /// <summary>
        /// 在串口发过来的数据中获取信息
        /// </summary>
        /// <param name="head">要查找的头指示字符，比如为“GS，”</param>
        /// <param name="intervalLen">所有要匹配的数据头前面的位置一样的相对固定位置的长度，比如为“3”</param>
        /// <param name="valueLen">要获取的长度,比如为“8”</param>
        /// <param name="src">原始字符</param>
        /// <returns></returns>
        private string DecodeValue(string head, int intervalLen, int valueLen, string src)
        {
            // If head is missing, findindex is -1 and the cut starts at intervalLen - 1, so
            // callers check Contains first.
            int findindex = src.IndexOf(head);

            try
            {

                // intervalLen is measured from the start of the header, so 3 skips "GS," itself.
                return src.Substring(findindex + intervalLen, valueLen);

            }
            //无法截取出数据时，返回默认的0.00
            catch (Exception ex)
            {
                return "0.00";
            }
        }
        /// <summary>
        /// 截取第一个=后面的7位，然后反转。
        /// </summary>
        /// <param name="str"></param>
        /// <param name="splitstr"></param>
        /// <returns></returns>
        private string StrResv(string str, string splitstr)
        {
            string resStr;
            try
            {
                // At least two '=' characters with something between the first and last are
                // required; a single '=' gives a difference of 0.
                if (str.LastIndexOf('=') - str.IndexOf('=') > 1)
                {
                    // The 7 characters after the first '=' are reversed, so "=5.43210=" yields
                    // "01234.5".
                    string temp1 = str.Substring(str.IndexOf('=') + 1, 7);
                    char[] temp2 = temp1.ToCharArray();
                    Array.Reverse(temp2);
                    return new string(temp2);
                }
                else
                    return "0.00";
            }
            catch (Exception es)
            {
                // If fewer than 7 characters follow the '=', a message box appears before falling
                // back to "0.00".
                MessageBox.Show(es.ToString());
                return "0.00";
            }
        }

        /// <summary>
        /// 解析电子秤返回的值的单位
        /// </summary>
        /// <param name="srcString"></param>
        /// <returns></returns>
        private string DecodeWeightUnit(string srcString)
        {
            if (srcString.Contains("GS,"))
            {
                // Offset 11 is 3 (the header) plus 8 (the value), so the unit is read as the 2
                // characters that follow the weight.
                return DecodeValue("GS,", 11, 2, srcString);
            }
            else if (srcString.Contains("NT,"))
            {
                return DecodeValue("NT,", 11, 2, srcString);
            }
            else
            {
                // When neither header is present, a message string is returned instead of a unit.
                return "电子秤协议不符合！";
            }
        }

        /// <summary>
        /// 解析百分比数据
        /// </summary>
        /// <param name="srcString"></param>
        /// <returns></returns>
        private string DecodePercentage(string srcString)
        {
            // This takes 14 characters after the 4-character "U.W." marker.
            return DecodeValue("U.W.", 4, 14, srcString); ;
        }

        /// <summary>
        /// 解析分量数据
        /// </summary>
        /// <param name="srcString"></param>
        /// <returns></returns>
        private string DecodeQualityData(string srcString)
        {
            return DecodeValue("PCS", 3, 9, srcString);
        }
        /// <summary>
        /// 解析分量单位
        /// </summary>
        /// <param name="srcString"></param>
        /// <returns></returns>
        private string DecodeQualityUnit(string srcString)
        {
            // Offset 12 is 3 (the header) plus the 9 value characters read by DecodeQualityData,
            // so the unit follows the count.
            return DecodeValue("PCS", 12, 3, srcString);
        }



        public void Dispose()
        {

            // Calling this before InitCom does nothing, because sp is null then.
            if (sp != null && sp.IsOpen)
            {
                sp.Close();
            }

        }
    }
}
