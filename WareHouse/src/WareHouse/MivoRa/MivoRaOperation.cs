/*
 * Pushes local DataTable rows to a remote warehouse SOAP service in batches: products, shipping
 * orders, return orders, stock-in and stock-out documents, and order cancellations. Each public
 * method picks the rows to send and groups up to SendNum of them. Most methods post through
 * SubmitsData, which fills an XML template and calls urlStr; cancellations build their parameter
 * XML in ToXml and call CancelStr directly. XmlToObject reads each reply, and a returnFlag other
 * than "1" makes the method resend that batch one row at a time so each row gets its own log
 * entry. Accepted rows have their 同步标记 column changed in the caller's own table. The credential
 * and parameter XML built by the constructor is shared by every call, so PublicCls.publicModel
 * must be filled before an instance is created.
 */
using System;
using System.Linq;
using System.Text;
using Middleware;
using System.Data;
using System.Web.Services.Protocols;
using System.Collections;
using System.Xml;
using TelmeVo.MivoRa;

namespace WareHouse.MivoRa
{
    /// <summary>
    /// 富勒接口同步
    /// </summary>
    public class MivoRaOperation : ClsPWL
    {
        #region 属性
        /// <summary>
        /// Holds the store argument given to the constructor; the sync methods below read
        /// PublicCls.storeType instead for template paths and log entries.
        /// </summary>
        private string storeType;

        public string Flpassword
        {
            get { return flpassword; }
            set { flpassword = value; }
        }

        public string Flusername
        {
            get { return flusername; }
            set { flusername = value; }
        }

        public string Warehouseid
        {
            get { return warehouseid; }
            set { warehouseid = value; }
        }

        public string Customerid
        {
            get { return customerid; }
            set { customerid = value; }
        }

        /// <summary>
        /// Setting Messageid or Stdno after construction changes only the field. wmsParamInfo is
        /// built once in the constructor from the values these fields held then, and on a new
        /// instance those are null, so C# concatenation writes those elements empty.
        /// </summary>
        public string Messageid
        {
            get { return messageid; }
            set { messageid = value; }
        }
        public string Stdno
        {
            get { return stdno; }
            set { stdno = value; }
        }
        #endregion
        /// <summary>
        /// 每次发送的数目
        /// </summary>
        int SendNum = 50;
        // appSettings MivoRaUrl / MivoRaCancelUrl point the two services at other addresses (default: the datahub gateway).
        string urlStr = System.Configuration.ConfigurationManager.AppSettings["MivoRaUrl"] ?? @"http://wms-gateway.example:8888/datahubWeb/WMSSOAP2/WSERPService/ERP?wsdl";
        string CancelStr = System.Configuration.ConfigurationManager.AppSettings["MivoRaCancelUrl"] ?? @"http://wms-gateway.example:8888/datahubWeb/WMSSOAP2/WSERPService/ERP/Service3?wsdl";
        /// <summary>
        /// SOAP credential document sent with every request, by both SubmitsData and
        /// MivoRa_OrderCancel; it is filled once in the constructor and never rebuilt.
        /// </summary>
        string wmsSecurityInfo = null;
        /// <summary>
        /// Parameter document passed as the wmsParam argument by SubmitsData; cancellations build
        /// their own version in ToXml instead.
        /// </summary>
        string wmsParamInfo = null;
        private string flpassword;
        private string flusername;
        private string warehouseid;
        private string customerid;
        private string messageid;
        private string stdno;
        ModelEx modelerr = new ModelEx();
        /// <summary>
        /// Copies the connection settings and builds the two XML strings that every later call
        /// reuses, so any setting changed after this point does not reach the requests.
        /// </summary>
        public MivoRaOperation(string DBSwitch, string UserName, string store)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
            this.storeType = store;
            DataSet ds = new DataSet();

            // SetKey1 to SetKey4 supply, in this order, the user name, password, customer id and
            // warehouse id; the XML below is built from whatever they hold at this moment.
            flusername = PublicCls.publicModel.SetKey1;
            flpassword = PublicCls.publicModel.SetKey2;
            customerid = PublicCls.publicModel.SetKey3;
            warehouseid = PublicCls.publicModel.SetKey4;
            // The password and user name are concatenated into the element text as they are, and
            // the declaration names utf-16, the same encoding XmlToObject uses to turn replies
            // into bytes.
            wmsSecurityInfo = @"<?xml version=""1.0"" encoding=""utf-16""?>
            <wmsSecurityInfo xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
              <password>" + flpassword + @"</password>
              <username>" + flusername + @"</username>
            </wmsSecurityInfo>";
            wmsParamInfo = @"<?xml version=""1.0"" encoding=""utf-16""?>
            <wmsParamInfo xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
              <customerid>" + customerid + @"</customerid>
              <messageid>" + messageid + @"</messageid>
              <stdno>" + stdno + @"</stdno>
              <warehouseid>" + warehouseid + @"</warehouseid>
            </wmsParamInfo>";
        }

