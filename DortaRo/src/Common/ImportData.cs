/*
 * Loads DataSet rows into per-account databases through staging tables, and hands single records
 * to ExcuteSql routines. Nine of the public methods share one sequence: build an 18-digit
 * timestamp, write tables to CSV files under filepath, run the SQL from
 * DataHelper.GetCreateTableSql on a fresh WFPConnection, bulk-copy rows into a staging table named
 * account..[shop+suffix+TableName], then call an ExcuteSql routine on that table and return the
 * first cell of its first result table. Failures come back as short status strings such as 调用错误1
 * to 调用错误4, with details in the out error string and, on several paths, in a log file under
 * Application.StartupPath. The multi-table trade and refund imports retry their final ExcuteSql
 * call up to five times, while three methods loop over rows or dictionary entries and keep only
 * the last call's error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Web;
using System.Threading;
using System.Windows.Forms;
using WFDataPlat;
using System.Web.Services;
using System.Xml.Serialization;

namespace DortaRo.Common
{
	/// <summary>
	/// Holds no fields, so calls share no state; each import creates its own WFPConnection for the
	/// setup SQL and the bulk copy.
	/// </summary>
	public class ImportData
	{
        /// <summary>
        /// Unpacks the 平台类型, 店铺编号, 主帐号 and 操作帐号 columns of dr into the full ImportTradeData below,
        /// so dr must carry all four; 主帐号 becomes Dbname, used for database and staging names, and
        /// 操作帐号 becomes Wfpuser, used in CSV names.
        /// </summary>
        public string ImportTradeData(DataSet ds, DataRow dr, string[] specialCol, string filepath, string runbattch, string opType, string is_Guard, out string errmsg, out string[] fileName)
        {

            return ImportTradeData( ds, specialCol, filepath, dr["平台类型"].ToString(), dr["店铺编号"].ToString(), dr["主帐号"].ToString(), dr["操作帐号"].ToString(), runbattch, opType, is_Guard, out errmsg, out fileName);
        }
        /// <summary>
        /// Single-table trade import without the fileName output: only ds.Tables[0] is written to
        /// CSV and staged, and ExcuteSql.InsertItem is asked to apply it with the action string 插入.
        /// </summary>
        public string ImportTradeData(DataSet ds, DataRow dr, string[] specialCol, string filepath, string runbattch, string opType, string is_Guard, out string errmsg)
        {
            // Formats the current time with full-width colons, then strips the dashes, those
            // colons and the space, leaving 18 digits in yyyyMMddHHmmssffff order (4+2+2+2+2+2+4);
            // as the CSV name prefix it separates runs that are at least a ten-thousandth of a
            // second apart.
            string now = DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss：ffff").Replace("-", "").Replace("：", "").Replace(" ", "");
            //创建csv文件
            string strcsv = now + opType + dr["主帐号"].ToString() + ds.Tables[0].TableName;
            // Runs before the try, so an exception from createCsv or from GetCreateTableSql
            // reaches the caller instead of becoming 调用错误4; the CSV is written before any database
            // step and is left in place when those steps fail.
            FileIO.createCsv(ds.Tables[0], filepath, strcsv, false);
            //创建临时表
            string shopId = dr["店铺编号"].ToString() + is_Guard;
            // The setup SQL is built from ds.Tables[0], the 主帐号 database, the 店铺编号 shop, the
            // is_Guard suffix and specialCol; the bulk-copy target below is assembled from the
            // same account, shop, suffix and table name.
            StringBuilder csql = DataHelper.GetCreateTableSql(ds.Tables[0], dr["主帐号"].ToString(), dr["店铺编号"].ToString(), is_Guard, specialCol, true);
            try
            {
                WFPConnection connection = new WFPConnection();
                string msg = null;
                // Only the out message is inspected: a null or empty msg counts as success and the
                // reader result is discarded, so the bulk copy runs only after the setup SQL
                // reported nothing.
                connection.ExecuteDataReader(csql.ToString(), out msg);
                if (string.IsNullOrEmpty(msg))
                {

                    // The staging name format is {2}..[{0}{1}]: with 主帐号 A, 店铺编号 S, is_Guard 0 and
                    // table Trade it becomes A..[S0Trade], a database-qualified name with an empty
                    // schema part; any non-empty string returned by DataBulkCopy is treated as
                    // failure.
                    string reMsg = connection.DataBulkCopy(ds.Tables[0], string.Format("{2}..[{0}{1}]", dr["店铺编号"].ToString() + is_Guard, ds.Tables[0].TableName, dr["主帐号"].ToString()));
                    if (!string.IsNullOrEmpty(reMsg))
                    {
                        errmsg = reMsg;
                        // Unlike the Release, UpDown, Return and Rate imports, this path also
                        // writes the bulk-copy message to sqldebug-001.log before returning.
                        Log.WriteLogs("", "", "", reMsg, Application.StartupPath + "\\sqldebug-001.log");
                        // 调用错误1 marks a bulk-copy failure, 调用错误2 a setup-SQL failure, 调用错误3 a
                        // missing result or an error text from ExcuteSql, and 调用错误4 an exception;
                        // every DataRow import in this class uses the same four codes.
                        return "调用错误1";
                    }

                }
                else
                {
                    errmsg = msg;
                    return "调用错误2";
                }
                DataSet dtresult = null;
                string dbName = dr["主帐号"] + ".";
                // Passes 主帐号 followed by a dot as the database prefix, then the account, the
                // action string 插入, shop, platform and the same staging name used for the bulk
                // copy; on this path errmsg is assigned only through this call's out parameter.
                dtresult = ExcuteSql.InsertItem(dr["主帐号"] + ".", dr["主帐号"].ToString(), "插入", dr["店铺编号"].ToString(), dr["平台类型"].ToString(), string.Format("{2}..[{0}{1}]", dr["店铺编号"].ToString() + is_Guard, ds.Tables[0].TableName, dr["主帐号"].ToString()), out errmsg);





                if (dtresult != null && string.IsNullOrEmpty(errmsg))
                {
                    // The routine's answer is the first cell of its first result table; if that
                    // table has no rows the indexer throws and the catch turns it into 调用错误4.
                    return dtresult.Tables[0].Rows[0][0].ToString();
                }
                else
                {
                    return "调用错误3";
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() carries the exception type, message and stack trace, so errmsg can
                // be long.
                errmsg = ex.ToString();
                return "调用错误4";
            }
        }

        //脱机挂号下载
        public string ImportTradeReleaseData(DataSet ds, DataRow dr, string[] specialCol, string filepath, string runbattch, string opType, out string errMsg)
        {
            // Same timestamp scheme as the trade import: 18 digits in yyyyMMddHHmmssffff order
            // prefixing the CSV name.
            string now = DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss：ffff").Replace("-", "").Replace("：", "").Replace(" ", "");
            //创建csv文件
            string strcsv = now + opType + dr["主帐号"] + ds.Tables[0].TableName;
            FileIO.createCsv(ds.Tables[0], filepath, strcsv, false);
            //创建临时表
            string shopId = dr["店铺编号"].ToString() + "Release";
            // The fixed suffix Release takes the place of is_Guard, so for 主帐号 A, 店铺编号 S and table
            // Trade the staging table is A..[SReleaseTrade], apart from the names the 0-suffixed
            // imports use.
            StringBuilder csql = DataHelper.GetCreateTableSql(ds.Tables[0], dr["主帐号"].ToString(), dr["店铺编号"].ToString(), "Release", specialCol, true);
            try
            {
                WFPConnection connection = new WFPConnection();
                string msg = null;
                connection.ExecuteDataReader(csql.ToString(), out msg);
                // An empty msg means the setup SQL succeeded; any text aborts with 调用错误2 before
                // anything is copied.
                if (string.IsNullOrEmpty(msg))
                {

                    string reMsg = connection.DataBulkCopy(ds.Tables[0], string.Format("{2}..[{0}{1}]", dr["店铺编号"].ToString() + "Release", ds.Tables[0].TableName, dr["主帐号"].ToString()));
                    if (!string.IsNullOrEmpty(reMsg))
                    {
                        errMsg = reMsg;
                        return "调用错误1";
                    }

                }
                else
                {
                    errMsg = msg;
                    return "调用错误2";
                }
                DataSet dtresult = null;

                // ExcuteSql.TradeReleaseUpdate gets the same database prefix, account, shop,
                // platform and staging name as the trade import, but no action string.
                dtresult = ExcuteSql.TradeReleaseUpdate(dr["主帐号"] + ".", dr["主帐号"].ToString(), dr["店铺编号"].ToString(), dr["平台类型"].ToString(), string.Format("{2}..[{0}{1}]", dr["店铺编号"].ToString() + "Release", ds.Tables[0].TableName, dr["主帐号"].ToString()), out errMsg);





                // Besides a null result and an error text, a DataSet with no tables also yields
                // 调用错误3 here; a first table with zero rows still throws on the next line and ends
                // in 调用错误4.
                if (dtresult != null && dtresult.Tables.Count > 0 && string.IsNullOrEmpty(errMsg))
                {

                    return dtresult.Tables[0].Rows[0][0].ToString();
                }
                else
                {
                    return "调用错误3";
                }
            }
            catch (Exception ex)
            {
                errMsg = ex.ToString();
                return "调用错误4";
            }
        }

        //下货：连接数据库，插入表
        public string ImportUpDownData(DataSet ds, DataRow dr, string[] specialCol, string filepath, string runbattch, string opType, out string errMsg)
        {
            // Stages ds.Tables[0] under the fixed suffix 0, so two calls for the same account,
            // shop and table name target one staging table name, A..[S0Trade] for account A, shop
            // S and table Trade.
            string now = DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss：ffff").Replace("-", "").Replace("：", "").Replace(" ", "");
            //创建csv文件
            string strcsv = now + opType + dr["主帐号"] + ds.Tables[0].TableName;
            FileIO.createCsv(ds.Tables[0], filepath, strcsv, false);
            //创建临时表
            string shopId = dr["店铺编号"].ToString() + "0";
            StringBuilder csql = DataHelper.GetCreateTableSql(ds.Tables[0], dr["主帐号"].ToString(), dr["店铺编号"].ToString(), "0", specialCol, true);
            try
            {
                WFPConnection connection = new WFPConnection();
                string msg = null;
                connection.ExecuteDataReader(csql.ToString(), out msg);
                if (string.IsNullOrEmpty(msg))
                {

                    string reMsg = connection.DataBulkCopy(ds.Tables[0], string.Format("{2}..[{0}{1}]", dr["店铺编号"].ToString() + "0", ds.Tables[0].TableName, dr["主帐号"].ToString()));
                    if (!string.IsNullOrEmpty(reMsg))
                    {
                        errMsg = reMsg;
                        return "调用错误1";
                    }

                }
                else
                {
                    errMsg = msg;
                    return "调用错误2";
                }
                DataSet dtresult = null;

                // Calls the same ExcuteSql.InsertItem as the single-table trade import, but with
                // the action string 更新记录 instead of 插入 and the fixed suffix 0 in the staging name.
                dtresult = ExcuteSql.InsertItem(dr["主帐号"] + ".", dr["主帐号"].ToString(), "更新记录", dr["店铺编号"].ToString(), dr["平台类型"].ToString(), string.Format("{2}..[{0}{1}]", dr["店铺编号"].ToString() + "0", ds.Tables[0].TableName, dr["主帐号"].ToString()), out errMsg);





                if (dtresult != null && dtresult.Tables.Count >0 && string.IsNullOrEmpty(errMsg))
                {
                    
                    return dtresult.Tables[0].Rows[0][0].ToString();
                }
                else
                {
                    return "调用错误3";
                }
            }
            catch (Exception ex)
            {
                errMsg = ex.ToString();
                return "调用错误4";
            }
        }
        
        /// <summary>
        /// Stages ds.Tables[0] under suffix 0 like the UpDown import, then applies it with
        /// ExcuteSql.UpdateReturnTrade, which receives the database prefix, account, shop and
        /// staging name but no 平台类型 value.
        /// </summary>
        public string ImportTradeReturnData(DataSet ds, DataRow dr, string[] specialCol, string filepath, string runbattch, string opType, out string errMsg)
        {
            string now = DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss：ffff").Replace("-", "").Replace("：", "").Replace(" ", "");
            //创建csv文件
            string strcsv = now + opType + dr["主帐号"] + ds.Tables[0].TableName;
            FileIO.createCsv(ds.Tables[0], filepath, strcsv, false);
            //创建临时表
            string shopId = dr["店铺编号"].ToString() + "0";
            StringBuilder csql = DataHelper.GetCreateTableSql(ds.Tables[0], dr["主帐号"].ToString(), dr["店铺编号"].ToString(), "0", specialCol, true);
            try
            {
                WFPConnection connection = new WFPConnection();
                string msg = null;
                connection.ExecuteDataReader(csql.ToString(), out msg);
                if (string.IsNullOrEmpty(msg))
                {

                    string reMsg = connection.DataBulkCopy(ds.Tables[0], string.Format("{2}..[{0}{1}]", dr["店铺编号"].ToString() + "0", ds.Tables[0].TableName, dr["主帐号"].ToString()));
                    if (!string.IsNullOrEmpty(reMsg))
                    {
                        errMsg = reMsg;
                        return "调用错误1";
                    }

                }
                else
                {
                    errMsg = msg;
                    return "调用错误2";
                }
                DataSet dtresult = null;

                dtresult = ExcuteSql.UpdateReturnTrade(dr["主帐号"] + ".", dr["主帐号"].ToString(), dr["店铺编号"].ToString(), string.Format("{2}..[{0}{1}]", dr["店铺编号"].ToString() + "0", ds.Tables[0].TableName, dr["主帐号"].ToString()), out errMsg);
                
                if (dtresult != null && dtresult.Tables.Count > 0 && string.IsNullOrEmpty(errMsg))
                {

                    return dtresult.Tables[0].Rows[0][0].ToString();
                }
                else
                {
                    return "调用错误3";
                }
            }
            catch (Exception ex)
            {
                errMsg = ex.ToString();
                return "调用错误4";
            }
        }
        /// <summary>
        /// The only DataRow import that checks its input before writing any file.
        /// </summary>
        public string ImportTradeRateData(DataSet ds, DataRow dr, string[] specialCol, string filepath, string runbattch, string opType, out string errMsg)
        {
            errMsg = "";
            // A null DataSet or an empty first table ends the call before any CSV or database
            // work, with errMsg set to an empty string rather than null; the returned text uses a
            // full-width comma, unlike the ASCII comma in 下载0,未下载 from the multi-table imports, so
            // callers comparing strings must match each form.
            if (ds == null||ds.Tables[0].Rows.Count==0)
            {
                return "下载0，未下载";
            }
            string now = DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss：ffff").Replace("-", "").Replace("：", "").Replace(" ", "");
            //创建csv文件
            string strcsv = now + opType + dr["主帐号"] + ds.Tables[0].TableName;
            FileIO.createCsv(ds.Tables[0], filepath, strcsv, false);
            //创建临时表
            string shopId = dr["店铺编号"].ToString() + "0";
            StringBuilder csql = DataHelper.GetCreateTableSql(ds.Tables[0], dr["主帐号"].ToString(), dr["店铺编号"].ToString(), "0", specialCol, true);
            try
            {
                WFPConnection connection = new WFPConnection();
                string msg = null;
                connection.ExecuteDataReader(csql.ToString(), out msg);
                if (string.IsNullOrEmpty(msg))
                {

                    string reMsg = connection.DataBulkCopy(ds.Tables[0], string.Format("{2}..[{0}{1}]", dr["店铺编号"].ToString() + "0", ds.Tables[0].TableName, dr["主帐号"].ToString()));
                    if (!string.IsNullOrEmpty(reMsg))
                    {
                        errMsg = reMsg;
                        return "调用错误1";
                    }

                }
                else
                {
                    errMsg = msg;
                    return "调用错误2";
                }
                DataSet dtresult = null;

                // ExcuteSql.InsertTradeRete receives the database prefix, account, shop, platform
                // and the suffix-0 staging name.
                dtresult = ExcuteSql.InsertTradeRete(dr["主帐号"] + ".", dr["主帐号"].ToString(), dr["店铺编号"].ToString(), dr["平台类型"].ToString(), string.Format("{2}..[{0}{1}]", dr["店铺编号"].ToString() + "0", ds.Tables[0].TableName, dr["主帐号"].ToString()), out errMsg);

                if (dtresult != null && dtresult.Tables.Count > 0 && string.IsNullOrEmpty(errMsg))
                {

                    return dtresult.Tables[0].Rows[0][0].ToString();
                }
                else
                {
                    return "调用错误3";
                }
            }
            catch (Exception ex)
            {
                errMsg = ex.ToString();
                return "调用错误4";
            }
        }





       





        /// <summary>
        /// 导入交易和子订单数据到临时表
        /// </summary>
        /// <param name="ds">交易和子订单数据</param>
        /// <param name="specialCol">需要创建的列</param>
        /// <param name="filepath">导出csv文件地址</param>
        /// <param name="Platform">平台类型</param>
        /// <param name="ShopId">店铺id</param>
        /// <param name="Dbname">主账号</param>
        /// <param name="Wfpuser">操作子账号</param>
        /// <param name="runbattch">运行批次</param>
        /// <param name="opType">执行类型</param>
        /// <param name="is_Guard">是否安全模式运行</param>
        /// <param name="errmsg">执行错误</param>
        /// <returns>写入结果</returns>
        public string ImportTradeData(DataSet ds, string[] specialCol, string filepath, string Platform, string ShopId, string Dbname, string Wfpuser, string runbattch, string opType,  string is_Guard, out string errmsg, out string[] fileName)
        {
            // Full trade import for a DataSet of two or three tables. Each table becomes a CSV
            // named from the shared timestamp, opType, operating account, shop and table name, and
            // is then staged and bulk-copied in order; ExcuteSql.InsertTrade finally combines the
            // first two staging tables with the CSV names. fileName reports the CSV names written
            // and becomes null on the failure paths after the loop.
            errmsg = null;
            // A mismatch between the database account and the operating account is only logged to
            // DbnameWfpuseNotEqual.log; the import goes on, using Dbname for database and staging
            // names and Wfpuser for CSV names and InsertTrade.
            if (Dbname != Wfpuser)
            {
                string q = string.Format("Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath);
                Log.WriteLogs("", "", "", q, Application.StartupPath + "\\DbnameWfpuseNotEqual.log");
            }
            if (ds != null)
            {
                // Exactly two or three tables are accepted; any other count, including zero,
                // returns a 下载错误 message carrying the count and sets fileName to null.
                if (ds.Tables.Count == 2 || ds.Tables.Count == 3)
                {
                    // Only the first table's row count decides whether there is anything to
                    // import; when it is empty the other tables are not examined and the method
                    // reports zero downloaded, imported and updated.
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        // The diagnostic log of table names and row counts has its own try, so a
                        // failure while logging is written to sqldebug.log and never changes the
                        // return value.
                        try
                        {
                            if (ds.Tables.Count == 3)
                            {
                                string a = "TableName:" + ds.Tables[0].TableName + "RowsCount:" + ds.Tables[0].Rows.Count.ToString();
                                string b = "TableName1:" + ds.Tables[1].TableName + "RowsCount1:" + ds.Tables[1].Rows.Count.ToString();
                                string c = "TableName2:" + ds.Tables[2].TableName + "RowsCount2:" + ds.Tables[2].Rows.Count.ToString();
                                Log.WriteLogs("ds临时表数量", "ds.Tables.Count:" + ds.Tables.Count.ToString(), "", a + b + c, Application.StartupPath + "\\ds临时表数量.log");
                            }
                        }
                        catch (Exception ex)
                        { Log.WriteLogs("调用错", ds.Tables.Count.ToString(), "", ex.ToString(), Application.StartupPath + "\\sqldebug.log"); }
                        // Two null slots rather than null, so code reading indexes 0 and 1 gets
                        // nulls instead of an IndexOutOfRangeException.
                        fileName = new string[2];
                        return "下载0,导入0,更新0!";
                    }
                    else
                    {
                        // One slot per table; fileNameIndex is incremented once per iteration from
                        // 0, so slot i holds the CSV name of table i.
                        fileName = new string[ds.Tables.Count];
                        //创建临时表

                        string shopId = ShopId + is_Guard;



                        // Computed once before the loop: every CSV of this run and the two file
                        // names rebuilt for InsertTrade share this timestamp, and computing it per
                        // table would break that match.
                        string now = DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss：ffff").Replace("-", "").Replace("：", "").Replace(" ", "");
                        int fileNameIndex = 0;
                        string[] tmpTables = new string[ds.Tables.Count];
                        try
                        {
                            // Tables are processed strictly in order; the first failure returns at
                            // once, leaving earlier tables already copied into their staging
                            // tables and fileName holding the names assigned so far.
                            for (int i = 0; i < ds.Tables.Count; i++)
                            {
                                //创建csv文件
                                string strcsv = now + opType + Wfpuser + ShopId + ds.Tables[i].TableName;
                                fileName[fileNameIndex] = strcsv;
                                FileIO.createCsv(ds.Tables[i], filepath, strcsv, false);
                                fileNameIndex++;

                                tmpTables[i] = Dbname + string.Format("..[{0}{1}]", ShopId + is_Guard, ds.Tables[i].TableName);
                                // The setup SQL takes ShopId and is_Guard separately while the
                                // copy target joins them: Dbname D, ShopId S, is_Guard 1 and table
                                // TradeItem give D..[S1TradeItem]. createCsv and GetCreateTableSql
                                // sit outside the inner try, so their exceptions reach the outer
                                // catch, which nulls fileName.
                                StringBuilder csql = DataHelper.GetCreateTableSql(ds.Tables[i], Dbname, ShopId, is_Guard, specialCol, true);

                                try
                                {
                                    // A new WFPConnection is created for each table, so no
                                    // connection object is shared between tables or calls.
                                    WFPConnection connection = new WFPConnection();
                                    string msg = null;
                                    connection.ExecuteDataReader(csql.ToString(), out msg);
                                    if (string.IsNullOrEmpty(msg))
                                    {

                                        string reMsg = connection.DataBulkCopy(ds.Tables[i], string.Format("{2}..[{0}{1}]", ShopId + is_Guard, ds.Tables[i].TableName, Dbname));
                                        if (!string.IsNullOrEmpty(reMsg))
                                        {
                                            errmsg = reMsg;
                                            return "调用错误1";
                                        }

                                    }
                                    else
                                    {
                                        errmsg = msg;
                                        return "调用错误2";
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // An exception during setup or copy of one table is logged
                                    // with the table count and returned as 调用错误3, with fileName
                                    // left as filled so far.
                                    Log.WriteLogs("调用错误3", ds.Tables.Count.ToString(), "", ex.ToString(), Application.StartupPath + "\\sqldebug.log");
                                    errmsg = ex.ToString();
                                    return "调用错误3";
                                }

                            }
                            DataSet dtresult = null;
                            // Up to five attempts; the loop stops at the first attempt whose
                            // errmsg comes back null or empty, and each failed attempt is followed
                            // by a 120000 ms, two-minute, sleep on the calling thread.
                            for (int k = 0; k < 5; k++)
                            {
                                // InsertTrade gets the CSV folder and two file names rebuilt from
                                // now, opType, Wfpuser and ShopId with the endings Trade and
                                // TradeItem plus .csv, then platform, accounts, shop, batch, the
                                // staging names of Tables[0] and Tables[1], and is_Guard; a third
                                // table is staged but not named here. The rebuilt names share the
                                // loop's CSV prefix and equal its names only when the first two
                                // tables are named Trade and TradeItem.
                                dtresult = ExcuteSql.InsertTrade(filepath, string.Format("{0}{1}{2}{3}Trade", now, opType, Wfpuser, ShopId) + ".csv", string.Format("{0}{1}{2}{3}TradeItem", now, opType, Wfpuser, ShopId) + ".csv", Platform, Dbname, Wfpuser, ShopId, runbattch, string.Format("{2}..[{0}{1}]", ShopId + is_Guard, ds.Tables[0].TableName, Dbname), string.Format("{2}..[{0}{1}]", ShopId + is_Guard, ds.Tables[1].TableName, Dbname), is_Guard, out errmsg);
                                if (string.IsNullOrEmpty(errmsg)) break;
                                System.Threading.Thread.Sleep(120000);//等待2分钟后重新导入
                            }
                            if (dtresult != null && string.IsNullOrEmpty(errmsg) && dtresult.Tables.Count > 0)
                            {

                                // The first cell of the first result table is the status text
                                // handed back to the caller.
                                return dtresult.Tables[0].Rows[0][0].ToString();
                            }
                            else
                            {
                                // On this failure fileName is reset to null although the CSVs were
                                // written, and the log line joins errmsg with the call's
                                // parameters.
                                fileName = null;
                                Log.WriteLogs("调用错误4", ds.Tables.Count.ToString(), "", errmsg + string.Format("Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath), Application.StartupPath + "\\sqldebug.log");
                                return "调用错误";
                            }
                        }
                        catch (Exception ex)
                        {
                            fileName = null;
                            errmsg = ex.ToString();
                            // The outer catch logs where the exception was raised and its source
                            // together with the parameters, and returns the plain 调用错误 with the
                            // full exception text in errmsg.
                            Log.WriteLogs("调用错误5", ds.Tables.Count.ToString(), "", ex.TargetSite.ToString() + ex.Source.ToString() + string.Format("Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath), Application.StartupPath + "\\sqldebug.log");
                            return "调用错误";
                        }
                    }
                }
                else
                {
                    fileName = null;
                    Log.WriteLogs("", "", "", "下载0,下载错误,ds.Tables.Count:" + ds.Tables.Count, Application.StartupPath + "\\sqldebug.log");
                    return "下载0,下载错误,ds.Tables.Count:" + ds.Tables.Count;
                }
            }
            else
            {
                fileName = null;
                // A null DataSet is logged with all call parameters and reported as not
                // downloaded, with fileName null.
                Log.WriteLogs("", "", "", string.Format("下载0,未下载,Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath), Application.StartupPath + "\\sqldebug.log");
                return "下载0,未下载";
            }

        }
        /// <summary>
        /// 插入运行反馈信息，和发生错误的反馈
        /// </summary>
        /// <param name="rm"></param>
        /// <param name="runtype"></param>
        /// <param name="Err"></param>
        public void InsertTradeRunMsg(RunMsg rm, string runtype, out string Err)
        {
            // Forwards a finished run's details from rm, with account, platform and shop read from
            // rm.Dr and an empty second argument; the two file names come from fileNameList slots
            // 0 and 1, or empty strings when the list is null, so a non-null list needs at least
            // two entries.
            ExcuteSql.RunEndInfo(rm.Dr["主帐号"].ToString(), "", rm.Dr["平台类型"].ToString(), rm.Dr["店铺编号"].ToString(), rm.StartTime, rm.EndTime, rm.ExcuteStartTime, rm.ExcuteEndTime, rm.Success, rm.ExcuteRunMsg, rm.ExcuteMsg, rm.RunModel, rm.fileNameList == null?"": rm.fileNameList[0], rm.fileNameList == null?"":rm.fileNameList[1], rm.runbatch, runtype, out Err);
        }

        /// <summary>
        /// 订单退款_经销商看到的退货列表的入库
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="specialCol"></param>
        /// <param name="filepath"></param>
        /// <param name="Platform"></param>
        /// <param name="ShopId"></param>
        /// <param name="Dbname"></param>
        /// <param name="Wfpuser"></param>
        /// <param name="runbattch"></param>
        /// <param name="opType"></param>
        /// <param name="is_Guard"></param>
        /// <param name="errmsg"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string ImportRefundsTradeData(DataSet ds, string[] specialCol, string filepath, string Platform, string ShopId, string Dbname, string Wfpuser, string runbattch, string opType, string is_Guard, out string errmsg, out string[] fileName)
        {
            // Refund import: the same flow as the full trade import, but for one or two tables,
            // with a final routine that is given only the first staging table.
            errmsg = null;
            if (Dbname != Wfpuser)
            {
                string q = string.Format("Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath);
                Log.WriteLogs("", "", "", q, Application.StartupPath + "\\DbnameWfpuseNotEqual.log");
            }
            if (ds != null)
            {
                // One or two tables are accepted; a second table is still written to CSV and
                // bulk-copied into its own staging table.
                if (ds.Tables.Count == 1 || ds.Tables.Count == 2)
                {
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        fileName = new string[2];
                        return "下载0,导入0,更新0!";
                    }
                    else
                    {
                        // Count + 1 slots, so a single-table DataSet still yields an array of two;
                        // the last slot is never filled by the loop and stays null.
                        fileName = new string[ds.Tables.Count + 1];
                        //创建临时表

                        string shopId = ShopId + is_Guard;



                        string now = DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss：ffff").Replace("-", "").Replace("：", "").Replace(" ", "");
                        int fileNameIndex = 0;
                        string[] tmpTables = new string[ds.Tables.Count];
                        try
                        {
                            for (int i = 0; i < ds.Tables.Count; i++)
                            {
                                //创建csv文件
                                string strcsv = now + opType + Wfpuser + ShopId + ds.Tables[i].TableName;
                                fileName[fileNameIndex] = strcsv;
                                FileIO.createCsv(ds.Tables[i], filepath, strcsv, false);
                                fileNameIndex++;

                                tmpTables[i] = Dbname + string.Format("..[{0}{1}]", ShopId + is_Guard, ds.Tables[i].TableName);
                                StringBuilder csql = DataHelper.GetCreateTableSql(ds.Tables[i], Dbname, ShopId, is_Guard, specialCol, true);

                                try
                                {
                                    WFPConnection connection = new WFPConnection();
                                    string msg = null;
                                    connection.ExecuteDataReader(csql.ToString(), out msg);
                                    if (string.IsNullOrEmpty(msg))
                                    {

                                        string reMsg = connection.DataBulkCopy(ds.Tables[i], string.Format("{2}..[{0}{1}]", ShopId + is_Guard, ds.Tables[i].TableName, Dbname));
                                        if (!string.IsNullOrEmpty(reMsg))
                                        {
                                            errmsg = reMsg;
                                            return "调用错误1";
                                        }

                                    }
                                    else
                                    {
                                        errmsg = msg;
                                        return "调用错误2";
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.WriteLogs("调用错误3", ds.Tables.Count.ToString(), "", ex.ToString(), Application.StartupPath + "\\sqldebug.log");
                                    errmsg = ex.ToString();
                                    return "调用错误3";
                                }

                            }
                            DataSet dtresult = null;
                            for (int k = 0; k < 5; k++)
                            {
                                // ExcuteSql.InsertRefundsTrade receives empty strings for both CSV
                                // file names and for the second staging table, so besides
                                // platform, accounts, shop, batch and is_Guard it is given only
                                // the folder and the Tables[0] staging name.
                                dtresult = ExcuteSql.InsertRefundsTrade(filepath, "", "", Platform, Dbname, Wfpuser, ShopId, runbattch, string.Format("{2}..[{0}{1}]", ShopId + is_Guard, ds.Tables[0].TableName, Dbname), "", is_Guard, out errmsg);
                                if (string.IsNullOrEmpty(errmsg)) break;
                                System.Threading.Thread.Sleep(120000);//等待2分钟后重新导入
                            }
                            if (dtresult != null && string.IsNullOrEmpty(errmsg) && dtresult.Tables.Count > 0)
                            {

                                return dtresult.Tables[0].Rows[0][0].ToString();
                            }
                            else
                            {
                                fileName = null;
                                Log.WriteLogs("调用错误4", ds.Tables.Count.ToString(), "", errmsg + string.Format("Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath), Application.StartupPath + "\\sqldebug.log");
                                return "调用错误";
                            }
                        }
                        catch (Exception ex)
                        {
                            fileName = null;
                            errmsg = ex.ToString();
                            Log.WriteLogs("调用错误5", ds.Tables.Count.ToString(), "", ex.TargetSite.ToString() + ex.Source.ToString() + string.Format("Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath), Application.StartupPath + "\\sqldebug.log");
                            return "调用错误";
                        }
                    }
                }
                else
                {
                    fileName = null;
                    Log.WriteLogs("", "", "", "下载0,下载错误,ds.Tables.Count:" + ds.Tables.Count, Application.StartupPath + "\\sqldebug.log");
                    return "下载0,下载错误,ds.Tables.Count:" + ds.Tables.Count;
                }
            }
            else
            {
                fileName = null;
                Log.WriteLogs("", "", "", string.Format("下载0,未下载,Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath), Application.StartupPath + "\\sqldebug.log");
                return "下载0,未下载";
            }
        }
        //退款:poRefundsTrade
        public string ImportRefundsPpTradeData(DataSet ds, string[] specialCol, string filepath, string Platform, string ShopId, string Dbname, string Wfpuser, string runbattch, string opType, string is_Guard, out string errmsg, out string[] fileName)
        {
            // Same flow as ImportRefundsTradeData for one or two tables, differing in the final
            // routine, ExcuteSql.InsertRefundsPpTrade, and in how the second staging table is
            // passed.
            errmsg = null;
            if (Dbname != Wfpuser)
            {
                string q = string.Format("Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath);
                Log.WriteLogs("", "", "", q, Application.StartupPath + "\\DbnameWfpuseNotEqual.log");
            }
            if (ds != null)
            {
                // One or two tables pass this check; the import call below reads Tables[1] only when it exists.
                if (ds.Tables.Count == 1 || ds.Tables.Count == 2)
                {
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        fileName = new string[2];
                        return "下载0,导入0,更新0!";
                    }
                    else
                    {
                        // As in the plain refund import, Count + 1 slots keep at least two entries
                        // even for one table.
                        fileName = new string[ds.Tables.Count + 1];
                        //创建临时表

                        string shopId = ShopId + is_Guard;



                        string now = DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss：ffff").Replace("-", "").Replace("：", "").Replace(" ", "");
                        int fileNameIndex = 0;
                        string[] tmpTables = new string[ds.Tables.Count];
                        try
                        {
                            for (int i = 0; i < ds.Tables.Count; i++)
                            {
                                //创建csv文件
                                string strcsv = now + opType + Wfpuser + ShopId + ds.Tables[i].TableName;
                                fileName[fileNameIndex] = strcsv;
                                FileIO.createCsv(ds.Tables[i], filepath, strcsv, false);
                                fileNameIndex++;

                                tmpTables[i] = Dbname + string.Format("..[{0}{1}]", ShopId + is_Guard, ds.Tables[i].TableName);
                                StringBuilder csql = DataHelper.GetCreateTableSql(ds.Tables[i], Dbname, ShopId, is_Guard, specialCol, true);

                                try
                                {
                                    WFPConnection connection = new WFPConnection();
                                    string msg = null;
                                    connection.ExecuteDataReader(csql.ToString(), out msg);
                                    if (string.IsNullOrEmpty(msg))
                                    {

                                        string reMsg = connection.DataBulkCopy(ds.Tables[i], string.Format("{2}..[{0}{1}]", ShopId + is_Guard, ds.Tables[i].TableName, Dbname));
                                        if (!string.IsNullOrEmpty(reMsg))
                                        {
                                            errmsg = reMsg;
                                            return "调用错误1";
                                        }

                                    }
                                    else
                                    {
                                        errmsg = msg;
                                        return "调用错误2";
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.WriteLogs("调用错误3", ds.Tables.Count.ToString(), "", ex.ToString(), Application.StartupPath + "\\sqldebug.log");
                                    errmsg = ex.ToString();
                                    return "调用错误3";
                                }

                            }
                            DataSet dtresult = null;
                            for (int k = 0; k < 5; k++)
                            {
                                // Unlike the plain refund import, this passes both temporary
                                // tables when Tables[1] exists, and an empty name otherwise.
                                dtresult = ExcuteSql.InsertRefundsPpTrade(filepath, "", "", Platform, Dbname, Wfpuser, ShopId, runbattch, string.Format("{2}..[{0}{1}]", ShopId + is_Guard, ds.Tables[0].TableName, Dbname), ds.Tables.Count > 1 ? string.Format("{2}..[{0}{1}]", ShopId + is_Guard, ds.Tables[1].TableName, Dbname) : "", is_Guard, out errmsg);
                                if (string.IsNullOrEmpty(errmsg)) break;
                                System.Threading.Thread.Sleep(120000);//等待2分钟后重新导入
                            }
                            if (dtresult != null && string.IsNullOrEmpty(errmsg) && dtresult.Tables.Count > 0)
                            {

                                return dtresult.Tables[0].Rows[0][0].ToString();
                            }
                            else
                            {
                                fileName = null;
                                Log.WriteLogs("调用错误4", ds.Tables.Count.ToString(), "", errmsg + string.Format("Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath), Application.StartupPath + "\\sqldebug.log");
                                return "调用错误";
                            }
                        }
                        catch (Exception ex)
                        {
                            fileName = null;
                            errmsg = ex.ToString();
                            Log.WriteLogs("调用错误5", ds.Tables.Count.ToString(), "", ex.TargetSite.ToString() + ex.Source.ToString() + string.Format("Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath), Application.StartupPath + "\\sqldebug.log");
                            return "调用错误";
                        }
                    }
                }
                else
                {
                    fileName = null;
                    Log.WriteLogs("", "", "", "下载0,下载错误,ds.Tables.Count:" + ds.Tables.Count, Application.StartupPath + "\\sqldebug.log");
                    return "下载0,下载错误,ds.Tables.Count:" + ds.Tables.Count;
                }
            }
            else
            {
                fileName = null;
                Log.WriteLogs("", "", "", string.Format("下载0,未下载,Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath), Application.StartupPath + "\\sqldebug.log");
                return "下载0,未下载";
            }
        }

        /// <summary>
        /// 待发货单导入
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="dr"></param>
        /// <param name="specialCol"></param>
        /// <param name="filepath"></param>
        /// <param name="runbattch"></param>
        /// <param name="opType"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public string ImportWaitTradeData(DataSet ds, DataRow dr, string[] specialCol, string filepath, string runbattch, string opType,out string errMsg)
        {

            string now = DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss：ffff").Replace("-", "").Replace("：", "").Replace(" ", "");
            string className = "WaitTrade";
            // Renames ds.Tables[0] to WaitTrade on the caller's own DataSet, so the staging name
            // ends in WaitTrade whatever the table was called before.
            ds.Tables[0].TableName = className;

            // CSV names end in Default and Default_1 instead of a table name, and include no shop.
            string strcsv = now + opType + dr["主帐号"] +"Default";
            string strcsv2 = now + opType + dr["主帐号"] + "Default_1";
            FileIO.createCsv(ds.Tables[0], filepath, strcsv, false);
            // ds must hold at least two tables: Tables[1] is only written to CSV, never staged,
            // and this runs outside the try, so a missing table throws to the caller.
            FileIO.createCsv(ds.Tables[1], filepath, strcsv2, false);
            //创建临时表

            StringBuilder csql = DataHelper.GetCreateTableSql(ds.Tables[0], dr["主帐号"].ToString(), dr["主帐号"].ToString(), "0", specialCol, true);

            try
            {
                WFPConnection connection = new WFPConnection();
                string msg = null;
                connection.ExecuteDataReader(csql.ToString(), out msg);
                if (string.IsNullOrEmpty(msg))
                {
                    // The account stands in for the shop, both here and in the GetCreateTableSql
                    // call, so for 主帐号 A the copy target is A..[A0WaitTrade]; a copy failure is
                    // logged to 同步待发货单.log with the account and a yyyy-MM-dd HH:mm:ss timestamp.
                    string reMsg = connection.DataBulkCopy(ds.Tables[0], string.Format("{2}..[{0}{1}]", dr["主帐号"].ToString() + "0", className, dr["主帐号"].ToString()));
                    if (!string.IsNullOrEmpty(reMsg))
                    {
                        errMsg = reMsg;
                        Log.WriteLogs("", dr["主帐号"].ToString(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "调用错误1:临时表执行创建失败。" + reMsg.ToString(), Application.StartupPath + "\\同步待发货单.log");
                        return "调用错误1";
                    }

                }
                else
                {
                    errMsg = msg;
                    // Unlike the copy failure, this log line records only that setup failed; the
                    // message text is kept in errMsg alone.
                    Log.WriteLogs("", dr["主帐号"].ToString(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "调用错误2:临时表执行创建失败。", Application.StartupPath + "\\同步待发货单.log");
                    return "调用错误2";
                }
                DataSet dtresult = null;

                // ExcuteSql.InsertWaitTrade receives the database prefix, the account and the
                // staging name, with no shop or platform.
                dtresult = ExcuteSql.InsertWaitTrade(dr["主帐号"] + ".", dr["主帐号"].ToString(), string.Format("{2}..[{0}{1}]", dr["主帐号"].ToString() + "0", className, dr["主帐号"].ToString()), out errMsg);
                if (dtresult != null && dtresult.Tables.Count > 0 && string.IsNullOrEmpty(errMsg))
                {
                    // Success and each failure inside the try write to the same log file, so it
                    // gets one line per outcome.
                    Log.WriteLogs("", dr["主帐号"].ToString(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "成功:" + dtresult.Tables[0].Rows[0][0].ToString(), Application.StartupPath + "\\同步待发货单.log");
                    return dtresult.Tables[0].Rows[0][0].ToString();
                }
                else
                {
                    Log.WriteLogs("",dr["主帐号"].ToString(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "调用错误3:执行 pr_T接口_快递_更新快递对接待发货单，失败", Application.StartupPath + "\\同步待发货单.log");
                    return "调用错误3";
                }
            }
            catch (Exception ex)
            {
                errMsg = ex.ToString();
                Log.WriteLogs("", dr["主帐号"].ToString(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "调用错误4:" + ex.ToString(), Application.StartupPath + "\\同步待发货单.log");
                return "调用错误4";
            }

        }
        /// <summary>
        /// 插入授权平台信息
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="dr"></param>
        /// <param name="errmsg"></param>
        public void InsertPlateInfo(Dictionary<string, string> dic, DataRow dr, out string errmsg)
        {
            errmsg = null;

            // Each entry triggers one ExcuteSql.InsertPlateInfo call with the key as sessionKey
            // and the value as plateName, both alongside the 操作帐号 and 主帐号 of dr.
            foreach (KeyValuePair<string, string> kvp in dic)
            {
                string sessionKey = kvp.Key;
                string plateName = kvp.Value;
                // errmsg is overwritten on every pass, so after the loop it reflects only the last
                // entry; an empty dictionary leaves it null and still writes the log line below.
                ExcuteSql.InsertPlateInfo(dr["操作帐号"].ToString(), dr["主帐号"].ToString(), sessionKey, plateName, out errmsg);
            }
            Log.WriteLogs("调用插入平台信息接口", "", "",DateTime.Now.ToString(), Application.StartupPath + "\\sqldebug.log");
        }

        /// <summary>
        /// 插入物流订单信息
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="dr"></param>
        /// <param name="errmsg"></param>
		public void InsertTradeInfo(DataSet ds, DataRow dr, out string errmsg)
		{
            errmsg = null;
            // Rows of ds.Tables[0] are handled one at a time; each must carry the 18 columns read
            // below, otherwise the DataRow indexer throws an ArgumentException and the remaining
            // rows are not processed.
            foreach(DataRow dw in ds.Tables[0].Rows)
            {
                string sendCode = dw["sendcode"].ToString().Trim();
                string ordertype = dw["ordertype"].ToString().Trim();
                string area = dw["area"].ToString().Trim();
                string orderfrom = dw["orderfrom"].ToString().Trim();
                string orderaccept = dw["orderaccept"].ToString().Trim();
                string channeltype = dw["channeltype"].ToString().Trim();
                string sendcompany = dw["sendcompany"].ToString().Trim();
                string carno = dw["carno"].ToString().Trim();
                string brand = dw["brand"].ToString().Trim();
                string spec = dw["spec"].ToString().Trim();
                string color = dw["color"].ToString().Trim();
                string amount = dw["amount"].ToString().Trim();
                string date = dw["date"].ToString().Trim();
                string acceptcity = dw["acceptcity"].ToString().Trim();
                string address = dw["address"].ToString().Trim();
                string linkman = dw["linkman"].ToString().Trim();
                string tel = dw["tel"].ToString().Trim();
                string price = dw["price"].ToString().Trim();
                // The sendcode lookup decides the action: when GetTradByCode returns true the row
                // is skipped, otherwise all 18 trimmed values are inserted; errmsg keeps only the
                // result of the last call made.
                bool IsGetTrade = ExcuteSql.GetTradByCode(dr["操作帐号"].ToString(), dr["主帐号"].ToString(), sendCode,out errmsg);
                if (IsGetTrade)
                { }
                else
                    ExcuteSql.InsertTradeInfo(dr["操作帐号"].ToString(), dr["主帐号"].ToString(), sendCode, ordertype, area, orderfrom, orderaccept, channeltype, sendcompany, carno, brand, spec, color, amount, date, acceptcity, address, linkman, tel, price, out errmsg);
            }
		}
        /// <summary>
        /// 获取销售信息
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="errmsg"></param>
        /// <returns></returns>
        public DataSet GetSalesInfo( DataRow dr, out string errmsg)
        {
            errmsg = null;
            // The query window comes from the string forms of the 开始时间 and 结束时间 columns of dr, and
            // the DataSet is returned just as ExcuteSql.GetSalesInfo produced it.
            DataSet saleInfo = ExcuteSql.GetSalesInfo(dr["操作帐号"].ToString(), dr["主帐号"].ToString(), dr["开始时间"].ToString(), dr["结束时间"].ToString(), out errmsg);
            
            return saleInfo;
        }

        /// <summary>
        /// 插入销售单下载结果
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="dr"></param>
        /// <param name="errmsg"></param>
        public void InsertSalesRet(DataSet ds, DataRow dr, out string errmsg)
        {
            errmsg = null;
            // A null DataSet returns at once with errmsg null and without the log line written
            // after the loop.
            if (ds == null)
            {
                return;
            }
            // One ExcuteSql.InsertSalesRet call per row, using the trimmed imei, retcode and Memo
            // columns; errmsg ends as the value from the last call.
            foreach (DataRow dw in ds.Tables[0].Rows)
            {
                string imei = dw["imei"].ToString().Trim();
                string retcode = dw["retcode"].ToString().Trim();
                string retmemo = dw["Memo"].ToString().Trim();
                ExcuteSql.InsertSalesRet(dr["操作帐号"].ToString(), dr["主帐号"].ToString(), imei, retcode, retmemo, out errmsg);
            }
            // The log line records only that the routine ran, with the current time, whatever
            // errors occurred.
            Log.WriteLogs("调用插入销售返回信息接口", "", "", DateTime.Now.ToString(), Application.StartupPath + "\\sqldebug.log");
        }
       
        

	}
}
