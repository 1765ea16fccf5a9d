/*
 * Downloads full order details from the Taobao open API for a list of order numbers and turns each
 * XML response into rows of an order table and an order-line table. GetDetailedTrade (or
 * GetTradeByTid) resets the result tables and reads shop credentials and switches through
 * TradeInit. GetTradesInfo then runs GetTradeInfo on ThreadNum threads that stride through the
 * input list. Each order is fetched by GetSingleTrade, parsed by splitTrade into per-thread
 * scratch tables, and merged into the shared MyTradeList and MyTradeInfo under Lock. When topAsyn
 * is set, orders are instead submitted in batches as asynchronous tasks, and GetTopatsResult polls
 * and parses them afterwards. A non-empty isInvalidKey, written by the API calls, makes the loops
 * and callers stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DortaRo.Common;
using DortaRo.Common.DBMethod;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using System.Net.Security;
using System.Threading;
using DortaRo;
using EldaDor_TaoBao;
using DortaRo.Tools;
using DortaRo.Interface;

namespace ElraTec
{
    public class DetailedTrade : EdbDataCheck, IDetailedTrade
    {
        /// <summary>
        /// Field map handed to AddList when failed list requests are replayed in ExcuteFailRequest;
        /// nothing in this class fills it.
        /// </summary>
        private readonly Dictionary<string, string> nodeDic = new Dictionary<string, string>();

        /// <summary>
        /// Monitor object for the merges into MyTradeList and MyTradeInfo, and for the writes to
        /// topAsynDic; every worker thread locks on this same instance.
        /// </summary>
        public string Lock = "LOCK";

        #region 变量
        /// <summary>
        /// splitTrade only queries the logistics-warehouse order when this is zero or more,
        /// together with canVisitWlbIS == 1 and isUseWlb.
        /// </summary>
        private int canVisitWlb = 0;

        /// <summary>
        /// Set by TradeInit from the 启用物流宝发货 column: 1 only when the cell reads exactly "1",
        /// otherwise 0; the default of 1 stays when the column is absent.
        /// </summary>
        private int canVisitWlbIS = 1;

        /// <summary>
        /// Set by TradeInit from the 启用明细对比 column with the same rule: exactly "1" gives 1,
        /// anything else gives 0.
        /// </summary>
        private int canVisitTradeItem = 1;

        private bool isUseWlb = true;

        /// <summary>
        /// Step label passed to downInfoHandler.PostMsg with every single-order and retry response,
        /// so progress messages carry this stage name.
        /// </summary>
        private const string step2 = "订单详情下载中";
        /// <summary>
        /// 是否导入服务类产品
        /// </summary>
        private string canServiceTypeProduct = "0";

        /// <summary>
        /// Column-name to source-spec maps built by Dic: TradeDic fills the order row, ItemDic
        /// fills each order line, and ItemServiceDic fills service-product lines.
        /// </summary>
        private Dictionary<string, string> TradeDic = new Dictionary<string, string>();
        private Dictionary<string, string> ItemDic = new Dictionary<string, string>();
        /// <summary>
        /// Credentials and the optional forwarding URL, copied by TradeInit from
        /// Init.InitSystemList; url_jump is added to a request only when it is non-empty.
        /// </summary>
        private string secrets;
        private string app_key;
        private string session;
        private string seller_nick;
        private string url_jump;
        /// <summary>
        /// Shared result table of parsed orders; worker threads add to it only through
        /// DataTableMergre inside lock (Lock).
        /// </summary>
        private DataTable MyTradeList;
        private Dictionary<string, string> ItemServiceDic = new Dictionary<string, string>();
        /// <summary>
        /// Input list; only its 订单编号 column is read, and each thread visits row indexes o,
        /// o+ThreadNum, and so on.
        /// </summary>
        private DataTable MyTradeList_temp;
        /// <summary>
        /// Shared result table of order lines, merged together with MyTradeList under the same
        /// lock.
        /// </summary>
        private DataTable MyTradeInfo;
        /// <summary>
        /// Written through the out parameter of every RetryApi call; any non-empty value makes
        /// callers return early and is reported as errmsg.
        /// </summary>
        private string isInvalidKey = string.Empty;
        #endregion

        /// <summary>
        /// Maps each asynchronous task id to the semicolon-joined order numbers it was submitted
        /// with, so orders of a task that never finishes can be logged by writetid.
        /// </summary>
        private Dictionary<string, string> topAsynDic = new Dictionary<string, string>();
        /// <summary>
        /// Selects batched asynchronous download; GetTradeInfo sets it back to false when a batch
        /// submit fails and after every single-order fetch.
        /// </summary>
        private bool topAsyn = false;
        /// <summary>
        /// Batch size for asynchronous submits: a batch is sent once this many order numbers have
        /// been collected, or at the thread's last row.
        /// </summary>
        private int topAsyncount = 100;
        /// <summary>
        /// Log folder for request and response dumps, set by TradeInit under filepath.
        /// </summary>
        private string fileName2;
        private void Dic()
        {

            // Source specs that line up by position with keys below, so each entry at index i
            // belongs to keys[i]; both arrays hold 42 entries and must keep equal lengths when a
            // column is added.
            string[] Values = {"buyer_nick","tid","buyer_alipay_no","adjust_fee","available_confirm_fee","post_fee","point_fee",
            "payment","buyer_obtain_point_fee","cod_fee","payment","real_point_fee","cod_status","status","type","buyer_message",
            "receiver_name","alipay_no","end_time","commission_fee","consign_time","receiver_state","receiver_city","receiver_district",
            "receiver_address","receiver_zip","shipping_type","receiver_phone","receiver_mobile","created","pay_time","title","modified",
            "logisticNum","LogisticCompany","seller_memo","num","invoice_name","receiver_state, ,receiver_city, ,receiver_district, ," +
            "receiver_address,,(,receiver_zip,)","trade_from","buyer_cod_fee","数值:real_point_fee,/,100"};

            string[] keys = {"买家会员名","订单编号","买家支付宝账号","优惠金额","买家应付货款","买家应付邮费","买家支付积分","总金额","返点积分","货到付款费用",
            "买家实际支付金额","买家实际支付积分","货到付款状态","订单状态","订单类型","买家留言","收货人姓名","支付宝交易号","完成时间",
            "支付佣金","发货时间","收货人省份","收货人城市","收货人地区","收货人详细地址","收货人邮编","运送方式","联系电话","联系手机",
            "订单创建时间","订单付款时间","店铺名称","修改时间","物流单号","物流公司","订单备注","宝贝总数量","发票抬头","收货地址",
            "订单来源","买家货到付款服务费","平台承担优惠"};


            // Order-line specs paired by position with Itemkeys (20 entries each); oid and the
            // outer SKU spec each appear twice because two target columns take the same source.
            string[] ItemValues = {"oid","status","refund_status","num","title","price","discount_fee","数值:discount_fee,-,adjust_fee","total_fee",
            "数值:total_fee,/,num ","sku_properties_name","item_meal_name","oid","outer_sku_id, ,sku_outer_id","outer_sku_id, ,sku_outer_id",
            "cid","num_iid","sku_id","outer_iid","is_oversold"};
            string[] Itemkeys = {"itemID","订单状态","退款状态","购买数量","标题","单价","优惠金额","系统优惠金额","商品支付","价格","商品属性","套餐信息",
            "子订单编号","外部系统编号","商家编码","商品类目","商品编号","SKU编号","主编码","是否超卖"};

            // Service-product lines use a smaller map (7 entries each), applied only when service
            // products are imported.
            string[] ItemServiceValues = {"num","title","price","total_fee","数值:total_fee,/,num ","oid","service_id"};
            string[] ItemServicekeys = {"购买数量","标题","单价","商品支付","价格","子订单编号","服务ID"};

            TradeDic = MakeDic(keys, Values);
            ItemDic = MakeDic(Itemkeys, ItemValues);
            ItemServiceDic = MakeDic(ItemServicekeys, ItemServiceValues);
        }

        /// <summary>
        /// Downloads details for tradeList directly, with no copy, so rows are read from the
        /// caller's own table. The result tables are always returned, even after an invalid-key
        /// error, which is reported only through result.errmsg.
        /// </summary>
        public DataSet GetTradeByTid(DataRow dr, DataTable tradeList, out Trade_Result result, string runbatch)
        {
            // TradeInit must run first, because it sets the credentials and log paths that the
            // worker threads read.
            this.TradeInit(dr, runbatch);
            result = new Trade_Result();
            DataSet ds = new DataSet();

            this.MyTradeList = DortaRo.Common.DataSchemas.SetTradeDt();
            this.MyTradeList_temp = tradeList;
            this.MyTradeInfo = DortaRo.Common.DataSchemas.SetTradeItemDt();
            this.GetTradesInfo();
            if (!string.IsNullOrEmpty(isInvalidKey))
                result.errmsg = isInvalidKey;
            ds.Tables.Add(MyTradeList);
            ds.Tables.Add(MyTradeInfo);
            return ds;
        }

        /// <summary>
        /// Configures the base class for this shop row and run batch, resets the pending
        /// asynchronous tasks, and loads credentials. Optional switch columns override the defaults
        /// only when present, so a row without them keeps the values from the previous call on this
        /// instance.
        /// </summary>
        public Dictionary<string, string> TradeInit(DataRow dr, string runbatch)
        {
            base.Set(dr, "订单下载_Detailed", runbatch);
            // Clearing here keeps tasks from an earlier run from being polled again by
            // GetTopatsResult.
            this.topAsynDic.Clear();
            this.fileName2 = filepath + "订单明细_Detailed";
            this.filename_detail = filepath_base + "订单明细_Detailed";
            this.filename_list = filepath_base + "订单明细_Detailed";
            Dictionary<string, string> dic = Init.InitSystemList(dr);
            dic.TryGetValue("secrets", out secrets);
            dic.TryGetValue("app_key", out app_key);
            dic.TryGetValue("seller_nick", out seller_nick);
            dic.TryGetValue("session", out session);
            dic.TryGetValue("url_jump", out url_jump);
            if (dr.Table.Columns.Contains("是否导入服务类产品"))
            {
                // Trimmed so that " 1" still enables service-product import in splitTrade, which
                // compares against "1".
                canServiceTypeProduct = dr["是否导入服务类产品"].ToString().Trim();
            }
            if (dr.Table.Columns.Contains("启用明细对比"))
            {
                if (dr["启用明细对比"].ToString() == "1")
                    this.canVisitTradeItem = 1;
                else
                    this.canVisitTradeItem = 0;
            }
            if (dr.Table.Columns.Contains("启用物流宝发货"))
            {
                if (dr["启用物流宝发货"].ToString() == "1")
                    this.canVisitWlbIS = 1;
                else
                    this.canVisitWlbIS = 0;
            }
            return dic;
        }

        /// <summary>
        /// Runs the authorization check for a shop row. Outside the Table_AX table, GetIsRunCheck
        /// with flag "0" reads the run record. The check is wanted when no record exists, when 启用建权
        /// is "True", or when the sync mode does not contain 增量.
        /// </summary>
        public void DetailedTradeInit(DataRow dr, string runbatch, out string arg_out)
        {
            string data = "";
            Dictionary<string, string> dic = TradeInit(dr, runbatch);
            if (dr.Table.TableName != "Table_AX")
            {
                object[] InitValue = dr.ItemArray;
                string isrun = "";
                DataTable dt1 = ExcuteSql.GetIsRunCheck(InitValue[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "0");
                // Example: an incremental shop (同步方式 containing 增量) with an existing record whose
                // 启用建权 is not "True" skips the check entirely.
                if (dt1.Rows.Count == 0 || dt1.Rows[0]["启用建权"].ToString() == "True" || !dr["同步方式"].ToString().Contains("增量"))
                {
                    isrun = "True";
                }
                if (isrun == "True")
                {
                    // CheckRight is called only when a record exists. With no record, data stays
                    // empty, so the record is written with flag "1" without a check.
                    if (dt1.Rows.Count != 0)
                    {
                        DortaRo.Common.Log.WriteLogs("", "", "", "店铺编号: " + dr["店铺编号"].ToString() + "同步方式: " + dr["同步方式"].ToString() + "类名: ElraTec.DetailedTrade ", filename + "\\建权请求记录", false);
                        Check.CheckRight(app_key, secrets, session, seller_nick, url_jump, out data);
                    }
                    // An empty data means CheckRight returned no message, or was not called; only
                    // then is the run record written with flag "1".
                    if (data == "")
                    {
                        ExcuteSql.GetIsRunCheck(InitValue[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "1");
                    }
                }
            }
            else
            {
                Check.CheckRight(app_key, secrets, session, seller_nick, url_jump, out arg_out);
            }
            arg_out = data;
            return;
        }

        /// <summary>
        /// Main entry for a detail download. It returns a DataSet holding the order table and then
        /// the order-line table, or null with arg_out.errmsg set on an invalid key or any
        /// exception.
        /// </summary>
        public DataSet GetDetailedTrade(DataRow dr, DataSet ds, out DortaRo.Interface.DetailedTrade_Result arg_out, string runbatch, string status)
        {
            arg_out = new DortaRo.Interface.DetailedTrade_Result();
            try
            {
                DataSet done = new DataSet();
                MyTradeList = DortaRo.Common.DataSchemas.SetTradeDt();
                MyTradeList_temp = DortaRo.Common.DataSchemas.SetTradeDt();
                MyTradeInfo = DortaRo.Common.DataSchemas.SetTradeItemDt();
                StringBuilder sb = new StringBuilder("");
                // Dic must run before any parsing, because splitTrade reads TradeDic, ItemDic and
                // ItemServiceDic.
                this.Dic();
                Dictionary<string, string> dic = TradeInit(dr, runbatch);
                arg_out.filepath = this.filepath;
                FileIO.CreateFilePath(filepath);

                // Copying keeps the caller's table untouched while the worker threads read from
                // it.
                MyTradeList_temp = ds.Tables[0].Copy();
                // An empty sync mode is reported as 普通; the count is the number of input rows,
                // including rows with empty order numbers that are later skipped.
                arg_out.runmsg = string.Format("同步方式:{0},开始下载{1}条订单", string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString(), MyTradeList_temp.Rows.Count);
                GetTradesInfo();
                if (!String.IsNullOrEmpty(isInvalidKey))
                {
                    arg_out.errmsg = isInvalidKey;
                    return null;
                }
                // Asynchronous tasks are only submitted during GetTradesInfo; their results are
                // collected here afterwards on this thread.
                if (topAsyn)
                {
                    GetTopatsResult();
                    if (!String.IsNullOrEmpty(isInvalidKey))
                    {
                        arg_out.errmsg = isInvalidKey;
                        return null;
                    }


                }
                done.Tables.Add(MyTradeList);
                done.Tables.Add(MyTradeInfo);
                return done;
            }
            catch (Exception e)
            {
                DortaRo.Common.Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\rundebug.log", false);
                arg_out.errmsg = e.ToString();
                // On failure the output paths and run message are cleared, and the row's 同步方式 cell
                // is reset to 正常 through UpdateRowSource.
                path = null;
                arg_out.runmsg = null;
                arg_out.filepath_base = null;
                DortaRo.EdbDataCheck.UpdateRowSource(dr, "正常", "同步方式");
                return null;
            }
        }



        /// <summary>
        /// Starts ThreadNum background threads, each given its start index, and waits for all of
        /// them. Background threads do not keep the process alive, and exceptions are only logged,
        /// so the caller sees whatever rows were merged before a failure.
        /// </summary>
        private void GetTradesInfo()
        {
            try
            {
                // Batching in GetTradeInfo assumes one thread walks every row, so asynchronous
                // mode forces a single thread.
                if (topAsyn)
                    ThreadNum = 1;
                ParameterizedThreadStart[] ts = new ParameterizedThreadStart[ThreadNum];
                Thread[] t = new Thread[ThreadNum];
                for (int i = 0; i < ThreadNum; i++)
                {
                    ts[i] = new ParameterizedThreadStart(GetTradeInfo);
                    t[i] = new Thread(ts[i]);
                    t[i].IsBackground = true;
                    t[i].Start(i);
                }
                for (int i = 0; i < ThreadNum; i++)
                {
                    if (t[i].IsAlive)
                    {
                        // Join returns at once for a thread that has already finished; the IsAlive
                        // test only skips that call.
                        t[i].Join();
                    }
                }
            }
            catch (Exception e)
            {
                DortaRo.Common.Log.WriteLogs("", "", "", e.ToString(), filepath_base + "\\运行错误", false);
            }
        }

        #region 订单详情调用
        /// <summary>
        /// 订单详情调用
        /// </summary>
        public void GetTradeInfo(object o)
        {
            try
            {
                string tid = string.Empty;
                string method = "taobao.trade.fullinfo.get";
                if (topAsyn)
                    method = "taobao.topats.trades.fullinfo.get";
                DataTable trade_temp = MyTradeList.Clone();
                DataTable tradeinfo_temp = MyTradeInfo.Clone();
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("app_key", app_key);
                dic.Add("session", session);
                dic.Add("fields", "buyer_nick, title, type, created, sid, tid, seller_rate, buyer_rate,trade_from,alipay_no,end_time,commission_fee,consign_time ,status , payment, discount_fee, adjust_fee, post_fee, total_fee, pay_time, end_time, modified, consign_time, buyer_obtain_point_fee, point_fee, real_point_fee, received_payment,cod_fee ,commission_fee, buyer_memo, seller_memo, alipay_no, buyer_message, pic_url, iid, num, price, buyer_alipay_no, receiver_name, receiver_state, receiver_city, receiver_district, receiver_address, receiver_zip, receiver_mobile, receiver_phone, buyer_email, seller_alipay_no, seller_mobile, seller_phone, seller_name, seller_email, available_confirm_fee, has_post_fee,cod_fee, cod_status, shipping_type, trade_memo,orders.title, orders.pic_path, orders.price, orders.num, orders.iid, orders.outer_iid,orders.cid,orders.outer_sku_id ,orders.sku_outer_id ,orders.item_outer_id , orders.refund_status, orders.status, orders.oid, orders.total_fee, orders.payment, orders.discount_fee, orders.adjust_fee,orders.num_iid ,orders.sku_properties_name, orders.is_oversold,orders.item_meal_name, item_memo,invoice_name,is_brand_sale,is_force_wlb,is_lgtype,step_trade_status,mark_desc,seller_cod_fee,buyer_cod_fee");
                dic.Add("method", method);
                if (!string.IsNullOrEmpty(url_jump)) dic.Add("url_jump", url_jump);
                StringBuilder sbb = new StringBuilder("");
                StringBuilder tids = new StringBuilder("");
                int count = 0;
                // j only advances inside the body by ThreadNum, on every path including the catch,
                // so the loop ends once j passes the last row.
                for (int j = int.Parse(o.ToString()); j < MyTradeList_temp.Rows.Count; )
                {
                    try
                    {
                        string data = null;
                        if (topAsyn)
                        {

                            // With one thread and o = 0, the right-hand test picks the last row.
                            // Example with 250 rows and batch size 100: rows 0–99 are sent at
                            // count 100, rows 100–199 next, and rows 200–249 at row 249.
                            if (count < topAsyncount + 1 || j == (MyTradeList_temp.Rows.Count - ThreadNum + int.Parse(o.ToString())))
                            {
                                tids = tids.Append(MyTradeList_temp.Rows[j]["订单编号"].ToString()).Append(";");
                                count++;
                            }
                            if (count == topAsyncount || j == MyTradeList_temp.Rows.Count - ThreadNum + int.Parse(o.ToString()))
                            {
                                dic.Remove("tids");
                                // Drops the trailing ';' so tids reads like "t1;t2;t3".
                                tids.Remove(tids.Length - 1, 1);
                                dic.Add("tids", tids.ToString());

                                sbb.Append(TaobaoJsonRestClient.RetryApi(dic, "", method, 5, secrets, fileName2, filename_list, null, out data, out this.isInvalidKey));
                                if (!String.IsNullOrEmpty(isInvalidKey)) return;
                                string error = string.Empty;
                                string taskid = DataHelper.GetNodeText(sbb.ToString(), "task_id");
                                // On a call-limit error, asynchronous mode is abandoned and this
                                // method re-runs from o in single-order mode. Tids, sign and
                                // method are removed first so the per-order requests start from
                                // the base parameters.
                                if (sbb.ToString().Contains("<error_response>") && sbb.ToString().Contains("<msg>App Call Limited</msg>"))
                                {
                                    topAsyn = false;
                                    dic.Remove("tids");
                                    dic.Remove("sign");
                                    dic.Remove("method");
                                    GetTradeInfo(o);
                                    if (!String.IsNullOrEmpty(isInvalidKey)) return;
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(taskid))
                                    {
                                        error = DataHelper.GetNodeText(sbb.ToString(), "sub_msg");
                                        if (error == null)
                                        {
                                            error = string.Empty;
                                        }
                                        // A sub_msg that carries an existing task id, such as "...
                                        // TaskId=123", is split on errsplit, and the text after
                                        // the marker, "123", becomes the task to poll.
                                        if (error.Contains("TaskId="))
                                        {
                                            taskid = error.Split(errsplit, StringSplitOptions.RemoveEmptyEntries)[1];
                                        }
                                        else
                                        {
                                            topAsyn = false;
                                            dic.Remove("tids");
                                            dic.Remove("sign");
                                            dic.Remove("method");
                                            GetTradeInfo(o);
                                            if (!String.IsNullOrEmpty(isInvalidKey)) return;
                                        }
                                    }
                                    lock (Lock)
                                    {
                                        // A null task id is stored as an empty key; ContainsKey
                                        // keeps a task id from being added twice.
                                        if (taskid == null) taskid = string.Empty;
                                        if (!topAsynDic.ContainsKey(taskid))
                                            topAsynDic.Add(taskid, tids.ToString());
                                    }
                                    // Reset the buffers and counter so the next batch starts
                                    // empty.
                                    tids.Remove(0, tids.Length);
                                    sbb.Remove(0, sbb.Length);
                                    count = 0;
                                }
                            }
                            // Every path advances j by ThreadNum, so thread o visits o,
                            // o+ThreadNum, and so on.
                            j = j + ThreadNum;
                        }
                        else
                        {
                            tid = MyTradeList_temp.Rows[j]["订单编号"].ToString();
                            // Rows without an order number are skipped, but j still advances so
                            // the stride stays aligned.
                            if (string.IsNullOrEmpty(tid))
                            {
                                j = j + ThreadNum;
                                continue;
                            }

                            // CanContinue is shared; once any thread sees CanContinueMsg in a
                            // response, every thread stops at its next order.
                            if (!CanContinue)
                            {
                                return;
                            }


                            method = "taobao.trade.fullinfo.get";
                            dic["method"] = "taobao.trade.fullinfo.get";
                            // A tids entry left over from asynchronous mode is removed so it is
                            // not sent with the single-order request.
                            if (dic.ContainsKey("tids"))
                            {
                                dic.Remove("tids");
                            }
                            // IsCompare is true, so each order is fetched at least twice and only
                            // a response that repeats is accepted.
                            data = GetSingleTrade(method, dic, tid, secrets, fileName2, filename_detail, true);
                            if (!String.IsNullOrEmpty(isInvalidKey)) return;
                            topAsyn = false;
                            if (data == null)
                            {
                                data = string.Empty;
                            }
                            if (data.Contains(CanContinueMsg))
                            {
                                CanContinue = false;
                                return;
                            }
                            // Anything shorter than 11 characters, or without the full-info
                            // response node, is skipped silently; this includes the empty string
                            // GetSingleTrade returns when the two copies never agree.
                            if (data.Length > 10 && data.Contains("trade_fullinfo_get_response"))
                            {
                                this.splitTrade(trade_temp, data, tid, "订单编号", tradeinfo_temp);
                            }
                            sbb.Remove(0, sbb.Length);
                            j = j + ThreadNum;
                        }
                    }
                    catch (Exception ex)
                    {
                        DortaRo.Common.Log.WriteLogs("", "", "", "错误信息:" + ex.ToString() + "订单编号:" + tid + " 返回数据：" + sbb.ToString(), fileName2 + "\\单条获取数据错误", false);
                        // Scratch rows from the failed order are discarded so they are not merged
                        // with the next order.
                        trade_temp.Clear();
                        tradeinfo_temp.Clear();
                        j = j + ThreadNum;
                    }

                }
            }
            catch (Exception e)
            {
                DortaRo.Common.Log.WriteLogs("", "", "", "ElraTec.GetTradeInfo:" + e.ToString() + "\r\nMessage" + e.Message + "\r\nInnerException" + (e.InnerException == null ? string.Empty : e.InnerException.ToString()) + "\r\nSource" + e.Source + "\r\nStackTrace" + e.StackTrace + "\r\nTargetSite" + e.TargetSite + "\r\n" + app_key, Application.StartupPath + "\\rundebug.log", false);
            }
        }
        #endregion


        #region 请求单条订单
        /// <summary>
        /// 请求单笔订单
        /// </summary>
        /// <param name="method">访问API名称</param>
        /// <param name="req_parms">请求参数</param>
        /// <param name="tid">订单编号</param>
        /// <param name="secrets">店铺的APPsecrets</param>
        /// <param name="fileName2">请求日志路径</param>
        /// <param name="filename_detail">返回日志路径</param>
        /// <param name="IsCompare">是否需要比较重试</param>
        /// <returns>返回请求的数据</returns>
        public string GetSingleTrade(string method, Dictionary<string, string> req_parms, string tid, string secrets, string fileName2, string filename_detail, bool IsCompare)
        {

            Dictionary<string, string> parms = req_parms;
            req_parms.Remove("tid");
            parms.Add("tid", tid);
            string grabdata = null;
            if (!IsCompare)
            {

                string strResult2 = TaobaoJsonRestClient.RetryApi(parms, "", method, retryMax, secrets, fileName2, filename_detail, "tid", out grabdata, out this.isInvalidKey);
                if (!String.IsNullOrEmpty(isInvalidKey)) return "";
                EdbDataCheck.downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, step2, grabdata, strResult2);
                req_parms.Remove("tid");
                return strResult2;
            }
            else
            {
                // Compare mode: two fetches are compared with EdbDataCheck.stringCompare, which is
                // given "<!--" as its third argument; a matching pair returns the first copy.
                StringBuilder sbb = new StringBuilder("");
                StringBuilder sbb2 = new StringBuilder("");
                sbb.Append(TaobaoJsonRestClient.RetryApi(parms, "", method, retryMax, secrets, fileName2, filename_detail, "tid", out grabdata, out this.isInvalidKey));
                if (!String.IsNullOrEmpty(isInvalidKey)) return "";
                sbb2.Append(TaobaoJsonRestClient.RetryApi(parms, "", method, retryMax, secrets, fileName2, filename_detail, "tid", out grabdata, out this.isInvalidKey));
                if (!String.IsNullOrEmpty(isInvalidKey)) return "";
                // Each miss fetches a fresh pair and logs both to 重试数据. With retryMax 3 that is up
                // to three comparisons and eight fetches; the pair from the last miss is not
                // compared.
                for (int i = 0; i < retryMax; i++)
                {
                    if (EdbDataCheck.stringCompare(sbb.ToString(), sbb2.ToString(), "<!--"))
                    {
                        parms.Remove("tid");
                        EdbDataCheck.downInfoHandler.PostMsg(downLoaderInfo, string.Format("{0} 比较次数{1}", tid, i), Operation, step2, grabdata, sbb.ToString());
                        return sbb.ToString();
                    }
                    else
                    {
                        sbb.Remove(0, sbb.Length);
                        sbb2.Remove(0, sbb2.Length);
                        sbb.Append(TaobaoJsonRestClient.RetryApi(parms, "", method, retryMax, secrets, fileName2, filename_detail, "tid", out grabdata, out this.isInvalidKey));
                        if (!String.IsNullOrEmpty(isInvalidKey)) return "";
                        sbb2.Append(TaobaoJsonRestClient.RetryApi(parms, "", method, retryMax, secrets, fileName2, filename_detail, "tid", out grabdata, out this.isInvalidKey));
                        if (!String.IsNullOrEmpty(isInvalidKey)) return "";
                        Log.WriteLogs(tid, sbb.ToString(), "::", sbb2.ToString(), filepath + "\\重试数据", false);
                    }
                }
                EdbDataCheck.downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, step2, grabdata, sbb.ToString());
                parms.Remove("tid");
                // No stable response was seen, so an empty string is returned; GetTradeInfo then
                // skips the order.
                return "";

            }
        }

        #endregion

        #region 获取topascyn结果
        /// <summary>
        /// 获取topascyn结果
        /// </summary>
        public void GetTopatsResult()
        {

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("app_key", app_key);
            dic.Add("session", session);
            dic.Add("method", "taobao.topats.result.get");
            if (!string.IsNullOrEmpty(url_jump)) dic.Add("url_jump", url_jump);
            string data = null;
            StringBuilder sbb = new StringBuilder("");
            foreach (KeyValuePair<string, string> item in topAsynDic)
            {
                int index = 0;
                // The task_id from the previous task is removed before the next one is added,
                // because Dictionary.Add throws on an existing key.
                dic.Remove("task_id");
                dic.Add("task_id", item.Key);
                string status = "";
                while (status.ToLower() != "done" && index < 30)
                {
                    sbb.Remove(0, sbb.Length);
                    sbb.Append(TaobaoJsonRestClient.RetryApi(dic, "", "taobao.topats.result.get", retryMax, secrets, fileName2, filename_list, null, out data, out this.isInvalidKey));
                    if (!String.IsNullOrEmpty(isInvalidKey)) return;
                    status = DataHelper.GetNodeText(sbb.ToString(), "status");
                    Thread.Sleep(2000);
                    index++;
                }
                if (index > 29)
                {
                    DortaRo.Common.Log.WriteLogs("", "", "", "ElraTec.GetTradeInfo:获取异步任务，1分钟未取得结果", Application.StartupPath + "\\runtaobaoasyn.log", false);
                    this.writetid(item.Value);
                }
                else
                {
                    this.SplitTradeInfo(sbb.ToString());
                    if (!String.IsNullOrEmpty(isInvalidKey)) return;
                }
            }
        }

        /// <summary>
        /// 异步之后无法读取订单结果写入文件
        /// </summary>
        /// <param name="sb">订单列表</param>
        private void writetid(string sb)
        {
            string[] s = sb.Split(';');
            foreach (string item in s)
            {
                DortaRo.Common.Log.WriteLogs("", "", "", item, filepath_base + "订单明细_Detailed", true);
            }
        }

        /// <summary>
        /// 处理异步结果
        /// </summary>
        /// <param name="sb"></param>
        private void SplitTradeInfo(string sb)
        {
            XmlNodeList nodelist = GetNodeList(sb, "subtask");
            DataTable trade_temp = MyTradeList.Clone();
            DataTable tradeinfo_temp = MyTradeInfo.Clone();

            foreach (XmlNode no in nodelist)
            {
                string success = GetnodeValue(no.OuterXml, "is_success");
                string sub_task_request = GetnodeValue(no.OuterXml, "sub_task_request");
                string tid = GetnodeValue(sub_task_request, "tid");
                if (success.ToLower() == "false")
                {
                    Log.WriteLogs("", "", "", tid, filepath_base + "订单明细_Detailed", true);
                    continue;
                }
                string result = GetnodeValue(no.OuterXml, "sub_task_result");
                splitTrade(trade_temp, result, tid, "订单编号", tradeinfo_temp);
            }
        }


        /// <summary>
        /// Delimiter used to cut the task id out of an error sub_msg in GetTradeInfo.
        /// </summary>
        private string[] errsplit = new string[] { "TaskId=" };
        #endregion

        #region 解析订单
        /// <summary>
        /// 解析单条订单并合并到结果表
        /// </summary>
        /// <param name="trade_temp">订单临时表</param>
        /// <param name="value">返回数据</param>
        /// <param name="tid">订单编号</param>
        /// <param name="keyCol">主键列</param>
        /// <param name="tradeinfo_temp">订单明细临时表</param>
        private void splitTrade(DataTable trade_temp, string value, string tid, string keyCol, DataTable tradeinfo_temp)
        {
            StringBuilder sb = new StringBuilder("");
            try
            {
                DataRow dr = trade_temp.NewRow();
                sb.Append(value);
                string wlbData;
                // Brand-sale orders need both is_force_wlb and is_brand_sale to read "true"; for
                // them the logistics-warehouse lookup is skipped.
                if (DataHelper.GetNodeText(sb.ToString(), "is_force_wlb") == DataHelper.GetNodeText(sb.ToString(), "is_brand_sale") && DataHelper.GetNodeText(sb.ToString(), "is_force_wlb") == "true")
                {
                    dr["特殊订单"] = "品牌特卖";
                }
                else if (canVisitWlbIS == 1 && isUseWlb && canVisitWlb >= 0)
                {
                    // Costs one extra API call per order; a response containing a wlb_order
                    // element marks the order as shipped from the warehouse.
                    wlbData = GetWlbTrade(tid);
                    if (!String.IsNullOrEmpty(isInvalidKey)) return;
                    if (wlbData.Contains("<wlb_order>"))
                    {
                        dr["特殊订单"] = "物流宝发货";
                    }
                }
                ParseXml(dr, tradeinfo_temp, sb.ToString(), "trade", "order", TradeDic, ItemDic, tid, keyCol);
                if (!string.IsNullOrEmpty(dr["特殊订单"].ToString()))
                {
                    // Example: a brand-sale order with remark "加急" becomes "$$$品牌特卖:加急", so the
                    // special-order tag travels in the remark column.
                    dr["订单备注"] = "$$$" + dr["特殊订单"] + ":" + dr["订单备注"];
                }
                float serviceFee = 0f;
                if (canServiceTypeProduct == "1")
                {
                    if (sb.ToString().Contains("<service_orders"))
                    {
                        // Rows added after this index belong to service orders and are flagged
                        // 是否服务 = 是.
                        int start = tradeinfo_temp.Rows.Count;
                        ParseXml(dr, tradeinfo_temp, sb.ToString(), "trade", "service_order", TradeDic, ItemServiceDic, tid, keyCol);
                        for (int n = start; n < tradeinfo_temp.Rows.Count; n++)
                        {
                            tradeinfo_temp.Rows[n]["是否服务"] = "是";
                        }
                    }
                }
                else
                {
                    // When service products are not imported, their cost is removed from the
                    // amount paid. Example: one service line with payment 10.00 and num 2 gives
                    // 20, so 120.50 becomes "100.50". A missing num counts as 1, and a missing
                    // payment counts as 0.
                    XmlNodeList serviceList = GetNodeList(sb.ToString(), "service_order");
                    foreach (XmlNode node in serviceList)
                    {
                        int num = 1;
                        float payment = 0f;
                        if (node.SelectSingleNode("payment") != null)
                        {
                            payment = float.Parse(node.SelectSingleNode("payment").InnerText);
                        }
                        if (node.SelectSingleNode("num") != null)
                        {
                            num = int.Parse(node.SelectSingleNode("num").InnerText);
                        }
                        serviceFee += payment * num;
                    }
                    dr["买家实际支付金额"] = (float.Parse(dr["买家实际支付金额"].ToString()) - serviceFee).ToString("0.00");
                }
                // A non-empty mark_desc prefixes the remark with "$$$异常订单：" and the description,
                // handed to UpdateRowSource for the 订单备注 column.
                if (sb.ToString().Contains("<mark_desc>"))
                {
                    string markDesc = DataHelper.GetNodeText(sb.ToString(), "mark_desc");
                    if (!string.IsNullOrEmpty(markDesc))
                    {
                        UpdateRowSource(dr, "$$$异常订单：" + markDesc + "," + dr["订单备注"].ToString(), "订单备注");
                    }
                }
                string couponFee = "0.00";
                if (sb.ToString().Contains("<promotion_detail>"))
                {
                    XmlNodeList promotionList = GetNodeList(sb.ToString(), "promotion_detail");
                    // Only promotions named 店铺优惠券 count; if several appear, the last one's
                    // discount_fee wins, and with none the amount stays "0.00".
                    foreach (XmlNode node in promotionList)
                    {
                        string promotionName = "";
                        if (node.SelectSingleNode("promotion_name") != null)
                        {
                            promotionName = node.SelectSingleNode("promotion_name").InnerText;
                        }
                        if (promotionName == "店铺优惠券")
                        {
                            if (node.SelectSingleNode("discount_fee") != null)
                            {
                                couponFee = node.SelectSingleNode("discount_fee").InnerText;
                            }
                        }
                    }
                }
                dr["优惠券金额"] = couponFee;
                sb.Remove(0, sb.Length);
                // The buyer message is capped at 500 characters.
                if (!string.IsNullOrEmpty(dr["买家留言"].ToString()) && dr["买家留言"].ToString().Length > 500)
                {
                    dr["买家留言"] = dr["买家留言"].ToString().Substring(0, 500);
                }
                trade_temp.Rows.Add(dr);
            }
            catch (Exception ex)
            {
                DortaRo.Common.Log.WriteLogs("", "", "", "错误信息:" + ex.ToString() + "订单编号:" + tid + " 返回数据：" + sb.ToString(), filename + "\\单条获取数据错误", false);
            }
            try
            {
                // The merge is the only point where threads touch the shared tables, so it stays
                // under Lock.
                lock (Lock)
                {
                    base.DataTableMergre(MyTradeList, trade_temp, MyTradeInfo, tradeinfo_temp, keyCol);
                }
            }
            catch (Exception ex)
            {
                DortaRo.Common.Log.WriteLogs("", "", "", "下载解析" + keyCol + "明细," + ex.ToString(), filepath_base + "\\运行错误", false);
            }
            finally
            {
                // Scratch tables are reused for the thread's next order, so they are emptied even
                // when the merge fails.
                trade_temp.Clear();
                tradeinfo_temp.Clear();
            }
        }
        #endregion

        #region 获取失败订单
        /// <summary>
        /// 获取失败订单
        /// </summary>
        public DataTable GetFailRequest(string filename, out int DelTradeCount)
        {
            // Reads a failure log back as a table; DelTradeCount is whatever Log.ReadLog reports.
            return Log.ReadLog(filename, out DelTradeCount);
        }

        /// <summary>
        /// 执行获取失败订单
        /// </summary>
        /// <param name="dt">要处理的datatable</param>
        /// <param name="dt2">要数据源</param>
        /// <param name="type">操作类型</param>
        private void ExcuteFailRequest(DataTable dt, DataTable dt2, string type)
        {
            if (type == "订单下载")
            {
                string grabData = null;
                foreach (DataRow dr in dt.Rows)
                {
                    grabData = null;
                    Dictionary<string, string> dickight = GetDicFromStr(dr["请求"].ToString(), "UTF-8");


                    string errmsg =
                        TaobaoJsonRestClient.RetryApi(dickight, "", "",
                        retryMax, secrets, filename, filename_list, null, out grabData, out this.isInvalidKey);
                    if (!String.IsNullOrEmpty(isInvalidKey)) return;
                    downInfoHandler.PostMsg(downLoaderInfo, "失败页码重试", Operation, step2, grabData, errmsg);
                    AddList(dt2, errmsg, "trade", nodeDic);


                }
            }
            else if (type == "订单明细")
            {
                AddList(dt, "请求", dt2, "订单编号");
            }
        }
        #endregion

        #region 物流宝发货
        /// <summary>
        /// Fetches the logistics-warehouse order for one order number, with trade_type TAOBAO, and
        /// returns the raw response. isInvalidKey is set by the call and checked by splitTrade.
        /// </summary>
        public string GetWlbTrade(string tid)
        {
            string method = "taobao.wlb.tradeorder.get";

            Dictionary<string, string> req_parms = new Dictionary<string, string>();
            req_parms.Add("app_key", app_key);
            req_parms.Add("session", session);
            req_parms.Add("method", method);
            req_parms.Add("trade_type", "TAOBAO");
            req_parms.Add("trade_id", tid);
            if (!string.IsNullOrEmpty(url_jump)) req_parms.Add("url_jump", url_jump);

            string grabData = null;

            string strResult2 =
                TaobaoJsonRestClient.RetryApi(req_parms, "", method,
                retryMax, secrets, fileName2 + "\\物流宝订单获取", filename_detail, "tid", out grabData, out this.isInvalidKey);
            return strResult2;
        }
        #endregion
    }
}
