/*
 * Pushes local warehouse records to a remote warehouse API and writes its XML replies back into
 * the caller's DataTables: products, outbound orders and cancellations, carrier lookups, inbound
 * receipts and their confirmation. Each request sets MustSetDicTrue (built from a row by
 * GetRestPostDic) and Method on the shared modelWuliubaoWuliu, then getBackXml2 posts what
 * getAllDic assembles: system parameters plus the MD5 sign from getSign. UpdateDr or InsertRow
 * then copy mapped reply fields into the row and set its status column. Item lists go out as JSON
 * chunks from GetStrs, and the current and tcount fields carry progress across calls.
 */
#region Using Directives
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using System.Data;

using System.Xml;
using System.IO;
using System.Data.SqlClient;
using System.Text;
using System.Security.Cryptography;
using Middleware;
#endregion

namespace WareHouse.wuliubaoxin
{
    /// <summary>
    /// Relies on members it inherits from ClsPWL that are not declared here, such as Progress,
    /// SetProgress, wuliuds, errmsg, setWMSModel, getStrResutlXml, getStringFenge, DBSwitch,
    /// UserName and a three-argument SetDataRow. Every public sync method here uses one
    /// instance-wide request model, so calls on one instance must not overlap: each request
    /// overwrites MustSetDicTrue and Method just before getBackXml2 reads them.
    /// </summary>
    public class ClsWuliubaoWuliu : ClsPWL
    {
        /// <summary>
        /// Maximum number of item rows packed into one order_item_list JSON chunk by GetStrs. For
        /// example, 32 item rows become three chunks of 15, 15 and 2. It is a float so that the
        /// division in GetStrs is not integer division before Math.Ceiling.
        /// </summary>
        private const float SplitCount = 15.0f;
        /// <summary>
        /// Root tag of a failed reply; both UpdateDr overloads fall back to reading nodes with this
        /// name when the expected response tag is absent.
        /// </summary>
        public string ErrorTagName = "error_response";
        /// <summary>
        /// Receives the DataSet returned by the wuliuds logging calls; each call replaces the
        /// previous value, and nothing in this class reads it afterwards.
        /// </summary>
        private DataSet dsUpdate = new DataSet();
        private DataTable dtUpdate = new DataTable();
        string getResutlXml = "";

        /// <summary>
        /// The one request model shared by every call: credentials are set once in the constructor,
        /// while MustSetDicTrue and Method are replaced before every request, so their values
        /// always belong to the most recent request built.
        /// </summary>
        ModelWuliubaoWuliu modelWuliubaoWuliu = new ModelWuliubaoWuliu();

        /// <summary>
        /// Running row counter shown by Progress; only SyncStoreInfo resets it and tcount to zero,
        /// so the other methods keep counting on from whatever earlier calls on this instance left.
        /// </summary>
        int current = 0;
        /// <summary>
        /// Count of rows that succeeded, passed to SetProgress at the end of each batch; like
        /// current it accumulates across calls unless SyncStoreInfo resets it.
        /// </summary>
        int tcount = 0;
        /// <summary>
        /// Stores the database switch and user name used by every logging call, then copies the app
        /// key, secret and session from PublicCls.publicModel into the request model. An empty
        /// secret makes getAllDic skip signing entirely.
        /// </summary>
        public ClsWuliubaoWuliu(string DBSwitch, string UserName)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;

            modelWuliubaoWuliu.App_key = PublicCls.publicModel.SetKey2;
            modelWuliubaoWuliu.Secrets = PublicCls.publicModel.SetKey3;
            modelWuliubaoWuliu.Session = PublicCls.publicModel.SetKey4;
        }



        #region 8.1	创建或修改商家的商品
        /// <summary>
        /// Creates each product row remotely with taobao.wlb.item.add; when the reply carries the
        /// error code tested below, looks the item up by barcode instead and fills the row from it.
        /// Rows that succeed get "已导入" in "同步标记" and are logged through wuliuds.InsertInterProduct;
        /// failures are recorded as ClsOperEx objects and the loop moves on.
        /// </summary>
        public void SyncProductInfo(DataTable productDT)
        {

            try
            {
                // A null or empty table returns before the progress counters or SetProgress are
                // touched.
                if (productDT == null || productDT.Rows.Count == 0) return;

                int right = 0;
                int rowCount = productDT.Rows.Count;

                for (int i = 0; i < productDT.Rows.Count; i++)
                {
                    current++;
                    Progress(rowCount, current, "当前第" + current + "条，共" + rowCount + "条");
                    // GetRestPostDic must run before getBackXml2 because getAllDic reads
                    // MustSetDicTrue; a non-zero right means a required column was missing or the
                    // parameter map was malformed, and the row is skipped without any status being
                    // written.
                    modelWuliubaoWuliu.MustSetDicTrue = GetRestPostDic(productDT.Rows[i], modelWuliubaoWuliu.setDic(ClsWuliubaoEnumDic.productAdd), out right);
                    modelWuliubaoWuliu.Method = "taobao.wlb.item.add";

                    if (right != 0) continue;

                    getResutlXml = getBackXml2("POST", "同步创建产品");
                    bool success = false;

                    // On this error code the add is not retried; the row goes down the query path
                    // and is judged by whether the queried item matches its barcode.
                    if (getResutlXml.Contains("isv.wlb-error:10002"))//如果产品存在
                    {
                        // Called with page_size and "50" before the query parameters are read from
                        // the row; the returned table replaces productDT, and rows are then read
                        // from it by the same index i.
                        productDT = PublicCls.insertColToDataTable(productDT, Type.GetType("System.String"), "page_size", "50");
                        modelWuliubaoWuliu.MustSetDicTrue = GetRestPostDic(productDT.Rows[i], modelWuliubaoWuliu.setDic(ClsWuliubaoEnumDic.productGet), out right);
                        modelWuliubaoWuliu.Method = "taobao.wlb.item.query";
                        if (right != 0) continue;
                        getResutlXml = getBackXml2("POST", "获取产品信息");

                        // Permission, signature, session and app-key errors concern the whole
                        // account rather than this row, so a ClsOperEx is thrown; the outer catch
                        // rewraps it and the remaining rows are abandoned.
                        if (getResutlXml.Contains("<error_response>") &&
                            (getResutlXml.Contains("<msg>insufficientisvpermissions</msg>") || getResutlXml.Contains("<msg>insufficientuserpermissions</msg>")
                            || getResutlXml.Contains("<msg>insufficientpartnerpermissions</msg>") || getResutlXml.Contains("<msg>missingsignature</msg>")
                            || getResutlXml.Contains("<msg>invalidsignature</msg>") || getResutlXml.Contains("<msg>missingsession</msg>")
                            || getResutlXml.Contains("<msg>invalidsession</msg>") || getResutlXml.Contains("<msg>missingappkey</msg>")
                            || getResutlXml.Contains("<msg>invalidappkey</msg>")))
                        {
                            throw new ClsOperEx(PublicCls.storeType, productDT.Rows[i]["条形码"].ToString(), productDT.Rows[i]["产品名称"].ToString(), modelWuliubaoWuliu.Method,
                                    getResutlXml, setWMSModel.ErrorMsg, "商品信息同步", "同步查询产品", UserName, DBSwitch);
                        }

                        //产品编码相同时，以第一个为主键
                        Dictionary<string, string> keyDic = new Dictionary<string, string>();
                        // UpdateDr receives this single-entry key map, so it accepts the reply
                        // only if some returned wlb_item has an item_code equal to the barcode,
                        // compared case-insensitively, and copies fields from that node only.
                        keyDic.Add("item_code", productDT.Rows[i]["条形码"].ToString());
                        success = UpdateDr(productDT.Rows[i], "操作结果", "wlb_item",
                            getResutlXml, modelWuliubaoWuliu.setDicString(ClsWuliubaoEnumDic.productGet_back), keyDic);
                    }
                    else
                    {
                        // With a null key map UpdateDr accepts any reply that contains a
                        // wlb_item_add_response node whose mapped fields are neither "0" nor
                        // empty.
                        success = UpdateDr(productDT.Rows[i], "操作结果", "wlb_item_add_response",
                            getResutlXml, modelWuliubaoWuliu.setDicString(ClsWuliubaoEnumDic.productAdd_back), null);
                    }

                    // Only a row judged successful is counted in tcount and logged; the log call
                    // receives the warehouse product id, barcode and name from the row after
                    // UpdateDr has written into it.
                    if (success)
                    {
                        tcount += 1;
                        dsUpdate = wuliuds.InsertInterProduct(DBSwitch, UserName, "0", productDT.Rows[i]["仓储产品序号"].ToString(), productDT.Rows[i]["条形码"].ToString(), PublicCls.storeType, "0", productDT.Rows[i]["产品名称"].ToString(), out errmsg);
                        //修改界面产品同步标记
                        productDT.Rows[i]["同步标记"] = "已导入";
                    }
                    else
                    {
                        // The ClsOperEx is constructed but not thrown, so a failed row does not
                        // stop the batch.
                        new ClsOperEx(PublicCls.storeType, productDT.Rows[i]["条形码"].ToString(), productDT.Rows[i]["产品名称"].ToString(), modelWuliubaoWuliu.Method,
                                    getResutlXml, setWMSModel.ErrorMsg, "同步创建产品", "同步创建产品", UserName, DBSwitch);
                    }
                }

                // tcount may include successes from earlier calls on this instance, while rowCount
                // is only this table's size.
                SetProgress(PublicCls.storeType, tcount, rowCount, "商品信息同步");
            }
            catch (Exception ex)
            {
                { throw new Exception(ex.ToString()); }
            }

        }


        #endregion

