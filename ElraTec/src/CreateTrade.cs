/*
 * Downloads orders filtered by creation time, one page of 100 at a time, into a DataTable wrapped
 * in a DataSet. GetCreateTrade first calls CreateTradeInit, which sets the inherited state, loads
 * credentials and may run a permission check; a message from that check ends the run with null. A
 * first request only reads total_results, and the page count is derived from it. Pages 1 through
 * that count are then requested again and appended through AddList, using the heading map that Dic
 * builds. totalcount and page_Max are fields, so they carry over between calls on one instance
 * unless a reply resets them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DortaRo;
using System.Windows.Forms;
using System.Web;
using DortaRo.Interface;
using DortaRo.Common;
using Zendazo.TaoBao.FenXiao;
using System.Data;

namespace ElraTec
{
    /// <summary>
    /// 淘宝同步订单
    /// </summary>
    public class CreateTrade : DortaRo.ZendazoDataCheck, DortaRo.Interface.ICreateTrade
    {
        //标准常数-分页大小
        private const int page_size = 100;
        bool isInvalidKey = true;

        private string method = "";
        private string secrets;
        private string app_key;
        private string seller_nick;
        private string session;
        private string url_jump;
        private string fileName2;
        private DataTable MyTradeList;
        private int totalcount = 0;
        private int DelCount = 0;
        private string page_now = "1";
        private int page_Max = 0;
        private Dictionary<string, string> TradeDic = new Dictionary<string, string>();

        /// <summary>
        /// Builds TradeDic from two parallel arrays, so both must keep the same length and order,
        /// and the field names must stay in step with the fields string sent with each request.
        /// </summary>
        private void Dic()
        {
            string[] mykeys = { "tid", "status", "created", "modified", "pay_time", "consign_time" };
            string[] myValue = { "订单编号", "订单状态", "订单创建时间", "订单修改时间", "订单付款时间", "订单发货时间" };
            TradeDic = MakeDic(myValue, mykeys);
        }

        public void CreateTradeInit(DataRow dr, string runbatch, out string arg_out)
        {
            arg_out = "";
            base.Set(dr, "订单下载_Create", runbatch);
            filename_list = filepath_base + "订单下载_Create";
            Dictionary<string, string> dic = Init.InitTradeList(dr);
            dic.TryGetValue("secrets", out secrets);
            dic.TryGetValue("app_key", out app_key);
            dic.TryGetValue("seller_nick", out seller_nick);
            dic.TryGetValue("session", out session);
            dic.TryGetValue("url_jump", out url_jump);
            // Rows from a table named Table_AX always run the permission check; for other rows a
            // run-check record is read with flag 0, and it decides whether the check runs.
            if (dr.Table.TableName != "Table_AX")
            {
                object[] objs = dr.ItemArray;
                string result = "";
                DataTable dt = ExcuteSql.GetIsRunCheck(objs[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "0");
                // result becomes True when there is no record, when 启用建权 is True, or when 同步方式
                // does not contain 增量; otherwise nothing below runs and arg_out stays empty.
                if (dt.Rows.Count == 0 || dt.Rows[0]["启用建权"].ToString() == "True" || !dr["同步方式"].ToString().Contains("增量"))
                result = "True";
                if (result == "True")
                {
                    // With no record, CheckRight is skipped, but the flag 1 call below still runs
                    // because arg_out is still empty.
                    if (dt.Rows.Count != 0)
                    {
                        Log.WriteLogs("", "", "", "店铺编号: " + dr["店铺编号"].ToString() + "同步方式: " + dr["同步方式"].ToString() + "类名: ElraTec.CreateTrade ", filename + "\\建权请求记录", false);
                        Check.CheckRight(dr, app_key, secrets, session, seller_nick, url_jump, out arg_out);
                    }
                    if (arg_out == "") ExcuteSql.GetIsRunCheck(objs[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "1");
                }
            }
            else
            {
                Check.CheckRight(dr, app_key, secrets, session, seller_nick, url_jump, out arg_out);
            }
            if (!string.IsNullOrEmpty(arg_out))  Log.WriteLogs("淘宝权限检查", "", "淘宝权限检查", arg_out, filename + "\\淘宝权限检查", false);
        }

        /// <summary>
        /// 平台模块入口、淘宝创建时间订单下载模块
        /// </summary>
        /// <param name="dr">参数</param>
        /// <param name="arg_out">返回信息</param>
        /// <param name="runbatch">批号</param>
        /// <param name="status">订单状态</param>
        /// <returns></returns>
        public DataSet GetCreateTrade(DataRow dr, out CreateTrade_Result arg_out, string runbatch, string status)
        {
            DataSet reds = new DataSet();
            // Reads the 订单下载_use.txt log under filepath_base and sets DelCount from it.
            DataTable dtRequest = GetFailRequest(filepath_base + "订单下载_use.txt", out DelCount);
            MyTradeList = DataSchemas.SetTradeCreateDt();

            arg_out = new CreateTrade_Result();
            StringBuilder restultsSb = new StringBuilder("");
            CreateTradeInit(dr, runbatch, out arg_out.errmsg);
            arg_out.filepath = filepath;
            FileIO.CreateFilePath(filepath);
            Dic();

            try
            {
                //首先验证用户是否请求被禁
                string re_tips = string.Empty;
                // A permission message from CreateTradeInit ends the run with null before any
                // order request is made.
                if (!string.IsNullOrEmpty(arg_out.errmsg))
                {
                    Log.WriteLogs("淘宝权限检查", "", "淘宝权限检查", arg_out.errmsg, filename + "\\淘宝权限检查", false);
                    return null;
                }

                //将账套中的信息与参数信息组合在一起
                Dictionary<string, string> InitParam = Init.InitCreateTradeList(dr);
                InitParam["page_size"] = page_size.ToString();
                InitParam["page_no"] = page_now;

                InitParam.TryGetValue("method", out method);
                // secrets is taken out of the request parameters and passed to RetryApi as its own
                // argument instead.
                InitParam.Remove("secrets");
                if (!string.IsNullOrEmpty(status)) InitParam.Add("status", status);
                
                //第一次请求
                InitParam["fields"] = "tid,status,created,modified,pay_time,consign_time";
                // This first call only learns total_results; its rows are not added, and the loop
                // requests page 1 again.
                restultsSb.Append(TaobaoJsonRestClient.RetryApi(InitParam, "", method, retryMax, secrets, filename, filename_list, "", out re_tips, out arg_out.errmsg));
                // An error from the first request ends with null, while an error on a later page
                // returns the DataSet instead.
                if (!string.IsNullOrEmpty(arg_out.errmsg)) return null;
                if (restultsSb.Length > 10 && restultsSb.ToString().Contains("total_results"))
                {
                    totalcount = Gettotalcount(restultsSb.ToString(), "total_results");
                    // Ceiling division: 250 results give (250 + 99) / 100 = 3 pages and 200 give
                    // 2; 0 gives 0, so the loop is skipped and an empty table is returned.
                    page_Max = (totalcount + page_size - 1) / page_size;
                }
                restultsSb.Remove(0, restultsSb.Length);
                if (page_Max > 0)
                {
                    for (int i = 1; i <= page_Max; i++)
                    {
                        InitParam["page_no"] =i.ToString();
                        InitParam["fields"] = "tid,status,created,modified,pay_time,consign_time";
                        restultsSb.Append(TaobaoJsonRestClient.RetryApi(InitParam, "", method, retryMax, secrets, filename, filename_list, "", out re_tips, out arg_out.errmsg));
                        // This return comes before the table is added at the end, so rows from
                        // earlier pages are not part of the result.
                        if (!string.IsNullOrEmpty(arg_out.errmsg)) return reds;
                        AddList(MyTradeList, restultsSb.ToString(), "trade", TradeDic);
                        restultsSb.Remove(0, restultsSb.Length);
                    }
                }
                // The format puts the sync mode in {0} (普通 when empty), the total count in {1} and
                // the status in {2} (默认状态 when empty).
                arg_out.runmsg = string.Format("同步方式:{0},单据状态{2},共{1}条订单", string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString(), totalcount, string.IsNullOrEmpty(status) ? "默认状态" : status);
                reds.Tables.Add(MyTradeList);
            }
            catch (Exception ex)
            {
                Log.WriteLogs("淘宝同步创建时间订单异常", "", "淘宝同步创建时间订单异常", "淘宝同步创建时间订单异常,时间" + DateTime.Now.ToString("yyyy-MM-dd HH:mm ss") + "批次号：" + runbatch + ex.ToString(), filename + "\\rundebug_Create.log", false);
                arg_out.errmsg = ex.ToString();
                // On an exception the result fields are cleared and 正常 is passed to
                // UpdateRowSource for the 同步方式 column before null is returned.
                path = null;
                arg_out.runmsg = null;
                arg_out.filepath_base = null;
                UpdateRowSource(dr, "正常", "同步方式");
                return null;
            }
            return reds;
        }

        /// <summary>
        /// Reads a log file through Log.ReadLog into a table and reports DelTradeCount from the
        /// same call.
        /// </summary>
        public DataTable GetFailRequest(string filename, out int DelTradeCount)
        {
            return Log.ReadLog(filename, out DelTradeCount);
        }
    }
}
