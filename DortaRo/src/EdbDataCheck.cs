/*
 * Base class for per-shop sync tasks, plus static helpers for the task's DataRow and for XML
 * replies. Set prepares an instance: it reads the account, platform, shop, retry and thread
 * settings from a task row into downLoaderInfo and builds the dated log paths under path. The
 * static helpers move the row's 开始时间/结束时间 window forward between fetches, split a total order
 * count into page ranges, and map XML nodes into rows through a dictionary whose values are node
 * specs. Those specs pass through UpdateRowSource to RowSourceGetStr, which joins text, or to
 * RowSourceGetInt, which evaluates arithmetic with DataTable.Compute; both helpers share the
 * static OpDic of literal tokens.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using EdbApi.Jobs;
using DortaRo.Common;
using DortaRo.Properties;

namespace DortaRo
{
    /// <summary>
    /// Derived tasks call Set before they use downLoaderInfo or the path fields; until then
    /// downLoaderInfo is null and filename, filepath and filepath_base are unset.
    /// </summary>
    public abstract class EdbDataCheck
    {
        /// <summary>
        /// 记录内容过大的日志地址
        /// </summary>
        public string path = Application.StartupPath + @"\UserData\";
        /// <summary>
        /// 失败重试次数
        /// </summary>
        public int retryMax = 5;
        /// <summary>
        /// 抓单多线程个数
        /// </summary>
        public int ThreadNum = 1;
        /// <summary>
        /// 抓单最大页
        /// </summary>
        public int MaxDownPageNo = 100;
        /// <summary>
        /// 操作类型
        /// </summary>
        public string Operation;
        /// <summary>
        /// 文件名
        /// </summary>
        public string filename;

        /// <summary>
        /// Set fills this with the dated folder of the operation, ending in a backslash:
        /// path\主帐号\平台类型\店铺编号\opType\yyyy-MM-dd\.
        /// </summary>
        public string filepath;
        /// <summary>
        /// 文件地址异常模式使用
        /// </summary>

        public string filepath_base;

        public string filename_detail;
        public string filename_list;
        public bool CanContinue = true;
        public string CanContinueMsg = "不可以重试";

        /// <summary>
        /// 运算符字典
        /// </summary>
        private static readonly Dictionary<string, string> OpDic = new Dictionary<string, string>();

        /// <summary>
        /// 线程等待事件
        /// </summary>
        public static IDownInfoHadler downInfoHandler { get; set; }

        /// <summary>
        /// 接收参数
        /// </summary>
        protected DownLoaderInfo downLoaderInfo { get; private set; }
        /// <summary>
        /// 公共日至界面
        /// </summary>
        private RichTextBox _rTxt;

        /// <summary>
        /// 公共日至界面
        /// </summary>
        public RichTextBox RTxt
        {
            get
            {
                return _rTxt;
            }
            set
            {
                _rTxt = value;

            }
        }
        /// <summary>
        /// 初始化任务参数及日志路径
        /// </summary>
        public void Set(DataRow dr, string opType, string runbatch)
        {
            // Each call creates a new DownLoaderInfo, so calling Set again discards earlier
            // values. rTxt is copied from _rTxt at this point, so RTxt must be assigned before Set
            // for the log box to reach downLoaderInfo.
            downLoaderInfo = new DownLoaderInfo();

            downLoaderInfo.runbatch = runbatch;
            // These columns and 操作类型 are read by indexer and must exist in the row's table; a
            // missing one throws ArgumentException.
            downLoaderInfo.dbswitch = dr["主帐号"].ToString();
            downLoaderInfo.platform = dr["平台类型"].ToString();
            downLoaderInfo.shopid = dr["店铺编号"].ToString();
            downLoaderInfo.rTxt = _rTxt;
            Operation = dr["操作类型"].ToString();

            // A missing column gives null here, and retryMax or ThreadNum then keeps its field
            // value.
            int parsedValue;
            // getRowColValue returns "1" for an empty cell, so an empty 失败重试次数 sets retryMax to 1.
            // Non-numeric text leaves the field unchanged.
            if (int.TryParse(getRowColValue(dr, "失败重试次数"), out parsedValue)) retryMax = parsedValue;
            if (int.TryParse(getRowColValue(dr, "线程数"), out parsedValue)) ThreadNum = parsedValue;

            // Placeholder {6} is the date and {5} the operation name, so the result is a file
            // named after the operation inside its date folder: for account A, platform P, shop S
            // and opType X it is path + A\P\S\X\yyyy-MM-dd\X.
            filename = string.Format(@"{0}{1}\{2}\{3}\{4}\{6}\{5}", path, downLoaderInfo.dbswitch, downLoaderInfo.platform,
                downLoaderInfo.shopid, opType, opType, DateTime.Now.ToString("yyyy-MM-dd"));
            filepath = string.Format(@"{0}{1}\{2}\{3}\{4}\{5}\", path, downLoaderInfo.dbswitch, downLoaderInfo.platform,
                downLoaderInfo.shopid, opType, DateTime.Now.ToString("yyyy-MM-dd"));
            // The same folder as filepath, minus the date level.
            filepath_base = string.Format(@"{0}{1}\{2}\{3}\{4}\", path, downLoaderInfo.dbswitch, downLoaderInfo.platform,
                downLoaderInfo.shopid, opType);
        }
        /// <summary>
        /// An empty cell returns "1". A missing column returns null, which callers' TryParse does
        /// not accept.
        /// </summary>
        public static string getRowColValue(DataRow dr, string ColName)
        {
            if (dr.Table.Columns.Contains(ColName))
            {
                return dr[ColName].ToString() == "" ? "1" : dr[ColName].ToString();
            }
            return null;
        }

        /// <summary>
        /// 抓单分页，根据订单数量，和分页大小
        /// 返回 分页参数   Start，End
        /// </summary>
        /// <param name="totalCount">订单总量</param>
        /// <param name="pageSize">分页订单数量</param>
        /// <param name="type">查询类型</param>
        /// <param name="split_Time">每批次查询时长</param>
        /// <param name="split_TimeB">时差 最大时间 10 240</param>
        /// <returns></returns>
        public static Dictionary<int, int> PageSplit(int totalCount, int pageSize, string type, out int split_Time, out int split_TimeB)
        {
            // Keys are the zero-based first page of each batch and values are the page where that
            // batch ends. pageSize must be above zero, because the method divides by it.
            Dictionary<int, int> di = new Dictionary<int, int>();

            //同步类型
            if (type == "同步订单") type = "增量";


            // Uses the local clock hour. Hours 22–23 and 0–5 count as night, when batches are
            // larger and split_Time is shorter.
            int nowHur = int.Parse(DateTime.Now.ToString("HH"));
            bool isNight;//晚上

            if (nowHur >= 22 || (nowHur >= 0 && nowHur <= 5))
                isNight = true;
            else
                isNight = false;

            int x = 0;//一批多页(一批多少页)   1000   2000
            // Only 增量 takes this branch, including 同步订单 after the mapping above. Any other type
            // text uses the full-sync sizing below.
            if (type == "增量")
            {
                #region 增量计算
                if (!isNight)
                {
                    // By day, a batch covers about 1000 orders when the total is under 20000 and
                    // 2000 otherwise. x is pages per batch, rounded up: pageSize 50 gives 20
                    // pages, and pageSize 300 gives 4 pages (1200 orders).
                    if (totalCount < 20000)
                    {
                        x = (int)Math.Ceiling((double)1000 / (double)pageSize);
                    }
                    else if (totalCount >= 20000 && totalCount < 50000)
                    {
                        x = (int)Math.Ceiling((double)2000 / (double)pageSize);
                    }
                    else
                    {
                        x = (int)Math.Ceiling((double)2000 / (double)pageSize);
                    }
                    split_Time = 5;
                }
                else
                {
                    // Night batches double the daytime order counts: 2000 when the total is under
                    // 20000, 4000 otherwise.
                    if (totalCount < 20000)
                    {
                        x = (int)Math.Ceiling((double)2000 / (double)pageSize);
                    }
                    else if (totalCount >= 20000 && totalCount < 50000)
                    {
                        x = (int)Math.Ceiling((double)4000 / (double)pageSize);
                    }
                    else
                    {
                        x = (int)Math.Ceiling((double)4000 / (double)pageSize);
                    }
                    split_Time = 2;
                }
                // split_TimeB is 10 for incremental sync and 240 for full sync. split_Time depends
                // only on day or night (5 or 2).
                split_TimeB = 10;
                #endregion
            }
            else
            {
                #region 全量计算
                if (!isNight)
                {
                    // Full sync scales batch size with volume. By day it uses 1000, 5000 or 10000
                    // orders for totals under 20000, under 50000 and larger; at night it uses
                    // twice those.
                    if (totalCount < 20000)
                    {
                        x = (int)Math.Ceiling((double)1000 / (double)pageSize);
                    }
                    else if (totalCount >= 20000 && totalCount < 50000)
                    {
                        x = (int)Math.Ceiling((double)5000 / (double)pageSize);
                    }
                    else
                    {
                        x = (int)Math.Ceiling((double)10000 / (double)pageSize);
                    }
                    split_Time = 5;
                }
                else
                {
                    if (totalCount < 20000)
                    {
                        x = (int)Math.Ceiling((double)2000 / (double)pageSize);
                    }
                    else if (totalCount >= 20000 && totalCount < 50000)
                    {
                        x = (int)Math.Ceiling((double)10000 / (double)pageSize);
                    }
                    else
                    {
                        x = (int)Math.Ceiling((double)20000 / (double)pageSize);
                    }
                    split_Time = 2;
                }
                split_TimeB = 240;
                #endregion
            }

            // Integer division plus one: 5018 orders at 50 per page give 100 + 1 = 101 pages, and
            // an exact multiple such as 5000 also gives 101.
            int p_totalPageCount = totalCount / pageSize + 1;//总页数  5018 / 50+1

            // Trace with x = 20 (day, incremental, pageSize 50): c = ceil(101 / 20) = 6 batches.
            int c = (int)Math.Ceiling((double)p_totalPageCount / (double)x);//总批 500 /1000
            int i = 1;
            for (; i <= c; i++)
            {
                // The last end is clamped to the page total, so the trace yields 0→20, 20→40,
                // 40→60, 60→80, 80→100 and 100→101. Keys never repeat, because they step by x and
                // x is at least 1 for any positive pageSize.
                di.Add((i - 1) * x, i * x > p_totalPageCount ? p_totalPageCount : i * x);
            }

            return di;

        }
        /// <summary>
        /// 更新数据行指定列的值
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="value"></param>
        /// <param name="colName"></param>
        public static void UpdateRowSource(DataRow dr, string value, string colName)
        {
            try
            {
                // A missing column is skipped without a message, and null is stored as an empty
                // string.
                if (dr.Table.Columns.Contains(colName))
                {
                    dr[colName] = value ?? "";
                }
            }
            catch (Exception ex)
            {
                // A null dr reaches this point through the NullReferenceException from dr.Table,
                // and only a short marker is logged. Otherwise every column of the row is written
                // to the log along with the column and value that failed.
                if (dr == null)
                {
                    Log.WriteLogs("", "", "", "数据丢失", Application.StartupPath + @"\rundebug.log");
                }
                else
                {
                    StringBuilder sb = new StringBuilder("");
                    foreach (DataColumn dc in dr.Table.Columns)
                    {
                        sb.Append(dc.ColumnName).Append(":").Append(dr[dc.ColumnName].ToString()).Append(",");
                    }
                    Log.WriteLogs("", "", "UpdateRowSource", "异常信息：" + ex.Message + ex.StackTrace + colName + value + "异常原始数据：" + sb.ToString(),
                     Application.StartupPath + @"\rundebug.log");
                }
            }
        }
        /// <summary>
        /// 每获取一次订单，
        /// 修改时间，开始时间为上次结束时间前两分钟
        /// </summary>
        /// <param name="dr">任务数据行</param>
        public static void UpdateStartEndDate(DataRow dr)
        {

            // This fallback applies when 结束时间 is empty or not a date. The 结束时间 column itself must
            // exist, because it is read outside the try.
            DateTime preEndDate = DateTime.Now.AddMinutes(-5);
            DateTime parsedEndDate;
            if (DateTime.TryParse(dr["结束时间"].ToString(), out parsedEndDate)) preEndDate = parsedEndDate;
            try
            {
                // The new window starts two minutes before the previous end, so orders near the
                // boundary are fetched twice rather than missed. A previous end of 10:00:00 gives
                // a start of 09:58:00, and the end becomes now.
                UpdateRowSource(dr, preEndDate.AddMinutes(-2).ToString("yyyy-MM-dd HH:mm:ss"), "开始时间");
                UpdateRowSource(dr, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "结束时间");
            }
            catch (Exception e)
            {
                Log.WriteLogs("", "", "", "UpdateStartEndDate" + e.ToString(), Application.StartupPath + @"\rundebug.log");
            }


        }
        /// <summary>
        /// 每获取一次订单，
        /// 修改时间，开始时间为上次结束时间前min分钟
        /// </summary>
        /// <param name="dr">任务数据行</param>
        /// <param name="min">休眠多长时间没有查询任务，重置开始 时间 之前出错服务器时间比电脑时间大导致 -2 重置，对抓单快有影响</param>
        public static void UpdateStartEndDate(DataRow dr, int min)
        {

            DateTime preEndDate = DateTime.Now.AddMinutes(-2);

            // An overlap below five minutes is raised to twelve. With a previous end of 10:00:00,
            // min 3 gives a start of 09:48:00, while min 7 gives 09:53:00.
            if (min < 5)
                min = 12;
            DateTime parsedEndDate;
            if (DateTime.TryParse(dr["结束时间"].ToString(), out parsedEndDate)) preEndDate = parsedEndDate;
            try
            {
                UpdateRowSource(dr, preEndDate.AddMinutes(-min).ToString("yyyy-MM-dd HH:mm:ss"), "开始时间");
                UpdateRowSource(dr, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "结束时间");
            }
            catch (Exception e)
            {
                Log.WriteLogs("", "", "", "UpdateStartEndDate" + e.ToString(), Application.StartupPath + @"\rundebug.log");
            }
        }


        /// <summary>
        /// 每获取一次订单，
        /// 修改时间，开始时间为上次结束时间前一分钟
        /// 注该功能是保证数据不遗漏，如果服务器时间异常会导致开始时间异常，导致性能下降和trade在改 
        /// </summary>
        /// <param name="dr">任务数据行</param>
        /// <param name="min">结束时间相对当前时间的分钟数</param>
        public static void UpdateStartEndDate(DataRow dr, int min, DateTime preEndDate)
        {
            DateTime preStartDate;

            // When 结束时间 does not parse, the start falls back to three minutes before now: two
            // minutes here and one more below.
            preStartDate = DateTime.Now.AddMinutes(-2);

            DateTime parsedEndDate;
            if (DateTime.TryParse(dr["结束时间"].ToString(), out parsedEndDate)) preStartDate = parsedEndDate;
            try
            {
                UpdateRowSource(dr, preStartDate.AddMinutes(-1).ToString("yyyy-MM-dd HH:mm:ss"), "开始时间");
                // Unlike the other overloads, this one sets the end min minutes after now. At
                // 10:00:00, min 10 gives an end of 10:10:00; a negative min puts the end in the
                // past.
                UpdateRowSource(dr, DateTime.Now.AddMinutes(min).ToString("yyyy-MM-dd HH:mm:ss"), "结束时间");
            }
            catch (Exception e)
            {
                Log.WriteLogs("", "", "", "UpdateStartEndDate" + e.ToString(), Application.StartupPath + @"\rundebug.log");
            }
        }

        /// <summary>
        /// 每获取一次订单，
        /// 修改时间，使用指定的开始时间
        /// </summary>
        /// <param name="dr">任务数据行</param>
        /// <param name="startTime">开始时间</param>
        public static void UpdateStartEndDate(DataRow dr, string startTime, int splitTime)
        {
            try
            {
                // startTime is stored as given, without parsing, and the end is now plus splitTime
                // minutes.
                UpdateRowSource(dr, startTime, "开始时间");
                UpdateRowSource(dr, DateTime.Now.AddMinutes(splitTime).ToString("yyyy-MM-dd HH:mm:ss"), "结束时间");
            }
            catch (Exception e)
            {
                Log.WriteLogs("", "", "", "UpdateStartEndDate" + e.ToString(), Application.StartupPath + @"\rundebug.log");
            }
        }

        //eBay 根据时间多查当天数据
        public static void UpdateStartEndDate(DataRow dr, string timeQuantum, string createTime, string ExcuteStartTime)
        {
            try
            {
                DateTime dt;
                // Only these two createTime values move the start. Any other value leaves 开始时间
                // unchanged and updates only 结束时间.
                if (createTime == "同步创建时间")
                {
                    dt = DateTime.Now;
                    // timeQuantum is a number of hours: "24" at 10:00 gives a start of 10:00 the
                    // previous day. Non-numeric text throws; the exception is logged below, and
                    // 结束时间 is then not written.
                    DateTime local_start = dt.AddHours(-Convert.ToInt32(timeQuantum));//修正本地时间
                    dr["开始时间"] = local_start.ToString("yyyy-MM-dd HH:mm:ss");
                    UpdateRowSource(dr, dr["开始时间"].ToString(), "开始时间");
                }
                else if (createTime == "同步修改时间")
                {
                    // ExcuteStartTime must parse as a date. If it or timeQuantum fails to convert,
                    // the exception is logged and neither 开始时间 nor 结束时间 is written.
                    dr["开始时间"] = Convert.ToDateTime(ExcuteStartTime).AddHours(-Convert.ToInt32(timeQuantum)).ToString("yyyy-MM-dd HH:mm:ss");
                    UpdateRowSource(dr, dr["开始时间"].ToString(), "开始时间");
                }
                UpdateRowSource(dr, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "结束时间");
            }
            catch (Exception e)
            {
                Log.WriteLogs("", "", "", "UpdateStartEndDate" + e.ToString(), Application.StartupPath + @"\rundebug.log");
            }
        }

        /// <summary>
        /// 每获取一次订单，
        /// 修改时间，保护模式只获取当前日期内的订单,1天1个频道
        /// </summary>
        /// <param name="dr">任务数据行</param>
        public static void UpdateStartEndDate(DataRow dr, bool is_Guard)
        {
            DateTime preEndDate;

            // is_Guard only selects this overload. The date comes from two minutes ago, so during
            // the first two minutes after midnight the window still starts at the previous
            // midnight.
            preEndDate = DateTime.Now.AddMinutes(-2);
            // 开始时间 is written directly, so that column must exist. 结束时间 is written only when the
            // column is present, and is set 50 minutes after now.
            dr["开始时间"] = preEndDate.ToString("yyyy-MM-dd") + " 00:00:00";
            if (dr.Table.Columns.Contains("结束时间"))
            {
                dr["结束时间"] = DateTime.Now.AddMinutes(50).ToString("yyyy-MM-dd HH:mm:ss") ?? "";
            }
        }
        /// <summary>
        /// 将字符串转为key value 方便物流处理
        /// </summary>
        /// <param name="str"></param>
        /// <param name="codeName"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetDicFromStr(string str, string codeName)
        {
            // Input such as "a=1&b=x%20y" becomes a→"1" and b→"x y". Values are URL-decoded with
            // the encoding named by codeName; keys are not decoded. A piece without '=' throws
            // IndexOutOfRangeException, and a repeated key throws ArgumentException.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            string[] strList = str.Split(new char[] { '&' });

            foreach (string gl in strList)
            {
                string[] glist = gl.Split(new char[] { '=' });
                dic.Add(glist[0], System.Web.HttpUtility.UrlDecode(glist[1], System.Text.Encoding.GetEncoding(codeName)));
            }
            return dic;
        }

        /// <summary>
        /// 将数据表中的两列 共同添加 一个表中的一列中
        /// </summary>
        /// <param name="dt1"></param>
        /// <param name="col1"></param>
        /// <param name="dt2"></param>
        /// <param name="col2"></param>
        public static void AddList(DataTable dt1, string col1, DataTable dt2, string col2)
        {
            // Nothing happens unless both columns exist. Each non-empty col1 value becomes a new
            // dt2 row whose other columns keep their defaults, and repeated values are copied each
            // time they occur.
            if (!dt1.Columns.Contains(col1) || !dt2.Columns.Contains(col2)) return;
            foreach (DataRow dr in dt1.Rows)
            {
                if (string.IsNullOrEmpty(dr[col1].ToString())) continue;
                DataRow drNew = dt2.NewRow();
                drNew[col2] = dr[col1];
                dt2.Rows.Add(drNew);
            }
        }


        /// <summary>
        /// 解锁
        /// </summary>
        /// <param name="dr"></param>
        public static void LockFree(DataRow dr, Dictionary<string, bool> dic_Lock)
        {

        }
        /// <summary>
        /// 解锁
        /// </summary>
        /// <param name="dr"></param>
        public static void Lock_Lock(DataRow dr, Dictionary<string, bool> dic_Lock)
        {

        }
        /// <summary>
        /// 解锁
        /// </summary>
        /// <param name="dr"></param>
        public static void Lock_IsLock(DataRow dr, Dictionary<string, bool> dic_Lock)
        {

        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="dt">目标表</param>
        /// <param name="responeXml">响应文档</param>
        /// <param name="nodeName">节点</param>
        /// <param name="dic">需要填充的数据集</param>
        /// <returns></returns>
        public static void AddList(DataTable dt, string responeXml, string nodeName, Dictionary<string, string> dic)
        {
            if (string.IsNullOrEmpty(responeXml)) return;

            try
            {
                // For malformed XML, GetNodeList logs the error and returns null, and AddInfo then
                // adds no rows. Otherwise one row is added per matching element.
                XmlNodeList xnl = GetNodeList(responeXml, nodeName);
                AddInfo(dt, xnl, dic, null, null);
            }
            catch (XmlException e)
            {
                Console.WriteLine(string.Format("Read XML File Error:{0}{1}", e.Message, e.StackTrace));
                Log.WriteLogs("", "", "", "XML解析错误\r\n" + e.ToString(), Application.StartupPath + @"\UserData\运行错误");
            }
        }


        /// <summary>
        /// 嵌套式对头处理
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="dt"></param>
        /// <param name="responeXml"></param>
        /// <param name="firstNode"></param>
        /// <param name="secondNode"></param>
        /// <param name="firstDic"></param>
        /// <param name="secondDic"></param>
        /// <param name="keyValue"></param>
        /// <param name="keyCol"></param>
        public static void ParseXml(DataRow dr, DataTable dt, string responeXml, string firstNode, string secondNode, Dictionary<string, string> firstDic, Dictionary<string, string> secondDic, string keyValue, string keyCol)
        {
            if (string.IsNullOrEmpty(responeXml)) return;
            // Bad XML makes GetNodeList return null, and nothing is parsed.
            XmlNodeList xnl = GetNodeList(responeXml, firstNode);
            if (xnl == null) return;
            foreach (XmlNode xn in xnl)
            {
                XmlElement elem = (XmlElement)xn;
                //根据第二个节点生成 data表
                XmlNodeList xnl2 = elem.GetElementsByTagName(secondNode);
                // The row's 校验码 is the Md5.Md5Hex hash of this element's whole text, so any change
                // in the order's content changes it.
                SetMd5Value(dr, xn.InnerText, "校验码");
                // This passes the whole list, not xn, so every firstNode element is written in
                // turn and dr ends up with the fields of the last one. With a single order element
                // the two are the same.
                AddInfo(dr, xnl, firstDic);
                // 宝贝种类 is the number of secondNode elements at any depth below this element.
                UpdateRowSource(dr, xnl2.Count.ToString(), "宝贝种类");
                // Each item row gets keyCol set to keyValue, which ties the item rows to the order
                // row.
                AddInfo(dt, xnl2, secondDic, keyValue, keyCol);
            }
        }

        /// <summary>
        /// 拆分收货地址为省市区
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="split">地址使用符号切割符号</param>
        public static void UpdateRowProvinces(DataRow dr, char split)
        {
            // 收货地址 must exist in the table. An empty address leaves the four target columns
            // unchanged.
            string s = dr["收货地址"].ToString();
            if (string.IsNullOrEmpty(s)) return;
            if (split != 0)
            {
                // Runs of the separator collapse to one, so with ',' the text "A,,B,C,D,E" becomes
                // "A,B,C,D,E".
                while (s.IndexOf(Convert.ToString(split) + Convert.ToString(split)) >= 0)
                {
                    s = s.Replace(Convert.ToString(split) + Convert.ToString(split), Convert.ToString(split));
                }
            }
            string[] p_provinces = s.Split(split);

            // The example above has five parts: province A, city B, district C, and detail "DE",
            // because parts after the fourth are appended without the separator.
            if (p_provinces.Length > 3 && split != 0)
            {

                dr["收货人省份"] = p_provinces[0];
                dr["收货人城市"] = p_provinces[1];
                dr["收货人地区"] = p_provinces[2];
                dr["收货人详细地址"] = p_provinces[3];
                //4以后的部分并入详细地址
                for (int num = 4; num < p_provinces.Length; num++)
                {

                    dr["收货人详细地址"] += p_provinces[num];
                }
            }
            else
            {
                // With three or fewer parts, or a zero split character, the original address is
                // passed to edbAddressFormat.proviceFormat and its output is split on spaces.
                s = edbAddressFormat.proviceFormat(dr["收货地址"].ToString(), split);
                p_provinces = s.Split(new char[] { ' ' });
                // Only the first four parts are used here; any further parts are dropped.
                if (p_provinces.Length > 3)
                {
                    dr["收货人省份"] = p_provinces[0];
                    dr["收货人城市"] = p_provinces[1];
                    dr["收货人地区"] = p_provinces[2];
                    dr["收货人详细地址"] = p_provinces[3];
                }
                else if (p_provinces.Length == 3)
                {
                    // Three parts mean there is no district: the third part becomes the detail and
                    // 收货人地区 is cleared. Fewer than three parts leave the columns as they were.
                    dr["收货人省份"] = p_provinces[0];
                    dr["收货人城市"] = p_provinces[1];
                    dr["收货人地区"] = "";
                    dr["收货人详细地址"] = p_provinces[2];
                }
            }
        }

        /// <summary>
        /// 获取相应的节点列表
        /// </summary>
        /// <param name="responeXml"></param>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public static XmlNodeList GetNodeList(string responeXml, string nodeName)
        {

            if (string.IsNullOrEmpty(responeXml)) return null;
            XmlNodeReader xmlNodeReader = null;
            try
            {

                XmlDocument doc = new XmlDocument();
                // A null resolver stops the parser from fetching external DTDs or entities named
                // in the reply.
                doc.XmlResolver = null;
                doc.LoadXml(responeXml);
                // The list is live over doc and keeps it reachable. Matches come from any depth,
                // in document order.
                XmlNodeList tradelist = doc.GetElementsByTagName(nodeName);


                return tradelist;
            }
            catch (XmlException e)
            {
                // Malformed XML is logged to the 运行错误 file under UserData and returns null, which
                // the callers in this class treat as no nodes.
                Console.WriteLine(string.Format("Read XML File Error:{0}{1}", e.Message, e.StackTrace));
                Log.WriteLogs("", "", "", "XML解析错误\r\n" + e.ToString(), Application.StartupPath + @"\UserData\运行错误");
                return null;
            }
            finally
            {
                if (xmlNodeReader != null)
                {
                    xmlNodeReader.Close();
                }
            }
        }

        #region 将Xml转化为全表行等
        /// <summary>
        /// 用单个节点的第一标记转为一行信息
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="xnl"></param>
        /// <param name="dic"></param>
        public static void AddInfo(DataRow dr, XmlNodeList xnl, Dictionary<string, string> dic)
        {
            if (xnl == null) return;
            // Every node writes every mapped column, so with several nodes the last node's values
            // remain. For text specs, a node that lacks a field clears that column.
            foreach (XmlNode xn in xnl)
            {
                foreach (KeyValuePair<string, string> key in dic)
                {
                    UpdateRowSource(xn, dr, key, true);
                }
            }
        }
        /// <summary>
        /// 将xml节点列表转为数据表行
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="xnl"></param>
        /// <param name="dic"></param>
        /// <param name="keyValue"></param>
        /// <param name="keyCol"></param>
        public static void AddInfo(DataTable dt, XmlNodeList xnl, Dictionary<string, string> dic, string keyValue, string keyCol)
        {
            if (xnl == null || dt == null || dic == null) return;
            foreach (XmlNode xn in xnl)
            {
                // The row is filled before dt.Rows.Add, so constraints on dt are checked once,
                // with all values in place.
                DataRow dr = dt.NewRow();
                if (!string.IsNullOrEmpty(keyCol) && dt.Columns.Contains(keyCol)) dr[keyCol] = keyValue ?? "";
                // When the table has both columns, 校验码 and MD5 get the same hash of the node's
                // text.
                if (dt.Columns.Contains("校验码")) SetMd5Value(dr, xn.InnerText, "校验码");
                if (dt.Columns.Contains("MD5")) SetMd5Value(dr, xn.InnerText, "MD5");
                foreach (KeyValuePair<string, string> key in dic)
                {
                    UpdateRowSource(xn, dr, key, true);
                }
                dt.Rows.Add(dr);
            }
        }

        /// <summary>
        /// 使用Param:name1,name2,ColName
        /// 和Param:name1,name2,ColName,int
        /// 节点name1,name2处理键值对合并 为ColName
        /// 目前支持 数字相加和字符串相加
        /// </summary>
        /// <param name="xn"></param>
        /// <param name="dr"></param>
        /// <param name="key"></param>
        /// <param name="IsAdd"></param>
        public static void UpdateRowSource(XmlNode xn, DataRow dr, KeyValuePair<string, string> key, bool IsAdd)
        {
            if (xn == null) return;
            // key.Key names the column and key.Value holds the spec. "字符:a,b" joins node text; any
            // other prefix before a colon evaluates arithmetic over the listed tokens; a spec with
            // no colon is joined like 字符. Text after a second colon is ignored.
            string[] curKeys = key.Value.Split(':');//区分DIC


            if (curKeys.Length > 1)
            {
                string[] strs = curKeys[1].Split(',');
                if (curKeys[0].Equals("字符"))
                    RowSourceGetStr(xn, dr, strs, key.Key, IsAdd);
                else
                {
                    RowSourceGetInt(xn, dr, strs, key.Key);
                }
            }
            else
            {
                // Without a prefix, the spec is split on commas directly, so a single name copies
                // that node's text.
                string[] strs = key.Value.Split(',');//一般物流类型

                RowSourceGetStr(xn, dr, strs, key.Key, IsAdd);

            }
        }
        #endregion

        public static string ConvertToPHPDateTime(string dataTime)
        {
            // This is the Unix epoch shifted to local time, so the result counts seconds from
            // local midnight of that day.
            DateTime tmpDate = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            string phpDatatime = DateTime.Parse(dataTime).Subtract(tmpDate).Ticks.ToString();
            // A DateTime tick is 100 ns, so dropping the last seven digits turns ticks into whole
            // seconds: 1234567890000000 ticks become "123456789".
            phpDatatime = phpDatatime.Substring(0, phpDatatime.Length - 7);
            return phpDatatime;
        }

        /// <summary>
        /// 时间戳转换成windows日期时间格式
        /// </summary>
        /// <param name="timestampString">时间戳</param>
        /// <returns></returns>
        public static string ConvertToWin(string timestampString)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0));
            // Appending seven zeros multiplies seconds by 10^7 to get ticks: "60" becomes
            // 600000000 ticks, one minute after the local epoch.
            long lTime = long.Parse(timestampString + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);
            return dtStart.Add(toNow).ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 初始化运算符
        /// </summary>
        private static void MakeOpDic()
        {
            string flag = "";
            try
            {
                // "100" is listed as a literal, so a spec such as "a,/,100" can use it as a
                // constant.
                foreach (string s in new string[] { "(", ")", "+", "-", "*", "/", "100" })
                {
                    flag = s;
                    // This runs on every RowSourceGetStr and RowSourceGetInt call against the same
                    // static OpDic, so from the second call on EdbInit.DicAdd receives keys that
                    // are already present. Any exception it raises is logged here.
                    EdbInit.DicAdd(OpDic, s, s);

                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", "str:" + flag + "\r\n" + ex.ToString(), Application.StartupPath + @"\UserData\MakeOpDic运行错误");
            }
        }
        /// <summary>
        /// 节点字符串拼接
        /// </summary>
        /// <param name="xn"></param>
        /// <param name="dr"></param>
        /// <param name="strs"></param>
        /// <param name="colName"></param>
        private static void RowSourceGetStr(XmlNode xn, DataRow dr, string[] strs, string colName, bool IsAdd)
        {
            StringBuilder sb = new StringBuilder("");
            string str = "";
            string flag1 = "";
            string flag2 = "";
            try
            {
                MakeOpDic();
                flag1 = "MakeOpDic完成";
                foreach (string s in strs)
                {
                    flag2 = s;
                    // Operator tokens and a single space are copied literally, so the spec "city,
                    // ,street" yields the city text, a space, then the street text.
                    if (OpDic.ContainsKey(s) || s.Equals(" "))
                    {
                        str = "-" + s + "-";
                        sb.Append(s);
                        continue;
                    }
                    if (string.IsNullOrEmpty(s)) continue;
                    // Other tokens are XPath expressions relative to xn; a token with no matching
                    // node adds nothing.
                    if (xn.SelectSingleNode(s) != null)
                    {
                        str = "-" + s + "-" + xn.SelectSingleNode(s).InnerText;
                        sb.Append(xn.SelectSingleNode(s).InnerText);
                    }
                    // With IsAdd false, the loop stops once the text is longer than one character,
                    // so the first node with a real value wins: spec "a,b" with a empty and b "xy"
                    // gives "xy". Every call in this class passes true.
                    if (!IsAdd && sb.Length > 1)
                        break;
                }

            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", "str1:" + flag1 + " str2:" + flag2
                       + "colName:" + colName
                    + "\r\nSB:" + sb.ToString()
                    + "\r\nstr:" + str + "字符累加错误\r\n" + ex.ToString(), Application.StartupPath + @"\UserData\运行错误");
            }
            finally
            {
                // This runs in finally, so the column is written even after an error, with
                // whatever text was built; the column must exist. Resources.RN is removed after
                // trimming.
                dr[colName] = sb.ToString().Trim().Replace(Resources.RN, "");

            }
        }

        /// <summary>
        /// 获取由整数与运算符组成的键值对
        /// </summary>
        /// <param name="xn"></param>
        /// <param name="dr"></param>
        /// <param name="strs"></param>
        /// <param name="colName"></param>
        private static void RowSourceGetInt(XmlNode xn, DataRow dr, string[] strs, string colName)
        {
            MakeOpDic();

            float flo = 0;
            StringBuilder sb = new StringBuilder("");
            foreach (string s in strs)
            {
                float f = 0;
                // Operator tokens, including "100", go in as written. Other tokens are XPath
                // lookups whose text is parsed as float: unparsable text counts as 0, and missing
                // nodes are skipped entirely.
                if (OpDic.ContainsKey(s))
                {
                    sb.Append(s + " ");
                }
                else
                {
                    if (xn.SelectSingleNode(s) != null)
                    {
                        float.TryParse(xn.SelectSingleNode(s).InnerText, out f);
                        sb.Append(f.ToString().Trim() + " ");
                    }
                }
            }
            object flag = null;
            try
            {
                // DataTable.Compute evaluates the expression with an empty filter: "12.5 - 2"
                // gives 10.5, which is stored as "10.500".
                flag = dr.Table.Compute(sb.ToString().Trim(), "");
            }
            catch (Exception e)
            {

                Log.WriteLogs("", "", "", sb.ToString() + "\r\n" + e.ToString(), Application.StartupPath + @"\UserData\运行错误");
            }

            // If evaluation fails, the error is logged and the column keeps its previous value.
            if (flag != null)
            {
                float.TryParse(flag.ToString(), out flo);
                dr[colName] = flo.ToString("0.000");
            }



        }

        /// <summary>
        /// 订单合并事件
        /// </summary>
        /// <param name="TradeDt1">总订单表1</param>
        /// <param name="TradeDt2">合并表2</param>
        /// <param name="TradeInfoDt1">订单总1</param>
        /// <param name="TradeInfoDt2">订单总2</param>
        /// <param name="RelationCol">订单关联关系字段</param>
        /// <returns></returns>
        public bool DataTableMergre(DataTable TradeDt1, DataTable TradeDt2, DataTable TradeInfoDt1, DataTable TradeInfoDt2, string RelationCol)
        {
            // All four tables need RelationCol, and each pair of tables must have the same column
            // count; otherwise nothing is merged and the method returns false.
            if (!TradeDt1.Columns.Contains(RelationCol) || !TradeDt2.Columns.Contains(RelationCol) || !TradeInfoDt1.Columns.Contains(RelationCol) || !TradeInfoDt2.Columns.Contains(RelationCol))
                return false;
            if (TradeDt1.Columns.Count != TradeDt2.Columns.Count || TradeInfoDt1.Columns.Count != TradeInfoDt2.Columns.Count) return false;
            foreach (DataRow dr in TradeDt2.Rows)
            {
                // Single quotes are doubled so the value can sit inside the quoted literal of the
                // Select filter.
                string relationValue = dr[RelationCol].ToString().Replace("'", "''");
                DataRow[] tradeInfoRows = TradeDt1.Select(string.Format("{0}='{1}'", RelationCol, relationValue));
                if (tradeInfoRows != null && tradeInfoRows.Length > 0)
                {
                    // An order TradeDt1 already has is skipped, and the rest are still merged.
                    continue;
                }
                DataRow[] dri = TradeInfoDt2.Select(string.Format("{0}='{1}'", RelationCol, relationValue));
                // An order with no item rows in TradeInfoDt2 returns false at this point.
                if (dri == null || dri.Length < 1)
                {
                    return false;
                }
                // ImportRow copies the row, with its values and row state, into TradeDt1. Rows
                // imported for earlier orders stay in both tables even when a later order makes
                // the method return false.
                TradeDt1.ImportRow(dr);//第二个表订单未打带入到第一个表表
                foreach (DataRow dri1 in dri)
                {
                    TradeInfoDt1.ImportRow(dri1);
                }
            }
            return true;

        }
        /// <summary>
        /// 获取总订单数量
        /// </summary>
        /// <param name="responeXml"></param>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public static int Gettotalcount(string responeXml, string nodeName)
        {
            int totalcount = 0;
            XmlNodeReader xmlNodeReader = null;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(responeXml);
                XmlNodeList tcount = doc.GetElementsByTagName(nodeName);


                // Only the first matching element is read. Non-numeric text gives 0, as does a
                // reply without the element or malformed XML.
                foreach (XmlNode xnTc in tcount)
                {
                    int.TryParse(xnTc.InnerText, out totalcount);
                    return totalcount;
                }

            }
            catch (XmlException e)
            {
                Console.WriteLine(string.Format("Read XML File Error:{0}{1}", e.Message, e.StackTrace));
                Log.WriteLogs("", "", "", "XML解析错误\r\n" + e.ToString(), Application.StartupPath + @"\UserData\运行错误");
                return 0;
            }
            finally
            {
                if (xmlNodeReader != null)
                {
                    xmlNodeReader.Close();
                }
            }
            return 0;
        }

        /// <summary>
        /// 获取指定节点值判断是否成功
        /// </summary>
        /// <param name="responeXml"></param>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public static string GetnodeValue(string responeXml, string nodeName)
        {
            string nodeValue = null;
            XmlNodeReader xmlNodeReader = null;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(responeXml);
                XmlNodeList nodeList = doc.GetElementsByTagName(nodeName);


                // Returns the text of the first match, or null when there is no match or the XML
                // is malformed.
                foreach (XmlNode nd in nodeList)
                {
                    nodeValue = nd.InnerText;
                    return nodeValue;
                }

            }
            catch (XmlException e)
            {
                Console.WriteLine(string.Format("Read XML File Error:{0}{1}", e.Message, e.StackTrace));
                Log.WriteLogs("", "", "", "XML解析错误\r\n" + e.ToString(), Application.StartupPath + @"\UserData\运行错误");
                return nodeValue;
            }
            finally
            {
                if (xmlNodeReader != null)
                {
                    xmlNodeReader.Close();
                }
            }
            return nodeValue;
        }

        /// <summary>
        /// 根据指定的标记组合成一个DIC用标记对应
        /// </summary>
        /// <param name="NodeNameList"></param>
        /// <param name="ColNameList"></param>
        /// <returns></returns>
        public static Dictionary<string, string> MakeDic(string[] NodeNameList, string[] ColNameList)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Arrays of different lengths give null rather than a partial map. A repeated name
            // keeps its first pairing.
            if (NodeNameList.Length != ColNameList.Length)
                return null;
            for (int i = 0; i < NodeNameList.Length; i++)
            {
                if (!dic.ContainsKey(NodeNameList[i]))
                    dic.Add(NodeNameList[i], ColNameList[i]);
            }
            return dic;
        }
        /// <summary>
        /// 发货判断 currentInvoiceNo:当前的运单号 orderInvoiceNo：订单的运单号 verifyCode:校验串 =返回true 则为同一串
        /// </summary>
        /// <param name="currentInvoiceNo"></param>
        /// <param name="orderInvoiceNo"></param>
        /// <param name="verifyCode"></param>
        /// <returns></returns>
        public static bool stringCompare(string currentInvoiceNo, string orderInvoiceNo, string verifyCode)
        {
            if (currentInvoiceNo == orderInvoiceNo) return true;
            // Otherwise, the parts before the first verifyCode must match. With "-", "AB123-1" and
            // "AB123-2" share "AB123" and count as the same.
            if (currentInvoiceNo.Contains(verifyCode) && orderInvoiceNo.Contains(verifyCode))
            {
                if (currentInvoiceNo.Substring(0, currentInvoiceNo.IndexOf(verifyCode)).Equals(orderInvoiceNo.Substring(0, orderInvoiceNo.IndexOf(verifyCode))))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 给dr添加md5 列
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="str"></param>
        public static void SetMd5Value(DataRow dr, string str, string colName)
        {
            // Does nothing for a null row, empty input, or a column the table lacks.
            if (dr == null || string.IsNullOrEmpty(str) || string.IsNullOrEmpty(colName)) return;
            if (dr.Table.Columns.Contains(colName))
            {
                dr[colName] = Md5.Md5Hex(str);
            }
        }

        /// <summary>
        /// Derived tasks can override this. The base version sets errMsg to an empty string and
        /// returns an empty string.
        /// </summary>
        public virtual string UpSku_Piliang(DataSet ds, out string errMsg)
        {
            errMsg = "";
            return "";
        }
    }
}
