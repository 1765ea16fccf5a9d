/*
 * Turns an XML string into DataTable rows by walking the element tree with a name-keyed mapping,
 * and merges one pair of master/detail tables into another. During the walk an element named in
 * nodeMapping either opens a new row in that entry's table or only switches the active column map.
 * An element named in the active column map writes its inner text into the current row. Any other
 * element is passed through, keeping the current map and row. DataTableMergre appends rows keyed
 * by a shared relation column and stops with false on the first conflict.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Data;
using DortaRo.Common;

namespace IxmeBex
{
    class Check
    {
        /// <summary>
        /// 解析XML转换为DataTable
        /// </summary>
        public static void ParseXml(string xml, Dictionary<string, MappingData> nodeMapping)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            Check.ParseXml(nodeMapping, doc.DocumentElement, null, null);
        }

        /// <summary>
        /// Recursive worker: mapping is the active element-to-column map and dr the row being
        /// filled; the public overload starts both as null, so leaf values are only written once
        /// some nodeMapping entry has supplied a map.
        /// </summary>
        private static void ParseXml(Dictionary<string, MappingData> nodeMapping, XmlNode parentNode, Dictionary<string, string> mapping, DataRow dr)
        {
            foreach (XmlNode node in parentNode)
            {
                // Text, comment and other non-element nodes are ignored.
                if (node.NodeType != XmlNodeType.Element) 
                {
                    continue;
                }
                else if (nodeMapping.ContainsKey(node.Name))
                {
                    
                    MappingData md = nodeMapping[node.Name];
                    // A Skip entry drops the element together with its whole subtree.
                    if (md.Skip) continue;
                    if (md.table != null)
                    {
                        DataRow row = md.table.NewRow();
                        // Copying from dr means an entry with parentCopyColumns works only beneath
                        // an element that already opened a row; each listed column must exist in
                        // both tables.
                        if (md.parentCopyColumns != null)
                        {
                            foreach (string col in md.parentCopyColumns)
                            {
                                row[col] = dr[col];
                            }
                        }
                        // Children are parsed into the new row before rowAction runs and before
                        // the row is added, so the callback sees a filled row.
                        ParseXml(nodeMapping, node, md.mappingDic, row);

                        if (md.rowAction != null)
                        {
                            md.rowAction(row);
                        }

                        md.table.Rows.Add(row);
                    }
                    else
                    {
                        // Without a table the entry only swaps in its own column map; values keep
                        // going into the enclosing row.
                        ParseXml(nodeMapping, node, md.mappingDic, dr);
                    }
                }
                else if (mapping != null && mapping.ContainsKey(node.Name))
                {
                    string col = mapping[node.Name];
                    // A leading '#' lists several target columns: "#A#B" splits into "", "A" and
                    // "B", the empty part is skipped, and the same text is written to A and B.
                    if (col[0] == '#')
                    {
                        string[] cols = col.Split('#');
                        foreach(string c in cols){
                            if(string.IsNullOrEmpty(c)) continue;
                             dr[c] = node.InnerText;
                        }
                    }
                    else dr[col] = node.InnerText;
                }
                else
                {
                    ParseXml(nodeMapping, node, mapping, dr);
                }
            }
        }
        public static bool DataTableMergre(DataTable TradeDt1, DataTable TradeDt2, DataTable TradeInfoDt1, DataTable TradeInfoDt2, string RelationCol)
        {
            // Each of the four tables must have the relation column, and the paired tables must
            // have the same column counts.
            if (!TradeDt1.Columns.Contains(RelationCol) || !TradeDt2.Columns.Contains(RelationCol) || !TradeInfoDt1.Columns.Contains(RelationCol) || !TradeInfoDt2.Columns.Contains(RelationCol)) return false;
            if (TradeDt1.Columns.Count != TradeDt2.Columns.Count || TradeInfoDt1.Columns.Count != TradeInfoDt2.Columns.Count)return false;
            // Rows imported before a later false return stay in TradeDt1 and TradeInfoDt1.
            foreach (DataRow dr1 in TradeDt2.Rows)
            {
                // Single quotes are doubled for the Select filter literal, so O'Brien becomes
                // O''Brien.
                string relationValue = dr1[RelationCol].ToString().Replace("'", "''");
                DataRow[] drArray = TradeDt1.Select(string.Format("{0}='{1}'", RelationCol, relationValue));
                // A key that already exists in TradeDt1 stops the merge.
                if ( drArray != null && drArray.Length > 0)
                { return false; }
                DataRow[] TradeInfoArray = TradeInfoDt2.Select(string.Format("{0}='{1}'", RelationCol, relationValue));
                // Every master row must have at least one detail row with the same key.
                if (TradeInfoArray == null || TradeInfoArray.Length<1){ return false; }
                TradeDt1.ImportRow(dr1);
                foreach (DataRow Tinfodr in TradeInfoArray)
                {
                    TradeInfoDt1.ImportRow(Tinfodr);
                }
  
            }
            return true;
        }
    }
}
