/*
 * Fetches buyer trade ratings page by page from the Taobao taobao.traderates.get API into one
 * DataTable. ExtFunInit must run first. It calls base.Set, then reads the credential fields from
 * the system list, which GetTradeRate passes to Check.CheckRight and to the retry client.
 * GetTradeRate adds the query parameters to that same dictionary, requests pages until has_next
 * says there are no more, and turns each response into rows through AddList and _tradeRateDic. On
 * any failure it returns null with errMsg set.
 */
using DortaRo;
using DortaRo.Common;
using Zendazo.TaoBao.FenXiao;
using System.Data;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace ElraTec
{
    public class ExtendedFun : ZendazoDataCheck
    {
        /// <summary>
        /// Sent as the page_size parameter, so each request asks for at most 150 ratings.
        /// </summary>
        private const int page_size = 150;

        #region 变量声明
        private string secrets;
        private string app_key;
        private string seller_nick;
        private string session;
        private string url_jump;
        #endregion
        #region 构造方法
        /// <summary>
        /// 初始化程序参数
        /// </summary>
        public Dictionary<string, string> ExtFunInit(DataRow dr, string type, string runbatch)
        {
            base.Set(dr, type, runbatch);
            //取得参数:secret,app_key,nick,session,url_jump
            Dictionary<string, string> rows = Init.InitSystemList(dr);

            // TryGetValue sets the field to null when the key is missing; a missing secrets or
            // app_key is caught by the check after CheckRight.
            rows.TryGetValue("secrets", out this.secrets);
            rows.TryGetValue("app_key", out this.app_key);
            rows.TryGetValue("seller_nick", out this.seller_nick);
            rows.TryGetValue("session", out this.session);
            rows.TryGetValue("url_jump", out this.url_jump);
            return rows;
        }
        #endregion

        private string isInvalidKey = string.Empty;
        /// <summary>
        /// 同步评价
        /// </summary>
        /// <param name="result">bad,neutral,good</param>
        public DataSet GetTradeRate(DataRow dr, string runbatch, bool is_Guard, string result, out string filepath1, out string errMsg)
        {
            errMsg = "";
            filepath1 = "";
            try
            {
                //加载配置
                Dictionary<string, string> dicSysList = ExtFunInit(dr, "同步评价", runbatch);
                StringBuilder sb = new StringBuilder();
                // filepath is set by base.Set inside ExtFunInit, so it is read only after that
                // call.
                filepath1 = this.filepath;
                DataSet ds = new DataSet();
                DataTable dt = DataSchemas.SetTradeRateDt();

                // CheckRight reports problems only through errMsg; any non-empty message stops the
                // sync.
                Check.CheckRight(dr, this.app_key, this.secrets, this.session, this.seller_nick, this.url_jump, out errMsg);

                if (!string.IsNullOrEmpty(errMsg))
                {
                    //错误信息都在errmsg中体现
                    return null;
                }
                if (string.IsNullOrEmpty(this.secrets) || string.IsNullOrEmpty(this.app_key))
                {
                    errMsg = "授权码填写错误";
                    return null;
                }

                string action = "taobao.traderates.get";
                string start_date = dr["开始时间"].ToString();
                string end_date = dr["结束时间"].ToString();
                // These defaults matter only when result is empty; otherwise TryParse overwrites
                // both and yields DateTime.MinValue for text it cannot parse.
                DateTime dEndTime = DateTime.Now.AddMinutes(-2);
                DateTime dStartTime = DateTime.Now;

                //主动设置tradeRate查询
                if (!string.IsNullOrEmpty(result))
                {
                    // Dictionary.Add throws if the key already exists; the catch block then
                    // returns null with the exception text.
                    dicSysList.Add("result", result);
                    //考虑到差评和中评要延迟产生，因此特别延迟2天和4天
                    //开始日期和结束日期相等的，换成往后延长
                    DateTime.TryParse(start_date, out dStartTime);
                    DateTime.TryParse(end_date, out dEndTime);
                    // Only start_date is moved, and end_date is sent unchanged. For "bad" over a
                    // 5-day range, start becomes end minus 30 days. Over a 1-day range, "bad"
                    // gives end minus 4 days, "neutral" gives end minus 2 days, and "good" keeps
                    // the given start.
                    if (dEndTime.Subtract(dStartTime).Days >= 2 && (result == "bad" || result == "neutral"))
                    {

                        start_date = dEndTime.AddDays(-30).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        if (result == "bad")
                        {
                            start_date = dEndTime.AddDays(-4).ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else if (result == "neutral")
                        {
                            start_date = dEndTime.AddDays(-2).ToString("yyyy-MM-dd HH:mm:ss");
                        }
                    }
                }

                // These parameters are fixed for every page; only page_no changes inside the loop.
                dicSysList.Add("method", action);
                dicSysList.Add("fields", "tid,oid,role,nick,result,created,rated_nick,item_title,item_price,content,reply,num_iid");
                dicSysList.Add("rate_type", "get");
                dicSysList.Add("role", "buyer");
                dicSysList.Add("use_has_next", "true");
                dicSysList.Add("page_size", page_size.ToString());
                dicSysList.Add("page_no", "1");
                dicSysList.Add("start_date", start_date);
                dicSysList.Add("end_date", end_date);
                string responseXml = string.Empty;
                string hasNext = string.Empty;
                int page_no = 1;
                while (true)
                {
                    dicSysList["page_no"] = page_no.ToString();
                    // The builder is cleared so that each page is parsed on its own.
                    sb.Remove(0, sb.Length);
                    //获取数据
                    sb.Append(TaobaoJsonRestClient.RetryApi(dicSysList, "", action, this.retryMax, this.secrets, this.filename, null, null, out responseXml, out errMsg));
                    if (!string.IsNullOrEmpty(errMsg))
                        return null;
                    // A response of 10 characters or fewer counts as empty and ends the loop
                    // without checking has_next.
                    if (sb.Length > 10)
                    {
                        AddList(dt, sb.ToString(), "trade_rate", _tradeRateDic);
                    }
                    else { break; }
                    // A missing has_next or "false" ends paging; any other value requests page_no
                    // + 1 with the same parameters.
                    hasNext = DataHelper.GetNodeText(sb.ToString(), "has_next");
                    if (string.IsNullOrEmpty(hasNext) || hasNext.ToLower() == "false")
                    {
                        break;
                    }
                    else
                    {
                        page_no++;
                    }
                }
                ds.Tables.Add(dt);
                return ds;
            }
            catch (System.Exception ex)
            {
                // The full exception text goes to errMsg and is also appended with its details to
                // rundebug.log in the startup folder.
                errMsg = ex.ToString();
                //记录调试信息
                Log.WriteLogs("", "", "", ex.ToString() + "\r\nSource:\r\n" + ex.Source + "\r\nStackTrace:\r\n" + ex.StackTrace + "\r\nInnerException :\r\n" + ex.InnerException + "\r\nTargetSite:\r\n" + ex.TargetSite, Application.StartupPath + "\\rundebug.log", false);
                return null;
            }
        }
        /// <summary>
        /// Maps each DataTable column caption to the response field name that AddList reads into
        /// it.
        /// </summary>
        private static readonly Dictionary<string, string> _tradeRateDic = new Dictionary<string, string>()
        {
            {"交易编号","tid"},
            {"子订单ID","oid"},
            {"评价者角色","role"},
            {"评价者昵称","nick"},
            {"评价结果","result"},
            {"评价创建时间","created"},
            {"被评价者昵称","rated_nick"},
            {"商品标题","item_title"},
            {"商品价格","item_price"},
            {"评价内容","content"},
            {"评价解释","reply"},
            {"是否用于记分","valid_score"},
            {"商品数字ID","num_iid"}
        };
    }
}
