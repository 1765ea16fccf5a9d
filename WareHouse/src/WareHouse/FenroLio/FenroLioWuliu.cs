/*
 * Turns rows of DataTables into XML requests for a logistics web service and writes each row's
 * outcome back into the same tables. Product rows, shipping orders, cancellations and stock-in/out
 * slips are each built into an XML string. That string goes as the single parameter "xml" through
 * WebServiceToHttp.QuerySoapWebService, and the reply is read into a typed response by
 * XmlSerializer. A shared Model, the shared Hashtable hs and the field dsUpdate are reused across
 * calls, so hs is cleared before each request. DBSwitch and UserName must be set by the
 * constructor before any sync method runs. Before a shipping order is sent, GetProCity and
 * RegexMatch check its address against country.xml.
 */
using Middleware;
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace WareHouse.FenroLio
{
    /// <summary>
    /// 物流接口业务
    /// </summary>
    public class FenroLioWuliu : ClsPWL
    {
        /// <summary>
        /// webservice地址
        /// </summary>
        // appSettings FenroLioUrl points the service at another address (default: 科捷's).
        private string Url = System.Configuration.ConfigurationManager.AppSettings["FenroLioUrl"] ?? "http://logistics.example/STD/ServiceInterFace.asmx";

        /// <summary>
        /// 更新控制器
        /// </summary>
        private WuLiuDs wuLiuDs = new WuLiuDs();
        /// <summary>
        /// Each database call below assigns its result here, so only the latest call's DataSet is
        /// held.
        /// </summary>
        DataSet dsUpdate = new DataSet();

        /// <summary>
        /// Holds the web-service parameters and is reused for every request in every method; Pars
        /// refers to this same instance.
        /// </summary>
        Hashtable hs = new Hashtable();
        MakeUrl makeurl = new MakeUrl();

        /// <summary>
        /// 建构式..
        /// </summary>
        /// <param name="DBSwitch"></param>
        /// <param name="UserName"></param>
        public FenroLioWuliu(string DBSwitch, string UserName)
        {
            // Both values are passed along to every wuliuds call and every ClsOperEx constructed
            // later in this class.
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
        }

        /// <summary>
        /// 产品信息同步
        /// </summary>
        /// <param name="dt_Product"></param>
        public void CreateFenroLio_Item(DataTable dt_Product)
        {
            // One Model serves every row; DateXml, Pars, MethodName and Url are reassigned before
            // each call, so values from the previous row are replaced.
            Model model = new Model();
            int dtCount = dt_Product.Rows.Count;
            int ntotal = 0;
            int sucCount = 0;
            string actionRes = string.Empty;

            // One web call per product row; a failed reply only marks that row and the loop
            // continues with the next.
            for (int nrow = 0; nrow < dt_Product.Rows.Count; nrow++)
            {
                ntotal++;
                // ntotal is 1-based, so the third of ten rows reports "当前第3条，共10条".
                Progress(dtCount, ntotal, string.Format("当前第{0}条，共{1}条", ntotal, dtCount));

                StringBuilder buff = new StringBuilder();
                // The request is built by concatenation, so every row value goes through XmlText;
                // without it a name such as "A&B" would produce malformed XML.
                buff.Append("<SkuRequests>");
                buff.Append("<CustID>" + XmlText(dt_Product.Rows[nrow]["CustID"].ToString()) + "</CustID>");
                buff.Append("<CompID>" + XmlText(dt_Product.Rows[nrow]["CompID"].ToString()) + "</CompID>");
                buff.Append("<Items>");
                buff.Append("<RequestInterfaceSku>");
                buff.Append("<Sku_ProductNo>" + XmlText(dt_Product.Rows[nrow]["产品编号"].ToString()) + "</Sku_ProductNo>");
                // Angle brackets in text fields become parentheses before escaping. For example,
                // "<A>" is sent as "(A)" rather than "&lt;A&gt;".
                buff.Append("<Sku_CName>" + XmlText(dt_Product.Rows[nrow]["产品名称"].ToString().Replace("<", "(").Replace(">", ")")) + "</Sku_CName>");
                // These elements are constants rather than row data: unit G, size 1×1×1 CM, volume
                // 1.00 CDM, and several empty tags.
                buff.Append("<Sku_EName></Sku_EName>");
                buff.Append("<Sku_TypeID>" + XmlText(dt_Product.Rows[nrow]["typeid"].ToString()) + "</Sku_TypeID>");
                buff.Append("<Sku_GroupID>" + XmlText(dt_Product.Rows[nrow]["groupid"].ToString()) + "</Sku_GroupID>");
                buff.Append("<Sku_Unitid></Sku_Unitid>");
                buff.Append("<Sku_GWeight></Sku_GWeight>");
                buff.Append("<Sku_NWeight>" + XmlText(dt_Product.Rows[nrow]["重量"].ToString()) + "</Sku_NWeight>");
                buff.Append("<Sku_WUnit>G</Sku_WUnit>");
                buff.Append("<Sku_Length>1</Sku_Length>");
                buff.Append("<Sku_Width>1</Sku_Width>");
                buff.Append("<Sku_High>1</Sku_High>");
                buff.Append("<Sku_LUnit>CM</Sku_LUnit>");
                buff.Append("<Sku_Volume>1.00</Sku_Volume>");
                buff.Append("<Sku_VUnit>CDM</Sku_VUnit>");
                buff.Append("<Sku_Price>" + XmlText(dt_Product.Rows[nrow]["价格"].ToString().Replace("<", "(").Replace(">", ")")) + "</Sku_Price>");
                buff.Append("<Sku_PriceUnit></Sku_PriceUnit>");
                buff.Append("<Sku_Keyproperties>" + XmlText(dt_Product.Rows[nrow]["规格"].ToString().Replace("<", "(").Replace(">", ")")) + "</Sku_Keyproperties>");
                buff.Append("<Sku_Brand></Sku_Brand>");
                buff.Append("<Sku_Color>" + XmlText(dt_Product.Rows[nrow]["颜色"].ToString().Replace("<", "(").Replace(">", ")")) + "</Sku_Color>");
                // Sku_Size is filled from the same 规格 column as Sku_Keyproperties.
                buff.Append("<Sku_Size>" + XmlText(dt_Product.Rows[nrow]["规格"].ToString().Replace("<", "(").Replace(">", ")")) + "</Sku_Size>");
                buff.Append("<Sku_BatchNo_Flag>0</Sku_BatchNo_Flag>");
                buff.Append("<Sku_ExpDate_Flag>0</Sku_ExpDate_Flag>");
                buff.Append("<Sku_BarCode_Flag>00</Sku_BarCode_Flag>");
                buff.Append("<Sku_BarCode>" + XmlText(dt_Product.Rows[nrow]["条形码"].ToString().Replace("<", "(").Replace(">", ")")) + "</Sku_BarCode>");//条形码
                buff.Append("<Security_Code_Flag>0</Security_Code_Flag>");
                buff.Append("</RequestInterfaceSku>");
                buff.Append("</Items>");
                buff.Append("</SkuRequests>");

                model.DateXml = buff.ToString();

                // Hashtable.Add throws on a duplicate key, so without Clear the second row's
                // Add("xml", …) would throw.
                hs.Clear();
                hs.Add("xml", model.DateXml);
                model.Pars = hs;
                model.MethodName = "RequestInterFace_Sku_CRT";
                model.Url = Url;

                // The raw reply text is kept in actionRes for ClsOperEx below as well as being
                // parsed.
                actionRes = WebServiceToHttp.QuerySoapWebService(model).ReturnMsg;

                Product.Response res = new Product.Response();
                // If parsing throws, ReturnProductObj supplies a single item with Sku_Response "F"
                // and the exception text, so Items[0] exists in that case.
                res = ReturnProductObj(actionRes);
                ClsOperEx d = new ClsOperEx(PublicCls.storeType, dt_Product.Rows[nrow]["产品编号"].ToString(), dt_Product.Rows[nrow]["产品名称"].ToString(), "创建产品RequestInterFace_Sku_CRT", actionRes, "商品信息同步", UserName, DBSwitch);

                // The comparison ignores case, so "T" and "t" count as success; the "F" from a
                // parse failure does not.
                if (res.Items[0].Sku_Response.ToLower() == "t")
                {
                    sucCount++;
                    dt_Product.Rows[nrow]["操作结果"] = "成功";
                    dt_Product.Rows[nrow]["同步标记"] = "已导入";

                    //标记成功
                    string errmsg = "";
                    // Only successful rows are recorded, keyed by 产品编号 and storeType; errmsg
                    // receives the call's message.
                    dsUpdate = wuliuds.InsertInterProduct(DBSwitch, UserName, "0", "", dt_Product.Rows[nrow]["产品编号"].ToString(), PublicCls.storeType, "0", out errmsg);
                }
                else
                {
                    dt_Product.Rows[nrow]["操作结果"] = "失败";
                }
            }
            //处理完毕后提示结果
            SetProgress(PublicCls.storeType, sucCount, dtCount, "商品信息同步");
        }

        /// <summary>
        /// 提交订单[发货] 这个需要明细。
        /// </summary>
        /// <param name="dt_List"></param>
        public void SubmitTrade_Item(DataTable dt_List, DataTable dt_Detail)
        {
            // Model and actionRes are declared once for the whole loop, so they keep their values
            // from one row to the next unless reassigned.
            Model model = new Model();
            int dtCount = dt_List.Rows.Count;
            int ntotal = 0;
            int sucCount = 0;
            string actionRes = string.Empty;
            string errmsg = "";
            // With no rows the method returns before any progress call, the summary or the GetData
            // calls at the end.
            if (dt_List.Rows.Count <= 0)
            {
                return;
            }

            // A row's 同步标记 picks the action: "未导入" sends a new order and "已取消" sends a
            // cancellation. Rows with any other mark only advance the progress count.
            for (int nrow = 0; nrow < dt_List.Rows.Count; nrow++)
            {
                ntotal++;
                Progress(dtCount, ntotal, string.Format("当前第{0}条，共{1}条", ntotal, dtCount));

                #region 新增发货订单 RequestInterface_Order
                if (dt_List.Rows[nrow]["同步标记"].ToString().Trim() == "未导入")
                {
                    RequestInterface_Order.Response res = new RequestInterface_Order.Response();

                    string sProvince = "";
                    string sCity = "";

                    string address = dt_List.Rows[nrow]["买家地址"].ToString();
                    // GetProCity only validates the address here; the province and city it returns
                    // are not used in the XML, which takes the 省, 市 and 区县 columns instead.
                    this.GetProCity(address, out sProvince, out sCity);
                    // If either part is empty the row fails without a web call; GetProCity empties
                    // both when no province matches and empties city when no city matches.
                    if (string.IsNullOrEmpty(sProvince) || string.IsNullOrEmpty(sCity))
                    {
                        model.ErrorMsg = "<Reason>地址格式不正确</Reason>";
                        dt_List.Rows[nrow]["操作结果"] = "失败";
                        ClsOperEx dd = new ClsOperEx(PublicCls.storeType, dt_List.Rows[nrow]["订单编码"].ToString(), "", "销售出库单Interface_OrderOut", model.ErrorMsg, "发货订单更新", UserName, DBSwitch);
                        continue;
                    }

                    // Single quotes are doubled for the filter syntax, so order code O'1 becomes
                    // 订单编码='O''1'.
                    DataRow[] dr = dt_Detail.Select("订单编码='" + dt_List.Rows[nrow]["订单编码"].ToString().Replace("'", "''") + "'");//无绑定,需要根据条件查询

                    int recount = dr.Length;
                    #region 数据错误判断
                    // An order with no detail lines is marked failed and skipped before any XML is
                    // built.
                    if (recount == 0)
                    {
                        model.ErrorMsg = "订单无明细";
                        dt_List.Rows[nrow]["操作结果"] = "失败";
                        ClsOperEx d = new ClsOperEx(PublicCls.storeType, dt_List.Rows[nrow]["订单编码"].ToString(), "", "销售出库单Interface_OrderOut", actionRes, model.ErrorMsg, "发货订单更新", UserName, DBSwitch);

                        continue;
                    }
                    #endregion

                    // The count written here is read back into LineCount further down, so it must
                    // be set first.
                    dt_List.Rows[nrow]["订单行项目"] = recount;//回写行数..
                    int rowIndex = 0;
                    foreach (DataRow dre in dr)
                    {
                        //行项目索引，依次排序
                        dr[rowIndex]["item"] = (rowIndex + 1).ToString();
                        rowIndex++;
                    }

                    if (dr.Length > 0)
                    {
                        #region 拼接Xml
                        StringBuilder buff = new StringBuilder();
                        buff.Append("<RequestInterface_Order>");
                        // The sign code is the order code plus the current time as HHmmss, so
                        // "A100" sent at 14:05:09 gives "A100140509".
                        buff.Append("<Sign_Code>" + OrderText(dt_List.Rows[nrow]["订单编码"].ToString() + DateTime.Now.ToString("HHmmss")) + "</Sign_Code>");
                        buff.Append("<Cust_OrderCode>" + OrderText(dt_List.Rows[nrow]["订单编码"].ToString()) + "</Cust_OrderCode>");

                        buff.Append("<CustID>" + OrderText(dt_List.Rows[nrow]["CustID"].ToString()) + "</CustID>");
                        buff.Append("<CompID>" + OrderText(dt_List.Rows[nrow]["CompID"].ToString()) + "</CompID>");
                        buff.Append("<VendeeCode>" + OrderText(dt_List.Rows[nrow]["VendeeCode"].ToString()) + "</VendeeCode>");

                        buff.Append("<PlanID_F>" + OrderText(dt_List.Rows[nrow]["来源计划点"].ToString()) + "</PlanID_F>");
                        buff.Append("<StockID_F>" + OrderText(dt_List.Rows[nrow]["来源库存地"].ToString()) + "</StockID_F>");

                        buff.Append("<Package></Package>");
                        buff.Append("<Insurance_Flag>0</Insurance_Flag>");
                        buff.Append("<Insurance_Amount></Insurance_Amount>");
                        buff.Append("<Insurance_Rate></Insurance_Rate>");

                        // Order fields go through OrderText, so "&" is sent as "/" instead of
                        // "&amp;".
                        buff.Append("<COD_Flag>" + OrderText(dt_List.Rows[nrow]["付款标记"].ToString()) + "</COD_Flag>");
                        buff.Append("<OrderPay>" + OrderText(dt_List.Rows[nrow]["商品总金额"].ToString()) + "</OrderPay>");
                        buff.Append("<DispatchDayDemand></DispatchDayDemand>");
                        buff.Append("<DispatchCarrier>" + OrderText(dt_List.Rows[nrow]["快递代码"].ToString()) + "</DispatchCarrier>");
                        buff.Append("<DispatchTimeDemand></DispatchTimeDemand>");
                        buff.Append("<Priority_Flag></Priority_Flag>");

                        //收货人信息
                        buff.Append("<Buyer_Name>" + OrderText(dt_List.Rows[nrow]["收货人"].ToString()) + "</Buyer_Name>");
                        buff.Append("<Buyer_PostCode>" + OrderText(dt_List.Rows[nrow]["邮政编码"].ToString()) + "</Buyer_PostCode>");
                        buff.Append("<Buyer_MobileNumber>" + OrderText(dt_List.Rows[nrow]["手机"].ToString()) + "</Buyer_MobileNumber>");
                        buff.Append("<Buyer_PhoneNumber>" + OrderText(dt_List.Rows[nrow]["电话"].ToString()) + "</Buyer_PhoneNumber>");
                        // Province, city and district come from their own columns, with no link to
                        // the address check above.
                        buff.Append("<Buyer_Provice>" + OrderText(dt_List.Rows[nrow]["省"].ToString()) + "</Buyer_Provice><Buyer_City>" + OrderText(dt_List.Rows[nrow]["市"].ToString()) + "</Buyer_City><Buyer_District>" + OrderText(dt_List.Rows[nrow]["区县"].ToString()) + "</Buyer_District>");
                        buff.Append("<Buyer_ShippingAddress>" + OrderText(dt_List.Rows[nrow]["买家地址"].ToString()) + "</Buyer_ShippingAddress>");
                        buff.Append("<Buyer_Email></Buyer_Email>");
                        buff.Append("<Sign_Standard>" + OrderText(dt_List.Rows[nrow]["签收标准"].ToString()) + "</Sign_Standard>");
                        // OutInFlag 1 marks a shipping order; OrderStock_Item sends 5 for outbound
                        // and 0 for inbound.
                        buff.Append("<Request_Arrival_Time></Request_Arrival_Time><Remark>" + OrderText(dt_List.Rows[nrow]["单据备注"].ToString()) + "</Remark><Remark_2>" + OrderText(dt_List.Rows[nrow]["买家备注"].ToString()) + "</Remark_2><LineCount>" + OrderText(dt_List.Rows[nrow]["订单行项目"].ToString()) + "</LineCount><OutInFlag>1</OutInFlag>");//出库

                        buff.Append("<Orderitems>");
                        for (int i = 0; i < dr.Length; i++)
                        {
                            buff.Append("<Orderitem>");
                            buff.Append("<Item>" + OrderText(dr[i]["item"].ToString()) + "</Item>");
                            // Sku_ProductNo and SN are both filled from the barcode column 商品条形码,
                            // not from 产品编号.
                            buff.Append("<Sku_ProductNo>" + OrderText(dr[i]["商品条形码"].ToString()) + "</Sku_ProductNo>");
                            buff.Append("<Sku_Name>" + OrderText(dr[i]["产品名称"].ToString()) + "</Sku_Name>");
                            buff.Append("<Sku_UnitPrice>" + OrderText(dr[i]["销售单价"].ToString()) + "</Sku_UnitPrice>");
                            buff.Append("<Sku_BatchNo></Sku_BatchNo>");

                            //产品信息
                            int stockQty = 0;
                            // TryParse leaves stockQty at 0 on failure, so "2.0" or an empty cell
                            // ends up in the else branch below.
                            int.TryParse(dr[i]["发货数量"].ToString(), out stockQty);
                            // A line whose 发货数量 does not parse, or is 0 or less, gets no Qty tag.
                            // It sets res.Result to "false" and an error message. Once any line
                            // sets "false", res.Result stays "false" for the order.
                            if (stockQty > 0)
                            {
                                if (res.Result != "false") res.Result = "true";
                                buff.Append("<Qty>" + stockQty + "</Qty>");
                            }
                            else
                            {
                                res.Result = "false";
                                // Each failing line overwrites ErrorMsg, so when several lines
                                // fail only the last one's text remains.
                                model.ErrorMsg = "数据不全：订单编号-" + dt_List.Rows[nrow]["订单编码"].ToString() + " 条形码-" + dr[i]["商品条形码"].ToString() + "  产品名称-" + dr[i]["产品名称"].ToString() + "  发货数量小于1，请检查订单信息！";
                            }

                            buff.Append("<SN>" + OrderText(dr[i]["商品条形码"].ToString()) + "</SN>");
                            buff.Append("</Orderitem>");
                        }
                        #endregion
                        buff.Append("</Orderitems>");
                        buff.Append("</RequestInterface_Order>");

                        model.DateXml = buff.ToString();
                        // The request is sent only when every line had a positive quantity;
                        // otherwise the order stays failed without a call.
                        if (!string.IsNullOrEmpty(res.Result) && res.Result.ToLower() == "true")
                        {
                            model.Url = Url;
                            model.MethodName = "RequestInterface_Order";

                            hs.Clear();
                            hs.Add("xml", model.DateXml);
                            model.Pars = hs;

                            actionRes = WebServiceToHttp.QuerySoapWebService(model).ReturnMsg;
                            // res is replaced by the parsed reply; on a parse failure Result is
                            // "false" and Reason holds the exception message.
                            res = ReturnOrderObj(actionRes);
                        }

                        //写任务日志
                        ClsOperEx dc = new ClsOperEx(PublicCls.storeType, dt_List.Rows[nrow]["订单编码"].ToString(), "", "销售出库单Interface_OrderOut", actionRes, model.ErrorMsg, "发货订单更新", UserName, DBSwitch);

                    }
                    else
                    {
                        res.Result = "false";
                        model.ErrorMsg = "该订单没有产品明细";
                    }

                    // Success requires Result "true" in any letter case. The order is then
                    // counted, marked 已导入 and recorded with the first detail line's barcode and
                    // quantity.
                    if (!string.IsNullOrEmpty(res.Result) && res.Result.ToLower() == "true")
                    {
                        sucCount++;
                        dt_List.Rows[nrow]["操作结果"] = "成功";
                        dt_List.Rows[nrow]["同步标记"] = "已导入";

                        //标记成功
                        //更新状态
                        dsUpdate = wuliuds.InsertInterOrder(DBSwitch, UserName, "", "发货订单更新", "", "成功", "1", "", "", dt_List.Rows[nrow]["订单编码"].ToString(), dt_List.Rows[nrow]["同步标记"].ToString(),PublicCls.storeType,dr[0]["商品条形码"].ToString(), dr[0]["发货数量"].ToString(), out errmsg);
                    }
                    else if (res.Reason == "单号重复接入" || res.Reason == "本次请求与已完成的订单请求重复")
                    {
                        sucCount++;
                        dt_List.Rows[nrow]["操作结果"] = "单号重复接入";
                        dt_List.Rows[nrow]["同步标记"] = "已导入";
                        //标记成功
                        //更新状态
                        dsUpdate = wuliuds.InsertInterOrder(DBSwitch, UserName, "", "发货订单更新", "", "成功", "1", "", "", dt_List.Rows[nrow]["订单编码"].ToString(), dt_List.Rows[nrow]["同步标记"].ToString(), PublicCls.storeType, dr[0]["商品条形码"].ToString(), dr[0]["发货数量"].ToString(), out errmsg);

                    }
                    else
                    {
                        // A failed order keeps 同步标记 "未导入", so it is picked up again on the next
                        // run.
                        dt_List.Rows[nrow]["操作结果"] = "失败";
                    }
                }
                #endregion
                #region 取消订单 RequestInterface_CancelOrder
                // A new order that just succeeded is now "已导入", so it cannot also enter this
                // cancellation block in the same pass.
                if (dt_List.Rows[nrow]["同步标记"].ToString().Trim() == "已取消")
                {
                    StringBuilder buff = new StringBuilder();
                    buff.Append("<Request>");
                    // The cancellation uses XmlText rather than OrderText, so here "&" is sent as
                    // "&amp;" instead of "/".
                    buff.Append("<CustID>" + XmlText(dt_List.Rows[nrow]["CustID"].ToString()) + "</CustID>");
                    buff.Append("<CompID>" + XmlText(dt_List.Rows[nrow]["CompID"].ToString()) + "</CompID>");
                    buff.Append("<Items>");
                    buff.Append("<WithdrawalsRequestItem>");
                    buff.Append("<Cust_OrderCode>" + XmlText(dt_List.Rows[nrow]["订单编码"].ToString()) + "</Cust_OrderCode>");
                    // OrderType, Withdrawals_Type and Withdrawals_Tag are fixed values for every
                    // cancellation.
                    buff.Append("<OrderType>1</OrderType>");
                    buff.Append("<Withdrawals_Type>1</Withdrawals_Type>");
                    buff.Append("<Withdrawals_Tag>2</Withdrawals_Tag>");
                    buff.Append("<Withdrawals_Time></Withdrawals_Time>");
                    buff.Append("</WithdrawalsRequestItem>");
                    buff.Append("</Items>");
                    buff.Append("</Request>");

                    model.DateXml = buff.ToString();
                    model.Url = Url;
                    model.MethodName = "RequestInterFace_CancelOrder";

                    hs.Clear();
                    hs.Add("xml", model.DateXml);
                    model.Pars = hs;

                    actionRes = WebServiceToHttp.QuerySoapWebService(model).ReturnMsg;

                    RequestInterface_CancelOrder.Requestinterface_Withdrawals_Return cancelOrderRes = new RequestInterface_CancelOrder.Requestinterface_Withdrawals_Return();
                    cancelOrderRes = ReturnCancelOrderObj(actionRes);
                    ClsOperEx d = new ClsOperEx(PublicCls.storeType, dt_List.Rows[nrow]["订单编码"].ToString(), "", "撤销单据RequestInterface_CancelOrder", actionRes, "取消订单更新", UserName, DBSwitch);

                    // Only Items[0] is read; after a parse failure ReturnCancelOrderObj supplies
                    // exactly one item with Result "false".
                    if (cancelOrderRes.Items[0].Result.ToLower() == "true")
                    {
                        sucCount++;
                        dt_List.Rows[nrow]["操作结果"] = "成功";
                        // "已处理" matches neither "未导入" nor "已取消", so a cancelled row is not sent
                        // again on later runs.
                        dt_List.Rows[nrow]["同步标记"] = "已处理";
                        //标记成功
                        //更新状态
                        dsUpdate = wuliuds.InsertInterOrder(DBSwitch, UserName, "", "取消订单更新", "", "成功", "1", "", "", dt_List.Rows[nrow]["订单编码"].ToString(), dt_List.Rows[nrow]["同步标记"].ToString(), PublicCls.storeType, dt_Detail.Rows[nrow]["商品条形码"].ToString(), dt_Detail.Rows[nrow]["发货数量"].ToString(), out errmsg);

                    }
                    else
                    {
                        dt_List.Rows[nrow]["操作结果"] = "失败";
                    }
                }
                #endregion
            }
            //处理完毕后提示结果
            SetProgress(PublicCls.storeType, sucCount, dtCount, "读取发货同步");

            // Two GetData calls follow the loop, one for the shipping-update label and one for the
            // cancellation label.
            dsUpdate = wuliuds.GetData("", DBSwitch, UserName, "发货订单更新", PublicCls.storeType, "", out errmsg);
            dsUpdate = wuliuds.GetData("", DBSwitch, UserName, "取消订单更新", PublicCls.storeType, "", out errmsg);
        }

        /// <summary>
        /// 发货单，出入库单创建，2014-05-28
        /// </summary>
        /// <param name="dt_List"></param>
        /// <param name="dt_Detail"></param>
        public void OrderStock_Item(DataTable dt_List, DataTable dt_Detail)
        {
            Model model = new Model();
            // The "item" column is added as int when missing; the string numbers assigned below
            // are converted by the DataTable.
            if (!dt_Detail.Columns.Contains("item")) dt_Detail.Columns.Add("item", typeof(int));
            int dtCount = dt_List.Rows.Count;
            int ntotal = 0;
            int sucCount = 0;
            string errmsg = "";

            // res lives outside the loop and is carried between rows; each row either replaces it
            // with a parsed reply or sets Result to "false".
            RequestInterface_Order.Response res = new RequestInterface_Order.Response();
            if (dt_List.Rows.Count <= 0)
            {
                return;
            }

            for (int nrow = 0; nrow < dt_List.Rows.Count; nrow++)
            {
                ntotal++;
                Progress(dtCount, ntotal, string.Format("当前第{0}条，共{1}条", ntotal, dtCount));

                // Unlike in SubmitTrade_Item, actionRes is reset for each row, so a slip with no
                // detail lines passes no earlier reply along.
                string actionRes = string.Empty;
                //明细
                DataRow[] drs = dt_Detail.Select("出入库单号='" + dt_List.Rows[nrow]["出入库单号"].ToString().Replace("'", "''") + "'");

                int recount = drs.Length;
                dt_List.Rows[nrow]["订单行项目"] = recount;//回写行数..

                int rowIndex = 0;
                foreach (DataRow dre in drs)
                {
                    //行项目索引，依次排序
                    drs[rowIndex]["item"] = (rowIndex + 1).ToString();
                    rowIndex++;
                }
                // Inbound and outbound slips use the same service method; only OutInFlag and the
                // location tags tell them apart.
                model.MethodName = "RequestInterface_Order";
                if (drs.Length > 0)
                {
                    #region 拼接Xml
                    StringBuilder buff = new StringBuilder();
                    buff.Append("<RequestInterface_Order>");
                    buff.Append("<Sign_Code>" + XmlText(dt_List.Rows[nrow]["出入库单号"].ToString() + DateTime.Now.ToString("HHmmss")) + "</Sign_Code>");
                    buff.Append("<Cust_OrderCode>" + XmlText(dt_List.Rows[nrow]["出入库单号"].ToString()) + "</Cust_OrderCode>");

                    buff.Append("<CustID>" + XmlText(dt_List.Rows[nrow]["CustID"].ToString()) + "</CustID>");
                    buff.Append("<CompID>" + XmlText(dt_List.Rows[nrow]["CompID"].ToString()) + "</CompID>");
                    buff.Append("<Remark_2>" + XmlText(dt_List.Rows[nrow]["买家备注"].ToString()) + "</Remark_2>");
                    buff.Append("<LineCount>" + XmlText(dt_List.Rows[nrow]["订单行项目"].ToString()) + "</LineCount>");
                    // Only the exact text "出库" selects the outbound branch; any other value,
                    // including empty, is treated as inbound.
                    if (dt_List.Rows[nrow]["出入库类别"].ToString() == "出库")
                    {
                        // Outbound slips send the destination columns 目的计划点 and 目的库存地 as the _F
                        // tags, while inbound slips send the _T tags.
                        buff.Append("<PlanID_F>" + XmlText(dt_List.Rows[nrow]["目的计划点"].ToString()) + "</PlanID_F>");
                        buff.Append("<StockID_F>" + XmlText(dt_List.Rows[nrow]["目的库存地"].ToString()) + "</StockID_F>");
                        model.LogInterFaceName = "其他出库Interface_Order";
                        buff.Append("<OutInFlag>5</OutInFlag>");
                    }
                    else//入库传源计划点和源库存地
                    {
                        buff.Append("<PlanID_T>" + XmlText(dt_List.Rows[nrow]["来源计划点"].ToString()) + "</PlanID_T>");
                        buff.Append("<StockID_T>" + XmlText(dt_List.Rows[nrow]["来源库存地"].ToString()) + "</StockID_T>");
                        model.LogInterFaceName = "入库单RequestInterface_Order";
                        buff.Append("<OutInFlag>0</OutInFlag>");
                    }
                    buff.Append("<Orderitems>");
                    for (int i = 0; i < drs.Length; i++)
                    {
                        buff.Append("<Orderitem>");
                        buff.Append("<Item>" + XmlText(drs[i]["item"].ToString()) + "</Item>");
                        buff.Append("<Sku_ProductNo>" + XmlText(drs[i]["商品条形码"].ToString()) + "</Sku_ProductNo>");
                        buff.Append("<Sku_Name>" + XmlText(drs[i]["产品名称"].ToString()) + "</Sku_Name>");
                        // Qty is the 库存数量 text as given, with no parsing or positive check like
                        // the one in SubmitTrade_Item.
                        buff.Append("<Qty>" + XmlText(drs[i]["库存数量"].ToString()) + "</Qty>");
                        buff.Append("</Orderitem>");
                    }
                    #endregion
                    buff.Append("</Orderitems>");
                    buff.Append("</RequestInterface_Order>");
                    hs.Clear();
                    hs.Add("xml", buff.ToString());
                    model.Pars = hs;
                    model.Url = Url;
                    actionRes = WebServiceToHttp.QuerySoapWebService(model).ReturnMsg;
                    res = ReturnOrderObj(actionRes);
                    if (dt_List.Rows[nrow]["出入库类别"].ToString() == "出库")
                    {
                        ClsOperEx d = new ClsOperEx(PublicCls.storeType, dt_List.Rows[nrow]["出入库单号"].ToString(), "", "其他出库Interface_Order", actionRes, model.ErrorMsg, "出库单更新", UserName, DBSwitch);
                    }
                    else
                    {
                        ClsOperEx d = new ClsOperEx(PublicCls.storeType, dt_List.Rows[nrow]["出入库单号"].ToString(), "", "入库单RequestInterface_Order", actionRes, model.ErrorMsg, "入库单更新", UserName, DBSwitch);
                    }
                }
                else
                {
                    res.Result = "false";
                    model.ErrorMsg = "该出" + dt_List.Rows[nrow]["出入库单号"].ToString() + "单没有产品明细";
                }

                // The two duplicate-submission reasons count as success, just as in
                // SubmitTrade_Item.
                if ((res.Result.ToLower() == "true") || (res.Reason == "单号重复接入" || res.Reason == "本次请求与已完成的订单请求重复"))
                {
                    model.HasError = false;
                    sucCount++;
                    dt_List.Rows[nrow]["操作结果"] = "成功";
                    dt_List.Rows[nrow]["同步标记"] = "已导入";

                    //更新状态
                    if (dt_List.Rows[nrow]["出入库类别"].ToString() == "出库")//更新出库数据
                    {
                        // Only the first detail line's barcode and quantity are passed, whatever
                        // the number of lines.
                        dsUpdate = wuliuds.InsertInterOrder(DBSwitch, UserName, "", "出库单更新", "", "成功", "1", "", "", dt_List.Rows[nrow]["出入库单号"].ToString(), dt_List.Rows[nrow]["同步标记"].ToString(),PublicCls.storeType, drs[0]["商品条形码"].ToString(), drs[0]["库存数量"].ToString(), out errmsg);
                    }
                    else//更新入库数据
                    {
                        dsUpdate = wuliuds.InsertInterOrder(DBSwitch, UserName, "", "入库单更新", "", "成功", "1", "", "", dt_List.Rows[nrow]["出入库单号"].ToString(), dt_List.Rows[nrow]["同步标记"].ToString(),PublicCls.storeType, drs[0]["商品条形码"].ToString(), drs[0]["库存数量"].ToString(), out errmsg);
                    }
                }
                else
                {
                    dt_List.Rows[nrow]["操作结果"] = "失败";
                }
                // Both this call and the GetData below run once per row inside the loop, with the
                // running sucCount; after row 2 of 5 with one success it passes 1 and 5.
                SetProgress(PublicCls.storeType, sucCount, dtCount, "库存信息同步");
                dsUpdate = wuliuds.GetData("", DBSwitch, UserName, "出入库单更新", PublicCls.storeType, "", out errmsg);
            }


        }

        /// <summary>
        /// 转义Xml文本内容
        /// </summary>
        private static string XmlText(string value)
        {
            // SecurityElement.Escape turns <, >, &, " and ' into entities, so "a<b" becomes
            // "a&lt;b". A null value is treated as an empty string first.
            return SecurityElement.Escape(value ?? "");
        }

        /// <summary>
        /// 发货订单字段：&替换为/后转义Xml文本内容
        /// </summary>
        private static string OrderText(string value)
        {
            // Example: "A&B<" becomes "A/B&lt;".
            return XmlText((value ?? "").Replace("&", "/"));
        }

        //===============================================================================
        //-------- 接口返回对象 word转换-------
        //===============================================================================

        /// <summary>
        /// //发货订单返回对象
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private RequestInterface_Order.Response ReturnOrderObj(string xml)
        {
            // The reply is given a gb2312 declaration and encoded to gb2312 bytes so the declared
            // and actual encodings agree. A reply that already has its own declaration would then
            // contain two, which fails to parse and goes to the catch.
            try
            {
                //接口返回日志
                xml = "<?xml version=\"1.0\" encoding=\"gb2312\"?>" + xml;
                XmlSerializer xmlser = new XmlSerializer(typeof(RequestInterface_Order.Response));
                byte[] res = System.Text.Encoding.GetEncoding("gb2312").GetBytes(xml);
                Stream stream = new MemoryStream(res);
                // DTDs are ignored and no resolver is set, so parsing never loads external
                // entities.
                XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null });
                return xmlser.Deserialize(reader) as RequestInterface_Order.Response;
            }
            catch (Exception err)
            {
                // Any exception, such as bad XML or an unexpected root element, becomes an
                // ordinary failed response with Result "false" and the exception message as
                // Reason.
                RequestInterface_Order.Response Response = new RequestInterface_Order.Response();

                //两项，一项是发送成功或失数量，一项是失败的原因
                Response.Result = "false";
                Response.Reason = err.Message;
                return Response;
            }
        }

        /// <summary>
        /// 取消订单返回对象
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private RequestInterface_CancelOrder.Requestinterface_Withdrawals_Return ReturnCancelOrderObj(string xml)
        {
            try
            {
                //接口返回日志
                xml = "<?xml version=\"1.0\" encoding=\"gb2312\"?>" + xml;
                XmlSerializer xmlser = new XmlSerializer(typeof(RequestInterface_CancelOrder.Requestinterface_Withdrawals_Return));
                byte[] res = System.Text.Encoding.GetEncoding("gb2312").GetBytes(xml);
                Stream stream = new MemoryStream(res);
                XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null });
                RequestInterface_CancelOrder.Requestinterface_Withdrawals_Return Response = xmlser.Deserialize(reader) as RequestInterface_CancelOrder.Requestinterface_Withdrawals_Return;

                return Response;
            }
            catch (Exception err)
            {
                RequestInterface_CancelOrder.Requestinterface_Withdrawals_Return Response = new RequestInterface_CancelOrder.Requestinterface_Withdrawals_Return();
                // A one-element array is built so callers can read Items[0] without checking its
                // length.
                RequestInterface_CancelOrder.WithdrawalsResponseItem[] Items = new RequestInterface_CancelOrder.WithdrawalsResponseItem[1]; ;
                Items[0] = new RequestInterface_CancelOrder.WithdrawalsResponseItem();

                //两项，一项是发送成功或失数量，一项是失败的原因
                Items[0].Result = "false";
                Items[0].Reason = err.Message;
                Response.Items = Items;

                return Response;
            }
        }

        /// <summary>
        /// //产品注册返回对象
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns> 
        private Product.Response ReturnProductObj(string xml)
        {
            try
            {
                //接口返回日志
                xml = "<?xml version=\"1.0\" encoding=\"gb2312\"?>" + xml;
                XmlSerializer xmlser = new XmlSerializer(typeof(Product.Response));
                byte[] res = System.Text.Encoding.GetEncoding("gb2312").GetBytes(xml);
                Stream stream = new MemoryStream(res);
                XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null });
                Product.Response Response = xmlser.Deserialize(reader) as Product.Response;

                return Response;
            }
            catch (Exception err)
            {
                Product.Response Response = new Product.Response();
                Product.Item[] Items = new Product.Item[1];
                Items[0] = new Product.Item();
                // "F" is the failure flag that CreateFenroLio_Item's case-insensitive "t" check
                // rejects.
                Items[0].Sku_Response = "F";
                Items[0].Sku_Reason = err.Message;
                Response.Items = Items;
                return Response;
            }
        }

        /// <summary>
        /// 根据地址获取省市信息
        /// </summary>
        /// <param name="address">地址</param>
        /// <param name="province">省</param>
        /// <param name="city">市</param>
        public void GetProCity(string address, out string province, out string city)
        {
            // Both outputs start empty so every return path assigns them; the caller treats an
            // empty value as an unusable address.
            province = "";
            city = "";

            string exceptStr = "(蒙古族)|(回族)|(藏族)|(维吾尔族)|(苗族)|(彝族)|(壮族)|(布依族)|(朝鲜族)|(满族)|(侗族)|(瑶族)|(白族)|(土家族)|(哈尼族)|(哈萨克族)|(傣族)|(黎族)|(傈僳族)|(佤族)|(畲族)|(高山族)|(拉祜族)|(水族)|(东乡族)|(纳西族)|(景颇族)|(柯尔克孜族)|(土族)|(达斡尔族)|(仫佬族)|(羌族)|(布朗族)|(撒拉族)|(毛南族)|(仡佬族)|(锡伯族)|(阿昌族)|(普米族)|(塔吉克族)|(怒族)|(乌孜别克族)|(俄罗斯族)|(鄂温克族)|(德昂族)|(保安族)|(裕固族)|(京族)|(塔塔尔族)|(独龙族)|(鄂伦春族)|(赫哲族)|(门巴族)|(珞巴族)|(基诺族)|(汉族)";
            //删除空格
            System.Text.RegularExpressions.MatchCollection mc1 = System.Text.RegularExpressions.Regex.Matches(address, "[ ]+");
            foreach (System.Text.RegularExpressions.Match m in mc1)
            {
                address = address.Replace(m.Value, "");
            }
            //读取地址库
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            string myFile = AppDomain.CurrentDomain.BaseDirectory;

            // country.xml is read from the application base directory on every call; if the file
            // is missing, Load throws and the exception leaves this method.
            doc.Load(myFile + "country.xml");
            //读取一级目录
            XmlNodeList pronodes = doc.SelectSingleNode("address").ChildNodes;
            for (int i = 0; i < pronodes.Count; i++)
            {
                XmlNode node = pronodes.Item(i);
                string pro = node.Attributes["name"].Value;
                //匹配省
                province = pro;
                // Provinces are tried in file order and the first one whose trimmed name starts
                // the address wins. For example, "江苏省南京市玄武区" matches "江苏" with the 省 suffix, and
                // the address becomes "南京市玄武区".
                if (RegexMatch(ref address, ref pro, "(省)|(特别行政区)|(自治区)|(维吾尔)|(回族)|(壮族)|(藏族)"))
                {
                    //读取二级目录  
                    foreach (System.Xml.XmlNode ct in node.ChildNodes)
                    {
                        string cit = ct.Attributes["name"].Value;
                        city = cit;
                        // The city suffixes include the ethnic-group names in exceptStr, so an
                        // autonomous prefecture name is trimmed to its base place name before
                        // matching.
                        string r = "(市)|(县)|(盟)|(地区)|(自治县)|(自治州)|" + exceptStr + "|(林区)|(哈萨克)|(蒙古)|(柯尔克孜)";
                        //匹配市，县，盟，地区
                        if (RegexMatch(ref address, ref cit, r))
                            return;
                    }
                    //没有匹配到二级目录则为空
                    city = "";
                    // A province match with no matching city stops the search with city empty, so
                    // later provinces are not tried.
                    return;
                }
            }
            // Reached only when no province matched; both outputs are emptied.
            province = city = "";
        }

        /// <summary>
        ///  根据正则替换省市区
        /// </summary>
        /// <param name="address">地址</param>
        /// <param name="value">匹配值</param>
        /// <param name="strMatch">替换值</param>
        /// <returns></returns>
        public bool RegexMatch(ref string address, ref string value, string strMatch)
        {
            try
            {
                // Every suffix match is removed from value wherever it occurs, not only at the
                // end; "江苏省" becomes "江苏".
                System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(value, strMatch);
                foreach (System.Text.RegularExpressions.Match m in mc)
                {
                    if (m.Value.Length > 0)
                        value = value.Replace(m.Value, "");
                }
                // The trimmed name must sit at the very start of the address, followed by zero or
                // more suffixes, so "江苏南京" matches "江苏" just as "江苏省南京" does. The name is used as
                // regex text, so an invalid pattern lands in the catch and returns false.
                System.Text.RegularExpressions.MatchCollection mc1 = System.Text.RegularExpressions.Regex.Matches(address, "^(" + value + "(" + strMatch + ")*)");
                foreach (System.Text.RegularExpressions.Match m in mc1)
                {
                    string strLen = m.Value;
                    // Only the first match is used, and the caller's address loses the matched
                    // prefix; that is why city matching starts right after the province. An empty
                    // trimmed name matches a zero-length prefix and still returns true.
                    address = address.Substring(strLen.Length);
                    return true;
                }
                return false;
            }
            catch
            {
                // Any exception here counts as no match, leaving address and value as they were at
                // the point of failure.
                return false;
            }
        }
    }
}
