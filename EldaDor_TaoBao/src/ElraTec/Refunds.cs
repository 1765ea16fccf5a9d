/*
 * Downloads Taobao refunds in two passes and returns them as one DataTable inside a DataSet.
 * GetTradeRefunds reads credentials and RDS settings through RefundInit and runs a permission
 * check. It then pages through taobao.refunds.receive.get, collecting only refund ids into
 * MyTradeRefundsList_temp. GetTradeRefundsInfo starts ThreadNum worker threads, each calling
 * taobao.refund.get for every ThreadNum-th id and adding detail rows to the shared
 * MyTradeRefundInfo under a lock. Dic must run before the passes because both use the column maps
 * it builds, and an invalid-key result from any worker fails the whole run.
 */
using DortaRo;
using EldaDor_TaoBao;
using DortaRo.Common;
using Top.Api;
using Top.Api.Request;
using Top.Api.Response;
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using System.Threading;

namespace ElraTec
{
    public class Refunds : EdbDataCheck, ITradeRefunds
    {
        /// <summary>
        /// 退款列表
        /// </summary>
        private System.Data.DataTable MyTradeRefundInfo;
        /// <summary>
        /// Holds only refund ids from the list pages; the worker threads read it by index and never
        /// write to it.
        /// </summary>
        private System.Data.DataTable MyTradeRefundsList_temp;
        private string app_key = string.Empty;
        private string secrets = string.Empty;
        private string session = string.Empty;
        private string startTime = string.Empty;
        private string endTime = string.Empty;
        private string fileName2 = string.Empty;
        /// <summary>
        /// Rows per list page, and also the divisor for the page count on the direct (non-RDS)
        /// path.
        /// </summary>
        private Int32 page_size = 50;

        /// <summary>
        /// 聚石塔项目
        /// </summary>
        private bool isrdsproject = false;
        /// <summary>
        /// 聚石塔服务器 例如：http://router.jushita.taobao.com/api/rest
        /// </summary>
        private string rds_addserver = "";
        /// <summary>
        /// 聚石塔项目编号
        /// </summary>
        private string rdsid = "";

        /// <summary>
        /// 无效授权码
        /// </summary>
        private string isInvalidKey = string.Empty;

        private string url_jump = "";
        /// <summary>
        /// Built by Dic from the full field list; the workers use it to fill each detail row.
        /// </summary>
        private Dictionary<string, string> TradeRefundsDic = new Dictionary<string, string>();
        /// <summary>
        /// Used by AddList when list pages are read into MyTradeRefundsList_temp.
        /// </summary>
        private Dictionary<string, string> TradeRefundsListDic = new Dictionary<string, string>();

        /// <summary>
        /// Seller nick read from the 旺旺ID column and sent as nick on RDS requests.
        /// </summary>
        private string nick = "";

