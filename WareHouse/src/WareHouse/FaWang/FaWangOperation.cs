/*
 * Pushes warehouse data held in DataTables to a remote interface and writes each reply back into
 * the rows: products, sales orders, stock in/out notes, cancellations, returns and stock queries.
 * Each public FW_ method builds an XML request per row (or, for products, per batch of up to
 * SendPage rows) and sends it through PostHtml. PostHtml signs the XML with an MD5 digest over the
 * XML plus key, posts it as a GBK form and returns the model holding ReturnMsg. A reply counts as
 * a success when it contains "<success>true</success>"; otherwise the text between <reason> tags
 * is mapped by TranslateReturnMes to a message. Results go into an "操作结果" column, successes are
 * recorded through wuliuds, and progress is reported through Progress and SetProgress. One Model
 * instance per call is reused for all its requests and replaced by whatever PostHtml returns.
 */
using DataFactory;
using Middleware;
using Middleware.DEncrypt;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
namespace WareHouse.FaWang
{
    internal class FaWangOperation : ClsPWL
    {
        /// <summary>
        /// Set from the constructor's store argument; the methods below read PublicCls.storeType
        /// instead when they log or build paths.
        /// </summary>
        private string storeType;
        /// <summary>
        /// Maximum number of products sent in one request by FW_SynProducts; with 45 rows the
        /// batches hold 20, 20 and 5.
        /// </summary>
        private int SendPage = 20;
        // appSettings FaWangUrl points the interface at another address (default: 发网's).
        private string url = System.Configuration.ConfigurationManager.AppSettings["FaWangUrl"] ?? "http://www.fineex.com/InterfaceStandardQueuePaging/Public/Receive.aspx";
        /// <summary>
        /// Signing key appended to the XML before hashing in GetDic; every PostHtml call in this
        /// class receives this same value.
        /// </summary>
        private string key = PublicCls.publicModel.SetKey3;

        public FaWangOperation(string DBSwitch, string UserName, string store)
        {
            // DBSwitch and UserName are not declared here but come from ClsPWL; they are passed to
            // wuliuds and ClsErrorEx with every logged result.
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
            this.storeType = store;
        }

