/*
 * Pushes products, outbound orders, inbound receipts and order cancellations from local DataTables
 * to a remote warehouse web service, and turns that service's query replies back into DataTables
 * for display. Each push method builds an XML request for each row or for each batch of rows and
 * sends it through the shared BMLQuery client with the LogName and PWD account fields. It then
 * reads the success flag or code from the reply and writes a status text into an added 操作结果
 * column. Successful items are also recorded through the shared WuLiuDs instance. Progress goes to
 * PublicCls.PD after each row and once more at the end as a 1-of-1 call. Query methods parse reply
 * XML into a single table, or into a master table plus a detail table.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Data;
using System.Text;
using PWLib.UI;
using PWMIS.DataProvider.Data;
using PWlib.Extention;
using System.Xml;
using System.IO;
using GalraRelWMS.Web.WebReference;
using TelmeVo.GardaNorQuery;
using TelmeVo.GardaNor;

namespace WareHouse
{
    /// <summary>
    /// Holds one web-service client and one WuLiuDs instance for its whole lifetime, so the methods
    /// below run against the same connection and account values. Methods that call WuLiuDs
    /// overwrite errmsg in turn.
    /// </summary>
    class BiaoGan
    {
        /// <summary>
        /// Passed to every WuLiuDs call. Set only by the constructor.
        /// </summary>
        string userName = "";
        /// <summary>
        /// Passed to every WuLiuDs call. CreateOrderXml also splits it on commas, so it must hold
        /// at least two comma-separated parts.
        /// </summary>
        string dbSwitch = "";
        string storeType = "";
        /// <summary>
        /// One client instance serves every request made by this object.
        /// </summary>
        TelmeVo.GardaNorQuery.BMLQuery query = new TelmeVo.GardaNorQuery.BMLQuery();
        public WuLiuDs wuliuds = new WuLiuDs();
        /// <summary>
        /// Each WuLiuDs call overwrites this through its out parameter, so it holds only the
        /// message from the most recent call. Cha_OrderCancel appends it to its final progress
        /// text.
        /// </summary>
        public string errmsg = "";
        ClsPWL CP = new ClsPWL();
        //定义一次性发送销售订单数量
        int SendNum = 20;

        //business account
        string LogName = PublicCls.publicModel.SetKey2;
        /// <summary>
        /// LogName and PWD are read once, when the object is created, and are passed as the account
        /// arguments of every web call. Changing PublicCls.publicModel afterwards has no effect on
        /// an existing instance.
        /// </summary>
        string PWD = PublicCls.publicModel.SetKey3;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="DBSwitch"></param>
        /// <param name="UserName"></param>
        /// <param name="store"></param>
        public BiaoGan(string DBSwitch, string UserName, string store)
        {
            // The constructor only stores its values. No call is made until a Cha_ method runs.
            dbSwitch = DBSwitch;
            userName = UserName;
            storeType = store;
        }

        #region  创建产品操作

        /// <summary>
        /// 创建产品操作
        /// </summary>
        /// <param name="productDT"></param>
        /// <returns></returns>
        public DataTable Cha_SyncProductInfo(DataTable productDT)
        {
            // A null or empty table gives null, not an empty table, so callers must handle a null
            // return.
            if (productDT == null || productDT.Rows.Count == 0)
                return null;

            // cnt counts only products the service accepted. It feeds both the progress position
            // and the messages, so failed rows do not move the bar.
            int cnt = 0;

            int totalCnt = productDT.Rows.Count;
            //添加一个字段记录操作结果
            PublicCls.tableAddColumn(ref productDT, "操作结果", typeof(string));
            System.Text.StringBuilder sb = new StringBuilder();
            System.Text.StringBuilder sb_list = new StringBuilder();
            // Select("1=1") returns an array of every row. The loop therefore walks a fixed set of
            // rows while it writes the result cell of each one.
            foreach (System.Data.DataRow dr in productDT.Select("1=1"))
            {
                // Each product goes out in its own request: one <skus> wrapper around a single
                // <sku>. A failure therefore affects only that row.
                StringBuilder strXml = new StringBuilder();
                strXml.Append("<skus>");
                strXml.Append("<sku>");
                // The product fields and every field in the order and receipt XML are
                // XML-escaped. The barcode is also sent in upper case.
                strXml.Append("<skucode>" + EscapeXml(dr["条形码"].ToString().ToUpper()) + "</skucode>");
                strXml.Append("<name>" + EscapeXml(dr["产品名称"]) + "</name>");
                strXml.Append("<desc>" + EscapeXml(dr["Desc"]) + "</desc>");
                strXml.Append("<ALTERNATESKU1>" + EscapeXml(dr["ALTERNATESKU1"]) + "</ALTERNATESKU1>");
                strXml.Append("<ALTERNATESKU2>" + EscapeXml(dr["ALTERNATESKU2"]) + "</ALTERNATESKU2>");
                strXml.Append("</sku>");
                strXml.Append("</skus>");
                try
                {
                    // The account and XML are passed as text. The reply must be XML with a
                    // Response root and a success child, or the lines below throw into the catch.
                    string result = query.singleSkuToWms(LogName, PWD, strXml.ToString());
                    XmlDocument xNumber = new System.Xml.XmlDocument { XmlResolver = null };
                    xNumber.LoadXml(result);
                    XmlNode xmlPo = xNumber.SelectSingleNode("Response");
                    // Only the exact text "false" counts as failure. Any other value of the
                    // success node is taken as success.
                    if (xmlPo.SelectSingleNode("success").InnerText == "false")
                    {
                        dr["操作结果"] = "同步失败";
                    }
                    else
                    {
                        dr["操作结果"] = "同步成功";
                        // The record is written with the barcode exactly as it appears in the
                        // table, not in the upper case that was sent in the XML.
                        wuliuds.InsertInterProduct(dbSwitch, userName, "0", "", dr["条形码"].ToString(), PublicCls.storeType,
                             "0", out errmsg);
                        cnt++;
                    }
                }
                catch (Exception ex)
                {
                    // Covers both a failed web call and a reply that cannot be parsed or lacks the
                    // expected nodes. The exception text becomes the row's result.
                    dr["操作结果"] = ex.Message;
                }
                // The position passed is cnt, not the loop index. If some rows fail, the bar stops
                // short until the final call after the loop sets it to 1 of 1.
                PublicCls.PD.Progress(productDT.Rows.Count, cnt, string.Format("创建产品操作，已成功导入数据{0}条，共{1}条", cnt, productDT.Rows.Count));
            }
            // Called once after every row is processed. The 1,1 arguments mark the progress as
            // complete.
            PublicCls.PD.Progress(1, 1, string.Format("创建产品操作完成，导入数据{0}条，共{1}条.详情请看列表的《操作结果》字段", cnt, productDT.Rows.Count));
            return productDT;
        }
        #endregion

        #region 加载订单；
        /// <summary>
        /// 加载订单
        /// </summary>
        /// <returns></returns>
        public DataTable Cha_OrderImport(DataTable dt_List, DataTable dt_Item)
        {
            // dt_Item is not checked. Passing a null item table with a non-empty list throws at
            // the first Select below.
            if (dt_List == null || dt_List.Rows.Count == 0)
            {
                return null;
            }
            // The result column is added to the caller's table. Rows that are never sent, or that
            // are skipped, keep it empty except where set below.
            PublicCls.tableAddColumn(ref dt_List, "操作结果", typeof(string));
            string result;
            // dt is an empty copy of the list schema and holds the rows of the current batch.
            // Because the schema matches, ImportRow keeps every column that CreateOrderXml reads.
            DataTable dt = dt_List.Clone();
            // gi is the index into dt_List and carries across batches. It starts at -1 and is
            // incremented before each use, so the first row read is 0.
            int gi = -1;
            int n = dt_List.Rows.Count;
            // Batches of SendNum rows. Example: n = 45 and SendNum = 20 give n / SendNum = 2, so i
            // runs 0, 1, 2 with len 20, 20 and 5, and gi covers rows 0 through 44.
            for (int i = 0; i <= n / SendNum; i++)
            {
                System.Text.StringBuilder strXml = new StringBuilder();
                dt.Clear();
                // len is the smaller of the rows still left and SendNum. For the 45-row example at
                // i = 2, it is 45 - 40 = 5.
                int len = n - SendNum * i < SendNum ? n - SendNum * i : SendNum;
                strXml.Append("<RequestOrderList>");
                for (int j = 0; j < len; j++)
                {
                    gi++;
                    // An order with no item row whose ac0018 equals its 订单编码 is marked and left
                    // out of dt. It is never sent and is not touched by the result loops below.
                    if (dt_Item.Select("ac0018='" + dt_List.Rows[gi]["订单编码"] + "'").Length == 0)
                    {
                        dt_List.Rows[gi]["操作结果"] = "没有明细";
                        continue;
                    }
                    dt.ImportRow(dt_List.Rows[gi]);
                    // The row just imported is the last one in dt, so its index is Count - 1. Its
                    // RequestOrderInfo element is appended to the batch XML.
                    CreateOrderXml(dt, dt_Item, dt.Rows.Count - 1, strXml);
                    PublicCls.PD.Progress(dt_List.Rows.Count, gi + 1, string.Format("同步发货订单，已同步{0}条，同{1}条", gi + 1, dt_List.Rows.Count));
                }
                strXml.Append("</RequestOrderList>");
                try
                {
                    // The whole batch goes out in one soToWms call. Its reply decides whether each
                    // order has to be resent on its own.
                    result = query.soToWms(LogName, PWD, strXml.ToString());

                    XmlDocument xNumber = new System.Xml.XmlDocument { XmlResolver = null };
                    xNumber.LoadXml(result);
                    XmlNode xmlPo = xNumber.SelectSingleNode("Response");
                    // If the batch is rejected, each order in it is resent alone, so that orders
                    // the service accepts are still recorded.
                    if (xmlPo.SelectSingleNode("success").InnerText == "false")
                    {
                        //展开错误并重新加载
                        System.Data.DataTable dt_new = dt_List.Clone();
                        // s collects the codes of accepted orders as a parenthesised list. GetData
                        // uses it to update those orders in one call.
                        System.Text.StringBuilder s = new StringBuilder();
                        s.Append("(");
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            // The position is the global index of the order being retried.
                            // Example: gi = 44 with 5 rows in dt gives 40 + j, so the retries show
                            // 40 through 44.
                            PublicCls.PD.Progress(dt_List.Rows.Count, gi + 1 - dt.Rows.Count + j, string.Format("同步发货订单，已同步{0}条，同{1}条", gi + 1 - dt.Rows.Count + j, dt_List.Rows.Count));
                            dt_new.Clear();
                            dt_new.ImportRow(dt.Rows[j]);
                            System.Text.StringBuilder strBuider = new StringBuilder();
                            strBuider.Append("<RequestOrderList>");
                            // dt_new holds only the one imported row, so index 0 is the order
                            // being retried.
                            CreateOrderXml(dt_new, dt_Item, 0, strBuider);
                            strBuider.Append("</RequestOrderList>");
                            string tmp = query.soToWms(LogName, PWD, strBuider.ToString());

                            XmlDocument x1 = new System.Xml.XmlDocument { XmlResolver = null };
                            x1.LoadXml(tmp);
                            XmlNode x2 = x1.SelectSingleNode("Response");

                            // A single-order reply counts as accepted when its success node is not
                            // "false", or when the reply text contains code 005 even though
                            // success is "false".
                            if (x2.SelectSingleNode("success").InnerText == "false" && !tmp.Contains("<code>005</code>"))
                            {
                                dt_List.Select("订单编码='" + dt.Rows[j]["订单编码"].ToString() + "'")[0]["操作结果"] = "导入失败:" + result;
                            }
                            else
                            {
                                dt_List.Select("订单编码='" + dt.Rows[j]["订单编码"].ToString() + "'")[0]["操作结果"] = "导入成功";
                                // Each code is wrapped in four quotes on each side with no
                                // separator. The Replace in the GetData call later inserts the
                                // commas.
                                s.Append("''''" + dt.Rows[j]["订单编码"].ToString() + "''''");
                                // Only orders whose 订单类型 is DB also get an InsertInterOrder
                                // record. The item codes and counts are joined with ^ by
                                // getStringFenge.
                                if (dt.Rows[j]["订单类型"].ToString() == "DB")
                                {
                                    var temp = dt_Item.Select("ac0018='" + dt.Rows[j]["订单编码"].ToString() + "'");
                                    wuliuds.InsertInterOrder(dbSwitch, userName, "", "出库单更新", "", "成功", "1", "", "",
                                    dt.Rows[j]["订单编码"].ToString(), "已导入", PublicCls.storeType,
                                    getStringFenge(temp, "spuCode"),
                                    getStringFenge(temp, "itemCount"),
                                    out errmsg);
                                    temp = null;
                                }
                            }
                            dt_new.Clear();
                        }
                        s.Append(")");
                        // Example: s = "(''''A1''''''''A2'''')". Replacing each run of eight
                        // quotes with "'''',''''" gives "(''''A1'''',''''A2'''')". With no
                        // accepted orders, s is "()".
                        wuliuds.GetData("", dbSwitch, userName, "发货订单更新", PublicCls.storeType, s.ToString().Replace("''''''''", "'''',''''"), out errmsg);
                    }
                    else
                    {
                        //成功入库
                        System.Text.StringBuilder s = new StringBuilder();
                        s.Append("(");
                        // The batch was accepted, so every order in dt is marked as imported and
                        // its code is added to the list.
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            dt_List.Select("订单编码='" + dt.Rows[j]["订单编码"].ToString() + "'")[0]["操作结果"] = "导入成功";
                            s.Append("''''" + dt.Rows[j]["订单编码"].ToString() + "''''");
                        }
                        s.Append(")");
                        // Same list and Replace step as in the retry path. Here the list holds
                        // every order in the batch.
                        wuliuds.GetData("", dbSwitch, userName, "发货订单更新", PublicCls.storeType, s.ToString().Replace("''''''''", "'''',''''"), out errmsg);

                        // After the batch update, DB-type orders are selected from the batch and
                        // each gets an InsertInterOrder record, as in the retry path.
                        var tem = dt.Select("订单类型='DB'");
                        foreach (System.Data.DataRow d in tem)
                        {
                            var temp = dt_Item.Select("ac0018='" + d["订单编码"].ToString() + "'");
                            wuliuds.InsertInterOrder(dbSwitch, userName, "", "出库单更新", "", "成功", "1", "", "",
                                   d["订单编码"].ToString(), "已导入", PublicCls.storeType,
                                   getStringFenge(temp, "spuCode"),
                                   getStringFenge(temp, "itemCount"),
                                   out errmsg);
                            temp = null;
                        }
                    }
                    // Runs after both the accepted and the retried path, with an empty list
                    // argument, once per batch.
                    wuliuds.GetData("", dbSwitch, userName, "出入库单更新", PublicCls.storeType, "", out errmsg);
                    // Clearing dt here, and again at the top of the loop, leaves only the next
                    // batch's rows in it.
                    dt.Clear();
                }
                catch (Exception e1)
                {
                    // The same 出入库单更新 call also runs when the try throws. An exception from this
                    // call leaves the method, because it sits inside the catch.
                    wuliuds.GetData("", dbSwitch, userName, "出入库单更新", PublicCls.storeType, "", out errmsg);
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        // Every order still in dt gets the exception text. That includes orders
                        // the retry loop had already marked before the exception.
                        dt_List.Select("订单编码='" + dt.Rows[j]["订单编码"].ToString() + "'")[0]["操作结果"] = e1.Message;
                    }
                    dt.Clear();
                }
            }
            // Returns the caller's list table with 操作结果 filled for every row that was sent or
            // skipped.
            PublicCls.PD.Progress(1, 1, "销售出库操作完成,详情请看列表《操作结果》字段.");
            return dt_List;
        }
        #endregion

        #region 创建出库单XML
        /// <summary>
        /// 创建出库单XML
        /// </summary>
        /// <param name="dt_List"></param>
        /// <param name="dt_Item"></param>
        /// <param name="n"></param>
        /// <param name="strXml"></param>
        private void CreateOrderXml(DataTable dt_List, DataTable dt_Item, int n, System.Text.StringBuilder strXml)
        {
            //分析连接字符串
            string dbStr = dbSwitch;
            // The connection string is split on commas and its second part is read. Fewer than two
            // parts throws IndexOutOfRangeException.
            string[] cStr = dbStr.Split(',');
            // Takes the text after the first character of the second part, up to its first dot.
            // Example: part " s1.x" gives "s1". With no dot, the length is -2 and Substring
            // throws.
            string customerServer = cStr[1].Substring(1, cStr[1].IndexOf('.') - 1);
            strXml.Append("<RequestOrderInfo>");
            // The warehouse id and the empty tags are fixed. Only the values read from the row
            // vary between orders.
            strXml.Append("<warehouseid>BML_KSWH</warehouseid>");
            // Every value read from a row goes through EscapeXml, so a null or DBNull cell becomes
            // an empty element. Each column named here must exist in the table.
            strXml.Append("<customerId>" + EscapeXml(dt_List.Rows[n]["外部仓储库房"]) + "</customerId>");
            strXml.Append("<orderCode></orderCode>");
            strXml.Append("<systemId>" + EscapeXml(dt_List.Rows[n]["订单编码"]) + "</systemId>");
            strXml.Append("<orderType>" + EscapeXml(dt_List.Rows[n]["订单类型"]) + "</orderType>");
            strXml.Append("<shipping>"+ EscapeXml(dt_List.Rows[n]["快递代码"]) +"</shipping>"); 
            strXml.Append("<issuePartyId>" + EscapeXml(dt_List.Rows[n]["店铺ID"]) + "</issuePartyId>");
            strXml.Append("<issuePartyName>" + EscapeXml(dt_List.Rows[n]["店铺名称"]) + "</issuePartyName>");
            strXml.Append("<customerName>" + EscapeXml(dt_List.Rows[n]["买家ID"]) + "</customerName >"); 

            strXml.Append("<payment>" + EscapeXml(dt_List.Rows[n]["支付状态"]) + "</payment>");
            strXml.Append("<orderTime>" + EscapeXml(dt_List.Rows[n]["创建时间"]) + "</orderTime>");
            strXml.Append("<website></website>");
            strXml.Append("<freight>" + EscapeXml(dt_List.Rows[n]["运费"]) + "</freight>");
            strXml.Append("<serviceCharge></serviceCharge >");
            strXml.Append("<payTime></payTime>");
            strXml.Append("<isCashsale></isCashsale>");
            strXml.Append("<priority></priority>");
            strXml.Append("<expectedTime></expectedTime>");
            strXml.Append("<requiredTime></requiredTime>");
            strXml.Append("<name>" + EscapeXml(dt_List.Rows[n]["收货人"]) + "</name>");
            strXml.Append("<postcode>" + EscapeXml(dt_List.Rows[n]["邮政编码"]) + "</postcode>");
            strXml.Append("<phone>" + EscapeXml(dt_List.Rows[n]["电话"]) + "</phone>");
            strXml.Append("<mobile>" + EscapeXml(dt_List.Rows[n]["手机"]) + "</mobile>");
            strXml.Append("<prov>" + EscapeXml(dt_List.Rows[n]["省"]) + "</prov>");
            strXml.Append("<city>" + EscapeXml(dt_List.Rows[n]["市"]) + "</city>");
            strXml.Append("<district>" + EscapeXml(dt_List.Rows[n]["区县"]) + "</district>");
            strXml.Append("<address>" + EscapeXml(dt_List.Rows[n]["address"]) + "</address>");
            strXml.Append("<itemsValue>" + EscapeXml(dt_List.Rows[n]["总金额"]) + "</itemsValue>");
            strXml.Append("<items>");
            // Items are matched by ac0018 equal to the order code. This is the same filter
            // Cha_OrderImport uses to skip orders without items, so an order that is sent always
            // has at least one item element.
            var temp = dt_Item.Select("ac0018='" + dt_List.Rows[n]["订单编码"] + "'");
            foreach (DataRow dr in temp)
            {
                strXml.Append("<item>");
                strXml.Append("<spuCode>" + EscapeXml(dr["spuCode"]) + "</spuCode>");
                strXml.Append("<itemName>" + EscapeXml(dr["itemName"]) + "</itemName>");
                strXml.Append("<itemCount>" + EscapeXml(dr["itemCount"]) + "</itemCount>");
                strXml.Append("<itemValue>" + EscapeXml(dr["itemValue"]) + "</itemValue>");
                strXml.Append("</item>");
            }
            strXml.Append("</items>");
            strXml.Append("<remark></remark>");
            strXml.Append("</RequestOrderInfo>");
        }
        #endregion

        #region 加载入库单
        /// <summary>
        /// 加载入库单
        /// </summary>
        /// <returns></returns>
        public DataTable Cha_InStore(DataTable dt_List, DataTable dt_Item)
        {
            // There is no null check, so a null dt_List throws here. Only rows whose 出入库类别 is 入库
            // are handled. The rest keep an empty result.
            if (dt_List.Select("出入库类别='入库'").Length == 0)
            {
                // With nothing to send, the caller gets a new one-column table holding a message
                // instead of its own table.
                System.Data.DataTable da = new System.Data.DataTable();
                da.Columns.Add("信息提示", typeof(string));
                System.Data.DataRow dr1 = da.NewRow();
                dr1["信息提示"] = "没有需要导入的入库单";
                da.Rows.Add(dr1);
                return da;
            }
            int count = 0;
            int listNum = 0;
            string resultPo;
            // The result column is added only after the early return, so the caller's table is
            // changed only when there is work to do.
            PublicCls.tableAddColumn(ref dt_List, "操作结果", typeof(string));
            foreach (DataRow dr in dt_List.Select("出入库类别='入库'"))
            {
                listNum++;
                System.Text.StringBuilder strXml = new StringBuilder();
                // The items of the receipt are matched by 出入库单号. They are used both for the empty
                // check and for the ^-joined values in the record written on success.
                System.Data.DataRow[] temp = dt_Item.Select("出入库单号='" + dr["出入库单号"] + "'");
                if (temp.Length == 0)
                {
                    dr["操作结果"] = "没有明细";
                    continue;
                }
                // Each receipt is sent in its own request, so one failure does not affect the
                // others.
                CreateStoreInXml(dr, dt_Item, strXml);
                try
                {
                    resultPo = query.ansToWms(LogName, PWD, strXml.ToString());

                    XmlDocument xPo = new System.Xml.XmlDocument { XmlResolver = null };
                    xPo.LoadXml(resultPo);
                    XmlNode xmlPo = xPo.SelectSingleNode("Response");

                    // The reply is read by position: the first child of Response is taken as the
                    // success flag and the second as the failure message. This relies on the
                    // reply's child order.
                    if (xmlPo.ChildNodes.Item(0).InnerText == "false")
                    {
                        dr["操作结果"] = xmlPo.ChildNodes.Item(1).InnerText;
                    }
                    else
                    {
                        count++;
                        dr["操作结果"] = "操作成功";
                        // On success the receipt number, the joined barcodes and the joined stock
                        // counts are recorded. For example, two items give values such as "B1^B2"
                        // and "3^5".
                        wuliuds.InsertInterOrder(dbSwitch, userName, "", "入库单更新", "", "成功", "1", "", "",
                            dr["出入库单号"].ToString(), "已导入", PublicCls.storeType, getStringFenge(temp, "商品条形码"), getStringFenge(temp, "库存数量"),
                            out errmsg);
                    }
                }
                catch (Exception xPo)
                {
                    dr["操作结果"] = xPo.Message;
                }
                // The total passed is every row of dt_List, including rows that are not 入库, so the
                // bar may not reach the end before the final call.
                PublicCls.PD.Progress(dt_List.Rows.Count, listNum, string.Format("库存信息同步操作完成,已同步{0}条，共{1}条.", count, dt_List.Rows.Count));
            }
            // Runs once, after all receipts are sent, not once per receipt.
            wuliuds.GetData("", dbSwitch, userName, "出入库单更新", PublicCls.storeType, "", out errmsg);
            PublicCls.PD.Progress(1, 1, "库存信息同步操作完成,具体信息,请查看列表中的《操作结果》字段.");
            return dt_List;
        }
        #endregion

        #region 创建入库单XML
        /// <summary>
        /// 创建入库单XML
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="dt_Item"></param>
        /// <param name="strXml"></param>
        private void CreateStoreInXml(System.Data.DataRow dr, DataTable dt_Item, System.Text.StringBuilder strXml)
        {
            strXml.Append("<RequestPurchaseInfo>");
            strXml.Append("<warehouseid>BML_KSWH</warehouseid>");
            strXml.Append("<type>FG</type>");
            strXml.Append("<orderCode>" + EscapeXml(dr["出入库单号"]) + "</orderCode>");
            strXml.Append("<customerId>" + EscapeXml(dr["仓储编码"]) + "</customerId>");
            strXml.Append("<ZDRQ>" + EscapeXml(dr["下单日期"]) + "</ZDRQ>");
            strXml.Append("<DHRQ>" + EscapeXml(dr["到货日期"]) + "</DHRQ >");
            strXml.Append("<ZDR>" + EscapeXml(dr["经办人"]) + "</ZDR>");
            strXml.Append("<BZ>" + EscapeXml(dr["BZ"]) + "</BZ>");
            strXml.Append("<products>");
            foreach (DataRow dr2 in dt_Item.Select("出入库单号='" + dr["出入库单号"] + "'"))
            {
                strXml.Append("<productInfo>");
                strXml.Append("<spuCode>" + EscapeXml(dr2["商品条形码"]) + "</spuCode>");
                strXml.Append("<itemName>" + EscapeXml(dr2["产品名称"]) + "</itemName>");
                strXml.Append("<itemCount>" + EscapeXml(dr2["库存数量"]) + "</itemCount>");
                strXml.Append("<itemValue>" + EscapeXml(dr2["商品单价"]) + "</itemValue>");
                strXml.Append("<remark> </remark>");
                strXml.Append("</productInfo>");
            }
            strXml.Append("</products>");
            strXml.Append("</RequestPurchaseInfo>");
        }
        #endregion

        #region  取消订单
        /// <summary>
        /// 取消订单
        /// </summary>
        /// <returns></returns>
        public DataTable Cha_OrderCancel(DataTable dt)
        {
            // An empty or null table gives null, like Cha_SyncProductInfo.
            if (dt == null || dt.Rows.Count == 0)
                return null;
            string result;
            string resultText = "";
            string errArrStr;
            int count = 0;
            int num = 0;
            PublicCls.tableAddColumn(ref dt, "操作结果", typeof(string));
            StringBuilder cancelBuider = new StringBuilder();
            // The list starts with a fixed first entry, so the parenthesised list is never empty
            // even when no cancellation succeeds.
            cancelBuider.Append("(''''1''''");
            foreach (DataRow dr in dt.Rows)
            {
                num++;
                try
                {
                    result = query.cancelOrderRX(LogName, PWD, dr["订单编码"].ToString());
                    // The code is read as the text between the first <code> and </code>, where 6
                    // is the length of "<code>". Example: "...<code>005</code>..." gives "005".
                    errArrStr = result.Substring(result.IndexOf("<code>") + 6, result.IndexOf("</code>") - result.IndexOf("<code>") - 6);


                    // Each known code maps to a fixed message. A code not listed here leaves
                    // resultText unchanged from the previous row.
                    switch (errArrStr)
                    {
                        case "000":
                            resultText = "取消成功";
                            break;
                        case "005":
                            resultText = "不存在或者已取消";
                            break;
                        case "002":
                            resultText = "取消失败";
                            break;
                        case "003":
                            resultText = "取消失败,可拦截";
                            break;
                        case "009":
                            resultText = "取消时发生异常";
                            break;
                    }
                    // Codes 000 and 005 both add the order to the update list and the count. The
                    // other codes only set the row's message.
                    if (errArrStr == "000" || errArrStr == "005")
                    {
                        cancelBuider.Append("''''" + dr["订单编码"].ToString() + "''''");
                        count++;
                    }

                    dr["操作结果"] = resultText;
                }
                catch (Exception ex)
                {
                    dr["操作结果"] = ex.Message;
                }
                PublicCls.PD.Progress(dt.Rows.Count, num, string.Format("订单取消,已同步数据{0}条，共{1}条", count, dt.Rows.Count));
            }
            cancelBuider.Append(")");
            // The same quote and comma joining as in Cha_OrderImport. Example:
            // "(''''1''''''''X9'''')" becomes "(''''1'''',''''X9'''')".
            wuliuds.GetData("", dbSwitch, userName, "发货订单更新", PublicCls.storeType, cancelBuider.ToString().Replace("''''''''", "'''',''''"), out errmsg);
            // count includes orders answered with 005 as well as 000. errmsg here is the text from
            // the GetData call just above.
            PublicCls.PD.Progress(1, 1, string.Format("订单取消同步操作完成,导入数据[{0}]条.同步详情，请查看列表的《操作结果》字段。{1}", count, errmsg));
            return dt;
        }

        #endregion

        #region 订单操作，库存；出库汇总，入库详情，出库详情操作
        /// <summary>
        /// 订单操作，库存；出库汇总，入库详情，出库详情操作
        /// </summary>
        /// <param name="orderNum"></param>
        /// <returns></returns>
        public DataTable Cha_OrderQuery(string orderNum)
        {
            DataTable orderQueryDt = new DataTable();
            string result = string.Empty;
            // The prompt text of the input box is treated like an empty entry. The caller gets a
            // one-row table asking for an order number, and no call is made.
            if (string.IsNullOrEmpty(orderNum) || orderNum == "" || orderNum == "在此输入订单号")
            {
                orderQueryDt.Columns.Add("错误", typeof(string));
                DataRow drdelivery = orderQueryDt.NewRow();
                drdelivery["错误"] = "请输入订单号";
                orderQueryDt.Rows.Add(drdelivery);
                return orderQueryDt;
            }

            try
            {
                result = query.searchOrderStatus(LogName, PWD, orderNum);
                // A reply is taken as answered whenever it contains a <success> tag at all,
                // whatever that tag's value is.
                if (result.Contains("<success>"))
                {
                    orderQueryDt.Columns.Add("状态", typeof(string));
                    orderQueryDt.Columns.Add("订单状态", typeof(string));

                    DataRow drdelivery = orderQueryDt.NewRow();
                    drdelivery["状态"] = "查询成功";
                    // Example: a reply with <code>60</code> and <desc>ok</desc> gives "拣货完成&ok". A
                    // code that orderStatus does not know gives "&ok".
                    drdelivery["订单状态"] = orderStatus(result.Substring(result.IndexOf("<code>") + 6, result.IndexOf("</code>") - result.IndexOf("<code>") - 6)) + "&" + result.Substring(result.IndexOf("<desc>") + 6, result.IndexOf("</desc>") - result.IndexOf("<desc>") - 6);
                    orderQueryDt.Rows.Add(drdelivery);
                }
                else
                {
                    orderQueryDt.Columns.Add("状态", typeof(string));
                    orderQueryDt.Columns.Add("错误代码", typeof(string));
                    orderQueryDt.Columns.Add("错误说明", typeof(string));

                    DataRow drdelivery = orderQueryDt.NewRow();
                    drdelivery["状态"] = "查询失败";
                    // Both error columns receive the whole raw reply. No code or message is
                    // extracted in this branch.
                    drdelivery["错误代码"] = result;
                    drdelivery["错误说明"] = result;
                    orderQueryDt.Rows.Add(drdelivery);
                }
            }
            catch (Exception ex)
            {
                // On an exception the table has only the message column, and no progress call is
                // made.
                orderQueryDt.Columns.Add("信息提示", typeof(string));
                DataRow dr = orderQueryDt.NewRow();
                dr["信息提示"] = ex.Message;
                orderQueryDt.Rows.Add(dr);
                return orderQueryDt;
            }
            PublicCls.PD.Progress(1, 1, "查询完成");
            return orderQueryDt;
        }

        public DataTable Cha_StoreQuery(string skuId)
        {
            DataTable storeQueryDt = new DataTable();
            string result;
            // The prompt text "在此输入产品条码" is treated as no SKU, which switches to the query for all
            // stock.
            if (!string.IsNullOrEmpty(skuId) && skuId != "" && skuId != "在此输入产品条码")
            {
                // The SKU is passed between the account name and password. Exceptions from this
                // branch reach the caller, while the all-stock branch below returns null on any
                // exception.
                result = query.StockQueryBySku(LogName, skuId, PWD);
                // The first Stock node decides the columns. XmlToDataTable then loads every Stock
                // element as a row.
                storeQueryDt = XmlToDataTable(result, "Stock", "StockQuery/Stock[1]");
            }
            else
            {
                try
                {
                    result = query.StockQuery(LogName, PWD);
                    storeQueryDt = XmlToDataTable(result, "Stock", "StockQuery/Stock[1]");
                }
                catch
                {
                    // Returns null on any failure of the all-stock query or its parsing, with no
                    // progress call.
                    return null;
                }
            }
            PublicCls.PD.Progress(1, 1, "查询完成");
            return storeQueryDt;
        }

        /// <summary>
        /// 出库汇总
        /// </summary>
        /// <param name="flag">true:今天;false:昨天</param>
        /// <returns></returns>
        public DataTable Cha_OutStoreGather(bool flag)
        {
            DataTable outStoreQueryDt = new DataTable();
            string result;
            // true asks for today's summary and false for yesterday's. Both replies are parsed
            // with the same element names.
            if (flag)
            {
                result = query.OrderCollectionToday(LogName, PWD);
                outStoreQueryDt = XmlToDataTable(result, "SKUS", "OrderCollection/SKUS[1]");
            }
            else
            {
                result = query.OrderCollectionYesterday(LogName, PWD);
                outStoreQueryDt = XmlToDataTable(result, "SKUS", "OrderCollection/SKUS[1]");
            }
            PublicCls.PD.Progress(1, 1, "查询完成");
            return outStoreQueryDt;
        }
        /// <summary>
        /// 入库详情
        /// </summary>
        /// <param name="bl">true:当天</param>
        /// <returns></returns>
        public DataSet Cha_InStoreDetail(bool bl)
        {
            // The result is always a DataSet holding the ASNs table and then the Detail table.
            // Details link to their ASN by the copied 仓库ASN编号.
            DataSet orderSet = new DataSet();
            DataTable orderDt = new DataTable("ASNs");
            DataTable detailDt = new DataTable("Detail");
            orderDt.Columns.Add("仓库ASN编号");
            orderDt.Columns.Add("客户入库单号");
            orderDt.Columns.Add("预计入库时间");

            detailDt.Columns.Add("仓库ASN编号");
            detailDt.Columns.Add("SKU");
            detailDt.Columns.Add("入库时间");
            detailDt.Columns.Add("入库预计数量");
            detailDt.Columns.Add("入库数量");
            string result;
            // Only the web call is guarded. An error while parsing the reply reaches the caller.
            try
            {
                if (bl)
                {
                    result = query.NoticeOfArrivalQueryToday(LogName, PWD);
                }
                else
                {
                    result = query.NoticeOfArrivalQueryYesterday(LogName, PWD);
                }
            }
            catch (Exception)
            {
                // On a failed call an extra 结果 column holding the message is added to the ASN
                // table, and both tables are returned with no detail rows.
                orderDt.Columns.Add("结果", typeof(string));
                System.Data.DataRow dr1 = orderDt.NewRow();
                dr1["结果"] = "标杆物流，接口出现异常。请联系E店宝技术帮忙处理。";
                orderDt.Rows.Add(dr1);
                result = "";
                orderSet.Tables.Add(orderDt);
                orderSet.Tables.Add(detailDt);
                PublicCls.PD.Progress(1, 1, "查询完成");
                return orderSet;
            }

            // A null or empty reply leaves both tables with their columns but no rows.
            if (result != null && result != "")
            {
                XmlDocument xNumber = new System.Xml.XmlDocument { XmlResolver = null };
                xNumber.LoadXml(result);
                XmlNodeList xmlPo = xNumber.SelectNodes("ASNDetails/ASNs");
                foreach (XmlNode node in xmlPo)
                {
                    DataRow dr = orderDt.NewRow();
                    // Each field must be present in every ASNs node. A missing child makes
                    // SelectSingleNode return null and InnerText throws.
                    dr["仓库ASN编号"] = node.SelectSingleNode("ASNNo").InnerText;
                    dr["客户入库单号"] = node.SelectSingleNode("CustmorOrderNo").InnerText;
                    dr["预计入库时间"] = node.SelectSingleNode("ExpectedArriveTime").InnerText;
                    XmlNodeList xmlPo1 = node.SelectNodes("Detail");
                    foreach (XmlNode node1 in xmlPo1)
                    {
                        DataRow dr_detail = detailDt.NewRow();
                        // The ASN number is copied from the parent node into each detail row. This
                        // value is the only link between the two tables.
                        dr_detail["仓库ASN编号"] = node.SelectSingleNode("ASNNo").InnerText;
                        dr_detail["SKU"] = node1.SelectSingleNode("SkuCode").InnerText;
                        dr_detail["入库时间"] = node1.SelectSingleNode("ReceivedTime").InnerText;
                        dr_detail["入库预计数量"] = node1.SelectSingleNode("ExpectedQty").InnerText;
                        dr_detail["入库数量"] = node1.SelectSingleNode("ReceivedQty").InnerText;
                        detailDt.Rows.Add(dr_detail);
                    }
                    orderDt.Rows.Add(dr);
                }
            }
            orderSet.Tables.Add(orderDt);
            orderSet.Tables.Add(detailDt);
            PublicCls.PD.Progress(1, 1, "查询完成");
            return orderSet;
        }
        /// <summary>
        /// Same parsing and error handling as Cha_InStoreDetail, but it asks for the arrival notice
        /// of one order id instead of a day.
        /// </summary>
        public DataSet Cha_InStoreDetailByID(string OrderID)
        {
            DataSet orderSet = new DataSet();
            DataTable orderDt = new DataTable("ASNs");
            DataTable detailDt = new DataTable("Detail");
            orderDt.Columns.Add("仓库ASN编号");
            orderDt.Columns.Add("客户入库单号");
            orderDt.Columns.Add("预计入库时间");

            detailDt.Columns.Add("仓库ASN编号");
            detailDt.Columns.Add("SKU");
            detailDt.Columns.Add("入库时间");
            detailDt.Columns.Add("入库预计数量");
            detailDt.Columns.Add("入库数量");
            string result;
            try
            {
                result = query.NoticeOfArrivalQueryById(LogName, PWD, OrderID);
            }
            catch (Exception)
            {
                orderDt.Columns.Add("结果", typeof(string));
                System.Data.DataRow dr1 = orderDt.NewRow();
                dr1["结果"] = "标杆物流，接口出现异常。请联系E店宝技术帮忙处理。";
                orderDt.Rows.Add(dr1);
                result = "";
                orderSet.Tables.Add(orderDt);
                orderSet.Tables.Add(detailDt);
                PublicCls.PD.Progress(1, 1, "查询完成");
                return orderSet;
            }

            if (result != null && result != "")
            {
                XmlDocument xNumber = new System.Xml.XmlDocument { XmlResolver = null };
                xNumber.LoadXml(result);
                XmlNodeList xmlPo = xNumber.SelectNodes("ASNDetails/ASNs");
                foreach (XmlNode node in xmlPo)
                {
                    DataRow dr = orderDt.NewRow();
                    dr["仓库ASN编号"] = node.SelectSingleNode("ASNNo").InnerText;
                    dr["客户入库单号"] = node.SelectSingleNode("CustmorOrderNo").InnerText;
                    dr["预计入库时间"] = node.SelectSingleNode("ExpectedArriveTime").InnerText;
                    XmlNodeList xmlPo1 = node.SelectNodes("Detail");
                    foreach (XmlNode node1 in xmlPo1)
                    {
                        DataRow dr_detail = detailDt.NewRow();
                        dr_detail["仓库ASN编号"] = node.SelectSingleNode("ASNNo").InnerText;
                        dr_detail["SKU"] = node1.SelectSingleNode("SkuCode").InnerText;
                        dr_detail["入库时间"] = node1.SelectSingleNode("ReceivedTime").InnerText;
                        dr_detail["入库预计数量"] = node1.SelectSingleNode("ExpectedQty").InnerText;
                        dr_detail["入库数量"] = node1.SelectSingleNode("ReceivedQty").InnerText;
                        
                        detailDt.Rows.Add(dr_detail);
                    }
                    orderDt.Rows.Add(dr);
                }
            }
            orderSet.Tables.Add(orderDt);
            orderSet.Tables.Add(detailDt);
            PublicCls.PD.Progress(1, 1, "查询完成");
            return orderSet;
        }
        /// <summary>
        /// 出库详情
        /// </summary>
        /// <param name="bl"></param>
        /// <returns></returns>
        public DataSet Cha_OutStoreDetail(bool bl)
        {
            // Builds the Orders and Detail tables the same way as the inbound version, but from
            // the OrderDetails/Orders elements of the day's outbound reply.
            DataSet orderSet = new DataSet();
            DataTable orderDt = new DataTable("Orders");
            DataTable detailDt = new DataTable("Detail");
            orderDt.Columns.Add("仓库SO编号");
            orderDt.Columns.Add("客户订单号1");
            orderDt.Columns.Add("客户订单号2");
            orderDt.Columns.Add("订单金额");
            orderDt.Columns.Add("承运人ID");
            orderDt.Columns.Add("网址");

            detailDt.Columns.Add("仓库编号");
            detailDt.Columns.Add("SKU");
            detailDt.Columns.Add("发货数量");
            detailDt.Columns.Add("明细金额");
            string result;
            try
            {
                if (bl)
                {
                    result = query.OrderDetailQueryToday(LogName, PWD);
                }
                else
                {
                    result = query.OrderDetailQueryYesterday(LogName, PWD);
                }
            }
            catch (Exception)
            {
                // On a failed call the Orders table gets a 结果 column with a "no data" message, and
                // both tables are returned.
                orderDt.Columns.Add("结果", typeof(string));
                System.Data.DataRow dr1 = orderDt.NewRow();
                dr1["结果"] = "没有数据";
                orderDt.Rows.Add(dr1);
                result = "";
                orderSet.Tables.Add(orderDt);
                orderSet.Tables.Add(detailDt);
                PublicCls.PD.Progress(1, 1, "查询完成");
                return orderSet;
            }

            if (!string.IsNullOrEmpty(result) && result != "")
            {
                XmlDocument xNumber = new System.Xml.XmlDocument { XmlResolver = null };
                xNumber.LoadXml(result);
                XmlNodeList xmlPo = xNumber.SelectNodes("OrderDetails/Orders");
                foreach (XmlNode node in xmlPo)
                {
                    DataRow dr = orderDt.NewRow();
                    dr["仓库SO编号"] = node.SelectSingleNode("SONo").InnerText;
                    dr["客户订单号1"] = node.SelectSingleNode("CustmorOrderNo1").InnerText;
                    dr["客户订单号2"] = node.SelectSingleNode("CustmorOrderNo2").InnerText;
                    dr["订单金额"] = node.SelectSingleNode("OrderPrice").InnerText;
                    dr["承运人ID"] = node.SelectSingleNode("CarrierID").InnerText;
                    dr["网址"] = node.SelectSingleNode("WebSite").InnerText;
                    // Detail rows are read from child elements named "Deatil". Orders whose
                    // details use any other element name produce no detail rows.
                    XmlNodeList xmlPo1 = node.SelectNodes("Deatil");
                    foreach (XmlNode node1 in xmlPo1)
                    {
                        DataRow dr_detail = detailDt.NewRow();
                        // The detail's 仓库编号 is read from the parent order's OrderNo node, not from
                        // the detail node, so every detail row of an order gets the same value.
                        dr_detail["仓库编号"] = node.SelectSingleNode("OrderNo").InnerText;
                        dr_detail["SKU"] = node1.SelectSingleNode("SkuCode").InnerText;
                        dr_detail["发货数量"] = node1.SelectSingleNode("QtyShipped").InnerText;
                        dr_detail["明细金额"] = node1.SelectSingleNode("Price").InnerText;

                        detailDt.Rows.Add(dr_detail);
                    }
                    orderDt.Rows.Add(dr);
                }
            }
            orderSet.Tables.Add(orderDt);
            orderSet.Tables.Add(detailDt);
            PublicCls.PD.Progress(1, 1, "查询完成");
            return orderSet;
        }

        /// <summary>
        /// Same as Cha_OutStoreDetail, for a single order id passed to OrderDetailQueryById.
        /// </summary>
        public DataSet Cha_OutStoreDetailByID(string OrderID)
        {
            DataSet orderSet = new DataSet();
            DataTable orderDt = new DataTable("Orders");
            DataTable detailDt = new DataTable("Detail");
            orderDt.Columns.Add("仓库SO编号");
            orderDt.Columns.Add("客户订单号1");
            orderDt.Columns.Add("客户订单号2");
            orderDt.Columns.Add("订单金额");
            orderDt.Columns.Add("承运人ID");
            orderDt.Columns.Add("网址");

            detailDt.Columns.Add("仓库编号");
            detailDt.Columns.Add("SKU");
            detailDt.Columns.Add("发货数量");
            detailDt.Columns.Add("明细金额");
            string result;
            try
            {
                result = query.OrderDetailQueryById(LogName, PWD, OrderID);
            }
            catch (Exception)
            {
                orderDt.Columns.Add("结果", typeof(string));
                System.Data.DataRow dr1 = orderDt.NewRow();
                dr1["结果"] = "没有数据";
                orderDt.Rows.Add(dr1);
                result = "";
                orderSet.Tables.Add(orderDt);
                orderSet.Tables.Add(detailDt);
                PublicCls.PD.Progress(1, 1, "查询完成");
                return orderSet;
            }

            if (!string.IsNullOrEmpty(result) && result != "")
            {
                XmlDocument xNumber = new System.Xml.XmlDocument { XmlResolver = null };
                xNumber.LoadXml(result);
                XmlNodeList xmlPo = xNumber.SelectNodes("OrderDetails/Orders");
                foreach (XmlNode node in xmlPo)
                {
                    DataRow dr = orderDt.NewRow();
                    dr["仓库SO编号"] = node.SelectSingleNode("SONo").InnerText;
                    dr["客户订单号1"] = node.SelectSingleNode("CustmorOrderNo1").InnerText;
                    dr["客户订单号2"] = node.SelectSingleNode("CustmorOrderNo2").InnerText;
                    dr["订单金额"] = node.SelectSingleNode("OrderPrice").InnerText;
                    dr["承运人ID"] = node.SelectSingleNode("CarrierID").InnerText;
                    dr["网址"] = node.SelectSingleNode("WebSite").InnerText;
                    XmlNodeList xmlPo1 = node.SelectNodes("Deatil");
                    foreach (XmlNode node1 in xmlPo1)
                    {
                        DataRow dr_detail = detailDt.NewRow();
                        dr_detail["仓库编号"] = node.SelectSingleNode("OrderNo").InnerText;
                        dr_detail["SKU"] = node1.SelectSingleNode("SkuCode").InnerText;
                        dr_detail["发货数量"] = node1.SelectSingleNode("QtyShipped").InnerText;
                        dr_detail["明细金额"] = node1.SelectSingleNode("Price").InnerText;

                        detailDt.Rows.Add(dr_detail);
                    }
                    orderDt.Rows.Add(dr);
                }
            }
            orderSet.Tables.Add(orderDt);
            orderSet.Tables.Add(detailDt);
            PublicCls.PD.Progress(1, 1, "查询完成");
            return orderSet;
        }
        #endregion

        #region 订单状态
        /// <summary>
        /// 订单状态
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private static string orderStatus(string code)
        {
            string strtest = "";
            // Maps a two-digit status code to its display text. A code not listed returns the
            // empty string.
            switch (code)
            {
                case "00":
                    strtest = "创建订单";
                    break;
                case "01":
                    strtest = "地址待审";
                    break;
                case "02":
                    strtest = "重复待审";
                    break;
                case "10":
                    strtest = "部分预配";
                    break;
                case "20":
                    strtest = "预配完成";
                    break;
                case "30":
                    strtest = "部分分配";
                    break;
                case "40":
                    strtest = "分配完成";
                    break;
                case "50":
                    strtest = "部分拣货";
                    break;
                case "60":
                    strtest = "拣货完成";
                    break;
                case "62":
                    strtest = "部分装箱";
                    break;
                case "63":
                    strtest = "完全装箱";
                    break;
                case "65":
                    strtest = "部分装车";
                    break;
                case "66":
                    strtest = "装车完成";
                    break;
                case "70":
                    strtest = "部分发运";
                    break;
                case "80":
                    strtest = "完全发运";
                    break;
                case "90":
                    strtest = "订单取消";
                    break;
                case "98":
                    strtest = "等待释放";
                    break;
                case "99":
                    strtest = "订单完成";
                    break;
            }
            return strtest;
        }

        /// <summary>
        /// Same approach for inbound receipt status codes, with its own table of codes. An unknown
        /// code gives the empty string.
        /// </summary>
        private static string inStockOrderStatus(string code)
        {
            string strtest = "";
            switch (code)
            {
                case "00":
                    strtest = "订单创建";
                    break;
                case "10":
                    strtest = "已码盘";
                    break;
                case "30":
                    strtest = "部分收货";
                    break;
                case "40":
                    strtest = "完全收货";
                    break;
                case "90":
                    strtest = "收货取消";
                    break;
                case "98":
                    strtest = "等待释放";
                    break;
                case "99":
                    strtest = "ASN关闭";
                    break;
            }
            return strtest;
        }
        #endregion

        #region XML解SQL
        /// <summary>
        /// XML解SQL
        /// </summary>
        /// <param name="strXml"></param>
        /// <param name="dtName"></param>
        /// <param name="xpath"></param>
        /// <returns></returns>
        private static DataTable XmlToDataTable(string strXml, string dtName, string xpath)
        {
            // The DTD resolver is switched off while loading the reply. LoadXml throws if the
            // reply is not well-formed XML.
            XmlDocument xd = new XmlDocument { XmlResolver = null };
            xd.LoadXml(strXml);
            DataTable dt = new DataTable(dtName);
            // Only the first node matched by xpath is used to build the column list. Later rows
            // may carry elements this node lacks.
            XmlNode xNode11 = xd.SelectSingleNode(xpath);
            if (xNode11 != null)
            {
                string colName = string.Empty;
                for (int i = 0; i < xNode11.ChildNodes.Count; i++)
                {
                    // Known element names are translated to display column names. Any other name,
                    // such as SKU, is kept unchanged.
                    switch (xNode11.ChildNodes.Item(i).Name)
                    {
                        case "SKU":
                            colName = "SKU";
                            break;
                        case "LotNumber":
                            colName = "仓库批号";
                            break;
                        case "Qty":
                            colName = "库存总数";
                            break;
                        case "QtyAllocated":
                            colName = "库存分配数";
                            break;
                        case "QtyOnHold":
                            colName = "库存冻结数";
                            break;
                        case "Lotatt12":
                            colName = "批次属性12";
                            break;
                        case "Lotatt11":
                            colName = "批次属性11";
                            break;
                        case "Lotatt10":
                            colName = "批次属性10";
                            break;
                        case "Lotatt09":
                            colName = "批次属性9";
                            break;
                        case "Lotatt08":
                            colName = "批次属性8";
                            break;
                        case "Lotatt07":
                            colName = "批次属性7";
                            break;
                        case "Lotatt06":
                            colName = "批次属性6";
                            break;
                        case "Lotatt05":
                            colName = "批次属性5";
                            break;
                        case "Lotatt04":
                            colName = "批次属性4";
                            break;
                        case "Lotatt03":
                            colName = "批次属性3";
                            break;
                        case "Lotatt02":
                            colName = "批次属性2";
                            break;
                        case "Lotatt01":
                            colName = "批次属性1";
                            break;
                        default:
                            colName = xNode11.ChildNodes.Item(i).Name;
                            break;
                    }
                    // Each child element becomes one column. Two children that map to the same
                    // name would make Columns.Add throw DuplicateNameException.
                    dt.Columns.Add(colName);
                }
                // The reply text is renamed the same way as the columns, so that ReadXml finds
                // elements whose names match the translated columns.
                string temp = xd.InnerXml;

                temp = temp.Replace("LotNumber", "仓库批号");
                temp = temp.Replace("QtyAllocated", "库存分配数");
                temp = temp.Replace("QtyOnHold", "库存冻结数");
                // The longer QtyAllocated and QtyOnHold names are replaced before the shorter Qty.
                // Otherwise Qty inside them would become 库存总数 first, leaving names such as
                // 库存总数Allocated that match no column.
                temp = temp.Replace("Qty", "库存总数");
                temp = temp.Replace("Lotatt12", "批次属性12");
                temp = temp.Replace("Lotatt11", "批次属性11");
                temp = temp.Replace("Lotatt10", "批次属性10");
                temp = temp.Replace("Lotatt09", "批次属性9");
                temp = temp.Replace("Lotatt08", "批次属性8");
                temp = temp.Replace("Lotatt07", "批次属性7");
                temp = temp.Replace("Lotatt06", "批次属性6");
                temp = temp.Replace("Lotatt05", "批次属性5");
                temp = temp.Replace("Lotatt04", "批次属性4");
                temp = temp.Replace("Lotatt03", "批次属性3");
                temp = temp.Replace("Lotatt02", "批次属性2");
                temp = temp.Replace("Lotatt01", "批次属性1");

                StringReader stream = new StringReader(temp);
                XmlTextReader reader = new XmlTextReader(stream);
                reader.XmlResolver = null;
                // ReadXml loads every element named like the table, for example Stock or SKUS, as
                // a row. Child elements are placed into the columns whose names match.
                dt.ReadXml(reader);
                return dt;
            }
            else
            {
                // When xpath matches nothing, the caller gets a one-row table with a "no data"
                // message instead of an empty table.
                dt.Columns.Add("结果");
                System.Data.DataRow dr1 = dt.NewRow();
                dr1["结果"] = "没有数据";
                dt.Rows.Add(dr1);
                return dt;
            }
        }


        /// <summary>
        /// 获取订单类型
        /// </summary>
        /// <param name="wmsResultInfo"></param>
        /// <returns></returns>
        private static string GetOrderType(TelmeVo.GardaNor.WmsResultInfoToERP wmsResultInfo, string type)
        {
            // Maps resultInfo with the same codes as orderStatus. For an unknown code the type
            // passed in is returned unchanged, rather than an empty string.
            switch (wmsResultInfo.resultInfo.ToString())
            {
                case "00":
                    type = "创建订单";
                    break;
                case "01":
                    type = "地址待审";
                    break;
                case "02":
                    type = "重复待审";
                    break;
                case "10":
                    type = "部分预配";
                    break;
                case "20":
                    type = "预配完成";
                    break;
                case "30":
                    type = "部分分配";
                    break;
                case "40":
                    type = "分配完成";
                    break;
                case "50":
                    type = "部分拣货";
                    break;
                case "60":
                    type = "拣货完成";
                    break;
                case "62":
                    type = "部分装箱";
                    break;
                case "63":
                    type = "完全装箱";
                    break;
                case "65":
                    type = "部分装车";
                    break;
                case "66":
                    type = "装车完成";
                    break;
                case "70":
                    type = "部分发运";
                    break;
                case "80":
                    type = "完全发运";
                    break;
                case "90":
                    type = "订单取消";
                    break;
                case "98":
                    type = "等待释放";
                    break;
                case "99":
                    type = "订单完成";
                    break;
            }
            return type;
        }
        #endregion
        /// <summary>
        /// Convert.ToString turns null and DBNull into an empty string. SecurityElement.Escape then
        /// replaces &lt;, &gt;, &amp;, " and ' with entities, so "A&amp;B" becomes "A&amp;amp;B".
        /// </summary>
        private static string EscapeXml(object value)
        {
            return System.Security.SecurityElement.Escape(Convert.ToString(value));
        }
        /// <summary>
        /// Joins one column of the given rows with ^. It feeds the item code and count arguments of
        /// InsertInterOrder.
        /// </summary>
        public string getStringFenge(System.Data.DataRow[] dt, string col)
        {
            // A null or empty row array, or an empty column name, gives "". A null col throws on
            // .Length.
            if (dt == null || dt.Length == 0 || col.Length == 0)
                return "";
            string re = "";
            foreach (System.Data.DataRow d in dt)
            {
                // Example: rows with values "S1", "S2" and "S3" build "S1^S2^S3^" before trimming.
                re = re + d[col].ToString() + "^";
            }
            // Trimming removes the trailing ^ left by the loop. It also strips ^ at the ends that
            // comes from empty values in the first or last row, so "^S2^" becomes "S2".
            return re.TrimEnd('^').TrimStart('^');
        }
    }
}
