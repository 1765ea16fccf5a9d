/*
 * Downloads seller orders from the platform's trade API into DataTables. TradeInit loads
 * credentials and paths from the task row and must run before any request, because every call
 * reads the key fields it fills. GetTrade probes the total order count and fetches list pages,
 * last to first, into MyTradeList_temp. GetTradesInfo then starts ThreadNum workers; each fetches
 * details for every ThreadNum-th list row, parses them into private tables and merges them into
 * MyTradeList and MyTradeInfo under Lock. Before each merge, GetItemSku and AddressHanle enrich
 * the parsed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DortaRo;
using DortaRo.Common;
using System.Data;
using Newtonsoft.Json;

namespace TorroTor
{
    public class Trade : ZendazoDataParse, ITrade
    {
        /// <summary>
        /// Last page to fetch. GetTrade reads it from the row's end-page column, turns 0 into
        /// 999999, and then caps it at the real page count.
        /// </summary>
        int page_Max_do = 999999;//记录订单下载页数
        int page_now = 1;//当前下载页码
        /// <summary>
        /// Rows per list page, and also the divisor in every page-count calculation.
        /// </summary>
        const int page_size = 20;//单次下载的条数
        const string step1 = "订单列表下载中";//提示信息
        const string step2 = "订单详情下载中";
        int page_Max = 999999;//总页码
        string appKey = null;//应用Key
        string secretKey = null;//密钥
        string refreshToken = null;//授权码
        string userId = null;//用户名
        string fileName2;//订单详情处理文件
        /// <summary>
        /// Merged order headers, written only by workers while holding Lock.
        /// </summary>
        DataTable MyTradeList;
        /// <summary>
        /// Order rows parsed from the list API; workers read it by row index to choose which orders
        /// to fetch in detail.
        /// </summary>
        DataTable MyTradeList_temp;
        DataTable MyTradeInfo;
        /// <summary>
        /// Column-to-JSON-field maps for order headers, logistics and items. Dic builds them and
        /// ParseJson reads them.
        /// </summary>
        Dictionary<string, string> TradeDic;
        Dictionary<string, string> TradeDeliveryDic;
        Dictionary<string, string> ItemDic;
        /// <summary>
        /// Column-to-field map for list parsing. GetTrade or GetTradeClient fills it once, while it
        /// is empty; workers also use it to copy list values into detail rows.
        /// </summary>
        readonly Dictionary<string, string> nodeDic = new Dictionary<string, string>();
        /// <summary>
        /// Monitor object that serializes merges into the shared result tables across worker
        /// threads.
        /// </summary>
        public string Lock = "LOCK";

        //初始化
        public Dictionary<string, string> TradeInit(DataRow dr, string runbatch)
        {
            // Base state is set first; the detail and list log paths below append fixed names to
            // filepath and filepath_base.
            base.Set(dr, "订单下载", runbatch);
            fileName2 = filepath + "订单明细";
            filename_detail = filepath_base + "订单明细";
            filename_list = filepath_base + "订单下载";
            Dictionary<string,string> req_parms =Init.InitTradeList(dr);
            // TryGetValue leaves a field null when its key is absent; GetTrade later rejects a
            // null appKey or secretKey.
            req_parms.TryGetValue("appKey",out appKey);
            req_parms.TryGetValue("secretKey", out secretKey);
            req_parms.TryGetValue("refreshToken", out refreshToken);
            req_parms.TryGetValue("userId", out userId);
            return req_parms;
        }

        //拆分分页
        public Dictionary<int, int> GetPageSplit(DataRow dr, out string errmsg, string status, out int split_Time, out int split_TimeB)
        {
            Dictionary<int, int> page_indexs = new Dictionary<int, int>();
            errmsg = null;
            Dictionary <string, string> req_parms = Init.InitTradeList(dr);
            // TradeInit runs with an empty batch so paths and credentials exist. The credentials
            // are then re-read from this separate parameter copy, which is the one that gets sent.
            TradeInit(dr, "");
            req_parms.TryGetValue("appKey", out appKey);
            req_parms.TryGetValue("secretKey", out secretKey);
            req_parms.TryGetValue("refreshToken", out refreshToken);
            req_parms.TryGetValue("userId", out userId);
          
            Check.CheckRight(appKey,secretKey,refreshToken,out errmsg);
            if (string.IsNullOrEmpty(errmsg))
            {
                if (!string.IsNullOrEmpty(status))
                    req_parms.Add("orderStatus", status);//买家已付款状态的订单
                DicOper.InsOrModDicKey(req_parms, "sellerMemberId", userId);
                DicOper.InsOrModDicKey(req_parms, "pageNO", page_now.ToString());
                // A small page is enough, because only the total count is taken from this probe.
                DicOper.InsOrModDicKey(req_parms, "pageSize", "3");
                string datetime = null;
                System.Text.StringBuilder data = new System.Text.StringBuilder();
                data.Append(RestClient.RetryApi(req_parms, "1/cn.alibaba.open/trade.order.orderList.get/" + appKey, appKey, secretKey, refreshToken, retryMax, filename, filename_list, null, out datetime));//平台订单列表获取
                int total_count = 0;
                // A response of 10 characters or fewer counts as empty and leaves total_count at
                // 0.
                if (data.Length > 10)
                {
                    total_count = DortaRo.ZendazoDataCheck.Gettotalcount(data.ToString(), "total");
                    // For example, 45 orders at 20 per page gives 45/20+1 = 3.
                    page_Max = total_count / page_size + 1;
                }
                string split_type = string.Empty;
                // Sync-type tasks ask for incremental splitting; any other operation passes an
                // empty split type.
                if (dr["操作类型"].ToString() == "同步订单") { split_type = "增量"; }
                page_indexs = DortaRo.ZendazoDataCheck.PageSplit(total_count, page_size, split_type, out split_Time, out split_TimeB);



            }
            else
            {
                // When the credential check fails, an empty page map is returned and both split
                // outputs are zero, as out parameters require.
                split_Time = split_TimeB = 0;
            }
            return page_indexs;
        }

        //本地错误文件的处理
        public DataTable GetFailRequest(string filename, out int DelCount)
        {
            return DortaRo.Common.Log.ReadLog(filename, out DelCount);
        }
        //本地错误文件重新请求并解析
        private void ExcuteFailRequest(DataTable dt, DataTable dt2, string type)
        {
        }

        //订单下载
        public DataSet GetTrade(DataRow dr, out DortaRo.Trade_Result result, string runbatch, string status,bool is_Guard)
        {
            // Returns null, with the reason in result.errmsg, on credential failure or any
            // exception. Otherwise it returns a DataSet holding the header table, then the item
            // table.
            result = new DortaRo.Trade_Result();
            try
            {
                result.runmsg=null;
                Dictionary<string, string> req_parms = TradeInit(dr, runbatch);
                result.filepath = filepath;
                result.filepath_base = filepath_base;

                DortaRo.Common.FileIO.CreateFilePath(filepath);
                Dic();

                int QSend_SDate=0;
                // Start and end pages come from the task row; an unparsable or zero value means
                // page 1 and no upper bound.
                int.TryParse(DortaRo.ZendazoDataCheck.getRowColValue(dr, "开始页码"), out QSend_SDate);  
                int.TryParse(DortaRo.ZendazoDataCheck.getRowColValue(dr, "结束页码"), out page_Max_do);
                if (page_Max_do == 0) { page_Max_do = 999999; }
                if (QSend_SDate == 0) { QSend_SDate = 1; }
                Check.CheckRight(appKey,secretKey,refreshToken,out result.errmsg);
                if (!string.IsNullOrEmpty(result.errmsg)){ return null; }
                result.errmsg = null;
                
                if(string.IsNullOrEmpty(secretKey) || string.IsNullOrEmpty(appKey))
                {
                    result.errmsg = "授权码填写错误";
                    return null;
                }
                DataSet ds = new DataSet();
                MyTradeList = DortaRo.Common.DataSchemas.SetTradeDt();
                MyTradeList_temp = DortaRo.Common.DataSchemas.SetTradeDt();
                MyTradeInfo = DortaRo.Common.DataSchemas.SetTradeItemDt();

                int deleteIndex = 0;
                //处理失败请求
                DataTable dt = GetFailRequest(filepath_base + "订单下载_use.txt", out deleteIndex);
                ExcuteFailRequest(dt, MyTradeList_temp, "订单下载");

                // Filled only while empty, so repeated runs on this instance reuse the same list
                // map.
                if (nodeDic.Count == 0)
                {
                    nodeDic.Add("订单编号", "id");
                    nodeDic.Add("订单状态", "status");
                    nodeDic.Add("收货地址", "toArea,,(,toPost,)");
                    nodeDic.Add("收货人姓名", "toFullName");
                    nodeDic.Add("联系电话", "toPhone");
                    nodeDic.Add("联系手机", "toMobile");
                    nodeDic.Add("收货人邮编", "toPost");
                }
                if (!string.IsNullOrEmpty(status))  DicOper.InsOrModDicKey(req_parms, "orderStatus", status);//买家已付款状态的订单

                //根据开始页和结束页循环处理
                System.Text.StringBuilder sb = new System.Text.StringBuilder("");
                DicOper.InsOrModDicKey(req_parms, "pageNO", page_now.ToString());
                DicOper.InsOrModDicKey(req_parms, "sellerMemberId", userId);
                // Page size 1 is used only to read the total; a total of 45 gives page_now_max =
                // 45/20+1 = 3.
                DicOper.InsOrModDicKey(req_parms, "pageSize", "1");
                string datetime = null;
                sb.Append(RestClient.RetryApi(req_parms, "1/cn.alibaba.open/trade.order.orderList.get/" + appKey, appKey, secretKey, refreshToken, retryMax, filename, filename_list, null, out datetime));//平台订单列表获取
                int page_now_max = 0;
                int totalCount = 0;
                if (sb.Length > 10)
                {
                    totalCount = ZendazoDataCheck.Gettotalcount(sb.ToString(), "total");
                    page_now_max = totalCount / page_size + 1;
                }
                sb.Remove(0, sb.Length);

                // Caps the end page at the real count: an end of 0 becomes 999999, then 3.
                if (page_now_max < page_Max_do) page_Max_do = page_now_max;
                DicOper.InsOrModDicKey(req_parms, "pageSize", page_size.ToString());
                // Pages run from the highest down to the start page; start 2 with end 3 requests
                // page 3, then page 2. The loopPage > 0 bound stops the loop at page 1 even if the
                // start is below 1.
                for (int loopPage = page_Max_do; loopPage > (QSend_SDate - 1) && loopPage > 0; loopPage--)//循环遍历每一页
                {
                    string datetime1 = null;
                    DicOper.InsOrModDicKey(req_parms, "pageNO", loopPage.ToString());

                    sb.Append(RestClient.RetryApi(req_parms, "1/cn.alibaba.open/trade.order.orderList.get/" + appKey, appKey, secretKey, refreshToken, retryMax, filename, filename_list, null, out datetime1));//平台订单列表获取
                    if (sb.Length > 10)
                    {
                        // Each page's rows are appended to MyTradeList_temp through nodeDic; the
                        // progress and message posts carry the raw response.
                        ZendazoDataParse.AddList(MyTradeList_temp, sb.ToString(), "result", "toReturn", nodeDic);
                        DortaRo.ZendazoDataCheck.downInfoHandler.Progress(downLoaderInfo, QSend_SDate, loopPage, string.Format("单据状态:{0}{1}", string.IsNullOrEmpty(status) ? "默认状态" : status, string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", totalCount, QSend_SDate, page_Max_do, page_now_max, loopPage)), Operation, step1, datetime1, sb.ToString());
                        DortaRo.ZendazoDataCheck.downInfoHandler.PostMsg(downLoaderInfo, string.Format("单据状态:{0}{1}", string.IsNullOrEmpty(status) ? "默认状态" : status, string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", totalCount, QSend_SDate, page_Max_do, page_now_max, loopPage)), Operation, step1, datetime1, sb.ToString());
                    }
                    // The builder is cleared each round so the next page's response is not
                    // appended to this one.
                    sb.Remove(0, sb.Length);

                }
                // An empty 同步方式 is reported as 普通.
                result.runmsg = string.Format("同步方式:{0},共{1}条订单,开始页码{2},结束页码{3},时间段内共{4}页,每页{5}条", string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString(), totalCount, QSend_SDate, page_Max_do, page_now_max, page_size);
                //处理这个时间段的所有订单详情
                if (!is_Guard)
                {
                    // Details are fetched only in this branch. In the guard branch, MyTradeList
                    // and MyTradeInfo are returned as the empty tables created above, and the
                    // listed orders stay in MyTradeList_temp.
                    GetTradesInfo();
                    ds.Tables.Add(MyTradeList);
                    ds.Tables.Add(MyTradeInfo);
                }
                else
                {
                    //增量有插件处理，不能修改，插件可以操作temp临时表
                    ds.Tables.Add(MyTradeList);
                    ds.Tables.Add(MyTradeInfo);
                }
                return ds;

            }
            catch (Exception ex)
            {
                // The error is logged under the application folder. The result's paths and message
                // are cleared and the row's 同步方式 is reset to 正常 before null is returned.
                Log.WriteLogs("", "", "", ex.ToString(), System.Windows.Forms.Application.StartupPath + "\\rundebug.log", false);
                result.errmsg = ex.ToString();
                path = null;
                result.runmsg = null;
                result.filepath_base = null;
                DortaRo.ZendazoDataCheck.UpdateRowSource(dr, "正常", "同步方式");
                return null;
            }

        }

        //初始化字典
        private void Dic()
        {
            // Each map is built only when missing or empty, so later calls keep the first
            // contents. Some columns share one source field; for example, 总金额 and 买家实际支付金额 both
            // read sumPayment.
            if (TradeDic == null || TradeDic.Count == 0)
            {
                TradeDic = new Dictionary<string, string>();
                TradeDic.Add("订单编号", "id");//id	平台的订单号	string	Y	四位主站ID + 订单号 如8211527169
                TradeDic.Add("修改时间", "gmtModified");//gmtModified	平台的订单修改日期	DATE	Y	2000-01-01 10:00:01
                TradeDic.Add("完成时间", "gmtCompleted");//gmtCompleted	订单完成时间	DATE	Y	2000-01-01 10:00:01
                TradeDic.Add("订单付款时间", "gmtPayment");//gmtPayment	订单付款时间	DATE	Y	2000-01-01 10:00:01
                TradeDic.Add("支付宝交易号", "alipayTradeId");//alipayTradeId	支付宝交易号	string	Y	支付宝交易号
                TradeDic.Add("订单创建时间", "gmtCreate");//gmtCreate	平台的订单创建的日期	DATE	Y	2000-01-01 10:00:01
                TradeDic.Add("订单状态", "status");//status	取值范围: WAIT_BUYER_PAY	等待买家付款 WAIT_SELLER_SEND_GOODS 等待卖家发货 WAIT_WAIT_BUYER_CONFIRM_GOODS 等待买家确认收货 TRADE_SUCCESS 交易成功 TRADE_CLOSED 交易关闭付款以后用户退款成功，交易自动关闭 TRADE_CLOSED_BY_TAOBAO 交易被淘宝关闭TRADE_CLOSED 交易关闭付款以后用户退款成功，交易自动关闭 TRADE_TENCENT_ACC_DEALING 交易处理中(骗取Q币交易关闭) GOODS_NEED_RETURN 买家已发货，等待退货 SELLER_CONSIGNED_PART 卖家部分发货	string	N	
                TradeDic.Add("买家邮件地址", "buyerEmail");//buyerEmail	买家邮件	string	N	
                TradeDic.Add("买家支付宝账号", "buyerAlipayId");//buyerAlipayId	买家支付宝账号	string	N	
                TradeDic.Add("买家会员名", "buyerMemberId");//buyerMemberId	买家会员名	string	Y	
                TradeDic.Add("联系手机", "toMobile");//买家手机
                TradeDic.Add("联系电话", "buyerPhone");//buyerPhone	买家电话	string	N	
                TradeDic.Add("发货时间", "gmtGoodsSend");//gmtGoodsSend	卖家发货时间	DATE	Y	
                TradeDic.Add("卖家手机", "sellerMobile");//sellerMobile	卖家手机	string	N	
                TradeDic.Add("卖家电话", "sellerPhone");//sellerPhone	卖家电话	string	N	
                TradeDic.Add("卖家邮件地址", "sellerEmail");//sellerEmail	卖家邮件地址	string	N	
                TradeDic.Add("卖家支付宝账号", "sellerAlipayId");//sellerAlipayId	卖家支付宝账号	string	N	
                TradeDic.Add("买家实际支付金额", "sumPayment");//sumPayment	买家实际付款=（sumProductPayment+carriage）× discount	number	Y	等同于sumPayment
                TradeDic.Add("买家应付货款", "sumProductPayment");//sumProductPayment	买家应付的商品总价格	number	Y	
                TradeDic.Add("买家应付邮费", "carriage");//carriage	运费	number	Y	
                TradeDic.Add("优惠金额", "discount");//discount	订单优惠金额	number
                TradeDic.Add("总金额", "sumPayment");//	订单总金额（默认取实际支付金额）	
                TradeDic.Add("买家留言", "buyerFeedback");//	买家留言信息	
                TradeDic.Add("退款状态", "refundStatus");//	订单级退款状态	
            }
            if (TradeDeliveryDic == null || TradeDeliveryDic.Count == 0)
            {

                TradeDeliveryDic = new Dictionary<string, string>();
                TradeDeliveryDic.Add("物流单号", "logisticsBillNo");
            }
            if (ItemDic == null || ItemDic.Count == 0)
            {
                // itemID and 子订单编号 both take id. 外部系统编号 starts as specId, which GetItemSku matches
                // against SKUs and then replaces.
                ItemDic = new Dictionary<string, string>();
                ItemDic.Add("itemID", "id");
                ItemDic.Add("子订单编号", "id");
                ItemDic.Add("外部系统编号", "specId");
                ItemDic.Add("单价", "price");
                ItemDic.Add("价格", "price");
                ItemDic.Add("优惠金额", "entryDiscount");
                ItemDic.Add("购买数量", "quantity");//num	购买的数量	number	Y	
                ItemDic.Add("标题", "productName");//标题自动抓取
                ItemDic.Add("商品编号", "sourceId");//商品编码
                ItemDic.Add("SKU编号", "specId");//SKU编码
                ItemDic.Add("订单状态", "entryStatus");//退款状态等商品级的状态
            }
        }

        //获取订单详情
        private void GetTradesInfo()
        {
            try
            {
                int deleteIndex = 0;
                //处理失败请求
                DataTable dt = GetFailRequest(filepath_base + "订单明细_use.txt", out deleteIndex);
                    ExcuteFailRequest(dt, MyTradeList_temp, "订单明细");  

                // Each worker starts at its own index and steps by ThreadNum, so rows are split
                // without overlap; with ThreadNum 3, thread 1 handles rows 1, 4, 7 and so on.
                ParameterizedThreadStart[] ts = new ParameterizedThreadStart[ThreadNum];
                Thread[] td = new Thread[ThreadNum];
                for (int i = 0; i < ThreadNum; i++)
                {
                    ts[i] = GetTradeInfo;
                    td[i] = new Thread(ts[i]);
                    // Background threads do not keep the process alive after the foreground
                    // threads end.
                    td[i].IsBackground = true;
                    td[i].Start(i);
                }
                for (int i = 0; i < ThreadNum; i++)
                {
                    if (td[i].IsAlive)
                    {
                        // Each running thread gets up to 15 minutes when several run, or 30 when
                        // only one does (1000*60*15 = 900000 ms). A timeout is logged and that
                        // thread aborted. The waits are sequential, so they can add up across
                        // threads.
                        if (!td[i].Join(1000 * 60 * (ThreadNum > 1 ? 15 : 30)))
                        {
                            DortaRo.Common.Log.WriteLogs("", "", "", DateTime.Now.ToString()+"Trade.GetTradesInfo td[i].Join(1000 * 60 * (ThreadNum > 1 ? 15 : 30))出现错误", this.filepath_base + "\\运行错误", false);
                            td[i].Abort();
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // Errors are logged and not rethrown; the caller carries on with whatever was
                // already merged.
                Log.WriteLogs("", "", "", e.ToString(), this.filepath_base + "\\运行错误", false);
            }
        }

        //获取订单详情
        public void GetTradeInfo(object threadNum)
        {
            string urlPath = "1/cn.alibaba.open/trade.order.orderDetail.get/" + appKey;
            string OrderId = null;
            // Clone copies only the schema. Each thread fills its own tables and request
            // dictionary, so only the merge into the shared tables needs the lock.
            DataTable temp = MyTradeList.Clone();
            DataTable item_temp = MyTradeInfo.Clone();
            Dictionary<string, string> req_parms = new Dictionary<string, string>();
            System.Text.StringBuilder result = new System.Text.StringBuilder("");
            int i = int.Parse(threadNum.ToString());
            for (; i < MyTradeList_temp.Rows.Count; )
            {
                try
                {
                    DataRow dr_temp = temp.NewRow();
                    try
                    {
                        // List values for nodeDic columns that exist in both tables seed the
                        // detail row. Any failure here is ignored, so the detail request still
                        // goes out.
                        foreach (KeyValuePair<string, string> nd in nodeDic)
                        {
                            if (MyTradeList_temp.Columns.Contains(nd.Key) && temp.Columns.Contains(nd.Key))
                            {
                                dr_temp[nd.Key] = MyTradeList_temp.Rows[i][nd.Key].ToString();
                            }
                        }
                    }
                    catch { }
                    OrderId = MyTradeList_temp.Rows[i]["订单编号"].ToString();//判断不同平台挺订单号命名不同
                    DicOper.InsOrModDicKey(req_parms, "orderId", OrderId);
                    // With IsCompare true, an empty string comes back unless the response contains
                    // both success and true.
                    string jsons = GetSingleTrade(req_parms,urlPath, OrderId, fileName2, filename_detail, true);
                    result.Remove(0, result.Length);
                    result.Append(jsons);               

                    // ParseJson fills the header row and the item rows, linking items to the order
                    // through 订单编号 set to OrderId.
                    ZendazoDataParse.ParseJson(dr_temp, item_temp, result.ToString(), "result", "toReturn", "orderEntries", "logistics", TradeDic, ItemDic, TradeDeliveryDic, OrderId, "订单编号", filepath_base); //订单列表，订单明细的父节点，订单与明细的关联键

                                                 
                    GetItemSku(item_temp);//获取商品的外部系统编号
                    // Argument order matters: the new detail row is the second parameter, so the
                    // address split writes into the row that gets merged.
                    AddressHanle(MyTradeList_temp.Rows[i], dr_temp);
                    result.Remove(0, result.Length);
                    temp.Rows.Add(dr_temp);
                    // Advancing by ThreadNum here and in the catch means a failing order never
                    // stalls the loop.
                    i = i + ThreadNum;
                }
                catch (Exception e)
                {
                    Log.WriteLogs("", "", "", e.ToString(), this.filepath_base + "\\运行错误", false);//请求出现异常也不中断，继续后面的订单请求
                    // Partial rows from a failed order are discarded, so the merge below adds
                    // nothing for it.
                    temp.Clear();
                    item_temp.Clear();
                    i = i + ThreadNum;

                }
                try
                {
                    // Workers append to the shared tables one at a time. The finally block empties
                    // the private tables, so each round merges exactly one order.
                    lock (Lock)
                    {
                        DataTableMergre(MyTradeList, temp, MyTradeInfo, item_temp, "订单编号");//订单编号的来源，与主订单头的字段名有关
                    }
                }
                finally
                {
                    temp.Clear();
                    item_temp.Clear();
                }
            }
        }
        //订单获取
        public string GetSingleTrade(Dictionary<string, string> req_parms, string urlPath, string tradeId, string fileName2, string filename_detail, bool IsCompare)
        {
            Dictionary<string, string> std = req_parms;
         
            string _s = "orderId";
            string datetime = null;
            // Without IsCompare, the raw response is posted and returned whatever it contains.
            if (!IsCompare)
            {
                string data = RestClient.RetryApi(std, urlPath, appKey, secretKey, refreshToken, retryMax, fileName2, filename_detail, _s, out datetime);
                DortaRo.ZendazoDataCheck.downInfoHandler.PostMsg(this.downLoaderInfo, tradeId, Operation, step2, datetime, data);
                return data;
            }
            else
            {
                System.Text.StringBuilder data = new System.Text.StringBuilder("");
                System.Text.StringBuilder data1 = new System.Text.StringBuilder("");
                data.Append(RestClient.RetryApi(std, urlPath, appKey, secretKey, refreshToken, retryMax, fileName2, filename_detail, _s, out datetime));
                // The success test is a plain substring check: the text must contain "success" and
                // "true" anywhere.
                if (data.ToString().Contains("success") && data.ToString().Contains("true"))
                {
                    return data.ToString();//如果成功了，下面操作无须执行
                }
                data.Remove(0, data.Length );
                data1.Remove(0, data1.Length );            
                // On failure the message is posted with an empty body, since data was just
                // cleared, and an empty string is returned.
                DortaRo.ZendazoDataCheck.downInfoHandler.PostMsg(this.downLoaderInfo, tradeId, Operation, step2, datetime, data.ToString());
                return "";
            }
        }
        //获取交易信息
        public DataSet GetTradeClient(DataRow dr, string runbatch, string status, string tid, string seller_nick)
        {
            DataSet ds = new DataSet();
            MyTradeList = DortaRo.Common.DataSchemas.SetTradeDt();
            MyTradeList_temp = DortaRo.Common.DataSchemas.SetTradeDt();
            MyTradeInfo = DortaRo.Common.DataSchemas.SetTradeItemDt();

            Dic();
            // Same list map as GetTrade, filled only while empty.
            if (nodeDic.Count == 0)
            {
                nodeDic.Add("订单编号", "id");
                nodeDic.Add("订单状态", "status");
                nodeDic.Add("收货地址", "toArea,,(,toPost,)");
                nodeDic.Add("收货人姓名", "toFullName");
                nodeDic.Add("联系电话", "toPhone");
                nodeDic.Add("联系手机", "toMobile");
                nodeDic.Add("收货人邮编", "toPost");
            }
            // TradeInit runs before any request because it supplies appKey and the other
            // credentials used below.
            Dictionary<string, string> req_parms = TradeInit(dr, runbatch);
            // Without an order id, a progress message is posted and null is returned.
            if (string.IsNullOrEmpty(tid))
            {
                DortaRo.ZendazoDataCheck.downInfoHandler.Progress(downLoaderInfo, 1, 1, "阿里巴巴平台提供的接口不支持会员ID查单的功能", Operation, step1, "", "");
                return null;
            }

            string datetime = "";
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            Dictionary<string, string> order_parms = new Dictionary<string, string>();
            // Only orderId is sent to the list API here; none of the parameters from TradeInit go
            // with it.
            DicOper.InsOrModDicKey(order_parms, "orderId",tid.ToString());
            result.Append(RestClient.RetryApi(order_parms, "1/cn.alibaba.open/trade.order.orderList.get/" + appKey, appKey, secretKey, refreshToken, retryMax, filename, filename_list, null, out datetime));//平台订单列表获取
            if (result.Length > 10)
            {
                ZendazoDataParse.AddList(MyTradeList_temp, result.ToString(), "result", "toReturn", nodeDic);
            }
            result.Remove(0, result.Length);      
           DortaRo.ZendazoDataCheck.downInfoHandler.Progress(downLoaderInfo, 1, 1, "开始下载订单" + tid, Operation, step1, "", "");
            // The fetched list row goes through the same multi-threaded detail path as GetTrade.
            GetTradesInfo();
            DortaRo.ZendazoDataCheck.downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("共下载订单数{0}", MyTradeList.Rows.Count), Operation, step1, "", "");
            ds.Tables.Add(MyTradeList);
            ds.Tables.Add(MyTradeInfo);
            return ds;
        }
        //获取商品的外部系统编号
        public void GetItemSku(DataTable dt_ItemInfo)
        {
            string datetime;
            Dictionary<string, string> req_parms = new Dictionary<string, string>();
            // returnFields limits the offer response to the parts read below.
            DicOper.InsOrModDicKey(req_parms, "returnFields", "offerId,productFeatureList,skuArray");
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            foreach (DataRow dr in dt_ItemInfo.Rows)
            {
                string itemId = "";
                string oval = "";

                int tryTimes = 0;
                // Up to three attempts per item while no code has been found; each failed attempt
                // clears 外部系统编号 in the finally block.
                while (string.IsNullOrEmpty(itemId) && tryTimes < 3)
                {
                    try
                    {
                        // The offer is looked up by 商品编号, which ItemDic fills from sourceId.
                        DicOper.InsOrModDicKey(req_parms, "offerId", dr["商品编号"].ToString());
                        result.Append(RestClient.RetryApi(req_parms, "1/cn.alibaba.open/offer.get/" + appKey, appKey, secretKey, refreshToken, 3, filename, filename_list, null, out datetime));
                        JSONConvert jc = new JSONConvert();
                        
                        var obj = JSONConvert.DeserializeObject(result.ToString());
                        if (obj != null && obj.ContainsKey("result") && ((JSONObject)obj["result"]).ContainsKey("toReturn"))
                        {
                            JSONArray ja = ((JSONObject)obj["result"])["toReturn"] as JSONArray;
                            if (ja!=null && ja.Count >0 && ((JSONObject)ja[0]).ContainsKey("productFeatureList"))
                            {
                                JSONArray productFeatures = ((JSONObject)ja[0])["productFeatureList"] as JSONArray;
                                foreach (JSONObject feature in productFeatures)
                                {
                                    // First choice is a product feature named 条形码; its value
                                    // becomes the item code.
                                    if (feature["name"].ToString().Equals("条形码"))
                                    {
                                        itemId = feature["value"].ToString();
                                        break;
                                    }
                                }
                            }
                            if (string.IsNullOrEmpty(itemId))
                            {
                                if (ja != null && ja.Count > 0 && ((JSONObject)ja[0]).ContainsKey("skuArray"))
                                {
                                    // Otherwise the row's specId, still held in 外部系统编号 from
                                    // ItemDic, is matched against skuArray, either on the SKU
                                    // itself or on its children, and the matching cargoNumber is
                                    // used.
                                    string specId = dr["外部系统编号"].ToString();
                                    JSONArray skus = ((JSONObject)ja[0])["skuArray"] as JSONArray;

                                    foreach (JSONObject sku in skus)
                                    {
                                        string oval1 = "";
                                        if (sku.ContainsKey("value"))
                                        {
                                            oval1 = sku["value"].ToString();
                                        }
                                        if (sku.ContainsKey("children"))
                                        {
                                            JSONArray childrens = sku["children"] as JSONArray;
                                            foreach (JSONObject children in childrens)
                                            {
                                                if (children.ContainsKey("specId") && children["specId"].ToString() == specId)
                                                {
                                                    if (children.ContainsKey("cargoNumber"))
                                                    {
                                                        itemId = children["cargoNumber"].ToString();
                                                        if (children.ContainsKey("value"))
                                                        {
                                                            // Parent and child values are joined: parent Red
                                                            // with child XL gives Red/XL, and with no parent
                                                            // value the child value stands alone.
                                                            oval = string.IsNullOrEmpty(oval1) ? children["value"].ToString() : oval1 + "/" + children["value"].ToString();
                                                        }
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (sku.ContainsKey("specId") && sku["specId"].ToString() == specId)
                                            {
                                                if (sku.ContainsKey("cargoNumber"))
                                                {
                                                    itemId = sku["cargoNumber"].ToString();
                                                    if (sku.ContainsKey("value"))
                                                    {
                                                        oval = sku["value"].ToString();
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                    catch
                    {
                        // A parse error logs the raw response and stops all remaining rows; the
                        // finally block still runs for the current row first.
                        Log.WriteLogs("", "", "", DateTime.Now.ToString() + result.ToString() + "获取商品条形码,阿里巴巴平台返回的该json串导致解析错误。", this.filepath_base + "\\阿里巴巴返回异常", false);
                        return;
                    }
                    finally
                    {
                        if (string.IsNullOrEmpty(itemId))
                        {
                            dr["外部系统编号"] = "";
                            tryTimes++;
                        }
                        else
                            dr["外部系统编号"] = itemId;
                        dr["商品属性"] = oval;
                        // A new builder is used each attempt because the response is appended, not
                        // assigned.
                        result = new StringBuilder();
                    }
                }
             }
        }
        //地址分割
        private void AddressHanle(DataRow dr_temp, DataRow dr_tradeTemp)
        {
            // Applies only when all three region columns exist. The address is split on single
            // spaces and needs at least three parts: "A B C D" sets A, B and C and ignores D.
            if (dr_tradeTemp.Table.Columns.Contains("收货人省份") && dr_tradeTemp.Table.Columns.Contains("收货人城市") && dr_tradeTemp.Table.Columns.Contains("收货人地区"))
            {
                string adds = dr_tradeTemp["收货地址"].ToString();
                string[] add = adds.Split(' ');
                if (add.Length > 2)
                {
                    dr_tradeTemp["收货人省份"] = add[0];
                    dr_tradeTemp["收货人城市"] = add[1];
                    dr_tradeTemp["收货人地区"] = add[2];
                }
            }


        }
    }
}
