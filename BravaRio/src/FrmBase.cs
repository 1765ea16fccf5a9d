/*
 * A DevExpress base form with helpers for grids that carry a "选择" check column. It can flip the
 * check on highlighted rows, rebuild a grid's data source with every row checked or cleared, and
 * copy checked or unchecked rows into DataTables. It can also hide columns depending on the
 * current bill type. SelectAll relies on GetDgvToTable to build the replacement table. OpeType
 * must be set before SetGridViewColumns is called, because that method reads it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using BravaRio.Common;

namespace BravaRio
{
    public class FrmBase : XtraForm
    {
        /// <summary>
        /// 表明是在进行新增、修改、删除或导入
        /// </summary>
        private Common.Common.BillType billType;

        private System.ComponentModel.IContainer components = null;

        public FrmBase()
        {
            InitializeComponent();
        }

        #region 公共属性
        /// <summary>
        /// 功能：表明在进行新增、修改、删除或导入
        /// </summary>
        public BravaRio.Common.Common.BillType OpeType
        {
            get { return billType; }
            set { billType = value; }
        }
        #endregion

        #region 公共方法
        /// <summary>
        ///  功能：获取enum enumName转化成的字符串，其值亦对应enum enumName中的值。
        /// 用于兼容survice的命名规则（survice中不支持命名冲突），少用！
        /// </summary>
        /// <param name="enumName"></param>
        /// <returns></returns>
        public string GetEnumValue(Common.Common.BillType enumName)
        {
            // Format "D" yields the enum's underlying integer as text, so a member whose value is
            // 2 becomes "2" instead of its name.
            return enumName.ToString("D");
        }

        /// <summary>
        /// 功能：多选走行
        /// </summary>
        /// <param name="gv"></param>
        public void selectMultRows(GridView gv)
        {
            // Only the rows highlighted in the view are toggled; other rows keep their check
            // state.
            int[] selectedRowH = gv.GetSelectedRows();
            foreach (int rIndex in selectedRowH)
            {
                string selText = gv.GetRowCellDisplayText(rIndex, "选择");
                // Display text "未选择" or "False" counts as unchecked and becomes checked; any other
                // text, including empty, becomes unchecked.
                if (selText == "未选择" || selText == "False")
                {
                    gv.SetRowCellValue(rIndex, gv.Columns["选择"], true);
                }
                else
                {
                    gv.SetRowCellValue(rIndex, gv.Columns["选择"], false);
                }
            }
        }

        /// <summary>
        /// 功能：全选或取消全选
        /// </summary>
        public void SelectAll(GridView grdwList, GridControl gcList, BarButtonItem btnItem)
        {
            // The button is disabled and the grid hidden while the table is rebuilt, and both are
            // restored at the end.
            btnItem.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            gcList.Visible = false;
            DataTable dt = null;
            // The caption doubles as the toggle state: "全选(&A)" means the click checks all rows,
            // and any other caption clears them.
            if (btnItem.Caption.Equals("全选(&A)"))
            {
                dt = GetDgvToTable(grdwList, true);
                btnItem.Caption = "取消全选(&A)";
            }
            else
            {
                dt = GetDgvToTable(grdwList, false);
                btnItem.Caption = "全选(&A)";
            }
            // The grid is rebound to a new table whose column names come from each grid column's
            // Name with "col" removed, not from the previous data source.
            gcList.DataSource = dt;
            gcList.Controls[0].Width = 300;
            gcList.Visible = true;
            this.Cursor = Cursors.Arrow;
            btnItem.Enabled = true;
        }

        /// <summary>
        /// 功能：全选或取消全选
        /// </summary>
        public void SelectAll(GridView grdwList, GridControl gcList, SimpleButton btn)
        {
            // Same flow as the BarButtonItem overload, but the state is read from and written to
            // the button's Text.
            btn.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            gcList.Visible = false;
            DataTable dt = null;
            if (btn.Text.Equals("全选(&A)"))
            {
                dt = GetDgvToTable(grdwList, true);
                btn.Text = "取消全选(&A)";
            }
            else
            {
                dt = GetDgvToTable(grdwList, false);
                btn.Text = "全选(&A)";
            }
            gcList.DataSource = dt;
            gcList.Controls[0].Width = 300;
            gcList.Visible = true;
            this.Cursor = Cursors.Arrow;
            btn.Enabled = true;
        }

        /// <summary>
        /// 功能：将dgv转成DataTable
        /// </summary>
        /// <param name="dgv">需要转化的对象</param>
        /// <param name="bl">是否全部选中</param>
        /// <returns></returns>
        public DataTable GetDgvToTable(GridView dgv, bool bl)
        {
            // Columns are added in grid-column order, so index j in the row loop below refers to
            // the same column in both the grid and the table.
            DataTable dt = new DataTable();
            //首先构建DataTable
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                // The match ignores case, so a column named "colWfpColor" also becomes "wfpcolor".
                if (dgv.Columns[i].Name.ToLower().Equals("colwfpcolor"))
                {
                    DataColumn dc = new DataColumn("wfpcolor");
                    dc.DataType = dgv.Columns[i].ColumnType;
                    dt.Columns.Add(dc);
                }
                else
                {
                    string strName = dgv.Columns[i].Name.ToString();
                    // Replace strips every occurrence of "col", not just a leading one; "colName"
                    // becomes "Name".
                    strName = strName.Equals("wfpcolor") ? strName : strName.Replace("col", "");
                    DataColumn dc = new DataColumn(strName);
                    dc.DataType = dgv.Columns[i].ColumnType;
                    dt.Columns.Add(dc);
                }
            }
            //然后添加数据
            for (int i = 0; i < dgv.DataRowCount; i++)
            {
                DataRow dr = dt.NewRow();
                for (int j = 0; j < dgv.Columns.Count; j++)
                {
                    // A null cell becomes "" in string or object columns and DBNull in all other
                    // types, because a DataRow cell cannot hold null.
                    if (dgv.GetRowCellValue(i, dgv.Columns[j]) != null)
                        dr[j] = dgv.GetRowCellValue(i, dgv.Columns[j]);
                    else
                        dr[j] = (dt.Columns[j].DataType == typeof(string) || dt.Columns[j].DataType == typeof(object)) ? (object)"" : DBNull.Value;

                    // The check column, named either "col选择" or "选择", is overwritten with bl
                    // whatever the cell held.
                    if (dgv.Columns[j].Name.Equals("col选择") || dgv.Columns[j].Name.Equals("选择"))
                    {
                        dr[j] = bl;
                    }
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }
        /// <summary>
        /// 功能：设置显示列
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="columnsName">要隐藏的列的列名</param>
        public void SetGridViewColumns(GridView dgv, List<string> columnsName)
        {
            // Columns are hidden only for the retail and cash-on-delivery bill types; for any
            // other type, visibility is left unchanged.
            if (OpeType.Equals(Common.Common.BillType.retail) || OpeType.Equals(Common.Common.BillType.cashondelivery))
            {
                for (int i = 0; i < dgv.Columns.Count; i++)
                {
                    // Matching is by the column's Name, not its field name.
                    if (columnsName.Contains(dgv.Columns[i].Name))
                    {
                        dgv.Columns[i].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// 功能：将dgv转成DataTable(根据指定的列，获取选中的行)
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="columnList"></param>
        /// <returns></returns>
        public DataTable GetDgvToTableSelectc(GridView dgv, List<string> columnList)
        {
            DataTable dt = new DataTable();
            //首先构建DataTable
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                // Only grid columns whose Name appears in columnList are copied, keeping grid
                // order.
                if (columnList.Contains(dgv.Columns[i].Name))
                {
                    DataColumn dc = new DataColumn(dgv.Columns[i].Name.ToString().Replace("col", ""));
                    dc.DataType = dgv.Columns[i].ColumnType;
                    dt.Columns.Add(dc);
                }
            }
            //然后添加数据
            for (int i = 0; i < dgv.DataRowCount; i++)
            {
                // Convert.ToInt16 maps true to 1, and maps false or null to 0, so only checked
                // rows are copied.
                if (Convert.ToInt16(dgv.GetRowCellValue(i, dgv.Columns["选择"])) == 1)
                {
                    DataRow dr = dt.NewRow();
                    foreach (DataColumn dataColumn in dt.Columns)
                    {
                        // The value is looked up by field name, using the stripped column name, so
                        // each kept column's field name must equal its Name minus "col".
                        dr[dataColumn.ColumnName] = dgv.GetRowCellValue(i, dataColumn.ColumnName);
                    }
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }

        /// <summary>
        /// 功能：将dgv转成DataTable(获取选中的行)
        /// </summary>
        public DataTable GetDgvToTableSelect(GridView dgv)
        {
            DataTable dt = new DataTable();
            //首先构建DataTable
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                // Unlike the overload above, every grid column is copied.
                DataColumn dc = new DataColumn(dgv.Columns[i].Name.ToString().Replace("col", ""));
                dc.DataType = dgv.Columns[i].ColumnType;
                dt.Columns.Add(dc);
            }
            //然后添加数据
            for (int i = 0; i < dgv.DataRowCount; i++)
            {
                if (Convert.ToInt16(dgv.GetRowCellValue(i, dgv.Columns["选择"])) == 1)
                {
                    DataRow dr = dt.NewRow();
                    foreach (DataColumn dataColumn in dt.Columns)
                    {
                        dr[dataColumn.ColumnName] = dgv.GetRowCellValue(i, dataColumn.ColumnName);
                    }
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }

        /// <summary>
        /// 功能：获取未选中且在list中的行
        /// columnName可以是运单号，也可以是通知单ID
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="columnName"></param>
        /// <param name="dt"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public DataTable GetDgvToTableSelect(GridView dgv, string columnName, DataTable dt, List<string> list)
        {
            // Rows are appended to the caller's table, and the same instance is returned, so it
            // already needs the columns to fill.
            for (int i = 0; i < dgv.DataRowCount; i++)
            {
                // This is the reverse of the other overload: only unchecked rows, whose value
                // converts to 0, are considered.
                if (Convert.ToInt16(dgv.GetRowCellValue(i, dgv.Columns["选择"])) == 0)
                {
                    // The cell may hold a comma-separated list. For "A1,B2", the row is kept if
                    // either "A1" or "B2" is in list. Pieces are not trimmed, so " B2" would not
                    // match "B2".
                    string[] wfpStr = dgv.GetRowCellValue(i, dgv.Columns[columnName]).ToString().Split(',');
                    bool isExist = false;

                    foreach (string str in wfpStr)
                    {
                        if (list.Contains(str))
                        {
                            isExist = true;
                            break;
                        }
                    }

                    if (isExist)
                    {
                        DataRow dr = dt.NewRow();
                        foreach (DataColumn dataColumn in dt.Columns)
                        {
                            // Each column of dt is read from the grid by field name, so dt's
                            // column names must be grid field names.
                            dr[dataColumn.ColumnName] = dgv.GetRowCellValue(i, dataColumn.ColumnName);
                        }
                        dt.Rows.Add(dr);
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// 功能：更改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void cmdTextChanged(ComboBox sender, EventArgs e)
        {
            // A null SelectedValue falls back to the first item; this requires the combo box to
            // hold at least one item.
            if (sender.SelectedValue == null)
            {
                sender.SelectedIndex = 0;
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Called from the constructor; sets font-based autoscaling and the default client size for
        /// derived forms.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 262);
            this.Name = "FrmBase";
            this.Text = "FrmBase";
            this.ResumeLayout(false);
        }
    }
}