        /// <summary>
        /// 同步商品信息
        /// </summary>
        /// <param name="dtProduct"></param>
        public void FW_SynProducts(DataTable dtProduct)
        {
            int rowIndex = 0;
            int countSuccess = 0;
            int rowCount = dtProduct.Rows.Count;
            if (rowCount == 0) return;
            // The result column is added before the Clone below, so dtInsert has the same columns
            // and dr.ItemArray fits it when copied in.
            PublicCls.tableAddColumn(ref dtProduct, "操作结果", typeof(string));
            Model model = new Model();
            DataTable dtInsert = dtProduct.Clone();
            foreach (DataRow dr in dtProduct.Rows)
            {
                rowIndex += 1;
                Progress(rowCount, rowIndex, string.Format("当前第{0}条，共{1}条", rowIndex, rowCount));
                // Rows pile up in dtInsert; the request is sent once the batch reaches SendPage
                // rows or the last source row has been added, so a partial final batch is still
                // sent.
                dtInsert.Rows.Add(dr.ItemArray);
                if (dtInsert.Rows.Count == SendPage || rowIndex >= dtProduct.Rows.Count)
                {
                    if (dtInsert.Rows.Count == 0) continue;
                    StringBuilder xml = new StringBuilder();
                    xml.Append("<RequestProductInfo>");
                    // MemberNO and 仓库编号 for the whole request come from the first row of the
                    // batch, so every row in one batch is expected to share them.
                    xml.Append("<MemberNO>" + dtInsert.Rows[0]["MemberNO"] + "</MemberNO>");//商户编码*用户编号
                    xml.Append("<WareHouseCode>" + dtInsert.Rows[0]["仓库编号"] + "</WareHouseCode>");//仓库编号*仓库编号
                    xml.Append("<Products>");
                    for (int i = 0; i < dtInsert.Rows.Count; i++)
                    {
                        xml.Append("<product>");
                        // SecurityElement.Escape turns &, <, >, quotes and apostrophes into XML
                        // entities so free text cannot end an element early; 操作类型, 商品体积 and 预警库存
                        // are inserted as they stand.
                        xml.Append("<spuCode>" + SecurityElement.Escape(dtInsert.Rows[i]["条形码"].ToString()) + "</spuCode>");
                        xml.Append("<newspuCode>" + SecurityElement.Escape(dtInsert.Rows[i]["newspuCode"].ToString()) + "</newspuCode>");
                        xml.Append("<category>" + SecurityElement.Escape(dtInsert.Rows[i]["商品类型"].ToString()) + "</category>");
                        xml.Append("<actionType>" + dtInsert.Rows[i]["操作类型"] + "</actionType>");
                        xml.Append("<name>" + SecurityElement.Escape(dtInsert.Rows[i]["产品名称"].ToString()) + "</name>");
                        //替换掉这些符号，防止断节点
                        xml.Append("<property>" + dtInsert.Rows[i]["商品属性"].ToString().Replace("&", "&amp;").Replace("<", "'").Replace(">", "'") + "</property>");
                        xml.Append("<volume>" + dtInsert.Rows[i]["商品体积"] + "</volume>");
                        xml.Append("<weight></weight>");
                        xml.Append("<unit></unit>");
                        xml.Append("<alterStorageAmount>" + dtInsert.Rows[i]["预警库存"] + "</alterStorageAmount>");
                        xml.Append("<packageSpec>" + SecurityElement.Escape(dtInsert.Rows[i]["包装规格"].ToString()) + "</packageSpec>");
                        xml.Append("</product>");
                    }
                    xml.Append("</Products>");
                    xml.Append("</RequestProductInfo>");
                    model.DateXml = xml.ToString();
                    // One reply covers the whole batch, so all rows sent together receive the same
                    // outcome.
                    model = PostHtml(model, key);
                    // Built from the batch's barcodes and product names joined by getStringFenge,
                    // the raw reply, the user and the database switch.
                    ClsErrorEx clErr = new ClsErrorEx(getStringFenge(dtInsert, "条形码"), getStringFenge(dtInsert, "产品名称"), model.ReturnMsg, UserName, DBSwitch);
                    foreach (DataRow drInsert in dtInsert.Rows)
                    {
                        // The outcome is copied back into the source table by barcode, so every
                        // row of dtProduct with the same 条形码 is updated.
                        DataRow[] drsResult = dtProduct.Select("条形码='" + drInsert["条形码"] + "'");
                        foreach (DataRow item in drsResult)
                        {
                            // SetDr fills 错误信息 when the table has that column; the 操作结果 value it
                            // writes is then overwritten by the branch below.
                            this.SetDr(item

                                , model.ReturnMsg);

                            // Spaces are stripped and the text lower-cased before the test, so
                            // "<Success> True </Success>" also counts as success.
                            if (model.ReturnMsg.Replace(" ", "").ToLower().Contains("<success>true</success>"))
                            {
                                item["操作结果"] = "操作成功";
                                countSuccess += 1;
                                // Each successful row is recorded through
                                // wuliuds.InsertInterProduct with its barcode and the current
                                // PublicCls.storeType.
                                wuliuds.InsertInterProduct(DBSwitch, UserName, "0", "", item["条形码"].ToString(), PublicCls.storeType, "0", out errmsg);
                            }
                            else
                            {
                                // GetReason pulls the text between <reason> tags and
                                // TranslateReturnMes maps a known code such as "S12" to its
                                // message; unknown codes and replies without a reason pass through
                                // unchanged.
                                item["操作结果"] = this.TranslateReturnMes(GetReason(model.ReturnMsg));
                            }
                        }
                    }
                    // Emptying the batch table lets the next rows start a new request.
                    dtInsert.Clear();
                }
            }
            SetProgress(PublicCls.storeType, countSuccess, rowCount, "同步商品信息");
            // Failures are computed as rowCount minus successes, so every row not marked
            // successful is reported as failed.
            Progress(1, 1, "同步已完成,本次操作成功" + countSuccess + "条,失败" + (rowCount - countSuccess) + "条,如发生同步错误，详情请查询操作日志");
        }

        /// <summary>
        /// 同步销售订单信息
        /// </summary>
        /// <param name="dt_List"></param>
        /// <param name="dt_Item"></param>
        public void FW_SyncOrder(DataTable dt_List, DataTable dt_Item)
        {
            int rowIndex = 0;
            int countSuccess = 0;
            StringBuilder xml = new StringBuilder();
            int rowCount = dt_List.Rows.Count;
            if (rowCount == 0) return;
            PublicCls.tableAddColumn(ref dt_List, "操作结果", typeof(string));

            Model model = new Model();
            foreach (DataRow dr in dt_List.Rows)
            {
                // Items are matched to the header by 订单编码; an order with no item rows is marked
                // "没有明细", is not sent, and counts toward the failures in the closing message.
                DataRow[] drsProduct = dt_Item.Select("订单编码='" + dr["订单编码"] + "'");
                if (drsProduct.Length == 0)
                {
                    dr["操作结果"] = "没有明细";
                    continue;
                }
                // rowIndex advances only for orders that have items, so progress can end below
                // rowCount when some orders were skipped.
                rowIndex += 1;
                Progress(rowCount, rowIndex, string.Format("当前第{0}条，共{1}条", rowIndex, rowCount));
                // A new builder per order keeps each request to a single order.
                xml = new StringBuilder();
                DsToXml(dr, drsProduct, xml, ref model);
                // Every space is removed from the assembled XML before signing, including spaces
                // inside tags such as "</ Phone >" and spaces inside names or addresses.
                model.DateXml = xml.ToString().Replace(" ", "");

                model = PostHtml(model, key);
                // Logged with the order code only.
                ClsErrorEx clErr = new ClsErrorEx(dr["订单编码"].ToString(), model.ReturnMsg, UserName, DBSwitch);

                this.SetDr(dr, model.ReturnMsg);
                if (model.ReturnMsg.Replace(" ", "").ToLower().Contains("<success>true</success>"))
                {
                    dr["操作结果"] = "操作成功";
                    countSuccess += 1;
                    // A success is recorded as a "发货订单更新" entry carrying the item barcodes and
                    // 发货数量 values joined by getStringFenge.
                    wuliuds.InsertInterOrder(DBSwitch, UserName, "", "发货订单更新", "", "成功", "1", "", "", dr["订单编码"].ToString(), "已导入", PublicCls.storeType
                        , getStringFenge(drsProduct, "商品条形码"), getStringFenge(drsProduct, "发货数量"), out errmsg);
                }
                else
                {
                    dr["操作结果"] = this.TranslateReturnMes(GetReason(model.ReturnMsg));
                }
            }
            SetProgress(PublicCls.storeType, countSuccess, rowCount, "订单信息同步");
            Progress(1, 1, "同步已完成,本次操作成功" + countSuccess + "条,失败" + (rowCount - countSuccess) + "条,如发生同步错误，详情请查询操作日志。(订单是否真正导入成功，需要等发网回传状态，请静候)");
        }

