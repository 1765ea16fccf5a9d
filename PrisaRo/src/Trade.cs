using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using DortaRo;
using System.Windows.Forms;
using DortaRo.Common;
using System.Threading;
using System.Data;
using System.Xml;
using System.Net;
using System.IO;

namespace PrisaRo
{
    /// <summary>
    /// Fields such as filepath, filepath_base, filename, retryMax, downInfoHandler and Operation
    /// are used here without being declared, so they come from the base types.
    /// </summary>
    public class Trade : EdbDataCheck, ITrade
    {
        /// <summary>
        /// Sent as the "counts" request parameter and used as the divisor when the order total is
        /// turned into a page count, so both must stay in step.
        /// </summary>
        private const int page_size = 20;

        #region 初始化路径,接口参数

        private const string step1 = "订单列表下载中";
        private const string step2 = "订单详情下载中";

        /// <summary>
        /// Last page GetTrade will request; 999999 stands for no limit until GetTrade reads "结束页码"
        /// and clamps it to the real page count.
        /// </summary>
        private int page_Max_do = 999999;
        private int page_now = 1; 
        /// <summary>
        /// Set by GetPageSplit to total_count / page_size + 1.
        /// </summary>
        private int page_Max = 999999;
        private readonly Dictionary<string, string> nodeDic = new Dictionary<string, string>();
        public string Lock = "LOCK";
        /// <summary>
        /// Filled by Dic through MakeDic from the parallel field arrays; reassigned on every Dic
        /// call.
        /// </summary>
        private Dictionary<string, string> TradeDic = new Dictionary<string, string>();
        private Dictionary<string, string> ItemDic = new Dictionary<string, string>();
        /// <summary>
        /// Set by TradeInit with TryGetValue, so any key missing from the configuration leaves its
        /// field null.
        /// </summary>
        private string last_modify_st_time;
        private string last_modify_en_time;
        private string url;
        private string token;
        private string act;
        private string api_version;
        private string username;
        private string pwd;

        /// <summary>
        /// 订单主表
        /// </summary>
        private DataTable MyTradeList;

        /// <summary>
        /// 订单主表
        /// </summary>
        private DataTable MyTradeList_temp;

        /// <summary>
        /// 信息表
        /// </summary>
        private DataTable MyTradeInfo;

        /// <summary>
        /// Detail log path built in TradeInit; GetPageSplit passes it to RetryApi as the file for
        /// failed requests.
        /// </summary>
        private string fileName2;

        /// <summary>
        /// Set runs first with the row, the label "订单下载" and the batch; the paths below are built
        /// afterwards from filepath and filepath_base. The returned dictionary is the request
        /// parameter set that callers go on to edit and sign, while the fields keep the connection
        /// values for later calls.
        /// </summary>
        public Dictionary<string, string> TradeInit(DataRow dr, string runbatch)
        {
            Set(dr, "订单下载", runbatch);

            fileName2 = filepath + "订单明细";
            this.filename_detail = this.filepath_base + "订单明细";
            this.filename_list = this.filepath_base + "订单下载";

            Dictionary<string, string> ParamContent = Init.InitTradeList(dr);
            ParamContent.TryGetValue("last_modify_st_time", out last_modify_st_time);
            ParamContent.TryGetValue("last_modify_en_time", out last_modify_en_time);
            ParamContent.TryGetValue("url", out url);
            ParamContent.TryGetValue("token", out token);
            ParamContent.TryGetValue("act", out act);
            ParamContent.TryGetValue("api_version", out api_version);
            ParamContent.TryGetValue("username", out username);
            ParamContent.TryGetValue("password", out pwd);
            return ParamContent;
        }

        /// <summary>
        /// Hands the read to Log.ReadLog, which also reports a count through DelCount.
        /// </summary>
        public DataTable GetFailRequest(string filename, out int DelCount)
        {
            return Log.ReadLog(filename, out DelCount);
        }

