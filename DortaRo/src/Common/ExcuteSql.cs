/*
 * Wraps SQL Server stored procedure calls for order download, delivery, refunds, remarks, product
 * listing and sync tasks behind methods that each build named SqlParameters, run them through
 * WFPConnection.ExcuteSpDataSet and return a DataSet, a flag, a count or nothing, with error text
 * in an out string. Some methods get their connection from InitCon, which first copies the static
 * config path and event log into WFPConnectionObj. The rest construct WFPConnection directly. Many
 * calls append a dot to the database name and read SysInfo.Version when called. Caught exceptions
 * go to the event log and debug.log, to Log.WriteLogs files under the startup folder, or into the
 * out string alone.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;

using System.Diagnostics;
using System.Windows.Forms;

namespace DortaRo.Common
{
    /// <summary>
    /// Static data-access gateway. Every public method calls one stored procedure and reports
    /// failure through an out string rather than by throwing. A returned DataSet may be empty but
    /// is never null unless the method says otherwise. All settings are static, so they are shared
    /// by every caller in the process.
    /// </summary>
    public class ExcuteSql
    {
        #region 私有字段
        /// <summary>
        /// Holds the one EventLog that WriteLog writes to. InitCon also hands it to
        /// WFPConnectionObj, so connection code and this class log to the same place. It is null
        /// until the EventLog setter runs.
        /// </summary>
        private static EventLog m_EventLog;

        /// <summary>
        /// web.config/app.config在服务器上的配置文件
        /// </summary>
        private static string m_WebConfigPath;

        /// <summary>
        /// A plain pass-through to the static field with no check, so null or an empty path is
        /// stored as given. InitCon copies it into WFPConnectionObj later.
        /// </summary>
        public static string WebConfigPath
        {
            get { return ExcuteSql.m_WebConfigPath; }
            set { ExcuteSql.m_WebConfigPath = value; }
        }

        //需处理工作任务的表集合
        private static string m_WorkTableList;

        /// <summary>
        /// A process-wide value with no validation. The getter returns whatever was last assigned,
        /// or null before any assignment.
        /// </summary>
        public static string WorkTableList
        {
            get { return ExcuteSql.m_WorkTableList; }
            set { ExcuteSql.m_WorkTableList = value; }
        }

        #endregion

        /// <summary>
        /// Assigning here does not reach WFPConnectionObj at once. InitCon copies the current value
        /// there on each call, so the last value assigned before a call is the one used.
        /// </summary>
        public static EventLog EventLog
        {
            get { return ExcuteSql.m_EventLog; }
            set { ExcuteSql.m_EventLog = value; }
        }
       
        //写日志
        private static void WriteLog(string logText, EventLogEntryType type)
        {
            // m_EventLog must be assigned before the first failure. WriteLog runs inside catch
            // blocks, so an exception thrown here escapes the calling method instead of being
            // turned into Err.
            m_EventLog.WriteEntry(logText, type);
          
            
            //输出到debug.log
            using (System.IO.StreamWriter str = System.IO.File.AppendText(System.Windows.Forms.Application.StartupPath + "\\debug.log"))
            {
                // Tab-separated lines: local time, then the message.
                str.WriteLine(string.Format("{0}\t{1}", DateTime.Now, logText));
            }
            
        }
       
        //初始化数据库配置
        private static WFPConnection InitCon(string Connectionstr)
        {
            // Configuration is pushed into the shared static WFPConnectionObj before each
            // connection, so the last caller's values apply to everyone. Methods that construct
            // WFPConnection directly do not refresh it.
            WFPConnectionObj.WebConfigPath = m_WebConfigPath;
            // Both settings are copied before the WFPConnection is constructed. Any reading of
            // WFPConnectionObj during construction therefore sees this caller's values, not an
            // earlier caller's.
            WFPConnectionObj.EventLog = m_EventLog;
            
            WFPConnection wcon = null;
            // A null string selects the parameterless constructor; any other value, including an
            // empty string, is passed through.
            if (Connectionstr == null)
              wcon = new WFPConnection();
            else 
              wcon = new WFPConnection(Connectionstr);
            // Every call to InitCon in this class passes null, so the parameterless constructor is
            // the one taken in practice.
            return wcon;
        }

        #region Tcp Server [20131215 将发货逻辑完全封装到数据库中]


        //读取自动执行方案
        public static DataSet GetAutoOp(out string Err, string webUrl = null)
        {
            DataSet ds = new DataSet();
            // C# requires an out parameter to be set on every exit path. Setting it here covers
            // the catch path, and ExcuteSpDataSet assigns it again through its own out argument
            // when it returns normally.
            Err = null;
            try
            {
                // InitCon is inside the try, so a failure while building the connection is also
                // turned into Err instead of escaping.
                WFPConnection wcon = InitCon(null);

                // The result is whatever the procedure returns. On an exception it is the empty
                // DataSet created above, and Err holds the message.
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_系统_读取主体功能表", out Err);
            }
            catch (Exception ex)
            {
                // Nothing is logged here. The message in Err is the only trace of the failure.
                Err = ex.Message;
            }
            return ds;
        }


        //读取不自动的操作员账号
        public static DataSet GetExitList(out string Err)
        {
            // Same shape as GetAutoOp: a call with no parameters through InitCon. It returns the
            // procedure's DataSet, or the empty one with Err set when an exception is caught.
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                WFPConnection wcon = InitCon(null);
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_系统_不自动执行店铺列表", out Err);
            }
            catch (Exception ex)
            {
                Err = ex.Message;
            }
            return ds;
        }

        //读取自动执行列表
        public static DataSet GetAutoList(string type, string dbname, string isservice, string version, out string Err, string webUrl = null)
        {
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                WFPConnection wcon = InitCon(null);

                // SqlParameter infers its database type from the .NET value, so each string
                // argument goes out as Unicode text. dbname is sent bare here, without the dot the
                // delivery methods add.
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname };
                System.Data.SqlClient.SqlParameter p_Type = new SqlParameter() { ParameterName = "@Type", Value = type };
                System.Data.SqlClient.SqlParameter p_isservice = new SqlParameter() { ParameterName = "@isservice", Value = isservice };
                System.Data.SqlClient.SqlParameter p_version = new SqlParameter() { ParameterName = "@version", Value = version };
                // All four values are sent as given, without the trailing dot used in the delivery
                // methods.
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_系统_自动执行店铺列表", out Err, p_dbname, p_Type, p_isservice, p_version);
            }
            catch (Exception ex)
            {
                Err = ex.Message;
            }
            return ds;
        }




        //读取待发货单
        public static DataSet GetDeliveryTrade(string operateName, string dbname, string shopid, out string Err)
        {
            // On the exception path the caller gets a DataSet with no tables. Callers that index
            // Tables[0] without checking Err will throw.
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                WFPConnection wcon = InitCon(null);

                // The operator name is sent as given, with no dot appended, unlike the dbname on
                // the next parameter.
                System.Data.SqlClient.SqlParameter p_operateName = new SqlParameter() { ParameterName = "@操作员", Value = operateName };
                // dbname is sent with a trailing dot, e.g. "shop01" becomes "shop01.".
                // SysInfo.Version is read at call time.
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname + "." };
                // The shop id is bound to @shoptype for this procedure, while most others bind it
                // to @shopid.
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shoptype", Value = shopid };
                System.Data.SqlClient.SqlParameter p_version = new SqlParameter() { ParameterName = "@version", Value = SysInfo.Version };
                // The parameter order in this call matches the declaration order above, but the
                // procedure receives @操作员, @dbname, @shoptype and @version by those names.
                ds = wcon.ExcuteSpDataSet("wfp..Pr_T接口_发货_读取待发货快递单", out Err, p_operateName, p_dbname, p_shopid, p_version);
            }
            catch (Exception ex)
            {
                Err = ex.Message;
                // Only the exception path writes to the event log and debug.log. An error that
                // ExcuteSpDataSet reports back through Err without throwing is not logged here.
                WriteLog("GetDeliveryTrade " + ex.Message, EventLogEntryType.Error);
            }
            return ds;
        }

        //读取发货守护单
        public static DataSet GetDeliveryGuardTrade(string operateName, string dbname, string platform, string shopid, out string Err)
        {
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                // The delivery guard read also uses InitCon, so the static config is refreshed
                // before each call.
                WFPConnection wcon = InitCon(null);

                System.Data.SqlClient.SqlParameter p_operateName = new SqlParameter() { ParameterName = "@操作员", Value = operateName };
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname + "." };
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shopid", Value = shopid };
                System.Data.SqlClient.SqlParameter p_platform = new SqlParameter() { ParameterName = "@platform", Value = platform };
                // Unlike GetDeliveryTrade, the shop id binds to @shopid, platform goes to
                // @platform, and no @version is sent.
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_发货_读取发货守护数据", out Err, p_operateName, p_dbname, p_shopid, p_platform);
            }
            catch (Exception ex)
            {
                Err = ex.Message;
                // The event log prefix ends with a colon here, while GetDeliveryTrade uses a
                // space. Searches in the log have to allow for both forms.
                WriteLog("GetDeliveryGuardTrade: " + ex.Message, EventLogEntryType.Error);
            }
            return ds;
        }

        //读取退款单
        public static DataSet GetRefundTrade(string dbname, string shopid, out string Err)
        {
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                WFPConnection wcon = InitCon(null);

                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname + "." };
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shopid", Value = shopid };
                System.Data.SqlClient.SqlParameter p_version = new SqlParameter() { ParameterName = "@version", Value = SysInfo.Version };
                // Three parameters are sent: the dotted dbname, the shop id and the current
                // SysInfo.Version. No operator is passed to the refund read.
                ds = wcon.ExcuteSpDataSet("wfp..Pr_T接口_退款_读取待退款单", out Err, p_dbname, p_shopid, p_version);
            }
            catch (Exception ex)
            {
                Err = ex.Message;
                WriteLog("GetRefundTrade: " + ex.Message, EventLogEntryType.Error);
            }
            return ds;
        }

        //写入退款日志
        public static DataSet WriteRefundLog(string dbname, string resultType, string tid, string refundId, string responeStr, out string Err)
        {
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                WFPConnection wcon = InitCon(null);

                // The dotted form is used again. For example, dbname "shop01" reaches @dbname as
                // "shop01.".
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname + "." };
                System.Data.SqlClient.SqlParameter p_resultType = new SqlParameter() { ParameterName = "@resultType", Value = resultType };
                System.Data.SqlClient.SqlParameter p_tid = new SqlParameter() { ParameterName = "@tid", Value = tid };
                System.Data.SqlClient.SqlParameter p_refundId = new SqlParameter() { ParameterName = "@refundId", Value = refundId };
                System.Data.SqlClient.SqlParameter p_responeStr = new SqlParameter() { ParameterName = "@responeStr", Value = responeStr };
                System.Data.SqlClient.SqlParameter p_version = new SqlParameter() { ParameterName = "@version", Value = SysInfo.Version };
                // The procedure's own result set comes back unchanged, so the caller decides
                // whether to read it or test Err alone.
                ds = wcon.ExcuteSpDataSet("wfp..Pr_T接口_退款_写入退款日志", out Err, p_dbname, p_resultType, p_tid, p_refundId, p_responeStr, p_version);
            }
            catch (Exception ex)
            {
                Err = ex.Message;
                // Failures go to the event log and debug.log through WriteLog, which needs
                // EventLog assigned. InitCon was called earlier in the try, but the exception may
                // also come from InitCon itself.
                WriteLog("WriteRefundLog: " + ex.Message, EventLogEntryType.Error);
            }
            return ds;
        }

        //写入发货日志
        public static void WriteDeliveryLog(string operateName, string dbname, string platform,
            string shopid, string isGuard, string resultType, string runbatch,
            string KeyStr, string operation, string step, string tid, string company_code,
            string company_name, string out_sid, string systid, string requeststr, string responeStr,
            string sub_tid, string isZiOrder, string warpCount, string canWarpCount, string meiLiShuoId, string jianHangId, out string Err)
        {
            // Set first because every exit path has to assign the out parameter. The call below
            // overwrites it with the procedure's own error text.
            Err = null;
            try
            {
                // Null request and response texts are sent as empty strings. The other text
                // arguments are sent as given.
                if (requeststr == null)
                {
                    requeststr = "";
                }
                if (responeStr == null)
                {
                    responeStr = "";
                }

                // The connection is built after the null replacements, so those replacements
                // happen even if connection setup later throws.
                WFPConnection wcon = InitCon(null);

                System.Data.SqlClient.SqlParameter p_operateName = new SqlParameter() { ParameterName = "@操作员", Value = operateName };
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname + "." };
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shopid", Value = shopid };
                System.Data.SqlClient.SqlParameter p_platform = new SqlParameter() { ParameterName = "@platform", Value = platform };
                System.Data.SqlClient.SqlParameter p_isGuard = new SqlParameter() { ParameterName = "@isGuard", Value = isGuard };
                System.Data.SqlClient.SqlParameter p_resultType = new SqlParameter() { ParameterName = "@resultType", Value = resultType };
                System.Data.SqlClient.SqlParameter p_KeyStr = new SqlParameter() { ParameterName = "@KeyStr", Value = KeyStr };
                System.Data.SqlClient.SqlParameter p_operation = new SqlParameter() { ParameterName = "@operation", Value = operation };
                System.Data.SqlClient.SqlParameter p_step = new SqlParameter() { ParameterName = "@step", Value = step };
                System.Data.SqlClient.SqlParameter p_tid = new SqlParameter() { ParameterName = "@tid", Value = tid };
                System.Data.SqlClient.SqlParameter p_company_code = new SqlParameter() { ParameterName = "@company_code", Value = company_code };
                System.Data.SqlClient.SqlParameter p_company_name = new SqlParameter() { ParameterName = "@company_name", Value = company_name };
                System.Data.SqlClient.SqlParameter p_out_sid = new SqlParameter() { ParameterName = "@out_sid", Value = out_sid };
                System.Data.SqlClient.SqlParameter p_requeststr = new SqlParameter() { ParameterName = "@requeststr", Value = requeststr };
                System.Data.SqlClient.SqlParameter p_responeStr = new SqlParameter() { ParameterName = "@responeStr", Value = responeStr };
                System.Data.SqlClient.SqlParameter p_runbatch = new SqlParameter() { ParameterName = "@runbatch", Value = runbatch };
                // The C# argument is named systid but the procedure parameter is @sysid. Keep the
                // parameter name when renaming the argument.
                System.Data.SqlClient.SqlParameter p_sysid = new SqlParameter() { ParameterName = "@sysid", Value = systid };
                System.Data.SqlClient.SqlParameter p_version = new SqlParameter() { ParameterName = "@version", Value = SysInfo.Version };
                System.Data.SqlClient.SqlParameter p_subTid = new SqlParameter() { ParameterName = "@sub_tid", Value = sub_tid };
                System.Data.SqlClient.SqlParameter p_isZiOrder = new SqlParameter() { ParameterName = "@isZiOrder", Value = isZiOrder };
                System.Data.SqlClient.SqlParameter p_warpCount = new SqlParameter() { ParameterName = "@warpCount", Value = warpCount };
                System.Data.SqlClient.SqlParameter p_canWarpCount = new SqlParameter() { ParameterName = "@canWarpCount", Value = canWarpCount };
                System.Data.SqlClient.SqlParameter p_meiLiShuoId = new SqlParameter() { ParameterName = "@meiLiShuoId", Value = meiLiShuoId };
                // The two platform-specific ids and the package counts are plain strings like the
                // rest. No conversion to numbers happens here.
                System.Data.SqlClient.SqlParameter p_jianHangId = new SqlParameter() { ParameterName = "@jianHangId", Value = jianHangId };

                // The returned DataSet is discarded, and only Err tells the caller whether the log
                // write succeeded. The parameter list in this call is ordered differently from the
                // method signature.
                wcon.ExcuteSpDataSet("wfp..pr_T接口_发货_写入发货日志", out Err,
                    p_operateName, p_dbname, p_shopid, p_platform, p_isGuard, p_resultType, p_KeyStr, p_operation,
                    p_step, p_tid, p_company_code, p_company_name, p_out_sid, p_requeststr, p_responeStr,
                    p_runbatch, p_sysid, p_version, p_subTid, p_isZiOrder, p_warpCount, p_canWarpCount, p_meiLiShuoId, p_jianHangId);



            }
            catch (Exception ex)
            {
                // Err gets the message and the failure is also written through WriteLog with the
                // method name as prefix.
                Err = ex.Message;
                WriteLog("WriteDeliveryLog: " + ex.Message, EventLogEntryType.Error);
            }
        }

        //发货状态复位
        public static void UpdateFaHuoState(string dbname, out string Err)
        {
            // Err starts as an empty string here, not null. Callers that test for null alone will
            // see a value even on success.
            Err = string.Empty;
            // Err is empty before the call, but the out argument of ExcuteSpDataSet replaces it,
            // so on return it holds whatever that call assigned.
            try
            {
                // The connection is built directly, so the configuration is not refreshed through
                // InitCon.
                WFPConnection wcon = new WFPConnection();
                // The bare database name is sent to @Dbname, with no dot appended.
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@Dbname", Value = dbname };
                // The DataSet is dropped, and Err as set by the call is the only result.
                wcon.ExcuteSpDataSet("wfp..Pr_更新发货状态", out Err, p_dbname);



            }
            catch (Exception ex)
            {
                // Not logged anywhere. The caller has only Err to go on.
                Err = ex.Message;
            }
        }

        //获取可运行的店铺
        public static DataTable GetIsRunCheck(string Dbname, string Objname, string key1, string key2, string key3, string IsRun)
        {
            // Six text keys go to the permission check procedure, and dbname is sent bare.
            DataSet ds = new DataSet();
            string Err = null;
            try
            {
                WFPConnection wcon = InitCon(null);

                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = Dbname };
                System.Data.SqlClient.SqlParameter p_objname = new SqlParameter() { ParameterName = "@objname", Value = Objname };
                System.Data.SqlClient.SqlParameter p_key1 = new SqlParameter() { ParameterName = "@key1", Value = key1 };
                System.Data.SqlClient.SqlParameter p_key2 = new SqlParameter() { ParameterName = "@key2", Value = key2 };
                System.Data.SqlClient.SqlParameter p_key3 = new SqlParameter() { ParameterName = "@key3", Value = key3 };
                System.Data.SqlClient.SqlParameter p_IsRun = new SqlParameter() { ParameterName = "@IsRun", Value = IsRun };
                // The result is inspected right away instead of being handed back, so the DataSet
                // never leaves this method.
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_建权_验证建权", out Err, p_dbname, p_objname, p_key1, p_key2, p_key3, p_IsRun);
                // Callers get the first result table, or null when the procedure returns no tables
                // or anything throws. The error text is discarded, so null is the only failure
                // signal.
                if (ds.Tables.Count != 0)
                {
                    // Only the first table is returned. If the procedure sends back two tables,
                    // the caller receives Tables[0] alone.
                    return ds.Tables[0];
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                // The catch has no exception type, so any failure, including one in InitCon before
                // the call, ends here with null.
                return null;
            }

        }

        //获取待下载订单
        public static DataSet GetDelTradeList(string Dbname, string ShopId, string type, string runbattch, out string Err)
        {
            Err = null;
            // The empty DataSet is the result whenever the call throws, so callers see no tables
            // rather than null.
            DataSet ds = new DataSet();
            try
            {
                WFPConnection wcon = InitCon(null);
                //清空后查询订单

                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@Dbname", Value = Dbname };
                // The parameter names here start with a capital D in @Dbname and a lower-case s in
                // @shopId. They are passed exactly as written.
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shopId", Value = ShopId };
                System.Data.SqlClient.SqlParameter p_type = new SqlParameter() { ParameterName = "@type", Value = type };
                // runbattch is spelled the same way in the argument and the procedure parameter
                // name. Keep the two in step.
                System.Data.SqlClient.SqlParameter p_runbattch = new SqlParameter() { ParameterName = "@runbattch", Value = runbattch };
                System.Data.SqlClient.SqlParameter p_version = new SqlParameter() { ParameterName = "@version", Value = SysInfo.Version };
                // The procedure reads the pending download list and clears it in the same call. A
                // second call for the same shop and batch can return nothing.
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_订单_读取并清空待下载列表", out Err, p_dbname, p_shopid, p_type, p_runbattch, p_version);
            }
            catch (Exception ex)
            {
                // Failures are not logged, and only Err carries the message.
                Err = ex.Message;
            }
            return ds;
        }
        #endregion

        #region 将业务表中的数据插入到待生成表
        /// <summary>
        /// This method is an instance method, so callers need an ExcuteSql object even though the
        /// helpers it calls are static. It runs three LoadTrade steps in a fixed order: transfer
        /// table to business table, batch merge, then guard to pending download.
        /// </summary>
        public string[,] ReadTradeInfo(string dbname, out string Err)
        {
            DataSet ds = new DataSet();
            // One row per step (read orders, auto merge, order guard) and four columns: label with
            // success or failure suffix, start time, end time, and result text. Adding a step
            // means enlarging the first dimension.
            string[,] Infos = new string[3, 4];
            // Starts as empty, not null. Each step below replaces it through LoadTrade's out
            // argument.
            Err = "";
            try
            {
                // Timestamps use the format yyyy-MM-dd HH:mm:ss, e.g. 2020-03-05 14:07:09, and are
                // local time from DateTime.Now.
                string b_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // LoadTrade catches its own exceptions and only logs them. When that happens this
                // step sees the empty DataSet, and if Err is still null, AddInfo writes
                // "读取订单数据--成功" with the text "读取订单数据未执行!".
                ds = LoadTrade(dbname, "wfp..pr_T接口_订单_中转表写入业务表", out Err);
                // The end time is taken right after the procedure returns, so the pair of times
                // spans only the database call.
                string e_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // Each step runs even if the one before failed. Its own error text decides the
                // label of its row.
                AddInfo(Infos, 0, "读取订单数据", b_time, e_time, Err, ds);

                // Reset between steps so a row never shows the previous step's error. LoadTrade
                // also sets it to null again on entry.
                Err = "";
                b_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                //增加业务表执行批量合并完成/未完成快递单
                ds = LoadTrade(dbname, "wfp..pr_T接口_订单_自动批量合并快递单", out Err);
                e_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // Row 1 is the merge step. Its label and result text depend only on the Err and
                // DataSet of that step.
                AddInfo(Infos, 1, "自动合并", b_time, e_time, Err, ds);

                Err = "";
                b_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                ds = LoadTrade(dbname, "wfp..pr_T接口_订单_业务表守护写入待下载表", out Err);
                e_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // After this row, Err is left as the third step's error text, which is what the
                // caller receives through the out parameter.
                AddInfo(Infos, 2, "订单守护", b_time, e_time, Err, ds);
            }
            catch (Exception ex)
            {
                // Reached only when something outside LoadTrade throws, for example AddInfo
                // reading Tables of a null DataSet. Rows already filled are kept, and rows not
                // reached stay null.
                Err = ex.Message;
                if (ds != null)
                    ds.Dispose();
            }
            finally
            {
                // Disposes the DataSet of the last step that ran. The earlier steps' values were
                // already copied into Infos as strings.
                if (ds != null)
                    ds.Dispose();
            }
            // Returned on every path. The out Err reflects only the third step or the caught
            // exception, so callers wanting the first two results must read rows 0 and 1.
            return Infos;
        }

        /// <summary>
        /// Precondition: ds must not be null whenever errInfo is empty, because then its Tables are
        /// read.
        /// </summary>
        void AddInfo(string[,] infos, int startRow, string type, string beginTime, string endTime, string errInfo, DataSet ds)
        {
            // A null or empty errInfo marks success. For example, type 自动合并 with errInfo null
            // gives 自动合并--成功, and with errInfo "timeout" it gives 自动合并--失败.
            infos[startRow, 0] = type + (string.IsNullOrEmpty(errInfo) ? "--成功" : "--失败");
            // Columns 1 and 2 are copied as given. ReadTradeInfo passes formatted local time
            // strings.
            infos[startRow, 1] = beginTime;
            infos[startRow, 2] = endTime;
            // Column 3 holds the first cell of the first result table only when there was no error
            // and a row came back. With no error and no row it reads "<step>未执行!". On error it
            // holds the error text.
            if (string.IsNullOrEmpty(errInfo) && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // ToString on the first cell turns a DBNull into an empty string. A null value
                // therefore shows as blank text, not as 未执行!.
                infos[startRow, 3] = ds.Tables[0].Rows[0][0].ToString();
            }
            else
            {
                // For example, type 订单守护 with no error and an empty first table gives 订单守护未执行!,
                // while errInfo "deadlock" puts "deadlock" in column 3.
                infos[startRow, 3] = string.IsNullOrEmpty(errInfo) ? type + "未执行!" : errInfo;
            }
        }


        /// <summary>
        /// On success the first cell of the first table is read, so an empty result set throws.
        /// Dictionary.Add throws if the same type is reported twice with the same outcome.
        /// </summary>
        private static void getInfo(Dictionary<string, string> dic, string err, DataSet ds, string type)
        {
            // Chooses the key suffix the same way AddInfo chooses its label, so both give the same
            // verdict for the same error text.
            if (string.IsNullOrEmpty(err))
            {
                // For example, type 订单守护 with a first cell of "12" adds the entry 订单守护--成功 with
                // the value "12".
                dic.Add(type + "--成功", ds.Tables[0].Rows[0][0].ToString());
            }
            else
            {
                // The error text becomes the value. The DataSet is not touched on this branch, so
                // it may be null here.
                dic.Add(type + "--失败", err);
            }
        }

        /// <summary>
        /// Takes the procedure name so one helper can run all three ReadTradeInfo steps. The two
        /// branches below depend on those exact strings.
        /// </summary>
        private static DataSet LoadTrade(string dbname, string pro_Name, out string Err)
        {
            // Returned as is when the call throws, so a failed step yields a DataSet with no
            // tables.
            DataSet ds = new DataSet();
            Err = null;
            WFPConnection wcon = new WFPConnection();

            // The database name gets a trailing dot, e.g. "shop01" becomes "shop01.". Other
            // methods here pass the bare name to procedures that expect it that way. Keep each
            // call's form as it is.
            System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@Dbname", Value = dbname + "." };
            // Assigned in both branches below. The null start only satisfies definite assignment.
            System.Data.SqlClient.SqlParameter p_wfpuser = null;
            // SysInfo.Version is read when the helper runs. It is built for every step even though
            // the transfer-table step does not send it.
            System.Data.SqlClient.SqlParameter p_version = new SqlParameter() { ParameterName = "@version", Value = SysInfo.Version };

            // The procedure name picks the operator parameter. Only the batch merge procedure
            // takes it as @操作员; the others take @wfpuser. Both carry dbname without the trailing
            // dot. The comparison is exact, so renaming a procedure string moves it to the other
            // branch.
            if (pro_Name == "wfp..pr_T接口_订单_自动批量合并快递单")
            {
                // For example, dbname "shop01" is sent as "shop01." in @Dbname and as "shop01" in
                // @操作员.
                p_wfpuser = new SqlParameter() { ParameterName = "@操作员", Value = dbname };
            }
            else
            {
                p_wfpuser = new SqlParameter() { ParameterName = "@wfpuser", Value = dbname };
            }

            try
            {
                // The transfer-table procedure is called without @version, and the other two
                // receive it. Adding or removing a parameter here must match that procedure's
                // signature, or the call fails with an error.
                if (pro_Name == "wfp..pr_T接口_订单_中转表写入业务表")
                {
                    // Only two parameters are sent on this branch: @Dbname and @wfpuser.
                    ds = wcon.ExcuteSpDataSet(pro_Name, out Err, p_dbname, p_wfpuser);
                }
                else
                {
                    // The merge and guard steps send three parameters. The merge step's operator
                    // goes as @操作员, the guard step's as @wfpuser.
                    ds = wcon.ExcuteSpDataSet(pro_Name, out Err, p_dbname, p_wfpuser, p_version);
                }

            }
            catch (Exception e)
            {
                // Failures here are only logged and are not reported through Err. The caller sees
                // an empty DataSet and whatever Err was set to before the throw.
                Log.WriteLogs("", "", "", string.Format("{0}: {1}", pro_Name, e), Application.StartupPath + "\\sqldebug1154.log");
            }
            return ds;
        }
        #endregion

        #region 将订单写到临时表getTradelist.cs用
        public static DataSet InsertTrade(string Path, string Tradefile, string TradeInfofile, string PlatForm,
        string Dbname, string Wfpuser, string ShopId, string runbattch, string table1, string table2, string is_Guard, out string Err)
        {
            // The empty DataSet is the result whenever the call throws.
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                // The connection is built directly, so the static config is not copied into
                // WFPConnectionObj first.
                WFPConnection wcon = new WFPConnection();

                System.Data.SqlClient.SqlParameter p_path = new SqlParameter() { ParameterName = "@Path", Value = Path };
                System.Data.SqlClient.SqlParameter p_Tradefile = new SqlParameter() { ParameterName = "@Tradefile", Value = Tradefile };
                System.Data.SqlClient.SqlParameter p_TradeInfofile = new SqlParameter() { ParameterName = "@TradeInfofile", Value = TradeInfofile };
                System.Data.SqlClient.SqlParameter p_PlatForm = new SqlParameter() { ParameterName = "@PlatForm", Value = PlatForm };
                System.Data.SqlClient.SqlParameter p_Dbname = new SqlParameter() { ParameterName = "@Dbname", Value = Dbname };
                System.Data.SqlClient.SqlParameter p_Wfpuser = new SqlParameter() { ParameterName = "@Wfpuser", Value = Wfpuser };
                System.Data.SqlClient.SqlParameter p_ShopId = new SqlParameter() { ParameterName = "@ShopId", Value = ShopId };
                System.Data.SqlClient.SqlParameter p_runbattch = new SqlParameter() { ParameterName = "@runbattch", Value = runbattch };
                System.Data.SqlClient.SqlParameter p_table1 = new SqlParameter() { ParameterName = "@table1", Value = table1 };
                System.Data.SqlClient.SqlParameter p_table2 = new SqlParameter() { ParameterName = "@table2", Value = table2 };
                // is_Guard is passed as text. Its meaning and accepted values are up to the
                // procedure.
                System.Data.SqlClient.SqlParameter p_is_Guard = new SqlParameter() { ParameterName = "@is_guard", Value = is_Guard };
                // The version is the twelfth parameter. The eleven caller strings come first in
                // the call list.
                System.Data.SqlClient.SqlParameter p_version = new SqlParameter() { ParameterName = "@version", Value = SysInfo.Version };
                // Parameter names must match the procedure's. Values are bound by name, not
                // position, and the @is_guard case differs from the C# argument name.
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_订单_临时表写入中转表", out Err,
                    p_path, p_Tradefile, p_TradeInfofile, p_PlatForm, p_Dbname, p_Wfpuser, p_ShopId, p_runbattch, p_table1, p_table2,
                    p_is_Guard, p_version);
            }
            catch (Exception ex)
            {
                // The log line appends the procedure name and the platform, shop, database and
                // operator values to the full exception text. It goes to sqldebug_1148.log in the
                // startup folder, which the refund inserts and InsertWaitTrade also write to.
                Log.WriteLogs("", "", "", ex.ToString() + string.Format("pr_T接口_订单_临时表写入中转表,Platform:{0},ShopId:{1}, Dbname:{2}, Wfpuser:{3}", PlatForm, ShopId, Dbname, Wfpuser), Application.StartupPath + "\\sqldebug_1148.log");
                // Err gets only the exception message. The stack trace stays in the log file.
                Err = ex.Message;
            }
            return ds;
        }
        #endregion


        #region Web Server
        #region Gettradelist.cs用
        //读取退货备注信息
        public static DataSet GetReturnTrade(string operateName, string dbname, string shopid, out string Err)
        {
            // The return-remark read is one of the few Web Server methods that goes through
            // InitCon and reports failures through WriteLog.
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                WFPConnection wcon = InitCon(null);

                // The operator goes to @wfpuser here, whereas the delivery reads send it as @操作员.
                System.Data.SqlClient.SqlParameter p_operateName = new SqlParameter() { ParameterName = "@wfpuser", Value = operateName };
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname + "." };
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shopid", Value = shopid };
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_退货备注_读取退货备注信息", out Err, p_operateName,
                    p_dbname, p_shopid);
            }
            catch (Exception ex)
            {
                Err = ex.Message;
                // Prefixed with the method name and a space, like GetDeliveryTrade.
                WriteLog("GetReturnTrade " + ex.Message, EventLogEntryType.Error);
            }
            return ds;
        }


        /// <summary>
        /// Pairs with GetReturnTrade, but dbname is sent bare here while the read sends it with the
        /// dot.
        /// </summary>
        public static DataSet UpdateReturnTrade(string dbname, string wfpuser, string shopid, string temptable, out string Err)
        {
            DataSet ds = new DataSet();
            Err = null;

            try
            {
                // Connection built directly, so the static config is not copied first.
                WFPConnection wcon = new WFPConnection();

                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname };
                System.Data.SqlClient.SqlParameter p_wfpuser = new SqlParameter() { ParameterName = "@wfpuser", Value = wfpuser };
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shopid", Value = shopid };
                System.Data.SqlClient.SqlParameter p_temptable = new SqlParameter() { ParameterName = "@temptable", Value = temptable };
                // The temp table name is passed as text, and the procedure is expected to read
                // rows from it.
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_退货备注_更新退货备注信息", out Err, p_dbname, p_wfpuser,
                                             p_shopid, p_temptable);
            }
            catch (Exception ex)
            {
                // Writes to sqldebug_1149.log, the same file InsertItem uses.
                Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\sqldebug_1149.log");
                Err = ex.Message;
            }
            return ds;
        }


        //租赁商品特殊处理
        public static DataSet InsertItem(string dbname, string wfpuser, string type, string shopid, string shoptype, string temptable, out string Err)
        {
            // One of four procedures runs. Version "1" picks the 一代 pair and anything else the
            // standard pair, and within each pair type 插入 picks insert. For example, Version "2"
            // with type "更新" runs pr_T接口_上下架_网店产品_更新记录.
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                WFPConnection wcon = new WFPConnection();
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname };
                System.Data.SqlClient.SqlParameter p_wfpuser = new SqlParameter() { ParameterName = "@wfpuser", Value = wfpuser };
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shopid", Value = shopid };
                System.Data.SqlClient.SqlParameter p_shoptype = new SqlParameter() { ParameterName = "@shoptype", Value = shoptype };
                System.Data.SqlClient.SqlParameter p_temptable = new SqlParameter() { ParameterName = "@temptable", Value = temptable };
                //租赁商品 插入租赁商品明细
                if (!string.IsNullOrEmpty(SysInfo.Version) && SysInfo.Version == "1")
                {
                    // Only the exact text "插入" inserts; every other type value runs the update
                    // procedure.
                    if (type == "插入")
                    {
                        // All four branches send the same five parameters, so each of these
                        // procedures has to accept those names.
                        ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_一代_上下架_网店产品_插入", out Err, p_dbname, p_wfpuser, p_shopid, p_shoptype, p_temptable);
                    }
                    else
                    {
                        ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_一代_上下架_网店产品_更新记录", out Err, p_dbname, p_wfpuser, p_shopid, p_shoptype, p_temptable);
                    }
                }
                else
                {
                    if (type == "插入")
                    {
                        ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_上下架_网店产品_插入", out Err, p_dbname, p_wfpuser, p_shopid, p_shoptype, p_temptable);
                    }
                    else
                    {
                        ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_上下架_网店产品_更新记录", out Err, p_dbname, p_wfpuser, p_shopid, p_shoptype, p_temptable);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any branch's failure ends here, and the log does not record which of the four
                // procedures was called.
                Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\sqldebug_1149.log");
                Err = ex.Message;
            }
            return ds;
        }



        /// <summary>
        /// Passes the caller's temp table with shop id and shop type to the evaluation insert
        /// procedure. No version is sent.
        /// </summary>
        public static DataSet InsertTradeRete(string dbname, string wfpuser, string shopid, string shoptype, string temptable, out string Err)
        {
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                WFPConnection wcon = new WFPConnection();
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname };
                System.Data.SqlClient.SqlParameter p_wfpuser = new SqlParameter() { ParameterName = "@wfpuser", Value = wfpuser };
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shopid", Value = shopid };
                System.Data.SqlClient.SqlParameter p_shoptype = new SqlParameter() { ParameterName = "@shoptype", Value = shoptype };
                System.Data.SqlClient.SqlParameter p_temptable = new SqlParameter() { ParameterName = "@temptable", Value = temptable };
                // The dbname is sent bare, as in the other temp-table methods in this region.
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_扩展功能_评价信息_插入", out Err, p_dbname, p_wfpuser, p_shopid, p_shoptype, p_temptable);
            }
            catch (Exception e)
            {
                // Logged to sqldebug1150.log, and Err also receives the message.
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\sqldebug1150.log");
                Err = e.Message;
            }
            return ds;
        }

        /// <summary>
        /// 读取订单全链路表信息
        /// </summary>
        /// <param name="dbname"></param>
        /// <param name="wfpuser"></param>
        /// <param name="shopid"></param>
        /// <param name="shoptype"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public static DataSet TradeReleaseList(string dbname, string wfpuser, string shopid, string shoptype, out string errMsg)
        {
            // Starts as an empty DataSet. This is what the caller gets back if the call throws.
            DataSet ds = new DataSet();
            errMsg = null;
            try
            {
                WFPConnection wcon = new WFPConnection();

                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname };
                System.Data.SqlClient.SqlParameter p_wfpuser = new SqlParameter() { ParameterName = "@wfpuser", Value = wfpuser };
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shopid", Value = shopid };
                System.Data.SqlClient.SqlParameter p_shoptype = new SqlParameter() { ParameterName = "@shoptype", Value = shoptype };
                // Four parameters are sent: database, operator, shop id and shop type.
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_订单全链路_读取", out errMsg, p_dbname, p_wfpuser, p_shopid, p_shoptype);
            }
            catch (Exception e)
            {
                // The exception is only written to the log. errMsg is not set from it, so callers
                // cannot rely on errMsg to detect this failure.
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\sqldebug1161.log");
            }
            // On the exception path the caller gets an empty DataSet with errMsg still null, which
            // looks the same as a call that returned no tables.
            return ds;
        }

        /// <summary>
        /// 更新订单全链路表信息
        /// </summary>
        /// <param name="dbname"></param>
        /// <param name="wfpuser"></param>
        /// <param name="shopid"></param>
        /// <param name="shoptype"></param>
        /// <param name="temptable"></param>
        /// <param name="Err"></param>
        /// <returns></returns>
        public static DataSet TradeReleaseUpdate(string dbname, string wfpuser, string shopid, string shoptype, string temptable, out string Err)
        {
            // Same parameters as TradeReleaseList plus the temp table name.
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                WFPConnection wcon = new WFPConnection();
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname };
                System.Data.SqlClient.SqlParameter p_wfpuser = new SqlParameter() { ParameterName = "@wfpuser", Value = wfpuser };
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shopid", Value = shopid };
                System.Data.SqlClient.SqlParameter p_shoptype = new SqlParameter() { ParameterName = "@shoptype", Value = shoptype };
                System.Data.SqlClient.SqlParameter p_temptable = new SqlParameter() { ParameterName = "@temptable", Value = temptable };
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_订单全链路_更新记录", out Err, p_dbname, p_wfpuser, p_shopid, p_shoptype, p_temptable);
            }
            catch (Exception e)
            {
                // Unlike TradeReleaseList, this catch also sets Err. The log goes to
                // sqldebug1162.log.
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\sqldebug1162.log");
                Err = e.Message;
            }
            return ds;
        }

        /// <summary>
        /// 读取一代产品上下架信息
        /// </summary>
        /// <param name="dbname"></param>
        /// <param name="wfpuser"></param>
        /// <param name="type"></param>
        /// <param name="shopid"></param>
        /// <param name="shoptype"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public static DataSet GetUpDownList(string dbname, string wfpuser, string type, string shopid, string shoptype, out string errMsg)
        {
            // Starts as an empty DataSet, and the caller gets it back if the call throws.
            DataSet ds = new DataSet();
            errMsg = null;
            try
            {
                WFPConnection wcon = new WFPConnection();
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname };
                System.Data.SqlClient.SqlParameter p_wfpuser = new SqlParameter() { ParameterName = "@wfpuser", Value = wfpuser };

                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shopid", Value = shopid };
                System.Data.SqlClient.SqlParameter p_shoptype = new SqlParameter() { ParameterName = "@shoptype", Value = shoptype };
                // Uses the same version switch as InsertItem: "1" reads from the 一代 procedure,
                // anything else from the standard one.
                if (!string.IsNullOrEmpty(SysInfo.Version) && SysInfo.Version == "1")
                {
                    // Both branches send the same four parameters. Only the procedure name
                    // differs.
                    ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_一代_上下架_网店产品_读取", out errMsg, p_dbname, p_wfpuser, p_shopid, p_shoptype);
                }
                else
                {
                    ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_上下架_网店产品_读取", out errMsg, p_dbname, p_wfpuser, p_shopid, p_shoptype);
                }
            }
            catch (Exception e)
            {
                // As in TradeReleaseList, a caught exception is only logged, and errMsg does not
                // report it.
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\sqldebug1151.log");
            }
            return ds;
        }
        /// <summary>
        /// 数据库宕机都可以拉单完成后校验二次上线成功
        /// </summary>
        /// <param name="dbname"></param>
        /// <param name="type"></param>
        /// <param name="Err"></param>
        /// <returns></returns>
        public static DataSet DataCheck(string dbname, string type, out string Err)
        {
            // Keeps the last attempt's DataSet. A successful first attempt returns right away with
            // no delay.
            DataSet ds = new DataSet();
            Err = null;
            try
            {

                // At most 3 attempts, stopping at the first one whose Err is empty. Each failed
                // attempt, including the last, waits 6 seconds, so three failures add 18 seconds.
                // ds and Err hold the last attempt's result.
                for (int i = 0; i < 3; i++)
                {
                    // A new WFPConnection and new parameter objects are built on every attempt, so
                    // no state carries over between tries.
                    WFPConnection wcon = new WFPConnection();

                    System.Data.SqlClient.SqlParameter p_Dbname = new SqlParameter() { ParameterName = "@Dbname", Value = dbname + "." };
                    System.Data.SqlClient.SqlParameter p_version = new SqlParameter() { ParameterName = "@version", Value = SysInfo.Version };
                    // Runs the same guard procedure as the third ReadTradeInfo step, but without
                    // the operator parameter that LoadTrade adds.
                    ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_订单_业务表守护写入待下载表", out Err, p_Dbname, p_version);

                    // Only the returned error text counts as failure here. An exception leaves the
                    // loop at once without retrying.
                    if (string.IsNullOrEmpty(Err))
                        break;
                    // Thread.Sleep blocks the calling thread for the full 6000 ms on each failed
                    // attempt.
                    System.Threading.Thread.Sleep(6000);
                }

            }
            catch (Exception e)
            {
                // An exception overwrites any error text left by an earlier attempt.
                Err = e.Message;
            }
            return ds;
        }
        #endregion


        #region 自动执行店铺存储过程
        /// <summary>
        /// The six DateTime arguments go out as date-time values, inferred by SqlParameter. Each
        /// must lie within SQL Server's datetime range, which starts in 1753; otherwise the call
        /// throws and Err gets the message.
        /// </summary>
        public static DataSet InsertAutoMsg(string Dbname, string PlatForm, string Type,
                                          string ShopId, DateTime ExcuteTime, DateTime SuceessTime, DateTime StartTime,
                                          DateTime EndTime, string ResponeMsg, string msg, out string Err)
        {
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                WFPConnection wcon = new WFPConnection();
                // The procedure name has no wfp.. prefix, so the call depends on the connection's
                // default database.
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@Dbname", Value = Dbname };
                System.Data.SqlClient.SqlParameter p_PlatForm = new SqlParameter() { ParameterName = "@PlatForm", Value = PlatForm };
                System.Data.SqlClient.SqlParameter p_Type = new SqlParameter() { ParameterName = "@Type", Value = Type };
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@ShopId", Value = ShopId };
                // For example, a default DateTime, year 1, passed as ExcuteTime falls outside that
                // range.
                System.Data.SqlClient.SqlParameter p_ExcuteTime = new SqlParameter() { ParameterName = "@ExcuteTime", Value = ExcuteTime };
                System.Data.SqlClient.SqlParameter p_SuceessTime = new SqlParameter() { ParameterName = "@SuceessTime", Value = SuceessTime };
                System.Data.SqlClient.SqlParameter p_StartTime = new SqlParameter() { ParameterName = "@StartTime", Value = StartTime };
                System.Data.SqlClient.SqlParameter p_EndTime = new SqlParameter() { ParameterName = "@EndTime", Value = EndTime };
                System.Data.SqlClient.SqlParameter p_Msg = new SqlParameter() { ParameterName = "@Msg", Value = msg };
                // The argument order differs from the signature (Type before PlatForm). Binding is
                // by name, so only the names must match. ResponeMsg is not sent.
                ds = wcon.ExcuteSpDataSet("Pr_写入自动执行日志", out Err,
                    p_dbname, p_Type, p_PlatForm, p_shopid, p_ExcuteTime, p_SuceessTime, p_StartTime, p_EndTime, p_Msg);
            }
            catch (Exception ex)
            {
                // Not logged, and Err is the only report.
                Err = ex.Message;
            }
            return ds;
        }
        #endregion
        #region 发货更新存储过程
        #region GetCreatedelitraderesult.cs，GetTraderesult.cs用
        public static DataSet GetDeliveryData(string Dbname, string PlatForm, string Shopid, out string Err)
        {
            // Starts as an empty DataSet, and the caller gets it back if the call throws.
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                WFPConnection wcon = new WFPConnection();

                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@Dbname", Value = Dbname };
                System.Data.SqlClient.SqlParameter p_PlatForm = new SqlParameter() { ParameterName = "@PlatForm", Value = PlatForm };
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shopid", Value = Shopid };
                // Three parameters are sent, the database name bare. The procedure name has no
                // database prefix.
                ds = wcon.ExcuteSpDataSet("Pr_读取发货列表", out Err, p_dbname, p_PlatForm, p_shopid);
            }
            catch (Exception ex)
            {
                // Not logged, and Err carries the message.
                Err = ex.Message;
            }
            return ds;
        }
        #endregion
        #endregion
        #region 写入执行日志
        /// <summary>
        /// Database, platform, shop and batch come from the DownLoaderInfo fields. A null info
        /// throws when the first field is read and lands in the catch.
        /// </summary>
        public static void RunLog(DownLoaderInfo info, string KeyStr, string operation, string step,
            string RequestStr, string ResponeStr, out string Err)
        {
            Err = null;
            try
            {
                // The connection is created before the text replacements, so a failure here skips
                // them and goes straight to the catch.
                WFPConnection wcon = new WFPConnection();
                // Here null or empty texts become a single space, unlike the empty strings used in
                // WriteDeliveryLog.
                if (string.IsNullOrEmpty(RequestStr)) RequestStr = " ";
                if (string.IsNullOrEmpty(ResponeStr)) ResponeStr = " ";

                // The dbswitch field is sent bare to @Dbname, with no dot.
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@Dbname", Value = info.dbswitch };
                System.Data.SqlClient.SqlParameter p_platform = new SqlParameter() { ParameterName = "@PlatForm", Value = info.platform };
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shopid", Value = info.shopid };
                System.Data.SqlClient.SqlParameter p_KeyStr = new SqlParameter() { ParameterName = "@KeyStr", Value = KeyStr };
                System.Data.SqlClient.SqlParameter p_operation = new SqlParameter() { ParameterName = "@operation", Value = operation };
                System.Data.SqlClient.SqlParameter p_step = new SqlParameter() { ParameterName = "@step", Value = step };
                System.Data.SqlClient.SqlParameter p_RequestStr = new SqlParameter() { ParameterName = "@RequestStr", Value = RequestStr };
                System.Data.SqlClient.SqlParameter p_ResponeStr = new SqlParameter() { ParameterName = "@ResponeStr", Value = ResponeStr };
                System.Data.SqlClient.SqlParameter p_runbatch = new SqlParameter() { ParameterName = "@runbatch", Value = info.runbatch };

                // The DataSet is discarded, so Err alone reports the outcome.
                wcon.ExcuteSpDataSet("wfp..pr_T接口_系统_写入执行日志", out Err,
                     p_dbname, p_platform, p_shopid, p_KeyStr, p_operation,
                    p_step, p_RequestStr, p_ResponeStr, p_runbatch);
            }
            catch (Exception ex)
            {
                // Not logged, and only the message is kept.
                Err = ex.Message;
            }
        }
        #endregion

        #region 写入执行结果日志

        /// <summary>
        /// 写入执行结果日志
        /// </summary>
        /// <param name="dbswitch">数据库名称</param>
        /// <param name="wfpuser">业务员工号</param>
        /// <param name="platform">平台名</param>
        /// <param name="shopid">代号</param>
        /// <param name="starttime">拉单开始</param>
        /// <param name="endtime">拉单结束</param>
        /// <param name="excutestarttime">自动执行客户端启动时间</param>
        /// <param name="excuteendtime">自动执行客户端结束时间</param>
        /// <param name="success">执行是否成功"0"失败,"1"成功</param>
        /// <param name="excuterunmsg">自动执行客户端执行情况Y1/N2</param>
        /// <param name="excutemsg">自动执行客户端出现的错误信息</param>
        /// <param name="runmodel">自动执行物理客户端--二次上线模式</param>
        /// <param name="file1">拉单获取： 订单 信息描述</param>
        /// <param name="file2">拉单获取：明细 信息描述</param>
        /// <param name="runbatch">拉单批次1/2</param>
        /// <param name="runtype">执行类型</param>
        /// <param name="Err"></param>
        public static void RunEndInfo(string dbswitch, string wfpuser, string platform,
            string shopid, string starttime, string endtime, string excutestarttime,
            string excuteendtime, string success, string excuterunmsg, string excutemsg, string runmodel,
            string file1, string file2, string runbatch, string runtype, out string Err)
        {
            // Err stays null on success unless the call assigns otherwise. On failure it holds the
            // long diagnostic text built in the catch.
            Err = null;
            // Built before the call so the catch can include it. If the exception comes before the
            // dump starts, str is still empty.
            string str = string.Empty;
            try
            {

                //限制长度不超过500
                if (!string.IsNullOrEmpty(excuterunmsg) && excuterunmsg.Length > 500)
                {
                    // Truncation keeps the first 500 characters. For example, a 750-character
                    // message is cut to 500, and a message of exactly 500 is left alone.
                    excuterunmsg = excuterunmsg.Substring(0, 500);
                }
                // The same 500 limit applies to excutemsg. Truncation happens before the empty
                // check, so a trimmed value is never replaced by a space.
                if (!string.IsNullOrEmpty(excutemsg) && excutemsg.Length > 500)
                {
                    excutemsg = excutemsg.Substring(0, 500);
                }

                // Null or empty values become a single space, not an empty string. runmodel and
                // the time fields are passed as given.
                if (string.IsNullOrEmpty(file1)) file1 = " ";
                // The order matters: an empty message becomes a single space only after the length
                // check, so the space is never truncated.
                if (string.IsNullOrEmpty(file2)) file2 = " ";
                if (string.IsNullOrEmpty(excuterunmsg)) excuterunmsg = " ";
                if (string.IsNullOrEmpty(excutemsg)) excutemsg = " ";

                // Connection built directly, so the static config is not copied into
                // WFPConnectionObj first.
                WFPConnection wcon = new WFPConnection();

                // str is a readable dump of the arguments. It is used only in Err when the call
                // throws and is never sent to the database.
                try
                {
                    // String concatenation turns a null value into nothing, so a null dbswitch
                    // shows as an empty text after its label.
                    str += "\r\n @Dbname:" + dbswitch;
                }
                catch
                {

                }
                try
                {
                    str += "\r\n @PlatForm:" + platform;
                }
                catch
                {
                }
                try
                {
                    str += "\r\n @shopid:" + shopid;
                }
                catch
                {
                }
                try
                {
                    str += "\r\n @starttime:" + starttime;
                }
                catch
                {
                }
                try
                {
                    str += "\r\n @endtime:" + endtime;
                }
                catch
                {
                }
                try
                {
                    str += "\r\n @excutestarttime:" + excutestarttime;
                }
                catch
                {
                }
                try
                {
                    str += "\r\n @excuteendtime:" + excuteendtime;
                }
                catch
                {
                }
                try
                {
                    str += "\r\n @success:" + success;
                }
                catch
                {
                }
                try
                {
                    str += "\r\n @excuterunmsg:" + excuterunmsg;
                }
                catch
                {
                }
                try
                {
                    str += "\r\n @file1:" + file1;
                }
                catch
                {
                }
                try
                {
                    str += "\r\n @file2:" + file2;
                }
                catch
                {
                }
                try
                {
                    str += "\r\n @runbatch:" + runbatch;
                }
                catch
                {
                }
                try
                {
                    str += "\r\n @runtype:" + runtype;
                }
                catch
                {
                }

                // Fifteen parameters are built from the arguments after the replacements above.
                // Every value is a string, so the procedure receives times as text.
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@Dbname", Value = dbswitch };
                System.Data.SqlClient.SqlParameter p_platform = new SqlParameter() { ParameterName = "@PlatForm", Value = platform };
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shopid", Value = shopid };
                System.Data.SqlClient.SqlParameter p_starttime = new SqlParameter() { ParameterName = "@starttime", Value = starttime };
                System.Data.SqlClient.SqlParameter p_endtime = new SqlParameter() { ParameterName = "@endtime", Value = endtime };
                System.Data.SqlClient.SqlParameter p_excutestarttime = new SqlParameter() { ParameterName = "@excutestarttime", Value = excutestarttime };
                System.Data.SqlClient.SqlParameter p_excuteendtime = new SqlParameter() { ParameterName = "@excuteendtime", Value = excuteendtime };
                System.Data.SqlClient.SqlParameter p_success = new SqlParameter() { ParameterName = "@success", Value = success };
                System.Data.SqlClient.SqlParameter p_excuterunmsg = new SqlParameter() { ParameterName = "@excuterunmsg", Value = excuterunmsg };
                System.Data.SqlClient.SqlParameter p_excutemsg = new SqlParameter() { ParameterName = "@excutemsg", Value = excutemsg };
                // runmodel gets no replacement, so a null argument leaves this parameter's Value
                // null.
                System.Data.SqlClient.SqlParameter p_runmodel = new SqlParameter() { ParameterName = "@runmodel", Value = runmodel };
                System.Data.SqlClient.SqlParameter p_file1 = new SqlParameter() { ParameterName = "@file1", Value = file1 };
                System.Data.SqlClient.SqlParameter p_file2 = new SqlParameter() { ParameterName = "@file2", Value = file2 };
                System.Data.SqlClient.SqlParameter p_runbatch = new SqlParameter() { ParameterName = "@runbatch", Value = runbatch };
                System.Data.SqlClient.SqlParameter p_runtype = new SqlParameter() { ParameterName = "@runtype", Value = runtype };

                // The DataSet is discarded, and Err from the call is the only result on success.
                wcon.ExcuteSpDataSet("wfp..pr_T接口_系统_写入执行结果日志", out Err,
                    p_dbname, p_platform, p_shopid, p_starttime, p_endtime, p_excutestarttime, p_excuteendtime, p_success,
                    p_excuterunmsg, p_excutemsg, p_runmodel, p_file1, p_file2, p_runbatch, p_runtype);
            }
            catch (Exception ex)
            {
                // Collects the exception's Data dictionary as text so it can be placed into Err.
                StringBuilder sb = new StringBuilder("");
                // ex.Data entries are concatenated as key:value with no separator between entries.
                foreach (System.Collections.DictionaryEntry c in ex.Data)
                {
                    // For example, Data entries a=1 and b=2 become "a:1b:2".
                    sb.Append(c.Key).Append(":").Append(c.Value);
                }
                // The message order is dbswitch, platform, shopid, then the fixed text, then the
                // exception, its TargetSite, Source and StackTrace, the Data dump and the argument
                // dump.
                Err = string.Format("{7},{5},{6}写入执行结果{0}{1}{2}{3}{4}{8}", ex, ex.TargetSite, ex.Source, ex.StackTrace,
            sb, platform, shopid, dbswitch, str);
            }
        }
        #endregion
        #region 写入退货单
        #region GetRefundrequest.cs用
        //接收退货单到中间表
        public static DataSet RefundSreceive(string dbname, string wfpuser, string shopid, string temptable, out string Err)
        {
            // Starts as an empty DataSet, and the caller gets it back if the call throws.
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                // Connection built directly. The refund procedures in this region never go through
                // InitCon.
                WFPConnection wcon = new WFPConnection();
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname };
                System.Data.SqlClient.SqlParameter p_wfpuser = new SqlParameter() { ParameterName = "@wfpuser", Value = wfpuser };
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shopid", Value = shopid };
                System.Data.SqlClient.SqlParameter p_temptable = new SqlParameter() { ParameterName = "@temptable", Value = temptable };
                // Each call carries the caller's temp table name as a parameter. The procedure,
                // not this code, reads that table.
                ds = wcon.ExcuteSpDataSet("wfp..pr_J接口_RefundSreceive_Insert", out Err, p_dbname, p_wfpuser, p_shopid, p_temptable);
            }
            catch (Exception e)
            {
                // Logged to sqldebug1152.log, and Err also gets the message.
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\sqldebug1152.log");
                Err = e.Message;
            }
            return ds;
        }
        public static DataSet InsertRefundsTrade(string Path, string Tradefile, string TradeInfofile, string PlatForm,
    string Dbname, string Wfpuser, string ShopId, string runbattch, string table1, string table2, string is_Guard, out string Err)
        {
            // Starts as an empty DataSet, and the caller gets it back if the call throws.
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                WFPConnection wcon = new WFPConnection();

                // Only some of the arguments are sent. Path, the file names, runbattch, table2 and
                // is_Guard do not reach the procedure.
                System.Data.SqlClient.SqlParameter p_PlatForm = new SqlParameter() { ParameterName = "@PlatForm", Value = PlatForm };
                // Dbname goes bare to @Dbname. The refund read above, GetRefundTrade, sends the
                // dotted form instead.
                System.Data.SqlClient.SqlParameter p_Dbname = new SqlParameter() { ParameterName = "@Dbname", Value = Dbname };
                System.Data.SqlClient.SqlParameter p_Wfpuser = new SqlParameter() { ParameterName = "@Wfpuser", Value = Wfpuser };
                System.Data.SqlClient.SqlParameter p_ShopId = new SqlParameter() { ParameterName = "@ShopId", Value = ShopId };
                System.Data.SqlClient.SqlParameter p_table1 = new SqlParameter() { ParameterName = "@table1", Value = table1 };
                System.Data.SqlClient.SqlParameter p_version = new SqlParameter() { ParameterName = "@version", Value = SysInfo.Version };
                // Six parameters are sent, with the version last.
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_退款_写入退款订单", out Err,
                    p_PlatForm, p_Dbname, p_Wfpuser, p_ShopId, p_table1, p_version);
            }
            catch (Exception ex)
            {
                // Shares sqldebug_1148.log with the order insert. The procedure name in the text
                // tells the entries apart.
                Log.WriteLogs("", "", "", ex.ToString() + string.Format("wfp..pr_T接口_退款_写入退款订单,Platform:{0},ShopId:{1}, Dbname:{2}, Wfpuser:{3}", PlatForm, ShopId, Dbname, Wfpuser), Application.StartupPath + "\\sqldebug_1148.log");
                Err = ex.Message;
            }
            return ds;
        }

        /// <summary>
        /// 写入大订单号退款
        /// </summary>
        /// <param name="Path"></param>
        /// <param name="Tradefile"></param>
        /// <param name="TradeInfofile"></param>
        /// <param name="PlatForm"></param>
        /// <param name="Dbname"></param>
        /// <param name="Wfpuser"></param>
        /// <param name="ShopId"></param>
        /// <param name="runbattch"></param>
        /// <param name="table1"></param>
        /// <param name="table2"></param>
        /// <param name="is_Guard"></param>
        /// <param name="Err"></param>
        /// <returns></returns>
        public static DataSet InsertRefundsPpTrade(string Path, string Tradefile, string TradeInfofile, string PlatForm,
    string Dbname, string Wfpuser, string ShopId, string runbattch, string table1, string table2, string is_Guard, out string Err)
        {
            // Starts as an empty DataSet, and the caller gets it back if the call throws.
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                WFPConnection wcon = new WFPConnection();

                System.Data.SqlClient.SqlParameter p_PlatForm = new SqlParameter() { ParameterName = "@PlatForm", Value = PlatForm };
                System.Data.SqlClient.SqlParameter p_Dbname = new SqlParameter() { ParameterName = "@Dbname", Value = Dbname };
                System.Data.SqlClient.SqlParameter p_Wfpuser = new SqlParameter() { ParameterName = "@Wfpuser", Value = Wfpuser };
                System.Data.SqlClient.SqlParameter p_ShopId = new SqlParameter() { ParameterName = "@ShopId", Value = ShopId };
                System.Data.SqlClient.SqlParameter p_table1 = new SqlParameter() { ParameterName = "@table1", Value = table1 };
                // Unlike InsertRefundsTrade, table2 is sent here as well.
                System.Data.SqlClient.SqlParameter p_table2 = new SqlParameter() { ParameterName = "@table2", Value = table2 };
                System.Data.SqlClient.SqlParameter p_version = new SqlParameter() { ParameterName = "@version", Value = SysInfo.Version };
                // Seven parameters are sent: platform, database, operator, shop, both tables and
                // the version.
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_退款_写入拍拍退款单", out Err,
                    p_PlatForm, p_Dbname, p_Wfpuser, p_ShopId, p_table1, p_table2, p_version);
            }
            catch (Exception ex)
            {
                // Shares sqldebug_1148.log with the other inserts, and the text names this
                // procedure.
                Log.WriteLogs("", "", "", ex.ToString() + string.Format("wfp..pr_T接口_退款_写入拍拍退款单,Platform:{0},ShopId:{1}, Dbname:{2}, Wfpuser:{3}", PlatForm, ShopId, Dbname, Wfpuser), Application.StartupPath + "\\sqldebug_1148.log");
                Err = ex.Message;
            }
            return ds;
        }
        #endregion
        #endregion
        #region 财务信息
        #region GetFinancialrequest.cs用
        //财务信息写入
        public static DataSet FinancialMessageInsert(string dbname, string wfpuser, string shopid, string temptable, out string Err)
        {
            // Starts as an empty DataSet, and the caller gets it back if the call throws.
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                WFPConnection wcon = new WFPConnection();

                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname };
                System.Data.SqlClient.SqlParameter p_wfpuser = new SqlParameter() { ParameterName = "@wfpuser", Value = wfpuser };
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shopid", Value = shopid };
                System.Data.SqlClient.SqlParameter p_temptable = new SqlParameter() { ParameterName = "@temptable", Value = temptable };
                // Same four-parameter temp-table pattern as RefundSreceive, aimed at the trade
                // amount insert.
                ds = wcon.ExcuteSpDataSet("wfp..pr_J接口_TradeAmount_Insert", out Err, p_dbname, p_wfpuser, p_shopid, p_temptable);
            }
            catch (Exception e)
            {
                // Logged to sqldebug1153.log, and Err also gets the message.
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\sqldebug1153.log");
                Err = e.Message;
            }
            return ds;
        }
        #endregion
        #endregion
        #region 客服备注
        #region GetTradeMemorequest.cs用
        //读取插旗备注、客服备注0D
        public static DataSet GetFlagRemarkList(string dbname, string wfpuser, string type, string shopid, out string errMsg)
        {
            // Starts as an empty DataSet, and the caller gets it back if the call throws.
            DataSet ds = new DataSet();
            errMsg = null;
            try
            {
                WFPConnection wcon = new WFPConnection();
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname + "." };
                // The wfpuser argument is bound to @操作员 here, not to @wfpuser.
                System.Data.SqlClient.SqlParameter p_wfpuser = new SqlParameter() { ParameterName = "@操作员", Value = wfpuser };
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shopid", Value = shopid };
                System.Data.SqlClient.SqlParameter p_version = new SqlParameter() { ParameterName = "@version", Value = SysInfo.Version };
                // dbname is sent with the dot, and SysInfo.Version is read at call time.
                ds = wcon.ExcuteSpDataSet("wfp..Pr_T接口_插旗_读取订单插旗备注", out errMsg, p_dbname, p_wfpuser, p_shopid, p_version);
            }
            catch (Exception e)
            {
                // A caught exception is only logged here as well; errMsg does not carry it.
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\sqldebug1155.log");
            }
            return ds;
        }
        //写入客服备注临时表0D
        public static void WriteRemarkLog(string operateName, string dbname, string platform,
            string shopid, string resultType, string yid, string operation,
            string tid, string requeststr, string responeStr, out string Err)
        {
            // Set first so the out parameter is assigned on every path. The call replaces it on
            // return.
            Err = null;
            try
            {
                // Null request and response texts become empty strings before the call.
                if (requeststr == null)
                {
                    requeststr = "";
                }
                if (responeStr == null)
                {
                    responeStr = "";
                }

                // Goes through InitCon, so the static config and event log are copied before the
                // call. WriteLog in the catch depends on that event log.
                WFPConnection wcon = InitCon(null);


                System.Data.SqlClient.SqlParameter p_operateName = new SqlParameter() { ParameterName = "@操作员", Value = operateName };
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname + "." };
                System.Data.SqlClient.SqlParameter p_platform = new SqlParameter() { ParameterName = "@platform", Value = platform };
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shopid", Value = shopid };
                System.Data.SqlClient.SqlParameter p_resultType = new SqlParameter() { ParameterName = "@resultType", Value = resultType };
                System.Data.SqlClient.SqlParameter p_operation = new SqlParameter() { ParameterName = "@operation", Value = operation };
                System.Data.SqlClient.SqlParameter p_yid = new SqlParameter() { ParameterName = "@yid", Value = yid };
                System.Data.SqlClient.SqlParameter p_tid = new SqlParameter() { ParameterName = "@tid", Value = tid };
                System.Data.SqlClient.SqlParameter p_requeststr = new SqlParameter() { ParameterName = "@requeststr", Value = requeststr };
                // The parameter name here is spelled @responestr in lower case, and it is passed
                // exactly as written.
                System.Data.SqlClient.SqlParameter p_responeStr = new SqlParameter() { ParameterName = "@responestr", Value = responeStr };
                System.Data.SqlClient.SqlParameter p_version = new SqlParameter() { ParameterName = "@version", Value = SysInfo.Version };

                // The DataSet is kept in a local and not returned, so Err alone reports the
                // outcome.
                DataSet ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_插旗_写入插旗备注日志", out Err, p_operateName, p_dbname,
                     p_platform, p_shopid, p_resultType, p_operation, p_yid, p_tid, p_requeststr, p_responeStr, p_version);


            }
            catch (System.Exception ex)
            {
                Err = ex.Message;
                // The event log entry carries the WriteDeliveryLog prefix, so searches by that
                // prefix also return remark-log failures.
                WriteLog("WriteDeliveryLog: " + ex.Message, EventLogEntryType.Error);
            }
        }
        #endregion
        #endregion

        #region 快递信息同步
        #region 查询待发货快递单

        //读取待发货单
        public static DataSet GetWaitTrade(string operateName, string dbname, out string Err)
        {
            // Starts as an empty DataSet, and the caller gets it back if the call throws.
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                WFPConnection wcon = InitCon(null);

                System.Data.SqlClient.SqlParameter p_operateName = new SqlParameter() { ParameterName = "@操作员", Value = operateName };
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname + "." };
                System.Data.SqlClient.SqlParameter p_version = new SqlParameter() { ParameterName = "@version", Value = SysInfo.Version };
                // Reads waiting shipments for the operator and database. dbname is sent with a
                // trailing dot.
                ds = wcon.ExcuteSpDataSet("wfp..Pr_T接口_快递_读取快递对接待发货单", out Err, p_operateName, p_dbname, p_version);
            }
            catch (Exception ex)
            {
                Err = ex.Message;

                // Logged through WriteLog with the method name and a space as prefix.
                WriteLog("GetWaitTrade " + ex.Message, EventLogEntryType.Error);

            }
            return ds;
        }

        #endregion


        #region 更新快递联系信息

        /// <summary>
        /// Starts as an empty DataSet, and the caller gets it back if the call throws.
        /// </summary>
        public static DataSet InsertWaitTrade(string Dbname, string Wfpuser, string table1, out string Err)
        {
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                WFPConnection wcon = new WFPConnection();

                System.Data.SqlClient.SqlParameter p_Dbname = new SqlParameter() { ParameterName = "@Dbname", Value = Dbname };
                System.Data.SqlClient.SqlParameter p_Wfpuser = new SqlParameter() { ParameterName = "@Wfpuser", Value = Wfpuser };
                // The table1 argument is bound to @temptable, not to @table1 as in InsertTrade.
                System.Data.SqlClient.SqlParameter p_table1 = new SqlParameter() { ParameterName = "@temptable", Value = table1 };
                // Dbname and Wfpuser are sent bare here, while GetWaitTrade above sends dbname
                // with the dot.
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_快递_更新快递对接待发货单", out Err, p_Dbname, p_Wfpuser, p_table1);
            }
            catch (Exception ex)
            {
                // The log text repeats Dbname in the ShopId slot because this method has no shop
                // id argument.
                Log.WriteLogs("", "", "", ex.ToString() + string.Format("wfp..pr_T接口_快递_更新快递对接待发货单,ShopId:{0}, Dbname:{1}, Wfpuser:{2}", Dbname, Dbname, Wfpuser), Application.StartupPath + "\\sqldebug_1148.log");
                Err = ex.Message;
            }
            return ds;
        }
        #endregion

        #region 更新平台信息同步
        /// <summary>
        /// The result is a count rather than a DataSet. errMsg only carries what the call reports,
        /// because the catch does not set it.
        /// </summary>
        public static int SelectPlateInfo(string operateName, string dbname, string platid, out string errMsg)
        {
            errMsg = null;
            try
            {
                WFPConnection wcon = new WFPConnection();

                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname + "." };
                System.Data.SqlClient.SqlParameter p_platid = new SqlParameter() { ParameterName = "@platid", Value = platid };
                // The operator name also gets a trailing dot, e.g. "op1" becomes "op1.", as do
                // dbname and the other wfpuser values in this region.
                System.Data.SqlClient.SqlParameter p_wfpuser = new SqlParameter() { ParameterName = "@wfpuser", Value = operateName + "." };
                // Three parameters are sent, each of the text ones dotted or as given.
                DataSet ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_系统_写入执行结果日志", out errMsg, p_dbname, p_platid, p_wfpuser);
                // Returns the row count of the first table, 0 when no DataSet came back, and -1
                // when an exception was caught. Callers can tell those three outcomes apart by the
                // value.
                if (ds != null)
                {
                    // A DataSet with no tables throws on Tables[0], and the catch turns that into
                    // -1. For example, an empty result set returns -1, not 0.
                    return ds.Tables[0].Rows.Count;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception e)
            {
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\sqldebug1151.log");
                // Logged to sqldebug1151.log, which the other sync methods below share.
                return -1;
            }
        }

        /// <summary>
        /// No result is returned, so errMsg is the only outcome the caller sees.
        /// </summary>
        public static void InsertPlateInfo(string operateName, string dbname, string platid, string platname, out string errMsg)
        {
            errMsg = null;
            try
            {
                WFPConnection wcon = new WFPConnection();
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname + "." };
                System.Data.SqlClient.SqlParameter p_platid = new SqlParameter() { ParameterName = "@platid", Value = platid };
                System.Data.SqlClient.SqlParameter p_platname = new SqlParameter() { ParameterName = "@platname", Value = platname };
                System.Data.SqlClient.SqlParameter p_wfpuser = new SqlParameter() { ParameterName = "@wfpuser", Value = operateName + "." };
                // The DataSet is kept in a local and dropped.
                DataSet ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_平台信息同步_平台信息添加", out errMsg, p_dbname, p_platid, p_platname, p_wfpuser);
            }
            catch (Exception e)
            {
                // Failures are logged, and errMsg carries the caught exception's message.
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\sqldebug1151.log");
                errMsg = e.Message;
            }
        }

        #endregion

        #region 更新订单信息同步
        /// <summary>
        /// Twenty-one arguments, all strings except the out parameter. Every value goes out as
        /// text, including the amount, the date and the price.
        /// </summary>
        public static void InsertTradeInfo(string operateName, string dbname, string sendcode, string ordertype, string area, string orderfrom,
                            string orderaccept, string channeltype, string sendcompany, string carno, string brand, string spec, string color, string amount,
                            string date, string acceptcity, string address, string linkman, string tel, string price, out string errMsg)
        {
            errMsg = null;
            try
            {
                WFPConnection wcon = new WFPConnection();
                // Both dbname and the operator get the dot, like the other sync methods here.
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname + "." };
                System.Data.SqlClient.SqlParameter p_wfpuser = new SqlParameter() { ParameterName = "@wfpuser", Value = operateName + "." };
                System.Data.SqlClient.SqlParameter p_sendcode = new SqlParameter() { ParameterName = "@sendcode", Value = sendcode };
                System.Data.SqlClient.SqlParameter p_ordertype = new SqlParameter() { ParameterName = "@ordertype", Value = ordertype };
                System.Data.SqlClient.SqlParameter p_area = new SqlParameter() { ParameterName = "@area", Value = area };
                System.Data.SqlClient.SqlParameter p_orderfrom = new SqlParameter() { ParameterName = "@orderfrom", Value = orderfrom };
                System.Data.SqlClient.SqlParameter p_orderaccept = new SqlParameter() { ParameterName = "@orderaccept", Value = orderaccept };
                System.Data.SqlClient.SqlParameter p_channeltype = new SqlParameter() { ParameterName = "@channeltype", Value = channeltype };
                // Several parameter names here end with a space, e.g. "@sendcompany ". Any name
                // edited here must still match the procedure's parameter.
                System.Data.SqlClient.SqlParameter p_sendcompany = new SqlParameter() { ParameterName = "@sendcompany ", Value = sendcompany };
                System.Data.SqlClient.SqlParameter p_carno = new SqlParameter() { ParameterName = "@carno", Value = carno };
                System.Data.SqlClient.SqlParameter p_brand = new SqlParameter() { ParameterName = "@brand", Value = brand };
                System.Data.SqlClient.SqlParameter p_spec = new SqlParameter() { ParameterName = "@spec", Value = spec };
                System.Data.SqlClient.SqlParameter p_color = new SqlParameter() { ParameterName = "@color", Value = color };
                System.Data.SqlClient.SqlParameter p_amount = new SqlParameter() { ParameterName = "@amount", Value = amount };
                // date is text, not DateTime, so its format is left to the procedure.
                System.Data.SqlClient.SqlParameter p_date = new SqlParameter() { ParameterName = "@date", Value = date };
                System.Data.SqlClient.SqlParameter p_acceptcity = new SqlParameter() { ParameterName = "@acceptcity ", Value = acceptcity };
                System.Data.SqlClient.SqlParameter p_address = new SqlParameter() { ParameterName = "@address ", Value = address };
                System.Data.SqlClient.SqlParameter p_linkman = new SqlParameter() { ParameterName = "@linkman", Value = linkman };
                System.Data.SqlClient.SqlParameter p_tel = new SqlParameter() { ParameterName = "@tel", Value = tel };
                System.Data.SqlClient.SqlParameter p_price = new SqlParameter() { ParameterName = "@price", Value = price };
                // The DataSet is dropped, and errMsg holds the call's error text on success.
                DataSet ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_订单信息同步_订单信息添加", out errMsg,
                    p_dbname, p_wfpuser, p_sendcode, p_ordertype, p_area, p_orderfrom,
                     p_orderaccept, p_channeltype, p_sendcompany, p_carno, p_brand, p_spec, p_color, p_amount,
                     p_date, p_acceptcity, p_address, p_linkman, p_tel, p_price);
            }
            catch (Exception e)
            {

                // Failures are logged, and errMsg carries the caught exception's message.
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\sqldebug1151.log");
                errMsg = e.Message;
            }
        }

        /// <summary>
        /// Answers whether any row matches sendcode, using the first result table only.
        /// </summary>
        public static bool GetTradByCode(string operateName, string dbname, string sendcode, out string errMsg)
        {
            errMsg = null;
            try
            {
                WFPConnection wcon = new WFPConnection();
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname + "." };
                System.Data.SqlClient.SqlParameter p_wfpuser = new SqlParameter() { ParameterName = "@wfpuser", Value = operateName + "." };
                System.Data.SqlClient.SqlParameter p_sendcode = new SqlParameter() { ParameterName = "@sendcode", Value = sendcode };
                // The DataSet is named dt, but it is a DataSet. Its first table is read below.
                DataSet dt = wcon.ExcuteSpDataSet("wfp..pr_T接口_订单信息同步_订单信息查询", out errMsg, p_dbname, p_wfpuser, p_sendcode);
                // True only when the first result table has at least one row. A null result or an
                // exception gives false, the same as not found.
                if (dt == null)
                {
                    return false;
                }
                // A DataSet with no tables throws here, and the catch turns it into false and logs
                // it.
                if (dt.Tables[0].Rows.Count > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                // errMsg is appended after the exception text, so any message the procedure set
                // before the failure is kept in the log.
                Log.WriteLogs("", "", "", e.ToString() + errMsg, Application.StartupPath + "\\sqldebug1151.log");
                return false;

            }
        }

        #endregion


        #region 销售信息同步
        /// <summary>
        /// Returns the procedure's DataSet as is, so a null from the call passes through to the
        /// caller.
        /// </summary>
        public static DataSet GetSalesInfo(string operateName, string dbname, string starttime, string endtime, out string errMsg)
        {
            // Set first so the out parameter is assigned. The call replaces it, and the catch
            // leaves it as the call set it.
            errMsg = null;
            try
            {
                WFPConnection wcon = new WFPConnection();
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname + "." };
                System.Data.SqlClient.SqlParameter p_wfpuser = new SqlParameter() { ParameterName = "@wfpuser", Value = operateName + "." };
                System.Data.SqlClient.SqlParameter p_starttime = new SqlParameter() { ParameterName = "@starttime", Value = starttime };
                System.Data.SqlClient.SqlParameter p_endtime = new SqlParameter() { ParameterName = "@endtime", Value = endtime };

                // The procedure name has no database prefix, so it resolves in the connection's
                // default database rather than wfp. The same applies to Pr_写入自动执行日志, Pr_读取发货列表 and
                // the sales return insert.
                DataSet ds = wcon.ExcuteSpDataSet("pr_T接口_销售数据同步_销售数据查询", out errMsg, p_dbname, p_wfpuser, p_starttime, p_endtime);

                // Returned directly from inside the try, so no empty DataSet is created for this
                // method.
                return ds;
            }
            catch (Exception e)
            {
                Log.WriteLogs("", "", "", e.ToString() + errMsg, Application.StartupPath + "\\sqldebug1151.log");
                // Unlike most methods here, this one returns null on an exception, so callers must
                // check for null.
                return null;
            }
        }

        /// <summary>
        /// No return value, and errMsg is not set from an exception. It holds null or whatever the
        /// call assigned.
        /// </summary>
        public static void InsertSalesRet(string operateName, string dbname, string imei, string retcode, string memo, out string errMsg)
        {
            errMsg = null;
            try
            {
                WFPConnection wcon = new WFPConnection();
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname + "." };
                System.Data.SqlClient.SqlParameter p_wfpuser = new SqlParameter() { ParameterName = "@wfpuser", Value = operateName + "." };
                System.Data.SqlClient.SqlParameter p_imei = new SqlParameter() { ParameterName = "@imei", Value = imei };
                System.Data.SqlClient.SqlParameter p_retcode = new SqlParameter() { ParameterName = "@retcode", Value = retcode };
                System.Data.SqlClient.SqlParameter p_memo = new SqlParameter() { ParameterName = "@memo", Value = memo };
                // Like the sales query, the procedure name has no database prefix.
                DataSet ds = wcon.ExcuteSpDataSet("pr_T接口_销售数据同步_插入同步返回信息", out errMsg, p_dbname, p_wfpuser, p_imei, p_retcode, p_memo);
            }
            catch (Exception e)
            {
                // The log text starts with a fixed Chinese label before the exception, so these
                // entries can be told apart in sqldebug1151.log.
                Log.WriteLogs("", "", "", "插入同步销售消息返回信息：" + e.ToString() + errMsg, Application.StartupPath + "\\sqldebug1151.log");
            }
        }

        #endregion
        #region 订单明细
        /// <summary>
        /// 获取待下载订单明细符合条件店铺列表
        /// </summary>
        /// <param name="operateName">操作员</param>
        /// <param name="dbname">数据源库</param>
        /// <param name="shopid">店铺代号</param>
        /// <param name="runbattch">批次</param>
        /// <param name="top">读取条数</param>
        /// <param name="Err">错误消息</param>
        /// <returns></returns>
        public DataSet GetToDownloadlist(string operateName, string dbname, string shopid, string runbattch, int top, out string Err)
        {
            // Starts as an empty DataSet, and the caller gets it back if the call throws.
            DataSet ds = new DataSet();
            Err = string.Empty;
            try
            {
                // An instance method that still uses InitCon, so the static config is refreshed
                // before the call.
                WFPConnection wcon = InitCon(null);
                System.Data.SqlClient.SqlParameter p_operateName = new SqlParameter() { ParameterName = "@wfpuser", Value = operateName };
                // dbname is sent bare here, with no dot.
                System.Data.SqlClient.SqlParameter p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbname };
                System.Data.SqlClient.SqlParameter p_shopid = new SqlParameter() { ParameterName = "@shopid", Value = shopid };
                System.Data.SqlClient.SqlParameter p_runbattch = new SqlParameter() { ParameterName = "@runbattch", Value = runbattch };
                System.Data.SqlClient.SqlParameter p_version = new SqlParameter() { ParameterName = "@version", Value = SysInfo.Version };
                // top is passed as an int, so the procedure receives a number, not text.
                System.Data.SqlClient.SqlParameter p_top = new SqlParameter() { ParameterName = "@top", Value = top };
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_同步订单明细_读取", out Err,
                    p_operateName, p_dbname, p_shopid, p_runbattch, p_version, p_top);
                // A null Err is turned into an empty string so callers can compare with
                // string.Empty. Err starts as empty, not null.
                if (Err == null)
                {
                    Err = string.Empty;
                }
            }
            catch (Exception e)
            {
                Err = e.Message;
                // Logged to sqldebug_1148_Detailed.log with operator, shop and database appended.
                Log.WriteLogs("", "", "", e.ToString() + string.Format("pr_T接口_同步订单明细_读取,Wfpuser:{0},ShopId:{1},Dbname:{2}", operateName, shopid, dbname), Application.StartupPath + "\\sqldebug_1148_Detailed.log");
            }
            return ds;
        }

        /// <summary>
        /// Same eleven-text layout as the first InsertTrade but without is_Guard. It calls the
        /// detail insert procedure.
        /// </summary>
        public static DataSet InsertDetailedTrade(string Path, string Tradefile, string TradeInfofile, string PlatForm,
          string Dbname, string Wfpuser, string ShopId, string runbattch, string table1, string table2, out string Err)
        {
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                WFPConnection wcon = new WFPConnection();

                System.Data.SqlClient.SqlParameter p_path = new SqlParameter() { ParameterName = "@Path", Value = Path };
                System.Data.SqlClient.SqlParameter p_Tradefile = new SqlParameter() { ParameterName = "@Tradefile", Value = Tradefile };
                System.Data.SqlClient.SqlParameter p_TradeInfofile = new SqlParameter() { ParameterName = "@TradeInfofile", Value = TradeInfofile };
                System.Data.SqlClient.SqlParameter p_PlatForm = new SqlParameter() { ParameterName = "@PlatForm", Value = PlatForm };
                System.Data.SqlClient.SqlParameter p_Dbname = new SqlParameter() { ParameterName = "@Dbname", Value = Dbname };
                System.Data.SqlClient.SqlParameter p_Wfpuser = new SqlParameter() { ParameterName = "@Wfpuser", Value = Wfpuser };
                System.Data.SqlClient.SqlParameter p_ShopId = new SqlParameter() { ParameterName = "@ShopId", Value = ShopId };
                System.Data.SqlClient.SqlParameter p_runbattch = new SqlParameter() { ParameterName = "@runbattch", Value = runbattch };
                System.Data.SqlClient.SqlParameter p_table1 = new SqlParameter() { ParameterName = "@table1", Value = table1 };
                System.Data.SqlClient.SqlParameter p_table2 = new SqlParameter() { ParameterName = "@table2", Value = table2 };
                System.Data.SqlClient.SqlParameter p_version = new SqlParameter() { ParameterName = "@version", Value = SysInfo.Version };
                // The version goes last, after the two table names.
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_同步订单明细_插入", out Err,
                    p_path, p_Tradefile, p_TradeInfofile, p_PlatForm, p_Dbname, p_Wfpuser, p_ShopId, p_runbattch, p_table1, p_table2,
                   p_version);
            }
            catch (Exception e)
            {
                // Err is set before the log text is built, so the message is in place even if the
                // later formatting throws.
                Err = e.Message;
                // e.Source is added after the full exception text, so the source name appears
                // twice in the log line.
                string msg = string.Format("执行存储过程pr_T接口_同步订单明细_插入 ,Platform:{0},ShopId:{1},Dbname:{2},Wfpuser:{3}。结果：{4},引发异常的方法{5}",
                                           PlatForm, ShopId, Dbname, Wfpuser, e.ToString(), e.Source);
                Log.WriteLogs("", "", "", msg, Application.StartupPath + "\\sqldebug_1148_Detailed.log");
            }
            return ds;
        }
        #endregion
        #region 订单创建修改
        /// <summary>
        /// 订单创建插入订单
        /// </summary>
        /// <param name="PlatForm"></param>
        /// <param name="Dbname"></param>
        /// <param name="Wfpuser"></param>
        /// <param name="ShopId"></param>
        /// <param name="runbattch">批次</param>
        /// <param name="tradetable">临时表</param>
        /// <param name="Err">错误消息</param>
        /// <returns></returns>
        public static DataSet InsertTrade(string PlatForm, string Dbname, string Wfpuser, string ShopId, string runbattch, string tradetable, out string Err)
        {
            // Overloads the eleven-argument InsertTrade above. The argument count decides which
            // procedure runs: this one calls the create-order insert.
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                WFPConnection wcon = new WFPConnection();

                System.Data.SqlClient.SqlParameter p_Dbname = new SqlParameter() { ParameterName = "@Dbname", Value = Dbname };
                System.Data.SqlClient.SqlParameter p_Wfpuser = new SqlParameter() { ParameterName = "@Wfpuser", Value = Wfpuser };
                System.Data.SqlClient.SqlParameter p_PlatForm = new SqlParameter() { ParameterName = "@PlatForm", Value = PlatForm };
                System.Data.SqlClient.SqlParameter p_ShopId = new SqlParameter() { ParameterName = "@ShopId", Value = ShopId };
                System.Data.SqlClient.SqlParameter p_runbattch = new SqlParameter() { ParameterName = "@runbattch", Value = runbattch };
                // The temp table goes to @tradetable, a different name from the @temptable and
                // @table1 used elsewhere.
                System.Data.SqlClient.SqlParameter p_tradetable = new SqlParameter() { ParameterName = "@tradetable", Value = tradetable };
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_同步创建订单_插入", out Err,
                    p_Dbname, p_Wfpuser, p_PlatForm, p_ShopId, p_runbattch, p_tradetable);
            }
            catch (Exception ex)
            {
                Err = ex.Message;
                // Logged to sqldebug_1148_Create.log, separate from the download insert logs.
                Log.WriteLogs("", "", "", ex.ToString() + string.Format("pr_T接口_同步创建订单_插入,Wfpuser:{0},ShopId:{1},Dbname:{2},PlatForm:{3}", Wfpuser, ShopId, Dbname, PlatForm), Application.StartupPath + "\\sqldebug_1148_Create.log");
            }
            return ds;
        }
        /// <summary>
        /// 订单修改插入订单
        /// </summary>
        /// <param name="Dbname"></param>
        /// <param name="Wfpuser"></param>
        /// <param name="ShopId"></param>
        /// <param name="shopType"></param>
        /// <param name="Temptable">临時表</param>
        /// <param name="Err"></param>
        /// <returns></returns>
        public static DataSet ModifyTrade(string Dbname, string Wfpuser, string ShopId, string shopType, string Temptable, out string Err)
        {
            // Starts as an empty DataSet, and the caller gets it back if the call throws.
            DataSet ds = new DataSet();
            Err = null;
            try
            {
                WFPConnection wcon = new WFPConnection();
                // Only this order-sync method adds the trailing dot to dbname. InsertTrade beside
                // it passes the bare name.
                System.Data.SqlClient.SqlParameter p_Dbname = new SqlParameter() { ParameterName = "@dbname", Value = Dbname + "." };
                System.Data.SqlClient.SqlParameter p_Wfpuser = new SqlParameter() { ParameterName = "@wfpuser", Value = Wfpuser };
                System.Data.SqlClient.SqlParameter p_ShopId = new SqlParameter() { ParameterName = "@shopid", Value = ShopId };
                System.Data.SqlClient.SqlParameter p_shopType = new SqlParameter() { ParameterName = "@shoptype", Value = shopType };
                System.Data.SqlClient.SqlParameter p_Temptable = new SqlParameter() { ParameterName = "@temptable", Value = Temptable };
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_同步修改订单_插入", out Err, p_Dbname, p_Wfpuser, p_ShopId, p_shopType, p_Temptable);
            }
            catch (Exception ex)
            {
                Err = ex.Message;
                // Logged to sqldebug_1148_Modify.log, with the bare Dbname in the text although
                // the dotted form was sent.
                Log.WriteLogs("", "", "", ex.ToString() + string.Format("pr_T接口_同步修改订单_插入,Wfpuser:{0},ShopId:{1},dbname:{2},shoptype:{3}", Wfpuser, ShopId, Dbname, shopType), Application.StartupPath + "\\sqldebug_1148_Modify.log");
            }
            return ds;
        }
        #endregion
        #region 同步商品
        /// <summary>
        /// Reads the product sync time through InitCon. Err starts empty, and the call replaces it
        /// with its own value.
        /// </summary>
        public static DataSet GetSyncProcuctTime(string dbName, string vision, out string Err)
        {
            // The caller gets this empty DataSet back when the call throws.
            var ds = new DataSet();
            Err = string.Empty;
            try
            {
                var wcon = InitCon(null);
                var p_dbname = new SqlParameter() { ParameterName = "@dbname", Value = dbName };
                // The version argument is bound to @vision. It is taken from the caller, not from
                // SysInfo.Version.
                var p_vision = new SqlParameter { ParameterName = "@vision", Value = vision };
                // Two parameters are sent, and dbName is sent bare.
                ds = wcon.ExcuteSpDataSet("wfp..pr_T接口_同步商品时间读取", out Err, p_dbname, p_vision);
            }
            catch (Exception ex)
            {
                // Not logged, and Err carries only the message.
                Err = ex.Message;
            }
            return ds;
        }
        #endregion        
        #endregion
        #endregion
    }
}