        /// <summary>
        /// Appends one RequestOrdersPaging document for the header row and its item rows to the
        /// caller's builder; if a column is missing or any step throws, the message goes into
        /// model.ErrorMsg and the partly built XML stays in the builder, which the caller still
        /// posts.
        /// </summary>
        private void DsToXml(DataRow dr, DataRow[] dtItem, StringBuilder xml, ref Model model)
        {
            try
            {
                xml.Append("<RequestOrdersPaging><RequestOrder> ");
                xml.Append("<MemberNO>" + dr["MemberNO"] + "</MemberNO>");
                xml.Append("<WareHouseCode>" + dr["仓库编号"] + "</WareHouseCode>");
                xml.Append("<dpmc>" + dr["店铺名称"] + "</dpmc>");
                xml.Append("<IsPaging>" + dr["IsPaging"] + "</IsPaging>");
                xml.Append("<Uniqid>" + dr["Uniqid"] + "</Uniqid>");
                // The paging fields IsPaging, Uniqid, CurrentPage and TotalPage are copied from
                // the header row without change.
                xml.Append("<CurrentPage>" + dr["CurrentPage"] + "</CurrentPage><TotalPage>" + dr["TotalPage"] + "</TotalPage>");
                xml.Append("<SaleOrderCode>" + dr["订单编码"] + "</SaleOrderCode><ExpressCode>" + dr["快递代码"] + "</ExpressCode>");
                xml.Append("<Receiver>");
                // Receiver name, address, item names, SendType and remark go through ReplaceJKH;
                // phone numbers, post code and region fields are inserted unchanged.
                xml.Append("<Name>" + this.ReplaceJKH(dr["收货人"].ToString()) + "</Name> <PostCode>" + dr["邮政编码"] + "</PostCode>");
                xml.Append("<Phone>" + dr["电话"] + "</ Phone >");
                xml.Append("<MobilePhone>" + dr["手机"] + "</MobilePhone> <Province>" + dr["省"] + "</Province>");
                xml.Append("<city>" + dr["市"] + "</city> <County>" + dr["区县"] + "</County>");
                xml.Append("<Address>" + this.ReplaceJKH(dr["买家地址"].ToString()) + "</Address> ");
                xml.Append("</Receiver> ");
                // 商品总金额 fills both ItemsValue and OrderAmount.
                xml.Append("<ItemsValue>" + dr["商品总金额"] + "</ItemsValue><OrderAmount>" + dr["商品总金额"] + "</OrderAmount>");
                xml.Append("<Payment>" + dr["代收付款"] + "</Payment>");
                xml.Append("<Items>");

                // One Item element per matched detail row, in the order Select returned them.
                foreach (DataRow drItem in dtItem)
                {
                    xml.Append("<Item>");
                    xml.Append("<SendType>" + this.ReplaceJKH(drItem["SendType"].ToString()) + "</ SendType > <SpuCode>" + drItem["商品条形码"] + "</ SpuCode > ");
                    xml.Append("<ItemName>" + this.ReplaceJKH(drItem["产品名称"].ToString()) + "</ ItemName >");
                    xml.Append("<ItemCount>" + drItem["发货数量"] + "</ ItemCount > <ItemValue>" + drItem["销售单价"] + "</ ItemValue> ");
                    xml.Append("</ Item>");
                }
                xml.Append("</Items>");
                xml.Append("<Remark>" + this.ReplaceJKH(dr["单据备注"].ToString()) + "</Remark>");
                xml.Append("</RequestOrder> </RequestOrdersPaging>");
            }
            catch (Exception ex)
            {
                model.ErrorMsg = ex.Message;
            }
        }

