/*
 * Downloads a list of modified trades from a remote trade API, page by page, into a DataTable
 * returned inside a DataSet. ModifyTradeInits sets the base paths and copies the credentials into
 * fields. GetModifyTrade then runs the authorization check, replays failed requests read back from
 * a log file, and makes one request just to learn total_results. It then loops over every page,
 * and AddList maps each page's "trade" nodes into columns through nodeDic. ModifyTradeInit runs
 * only the init and authorization steps and returns their error text through arg_out, and an empty
 * string means success.
 */
using DortaRo;
using DortaRo.Common;
using DortaRo.Interface;

using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace EldaDor_TaoBao
{
     /// <summary>
     /// Keeps credentials, paging counters and the node map in fields between calls, so one
     /// instance carries state from one download to the next.
     /// </summary>
     class ModifyTrade : EdbDataCheck, IModifyTrade
    {
          /// <summary>
          /// Step label passed to PostMsg when a failed page is retried.
          /// </summary>
          private const string step1 = "订单列表下载中";
          /// <summary>
          /// Maps column names to JSON node names for AddList; it is filled on the first
          /// GetModifyTrade call and reused after that.
          /// </summary>
          private readonly Dictionary<string, string> nodeDic = new Dictionary<string, string>();
          private bool isrdsproject = false;
          private string rds_addserver = "";
          private string rdsid = "";
          /// <summary>
          /// Sent as page_size and used as the divisor when page_Max is derived.
          /// </summary>
          private const int page_size = 100;
          private string page_now = "1";
          /// <summary>
          /// These fields are only assigned when a response contains total_results, so otherwise
          /// they keep the values from the previous call.
          /// </summary>
          private int totalcount = 0;
          private int page_Max = 0;
          /// <summary>
          /// Set by ModifyTradeInits through TryGetValue, so a missing key leaves the field null.
          /// </summary>
          private string secrets; private string app_key; private string seller_nick; private string session; private string url_jump;
          private string nick;
          /// <summary>
          /// Error text from the retry call in ExcuteFailRequest; a non-empty value stops the
          /// replay.
          /// </summary>
          private string isInvalidKey = string.Empty;
          private DataTable MyTradeList; private DataTable MyTradeList_temp;
          private Dictionary<string, string> TradeDic = new Dictionary<string, string>();

         
          
        #region  修改订单
        /// <summary>
        /// base.Set runs first because filename_list is built from filepath_base, which that call
        /// is expected to prepare.
        /// </summary>
        public Dictionary<string, string> ModifyTradeInits(DataRow dr, string runbatch)
        {
            base.Set(dr, "订单下载_Modify", runbatch);
            filename_list = filepath_base + "订单下载_Modify";
            Dictionary<string, string> dic = Init.InitModifyTradeList(dr);
            dic.TryGetValue("secrets", out secrets); 
            dic.TryGetValue("app_key", out app_key); 
            dic.TryGetValue("seller_nick", out seller_nick); 
            dic.TryGetValue("session", out session);
            dic.TryGetValue("url_jump", out url_jump);
            return dic;
        }
        /// <summary>
        /// Unlike GetModifyTrade, this makes no API request; arg_out is "" on success and holds the
        /// error or exception text otherwise.
        /// </summary>
        public void  ModifyTradeInit(DataRow dr, string runbatch,out string arg_out)
        {
            arg_out = "";
            try
            { 
                Dictionary<string, string> dic = ModifyTradeInits(dr, runbatch);
                FileIO.CreateFilePath(filepath);
                Dic();
                // Rows from Table_AX always get a rights check; other rows consult GetIsRunCheck
                // with flag "0" first.
                if (dr.Table.TableName != "Table_AX")
                {
                    object[] ss = dr.ItemArray;
                    string run_key = "";
                    DataTable dt_check = ExcuteSql.GetIsRunCheck(ss[0].ToString(), dr["店铺编号"].ToString(),  dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "0");
                    // The check is needed when no record exists for the shop keys, or when the
                    // record's 启用建权 flag is "True".
                    if (dt_check.Rows.Count == 0 || dt_check.Rows[0]["启用建权"].ToString() == "True")
                    {
                        run_key = "True";
                    }
                    if (run_key == "True")
                    {
                        // With no record, CheckRight is skipped and arg_out stays "", so the call
                        // that follows writes the record with flag "1".
                        if (dt_check.Rows.Count != 0)
                        {
                            DortaRo.Common.Log.WriteLogs("", "", "", "店铺编号: " + dr["店铺编号"].ToString()   + "同步方式: " + dr["同步方式"].ToString() + "类名: ElraTec.ModifyTrade ", filename + "\\建权请求记录", false);
                            Check.CheckRight(app_key, secrets, session, seller_nick, url_jump, out arg_out);
                        }
                        if (arg_out == "")
                            ExcuteSql.GetIsRunCheck(ss[0].ToString(), dr["店铺编号"].ToString() , dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "1");
                    }
                }
                else
                {
                    Check.CheckRight(app_key, secrets, session, seller_nick, url_jump, out arg_out);
                }
                string method = null;
                dic.TryGetValue("method", out method);
                dic.Remove("secrets"); 
                // Missing credentials or a response containing 授权码填写错误 both end in the same fixed
                // message.
                if (string.IsNullOrEmpty(secrets) || string.IsNullOrEmpty(app_key) || arg_out.Contains("授权码填写错误"))
                {
                    arg_out = "授权码填写错误"; 
                }
             }
             catch (Exception ex)
             {
                arg_out = ex.ToString();
             }
        }
        /// <summary>
        /// Returns a DataSet with one trade table, or null with arg_out.errmsg set when
        /// authorization, a request or anything else fails.
        /// </summary>
        public DataSet GetModifyTrade(DataRow dr, out ModifyTrade_Result arg_out, string runbatch, string status)
        {
            arg_out = new ModifyTrade_Result(); 
            try
            {
                string path = null;
                arg_out.runmsg = null;
                Dictionary<string, string> dic = ModifyTradeInits(dr, runbatch);
                arg_out.filepath = filepath; 
                FileIO.CreateFilePath(filepath);
                Dic();
                if (dr.Table.TableName != "Table_AX")
                {
                    object[] ss = dr.ItemArray;
                    string run_key = ""; 
                    DataTable dt_check = ExcuteSql.GetIsRunCheck(ss[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "0");
                    // This adds one more trigger to the ModifyTradeInit rule: any 同步方式 without 增量,
                    // such as an empty value, also forces the check.
                    if (dt_check.Rows.Count == 0 || dt_check.Rows[0]["启用建权"].ToString() == "True" || dr["同步方式"].ToString().Contains("增量") == false)
                    {
                        run_key = "True";
                    }
                    if (run_key == "True")
                    {
                        if (dt_check.Rows.Count != 0)
                        {
                            DortaRo.Common.Log.WriteLogs("", "", "", "店铺编号: " + dr["店铺编号"].ToString() +"同步方式: " + dr["同步方式"].ToString() + "类名: ElraTec.ModifyTrade ", filename + "\\建权请求记录", false);
                            Check.CheckRight(app_key, secrets, session, seller_nick, url_jump, out arg_out.errmsg);
                        }
                        if (arg_out.errmsg == "")
                            ExcuteSql.GetIsRunCheck(ss[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "1");
                    }
                }
                else
                {
                    Check.CheckRight(app_key, secrets, session, seller_nick, url_jump, out arg_out.errmsg);
                } 
                string method = null;
                // The paging parameters are set before the first request, which asks for page_now.
                dic["page_size"] = page_size.ToString();
                dic["page_no"] = page_now;
                dic.TryGetValue("method", out method);
                dic.Remove("secrets");
                // Dictionary.Add throws if the init dictionary already held a status key, and the
                // catch below turns that into errmsg.
                if (!string.IsNullOrEmpty(status))
                    dic.Add("status", status);
                if (!string.IsNullOrEmpty(arg_out.errmsg)) return null;
                 
                // Cleared so that the credential test and the later request errors start from
                // null.
                arg_out.errmsg = null;
                if (string.IsNullOrEmpty(secrets) || string.IsNullOrEmpty(app_key))
                {
                    arg_out.errmsg = "授权码填写错误";
                    return null;
                }
                int DelTradeCount = 0;
                // Failed requests logged by earlier runs under the _use file are read back here to
                // be replayed.
                DataTable dt_temp = GetFailRequest(filepath_base+"订单下载_Modify_use.txt", out DelTradeCount);

                DataSet ds = new DataSet();
                MyTradeList_temp = DataSchemas.SetTradeModifyDt();
                StringBuilder restr = new StringBuilder(""); 
                // The first request, retried up to 5 times, is used only to read total_results.
                restr.Append(ElraTec.TaobaoJsonRestClient.RetryApi(dic, "", method, 5, secrets, filename, filename_list, null , out path, out arg_out.errmsg));
                if (!string.IsNullOrEmpty(arg_out.errmsg)) return null;
                if (restr.Length > 10 && restr.ToString().Contains("total_results"))
                {
                    totalcount = Gettotalcount(restr.ToString(), "total_results");
                    // Ceiling division: 250 results give (250+99)/100 = 3 pages, and 0 results
                    // give 0, so the page loop is skipped.
                    page_Max = (totalcount + page_size - 1) / page_size;
                }
                // The first body is discarded; the loop fetches page 1 again and parses it.
                restr.Remove(0, restr.Length);

                // Filled only while empty, so later calls reuse the same mapping.
                if (nodeDic.Count == 0)
                {
                    if (!nodeDic.ContainsKey("订单编号")) nodeDic.Add("订单编号", "tid");
                    if (!nodeDic.ContainsKey("订单状态")) nodeDic.Add("订单状态", "status");
                    if (!nodeDic.ContainsKey("订单创建时间")) nodeDic.Add("订单创建时间", "created");
                    if (!nodeDic.ContainsKey("订单修改时间")) nodeDic.Add("订单修改时间", "modified");
                    if (!nodeDic.ContainsKey("订单付款时间")) nodeDic.Add("订单付款时间", "pay_time");
                    if (!nodeDic.ContainsKey("订单发货时间")) nodeDic.Add("订单发货时间", "consign_time");
                }
                // Replayed failures are added to the same table before the fresh pages.
                ExcuteFailRequest(dt_temp, MyTradeList_temp, "订单下载");
                if (page_Max > 0)
                {

                    // Pages are numbered from 1 up to and including page_Max.
                    for (int ii = 1; ii <= page_Max; ii++)
                    {
                        dic["page_no"] = ii.ToString();
                        restr.Append(ElraTec.TaobaoJsonRestClient.RetryApi(dic, "", method, 5, secrets, filename, filename_list, null , out path, out arg_out.errmsg));
                        if (!string.IsNullOrEmpty(arg_out.errmsg)) return null;
                        // A body of 10 characters or fewer is skipped without parsing, and the
                        // builder then keeps it until the next page is appended.
                        if (restr.Length > 10)
                        {
                            AddList(MyTradeList_temp, restr.ToString(), "trade", nodeDic);
                            restr.Remove(0, restr.Length);
                        }
                    }
                }
                // The placeholders are filled out of order: {0} is the sync mode, {2} the status
                // and {1} the count, for example "同步方式:普通,单据状态默认状态,共250条订单".
                arg_out.runmsg = string.Format("同步方式:{0},单据状态{2},共{1}条订单", (string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString()), totalcount, (string.IsNullOrEmpty(status) ? "默认状态" : status));
                ds.Tables.Add(MyTradeList_temp);

                return ds;
            }
            catch (Exception ex)
            {
                // The exception goes to rundebug.log and to errmsg, and UpdateRowSource is called
                // for the row with 同步修改订单 and 同步方式.
                Log.WriteLogs("","","",ex.ToString(),Application.StartupPath+ "\\rundebug.log",false);
                arg_out.errmsg = ex.ToString();
                arg_out.runmsg = null; arg_out.filepath_base = null;
                EdbDataCheck.UpdateRowSource(dr, "同步修改订单", "同步方式");
                return null;
            }
        }
        /// <summary>
        /// For 订单下载, each logged row's 请求 text is parsed as a UTF-8 parameter string and resent
        /// with retryMax retries, and its result is parsed into dt2; 订单明细 hands the work to another
        /// AddList overload.
        /// </summary>
        private void ExcuteFailRequest(DataTable dt, DataTable dt2,string type)
        {
            if (type == "订单下载")
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string path = null;
                    Dictionary<string, string> dic = GetDicFromStr(dr["请求"].ToString(), "UTF-8"); 
                    string res = ElraTec.TaobaoJsonRestClient.RetryApi(dic, "", "", retryMax, secrets, filename, filename_list, null, out path, out isInvalidKey);
                    // The first authorization error returns at once, so the rows after it are not
                    // replayed.
                    if (!string.IsNullOrEmpty(isInvalidKey)) return; //授权码验证
                    downInfoHandler.PostMsg(downLoaderInfo, "失败页码重试", Operation, step1, path, res);
                    AddList(dt2, res, "trade", nodeDic);
                }
            }
            else if (type == "订单明细")
            {
                AddList(dt, "请求", dt2, "订单编号");
            }
        }
        /// <summary>
        /// 需求字典
        /// </summary>
        private void Dic()
        {
            // Source keys, including the expression entry "数值:payment,-,buyer_cod_fee" and a
            // composite address entry.
            string[] swq = new string[]  
        {
         "tid",
         "buyer_alipay_no",
         "adjust_fee" ,
         "available_confirm_fee" ,
         "post_fee",
         "point_fee" ,
         "payment"  ,
         "buyer_obtain_point_fee",
         "cod_fee" ,
         "数值:payment,-,buyer_cod_fee"   ,
         "real_point_fee" ,
         "cod_status",
         "status" ,
         "type" ,
         "buyer_message"   ,
         "receiver_name"    ,
        "alipay_no" 	,
        "end_time" 	,
         "commission_fee" ,
         "consign_time" 	,
         "receiver_state" 	,
         "receiver_city" 	,
         "receiver_district" 	,
         "receiver_address" 	,
         "receiver_zip" 	,
         "shipping_type" 	,
         "receiver_phone" 	,
         "receiver_mobile" 	,
         "created" 	,
         "pay_time" 	,
         "title" 	,
         "modified" 	,
         "logisticNum" 	,
         "LogisticCompany" 	,
         "seller_memo" 	,
         "num" 	,
         "invoice_name" 	,
         "receiver_state, ,receiver_city, ,receiver_district, ,receiver_address,,(,receiver_zip,)" 	,
         "trade_from" 	,
         "buyer_cod_fee",
          "seller_flag"
        };
            // Both arrays have 41 entries paired by position; for example, index 9
            // "数值:payment,-,buyer_cod_fee" pairs with 买家实际支付金额, and index 37 pairs the composite
            // address with 收货地址.
            string[] swq2 = new string[] 
         { 
            "订单编号", "买家支付宝账号", "优惠金额", "买家应付货款","买家应付邮费", "买家支付积分" ,"总金额",
             "返点积分","货到付款费用","买家实际支付金额",
             "买家实际支付积分","货到付款状态","订单状态","订单类型","买家留言",
             "收货人姓名","支付宝交易号","完成时间","支付佣金",
             "发货时间","收货人省份",
             "收货人城市","收货人地区","收货人详细地址",
             "收货人邮编","运送方式","联系电话",
             "联系手机","订单创建时间","订单付款时间",
             "店铺名称","订单修改时间","物流单号","物流公司","订单备注",
             "宝贝总数量","发票抬头","收货地址","订单来源","买家货到付款服务费",
              "旗帜颜色"
         }; 
            // TradeDic is rebuilt on every call; the target names go first, then the source keys.
            TradeDic = MakeDic(swq2,swq); 
            
        }
        /// <summary>
        /// Delegates to Log.ReadLog, which also reports DelTradeCount; GetModifyTrade does not use
        /// that count.
        /// </summary>
        public DataTable GetFailRequest(string filename,out int DelTradeCount)
        { 
            return Log.ReadLog(filename,out DelTradeCount);
        }
        #endregion

     }
}
