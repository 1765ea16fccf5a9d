/*
 * Sends warehouse records to a remote service over HTTP POST, one request per row, and writes each
 * outcome back into the caller's DataTable and the local database. The five public methods cover
 * products, inbound orders, inbound cancellations, shipping orders and return orders, and they all
 * follow the same path. Each one takes the endpoint and key from the first row and ensures an XML
 * template file exists under UserData. It then builds one row's XML and posts it as GBK form
 * fields with an MD5-based digest. A response containing "true" counts as success. The url and
 * signID fields are shared and reset by whichever method runs.
 */
namespace WareHouse.KuWuNew
{
    using Middleware;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Media;
    using System.Net.Sockets;
    using System.Text;
    using System.Web;
    using System.Web.Security;
    using System.Windows.Forms;
    using WFPCSBase;
    using WFPPublic;
    using WuliuDs;

    /// <summary>
    /// Relies on members it inherits from ClsPWL: Progress, SetProgress, DBSwitch and UserName,
    /// plus wuliuds and errmsg, which the methods use without declaring them here.
    /// </summary>
    public class KuWuNew : ClsPWL
    {
        /// <summary>
        /// Holds the DataSet returned by the most recent data-layer call. Each insert or update
        /// call overwrites it, so only the last result survives a method.
        /// </summary>
        private DataSet dsUpdate = new DataSet();
        /// <summary>
        /// The endpoint every request in a batch is posted to. It is copied from the first row's
        /// URL column at the start of each public method. An empty table leaves the previous value
        /// in place.
        /// </summary>
        private string url = "";
        /// <summary>
        /// The key taken from the first row's SignId column. It is sent as user_id and appended to
        /// the XML before hashing, so the digest for every row of a batch depends on the first
        /// row's key.
        /// </summary>
        private string signID = "";
        /// <summary>
        /// Used only to fetch the product template table. The other methods create a fresh WuLiuDs
        /// for their templates.
        /// </summary>
        private WuLiuDs wuLiuDs = new WuLiuDs();

        public KuWuNew()
        {
        }

        /// <summary>
        /// Sets the database switch and user name that every data-layer call and failure log entry
        /// in this class passes along.
        /// </summary>
        public KuWuNew(string DBSwitch, string UserName)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
        }