        public string ReplaceJKH(string source)
        {
            // Swaps angle brackets for parentheses and removes +, #, & and %, so "A<B>+C&D"
            // becomes "A(B)CD".
            return source.Replace(">", ")").Replace("<", "(").Replace("+", "").Replace("#", "").Replace("&", "").Replace("%", "");
        }

        /// <summary>
        /// 库存查询
        /// </summary>
        /// <returns></returns>
        public void FW_StoreInfo(DataTable dtSku)
        {
            int rowCount = dtSku.Rows.Count;
            if (rowCount == 0) return;
            int rowIndex = 0;
            Model model = new Model();
            DataTable dtNew = dtSku.Clone();
            StringBuilder xml = new StringBuilder();
            foreach (DataRow dr in dtSku.Rows)
            {
                rowIndex += 1;
                Progress(rowCount, rowIndex, string.Format("当前第{0}条，共{1}条", rowIndex, rowCount));
                dtNew.Rows.Add(dr.ItemArray);
                // One request per SKU; the builder is cleared and reused for each row.
                xml.Clear();
                xml.Append("<RequestRemainAmount>");
                xml.Append("<MemberNO>" + dr["MemberNO"] + "</MemberNO>");
                xml.Append("<products>");
                xml.Append("<product>");
                // 条形码 is placed without escaping.
                xml.Append("<spuCode>" + dr["条形码"] + "</spuCode>");
                xml.Append("</product>");
                xml.Append("</products>");
                xml.Append("</RequestRemainAmount>");

                model.DateXml = xml.ToString();
                model = PostHtml(model, key);
                // Setdr (lower-case r), not SetDr, parses the reply and writes stock figures into
                // the row; the row needs 库存数, 可销售库存数, 备注, 操作结果 and 错误信息 columns, none of which
                // this method adds.
                Setdr(dr, model.ReturnMsg);
                dtNew.Clear();
            }
        }

        /// <summary>
        /// 同步入出库单
        /// </summary>
        /// <param name="dtList"></param>
        /// <param name="dtItem"></param>
        public void FW_SyncStore(DataTable dtList, DataTable dtItem)
        {
            int rowIndex = 0;
            int countSuccess = 0;
            int rowCount = dtList.Rows.Count;
            if (rowCount == 0) return;
            PublicCls.tableAddColumn(ref dtList, "操作结果", typeof(string));
            Model model = new Model();
            foreach (DataRow dr in dtList.Rows)
            {
                // An ActionType of "IN" selects the "入库单更新" log label on success; any other value
                // is logged as "出库单更新".
                string status = dr["ActionType"].ToString();
                // rowIndex advances before the item check here, so notes skipped for lacking items
                // still move the counter.
                rowIndex += 1;

                DataRow[] drsProduct = dtItem.Select("出入库单号='" + dr["出入库单号"] + "'");
                if (drsProduct.Length == 0)
                {
                    dr["操作结果"] = "没有明细";
                    continue;
                }
                Progress(rowCount, rowIndex, string.Format("当前第{0}条，共{1}条", rowIndex, rowCount));
                StringBuilder xml = new StringBuilder();
                xml.Append("<RequestStocksInfoPaging>");
                xml.Append("<MemberNO>" + dr["MemberNO"] + "</MemberNO>");
                xml.Append("<WareHouseCode>" + dr["仓库编号"] + "</WareHouseCode>");
                xml.Append("<IsPaging>" + dr["IsPaging"] + "</IsPaging>");
                xml.Append("<Uniqid>" + dr["Uniqid"] + "</Uniqid>");
                xml.Append("<CurrentPage>" + dr["CurrentPage"] + "</CurrentPage>");
                xml.Append("<TotalPage>" + dr["TotalPage"] + "</TotalPage>");
                xml.Append("<SyncId>" + dr["出入库单号"] + "</SyncId>");
                xml.Append("<ActionType>" + dr["ActionType"] + "</ActionType>");
                // Header values, including 备注, are inserted without escaping.
                xml.Append("<Remark>" + dr["备注"] + "</Remark>");
                xml.Append("<Products>");
                for (int x = 0; x < drsProduct.Length; x++)
                {
                    xml.Append("<Product><spuCode>" + drsProduct[x]["商品条形码"] + "</spuCode>");
                    xml.Append("<status>" + drsProduct[x]["Status"] + "</status>");
                    // Each item sends its barcode, Status and 库存数量.
                    xml.Append("<count>" + drsProduct[x]["库存数量"] + "</count></Product>");
                }
                xml.Append("</Products>");
                xml.Append("</RequestStocksInfoPaging>");
                model.DateXml = xml.ToString();
                model = PostHtml(model, key);
                ClsErrorEx clErr = new ClsErrorEx(dr["出入库单号"].ToString(), model.ReturnMsg, UserName, DBSwitch);
                SetDr(dr, model.ReturnMsg);
                // This reply is only lower-cased, not stripped of spaces, and any reply containing
                // "s13" is also treated as success; TranslateReturnMes maps S13 to a message
                // saying the note already exists.
                if (model.ReturnMsg.ToLower().Contains("<success>true</success>") || model.ReturnMsg.ToLower().Contains("s13"))
                {
                    dr["操作结果"] = "操作成功";
                    countSuccess += 1;
                    wuliuds.InsertInterOrder(DBSwitch, UserName, "", status == "IN" ? "入库单更新" : "出库单更新", "", "成功", "1", "", "", dr["出入库单号"].ToString(), "已导入", PublicCls.storeType, getStringFenge(drsProduct, "商品条形码"), getStringFenge(drsProduct, "库存数量"), out errmsg);
                }
                else
                {
                    dr["操作结果"] = this.TranslateReturnMes(GetReason(model.ReturnMsg));
                }
            }
            // wuliuds.GetData is called once after all rows with the "出入库单更新" label; this method
            // does not call SetProgress.
            wuliuds.GetData("", DBSwitch, UserName, "出入库单更新", PublicCls.storeType, "", out errmsg);
            Progress(1, 1, "同步已完成,本次操作成功" + countSuccess + "条,失败" + (rowCount - countSuccess) + "条,如发生同步错误，详情请查询操作日志");
        }