        #region 8.2	订单信息获取
        #region SyncOrderInfo
        /// <summary>
        /// Handles one outbound order per row of orderInfoDT, with item rows in orderListDT linked
        /// by "订单编码". It first queries the remote order, then by "同步标记" either cancels it ("已取消")
        /// or creates it in chunks ("未导入"); rows with any other flag are only queried. Successful
        /// rows get "同步标记" set to the new state and are logged with InsertInterOrder, and the table
        /// is refreshed with GetData once all rows are done.
        /// </summary>
        public void SyncOrderInfo(DataTable orderInfoDT, DataTable orderListDT)
        {

            try
            {
                int right = 0;
                string getResutlXml = "";
                string errMsg = "";
                bool success = false;
                DataTable dt = new DataTable();

                // Reusing the default view means its RowFilter is left set to the last order when
                // this method returns.
                DataView dv = orderListDT.DefaultView;
                string StatusBC = "";

                string stock_status = "成功";//商家回传时用这个字段
                string strMessLabel = "";
                DataSet ds = new DataSet();
                string KeyValue = null;
                int rowCount = orderInfoDT.Rows.Count;

                for (int i = 0; i < orderInfoDT.Rows.Count; i++)
                {
                    current++;
                    success = false;

                    Progress(rowCount, current, "当前第" + current + "条，共" + rowCount + "条");

                    //过滤DataView中的数据(DataView非常类似于数据表dataTable的一个自定义视图)

                    dv.RowFilter = " 订单编码='" + orderInfoDT.Rows[i]["订单编码"].ToString() + "' ";
                    //返回过滤后的表(这个表的记录集是和DataView中的记录集同步的)
                    dt = dv.ToTable();


                    // Called on every iteration with trade_type and "OTHER", and the result
                    // replaces orderInfoDT, before the query parameters are read from the current
                    // row.
                    orderInfoDT = PublicCls.insertColToDataTable(orderInfoDT, Type.GetType("System.String"), "trade_type", "OTHER");

                    modelWuliubaoWuliu.MustSetDicTrue = GetRestPostDic(orderInfoDT.Rows[i], modelWuliubaoWuliu.setDic(ClsWuliubaoEnumDic.orderGet), out right);
                    modelWuliubaoWuliu.Method = "taobao.wlb.tradeorder.get";

                    if (right != 0) continue;

                    // Every row is queried first; the reply decides whether a create or cancel
                    // call is still needed.
                    getResutlXml = getBackXml2("POST", "根据订单获取物流宝信息");

                    string order_status = null;
                    string cancel_order_status = null;
                    string order_code = null;
                    string invoince_info = null;
                    //订单信息存在，查询订单状态
                    if (!string.IsNullOrEmpty(getResutlXml) && !getResutlXml.Contains("<error_response>"))
                    {
                        //订单信息存在，查询订单状态,如果 不是-1，说明物流宝云仓已经获取此订单（存在），之后进行确认
                        XmlDocument doc = new XmlDocument();
                        // Setting XmlResolver to null keeps LoadXml from fetching external DTDs or
                        // entities referenced by the reply; the same is done before every parse in
                        // this class.
                        doc.XmlResolver = null;
                        doc.LoadXml(getResutlXml);
                        XmlNodeList nodes = doc.GetElementsByTagName("wlb_order");
                        foreach (XmlNode xn in nodes)
                        {
                            if (xn.SelectSingleNode("order_status") != null)
                            {
                                // A node whose order_status is "-1" is skipped whole, so its
                                // cancel status and order code are not read; when several
                                // wlb_order nodes exist, the last accepted one wins.
                                if (xn.SelectSingleNode("order_status").InnerText != "-1")//存在
                                {
                                    order_status = xn.SelectSingleNode("order_status").InnerText;
                                }
                                else//不存在
                                {
                                    continue;
                                }
                            }
                            if (xn.SelectSingleNode("cancel_order_status") != null)//存在
                            {
                                cancel_order_status = xn.SelectSingleNode("cancel_order_status").InnerText;
                            }

                            if (xn.SelectSingleNode("order_code") != null)//存在
                            {
                                order_code = xn.SelectSingleNode("order_code").InnerText; //物流订单编码；
                                // The warehouse order code is written into the row as soon as it
                                // is found, so later logging and UpdateDr calls see it.
                                orderInfoDT.Rows[i]["仓储订单编号"] = order_code;
                            }
                        }
                    }
                    else
                    {
                        // A query failure is recorded but not fatal: processing falls through with
                        // all three status values null, so an "未导入" row goes on to a create call
                        // and an "已取消" row to a cancel call.
                        new ClsOperEx(PublicCls.storeType, orderInfoDT.Rows[i]["订单编码"].ToString(), "", modelWuliubaoWuliu.Method,
                            getResutlXml, setWMSModel.ErrorMsg, "发货订单更新", "发货订单查询", UserName, DBSwitch);
                    }


                    if (orderInfoDT.Rows[i]["同步标记"].ToString().Trim().Equals("已取消"))
                    {
                        // Cleared so that, when no cancel request is sent below, UpdateDr sees an
                        // empty reply and marks the row "网络中断".
                        getResutlXml = "";
                        // A known cancel status other than "2" is treated as already cancelled and
                        // no request is sent; a missing status or "2" leads to the cancel call.
                        if (cancel_order_status != null && cancel_order_status != "2")
                        {
                            success = true;
                            strMessLabel = "取消订单更新";
                            StatusBC = "已处理";
                            SetDataRow(orderInfoDT.Rows[i], "操作结果", "成功");
                            SetDataRow(orderInfoDT.Rows[i], "仓储订单编号", order_code);
                        }
                        else
                        {
                            modelWuliubaoWuliu.MustSetDicTrue = GetRestPostDic(orderInfoDT.Rows[i], modelWuliubaoWuliu.setDic(ClsWuliubaoEnumDic.orderCancel), out right);
                            modelWuliubaoWuliu.Method = "taobao.wlb.order.cancel";
                            if (right != 0) continue;
                            // The cancel request is posted only when the row yields exactly one
                            // parameter; any other count leaves the reply empty and the row
                            // failed.
                            if (modelWuliubaoWuliu.MustSetDicTrue.Count == 1)
                            {
                                getResutlXml = getBackXml2("POST", "取消订单更新");
                            }
                            Dictionary<string, string> KeyDic = new Dictionary<string, string>();
                            if (KeyDic.ContainsKey("is_success")) KeyDic.Remove("is_success");
                            // The key map is always empty here, so UpdateDr takes its no-key path:
                            // any wlb_order_cancel_response node whose mapped fields are neither
                            // "0" nor empty counts as success.
                            success = UpdateDr(orderInfoDT.Rows[i], "操作结果", "wlb_order_cancel_response",
                                getResutlXml, modelWuliubaoWuliu.setDicString(ClsWuliubaoEnumDic.orderCancel_back), KeyDic);

                            if (success)
                            {
                                strMessLabel = "取消订单更新";
                                StatusBC = "已处理";
                            }
                            else
                            {
                                new ClsOperEx(PublicCls.storeType, orderInfoDT.Rows[i]["订单编码"].ToString(), "", modelWuliubaoWuliu.Method,
                                    getResutlXml, setWMSModel.ErrorMsg, "取消订单更新", "发货订单取消", UserName, DBSwitch);
                            }
                        }
                    }
                    else if (orderInfoDT.Rows[i]["同步标记"].ToString().Trim().Equals("未导入"))
                    {
                        //导入订单之前
                        getResutlXml = "";
                        //订单已存在（已完成）
                        if (order_status != null && order_status != "-1")
                        {
                            // An order the query already knows, with a status other than "-1", is
                            // marked imported without sending it again.
                            success = true;
                            strMessLabel = "发货订单更新";
                            StatusBC = "已导入";
                            SetDataRow(orderInfoDT.Rows[i], "操作结果", "成功");
                            SetDataRow(orderInfoDT.Rows[i], "仓储订单编号", order_code);
                        }
                        else
                        {
                            modelWuliubaoWuliu.MustSetDicTrue = GetRestPostDic(orderInfoDT.Rows[i], modelWuliubaoWuliu.setDic(ClsWuliubaoEnumDic.orderCreate), out right);
                            modelWuliubaoWuliu.Method = "taobao.wlb.order.create";
                            // Any missing required create field marks this row with RightDesc's
                            // text.
                            if (right != 0)
                            {
                                //例如，必须具备 交易日期 属性的订单类型
                                SetDataRow(orderInfoDT.Rows[i], "操作结果", RightDesc(right));
                                // A missing required create field skips this row only; the rows
                                // after it are still processed in this run.
                                continue;
                            }

                            // The column is dropped and re-added so each order's item rows carry
                            // that order's own "外部订单编码" value, and "子订单编码" is filled with the same
                            // value; without the removal the earlier order's value would remain in
                            // the table.
                            if (orderListDT.Columns.Contains("外部订单编码"))
                            {
                                orderListDT.Columns.Remove("外部订单编码");
                            }
                            //外部订单编码字段并不存在于订单明细中
                            orderListDT = PublicCls.insertColToDataTable(orderListDT, Type.GetType("System.String"), "外部订单编码", orderInfoDT.Rows[i]["外部订单编码"].ToString());
                            orderListDT = PublicCls.insertColToDataTable(orderListDT, Type.GetType("System.String"), "子订单编码", orderInfoDT.Rows[i]["外部订单编码"].ToString());
                            // Selects the item rows for this order from the whole item table; the
                            // filter text is built from the order code, so a code containing a
                            // single quote would make the expression invalid.
                            DataRow[] orderListDr = orderListDT.Select(string.Format("{0}='{1}'", "订单编码", orderInfoDT.Rows[i]["订单编码"]));

                            //订单项集合JSON字符串  
                            string[] orderListStrJSON = GetStrs(orderListDr, SplitCount, "order_item_list",
                                modelWuliubaoWuliu.setDicString(ClsWuliubaoEnumDic.orderListCreate));

                            // Chunking rules: one chunk with no known order code is sent once with
                            // is_finished true. Otherwise, if no order code is known yet, the
                            // first chunk goes without one and with is_finished false, and its
                            // reply supplies the order code for the rest. Once the code is known,
                            // each chunk sends it and only the last chunk gets is_finished true.
                            int itemLength = orderListStrJSON.Length;
                            for (int j = 0; j < itemLength; j++)
                            {
                                // The same dictionary is reused for every chunk, so the per-chunk
                                // keys are removed first; Dictionary.Add would throw on a key left
                                // over from the previous chunk.
                                modelWuliubaoWuliu.MustSetDicTrue.Remove("order_code");
                                modelWuliubaoWuliu.MustSetDicTrue.Remove("order_item_list");
                                modelWuliubaoWuliu.MustSetDicTrue.Remove("is_finished");
                                if (itemLength == 1 && order_code == null)
                                {
                                    modelWuliubaoWuliu.MustSetDicTrue.Add("order_item_list", orderListStrJSON[j]);
                                    modelWuliubaoWuliu.MustSetDicTrue.Add("is_finished", itemLength == 1 ? "true" : "false");
                                }
                                else
                                {
                                    if (order_code != null)
                                    {
                                        // The chunk index is appended to the already-modified
                                        // value, so an out_biz_code of "B" becomes "B1" then "B12"
                                        // over chunks 1 and 2. The key must already be in the
                                        // dictionary, because reading a missing key through the
                                        // indexer throws KeyNotFoundException.
                                        modelWuliubaoWuliu.MustSetDicTrue["out_biz_code"] += j.ToString();
                                        modelWuliubaoWuliu.MustSetDicTrue.Add("order_code", order_code);
                                        modelWuliubaoWuliu.MustSetDicTrue.Add("order_item_list", orderListStrJSON[j]);
                                        modelWuliubaoWuliu.MustSetDicTrue.Add("is_finished", itemLength == j + 1 ? "true" : "false");
                                    }
                                    else
                                    {
                                        modelWuliubaoWuliu.MustSetDicTrue.Add("order_item_list", orderListStrJSON[j]);
                                        modelWuliubaoWuliu.MustSetDicTrue.Add("is_finished", "false");
                                    }

                                }
                                //发票信息
                                if (!string.IsNullOrEmpty(invoince_info)) modelWuliubaoWuliu.MustSetDicTrue.Add("invoince_info", invoince_info);


                                // Each chunk overwrites getResutlXml, so after the loop only the
                                // last chunk's reply is left.
                                getResutlXml = getBackXml2("POST", "发货订单更新");
                                //同步失败,如用户权限错误（ 第三方 ），直接报错取消订单更新
                                if (getResutlXml.Contains("<error_response>") &&
                                    (getResutlXml.Contains("<msg>insufficientisvpermissions</msg>") || getResutlXml.Contains("<msg>insufficientuserpermissions</msg>")
                                    || getResutlXml.Contains("<msg>insufficientpartnerpermissions</msg>") || getResutlXml.Contains("<msg>missingsignature</msg>")
                                    || getResutlXml.Contains("<msg>invalidsignature</msg>") || getResutlXml.Contains("<msg>missingsession</msg>")
                                    || getResutlXml.Contains("<msg>invalidsession</msg>") || getResutlXml.Contains("<msg>missingappkey</msg>")
                                    || getResutlXml.Contains("<msg>invalidappkey</msg>")))
                                {
                                    // Account-level failures abort the whole batch through the
                                    // outer catch, even in the middle of a chunked order.
                                    throw new ClsOperEx(PublicCls.storeType, orderInfoDT.Rows[i]["订单编码"].ToString(), "", modelWuliubaoWuliu.Method,
                                            getResutlXml, setWMSModel.ErrorMsg, "发货订单更新", UserName, DBSwitch);
                                }

                                // The order code is captured only while still null, so the first
                                // reply that carries one fixes it for the remaining chunks.
                                if (getResutlXml.Length > 0)
                                {
                                    XmlDocument doc = new XmlDocument();
                                    doc.XmlResolver = null;
                                    doc.LoadXml(getResutlXml);
                                    XmlNodeList nodes = doc.GetElementsByTagName("order_code");
                                    if (nodes != null && nodes.Count > 0 && order_code == null)
                                    {
                                        order_code = nodes[0].InnerText; //订单编号
                                    }
                                }

                            }

                            // Only the last chunk's reply is examined here and in UpdateDr below,
                            // so an error on an earlier chunk that is not account-level goes
                            // unseen as long as the last chunk succeeds.
                            if (getResutlXml.Contains("<error_response>"))
                            {
                                SetDataRow(orderInfoDT.Rows[i], "操作结果", "失败");
                                new ClsOperEx(PublicCls.storeType, orderInfoDT.Rows[i]["订单编码"].ToString(), "", modelWuliubaoWuliu.Method,
                                    getResutlXml, setWMSModel.ErrorMsg, "发货订单更新", "同步发货订单", UserName, DBSwitch);
                            }
                            else
                            {
                                // is_finished is "true" after the loop whenever at least one chunk
                                // was sent, because the final chunk always sets it; with no item
                                // rows the loop does not run and the row gets no status here.
                                if (modelWuliubaoWuliu.MustSetDicTrue.ContainsKey("is_finished") && modelWuliubaoWuliu.MustSetDicTrue["is_finished"] == "true")
                                {
                                    Dictionary<string, string> KeyDic = new Dictionary<string, string>();
                                    if (!KeyDic.ContainsKey("is_success")) KeyDic.Add("is_success", "true");
                                    // The key map requires any returned is_success to equal
                                    // "true"; the reply's order_code is also copied out through
                                    // KeyValue.
                                    success = UpdateDr(orderInfoDT.Rows[i], "操作结果", "wlb_order_create_response",
                                        getResutlXml, modelWuliubaoWuliu.setDicString(ClsWuliubaoEnumDic.orderCreate_back), KeyDic, "order_code", out KeyValue);

                                    if (!success)
                                    {
                                        SetDataRow(orderInfoDT.Rows[i], "操作结果", "失败");
                                        new ClsOperEx(PublicCls.storeType, orderInfoDT.Rows[i]["订单编码"].ToString(), "", modelWuliubaoWuliu.Method,
                                            getResutlXml, setWMSModel.ErrorMsg, "发货订单更新", "同步发货订单", UserName, DBSwitch);
                                    }
                                    else
                                    {
                                        //将发货订单更新改“已导入”
                                        strMessLabel = "发货订单更新";
                                        StatusBC = "已导入";
                                        SetDataRow(orderInfoDT.Rows[i], "操作结果", "成功");
                                        SetDataRow(orderInfoDT.Rows[i], "仓储订单编号", order_code);
                                    }
                                }
                            }
                        }
                    }

                    // success is true only on the paths that set it: an order already present, a
                    // cancel confirmed or skipped, or a finished create. The row's flag is then
                    // replaced by StatusBC.
                    if (success)
                    {
                        tcount += 1;
                        orderInfoDT.Rows[i]["同步标记"] = StatusBC;
                        dsUpdate = wuliuds.InsertInterOrder(DBSwitch, UserName, orderInfoDT.Rows[i]["仓储订单编号"].ToString(),
                                     strMessLabel, orderInfoDT.Rows[i]["外部订单编码"].ToString(), stock_status, "1", "", "", orderInfoDT.Rows[i]["订单编码"].ToString(), StatusBC, PublicCls.storeType, "", "", out errMsg);
                    }

                }


                // Both refreshes run after the whole batch, whichever branches were taken; their
                // DataSets are assigned to ds and not read again.
                ds = wuliuds.GetData("", DBSwitch, UserName, "发货订单更新", PublicCls.storeType, "", out errMsg);
                ds = wuliuds.GetData("", DBSwitch, UserName, "取消订单更新", PublicCls.storeType, "", out errMsg);

                // strMessLabel holds whichever label the last successful row set, or an empty
                // string if no row succeeded.
                SetProgress(PublicCls.storeType, tcount, rowCount, strMessLabel);

            }

            catch (Exception ex)
            {
                { throw new Exception(ex.ToString()); }
            }

        }
        #endregion