        /// <summary>
        /// Posts each row of dt as a product sync request. Rows are marked in place with a result
        /// and, on success, a sync flag, and each success is recorded by barcode. dt must carry
        /// SignId, URL, 条形码 and 产品名称 columns, plus writable 操作结果 and 同步标记 columns.
        /// </summary>
        public void CreateKuWu_Item(DataTable dt)
        {
            Model Model = new Model();
            int count = dt.Rows.Count;
            int rowNumber = 0;
            int inum = 0;
            if (dt.Rows.Count > 0)
            {
                // Only row 0 supplies the key and URL. Later rows' SignId and URL values are
                // ignored for the whole batch.
                signID = dt.Rows[0]["SignId"].ToString();
                url = dt.Rows[0]["URL"].ToString();
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                rowNumber++;
                // rowNumber is one-based, so the third of ten rows reports "当前第3条，共10条" (item 3 of
                // 10).
                Progress(count, rowNumber, string.Format("当前第{0}条，共{1}条", rowNumber, count));
                Model.DtblList = dt;
                Model.DtblItem = null;
                Model.PrimaryKey = null;
                // Setting both bounds to i gives AssembleXMLOjbect a range of just the current
                // row, so each request carries one record. No detail table or key is needed for
                // products.
                Model.StartIndex = Model.endIndex = i;
                string path = Directory.GetCurrentDirectory() + @"\UserData\酷武新\";
                // When the template file is absent, its definition is loaded from the database and
                // passed to CreateXmlTemp before the path is assigned. Either way Model.Path names
                // the same file, so later rows take the first branch.
                if (File.Exists(path + "商品信息同步RequestProductInfo.xml"))
                {
                    Model.Path = path + @"\商品信息同步RequestProductInfo.xml";
                }
                else
                {
                    Model Model2 = new Model();
                    MakeXML xml = new MakeXML();
                    Model2.DtXml = wuLiuDs.GetXmlTempTable("酷武新", "商品信息同步RequestProductInfo");
                    xml.CreateXmlTemp(Model2);
                    Model.Path = path + @"\商品信息同步RequestProductInfo.xml";
                }
                MakeXML xml2 = new MakeXML();
                // Model is replaced by the assembled result, which supplies DateXml for the form
                // fields below. Because the same Model is reused, every per-row setting is
                // reassigned on each pass.
                Model = xml2.AssembleXMLOjbect(Model);
                Model.Url = url;
                Model.Method = "POST";
                Model.IsEncoding = false;
                // The declared charset matches the GBK Encoding and the GBK-based UrlEncode, so
                // the service decodes the fields with the same code page they were encoded in.
                Model.HttpContentType = "application/x-www-form-urlencoded; charset=GBK";
                Model.Encoding = Encoding.GetEncoding("GBK");
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                dictionary.Add("warehouse_interface", UrlEncode(Model.DateXml));
                // The digest is computed over the raw XML followed by the key, before any URL
                // encoding. Only the resulting Base64 text is then URL-encoded.
                dictionary.Add("data_digest", UrlEncode(Encrypt(Model.DateXml + signID)));
                dictionary.Add("user_id", UrlEncode(signID));
                Model.Params = dictionary;
                MakeUrl makeUrl = new MakeUrl();
                Model = makeUrl.PostUrl(Model);
                // This is a substring test, so any reply containing "true" anywhere counts as
                // success. A null ReturnMsg would throw here and end the loop with the remaining
                // rows unsent.
                if (Model.ReturnMsg.Contains("true"))
                {
                    inum++;
                    dt.Rows[i]["操作结果"] = "成功";
                    dt.Rows[i]["同步标记"] = "已同步";
                    string errmsg = "";
                    // Records the synced barcode under the current store type. errmsg receives any
                    // message from the data layer, but it is not inspected here.
                    this.dsUpdate = this.wuliuds.InsertInterProduct(this.DBSwitch, this.UserName, "0", "", dt.Rows[i]["条形码"].ToString(), PublicCls.storeType, "0", out errmsg);
                }
                else
                {
                    dt.Rows[i]["操作结果"] = "失败";
                    // The object is created only for what its constructor does with these values.
                    // The instance is discarded, and the service's reply text is passed along as
                    // the failure detail.
                    new ClsOperEx(PublicCls.storeType, dt.Rows[i]["条形码"].ToString(), dt.Rows[i]["产品名称"].ToString(), "商品信息同步RequestProductInfo", Model.ReturnMsg, "商品信息同步", this.UserName, this.DBSwitch);
                }
            }
            // Reports successes against the total row count. For example, 7 of 10 means three rows
            // were marked 失败 (failed).
            base.SetProgress(PublicCls.storeType, inum, count, "商品信息同步");
        }