        /// <summary>
        /// 取消订单
        /// </summary>
        /// <param name="dtList"></param>
        public void FW_CancelOrder(DataTable dtList)
        {
            int rowIndex = 0;
            int countSuccess = 0;
            int rowCount = dtList.Rows.Count;
            if (rowCount == 0) return;
            PublicCls.tableAddColumn(ref dtList, "操作结果", typeof(string));
            Model model = new Model();
            DataTable dtCopy = dtList.Clone();
            DataTable dtNew = dtList.Clone();
            foreach (DataRow dr in dtList.Rows)
            {
                rowIndex += 1;
                Progress(rowCount, rowIndex, string.Format("当前第{0}条，共{1}条", rowIndex, rowCount));

                StringBuilder xml = new StringBuilder();
                // Cancellation needs no item rows; each request carries the order code, infoType,
                // infoContent and 订单备注.
                xml.Append("<CancelOrder>");
                xml.Append("<MemberNO>" + dr["MemberNO"] + "</MemberNO>");
                xml.Append("<WareHouseCode>" + dr["仓库编号"] + "</WareHouseCode>");
                xml.Append("<SaleOrderCode>" + dr["订单编码"] + "</SaleOrderCode>");
                xml.Append("<infoType>" + dr["infoType"] + "</infoType>");
                xml.Append("<infoContent>" + dr["infoContent"] + "</infoContent>");
                xml.Append("<remark>" + dr["订单备注"] + "</remark>");
                xml.Append("</CancelOrder>");
                model.DateXml = xml.ToString();
                model = PostHtml(model, key);
                ClsErrorEx clErr = new ClsErrorEx(dr["订单编码"].ToString(), model.ReturnMsg, UserName, DBSwitch);

                this.SetDr(dr, model.ReturnMsg);
                if (model.ReturnMsg.Replace(" ", "").ToLower().Contains("<success>true</success>"))
                {
                    dr["操作结果"] = "操作成功";
                    countSuccess += 1;
                    // Success is logged as "取消订单更新" with empty barcode and quantity lists.
                    wuliuds.InsertInterOrder(DBSwitch, UserName, "", "取消订单更新", "", "成功", "1", "", "", dr["订单编码"].ToString(), "已导入", PublicCls.storeType, "", "", out errmsg);
                }
                else
                {
                    dr["操作结果"] = this.TranslateReturnMes(GetReason(model.ReturnMsg));
                }
                dtCopy.Clear();
            }
            wuliuds.GetData("", DBSwitch, UserName, "取消订单更新", PublicCls.storeType, "", out errmsg);
            SetProgress(PublicCls.storeType, countSuccess, rowCount, "取消订单同步");
            // The summary is shown once, then again with the log hint when any row did not
            // succeed; with 10 rows and 7 successes the second message reports 3 failures.
            Progress(1, 1, "同步已完成,本次操作成功" + countSuccess + "条,失败" + (rowCount - countSuccess) + "条");
            if (rowCount - countSuccess > 0)
            {
                Progress(1, 1, "同步已完成,本次操作成功" + countSuccess + "条,失败" + (rowCount - countSuccess) + "条,如发生同步错误，详情请查询操作日志");
            }
        }