        #region 商品信息同步
        /// <summary>
        /// Sends every row of dtProduct to putSKUData in consecutive slices of SendNum rows, taken
        /// by position. Accepted rows get 同步标记 = 已同步 in dtProduct itself, so the caller sees the
        /// marks after the call returns.
        /// </summary>
        public void MivoRa_SynchronousProducts(System.Data.DataTable dtProduct)
        {
            int Rows_Count = dtProduct.Rows.Count;
            if (Rows_Count == 0)
                return;

            Model model = new Model();
            wmsResultInfo resultInfo = new wmsResultInfo();
            // dt is an empty table with dtProduct's columns; it holds one slice at a time and is
            // cleared after each send.
            System.Data.DataTable dt = dtProduct.Clone();
            int count = dtProduct.Rows.Count;
            int n = 0;
            int allcount = 0;
            int successCount = 0;
            // Ceiling division with SendNum 50: 120 rows give 120 % 50 = 20, which is not zero, so
            // pages = 120 / 50 + 1 = 3. Exactly 100 rows give 2.
            int pages = count % SendNum == 0 ? count / SendNum : count / SendNum + 1;
            for (int i = 0; i < pages; i++)
            {
                // allcount counts batches here, not rows, so the progress call receives the row
                // total together with the batch number.
                allcount++;
                Progress(count, allcount, string.Format("当前第{0}条，共{1}条", allcount, count));
                // Size of this slice. For 120 rows, i = 0 and i = 1 give 50, and i = 2 gives 120 -
                // 100 = 20, because 20 is less than SendNum.
                int num = count - SendNum * i < SendNum ? count - SendNum * i : SendNum;
                for (int j = 0; j < num; j++)
                {
                    // n carries on across batches, so the second slice starts at row 50 without
                    // any offset being recomputed.
                    System.Data.DataRow dr = dtProduct.Rows[n];
                    // ItemArray copies the values into a new row of dt; the original dtProduct row
                    // is not moved, which is why the marks below are written back through Select.
                    dt.Rows.Add(dr.ItemArray);
                    n++;
                }
                //提交数据
                model = SubmitsData("", "同步商品信息wmsSkuInfo.xml", "wmsSkuInfo", dt, dt, 0, num - 1,
                  "putSKUData", "wmsParam", "skuInfo", "wmsSecurityInfo");
                // SubmitsData received an empty primary key and the slice as both list and item
                // table, with indexes 0 to num - 1 covering the whole slice. A true HasError means
                // the call itself failed, not that the service rejected the data.
                if (!model.HasError)
                {
                    // returnFlag "1" means the whole batch was accepted. Any other value,
                    // including a missing flag, triggers the row-by-row resend below.
                    resultInfo = XmlToObject(model.ReturnMsg);
                    if (resultInfo.returnFlag != "1")
                    {
                        #region 插入错误日志 单条发送
                        // dtt has dtProduct's columns and holds exactly one product per resend, so
                        // a single bad row no longer blocks the others in its slice.
                        System.Data.DataTable dtt = dtProduct.Clone();
                        foreach (System.Data.DataRow dr in dt.Rows)
                        {
                            // One product per send: dtt holds only the current row, which is row 0.
                            dtt.Clear();
                            dtt.Rows.Add(dr.ItemArray);
                            //提交数据
                            model = SubmitsData("", "同步商品信息wmsSkuInfo.xml", "wmsSkuInfo", dtt, dtt, 0, 0,
                              "putSKUData", "wmsParam", "skuInfo", "wmsSecurityInfo");
                            // Each resend is judged on its own: transport failure, service
                            // rejection, or acceptance.
                            if (!model.HasError)
                            {
                                resultInfo = XmlToObject(model.ReturnMsg);
                                if (resultInfo.returnFlag != "1")
                                {
                                    // A rejected product is recorded with its barcode, name and
                                    // the raw reply. It is not added to successCount and keeps its
                                    // old mark.
                                    new ClsOperEx(PublicCls.storeType, dr["条形码"].ToString(), dr["产品名称"].ToString(), "wmsSkuInfo", model.ReturnMsg, "同步商品信息", this.UserName, this.DBSwitch); 
                                }
                                else
                                {
                                    successCount++;
                                    //更新标志
                                    foreach (System.Data.DataRow drs in dtProduct.Select("条形码='" + dr["条形码"] + "'"))
                                    {
                                        // Every row in dtProduct with this barcode is marked, so
                                        // duplicate barcodes all become 已同步 after one success,
                                        // including copies that are sent again in a later slice.
                                        drs["同步标记"] = "已同步";
                                    }
                                    //插入日志
                                    wuliuds.InsertInterProduct(DBSwitch, UserName, "0", "", dr["条形码"].ToString(), PublicCls.storeType, "0", out errmsg);
                                }
                            }
                            else
                            {
                                // A transport or SOAP failure on a single resend records only the
                                // error text, and the loop moves on to the next product.
                                new ClsErrorEx(model.ErrorMsg, this.UserName, this.DBSwitch);
                            }
                        }
                        dtt.Clear();
                        #endregion
                    }
                    else
                    {
                        // Whole batch accepted: all num rows count as successes, each barcode is
                        // marked, and one log call covers the whole slice through getStringFenge
                        // over the 条形码 column.
                        successCount += num;
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            //更新标志
                            foreach (System.Data.DataRow drs in dtProduct.Select("条形码='" + dt.Rows[j]["条形码"] + "'"))
                            {
                                drs["同步标记"] = "已同步";
                            }
                        }
                        //插入日志
                        wuliuds.InsertInterProduct(DBSwitch, UserName, "0", "", this.getStringFenge(dt, "条形码"), PublicCls.storeType, "0", out errmsg);
                    }
                }
                else
                {
                    // A failed batch call is not retried row by row, so its rows end up in the
                    // failure count of the summary.
                    new ClsErrorEx(model.ErrorMsg, this.UserName, this.DBSwitch);
                }
                // Clearing dt keeps batches apart; without it the next slice would be sent
                // together with every earlier one.
                dt.Clear();
            }
            // Failures are derived rather than counted: 120 rows with 100 successes report 20
            // failed.
            SetProgress(PublicCls.storeType, successCount, count, "商品信息同步");
            Progress(1, 1, @"同步已完成,本次操作成功" + successCount + @"条,失败" + (count - successCount) + "条");
            // The second message repeats the totals and adds a pointer to the operation log, so
            // when anything failed the longer text is the last one shown.
            if (count - successCount > 0)
            {
                Progress(1, 1, @"同步已完成,本次操作成功" + successCount + @"条,失败" + (count - successCount) + "条,如发生同步错误，详情请查询操作日志");
            }
        }
        #endregion

        #region 取消订单
        /// <summary>
        /// 富勒取消订单
        /// </summary>
        /// <param name="dt_Order"></param>
        /// <param name="dt_Item"></param>
        public void MivoRa_OrderCancel(System.Data.DataTable dt_Order, System.Data.DataTable dt_Item)
        {
            //导入数量
            int Rows_Count = dt_Order.Select("同步标记='已取消'").Length;
            // Only rows marked 已取消 are sent. If there are none, no request is made, no summary is
            // posted and GetData is not called.
            if (Rows_Count == 0)
                return;
            string status = "";
            Model model = new Model();
            Hashtable ht = new Hashtable();
            System.Data.DataTable dt = dt_Order.Clone();
            StringBuilder xml = new StringBuilder();
            DataView dv = dt_Item.DefaultView;
            wmsResultInfo resultInfo = new wmsResultInfo();
            //订单总数
            int AllRows_Count = dt_Order.Rows.Count;
            int allcount = 0;
            int successCount = 0;
            foreach (DataRow dr in dt_Order.Select("同步标记='已取消'"))
            {
                allcount++;
                // An order with no item row in dt_Item is logged and skipped. For the last
                // selected order the continue is not taken, so control reaches the flush check
                // below and the orders already batched are still sent.
                if (dt_Item.Select("订单编码='" + dr["订单编码"] + "'").Length == 0)
                {
                    model.HasError = true;
                    model.ErrorMsg = "没有明细";
                    wuliuds.InsertErrorLog(PublicCls.storeType, dr["订单编码"].ToString(), "", "processSP", model.ReturnMsg, "\r时间:[" + DateTime.Now.ToString("HH:mm:ss") + "]订单编码:["+ dr["订单编码"].ToString() +"]错误信息:[" + model.ErrorMsg + "]", "订单取消", this.UserName, this.DBSwitch, out errmsg);
                    if (allcount < Rows_Count)
                        continue;
                }
                else
                {
                    dt.Rows.Add(dr.ItemArray);
                }
                Progress(AllRows_Count, allcount, string.Format("当前第{0}条，共{1}条", allcount, AllRows_Count));
                // Flush rule: send when the batch reaches SendNum or when the last selected order
                // has been seen. With 120 cancellations it flushes after the 50th, the 100th and
                // the 120th.
                if (allcount >= Rows_Count || dt.Rows.Count == SendNum)
                {
                    // Covers the case where the last order had no items and nothing else was
                    // waiting; without this check an empty request would go out.
                    if (dt.Rows.Count > 0)
                    {
                        ht = new Hashtable();
                        xml = new StringBuilder();
                        // Cancellation bypasses SubmitsData and its templates: ToXml writes only
                        // the order codes, and the service is called directly through CancelStr
                        // and processSP.
                        ToXml(dt, xml);
                        ht.Add("wmsSecurityInfo", this.wmsSecurityInfo);
                        ht.Add("wmsParam", xml.ToString());
                        // model is the object returned by the previous call, so Url, MethodName
                        // and Pars are set again before every request.
                        model.Url = CancelStr;
                        model.MethodName = "processSP";
                        model.Pars = ht;
                        model = WebServiceToHttp.QuerySoapWebService(model);
                        if (!model.HasError)
                        {
                            // Same acceptance rule as the other methods: returnFlag "1" accepts
                            // the whole batch, and anything else resends each order alone.
                            resultInfo = XmlToObject(model.ReturnMsg);
                            if (resultInfo.returnFlag != "1")
                            {
                                #region 单条同步 插日志
                                System.Data.DataTable dt_a = dt_Order.Clone();
                                System.Data.DataTable dt_A_Item = dt_Item.Clone();
                                // dt_a and dt_A_Item are cleared at the end of each pass, so each
                                // request carries exactly one order. The item rows are gathered
                                // only for the log entry, because ToXml reads nothing but 订单编码.
                                for (int a = 0; a < dt.Rows.Count; a++)
                                {
                                    dt_a.Rows.Add(dt.Rows[a].ItemArray);
                                    System.Data.DataRow[] aa = dt_Item.Select("订单编码='" + dt.Rows[a]["订单编码"].ToString() + "'");
                                    for (int aa1 = 0; aa1 < aa.Length; aa1++)
                                    {
                                        System.Data.DataRow a1 = aa[aa1];
                                        dt_A_Item.Rows.Add(a1.ItemArray);
                                    }
                                    ht = new Hashtable();
                                    xml = new StringBuilder();
                                    ToXml(dt_a, xml);
                                    ht.Add("wmsSecurityInfo", this.wmsSecurityInfo);
                                    ht.Add("wmsParam", xml.ToString());
                                    model.Url = CancelStr;
                                    model.MethodName = "processSP";
                                    model.Pars = ht;
                                    model = WebServiceToHttp.QuerySoapWebService(model);
                                    if (!model.HasError)
                                    {
                                        resultInfo = XmlToObject(model.ReturnMsg);
                                        if (resultInfo.returnFlag != "1")
                                        {
                                            //插入错误日志
                                            new ClsOperEx(PublicCls.storeType, dt.Rows[a]["订单编码"].ToString(), "", "processSP", model.ReturnMsg, "订单取消", this.UserName, this.DBSwitch);
                                            status = "失败";
                                        }
                                        else
                                        {
                                            // A successful cancellation sets the source row's mark
                                            // to 已导入 in dt_Order, the caller's table, which means
                                            // a later run with the 已取消 filter will not pick it up
                                            // again.
                                            foreach (DataRow dr2 in dt_Order.Select("订单编码='" + dt.Rows[a]["订单编码"] + "'"))
                                            {
                                                dr2["同步标记"] = "已导入";
                                            }
                                            successCount++;
                                            status = "成功";
                                        }
                                        // dt holds copies made from ItemArray, so the 同步标记 logged
                                        // here is the value copied when the order was batched
                                        // (已取消), not the 已导入 just written to dt_Order.
                                        wuliuds.InsertInterOrder(this.DBSwitch, this.UserName, "", "取消订单更新", "", status, "1", "", "", dt.Rows[a]["订单编码"].ToString(), dt.Rows[a]["同步标记"].ToString(), PublicCls.storeType, getStringFenge(dt_A_Item, "商品条形码"), getStringFenge(dt_A_Item, "发货数量"), out errmsg);
                                    }
                                    else
                                    {
                                        // A transport failure on a single order records only the
                                        // error text. The order is neither counted nor given a log
                                        // row through InsertInterOrder.
                                        new ClsErrorEx(model.ErrorMsg, this.UserName, this.DBSwitch);
                                    }
                                    dt_a.Clear();
                                    dt_A_Item.Clear();
                                }
                                #endregion

                            }
                            else
                            {
                                status = "成功";
                                // The whole batch succeeded, so every order in dt counts once,
                                // however many item rows it has.
                                successCount += dt.Rows.Count;
                                for (int a = 0; a < dt.Rows.Count; a++)
                                {
                                    foreach (DataRow dr2 in dt_Order.Select("订单编码='" + dt.Rows[a]["订单编码"] + "'"))
                                    {
                                            dr2["同步标记"] = "已导入";
                                    }
                                    // dtItem collects the item rows of one order only to supply
                                    // the barcode and quantity lists of the log call, and is
                                    // cleared after each order.
                                    System.Data.DataTable dtItem = dt_Item.Clone();
                                    foreach (DataRow dr3 in dt_Item.Select("订单编码='" + dt.Rows[a]["订单编码"] + "'"))
                                    {
                                        dtItem.Rows.Add(dr3.ItemArray);
                                    }
                                    wuliuds.InsertInterOrder(this.DBSwitch, this.UserName, "", "取消订单更新", "", status, "1", "", "", dt.Rows[a]["订单编码"].ToString(), dt.Rows[a]["同步标记"].ToString(), PublicCls.storeType, getStringFenge(dtItem, "商品条形码"), getStringFenge(dtItem, "发货数量"), out errmsg);
                                    dtItem.Clear();
                                }
                            }
                        }
                        else
                        {
                            new ClsErrorEx(model.ErrorMsg, this.UserName, this.DBSwitch);
                        }
                        dt.Clear();
                    }
                }
            }
            // The summary goes through PostMsg with the same success count and the derived failure
            // count that the progress messages show.
            this.PostMsg(PublicCls.GetLogs(PublicCls.storeType, @"订单取消", successCount, AllRows_Count - successCount));
            Progress(1, 1, @"同步已完成,本次操作成功" + successCount + @"条,失败" + (AllRows_Count - successCount) + "条");
            if (AllRows_Count - successCount > 0)
            {
                Progress(1, 1, @"同步已完成,本次操作成功" + successCount + @"条,失败" + (AllRows_Count - successCount) + "条,如发生同步错误，详情请查询操作日志");
            }
            // Called with the same 取消订单更新 label as the InsertInterOrder entries written during
            // this run.
            wuliuds.GetData("", this.DBSwitch, this.UserName, "取消订单更新", PublicCls.storeType, "", out errmsg);
        }
        #endregion
        #region 转xml
        /// <summary>
        /// Appends a complete parameter document to xml, so callers must pass a fresh StringBuilder
        /// each time. messageid and stdno are fixed here rather than taken from the fields, and
        /// each order code becomes one param element, in table order.
        /// </summary>
        private void ToXml(DataTable dt_temp, StringBuilder xml)
        {
            // The declaration here names utf-8, unlike the utf-16 documents built in the
            // constructor and in SubmitsData.
            xml.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            xml.Append("<wmsParamInfo xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">");
            xml.Append("<customerid>" + customerid + "</customerid>");
            xml.Append("<messageid>106_CANCEL</messageid>");
            xml.Append("<stdno>SO</stdno>");
            xml.Append("<warehouseid>" + warehouseid + "</warehouseid>");
            foreach (DataRow dr in dt_temp.Rows)
            {
                xml.Append("<param>" + dr["订单编码"] + "</param>");
            }
            xml.Append("</wmsParamInfo>");
        }
        #endregion

        #region 退货订单
        /// <summary>
        /// Sends every row of dt_List as a return receipt through putASNData. There is no status
        /// filter, and item rows are matched by 订单编码.
        /// </summary>
        public void MivoRa_OrderBack(DataTable dt_List, DataTable dt_Item)
        {
            //导入数量
            int Rows_Count = dt_List.Rows.Count;
            if (Rows_Count == 0)
                return;
            int n = 0;
            int allcount = 0;
            int successCount = 0;
            // With no filter, All_Count equals Rows_Count, so here the failure count covers only
            // rows this method actually handled.
            int All_Count = dt_List.Rows.Count;
            string status = "";
            Model model = new Model();
            DataTable dt = dt_List.Clone();
            DataTable satusdt = dt_Item.Clone();
            DataView dv = dt_Item.DefaultView;
            foreach (DataRow dr in dt_List.Rows)
            {
                allcount++;
                n++;
                if (dt_Item.Select("订单编码='" + dr["订单编码"] + "'").Length == 0)
                {
                    model.HasError = true;
                    model.ErrorMsg = "没有明细";
                    // Orders without items go to InsertErrorLog with their code and the time; the
                    // same fall-through rule for the last order applies as in the other methods.
                    wuliuds.InsertErrorLog(PublicCls.storeType, dr["订单编码"].ToString(), "", "wmsASNInfo", model.ReturnMsg, "\r时间:[" + DateTime.Now.ToString("HH:mm:ss") + "]订单编码:["+ dr["订单编码"].ToString() +"]错误信息:[" + model.ErrorMsg + "]", "退货单", this.UserName, this.DBSwitch, out errmsg);
                    if (allcount < Rows_Count)
                        continue;
                }
                else
                {
                    dt.Rows.Add(dr.ItemArray);
                }
                Progress(All_Count, n, string.Format("当前第{0}条，共{1}条", n, All_Count));
                // Flushes at SendNum orders or at the last row, the same as in MivoRa_OrderCancel.
                if (allcount >= Rows_Count || dt.Rows.Count == SendNum)
                {
                    if (dt.Rows.Count > 0)
                    {
                        // The batch is the header table with rows 0 to Count - 1, and the whole
                        // dt_Item is passed as the detail table, with 订单编码 as the key column
                        // handed to SubmitsData.
                        model = SubmitsData("订单编码", "退货单wmsASNInfo.xml", "wmsASNInfo", dt, dt_Item, 0, dt.Rows.Count - 1,
          "putASNData", "wmsParam", "asnInfo", "wmsSecurityInfo");
                        if (!model.HasError)
                        {
                            wmsResultInfo resultInfo = XmlToObject(model.ReturnMsg);
                            if (resultInfo.returnFlag != "1")
                            {
                                #region 单条同步 插日志
                                System.Data.DataTable dt_a = dt_List.Clone();
                                System.Data.DataTable dt_A_Item = dt_Item.Clone();
                                for (int a = 0; a < dt.Rows.Count; a++)
                                {
                                    dt_a.Rows.Add(dt.Rows[a].ItemArray);
                                    System.Data.DataRow[] aa = dt_Item.Select("订单编码='" + dt.Rows[a]["订单编码"].ToString() + "'");
                                    for (int aa1 = 0; aa1 < aa.Length; aa1++)
                                    {
                                        System.Data.DataRow a1 = aa[aa1];
                                        dt_A_Item.Rows.Add(a1.ItemArray);
                                    }
                                    // The single-order resend also passes the whole dt_Item, with
                                    // the range 0 to 0 because dt_a holds one row.
                                    model = SubmitsData("订单编码", "退货单wmsASNInfo.xml", "wmsASNInfo", dt_a, dt_Item, 0, dt_a.Rows.Count - 1,
                                        "putASNData", "wmsParam", "asnInfo", "wmsSecurityInfo");
                                    if (!model.HasError)
                                    {
                                        resultInfo = XmlToObject(model.ReturnMsg);
                                        if (resultInfo.returnFlag != "1")
                                        {
                                            // A rejection is written to InsertErrorLog; the
                                            // InsertInterOrder call below still runs with status
                                            // 失败.
                                            wuliuds.InsertErrorLog(PublicCls.storeType, dt.Rows[a]["订单编码"].ToString(), "", "wmsASNInfo", model.ReturnMsg, "\r时间:[" + DateTime.Now.ToString("HH:mm:ss") + "]订单编码:[" + dt.Rows[a]["订单编码"].ToString() + "]错误信息:[" + model.ErrorMsg + "]", "退货单", this.UserName, this.DBSwitch, out errmsg);
                                            status = "失败";
                                        }
                                        else
                                        {
                                            foreach (DataRow dr2 in dt_List.Select("订单编码='" + dt.Rows[a]["订单编码"] + "'"))
                                            {
                                                dr2["同步标记"] = "已导入";
                                            }
                                            successCount++;
                                            status = "成功";
                                        }
                                        wuliuds.InsertInterOrder(this.DBSwitch, this.UserName, "", "退货订单更新", "", status, "1", "", "", dt.Rows[a]["订单编码"].ToString(), dt.Rows[a]["同步标记"].ToString(), PublicCls.storeType, getStringFenge(dt_A_Item, "商品条形码"), getStringFenge(dt_A_Item, "发货数量"), out errmsg);
                                    }
                                    else
                                    {
                                        // Here a transport failure on a single order goes to
                                        // InsertErrorLog with the order code, whereas the cancel
                                        // and import paths use ClsErrorEx.
                                        wuliuds.InsertErrorLog(PublicCls.storeType, dt.Rows[a]["订单编码"].ToString(), "", "wmsASNInfo", model.ReturnMsg, "\r时间:[" + DateTime.Now.ToString("HH:mm:ss") + "]订单编码:[" + dt.Rows[a]["订单编码"].ToString() + "]错误信息:[" + model.ErrorMsg + "]", "退货单", this.UserName, this.DBSwitch, out errmsg);
                                    }
                                    dt_a.Clear();
                                    dt_A_Item.Clear();
                                }
                                #endregion

                            }
                            else
                            {
                                status = "成功";
                                successCount += dt.Rows.Count;
                                for (int a = 0; a < dt.Rows.Count; a++)
                                {
                                    foreach (DataRow dr2 in dt_List.Select("订单编码='" + dt.Rows[a]["订单编码"] + "'"))
                                    {
                                        dr2["同步标记"] = "已导入";
                                    }
                                    foreach (DataRow dr3 in dt_Item.Select("订单编码='" + dt.Rows[a]["订单编码"] + "'"))
                                    {
                                        satusdt.Rows.Add(dr3.ItemArray);
                                    }

                                    // satusdt gathers one order's items for the log call and is
                                    // cleared before the next order.
                                    wuliuds.InsertInterOrder(this.DBSwitch, this.UserName, "", "退货订单更新 ", "", status, "1", "", "", dt.Rows[a]["订单编码"].ToString(), dt.Rows[a]["同步标记"].ToString(), PublicCls.storeType, getStringFenge(satusdt, "商品条形码"), getStringFenge(satusdt, "发货数量"), out errmsg);
                                    satusdt.Clear();
                                }
                            }
                        }
                        else
                        {
                            // A failed batch call is logged once for all its order codes together,
                            // along with the template file name and the request URL.
                            wuliuds.InsertErrorLog(PublicCls.storeType, getStringFenge(dt, "订单编码"), "退货单wmsASNInfo.xml", model.Url, model.ReturnMsg, "\r时间:[" + DateTime.Now.ToString("HH:mm:ss") + "]错误信息:[" + model.ErrorMsg + "]", "退货单", this.UserName, this.DBSwitch, out errmsg);
                        }
                        dt.Clear();
                        satusdt.Clear();
                    }
                }
            }
            this.PostMsg(PublicCls.GetLogs(PublicCls.storeType, @"退货入库单", successCount, All_Count - successCount));
            Progress(1, 1, @"同步已完成,本次操作成功" + successCount + @"条,失败" + (All_Count - successCount) + "条");
            if (All_Count - successCount > 0)
            {
                Progress(1, 1, @"同步已完成,本次操作成功" + successCount + @"条,失败" + (All_Count - successCount) + "条,如发生同步错误，详情请查询操作日志");
            }
            wuliuds.GetData("", this.DBSwitch, this.UserName, "退货订单更新", PublicCls.storeType, "", out errmsg);
        }
        #endregion

        #region 导入发货单
        /// <summary>
        /// 导入历史订单
        /// </summary>
        /// <param name="dt_List"></param>
        /// <param name="dt_Item"></param>
        public void MivoRa_OrderImport(DataTable dt_List, DataTable dt_Item)
        {
            //导入数量
            int Rows_Count = dt_List.Select("同步标记='未导入'").Length;
            // Only rows marked 未导入 are sent. Each accepted order is switched to 已导入 in dt_List, so
            // a second run on the same table skips it.
            if (Rows_Count == 0)
                return;
            int n = 0;
            int allcount = 0;
            int successCount = 0;
            //订单总数
            int All_Count = dt_List.Rows.Count;
            string status = "";
            Model model = new Model();
            DataTable dt = dt_List.Clone();
            DataTable satusdt = dt_Item.Clone();
            DataView dv = dt_Item.DefaultView;
            foreach (DataRow dr in dt_List.Select("同步标记='未导入'"))
            {
                allcount++;
                n++;
                if (dt_Item.Select("订单编码='" + dr["订单编码"] + "'").Length == 0)
                {
                    // HasError is not set here; the message is used only to build the log text.
                    model.ErrorMsg = "没有明细";
                    wuliuds.InsertErrorLog(PublicCls.storeType, dr["订单编码"].ToString(), "", "putSOData", model.ReturnMsg, " \r时间:[" + DateTime.Now.ToString("HH:mm:ss") + "]订单编码:[" + dr["订单编码"].ToString() + "]错误信息:[" + model.ErrorMsg + "]", "读取发货同步", this.UserName, this.DBSwitch, out errmsg);
                    if (allcount < Rows_Count)
                        continue;
                }
                else
                {
                    dt.Rows.Add(dr.ItemArray);
                }
                Progress(All_Count, n, string.Format("当前第{0}条，共{1}条", n, All_Count));
                if (allcount >= Rows_Count || dt.Rows.Count == SendNum)
                {
                    if (dt.Rows.Count > 0)
                    {
                        // Shipping orders use the 同步发货单信息wmsSOInfo.xml template and putSOData,
                        // with 订单编码 linking header and item rows.
                        model = SubmitsData("订单编码", "同步发货单信息wmsSOInfo.xml", "wmsSOInfo", dt, dt_Item, 0, dt.Rows.Count - 1,
          "putSOData", "wmsParam", "soInfo", "wmsSecurityInfo");
                        if (!model.HasError)
                        {
                            wmsResultInfo resultInfo = XmlToObject(model.ReturnMsg);
                            if (resultInfo.returnFlag != "1")
                            {
                                #region 单条同步 插日志
                                System.Data.DataTable dt_a = dt_List.Clone();
                                System.Data.DataTable dt_A_Item = dt_Item.Clone();
                                for (int a = 0; a < dt.Rows.Count; a++)
                                {
                                    dt_a.Rows.Add(dt.Rows[a].ItemArray);
                                    System.Data.DataRow[] aa = dt_Item.Select("订单编码='" + dt.Rows[a]["订单编码"].ToString() + "'");
                                    for (int aa1 = 0; aa1 < aa.Length; aa1++)
                                    {
                                        System.Data.DataRow a1 = aa[aa1];
                                        dt_A_Item.Rows.Add(a1.ItemArray);
                                    }
                                    // Each resend carries one order with the full dt_Item, so
                                    // SubmitsData is given the range 0 to 0.
                                    model = SubmitsData("订单编码", "同步发货单信息wmsSOInfo.xml", "wmsSOInfo", dt_a, dt_Item, 0, dt_a.Rows.Count - 1,
                                        "putSOData", "wmsParam", "soInfo", "wmsSecurityInfo");
                                    if (!model.HasError)
                                    {
                                        resultInfo = XmlToObject(model.ReturnMsg);
                                        if (resultInfo.returnFlag != "1")
                                        {
                                            wuliuds.InsertErrorLog(PublicCls.storeType, dt.Rows[a]["订单编码"].ToString(), "", "putSOData", model.ReturnMsg, "\r时间:[" + DateTime.Now.ToString("HH:mm:ss") + "]订单编码:[" + dt.Rows[a]["订单编码"].ToString() + "]错误信息:[" + model.ErrorMsg + "]", "读取发货同步", this.UserName, this.DBSwitch, out errmsg);
                                            status = "失败";
                                        }
                                        else
                                        {
                                            successCount++;
                                            status = "成功";
                                            foreach (DataRow dr2 in dt_List.Select("订单编码='" + dt.Rows[a]["订单编码"] + "'"))
                                            {
                                                dr2["同步标记"] = "已导入";
                                            }
                                        }
                                        // dt_a holds a single order at this point, so
                                        // getStringFenge over its 订单编码 column yields just that
                                        // code. The logged mark is the literal 已导入, even when
                                        // status is 失败.
                                        wuliuds.InsertInterOrder(this.DBSwitch, this.UserName, "", "发货订单更新", "", status, "1", "", "", getStringFenge(dt_a, "订单编码"), "已导入", PublicCls.storeType, getStringFenge(dt_A_Item, "商品条形码"), getStringFenge(dt_A_Item, "发货数量"), out errmsg);
                                    }
                                    else
                                    {
                                        new ClsErrorEx(model.ErrorMsg, this.UserName, this.DBSwitch);
                                    }
                                    dt_a.Clear();
                                    dt_A_Item.Clear();
                                }
                                #endregion

                            }
                            else
                            {
                                // Whole batch accepted: each order is marked and logged
                                // individually, with its own barcodes and 发货数量 values.
                                successCount += dt.Rows.Count;
                                status = "成功";
                                for (int a = 0; a < dt.Rows.Count; a++)
                                {
                                    foreach (DataRow dr2 in dt_List.Select("订单编码='" + dt.Rows[a]["订单编码"] + "'"))
                                    {
                                        dr2["同步标记"] = "已导入";
                                    }
                                    foreach (DataRow dr3 in dt_Item.Select("订单编码='" + dt.Rows[a]["订单编码"] + "'"))
                                    {
                                        satusdt.Rows.Add(dr3.ItemArray);
                                    }
                                    wuliuds.InsertInterOrder(this.DBSwitch, this.UserName, "", "发货订单更新", "", status, "1", "", "", dt.Rows[a]["订单编码"].ToString(), "已导入", PublicCls.storeType, getStringFenge(satusdt, "商品条形码"), getStringFenge(satusdt, "发货数量"), out errmsg);
                                    satusdt.Clear();
                                }
                            }
                        }
                        else
                        {
                            new ClsErrorEx(model.ErrorMsg, this.UserName, this.DBSwitch);
                        }
                        dt.Clear();
                        satusdt.Clear();
                    }
                }
            }
            this.PostMsg(PublicCls.GetLogs(PublicCls.storeType, @"读取发货同步", successCount, All_Count - successCount));
            Progress(1, 1, @"同步已完成,本次操作成功" + successCount + @"条,失败" + (All_Count - successCount) + "条");
            if (All_Count - successCount > 0)
            {
                Progress(1, 1, @"同步已完成,本次操作成功" + successCount + @"条,失败" + (All_Count - successCount) + "条,如发生同步错误，详情请查询操作日志");
            }
            wuliuds.GetData("", this.DBSwitch, this.UserName, "发货订单更新", PublicCls.storeType, "", out errmsg);
        }
        #endregion
        #region 入库
        /// <summary>
        /// Sends rows whose 出入库类别 is 入库 through putASNData, and matches item rows by 出入库单号 instead
        /// of 订单编码.
        /// </summary>
        public void MivoRa_InStore(System.Data.DataTable dt_List, System.Data.DataTable dt_Item)
        {
            //导入数量
            int Rows_Count = dt_List.Select("出入库类别='入库'").Length;
            if (Rows_Count == 0)
                return;
            //入库总数
            int All_Count = dt_List.Rows.Count;
            int allcount = 0;
            int successCount = 0;
            string status = "";
            Model model = new Model();
            System.Data.DataTable dt = dt_List.Clone();
            System.Data.DataTable satusdt = dt_Item.Clone();
            DataView dv = dt_Item.DefaultView;
            foreach (DataRow dr in dt_List.Select("出入库类别='入库'"))
            {
                allcount++;
                if (dt_Item.Select("出入库单号='" + dr["出入库单号"] + "'").Length == 0)
                {
                    model.ErrorMsg = "没有明细";
                    // The missing-detail log here carries only the document number and the bare
                    // message, without the time stamp the order methods add.
                    wuliuds.InsertErrorLog(PublicCls.storeType, dr["出入库单号"].ToString(), "", "", model.ReturnMsg, model.ErrorMsg, "入库", this.UserName, this.DBSwitch, out errmsg);
                    if (allcount < Rows_Count)
                        continue;
                }
                else
                {
                    dt.Rows.Add(dr.ItemArray);
                }
                Progress(All_Count, allcount, string.Format("当前第{0}条，共{1}条", allcount, All_Count));
                if (allcount >= Rows_Count || dt.Rows.Count == SendNum)
                {
                    if (dt.Rows.Count > 0)
                    {
                        model = SubmitsData("出入库单号", "入库wmsASNInfo.xml", "wmsASNInfo", dt, dt_Item, 0, dt.Rows.Count - 1,
          "putASNData", "wmsParam", "asnInfo", "wmsSecurityInfo");
                        if (!model.HasError)
                        {
                            wmsResultInfo resultInfo = XmlToObject(model.ReturnMsg);
                            if (resultInfo.returnFlag != "1")
                            {
                                #region 单条同步 插日志
                                System.Data.DataTable dt_a = dt_List.Clone();
                                System.Data.DataTable dt_A_Item = dt_Item.Clone();
                                for (int a = 0; a < dt.Rows.Count; a++)
                                {
                                    dt_a.Rows.Add(dt.Rows[a].ItemArray);

                                    System.Data.DataRow[] aa = dt_Item.Select("出入库单号='" + dt.Rows[a]["出入库单号"].ToString() + "'");
                                    for (int aa1 = 0; aa1 < aa.Length; aa1++)
                                    {
                                        System.Data.DataRow a1 = aa[aa1];
                                        dt_A_Item.Rows.Add(a1.ItemArray);
                                    }
                                    model = SubmitsData("出入库单号", "入库wmsASNInfo.xml", "wmsASNInfo", dt_a, dt_Item, 0, dt_a.Rows.Count - 1,
                                        "putASNData", "wmsParam", "asnInfo", "wmsSecurityInfo");
                                    if (!model.HasError)
                                    {
                                        resultInfo = XmlToObject(model.ReturnMsg);
                                        if (resultInfo.returnFlag != "1")
                                        {
                                            //插入错误日志
                                            new ClsOperEx(PublicCls.storeType, dt_a.Rows[0]["出入库单号"].ToString(), "", "putASNData", model.ReturnMsg, "入库", this.UserName, this.DBSwitch);
                                            status = "失败";
                                        }
                                        else
                                        {
                                            successCount++;
                                            status = "成功";
                                            foreach (DataRow dr2 in dt_List.Select("出入库单号='" + dt.Rows[a]["出入库单号"] + "'"))
                                            {
                                                dr2["同步标记"] = "已导入";
                                            }
                                        }
                                        // The quantities for this log come from 库存数量, not 发货数量 as
                                        // in the order methods, and the store argument is a fixed
                                        // literal rather than PublicCls.storeType.
                                        wuliuds.InsertInterOrder(this.DBSwitch, this.UserName, "", "出入库单更新", "", status, "1", "", "", dt_a.Rows[0]["出入库单号"].ToString(), "已导入", "富勒", getStringFenge(dt_A_Item, "商品条形码"), getStringFenge(dt_A_Item, "库存数量"), out errmsg);
                                    }
                                    else
                                    {
                                        new ClsErrorEx(model.ErrorMsg, this.UserName, this.DBSwitch);
                                    }
                                    dt_a.Clear();
                                    dt_A_Item.Clear();
                                }
                                #endregion
                            }
                            else
                            {
                                // Each document in an accepted batch is counted once and logged
                                // with its own items gathered in satusdt.
                                successCount += dt.Rows.Count;
                                status = "成功";
                                for (int a = 0; a < dt.Rows.Count; a++)
                                {
                                    foreach (DataRow dr2 in dt_List.Select("出入库单号='" + dt.Rows[a]["出入库单号"] + "'"))
                                    {
                                        dr2["同步标记"] = "已导入";
                                    }
                                    foreach (DataRow dr4 in dt_Item.Select("出入库单号='" + dt.Rows[a]["出入库单号"] + "'"))
                                    {
                                        satusdt.Rows.Add(dr4.ItemArray);
                                    }
                                    wuliuds.InsertInterOrder(this.DBSwitch, this.UserName, "", "入库单更新", "", status, "1", "", "", dt.Rows[a]["出入库单号"].ToString(), "已导入", "富勒", getStringFenge(satusdt, "商品条形码"), getStringFenge(satusdt, "库存数量"), out errmsg);
                                    satusdt.Clear();
                                }
                            }
                        }
                        else
                        {
                            new ClsErrorEx(model.ErrorMsg, this.UserName, this.DBSwitch);
                        }
                        dt.Clear();
                        satusdt.Clear();
                    }
                }
            }
            this.PostMsg(PublicCls.GetLogs(PublicCls.storeType, @"其他入库单", successCount, All_Count - successCount));
            Progress(1, 1, @"同步已完成,本次操作成功" + successCount + @"条,失败" + (All_Count - successCount) + "条");
            if (All_Count - successCount > 0)
            {
                Progress(1, 1, @"同步已完成,本次操作成功" + successCount + @"条,失败" + (All_Count - successCount) + "条,如发生同步错误，详情请查询操作日志");
            }
            wuliuds.GetData("", this.DBSwitch, this.UserName, "出入库单更新", PublicCls.storeType, "", out errmsg);

        }
        #endregion
        #region 出库
        /// <summary>
        /// Counterpart of MivoRa_InStore for rows whose 出入库类别 is 出库. It posts through putSOData
        /// with the 出库wmsSOInfo.xml template.
        /// </summary>
        public void MivoRa_OutStore(System.Data.DataTable dt_List, System.Data.DataTable dt_Item)
        {
            //导入数量
            int Rows_Count = dt_List.Select("出入库类别='出库'").Length;
            if (Rows_Count == 0)
                return;
            //出库总数
            int All_Count = dt_List.Rows.Count;
            int allcount = 0;
            int successCount = 0;
            string status = "";

            Model model = new Model();
            System.Data.DataTable dt = dt_List.Clone();
            System.Data.DataTable satusdt = dt_Item.Clone();
            DataView dv = dt_Item.DefaultView;
            foreach (DataRow dr in dt_List.Select("出入库类别='出库'"))
            {
                allcount++;
                if (dt_Item.Select("出入库单号='" + dr["出入库单号"] + "'").Length == 0)
                {
                    // A document with no items is reported through ClsErrorEx with the message
                    // only, without its number, and is not written to InsertErrorLog.
                    model.HasError = true;
                    model.ErrorMsg = "没有明细";
                    new ClsErrorEx(model.ErrorMsg, this.UserName, this.DBSwitch);
                    if (allcount < Rows_Count)
                        continue;
                }
                else
                {
                    dt.Rows.Add(dr.ItemArray);
                }
                Progress(All_Count, allcount, string.Format("当前第{0}条，共{1}条", allcount, All_Count));
                if (allcount >= Rows_Count || dt.Rows.Count == SendNum)
                {
                    if (dt.Rows.Count > 0)
                    {
                        model = SubmitsData("出入库单号", "出库wmsSOInfo.xml", "wmsSOInfo", dt, dt_Item, 0, dt.Rows.Count - 1,
          "putSOData", "wmsParam", "soInfo", "wmsSecurityInfo");
                        if (!model.HasError)
                        {
                            wmsResultInfo resultInfo = XmlToObject(model.ReturnMsg);
                            if (resultInfo.returnFlag != "1")
                            {
                                #region 单条同步 插日志
                                System.Data.DataTable dt_a = dt_List.Clone();
                                System.Data.DataTable dt_A_Item = dt_Item.Clone();
                                for (int a = 0; a < dt.Rows.Count; a++)
                                {
                                    dt_a.Rows.Add(dt.Rows[a].ItemArray);
                                    System.Data.DataRow[] aa = dt_Item.Select("出入库单号='" + dt.Rows[a]["出入库单号"].ToString() + "'");
                                    for (int aa1 = 0; aa1 < aa.Length; aa1++)
                                    {
                                        System.Data.DataRow a1 = aa[aa1];
                                        dt_A_Item.Rows.Add(a1.ItemArray);
                                    }
                                    model = SubmitsData("出入库单号", "出库wmsSOInfo.xml", "wmsSOInfo", dt_a, dt_Item, 0, dt_a.Rows.Count - 1,
                                        "putSOData", "wmsParam", "soInfo", "wmsSecurityInfo");
                                    if (!model.HasError)
                                    {
                                        resultInfo = XmlToObject(model.ReturnMsg);
                                        if (resultInfo.returnFlag != "1")
                                        {
                                            //插入错误日志
                                            new ClsOperEx(PublicCls.storeType, dt.Rows[a]["出入库单号"].ToString(), "", "putASNData", model.ReturnMsg, "出库", this.UserName, this.DBSwitch);
                                            status = "失败";
                                        }
                                        else
                                        {
                                            successCount++;
                                            status = "成功";
                                            foreach (DataRow dr2 in dt_List.Select("出入库单号='" + dt.Rows[a]["出入库单号"] + "'"))
                                            {
                                                dr2["同步标记"] = "已导入";
                                            }
                                        }
                                        // The log uses the same fixed store literal and 库存数量
                                        // quantities as the inbound path.
                                        wuliuds.InsertInterOrder(this.DBSwitch, this.UserName, "", "出入库单更新", "", status, "1", "", "", dt.Rows[a]["出入库单号"].ToString(), "已导入", "富勒", getStringFenge(dt_A_Item, "商品条形码"), getStringFenge(dt_A_Item, "库存数量"), out errmsg);
                                    }
                                    else
                                    {
                                        new ClsErrorEx(model.ErrorMsg, this.UserName, this.DBSwitch);
                                    }
                                    dt_a.Clear();
                                    dt_A_Item.Clear();
                                }
                                #endregion

                            }
                            else
                            {
                                successCount += dt.Rows.Count;
                                status = "成功";
                                for (int a = 0; a < dt.Rows.Count; a++)
                                {
                                    foreach (DataRow dr2 in dt_List.Select("出入库单号='" + dt.Rows[a]["出入库单号"] + "'"))
                                    {
                                        dr2["同步标记"] = "已导入";
                                    }
                                    foreach (DataRow dr4 in dt_Item.Select("出入库单号='" + dt.Rows[a]["出入库单号"] + "'"))
                                    {
                                        satusdt.Rows.Add(dr4.ItemArray);
                                    }
                                    wuliuds.InsertInterOrder(this.DBSwitch, this.UserName, "", "出库单更新", "", status, "1", "", "", dt.Rows[a]["出入库单号"].ToString(), "已导入", "富勒", getStringFenge(satusdt, "商品条形码"), getStringFenge(satusdt, "库存数量"), out errmsg);
                                    satusdt.Clear();
                                }
                            }
                        }
                        else
                        {
                            new ClsErrorEx(model.ErrorMsg, this.UserName, this.DBSwitch);
                        }
                        dt.Clear();
                        satusdt.Clear();
                    }
                }
            }
            this.PostMsg(PublicCls.GetLogs(PublicCls.storeType, @"其他出库单", successCount, All_Count - successCount));
            Progress(1, 1, @"同步已完成,本次操作成功" + successCount + @"条,失败" + (All_Count - successCount) + "条");
            if (All_Count - successCount > 0)
            {
                Progress(1, 1, @"同步已完成,本次操作成功" + successCount + @"条,失败" + (All_Count - successCount) + "条,如发生同步错误，详情请查询操作日志");
            }
            // Uses the same 出入库单更新 label as MivoRa_InStore.
            wuliuds.GetData("", this.DBSwitch, this.UserName, "出入库单更新", PublicCls.storeType, "", out errmsg);
        }
        #endregion
        #region 提交数据
        /// <summary>
        /// Builds one request from a template and posts it to urlStr. firstTable and lastTable are
        /// the header and detail tables, and primaryKey is the column linking them (empty for
        /// products). beginIndex to endIndex are the header rows to include, methodType is the root
        /// element name of the assembled XML, and param, info and securityInfo are the SOAP
        /// argument names.
        /// </summary>
        private Model SubmitsData(string primaryKey, string path, string methodType, DataTable firstTable
            , System.Data.DataTable lastTable, int beginIndex, int endIndex, string methodName
            , string param, string info, string securityInfo)
        {
            Model model = new Model();
            MakeUrl makeUrlObj = new MakeUrl();
            MakeXML makeXMLObj = new MakeXML();
            //获取文件名称做为判断类型的字符串（文件名和类型一样）
            string fileName = path.Substring(0, path.LastIndexOf('.'));
            model.DtblList = firstTable;
            model.DtblItem = lastTable;
            model.PrimaryKey = primaryKey;
            model.StartIndex = beginIndex;
            model.endIndex = endIndex;
            //拼接XML字符串所需要的XML字段的数据
            System.Data.DataTable dt = wuliuds.GetXmlTempTable(PublicCls.storeType, fileName);
            model.DtXml = dt;
            // The path is built from the process's current directory, so a change of working
            // directory changes which template file is found or created.
            model.Path = System.IO.Directory.GetCurrentDirectory() + @"\UserData\" + PublicCls.storeType + @"\" + path;
            //如果不存在该XML文件
            if (!System.IO.File.Exists(model.Path))
            {
                // A missing template is generated from model first, so the first send for each
                // store type and document kind writes the file that later sends reuse.
                makeXMLObj.CreateXmlTemp(model);
            }
            model = makeXMLObj.AssembleXMLOjbect(model);
            // Assembly errors return before any network call, leaving the error in model for the
            // caller's failure branch.
            if (model.HasError)
            {
                return model;
            }
            // String.Replace rewrites every occurrence of the bare opening tag: for example, the
            // tag wmsSkuInfo with no attributes gets the xsi and xsd namespace attributes added. A
            // root tag that already carries attributes would not match and would stay as it is.
            string str = @"<?xml version=""1.0"" encoding=""utf-16""?>" + model.DateXml.Replace("<" + methodType + ">", "<" + methodType + @" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">");
            Hashtable ht = new Hashtable();
            // The keys are the SOAP parameter names passed in, so the same three-argument shape
            // serves putSKUData, putSOData and putASNData.
            ht.Add(securityInfo, this.wmsSecurityInfo);
            ht.Add(info, str);
            ht.Add(param, this.wmsParamInfo);
            model.Url = urlStr;
            model.MethodName = methodName;
            model.Pars = ht;
            // The returned model replaces the local one; callers check HasError for transport
            // failures and ReturnMsg for the service's reply.
            model = Middleware.WebServiceToHttp.QuerySoapWebService(model);
            return model;
        }
        #endregion

        #region private static wmsResultInfo XmlToObject(string returnXml)

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="returnXml">用反序列话的XML</param>
        /// <returns>wmsResultInfo</returns>
        private static wmsResultInfo XmlToObject(string returnXml)
        {
            // A new serializer is made for each reply, and the reply string is turned into UTF-16
            // bytes before being read as a stream.
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(wmsResultInfo));
            byte[] myByte = System.Text.Encoding.GetEncoding("utf-16").GetBytes(returnXml);
            System.IO.Stream xmlStream = new System.IO.MemoryStream(myByte);
            // Deserialize throws InvalidOperationException for XML that does not match
            // wmsResultInfo. Nothing here catches it, so a malformed reply ends the calling sync
            // method at that point.
            return serializer.Deserialize(xmlStream) as wmsResultInfo;
        }
        #endregion
    }
}
