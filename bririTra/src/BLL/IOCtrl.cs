/*
 * Writes a DataTable out as a quoted, comma-separated file in the GB2312 encoding, creating the
 * target folder first, and returns the program's startup folder with a trailing backslash.
 * createCsv calls CreateFilePath before opening the file, so a missing folder is created rather
 * than failing the write. Alongside these helpers sits ShopInfo, a value type that carries one
 * shop's settings as strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace bririTra.BLL
{
    class IOCtrl
    {
		/// <summary>
		/// DataTable数据导出到CSV
		/// </summary>
		/// <param name="dt">DataTable数据</param>
		/// <param name="path">导出文件路径</param>
		/// <param name="name">文件名</param>
		public static void createCsv(DataTable dt, string path, string name)
		{
			// Declared outside the try so the finally block can close whatever writer was opened,
			// even when a later step throws.
			StreamWriter sw = null;
			try
			{
				// Normalizes the inputs: "C:\out" becomes "C:\out\" and "report" becomes
				// "report.csv", while "Report.CSV" is kept as is because the extension check
				// lowercases first.
				if (!path.EndsWith("\\")) path += "\\";
				if (!name.ToLower().EndsWith(".csv")) name += ".csv";
				StringBuilder builder = new StringBuilder();
				StringBuilder builder2 = new StringBuilder();
				int col;

                CreateFilePath(path);
                string fileName = path + name;
                // FileMode.Create overwrites an existing file of the same name.
                sw = new StreamWriter(new FileStream(fileName, FileMode.Create), System.Text.Encoding.GetEncoding("GB2312"));
				for (col = 0; col <= (dt.Columns.Count - 1); col++)
				{
					builder.Append("\"" + dt.Columns[col].ColumnName + "\"");
					builder.Append(",");
				}
				// Drops the trailing comma. With zero columns the builder is empty, Remove gets -1
				// and throws, and the outer catch leaves an empty file behind.
				builder.Remove(builder.Length - 1, 1);
				sw.WriteLine(builder);
				for (int row = 0; row < dt.Rows.Count; row++)
				{
					try
					{
						// builder2 is reused for every row, so it is cleared first; an exception
						// on one row is swallowed by the inner catch and only that row is left
						// out.
						builder2.Remove(0, builder2.Length);
						for (col = 0; col <= (dt.Columns.Count - 1); col++)
						{
							// Each value is escaped so it cannot split the line: single quotes are
							// doubled, ASCII commas become full-width commas and double quotes are
							// removed. For example He said "a,b" it's is written as "He said a，b
							// it''s".
							builder2.Append("\"" + dt.Rows[row][col].ToString().Replace("'", "''").Replace(",", "，").Replace("\"", "") + "\"");
							builder2.Append(",");
						}
						builder2.Remove(builder2.Length - 1, 1);
						sw.WriteLine(builder2);
					}
					catch
					{
					}
				}

			}
			catch (Exception)
			{
				
			}
			finally
			{
				if (sw != null)
				{
					sw.Close();
				}
			}
		}

        /// <summary>
        /// 检测这个位置是否存在 如果不存在则创建
        /// </summary>
        /// <param name="pathname"></param>
        public static void CreateFilePath(string pathname)
        {
            if (!Directory.Exists(pathname))
            {
                Directory.CreateDirectory(pathname);
            }
        }

        /// <summary>
        /// 获取这个应用程序所在的目录
        /// </summary>
        /// <returns></returns>
        public static string GetDllFilePath()
        {
            string path = System.Windows.Forms.Application.StartupPath;
            if (!path.EndsWith("\\")) path += "\\";
            return path;
        }
    }
    /// <summary>
    /// Being a struct, a ShopInfo is copied on assignment; every field, including flags such as
    /// Status, is held as a string.
    /// </summary>
    public struct ShopInfo
    {
        ///账户密码
        public string accountPwd;
        ///服务器
        public string server;
        ///店铺名
        public string Name;
        ///商铺编号
        public string Code;
        ///店铺平台
        public string Platform;
        ///Key1
        public string Key1;
        ///Key2
        public string Key2;
        ///Key3
        public string Key3;
        ///Key4
        public string Key4;
        ///Key5
        public string Key5;
        ///Key6
        public string Key6;
        ///API接口
        public string DllName;
        ///1-表启用 0-表示禁用
        public string Status;

        public string url_jump;
        //授权超值店铺(1-表示授权店铺和超值版店铺 0-表示禁用)
        //为了判断出响应消息 是保存到星速达下载日志还是超值版下载日志
        public string service_openStatus;
        //星速达状态(1-启用 0-禁用)on-1 off-0
        public string isStartRDS;
        //是否下载订单(1-启用 0-禁用)order-1 noOrder-0
        public string isDownOrder;
        //星速达店铺编码(RDS_PRICE_ID)
        public string Rdsid;
        //(店铺昵称)
        public string Nick;
        //延时处理时间
        public string delayDate;
        //下载笔数
        public string tradeCount;

        //是否开启海外购
        public string isOverseasShopping;
        //是否开启大批量订单下载("Y"-开启 "N"-未开启
        public string isBulkShipments;
        public string className;
        public string methodName;

    }
}