        /// <summary>
        /// Posts each inbound order in dt_List using the 出入库单号 key to link it to its lines in
        /// dt_Detail. After the loop, it runs the 出入库单更新 data operation once for the whole batch.
        /// </summary>
        public void CreateKuWu_Stock(DataTable dt_List, DataTable dt_Detail)
        {
            Model Model = new Model();
            int count = dt_List.Rows.Count;
            int rowNumber = 0;
            int inum = 0;
            string errmsg = "";
            if (dt_List.Rows.Count > 0)
            {
                signID = dt_List.Rows[0]["SignId"].ToString();
                url = dt_List.Rows[0]["URL"].ToString();
            }
            for (int i = 0; i < dt_List.Rows.Count; i++)
            {
                rowNumber++;
                Progress(count, rowNumber, string.Format("当前第{0}条，共{1}条", rowNumber, count));
                string orderNo = dt_List.Rows[i]["出入库单号"].ToString();
                // Matches detail rows whose order number equals this row's as a string literal. If
                // no lines match, an empty array reaches getStringFenge.
                DataRow[] rowArray = dt_Detail.Select(string.Format("{0} ='{1}'", "出入库单号", orderNo));
                Model.DtblList = dt_List;
                Model.DtblItem = dt_Detail;
                Model.PrimaryKey = "出入库单号";
                Model.StartIndex = Model.endIndex = i;
                string path = Directory.GetCurrentDirectory() + @"\UserData\酷武新\";
                if (File.Exists(path + "入库单接口RequestPurchaseOrderInfo.xml"))
                {
                    Model.Path = path + @"\入库单接口RequestPurchaseOrderInfo.xml";
                }
                else
                {
                    Model Model2 = new Model();
                    MakeXML xml = new MakeXML();
                    Model2.DtXml = new WuLiuDs().GetXmlTempTable("酷武新", "入库单接口RequestPurchaseOrderInfo");
                    xml.CreateXmlTemp(Model2);
                    Model.Path = path + @"\入库单接口RequestPurchaseOrderInfo.xml";
                }
                MakeXML xml2 = new MakeXML();
                Model = xml2.AssembleXMLOjbect(Model);
                Model.Url = url;
                Model.Method = "POST";
                Model.IsEncoding = false;
                Model.HttpContentType = "application/x-www-form-urlencoded; charset=GBK";
                Model.Encoding = Encoding.GetEncoding("GBK");
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                dictionary.Add("warehouse_interface", UrlEncode(Model.DateXml));
                dictionary.Add("data_digest", UrlEncode(Encrypt(Model.DateXml + signID)));
                dictionary.Add("user_id", UrlEncode(signID));
                Model.Params = dictionary;
                MakeUrl makeUrl = new MakeUrl();
                Model = makeUrl.PostUrl(Model);
                if (Model.ReturnMsg.Contains("true"))
                {
                    inum++;
                    dt_List.Rows[i]["操作结果"] = "成功";
                    dt_List.Rows[i]["同步标记"] = "已导入";
                    // The barcodes and quantities stored here come from the detail rows of this
                    // order. They are joined into delimited strings by getStringFenge.
                    this.dsUpdate = this.wuliuds.InsertInterOrder(this.DBSwitch, this.UserName, "", "入库单更新", "", "成功", "1", "", "", dt_List.Rows[i]["出入库单号"].ToString(), dt_List.Rows[i]["同步标记"].ToString(), PublicCls.storeType, getStringFenge(rowArray, "商品条形码"), getStringFenge(rowArray, "库存数量"), out errmsg);
                }
                else
                {
                    dt_List.Rows[i]["操作结果"] = "失败";
                    new ClsOperEx(PublicCls.storeType, dt_List.Rows[i]["出入库单号"].ToString(), "", "入库单接口RequestPurchaseOrderInfo", Model.ReturnMsg, "库存信息同步", this.UserName, this.DBSwitch);
                }
            }
            base.SetProgress(PublicCls.storeType, inum, count, "库存信息同步");
            // Runs once after every row has been attempted, including when dt_List was empty.
            this.dsUpdate = this.wuliuds.GetData("", this.DBSwitch, this.UserName, "出入库单更新", PublicCls.storeType, "", out errmsg);
        }

