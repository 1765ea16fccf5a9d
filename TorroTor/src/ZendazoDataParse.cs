/*
 * Maps API replies into DataTable rows using dictionaries whose keys are column names and whose
 * values are source paths or keys. AddList and AddInfo build one row per XML node or JSON object,
 * with Split joining looked-up values and operator tokens into a string. ParseJson fills one order
 * row from an XML document and adds a detail row per product node through GetInfoOutXML, which
 * derives quantity, discount and paid amount. Static lookups filled on first use pick conversions:
 * columns named in moneyDic go through GetMoney, those in timeDic through GetTime, and OpDic holds
 * Split's literal tokens. Most parse errors are swallowed or logged, leaving fields unset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml;
using DortaRo;
using DortaRo.Common;
namespace TorroTor
{
    public class ZendazoDataParse : DortaRo.ZendazoDataCheck
    {
        /// <summary>
        /// Only the keys are read: they name the destination columns whose text goes through
        /// GetMoney (this one) or GetTime (timeDic).
        /// </summary>
        private static Dictionary<string, string> moneyDic;
        private static Dictionary<string, string> timeDic;
        private static readonly object dicLock = new object();

        #region Echo解析方式

        /// <summary>
        /// Reads result.nodeName from the JSON reply as an integer; an empty reply, a missing
        /// result or node, or unparsable text all give 0, e.g. {"result":{"total":"25"}} with
        /// nodeName total gives 25.
        /// </summary>
        public static int Gettotalcount(string responeData, string nodeName)
        {
            try
            {
                int total = 0;
                if (string.IsNullOrEmpty(responeData))
                    return 0;
                JSONConvert1 json = new JSONConvert1();
                JSONObject1 JsonObj = json.DeserializeObject(responeData);
                JSONObject1 root = JsonObj["result"] as JSONObject1;
                string valueStr = root[nodeName].ToString();

                int.TryParse(valueStr, out total);
                return total;
            }
            catch
            {
                return 0;
            }

        }

        public static void AddList(DataTable dt, String responeData, String parentNode, String nodeName, Dictionary<string, string> dic)
        {
            if (string.IsNullOrEmpty(responeData))
            {
                return;
            }
            else
            {
                // The XPath parentNode/nodeName starts at the document, so parentNode must name
                // the root element; malformed XML is only written to the console and adds no rows.
                String nodesName = parentNode + "/" + nodeName;
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(responeData);
                    XmlNodeList nodeLst = doc.SelectNodes(nodesName);
                    AddInfo(dt, nodeLst, dic);
                }
                catch (XmlException xe)
                {
                    Console.WriteLine(String.Format("Read XML File Error:{0}{1}", xe.Message, xe.StackTrace));
                }
            }
        }
        public static void AddInfo(DataTable dt, XmlNodeList list, Dictionary<string, string> dic)
        {
            // Every node adds a row, even when no column matched; a field whose value the column
            // rejects is skipped by the empty catch.
            foreach (XmlNode child in list)
            {
                DataRow dr = dt.NewRow();
                foreach (var item in dic)
                {
                    try
                    {
                        if (dt.Columns.Contains(item.Key))//字段存在才可以赋值
                            dr[item.Key] = Split(item.Value, child);
                    }
                    catch
                    {

                    }
                }
                dt.Rows.Add(dr);
            }
        }

        private static string Split(string nodeNames, XmlNode obj)
        {
            #region 配置运算实体
            // OpDic is filled on first use with the seven literal tokens; both Split overloads
            // share this check.
            if (OpDic.Count == 0)
            {
                string[] ops = new string[] { "(", ")", "+", "-", "*", "/", "100" };
                foreach (var item in ops)
                {
                    ZendazoInit.DicAdd(OpDic, item, item);
                }
            }
            #endregion
            // Tokens are comma-separated: the operator tokens, 100 and a lone space are copied as
            // they are, empty tokens are skipped, and the rest are XPath paths whose first match's
            // InnerText is appended, e.g. "fee,/,100" with fee 250 gives "250/100". The expression
            // is returned as text and not evaluated.
            string[] arrStr = nodeNames.Split(',');
            StringBuilder sb = new StringBuilder();
            foreach (var item in arrStr)
            {
                if (OpDic.ContainsKey(item) || item.Equals(" "))
                { sb.Append(item); continue; }
                if (string.IsNullOrEmpty(item)) continue;
                if (obj.SelectSingleNode(item) != null)
                    sb.Append(obj.SelectSingleNode(item).InnerText);
            }
            return sb.ToString();
        }




        /// <summary>
        /// 解析json
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="nodeLstTrade"></param>
        /// <param name="dic"></param>
        public static void AddInfo(DataTable dt, JSONArray1 nodeLstTrade, Dictionary<string, string> dic)
        {
            // Same row building as the XML overload, one row per JSON object in the array.
            foreach (JSONObject1 jobj in nodeLstTrade)
            {
                DataRow dr = dt.NewRow();
                foreach (var item in dic)
                {
                    try
                    {
                        if (dt.Columns.Contains(item.Key))//字段存在才可以赋值
                            dr[item.Key] = Split(item.Value, jobj);
                    }
                    catch
                    {

                    }
                }
                dt.Rows.Add(dr);
            }
        }

        private static string Split(string nodeNames, JSONObject1 obj)
        {
            #region 配置运算实体
            if (OpDic.Count == 0)
            {
                string[] ops = new string[] { "(", ")", "+", "-", "*", "/", "100" };
                foreach (var item in ops)
                {
                    ZendazoInit.DicAdd(OpDic, item, item);
                }
            }
            #endregion
            string[] arrStr = nodeNames.Split(',');
            StringBuilder sb = new StringBuilder();
            foreach (var item in arrStr)
            {
                if (OpDic.ContainsKey(item) || item.Equals(" "))
                { sb.Append(item); continue; }
                if (string.IsNullOrEmpty(item)) continue;
                // Tokens that are not operators are looked up as keys of the object; absent keys
                // add nothing.
                if (obj.ContainsKey(item))
                    sb.Append(obj[item].ToString());
            }
            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// Creates each lookup only while it is null, so later calls change nothing; ParseJson
        /// calls it under dicLock.
        /// </summary>
        private static void Dic()
        {
            if (moneyDic == null)
            {
                moneyDic = new Dictionary<string, string>();
                moneyDic.Add("买家实际支付金额", "");
                moneyDic.Add("买家应付货款", "");
                moneyDic.Add("买家应付邮费", "");
                moneyDic.Add("优惠金额", "");
                moneyDic.Add("总金额", "");
                moneyDic.Add("单价", "");
                moneyDic.Add("价格", "");
            }
            if (timeDic == null)
            {
                timeDic = new Dictionary<string, string>();
                timeDic.Add("发货时间", "");
                timeDic.Add("修改时间", "");
                timeDic.Add("完成时间", "");
                timeDic.Add("订单付款时间", "");
                timeDic.Add("订单创建时间", "");
            }
        }


        #region 解析订单
        /// <summary>
        /// dr_Trade is one row reused for every order node found, so with several nodes later
        /// values overwrite earlier ones, while memos keep appending and detail rows accumulate for
        /// all of them.
        /// </summary>
        public static void ParseJson(DataRow dr_Trade, DataTable dt_TradeInfo
            , String responeData
            , String parentNode
            , String firstNode
            , String productNode
            , String logisticNode
            , Dictionary<string, string> firstDic
            , Dictionary<string, string> secondDic
            , Dictionary<string, string> logisDic
            , string keyValue
            , string keyCol,string filepath_base)
        {
            #region 字典处理
            // The detail threads of one download parse at the same time; the lock keeps the first fill whole.
            lock (dicLock) Dic();
            #endregion
            #region 解析
            // The lookups are ready even when the reply is empty; invalid XML makes LoadXml throw,
            // and nothing here catches it.
            if (string.IsNullOrEmpty(responeData))
                return;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(responeData);
            XmlNodeList nodeLst = doc.SelectNodes(parentNode + "/" + firstNode);//取订单列表

            foreach (XmlNode resue in nodeLst)
            {
                #region 订单表数据解析
                // The MD5 of the whole reply goes into 校验码 on each pass, with the same input every
                // time.
                DortaRo.ZendazoDataCheck.SetMd5Value(dr_Trade, responeData, "校验码");
                foreach (var item in firstDic)
                {
                    var sourName = item.Value;
                    var desName = item.Key;
                    // A mapping applies only when its column exists and its path matches; the
                    // conversion is chosen by the destination column, e.g. text 12345 for a column
                    // listed in moneyDic becomes 123.4500.
                    if (dr_Trade.Table.Columns.Contains(desName) && resue.SelectNodes(sourName).Count != 0)
                    {
                        dr_Trade[desName] = moneyDic.ContainsKey(desName) ? GetMoney(resue.SelectSingleNode(sourName).InnerText.ToString()) : (timeDic.ContainsKey(desName) ? GetTime(resue.SelectSingleNode(sourName).InnerText.ToString()) : resue.SelectSingleNode(sourName).InnerText.ToString());
                    }
                }
                // Presence is tested with logisticNode, but the nodes read are the child elements
                // named logistics; with several, the last one's values win.
                if (resue.SelectNodes(logisticNode).Count != 0)
                {
                    XmlNodeList logisitics = resue.SelectNodes("logistics");
                    foreach (XmlNode logistic in logisitics)
                    {
                        foreach (var item in logisDic)
                        {
                            var sourName = item.Value;
                            var desName = item.Key;
                            if (dr_Trade.Table.Columns.Contains(desName) && logistic.SelectNodes(sourName).Count != 0)
                            {
                                dr_Trade[desName] = logistic.SelectSingleNode(sourName).InnerText.ToString();
                            }
                        }
                    }
                }
                if (resue.SelectNodes("memos").Count != 0 && dr_Trade.Table.Columns.Contains("订单备注"))
                {
                    XmlNodeList memoss = resue.SelectNodes("memos");
                    foreach (XmlNode memos in memoss)
                    {
                        // Remarks of all memos are appended with no separator; a backslash
                        // followed by t becomes three spaces, and backslash-r backslash-n becomes
                        // a real line break.
                        dr_Trade["订单备注"] = dr_Trade["订单备注"].ToString() + memos.SelectSingleNode("remark").InnerText.ToString().Replace("\\t", "   ").Replace("\\r\\n", "\r\n");
                    }
                }
                // 宝贝种类 holds the number of product nodes of this order.
                DortaRo.ZendazoDataCheck.UpdateRowSource(dr_Trade, resue.SelectNodes(productNode).Count.ToString(), "宝贝种类");//宝贝种类取得节点总数
                #endregion
                #region 订单详情表数据解析
                // Detail rows are linked to the order by setting keyCol to keyValue.
                GetInfoOutXML(dt_TradeInfo, resue.SelectNodes(productNode), secondDic, keyCol, keyValue,filepath_base);
                #endregion
            }
            #endregion
        }
        /// <summary>
        /// Builds one detail row per product node. The columns 购买数量, 优惠金额, 系统优惠金额, 买家实付金额, 单价 and
        /// 价格 must exist; if one is missing, the exception ends the loop and is logged to 解析问题
        /// under filepath_base, and rows already added stay.
        /// </summary>
        private static void GetInfoOutXML(DataTable dt_TradeInfo, XmlNodeList arrInfo, Dictionary<string, string> secondDic, string keyCol, string keyValue,string filepath_base)
        {
            try
            {
                foreach (XmlNode item in arrInfo)
                {
                    DataRow dr = dt_TradeInfo.NewRow();
                    dr[keyCol] = keyValue;
                    foreach (var item1 in secondDic)
                    {
                        var sourName = item1.Value;
                        var desName = item1.Key;
                        if (dt_TradeInfo.Columns.Contains(desName) && item.SelectNodes(sourName).Count != 0)
                        {
                            dr[desName] = moneyDic.ContainsKey(desName) ? GetMoney(item.SelectSingleNode(sourName).InnerText.ToString()) : (timeDic.ContainsKey(desName) ? GetTime(item.SelectSingleNode(sourName).InnerText.ToString()) : item.SelectSingleNode(sourName).InnerText.ToString());
                        }
                    }
                    // Quantity is rounded up and unparsable text becomes 0, e.g. 2.3 becomes 3.
                    double counts = Math.Ceiling(ConvertToDouble(dr["购买数量"].ToString()));
                    dr["购买数量"] = counts.ToString();
                    double disCount = ConvertToDouble(dr["优惠金额"].ToString());
                    // The discount is spread per unit, e.g. 1.5000 over 3 units gives 0.5000; with
                    // a quantity of 0 the whole amount is kept.
                    if (counts > 0)
                    {
                        dr["优惠金额"] = (disCount / counts).ToString("f4");
                    }
                    else
                    {
                        dr["优惠金额"] = disCount.ToString("f4");
                    }
                    // 系统优惠金额 keeps the undivided discount.
                    dr["系统优惠金额"] = disCount.ToString("f4");
                    // The per-unit discount is added to the unit price, e.g. 10.0000 + 0.5000
                    // gives 10.5000.
                    dr["买家实付金额"] = (ConvertToDouble(dr["单价"].ToString()) + ConvertToDouble(dr["优惠金额"].ToString())).ToString("0.0000");
                    dr["价格"] = dr["单价"];
                    // The row's MD5 comes from the product node's inner XML.
                    if (dt_TradeInfo.Columns.Contains("MD5"))
                        DortaRo.ZendazoDataCheck.SetMd5Value(dr, item.InnerXml, "MD5");
                    dt_TradeInfo.Rows.Add(dr);
                }
            }
            catch (Exception caseEx)
            {
                Log.WriteLogs("",  "","", caseEx.ToString(), filepath_base + "\\解析问题", false);
            }
        }
        /// <summary>
        /// JSON form of GetInfoOutXML with the same column rules; fields come from object keys
        /// instead of XPath matches.
        /// </summary>
        private static void GetInfo(DataTable dt_TradeInfo, JSONArray1 arrInfo, Dictionary<string, string> secondDic, string keyCol, string keyValue, string filepath_base)
        {
            try
            {
                foreach (JSONObject1 item in arrInfo)
                {
                    DataRow dr = dt_TradeInfo.NewRow();
                    dr[keyCol] = keyValue;
                    foreach (var item1 in secondDic)
                    {
                        var sourName = item1.Value;
                        var desName = item1.Key;
                        if (dt_TradeInfo.Columns.Contains(desName) && item.ContainsKey(sourName))
                        {
                            dr[desName] = moneyDic.ContainsKey(desName) ? GetMoney(item[sourName].ToString()) : (timeDic.ContainsKey(desName) ? GetTime(item[sourName].ToString()) : item[sourName].ToString());
                        }
                    }
                    double counts = Math.Ceiling(ConvertToDouble(dr["购买数量"].ToString()));
                    dr["购买数量"] = counts.ToString();
                    double disCount = ConvertToDouble(dr["优惠金额"].ToString());
                    if (counts > 0)
                    {
                        dr["优惠金额"] = (disCount / counts).ToString("f4");
                    }
                    else
                    {
                        dr["优惠金额"] = disCount.ToString("f4");
                    }
                    dr["系统优惠金额"] = disCount.ToString("f4");
                    dr["买家实付金额"] = (ConvertToDouble(dr["单价"].ToString()) + ConvertToDouble(dr["优惠金额"].ToString())).ToString("0.0000");
                    dr["价格"] = dr["单价"];
                    StringBuilder sb = new StringBuilder();
                    // MD5 input is each key followed by its value text, in the object's
                    // enumeration order, with no separators.
                    foreach (var item2 in item)
                    {
                        sb.Append(item2.Key).Append(item2.Value.ToString());
                    }
                    if (dt_TradeInfo.Columns.Contains("MD5"))
                        DortaRo.ZendazoDataCheck.SetMd5Value(dr, sb.ToString(), "MD5");
                    dt_TradeInfo.Rows.Add(dr);
                }
            }
            catch (Exception caseEx)
            {
                Log.WriteLogs("",  "","", caseEx.ToString(), filepath_base + "\\解析问题", false);
            }
        }
        #endregion
        #region 工具区
        /// <summary>
        /// Unparsable or empty text gives 0, since TryParse leaves the output at its default on
        /// failure.
        /// </summary>
        private static double ConvertToDouble(string value)
        {
            double ret;
            double.TryParse(value, out ret);
            return ret;
        }

        private static Dictionary<string, string> OpDic = new Dictionary<string, string>();//运算符字典
        /// <summary>
        /// 取钱的金额单位是分
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetMoney(string value)
        {
            double money;
            // Divides by 100 and keeps four decimals, e.g. 1999 gives 19.9900; text that is not a
            // number, including an empty string, is returned as it is.
            if (double.TryParse(value, out money))
                return (money / 100).ToString("0.0000");
            else return value;
        }

        public static string GetTime(string value)
        {
            // Reads the first 14 characters as a 4-digit year followed by month, day, hour, minute
            // and second of 2 digits each, and returns yyyy-MM-dd HH:mm:ss. Any later characters
            // are ignored, and shorter or invalid text gives an empty string.
            if (value.Length < 14)
                return "";
            string dt = value.Substring(0, 4) + "-" + value.Substring(4, 2) + "-" + value.Substring(6, 2) + " " + value.Substring(8, 2) + ":" + value.Substring(10, 2) + ":" + value.Substring(12, 2);
            DateTime NewTime;
            if (DateTime.TryParse(dt, out NewTime))
                return dt;
            return "";
        }

        /// <summary>
        /// Returns the JSON array at ParentNode.nodeName; null for an empty reply, a missing node
        /// (its exception is caught) or a node that is not an array.
        /// </summary>
        public static JSONArray1 GetNodeList(string responeData, string ParentNode, string nodeName)
        {
            if (string.IsNullOrEmpty(responeData))
            {
                return null;
            }
            else
            {
                try
                {
                    JSONConvert1 json = new JSONConvert1();
                    JSONObject1 JsonObj = json.DeserializeObject(responeData);
                    JSONObject1 root = JsonObj[ParentNode] as JSONObject1;
                    return root[nodeName] as JSONArray1;
                }
                catch (Exception xe)
                {
                    Console.WriteLine(String.Format("Read XML File Error:{0}{1}", xe.Message, xe.StackTrace));
                    return null;
                }
                finally
                {
                }
            }
        }
        #endregion
    }

}
