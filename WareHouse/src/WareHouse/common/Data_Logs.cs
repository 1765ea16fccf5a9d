/*
 * Static helpers for moving order data between local files and the WFP server. CSV files under
 * ..\UserData are read into byte arrays and uploaded with a retry loop. The handles the server
 * returns are then passed as key-value arguments to server procedures that import orders or record
 * log entries. Other helpers write DataSets out as delimited text and read delimited text back
 * into a DataTable. They also delete old or named local files and number the rows of each order in
 * a table. Most methods catch failures and return a fixed message, null or nothing at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using WFPPublic;
namespace WareHouse.common
{
    class Data_Logs
    {
        /// <summary>
        /// 请求日志记录
        /// </summary>
        /// <param name="Type">操作方式</param>
        /// <param name="URL">操作接口</param>
        /// <param name="DataType">方式</param>
        /// <param name="Data">数据</param>
        public static void WriteLogs(string Type, string URL, string DataType, string Data, string Path)
        {
            // The name is the current date in yyyy-MM-dd form followed directly by Path, so Path
            // must supply any separator or extension, e.g. "_req.txt" gives
            // "..\UserData\<date>_req.txt" relative to the working directory.
            string namefile = string.Format("..\\UserData\\{0:yyyy-MM-dd}{1}", DateTime.Now, Path);
            // Append creates the file when absent and adds to its end otherwise, but the
            // ..\UserData directory must already exist.
            FileStream fs = new FileStream(namefile, FileMode.Append);
            StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding("utf-8"));
            // Each entry has the shape Type + "请求:" + URL, then a carriage return, then "--" +
            // DataType + ":" + Data.
            sw.WriteLine(string.Format("{0}请求:{1}\r--{2}:{3}", Type, URL, DataType, Data));
            sw.Close();
            fs.Close();
        }

        /// <summary>
        /// 调用存储过程返回记录日志信息
        /// </summary>
        /// <param name="Sql_Objname">对象名</param>
        /// <param name="Task_id">进程号</param>
        /// <param name="SqlArg">参数</param>
        /// <param name="wfpuser">用户</param>
        /// <returns></returns>
        public static string Up_DelList_Log(string dbname, string wfpuser, string Sql_Objname, int Task_id, string SqlArg)
        {
            try
            {
                string err2;
                // dbname is appended straight after SqlArg, so SqlArg must end with whatever
                // separator the procedure expects before the database switch.
                DataSet ds2 = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL(Sql_Objname,
                Task_id,
                 SqlArg + dbname, wfpuser, out err2);
                DataTable ST = ds2.Tables[1];
                // The message comes from the first row's "提示" column of the second result table.
                string str = ST.Rows[0]["提示"].ToString();  //[14]--调用存储过程返回 保存日志信息
                return str;
            }
            catch
            {
                // Any exception, such as a missing second table or an empty result, yields this
                // fixed failure text instead of propagating.
                return "网络中断,记录保存失败";
            }

        }

        /// <summary>
        /// 更新单据
        /// </summary>
        /// <param name="filename">订单档档或订单明细名</param>
        /// <param name="ShopName">店铺名称</param>
        /// <param name="PostAc0016">库房编码</param>
        /// <param name="UserName">操作账号</param>
        /// <returns></returns>
        public static string AutoUploadOrder(string filename, string ShopName, string PostAc0016, string UserName, string KuaiName, string DBSwitch)
        {
            try
            {
                // The order file is filename.csv and the detail file is filename_1.csv, both in
                // ..\UserData; for "单个买家订单" these are 单个买家订单.csv and 单个买家订单_1.csv.
                string OrderResult = AutoUpOrder_upload(string.Format("..\\UserData\\{0}.csv", filename), string.Format("..\\UserData\\{0}_1.csv", filename), ShopName, PostAc0016, UserName, KuaiName, DBSwitch);//导入单据
                // "false" is the marker AutoUpOrder_upload returns when the import procedure
                // reports an error.
                if (OrderResult.Equals("false")) return "写入订单失败";
                // The count is wrapped for display, e.g. a result of "12" becomes "(12条)", and an
                // empty result becomes "(条)", which is not "(0条)" and so still runs the clearing
                // procedure.
                string Order = string.Format("({0}条)", OrderResult);
                string err3 = "";
                // The clearing procedure runs only when something was imported and the file is not
                // the single-buyer file.
                if (filename != "单个买家订单" && Order != "(0条)") wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_A0624_57", 0, "[##]" + DBSwitch, UserName, out err3);//清空数据表
                return Order;
            }
            catch
            {
                return "写入订单失败";
            }
        }

        /// <summary>
        /// 订单导入
        /// </summary>
        /// <param name="DBSwitch"></param>
        /// <param name="orderfilename"></param>
        /// <param name="detailfilename"></param>
        /// <param name="ShopName"></param>
        /// <param name="UserName"></param>
        /// <returns></returns>
        public static string AutoUpOrder_upload(string orderfilename2, string detailfilename2, string ShopName, string PostAc0016, string UserName, string KuaiName, string DBSwitch)
        {
            string Result = "";
            // Both files are uploaded before the import, and the handles returned by the server
            // are what the import procedure receives.
            string csvFile = UpLoad_DataFile(orderfilename2, UserName, "Order");//订单上传
            string detailFile = UpLoad_DataFile(detailfilename2, UserName, "Detail");//订单明细上传
            // UpLoad_DataFile signals failure with the "网络错误" text, so a failed upload of either
            // file stops the import before any procedure runs.
            if (csvFile.Contains("网络错误") || detailFile.Contains("网络错误"))
            {
                return "重试多次,由于网络问题,导入失败,等待下次!";
            }
            else
            {
                string ReturnResult = "";
                // Arguments are 'key','value' pairs joined by [##], with DBSwitch last, e.g.
                // 'csvfile1','<handle>'[##]...[##]'快递公司','<name>'[##]<switch>.
                DataSet dsImport = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_SYS_SAASRedTaodb",
                0, string.Format("'csvfile1','{0}'[##]'csvfile2','{1}'[##]'店铺名称','{2}'[##]'库房编码','{3}'[##]'快递公司','{4}'[##]{5}", csvFile, detailFile, ShopName, PostAc0016, KuaiName, DBSwitch), UserName, out Result);
                // Any error text from the procedure turns into the "false" marker that
                // AutoUploadOrder checks for.
                if (!string.IsNullOrEmpty(Result))
                {
                    return "false";
                }
                // The return value is the first cell of the second table, or an empty string when
                // that table has no rows.
                if (dsImport.Tables[1] != null && dsImport.Tables[1].Rows.Count > 0)
                {
                    ReturnResult = dsImport.Tables[1].Rows[0][0].ToString();
                }
                return ReturnResult;
            }
        }

        /// <summary>
        /// 创建路径
        /// </summary>
        public static void CreateFilePath(string pathname)
        {
            if (!Directory.Exists(pathname))
            {
                Directory.CreateDirectory(pathname);
            }
        }

        /// <summary>
        /// 文件上传
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="UserName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string UpLoad_DataFile(string filename, string UserName, string type)
        {
            int UploadCount = 0;
            DateTime nowtime = DateTime.Now;
            // The format uses full-width colons as literal text, which the Replace calls strip
            // along with dashes and the space, leaving 18 digits (yyyyMMddHHmmssffff) followed by
            // UserName and type.
            string id = nowtime.ToString("yyyy-MM-dd HH：mm：ss：ffff").Replace("-", "").Replace("：", "").Replace(" ", "") + UserName + type;

            // The whole file is read into memory; a missing file throws from here to the caller.
            FileStream up = new FileStream(filename, FileMode.Open);
            byte[] mb = new byte[up.Length];
            BinaryReader br = new BinaryReader(up);
            br.Read(mb, 0, mb.Length);
            up.Close(); up.Dispose();

            string csvFile = "";
            string edbk;
            // The server-side name is "f" + id + "Order"; the timestamp, user and type in id keep
            // names from two calls apart.
            csvFile = wfp.Server.WFPWS_DataSource.WFP_SYS_Upload(WFPPublic.DataCtrl.ZipByte(mb), "f" + id + "Order", "csv", out edbk);
            if (!string.IsNullOrEmpty(edbk))
            {
                // After the first failure up to five more attempts follow, so the upload is tried
                // at most six times, stopping as soon as edbk comes back empty.
                while (UploadCount < 5 && !string.IsNullOrEmpty(edbk))
                {
                    csvFile = wfp.Server.WFPWS_DataSource.WFP_SYS_Upload(WFPPublic.DataCtrl.ZipByte(mb), "f" + id + "Order", "csv", out edbk);
                    UploadCount++;
                }
            }
            // Success needs both an empty error and a non-empty handle; an empty handle with no
            // error still counts as failure.
            if (string.IsNullOrEmpty(edbk) && !string.IsNullOrEmpty(csvFile))
            {
                return csvFile;
            }
            else
            {
                // Callers test for this text with Contains rather than checking for an exception.
                return "网络错误";
            }
        }

        /// <summary>
        /// 文件生成
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="mb"></param>
        /// <param name="path"></param>
        /// <param name="type"></param>
        public static void CreateFile(byte[] mb, string path, string filename, string type)
        {
            filename = string.Format("{0}.{1}", filename, type);
            using (FileStream fs = new FileStream(path + filename, FileMode.OpenOrCreate))
            {
                fs.Write(mb, 0, mb.Length);
                fs.Close();
            }
        }

        /// <summary>
        /// 文件上传(使用于平台商品下载后改价与RT)
        /// </summary>
        /// <param name="filename">绝对路径名称</param>
        /// <param name="UserName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string UpLoad_DataFile(string filename, string UserName, string platform, string type)
        {
            int UploadCount = 0;
            DateTime nowtime = DateTime.Now;
            string id = nowtime.ToString("yyyy-MM-dd HH：mm：ss：ffff").Replace("-", "").Replace("：", "").Replace(" ", "") + UserName + type;

            // The directory part keeps its trailing backslash, e.g. "C:\data\a.csv" gives
            // "C:\data\".
            string pathname = filename.Substring(0, filename.LastIndexOf("\\") + 1);
            //获取文件到字节
            FileStream up = new FileStream(filename, FileMode.Open);
            byte[] mb = new byte[up.Length];
            BinaryReader br = new BinaryReader(up);
            br.Read(mb, 0, mb.Length);
            up.Close(); up.Dispose();

            string csvFile = "";
            // A copy named id.csv is written next to the source file before uploading.
            CreateFile(mb, pathname, id, "csv");
            string edbk;
            //上传
            csvFile = wfp.Server.WFPWS_DataSource.WFP_SYS_Upload(WFPPublic.DataCtrl.ZipByte(mb), "f" + id + "Order", "csv", out edbk);
            if (!string.IsNullOrEmpty(edbk))
            {
                while (UploadCount < 5 && !string.IsNullOrEmpty(edbk))
                {
                    csvFile = wfp.Server.WFPWS_DataSource.WFP_SYS_Upload(WFPPublic.DataCtrl.ZipByte(mb), "f" + id + "Order", "csv", out edbk);
                    UploadCount++;
                }
            }
            if (string.IsNullOrEmpty(edbk) && !string.IsNullOrEmpty(csvFile))
            {
                // The copy is removed only after a successful upload; on failure it stays in the
                // source directory.
                DeleteSingleFile(pathname, id + ".csv");
                return csvFile;
            }
            else
            {
                return "网络错误";
            }
        }

        /// <summary>
        /// 取得正确的文件名
        /// </summary>
        public static string GetRightFileName(string filename)
        {
            // Every character that Path.GetInvalidFileNameChars lists is removed, e.g. "a:b?c"
            // becomes "abc" on Windows.
            if (filename.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0) //检测文件名中是否含有特殊字符
            {
                foreach (char badChar in Path.GetInvalidFileNameChars())
                {
                    filename = filename.Replace(badChar.ToString(), "");  //过滤文件名中的所有特殊字符
                }
            }
            return filename;
        }

        /// <summary>
        /// 文件上传下载后返回操作文件经数据写入指定数据表
        /// </summary>
        /// <param name="size">文件大小</param>
        /// <param name="file">路径名称</param>
        /// <param name="err">记录日志类型</param>
        public static void GETUpLoadFile(string DBSwitch, string UserName, string file, long size, string err)
        {
            string path = ""; string errinf = null;
            // An empty file name gives an empty path here and then takes the else branch below,
            // which logs that no local path was given.
            path = file.Substring(0, file.LastIndexOf('\\') + 1);
            IOctrl.CreateFilePath(path);
            DirectoryInfo di = new DirectoryInfo(path);
            if (!string.IsNullOrEmpty(file))
            {
                string Name = file.Substring(file.LastIndexOf('\\') + 1);
                FileInfo[] fi;
                fi = di.GetFiles(Name);
                // A size mismatch with the expected length is logged through the WT_USR_A0662_02
                // procedure with err as the content; a matching size logs nothing.
                if (fi[0].Length != size)
                {
                    wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_A0662_02", 0, "'模块名称','下载恒达贸易" + path.Substring(path.LastIndexOf('\\')) + "数据'[##]'centent','下载失败，错误：" + err + "'[##]'单据编号','" + file + "'[##]" + DBSwitch, UserName, out errinf);
                }
            }
            else
            {
                wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_A0662_02", 0, "'模块名称','下载恒达贸易'[##]'centent','没有指定下载到本地的文件路径'[##]'单据编号','" + file + "'[##]" + DBSwitch, UserName, out errinf);
            }
        }

        /// <summary>
        /// 日志记录，通过数据表赋值
        /// </summary>
        /// <param name="DBSwitch"></param>
        /// <param name="UserName"></param>
        /// <param name="name">标题</param>
        /// <param name="content">内容</param>
        /// <param name="file">路径文件</param>
        /// <param name="err">错误返回</param>
        public static void DataLogsFile(string DBSwitch, string UserName, string name, string content, string file, string err)
        {
            // Builds the same three key-value pairs as GETUpLoadFile, so all three log paths share
            // one argument layout.
            wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_A0662_02", 0, "'模块名称','" + name + "'[##]'centent','" + content + "'[##]'单据编号','" + file + "'[##]" + DBSwitch, UserName, out err);
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="path">路径</param>
        /// <param name="filetype">文件类型</param>
        public static void DeleteFile(string path, string filetype)
        {
            IOctrl.CreateFilePath(path);
            DirectoryInfo di = new DirectoryInfo(path);
            FileInfo[] fi;
            if (!string.IsNullOrEmpty(filetype))
            {
                // With a file type only files ending in that extension are listed, e.g. "csv"
                // matches *.csv; an empty type lists every file.
                fi = di.GetFiles("*." + filetype);
            }
            else
            {
                fi = di.GetFiles();
            }
            try
            {
                // Any exception ends the loop silently, so files after the failing one are left in
                // place.
                Delete_File(fi);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 删除本地文件
        /// </summary>
        /// <param name="fi"></param>
        private static void Delete_File(FileInfo[] fi)
        {
            foreach (FileInfo f in fi)
            {
                // Age is measured from the last write time, and only files older than 60 whole
                // days are deleted.
                TimeSpan NowTime = DateTime.Now.Subtract(f.LastWriteTime);
                if (NowTime.TotalDays > 60)
                {
                    f.Delete();
                }
            }
        }

        /// <summary>
        /// 删除指定文件
        /// </summary>
        /// <param name="path">路径</param>
        /// <param name="filename">文件名</param>
        public static void DeleteSingleFile(string path, string filename)
        {
            IOctrl.CreateFilePath(path);
            DirectoryInfo di = new DirectoryInfo(path);
            FileInfo[] fi;
            if (!string.IsNullOrEmpty(filename))
            {
                // The name is matched exactly; with an empty name the first file in the directory
                // listing is the one deleted.
                fi = di.GetFiles(filename);
            }
            else
            {
                fi = di.GetFiles();
            }
            try
            {
                // When nothing matches, indexing the empty array throws and the catch makes the
                // call do nothing.
                fi[0].Delete();
            }
            catch
            {
            }
        }
        /// <summary>
        /// 返回文件大小
        /// </summary>
        /// <param name="pathName"></param>
        /// <returns></returns>
        public static int GetFile(string pathName)
        {
            string path = "";
            path = pathName.Substring(0, pathName.LastIndexOf("\\") + 1);
            DirectoryInfo di = new DirectoryInfo(path);
            if (!string.IsNullOrEmpty(pathName))
            {
                FileInfo[] fi;
                // Only the name after the last backslash is searched for, inside the directory
                // before it.
                fi = di.GetFiles(pathName.Substring(pathName.LastIndexOf("\\") + 1));
                if (fi.Length > 0)
                {
                    // The length is converted to int, so a file over int.MaxValue bytes throws an
                    // OverflowException here.
                    return Convert.ToInt32(fi[0].Length);
                }
            }
            // 0 stands for both a missing file and an empty file.
            return 0;
        }

        /// <summary>
        /// 本地将CSV文件与指定表格式制定表
        /// </summary>
        /// <param name="file">文件绝对地址</param>
        /// <param name="split">分隔符</param>
        /// <param name="strs">指定表字段名称</param>
        /// <returns></returns>
        public static DataTable ReadDataToDs(string file, int split, string codetype, string[] strs)
        {
            int len = strs.Length;
            bool iscol = false;
            DataTable ds = new DataTable();
            try
            {
                // The reader is closed when reading ends or fails.
                using (StreamReader sr = new StreamReader(file, Encoding.GetEncoding(codetype)))
                {
                string MainString;
                int RowIndex = 0;
                // A zero separator returns null before any line is read.
                if (split == 0) return null;
                // split is a Unicode code point, e.g. 9 gives a tab and 44 gives a comma.
                string str = Char.ConvertFromUtf32(split);
                string[] str1; int collen = 0;
                while ((MainString = sr.ReadLine()) != null)
                {
                    str1 = MainString.Split(new string[] { str }, StringSplitOptions.None);
                    // Only lines with exactly as many fields as strs are kept; a header with a
                    // different count or a field containing the separator drops the whole line.
                    if (str1.Length == len)
                    {
                        // Columns are added on the first kept line, so a file with no matching
                        // line returns a table with no columns.
                        if (!iscol)
                        {
                            foreach (string tmp in strs)
                            {
                                DataColumn dc = new DataColumn(tmp, Type.GetType("System.String"));
                                ds.Columns.Add(dc);
                                collen++;
                            }
                            iscol = true;
                        }
                        DataRow dr = ds.NewRow();
                        for (int i = 0; i < collen; i++)
                        {
                            if (i < str1.Length)
                                dr[i] = str1[i];
                        }
                        ds.Rows.Add(dr);
                    }
                    RowIndex++;
                }
                }
            }
            catch
            {
                // Any failure, such as a missing file or an unknown encoding name, returns null,
                // the same value as a zero separator.
                return null;
            }
            return ds;
        }

        /// <summary>
        /// 本地生成数据文件
        /// </summary>
        /// <param name="ds">数据集合</param>
        /// <param name="TableIndex">表索引</param>
        /// <param name="strName">文件地址</param>
        /// <param name="filetype">文件类型(.txt｜.csv)</param>
        /// <param name="split">符号代码</param>
        /// <param name="codetype">编码格式(UTF-8｜GB2312)</param>
        /// <param name="sp2">格式赋值</param>
        /// <param name="WriteCol">是否写表头列名</param>
        public static void CreateDataFile(DataSet ds, int TableIndex, string strName, string filetype, int split, string codetype, string sp2, bool WriteCol)
        {
            // strName must contain a backslash, since the part before the last one becomes a
            // subdirectory of ..\UserData.
            string pathname = strName.Substring(0, strName.LastIndexOf('\\'));

            CreateFilePath(@"..\UserData");
            CreateFilePath(@"..\UserData\" + pathname);
            // e.g. strName "orders\daily" with filetype ".csv" writes
            // "..\UserData\orders\daily.csv"; filetype is appended as given, so it needs its own
            // dot.
            strName = @"..\UserData\" + strName;

            StringBuilder Col = new StringBuilder();
            StringBuilder AllRow = new StringBuilder();
            string sp;
            // A non-zero split is used as the separator's code point; only zero gives a comma.
            if (split != 0)
                sp = Char.ConvertFromUtf32(split);
            else
                sp = ",";
            int j = 0;
            // FileMode.Create replaces any existing file of that name.
            using (StreamWriter srtw = new StreamWriter(new FileStream(strName + filetype, FileMode.Create), Encoding.GetEncoding(codetype)))
            {
                try
                {
                    int i = ds.Tables.Count;
                    // With TableIndex 1 the last table is left out; with 4 tables, index 1 writes
                    // tables 1 and 2, while index 0 writes tables 0 to 3.
                    if (TableIndex == 1)
                    {
                        i = ds.Tables.Count - 1;
                    }
                    for (int n = TableIndex; n < i; n++)
                    {
                        j = 0;
                        Col.Remove(0, Col.Length);
                        while (j <= ds.Tables[n].Columns.Count - 1)
                        {
                            // Col is cleared for each table, so each header line holds only that
                            // table's headers.
                            Col.Append(sp2).Append(ds.Tables[n].Columns[j].ColumnName).Append(sp2);
                            Col.Append(sp);
                            j++;
                        }

                        // Drops the trailing separator; a table with no columns makes this throw,
                        // and the outer catch ends the file at that point.
                        Col.Remove(Col.Length - 1, 1);
                        if (WriteCol)
                            srtw.WriteLine(Col);
                        for (int m = 0; m < ds.Tables[n].Rows.Count; m++)
                        {
                            try
                            {
                                AllRow.Remove(0, AllRow.Length);
                                j = 0;
                                while (j <= ds.Tables[n].Columns.Count - 1)
                                {
                                    // Single quotes are doubled, ASCII commas become full-width
                                    // commas and double quotes are removed, so values cannot add a
                                    // comma separator or break a double-quote wrapper.
                                    AllRow.Append(sp2).Append(ds.Tables[n].Rows[m][j].ToString().Replace("'", "''").Replace(",", "，").Replace("\"", "")).Append(sp2);
                                    AllRow.Append(sp);
                                    j++;
                                }
                                AllRow.Remove(AllRow.Length - 1, 1);
                                srtw.WriteLine(AllRow);
                            }
                            catch
                            {
                                // A row that fails to format is skipped and the remaining rows are
                                // still written.
                                continue;
                            }
                        }
                    }
                    srtw.Close();
                }
                catch
                {
                }
                finally
                {
                    if (srtw != null) srtw.Close();
                }
            }
        }

        /// <summary>
        /// 本地生成数据文件
        /// </summary>
        /// <param name="ds">数据集合</param>
        /// <param name="TableIndex">表索引</param>
        /// <param name="strName">文件地址</param>
        /// <param name="split">符号代码</param>
        /// <param name="codetype">编码格式(UTF-8｜GB2312)</param>
        /// <param name="sp2">格式赋值</param>
        /// <param name="WriteCol">是否写表头列名</param>
        public static void CreateDataFile(DataSet ds, int TableIndex, string strName, int split, string codetype, string sp2, bool WriteCol)
        {
            // Same output as the overload above, except that strName is the complete file name
            // under ..\UserData, with no extension appended.
            string pathname = strName.Substring(0, strName.LastIndexOf('\\'));
            StringBuilder Col = new StringBuilder();
            StringBuilder AllRow = new StringBuilder();
            int j = 0;
            CreateFilePath("..\\UserData");
            CreateFilePath("..\\UserData\\" + pathname);
            strName = "..\\UserData\\" + strName;
            string sp;
            if (split != 0)
                sp = Char.ConvertFromUtf32(split);
            else
                sp = ",";

            using (StreamWriter srtw = new StreamWriter(new FileStream(strName, FileMode.Create), Encoding.GetEncoding(codetype)))
            {
                try
                {
                    int i = ds.Tables.Count;
                    if (TableIndex == 1)
                    {
                        i = ds.Tables.Count - 1;
                    }
                    for (int n = TableIndex; n < i; n++)
                    {
                        j = 0;
                        Col.Remove(0, Col.Length);
                        while (j <= ds.Tables[n].Columns.Count - 1)
                        {
                            Col.Append(sp2).Append(ds.Tables[n].Columns[j].ColumnName).Append(sp2);
                            Col.Append(sp);
                            j++;
                        }

                        Col.Remove(Col.Length - 1, 1);
                        if (WriteCol)
                            srtw.WriteLine(Col);
                        for (int m = 0; m < ds.Tables[n].Rows.Count; m++)
                        {
                            try
                            {
                                AllRow.Remove(0, AllRow.Length);
                                j = 0;
                                while (j <= ds.Tables[n].Columns.Count - 1)
                                {
                                    AllRow.Append(sp2).Append(ds.Tables[n].Rows[m][j].ToString().Replace("'", "''").Replace(",", "，").Replace("\"", "")).Append(sp2);
                                    AllRow.Append(sp);
                                    j++;
                                }
                                AllRow.Remove(AllRow.Length - 1, 1);
                                srtw.WriteLine(AllRow);
                            }
                            catch
                            {
                                continue;
                            }
                        }
                    }
                    srtw.Close();
                }
                catch
                {
                }
                finally
                {
                    if (srtw != null) srtw.Close();
                }
            }
        }

        /// <summary>
        /// 自动生成数据表订单号与行数
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <param name="KeyCol">订单号列</param>
        /// <param name="OrderCol">订单行数列</param>
        public static void SetOrderNum(DataTable dt, string KeyCol, string[] OrderCol)
        {
            // Without the key column the table is left untouched.
            if (!dt.Columns.Contains(KeyCol)) return;
            for (int i = 0; i < OrderCol.Length; i++)
            {
                // Missing target columns are blanked in the caller's array itself, so the caller
                // sees "" in their place afterwards.
                if (!dt.Columns.Contains(OrderCol[i])) { OrderCol[i] = ""; }
            }
            string Order = "";
            int LineNum = 1;
            foreach (DataRow dr in dt.Rows)
            {
                // Numbering restarts whenever the key differs from the previous row's, so rows
                // must be grouped by key, e.g. keys A, A, B, A are numbered 1, 2, 1, 1.
                if (Order == dr[KeyCol].ToString())
                {
                    LineNum++;
                }
                else
                {
                    Order = dr[KeyCol].ToString();
                    LineNum = 1;
                }
                foreach (string colname in OrderCol)
                {
                    if (!string.IsNullOrEmpty(colname))
                    {
                        dr[colname] = LineNum.ToString();
                    }
                }
            }
        }
    }
}
