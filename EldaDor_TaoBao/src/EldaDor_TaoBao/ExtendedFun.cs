/*
 * Downloads buyer-side trade ratings page by page into one DataTable. ExtFunInit prepares the
 * inherited state through Set and fills the credential fields from the row. GetTradeRate then
 * checks the credentials, narrows the date window for bad or neutral filters, and loops over
 * RetryApi calls until a page is short or has_next says no more follow. Each page's trade_rate
 * nodes are added through _tradeRateDic, and the table is returned inside a DataSet. Any error
 * message or exception makes the whole call return null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using DortaRo;
using DortaRo.Common;
using bririTra;

namespace EldaDor_TaoBao
{
    /// <summary>
    /// 扩展函数实现类
    /// </summary>
    public class ExtendedFun : EdbDataCheck
    {
        #region 字典

        /// <summary>
        /// Maps each DataTable column name to the response node that AddList copies into it for
        /// every trade_rate entry.
        /// </summary>
        private static readonly Dictionary<string, string> _tradeRateDic = new Dictionary<string, string>() { { "交易编号", "tid" }, { "子订单ID", "oid" }, { "评价者角色", "role" }, { "评价者昵称", "nick" }, { "评价结果", "result" }, { "评价创建时间", "created" }, { "被评价者昵称", "rated_nick" }, { "商品标题", "item_title" }, { "商品价格", "item_price" }, { "评价内容", "content" }, { "评价解释", "reply" }, { "是否用于记分", "valid_score" }, { "商品数字ID", "num_iid" } };


        #endregion 字典

        #region 公用变量

        /// <summary>
        /// Number of ratings requested per page, sent as page_size.
        /// </summary>
        private const Int32 page_size = 150;
        private string secrets,
                       app_key,
                       seller_nick,
                       session,
                       url_jump;
   
        string isInvalidKey = string.Empty;

        #endregion 公用变量


        #region 公用函数
        /// <summary>
        /// Must run before the credential fields are read. Set runs first, then the dictionary from
        /// Init.InitSystemList(dr) is both returned as the base for request parameters and read for
        /// the five credential values. Each value is left null when its key is absent.
        /// </summary>
        public Dictionary<string, string> ExtFunInit(DataRow dr, string type, string runbatch)
        {
            Set(dr, type, runbatch);
            var d = Init.InitSystemList(dr);
            
            d.TryGetValue("secrets", out secrets);

            d.TryGetValue("app_key", out app_key);

            d.TryGetValue("seller_nick", out seller_nick);

            d.TryGetValue("session", out session);

            d.TryGetValue("url_jump", out url_jump);


            return d;
        }

        #endregion 公用函数

        #region 业务函数
        /// <summary>
        /// 同步评价
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="runbatch"></param>
        /// <param name="is_Guard"></param>
        /// <param name="result">评价结果(good:好评,neutral:中评,bad:差评),多个情况为all</param>
        /// <param name="filepath1"></param>
        /// <param name="errMsg"> </param>
        /// <returns></returns>
        public DataSet GetTradeRate(DataRow dr, string runbatch, bool is_Guard, string result, out string filepath1, out string errMsg)
        {
            #region 初始化
            errMsg = "";
            filepath1 = "";
            try
            {
                #region 数据获取
                var d = ExtFunInit(dr, "同步评价", runbatch);
                var responseXml = new StringBuilder();
                // Assigned after ExtFunInit, so the caller receives the inherited filepath as it
                // stands once Set has run.
                filepath1 = filepath;
                var ds = new DataSet();
                DataTable DtTradeRate = DataSchemas.SetTradeRateDt();
                // Any message from CheckRight aborts before a request is built; empty secrets or
                // app_key then abort with a fixed message.
                Check.CheckRight(app_key, secrets, session, seller_nick, url_jump, out errMsg);
                if (!string.IsNullOrEmpty(errMsg))
                {
                    return null;
                }

                if (string.IsNullOrEmpty(secrets) || string.IsNullOrEmpty(app_key))
                {
                    errMsg = "授权码填写错误";
                    return null;
                }

                string Method = "taobao.traderates.get";
                string startTime = dr["开始时间"].ToString();
                string endTime = dr["结束时间"].ToString();
                var now = DateTime.Now.AddMinutes(-2);
                var start = DateTime.Now;
                // TryParse overwrites both initial values even when parsing fails, leaving
                // DateTime.MinValue in that case. So start and now always come from the row's
                // columns.
                DateTime.TryParse(startTime, out start);
                DateTime.TryParse(endTime, out now); 
                // For a bad or neutral filter, a window of two or more days is widened to the 30
                // days before the end time. A shorter window becomes 4 days for bad and 2 days for
                // neutral; any other value keeps the row's start. A 1-day window with bad is sent
                // as end minus 4 days; a 3-day window with neutral becomes end minus 30 days. Only
                // start_date changes.
                if(!string.IsNullOrEmpty(result))
                {
                    d.Add("result", result);

                    // Days counts whole days, so a 47-hour span counts as 1.
                    if(now.Subtract(start).Days >= 2 && (result == "bad" || result == "neutral")) 
                    {
                        startTime = now.AddDays(-30).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        if (result == "bad")
                        {
                            startTime = now.AddDays(-4).ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else if (result == "neutral")
                        {
                            startTime = now.AddDays(-2).ToString("yyyy-MM-dd HH:mm:ss");
                        }
                    }
                }
                // Asks for ratings received from buyers (role=buyer, rate_type=get); use_has_next
                // makes each response say whether another page follows.
                d.Add("method", Method);
                d.Add("fields", "tid,oid,role,nick,result,created,rated_nick,item_title,item_price,content,reply,num_iid");
                d.Add("rate_type", "get");
                d.Add("role", "buyer");
                d.Add("use_has_next", "true");
                d.Add("page_size", page_size.ToString());
                d.Add("page_no", "1");
                d.Add("start_date", startTime);
                d.Add("end_date", endTime);
                var requestUrl = string.Empty;
                var has_next = string.Empty;
                var pageNum = 1;
                // Paging ends on an error, which returns null and drops the pages already read. It
                // also ends on a response of 10 characters or fewer, or on a has_next that is
                // missing or false.
                while (true)
                {
                        d["page_no"] = pageNum.ToString();

                        // Clearing the buffer makes each pass parse only the current page.
                        responseXml.Remove(0, responseXml.Length);


                        responseXml.Append(ElraTec.TaobaoJsonRestClient.RetryApi(d, "", Method, retryMax, secrets, filename, null, null, out requestUrl, out errMsg));
                        if (!string.IsNullOrEmpty(errMsg)) return null;
                    

                        if (responseXml.Length > 10)
                        {
                            AddList(DtTradeRate, responseXml.ToString(), "trade_rate", _tradeRateDic);

                        }
                        else
                        {
                            break;
                        }

                        has_next = DataHelper.GetNodeText(responseXml.ToString(), "has_next");
                        if (string.IsNullOrEmpty(has_next) || has_next.ToLower() == "false")
                        {
                            break;
                        }

                        pageNum++;
                    }

                #endregion

                ds.Tables.Add(DtTradeRate);
                return ds;
            }
            catch (Exception ex)
            {
                // The full exception text goes into errMsg and is appended to rundebug.log in the
                // startup folder; null is returned as for the other failures.
                errMsg = ex.ToString();
                Log.WriteLogs("", "", "", ex.ToString() + "\r\nSource:\r\n" + ex.Source + "\r\nStackTrace:\r\n" + ex.StackTrace + "\r\nInnerException :\r\n" + ex.InnerException + "\r\nTargetSite:\r\n" + ex.TargetSite, Application.StartupPath + "\\rundebug.log", false);

                return null;
            }

            #endregion 初始化
        }
        #endregion 业务函数
    }
}
