/*
 * Loads downloaded trade data into per-shop SQL Server staging tables and records how each run
 * ended. Each import method first writes every DataTable of the DataSet to a CSV file. It then
 * builds and runs a create-table statement for that table and bulk-copies its rows into a table
 * named from the database, shop id, table name and a suffix. Next it calls a stored-procedure
 * wrapper up to five times to merge the staged rows and returns the first cell of its result.
 * ImportDetailedTradeData takes a two- or three-table download with a fixed "_Detailed" suffix,
 * while ImportTradeData takes any table count and picks the merge call from ExType.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Threading;
namespace DortaRo.Common
{
    /// <summary>
    /// Holds no fields, so calls share nothing except the log files written under the application
    /// startup folder.
    /// </summary>
    public class InsertData
    {
        /// <summary>
        /// 插入交易明细数据
        /// </summary>
        /// <param name="ds">获取下载数据</param>
        /// <param name="filepath">导出csv文件目录</param>
        /// <param name="Platform">平台类型</param>
        /// <param name="ShopId">店铺Id</param>
        /// <param name="Dbname">数据库名称</param>
        /// <param name="Wfpuser">用户名称</param>
        /// <param name="runbattch">插入批次号</param>
        /// <param name="opType">操作类型</param>
        /// <param name="errmsg">错误信息</param>
        /// <param name="fileName">导出文件名称</param>
        public string ImportDetailedTradeData(DataSet ds, string[] specialCol,string filepath, string Platform,string ShopId, string Dbname, string Wfpuser, string runbattch, string opType, out string errmsg, out string[] fileName)
        {
            errmsg = null;
            // A mismatch is only logged to its own file. The import still goes on, using Dbname as
            // the target database and Wfpuser in file names and the merge call.
            if (Dbname != Wfpuser)
            {
                string Logs = string.Format("Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath);
                Log.WriteLogs("", "", "", Logs, System.Windows.Forms.Application.StartupPath + "\\DbnameWfpuseNotEqual_Detail.log");
            }
            if (ds != null)
            {
                // Only a two- or three-table DataSet is accepted, because the merge call below
                // reads Tables[0] and Tables[1]. Any other count, including zero, returns a
                // download-error message that carries the count.
                if (ds.Tables.Count == 2 || ds.Tables.Count == 3)
                {
                    // An empty first table counts as nothing downloaded even if the other tables
                    // have rows, and no CSV or staging table is created.
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        // Logging the table names and row counts is diagnostic only. Any exception
                        // here is swallowed, so the empty result is still returned.
                        try
                        {
                            if (ds.Tables.Count == 3)
                            {
                                string strcont = "TableName:" + ds.Tables[0].TableName + "RowsCount:" + ds.Tables[0].Rows.Count.ToString();
                                string strcont1 = "TableName1:" + ds.Tables[1].TableName + "RowsCount1:" + ds.Tables[1].Rows.Count.ToString();
                                string strcont2 = "TableName2:" + ds.Tables[2].TableName + "RowsCount2:" + ds.Tables[2].Rows.Count.ToString();
                                Log.WriteLogs("ds临时表数量", "ds.Tables.Count:" + ds.Tables.Count.ToString(), "", strcont + strcont1+ strcont2, System.Windows.Forms.Application.StartupPath + "\\ds临时表数量.log");
                            }
                        }
                        catch (Exception)
                        { 
                        }
                        // This returns a two-element array of nulls rather than null. Code that
                        // indexes [0] and [1], as InsertTradeRunMsg does, therefore gets null
                        // names instead of an exception.
                        fileName = new string[2];
                        return "下载0,导入0,更新0!";
                    }
                    else
                    {
                        // From here fileName has one slot per table and is filled as each CSV is
                        // written. An early return inside the loop leaves it partly filled.
                        fileName = new string[ds.Tables.Count];
                        string strShopId = ShopId;
                        // The format puts full-width colons in as literal characters, and the
                        // Replace calls strip them along with the dashes and the space. That
                        // leaves 18 digits (year, month, day, hour, minute, second and four
                        // fractional digits), which prefix every file name of this run.
                        string filetimeid = DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss：ffff").Replace("-", "").Replace("：", "").Replace(" ", "");
                        int filtercout = 0;
                        string[] sSqlRealTableName = new string[ds.Tables.Count];
                        try
                        {
                            // Each table goes through the same steps in order: write the CSV,
                            // create the staging table, then bulk-copy the rows. The first failure
                            // returns at once, so later tables are never staged.
                            for (int i = 0; i < ds.Tables.Count; i++)//增加明细商品表
                            {
                                // With prefix P, opType "A", Wfpuser "u", ShopId "12" and table
                                // "Trade", the name is "PAu12Trade". The same pieces rebuild the
                                // CSV names passed to the merge call.
                                String fileNames = filetimeid + opType + Wfpuser + ShopId + ds.Tables[i].TableName;
                                fileName[filtercout] = fileNames;
                                FileIO.createCsv(ds.Tables[i], filepath, fileNames, false);
                                filtercout++;
                                sSqlRealTableName[i] = Dbname + string.Format("..[{0}{1}]", strShopId, ds.Tables[i].TableName);
                                //建表
                                StringBuilder Cresql = DataHelper.GetCreateTableSqltwo(ds.Tables[i], Dbname, ShopId, "_Detailed", specialCol);
                                try
                                {
                                    // A new connection object is made for each table. The create
                                    // statement must report no error before any rows are copied.
                                    WFPConnection mycon = new WFPConnection();
                                    string result = null;
                                    mycon.ExecuteDataReader(Cresql.ToString(), out result);
                                    if (string.IsNullOrEmpty(result))
                                    {
                                        // The target is Dbname..[ShopId + TableName +
                                        // "_Detailed"], for example db..[12Trade_Detailed], in the
                                        // database's default schema. A non-empty return string is
                                        // the copy error.
                                        string returnstr = mycon.DataBulkCopy(ds.Tables[i], string.Format("{2}..[{0}{1}]", strShopId, ds.Tables[i].TableName + "_Detailed", Dbname));
                                        // 调用错误1 means the bulk copy failed and 调用错误2 means the
                                        // create statement returned an error. 调用错误3 means either
                                        // step threw. In each case errmsg carries the detail and
                                        // fileName keeps the names written so far.
                                        if (!string.IsNullOrEmpty(returnstr))
                                        {
                                            errmsg = returnstr;
                                            return "调用错误1";
                                        }
                                    }
                                    else
                                    {
                                        errmsg = result;
                                        return "调用错误2";
                                    }
                                }
                                catch (Exception e)
                                {
                                    //增加写日志
                                    Log.WriteLogs("调用错误3", ds.Tables.Count.ToString(), "", e.ToString(), System.Windows.Forms.Application.StartupPath + "\\sqldebug_Detailed.log");
                                    errmsg = e.ToString();
                                    return "调用错误3";
                                }
                            }
                            //调用存储过程更新数据
                            DataSet sdss = null;
                            // The merge gets the CSV names for the tables named Trade and
                            // TradeItem, built from the same prefix, plus the staging tables of
                            // Tables[0] and Tables[1]. An empty errmsg ends the loop. Otherwise
                            // the thread blocks for 120 seconds, including after the fifth try, so
                            // five failures hold the caller for about ten minutes.
                            for (int i = 0; i < 5; i++)
                            {
                                //增加明细表
                                sdss=ExcuteSql.InsertDetailedTrade(filepath, filetimeid + opType + Wfpuser + ShopId + "Trade" + ".csv", filetimeid + opType + Wfpuser + ShopId + "TradeItem" + ".csv"
                                , Platform, Dbname, Wfpuser, ShopId, runbattch, string.Format("{2}..[{0}{1}]", strShopId, ds.Tables[0].TableName + "_Detailed", Dbname), string.Format("{2}..[{0}{1}]", strShopId, ds.Tables[1].TableName+ "_Detailed", Dbname), out errmsg);
                                if (string.IsNullOrEmpty(errmsg))
                                    break;
                                Thread.Sleep(120 * 1000);
                            }
                            // Success needs a result DataSet with at least one table and an empty
                            // errmsg. The first cell of its first row is returned as the summary.
                            // If that table has no rows, the indexing throws into the outer catch.
                            if (sdss != null && string.IsNullOrEmpty(errmsg) && sdss.Tables.Count > 0)
                            {
                                return sdss.Tables[0].Rows[0][0].ToString();
                            }
                            else
                            {
                                //增加写日志
                                fileName = null;
                                // On failure the file names are dropped, and the last errmsg is
                                // logged together with the call parameters.
                                Log.WriteLogs("调用错误4", ds.Tables.Count.ToString(), "", errmsg + string.Format("Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath), System.Windows.Forms.Application.StartupPath + "\\sqldebug_Detailed.log");
                                return "调用错误";
                            }
                        }
                        catch (Exception e)
                        {
                            // Any exception not handled inside the loop ends up here with fileName
                            // cleared and errmsg set to the full exception text. That includes
                            // exceptions from CSV writing, the create-statement builder and
                            // reading the result.
                            fileName = null;
                            errmsg = e.ToString();
                            //增加写日志
                            Log.WriteLogs("调用错误5", ds.Tables.Count.ToString(), "", e.TargetSite.ToString() + e.Source.ToString() + string.Format("Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath), System.Windows.Forms.Application.StartupPath + "\\sqldebug_Detailed.log");
                            return "调用错误";
                        }
                    }
                }
                else
                {
                    // A DataSet with the wrong table count yields no file names. The returned
                    // message matches the logged one.
                    fileName = null;
                    //增加写日志
                    Log.WriteLogs("", "", "", "下载0,下载错误,ds.Tables.Count:" + ds.Tables.Count, System.Windows.Forms.Application.StartupPath + "\\sqldebug_Detailed.log");
                    return "下载0,下载错误,ds.Tables.Count:" + ds.Tables.Count;
                }
            }
            else
            {
                // A null DataSet means nothing was downloaded. No files or tables are touched.
                fileName = null;
                //增加写日志
                Log.WriteLogs("", "", "", string.Format("下载0,未下载,Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath), System.Windows.Forms.Application.StartupPath + "\\sqldebug_Detailed.log");
                return "下载0,未下载";
            }
        }


        /// <summary>
        /// 插入交易明细运行记录
        /// </summary>
        /// <param name="rm">运行消息</param>
        /// <param name="Err">错误信息</param>
        public void InsertTradeRunMsg(RunMsg rm, string runtype, out string Err)
        {
            //插入运行记录
            ExcuteSql.RunEndInfo(rm.Dr["主帐号"].ToString(), "", rm.Dr["平台类型"].ToString(), rm.Dr["店铺编号"].ToString(),
                rm.StartTime, rm.EndTime, rm.ExcuteStartTime, rm.ExcuteEndTime, rm.Success, rm.ExcuteRunMsg, rm.ExcuteMsg,rm.RunModel,
                rm.fileNameList == null ? "" : rm.fileNameList[0], rm.fileNameList == null ? "" : rm.fileNameList[1], rm.runbatch, runtype, out Err);
            // This normalizes a null Err to empty, so Err is never null after this method returns.
            // InsertTradeRunMessage below does not do this.
            if (Err== null)
            {
                Err = "";
            }
        }



        /// <summary>
        /// 插入交易数据
        /// </summary>
        /// <param name="ds">获取下载数据</param>
        /// <param name="filepath">导出csv文件目录</param>
        /// <param name="Platform">平台类型</param>
        /// <param name="ShopId">店铺Id</param>
        /// <param name="Dbname">数据库名称</param>
        /// <param name="Wfpuser">用户名称</param>
        /// <param name="runbattch">插入批次号</param>
        /// <param name="opType">操作类型</param>
        /// <param name="errmsg">错误信息</param>
        /// <param name="fileName">导出文件名称</param>
        /// <returns></returns>
        public string ImportTradeData(DataSet ds, string[] specialCol, string filepath, string Platform,string ShopId, string Dbname, string Wfpuser, string runbattch, string opType, out string errmsg, out string[] fileName, string ExType)
        {
            errmsg = null;
            // Unlike the detail import, the log file names here include ExType, so Create and
            // Modify runs log to separate files.
            if (Dbname != Wfpuser)
            {
                string Logs = string.Format("Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath);
                Log.WriteLogs("", "", "", Logs, System.Windows.Forms.Application.StartupPath + "\\DbnameWfpuseNotEqual"  + ExType + ".log");
            }
            if (ds != null)
            {
                // Any positive table count is accepted here, but Tables[0] must hold rows for
                // anything to be staged. Only Tables[0]'s staging table is passed to the merge
                // call.
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        // As in the detail import, an empty download returns two null names
                        // instead of null.
                        fileName = new string[2];
                        return "下载0,导入0,更新0!";
                    }
                    else
                    {
                        fileName = new string[ds.Tables.Count];
                        string strShopId = ShopId;
                        string filetimeid = DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss：ffff").Replace("-", "").Replace("：", "").Replace(" ", "");
                        int filtercout = 0;
                        string[] sSqlRealTableName = new string[ds.Tables.Count];
                        try
                        {

                            for (int i = 0; i < ds.Tables.Count; i++)//增加明细商品表
                            {
                                String fileNames = filetimeid + opType + Wfpuser + ShopId + ds.Tables[i].TableName;
                                fileName[filtercout] = fileNames;
                                FileIO.createCsv(ds.Tables[i], filepath, fileNames, false);
                                filtercout++;
                                sSqlRealTableName[i] = Dbname + string.Format("..[{0}{1}]", strShopId, ds.Tables[i].TableName);
                                //建表
                                StringBuilder Cresql = DataHelper.GetCreateTableSqltwo(ds.Tables[i], Dbname, ShopId, ExType, specialCol);
                                try
                                {
                                    WFPConnection mycon = new WFPConnection();
                                    string result = null;
                                    mycon.ExecuteDataReader(Cresql.ToString(), out result);
                                    if (string.IsNullOrEmpty(result))
                                    {
                                        // With Dbname "db", ShopId "12", table "Trade" and ExType
                                        // "Create", the target is db..[12TradeCreate].
                                        string returnstr = mycon.DataBulkCopy(ds.Tables[i], string.Format("{2}..[{0}{1}{3}]", strShopId, ds.Tables[i].TableName, Dbname, ExType));
                                        if (!string.IsNullOrEmpty(returnstr))
                                        {
                                            errmsg = returnstr;
                                            // As above, the codes 1, 2 and 3 mean copy failed,
                                            // create statement failed, or an exception, and errmsg
                                            // holds the detail.
                                            return "调用错误1";
                                        }
                                    }
                                    else
                                    {
                                        errmsg = result;
                                        return "调用错误2";
                                    }
                                }
                                catch (Exception e)
                                {
                                    //增加写日志
                                    Log.WriteLogs("调用错误3", ds.Tables.Count.ToString(), "", e.ToString(), System.Windows.Forms.Application.StartupPath + "\\sqldebug_" + ExType + ".log");
                                    errmsg = e.ToString();
                                    return "调用错误3";
                                }
                            }
                            //调用存储过程更新数据
                            DataSet sdss = null;
                            // ExType selects the merge: Create calls InsertTrade and Modify calls
                            // ModifyTrade. Any other value calls neither, so errmsg stays null,
                            // the loop breaks on the first pass, and sdss stays null, which leads
                            // to 调用错误 below. Failed calls are retried up to five times with a
                            // 120-second wait after each failure.
                            for (int i = 0; i < 5; i++)
                            {
                                if (ExType == "Create")
                                    sdss = ExcuteSql.InsertTrade(Platform, Dbname, Wfpuser, 
                                        ShopId, runbattch, string.Format("{2}..[{0}{1}{3}]", strShopId, ds.Tables[0].TableName, Dbname, ExType), out errmsg);
                                else if (ExType == "Modify")
                                    sdss = ExcuteSql.ModifyTrade( Dbname, Wfpuser,
                                        ShopId, Platform, string.Format("{2}..[{0}{1}{3}]", strShopId, ds.Tables[0].TableName, Dbname, ExType), out errmsg);
                                if (string.IsNullOrEmpty(errmsg))
                                    break;
                                Thread.Sleep(120 * 1000);
                            }
                            // As in the detail import, the first cell of the first row is the
                            // summary, and an empty result table throws into the outer catch.
                            if (sdss != null && string.IsNullOrEmpty(errmsg) && sdss.Tables.Count > 0)
                            {
                                return sdss.Tables[0].Rows[0][0].ToString();
                            }
                            else
                            {
                                //增加写日志
                                fileName = null;
                                Log.WriteLogs("调用错误4", ds.Tables.Count.ToString(), "", errmsg + string.Format("Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath), System.Windows.Forms.Application.StartupPath + "\\sqldebug_" + ExType + ".log");
                                return "调用错误";
                            }
                        }
                        catch (Exception e)
                        {
                            // Exceptions from CSV writing, the create-statement builder or reading
                            // the result end here with fileName cleared.
                            fileName = null;
                            errmsg = e.ToString();
                            //增加写日志
                            Log.WriteLogs("调用错误5", ds.Tables.Count.ToString(), "", e.TargetSite.ToString() + e.Source.ToString() + string.Format("Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath), System.Windows.Forms.Application.StartupPath + "\\sqldebug_" + ExType + ".log");
                            return "调用错误";
                        }
                    }
                }
                else
                {
                    fileName = null;
                    //增加写日志
                    Log.WriteLogs("", "", "", "下载0,下载错误,ds.Tables.Count:" + ds.Tables.Count, System.Windows.Forms.Application.StartupPath + "\\sqldebug_" + ExType + ".log");
                    // The logged and returned messages include the table count. Only zero reaches
                    // this branch here.
                    return "下载0,下载错误,ds.Tables.Count:" + ds.Tables.Count;
                }
            }
            else
            {
                // A null DataSet means nothing was downloaded, so no file names are returned.
                fileName = null;
                //增加写日志
                Log.WriteLogs("", "", "", string.Format("下载0,未下载,Platform:{0}, opType:{1}, ShopId:{2}, Dbname:{3}, Wfpuser:{4}, filepath:{5}", Platform, opType, ShopId, Dbname, Wfpuser, filepath), System.Windows.Forms.Application.StartupPath + "\\sqldebug_" + ExType + ".log");
                return "下载0,未下载";
            }
        }

        /// <summary>
        /// 运行消息
        /// </summary>
        /// <param name="rm"></param>
        /// <param name="runtype"></param>
        /// <param name="Err"></param>
        public void InsertTradeRunMessage(RunMsg rm, string runtype, out string Err)
        {
            //插入运行记录
            ExcuteSql.RunEndInfo(rm.Dr["主帐号"].ToString(), "", rm.Dr["平台类型"].ToString(), rm.Dr["店铺编号"].ToString(),
                rm.StartTime, rm.EndTime, rm.ExcuteStartTime, rm.ExcuteEndTime, rm.Success, rm.ExcuteRunMsg, rm.ExcuteMsg,rm.RunModel,
                rm.fileNameList==null?"": rm.fileNameList[0], "", rm.runbatch, runtype, out Err);
            
        }
    }
}