        /// <summary>
        /// Builds the two field maps. TradeField and TradeFieldReal are paired by position, as are
        /// ItemField and ItemFieldReal, so an entry added to one array must be added at the same
        /// index in its partner.
        /// </summary>
        public void Dic()
        {
            // Position i here pairs with position i of TradeFieldReal; for example order_status
            // lines up with 物流序号 and shipping_status with 聊天工具类型, the same columns AddList writes
            // those codes into.
            string[] TradeField ={ "order_sn","user_name","email",
                    "zipcode","preferential","order_amount",
                "preferential","province","city","district",
                "goods_amount","shipping_name","add_time",
                "address","mobile", "consignee", "tel", "order_status",
                "shipping_status","pay_status",
                "pay_time",
                "shipping_time",
                
                "goods_amount",
              
                "confirm_time",
                "inv_payee",
                "inv_content",
                 "goods_amount"};
            string[] TradeFieldReal ={
                    "订单编号",
                    "买家会员名",
                    "买家邮件地址",
                    "收货人邮编",
                    "买家备注",
                    "买家应付货款",
                     "优惠金额",
                    "收货人省份",
                    "收货人城市",
                    "收货人地区",
                    "商品金额",
                    "物流公司",
                    "订单创建时间",
                    "收货人详细地址",
                    "联系手机",
                    "收货人姓名",
                    "联系电话",
                     "物流序号",
                     "聊天工具类型",
                     "结帐状态",
                     "订单付款时间",
                     "发货时间",
        
                    "买家实际支付金额",
                    "修改时间",
                    "发票抬头",
                    "发票内容",
                     "总金额"
                    
                    
                };

            // Empty strings mark display columns that have no API field; each array has 14 entries
            // so the pairing by index holds.
            string[] ItemField ={ 
                    "goods_id", "",  "goods_id", "goods_name","","goods_price","goods_number",
                    "goods_attr_id","", "product_sn","order_sn",
                    "order_status",
                    "goods_attr",
                    ""
                    
                };
            string[] ItemFieldReal ={ 
                    "itemID", "订单编号",  "服务ID", "标题","商家编码","单价","购买数量",
                    "是否服务","外部系统编号", "主编码","订单编号" ,
                    "订单状态",
                    "商品属性",
                    "商品编号"
                    
                };

            TradeDic = MakeDic(TradeFieldReal, TradeField);
            ItemDic = MakeDic(ItemFieldReal, ItemField);

        }
        #endregion
        #region 分页
        /// <summary>
        /// Asks the API for the order total and splits it into pages with PageSplit. When "操作类型" is
        /// "同步订单", operate_type becomes "增量" and is passed on to PageSplit. The credential check
        /// returns {0:0} with errmsg set. The request is retried retryMax * 10 times, ten times the
        /// retries GetTrade uses.
        /// </summary>
        public Dictionary<int, int> GetPageSplit(DataRow dr, out string errmsg, string status, out int split_Time, out int split_TimeB)
        {
            int total_count = 0;
            Dictionary<string, string> ParamContent = TradeInit(dr, null);
            string saveFilepath = string.Empty;
            string operate_type = string.Empty;
            if (dr["操作类型"].ToString() == "同步订单") operate_type = "增量";
            Dictionary<int, int> dic_split = new Dictionary<int, int>();
            errmsg = null;
            split_Time = split_TimeB = 0;
            // The stored time window is converted with ConvertToPHPDateTime before it is sent.
            ParamContent["last_modify_st_time"] = ConvertToPHPDateTime(last_modify_st_time);
            ParamContent["last_modify_en_time"] = ConvertToPHPDateTime(last_modify_en_time);
            ParamContent["counts"] = page_size.ToString();
            // Unlike GetTrade, each status code is added only when getStatus produced a non-empty
            // value for it.
            if (!string.IsNullOrEmpty(status))
            {
                string order_status = string.Empty;
                string pay_status = string.Empty;
                string shipping_status = string.Empty;
                getStatus(status, out order_status, out pay_status, out shipping_status);
                if (!string.IsNullOrEmpty(order_status))
                {
                    ParamContent.Add("order_status", order_status);
                }
                if (!string.IsNullOrEmpty(pay_status))
                {
                    ParamContent.Add("pay_status", pay_status);
                }
                if (!string.IsNullOrEmpty(shipping_status))
                {
                    ParamContent.Add("shipping_status", shipping_status);
                }
            }
            // "url" is the endpoint, not a parameter, so it is dropped before signing and never
            // appears in the posted body.
            ParamContent.Remove("url");
            // The signature covers every entry present at this point, so a parameter changed
            // afterwards needs a new signature, as GetTrade does for each page.
            string signture = EncryptUtil.Signature(ParamContent, token, "ac");
            ParamContent["ac"] = signture;
            if (string.IsNullOrEmpty(url))
            {
                dic_split.Add(0, 0);
            }
            Check.CheckRight(username, pwd, token, url, out errmsg);
            if (!string.IsNullOrEmpty(errmsg))
            {
                dic_split.Add(0, 0);
                return dic_split;
            }
            StringBuilder xmlstr = new StringBuilder();
            xmlstr.Append(JsonRestClient.RetryApi(ParamContent, "post", "获取分页方法", retryMax * 10, "", filename, fileName2, "info", out saveFilepath, url));
            // A reply counts only if it is longer than 10 characters and contains "<counts>";
            // otherwise total_count stays 0 and PageSplit receives 0.
            if (xmlstr.Length > 10 && xmlstr.ToString().Contains("<counts>"))
            {
                string str = xmlstr.ToString().Trim();
                xmlstr.Remove(0, xmlstr.Length);
                total_count = EdbDataCheck.Gettotalcount(str, "counts");
                // Integer division plus one: 45 orders give 45 / 20 + 1 = 3 pages, and 40 orders
                // also give 3.
                page_Max = total_count / page_size + 1;
            }
            xmlstr.Remove(0, xmlstr.Length);
            dic_split = PageSplit(total_count, page_size, operate_type, out split_Time, out  split_TimeB);
            return dic_split;
        }

        #endregion