        #region GetSyncOrderInfo(确认发货订单)
        /// <summary>
        /// 根据物流订单编号查询订单信息（同步订单信息.物流订单编码，更新订单表的快递代码、快递公司）
        /// </summary>
        public void GetSyncOrderInfo(DataTable orderInfoDT)
        {
            try
            {

                // Confirms shipped orders: for each row it queries the carrier assignment with
                // taobao.wlb.tmsorder.query, accepts the row only when a "快递代码" comes back, logs
                // it as "发货订单确认", then turns the carrier code into a display name. Rows without a
                // carrier are marked "失败" and recorded through ClsOperEx.
                Model modelerroeMsg = new Model();
                bool success = false;

                if (orderInfoDT == null || orderInfoDT.Rows.Count == 0) return;

                int right = 0;
                string getResutlXml = "";
                string errMsg = "";

                DataSet ds = new DataSet();

                string stock_status = "成功";//商家回传时用这个字段
                int rowCount = orderInfoDT.Rows.Count;
                foreach (DataRow dr in orderInfoDT.Rows)
                {

                    current++;


                    Progress(rowCount, current, "当前第" + current + "条，共" + rowCount + "条");
                    // The query parameters come from the row, typically its warehouse order code;
                    // a missing required column skips the row with no status change.
                    modelWuliubaoWuliu.MustSetDicTrue = GetRestPostDic(dr, modelWuliubaoWuliu.setDic(ClsWuliubaoEnumDic.orderCreateSure), out right);
                    modelWuliubaoWuliu.Method = "taobao.wlb.tmsorder.query";
                    if (right != 0) continue;

                    getResutlXml = getBackXml2("POST", "通过物流订单编号查询物流信息");

                    // With a null key map UpdateDr writes each mapped field's text up to its first
                    // '-', so a value "ABC-xyz" lands as "ABC", and fails the row if any mapped
                    // value is "0" or empty.
                    success = UpdateDr(dr, "操作结果", "wlb_tms_order",
                        getResutlXml, modelWuliubaoWuliu.setDicString(ClsWuliubaoEnumDic.orderCreateSure_back), null);
                    // UpdateDr can succeed without filling "快递代码" when the reply lacks that
                    // element, so an empty code is still treated as failure.
                    if (string.IsNullOrEmpty(dr["快递代码"].ToString()))
                    {
                        success = false;
                    }
                    if (success)
                    {
                        stock_status = "成功";
                        tcount += 1;
                        SetDataRow(dr, "操作结果", "成功");
                        // Logged before KDCodeToName runs, so the log receives the carrier code
                        // rather than the display name.
                        ds = wuliuds.InsertInterOrder(DBSwitch, UserName, dr["仓储订单编号"].ToString(), "发货订单确认",
                               dr["原始单号"].ToString(), stock_status, "1", dr["快递公司"].ToString(), dr["快递代码"].ToString(), dr["订单编码"].ToString(), "已处理", PublicCls.storeType, "", "", out errMsg);
                        //还原成企业名称
                        KDCodeToName(dr);
                    }
                    else
                    {
                        // An empty result set is replaced with a readable message so the ClsOperEx
                        // record states the reason rather than the raw reply.
                        if (getResutlXml.Contains("<total_count>0</total_count>"))
                        {
                            getResutlXml = "<msg>没有对应的物流信息 total_count=0</msg>"; 
                        }
                        stock_status = "失败";
                        SetDataRow(dr, "操作结果", "失败");
                        new ClsOperEx(PublicCls.storeType, dr["订单编码"].ToString(), "", modelWuliubaoWuliu.Method,
                            getResutlXml, modelerroeMsg.ErrorMsg, "发货订单确认", "通过物流订单编号查询物流信息", UserName, DBSwitch);
                    }
                }

           
                // Refreshes the data for "发货订单确认" once after the loop, even when every row failed.
                ds = wuliuds.GetData("", DBSwitch, UserName, "发货订单确认", PublicCls.storeType, "", out errMsg);

                SetProgress(PublicCls.storeType, tcount, rowCount, "发货订单确认");
            }
            catch (Exception ex)
            {
                { throw new Exception(ex.ToString()); }
            }

        }
        #endregion

