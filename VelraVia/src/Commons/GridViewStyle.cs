/*
 * Saves a DevExpress grid's column layout (field name, shown flag, width, display order) to an XML
 * file and later reapplies it to a grid. Saving builds a DataTable named "GRW" plus a module name
 * and writes it as a DataSet. Loading reads the file back and picks the table with that same name.
 * It then adds rows for grid columns the file lacks and sets width, visibility and order on each
 * matching column. Both calls need the same module name and file path for a saved layout to be
 * found.
 */
using System;
using System.Text;
using System.IO;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using System.Xml;

namespace VelraVia.Commons
{
    /// <summary>
    /// GridView的TableStyle设置操作类
    /// </summary>
    public class GridViewStyle
    {
        /// <summary>
        /// 更新表的样式文件
        /// 
        /// 使用文件进行保存，更直观，易修改
        /// </summary>
        public static void AddorUpdateColumnToLocal(string strModName, GridColumnCollection gccColumn, string filePath)
        {
            DataSet objNDataSet = new DataSet();
            DataTable dtTableStyle = new DataTable();
            dtTableStyle.Columns.Add(new DataColumn("列名", System.Type.GetType("System.String")));
            dtTableStyle.Columns.Add(new DataColumn("是否显示", System.Type.GetType("System.String")));
            dtTableStyle.Columns.Add(new DataColumn("显示宽度", System.Type.GetType("System.Int32")));
            dtTableStyle.Columns.Add(new DataColumn("显示序号", System.Type.GetType("System.Int32")));
            dtTableStyle.TableName = "GRW" + strModName;
            DataRow dr;
            for (int i = 0; i < gccColumn.Count; i++)
            {
                dr = dtTableStyle.NewRow();
                dr["列名"] = gccColumn[i].FieldName;
                dr["是否显示"] = gccColumn[i].Visible ? "True" : "False";
                dr["显示宽度"] = gccColumn[i].VisibleWidth;
                // Hidden columns are saved with order -1 and visible ones with their current
                // VisibleIndex; the width saved is VisibleWidth, the width as shown.
                dr["显示序号"] = gccColumn[i].Visible ? gccColumn[i].VisibleIndex : -1;
                dtTableStyle.Rows.Add(dr);
            }
            // The old file is removed and an empty one created before writing, so if the write
            // then throws, the exception is rethrown and the old layout is already gone.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            objNDataSet.DataSetName = "GridViewColumn样式设置";
            objNDataSet.Tables.Add(dtTableStyle);
            try
            {
                File.Create(filePath).Close();
                using (XmlTextWriter xmlW = new XmlTextWriter(filePath, Encoding.GetEncoding("utf-8")))
                {
                    xmlW.WriteRaw("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                    objNDataSet.WriteXml(xmlW);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读取表的样式方法
        /// </summary>
        public static void SelectColumnFromLocal(string strModName, ref GridView GrdwList, string filePath)
        {
            DataSet objNDataSet = new DataSet();
            String strColumnName = "";
            String strVisible = "";
            int intVisWidth;
            int intVisIndex;
            // A missing or unreadable file leaves the DataSet with no tables, so the loop below
            // finds nothing and the grid keeps its current layout; a read error is also shown in
            // an error box.
            if (File.Exists(filePath))
            {
                try
                {
                    objNDataSet.ReadXml(filePath);
                }
                catch (Exception ex)
                {
                    MessageBoxExt.ShowError("读取xml文件:" + filePath + "发生错误:" + ex.Message.ToString(), "提示");
                }
            }
            for (int i = 0; i < objNDataSet.Tables.Count; i++)
            {
                if (objNDataSet.Tables[i].TableName == "GRW" + strModName)
                {
                    DataTable dtTableStyle = objNDataSet.Tables[i].Copy();
                    DataRow dr;
                    #region 添加新列
                    foreach (GridColumn column in GrdwList.Columns)
                    {
                        // Grid columns missing from the saved file get a default row: shown, width
                        // 100, and an order equal to the grid's column count, e.g. 12 for a
                        // 12-column grid, which is past every saved position (0 to 11).
                        if (dtTableStyle.Select("列名='" + column.FieldName + "'").Length == 0)
                        {
                            dr = dtTableStyle.NewRow();
                            dr["列名"] = column.FieldName;
                            dr["是否显示"] = true;
                            dr["显示宽度"] = "100";
                            dr["显示序号"] = GrdwList.Columns.Count;
                            dtTableStyle.Rows.Add(dr);
                        }
                    }
                    #endregion
                    GridColumn gcColumn;
                    bool isFirstVisi = false;
                    for (int j = 0; j < dtTableStyle.Rows.Count; j++)
                    {
                        strColumnName = dtTableStyle.Rows[j]["列名"].ToString().Trim();
                        strVisible = dtTableStyle.Rows[j]["是否显示"].ToString().Trim();
                        // ReadXml without a schema loads every value as text, so width and order
                        // are parsed back here; a non-numeric value throws.
                        intVisWidth = int.Parse(dtTableStyle.Rows[j]["显示宽度"].ToString());
                        intVisIndex = int.Parse(dtTableStyle.Rows[j]["显示序号"].ToString());
                        // Rows whose field no longer exists in the grid are skipped.
                        gcColumn = GrdwList.Columns.ColumnByFieldName(strColumnName);
                        if (gcColumn != null)
                        {
                            GrdwList.Columns[strColumnName].Width = intVisWidth;
                            GrdwList.Columns[strColumnName].Visible = strVisible == "True" ? true : false;
                            // Rows are applied in file order. Once a row with order 0 is met,
                            // every later row also gets the correction below, which adds the gap
                            // between the requested index and the one the grid kept: asking for 5
                            // and ending at 3 gives 5 + (5 - 3) = 7.
                            if (intVisIndex == 0)
                            {
                                isFirstVisi = true;
                            }
                            GrdwList.Columns[strColumnName].VisibleIndex = intVisIndex;
                            if (isFirstVisi)
                            {
                                GrdwList.Columns[strColumnName].VisibleIndex = intVisIndex + (intVisIndex - GrdwList.Columns[strColumnName].VisibleIndex);
                            }
                            if (!GrdwList.Columns[strColumnName].Visible)
                            {
                                // A hidden column always ends with VisibleIndex -1, whatever order
                                // the file held.
                                GrdwList.Columns[strColumnName].VisibleIndex = -1;
                            }
                        }
                    }
                }
            }


        }
    }
}
