/*
 * Maps JSON or XML documents into DataTable rows, and builds SQL Server scripts that prepare
 * per-shop tables for those rows. ParseJson and ParseXml walk the tree recursively under a
 * node-name dictionary of MappingData shared by every level. A matched node can be skipped, or
 * open a new row in its table, or just switch the field-to-column dictionary used below it. A new
 * row copies named columns from the enclosing row and runs its callback before being added. The
 * two GetCreateTableSql methods differ only in how they compose the table name. The remaining
 * helpers combine address columns, cut a node's text out of raw XML and test a status against a
 * comma-separated list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Xml;



namespace DortaRo.Common
{
    /// <summary>
    /// Parsing rule for one node name. A null table means the node opens no row and only swaps the
    /// field-to-column dictionary for its subtree. A non-null table makes each occurrence a new
    /// row. parentCopyColumns reads from the enclosing row, so it cannot be used on a node reached
    /// before any row exists.
    /// </summary>
    public struct MappingData
    {

        /// <summary>
        /// Only the private constructor used by SkipNodeData sets this, so a default-initialized
        /// MappingData has Skip false.
        /// </summary>
        private bool _skip;

        public DataTable table;
        /// <summary>
        /// Maps a field or element name to a column name. A value starting with '#' names several
        /// columns: "#A#B" splits into "", "A" and "B", the empty piece is skipped, and the value
        /// goes into both A and B.
        /// </summary>
        public Dictionary<string, string> mappingDic;
        public string[] parentCopyColumns;
        /// <summary>
        /// Runs on the new row after its whole subtree is parsed and before the row is added to the
        /// table; CombineAddress fits this signature.
        /// </summary>
        public Action<DataRow> rowAction;

        public bool Skip
        {
            get { return _skip; }
            private set { _skip = value; }
        }
        private MappingData(bool skip)
        {
            this._skip = skip;

            this.table = null;
            this.mappingDic = null;
            this.parentCopyColumns = null;
            this.rowAction = null;
        }
        /// <summary>
        /// Sentinel for nodes whose whole subtree must be ignored; the parsers continue past such a
        /// key without descending into it.
        /// </summary>
        public static readonly MappingData SkipNodeData = new MappingData(true);
    }
    public static class DataHelper
    {
        /// <summary>
        /// Starts with no dictionary and no row, so values can only be bound below a node listed in
        /// nodeMapping that supplies a dictionary.
        /// </summary>
        public static void ParseJson(string json, Dictionary<string, MappingData> nodeMapping)
        {
            JSONObject jsonObj = JSONConvert.DeserializeObject(json);
            ParseJson(nodeMapping, jsonObj, null, null);
        }

        /// <summary>
        /// Keys are handled in enumeration order, and that order matters. A child row copying
        /// parentCopyColumns reads the parent row as it is at that moment, so parent fields must
        /// come before the child node to be copied filled.
        /// </summary>
        private static void ParseJson(Dictionary<string, MappingData> nodeMapping, JSONObject jsonObj, Dictionary<string, string> mapping, DataRow dr)
        {
            // A value that is not an object arrives here as null through the "as JSONObject" cast,
            // and the descent ends.
            if (jsonObj == null) return;

            foreach (string key in jsonObj.Keys)
            {
                if (nodeMapping.ContainsKey(key))
                {
                    MappingData cfg = nodeMapping[key];
                    if (cfg.Skip) continue;
                    if (cfg.table != null)
                    {
                        DataRow newDR = cfg.table.NewRow();
                        if (cfg.parentCopyColumns != null)
                        {
                            foreach (string col in cfg.parentCopyColumns)
                            {
                                newDR[col] = dr[col];
                            }
                        }
                        // The new row becomes the target for the whole subtree, and the node's own
                        // dictionary replaces the inherited one.
                        ParseJson(nodeMapping, jsonObj[key] as JSONObject, cfg.mappingDic, newDR);
                        if (cfg.rowAction != null)
                        {
                            cfg.rowAction(newDR);
                        }
                        cfg.table.Rows.Add(newDR);
                    }
                    else
                    {
                        // Without a table the current row is kept, so this node's fields land in
                        // the enclosing row.
                        ParseJson(nodeMapping, jsonObj[key] as JSONObject, cfg.mappingDic, dr);
                    }
                }
                else if (mapping == null || !mapping.ContainsKey(key))
                {
                    // Unmapped keys are passed through, keeping both the inherited dictionary and
                    // the row. A mapped field found deeper still writes to the current row.
                    ParseJson(nodeMapping, jsonObj[key] as JSONObject, mapping, dr);
                }
                else
                {
                    object val;
                    string colName = mapping[key];
                    if (colName[0] == '#')
                    {
                        string[] cols = colName.Split('#');
                        foreach (string col in cols)
                        {
                            if (string.IsNullOrEmpty(col)) continue;
                            object valueOBJ;
                            // The value is looked up again for each column, so the same text is
                            // written to every listed column.
                            if (jsonObj.TryGetValue(key, out valueOBJ)) dr[col] = valueOBJ.ToString();
                        }
                    }
                    else if (jsonObj.TryGetValue(key, out val))
                    {
                        dr[colName] = val.ToString();
                    }
                }
            }
        }

        public static void ParseXml(string xml, Dictionary<string, MappingData> nodeMapping)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml resolves no external DTDs or entities.
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            // Starts from the root element's children, so the root's own name is never matched
            // against nodeMapping.
            ParseXml(nodeMapping, doc.DocumentElement, null, null);
        }

        private static void ParseXml(Dictionary<string, MappingData> nodeMapping, XmlNode parentNode, Dictionary<string, string> mapping, DataRow dr)
        {
            foreach (XmlNode node in parentNode)
            {
                // Text, comment and other non-element children are skipped; values come only from
                // mapped elements through InnerText.
                if (node.NodeType != XmlNodeType.Element) continue;
                if (nodeMapping.ContainsKey(node.Name))
                {
                    MappingData cfg = nodeMapping[node.Name];
                    if (cfg.Skip) continue;
                    if (cfg.table != null)
                    {
                        DataRow newDR = cfg.table.NewRow();
                        if (cfg.parentCopyColumns != null)
                        {
                            foreach (string col in cfg.parentCopyColumns)
                            {
                                newDR[col] = dr[col];
                            }
                        }
                        ParseXml(nodeMapping, node, cfg.mappingDic, newDR);
                        if (cfg.rowAction != null)
                        {
                            cfg.rowAction(newDR);
                        }
                        cfg.table.Rows.Add(newDR);
                    }
                    else
                    {
                        ParseXml(nodeMapping, node, cfg.mappingDic, dr);
                    }
                }
                else if (mapping == null || !mapping.ContainsKey(node.Name))
                {
                    ParseXml(nodeMapping, node, mapping, dr);
                }
                else
                {
                    string colName = mapping[node.Name];
                    if (colName[0] == '#')
                    {
                        string[] cols = colName.Split('#');
                        foreach (string col in cols)
                        {
                            if (string.IsNullOrEmpty(col)) continue;
                            // InnerText includes the text of all descendants, so a mapped element
                            // that has children yields their text joined together.
                            dr[col] = node.InnerText;
                        }
                    }
                    else dr[colName] = node.InnerText;
                }
            }
        }

        /// <summary>
        /// Builds one T-SQL batch. A table whose column count differs from the expected one is
        /// dropped, then created if absent, then truncated, so the caller always gets an empty
        /// table. For example, 5 DataTable columns with add_Identity give an expected count of 7,
        /// adding ID_Num and old. The table name is ShopId + is_Guard + dt.TableName.
        /// </summary>
        public static StringBuilder GetCreateTableSql(DataTable dt, string Dbname, string ShopId, string is_Guard, string[] specialCol = null, bool add_Identity = true)
        {
            int count = dt.Columns.Count;
            if (add_Identity)
            {
                count += 2;
            }
            StringBuilder builder = new StringBuilder();
            string tableName = ShopId + is_Guard + dt.TableName;
            string db = QuoteIdentifier(Dbname);
            string tableId = QuoteIdentifier(tableName);
            // Names pass through QuoteLiteral inside string literals and through QuoteIdentifier
            // in identifier positions.
            builder.Append(string.Format("if  exists (select id from {1}..sysobjects where name = '{0}')  begin  ", QuoteLiteral(tableName), db));
            //判断表中字段是否每次使用都相同
            builder.Append(string.Format(" declare @ta_count varchar(200) set @ta_count =( Select Count(*) From {0}..SysColumns Where ID= OBJECT_ID('{1}'))", db, QuoteLiteral(db + ".." + tableId)));
            // @ta_count is declared varchar, so the comparison is against the count as text.
            builder.Append(string.Format(" if(@ta_count !='{0}')  begin   drop table {1}..{2}   end  ", count, db, tableId));
            builder.Append(" end  ");
            builder.Append(string.Format(" if not exists (select id from {1}..sysobjects where name = '{0}')  begin  create table {1}..{2} (", QuoteLiteral(tableName), db, tableId));
            if (add_Identity)
            {
                builder.Append(" [ID_Num] [int] IDENTITY(1,1) NOT NULL, [old] [int] default 0,");
            }
            int hasDataCol = 0;
            // A specialCol match gets varchar(8000) for 产品简介 and varchar(3000) otherwise. 订单编号
            // gets varchar(200) and triggers an index. Every other column is varchar(1500),
            // whatever the DataColumn's type.
            foreach (DataColumn dc in dt.Columns)
            {
                bool hasBlobDate = false;
                if (specialCol != null)
                {
                    foreach (string sc in specialCol)
                    {
                        if (sc == dc.ColumnName)
                        {
                            if (sc == "产品简介")
                                builder.Append(QuoteIdentifier(dc.ColumnName)).Append(" ").Append("varchar(8000) ,");
                            else
                                builder.Append(QuoteIdentifier(dc.ColumnName)).Append(" ").Append("varchar(3000) ,");
                            hasBlobDate = true;
                            break;
                        }
                    }
                }
                if (!hasBlobDate)
                {
                    if (dc.ColumnName == "订单编号")
                    {
                        builder.Append(QuoteIdentifier(dc.ColumnName)).Append(" ").Append("varchar(200) ,");
                        hasDataCol = 1;
                    }
                    else builder.Append(QuoteIdentifier(dc.ColumnName)).Append(" ").Append("varchar(1500) ,");
                }
            }
            // Drops the comma after the last column definition.
            builder.Remove(builder.Length - 1, 1);
            builder.Append(" ) ");
            if (hasDataCol == 1)
                builder.Append(string.Format(" create index {0} on {1}..{2} ( 订单编号 asc)", QuoteIdentifier("IX_" + tableName + "_订单编号"), db, tableId));
            builder.Append(" end  ");
            // Runs even when the existing table was kept, so its rows are always removed.
            builder.Append(string.Format(" truncate table {0}..{1} ", db, tableId));
            return builder;
        }
        private static string QuoteIdentifier(string name)
        {
            // Wraps the name in brackets and doubles any ']' so it stays one identifier; null
            // becomes [].
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }
        private static string QuoteLiteral(string value)
        {
            // Doubles single quotes for use inside a '...' literal; it adds no surrounding quotes
            // itself.
            return (value ?? string.Empty).Replace("'", "''");
        }
        /// <summary>
        /// Same script as GetCreateTableSql, except the table name is ShopId + dt.TableName + Type,
        /// with the extra part as a suffix.
        /// </summary>
        public static StringBuilder GetCreateTableSqltwo(DataTable dt, string Dbname, string ShopId, string Type, string[] specialCol = null, bool add_Identity = true)
        {
            int count = dt.Columns.Count;
            if (add_Identity)
            {
                count += 2;
            }
            StringBuilder builder = new StringBuilder();
            string tableName = ShopId + dt.TableName + Type;
            string db = QuoteIdentifier(Dbname);
            string tableId = QuoteIdentifier(tableName);
            builder.Append(string.Format("if  exists (select id from {1}..sysobjects where name = '{0}')  begin  ", QuoteLiteral(tableName), db));
            //判断表中字段是否每次使用都相同
            builder.Append(string.Format(" declare @ta_count varchar(200) set @ta_count =( Select Count(*) From {0}..SysColumns Where ID= OBJECT_ID('{1}'))", db, QuoteLiteral(db + ".." + tableId)));
            builder.Append(string.Format(" if(@ta_count !='{0}')  begin   drop table {1}..{2}   end  ", count, db, tableId));
            builder.Append(" end  ");
            builder.Append(string.Format(" if not exists (select id from {1}..sysobjects where name = '{0}')  begin  create table {1}..{2} (", QuoteLiteral(tableName), db, tableId));
            if (add_Identity)
            {
                builder.Append(" [ID_Num] [int] IDENTITY(1,1) NOT NULL, [old] [int] default 0,");
            }
            int hasDataCol = 0;
            foreach (DataColumn dc in dt.Columns)
            {
                bool hasBlobDate = false;
                if (specialCol != null)
                {
                    foreach (string sc in specialCol)
                    {
                        if (sc == dc.ColumnName)
                        {
                            if (sc == "产品简介")
                                builder.Append(QuoteIdentifier(dc.ColumnName)).Append(" ").Append("varchar(8000) ,");
                            else
                                builder.Append(QuoteIdentifier(dc.ColumnName)).Append(" ").Append("varchar(3000) ,");
                            hasBlobDate = true;
                            break;
                        }
                    }
                }
                if (!hasBlobDate)
                {
                    if (dc.ColumnName == "订单编号")
                    {
                        builder.Append(QuoteIdentifier(dc.ColumnName)).Append(" ").Append("varchar(200) ,");
                        hasDataCol = 1;
                    }
                    else builder.Append(QuoteIdentifier(dc.ColumnName)).Append(" ").Append("varchar(1500) ,");
                }
            }
            builder.Remove(builder.Length - 1, 1);
            builder.Append(" ) ");
            if (hasDataCol == 1)
                builder.Append(string.Format(" create index {0} on {1}..{2} ( 订单编号 asc)", QuoteIdentifier("IX_" + tableName + "_订单编号"), db, tableId));
            builder.Append(" end  ");
            builder.Append(string.Format(" truncate table {0}..{1} ", db, tableId));
            return builder;
        }
        /// <summary>
        /// Joins country, province, city, district, detail and postcode with single spaces into
        /// 收货地址. Empty parts still leave their separators, so two empty parts between two values
        /// give three spaces in a row. All seven columns must exist in the row's table.
        /// </summary>
        public static void CombineAddress(DataRow dr)
        {

            DataRow datarow = dr;
            string addcolumnname = "收货地址";
            string separator = " ";
            String[] strValue = {dr["收货人国家"].ToString(),
                               dr["收货人省份"].ToString(),
                               dr["收货人城市"].ToString(),
                               dr["收货人地区"].ToString(),
                               dr["收货人详细地址"].ToString(),
                               dr["收货人邮编"].ToString()
                           };

            datarow[addcolumnname] = string.Join(separator, strValue);
        }
        /// <summary>
        /// A plain text search, not XML parsing. It finds the exact "&lt;name&gt;", so an opening
        /// tag with attributes is not found, and returns the text up to the next "&lt;/" of any
        /// element. For example, "&lt;a&gt;&lt;b&gt;x&lt;/b&gt;&lt;/a&gt;" with "a" returns
        /// "&lt;b&gt;x". Returns null when either tag is missing.
        /// </summary>
        public static string GetNodeText(string xml, string nodeName)
        {
            int nodeStartIndex = xml.IndexOf(string.Format("<{0}>", nodeName));

            if (nodeStartIndex < 0) return null;
            // Moves past '<', the name and '>'.
            nodeStartIndex += nodeName.Length + 2;

            int endIndex = xml.IndexOf("</", nodeStartIndex);
            if (endIndex < 0) return null;

            return xml.Substring(nodeStartIndex, endIndex - nodeStartIndex);
        }
        /// <summary>
        /// 判断订单状态是否同步
        /// </summary>
        /// <param name="allowedStatuses">状态名称</param>
        /// <param name="orderStatus">订单状态</param>
        public static bool IsAllowedStatus(string allowedStatuses, string orderStatus)
        {

            // The substring match is only a first filter. An empty orderStatus matches at index 0
            // and returns true. A match at index 0 returns true directly only when the first
            // trimmed item equals orderStatus.
            var data = allowedStatuses.IndexOf(orderStatus);
            if (data < 0)
                return false;
            else if (data == 0 && (orderStatus.Length == 0 || allowedStatuses.Split(',')[0].Trim() == orderStatus))
                return true;
            else
            {
                // Otherwise, the list is split on commas and
                // compared trimmed and ignoring case. Example: "WAIT, PAID" with "PAID" gives
                // true.
                if (allowedStatuses.IndexOf(",") > 0)
                {
                    // Reached only when a comma appears after position 0. Otherwise a substring
                    // hit fails: "WAIT_PAID" with "PAID" gives false.
                    string[] str = allowedStatuses.Split(',');
                    foreach (var item in str)
                    {
                        if (item.Trim().ToLower() == orderStatus.Trim().ToLower())
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }


    }
}
