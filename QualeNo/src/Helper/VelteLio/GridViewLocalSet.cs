using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using TALVENO.Helper;

namespace QualeNo.Helper.VelteLio
{
    /// <summary>
    /// 表格列样式(显示、顺序、宽度)保存在本地:UserData\账套\用户\列表样式.xml,每个表格一个节点
    /// </summary>
    public class GridViewLocalSet
    {
        /// <summary>
        /// 本地列样式文件
        /// </summary>
        public static string GetStyleFile()
        {
            return Config.GetConfigPathByConfig() + "\\" + ZendazoPublic.loginuser + "\\列表样式.xml";
        }

        /// <summary>
        /// 按本地保存的样式设置表格的列;没有保存过时不做改动
        /// </summary>
        /// <param name="gridName">表格名称(节点名)</param>
        /// <param name="view">表格视图</param>
        public static void SelectColumnFromLocal(string gridName, ref GridView view)
        {
            string file = GetStyleFile();
            if (view == null || !File.Exists(file))
            {
                return;
            }
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            doc.Load(file);
            XmlNode grid = doc.DocumentElement == null ? null : doc.DocumentElement.SelectSingleNode(gridName);
            if (grid == null)
            {
                return;
            }
            SortedList<int, GridColumn> visible = new SortedList<int, GridColumn>();
            foreach (XmlNode node in grid.ChildNodes)
            {
                XmlElement e = node as XmlElement;
                if (e == null)
                {
                    continue;
                }
                GridColumn column = view.Columns[e.GetAttribute("字段")];
                if (column == null)
                {
                    continue;
                }
                int width;
                if (int.TryParse(e.GetAttribute("宽度"), out width) && width > 0)
                {
                    column.Width = width;
                }
                int index;
                if (e.GetAttribute("显示") == "True" && int.TryParse(e.GetAttribute("位置"), out index) && !visible.ContainsKey(index))
                {
                    visible.Add(index, column);
                }
                else
                {
                    column.Visible = false;
                }
            }
            foreach (KeyValuePair<int, GridColumn> item in visible)
            {
                item.Value.Visible = true;
                item.Value.VisibleIndex = item.Key;
            }
        }

        /// <summary>
        /// 把表格当前的列样式写入本地(覆盖该表格原来的节点)
        /// </summary>
        /// <param name="gridName">表格名称(节点名)</param>
        /// <param name="columns">表格的列</param>
        public static void AddorUpdateColumnToLocal(string gridName, GridColumnCollection columns)
        {
            string file = GetStyleFile();
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            if (File.Exists(file))
            {
                doc.Load(file);
            }
            else
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file.Replace('\\', Path.DirectorySeparatorChar)));
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
                doc.AppendChild(doc.CreateElement("Root"));
            }
            XmlNode old = doc.DocumentElement.SelectSingleNode(gridName);
            if (old != null)
            {
                doc.DocumentElement.RemoveChild(old);
            }
            XmlElement grid = doc.CreateElement(gridName);
            foreach (GridColumn column in columns)
            {
                XmlElement e = doc.CreateElement("列");
                e.SetAttribute("字段", column.FieldName);
                e.SetAttribute("显示", column.Visible.ToString());
                e.SetAttribute("位置", column.VisibleIndex.ToString());
                e.SetAttribute("宽度", column.Width.ToString());
                grid.AppendChild(e);
            }
            doc.DocumentElement.AppendChild(grid);
            doc.Save(file);
        }
    }
}
