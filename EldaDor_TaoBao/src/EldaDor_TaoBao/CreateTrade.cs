/*
 * Downloads Taobao trades for one shop in pages of 100, fetching only their id, status and time
 * fields. GetCreateTrade first runs CreateTradeInit, which loads credentials and decides whether a
 * permission check against the platform is needed. It then makes one request to read
 * total_results, computes the page count, and fetches each page into MyTradeList through AddList
 * with the column mapping built by Dic. A permission error, an API error or an exception makes it
 * return early, either with null or with a DataSet that has no table yet.
 */
using DortaRo;
using DortaRo.Common;
using DortaRo.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace EldaDor_TaoBao
{
    public class CreateTrade : EdbDataCheck, ICreateTrade
    {
        /// <summary>
        /// Fixed page size used both in the request and in the page-count calculation.
        /// </summary>
        private const int page_size = 100;//分页大小--固定

        String secrets = "";
        String app_key = "";
        String seller_nick = "";    //
        String session = "";
        String url_jump = string.Empty;

        string fileName2;//下载创建时间订单xml

        private String method = "";

        /// <summary>
        /// 单据总数
        /// </summary>
        int totalcount = 0;
        /// <summary>
        /// 删除的订单数
        /// </summary>
        int DelCount = 0;
        /// <summary>
        /// Used only for the first, count-reading request; the page loop sets page_no itself.
        /// </summary>
        string page_now = "1";  //当前第几页
        /// <summary>
        /// totalcount and page_Max are instance fields assigned only when a response contains
        /// total_results.
        /// </summary>
        int page_Max = 0;  //有多少页的商品信息
        private DataTable MyTradeList;
        private Dictionary<string, string> TradeDic = new Dictionary<string, string>();

        /// <summary>
        /// The two arrays are aligned by position, tid with 订单编号 and so on, before going to
        /// MakeDic, so they must keep the same length and order. The API names also match the
        /// fields requested in GetCreateTrade.
        /// </summary>
        private void Dic()
        {
            //元数据中文对应名
            string[] edbTrade = {   "tid","status","created","modified","pay_time","consign_time"                     
                                };

            string[] trade = {      "订单编号","订单状态","订单创建时间","订单修改时间","订单付款时间","订单发货时间"                          
                            };

            //字段对应
            TradeDic = MakeDic(trade, edbTrade);
        }

        private bool isInvalidKey = true;

        /// <summary>
        /// 初始化创建时间订单新版
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="runbatch"></param>
        /// <param name="arg_out"></param>
        /// <returns></returns>
        public void CreateTradeInit(DataRow dr, string runbatch, out string arg_out)
        {
            arg_out = "";
            base.Set(dr, "订单下载_Create", runbatch);       //工具和平台字段映射
            // filename_list is passed to every RetryApi call of this download.
            filename_list = filepath_base + "订单下载_Create";


            Dictionary<string, string> dix = Init.InitTradeList(dr);
            dix.TryGetValue("secrets", out secrets);
            dix.TryGetValue("app_key", out app_key);
            dix.TryGetValue("seller_nick", out seller_nick);
            dix.TryGetValue("session", out session);
            dix.TryGetValue("url_jump", out url_jump);
            // Rows from a table named Table_AX always run the permission check; other rows consult
            // the record that GetIsRunCheck returns for "0".
            if (dr.Table.TableName != "Table_AX")
            {
                var values = dr.ItemArray;
                string bIsSQLLite = "";
                //判断是否命中正常建权规则
                var dt = ExcuteSql.GetIsRunCheck(values[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "0");

                // A check path is taken when there is no record yet, when 启用建权 is "True", or when
                // 同步方式 does not contain "增量". Only an incremental sync with checking disabled
                // skips it entirely.
                if (dt.Rows.Count == 0 || (dt.Rows[0]["启用建权"].ToString() == "True" || !dr["同步方式"].ToString().Contains("增量")))
                {
                    bIsSQLLite = "True";
                }
                if (bIsSQLLite == "True")
                {
                    // With no record, CheckRight is not called, so arg_out stays empty and the "1"
                    // call below is made. A shop with no record therefore goes straight on to the
                    // download.
                    if (dt.Rows.Count != 0)
                    {
                        Log.WriteLogs("", "", "", "店铺编号: " + dr["店铺编号"].ToString() + "同步方式: " + dr["同步方式"].ToString() + "类名: ElraTec.CreateTrade ", filename + "\\" + "建权请求记录", false);
                        Check.CheckRight(app_key, secrets, session, seller_nick, url_jump, out arg_out);  //淘宝权限检查--创建时间订单也需要单次都检查
                    }

                    // GetIsRunCheck is called with "1" only when the check passed or was not run.
                    if (arg_out == "")
                    {
                        ExcuteSql.GetIsRunCheck(values[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "1");
                    }
                }
            }
            else
            {
                Check.CheckRight(app_key, secrets, session, seller_nick, url_jump, out arg_out);  //淘宝权限检查--创建时间订单也需要单次都检查
            }
            // A non-empty arg_out is the CheckRight error message, and GetCreateTrade stops on it.
            if (!string.IsNullOrEmpty(arg_out))
            {
                Log.WriteLogs("淘宝权限检查", "", "淘宝权限检查", arg_out, filename + "\\淘宝权限检查", false);
            }


        }

        /// <summary>
        /// 下载创建订单信息
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="arg_out"></param>
        /// <param name="runbatch"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public DataSet GetCreateTrade(DataRow dr, out CreateTrade_Result arg_out, string runbatch, string status)
        {
            string retryInfo = "";

            DataSet retData = new DataSet();

            // DelCount receives the count that Log.ReadLog reports for 订单下载_use.txt under
            // filepath_base.
            DataTable collisionData1 = GetFailRequest(filepath_base + "订单下载_use.txt", out DelCount);

            MyTradeList = DortaRo.Common.DataSchemas.SetTradeCreateDt();

            arg_out = new CreateTrade_Result();
            StringBuilder sbData = new StringBuilder("");
            // Must run before the request is built: it sets the credentials and filename_list used
            // below, and puts any permission error into arg_out.errmsg.
            CreateTradeInit(dr, runbatch, out arg_out.errmsg);
            arg_out.filepath = filepath;
            FileIO.CreateFilePath(filepath);
            // TradeDic is rebuilt on every call before AddList uses it.
            Dic();

            try
            {


                if (!string.IsNullOrEmpty(arg_out.errmsg))
                {
                    Log.WriteLogs("淘宝权限检查", "", "淘宝权限检查", arg_out.errmsg, filename + "\\淘宝权限检查", false);
                    return null;
                }

                Dictionary<string, string> dix = Init.InitCreateTradeList(dr);           //将元数据的名称和字段进行映射
                dix["page_size"] = page_size.ToString();     //
                //分页

                dix["page_no"] = page_now;

                dix.TryGetValue("method", out method);
                // The secret is removed from the request parameters and handed to RetryApi as its
                // own argument instead.
                dix.Remove("secrets");

                // status is optional; without it no status key is added here, and runmsg reports
                // 默认状态.
                if (!string.IsNullOrEmpty(status))
                {
                    dix.Add("status", status);
                }
                

                dix["fields"] = "tid,status,created,modified,pay_time,consign_time";
                // This first call is used only for total_results. Its rows are discarded when
                // sbData is cleared below, and page 1 is fetched again in the loop.
                sbData.Append(ElraTec.TaobaoJsonRestClient.RetryApi(dix, "", method, retryMax, secrets, filename, filename_list, "",  out retryInfo, out arg_out.errmsg));
                if (!string.IsNullOrEmpty(arg_out.errmsg))
                    return null;

                if (sbData.Length > 10 && sbData.ToString().Contains("total_results"))  //*****************获取订单总数*********总页数
                {
                    totalcount = DortaRo.EdbDataCheck.Gettotalcount(sbData.ToString(), "total_results");
                    // Ceiling division: 250 results give (250 + 99) / 100 = 3 pages, and 0 results
                    // give 0 pages, so the loop is skipped.
                    page_Max = (totalcount + page_size - 1) / page_size;
                }

                sbData.Remove(0, sbData.Length);
                if (page_Max > 0)
                {
                    for (int i = 1; i <= page_Max; i++)  //从第一页开始循环下载订单
                    {

                        dix["page_no"] = i.ToString(); //页数
                        dix["fields"] = "tid,status,created,modified,pay_time,consign_time";
                        sbData.Append(ElraTec.TaobaoJsonRestClient.RetryApi(dix, "", method, retryMax, secrets, filename, filename_list, "",  out retryInfo, out arg_out.errmsg));
                        // An error on any page returns retData before the table is attached, so
                        // pages already parsed are not returned.
                        if (!string.IsNullOrEmpty(arg_out.errmsg))
                            return retData;
                        // Each page's response is parsed into MyTradeList, and the buffer is then
                        // cleared so the next page is parsed on its own.
                        AddList(MyTradeList, sbData.ToString(), "trade", TradeDic);
                        sbData.Remove(0, sbData.Length);
                    }
                }
                // An empty 同步方式 is shown as 普通 and an empty status as 默认状态; totalcount is the
                // figure from the first request.
                arg_out.runmsg = string.Format("同步方式:{0},单据状态{2},共{1}条订单", string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString(), totalcount, string.IsNullOrEmpty(status) ? "默认状态" : status);
                retData.Tables.Add((MyTradeList));
               
            }
            catch (Exception excep)
            {
                Log.WriteLogs("淘宝同步创建时间订单异常", "", "淘宝同步创建时间订单异常", "淘宝同步创建时间订单异常,时间" + DateTime.Now.ToString("yyyy-MM-dd HH:mm ss") + "批次号：" + runbatch + excep.ToString(), filename + "" + "\\" + "rundebug_Create.log", false);
                // On an exception the result fields are cleared, UpdateRowSource is called with 正常
                // for the 同步方式 column of dr, and null is returned.
                arg_out.errmsg = excep.ToString();
                path = null;
                arg_out.runmsg = null;
                arg_out.filepath_base = null;
                UpdateRowSource(dr, "正常", "同步方式");
                return null;
            }
            return retData;
        }

        public DataTable GetFailRequest(string filename, out int DelTradeCount)
        {
            // Returns the table and count from Log.ReadLog for the given file.
            return Log.ReadLog(filename, out DelTradeCount);
        }
    }
}