        /// <summary>
        /// 取消入出库单
        /// </summary>
        /// <param name="dtList"></param>
        public void FW_OutInStoreCancel(DataTable dtList)
        {
            int rowIndex = 0;
            int countSuccess = 0;
            int rowCount = dtList.Rows.Count;
            if (rowCount == 0) return;
            PublicCls.tableAddColumn(ref dtList, "操作结果", typeof(string));

            Model model = new Model();
            DataTable dtCopy = dtList.Clone();
            foreach (DataRow dr in dtList.Rows)
            {
                rowIndex += 1;
                Progress(rowCount, rowIndex, string.Format("当前第{0}条，共{1}条", rowIndex, rowCount));

                StringBuilder xml = new StringBuilder();
                xml.Append("<CancelStock>");
                // The column is named "MemberNo" here; DataRow lookup by name falls back to a
                // case-insensitive match, so a "MemberNO" column is found as long as no two
                // columns differ only in case.
                xml.Append("<MemberNO>" + dr["MemberNo"] + "</MemberNO>");
                xml.Append("<WareHouseCode>" + dr["仓库编号"] + "</WareHouseCode>");
                xml.Append("<syncId>" + dr["出入库单号"] + "</syncId>");
                xml.Append("<ActionType>" + dr["ActionType"] + "</ActionType>");
                xml.Append("<remark>" + dr["备注"] + "</remark>");
                xml.Append("</CancelStock>");

                model.DateXml = xml.ToString();
                model = PostHtml(model, key);
                ClsErrorEx clErr = new ClsErrorEx(dr["出入库单号"].ToString(), model.ReturnMsg, UserName, DBSwitch);

                this.SetDr(dr, model.ReturnMsg);
                if (model.ReturnMsg.Replace(" ", "").ToLower().Contains("<success>true</success>"))
                {
                    dr["操作结果"] = "操作成功";
                    countSuccess += 1;
                    // Success is logged as "出入库单更新" with empty barcode and quantity lists, the
                    // same label used by FW_SyncStore.
                    wuliuds.InsertInterOrder(DBSwitch, UserName, "", "出入库单更新", "", "成功", "1", "", "", dr["出入库单号"].ToString(), "已导入", PublicCls.storeType, "", "", out errmsg);
                }
                else
                {
                    dr["操作结果"] = this.TranslateReturnMes(GetReason(model.ReturnMsg));
                }
                dtCopy.Clear();
            }
            wuliuds.GetData("", DBSwitch, UserName, "出入库单更新", PublicCls.storeType, "", out errmsg);
            SetProgress(PublicCls.storeType, countSuccess, rowCount, "出入库单更新");
            Progress(1, 1, "同步已完成,本次操作成功" + countSuccess + "条,失败" + (rowCount - countSuccess) + "条");
            if (rowCount - countSuccess > 0)
            {
                Progress(1, 1, "同步已完成,本次操作成功" + countSuccess + "条,失败" + (rowCount - countSuccess) + "条,如发生同步错误，详情请查询操作日志");
            }
        }

        /// <summary>
        /// 退货订单
        /// </summary>
        /// <param name="dtList"></param>
        /// <param name="dtItem"></param>
        public void FW_OrderBock(DataTable dtList, DataTable dtItem)
        {
            int rowIndex = 0;
            int countSuccess = 0;
            int rowCount = dtList.Rows.Count;
            if (rowCount == 0) return;
            PublicCls.tableAddColumn(ref dtList, "操作结果", typeof(string));
            Model model = new Model();
            foreach (DataRow dr in dtList.Rows)
            {
                rowIndex += 1;
                // Return items are matched to the header by 退货单号; headers without items are marked
                // "没有明细" and skipped.
                DataRow[] drsProduct = dtItem.Select("退货单号='" + dr["退货单号"] + "'");
                if (drsProduct.Length == 0)
                {
                    dr["操作结果"] = "没有明细";
                    continue;
                }
                Progress(rowCount, rowIndex, string.Format("当前第{0}条，共{1}条", rowIndex, rowCount));
                StringBuilder xml = new StringBuilder();
                xml.Append("<RequestReturnOrderInfoPaging>");
                xml.Append("<MemberNO>" + dr["MemberNO"] + "</MemberNO>");
                xml.Append("<WareHouseCode>" + dr["仓库编号"] + "</WareHouseCode>");//要退的发网仓编号
                xml.Append("<ReturnId>" + dr["退货单号"] + "</ReturnId>"); //对应退货单号
                // 订单编号 fills both SaleOrderCode and Deliver_ID.
                xml.Append("<SaleOrderCode>" + dr["订单编号"] + "</SaleOrderCode>");
                xml.Append("<Deliver_ID>" + dr["订单编号"] + "</Deliver_ID>");
                xml.Append("<Transportnum>" + dr["退回运单号"] + "</Transportnum>");
                xml.Append("<Transportname>" + dr["退回快递公司"] + "</Transportname>");

                xml.Append("<items>");
                for (int x = 0; x < drsProduct.Length; x++)
                {
                    xml.Append("<item>");
                    xml.Append("<SpuCode>" + drsProduct[x]["商品条形码"] + "</SpuCode>");
                    xml.Append("<ItemCount>" + drsProduct[x]["退货数量"] + "</ItemCount>");
                    xml.Append("</item>");
                }
                xml.Append("</items>");
                xml.Append("<remark>" + dr["备注"] + "</remark>");
                xml.Append("</RequestReturnOrderInfoPaging>");
                model.DateXml = xml.ToString();
                model = PostHtml(model, key);
                ClsErrorEx clErr = new ClsErrorEx(dr["退货单号"].ToString(), model.ReturnMsg, UserName, DBSwitch);
                SetDr(dr, model.ReturnMsg);
                // Only lower-casing is applied here, so a success element containing spaces is not
                // recognised.
                if (model.ReturnMsg.ToLower().Contains("<success>true</success>"))
                {
                    countSuccess += 1;
                    dr["操作结果"] = "操作成功";
                    wuliuds.InsertInterOrder(DBSwitch, UserName, "", "退货更新", "", "成功", "1", "", "", dr["退货单号"].ToString(), "已导入", PublicCls.storeType
                        , getStringFenge(drsProduct, "商品条形码"), getStringFenge(drsProduct, "退货数量"), out errmsg);
                }
                else
                {
                    dr["操作结果"] = this.TranslateReturnMes(GetReason(model.ReturnMsg));
                }
            }
            // The closing GetData call uses "退货订单更新", while per-row entries above use "退货更新".
            wuliuds.GetData("", DBSwitch, UserName, "退货订单更新", PublicCls.storeType, "", out errmsg);
            SetProgress(PublicCls.storeType, countSuccess, rowCount, "退货单同步");
            Progress(1, 1, "同步已完成,本次操作成功" + countSuccess + "条,失败" + (rowCount - countSuccess) + "条,如发生同步错误，详情请查询操作日志");
        }

