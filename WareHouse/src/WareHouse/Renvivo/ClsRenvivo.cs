/*
 * Sends product, delivery-order, cancel-order, stock-in and return data to a remote warehouse
 * interface one row at a time, and records each outcome. Each sync method calls Syns for each
 * chosen row. Syns builds the request XML from a template, gets signed form fields from
 * InvokeBLCTApi and CreateSign, posts them, and ifsuccess judges the reply. Successful rows get a
 * new 同步标记 value, failures are logged through ClsOperEx, and each outcome is written through
 * wuliuds before a final progress summary. The parameterised constructor must run first, because
 * it copies the warehouse code, storer id and signing value that requests use into modelInfo.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MarsTru.Library.Helper;
using System.Data;
using System.Xml;
using System.Web;

namespace WareHouse.Renvivo
{
    /// <summary>
    /// 执行连接
    /// </summary>
    public class ClsRenvivo : ClsPWL
    {
        /// <summary>
        /// 数据集
        /// </summary>
        private DataSet dsUpdate = new DataSet();
        /// <summary>
        /// 单表
        /// </summary>
        private DataTable dtUpdate = new DataTable();
        /// <summary>
        /// 返回结果集
        /// </summary>
        private string getResutlXml = "";
        /// <summary>
        /// 连接参数
        /// </summary>
        private ModelRenvivo modelInfo = new ModelRenvivo();

        /// <summary>
        /// 带初始化
        /// </summary>
        /// <param name="_DBSwitch"></param>
        /// <param name="_UserName"></param>
        public ClsRenvivo(string _DBSwitch, string _UserName)
        {
            // DBSwitch and UserName are inherited fields, and they are passed on to every wuliuds
            // and ClsOperEx call below.
            DBSwitch = _DBSwitch;
            UserName = _UserName;
            //从公共池子里面取出来
            modelInfo.WarehouseCode = PublicCls.publicModel.SetKey1;
            modelInfo.StorerId = PublicCls.publicModel.SetKey2;
            modelInfo.Yanzhi = PublicCls.publicModel.SetKey3;


        }

        /// <summary>
        /// Leaves modelInfo with its default empty warehouse code, storer id and signing value, so
        /// requests built through this instance carry empty values for all three.
        /// </summary>
        public ClsRenvivo()
        {

        }

        /// <summary>
        /// 判断有无执行成功
        /// </summary>
        /// <param name="getreturnxml"></param>
        /// <returns></returns>
        private bool ifsuccess(string getreturnxml)
        {
            // An empty reply counts as failure before parsing; a reply that is not well-formed XML
            // also counts as failure.
            if (getreturnxml.Length == 0)
            {
                return false;
            }
            XmlDocument xmldoc = new XmlDocument();
            try
            {
                xmldoc.LoadXml(getreturnxml);
            }
            catch (XmlException)
            {
                return false;
            }
            // Only the first <success> element anywhere in the reply is read. Only the exact text
            // "true" counts: "True", " true" or a reply with no such element is a failure.
            XmlNodeList nl = xmldoc.GetElementsByTagName("success");
            if (nl != null && nl.Count > 0)
            {
                string successSign = nl[0].InnerText;
                if (successSign == "true")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        #region 同步

        #region  产品信息

        /// <summary>
        /// Sends each row of productDT on its own, with no item table and both indexes set to n. A
        /// reply reporting success or containing 已经存在 marks the row 已导入 and records it through
        /// InsertInterProduct, so re-sending an existing product still counts. Other replies are
        /// logged with the barcode and product name. Rows are changed in place, so the caller sees
        /// the new flags.
        /// </summary>
        public void SyncProductInfo(DataTable productDT)
        {
            //设置进度条
            int i = productDT.Rows.Count;
            int j = 0;
            int trueCount = 0;
            //循环同步
            for (int n = 0; n < i; n++)
            {
                j++;
                //设置进度
                Progress(i, j, string.Format("当前第{0}条，共{1}条", j, i));

                // getResutlXml is overwritten on each pass, so only the reply for the current row
                // is checked.
                getResutlXml = Syns(null, productDT, n, n,
 "商品信息同步SyncProductInfo.xml", "out-wareHouse-item-push", "", "商品信息同步SyncProductInfo", "同步创建产品");
                if (ifsuccess(getResutlXml) || getResutlXml.Contains("已经存在"))
                {
                    //同步成功
                    trueCount++;
                    productDT.Rows[n]["同步标记"] = "已导入";
                    dsUpdate = wuliuds.InsertInterProduct(DBSwitch, UserName, "0", "", productDT.Rows[n]["条形码"].ToString(), PublicCls.storeType, "0", out errmsg);
                }
                else
                {
                    new ClsOperEx(PublicCls.storeType, productDT.Rows[n]["条形码"].ToString(), productDT.Rows[n]["产品名称"].ToString(), "out-wareHouse-item-push", getResutlXml, "同步创建产品", UserName, DBSwitch);
                }
            }
            //设置同步进度
            SetProgress(PublicCls.storeType, trueCount, i, "商品信息同步");


        }
        #endregion

        #region 发货订单

        /// <summary>
        /// 同步发货订单信息【进度条】
        /// </summary>
        /// <param name="orderDT"></param>
        public void SyncSalesOrderInfo(System.Data.DataTable orderDT, DataTable productDT, string strGetDataInfo)
        {
            DataTable dr_product = new DataTable();
            DataView dv_product = productDT.DefaultView;

            string errmsg = "";
            string syntypename = "";
            string resultType = "";
            syntypename = "发货订单更新";

            //设置进度条
            int m = 0;
            int trueCount = 0;

            // insertColToDataTable returns the table used from here on. drfind is selected from
            // that returned table, so the IndexOf below looks rows up in the same table that Syns
            // receives.
            orderDT = insertColToDataTable(orderDT, new Type[] { System.Type.GetType("System.String") }, new string[] { "warehouseCode" }, new string[] { modelInfo.WarehouseCode });
            // Only rows whose 同步标记 equals strGetDataInfo are sent. drCount, not the full row
            // count, is the progress total: with 3 matching rows out of 10, progress reads 1 of 3,
            // 2 of 3, 3 of 3.
            DataRow[] drfind = orderDT.Select("同步标记='" + strGetDataInfo + "'");
            int drCount = drfind.Length;
            foreach ( DataRow dr in drfind)
            {
                m++;
                if (dr["同步标记"].ToString().Trim() != strGetDataInfo)
                {
                    continue;
                }
                resultType = "";
                //设置进度
                Progress(drCount, m, string.Format("当前第{0}条，共{1}条", m, drCount));

                // Narrows productDT's default view to this order's detail lines. The ToTable copy
                // supplies the barcodes and quantities recorded below, while Syns still receives
                // the whole productDT.
                dv_product.RowFilter = " 订单编码='" + dr["订单编码"].ToString() + "' ";
                dr_product = dv_product.ToTable();

                // Syns takes row positions in the full table, so the row's index there is passed,
                // not its position in drfind.
                int rowIndex = orderDT.Rows.IndexOf(dr);
                getResutlXml = Syns(productDT, orderDT, rowIndex, rowIndex,
"发货单信息同步接口SyncSalesOrderInfo.xml", "out-wareHouse-deliverInfo-push", "订单编码", "发货单信息同步接口SyncSalesOrderInfo", syntypename);
                // A success reply or one containing 已经存在 marks the row 已导入 and adds to trueCount.
                if (ifsuccess(getResutlXml) || getResutlXml.Contains("已经存在"))
                {
                    //同步成功
                    trueCount++;
                    dr["同步标记"] = "已导入";
                    dr["操作结果"] = "同步发货操作成功";
                    resultType = "成功";
                }
                else
                {
                    new ClsOperEx(PublicCls.storeType, dr["订单编码"].ToString(), "", "out-wareHouse-deliverInfo-push", getResutlXml, setWMSModel.ErrorMsg, syntypename, UserName, DBSwitch);
                    dr["操作结果"] = "同步发货操作失败";
                }

                // Runs for success and failure alike. resultType is 成功 or empty, and the flag
                // written is the row's current one: 已导入 after success, or the unchanged input flag
                // after failure.
                dsUpdate = wuliuds.InsertInterOrder(DBSwitch, UserName, "", syntypename, "",
                             resultType, "1", "", "", dr["订单编码"].ToString(),
                            dr["同步标记"].ToString(), PublicCls.storeType, getStringFenge(dr_product, "商品条形码"), getStringFenge(dr_product, "发货数量"),
                            out errmsg);
            }
            //设置同步进度
            SetProgress(PublicCls.storeType, trueCount, drCount, "读取发货同步",true);
            //刷新列表-宽泛的删除已同步的订单
            dsUpdate = wuliuds.GetData("", DBSwitch, UserName, syntypename, PublicCls.storeType, "", out errmsg);
        }

        /// <summary>
        /// 取消发货订单
        /// </summary>
        /// <param name="orderDT"></param>
        public void SyncSalesOrderInfoCancel(System.Data.DataTable orderDT, DataTable productDT, string strGetDataInfo)
        {
            DataTable dr_product = new DataTable();
            DataView dv_product = productDT.DefaultView;
            string errmsg = "";
            string syntypename = "";
            string resultType = "";
            syntypename = "取消订单更新";
            //设置进度条
            int m = 0;
            int trueCount = 0;

            orderDT = insertColToDataTable(orderDT, new Type[] { System.Type.GetType("System.String") }, new string[] { "warehouseCode" }, new string[] { modelInfo.WarehouseCode });
            // ClsRenvivoBLL passes 已取消 here, so only rows already flagged as cancelled are sent to
            // out-wareHouse-deliverInfo-cancel.
            DataRow[] drfind = orderDT.Select("同步标记='"+strGetDataInfo+"'");
            int drCount = drfind.Length;
            //对所有获取了运单号的进行操作
            foreach (DataRow dr in drfind)
            {
                m++;
                resultType = "";
                if (dr["同步标记"].ToString().Trim() != strGetDataInfo)
                {
                    continue;
                }
                //设置进度
                Progress(drCount, m, string.Format("当前第{0}条，共{1}条", m, drCount));
                dv_product.RowFilter = " 订单编码='" + dr["订单编码"].ToString() + "' ";
                dr_product = dv_product.ToTable();

                int rowIndex = orderDT.Rows.IndexOf(dr);
                getResutlXml = Syns(productDT, orderDT, rowIndex, rowIndex,
 "取消发货单信息同步接口SyncSalesOrderInfoCancel.xml", "out-wareHouse-deliverInfo-cancel", "订单编码", "取消发货单信息同步接口SyncSalesOrderInfoCancel", syntypename);
                // Unlike the delivery sync, no already-exists reply is accepted here. Only a reply
                // that ifsuccess approves marks the row 已处理.
                if (ifsuccess(getResutlXml))
                {
                    //同步成功
                    trueCount++;
                    dr["同步标记"] = "已处理";
                    resultType = "成功";
                    dr["操作结果"] = "同步取消发货操作成功";
                }
                else
                {
                    new ClsOperEx(PublicCls.storeType, dr["订单编码"].ToString(), "", "out-wareHouse-deliverInfo-cancel", getResutlXml, setWMSModel.ErrorMsg, setWMSModel.ErrorMsg, syntypename, UserName, DBSwitch);
                    dr["操作结果"] = "同步取消发货操作失败";
                }
                // Records the attempt either way; resultType stays empty on failure.
                dsUpdate = wuliuds.InsertInterOrder(DBSwitch, UserName, "", syntypename, "",  
                    resultType, "1", "", "", dr["订单编码"].ToString(),
                          dr["同步标记"].ToString(), PublicCls.storeType, getStringFenge(dr_product, "商品条形码"), getStringFenge(dr_product, "发货数量"),
                          out errmsg);
            }
            //设置同步进度
            SetProgress(PublicCls.storeType, trueCount, drCount, syntypename,false);
            //刷新列表-宽泛的删除已同步的订单
            dsUpdate = wuliuds.GetData("", DBSwitch, UserName, syntypename, PublicCls.storeType, "", out errmsg);
        }
        #endregion

        #region 入库订单

        /// <summary>
        /// 同步入库
        /// </summary>
        /// <param name="orderDT"></param>
        public void SyncStoreIn(System.Data.DataTable orderDT, DataTable productDT, string strGetDataInfo)
        {
            DataTable dr_product = new DataTable();
            DataView dv_product = productDT.DefaultView;
            string errmsg = "";
            int j = 0;
            string syntypename = "";
            string resultType = "";
            syntypename = "出库单更新";
            //设置进度条
            int m = 0;
            int trueCount = 0;
            // i is the full row count and drives progress, so skipped rows leave gaps. With 5 rows
            // of which only rows 2 and 5 qualify, progress jumps to 2 of 5 and then to 5 of 5.
            int i = orderDT.Rows.Count;

            orderDT = insertColToDataTable(orderDT, new Type[] { System.Type.GetType("System.String") }, new string[] { "warehouseCode" }, new string[] { modelInfo.WarehouseCode });
            foreach (DataRow dr in orderDT.Rows)
            {
                // j counts every row, skipped ones included, so j - 1 is the current row's
                // position in orderDT, and that position is what Syns receives.
                j++;
                m++;
                resultType = "";
                // Only rows of type 入库 whose 同步标记 equals strGetDataInfo are sent. The others are
                // skipped with no record written.
                if (dr["出入库类别"].ToString().Trim() != "入库")
                {
                    continue;
                }
                if (dr["同步标记"].ToString().Trim() != strGetDataInfo)
                {
                    continue;
                }
                //设置进度
                Progress(i, m, string.Format("当前第{0}条，共{1}条", m, i));
                // Detail lines are matched by 出入库单号 here, not by 订单编码 as in the order syncs.
                dv_product.RowFilter = " 出入库单号='" + dr["出入库单号"].ToString() + "' ";
                dr_product = dv_product.ToTable();

                getResutlXml = Syns(productDT, orderDT, j - 1, j - 1,
"入库单信息同步接口SyncStoreIn.xml", "out-wareHouse-receipt-push", "出入库单号", "入库单信息同步接口SyncStoreIn", syntypename);
                // Accepts replies containing 已存在, a different text from the 已经存在 that the order
                // and product syncs accept.
                if (ifsuccess(getResutlXml) || getResutlXml.Contains("已存在"))
                {
                    //同步成功
                    trueCount++;
                    dr["同步标记"] = "已导入";
                    resultType = "成功";
                }
                else
                {
                    new ClsOperEx(PublicCls.storeType, dr["出入库单号"].ToString(), "", "wms-wareHouse-receipt-push", getResutlXml, syntypename, UserName, DBSwitch);
                    resultType = "同步失败,云仓那边有不存在商品sku";
                }
                // Records under the label 入库单更新, while Syns and ClsOperEx received syntypename.
                // The column name passed for quantities is 库存数量.
                dsUpdate = wuliuds.InsertInterOrder(DBSwitch, UserName, "", "入库单更新", "",
                      resultType, "1", "", "", dr["出入库单号"].ToString(),
                             dr["同步标记"].ToString(), PublicCls.storeType, getStringFenge(dr_product, "商品条形码"), getStringFenge(dr_product, "库存数量"),
                             out errmsg);
            }
            //设置同步进度
            SetProgress(PublicCls.storeType, trueCount, i, "库存信息同步");
            //刷新列表-宽泛的删除已同步的订单
            dsUpdate = wuliuds.GetData("", DBSwitch, UserName, "出入库单更新", PublicCls.storeType, "", out errmsg);
        }

        #endregion

        /// <summary>
        /// 发货订单退回-有问题订单回NC
        /// </summary>
        /// <param name="orderDT"></param>
        /// <param name="productDT"></param>
        public void SyncSaleOrderInfoBack(System.Data.DataTable orderDT, DataTable productDT)
        {
            DataTable dr_product = new DataTable();
            DataView dv_product = productDT.DefaultView;
            string errmsg = "";
            int j = 0;
            string syntypename = "";
            string resultType = "";
            syntypename = "出库单更新";
            //设置进度条
            int m = 0;
            int trueCount = 0;
            int i = orderDT.Rows.Count;

            orderDT = insertColToDataTable(orderDT, new Type[] { System.Type.GetType("System.String") }, new string[] { "warehouseCode" }, new string[] { modelInfo.WarehouseCode });
            // Every row is sent to out-wareHouse-returnInfo-push, with no check on 出入库类别 or 同步标记.
            // As in SyncStoreIn, j - 1 is the row's index in orderDT.
            foreach (DataRow dr in orderDT.Rows)
            {
                j++;
                m++;
                resultType = "";
                //设置进度
                Progress(i, m, string.Format("当前第{0}条，共{1}条", m, i));
                dv_product.RowFilter = " 出入库单号='" + dr["出入库单号"].ToString() + "' ";
                dr_product = dv_product.ToTable();

                getResutlXml = Syns(productDT, orderDT, j - 1, j - 1,
"退货单信息同步接口SyncSaleOrderBack.xml", "out-wareHouse-returnInfo-push", "出入库单号", "退货单信息同步接口SyncSaleOrderBack", syntypename);
                // Only a reply that ifsuccess approves counts. Failures get the same fixed
                // resultType text as the stock-in sync.
                if (ifsuccess(getResutlXml))
                {
                    //同步成功
                    trueCount++;
                    dr["同步标记"] = "已导入";
                    resultType = "成功";
                }
                else
                {
                    new ClsOperEx(PublicCls.storeType, dr["出入库单号"].ToString(), "", "out-wareHouse-returnInfo-push", getResutlXml, syntypename, UserName, DBSwitch);
                    resultType = "同步失败,云仓那边有不存在商品sku";
                }
                dsUpdate = wuliuds.InsertInterOrder(DBSwitch, UserName, "", "入库单更新", "",
                      resultType, "1", "", "", dr["出入库单号"].ToString(),
                             dr["同步标记"].ToString(), PublicCls.storeType, getStringFenge(dr_product, "商品条形码"), getStringFenge(dr_product, "库存数量"),
                             out errmsg);
            }
            //设置同步进度
            SetProgress(PublicCls.storeType, trueCount, i, "入库单更新");
            //刷新列表-宽泛的删除已同步的订单
            dsUpdate = wuliuds.GetData("", DBSwitch, UserName, "出入库单更新", PublicCls.storeType, "", out errmsg);
        }
        #endregion


        #region 方法
        /// <summary>
        /// 去xml内容
        /// </summary>
        /// <param name="enXml"></param>
        /// <returns></returns>
        public string DeXml(string enXml)
        {
            // Returns the UTF-8 URL-decoded text between <bizData> and </bizData>, so
            // <r><bizData>a%20b</bizData></r> gives "a b". When "bizData" is not found after the
            // first character, the result is empty.
            if (enXml.IndexOf("bizData") > 0)
                enXml = enXml.Substring(enXml.IndexOf("<bizData>") + 9, enXml.IndexOf("</bizData>") - enXml.IndexOf("<bizData>") - 9);
            else
                return "";

            return HttpUtility.UrlDecode(enXml, Encoding.UTF8);
        }

        /// <summary>
        /// 将各行的实际库存数量拼接为以^分隔的字符串
        /// </summary>
        /// <param name="drs"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        public string getStringFenge(DataRow[] drs, string col)
        {
            // A null array gives an empty string. Otherwise each row's 实际库存数量 value is appended
            // with a trailing ^, and outer ^ characters are trimmed: values 3 and 5 give "3^5^"
            // and then "3^5", and values "" and 5 give "5".
            if (drs == null)
                return "";
            string strFenGe = "";
            foreach (DataRow dr in drs)
            {
                strFenGe += dr["实际库存数量"].ToString() + "^";
            }
            return strFenGe.TrimEnd('^').TrimStart('^');
        }

        /// <summary>
        /// 创建请求报文并调用接口
        /// </summary>
        /// <param name="DtblItem">主表项目</param>
        /// <param name="DtblList">明细表项目</param>
        /// <param name="StartIndex">明细表起始行</param>
        /// <param name="endIndex">明细表截至行</param>
        /// <param name="xmlpath">模板及创建单据的xml文件名</param>
        /// <param name="ServiceType">操作的类型</param>
        /// <param name="operType">操作的动作</param>
        /// <returns></returns>
        public string Syns(DataTable DtblItem, DataTable DtblList,   int StartIndex, int endIndex, 
            string xmlpath, string ServiceType, string PrimaryKey, string createXmlType, string operType)
        {
            //创建请求报文
            string newXmlStr = getModelXml(DtblItem,DtblList,StartIndex,endIndex, xmlpath,PrimaryKey, createXmlType);
            // The endpoint is SetKey4 of the shared public model followed by the service type and
            // .do. For example, out-wareHouse-item-push becomes SetKey4 +
            // "out-wareHouse-item-push.do".
            modelInfo.Url = PublicCls.publicModel.SetKey4 + ServiceType + ".do";
            // modelInfo is shared by all calls, so these fields are overwritten for each request.
            // ContentXml must be set before InvokeBLCTApi runs, because the sign is computed from
            // it.
            modelInfo.ContentXml = newXmlStr;
            modelInfo.ServiceType = ServiceType;
            // The signed fields are posted form-urlencoded, and the raw reply string is returned
            // for ifsuccess to judge.
            string receiveXml = getStrResutlXml(modelInfo.Url, this.InvokeBLCTApi(modelInfo),
                "application/x-www-form-urlencoded", "sign", true, true, "post");
            return receiveXml;

        }

        /// <summary>
        /// 调用创建参数,请求公共签名方法
        /// </summary>
        /// <param name="requestComm"></param>
        /// <returns></returns>
        public Dictionary<string, string> InvokeBLCTApi(ModelRenvivo requestComm)
        {
            Middleware.MakeUrl MakeUrlV2 = new Middleware.MakeUrl();
            //[1]创建参数
            Dictionary<string, string> createParams = new Dictionary<string, string>();
            // The form carries exactly three fields: storerId, the request XML as content, and the
            // sign computed from that same XML.
            createParams.Add("storerId", requestComm.StorerId);
            createParams.Add("content", requestComm.ContentXml);
            createParams.Add("sign", CreateSign(requestComm));

            return createParams;
        }
        /// <summary>
        /// 创建签名
        /// </summary>
        /// <param name="requestComm"></param>
        /// <returns></returns>
        public string CreateSign(ModelRenvivo requestComm)
        {
            // The signed text is the request XML followed directly by the signing value, with no
            // separator, and the whole string goes to base64Encrypt. Changing either part changes
            // the sign.
            StringBuilder signString = new StringBuilder();
            signString.Append(requestComm.ContentXml);
            signString.Append(requestComm.Yanzhi);
            return base64Encrypt(signString.ToString());
        }
        #endregion

    }
}
