/*
 * Builds an XML string by plain concatenation from an order table and an item table. MakeXml
 * writes the declaration, an XmlInfo root and a wrapper element. It then walks the order numbers
 * in dicList and writes one block per order. Each block holds the order's fields and, optionally,
 * a list of item blocks. MakeRowXml turns one row into flat elements through a map from column
 * name to element name. CreateWait_Trade supplies the fixed maps and element names for the
 * Orders/OrderInfo/Pros/ProInfo layout.
 */
#region
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
#endregion
namespace DortaRo.Common
{
    public class XmlMake
    {
       
        /// <summary>
        /// Only the keys of dicList are used, as order numbers, in the dictionary's enumeration
        /// order; its values are ignored. Each key needs at least one matching row in tradeTable,
        /// or drTrade[0] throws. Only the first matching order row is written.
        /// </summary>
        public static string MakeXml(string FilstNode,string NodeName, DataTable tradeTable, string productNode, string ChildNodeName, DataTable itemTable, Dictionary<string, string> dic1, Dictionary<string, string> dic2, Dictionary<string,int> dicList)//dic1为主节点
        {
            System.Text.StringBuilder strbTradeXml = new System.Text.StringBuilder();
            strbTradeXml.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            strbTradeXml.Append("<XmlInfo xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">");
            strbTradeXml.Append("<").Append(FilstNode).Append(">");       
            DataRow[] drTrade, drItem;
         
            foreach (var item in dicList)
            {
                // Single quotes are doubled so that an order number such as A'1 stays a valid
                // literal in the DataTable filter expression.
                drTrade = tradeTable.Select("订单编号='" + item.Key.Replace("'", "''") + "'");
                drItem = itemTable.Select("订单编号='" + item.Key.Replace("'", "''") + "'");
                strbTradeXml.Append("<").Append(NodeName).Append(">");      //每比订单信息的开始标记<OrderInfo>
                strbTradeXml.Append(MakeRowXml(drTrade[0], dic1,null));
                // An empty productNode or ChildNodeName drops that wrapper element, and the item
                // fields are then written straight inside the order element.
                if(!string.IsNullOrEmpty(productNode))
                 strbTradeXml.Append("<").Append(productNode).Append(">");
                // When dic2 is null, no item fields are written, even if items exist.
                if (drItem != null && dic2 != null)
                {                  
                    foreach (DataRow drRow in drItem)                               //每个物品信息循环循环                   
                    {
                        if (!string.IsNullOrEmpty(ChildNodeName))
                        ////每条物品信息的开始标记<ProInfo>
                        strbTradeXml.Append("<").Append(ChildNodeName).Append(">");  
                        //创建子表的完整Xml
                        strbTradeXml.Append(MakeRowXml(drRow, dic2,null));    
                        //物品信息的结束
                        if (!string.IsNullOrEmpty(ChildNodeName))            
                        strbTradeXml.Append("</").Append(ChildNodeName).Append(">"); 
                    }
                }
                if (!string.IsNullOrEmpty(productNode))
                    strbTradeXml.Append("</").Append(productNode).Append(">"); 
                strbTradeXml.Append("</").Append(NodeName).Append(">");        //每比订单信息的结束标记    
            }
            strbTradeXml.Append("</").Append(FilstNode).Append(">").Append("</").Append("XmlInfo").Append(">");              
            return strbTradeXml.ToString();
        }
        /// <summary>
        /// 创建内容
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="dic"></param>
        private static string MakeRowXml(DataRow dr, Dictionary<string, string> dic,string Key)
        {
            System.Text.StringBuilder strbTradeXml = new System.Text.StringBuilder("");
            foreach (var _dic in dic)
            {
                // An element is written for each map entry whether or not the column exists, so
                // every row yields the same element set. A missing column gives an empty element.
                if (dr.Table.Columns.Contains(_dic.Key))
                {
                    // The characters <, > and & are removed rather than escaped, so a cell
                    // "A&B<1>" is written as "AB1".
                    strbTradeXml.Append("<").Append(_dic.Value).Append(">").
                        Append(dr[_dic.Key] == null ? "" : dr[_dic.Key].ToString().Replace(@"<", "").Replace(@">", "")
                        .Replace(@"&", ""));
                    strbTradeXml.Append("</").Append(_dic.Value).Append(">");
                }
                else
                {
                    strbTradeXml.Append("<").Append(_dic.Value).Append(">").Append("");
                    strbTradeXml.Append("</").Append(_dic.Value).Append(">");
                }
            }
            return strbTradeXml.ToString();
        }


         /// <summary>
        /// 创建服务单xml字符
        /// </summary>
        /// <param name="tradeTable"></param>
        /// <param name="itemTable"></param>
        /// <param name="dicList"></param>
        /// <returns></returns>
        public static string CreateWait_Trade(DataTable tradeTable, DataTable itemTable, Dictionary<string, int> dicList)
        {
            // Keys are column names in the source tables and values are the element names in the
            // output. Keys that match no column still produce empty elements.
            Dictionary<string, string> dicTrade = new Dictionary<string, string>(); dicTrade.Add("快递公司编号", "ExpressId");
            dicTrade.Add("快递单号", "TrackingNum");
            dicTrade.Add("平台编号", "OrderId");
            dicTrade.Add("发货人姓名", "SenderName");//快捷无必填
            dicTrade.Add("发货人邮编", "SenderPostCode");
            dicTrade.Add("发货人所在省", "SenderProv");
            dicTrade.Add("发货人所在市", "SenderCity");
            dicTrade.Add("发货人地址", "SenderAddress");//快捷无必填
            dicTrade.Add("SenderPhone", "SenderPhone");//非必填
            dicTrade.Add("SenderMobile", "SenderMobile");//非必填
            dicTrade.Add("SendStartTime", "SendStartTime");
            dicTrade.Add("SendEndTime", "SendEndTime");
            dicTrade.Add("收货人姓名", "ReceiverName");
            dicTrade.Add("收货人邮编", "ReceiverPostCode");//非必填
            dicTrade.Add("收货人所在省", "ReceiverProv");
            dicTrade.Add("收货人所在市", "ReceiverCity");
            dicTrade.Add("收货人地址", "ReceiverAddress");
            dicTrade.Add("ReceiverPhone", "ReceiverPhone");//非必填
            dicTrade.Add("InsuranceValue", "InsuranceValue");//非必填
            dicTrade.Add("IsPackaged", "IsPackaged");//快捷无必填
            dicTrade.Add("Special", "Special");//非必填
            dicTrade.Add("Remark", "Remark");//非必填
            Dictionary<string, string> dicItem = new Dictionary<string, string>();
            dicItem.Add("物品名称", "ProName");
            dicItem.Add("物品数量", "ProNum");
            // The key is empty, so unless a column carries that name, ProMark is always written as
            // an empty element.
            dicItem.Add("", "ProMark");
            string tradeXml = null;
            // The result has the form Orders, with one OrderInfo per order. Each OrderInfo holds
            // the order fields, then a Pros element containing one ProInfo per item row.
            tradeXml = MakeXml("Orders","OrderInfo", tradeTable, "Pros", "ProInfo", itemTable, dicTrade, dicItem, dicList);
            return tradeXml;
        }
    }
}