        /// <summary>
        /// 订单下载方法
        /// </summary>
        /// <param name="dr">datatable参数</param>
        /// <returns></returns>
        public DataSet GetTrade(DataRow dr, out Trade_Result result, string runbatch, string status, bool is_Guard)
        {
            // Everything runs inside one try block. On any exception it logs to
            // ECShop_rundebug.log under the startup folder, puts the exception text in
            // result.errmsg, clears the paths and runmsg, sets the row's "同步方式" to "正常" through
            // UpdateRowSource, and returns an empty DataSet. On success the DataSet holds the
            // order table and the line table.
            try
            {
                result = new Trade_Result();
                int total_count = 0;
                #region 初始化
                DataSet ds = new DataSet();
                // Fresh tables on every call, so rows from an earlier download are not carried
                // into this one; MyTradeInfo must exist before AddList runs because AddList adds
                // line rows to it directly.
                MyTradeList = DataSchemas.SetTradeDt();
                MyTradeList_temp = DataSchemas.SetTradeDt();
                 MyTradeInfo = DataSchemas.SetTradeItemDt();
                result.runmsg = null;
                Dictionary<string, string> ParamContent = TradeInit(dr, runbatch);
                string fail_req = string.Empty;
                result.filepath = filepath;
                FileIO.CreateFilePath(filepath);  //判断存在这部路径
                // Rebuilds the field maps before any reply is parsed.
                this.Dic();//添加订单返回字段
                //获取开始、结束页码
                int start_page = 0;
                ParamContent.Remove("url");
                // A blank or non-numeric cell leaves 0, which the two lines below turn into the
                // defaults: blank "开始页码" and "结束页码" mean pages 1 to 999999 before the clamp.
                int.TryParse(getRowColValue(dr, "开始页码"), out start_page);
                int.TryParse(getRowColValue(dr, "结束页码"), out page_Max_do);
                if (page_Max_do == 0) page_Max_do = 999999;
                if (start_page == 0) start_page = 1;//默认从第1页开始获取订单
                ParamContent["last_modify_st_time"] = ConvertToPHPDateTime(last_modify_st_time);
                ParamContent["last_modify_en_time"] = ConvertToPHPDateTime(last_modify_en_time);
                result.filepath_base = filepath_base;
                #endregion

                //检查用户权限
                Check.CheckRight(username, pwd, token, url, out result.errmsg);
                // An error from the credential check stops the download; the caller gets an empty
                // DataSet and the message in result.errmsg.
                if (!string.IsNullOrEmpty(result.errmsg)) return new DataSet();
                if (!string.IsNullOrEmpty(status))
                {
                    string order_status = "";
                    string pay_status = "";
                    string shipping_status = "";
                    getStatus(status, out order_status, out pay_status, out shipping_status);
                    // Unlike GetPageSplit, this branch adds all three keys even when a code is
                    // empty, so empty values are sent and signed; it skips them only when all
                    // three codes are "0".
                    if (order_status == "0" && pay_status == "0" && shipping_status == "0")
                    { //排除未确认未付款订单
                    }
                    else
                    {
                        ParamContent.Add("order_status", order_status);
                        ParamContent.Add("pay_status", pay_status);
                        ParamContent.Add("shipping_status", shipping_status);
                    }
                }
                string signture = EncryptUtil.Signature(ParamContent, token, "ac");
                ParamContent["ac"] = signture;
                StringBuilder xmlstr = new StringBuilder("");
                // This first request carries no "pages" entry; it is used just to read the order
                // total.
                xmlstr.Append(JsonRestClient.RetryApi(ParamContent, "post", "获取订单列表", retryMax, "", filename, filename_list, "info", out fail_req, url));
                int page_cycles_max = 0;
                if (xmlstr.Length > 10 && xmlstr.ToString().Contains("<counts>"))
                {
                    string str = xmlstr.ToString().Trim();
                    xmlstr.Remove(0, xmlstr.Length);
                    total_count = EdbDataCheck.Gettotalcount(str, "counts");
                    // Same page formula as GetPageSplit: 45 orders with page_size 20 give 3 pages.
                    page_cycles_max = total_count / page_size + 1;
                }
                xmlstr.Remove(0, xmlstr.Length);
                // If the total could not be read, page_cycles_max is 0, page_Max_do becomes 0 and
                // the page loop below does not run.
                if (page_cycles_max < page_Max_do) page_Max_do = page_cycles_max;
                // Page size is added after the count request and before the page loop, and is
                // signed together with each page number.
                ParamContent["counts"] = page_size.ToString();
                // Walks pages from the last down to start_page, stopping at page 1. Example: start
                // page 2 and 3 pages in total request page 3, then page 2.
                for (int i = page_Max_do; i > start_page - 1 && i > 0; i--)
                {
                    string failReq = "";
                    ParamContent["pages"] = i.ToString();
                    // Recomputed for every page because "pages" changed; the new value replaces
                    // the previous signature.
                    ParamContent["ac"] = EncryptUtil.Signature(ParamContent, token, "ac");
                    StringBuilder str = new StringBuilder();
                    // invokeAPI posts whatever method string is given; the empty method here only
                    // changes what is written to the logs.
                    str.Append(JsonRestClient.RetryApi(ParamContent, "", "获取订单下载", retryMax, "", filename, filename_list, "data_info", out failReq, url));
                    if (str.Length > 10 && str.ToString().Contains("<counts>"))
                    {
                        // Order rows from every page go into MyTradeList_temp. A reply without
                        // "<counts>" adds no rows and sends no progress message.
                        AddList(MyTradeList_temp, str.ToString().Trim(), "item", nodeDic,"info");
                        downInfoHandler.Progress(downLoaderInfo, start_page, i, string.Format("单据状态:{0}{1}", string.IsNullOrEmpty(status) ? "默认状态" : status, string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。",total_count, start_page, page_Max_do,page_cycles_max,i)), Operation, step1, failReq, str.ToString());
                        downInfoHandler.PostMsg(downLoaderInfo, string.Format("单据状态:{0}{1}", string.IsNullOrEmpty(status) ? "默认状态" : status, string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。",total_count, start_page, page_Max_do,page_cycles_max,i)), Operation, step1, failReq, str.ToString());
                    }
                    str.Remove(0, str.ToString().Length);
                    ParamContent.Remove("page_no");
                }
                // Summary for the caller; a blank "同步方式" is reported as "普通".
                result.runmsg = string.Format("同步方式:{0},共{1}条订单,开始页码{2},结束页码{3},时间段内共{4}页,每页{5}条", string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString(), total_count, start_page, page_Max_do, page_cycles_max, page_size);
                ds.Tables.Add(MyTradeList_temp);
                ds.Tables.Add(MyTradeInfo);
                return ds;

            }
            catch (Exception ex)
            {
                result = new Trade_Result();
                Log.WriteLogs("ecshop同步订单", "同步订单", "", ex.ToString(), Application.StartupPath + "\\ECShop_rundebug.log");
                result.errmsg = ex.ToString();
                path = null;
                result.runmsg = null;
                result.filepath_base = null;
                UpdateRowSource(dr, "正常", "同步方式");
                return new DataSet();
            }
        }

        /// <summary>
        /// 客服查单
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public DataSet GetTradeClient(DataRow dr, string runbatch, string status, string tid, string seller_nick)
        {
            // This platform has no single-order lookup: it reports that through the progress
            // handler and returns null, so callers must allow a null DataSet.
            downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("此平台不支持客服查单功能！"), Operation, step1, "", "");
            return null;
        }
        #region 其他方法
        /// <summary>
        /// 将状态映射为ECShop中的状态
        /// </summary>
        /// <param name="status"></param>
        /// <param name="order_status"></param>
        /// <param name="pay_status"></param>
        /// <param name="shipping_status"></param>
        public void getStatus(string status, out string order_status, out string pay_status, out string shipping_status)
        {
            // All three codes start empty, and an unknown label leaves them all empty. The codes
            // are the same strings AddList checks when it maps a reply back to a label; for
            // example "已发货" sets pay_status "2" and shipping_status "1", which AddList reads back
            // as "已发货".
            order_status = string.Empty;
            pay_status = string.Empty;
            shipping_status = string.Empty;
            switch (status)
            {
                case "已付款等待卖家发货":
                    pay_status = "2";
                    break;
                case "已确认已付款":
                    pay_status = "2";
                    order_status = "1";
                    break;
                case "等待买家付款":
                    order_status = "1";
                    pay_status = "0";
                    break;
                case "已发货":
                    pay_status = "2";//已付款
                    shipping_status = "1";//已发货
                    break;
                case "已取消":
                    order_status = "3";//取消
                    break;
                case "交易成功":
                    shipping_status = "2";
                    pay_status = "2";
                    break;
                case "已取消1"://无效
                    order_status = "2";
                    break;
                case "未确认未付款"://排除
                    order_status = "0";
                    break;
                case "退款退货交易":
                    shipping_status = "5";
                    break;
                case "交易关闭":
                    shipping_status = "4";
                    break;
                case "货到付款":
                    pay_status = "4";
                    break;
                default:
                    shipping_status = "";
                    order_status = "";
                    pay_status = "";
                    break;
            }
        }
        /// <summary>
        /// 格式化返回订单item的值
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dd"></param>
        public void AddList(DataTable dt, string dd, string item, Dictionary<string, string> nodeDic, string parentNode)
        {
            // Parses one page of XML. Each element named by item whose grandparent is named
            // parentNode becomes one order row in dt, and each descendant "item" element of that
            // order becomes one line row in MyTradeInfo. Only XmlException is caught here; a
            // number that double.Parse rejects throws out to the caller.
            try
            {
                // Empty text, or text without the parent node name, is ignored before any parsing
                // is tried.
                if (string.IsNullOrEmpty(dd)) return;
                if (!dd.Contains(parentNode)) return;
                // Low control characters are replaced with spaces before LoadXml, which would
                // reject them.
                string temp1 = ReplaceLowOrderASCIICharacters(dd);
                XmlDocument doc = new XmlDocument();
                // With no resolver, external entities and DTDs in the reply are not fetched.
                doc.XmlResolver = null;
                doc.LoadXml(temp1);
                XmlNodeList Nodes = doc.GetElementsByTagName(item);
                foreach (XmlNode Node in Nodes)
                {
                    // The grandparent test separates order elements from the line "item" elements
                    // nested inside them, which the document-wide search also returns.
                    string findstr = Node.ParentNode.ParentNode.Name;
                    if (findstr == parentNode)//查找子节点
                    {
                        XmlElement xmlNode = (XmlElement)Node;
                        XmlNodeList xmlNodesList = xmlNode.GetElementsByTagName("item");

                        double total = 0;
                        double postFee = 0;
                        double price = 0;
                        DataRow dnewRow = dt.NewRow();
                        // SetMd5Value is given the order element's whole InnerText and the column
                        // 校验码, before any other column is filled.
                        EdbDataCheck.SetMd5Value(dnewRow, Node.InnerText, "校验码");
                        #region 初始化
                        string shipping_status = string.Empty;
                        string pay_status = string.Empty;
                        string order_status = string.Empty;

                        string add_time = string.Empty;
                        string confirm_time = string.Empty;
                        string fee = string.Empty;
                        string pay_time = string.Empty;
                        string shipping_time = string.Empty;
                        string goods_amount = string.Empty;


                        string order_sn = string.Empty;
                        string trade_order_status = string.Empty;

                        string trade_note = string.Empty;
                        string access_number = string.Empty;//物流序号

                        string shipping_name = string.Empty;
                        string tid = string.Empty;
                        string best_time = string.Empty;
                        string postscrit = string.Empty;
                        string address = string.Empty;
                        #endregion

                        // Raw codes, times and amounts are kept in locals because the status
                        // label, time conversion and totals below depend on them.
                        if (Node.SelectSingleNode("shipping_status") != null) shipping_status = Node.SelectSingleNode("shipping_status").InnerText;
                        if (Node.SelectSingleNode("pay_status") != null) pay_status = Node.SelectSingleNode("pay_status").InnerText;
                        if (Node.SelectSingleNode("order_status") != null) order_status = Node.SelectSingleNode("order_status").InnerText;

                        if (Node.SelectSingleNode("add_time") != null) add_time = Node.SelectSingleNode("add_time").InnerText;
                        if (Node.SelectSingleNode("confirm_time") != null) confirm_time = Node.SelectSingleNode("confirm_time").InnerText;
                        if (Node.SelectSingleNode("fee") != null) fee = Node.SelectSingleNode("fee").InnerText;
                        if (Node.SelectSingleNode("pay_time") != null) pay_time = Node.SelectSingleNode("pay_time").InnerText;
                        if (Node.SelectSingleNode("shipping_time") != null) shipping_time = Node.SelectSingleNode("shipping_time").InnerText;
                        if (Node.SelectSingleNode("goods_amount") != null) goods_amount = Node.SelectSingleNode("goods_amount").InnerText;

                        if (Node.SelectSingleNode("order_sn") != null) tid = Node.SelectSingleNode("order_sn").InnerText;
                        dnewRow["订单编号"] = tid;
                        // A present but empty user_name becomes "会员名空"; a missing element becomes
                        // "匿名购买".
                        if (Node.SelectSingleNode("user_name") != null)
                        {
                            dnewRow["买家会员名"] = Node.SelectSingleNode("user_name").InnerText;
                            if (dnewRow["买家会员名"].ToString() == "")
                            {
                                dnewRow["买家会员名"] = "会员名空";
                            }
                        }
                        else
                        {
                            dnewRow["买家会员名"] = "匿名购买";
                        }
                        if (Node.SelectSingleNode("address") != null) address = Node.SelectSingleNode("address").InnerText;
                        if (Node.SelectSingleNode("consignee") != null) dnewRow["收货人姓名"] = Node.SelectSingleNode("consignee").InnerText;
                        if (Node.SelectSingleNode("tel") != null) dnewRow["联系电话"] = Node.SelectSingleNode("tel").InnerText;
                        if (Node.SelectSingleNode("mobile") != null) dnewRow["联系手机"] = Node.SelectSingleNode("mobile").InnerText;
                        if (Node.SelectSingleNode("email") != null) dnewRow["买家邮件地址"] = Node.SelectSingleNode("email").InnerText;
                        if (Node.SelectSingleNode("zipcode") != null) dnewRow["收货人邮编"] = Node.SelectSingleNode("zipcode").InnerText;
                        if (Node.SelectSingleNode("postscript") != null) postscrit = Node.SelectSingleNode("postscript").InnerText;
                        // 买家应付货款 takes goods_amount, not order_amount.
                        if (Node.SelectSingleNode("goods_amount") != null) dnewRow["买家应付货款"] = Node.SelectSingleNode("goods_amount").InnerText;
                        if (Node.SelectSingleNode("preferential") != null) dnewRow["优惠金额"] = Node.SelectSingleNode("preferential").InnerText;
                        if (Node.SelectSingleNode("province") != null) dnewRow["收货人省份"] = Node.SelectSingleNode("province").InnerText;
                        if (Node.SelectSingleNode("city") != null) dnewRow["收货人城市"] = Node.SelectSingleNode("city").InnerText;
                        if (Node.SelectSingleNode("district") != null) dnewRow["收货人地区"] = Node.SelectSingleNode("district").InnerText;
                        dnewRow["商品金额"] = goods_amount;
                        // The shipping code is stored under 聊天工具类型, and the order code under 物流序号
                        // further down, matching the pairs in Dic.
                        if (Node.SelectSingleNode("shipping_status") != null) dnewRow["聊天工具类型"] = Node.SelectSingleNode("shipping_status").InnerText;
                        if (Node.SelectSingleNode("shipping_name") != null)
                        {
                            shipping_name = Node.SelectSingleNode("shipping_name").InnerText;
                            dnewRow["物流公司"] = Node.SelectSingleNode("shipping_name").InnerText;
                        }
                        if (Node.SelectSingleNode("best_time") != null) best_time = Node.SelectSingleNode("best_time").InnerText;
                        // Example: postscript "尽快" and best_time "下午" give "尽快(配送时间：下午)"; with
                        // both missing the text is "(配送时间：)".
                        dnewRow["买家留言"] = postscrit + "(配送时间：" + best_time.ToString() + ")";
                        // Joined with no separators: province + city + district + address +
                        // zipcode.
                        dnewRow["收货地址"] = dnewRow["收货人省份"].ToString() + dnewRow["收货人城市"].ToString() + dnewRow["收货人地区"].ToString() + address + dnewRow["收货人邮编"].ToString();

                        float freight = 0;
                        float payment = 0;
                        float total_amount = 0;
                        if (Node.SelectSingleNode("money_paid") != null) float.TryParse(Node.SelectSingleNode("money_paid").InnerText, out payment);
                        if (Node.SelectSingleNode("order_amount") != null) float.TryParse(Node.SelectSingleNode("order_amount").InnerText, out total_amount);
                        float.TryParse(fee, out freight);
                        // Paid amount is goods + fee − discount. A missing, empty or unparseable
                        // amount counts as 0. Example: 100 + 10 − 5 = 105.
                        decimal paidGoods, paidFee, paidDiscount;
                        decimal.TryParse(goods_amount, out paidGoods);
                        decimal.TryParse(fee, out paidFee);
                        // The discount is read back from the row, so the "preferential" assignment
                        // above must run before this line.
                        decimal.TryParse(dnewRow["优惠金额"].ToString(), out paidDiscount);
                        dnewRow["买家实际支付金额"] = paidGoods + paidFee - paidDiscount;
                        // The raw fee text is stored as is, and is empty when the element is
                        // missing.
                        dnewRow["买家应付邮费"] = fee;
                        if (Node.SelectSingleNode("inv_payee") != null) dnewRow["发票抬头"] = Node.SelectSingleNode("inv_payee").InnerText;
                        if (Node.SelectSingleNode("inv_content") != null) dnewRow["发票内容"] = Node.SelectSingleNode("inv_content").InnerText;
                        if (Node.SelectSingleNode("order_status") != null) dnewRow["物流序号"] = Node.SelectSingleNode("order_status").InnerText;
                        if (Node.SelectSingleNode("pay_status") != null) dnewRow["结帐状态"] = Node.SelectSingleNode("pay_status").InnerText;
                        if (Node.SelectSingleNode("to_buyer") != null)
                        {
                            trade_note = Node.SelectSingleNode("to_buyer").InnerText;
                            // The note is the shipping name in parentheses followed by the
                            // to_buyer text; it is written only when to_buyer exists.
                            dnewRow["订单备注"] = "(" + shipping_name + ")" + trade_note;
                        }
                        // Times of 5 characters or fewer, such as "0" or empty, leave the column
                        // unset; longer values go through ConvertToWin.
                        if (add_time.Length > 5) dnewRow["订单创建时间"] = ConvertToWin(add_time);
                        if (confirm_time.Length > 5) dnewRow["修改时间"] = ConvertToWin(confirm_time);
                        if (pay_time.Length > 5) dnewRow["订单付款时间"] = ConvertToWin(pay_time);
                        if (shipping_time.Length > 5) dnewRow["发货时间"] = ConvertToWin(shipping_time);
                        #region 订单状态
                        // The checks run in order and a later match overwrites an earlier one.
                        // Example: pay 2, order 1, shipping 2 passes through "已付款等待卖家发货" and
                        // "已确认已付款" and ends as "交易成功"; pay_status "4" overrides everything as
                        // "货到付款". With no match the label is empty.
                        if (pay_status == "2") trade_order_status = "已付款等待卖家发货";
                        if (pay_status == "2" && order_status == "1") trade_order_status = "已确认已付款";
                        if (order_status == "1" && pay_status == "0") trade_order_status = "等待买家付款";
                        if (shipping_status == "1" && pay_status == "2") trade_order_status = "已发货";
                        if (order_status == "3") trade_order_status = "已取消";
                        if (shipping_status == "2" && pay_status == "2") trade_order_status = "交易成功";
                        if (order_status == "2") trade_order_status = "已取消";
                        if (order_status == "0") trade_order_status = "未确认未付款";
                        if (shipping_status == "5") trade_order_status = "退款退货交易";
                        if (shipping_status == "4") trade_order_status = "交易关闭";
                        if (pay_status == "4") trade_order_status = "货到付款";
                        dnewRow["订单状态"] = trade_order_status;
                        #endregion
                        if (trade_order_status == "货到付款")
                        {
                            dnewRow["订单类型"] = "货到付款";
                        }
                        // double.Parse throws on text that is not a number; that is not an
                        // XmlException, so it reaches GetTrade's handler.
                        if (goods_amount.Length > 0)
                        {
                            total = double.Parse(goods_amount);
                        }
                        if (fee.Length > 0)
                        {
                            postFee = double.Parse(fee);
                        }
                        // 总金额 holds goods_amount alone, or 0 when it is empty.
                        dnewRow["总金额"] = total;
                        #region 订单详情
                        int goods_no = 0;
                        double skuSunNum = 0;
                        // Each descendant "item" element of the order becomes one row in
                        // MyTradeInfo.
                        foreach (XmlNode itmenode in xmlNodesList)
                        {
                            // Defaults to 1 so price columns are still filled when goods_number is
                            // missing; an unparseable goods_number sets it to 0 and leaves them
                            // empty.
                            int sku_no = 1;
                            float market_price = 0;
                            float sku_price = 0;
                            string itemfind = itmenode.ParentNode.Name;


                            string product_id = "";
                            string machining = "";
                            DataRow dnewItemRow = MyTradeInfo.NewRow();
                            if (itmenode.SelectSingleNode("goods_name") != null)
                            {
                                dnewItemRow["标题"] = itmenode.SelectSingleNode("goods_name").InnerText;
                                // Counts lines that have a goods_name; the running count is
                                // written to 宝贝种类.
                                goods_no++;
                            }
                            if (itmenode.SelectSingleNode("product_id") != null)
                            {
                                product_id = itmenode.SelectSingleNode("product_id").InnerText;
                            }
                            // product_id "0" takes the merchant code from goods_sn; any other
                            // value, including a missing product_id, takes it from product_sn.
                            if (product_id == "0")
                            {
                                if (itmenode.SelectSingleNode("goods_sn") != null)
                                {
                                    machining = itmenode.SelectSingleNode("goods_sn").InnerText;
                                }
                            }
                            else
                            {
                                if (itmenode.SelectSingleNode("product_sn") != null)
                                {
                                    machining = itmenode.SelectSingleNode("product_sn").InnerText;
                                }
                            }
                            if (itmenode.SelectSingleNode("goods_attr") != null)
                            {
                                dnewItemRow["商品属性"] = itmenode.SelectSingleNode("goods_attr").InnerText;
                            }
                            if (itmenode.SelectSingleNode("goods_price") != null)
                            {
                                float.TryParse(itmenode.SelectSingleNode("goods_price").InnerText, out sku_price);
                            }
                            if (itmenode.SelectSingleNode("goods_number") != null)
                            {
                                int.TryParse(itmenode.SelectSingleNode("goods_number").InnerText, out sku_no);
                                string num = itmenode.SelectSingleNode("goods_number").InnerText;
                                dnewItemRow["购买数量"] = num;
                                // The quantity total uses double.Parse, which throws on empty or
                                // non-numeric text.
                                skuSunNum += double.Parse(num);
                            }
                            if (itmenode.SelectSingleNode("market_price") != null)
                            {
                                float.TryParse(itmenode.SelectSingleNode("market_price").InnerText, out market_price);
                            }
                            if (itmenode.SelectSingleNode("goods_id") != null)
                            {
                                // product_id is replaced by goods_id here, so the earlier value
                                // only chooses where the merchant code comes from, and 商品编号 and
                                // itemID hold goods_id.
                                product_id = itmenode.SelectSingleNode("goods_id").InnerText;
                            }
                            if (sku_no > 0)
                            {
                                // Two decimals: a price of 12.5 becomes "12.50".
                                dnewItemRow["单价"] = sku_price.ToString("0.00");
                                dnewItemRow["价格"] = sku_price.ToString("0.00");
                                dnewItemRow["系统优惠金额"] = "0.00";
                            }

                            dnewItemRow["订单编号"] = tid;
                            dnewItemRow["商家编码"] = machining;
                            dnewItemRow["外部系统编号"] = machining;
                            dnewItemRow["商品编号"] = product_id;
                            dnewItemRow["itemID"] = product_id;
                            // The line value is set only when the table defines an MD5 column.
                            if (MyTradeInfo.Columns.Contains("MD5")) EdbDataCheck.SetMd5Value(dnewItemRow, itmenode.InnerText, "MD5");

                            MyTradeInfo.Rows.Add(dnewItemRow);
                            // These order totals accumulate over all lines of the order.
                            dnewRow["宝贝总数量"] = skuSunNum.ToString();
                            dnewRow["宝贝种类"] = goods_no.ToString();
                        }
                        #endregion

                        // The order row is added after its lines so that 宝贝总数量 and 宝贝种类 hold final
                        // values.
                        dt.Rows.Add(dnewRow);
                    }
                }
            }
            catch (XmlException ex)
            {
                Log.WriteLogs("ecshop同步订单", "同步订单", "", ex.Message + "." + ex.StackTrace + "原始数据:" + dd, Application.StartupPath + "\\ECShop_rundebug.log");
            }
        }
        /// <summary>
        /// 获取订单总数
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public int Gettotalcount_1(string xmlNode, string nodeName)
        {
            // Returns 0 for empty input. It looks for nodeName elements that contain a child of
            // the same name; when several match, the last one wins.
            if (string.IsNullOrEmpty(xmlNode) || string.IsNullOrEmpty(nodeName)) return 0;
            int total_count = 0;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlNode);
                XmlNodeList Nodes = doc.GetElementsByTagName(nodeName);
                foreach (XmlNode Node in Nodes)
                {
                    if (Node.SelectSingleNode(nodeName) != null)
                    {
                        total_count = int.Parse(Node.SelectSingleNode(nodeName).InnerText);
                    }

                }
            }
            catch (Exception ex)
            {
                // If LoadXml or int.Parse fails, the text is cut by hand. The 8 is the length of
                // "<counts>", so this reads the text between the first "<counts>" and "</counts>";
                // "<r><counts>45</counts>" gives Substring(11, 2) = "45".
                if (xmlNode.Contains(nodeName))
                {
                    int indexstart = xmlNode.IndexOf("<" + nodeName + ">");
                    int indexend = xmlNode.IndexOf("</" + nodeName + ">");
                    if (indexstart > 1 || indexend > 1)
                    {
                        string first_num = xmlNode.Substring(indexstart + 8, indexend - indexstart - 8);
                        int.TryParse(first_num, out total_count);
                    }
                }
                return total_count;
            }
            return total_count;
        }
        /// <summary>
        /// 将0-8之间特殊字符替换为空格
        /// </summary>
        /// <param name="tmp"></param>
        /// <returns></returns>
        public static string ReplaceLowOrderASCIICharacters(string tmp)
        {
            StringBuilder sb = new StringBuilder();
            char c;
            int TestNumber;
            string testString = tmp;
            for (int i = 0; i < testString.Length; i++)
            {
                c = testString[i];
                TestNumber = (int)c;
                if ((TestNumber >= 0 && TestNumber <= 8)
                 || (TestNumber >= 11 && TestNumber <= 12)
                 || (TestNumber >= 14 && TestNumber <= 32))
                    sb.AppendFormat(" ", TestNumber);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
        #endregion
    }

    #region HTTP请求
    /// <summary>
    /// Sends the signed parameters as a form POST and retries empty or timed-out replies.
    /// </summary>
    class JsonRestClient
    {
        /// <summary>
        /// 重试N次
        /// </summary>
        /// <param name="params"></param>
        /// <param name="retrymax"></param>
        /// <param name="secrets"></param>
        /// <returns></returns>
        public static string RetryApi(Dictionary<string, string> @params, string method, string MethodName, int retrymax, string secrets, string filename, string filename2, string KeyName, out string RequsetUrl, string url)
        {
            // Calls invokeAPI until it returns a non-empty body or retrymax attempts are used up;
            // retrymax of 0 or less makes no call and returns null. On failure it writes to
            // filename2 the value stored under KeyName, or the whole encoded parameter string when
            // KeyName is empty. RequsetUrl reflects the last attempt.
            int retryNum = 0;
            String result = null;
            RequsetUrl = null;

            while (retryNum < retrymax && string.IsNullOrEmpty(result))
            {
                result = invokeAPI(@params, method, MethodName, filename, out RequsetUrl,url);
                retryNum++;
            }
            //如果失败,则写入失败的文件并记录错误的请求

            if (string.IsNullOrEmpty(result))
            {
                string errReq = null;
                if (string.IsNullOrEmpty(KeyName))
                {
                    errReq = GetParams(@params);
                }
                else
                {
                    @params.TryGetValue(KeyName, out errReq);
                }
                Log.WriteLogs(method, url, MethodName, errReq, filename2, true);

            }
            return result;
        }
        /// <summary>
        /// 调用API
        /// </summary>
        /// <param name="params"></param>
        /// <returns></returns>
        public static String invokeAPI(IDictionary<string, string> @params, string method, string MethodName, string filename, out string RequestUrl, string URL)
        {
            // Always sends a POST with a form-encoded body, whatever method says. Replies carrying
            // a known timeout marker, and any exception, wait one second and return "", which
            // makes RetryApi try again; an exception also sets RequestUrl to null.
            try
            {
                HttpWebRequest webRequset = (HttpWebRequest)WebRequest.Create(URL);//URL为网络地址
                ASCIIEncoding encoding = new ASCIIEncoding();
                // GetParams URL-encodes the values as UTF-8, so the body is ASCII text and
                // ASCIIEncoding can turn it into bytes.
                byte[] bytes = encoding.GetBytes(GetParams(@params));
                webRequset.Method = "POST";
                webRequset.ContentType = "application/x-www-form-urlencoded";
                webRequset.KeepAlive = true;
                RequestUrl = URL;
                webRequset.ContentLength = bytes.Length;
                Stream newStream = webRequset.GetRequestStream();
                newStream.Write(bytes, 0, bytes.Length);

                HttpWebResponse response = (HttpWebResponse)webRequset.GetResponse();
                Stream s = response.GetResponseStream();
                StreamReader reader = new StreamReader(s);
                string result = reader.ReadToEnd();
                reader.Close();
                //TimeOut 是API超时
                if (result.Contains("API调用服务超时") || result.ToLower().Contains("remote connection error") || result.ToLower().Contains("remote service timeout"))
                {
                    Thread.Sleep(1000);
                    result = "";
                    // The body is cleared before logging, so the _err log records an empty result.
                    Log.WriteLogs(method, URL, MethodName, result, filename + "_err", false);
                }
                else
                {
                    Log.WriteLogs(method, URL, MethodName, result, filename);
                }
                return result;
            }
            catch (Exception)
            {
                Thread.Sleep(1000);
                RequestUrl = null;
                return "";
            }
        }
        /// <summary>
        /// 参数列表
        /// </summary>
        /// <param name="params"></param>
        /// <returns></returns>
        public static String GetParams(IDictionary<string, string> @params)
        {
            // Joins key=value pairs with "&" in the dictionary's enumeration order, with no
            // trailing "&"; keys are left as they are, and values are URL-encoded as UTF-8.
            // Example: {a:"1", b:"x y"} gives "a=1&b=x+y".
            IEnumerator<String> keys = @params.Keys.GetEnumerator();
            StringBuilder sb = new StringBuilder();
            int index = 0;
            while (keys.MoveNext())
            {
                String key = keys.Current;
                String value = HttpUtility.UrlEncode(@params[key], Encoding.UTF8);
                sb.Append(key).Append("=").Append(value);
                if (index != (@params.Keys.Count - 1))
                    sb.Append("&");
                index++;
            }
            return sb.ToString();
        }
    }
    #endregion
}
