/*
 * Collects payment data for one shop in a single pass. A reflected method returns a table, which
 * is copied into a newly created, timestamped table in the main account's database and then handed
 * to FinancialMessageInsert. Each step's errors are appended to one text with numbered prefixes,
 * and that text is placed in a RunMsg.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;
using DortaRo.Common;
using System.Windows.Forms;

namespace DortaRo.OPClass
{
    /// <summary>
    /// 支付交易信息采集
    /// </summary>
    class OPTradeAmount
    {
        public static void Execute(DataRow drShop, MethodInfo men1, string opType, Dictionary<string, string> dic_exit, threadList arr, object obj, Type var,bool isGuard)
        {
            StringBuilder str = new StringBuilder();
            string result = string.Empty;
            string batch = Md5.getGUID();
            RunMsg rm = new RunMsg();
            string startTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");

            string path = string.Empty;
            string ParentAccount = drShop["主帐号"].ToString();
            string SubAccount = drShop["操作帐号"].ToString();
            // The order must match the reflected method: row, then path. Invoke runs outside the
            // try, so an exception from it reaches the caller.
            object[] objs = new object[2] { drShop, path };
            System.Data.DataTable dt = (DataTable)men1.Invoke(obj, objs);//抽象方法

            // A second-resolution timestamp makes the table name differ between runs, e.g.
            // WFPUSER_A2300temp followed by 14 digits.
            string databasebackUpName = DateTime.Now.ToString("yyyyMMddHHmmss");
            dt.TableName = "WFPUSER_A2300temp" + databasebackUpName;
            StringBuilder strSql = DataHelper.GetCreateTableSql(dt, ParentAccount, drShop["店铺编号"].ToString(), "0");
            try
            {
                WFPConnection wfp = new WFPConnection();
                // The target table is the shop number plus "0" plus the table name, inside the
                // main account's database.
                string stuff = drShop["店铺编号"].ToString() + "0";
                string st = null;
                wfp.ExecuteDataReader(strSql.ToString(), out st);
                // An empty st means the create statement succeeded; only then is the data
                // bulk-copied.
                if (string.IsNullOrEmpty(st))
                {
                    string msgss = wfp.DataBulkCopy(dt, string.Format("{2}..[{0}{1}]", stuff, dt.TableName, ParentAccount));
                    if (!string.IsNullOrEmpty(msgss))
                    {
                        str.Append("调用错误1：" + msgss);
                    }
                }
                else
                {
                    str.Append("调用错误2：" + st);
                }

                DataSet ds = null;
                path = string.Empty;
                // Runs even if creation or copy failed. Here path is reused as error text. An
                // empty path with a table back counts as success, and the first cell becomes the
                // message.
                ds = ExcuteSql.FinancialMessageInsert(ParentAccount + ".", ParentAccount, drShop["店铺编号"].ToString(), string.Format("{2}..[{0}{1}]", stuff, dt.TableName, ParentAccount), out path);
                if (ds != null && ds.Tables.Count > 0 && string.IsNullOrEmpty(path))
                {
                    string message = ds.Tables[0].Rows[0][0].ToString();
                    str.Append(" " + message);
                    rm.Success = "成功";
                    rm.ExcuteMsg = message;
                }
                else
                {
                    str.Append("调用错误3：" + path);
                }
            }
            catch (Exception ex)
            {
                str.Append("调用错误4：" + ex.Message);
            }
            string endTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff");
            rm.EndTime = drShop["开始时间"].ToString();
            rm.ExcuteEndTime = endTime;
            rm.StartTime = drShop["结束时间"].ToString();
            rm.ExcuteStartTime = startTime;
            rm.ExcuteRunMsg = str.ToString();
            rm.runbatch = batch;
        }
    }
}
