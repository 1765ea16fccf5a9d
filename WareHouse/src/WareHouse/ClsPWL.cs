/*
 * Supplies the warehouse sync layer with request models for a REST router API, event plumbing for
 * progress and messages, and helpers used while pushing data. ModelWuliubaoWuliu carries the
 * common request parameters and, through setDic and setDicString, maps each ClsWuliubaoEnumDic
 * operation to the Chinese-labelled field names it uses. PubDelegate holds lock-free event fields
 * that ClsPWL raises through Progress, PostMsg and SetGridViewDsDt. ClsPWL keeps one shared
 * Middleware.Model in setWMSModel: getModelXml fills it to assemble request XML from tables and a
 * stored template, and getStrResutlXml fills it again to post to a URL, each logging failures
 * through ClsErrorEx and returning an empty string. It also offers DataTable column and status
 * helpers, '^'-joined value lists, a time-based random string and MD5 digests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Web;
using System.Web.SessionState;
using System.IO;
using System.Text;
using WareHouse.wuliubaoxin;
using System.Data.SqlClient;
namespace WareHouse
{
    /// <summary>
    /// Base model with four free key slots and a URL, each starting as an empty string rather than
    /// null.
    /// </summary>
    public class PublicModel
    {
        private string setKey1="";
        public string SetKey1
        {
            get { return setKey1; }
            set { setKey1 = value; }
        }
        private string setKey2 = "";
        public string SetKey2
        {
            get { return setKey2; }
            set { setKey2 = value; }
        }
        private string setKey3 = "";
        public string SetKey3
        {
            get { return setKey3; }
            set { setKey3 = value; }
        }
        private string setKey4 = "";
        public string SetKey4
        {
            get { return setKey4; }
            set { setKey4 = value; }
        }
        private string setUrl = "";
        public string SetUrl
        {
            get { return setUrl; }
            set { setUrl = value; }
        }
    } 
}
namespace WareHouse.wuliubaoxin
{
   
    /// <summary>
    /// Request parameters shared by router calls plus the per-operation field tables; defaults are
    /// XML format, version 2.0 and md5 signing, while the key, secret, session and sign start
    /// empty.
    /// </summary>
    public class ModelWuliubaoWuliu:PublicModel
    {
        // appSettings WlbRouterUrl points the router at another address (default: the Taobao router).
        private string url = System.Configuration.ConfigurationManager.AppSettings["WlbRouterUrl"] ?? "http://gw.api.taobao.com/router/rest";
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
        /// <summary>
        /// Unlike the other parameters this has no initializer, so it is null until set.
        /// </summary>
        private string method;
        public string Method
        {
            get { return method; }
            set { method = value; }
        }
        private string app_key="";
        public string App_key
        {
            get { return app_key; }
            set { app_key = value; }
        }
        private string secrets = "";
        public string Secrets
        {
            get { return secrets; }
            set { secrets = value; }
        }
        private string session = "";
        public string Session
        {
            get { return session; }
            set { session = value; }
        }
        private string format = "xml";
        public string Format
        {
            get { return format; }
            set { format = value; }
        }
        /// <summary>
        /// Formatted once when the instance is created, so an object reused for later calls keeps
        /// its creation time unless Timestamp is set again.
        /// </summary>
        private string timestamp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string Timestamp
        {
            get { return timestamp; }
            set { timestamp = value; }
        }
        private string v = "2.0";
        public string V
        {
            get { return v; }
            set { v = value; }
        }
        private string sign_method = "md5";
        public string Sign_method
        {
            get { return sign_method; }
            set { sign_method = value; }
        }
        private string sign = "";
        public string Sign
        {
            get { return sign; }
            set { sign = value; }
        }
        /// <summary>
        /// Settable holders for field tables; setDic and setDicString build and return new
        /// dictionaries and do not fill these.
        /// </summary>
        private IDictionary<string, bool> mustSetDic =new Dictionary<string,bool>();
        public IDictionary<string, bool> MustSetDic
        {
            get { return mustSetDic; }
            set { mustSetDic = value; }
        }
        private Dictionary<string, string> mustSetDicTrue = new Dictionary<string, string>();
        public Dictionary<string, string> MustSetDicTrue
        {
            get { return mustSetDicTrue; }
            set { mustSetDicTrue = value; }
        }
        /// <summary>
        /// Returns the request fields for an operation. Each key is 'Chinese label,API field name'
        /// and the value says whether the field is required; in the shown cases only orderCreate's
        /// order_flag is false. Operations with no case here yield an empty dictionary.
        /// </summary>
        public Dictionary<string, bool> setDic(ClsWuliubaoEnumDic clsWuliubaoEvenDic)
        {
            // This local hides the mustSetDic field, so each call starts from a fresh dictionary.
            Dictionary<string, bool> mustSetDic =new Dictionary<string,bool>();
            switch (clsWuliubaoEvenDic)
            {
                case ClsWuliubaoEnumDic.productAdd:
                    mustSetDic.Add("产品名称,name",true);

                    mustSetDic.Add("条形码,item_code",true);
                    mustSetDic.Add("重量,weight",true);

                    mustSetDic.Add("SKU,is_sku",true);
                    break;
                case ClsWuliubaoEnumDic.productGet://商品查询
                    mustSetDic.Add("条形码,item_code", true);
                    mustSetDic.Add("page_size,page_size", true);
                    break;
                // Same fields as productGet, so both query variants name item_code and page_size.
                case ClsWuliubaoEnumDic.productGet_back://商品查询
                    mustSetDic.Add("条形码,item_code", true);
                    mustSetDic.Add("page_size,page_size", true);
                    break;
                case ClsWuliubaoEnumDic.orderGet:
                    mustSetDic.Add("外部订单编码,trade_id",true);
                    mustSetDic.Add("trade_type,trade_type", true);

                    break;
                case ClsWuliubaoEnumDic.orderCreate:

                    mustSetDic.Add("订单编码,out_biz_code", true);
                    mustSetDic.Add("外部仓储系统库房,store_code", true);
                    mustSetDic.Add("订单类型,order_type", true);
                    mustSetDic.Add("订单来源,order_sub_type", true);
                    mustSetDic.Add("仓储订单编号,order_code", true);
                    mustSetDic.Add("买家ID,buyer_nick",true);
                    mustSetDic.Add("收货人,receiver_info", true);
                    mustSetDic.Add("发货方信息,sender_info", true);
                    mustSetDic.Add("快递代码,tms_service_code", true);//快递公司代码
                    mustSetDic.Add("自动流转,order_flag", false);

                    break;
                    
                    
                case ClsWuliubaoEnumDic.orderCancel:
                    mustSetDic.Add("仓储订单编号,wlb_order_code", true);
                    break;
                case ClsWuliubaoEnumDic.orderCreateGetSure:
                    mustSetDic.Add("仓储订单编号,wlb_order_code", true);
                    break;
                case ClsWuliubaoEnumDic.orderCreateSure:
                    mustSetDic.Add("仓储订单编号,order_code", true);
                    break;
                case ClsWuliubaoEnumDic.storeGet:
                    mustSetDic.Add("出入库单号,trade_id",true);
                    mustSetDic.Add("trade_type,trade_type",true);
                    break;
                case ClsWuliubaoEnumDic.storeCreate:

                    mustSetDic.Add("出入库单号,out_biz_code", true);
                    mustSetDic.Add("仓储编码,store_code", true);
                    mustSetDic.Add("订单类型,order_type", true);
                    mustSetDic.Add("订单来源,order_sub_type", true);
                    mustSetDic.Add("仓储订单编号,order_code", true);

                    // Dictionary.Add throws on a repeated key, so entries in one case must differ
                    // in their full 'label,field' string; these two share a label and differ only
                    // by field name.
                    mustSetDic.Add("收货方信息,receiver_info", true);
                    mustSetDic.Add("收货方信息,sender_info", true);

                    mustSetDic.Add("运输公司信息,tms_info", true);//快递公司信息
                    break;
                case ClsWuliubaoEnumDic.storeSureGet:
                    mustSetDic.Add("仓储订单编号,order_code", true);
                    mustSetDic.Add("出入库单号,tradeId", true);
                    break;
                case ClsWuliubaoEnumDic.storeCancel:
                    mustSetDic.Add("仓储订单编号,wlb_order_code", true);

                    break;
            }
            return mustSetDic;
        }
        /// <summary>
        /// Returns label-to-field pairs for an operation, keyed by the Chinese label alone with the
        /// API field name as the value, unlike setDic's combined keys and bool flags.
        /// </summary>
        public Dictionary<string, string> setDicString(ClsWuliubaoEnumDic clsWuliubaoEvenDic)
        {
            Dictionary<string, string> mustSetDic = new Dictionary<string, string>();
            switch (clsWuliubaoEvenDic)
            {
                case ClsWuliubaoEnumDic.productGet_back:
                    mustSetDic.Add("仓储产品序号", "id");
                    break;

                case ClsWuliubaoEnumDic.productAdd_back:
                    mustSetDic.Add("仓储产品序号", "item_id");
                    mustSetDic.Add("错误信息", "sub_msg");
                    break;


                case ClsWuliubaoEnumDic.orderCancel_back:
                    mustSetDic.Add("错误信息", "sub_msg");
                    break;
                // orderListCreate and storeListCreate list the same nine fields; only the labels
                // for quantity and price differ.
                case ClsWuliubaoEnumDic.orderListCreate://创建出入库单 orderList下的列表
                    mustSetDic.Add("外部订单编码", "trade_code");
                    mustSetDic.Add("子订单编码", "sub_trade_code");
                    mustSetDic.Add("仓储产品序号", "item_id");
                    mustSetDic.Add("发货数量", "item_quantity");
                    mustSetDic.Add("销售单价", "item_price");
                    mustSetDic.Add("商品条形码", "item_code");
                    mustSetDic.Add("产品名称", "item_name");
                    mustSetDic.Add("库存类型", "inventory_type");
                    mustSetDic.Add("是否赠品", "flag");

                    break;
                case ClsWuliubaoEnumDic.storeListCreate:
                    mustSetDic.Add("外部订单编码", "trade_code");
                    mustSetDic.Add("子订单编码", "sub_trade_code");
                    mustSetDic.Add("仓储产品序号", "item_id");
                    mustSetDic.Add("库存数量", "item_quantity");
                    mustSetDic.Add("商品单价", "item_price");
                    mustSetDic.Add("商品条形码", "item_code");
                    mustSetDic.Add("产品名称", "item_name");
                    mustSetDic.Add("库存类型", "inventory_type");
                    mustSetDic.Add("是否赠品", "flag");
                    break;

                case ClsWuliubaoEnumDic.orderCreate_back:
                    mustSetDic.Add("仓储订单编号", "order_code");
                    mustSetDic.Add("错误信息", "sub_msg");
                    break;
                case ClsWuliubaoEnumDic.orderCreateSure_back:
                    mustSetDic.Add("错误信息", "sub_msg");
                    mustSetDic.Add("快递代码", "code");
                    mustSetDic.Add("快递公司", "company_code");
                    mustSetDic.Add("单据状态", "order_status");
                    break;
                case ClsWuliubaoEnumDic.invoinceDic:
                    mustSetDic.Add("发票类型", "bill_type");
                    mustSetDic.Add("发票抬头", "bill_title");
                    mustSetDic.Add("发票金额", "bill_amount");
                    mustSetDic.Add("发票内容", "bill_content");

                    break;
                case ClsWuliubaoEnumDic.storeSureGet_back:
                    mustSetDic.Add("计划数量", "plan_quantity");
                    mustSetDic.Add("到货数量", "real_quantity");
                    mustSetDic.Add("仓储产品序号", "item_id");
                    mustSetDic.Add("条形码", "item_code");
                    mustSetDic.Add("单据状态", "confirm_status");
                    break;
            
                // These operations, like any value without a case, give an empty dictionary.
                case ClsWuliubaoEnumDic.productGet:
                    break;
                case ClsWuliubaoEnumDic.orderCreateSure:
                    break;
                case ClsWuliubaoEnumDic.orderCreateGetSure:
                    break;
                case ClsWuliubaoEnumDic.orderCancel:
                    break;
                case ClsWuliubaoEnumDic.storeGet:
                    break;
                case ClsWuliubaoEnumDic.storeCancel:
                    break;
            }
            return mustSetDic;
        }
    }
}
namespace WareHouse
{
    /// <summary>
    /// Each event keeps its handlers in a private delegate field that custom add/remove accessors
    /// update without locks, and the public raise methods invoke it only when at least one handler
    /// exists.
    /// </summary>
    public class PubDelegate
    {

        public delegate void dDownloadProgress(long total, long current);
        private dDownloadProgress _onDownloadProgress;

        public event dDownloadProgress onDownLoadProgress
        {
            add
            {
                dDownloadProgress ld;
                // Snapshot the current list, build the combined list, then CompareExchange stores
                // it only if the field still equals the snapshot; if another thread changed it
                // meanwhile, ld2 receives the newer list and the loop retries on that, so no
                // concurrent subscription is lost.
                dDownloadProgress ld2 = this._onDownloadProgress;
                do
                {
                    ld = ld2;
                    dDownloadProgress ld3 = (dDownloadProgress)Delegate.Combine(ld, value);
                    ld2 = System.Threading.Interlocked.CompareExchange<dDownloadProgress>(ref this._onDownloadProgress, ld3, ld);
                }
                while ((ld2 != ld));
            }
            // Same retry loop as add but with Delegate.Remove; removing a handler that was never
            // added leaves the list as it was.
            remove
            {
                dDownloadProgress ld;
                dDownloadProgress ld2 = this._onDownloadProgress;
                do
                {
                    ld = ld2;
                    dDownloadProgress ld3 = (dDownloadProgress)Delegate.Remove(ld, value);
                    ld2 = System.Threading.Interlocked.CompareExchange<dDownloadProgress>(ref this._onDownloadProgress, ld3, ld);
                }
                while ((ld2 != ld));
            }
        }
        public delegate void dDownloadInfo(string str);
        private dDownloadInfo _onDownloadInfo;

        /// <summary>
        /// Subscription uses the same compare-exchange loop as onDownLoadProgress.
        /// </summary>
        public event dDownloadInfo onDownloadInfo
        {
            add
            {
                dDownloadInfo ld;
                dDownloadInfo ld2 = this._onDownloadInfo;
                do
                {
                    ld = ld2;
                    dDownloadInfo ld3 = (dDownloadInfo)Delegate.Combine(ld, value);
                    ld2 = System.Threading.Interlocked.CompareExchange<dDownloadInfo>(ref this._onDownloadInfo, ld3, ld);
                }
                while ((ld2 != ld));
            }
            remove
            {
                dDownloadInfo ld;
                dDownloadInfo ld2 = this._onDownloadInfo;
                do
                {
                    ld = ld2;
                    dDownloadInfo ld3 = (dDownloadInfo)Delegate.Remove(ld, value);
                    ld2 = System.Threading.Interlocked.CompareExchange<dDownloadInfo>(ref this._onDownloadInfo, ld3, ld);
                }
                while ((ld2 != ld));
            }
        }
        /// <summary>
        /// Raises progress with (a, b) and then the text str. The text handler sits inside the
        /// progress check, so onDownloadInfo subscribers hear nothing while onDownLoadProgress has
        /// no handler.
        /// </summary>
        public void Progress(long a, long b, string str)
        {
            if (this._onDownloadProgress != null)
            {
                this._onDownloadProgress(a, b);
                if (this._onDownloadInfo != null)
                    this._onDownloadInfo(str);
            }
        }

        public delegate void dDownloadMsg(string str);

        private dDownloadMsg _onDownloadMsg;

        /// <summary>
        /// Subscription uses the same compare-exchange loop as the other events.
        /// </summary>
        public event dDownloadMsg onDownloadMsg
        {
            add
            {
                dDownloadMsg ld;
                dDownloadMsg ld2 = this._onDownloadMsg;
                do
                {
                    ld = ld2;
                    dDownloadMsg ld3 = (dDownloadMsg)Delegate.Combine(ld, value);
                    ld2 = System.Threading.Interlocked.CompareExchange<dDownloadMsg>(ref this._onDownloadMsg, ld3, ld);
                }
                while ((ld2 != ld));
            }
            remove
            {
                dDownloadMsg ld;
                dDownloadMsg ld2 = this._onDownloadMsg;
                do
                {
                    ld = ld2;
                    dDownloadMsg ld3 = (dDownloadMsg)Delegate.Remove(ld, value);
                    ld2 = System.Threading.Interlocked.CompareExchange<dDownloadMsg>(ref this._onDownloadMsg, ld3, ld);
                }
                while ((ld2 != ld));
            }
        }
        /// <summary>
        /// Sends Msg to onDownloadMsg handlers; with none subscribed the message is dropped.
        /// </summary>
        public void PostMsg(string Msg)
        {
            if (_onDownloadMsg != null)
                _onDownloadMsg(Msg);
        }
        public delegate void dSetGridViewDsCallbackS(DataTable dt);
        private dSetGridViewDsCallbackS _onSetGridViewDsCallback;

        /// <summary>
        /// Subscription uses the same compare-exchange loop as the other events.
        /// </summary>
        public event dSetGridViewDsCallbackS onSetGridViewDsCallback
        {
            add
            {
                dSetGridViewDsCallbackS ld;
                dSetGridViewDsCallbackS ld2 = this._onSetGridViewDsCallback;
                do
                {
                    ld = ld2;
                    dSetGridViewDsCallbackS ld3 = (dSetGridViewDsCallbackS)Delegate.Combine(ld, value);
                    ld2 = System.Threading.Interlocked.CompareExchange<dSetGridViewDsCallbackS>(ref this._onSetGridViewDsCallback, ld3, ld);
                }
                while ((ld2 != ld));
            }
            remove
            {
                dSetGridViewDsCallbackS ld;
                dSetGridViewDsCallbackS ld2 = this._onSetGridViewDsCallback;
                do
                {
                    ld = ld2;
                    dSetGridViewDsCallbackS ld3 = (dSetGridViewDsCallbackS)Delegate.Remove(ld, value);
                    ld2 = System.Threading.Interlocked.CompareExchange<dSetGridViewDsCallbackS>(ref this._onSetGridViewDsCallback, ld3, ld);
                }
                while ((ld2 != ld));
            }
        }
        /// <summary>
        /// Hands dt to onSetGridViewDsCallback handlers; nothing happens without a subscriber.
        /// </summary>
        public void SetGridViewDsDt(DataTable dt)
        {
            if (_onSetGridViewDsCallback != null) _onSetGridViewDsCallback(dt);
        }


    }
    /// <summary>
    /// Sync helper that raises PubDelegate events and drives Middleware through one shared model;
    /// UserName and DBSwitch are passed along to requests and to ClsErrorEx logging.
    /// </summary>
    public class ClsPWL : PubDelegate
    {
        public string DBSwitch = "";
        public string UserName = "";
        public string errmsg = "";
        /// <summary>
        /// Shared by getModelXml and getStrResutlXml and replaced by the model each Middleware call
        /// returns, so values set by one call stay in place for the next unless overwritten.
        /// </summary>
        public Middleware.Model setWMSModel = new Middleware.Model();
        /// <summary>
        /// Running totals kept by the five-argument SetProgress across calls that pass ifShow
        /// false.
        /// </summary>
        public int Totalrowcount = 0, Totaltcount = 0;
        /// <summary>
        /// Supplies the XML template table that getModelXml looks up by store type and template
        /// kind.
        /// </summary>
        public WuLiuDs wuliuds = new WuLiuDs();
        /// <summary>
        /// Reports one batch: posts a log line from PublicCls.GetLogs for PublicCls.storeType, then
        /// a summary where failures are rowcount - tcount. With tcount 8 and rowcount 10 the text
        /// reads 成功8条,失败2条; because failures are above zero, a second progress event follows with
        /// the same counts.
        /// </summary>
        public void SetProgress(string stroreType, int tcount, int rowcount, string orderInfo)
        {
            PostMsg(PublicCls.GetLogs(PublicCls.storeType, orderInfo, tcount, (rowcount - tcount)));
            Progress(1, 1, "同步已完成,本次操作成功" + tcount + "条,失败" + (rowcount - tcount) + "条如发生同步错误，详情请查询操作日志");
            if ((rowcount - tcount) > 0)
            {
                Progress(1, 1, "同步已完成,本次操作成功" + tcount + "条,失败" + (rowcount - tcount) + "条,如发生同步错误，详情请查询操作日志");
            }
        }
        /// <summary>
        /// Every call posts the batch log and summary, then adds tcount and rowcount to the totals.
        /// When ifShow is true the cumulative summary is sent and both totals reset to zero.
        /// Example: (5, 6, false) leaves totals 5 and 6; then (3, 4, true) raises them to 8 and 10,
        /// reports 成功8条,失败2条 and clears them.
        /// </summary>
        public void SetProgress(string stroreType, int tcount, int rowcount, string orderInfo, bool ifShow)
        {
            PostMsg(PublicCls.GetLogs(PublicCls.storeType, orderInfo, tcount, (rowcount - tcount)));
            Progress(1, 1, "同步已完成,本次操作成功" + tcount + "条,失败" + (rowcount - tcount) + "条如发生同步错误，详情请查询操作日志");
            if (ifShow)
            {
                Totaltcount += tcount;
                Totalrowcount += rowcount;
                Progress(1, 1, "同步已完成,本次操作成功" + Totaltcount + "条,失败" + (Totalrowcount - Totaltcount) + "条,如发生同步错误，详情请查询操作日志");
                // Reset so the next group of batches counts from zero.
                Totalrowcount = 0;
                Totaltcount = 0;
            }
            else
            {
                Totaltcount += tcount;
                Totalrowcount += rowcount;
            }
        }
        /// <summary>
        /// 传入datatable 和要设定的值 最终返回被扩展的datatable并已经赋值
        /// </summary>
        public DataTable insertColToDataTable(DataTable insertdt, System.Type type, string columname, string defalutValue)
        {
            // A missing column is added with the value as its DefaultValue; an existing column
            // instead has the value written into every current row. The string is converted to the
            // column's type, so it must parse as that type. The same table object is returned.
            if (!insertdt.Columns.Contains(columname))
            {
                DataColumn dtc = new DataColumn();
                dtc.DataType = type;
                dtc.ColumnName = columname;
                dtc.DefaultValue = defalutValue;
                insertdt.Columns.Add(dtc);
            }
            else
            {
                for (int k = 0; k < insertdt.Rows.Count; k++)
                {
                    insertdt.Rows[k][columname] = defalutValue;
                }
            }
            return insertdt;
        }
        /// <summary>
        /// 传入datatable 和要设定的值 最终返回被扩展的datatable并已经赋值
        /// </summary>
        public DataTable insertColToDataTable(DataTable insertdt, System.Type[] type, string[] columname, string[] defalutValue)
        {
            // All three arrays must have equal length; otherwise the table comes back unchanged
            // with no error. Example: two names with one type adds or sets no column at all.
            if (type.Length == columname.Length && defalutValue.Length == columname.Length)
            {
                for (int i = 0; i < columname.Length; i++)
                {
                    // For each index, same rule as the single-column overload: overwrite the rows
                    // of an existing column or add the column with its default.
                    if (insertdt.Columns.Contains(columname[i]))
                    {
                        for (int k = 0; k < insertdt.Rows.Count; k++)
                        {
                            insertdt.Rows[k][columname[i]] = defalutValue[i];
                        }
                    }
                    else
                    {
                        DataColumn dtc = new DataColumn();
                        dtc.DataType = type[i];
                        dtc.ColumnName = columname[i];
                        dtc.DefaultValue = defalutValue[i];
                        insertdt.Columns.Add(dtc);
                    }
                }
                return insertdt;
            }
            else
            {
                return insertdt;
            }
        }
        /// <summary>
        /// Joins col's values from every row with '^'. Rows 'A','B' give 'A^B^', trimmed to 'A^B'.
        /// The trims also drop carets left by empty values at either end, so rows '','A' give 'A'.
        /// A null or empty table or an empty column name returns an empty string; otherwise col
        /// must name a column of the table.
        /// </summary>
        public string getStringFenge(DataTable dt, string col)
        {
            if (dt == null || dt.Rows.Count == 0 || col.Length == 0) return "";
            string a = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                a += dt.Rows[i][col].ToString() + "^";
            }
            return a.TrimEnd('^').TrimStart('^');
        }
        /// <summary>
        /// Same joining rule over an array of rows, such as the result of DataTable.Select.
        /// </summary>
        public string getStringFenge(DataRow[] dt, string col)
        {
            if (dt == null || dt.Length == 0 || col.Length == 0) return "";
            string a = "";
            for (int i = 0; i < dt.Length; i++)
            {
                a += dt[i][col].ToString() + "^";
            }
            return a.TrimEnd('^').TrimStart('^');
        }
        /// <summary>
        /// DtblItem数据集 DtblList数据集 StartIndex开始标记 endIndex结束标记 xmlpath从/EntityFile/后的文件名  PrimaryKey主键 createXmlType构建xml模板的详情
        /// </summary>
        public string getModelXml(DataTable DtblItem,DataTable DtblList, int StartIndex, int endIndex , string xmlpath, string PrimaryKey, string createXmlType)
        {
            // Loads the item and list tables, index range and key into setWMSModel, fetches the
            // template table for PublicCls.storeType and createXmlType, then lets MakeXML assemble
            // the XML. The template file lives under the process's current directory in
            // UserData\storeType\xmlpath and CreateXmlTemp runs only when that file is absent. On
            // a model error the message goes to ClsErrorEx and the result is an empty string, so
            // callers treat an empty string as failure.
            Middleware.MakeXML ClsMakeXML = new Middleware.MakeXML();
            setWMSModel.DtblItem = DtblItem;
            setWMSModel.DtblList = DtblList;
            setWMSModel.StartIndex = StartIndex;
            setWMSModel.endIndex = endIndex;
            setWMSModel.PrimaryKey = PrimaryKey;
            DataTable dt = wuliuds.GetXmlTempTable(PublicCls.storeType, createXmlType);
            setWMSModel.DtXml = dt;
            setWMSModel.Path = Directory.GetCurrentDirectory() + "\\UserData\\" + PublicCls.storeType + "\\" + xmlpath;
            if (!File.Exists(Directory.GetCurrentDirectory() + "\\UserData\\" + PublicCls.storeType + "\\" + xmlpath))//如果文档不存在的情况(之前没下载过)
            {
                ClsMakeXML.CreateXmlTemp(setWMSModel);//创建xml模板
            }
            // The returned model replaces setWMSModel, so its HasError, ErrorMsg and DateXml
            // describe this call.
            setWMSModel = ClsMakeXML.AssembleXMLOjbect(setWMSModel);//外部对 model赋值完毕
            string strOrde = setWMSModel.ErrorMsg;
            if (setWMSModel.HasError)
            {
                new ClsErrorEx(setWMSModel.ErrorMsg, UserName, DBSwitch);//增加到 错误日志里面
                return "";
            }
            return setWMSModel.DateXml;
        }
        //获取返回字符串
        public string getStrResutlXml(string url,Dictionary<string,string> Params,string HttpContentType, string EncryptionParams, bool IsEncryption, bool IsEncoding, string Method)
        {
            // Copies the request settings, user and database switch into setWMSModel with UTF-8
            // fixed as the encoding, lets MakeUrl.PostUrl send it and returns ReturnMsg; on error
            // the message is logged through ClsErrorEx and an empty string is returned.
            Middleware.MakeXML ClsMakeXML = new Middleware.MakeXML();
            Middleware.MakeUrl ClsMakeUrl = new Middleware.MakeUrl();
            setWMSModel.Url = url;
            setWMSModel.Params = Params;
            setWMSModel.HttpContentType=HttpContentType;
            setWMSModel.Encoding=Encoding.UTF8;
            setWMSModel.EncryptionParams = EncryptionParams;
            setWMSModel.IsEncryption=IsEncryption;
            setWMSModel.IsEncoding=IsEncoding;
            setWMSModel.Method=Method;
            setWMSModel.UserName = UserName;
            setWMSModel.DbSwitch = DBSwitch;
            setWMSModel = ClsMakeUrl.PostUrl(setWMSModel);//外部对 model赋值完毕
            if (setWMSModel.HasError)
            {
                new ClsErrorEx(setWMSModel.ErrorMsg, UserName, DBSwitch);//增加到 错误日志里面
                return "";
            }
            return setWMSModel.ReturnMsg;
        }
        /// <summary>
        /// Builds a time-based string: month (two digits), day without padding, 12-hour hour,
        /// minutes and seconds, then whole seconds since the 1970 epoch taken in local time, then a
        /// random 0-9999 without padding, so the length varies between calls.
        /// </summary>
        public string GetRadom()
        {
            Random rnd = new Random();
            // Convert.ToUInt32 later rounds these seconds to the nearest whole number.
            TimeSpan ts = DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            return DateTime.Now.ToString("MMdhhmmss") + Convert.ToUInt32(ts.TotalSeconds).ToString() + rnd.Next(10000);
        }
        /// <summary>
        /// Returns the MD5 of the UTF-8 bytes as 32 lowercase hex digits: BitConverter renders the
        /// 16 digest bytes as 'AB-CD-...' (47 characters), and removing the dashes and lowercasing
        /// leaves 32.
        /// </summary>
        public
         string GetMD5(string encypStr)
       {

           string retStr;

           //创建md5对象

           using (MD5CryptoServiceProvider m5 = new

               MD5CryptoServiceProvider())

           {

               byte[] inputBye = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(encypStr);

               byte[] outputBye = m5.ComputeHash(inputBye);

               retStr = System.BitConverter.ToString(outputBye);

               retStr = retStr.Replace("-", "").ToLower();

           }

           return retStr;

       }
        /// <summary>
        /// Computes the same MD5 digest of the UTF-8 text but Base64-encodes it: 16 bytes become 24
        /// characters ending in '=='. The text cannot be recovered from the result.
        /// </summary>
        public string base64Encrypt(string txt)
        {
            byte[] textBytes = System.Text.Encoding.GetEncoding("utf-8").GetBytes(txt);

            using (System.Security.Cryptography.MD5 md5 =

                   new System.Security.Cryptography.MD5CryptoServiceProvider())
            {

                byte[] valBytes = md5.ComputeHash(textBytes);

                string val = Convert.ToBase64String(valBytes);

                return val;

            }
        }
        /// <summary>
        /// Writes msg into StatusColName when that column exists and msg is not null, and stamps
        /// the 操作时间 (operation time) column, when present, with the current local time as a
        /// yyyy-MM-dd HH:mm:ss string. Missing columns are skipped rather than raising errors.
        /// </summary>
        public void SetDataRow(DataRow dr,string StatusColName,string msg)
        {
            if (dr.Table.Columns.Contains(StatusColName) && msg != null)
            {
                dr[StatusColName] = msg;
            }
            if (dr.Table.Columns.Contains("操作时间"))
            {
                if (dr["操作时间"] != null) dr["操作时间"] = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }
    }
}