        /// <summary>
        /// Posts a cancellation for each inbound order row, identified by its list row only. The
        /// success record is keyed by 订单编码.
        /// </summary>
        public void CancelKuWu_Stock(DataTable dt)
        {
            Model Model = new Model();
            int count = dt.Rows.Count;
            int rowNumber = 0;
            int inum = 0;
            string errmsg = "";
            if (dt.Rows.Count > 0)
            {
                signID = dt.Rows[0]["SignId"].ToString();
                url = dt.Rows[0]["URL"].ToString();
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                rowNumber++;
                Progress(count, rowNumber, string.Format("当前第{0}条，共{1}条", rowNumber, count));
                Model.DtblList = dt;
                Model.DtblItem = null;
                Model.PrimaryKey = null;
                Model.StartIndex = Model.endIndex = i;
                string path = Directory.GetCurrentDirectory() + @"\UserData\酷武新\";
                if (File.Exists(path + "入库单取消接口RequestCancelPurchaseOrderInfo.xml"))
                {
                    Model.Path = path + @"\入库单取消接口RequestCancelPurchaseOrderInfo.xml";
                }
                else
                {
                    Model Model2 = new Model();
                    MakeXML xml = new MakeXML();
                    Model2.DtXml = new WuLiuDs().GetXmlTempTable("酷武新", "入库单取消接口RequestCancelPurchaseOrderInfo");
                    xml.CreateXmlTemp(Model2);
                    Model.Path = path + @"\入库单取消接口RequestCancelPurchaseOrderInfo.xml";
                }
                MakeXML xml2 = new MakeXML();
                Model = xml2.AssembleXMLOjbect(Model);
                Model.Url = url;
                Model.Method = "POST";
                Model.IsEncoding = false;
                Model.HttpContentType = "application/x-www-form-urlencoded; charset=GBK";
                Model.Encoding = Encoding.GetEncoding("GBK");
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                dictionary.Add("warehouse_interface", UrlEncode(Model.DateXml));
                dictionary.Add("data_digest", UrlEncode(Encrypt(Model.DateXml + signID)));
                dictionary.Add("user_id", UrlEncode(signID));
                Model.Params = dictionary;
                MakeUrl makeUrl = new MakeUrl();
                Model = makeUrl.PostUrl(Model);
                if (Model.ReturnMsg.Contains("true"))
                {
                    inum++;
                    dt.Rows[i]["操作结果"] = "成功";
                    dt.Rows[i]["同步标记"] = "已处理";
                    // Where the stock methods pass joined barcodes and quantities, this call
                    // passes the row's 出入库单号 and a fixed "1".
                    this.dsUpdate = this.wuliuds.InsertInterOrder(this.DBSwitch, this.UserName, "", "入库取消", "", "成功", "1", "", "", dt.Rows[i]["订单编码"].ToString(), dt.Rows[i]["同步标记"].ToString(), PublicCls.storeType, dt.Rows[i]["出入库单号"].ToString(), "1", out errmsg);
                }
                else
                {
                    dt.Rows[i]["操作结果"] = "失败";
                    new ClsOperEx(PublicCls.storeType, dt.Rows[i]["订单编码"].ToString(), "", "入库单取消", Model.ReturnMsg, "入库取消", this.UserName, this.DBSwitch);
                }
            }
            base.SetProgress(PublicCls.storeType, inum, count, "入库取消");
            this.dsUpdate = this.wuliuds.GetData("", this.DBSwitch, this.UserName, "入库取消更新", PublicCls.storeType, "", out errmsg);
        }