        #region KDCodeToName
        /// <summary>
        /// Replaces the carrier code in "快递公司" with its "快递名称" from the global KDdataTable, limited
        /// to entries whose "仓储类型" is '物流宝', and always leaves a hint in "提示信息". If the table is
        /// missing or lacks "快递代号", the row is left as it is; if no entry matches, the code stays
        /// and the hint names it.
        /// </summary>
        public void KDCodeToName(DataRow dr)
        {
            if (WareHouse.WareHouseForm.WMS.KDdataTable != null && WareHouse.WareHouseForm.WMS.KDdataTable.Columns.Contains("快递代号"))
            {
                DataRow[] drk = WareHouse.WareHouseForm.WMS.KDdataTable.Select("快递代号='" + dr["快递公司"].ToString() + "' and 仓储类型='物流宝'");
                if (drk.Length > 0)
                {
                    // Only the first matching entry is used when several share a code.
                    dr["快递公司"] = drk[0]["快递名称"].ToString();
                    dr["提示信息"] = "如果订单处理中无法显示此快递，请手动在EDB中添加快递";
                }
                else
                {
                    dr["提示信息"] = "请联系EDB技术添加此快递：" + dr["快递公司"].ToString();
                }

            }
        }
        #endregion

        #endregion

        #region 8.3.1	物流宝云仓入库单创建
        /// <summary>
        /// Creates inbound receipts: each header row in orderInfoDT is matched to its item rows in
        /// orderListDT by "出入库单号". Rows flagged "未导入" are either accepted as already present
        /// remotely or created in 15-item chunks with taobao.wlb.order.create. Successes are logged
        /// with the joined product ids and quantities of the receipt's items.
        /// </summary>
        public void SyncStoreInfo(DataTable orderInfoDT, DataTable orderListDT)
        {

            try
            {
                // This is the only entry point that resets the shared counters, so its progress
                // and final count cover this call alone.
                current = 0;
                tcount = 0;

                Model modelerroeMsg = new Model();
                // A null item table is rejected here because the default view and Select below
                // would dereference it.
                if (orderInfoDT == null || orderInfoDT.Rows.Count == 0 || orderListDT == null) return;

                int right = 0;
                string getResutlXml = "";
                string errMsg = "";
                bool success = false;
                DataTable dt = new DataTable();

                DataView dv = orderListDT.DefaultView;
                string StatusBC = "";

                string stock_status = "成功";//商家回传时用这个字段
                string strMessLabel = "";
                DataSet ds = new DataSet();
                string KeyValue = null;

                int rowCount = orderInfoDT.Rows.Count;
                for (int i = 0; i < orderInfoDT.Rows.Count; i++)
                {
                    current++;

                    success = false;

                    Progress(rowCount, current, "当前第" + current + "条，共" + rowCount + "条");

                    //过滤DataView中的数据(DataView非常类似于数据表dataTable的一个自定义视图)

                    dv.RowFilter = " 出入库单号='" + orderInfoDT.Rows[i]["出入库单号"].ToString() + "' ";
                    //返回过滤后的表(这个表的记录集是和DataView中的记录集同步的)
                    dt = dv.ToTable();


                    orderInfoDT = PublicCls.insertColToDataTable(orderInfoDT, Type.GetType("System.String"), "trade_type", "OTHER");

                    // The receipt's existing remote order is looked up first, using the storeGet
                    // parameter map.
                    modelWuliubaoWuliu.MustSetDicTrue = GetRestPostDic(orderInfoDT.Rows[i], modelWuliubaoWuliu.setDic(ClsWuliubaoEnumDic.storeGet), out right);
                    modelWuliubaoWuliu.Method = "taobao.wlb.tradeorder.get";

                    if (right != 0) continue;

                    //invoince_info主要是用于食品是否添加发票标识

                    getResutlXml = getBackXml2("POST", "根据交易号获取物流宝订单");

                    string order_status = null;
                    string cancel_order_status = null;
                    string order_code = null;
                    string invoince_info = null;
                    //订单信息存在，查询订单状态,如果 不是-1，说明物流宝云仓已经获取此订单（存在），之后进行确认
                    if (orderInfoDT.Columns.Contains("打印发票"))
                    {
                        // Invoice data is attached only when the table has "打印发票" and the row's
                        // value is exactly "是"; it becomes a JSON string from DrToJSON and is
                        // added to every chunk below.
                        if (orderInfoDT.Rows[i]["打印发票"].ToString().Equals("是"))
                            invoince_info = DrToJSON("invoince_info", orderInfoDT.Rows[i], modelWuliubaoWuliu.setDicString(ClsWuliubaoEnumDic.invoinceDic));
                    }
                    // Unlike SyncOrderInfo, nodes with order_status "-1" are not skipped here, so
                    // their order code is still captured and reused by the create chunks.
                    if (!string.IsNullOrEmpty(getResutlXml) && !getResutlXml.Contains("<error_response>"))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        doc.LoadXml(getResutlXml);
                        XmlNodeList nodes = doc.GetElementsByTagName("wlb_order");
                        foreach (XmlNode xn in nodes)
                        {
                            if (xn.SelectSingleNode("cancel_order_status") != null)//存在
                            {
                                cancel_order_status = xn.SelectSingleNode("cancel_order_status").InnerText;
                            }

                            if (xn.SelectSingleNode("order_code") != null)//存在
                            {
                                order_code = xn.SelectSingleNode("order_code").InnerText; //物流订单编码；
                                SetDataRow(orderInfoDT.Rows[i], "仓储订单编号", order_code);
                            }

                            if (xn.SelectSingleNode("order_status") != null)//存在
                            {
                                order_status = xn.SelectSingleNode("order_status").InnerText;
                            }
                        }
                    }
                    else
                    {
                        new ClsOperEx(PublicCls.storeType, orderInfoDT.Rows[i]["出入库单号"].ToString(), "", modelWuliubaoWuliu.Method,
                            getResutlXml, modelerroeMsg.ErrorMsg, "出入库单更新", "根据交易号获取物流宝订单", UserName, DBSwitch);
                    }


                    // Rows with any other flag are queried but neither created nor logged.
                    if (orderInfoDT.Rows[i]["同步标记"].ToString().Trim().Equals("未导入"))
                    {
                        //订单已存在（已完成）
                        if (order_status != null && order_status != "-1")
                        {
                            // A receipt the query already knows, with a status other than "-1", is
                            // treated as imported without sending it again.
                            strMessLabel = "入库单更新";
                            StatusBC = "已导入";
                            SetDataRow(orderInfoDT.Rows[i], "操作结果", "成功");
                            SetDataRow(orderInfoDT.Rows[i], "仓储订单编号", order_code);

                            success = true;

                        }
                        else
                        {
                            modelWuliubaoWuliu.MustSetDicTrue = GetRestPostDic(orderInfoDT.Rows[i], modelWuliubaoWuliu.setDic(ClsWuliubaoEnumDic.storeCreate), out right);
                            modelWuliubaoWuliu.Method = "taobao.wlb.order.create";
                            // If a required create field is missing, the row is left without a
                            // status and success stays false.
                            if (right == 0)
                            {
                                DataRow[] orderListDr = orderListDT.Select(string.Format("{0}='{1}'", "出入库单号", orderInfoDT.Rows[i]["出入库单号"]));

                                //订单项集合JSON字符串  
                                string[] orderListStrJSON = GetStrs(orderListDr, SplitCount, "order_item_list",
                                    modelWuliubaoWuliu.setDicString(ClsWuliubaoEnumDic.storeListCreate));


                                int itemLength = orderListStrJSON.Length;

                                // Same chunking rules as the outbound order loop: the first chunk
                                // without a known order code supplies it, and only the final chunk
                                // sends is_finished true.
                                for (int j = 0; j < itemLength; j++)
                                {
                                    modelWuliubaoWuliu.MustSetDicTrue.Remove("order_code");
                                    modelWuliubaoWuliu.MustSetDicTrue.Remove("order_item_list");
                                    modelWuliubaoWuliu.MustSetDicTrue.Remove("is_finished");
                                    if (itemLength == 1 && order_code == null)
                                    {
                                        modelWuliubaoWuliu.MustSetDicTrue.Add("order_item_list", orderListStrJSON[j]);
                                        modelWuliubaoWuliu.MustSetDicTrue.Add("is_finished", itemLength == 1 ? "true" : "false");
                                    }
                                    else
                                    {
                                        if (order_code != null)
                                        {
                                            modelWuliubaoWuliu.MustSetDicTrue["out_biz_code"] += j.ToString();
                                            modelWuliubaoWuliu.MustSetDicTrue.Add("order_code", order_code);
                                            modelWuliubaoWuliu.MustSetDicTrue.Add("order_item_list", orderListStrJSON[j]);
                                            modelWuliubaoWuliu.MustSetDicTrue.Add("is_finished", itemLength == j + 1 ? "true" : "false");
                                        }
                                        else
                                        {
                                            modelWuliubaoWuliu.MustSetDicTrue.Add("order_item_list", orderListStrJSON[j]);
                                            modelWuliubaoWuliu.MustSetDicTrue.Add("is_finished", "false");
                                        }

                                    }

                                    //发票信息
                                    if (!string.IsNullOrEmpty(invoince_info)) modelWuliubaoWuliu.MustSetDicTrue.Add("invoince_info", invoince_info);



                                    // Only the last chunk's reply survives this loop, and it alone
                                    // is checked below.
                                    getResutlXml = getBackXml2("POST", "创建物流宝入库单");
                                    //同步失败,如用户权限错误（ 第三方 ），直接报错
                                    if (getResutlXml.Contains("<error_response>") &&
                                        (getResutlXml.Contains("<msg>insufficientisvpermissions</msg>") || getResutlXml.Contains("<msg>insufficientuserpermissions</msg>")
                                        || getResutlXml.Contains("<msg>insufficientpartnerpermissions</msg>") || getResutlXml.Contains("<msg>missingsignature</msg>")
                                        || getResutlXml.Contains("<msg>invalidsignature</msg>") || getResutlXml.Contains("<msg>missingsession</msg>")
                                        || getResutlXml.Contains("<msg>invalidsession</msg>") || getResutlXml.Contains("<msg>missingappkey</msg>")
                                        || getResutlXml.Contains("<msg>invalidappkey</msg>")))
                                    {
                                        // Account-level errors end the whole batch via the outer
                                        // catch.
                                        throw new ClsOperEx(PublicCls.storeType, orderInfoDT.Rows[i]["出入库单号"].ToString(), "", modelWuliubaoWuliu.Method,
                                                getResutlXml, modelerroeMsg.ErrorMsg, "出入库单更新", UserName, DBSwitch);
                                    }


                                    if (getResutlXml.Length > 0)
                                    {
                                        XmlDocument doc = new XmlDocument();
                                        doc.XmlResolver = null;
                                        doc.LoadXml(getResutlXml);
                                        XmlNodeList nodes = doc.GetElementsByTagName("order_code");
                                        //第一次读入会创建一笔订单，所以只取第一次的order_code
                                        if (nodes != null && nodes.Count > 0 && order_code == null)
                                        {
                                            order_code = nodes[0].InnerText; //订单编号
                                        }
                                    }

                                }


                                Dictionary<string, string> KeyDic = new Dictionary<string, string>();
                                if (!KeyDic.ContainsKey("is_success")) KeyDic.Add("is_success", "true");
                                // Evaluated before the error check so that success reflects the
                                // last reply even when that reply is an error; an error reply has
                                // no wlb_order_create_response node, so success is false then.
                                success = UpdateDr(orderInfoDT.Rows[i], "操作结果", "wlb_order_create_response",
                                    getResutlXml, modelWuliubaoWuliu.setDicString(ClsWuliubaoEnumDic.orderCreate_back), KeyDic, "order_code", out KeyValue);


                                if (getResutlXml.Contains("<error_response>"))
                                {
                                    SetDataRow(orderInfoDT.Rows[i], "操作结果", "失败");
                                    new ClsOperEx(PublicCls.storeType, orderInfoDT.Rows[i]["出入库单号"].ToString(), "", modelWuliubaoWuliu.Method,
                                        getResutlXml, modelerroeMsg.ErrorMsg, "出入库单更新", "创建物流宝入库单", UserName, DBSwitch);
                                }
                                else
                                {
                                    // A failure on the finished chunk is recorded here; a success
                                    // only sets the labels, and the logging below does the rest.
                                    if (modelWuliubaoWuliu.MustSetDicTrue.ContainsKey("is_finished") && modelWuliubaoWuliu.MustSetDicTrue["is_finished"] == "true")
                                    {
                                        if (!success)
                                        {
                                            SetDataRow(orderInfoDT.Rows[i], "操作结果", "失败");
                                            new ClsOperEx(PublicCls.storeType, orderInfoDT.Rows[i]["出入库单号"].ToString(), "", modelWuliubaoWuliu.Method,
                                                getResutlXml, modelerroeMsg.ErrorMsg, "出入库单更新", "创建物流宝入库单", UserName, DBSwitch);
                                        }
                                        else
                                        {
                                            strMessLabel = "入库单更新";
                                            StatusBC = "已导入";
                                        }
                                    }
                                }
                            }
                        }



                        if (success)
                        {
                            strMessLabel = "入库单更新";
                            StatusBC = "已导入";
                            orderInfoDT.Rows[i]["同步标记"] = StatusBC;
                            tcount += 1;
                            // Product ids and stock quantities come from dt, the filtered view of
                            // this receipt's items, joined by getStringFenge, so the log entry
                            // lists every item of the receipt.
                            ds = wuliuds.InsertInterOrder(DBSwitch, UserName, orderInfoDT.Rows[i]["仓储订单编号"].ToString(), strMessLabel,
                                 "", stock_status, "1", "", "", orderInfoDT.Rows[i]["出入库单号"].ToString(), StatusBC, PublicCls.storeType, getStringFenge(dt, "仓储产品序号"), getStringFenge(dt, "库存数量"), out errMsg);

                        }
                    }
                }

                // The refresh runs once after all rows, whether or not any succeeded.
                ds = wuliuds.GetData("", DBSwitch, UserName, "出入库单更新", PublicCls.storeType, "", out errMsg);
                SetProgress(PublicCls.storeType, tcount, rowCount, "出入库单更新");

            }
            catch (Exception ex)
            {
                { throw new Exception(ex.ToString()); }
            }

        }

        #endregion

        #region SyncSureStoreInfo
        /// <summary>
        /// 入库确认
        /// </summary>
        public void SyncSureStoreInfo()
        {
            try
            {

                // Confirms inbound receipts read from the database instead of the caller: rows
                // come from the second table returned by GetData for "获取出入库单". Each receipt's
                // items are fetched with taobao.wlb.orderitem.page.get into dtResult, and it is
                // logged as "已处理" only when at least one item came back and every item's "单据状态" is
                // "CONFIRMED".
                string errMsg = "";
                DataSet dsMiddle = new DataSet();
                DataTable orderInfoDT = new DataTable();
                dsMiddle = wuliuds.GetData("", DBSwitch, UserName, "获取出入库单", PublicCls.storeType, "", out errMsg);
                if (dsMiddle == null) return;
                // Assumes GetData returns at least two tables; fewer makes Tables[1] throw, which
                // the outer catch rewraps.
                orderInfoDT = dsMiddle.Tables[1];
                if (orderInfoDT == null || orderInfoDT.Rows.Count == 0) return;

                Model modelerroeMsg = new Model();

                string stock_status = "成功";//商家回传时用这个字段
                DataTable dtResult = new DataTable();
                Dictionary<string, string> errOrderDic = new Dictionary<string, string>();

                // dtResult gets one column for each reply field plus one for each request column
                // present in orderInfoDT; errOrderDic lists those request columns so each result
                // row can carry its receipt's values.
                MakeDt(orderInfoDT, dtResult, modelWuliubaoWuliu.setDicString(ClsWuliubaoEnumDic.storeSureGet_back),
                    modelWuliubaoWuliu.setDic(ClsWuliubaoEnumDic.storeSureGet),
                    out errOrderDic);

                bool success = false;
                string getResutlXml = "";

                int rowCount = orderInfoDT.Rows.Count;

                foreach (DataRow dr in orderInfoDT.Rows)
                {
                    current++;
                    Progress(rowCount, current, "当前第" + current + "条，共" + rowCount + "条");

                    string StatusLogLabel = "入库确认";

                    Dictionary<string, string> dicInside = new Dictionary<string, string>();
                    Dictionary<string, string> dicInputParam = new Dictionary<string, string>();
                    // The receipt's own values for the request columns are stamped onto every item
                    // row InsertRow adds, tying items back to their receipt.
                    foreach (KeyValuePair<string, string> dicKvItem in errOrderDic)
                    {
                        dicInputParam.Add(dicKvItem.Key, dr[dicKvItem.Key].ToString());
                    }

                    int right = 0;
                    modelWuliubaoWuliu.MustSetDicTrue = GetRestPostDic(dr, modelWuliubaoWuliu.setDic(ClsWuliubaoEnumDic.storeSureGet), out right);
                    modelWuliubaoWuliu.Method = "taobao.wlb.orderitem.page.get";

                    if (right != 0) continue;

                    getResutlXml = getBackXml2("POST", "taobao.wlb.orderitem.page.get");

                    // InsertRow appends one row per returned wlb_order_item and returns true only
                    // if at least one was added; it also writes "成功" into the receipt's status
                    // column on success.
                    success = InsertRow(dr, dtResult, "操作结果", getResutlXml, "wlb_orderitem_page_get_response", "wlb_order_item", modelWuliubaoWuliu.setDicString(ClsWuliubaoEnumDic.storeSureGet_back), dicInputParam, null);
                    if (success)
                    {
                        bool what = true;
                        // The first item with any other status is recorded and stops the scan, so
                        // one unconfirmed item blocks the whole receipt.
                        for (int j = 0; j < dtResult.Rows.Count; j++)
                        {
                            if (!dtResult.Rows[j]["单据状态"].ToString().Equals("CONFIRMED"))
                            {
                                new ClsOperEx(PublicCls.storeType, dr["出入库单号"].ToString(), "", modelWuliubaoWuliu.Method,
                                    "<?xml version='1.0' encoding='utf-8'?><msg>单据状态：" + dtResult.Rows[j]["单据状态"].ToString() + "</msg>", modelerroeMsg.ErrorMsg, "获取出入库单信息", UserName, DBSwitch);
                                what = false;
                                break;
                            }
                        }

                        // Zero returned items never counts as confirmed, even though the check
                        // above passes vacuously.
                        if (what && dtResult.Rows.Count > 0)
                        {
                            //“物流宝确认操作成功，EDB没有确认成功”的情况由EDB保证
                            //保证获物流信息完成后，入库已确认
                            tcount += 1;
                            dsUpdate = wuliuds.InsertInterOrder(DBSwitch, UserName, dr["仓储订单编号"].ToString(), StatusLogLabel,
                            "", stock_status, "1", "", "", dr["出入库单号"].ToString(), "已处理", PublicCls.storeType, getStringFenge(dtResult, "条形码"), getStringFenge(dtResult, "到货数量"), out errMsg);


                        }
                    }
                    else
                    {
                        new ClsOperEx(PublicCls.storeType, dr["出入库单号"].ToString(), "", modelWuliubaoWuliu.Method,
                             getResutlXml, modelerroeMsg.ErrorMsg, "获取出入库单信息", UserName, DBSwitch);
                    }
                    // Rows are cleared but columns kept, so the next receipt starts with an empty
                    // dtResult of the same shape.
                    dtResult.Clear();



                }

                // A single refresh after the loop for "出入库单确认".
                dsUpdate = wuliuds.GetData("", DBSwitch, UserName, "出入库单确认", PublicCls.storeType, "", out errMsg);

                SetProgress(PublicCls.storeType, tcount, rowCount, "出入库单确认");
            }
            catch (Exception ex)
            {
                { throw new Exception(ex.ToString()); }
            }


        }

        /// <summary>
        /// Same confirmation flow as the parameterless overload, but over a table supplied by the
        /// caller instead of one loaded through GetData.
        /// </summary>
        public void SyncSureStoreInfo(DataTable orderInfoDT)
        {
            try
            {
                // A null or empty table returns before MakeDt, so no result table is built.
                if (orderInfoDT == null || orderInfoDT.Rows.Count == 0) return;
                Model modelerroeMsg = new Model();

                string stock_status = "成功";//商家回传时用这个字段
                DataTable dtResult = new DataTable();
                Dictionary<string, string> errOrderDic = new Dictionary<string, string>();

                MakeDt(orderInfoDT, dtResult, modelWuliubaoWuliu.setDicString(ClsWuliubaoEnumDic.storeSureGet_back),
                    modelWuliubaoWuliu.setDic(ClsWuliubaoEnumDic.storeSureGet),
                    out errOrderDic);


                bool success = false;
                string getResutlXml = "";

                int rowCount = orderInfoDT.Rows.Count;

                for (int i = 0; i < orderInfoDT.Rows.Count; i++)
                {
                    current++;
                    Progress(rowCount, current, "当前第" + current + "条，共" + rowCount + "条");

                    string StatusLogLabel = "入库确认";

                    Dictionary<string, string> dicInside = new Dictionary<string, string>();
                    Dictionary<string, string> dicInputParam = new Dictionary<string, string>();
                    foreach (KeyValuePair<string, string> dicKvItem in errOrderDic)
                    {
                        dicInputParam.Add(dicKvItem.Key, orderInfoDT.Rows[i][dicKvItem.Key].ToString());
                    }

                    int right = 0;
                    modelWuliubaoWuliu.MustSetDicTrue = GetRestPostDic(orderInfoDT.Rows[i], modelWuliubaoWuliu.setDic(ClsWuliubaoEnumDic.storeSureGet), out right);
                    modelWuliubaoWuliu.Method = "taobao.wlb.orderitem.page.get";

                    if (right != 0) continue;

                    getResutlXml = getBackXml2("POST", "taobao.wlb.orderitem.page.get");

                    success = InsertRow(orderInfoDT.Rows[i], dtResult, "操作结果", getResutlXml, "wlb_orderitem_page_get_response", "wlb_order_item", modelWuliubaoWuliu.setDicString(ClsWuliubaoEnumDic.storeSureGet_back), dicInputParam, null);
                    if (success)
                    {
                        bool what = true;
                        for (int j = 0; j < dtResult.Rows.Count; j++)
                        {
                            if (!dtResult.Rows[j]["单据状态"].ToString().Equals("CONFIRMED"))
                            {
                                new ClsOperEx(PublicCls.storeType, orderInfoDT.Rows[i]["出入库单号"].ToString(), "", modelWuliubaoWuliu.Method,
                                    "<?xml version='1.0' encoding='utf-8'?><msg>单据状态：" + dtResult.Rows[j]["单据状态"].ToString() + "</msg>", modelerroeMsg.ErrorMsg, "获取出入库单信息", UserName, DBSwitch);
                                what = false;
                                break;
                            }
                        }

                        if (what && dtResult.Rows.Count > 0)
                        {
                            //“物流宝确认操作成功，EDB没有确认成功”的情况由EDB保证
                            //保证获物流信息完成后，入库已确认
                            tcount += 1;
                            dsUpdate = wuliuds.InsertInterOrder(DBSwitch, UserName, orderInfoDT.Rows[i]["仓储订单编号"].ToString(), StatusLogLabel,
                           "", stock_status, "1", "", "", orderInfoDT.Rows[i]["出入库单号"].ToString(), "已处理", PublicCls.storeType, getStringFenge(dtResult, "条形码"), getStringFenge(dtResult, "到货数量"), out errmsg);

                        }
                    }
                    else
                    {
                        new ClsOperEx(PublicCls.storeType, orderInfoDT.Rows[i]["出入库单号"].ToString(), "", modelWuliubaoWuliu.Method,
                             getResutlXml, modelerroeMsg.ErrorMsg, "获取出入库单信息", UserName, DBSwitch);
                    }
                    dtResult.Clear();
                }

                // errmsg here is the inherited field, not a local, so the refresh's message stays
                // visible on the instance after the call.
                dsUpdate = wuliuds.GetData("", DBSwitch, UserName, "出入库单确认", PublicCls.storeType, "", out errmsg);

                SetProgress(PublicCls.storeType, tcount, rowCount, "出入库单确认");

            }
            catch (Exception ex)
            {
                { throw new Exception(ex.ToString()); }
            }

        }
        #region 插入生成一行新数据
        //在更新库存时要注意产品存在序列号的问题---SN有相同办法处理，在面对物流宝时必须将同一仓储产品编号的数量相加成一条数据而不是分成多条

        public bool InsertRow(DataRow dr, DataTable dt, string StatusColName, string ResponeXml, string RootTagName, string ParentTagName,
            Dictionary<string, string> BackDic, Dictionary<string, string> BaseDic, string masterCol)
        {
            // Parses every ParentTagName node of the reply into a clone of dt, copying each
            // BackDic field, stored under its key column, then BaseDic values; rows are imported
            // into dt only after all parsed. Returns true, and writes "成功" to dr, when at least
            // one row resulted; an empty reply returns false without touching dr.
            bool result = false;

            XmlNodeReader xmlRead = null;
            // Parsing into a clone keeps dt unchanged when parsing fails partway, so a bad reply
            // imports nothing.
            DataTable dtXl = dt.Clone();
            string DumpMsg = null;
            // Tracks values already seen in masterCol so duplicates can be rejected; with a null
            // masterCol no duplicate check is made.
            Dictionary<string, string> dicMastercol = new Dictionary<string, string>();

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;

                if (string.IsNullOrEmpty(ResponeXml)) return false;

                doc.LoadXml(ResponeXml);

                XmlNodeList nodeList = doc.GetElementsByTagName(RootTagName);
                XmlNodeList OrderList = doc.GetElementsByTagName(ParentTagName);
                try
                {
                    DataRow drXl;
                    foreach (XmlNode node in OrderList)
                    {
                        drXl = dtXl.NewRow();
                        foreach (var kvItem in BackDic)
                        {
                            if (node.SelectSingleNode(kvItem.Value) != null)
                            {
                                // A repeated masterCol value stops the whole parse: dr gets
                                // "重复的条形码" plus the value and the method returns false with
                                // nothing imported into dt.
                                if (masterCol != null && kvItem.Value == masterCol)
                                {
                                    if (dicMastercol.ContainsKey(node.SelectSingleNode(kvItem.Value).InnerText))
                                    {
                                        DumpMsg = "重复的条形码" + node.SelectSingleNode(kvItem.Value).InnerText;
                                        //break out this masterCol Foreach
                                        break;
                                    }
                                    dicMastercol.Add(node.SelectSingleNode(kvItem.Value).InnerText, node.SelectSingleNode(kvItem.Value).InnerText);
                                }
                                drXl[kvItem.Key] = node.SelectSingleNode(kvItem.Value).InnerText;
                            }
                        }

                        if (DumpMsg != null)
                        {
                            //这里不用使用dtXl中的某一行去设置dt中orderInfo的DataRow对象，因为dt是基表克隆的，基本没有记录，仅设置DataRow对象
                            SetDataRow(dr, StatusColName, DumpMsg);
                            return false;
                        }

                        // BaseDic values overwrite any reply field with the same column name,
                        // because they are written after BackDic.
                        foreach (KeyValuePair<string, string> kvItem in BaseDic)
                        {
                            drXl[kvItem.Key] = kvItem.Value;
                        }
                        dtXl.Rows.Add(drXl);
                    }
                }
                catch
                {
                    // Any failure while building rows, such as a mapped column missing from dt,
                    // discards all parsed rows, so the result is false.
                    dtXl.Rows.Clear();
                }

                if (dtXl.Rows.Count > 0)
                {
                    SetDataRow(dr, StatusColName, "成功");
                    result = true;
                }

                // ImportRow copies each parsed row into dt, so rows already in dt from earlier
                // calls stay unless the caller clears it.
                foreach (DataRow drDT in dtXl.Rows)
                {
                    dt.ImportRow(drDT);
                }

            }
            finally
            {
                dtXl.Dispose();
                if (xmlRead != null)
                {
                    xmlRead.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// MakeDT,进去与拿到的DT以外的基础DT
        /// 返回处理完的ErrOrderDic
        /// </summary>
        /// <param name="dt0">原始数据集</param>
        /// <param name="dt">返回数据集</param>
        /// <param name="BackDic">返回数据集的字段</param>
        /// <param name="SetDic">传入数据集的字段</param>
        /// <param name="OutDic">返回字段字典对象</param>
        public void MakeDt(DataTable dt0, DataTable dt, Dictionary<string, string> BackDic, Dictionary<string, bool> SetDic,
            out Dictionary<string, string> OutDic)
        {
            //基础dt
            DataColumn dcItem;
            // Adds columns to dt, which therefore must not already contain them: Columns.Add
            // throws DuplicateNameException if a reply field and a request column share a name.
            foreach (KeyValuePair<string, string> kvItem in BackDic)
            {
                dcItem = new DataColumn(kvItem.Key, Type.GetType("System.String"));
                dt.Columns.Add(dcItem);
            }


            Dictionary<string, string> errOrderDic = new Dictionary<string, string>();
            // SetDic keys have the form "column,param"; only the column part is used, and only
            // columns present in dt0 are added and returned through OutDic.
            foreach (KeyValuePair<string, bool> kvItem in SetDic)
            {
                if (dt0.Columns.Contains(kvItem.Key.Split(',')[0]))
                {
                    dcItem = new DataColumn(kvItem.Key.Split(',')[0], Type.GetType("System.String"));
                    dt.Columns.Add(dcItem);
                    errOrderDic.Add(kvItem.Key.Split(',')[0], kvItem.Key.Split(',')[0]);
                }
            }
            OutDic = errOrderDic;
        }

        /// <summary>
        /// 将dt中对应列的值拼成json的字符串 
        /// </summary>
        public string DrToJSON(string TableName, DataRow dr, Dictionary<string, string> dic)
        {
            // Builds a one-element JSON array keyed by TableName from the row's columns that dic
            // maps to JSON names, in table column order; null cells become "". For example, a dic
            // mapping column A to "x" with A = 1 gives {"invoince_info":[{"x":"1"}]} when
            // TableName is "invoince_info".
            StringBuilder strb = new StringBuilder("");

            strb.Append("{\"");
            strb.Append(TableName).Append("\":[{");

            string value;
            foreach (DataColumn dc in dr.Table.Columns)
            {
                value = null;
                dic.TryGetValue(dc.ColumnName, out value);
                if (!string.IsNullOrEmpty(value))
                {
                    strb.AppendFormat("\"{0}\":\"{1}\"", value, dr.IsNull(dc.ColumnName) ? "" : dr[dc.ColumnName]);
                    strb.Append(",");
                }
            }
            //去掉最后一个逗号
            strb.Remove(strb.Length - 1, 1);

            // The trailing comma was removed just before, so the object and array are closed here.
            strb.Append("}]").Append("}");
            return strb.ToString();
        }


        #endregion

        #endregion

        #region 公共方法

        /// <summary>
        /// Flattens an error reply into one string: the text of the last sub_code, then every
        /// sub_msg, then every msg, concatenated with no separators. For example, sub_code "e1",
        /// sub_msg "bad" and msg "fail" give "e1badfail". A body that fails to parse as XML yields
        /// "网络错误".
        /// </summary>
        public string errormsg(string body, bool err)
        {
            XmlNodeReader xmlRead = null;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(body);
                XmlNodeList sub_code = doc.GetElementsByTagName("sub_code");
                XmlNodeList sub_msg = doc.GetElementsByTagName("sub_msg");
                XmlNodeList msg = doc.GetElementsByTagName("msg");
                string returnArrs = "";
                XmlNode node;
                foreach (var kvItem in sub_code)
                {
                    node = ((XmlNode)kvItem);
                    if (node.Name == "sub_code")
                    {
                        returnArrs = node.InnerText;
                    }
                }
                foreach (var kvItem in sub_msg)
                {
                    node = ((XmlNode)kvItem);
                    if (node.Name == "sub_msg")
                    {
                        returnArrs += node.InnerText;
                    }
                }
                foreach (var kvItem in msg)
                {
                    node = ((XmlNode)kvItem);
                    if (node.Name == "msg")
                    {
                        returnArrs += node.InnerText;
                    }
                }

                return returnArrs;
            }
            catch
            {
                return "网络错误";
            }
            finally
            {
                if (xmlRead != null)
                {
                    xmlRead.Close();
                }
            }
        }


        /// <summary>
        /// Writes msg into the status column when the column exists and msg is not null, and stamps
        /// "操作时间" with the current local time as yyyy-MM-dd HH:mm:ss. DataRow returns DBNull rather
        /// than null for empty cells, so the time is written whenever that column exists.
        /// </summary>
        public void SetDataRow(DataRow dr, string StatusColName, string msg, bool is_err)
        {
            if (dr.Table.Columns.Contains(StatusColName) && msg != null)
            {
                dr[StatusColName] = msg;
            }
            if (dr.Table.Columns.Contains("操作时间"))
            {
                if (dr["操作时间"] != null) dr["操作时间"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }


        /// <summary>
        /// Maps GetRestPostDic's error codes to messages for the status column: 1 means a required
        /// column is absent, 2 means a parameter-map key lacks its comma; any other value gives an
        /// empty string.
        /// </summary>
        public string RightDesc(int right)
        {
            switch (right)
            {
                case 1:
                    return "必需提交的字段不存在";
                case 2:
                    return "传入参数字典错误,请检查";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Copies the fields named in dic from the reply into the row, and optionally returns the
        /// text of the field named KeyName through KeyValue. The result is true whenever at least
        /// one ParentTagName node exists, unless that node carries the KeyDic field with another value.
        /// </summary>
        public bool UpdateDr(DataRow dr, string StatusColName, string ParentTagName, string ResponeXml,
                    Dictionary<string, string> dic, Dictionary<string, string> KeyDic, string KeyName, out string KeyValue)
        {
            XmlNodeReader xmlRead = null;
            // KeyValue is cleared first so every early return leaves it null.
            KeyValue = null;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;

                // An empty reply is treated as a timeout and marks the row "执行超时".
                if (string.IsNullOrEmpty(ResponeXml))
                {
                    SetDataRow(dr, StatusColName, "执行超时");
                    return false;
                }

                doc.LoadXml(ResponeXml);
                XmlNodeList nodeList = doc.GetElementsByTagName(ParentTagName);


                bool judgement = false;
                bool keyMismatch = false;
                //键列是单值的时候
                if (KeyDic != null && KeyDic.Count == 1)
                {
                    // Only a single-entry key map is checked. For {is_success: "true"}, a node
                    // with <is_success>TRUE</is_success> matches because both sides are
                    // lowercased; a node with "false" sets keyMismatch, so the reply fails unless
                    // another node matched.
                    foreach (KeyValuePair<string, string> kvItem in KeyDic)
                    {
                        foreach (XmlNode node in nodeList)
                        {
                            if (node.SelectSingleNode(kvItem.Key) != null && node.SelectSingleNode(kvItem.Key).InnerText.ToLower() == kvItem.Value.ToLower())
                            {
                                judgement = true;
                            }
                            else if (node.SelectSingleNode(kvItem.Key) != null)
                            {
                                keyMismatch = true;
                            }
                        }
                    }
                }


                // This sets judgement on node presence, unless the KeyDic field is present with a
                // different value.
                if (nodeList.Count > 0 && !keyMismatch) judgement = true;

                // Mapped fields are copied from every matching node in turn, so with several nodes
                // the last one's values remain in the row.
                foreach (XmlNode node in nodeList)
                {
                    foreach (KeyValuePair<string, string> kvItem in dic)
                    {
                        if (dr.Table.Columns.Contains(kvItem.Key))
                        {
                            if (node.SelectSingleNode(kvItem.Value) != null)
                            {
                                dr[kvItem.Key] = node.SelectSingleNode(kvItem.Value).InnerText;//仓储订单编号
                                if (KeyName != null && kvItem.Value == KeyName) KeyValue = node.SelectSingleNode(kvItem.Value).InnerText;
                            }
                        }
                    }
                }
                // With no expected nodes the reply is taken as an error response, and any mapped
                // fields found under it are copied into the row; judgement stays false, so the row
                // is marked "失败".
                if (nodeList.Count == 0)
                {
                    nodeList = doc.GetElementsByTagName(ErrorTagName);
                    foreach (XmlNode node in nodeList)
                    {
                        foreach (KeyValuePair<string, string> kvItem in dic)
                        {
                            if (dr.Table.Columns.Contains(kvItem.Key))
                            {
                                if (node.SelectSingleNode(kvItem.Value) != null)
                                {
                                    dr[kvItem.Key] = node.SelectSingleNode(kvItem.Value).InnerText;
                                    if (KeyName != null && kvItem.Value == KeyName) KeyValue = node.SelectSingleNode(kvItem.Value).InnerText;
                                }
                            }
                        }
                    }
                }

                if (judgement)
                {
                    SetDataRow(dr, StatusColName, "成功");
                    return true;
                }
                else
                {
                    SetDataRow(dr, StatusColName, "失败");
                    return false;
                }

            }
            catch (Exception ex)
            {
                // Parse errors and column type errors are reported by putting the exception
                // message into the status column.
                SetDataRow(dr, StatusColName, ex.Message);
                return false;
            }
            finally
            {
                if (xmlRead != null)
                {
                    xmlRead.Close();
                }
            }
        }




        /// <summary>
        /// Splits item rows into JSON strings of at most SplitCount items each, every one shaped
        /// like {"ItemFieldName":[{...},{...}]}. Columns of the first row's table are looked up in
        /// ItemDic by lowercased name, and mapped columns become JSON keys. For example, with
        /// ItemDic mapping "a" to "x" and rows a = 1 and a = 2, the result is one string
        /// {"order_item_list":[{"x":"1"},{"x":"2"}]}. An empty array gives an empty result.
        /// </summary>
        public string[] GetStrs(DataRow[] drs, float SplitCount, string ItemFieldName, Dictionary<string, string> ItemDic)
        {
            // Ceiling over a float divisor: 32 rows / 15.0 = 2.13, rounded up to 3 strings.
            int Int32Count = (int)Math.Ceiling(drs.Length / SplitCount);
            string[] Jsons = new string[Int32Count];

            int index = 0;

            for (int i = 0; i < Int32Count; i++)
            {
                StringBuilder strb = new StringBuilder("");

                strb.Append("{\"");
                strb.Append(ItemFieldName).Append("\":[");

                int eachSplit = 0;
                // index persists across chunks, so each chunk resumes at the row after the last
                // one written; the break below ends a chunk after SplitCount rows or at the final
                // row.
                for (int j = index; j < drs.Length; j++)
                {
                    index++;
                    strb.Append("{");
                    //字典包括条形码、数量、包裹码、快递类型代号
                    string value;
                    foreach (DataColumn dc in drs[0].Table.Columns)
                    {
                        value = null;
                        // ItemDic keys must be lowercase, because column names are lowercased
                        // before the lookup.
                        ItemDic.TryGetValue(dc.ColumnName.ToLower(), out value);
                        if (!string.IsNullOrEmpty(value)) strb.AppendFormat("\"{0}\":\"{1}\"", value, (drs[j].IsNull(dc.ColumnName) ? "" : drs[j][dc.ColumnName])).Append(",");
                    }
                    if (strb.Length > 1) strb.Remove(strb.Length - 1, 1);//去掉最后一个逗号
                    strb.Append("},");

                    eachSplit += 1;//每次只能处理SplitCount
                    // Closing a chunk strips the trailing comma after the last item object before
                    // the array and object are closed.
                    if (eachSplit == SplitCount || j == drs.Length - 1)
                    {
                        strb.Remove(strb.Length - 1, 1);//去掉最后一个逗号
                        strb.Append("]").Append("}");
                        Jsons[i] = strb.ToString();
                        break;
                    }
                }
            }
            return Jsons;
        }


        /// <summary>
        /// Single-reply variant used for product, cancel and carrier replies. With a one-entry key
        /// map it copies fields only from the node whose key child matches. Otherwise it copies
        /// from every node, keeping text up to the first '-', and fails on any mapped value that is
        /// "0" or empty. It returns true and writes "成功" only when the expected nodes exist and the
        /// check passed; an empty reply marks "网络中断".
        /// </summary>
        public bool UpdateDr(DataRow dr, string StatusColName, string ParentTagName, string ResponeXml, Dictionary<string, string> dic, Dictionary<string, string> KeyDic)
        {
            bool flag = false;
            XmlNodeReader xmlRead = null;
            try
            {
                if (string.IsNullOrEmpty(ResponeXml))
                {
                    SetDataRow(dr, StatusColName, "网络中断");
                    return false;
                }

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(ResponeXml);
                // <taobao_wlb_tms_order_query_response><wlb_tms_order><tms_service_code>收货号</tms_service_code><tms_service_name>EYB</tms_service_name>
                XmlNodeList nodeList = doc.GetElementsByTagName(ParentTagName);


                //过滤匹配不上的返回
                bool jugement = false;
                bool smallLabel = false;
                XmlNode xnNode = null;

                //键列是单值的时候
                if (KeyDic != null && KeyDic.Count == 1)
                {
                    // smallLabel ends up reflecting only the last node: true if that node did not
                    // match, false if it did. xnNode keeps the last matching node.
                    foreach (KeyValuePair<string, string> kvItem in KeyDic)
                    {
                        foreach (XmlNode node in nodeList)
                        {
                            if (node.SelectSingleNode(kvItem.Key) != null && node.SelectSingleNode(kvItem.Key).InnerText.ToLower() == kvItem.Value.ToLower())
                            {
                                xnNode = node;
                                jugement = true;//除去error_Response的情况
                                smallLabel = false;//仅为除去taobao_top_sdk_Response的情况
                            }
                            else
                            {
                                smallLabel = true;
                            }
                        }
                    }
                }
                else
                {
                    // Without a single-entry key map, nothing is matched up front; acceptance then
                    // depends on the mapped values checked in the per-node loop below.
                    jugement = true;//物流信息类型不启动非空验证 
                }


                // No expected nodes means failure, whatever the key check said.
                if (nodeList.Count == 0)
                {
                    jugement = false;
                    nodeList = doc.GetElementsByTagName(ErrorTagName);
                }

                if (jugement)
                {
                    // With a matched node, fields are copied whole, with no '-' splitting and no
                    // "0" check.
                    if (xnNode != null)
                    {
                        foreach (KeyValuePair<string, string> kvItem in dic)
                        {
                            if (dr.Table.Columns.Contains(kvItem.Key))
                            {
                                if (xnNode.SelectSingleNode(kvItem.Value) != null)
                                {
                                    dr[kvItem.Key] = xnNode.SelectSingleNode(kvItem.Value).InnerText;//仓储订单编号
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (XmlNode node in nodeList)
                        {
                            foreach (KeyValuePair<string, string> kvItem in dic)
                            {
                                // jugement is reset at each mapped field, so a failure found on
                                // one node is overwritten by the next node's first field; the
                                // final outcome reflects the last node examined.
                                jugement = smallLabel ? false : true;/*向后兼容除去物流订单返回为0条的情况*/
                                if (dr.Table.Columns.Contains(kvItem.Key))
                                {
                                    if (node.SelectSingleNode(kvItem.Value) != null)
                                    {
                                        // A "0" or empty value fails the node and skips its
                                        // remaining fields.
                                        if (node.SelectSingleNode(kvItem.Value).InnerText.Equals("0") || node.SelectSingleNode(kvItem.Value).InnerText.Length == 0)//这种情况除非快递公司增加，基本不会出现
                                        {
                                            jugement = false;
                                            break;
                                        }
                                        // Only the text before the first '-' is kept, so "ABC-xyz"
                                        // is stored as "ABC".
                                        dr[kvItem.Key] = node.SelectSingleNode(kvItem.Value).InnerText.Split('-')[0];//过滤返回快递名称的最后属性
                                    }
                                }
                            }
                        }
                    }
                }

                if (jugement && nodeList.Count > 0)
                {
                    SetDataRow(dr, StatusColName, "成功");
                    flag = true;
                }
                else
                {
                    SetDataRow(dr, StatusColName, "失败");
                    flag = false;
                }
            }
            catch (Exception ex)
            {
                SetDataRow(dr, StatusColName, ex.Message);
                flag = false;
            }
            finally
            {
                if (xmlRead != null)
                {
                    xmlRead.Close();
                }
            }
            return flag;
        }






        /// <summary>
        /// Posts the current request, built by getAllDic from the model's Url, MustSetDicTrue and
        /// Method, as a form-encoded POST through the inherited getStrResutlXml and returns the raw
        /// reply; callers treat an empty string as no reply.
        /// </summary>
        public string getBackXml2(string postMethod, string operType)
        {
            string getResutlXml = getStrResutlXml(
            modelWuliubaoWuliu.Url,
            getAllDic(), "application/x-www-form-urlencoded", "",
            false, true, postMethod);
            return getResutlXml;
        }

        /// <summary>
        /// Assembles the full parameter set: seven system parameters from the model, then every
        /// MustSetDicTrue entry whose key is not already present, so a business parameter cannot
        /// override a system one. The sign is computed over that whole set and added last.
        /// </summary>
        public Dictionary<string, string> getAllDic()
        {
            Dictionary<string, string> temp = new Dictionary<string, string>();
            temp.Remove("format");
            temp.Add("format", modelWuliubaoWuliu.Format);
            temp.Remove("timestamp");
            temp.Add("timestamp", modelWuliubaoWuliu.Timestamp);
            temp.Remove("v");
            temp.Add("v", modelWuliubaoWuliu.V);
            temp.Remove("sign_method");
            temp.Add("sign_method", modelWuliubaoWuliu.Sign_method);
            temp.Remove("session");
            temp.Add("session", modelWuliubaoWuliu.Session);
            temp.Remove("app_key");
            temp.Add("app_key", modelWuliubaoWuliu.App_key);
            temp.Remove("method");
            temp.Add("method", modelWuliubaoWuliu.Method);

            foreach (var key in modelWuliubaoWuliu.MustSetDicTrue.Keys)
            {
                if (!temp.ContainsKey(key))
                {
                    temp.Add(key, modelWuliubaoWuliu.MustSetDicTrue[key]);
                }
            }

            temp.Remove("sign");
            string sign;
            // With an empty or null secret no sign is added and the request goes unsigned.
            if (!string.IsNullOrEmpty(modelWuliubaoWuliu.Secrets))
            {
                sign = getSign(temp);
                temp.Add("sign", sign);
            }
            return temp;

        }

        /// <summary>
        /// Computes the request sign as uppercase MD5 hex of secret + every key and value in key
        /// order + secret. For example, secret "K" and parameters {b: "2", a: "1"} hash the string
        /// "Ka1b2K". A null dictionary returns null.
        /// </summary>
        public string getSign(Dictionary<string, string> req_params)
        {
            string sign = null;
            if (req_params == null)
            {
                return sign;
            }
            else
            {
                // SortedList orders the keys with its default string comparer; the order fixes the
                // concatenated string, so it must match the ordering the remote side uses to
                // verify.
                IDictionary<string, string> sortedParams = new SortedList<string, string>();
                foreach (KeyValuePair<string, string> param in req_params)
                {

                    {
                        sortedParams.Add(param.Key, param.Value);
                    }
                }
                IEnumerator enumDic = sortedParams.Keys.GetEnumerator();
                StringBuilder query = new StringBuilder(modelWuliubaoWuliu.Secrets);
                while (enumDic.MoveNext())
                {
                    string key = (string)enumDic.Current;
                    string value = sortedParams[key];
                    query.Append(key).Append(value);
                }
                query.Append(modelWuliubaoWuliu.Secrets);
                try
                {
                    sign = Md5Hex(query.ToString());
                }
                catch (Exception)
                {
                    // Any hashing failure is replaced by a plain exception with the message "sign
                    // error !", dropping the original exception.
                    throw new Exception("sign error !");
                }
                return sign;
            }
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of str with MD5 and writes each byte as two uppercase hex digits,
        /// giving 32 characters; bytes 0x0A and 0xFF become "0AFF".
        /// </summary>
        private string Md5Hex(string str)
        {
            string strvalue = "";
            MD5 md5 = MD5.Create();
            byte[] result = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
            for (int i = 0; i < result.Length; i++)
            {
                // Bytes below 16 print as a single hex digit, so a leading "0" keeps every byte
                // two characters wide.
                if (result[i] < 16)
                {
                    strvalue = strvalue + "0" + result[i].ToString("X");
                }
                else
                {
                    strvalue += result[i].ToString("X");
                }
            }
            return strvalue;
        }

        /// <summary>
        /// Turns a row into request parameters using keys of the form "column,param": for example,
        /// key "A,b" with row A = 5 adds b = "5". Empty cells are skipped even for required keys. A
        /// missing column whose value is true sets right to 1, and a key without a comma sets right
        /// to 2; both stop at once and return the partial dictionary.
        /// </summary>
        Dictionary<string, string> GetRestPostDic(DataRow dr, Dictionary<string, bool> mustSetDic, out int right)
        {
            right = 0;
            Dictionary<string, string> room = new Dictionary<string, string>();
            foreach (KeyValuePair<string, bool> kvItem in mustSetDic)
            {
                if (kvItem.Key.Contains(","))
                {
                    if (dr.Table.Columns.Contains(kvItem.Key.Split(',')[0]))
                    {
                        // Two keys sharing the same param part make Dictionary.Add throw
                        // ArgumentException.
                        if (!string.IsNullOrEmpty(dr[kvItem.Key.Split(',')[0]].ToString())) room.Add(kvItem.Key.Split(',')[1], dr[kvItem.Key.Split(',')[0]].ToString());
                    }
                    else
                    {
                        // Missing optional columns (value false) are simply left out of the
                        // request.
                        if (kvItem.Value)
                        {
                            right = 1;
                            break;
                        }
                    }
                }
                else
                {
                    right = 2;
                    break;
                }
            }
            return room;
        }
        #endregion
    }


}
