/*
 * Pushes stock quantities to the remote dangdang.item.stock.update API and records each outcome on
 * the caller's data rows. ItemInit must run first, because it loads app_key, secrets and session
 * into fields that UpdateSKU copies into every request. UpdateUpDownInfo walks the first table of
 * a DataSet and decides per row whether to push the 图片库存 quantity, push 0 or skip an unchanged
 * row, calling UpdateSKU for each push. The manual methods call UpdateSKU for one row without that
 * change tracking. GetXMLNodeValue reads the operation text that decides each result string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DortaRo.Common;
using System.Data;
using System.Xml;
using DortaRo;
using System.Windows.Forms;

namespace SolnoRix
{
    /// <summary>
    /// 上下架(更新库存)
    /// </summary>
    public class AutoUpDownFrame : EdbDataCheck, IAutoUpDownFrame
    {
        #region 初始化
        /// <summary>
        /// Credentials filled by ItemInit and read by UpdateSKU; they stay empty until ItemInit
        /// runs, and TryGetValue sets a field to null when its key is missing from the loaded
        /// dictionary.
        /// </summary>
        string secrets = string.Empty;
        string app_key = string.Empty;
        string session = string.Empty;
        #endregion

        #region 上下架库存
        /// <summary>
        /// 自动上下架
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="runbatch"></param>
        /// <returns></returns>
        public Dictionary<string, string> ItemInit(DataRow dr, string runbatch)
        {
            // Set is inherited from EdbDataCheck and receives the shop row, the operation label
            // 上下架 and the batch before the credentials are read.
            Set(dr, "上下架", runbatch);

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic = Init.InitDefaultList(dr);
            // A missing key leaves the field null, and UpdateSKU then puts that null into its
            // request dictionary.
            dic.TryGetValue("app_key", out app_key);
            dic.TryGetValue("secrets", out secrets);
            dic.TryGetValue("session", out session);
            return dic;
        }

        /// <summary>
        ///  自动上下架(更新库存)
        /// </summary>
        /// <param name="dr">数据行</param>
        /// <param name="upData">数据集合</param>
        /// <param name="filepath1">XML文件路径</param>
        /// <param name="errmsg">错误信息</param>
        /// <returns></returns>
        public DataSet UpdateUpDownInfo(DataRow dr, DataSet upData, string runbatch, out string filepath1, out string errmsg)
        {
            // The credentials are reloaded on every call, so the fields UpdateSKU uses are filled
            // before any row is pushed.
            ItemInit(dr, runbatch);
            filepath1 = filepath;
            errmsg = "";
            string strResult = string.Empty;

            // A null DataSet, one with no tables or an empty first table is returned unchanged,
            // with an empty errmsg.
            if (upData != null && upData.Tables.Count > 0 && upData.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < upData.Tables[0].Rows.Count; i++)
                {
                    // errmsg and strResult are reset for each row, so after the loop errmsg holds
                    // only the last row's error.
                    errmsg = "";
                    strResult = string.Empty;
                    DataRow dr_data = upData.Tables[0].Rows[i];
                    // Each column read here must exist or the DataRow indexer throws; a DBNull
                    // value converts to an empty string.
                    string items = dr_data["商品数字id"].ToString();
                    string properties = dr_data["商品属性"].ToString();
                    string quantity = dr_data["图片库存"].ToString();
                    string barcode = dr_data["条形码"].ToString();
                    string upDownItemStatus = "";

                    // A row counts as unchanged only when 自动上下架状态 is 默认更新 and the stored text
                    // equals the current quantity text exactly; stored 5 and current 5 skips the
                    // push, while stored 5 and current 5.0 would push.
                    if (dr_data["自动上下架状态"].ToString() == "默认更新" && dr_data["上次更新数量"].ToString() == quantity)
                    {
                        upDownItemStatus = "默认更新";//商品状态没有变化            
                    }
                    // The quantity is recorded before the call and restored if the push does not
                    // succeed, so the next pass compares against the last pushed value.
                    object lastQuantity = dr_data["上次更新数量"];
                    dr_data["上次更新数量"] = quantity.ToString();

                    // Without a 是否启用上下架 column the row is treated as enabled.
                    string is_updown = "1";
                    if (dr_data.Table.Columns.Contains("是否启用上下架")) is_updown = dr_data["是否启用上下架"].ToString();

                    // 可以上架 pushes the real quantity and 下架 pushes 0, both only when enabled; with
                    // the switch at 0 the quantity is pushed whatever 操作类型 says. Any other
                    // combination makes no call and leaves 操作结果 empty.
                    if (dr_data["操作类型"].ToString() == "可以上架" && is_updown == "1")
                    {
                        if (upDownItemStatus != "默认更新")
                        {
                            strResult = UpdateSKU(items, properties, quantity, barcode, out errmsg);
                            // Any result other than 更新成功, including an error text or an empty
                            // result, restores the previous 上次更新数量.
                            if (strResult != "更新成功") dr_data["上次更新数量"] = lastQuantity;
                            // UpdateSKU reports a missing item with a text containing 网店已不存在, and
                            // that text is kept in 存在状态.
                            if (strResult.Contains("网店已不存在"))
                            {
                                dr_data["存在状态"] = strResult;
                            }
                        }
                        else if (upDownItemStatus == "默认更新")
                            strResult = "默认更新,库存没有变化";

                    }
                    else if (dr_data["操作类型"].ToString() == "下架" && is_updown == "1") //下架
                    {
                        // The stored quantity is set to 0 before the check; on the unchanged path
                        // no call follows, so the 0 stays, and after a failed push it is restored
                        // to lastQuantity.
                        dr_data["上次更新数量"] = "0";
                        if (upDownItemStatus != "默认更新")
                        {
                            strResult = UpdateSKU(items, properties, "0", barcode, out errmsg);
                            if (strResult != "更新成功") dr_data["上次更新数量"] = lastQuantity;
                            if (strResult.Contains("网店已不存在"))
                            {
                                dr_data["存在状态"] = strResult;
                            }
                        }
                        else if (upDownItemStatus == "默认更新")
                            strResult = "默认更新,库存没有变化";
                    }
                    else if (is_updown == "0")
                    {
                        // With the switch at 0 the unchanged check still applies, so an unchanged
                        // row makes no call.
                        if (upDownItemStatus == "默认更新")
                            strResult = "默认更新,库存没有变化";
                        else
                        {
                            //对方商品没开启设置，还是直接同步库存
                            strResult = UpdateSKU(items, properties, quantity, barcode, out errmsg);
                            if (strResult != "更新成功") dr_data["上次更新数量"] = lastQuantity;
                            if (strResult.Contains("网店已不存在"))
                            {
                                dr_data["存在状态"] = strResult;
                            }
                        }
                    }

                    // Every row gets its outcome written, whichever branch ran.
                    dr_data["操作结果"] = strResult;
                    // The message reports 图片库存 as the quantity even for 下架, where 0 was the value
                    // pushed.
                    downInfoHandler.PostMsg(downLoaderInfo, "", Operation, string.Format("条形码{0}类型{1}数量{2}结果{3}", barcode, dr_data["操作类型"].ToString(), quantity, strResult), "", "");
                }
            }
            // The same DataSet instance is returned, with its rows changed in place.
            return upData;
        }



        /// <summary>
        /// 更新库存
        /// </summary>
        /// <returns></returns>        
        public string UpdateSKU(string num_iid, string properties, string quantity, string outer_id, out string errMsg)
        {
            string res = string.Empty;

            // Both log path arguments passed to RetryApi use this same name built on the inherited
            // filepath.
            string strFilepath = filepath + "当当同步库存";
            string strFilename = filepath + "当当同步库存";
            errMsg = string.Empty;

            StringBuilder result = new StringBuilder();
            string err = string.Empty;
            string method = "dangdang.item.stock.update";
            Dictionary<string, string> req_dic = new Dictionary<string, string>();

            // The request carries the three credentials, the method name, oit set to outer_id (the
            // barcode at every caller shown) and stk set to the quantity text.
            req_dic["app_key"] = app_key;
            req_dic["secrets"] = secrets;
            req_dic["session"] = session;
            req_dic["method"] = method;
            req_dic["oit"] = outer_id;
            req_dic["stk"] = quantity;

            // retryMax and both log paths are passed through to RetryApi; its text response is the
            // only input to the checks below.
            result.Append(JsonRestClient.RetryApi(req_dic, "GET", method, retryMax, strFilepath, strFilename, null, out err));

            // A non-empty text from CheckResponseError becomes 执行错误，followed by that text, and
            // errMsg stays empty on this path.
            string check_str = Check.CheckResponseError(result.ToString());
            if (!string.IsNullOrEmpty(check_str))
            {
                res = string.Format("执行错误，{0}", check_str);
            }
            else
            {
                string response_xml = result.ToString();
                // A response with no operation text anywhere leaves res empty, which
                // UpdateUpDownInfo treats as a failure and restores 上次更新数量.
                if (response_xml.Contains("operation"))
                {
                    string operations = GetXMLNodeValue(response_xml, "operation");
                    // The operation text is searched, not compared, so any message containing 成功
                    // counts as 更新成功.
                    if (operations.Contains("成功"))
                    {
                        res = "更新成功";
                    }
                    else if (operations.Contains("商品不存在"))
                    {
                        // This fixed text contains 网店已不存在, which every caller checks to set 存在状态;
                        // errMsg stays empty here.
                        res = "软件产品，网店已不存在";  //只有这个是 网店已不存在
                    }
                    else
                    {
                        // Any other operation text, including 没有找到节点 from GetXMLNodeValue, is
                        // returned and also copied to errMsg.
                        res = operations;
                        errMsg = res;
                    }
                }
            }

            return res;
        }




        /// <summary>
        /// Builds a status request for one item, with itemID set to num_iid and productStatus set
        /// to type, and saves it as updownReport.xml under filepath before POSTing
        /// dangdang.items.status.update. On success it returns type followed by 成功, for example
        /// 上架成功. Every failure text is also copied to errMsg.
        /// </summary>
        private string GetResponse(string type, string quantity, string num_iid, out string errMsg)
        {
            string result = string.Empty;
           
            string strFilepath = filepath + "GetResponse_DangDang";
            string filename_list = filepath + "GetResponse_DangDang_list";
            errMsg = string.Empty;

            StringBuilder responsexml = new StringBuilder();
            XmlDocument requestXML = new XmlDocument();

            XmlNode xmldecl = requestXML.CreateXmlDeclaration("1.0", "GBK", null);
            requestXML.AppendChild(xmldecl);

            XmlNode requestNode = requestXML.CreateElement("request");
            XmlElement ProductInfoList = requestXML.CreateElement("ProductInfoList");
            XmlElement ProductInfo = requestXML.CreateElement("ProductInfo");

            XmlElement itemIDxml = requestXML.CreateElement("itemID");
            itemIDxml.InnerText = num_iid;
            XmlElement productStatusxml = requestXML.CreateElement("productStatus");
            productStatusxml.InnerText = type;


            ProductInfo.AppendChild(itemIDxml);
            ProductInfo.AppendChild(productStatusxml);

            ProductInfoList.AppendChild(ProductInfo);

            requestNode.AppendChild(ProductInfoList);

            requestXML.AppendChild(requestNode);
            requestXML.Save(filepath + "updownReport.xml");

            string error = string.Empty;
            Dictionary<string, string> req_dic = new Dictionary<string, string>();
            string method = "dangdang.items.status.update";
            req_dic["method"] = method;

            responsexml.Append(JsonRestClient.RetryApi(req_dic, "POST", method, retryMax, strFilepath, filename_list, "", out error));

            //当出现网络错误，API就会返回错误信息，需要判断返回值            
            if (responsexml.Length > 10)
            {
                string response_xml = responsexml.ToString();
                // Any occurrence of error or Error in the raw text takes the error path, even when
                // an operation node is present.
                if (response_xml.Contains("error") || response_xml.Contains("Error"))
                {   //接口返回异常

                    if (response_xml.Contains("operation"))
                    {
                        result = GetXMLNodeValue(response_xml, "operation");
                        errMsg = result;
                    }
                    else
                    {
                        result = "接口调用错误:无节点(operation)";
                        errMsg = result;
                    }

                }
                else
                {
                    // A response without those words must contain both ItemIDInfo and operation;
                    // each missing piece gives its own fixed 接口调用错误 message.
                    if (response_xml.Contains("ItemIDInfo"))
                    {
                        if (response_xml.Contains("operation"))
                        {
                            if (GetXMLNodeValue(response_xml, "operation").Contains("成功"))
                                result = type + "成功";
                            else
                            {
                                result = GetXMLNodeValue(response_xml, "operation");
                                errMsg = result;
                            }
                        }
                        else
                        {
                            result = "接口调用错误:无节点(operation)";
                            errMsg = result;
                        }
                    }
                    else
                    {
                        result = "接口调用错误:无节点(ItemIDInfo)";
                        errMsg = result;
                    }
                }
            }
            else
            {   //请求API出现错误   
                // Reached when the response has 10 characters or fewer; an empty response with
                // error text X yields X接口调用错误.
                result = errMsg = error + "接口调用错误";
            }
            return result;
        }
        #endregion

        #region 自动上下架
        /// <summary>
        /// 上架
        /// </summary>
        /// <param name="num_iid"></param>
        /// <param name="num"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public string UpItem(string num_iid, string num, out string errMsg)
        {
            string result = string.Empty;
            // No API call is made: the method returns an empty string, sets a fixed not-supported
            // message and reports progress 1 of 1 with that notice; DownItem below works the same
            // way.
            errMsg = "当当暂不支持上下架";
            downInfoHandler.Progress(downLoaderInfo, 1, 1, "上架功能暂不支持！", "", "", "", "");
            return result;
        }

        /// <summary>
        ///  下架
        /// </summary>
        /// <param name="num_iid"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public string DownItem(string num_iid, out string errMsg)
        {
            string result = string.Empty;
            errMsg = "当当暂不支持上下架";
            downInfoHandler.Progress(downLoaderInfo, 1, 1, "下架功能暂不支持！", "", "", "", "");
            return result;
        }


        /// <summary>
        /// 获取xml节点值
        /// </summary>
        /// <param name="responseXML"></param>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public string GetXMLNodeValue(string responseXML, string nodeName)
        {
            string result = string.Empty;
            // GetNodeList is inherited; only the first matching node's InnerText is used, and no
            // match returns 没有找到节点, which callers do not treat as success.
            XmlNodeList list = GetNodeList(responseXML, nodeName);
            if (list.Count > 0)
            {
                result = list[0].InnerText;
            }
            else
            {
                result = "没有找到节点";
            }
            return result;
        }
        #endregion

        #region 手动上下架
        /// <summary>
        /// 手动上架
        /// </summary>
        /// <returns></returns>
        public string ItemInformation(DataRow dr, out string errMsg)
        {
            string res = "";
            errMsg = "";
            try
            {                
                // Unlike UpdateUpDownInfo, this pushes 图片库存 directly, with no unchanged check and
                // no 上次更新数量 bookkeeping.
                string items = dr["商品数字id"].ToString();
                string barcode = dr["条形码"].ToString();
                string quantity = dr["图片库存"].ToString();
                string properties = dr["商品属性"].ToString();
                res = UpdateSKU( items, properties, quantity, barcode, out errMsg);
                if (res.Contains("网店已不存在"))
                {
                    dr["存在状态"] = res;
                }
            }
            catch (Exception ex)
            {
                // An exception, for example a missing column, is logged to a file in the
                // application's startup folder, and res is returned as it stood, usually empty.
                Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\当当手动上架bug.log", false);
            }
            return res;
        }

        /// <summary>
        /// 手动下架
        /// </summary>
        /// <returns></returns>
        public string DownItemInformation(DataRow dr, out string errMsg)
        {
            string res = "";
            errMsg = "";
            try
            {
                string items = dr["商品数字id"].ToString();
                string barcode = dr["条形码"].ToString();
                string quantity = dr["图片库存"].ToString();
                string properties = dr["商品属性"].ToString();
                // 上次更新数量 is set to 0 before the push and is kept whatever UpdateSKU returns.
                dr["上次更新数量"] = "0";                
                res = UpdateSKU(items, properties, "0", barcode, out errMsg);
                if (res.Contains("网店已不存在"))
                {
                    dr["存在状态"] = res;
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\当当手动下架bug.log", false);
            }
            return res;
        }

        /// <summary>
        /// 手动同步库存
        /// </summary>
        /// <returns></returns>
        public string UpItemSku(DataRow dr, out string errMsg)
        {
            string res = "";
            errMsg = "";
            try
            {
                string items = dr["商品数字id"].ToString();
                string properties = dr["商品属性"].ToString();
                string quantity = dr["图片库存"].ToString();
                string barcode = dr["条形码"].ToString();
                // properties is passed as an empty string here, while quantity and barcode come
                // from the row as in the other manual methods.
                res = UpdateSKU( items, "", quantity, barcode, out errMsg);
                if (res.Contains("网店已不存在"))
                {
                    dr["存在状态"] = res;
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\当当同步库存bug.log", false);
            }
            return res;
        }
        #endregion
    }
}