        /// <summary>
        /// Posts each shipping-order row with its detail lines, linked by 订单编码. The 操作类型 column
        /// selects both the template and how a success is recorded.
        /// </summary>
        public void CreateKuWu_Trade(DataTable dt_List, DataTable dt_Detail)
        {
            Model Model = new Model();
            int count = dt_List.Rows.Count;
            int rowNumber = 0;
            int inum = 0;
            if (dt_List.Rows.Count > 0)
            {
                signID = dt_List.Rows[0]["SignId"].ToString();
                url = dt_List.Rows[0]["URL"].ToString();
            }
            for (int i = 0; i < dt_List.Rows.Count; i++)
            {
                rowNumber++;
                Progress(count, rowNumber, string.Format("当前第{0}条，共{1}条", rowNumber, count));
                Model.DtblList = dt_List;
                Model.DtblItem = dt_Detail;
                Model.PrimaryKey = "订单编码";
                Model.StartIndex = Model.endIndex = i;
                MakeXML xml = new MakeXML();
                string orderNo = dt_List.Rows[i]["订单编码"].ToString();
                DataRow[] rowArray = dt_Detail.Select(string.Format("{0} ='{1}'", "订单编码", orderNo));
                string path;
                // Only the exact value 取消订单 selects the cancel template and only 退货订单 selects the
                // return template. Any other value, including 创建出库单, uses the shipping-order
                // template.
                if (dt_List.Rows[i]["操作类型"].ToString() == "取消订单")
                {
                    path = Directory.GetCurrentDirectory() + @"\UserData\酷武新\";
                    if (File.Exists(path + "发货单取消接口RequestCancelOrderInfo.xml"))
                    {
                        Model.Path = path + @"\发货单取消接口RequestCancelOrderInfo.xml";
                    }
                    else
                    {
                        Model Model2 = new Model();
                        MakeXML xml2 = new MakeXML();
                        Model2.DtXml = new WuLiuDs().GetXmlTempTable("酷武新", "发货单取消接口RequestCancelOrderInfo");
                        xml2.CreateXmlTemp(Model2);
                        Model.Path = path + @"\发货单取消接口RequestCancelOrderInfo.xml";
                    }
                    Model = xml.AssembleXMLOjbect(Model);
                }
                else if (dt_List.Rows[i]["操作类型"].ToString() == "退货订单")
                {
                    path = Directory.GetCurrentDirectory() + @"\UserData\酷武新\";
                    if (File.Exists(path + "退货单接口RequestReturnOrderInfo.xml"))
                    {
                        Model.Path = path + @"\退货单接口RequestReturnOrderInfo.xml";
                    }
                    else
                    {
                        Model Model3 = new Model();
                        MakeXML xml3 = new MakeXML();
                        Model3.DtXml = new WuLiuDs().GetXmlTempTable("酷武新", "退货单接口RequestReturnOrderInfo");
                        xml3.CreateXmlTemp(Model3);
                        Model.Path = path + @"\退货单接口RequestReturnOrderInfo.xml";
                    }
                    Model = xml.AssembleXMLOjbect(Model);
                }
                else
                {
                    path = Directory.GetCurrentDirectory() + @"\UserData\酷武新\";
                    if (File.Exists(path + "发货单接口RequestOrderInfo.xml"))
                    {
                        Model.Path = path + @"\发货单接口RequestOrderInfo.xml";
                    }
                    else
                    {
                        Model Model4 = new Model();
                        MakeXML xml4 = new MakeXML();
                        Model4.DtXml = new WuLiuDs().GetXmlTempTable("酷武新", "发货单接口RequestOrderInfo");
                        xml4.CreateXmlTemp(Model4);
                        Model.Path = path + @"\发货单接口RequestOrderInfo.xml";
                    }
                    Model = xml.AssembleXMLOjbect(Model);
                }
                Model.Url = url;
                Model.Method = "POST";
                Model.IsEncoding = false;
                Model.HttpContentType = "application/x-www-form-urlencoded; charset=GBK";
                Model.Encoding = Encoding.GetEncoding("GBK");
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                dictionary.Add("warehouse_interface", UrlEncode(Model.DateXml));
                dictionary.Add("data_digest", UrlEncode(Encrypt(Model.DateXml + signID)));
                dictionary.Add("user_id", UrlEncode(signID));
                Model.Params = dictionary;
                MakeUrl makeUrl = new MakeUrl();
                Model = makeUrl.PostUrl(Model);
                if (Model.ReturnMsg.Contains("true"))
                {
                    inum++;
                    dt_List.Rows[i]["操作结果"] = "成功";
                    // The success branches key on 取消订单 and 创建出库单, so a successful 退货订单 row falls
                    // through to the last branch. It is recorded as 发货订单更新 with the flag 已导入.
                    if (dt_List.Rows[i]["操作类型"].ToString() == "取消订单")
                    {
                        dt_List.Rows[i]["同步标记"] = "已处理";
                        this.dsUpdate = this.wuliuds.InsertInterOrder(this.DBSwitch, this.UserName, "", "取消订单更新", "", "成功", "1", "", "", dt_List.Rows[i]["订单编号"].ToString(), dt_List.Rows[i]["同步标记"].ToString(), PublicCls.storeType, getStringFenge(rowArray, "Item_条形码"), getStringFenge(rowArray, "Item_商品数量"), out errmsg);
                    }
                    else if (dt_List.Rows[i]["操作类型"].ToString() == "创建出库单")
                    {
                        dt_List.Rows[i]["同步标记"] = "已导入";
                        this.dsUpdate = this.wuliuds.InsertInterOrder(this.DBSwitch, this.UserName, "", "出库单更新", "", "成功", "1", "", "", dt_List.Rows[i]["订单编号"].ToString(), dt_List.Rows[i]["同步标记"].ToString(), PublicCls.storeType, getStringFenge(rowArray, "Item_条形码"), getStringFenge(rowArray, "Item_商品数量"), out errmsg);
                    }
                    else
                    {
                        dt_List.Rows[i]["同步标记"] = "已导入";
                        this.dsUpdate = this.wuliuds.InsertInterOrder(this.DBSwitch, this.UserName, "", "发货订单更新", "", "成功", "1", "", "", dt_List.Rows[i]["订单编号"].ToString(), dt_List.Rows[i]["同步标记"].ToString(), PublicCls.storeType, getStringFenge(rowArray, "Item_条形码"), getStringFenge(rowArray, "Item_商品数量"), out errmsg);
                    }
                }
                else
                {
                    dt_List.Rows[i]["操作结果"] = "失败";
                    if (dt_List.Rows[i]["操作类型"].ToString() == "取消订单")
                    {
                        new ClsOperEx(PublicCls.storeType, dt_List.Rows[i]["订单编号"].ToString(), "", "发货单取消接口RequestCancelOrderInfo", Model.ReturnMsg, "读取发货同步", this.UserName, this.DBSwitch);
                    }
                    else if (dt_List.Rows[i]["操作类型"].ToString() == "创建出库单")
                    {
                        new ClsOperEx(PublicCls.storeType, dt_List.Rows[i]["订单编号"].ToString(), "", "发货单取消接口RequestCancelOrderInfo", Model.ReturnMsg, "读取发货同步", this.UserName, this.DBSwitch);
                    }
                    else
                    {
                        new ClsOperEx(PublicCls.storeType, dt_List.Rows[i]["订单编号"].ToString(), "", "发货单接口RequestOrderInfo", Model.ReturnMsg, "读取发货同步", this.UserName, this.DBSwitch);
                    }
                }
            }
            base.SetProgress(PublicCls.storeType, inum, count, "读取发货同步");
            // The three update operations run in this fixed order after the loop, and each one
            // replaces dsUpdate.
            this.dsUpdate = this.wuliuds.GetData("", this.DBSwitch, this.UserName, "取消订单更新", PublicCls.storeType, "", out errmsg);
            this.dsUpdate = this.wuliuds.GetData("", this.DBSwitch, this.UserName, "发货订单更新", PublicCls.storeType, "", out errmsg);
            this.dsUpdate = this.wuliuds.GetData("", this.DBSwitch, this.UserName, "出入库单更新", PublicCls.storeType, "", out errmsg);
        }