        /// <summary>
        /// 构造XML
        /// </summary>
        /// <param name="xmlName"></param>
        /// <param name="dt_List"></param>
        /// <param name="dt_Item"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private Model CreateXML(string primaryKey, string xmlName, Model model, DataTable dt_List, DataTable dt_Item
, int startIndex, int endIndex, string key)
        {
            // Puts the tables, index range and key column on the model for MakeXML, then posts the
            // assembled XML through PostHtml.
            MakeXML mkXml = new MakeXML();
            model.DtblList = dt_List;
            model.DtblItem = dt_Item;
            model.StartIndex = startIndex;
            model.PrimaryKey = primaryKey;
            model.endIndex = endIndex;

            // xmlName must contain a dot: "Order.xml" gives the template name "Order", while a
            // name without a dot makes Substring throw.
            string xmlTempName = xmlName.Substring(0, xmlName.LastIndexOf('.'));
            // The file is looked up under UserData\<PublicCls.storeType>\ below the current
            // working directory, so the result depends on where the process was started.
            model.Path = Directory.GetCurrentDirectory() + "\\UserData\\" + PublicCls.storeType + "\\" + xmlName;
            //如果XML文件不存在，则先根据临时表生成文件
            if (!File.Exists(model.Path))
            {
                // Template rows come from wuliuds.GetXmlTempTable for the store type and the name
                // without extension.
                DataTable dtXmlTemp = wuliuds.GetXmlTempTable(PublicCls.storeType, xmlTempName);
                model.DtXml = dtXmlTemp;
                mkXml.CreateXmlTemp(model);
            }
            // The model returned here is what gets posted, and PostHtml sends its DateXml field as
            // the body.
            model = mkXml.AssembleXMLOjbect(model);

            return PostHtml(model, key);
        }

        /// <summary>
        /// 使用Post方式访问URL
        /// </summary>
        /// <param name="model"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private Model PostHtml(Model model, string key)
        {
            MakeUrl makeUrl = new MakeUrl();
            StringBuilder collParameters = new StringBuilder();
            // The request body is exactly model.DateXml; GetDic adds the digest around it.
            collParameters.Append(model.DateXml);
            Dictionary<string, string> dicParams = GetDic(collParameters.ToString(), key);
            model.Method = "post";
            // Content type and encoding both declare GBK, while the digest in GetDic is computed
            // over UTF-8 bytes of the XML and key.
            model.HttpContentType = "application/x-www-form-urlencoded; charset=GBK";
            model.Params = dicParams;
            model.Url = url;
            model.Encoding = Encoding.GetEncoding("GBK");
            // The model returned by PostUrl replaces the one passed in, and callers read ReturnMsg
            // from it.
            model = makeUrl.PostUrl(model);
            return model;
        }

        private Dictionary<string, string> GetDic(string xml, string key)
        {
            // The digest is Md5Hex of the XML followed directly by the key, with no separator.
            string sign = Md5Hex(xml + key);
            Dictionary<string, string> dicParams = new Dictionary<string, string>();
            // Three form fields are sent: data_Isdigest set to "Y", the raw XML in
            // logistics_interface and the hex digest in data_digest.
            dicParams.Add("data_Isdigest", "Y");
            dicParams.Add("logistics_interface", xml);
            dicParams.Add("data_digest", sign);
            return dicParams;
        }

        public string Md5Hex(string str)
        {
            string hex = "";
            MD5 md5 = MD5.Create();
            // MD5 yields 16 bytes, so the result is always 32 upper-case hex characters.
            byte[] hashedDataBytes = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
            for (int i = 0; i < hashedDataBytes.Length; i++)
            {
                // ToString("X") prints bytes below 16 as one digit, so a leading zero is added:
                // 0x0A becomes "0A" while 0xAB stays "AB".
                if (hashedDataBytes[i] < 16)
                {
                    hex += "0" + hashedDataBytes[i].ToString("X");
                }
                else
                {
                    hex += hashedDataBytes[i].ToString("X");
                }
            }
            return hex;
        }

