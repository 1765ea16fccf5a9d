/*
 * Downloads a seller's orders from a remote trade API and turns the XML replies into two
 * DataTables: trades in MyTradeList and their line items in MyTradeInfo. GetTrade reads
 * credentials from a configuration row through TradeInit, checks them, and asks for the first page
 * only to learn the total count. It then walks the pages from the last down to the first and maps
 * each reply into rows with the recursive, mapping-driven ParseXml. GetTradeInfo2 takes a table of
 * already listed trades, builds the field maps with Dic, and runs GetTradeInfo. That method
 * fetches full details one trade at a time through GetSingleTrade, adjusts fees and memos, and
 * merges each trade under Lock into the shared tables. Both entry points return copies of those
 * tables, and TradeInit must run before any request because it fills the credential fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Data;
using Top.Api;
using Top.Api.Request;
using Top.Api.Response;
using Top.Api.Util;
using EldaDor_TaoBao;
using bririTra;
using System.Threading;
using DortaRo;
using System.Diagnostics;
using DortaRo.Common;
using Common = DortaRo.Common;

namespace ElraTec
{
    /// <summary>
    /// Keeps the downloaded list and detail tables, the credentials and the RDS settings in
    /// instance fields, so one object handles one store's run at a time and reuses its tables
    /// between calls.
    /// </summary>
    public class OrdersMonitors : EdbDataCheck
    {
        #region 变量定义
        /// <summary>
        /// Rows per list page, and the divisor for the page count: 250 records give (250 + 99) /
        /// 100 = 3 pages.
        /// </summary>
        private const int page_size = 100;
        /// <summary>
        /// Upper bound on how many pages GetTrade walks; with 999999 it is in practice the real
        /// page count that limits the loop.
        /// </summary>
        private int page_Max_do = 999999;
        /// <summary>
        /// Page number sent in the first list request, whose only use is to read total_results.
        /// </summary>
        private int page_now = 1;
        private int page_Max = 999999;
        // 下载步骤
        private const string step1 = "订单列表下载中";
        private const string step2 = "订单详情下载中";

        readonly Dictionary<string, string> nodeDic = new Dictionary<string, string>();
        /// <summary>
        /// Monitor object for merging rows into MyTradeList and MyTradeInfo; any code that locks on
        /// the same object waits for the merge to finish.
        /// </summary>
        public string Lock = "LOCK";
        /// <summary>
        /// Set from the "启用明细对比" column in GetTradeInfo2; 0 makes GetTradeInfo pass IsCompare =
        /// false, the only case in which GetSingleTrade sends a request.
        /// </summary>
        private int canVisitTradeItem = 1;
        
        /// <summary>
        /// "1" makes GetTradeInfo import service_order elements as item rows; any other value
        /// subtracts their amounts from the buyer's paid amount instead.
        /// </summary>
        private string canServiceTypeProduct = "0";
        // 初始化基础参数
        string secrets, app_key, seller_nick, session, url_jump;
        /// <summary>
        /// Result table of trade rows, filled by ParseTrade in GetTrade or by the per-trade merge
        /// in GetTradeInfo.
        /// </summary>
        private DataTable MyTradeList;
        /// <summary>
        /// Input list for GetTradeInfo: a copy of the table passed to GetTradeInfo2, read row by
        /// row for its "订单编号" values.
        /// </summary>
        private DataTable MyTradeList_temp;

        /// <summary>
        /// Result table of line-item rows that belong to MyTradeList rows through the "订单编号"
        /// column.
        /// </summary>
        private DataTable MyTradeInfo;
        /// <summary>
        /// Written by every RetryApi call in GetSingleTrade; a non-empty value stops GetTradeInfo
        /// and becomes the error GetTradeInfo2 returns.
        /// </summary>
        private string isInvalidKey = string.Empty;

        /// <summary>
        /// Log path for detail requests, built in TradeInit from filepath and handed to
        /// GetSingleTrade.
        /// </summary>
        string fileName2 = null;
        private string nick;
        /// <summary>
        /// True only when TradeInit finds a complete and enabled RDS setup; GetSingleTrade then
        /// adds url, nick and rdsid to the request.
        /// </summary>
        private bool isrdsproject = false;
        private string rds_addserver = "";
        private string rdsid = "";
        /// <summary>
        /// Column-name to field-spec maps for trades, items and service items, built by Dic and
        /// passed to the detail parser.
        /// </summary>
        Dictionary<string, string> TradeDic = new Dictionary<string, string>();
        Dictionary<string, string> ItemDic = new Dictionary<string, string>();
        Dictionary<string, string> ItemServiceDic = new Dictionary<string, string>();
        #endregion
        #region 初始化参数

        //初始化
        public Dictionary<string, string> TradeInit(DataRow dr, string runbatch)
        {
            // Set comes first because the file paths below are built from filepath and
            // filepath_base, which Set is expected to prepare from the row.
            Set(dr, "订单下载", runbatch);
            // The detail log paths end in "订单明细" and the list log path ends in "订单下载";
            // GetSingleTrade uses fileName2 and filename_detail, GetTrade uses filename_list.
            fileName2 = filepath + "订单明细";
            filename_detail = filepath_base + "订单明细";
            filename_list = filepath_base + "订单下载";
            // TryGetValue leaves a field null when its key is missing, which GetTrade then reports
            // as "授权码填写错误" for secrets or app_key.
            Dictionary<string, string> dic = Init.InitTradeList(dr);
            dic.TryGetValue("secrets", out secrets);
            dic.TryGetValue("app_key", out app_key);
            dic.TryGetValue("seller_nick", out seller_nick);
            dic.TryGetValue("session", out session);
            dic.TryGetValue("url_jump", out url_jump);
            // RDS settings are read only when both the "旺旺ID" and "rdsid" columns exist and the
            // nick is not empty; otherwise isrdsproject keeps its current value.
            if (dr.Table.Columns.Contains("旺旺ID") && dr.Table.Columns.Contains("rdsid"))
            {
                nick = dr["旺旺ID"].ToString().Trim();
                if (!string.IsNullOrEmpty(nick))
                {
                    rds_addserver = dr["RDS服务器"].ToString().Trim();
                    rdsid = dr["rdsid"].ToString().Trim();
                    string is_enable = dr["是否启用"].ToString().Trim();
                    string is_enable_activity = dr["是否激活"].ToString().Trim();
                    // All four conditions must hold: enabled "1", activated "1", a server address
                    // and an rds id, so a row with "1"/"1" but no server keeps requests on the
                    // default route.
                    if (is_enable == "1" && !string.IsNullOrEmpty(rds_addserver) && is_enable_activity == "1" &&
                        !string.IsNullOrEmpty(rdsid))
                    {
                        //启用RDS功能
                        isrdsproject = true;
                    }
                }

            }
            // Without this column canServiceTypeProduct keeps its previous value, "0" on a fresh
            // instance.
            if (dr.Table.Columns.Contains("是否导入服务类产品"))
            {
                canServiceTypeProduct = dr["是否导入服务类产品"].ToString().Trim();
            }

            // The dictionary is the base request for GetTrade, which adds type, page_size, status,
            // page_no and fields to it.
            return dic;
        }
        #endregion

        #region 下载订单主函数
        /// <summary>
        /// GetTrade
        /// </summary>
        /// <param name="dr">读取table.xml的DataRow</param>
        /// <param name="runbatch">运行批次</param>
        /// <param name="status">订单状态</param>
        /// <param name="is_Guard">是否退款</param>
        /// <returns></returns>
        public DataSet GetTrade( DataRow dr, out Trade_Result result, string runbatch,string status, bool is_Guard)
        {
            string total_records;
            int total_page_record = 0;
            // A fresh result object is made at the start so that every return path, including
            // early returns with null, hands back a defined result.
            result = new Trade_Result();
            // Tables are created once and cleared on later calls, so earlier results are dropped;
            // the DataSet returned below holds copies and is not affected by that clearing.
            if (MyTradeList == null)
            {
                MyTradeList = Common.DataSchemas.SetTradeDt();
                MyTradeInfo = Common.DataSchemas.SetTradeItemDt();
            }
            else { MyTradeList.Clear(); MyTradeInfo.Clear(); }

            try
            {
                // Credentials and paths come from the row on every call, so a changed row takes
                // effect without a new instance.
                Dictionary<string, string> dic = TradeInit(dr , runbatch);

                // An empty secret or app key ends the call before any request; the caller gets
                // null and the message in result.errmsg.
                if (string.IsNullOrEmpty(secrets) || string.IsNullOrEmpty(app_key))
                {
                    result.errmsg = ("授权码填写错误");
                    return null;
                }
                // 入参验证：

                result.runmsg = null;
                // The caller gets the log paths even when the download fails later.
                result.filepath = filepath;
                result.filepath_base = filepath_base;
                Common.FileIO.CreateFilePath(filepath);

                 // CheckRight reports a failure only through its errmsg out value, which is then
                 // checked for being non-empty.
                 Check.CheckRight(app_key, secrets, session, seller_nick,url_jump,out result.errmsg);
                if (!string.IsNullOrEmpty(result.errmsg))
                {
                    downInfoHandler.Progress(downLoaderInfo, 1, 1, "订单监控授权码错误", "", "", "", "");
                    return null;
                }


                // Replaces any type value coming from InitTradeList with a fixed comma-separated
                // list, so the query is not limited to a single trade type.
                dic["type"] = "fixed,auction,guarantee_trade, step,independent_simple_trade,independent_shop_trade,auto_delivery,ec,cod,game_equipment,shopex_trade,netcn_trade,external_trade,instant_trade,b2c_cod,hotel_trade,super_market_trade,super_market_cod_trade,taohua,waimai,nopaid,step,eticket,tmall_i18n";

                dic["page_size"] = page_size.ToString();

                // An empty or null status sends no status filter, leaving the API default.
                if (!string.IsNullOrEmpty(status)) dic.Add("status", status);

                #region 获取总页数
                int page_st = 0;
                // The first request uses page_now (1) and no fields of its own, only to get the
                // total count.
                dic["page_no"] = page_now.ToString();
                string method;
                dic.TryGetValue("method",out method);
                // The method name comes from InitTradeList; if it is missing, method is null and
                // the request is still attempted.
                string responeXml = TaobaoJsonRestClient.RetryApi(dic, "", method, retryMax, secrets, filename, filename_list, null, out total_records , out result.errmsg);
                
                // An API error ends the whole download with null; no partial tables are returned.
                if (!string.IsNullOrEmpty(result.errmsg)) return null;

                int total_page = 0;

                // Replies of 10 characters or fewer are treated as empty, leaving total_page at 0
                // and the record count at 0.
                if (responeXml.Length > 10)
                {
                    total_page_record = Gettotalcount(responeXml, "total_results");
                    // Integer ceiling division: 100 records give 1 page, 101 give 2.
                    total_page = (total_page_record + page_size - 1) / page_size;
                }
                // page_Max_do is an instance field, so the cap is applied to a local value and
                // later calls on the same object start again from the full cap.
                int page_en = page_Max_do;//获取截止页
                if (total_page < page_en) page_en = total_page;//少于获取的页码截止页  
              
                
                #endregion
                //设置查询字段
                #region 如果有数据，则获取数据
                if (total_page_record == 0)
                {
                    // Only used for the message; an unknown, null or empty status becomes
                    // "[默认状态]".
                    status = ConvertToChinese(status);
                    // With no records nothing is parsed, and the empty tables are still returned
                    // as a DataSet below.
                    downInfoHandler.Progress(downLoaderInfo, page_st, page_en, string.Format("执行完成：单据状态:{0}{1}", string.IsNullOrEmpty(status) ? "默认状态" : status, string.Format("时间段内共0条订单")), Operation, "订单监控", "", "");
                }
                else
                {
                    // Counts requests already made, only for the "第N页" progress text, while
                    // page_en counts down.
                    int page_en_index = 0; //第一页
                    // Limits list replies to the trade and order fields named in _tradMapping and
                    // _itemMapping, plus a few more.
                    dic["fields"] = "orders.title, orders.refund_status, orders.status,tid,orders.total_fee,orders.num,status,type,created,pay_time";
                    // With page_st at 0 this runs while page_en > 0, so 3 pages are requested in
                    // the order 3, 2, 1.
                    while (page_en > page_st - 1 && page_en > 0)
                    {
                        // When DownInfoHandler.i equals 1 the loop stops at once, and the tables
                        // keep the pages parsed so far.
                        if (bririTra.DownInfoHandler.i == 1)
                            break;

                        downInfoHandler.Progress(downLoaderInfo, page_st, page_en, string.Format(string.Format("正在执行：时间段内共{0}页，第{1}页,请稍等......", total_page, page_en_index + 1)), Operation, step1, "", "");
                        // The page number sent is page_en, so the last page comes first; progress
                        // still shows page_en_index + 1 as 1, 2, 3.
                        dic["page_no"] = page_en.ToString();
                         responeXml = TaobaoJsonRestClient.RetryApi(dic, "", method, retryMax, secrets, filename, filename_list, null, out total_records, out result.errmsg);
                        
                        // A failure on any page discards all pages already parsed by returning
                        // null.
                        if (!string.IsNullOrEmpty(result.errmsg)) return null;
                        if (responeXml.Length > 10)
                        {
                          
                            // Appends this page's trades and orders to MyTradeList and
                            // MyTradeInfo.
                            ParseTrade(responeXml , is_Guard);
                        }
                        page_en--;
                        page_en_index++;
                    }
                     
                    // The completion message is skipped when the loop was stopped through
                    // DownInfoHandler.i.
                    if (bririTra.DownInfoHandler.i != 1)
                        downInfoHandler.Progress(downLoaderInfo, page_st, page_en, string.Format(string.Format("执行完成：时间段内共{0}页", total_page.ToString(),total_page)), Operation, step1, "", "");

                }


                #endregion
               
            
               
                #region 返回数据                
                // Copies are returned so that the next GetTrade call, which clears MyTradeList and
                // MyTradeInfo, does not empty the caller's tables.
                DataSet ds = new DataSet();

                ds.Tables.Add(MyTradeList.Copy());
                ds.Tables.Add(MyTradeInfo.Copy());
                return ds;
                #endregion
            }
            catch (Exception e)
            {
                // Any error thrown inside the try replaces the result, so file paths set earlier
                // are lost and only the exception text is reported.
                result = new Trade_Result();
                result.errmsg = e.ToString();
                // Writes "正常" to the "同步方式" column of the configuration row before logging.
                UpdateRowSource(dr, "正常", "同步方式");
                Common.Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\gettrade.log");
                return null;
            }
        }

        /// <summary>
        /// Turns an API status code into a label with a bracketed Chinese state, e.g.
        /// "WAIT_SELLER_SEND_GOODS" gives "[已付款]WAIT_SELLER_SEND_GOODS".
        /// </summary>
        public string ConvertToChinese(string state)
        {string s_state;

            switch (state)
            {
                case "TRADE_NO_CREATE_PAY":
                    s_state = "[未付款]TRADE_NO_CREATE_PAY";
                    break;
                case "WAIT_BUYER_PAY":
                    s_state = "[未付款]WAIT_BUYER_PAY";
                    break;
                case "WAIT_SELLER_SEND_GOODS":
                    s_state = "[已付款]WAIT_SELLER_SEND_GOODS";
                    break;
                case "WAIT_BUYER_CONFIRM_GOODS":
                    s_state = "[已发货]WAIT_BUYER_CONFIRM_GOODS";
                    break;
                case "TRADE_BUYER_SIGNED":
                    s_state = "[已签收]TRADE_BUYER_SIGNED";
                    break;
                case "TRADE_CLOSED_BY_TAOBAO":
                    s_state = "[交易关闭]TRADE_CLOSED_BY_TAOBAO";
                    break;
                case "TRADE_CLOSED":
                    s_state = "[交易关闭]TRADE_CLOSED";
                    break;
                case "TRADE_FINISHED":
                    s_state = "[交易成功]TRADE_FINISHED";
                    break;
                case "SELLER_CONSIGNED_PART":
                    s_state = "[部分发货]SELLER_CONSIGNED_PART";
                    break;
                // Any unlisted code, an empty string or null falls through to "[默认状态]".
                default: s_state = "[默认状态]"; break;
            }

            return s_state;
        }

        /// <summary>
        /// 解析xml对象
        /// </summary>        
        /// <param name="responeXml">返回的xml字符串</param>
        public void ParseTrade(string responeXml, bool isGuard)
        {                        
           
            // Each trade element becomes a MyTradeList row and each order element a MyTradeInfo
            // row. Order rows get "订单编号" copied from their enclosing trade row. Both rowAction
            // delegates are empty.
            ParseXml(responeXml, new Dictionary<string, MappingData>
            {
                {
                    "trade", new MappingData
                    {
                        mappingDic = _tradMapping,
                        table = MyTradeList,
                        rowAction = dr =>
                        {
                        
                        }
                    }
                },
                {
                    "order", new MappingData
                    {
                        mappingDic = _itemMapping,
                        table = MyTradeInfo,
                        parentCopyColumns = new[] { "订单编号" },
                        rowAction = dr =>
                        {
                
                        }
                    }
                }
            });
        }
        /// <summary>
        /// XML element name to trade-table column; elements not listed here are skipped unless they
        /// are mapped nodes themselves.
        /// </summary>
        static readonly Dictionary<string, string> _tradMapping = new Dictionary<string, string>()
        {              
                     { "created","订单创建时间" },
                            { "end_time","完成时间" },
                            { "tid","订单编号" },
                            { "modified","修改时间" },
                            { "pay_time","订单付款时间" },
                            { "status","订单状态" },
                            { "type","订单类型" },                     
        };

        /// <summary>
        /// XML element name to item-table column for order elements; status here fills the item's
        /// own "订单状态".
        /// </summary>
        static readonly Dictionary<string, string> _itemMapping = new Dictionary<string, string>()
        {
            { "status","订单状态" },
                                    { "oid","子订单编号" },
                                    { "refund_status","退款状态" }, 
                                            { "title" ,"标题" },                             
        };

        /// <summary>
        /// Throws if the text is not well-formed XML, so callers must pass a real reply body.
        /// </summary>
        public static void ParseXml(string xml, Dictionary<string, MappingData> nodeMapping)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            ParseXml(nodeMapping, doc.DocumentElement);
        }

        /// <summary>
        /// Walks the tree depth first. A node named in nodeMapping starts a new row in its table,
        /// or switches to its mapping while keeping the current row. A node named in the current
        /// mapping writes its text to that column. Other nodes are walked through with the same
        /// mapping and row, which is how wrappers such as an orders element reach their order
        /// children.
        /// </summary>
        static void ParseXml(Dictionary<string, MappingData> nodeMapping, XmlNode parentNode, Dictionary<string, string> mapping = null, DataRow dr = null)
        {
            foreach (XmlNode node in parentNode)
            {
                // Text, comment and whitespace nodes are skipped so that only elements are mapped.
                if (node.NodeType != XmlNodeType.Element)
                    continue;
                // Runs for every child of a trade node, before that child is handled, so the trade
                // row has its "订单编号" before any nested order row copies it; it needs a tid child
                // and a non-null row.
                if (parentNode.Name == "trade")
                {
                    var tradeId = parentNode.SelectSingleNode("tid").InnerText;
                    dr["订单编号"] = tradeId;
                }

                // Mapped node names win over column names, so an element named like a mapped node
                // is never written as a plain column.
                if (nodeMapping.ContainsKey(node.Name))
                {
                    var mappingData = nodeMapping[node.Name];//获取子节点的映射
                    // A mapping with Skip set drops the element and everything under it.
                    if (mappingData.Skip)
                        continue;

                    // A null table means the element adds no row; its children are mapped into the
                    // current row with this node's mapping.
                    if (mappingData.table != null)
                    {
                        var curRow = mappingData.table.NewRow();//使用datatable创建新一行

                        // Copies values from the enclosing row, e.g. an order row takes "订单编号"
                        // from its trade row; a null row here would throw.
                        if (mappingData.parentCopyColumns != null)
                        {
                            foreach (var c in mappingData.parentCopyColumns)
                            {
                                curRow[c] = dr[c];//复制节点内容
                            }
                        }

                        // Children are mapped before rowAction runs and before the row is added,
                        // so both see the fully filled row.
                        ParseXml(nodeMapping, node, mappingData.mappingDic, curRow);
                        if (mappingData.rowAction != null)
                        {
                            mappingData.rowAction(curRow);
                        }
                        // The row is added only after the subtree is parsed, so a parent's rows
                        // always come before the rows of its children in nested tables.
                        mappingData.table.Rows.Add(curRow);
                    }
                    else
                    {
                        ParseXml(nodeMapping, node, mappingData.mappingDic, dr);
                    }
                }
                else if (mapping != null && mapping.ContainsKey(node.Name))
                {
                    var mappingColName = mapping[node.Name];//对应的table列名
                    // A column name starting with '#' lists several columns: "#a#b" splits into
                    // "", "a" and "b", the empty part is skipped, and both a and b get the same
                    // text.
                    if (mappingColName[0] == '#')//为#时
                    {
                        //# 开头，表示多列映射
                        //这是为了解决天猫超市奇怪的数据返回而增加的逻辑，可能有风险
                        var multiCols = mappingColName.Split('#');
                        foreach (var c in multiCols)
                        {
                            if (string.IsNullOrEmpty(c))
                                continue;

                            dr[c] = node.InnerText;
                        }
                    }
                    else
                        dr[mappingColName] = node.InnerText;
                }
                else
                {
                    // Unmapped elements are walked through with the same mapping and row.
                    ParseXml(nodeMapping, node, mapping, dr);
                }
            }
        }
        #endregion

        #region 解释字段内容并转成xml数据格式

        /// <summary>
        /// Builds TradeDic, ItemDic and ItemServiceDic from pairs of parallel arrays: the i-th name
        /// is the table column, the i-th field is the source spec. Adding or removing an entry in
        /// one array without the other shifts every later pair.
        /// </summary>
        private void Dic()
        {
            // 42 trade field specs; most are single element names, some are composite specs such
            // as "数值:payment,-,buyer_cod_fee" or a comma list of address parts, which the detail
            // parser evaluates.
            string[] s_tradeFullInfoField = new string[]{"buyer_nick", 
                                                         "tid",
                                                          "buyer_alipay_no",
                                                       "adjust_fee",
                                                        "available_confirm_fee",
                                                         "post_fee",
                                                         "point_fee",
                                                         "payment",
                                                         "buyer_obtain_point_fee",
                                                         "cod_fee",
                                                         "数值:payment,-,buyer_cod_fee",
                                                         "real_point_fee",
                                                         "cod_status",
                                                         "status",
                                                         "type",
                                                         "buyer_message",   
                                                         "receiver_name",
                                                         "alipay_no",
                                                         "end_time",
                                                         "commission_fee",
                                                         "consign_time",
                                                         "receiver_state",
                                                         "receiver_city",
                                                         "receiver_district",
                                                         "receiver_address",
                                                         "receiver_zip",
                                                         "shipping_type",
                                                         "receiver_phone",
                                                         "receiver_mobile",
                                                         "created",
                                                         "pay_time",  
                                                         "title",
                                                         "modified", 
                                                         "logisticNum",
                                                         "LogisticCompany",
                                                         "seller_memo",
                                                         "num",
                                                         "invoice_name",
                                                         "receiver_state, ,receiver_city, ,receiver_district, ,receiver_address,,(,receiver_zip,)",
                                                         "trade_from",
                                                         "buyer_cod_fee",
                                                         "seller_flag"

        };
            // 42 column names matching the field array by position; for example "买家实际支付金额" pairs
            // with the payment-minus-buyer_cod_fee spec.
            string[] s_tradeFullInfoName = new string[]{"买家会员名", 
                                                        "订单编号",
                                                          "买家支付宝账号",
                                                        "优惠金额",
                                                        "买家应付货款",
                                                        "买家应付邮费",
                                                        "买家支付积分",
                                                        "总金额",
                                                        "返点积分",
                                                        "货到付款费用",
                                                        "买家实际支付金额",
                                                        "买家实际支付积分",                                                       
                                                        "货到付款状态",
                                                        "订单状态",
                                                        "订单类型",
                                                        "买家留言",
                                                        "收货人姓名",
                                                        "支付宝交易号",
                                                        "完成时间",
                                                        "支付佣金",
                                                        "发货时间",
                                                        "收货人省份",
                                                        "收货人城市",
                                                        "收货人地区",
                                                        "收货人详细地址",
                                                        "收货人邮编",
                                                        "运送方式",
                                                        "联系电话",
                                                        "联系手机",
                                                        "订单创建时间",
                                                        "订单付款时间",
                                                        "店铺名称",
                                                        "修改时间",
                                                        "物流单号",
                                                        "物流公司",
                                                        "订单备注",
                                                        "宝贝总数量",
                                                        "发票抬头",
                                                        "收货地址",
                                                        "订单来源",
                                                        "买家货到付款服务费",
                                                        "旗帜颜色"
        };
            // 20 item field specs; oid appears twice so it fills both "itemID" and "子订单编号", and
            // the same outer_sku_id spec fills two columns.
            string[] s_tradeFullItemField = new string[]{ 
                                                         "oid",
                                                         "status",
                                                         "refund_status", 
                                                         "num", 
                                                        "title",
                                                         "price",
                                                         "discount_fee",
                                                         "数值:discount_fee,-,adjust_fee",
                                                         "total_fee",
                                                         "数值:total_fee,/,num ",
                                                         "sku_properties_name", 
                                                         "item_meal_name",
                                                         "oid",
                                                         "outer_sku_id, ,sku_outer_id",
                                                         "outer_sku_id, ,sku_outer_id", 
                                                         "cid",
                                            "num_iid",
                                            "sku_id",
                                                         "outer_iid",
                                                         "is_oversold",

        };


            // 20 item column names in the same order as s_tradeFullItemField.
            string[] s_tradeFullItemName = new string[]{ 
                                                        "itemID",
                                                         "订单状态",
                                                         "退款状态", 
                                                         "购买数量",
                                                        "标题",
                                                         "单价",
                                                         "优惠金额",
                                                         "系统优惠金额",
                                                         "商品支付",
                                                         "价格",
                                                         "商品属性", 
                                                         "套餐信息",
                                                         "子订单编号",
                                                         "外部系统编号",
                                                         "商家编码", 
                                                         "商品类目",
                                            "商品编号",
                                            "SKU编号",
                                                         "主编码",
                                                         "是否超卖",                                                        

        };
            // 8 service-order field specs; service_id feeds both "外部系统编号" and "服务ID".
            string[] s_tradeItemServiceField = new string[]{ 
                                                         "service_id",                                                      
                                                         "num", 
                                                        "title",
                                                         "price",                                                         
                                                         "total_fee",
                                                         "数值:total_fee,/,num ",
                                                         "oid",
                                                         "service_id"
                                                         };
            // 8 service column names in the same order as s_tradeItemServiceField.
            string[] s_tradeItemServiceName = new string[]{ 
                                                         "外部系统编号",
                                                         "购买数量", 
                                                        "标题",
                                                         "单价",
                                                         "商品支付",
                                                         "价格",
                                                         "子订单编号",
                                                         "服务ID"
                                                        };
            // TradeDic is the first argument's names paired with the second's fields; GetTradeInfo
            // needs all three maps, so Dic must run before it.
            TradeDic = MakeDic(s_tradeFullInfoName, s_tradeFullInfoField);
            ItemDic = MakeDic(s_tradeFullItemName, s_tradeFullItemField);
            ItemServiceDic = MakeDic(s_tradeItemServiceName, s_tradeItemServiceField);
        }

        #endregion

        #region 获取详细订单
        /// <summary>
        /// GetGrderInfo
        /// </summary>
        /// <param name="o">起始行号</param>
        public void GetTradeInfo(object o)
        {
            // Errors from single trades are caught inside the loop; this outer catch only logs
            // setup failures or failures in the merge step, and then the method simply returns.
            try
            {
                string s_tid = null;

                // Empty tables with the result schemas; each holds at most one trade and its items
                // before they are merged and cleared.
                DataTable tempTable = MyTradeList.Clone();
                DataTable tempTable2 = MyTradeInfo.Clone();

                //引入新的参数
                Dictionary<string, string> dic = new Dictionary<string, string>();
                // The detail request is built from scratch rather than from the list request, so
                // only app_key, session, fields, method and an optional url_jump are sent, plus
                // tid per trade.
                dic.Add("app_key", app_key);
                dic.Add("session", session);
                // Asks for full trade data, including orders, service_orders, promotion_details,
                // mark_desc and the is_force_wlb/is_brand_sale flags that the loop below reads.
                dic["fields"] = "buyer_nick, title, type, created, sid, tid, seller_rate, buyer_rate,trade_from,alipay_no,end_time,commission_fee,consign_time ,"
                    + "status , payment, discount_fee, adjust_fee, post_fee, total_fee, pay_time, end_time, modified, consign_time, buyer_obtain_point_fee, "
                    + "point_fee, real_point_fee, received_payment,cod_fee ,commission_fee, buyer_memo, seller_memo, alipay_no, buyer_message, pic_url, "
                    + "iid, num, price, buyer_alipay_no, receiver_name, receiver_state, receiver_city, receiver_district, receiver_address, receiver_zip, "
                    + "receiver_mobile, receiver_phone, buyer_email, seller_alipay_no, seller_mobile, seller_phone, seller_name, seller_email, "
                    + "available_confirm_fee, has_post_fee,cod_fee, cod_status, shipping_type, trade_memo,"
                    + "orders.title, orders.pic_path, orders.price, orders.num, orders.iid, orders.outer_iid,orders.cid,orders.outer_sku_id ,orders.sku_outer_id ,orders.item_outer_id , orders.refund_status, "
                    + "orders.status, orders.oid, orders.total_fee, orders.payment, orders.discount_fee, orders.adjust_fee,orders.num_iid ,orders.sku_properties_name, "
                    + "orders.is_oversold,orders.item_meal_name, item_memo,invoice_name,is_brand_sale,is_force_wlb,is_lgtype,step_trade_status,mark_desc,seller_cod_fee,buyer_cod_fee,promotion_details,service_orders,seller_flag";
                dic.Add("method", "taobao.trade.fullinfo.get");
                // url_jump is sent only when TradeInit found one.
                if (!string.IsNullOrEmpty(url_jump))
                    dic.Add("url_jump", url_jump);

                StringBuilder strBuf = new StringBuilder("");
                int total_do = 0;

                //处理单页面数据
                int page_n = int.Parse(o.ToString());
                // Row count is read on every pass, so the loop covers all rows of MyTradeList_temp
                // from the start index.
                while (page_n < MyTradeList_temp.Rows.Count)
                {
                    try
                    {
                        // One new row per trade; it is added to tempTable only after parsing and
                        // adjustment succeed.
                        DataRow dt = tempTable.NewRow();
                        s_tid = MyTradeList_temp.Rows[page_n]["订单编号"].ToString();
                        downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("正在执行：订单编号:{0} 共{1}/{2}条,请稍等...", s_tid, page_n + 1, MyTradeList_temp.Rows.Count), Operation, step1, "", strBuf.ToString());
                        
                        bool iscompare = true;

                        // iscompare is true unless canVisitTradeItem is 0, and GetSingleTrade
                        // sends a request only when it is false; otherwise str is empty.
                        if (canVisitTradeItem == 0) iscompare = false;

                        // dic is the shared request dictionary; GetSingleTrade sets its tid to
                        // s_tid for this call.
                        string str = GetSingleTrade("taobao.trade.fullinfo.get", dic, s_tid, secrets,
                                                  fileName2, filename_detail, iscompare);

                        // A bad credential ends the whole run; the current trade is not added and
                        // later rows are not visited.
                        if (!string.IsNullOrEmpty(isInvalidKey)) return;
                        // Sets the inherited CanContinue flag to false and stops when the reply
                        // carries CanContinueMsg.
                        if (str.Contains(CanContinueMsg)) { CanContinue = false; return; }

                        // strBuf holds only the current reply, which is also what gets logged when
                        // this trade fails.
                        strBuf.Remove(0, strBuf.Length);
                        strBuf.Append(str);
                        // A trade is tagged "品牌特卖" only when is_force_wlb and is_brand_sale have
                        // equal text and is_force_wlb is "true", so both flags must be "true".
                        if (strBuf.ToString().Contains("is_force_wlb") && strBuf.ToString().Contains("is_brand_sale") && strBuf.ToString().Contains("is_force_wlb"))
                        {
                            if (Common.DataHelper.GetNodeText(strBuf.ToString(), "is_force_wlb") == Common.DataHelper.GetNodeText(strBuf.ToString(), "is_brand_sale")
                                && Common.DataHelper.GetNodeText(strBuf.ToString(), "is_force_wlb") == "true")
                            {
                                dt["特殊订单"] = "品牌特卖";
                            }
                        }

                        // Fills dt from the trade element through TradeDic and appends its order
                        // elements to tempTable2 through ItemDic, tied to s_tid by "订单编号".
                        ParseXml(dt, tempTable2, strBuf.ToString(), "trade", "order", TradeDic, ItemDic, s_tid, "订单编号");

                        // A tagged trade gets the tag put in front of its memo, e.g. memo "x"
                        // becomes "$$$品牌特卖:x".
                        if (!string.IsNullOrEmpty(dt["特殊订单"].ToString()))
                        {
                            dt["订单备注"] = "$$$" + dt["特殊订单"] + ":" + dt["订单备注"];
                        }

                        float service_payment = 0;//服务费

                        ///判断是否导入服务类产品
                        if (canServiceTypeProduct == "1")
                        {
                            // Service orders are parsed as extra item rows using ItemServiceDic.
                            if (strBuf.ToString().Contains("<service_orders"))
                            {
                                // Rows already in tempTable2 are the normal order rows; only rows
                                // appended after this count are marked as service rows.
                                int count = tempTable2.Rows.Count;
                                ParseXml(dt, tempTable2, strBuf.ToString(), "trade", "service_order", TradeDic, ItemServiceDic, s_tid, "订单编号");
                                // Example: 2 order rows give count = 2, so one service row at
                                // index 2 is the only one marked "是".
                                for (int t = count; t < tempTable2.Rows.Count; t++)
                                {
                                    tempTable2.Rows[t]["是否服务"] = "是";
                                }
                            }
                        }
                        else
                        {
                            // When service items are not imported, their cost is taken out of the
                            // paid amount so that the trade total matches the imported items.
                            if (strBuf.ToString().Contains("service_order"))
                            {
                                // A missing payment counts as 0 and a missing num as 1.
                                XmlNodeList nodeList = GetNodeList(strBuf.ToString(), "service_order");
                                foreach (XmlNode xmlNode in nodeList)
                                {
                                    int num = 1;
                                    float payment = 0;
                                    if (xmlNode.SelectSingleNode("payment") != null)
                                    {
                                        payment = float.Parse(xmlNode.SelectSingleNode("payment").InnerText);
                                    }
                                    if (xmlNode.SelectSingleNode("num") != null)
                                    {
                                        num = int.Parse(xmlNode.SelectSingleNode("num").InnerText);
                                    }
                                    // Example: payment 10.00 with num 2 adds 20 to
                                    // service_payment.
                                    service_payment += payment * num;
                                }

                                // With "买家实际支付金额" at 120.00 and services worth 20, the column
                                // becomes "100.00"; a non-numeric value here throws and the trade
                                // is skipped by the catch below.
                                dt["买家实际支付金额"] = (float.Parse(dt["买家实际支付金额"].ToString()) - service_payment).ToString("0.00");
                            }
                        }


                        // Runs after the brand tag, so a memo can end up as
                        // "$$$异常订单：desc,$$$品牌特卖:x".
                        if (strBuf.ToString().Contains("<mark_desc>"))
                        {
                            string desc = Common.DataHelper.GetNodeText(strBuf.ToString(), "mark_desc");
                            if (!string.IsNullOrEmpty(desc))
                            {
                                UpdateRowSource(dt, "$$$异常订单：" + desc + "," + dt["订单备注"].ToString(), "订单备注");
                            }
                        }

                        // Stays "0.00" unless a promotion named "店铺优惠券" has a discount_fee; if
                        // several match, the last one wins.
                        string promotion_fee = "0.00";
                        if (strBuf.ToString().Contains("<promotion_detail>"))
                        {
                            XmlNodeList nodeList = GetNodeList(strBuf.ToString(), "promotion_detail");
                            foreach (XmlNode xmlNode in nodeList)
                            {
                                string promotion_name = "";
                                if (xmlNode.SelectSingleNode("promotion_name") != null)
                                {
                                    promotion_name = xmlNode.SelectSingleNode("promotion_name").InnerText;
                                }
                                if (promotion_name == "店铺优惠券")
                                {
                                    if (xmlNode.SelectSingleNode("discount_fee") != null)
                                    {
                                        promotion_fee = xmlNode.SelectSingleNode("discount_fee").InnerText;
                                    }
                                }
                            }
                        }

                        dt["优惠券金额"] = promotion_fee;

                        // Cleared before the row is added, so a failure after this point logs an
                        // empty reply.
                        strBuf.Remove(0, strBuf.Length);
                        //截取长度
                        if (!string.IsNullOrEmpty(dt["买家留言"].ToString()))
                            if (dt["买家留言"].ToString().Length > 500)
                                dt["买家留言"] = dt["买家留言"].ToString().Substring(0, 500);
                        // The row is added only when every step above succeeded, and only then is
                        // total_do counted.
                        tempTable.Rows.Add(dt);
                        page_n++;
                        total_do++;                    

                    }
                    catch (Exception e)
                    {
                        // The failing trade is logged with its id and raw reply, its partial rows
                        // are dropped, and the loop moves on to the next row.
                        Common.Log.WriteLogs("", "", "", "错误信息:" + e.ToString() + "订单编号:" + s_tid + " 返回数据：" + strBuf.ToString(), filename + "\\单条获取数据错误");
                        // Clears any order rows already parsed for the failed trade so they are
                        // not merged without their trade.
                        tempTable.Clear();
                        tempTable2.Clear();
                        page_n++;
                    }


                    try
                    {
                        #region 合并数据
                        // Merging happens after every trade, not once at the end, and only while
                        // Lock is held; a merge error is logged and the loop continues.
                        lock (Lock)
                        {
                            try
                            {
                                DataTableMergre(MyTradeList, tempTable, MyTradeInfo, tempTable2, "订单编号");
                            }
                            catch (Exception e)
                            {
                                Common.Log.WriteLogs("", "", "", "下载解析订单编号明细," + e.ToString(), filepath_base + "\\运行错误");

                            }
                        }
                        #endregion
                       
                    }
                  
                    finally
                    {
                        // Emptied in every pass, after a merge or a failed merge, so no trade is
                        // merged twice.
                        tempTable.Clear();
                        tempTable2.Clear();
                    }

                }
            }
            catch (Exception ex)
            {
                // Logs the full exception detail together with app_key to rundebug.log in the
                // application folder.
                Common.Log.WriteLogs("", "", "", "ElraTec.GetTradeInfo:" + ex.ToString()
                    + "\r\nMessage" + ex.Message
                    + "\r\nInnerException" + (ex.InnerException == null ? "" : ex.InnerException.ToString())
                    + "\r\nSource" + ex.Source
                    + "\r\nStackTrace" + ex.StackTrace
                    + "\r\nTargetSite" + ex.TargetSite
                    + "\r\n" + app_key, Application.StartupPath + "\\rundebug.log");
            }

        }

        /// <summary>
        /// Fetches one trade's detail reply, or returns an empty string without any request when
        /// IsCompare is true or the key is reported invalid.
        /// </summary>
        public string GetSingleTrade(string method, Dictionary<string, string> req_parms, string tid, string secrets, string fileName2, string filename_detail, bool IsCompare)
        {
            // temp and req_parms are the same dictionary, so the tid, url, nick and rdsid set here
            // stay in the caller's dictionary.
            Dictionary<string, string> temp = req_parms;
            string str = "";
            // The earlier tid is removed so that Add below does not throw on the second and later
            // trades.
            req_parms.Remove("tid");
            temp.Add("tid", tid);
            string errmsg = null;
            // Requests are sent only when IsCompare is false.
            if (!IsCompare)
            {
                // In RDS mode the url is always overwritten with rds_addserver, while nick and
                // rdsid are only added when absent, so their first values stay for the rest of the
                // run.
                if (isrdsproject)
                {
                    if (!temp.ContainsKey("url"))
                    { temp.Add("url", rds_addserver); }
                    else
                    {
                        temp["url"] = rds_addserver;
                    }
                    if (!temp.ContainsKey("nick"))
                    { temp.Add("nick", nick); }
                    if (!temp.ContainsKey("rdsid"))
                    { temp.Add("rdsid",rdsid); }
                }
                // The "tid" argument names the key for this request; errmsg and isInvalidKey come
                // back as out values, isInvalidKey being the instance field.
                str = TaobaoJsonRestClient.RetryApi(temp, "", method,  retryMax, secrets, fileName2, filename_detail, "tid", out errmsg, out isInvalidKey);
                // An invalid key returns an empty string and leaves tid in the dictionary;
                // GetTradeInfo checks isInvalidKey right after and stops.
                if (!string.IsNullOrEmpty(isInvalidKey)) return "";
                // Posts the tid, error text and reply to the progress handler under the step2
                // label.
                downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, step2, errmsg, str);
                // tid is removed after a successful call so that the next trade starts from a
                // dictionary without it.
                req_parms.Remove("tid");
                return str;
            }
            else return str;
        }

        /// <summary>
        /// Fetches full details for every trade in ds and returns fresh copies of the filled trade
        /// and item tables; ds itself is not changed, because only a copy is read.
        /// </summary>
        public DataSet GetTradeInfo2(DataTable ds,DataRow dd ,out Trade_Result result,string runbatch)
        {
            object page_St = 0;
            // Builds the field maps GetTradeInfo needs, on every call.
            Dic();
            MyTradeList_temp = Common.DataSchemas.SetTradeDt();
            MyTradeInfo = Common.DataSchemas.SetTradeItemDt();
            result = new Trade_Result();
            DataSet myDataSet = new DataSet();
            MyTradeList = Common.DataSchemas.SetTradeDt();
            // Replaces the schema table made above with a copy of ds, so GetTradeInfo iterates
            // exactly the caller's rows.
            MyTradeList_temp = ds.Copy();
            DataTable MyTradeItemList_temp = MyTradeInfo.Clone();

            Dictionary<string, string> dic = new Dictionary<string, string>();

            // Fills credentials, RDS settings and log paths; the returned dictionary is not used
            // here.
            dic = TradeInit(dd,runbatch);

            #region 是否启用明细对比，并下载详细信息

            // Without the "启用明细对比" column, canVisitTradeItem keeps its previous value, 1 on a
            // fresh instance.
            if (dd.Table.Columns.Contains("启用明细对比"))
            {
                if (dd["启用明细对比"].ToString() == "1")
                    canVisitTradeItem = 1;
                else canVisitTradeItem = 0;
            }
            int totalsum = ds.Rows.Count;
            // Runs synchronously from row 0, so the tables are complete when it returns.
            GetTradeInfo(page_St);
            #endregion
      
                // An invalid key gives null with the key message; other failures inside
                // GetTradeInfo only show up as missing rows.
                if (!string.IsNullOrEmpty(isInvalidKey)) { result.errmsg =  isInvalidKey; return null; } 
                // Reports the input row count twice, as done/total, whether or not every trade
                // succeeded.
                downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("执行完成：共{0}/{1}", MyTradeList_temp.Rows.Count, MyTradeList_temp.Rows.Count), Operation, step1, "", "");
                // Copies keep the returned DataSet separate from the instance tables, which the
                // next GetTrade or GetTradeInfo2 call replaces or clears.
                myDataSet.Tables.Add(MyTradeList.Copy());
                myDataSet.Tables.Add(MyTradeInfo.Copy());
                return myDataSet;

        } 

        #endregion
    }
}