        /// <summary>
        /// Posts only those list rows whose 操作类型 is 退货订单 as return orders, with lines joined from
        /// dt_Detail by 出入库单号.
        /// </summary>
        public void CreateKuWu_Back(DataTable dt_List, DataTable dt_Detail)
        {
            Model Model = new Model();
            int count = dt_List.Rows.Count;
            int rowNumber = 0;
            int inum = 0;
            if (dt_List.Rows.Count > 0)
            {
                signID = dt_List.Rows[0]["SignId"].ToString();
                url = dt_List.Rows[0]["URL"].ToString();
            }
            for (int i = 0; i < dt_List.Rows.Count; i++)
            {
                rowNumber++;
                Progress(count, rowNumber, string.Format("当前第{0}条，共{1}条", rowNumber, count));
                Model.DtblList = dt_List;
                Model.DtblItem = dt_Detail;
                Model.PrimaryKey = "出入库单号";
                Model.StartIndex = Model.endIndex = i;
                MakeXML xml = new MakeXML();
                string orderNo = dt_List.Rows[i]["出入库单号"].ToString();
                DataRow[] rowArray = dt_Detail.Select(string.Format("{0} ='{1}'", "出入库单号", orderNo));
                if (dt_List.Rows[i]["操作类型"].ToString() == "退货订单")
                {
                    string path = Directory.GetCurrentDirectory() + @"\UserData\酷武新\";
                    if (File.Exists(path + "退货单接口RequestReturnOrderInfo.xml"))
                    {
                        Model.Path = path + @"\退货单接口RequestReturnOrderInfo.xml";
                    }
                    else
                    {
                        Model Model2 = new Model();
                        MakeXML xml2 = new MakeXML();
                        Model2.DtXml = new WuLiuDs().GetXmlTempTable("酷武新", "退货单接口RequestReturnOrderInfo");
                        xml2.CreateXmlTemp(Model2);
                        Model.Path = path + @"\退货单接口RequestReturnOrderInfo.xml";
                    }
                    Model = xml.AssembleXMLOjbect(Model);
                }
                else
                {
                    // Skipped rows keep their existing 操作结果 and 同步标记 and send no request. The URL
                    // and key are still taken from row 0 even when row 0 is skipped.
                    continue;
                }
                Model.Url = url;
                Model.Method = "POST";
                Model.IsEncoding = false;
                Model.HttpContentType = "application/x-www-form-urlencoded; charset=GBK";
                Model.Encoding = Encoding.GetEncoding("GBK");
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                dictionary.Add("warehouse_interface", UrlEncode(Model.DateXml));
                dictionary.Add("data_digest", UrlEncode(Encrypt(Model.DateXml + signID)));
                dictionary.Add("user_id", UrlEncode(signID));
                Model.Params = dictionary;
                MakeUrl makeUrl = new MakeUrl();
                Model = makeUrl.PostUrl(Model);
                if (Model.ReturnMsg.Contains("true"))
                {
                    inum++;
                    dt_List.Rows[i]["操作结果"] = "成功";
                    dt_List.Rows[i]["同步标记"] = "已导入";
                    this.dsUpdate = this.wuliuds.InsertInterOrder(this.DBSwitch, this.UserName, "", "退货更新", "", "成功", "1", "", "", dt_List.Rows[i]["出入库单号"].ToString(), dt_List.Rows[i]["同步标记"].ToString(), PublicCls.storeType, getStringFenge(rowArray, "商品条形码"), getStringFenge(rowArray, "库存数量"), out errmsg);
                }
                else
                {
                    dt_List.Rows[i]["操作结果"] = "失败";
                    new ClsOperEx(PublicCls.storeType, dt_List.Rows[i]["出入库单号"].ToString(), "", "退货单接口RequestReturnOrderInfo", Model.ReturnMsg, "退货入库单", this.UserName, this.DBSwitch);
                }
            }
            // count includes skipped rows. With five rows of which two are returns and both
            // succeed, this reports 2 of 5.
            base.SetProgress(PublicCls.storeType, inum, count, "退货入库单");
            this.dsUpdate = this.wuliuds.GetData("", this.DBSwitch, this.UserName, "退货订单更新", PublicCls.storeType, "", out errmsg);
        }

        /// <summary>
        /// Percent-encodes using GBK bytes, so one Chinese character becomes two %XX pairs, and a
        /// space becomes "+".
        /// </summary>
        public static string UrlEncode(string s)
        {
            return HttpUtility.UrlEncode(s, Encoding.GetEncoding("GBK"));
        }

        /// <summary>
        /// Turns the text into a Base64 digest string. It takes the MD5 hex string of txt in
        /// lowercase, takes its bytes in the system default encoding, and Base64-encodes them.
        /// </summary>
        public static string Encrypt(string txt)
        {
            // The hash comes back as 32 uppercase hex characters. Lowercasing them changes the
            // bytes that get Base64-encoded, so the digest depends on this step.
            string str = FormsAuthentication.HashPasswordForStoringInConfigFile(txt, "MD5").ToLower();
            // The hex characters are all ASCII, so 32 characters give 32 bytes, and the Base64
            // result is always 44 characters long.
            byte[] bytes = Encoding.Default.GetBytes(str);
            return Convert.ToBase64String(bytes);
        }
    }
}