        private void SetDr(DataRow dr, string xml)
        {
            // Does nothing unless the row's table has both 操作结果 and 错误信息; the sync methods add
            // only 操作结果, so 错误信息 must arrive with the input table.
            if (!dr.Table.Columns.Contains("操作结果") || !dr.Table.Columns.Contains("错误信息")) return;
            if (xml.Replace(" ", "").ToLower().Contains("<success>true</success>"))
            {
                dr["操作结果"] = "成功";
            }
            else
            {
                // An explicit false reply stores the raw reason text; any other reply, such as one
                // without a success element, stores the translated reason.
                if (xml.Replace(" ", "").ToLower().Contains("<success>false</success>"))
                {
                    dr["操作结果"] = "失败";
                    dr["错误信息"] = GetReason(xml);
                }
                else
                {
                    dr["操作结果"] = "失败";
                    dr["错误信息"] = this.TranslateReturnMes(GetReason(xml));
                }
            }
        }

        private string GetReason(string xml)
        {
            // Uses the first <reason> and first </reason>; 8 is the length of "<reason>".
            int beginIndex = xml.IndexOf("<reason>");
            int endIndex = xml.IndexOf("</reason>");
            // When either tag is missing or the closing tag starts before the content would, the
            // whole reply is returned; for "<reason>S03</reason>" begin is 0, end is 11 and
            // Substring(8, 3) yields "S03".
            if (beginIndex < 0 || endIndex < beginIndex + 8) return xml;
            return xml.Substring(beginIndex + 8, endIndex - beginIndex - 8);
        }

        private void Setdr(DataRow dr, string xml)
        {
            DataSet ds = new DataSet();
            try
            {
                // The reply is encoded as UTF-8 and loaded with DataSet.ReadXml, which turns
                // repeated elements such as product into a table of rows.
                byte[] bytes = Encoding.GetEncoding("utf-8").GetBytes(xml);
                MemoryStream stream = new MemoryStream(bytes);
                ds.ReadXml(stream);
            }
            catch
            {
                // Any parse failure marks the row "错误" and stores the raw reply in 错误信息.
                dr["操作结果"] = "错误";
                dr["错误信息"] = xml;
                return;
            }
            // Only the first product row is read, matching the single spuCode FW_StoreInfo sends;
            // Amount, RemainAmount and Remark must exist as columns there or the indexer throws.
            if (ds.Tables.Contains("product") && ds.Tables["product"].Rows.Count > 0)
            {
                dr["库存数"] = ds.Tables["product"].Rows[0]["Amount"].ToString();
                dr["可销售库存数"] = ds.Tables["product"].Rows[0]["RemainAmount"].ToString();
                dr["备注"] = ds.Tables["product"].Rows[0]["Remark"].ToString();
                dr["操作结果"] = "成功";
            }
            else
            {
                // Without product data the reason is translated and the row marked failed.
                dr["错误信息"] = this.TranslateReturnMes(GetReason(xml));
                dr["操作结果"] = "失败";
            }
        }

        private string TranslateReturnMes(string code)
        {
            // Codes not listed, including whole reply text passed through by GetReason, are
            // returned unchanged; the match is case-sensitive, so "s03" is not translated.
            string msg = code;
            switch (code)
            {
                case "S01": msg = "非法的XML格式"; break;
                case "S02": msg = "非法的数字签名"; break;
                case "S03": msg = "非法的会员号"; break;
                case "S04": msg = "非法的通知类型"; break;
                case "S05": msg = "非法的通知内容"; break;
                case "S07": msg = "系统异常，请重试"; break;
                case "S09": msg = "非法的订单编号"; break;
                case "S10": msg = "非法的物流公司"; break;
                case "S11": msg = "非法的商户编号"; break;
                case "S12": msg = "非法的产品编号"; break;
                case "S13": msg = "该出/入库单已存在"; break;
                case "S14": msg = "该订单为合单退货，且已有订单退货被处理，发网目前不支持一个合单分时段退货。"; break;
                case "S15": msg = "该分页已存在"; break;
                case "S16": msg = "该单据队列处理中，稍等再取消"; break;
                // S17 maps to an empty string, which leaves the result column blank.
                case "S17": msg = ""; break;

                // Per their messages, the S codes cover format, signature and identifier checks,
                // and the B codes refuse an action because of the order's or note's current state.
                case "B11": msg = "不能进行操作，当前状态：订单取消或者关闭"; break;
                case "B12": msg = "不能进行操作，订单已发货"; break;
                case "B13": msg = "订单不存在"; break;
                case "B14": msg = "该出/入库单已处理"; break;
                case "B15": msg = "该发货单已合单,不能取消"; break;
            }
            return msg;
        }
    }
}