        //初始化字典表
        private void Dic()
        {
            // Each entry is an API field name paired by position with the display name at the same
            // index in TradeRefundsListDis, so both arrays must stay the same length and order.
            // Three entries are empty, so those slots do not match a plain field name.
            string[] TradeRefundsListCol =
            { 
                "shipping_type",//物流方式
                "cs_status",//客服介入
                "advance_status",//退款垫付状态
                "split_taobao_fee",//分账给淘宝的钱
                "split_seller_fee",//分账给卖家的钱
                "refund_id"    ,//退款单号
                "tid"           ,//淘宝交易单号
                "oid",          //子订单
                "alipay_no"    ,//支付宝交易号
                "total_fee",//交易总金额
                "buyer_nick"    ,//买家昵称
                "seller_nick"    ,//卖家昵称
                "order_status",//退款对应的订单交易状态
                "status"        ,//退款状态
                "good_status"    ,//货物状态
                "has_good_return",//买家是否需要退货：true：需要退货,false：不需要退货
                "refund_fee"    ,//退还金额
                "payment"            ,//支付给卖家的金额
                "reason"            ,//退款原因
                "desc"                ,//退款说明
                "title"                ,//商品标题
                "price"                ,//商品价格
                 "company_name"            ,//物流公司名称
                 "sid"                   ,//退货运单号
                 "address"           ,//卖家收货地址
                "num_iid"            ,//申请退款的商品数字编号
                "num"                 ,//商品购买数量
                "created"            ,//退款申请时间
                 "modified"            ,//更新时间
                 "","",""
                ,"good_return_time"//退货时间
            };

            string[] TradeRefundsListDis =
            { 
              "物流方式",
              "客服介入",
              "退款垫付状态",
              "分账给淘宝的钱",
              "分账给卖家的钱",
              "退款单号"    ,
                "淘宝交易单号",
                "子订单号"    ,
                "支付宝交易号",
                "交易总金额",
                "买家昵称"    ,
                "卖家昵称"    ,
                "退款对应的订单交易状态",
                "退款状态"        ,
                "货物状态"    ,
                "买家是否需要退货",
                "退还金额",
                "支付给卖家的金额",
                "退款原因"            ,
                "退款说明"                ,
                "商品标题"                ,
                "商品价格"                ,
                 "物流公司名称"                ,
                 "退货运单号"                ,
                 "卖家收货地址"           ,
                "申请退款的商品数字编号"            ,
                "商品购买数量"                 ,
                "退款申请时间"            ,
                 "更新时间"            ,
                 "提醒的类型",
                 "是否存在超时",
                 "超时时间"
                ,"退货时间"
            };

            // The list table gets a single mapping because list requests ask for nothing besides
            // total_results and refund_id.
            string[] TradeRefundsListDisKey = { "refund_id", };
            string[] TradeRefundsListDisVal = { "退款单号" };

            // Both dictionaries are rebuilt on each call and replace the previous ones, which is
            // why GetTradeRefunds calls Dic before either pass.
            TradeRefundsDic = MakeDic(TradeRefundsListDis, TradeRefundsListCol);
            TradeRefundsListDic = MakeDic(TradeRefundsListDisVal, TradeRefundsListDisKey);
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public Dictionary<string, string> RefundInit(DataRow dr, string runbatch)
        {
            // base.Set supplies filepath and filepath_base, which the file names below are built
            // from, so it has to run first.
            base.Set(dr, "退款订单", runbatch);
            fileName2 = filepath + "退款订单明细";
            filename_detail = filepath_base + "退款订单明细";
            filename_list = filepath_base + "退款订单下载";
            Dictionary<string, string> result = Init.InitRefundList(dr);
            // TryGetValue leaves a field null when Init.InitRefundList returns no such key;
            // GetTradeRefunds later rejects a null or empty secrets or app_key.
            result.TryGetValue("secrets", out secrets);
            result.TryGetValue("app_key", out app_key);
            result.TryGetValue("session", out session);
            result.TryGetValue("start_modified", out startTime);
            result.TryGetValue("end_modified", out endTime);
            result.TryGetValue("url_jump", out url_jump);
            if (!string.IsNullOrEmpty(url_jump))
                result["url_jump"] = url_jump;

            #region 聚石塔
            // RDS mode needs both the 旺旺ID and rdsid columns plus a non-empty nick; the RDS服务器 and
            // 是否启用 columns are then read directly, so a table without them throws here.
            if (dr.Table.Columns.Contains("旺旺ID") && dr.Table.Columns.Contains("rdsid"))
            {
                nick = dr["旺旺ID"].ToString().Trim();

                if (!string.IsNullOrEmpty(nick))
                {
                    rds_addserver = dr["RDS服务器"].ToString().Trim();
                    rdsid = dr["rdsid"].ToString().Trim();
                    string isrds = dr["是否启用"].ToString().Trim();
                    string isjh = dr["是否激活"].ToString().Trim();

                    // RDS mode turns on only when 是否启用 is exactly "1" and both server and rdsid
                    // are non-empty; otherwise isrdsproject keeps its current value.
                    if (isrds == "1" && !string.IsNullOrEmpty(rds_addserver) && !string.IsNullOrEmpty(rdsid))
                    {
                        isrdsproject = true;
                    }
                }
            }
            #endregion
            // The secret stays in the secrets field but is removed from the returned dictionary,
            // which becomes the request parameters; RetryApi receives it separately for signing.
            result.Remove("secrets");
            return result;
        }
        /// <summary>
        /// 获取订单列表
        /// </summary>
        public DataSet GetTradeRefunds(DataRow dr, out Refund_Result result, string runbatch, string status)
        {
            object[] PasteArry = dr.ItemArray;
            string method = "taobao.refunds.receive.get";
            result = new Refund_Result();

            string errmsg = "";
            string Err2 = "";
            DataSet ds = new DataSet();

            StringBuilder errdetail = new StringBuilder();
            Dictionary<string, string> req_params = RefundInit(dr, runbatch);
            result.filepath = filepath;
            FileIO.CreateFilePath(filepath);
            // Tables other than Table_AX go through the run-check record: isrun is set when no
            // record exists, when 启用建权 is True, or when the sync mode is not incremental.
            if (dr.Table.TableName != "Table_AX")
            {
                string isrun = "";
                DataTable dt = DortaRo.Common.ExcuteSql.GetIsRunCheck(PasteArry[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "0");
                if (dt.Rows.Count == 0 || dt.Rows[0]["启用建权"].ToString() == "True" || !dr["同步方式"].ToString().Contains("增量"))
                {
                    isrun = "True";
                }
                // In RDS mode this block is skipped entirely. CheckRight runs only when a
                // run-check record exists, and the record is updated with "1" only when
                // result.errmsg equals the empty string.
                if (isrun == "True" && !isrdsproject)//新插件方式或者增量同步方式
                {
                    if (dt.Rows.Count != 0)
                    {
                        DortaRo.Common.Log.WriteLogs("", "", "",
                           "店铺编号: " + dr["店铺编号"].ToString() + "同步方式: " + dr["同步方式"].ToString() + "类名: ElraTec.Refunds ",
                           filename + "\\建权请求记录", false);
                        Check.CheckRight(app_key, secrets, session, "", url_jump, out result.errmsg);
                    }
                    if (result.errmsg == "")
                    {
                        DortaRo.Common.ExcuteSql.GetIsRunCheck(PasteArry[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "1");
                    }
                }
            }
            else
            {
                // Table_AX rows always get the permission check, whatever the sync mode or RDS
                // setting.
                Check.CheckRight(app_key, secrets, session, "", url_jump, out result.errmsg);
            }
            if (!string.IsNullOrEmpty(result.errmsg))
            {
                return null;
            }
            else
            {
                // An empty message is normalised to null, so later checks and the caller see null
                // on success.
                result.errmsg = null;
            }
            // If either key is missing from the shop's setup, the run ends with an authorization
            // error message.
            if (string.IsNullOrEmpty(secrets) || string.IsNullOrEmpty(app_key))
            {
                result.errmsg = "授权码填写错误";
                return null;
            }
            Dic();
            MyTradeRefundInfo = DataSchemas.SetRefundsDt();
            MyTradeRefundsList_temp = DataSchemas.SetRefundsDt();
            Int32 totalCount = 0;
            // List requests ask only for the total and the refund ids; details are fetched per id
            // later. These Add calls throw if RefundInit's dictionary already holds any of these
            // keys.
            req_params.Add("fields", "total_results,refund_id");
            req_params.Add("page_size", page_size.ToString());
            req_params.Add("page_no", "1");
            req_params.Add("method", method);
            string jsonStr = "";
            // The two modes page differently: RDS keeps requesting until the gateway reports
            // nothing more, while the direct path works out a page count from the first reply.
            if (isrdsproject)
            {
                string errmsg_RdsTime = "";
                #region 增量获取列表
                if (!req_params.ContainsKey("rdsid"))
                {
                    // The RDS routing values go into the signed parameter set; RetryApi may remove
                    // nick and rdsid after a short <!--top reply, and this loop does not add them
                    // back.
                    req_params.Add("rdsid", rdsid);
                }
                if (!req_params.ContainsKey("url"))
                {
                    req_params.Add("url", rds_addserver);
                }
                else
                {
                    req_params["url"] = rds_addserver;
                }
                if (!req_params.ContainsKey("nick"))
                {
                    req_params.Add("nick", nick);
                }
                Int32 page_no = 1;
                Int32 page_max = 1;
                // Gateway paging keeps going until total_results reads 0. A reply of 10 characters
                // or fewer, or a page that adds no rows, also ends the loop.
                while (page_max != 0)
                {
                    req_params["page_no"] = page_no.ToString();
                    // RetryApi's isInvalidKey output lands in result.errmsg, so an invalid key
                    // stops the download and returns null.
                    jsonStr = TaobaoJsonRestClient.RetryApi(req_params, url_jump, method, retryMax, secrets, filename, filename_list, null, out errmsg_RdsTime, out result.errmsg);
                    if (!string.IsNullOrEmpty(result.errmsg))
                    {
                        return null;
                    }
                    if (jsonStr.Length > 10)
                    {
                        int rowsBefore = MyTradeRefundsList_temp.Rows.Count;
                        AddList(MyTradeRefundsList_temp, jsonStr, "refund", TradeRefundsListDic);

                        page_max = Gettotalcount(jsonStr, "total_results"); ;
                        if (MyTradeRefundsList_temp.Rows.Count == rowsBefore)
                            page_max = 0;
                    }
                    else
                    {
                        page_max = 0;
                    }
                    page_no++;
                }
                #endregion

            }
            else
            {
                // The first direct call only reads total_results from page 1; the page loop below
                // requests page 1 again to collect its rows.
                jsonStr = TaobaoJsonRestClient.RetryApi(req_params, "", method, retryMax, secrets, filename, filename_list, null, out errmsg, out result.errmsg);
                if (!string.IsNullOrEmpty(result.errmsg))
                {
                    return null;
                }

                #region 获取列表数据
                int PageCount = 0;
                if (jsonStr.Length > 10)
                {
                    totalCount = Gettotalcount(jsonStr, "total_results");
                    // This is ceiling division: 120 results with page_size 50 give (120+49)/50 = 3
                    // pages, and 0 results give 0 pages, which skips the loop.
                    PageCount = (totalCount + page_size - 1) / page_size;
                }
                for (int i = 1; i <= PageCount; i++)
                {
                    req_params["page_no"] = i.ToString();
                    jsonStr = TaobaoJsonRestClient.RetryApi(req_params, url_jump, method, retryMax, secrets, filename, filename_list, null, out errmsg, out result.errmsg);
                    if (!string.IsNullOrEmpty(result.errmsg))
                    {
                        return null;
                    }
                    if (!string.IsNullOrEmpty(Err2))
                    {
                        errdetail.Append(Err2 + " | ");
                    }
                    else
                    {
                        AddList(MyTradeRefundsList_temp, jsonStr, "refund", TradeRefundsListDic);
                    }
                    // Progress and PostMsg receive the same text; the start page is always shown
                    // as 1.
                    EdbDataCheck.downInfoHandler.Progress(this.downLoaderInfo, i, PageCount, "单据状态:" + (string.IsNullOrEmpty(status) ? "默认状态" : status) + string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", totalCount, "1", PageCount, PageCount, i), this.Operation, "退款单列表下载中", errmsg, jsonStr);
                    EdbDataCheck.downInfoHandler.PostMsg(this.downLoaderInfo, "单据状态:" + (string.IsNullOrEmpty(status) ? "默认状态" : status) + string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", totalCount, "1", PageCount, PageCount, i), this.Operation, "退款单列表下载中", errmsg, jsonStr);
                    if (!string.IsNullOrEmpty(Err2))
                    {
                        errdetail.Append("获取超时信息出现异常:" + Err2 + " | ");
                    }
                }
                errmsg = errdetail.ToString();
                if (!string.IsNullOrEmpty(errmsg))
                {
                    DortaRo.Common.Log.WriteLogs("退货订单", "GetTradeRefunds", "错误日志", errmsg, filepath + "错误日志", false);
                }
                // Placeholder {6} carries the status, so the sync mode comes first; an empty sync
                // mode is shown as 普通.
                result.runmsg = string.Format("同步方式:{0},单据状态{6},共{1}条订单,开始页码{2},结束页码{3},时间段内共{4}页,每页{5}条",
               (string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString()),
               totalCount, "1", PageCount, PageCount, page_size, string.IsNullOrEmpty(status) ? "默认状态" : status);
                #endregion
            }
            // The detail pass runs in both modes and blocks until every worker thread has finished
            // or exited.
            GetTradeRefundsInfo();
            // The worker threads write isInvalidKey; a non-empty value from any of them discards
            // the whole download.
            if (!string.IsNullOrEmpty(isInvalidKey))
            {
                result.errmsg = isInvalidKey;
                return null;
            }
            // A copy is returned so the DataSet does not share the table that this instance
            // refills on its next call.
            ds.Tables.Add(MyTradeRefundInfo.Copy());
            return ds;
        }
        /// <summary>
        /// 获取多线程下载明细
        /// </summary>
        private void GetTradeRefundsInfo()
        {
            try
            {
                // Each thread gets its index as its start row and then steps by ThreadNum; with
                // ThreadNum 3, thread 1 reads rows 1, 4, 7 and so on, so every row belongs to
                // exactly one thread.
                ParameterizedThreadStart[] ts = new ParameterizedThreadStart[ThreadNum];

                Thread[] gtt = new Thread[ThreadNum];
                for (int i = 0; i < ThreadNum; i++)
                {
                    ts[i] = new ParameterizedThreadStart(GetTradeRefundInfo);
                    gtt[i] = new Thread(ts[i]);
                    // Background threads do not keep the process alive if it exits during the
                    // download.
                    gtt[i].IsBackground = true;
                    gtt[i].Start(i);
                }
                for (int i = 0; i < ThreadNum; i++)
                {
                    // A thread that has already finished is skipped; Join waits for the rest, so
                    // the method returns only after all workers are done.
                    if (gtt[i].IsAlive)
                    {
                        gtt[i].Join();
                    }
                }
            }
            catch (Exception e)
            {
                // Only failures in creating, starting or joining threads end up here; each worker
                // catches its own errors.
                Log.WriteLogs("", "", "", e.ToString(), filepath_base + "\\运行错误", false);
            }
        }
        public void GetTradeRefundInfo(object o)
        {
            try
            {
                string id = null;
                string method = "taobao.refund.get";

                DataTable MyTradeRefundInfo1 = MyTradeRefundInfo.Clone();

                #region //构造api_tid字典
                StringBuilder api_tid = new StringBuilder("");//记录循环的tid

                Dictionary<string, string> req_params;

                // The start index arrives boxed as an object, so it is parsed from its string
                // form.
                int i = int.Parse(o.ToString());
                while (i < MyTradeRefundsList_temp.Rows.Count)
                {
                    try
                    {
                        req_params = new Dictionary<string, string>();

                        id = MyTradeRefundsList_temp.Rows[i]["退款单号"].ToString();

                        // Rows without a refund id are stepped over without sending a request.
                        if (string.IsNullOrEmpty(id))
                        {
                            i += ThreadNum;
                            continue;
                        }
                        // Once CanContinue turns false, this thread stops and its remaining rows
                        // are not fetched.
                        if (!CanContinue)
                        {
                            return;
                        }
                        req_params.Add("app_key", app_key);
                        req_params.Add("session", session);

                        // RDS requests send routing values instead of a fields list; the direct
                        // request names every field it wants back.
                        if (isrdsproject)
                        {
                            if (!req_params.ContainsKey("url"))
                            {
                                req_params.Add("url", rds_addserver);
                            }
                            else
                            {
                                req_params["url"] = rds_addserver;
                            }
                            if (!req_params.ContainsKey("nick"))
                            {
                                req_params.Add("nick", nick);
                            }
                            if (!req_params.ContainsKey("rdsid"))
                            {
                                req_params.Add("rdsid", rdsid);
                            }
                        }
                        else
                        {
                            req_params.Add("fields", "shipping_type,cs_status,advance_status,split_taobao_fee,split_seller_fee,refund_id,tid,oid,alipay_no,total_fee,buyer_nick,seller_nick,created,modified,order_status,status,good_status,has_good_return,refund_fee,payment,reason,desc,title,price,num,good_return_time,company_name,sid,address, refund_remind_timeout,num_iid,refund_remind_timeout.remind_type");

                        }
                        req_params.Add("refund_id", id);

                        req_params.Add("method", method);
                        if (!string.IsNullOrEmpty(url_jump))
                            req_params["url_jump"] = url_jump;

                        #region 正常转换并写入datatable
                        string jsonStr = "";
                        string err2 = "";
                        // Signing, retries and logging happen inside RetryApi; its invalid-key
                        // output goes to the shared field that GetTradeRefunds reads afterwards.
                        jsonStr = TaobaoJsonRestClient.RetryApi(req_params, url_jump, method, retryMax, secrets, filename, filename_list, null, out err2, out isInvalidKey);
                        // On an invalid key only this thread stops; the other threads keep going
                        // until they hit the same result or run out of rows.
                        if (!string.IsNullOrEmpty(isInvalidKey)) return;

                        #endregion
                        api_tid.Remove(0, api_tid.Length);
                        api_tid.Append(jsonStr);
                        // An empty reply, which RetryApi returns after a failed or cut-short final
                        // attempt, ends this thread instead of skipping the row.
                        if (string.IsNullOrEmpty(api_tid.ToString()))
                            return;
                        //插入Datatable中:
                        // DataTable is not thread-safe for writes, so creating, filling and adding
                        // the row are serialised across the worker threads.
                        lock (MyTradeRefundInfo)
                        {
                            DataRow dr = MyTradeRefundInfo.NewRow();

                            #region 先新增支持淘宝新版退款接口 taobao.refund.get
                            // Every refund node found fills the same new row, and the row is added
                            // once after the loop, so each reply yields exactly one row, left
                            // empty if no refund node is found.
                            XmlNodeList xmlnl = EdbDataCheck.GetNodeList(api_tid.ToString(), "refund");
                            foreach (XmlNode xn in xmlnl)
                            {
                                XmlElement xe = (XmlElement)xn;
                                XmlNodeList xnf = xe.GetElementsByTagName("refund");
                                // SetMd5Value writes a value derived from the node's text into the
                                // 校验码 column.
                                EdbDataCheck.SetMd5Value(dr, xn.InnerText, "校验码");
                                EdbDataCheck.AddInfo(dr, xmlnl, TradeRefundsDic);
                                XmlNodeList xh = ((XmlElement)xn).GetElementsByTagName("refund_remind_timeout");
                                // The three reminder columns are set only when the matching child
                                // element exists; otherwise they keep the row's default.
                                foreach (XmlNode subNode in xh)
                                {
                                    if (subNode.SelectSingleNode("exist_timeout") != null)
                                    {
                                        dr["是否存在超时"] = subNode.SelectSingleNode("exist_timeout").InnerText;
                                    }
                                    if (subNode.SelectSingleNode("remind_type") != null)
                                    {
                                        dr["提醒的类型"] = subNode.SelectSingleNode("remind_type").InnerText;
                                    }
                                    if (subNode.SelectSingleNode("timeout") != null)
                                    {
                                        dr["超时时间"] = subNode.SelectSingleNode("timeout").InnerText;
                                    }
                                }
                            }
                            #endregion
                            MyTradeRefundInfo.Rows.Add(dr);
                        }
                        // Advancing by ThreadNum keeps this thread on its own stride, away from
                        // the other threads' rows.
                        i = i + ThreadNum;
                    }
                    catch (Exception e)
                    {
                        // A failure on one row is logged with its refund id and the reply, and the
                        // thread moves on to its next row.
                        Log.WriteLogs("", "", "", "错误信息:" + e.ToString() + "退款编号:" + id + " 返回数据：" + api_tid.ToString(), filename + "\\单条获取数据错误", false);
                        i = i + ThreadNum;
                        continue;
                    }
                }
                #endregion

            }
            catch (Exception e)
            {
                // Failures outside the per-row handler end this thread and are logged to
                // rundebug.log beside the executable.
                Log.WriteLogs("", "", "", "ElraTec.GetTradeRefundInfo:" + e.ToString() + "\r\n" + "Message" + e.Message + "\r\n" + "InnerException" + e.InnerException + "\r\n" + "Source" + e.Source + "\r\n" + "StackTrace" + e.StackTrace + "\r\n" + "TargetSite" + e.TargetSite + "\r\n" + app_key, Application.StartupPath + "\\rundebug.log", false);
            }
        }
    }
}
