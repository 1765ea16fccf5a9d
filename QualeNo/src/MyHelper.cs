/*
 * Copies DevExpress grid rows into new DataTables, merges table rows by key columns, shows message
 * boxes, selects combo box items, and stores key/value settings in small XML files. The MyHelper
 * grid methods build one table column per grid column, mostly by removing "col" from the column
 * name. They then pick rows by the 选择 check column or by a list of order numbers. Two static
 * fields hold the waiting forms, which are reused across calls until disposed. XMLOperating keeps
 * one XmlDocument per instance: each public read or write first loads the file into it, and the
 * private insert helpers then edit that same document and save it back, so they must run after the
 * matching Load or G_CreateXML. Files hold a declaration, then a Root element with segment
 * elements, each holding key elements whose text is the value.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using QualeNo;
using QualeNo.View;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using QualeNo.Helper.VelteLio;

namespace QualeNo
{
    /// <summary>
    /// Static helpers for grids, tables, dialogs and combo boxes; only SelectDistinctByField and
    /// its ColumnEqual helper need an instance.
    /// </summary>
    public class MyHelper
    {
        // 设置DataTable查询订单序号
        public static bool IsSelected(GridView view, string ColumnsName, ref DataTable table)
        {
            // Adds six columns to the caller's table, so the table must not already have columns
            // with these names, or Columns.Add throws a DuplicateNameException. One row is then
            // appended per checked grid row, and the result says whether any row was checked.
            table.Columns.Add(new DataColumn("did", Type.GetType("System.Int32")));
            table.Columns.Add(new DataColumn("username", Type.GetType("System.String")));
            table.Columns.Add(new DataColumn("dy", Type.GetType("System.Boolean")));
            table.Columns.Add(new DataColumn("objexplain_chk", Type.GetType("System.String")));
            table.Columns.Add(new DataColumn("ac0016", Type.GetType("System.String")));
            table.Columns.Add(new DataColumn("xulie", Type.GetType("System.Int32")));
         
            System.Data.DataRow dr;
            string index = "";
            bool flag = false;
            for (int i = 0; i < view.RowCount; i++)
            {
                index = view.GetRowCellValue(i, ColumnsName).ToString();

                 // A row counts as checked only when the check cell's text is exactly "True", so a
                 // Boolean true qualifies while 1 or "true" does not.
                 if (view.GetRowCellValue(i, ColumnsName).ToString() == "True")
                {
                     // 选中的行
                     if (!flag) flag = true;
                    dr = table.NewRow();
                    // The objid cell must hold integer text; the user name comes from the shared
                    // login value, not from the grid.
                    dr["did"] =Convert.ToInt32(view.GetRowCellValue(i, "objid").ToString());
                    dr["username"] = TALVENO.Helper.ZendazoPublic.loginuser;
                    dr["dy"] = true;
                    dr["objexplain_chk"] = view.GetRowCellValue(i, "订单编号").ToString();
                    dr["ac0016"] = view.GetRowCellValue(i, "仓库").ToString();
                    // Convert.ToString turns a null cell into "", so an empty or missing sequence
                    // leaves xulie as DBNull instead of failing the integer conversion.
                    if (Convert.ToString(view.GetRowCellValue(i, "序列")) != "")
                        dr["xulie"] = Convert.ToInt32(view.GetRowCellValue(i, "序列"));
                    
                    table.Rows.Add(dr);
                }
            }
            return flag;
        }

        //设置提示。
        public static void ShowMessage(string title, string text, String type)
        {
            // 提示 and any unknown word give the information icon, 错误 and 停止 both give the Hand
            // icon, and 问号 gives the question icon.
            MessageBoxIcon mit = MessageBoxIcon.None;
            switch (type)
            {
                case "提示":
                    mit = MessageBoxIcon.Asterisk;
                    break;
                case "错误":
                    mit = MessageBoxIcon.Hand;
                    break;
                case "停止":
                    mit = MessageBoxIcon.Hand;
                    break;
                case "问号":
                    mit = MessageBoxIcon.Question;
                    break;
                default:
                    mit = MessageBoxIcon.Asterisk;
                    break;
            }
            MessageBox.Show(text, title, MessageBoxButtons.OK, mit);
        }

        //设置提示。
        public static void ShowMessage(string text)
        {
            // Always shows an OK box titled 提示 with the information icon.
            MessageBoxIcon mit = MessageBoxIcon.None;
            mit = MessageBoxIcon.Asterisk;
            MessageBox.Show(text, "提示", MessageBoxButtons.OK, mit);
        }

        //设置提示。
        public static bool ShowSelectMessage(string text)
        {
            // Only an explicit No returns false; Yes returns true.
            if (MessageBox.Show(text, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Shared waiting form, reused by every ShowOrHideLoadPanel call until it is disposed.
        /// </summary>
        public static VelteLioMyProgressbarAidForm mpf = null;
        /// <summary>
        /// Shared status form, reused by every ShowOrHideLoadPanelStatus call until it is disposed.
        /// </summary>
        public static VelteLioMyProgressbarAidForm1 mpf1 = null;
        /// <summary>
        ///  等待界面设置
        /// </summary>
        /// <param name="showOrhide">显示‘true’或隐藏‘false’</param>
        /// <param name="lblText">标签内容</param>
        /// <param name="form">等待界面</param>
        /// <param name="x">等待界面显示X坐标</param>
        /// <param name="y">等待界面显示Y坐标</param>
        /// <param name="w">等待界面显示宽度</param>
        /// <param name="h">等待界面显示高度</param>
        /// <param name="title">等待界面标题</param>
        public static void ShowOrHideLoadPanel(bool showOrhide, System.Windows.Forms.Form form, string lblText, int x, int y, int w, int h, string title)
        {
            // The form is built only when none exists or the last one was disposed, so x and y
            // take effect only then and are ignored while the form lives. Later calls pass on just
            // the show flag, label text and owner form.
            if (mpf == null || mpf.IsDisposed)
                mpf = new VelteLioMyProgressbarAidForm(x, y);
            mpf.ShowOrHideLoadPanel(showOrhide, lblText, form);
        }

        /// <summary>
        /// 等待界面之状态说明界面
        /// </summary>
        /// <param name="showOrhide">显示/隐藏</param>
        /// <param name="form">界面对象</param>
        /// <param name="title">告示界面标题</param>
        /// <param name="text">告示界面内容</param>
        public static void ShowOrHideLoadPanelStatus(bool showOrhide,System.Windows.Forms.Form form,string title,string text)
        {
             // Same lazy reuse as the waiting form: form, title and text reach the constructor
             // only when a new status form is built; after that only the show flag, title and text
             // are passed on.
             if (mpf1 == null || mpf1.IsDisposed)
                mpf1 = new VelteLioMyProgressbarAidForm1(form, title, text);
             mpf1.ShowOrHide(showOrhide, title, text);
        }

        /// <summary>
        /// 等待界面之状态说明界面:隐藏(或显示)时不改标题和内容
        /// </summary>
        public static void ShowOrHideLoadPanelStatus(bool showOrhide, System.Windows.Forms.Form form)
        {
            // Forwards empty title and text; if no status form exists yet, the new one is also
            // built with empty title and text.
            ShowOrHideLoadPanelStatus(showOrhide, form, "", "");
        }

        /// <summary>
        /// Excel COM组件的主版本号(11 为 Office 2003)
        /// </summary>
        public static int MSOfficeVersionNO
        {
            // Reads the major version of the assembly that defines the Excel interop Application
            // type loaded by this process.
            get { return typeof(Microsoft.Office.Interop.Excel.Application).Assembly.GetName().Version.Major; }
        }

        /// <summary>
        /// 获取主机名
        /// </summary>
        /// <returns></returns>
        public static string SelectHostName()
        {
            return Dns.GetHostName();
        }

        /// <summary>
        ///  获取打印主机IP外网
        /// </summary>
        /// <returns></returns>
        public static string SelectLocalIP()
        {
            // Uses an instance of GetPublicIP and its SelectHostIP, while SelectPublicIp below
            // calls the static SelectNetIP.
            GetPublicIP hostinfo = new GetPublicIP();
            return hostinfo.SelectHostIP();
        }

        /// <summary>
        /// 获取打印主机IP内网
        /// </summary>
        /// <returns></returns>
        public static string SelectPublicIp()
        {
            return GetPublicIP.SelectNetIP();
        }

        /// <summary>
        /// 对DataTable进行筛选
        /// </summary>
        /// <param name="dt">表名</param>
        /// <param name="FieldName">筛选条件名称</param>
        /// <returns></returns>
        public DataTable SelectDistinctByField(DataTable dt, string FieldName)
        {
            DataTable table = new DataTable();
            // Works on a copy, so the caller's table is not changed.
            table = dt.Copy();
            // The blank filter takes every row, and sorting by FieldName puts equal values next to
            // each other, which the single pass below relies on.
            DataRow[] rows = table.Select(" ", FieldName);
            object firstvalue = null;
            for (int i = 0; i < rows.Length; i++)
            {
                // Rows with null or empty-string values are kept and do not change the value being
                // compared.
                if (rows[i][FieldName] == null || rows[i][FieldName].Equals(""))
                {
                    continue;
                }

                // Keeps the first row of each run of equal values and deletes the rest. For
                // example, values B, A, B, A sort to A, A, B, B; the second A and the second B are
                // deleted, leaving one A and one B.
                if (firstvalue == null || !ColumnEqual(firstvalue, rows[i][FieldName]))
                {
                    firstvalue = rows[i][FieldName];
                }
                else
                {
                    // Delete only marks the row as Deleted. It stays in table.Rows until
                    // AcceptChanges, and reading its fields throws, so callers should accept the
                    // changes or skip deleted rows.
                    rows[i].Delete();
                }
            }

            return table;
        }

        /// <summary>
        /// 筛选查询结果
        /// </summary>
        /// <param name="A">查询A值</param>
        /// <param name="B">筛选值B值</param>
        /// <returns></returns>
        private bool ColumnEqual(object A, object B)
        {
            // Two DBNull values count as equal, and DBNull never equals a real value. Otherwise
            // the values' own Equals decides, so Int32 1 and Decimal 1 differ.
            if (A == DBNull.Value && B == DBNull.Value)
                return true;
            if (A == DBNull.Value || B == DBNull.Value)
                return false;
            return (A.Equals(B));
        }

        /// <summary>
        /// 查询符合条件的结果集
        /// </summary>
        /// <param name="dgv">表格dgv</param>
        /// <param name="bl">dgv需要查的内容</param>
        /// <returns></returns>
        public static DataTable GetDgvToTable(DevExpress.XtraGrid.Views.Grid.GridView dgv, bool bl)
        {
            DataTable dt = new DataTable();

            // One table column is made per grid column, in the same order, so the copy loop below
            // can fill cells by position.
            for (int count = 0; count < dgv.Columns.Count; count++)
            {
                // A grid column named colwfpcolor, in any letter case, becomes wfpcolor.
                if (dgv.Columns[count].Name.ToLower().Equals("colwfpcolor"))
                {
                    DataColumn dc = new DataColumn("wfpcolor");
                    dc.DataType = dgv.Columns[count].ColumnType;
                    dt.Columns.Add(dc);
                    continue;
                }
                string columnName = dgv.Columns[count].Name.ToString();
                // Every "col" substring is removed from other names, so col订单编号 becomes 订单编号 and
                // col选择 becomes 选择; a name equal to wfpcolor is kept as it is.
                columnName = columnName.Equals("wfpcolor") ? columnName : columnName.Replace("col", "");
                DataColumn dc1 = new DataColumn(columnName);
                dc1.DataType = dgv.Columns[count].ColumnType;
                dt.Columns.Add(dc1);
            }

            // Walks the view's data rows by row handle, from 0 to DataRowCount - 1.
            for (int count = 0; count < dgv.DataRowCount; count++)
            {
                DataRow dr = dt.NewRow();
                for (int count1 = 0; count1 < dgv.Columns.Count; count1++)
                {
                    // A null cell is written as "".
                    if (dgv.GetRowCellValue(count, dgv.Columns[count1]) != null)
                        dr[count1] = dgv.GetRowCellValue(count, dgv.Columns[count1]);
                    else
                        dr[count1] = "";
                    // The check column is overwritten with bl in every row, so the returned table
                    // is all checked or all unchecked.
                    if (dgv.Columns[count1].Name.Equals("col选择") || dgv.Columns[count1].Name.Equals("选择"))
                    {
                        dr[count1] = bl;
                    }
                }
                dt.Rows.Add(dr);
            }

            return dt;
        }

        /// <summary>
        /// 获取选中 选择为1，的table
        /// </summary>
        /// <param name="dgv"></param>
        /// <returns></returns>
        public static DataTable GetDgvToTableSelect(DevExpress.XtraGrid.Views.Grid.GridView dgv)
        {
            DataTable dt = new DataTable();

            for (int count = 0; count < dgv.Columns.Count; count++)
            {
                // Keeps only the check column and the order number column, with "col" removed, so
                // the result has at most these two columns.
                if (dgv.Columns[count].Name.Equals("col选择") || dgv.Columns[count].Name.Equals("col订单编号") || dgv.Columns[count].Name.Equals("选择") || dgv.Columns[count].Name.Equals("订单编号"))
                {
                    DataColumn dc = new DataColumn(dgv.Columns[count].Name.ToString().Replace("col", ""));
                    dc.DataType = dgv.Columns[count].ColumnType;
                    dt.Columns.Add(dc);
                }
                else
                {
                    continue;
                }
            }

            for (int count = 0; count < dgv.DataRowCount; count++)
            {
                // Convert.ToInt16 maps true to 1, so rows whose 选择 cell is true or 1 are taken.
                // False, 0 and null, which converts to 0, are skipped.
                if (Convert.ToInt16(dgv.GetRowCellValue(count, dgv.Columns["选择"])) == 1)
                {
                    DataRow dr = dt.NewRow();
                    // Only the check flag and the order number are stored for each row taken.
                    dr["选择"] = 1;
                    dr["订单编号"] = dgv.GetRowCellValue(count, dgv.Columns["订单编号"]);
                    dt.Rows.Add(dr);
                }
            }

            return dt;
        }

        public static DataTable GetDgvToTableSelectAll(DevExpress.XtraGrid.Views.Grid.GridView dgv)
        {
            DataTable dt = new DataTable();

            for (int count = 0; count < dgv.Columns.Count; count++)
            {
                // Unlike GetDgvToTable, a column named exactly wfpcolor is not guarded here, so
                // removing "col" turns it into wfpor.
                if (dgv.Columns[count].Name.ToLower().Equals("colwfpcolor"))
                {
                    DataColumn dc = new DataColumn("wfpcolor");
                    dc.DataType = dgv.Columns[count].ColumnType;
                    dt.Columns.Add(dc);
                    continue;
                }
                DataColumn dc1 = new DataColumn(dgv.Columns[count].Name.ToString().Replace("col", ""));
                dc1.DataType = dgv.Columns[count].ColumnType;
                dt.Columns.Add(dc1);
            }

            for (int count = 0; count < dgv.DataRowCount; count++)
            {
                // Same check test as GetDgvToTableSelect, but every cell of a taken row is copied
                // by position.
                if (Convert.ToInt16(dgv.GetRowCellValue(count, dgv.Columns["选择"])) == 1)
                {
                    DataRow dr = dt.NewRow();
                    for (int count1 = 0; count1 < dgv.Columns.Count; count1++)
                    {
                        if (dgv.GetRowCellValue(count, dgv.Columns[count1]) != null)
                            dr[count1] = dgv.GetRowCellValue(count, dgv.Columns[count1]);
                        else
                            dr[count1] = "";
                    }

                    dt.Rows.Add(dr);
                }
            }

            return dt;
        }

        public static DataTable GetDgvToTableByLXDH(DevExpress.XtraGrid.Views.Grid.GridView dgv, DataTable dt1)
        {
            DataTable dt = new DataTable();

            for (int count = 0; count < dgv.Columns.Count; count++)
            {
                // Each "col" substring is removed with no special case, so colwfpcolor becomes
                // wfpor here, not wfpcolor as in GetDgvToTable.
                DataColumn dc = new DataColumn(dgv.Columns[count].Name.ToString().Replace("col", ""));
                dc.DataType = dgv.Columns[count].ColumnType;
                dt.Columns.Add(dc);
            }

            for (int count = 0; count < dgv.DataRowCount; count++)
            {
                DataRow dr = dt.NewRow();
                for (int count1 = 0; count1 < dgv.Columns.Count; count1++)
                {
                    if (dgv.GetRowCellValue(count, dgv.Columns[count1]) != null)
                        dr[count1] = dgv.GetRowCellValue(count, dgv.Columns[count1]);
                    else
                        dr[count1] = "";

                    // dt1 lists order numbers in its 订单编号 column. When this row's 订单编号 cell
                    // matches one of them, the row's 选择 cell is set to true, which needs a 选择 or
                    // col选择 grid column.
                    for (int count2 = 0; count2 < dt1.Rows.Count; count2++)
                    {
                        if (dgv.Columns[count1].Name.Equals("col订单编号"))
                        {
                            // The cell object is compared with Equals against a string, so only
                            // string cells can match.
                            if (dgv.GetRowCellValue(count, dgv.Columns[count1]).Equals(dt1.Rows[count2]["订单编号"].ToString()))
                            {
                                dr["选择"] = true;
                                break;
                            }
                        }
                    }
                }
                dt.Rows.Add(dr);
            }

            return dt;
        }

        /// <summary>
        /// 根据表名、合并字段列名、求和字段名目合并表中数据
        /// </summary>
        /// <param name="dt">要进行合并的表名</param>
        /// <param name="a">需要合并的列名</param>
        /// <param name="b">备注需要合并的列名</param>
        /// <param name="c">求和的列名</param>
        /// <returns>合并后的表</returns>
        public static DataTable DataMerge(DataTable dt, string a, string b, string c, string d)
        {
            // Clone copies only the schema; the merged rows are built into this empty table.
            DataTable dt1 = dt.Clone();
            for (int i = 0; i < dt1.Columns.Count; i++)
            {
                // Columns listed in d become strings, so a conflict can be stored as "" whatever
                // the original type. The lists a, b, c and d are matched case-insensitively by
                // wrapping them in commas, so names must be separated by bare commas with no
                // spaces.
                if ((","+d.ToLower() + ",").Contains("," + dt1.Columns[i].ColumnName.ToLower() + ","))
                {
                    dt1.Columns[i].DataType = typeof(string);
                }
            }

            // Builds a Select filter from the key list. For example, a = "订单编号,仓库" gives
            // 订单编号='#订单编号#' and 仓库='#仓库#', whose placeholders are filled for each row below.
            string strExists = a;
            string[] strZu = a.Split(',');
            for (int i = 0; i < strZu.Length; i++)
            {
                strExists = strExists.Replace(strZu[i], strZu[i] + "='#" + strZu[i] + "#'");
            }
            strExists = strExists.Replace(",", " and ");

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string strString = strExists;
                for (int j = 0; j < strZu.Length; j++)
                {
                    // Each placeholder takes the row's value as text, with single quotes doubled,
                    // so a value such as a'b stays one literal.
                    strString = strString.Replace("#" + strZu[j] + "#", dt.Rows[i][strZu[j]].ToString().Replace("'", "''"));
                }

                // A key already in dt1 means its group was merged earlier, so later rows of that
                // group are skipped.
                if (dt1.Select(strString).Length == 0)
                {
                    // Gathers every source row with the same key values, to fold them into one new
                    // row.
                    DataRow[] currentRows = dt.Select(strString);
                    if (currentRows.Length > 0)
                    {
                        DataRow nrow = dt1.NewRow();
                        for (int j = 0; j < currentRows.Length; j++)
                        {
                            // Each column is handled by the first list that names it, checked in
                            // the order a, b, c, d; unlisted columns keep the first row's value.
                            for (int k = 0; k < dt.Columns.Count; k++)
                            {
                                if (("," + a.ToLower() + ",").Contains("," + dt.Columns[k].ColumnName.ToLower() + ","))
                                {
                                    if (j == 0)
                                    {
                                        nrow[k] = currentRows[0][k];
                                    }
                                }
                                else if (("," + b.ToLower() + ",").Contains("," + dt.Columns[k].ColumnName.ToLower() + ","))
                                {
                                    if (j == 0)
                                    {
                                        nrow[k] = currentRows[j][k].ToString();
                                    }
                                    else if (!nrow[k].ToString().Contains(currentRows[j][k].ToString()))
                                    {
                                        // Values of b columns are joined with the full-width
                                        // semicolon "；", skipping a value already contained in the
                                        // text so far; for example, remarks x, y, x give "x；y".
                                        nrow[k] = nrow[k].ToString() + "；" + currentRows[j][k].ToString();
                                    }
                                }
                                else if (("," + c.ToLower() + ",").Contains("," + dt.Columns[k].ColumnName.ToLower() + ","))
                                {
                                    // Values of c columns start from 0 and each row's value is
                                    // added as a decimal, so 2, 3 and 5 give 10. A DBNull in a
                                    // source row makes Convert.ToDecimal throw.
                                    if (Convert.IsDBNull(nrow[k]))
                                    {
                                        nrow[k] = 0;
                                    }
                                    nrow[k] = Convert.ToDecimal(nrow[k]) + Convert.ToDecimal(currentRows[j][k]);
                                }
                                else if (("," + d.ToLower() + ",").Contains("," + dt.Columns[k].ColumnName.ToLower() + ",")){
                                    if (j == 0)
                                    {
                                        nrow[k] = currentRows[0][k].ToString();
                                    }
                                    else
                                    {
                                        // A d column keeps its value only while every row of the
                                        // group has the same text; once it differs, it stays "".
                                        if (!nrow[k].ToString().Equals(currentRows[j][k].ToString()))
                                        {
                                            nrow[k] = "";
                                        }
                                    }
                                }
                                else
                                {
                                    if (j == 0)
                                    {
                                        nrow[k] = currentRows[0][k];
                                    }
                                }
                            }
                        }
                        // Adds a new row from the item array, leaving nrow itself detached.
                        dt1.Rows.Add(nrow.ItemArray);
                    }
                    else
                    {
                        // Reached only when the filter matches no source row, not even the current
                        // one; that row is then copied unchanged.
                        dt1.Rows.Add(dt.Rows[i].ItemArray);
                    }
                }
            }
            return dt1;
        }

        /// <summary>
        /// 打开路径
        /// </summary>
        /// <param name="FilePath"></param>
        public static void RunPath(string FilePath)
        {
            // Splits on backslashes and rejoins every part but the last as the folder, so
            // C:\a\b.txt gives C:\a and the name b.txt.
            string[] StrArr = FilePath.Split('\\');
            string fPath = "";
            for (int i = 0; i < StrArr.Length - 1; i++)
            {
                if (i == StrArr.Length - 2)
                    fPath += StrArr[i];
                else
                    fPath = fPath + StrArr[i] + "\\";
            }

            // Explorer's /select switch opens the folder with the file highlighted. A path with no
            // backslash becomes \ followed by the name.
            System.Diagnostics.Process.Start("Explorer", "/select," + fPath + "\\" + StrArr[StrArr.Length - 1]);

        }

        /// <summary>
        /// 根据表面值，查找匹配值到
        /// </summary>
        /// <param name="cb">comboBox具体对象</param>
        /// <param name="isSelectDefaultItem">未找到上是否选中默认值Items[0]</param>
        public static void IndexComboboxItemByText(System.Windows.Forms.ComboBox cb, bool isSelectDefaultItem)
        {
            //1.预处理
            if (cb != null && cb.Items.Count > 0)
            {
                // Matching is exact and case-sensitive against each item's display text from
                // GetItemText.
                string curText = cb.Text;
                int index = 0;
                //2.查找
                if (!string.IsNullOrEmpty(curText))
                {
                    // index reaches Items.Count only when no item matched, which the check below
                    // uses to detect a miss.
                    for (; index < cb.Items.Count; index++)
                    {
                        string curitemText = cb.GetItemText(cb.Items[index]);
                        if (curText.Equals(curitemText))
                        {
                            cb.SelectedItem = cb.Items[index];
                            break;
                        }
                    }
                    //3.
                    if (index == cb.Items.Count && isSelectDefaultItem)
                    {
                        // Falls back to the first item only on a miss with isSelectDefaultItem
                        // set; without the flag the selection is left as it was.
                        cb.SelectedItem = cb.Items[0];
                    }
                }
                else if (isSelectDefaultItem)
                {
                    // Empty text counts as no match: with the flag the first item is selected,
                    // otherwise nothing changes.
                    cb.SelectedItem = cb.Items[0];
                }
            }

        }

        /// <summary>
        /// 根据表面值，查找匹配值到
        /// </summary>
        /// <param name="cb">comboBox具体对象</param>
        /// <param name="isSelectDefaultItem">未找到上是否选中默认值Items[0]</param>
        public static void IndexComboBoxEditItemByText(DevExpress.XtraEditors.ComboBoxEdit cb, bool isSelectDefaultItem)
        {
            //1.预处理
            if (cb != null && cb.Properties.Items.Count > 0)
            {
                string curText = cb.Text;
                int index = 0;
                //2.查找
                if (!string.IsNullOrEmpty(curText))
                {
                    for (; index < cb.Properties.Items.Count; index++)
                    {
                        // Same steps as IndexComboboxItemByText, comparing against the editor's
                        // GetDisplayText for each item.
                        string curitemText = cb.Properties.GetDisplayText(cb.Properties.Items[index]);
                        if (curText.Equals(curitemText))
                        {
                            cb.SelectedItem = cb.Properties.Items[index];
                            break;
                        }
                    }
                    //3.
                    if (index == cb.Properties.Items.Count && isSelectDefaultItem)
                    {
                        cb.SelectedItem = cb.Properties.Items[0];
                    }
                }
                else if (isSelectDefaultItem)
                {
                    cb.SelectedItem = cb.Properties.Items[0];
                }
            }

        }

        /// <summary>
        /// 根据表面值，查找匹配值到，没有找到匹配，就找Items[0]
        /// </summary>
        /// <param name="cb"></param>
        public static void SetComboboxDefaultItem(System.Windows.Forms.ComboBox cb)
        {
            //1.预处理
            if (cb != null && cb.Items.Count > 0)
            {
                // Unlike IndexComboboxItemByText there is no empty-text branch: empty text still
                // matches an item whose text is empty, and any miss selects Items[0].
                string curText = cb.Text;
                //2.查找
                int index = 0;
                for (; index < cb.Items.Count; index++)
                {
                    string curitemText = cb.GetItemText(cb.Items[index]);
                    if (curText.Equals(curitemText))
                    {
                        cb.SelectedItem = cb.Items[index];
                        break;
                    }
                }
                //3.
                if (index == cb.Items.Count)
                {
                    cb.SelectedItem = cb.Items[0];
                }
            }

        }

        /// <summary>
        /// 根据表面值，查找匹配值到，没有找到匹配，就找Items[0]
        /// </summary>
        /// <param name="cb"></param>
        public static void SetComboBoxEditDefaultItem(DevExpress.XtraEditors.ComboBoxEdit cb)
        {
            //1.预处理
            if (cb != null && cb.Properties.Items.Count > 0)
            {
                string curText = cb.Text;
                //2.查找
                int index = 0;
                for (; index < cb.Properties.Items.Count; index++)
                {
                    // Compares Text with each item's description from GetItemDescription, falling
                    // back to the first item on a miss.
                    string curitemText = cb.Properties.Items.GetItemDescription(cb.Properties.Items[index]);
                    if (curText.Equals(cb.Properties.Items.GetItemDescription(cb.Properties.Items[index])))
                    {
                        cb.SelectedItem = cb.Properties.Items[index];
                        break;
                    }
                }
                //3.
                if (index == cb.Properties.Items.Count)
                {
                    cb.SelectedItem = cb.Properties.Items[0];
                }
            }

        }
    }
    
    /// <summary>
    /// Reads and writes key/value settings in XML files, keeping the loaded document in xmlDoc
    /// between calls.
    /// </summary>
    public class XMLOperating
    {
        /// <summary>
        /// Shared document that the public methods load and the private insert helpers edit and
        /// save; the null resolver keeps the loader from resolving external references.
        /// </summary>
        private XmlDocument xmlDoc = new XmlDocument { XmlResolver = null };
        /// <summary>
        /// Scratch fields reused by G_CreateXML, G_InsertSegment and G_InsertValue while they build
        /// nodes.
        /// </summary>
        private System.Xml.XmlElement xmlEle;
        private System.Xml.XmlNode xmlNode;
        private System.Xml.XmlText xmlText;

        /// <summary>
        /// 获取版本信息
        /// </summary>
        /// <param name="strVersion"></param>
        /// <param name="strAuthor"></param>
        /// <param name="strCompany"></param>
        /// <param name="dteDate"></param>
        public void G_GetInfo(ref string strVersion, ref string strAuthor, ref string strCompany, ref DateTime dteDate)
        {
            // Fills the product version from the running application and sets fixed values for the
            // other outputs.
            strVersion = Application.ProductVersion;
            strAuthor = "李明";
            strCompany = "";
            dteDate = Convert.ToDateTime("2011-01-1");
         }

        /// <summary>
        /// 移除本机配置文件名称
        /// </summary>
        /// <param name="StringName">本机配置文件名称</param>
        public void RemoveTemplatesConfig(string StringName)
        {
            // Loads LocalConfig.xml from the configured folder into the shared document, replacing
            // whatever it held.
            string strFile = QualeNo.Config.GetConfigPathByConfig() + "\\LocalConfig.xml";
            xmlDoc.Load(strFile);
            XmlNode xmlNode = xmlDoc.SelectSingleNode("Root");       //得到根节点
            // Removes the first child of the 打印模板打印机设置 section whose element name equals
            // StringName; the file is saved whether or not a child was removed.
            XmlNodeList xmlNodeList = xmlNode.SelectSingleNode("打印模板打印机设置").ChildNodes; //得到打印模板打印机设置节点的所有子节点
            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                XmlElement xe = (XmlElement)xmlNodeList.Item(i);
                if (xe.Name.Equals(StringName))
                {
                    xmlNode.SelectSingleNode("打印模板打印机设置").RemoveChild(xe);
                    break;
                }
            }
            xmlDoc.Save(strFile);
        }

        /// <summary>
        /// 用于打开系统最近打开的订单地方
        /// </summary>
        /// <param name="strSegment"></param>
        /// <param name="strKey"></param>
        /// <param name="strDefaultString"></param>
        /// <returns></returns>
        public string G_GetRecentXML(string strSegment, string strKey, string strDefaultString)
        {
            // Reads Recent.xml in the configured folder; a missing entry is stored with
            // strDefaultString, which is then returned.
            return G_GetXml(QualeNo.Config.GetConfigPathByConfig() + "\\Recent.xml", strSegment, strKey, strDefaultString);
        }

        /// <summary>
        /// 用于打开系统最近最近打开的订单信息
        /// </summary>
        /// <param name="strSegment"></param>
        /// <param name="strKey"></param>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public string G_WriteRecentXML(string strSegment, string strKey, string strValue)
        {
            return G_WriteXML(QualeNo.Config.GetConfigPathByConfig() + "\\Recent.xml", strSegment, strKey, strValue);
        }

        /// <summary>
        /// Returns "1" on success and a message text otherwise, so callers must compare the result
        /// with "1" instead of catching an exception.
        /// </summary>
        public string G_WriteXML(string strFileName, string strSegment, string strKey, string strValue)
        {
            if (strValue == null) strValue = "";
            // ( becomes _, while ), （ and ） are dropped, so 宽度(mm) becomes 宽度_mm, the same as in
            // G_GetXml.
            strKey = strKey.Replace("(", "_").Replace(")", "").Replace("（", "").Replace("）","");
            if (G_CheckXMLName(strSegment) == false) {
                return "XML中存在不符合语法的字符！";
            }
            // No ZENDAZO_ prefix is added here, so G_CheckXMLName rejects a key starting with a
            // digit and shows its message box.
            if (G_CheckXMLName(strKey) == false) {
                return "XML中存在不符合语法的字符！";
            }
            try
            {
                // A missing file is first created with an empty Root, so the Load below has a
                // document to read.
                if (File.Exists(strFileName) == false) G_CreateXML(strFileName);
                xmlDoc.Load(strFileName);
                // ChildNodes.Item(1) is the Root element only when the file starts with the
                // declaration, as G_CreateXML writes it.
                if (xmlDoc.ChildNodes.Item(1).SelectNodes(strSegment).Count != 0)
                {
                    if (xmlDoc.ChildNodes.Item(1)[strSegment].SelectNodes(strKey).Count != 0)
                    {
                        if (strValue == null)
                        {
                            if (xmlDoc.ChildNodes.Item(1)[strSegment].ChildNodes.Count == 1)
                            {
                                xmlDoc.ChildNodes[1].RemoveChild(xmlDoc.ChildNodes[1][strSegment]);
                            }
                            else
                            {
                                xmlDoc.ChildNodes[1][strSegment].RemoveChild(xmlDoc.ChildNodes[1][strSegment][strKey]);
                            }
                        }
                        else
                        {
                            // An existing key gets its text replaced, and the document is saved
                            // below.
                            xmlDoc.ChildNodes[1][strSegment][strKey].InnerText = strValue;
                        }
                        xmlDoc.Save(strFileName);
                    }
                    else
                    {
                        // The segment exists but the key does not, so G_InsertValue appends the
                        // key to the document just loaded and saves it.
                        G_InsertValue(strFileName, strSegment, strKey, strValue);
                    }
                }
                else
                {
                    // The segment is added first, so that G_InsertValue can find it by name.
                    G_InsertSegment(strFileName, strSegment);
                    G_InsertValue(strFileName, strSegment, strKey, strValue);
                }
                return "1";
            }
            catch (Exception ex)
            {
                // The error is shown in a box and its message is returned instead of "1".
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return ex.Message;
            }
        }



        /// <summary>
        /// Reading has a side effect: a missing file, segment or key is created with strAnyString
        /// as its value, and strAnyString is returned.
        /// </summary>
        public string G_GetXml(string strFileName, string strSegment, string strKey, string strAnyString)
        {
            if (G_CheckXMLName(strSegment) == false)
            {
                return "XML中存在不符合语法的字符！";
            }
            strKey = strKey.Replace("(", "_").Replace(")","").Replace("（", "").Replace("）", "");
            // An empty key makes Substring throw before any try block, so callers must pass a
            // non-empty key.
            char chrFirstChar = Convert.ToChar(strKey.Substring(0, 1));
            // Keys starting with a digit get the "ZENDAZO_" prefix, because XML names cannot
            // start with a digit. The same key must go through this method to be found again.
            if (chrFirstChar >= '0' && chrFirstChar <= '9')
            {
                strKey = "ZENDAZO_" + strKey;
            }
            if (File.Exists(strFileName) == false)
            {
                G_CreateXML(strFileName);
                // G_CreateXML has already replaced xmlDoc with the new document; loading the file
                // again keeps the in-memory copy the same as the file before the inserts save it.
                xmlDoc.Load(strFileName);
                G_InsertSegment(strFileName, strSegment);
                G_InsertValue(strFileName, strSegment, strKey, strAnyString);
                return strAnyString;
            }
            else
            {
                try
                {
                    xmlDoc.Load(strFileName);
                    if (xmlDoc.ChildNodes.Item(1).SelectNodes(strSegment).Count == 0)
                    {
                        G_InsertSegment(strFileName, strSegment);
                        G_InsertValue(strFileName, strSegment, strKey, strAnyString);
                        return strAnyString;
                    }
                    if (xmlDoc.ChildNodes.Item(1)[strSegment].SelectNodes(strKey).Count == 0)
                    {
                        G_InsertValue(strFileName, strSegment, strKey, strAnyString);
                        return strAnyString;
                    }
                    else
                    {
                        // Returns the text of the first element with this key name inside the
                        // first segment with that name.
                        return xmlDoc.ChildNodes.Item(1)[strSegment][strKey].InnerText;
                    }
                }
                catch (Exception ex)
                {
                    // On failure the exception message is returned where the value would be, after
                    // a message box.
                    MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return ex.Message;
                }
            }
        }

        private void G_CreateXML(string strFile)
        {
            try
            {
                // Rebuilds the folder part with a trailing backslash, so D:\cfg\Recent.xml gives
                // D:\cfg\ and the file name Recent.xml.
                string[] arrFile = strFile.Split('\\');
                strFile = "";
                for (int i = 0; i < arrFile.Length - 1; i++)
			    {
			        strFile =strFile + arrFile[i] + "\\";
			    }
                if (!Directory.Exists(strFile))
                {
                    Directory.CreateDirectory(strFile);
                }
                // A fresh document replaces the shared one, so afterwards it holds exactly what is
                // saved here.
                xmlDoc = new XmlDocument { XmlResolver = null };
                //创建文档说明
                xmlNode = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                xmlDoc.AppendChild(xmlNode);
                //创建根节点
                xmlEle = xmlDoc.CreateElement("Root");
                xmlText = xmlDoc.CreateTextNode("");
                xmlEle.AppendChild(xmlText);
                xmlDoc.AppendChild(xmlEle);
                xmlDoc.Save(strFile + arrFile[arrFile.Length-1]);
            }
            catch (Exception ex)
            {
                // Errors are only shown, so the caller carries on, and its next Load may fail on a
                // missing file.
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

        }

        private void G_InsertSegment(string strFileName, string strSegmentName)
        {
            // An invalid name does nothing here beyond the message box that G_CheckXMLName has
            // already shown.
            if (G_CheckXMLName(strSegmentName) == false)
            {
            }
            else
            {
                try
                {
                    xmlEle = xmlDoc.CreateElement(strSegmentName);
                    xmlText = xmlDoc.CreateTextNode("");
                    xmlEle.AppendChild(xmlText);
                    // Appends under Root of the document now in xmlDoc and saves it to
                    // strFileName, so xmlDoc must already hold that file.
                    xmlDoc.ChildNodes.Item(1).AppendChild(xmlEle);
                    xmlDoc.Save(strFileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        private void G_InsertValue(string strFileName, string strSegment, string strKey, string strValue)
        {
            // Both names are checked; a failing check only shows its message and leaves the file
            // unchanged.
            if (G_CheckXMLName(strSegment) == false) return;
            if (G_CheckXMLName(strKey) == false)
            {
            }
            else
            {
                try
                {
                    xmlEle = xmlDoc.CreateElement(strKey);
                    xmlText = xmlDoc.CreateTextNode(strValue);
                    xmlEle.AppendChild(xmlText);
                    // The value goes under the first segment element with this name. Duplicate
                    // keys are not checked here; the callers in this class call it only after
                    // finding the key missing.
                    xmlDoc.ChildNodes.Item(1)[strSegment].AppendChild(xmlEle);
                    xmlDoc.Save(strFileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// 在xml中该段不能以. 或 _ 开头，不能包含空格
        /// </summary>
        /// <param name="strName"></param>
        /// <returns></returns>
        private bool G_CheckXMLName(string strName)
        {
            //以_ 或. 开头
            if (strName.Substring(0, 1) == ".")
            {
                // Each check shows its own message box and returns false at the first failure, in
                // the order dot, underscore, digit, xml prefix, space, colon. An empty name makes
                // Substring throw ArgumentOutOfRangeException.
                MessageBox.Show("XML存储时不允许用 . 开头！(" + strName + ")", "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (strName.Substring(0, 1) == "_")
            {
                MessageBox.Show("XML存储时不允许用 _ 开头！(" + strName + ")", "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else
            {
                //以数字开头
                char[] chrName = strName.ToCharArray();
                if (chrName[0] >= '0' && chrName[0] <= '9')
                {
                    MessageBox.Show("XML存储时不允许用 数字 开头！(" + strName + ")", "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                else
                {
                    //以字符串XML开头，大小写均不可
                    if (strName.Length > 3)
                    {
                        // The comparison ignores case, so names such as XmlKey or XMLdata are both
                        // rejected.
                        if (strName.Substring(0, 3).ToLower() == "xml")
                        {
                            MessageBox.Show("XML存储时不允许用 xml 开头！(" + strName + ")", "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return false;
                        }
                    }
                    //包含空格
                    if (!(strName.IndexOf(" ") < 0))
                    {
                        MessageBox.Show("XML存储时不允许用存在空格！(" + strName + ")", "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                    //以：
                    if (strName.Substring(0, 1) == ":")
                    {
                        MessageBox.Show("XML存储时不允许用 : 开头！(" + strName + ")", "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                    return true;
                }
            }
        }

        private short ASC(char s)
        {
            byte[] b = System.Text.Encoding.GetEncoding("GB2312").GetBytes(s.ToString());
            if (b.Length == 2)
            {
                // A two-byte GB2312 code is combined as first byte × 256 + second byte, and a
                // one-byte code is returned as it is. For example, bytes 176 and 161 give 45217,
                // which the cast to short stores as -20319.
                return (short)((b[0] << 8) + b[1]);
            }
            return b[0];
        }
    }
}
