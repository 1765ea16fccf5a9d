/*
 * Loads a data set through WFPUSER_T0473ServerBLL, shows its second table in the car grid and, in
 * the basket grid, only those rows of its third table whose TI0168 equals the objid of the chosen
 * car row. BindBasket is the single place that builds the basket view, and it records which car
 * row it used in SelectRowsNum, which the add and delete handlers read back to restore the same
 * car after a reload. Adding opens the AddCar or AddBasket dialog, and deleting sends a table of
 * selected objid values to the BLL; on success both tables are fetched again and rebound. The
 * select-all boxes rebuild a grid's rows through GetDgvToTable with every 选择 value set to one
 * flag.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TALVENO.Helper;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using TALVENO;
using QualeNo.Public;
using QualeNo.Server.BLL;
using System.Drawing.Printing;
using ZENDAZOThermalPrint;
using TelraVo;
using DevExpress.XtraGrid.Views.Base;

namespace QualeNo.View.WithFreight
{
    /// <summary>
    /// 配货车、配货篮 管理窗体
    /// </summary>
    public partial class WithFreight : Form
    {
        public WithFreight()
        {
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
        }

        #region 参数定义
        /// <summary>
        /// Row handle of the car whose baskets are shown; -1 until BindBasket first runs, and it is
        /// only updated by BindBasket.
        /// </summary>
        private int SelectRowsNum = -1;

        DataTable dtCar;//配货车表
        /// <summary>
        /// 配货车表
        /// </summary>
        public DataTable DTCar
        {
            get { return dtCar; }
            set { dtCar = value; }
        }

        DataTable dtBasket;//配货篮表
        /// <summary>
        /// 配货篮表
        /// </summary>
        public DataTable DTBasket
        {
            get { return dtBasket; }
            set { dtBasket = value; }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 添加配货车
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddCar_Click(object sender, EventArgs e)
        {
            // The dialog receives the current car table, and on DialogResult.Yes the whole form is
            // reloaded, resetting the basket view to the first car.
            AddCar ac = new AddCar();
            ac.StartPosition = FormStartPosition.CenterParent;
            ac.DTCar = DTCar;
            if (ac.ShowDialog() == DialogResult.Yes)
            {
                WithFreight_Load(null, null);
            }
        }

        /// <summary>
        /// 添加配货篮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddBasket_Click(object sender, EventArgs e)
        {
            AddBasket ab = new AddBasket();
            ab.StartPosition = FormStartPosition.CenterParent;
            // Reads the objid of the car last passed to BindBasket; if the grid yields null for
            // that handle, no dialog opens.
            object carValue = gvCars.GetRowCellValue(SelectRowsNum, "objid");
            if (carValue == null)
            {
                return;
            }
            ab.CarID = carValue.ToString();
            // Same filter as BindBasket: Clone copies only the schema, so the dialog gets a
            // separate table holding just this car's baskets.
            DataRow[] drs = this.DTBasket.Select("TI0168=" + ab.CarID);
            DataTable dta = DTBasket.Clone();
            foreach (DataRow d in drs)
            {
                dta.Rows.Add(d.ItemArray);
            }
            ab.DTBasket = dta;
            if (ab.ShowDialog() == DialogResult.Yes)
            {
                // The handle is copied first because refocusing raises gvCars_FocusedRowChanged,
                // which calls BindBasket and rewrites SelectRowsNum.
                int RowsNum = SelectRowsNum;
                BindCar();
                gvCars.FocusedRowHandle = RowsNum;
                BindBasket(RowsNum);
            }
        }

        /// <summary>
        /// 加载配货列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WithFreight_Load(object sender, EventArgs e)
        {
            WFPUSER_T0473ServerBLL wfpBll = new WFPUSER_T0473ServerBLL();
            DataSet ds = wfpBll.GetCarList();
            // The result must hold at least three tables, as indexes 1 and 2 are read; on a BLL
            // error or a shorter set, the grids keep their previous data.
            if (string.IsNullOrEmpty(wfpBll.Err) && ds != null && ds.Tables.Count > 2)
            {
                DTCar = ds.Tables[1];
                DTBasket = ds.Tables[2];
                //配货车信息
                gcCars.DataSource = DTCar;
                // Columns are looked up by field name after binding; each check skips a column the
                // result does not contain.
                if (gvCars.Columns["objid"] != null)
                {
                    gvCars.Columns["objid"].Visible = false;
                }
                if (gvCars.Columns["配货车名称"] != null)
                {
                    gvCars.Columns["配货车名称"].OptionsColumn.ReadOnly = true;
                }
                if (gvCars.Columns["配货车条码"] != null)
                {
                    gvCars.Columns["配货车条码"].OptionsColumn.ReadOnly = true;
                }
                // An empty car table leaves the basket grid as it was, since BindBasket needs a
                // car row to read.
                if (DTCar.Rows.Count > 0)
                {
                    BindBasket(0);
                }
            }
        }

        /// <summary>
        /// 绑定配货车
        /// </summary>
        private void BindCar()
        {
            // Same fetch and car-grid setup as WithFreight_Load but without binding baskets, so
            // callers pick the car row themselves afterwards.
            WFPUSER_T0473ServerBLL wfpBll = new WFPUSER_T0473ServerBLL();
            DataSet dsd = wfpBll.GetCarList();
            if (string.IsNullOrEmpty(wfpBll.Err) && dsd != null && dsd.Tables.Count > 2)
            {
                DTCar = dsd.Tables[1];
                DTBasket = dsd.Tables[2];
                //配货车信息
                gcCars.DataSource = DTCar;
                if (gvCars.Columns["objid"] != null)
                {
                    gvCars.Columns["objid"].Visible = false;
                }
                if (gvCars.Columns["配货车名称"] != null)
                {
                    gvCars.Columns["配货车名称"].OptionsColumn.ReadOnly = true;
                }
                if (gvCars.Columns["配货车条码"] != null)
                {
                    gvCars.Columns["配货车条码"].OptionsColumn.ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// 绑定配货篮
        /// </summary>
        /// <param name="rowIndex"></param>
        private void BindBasket(int rowIndex)
        {
            // The basket filter is built from this car row's objid, e.g. objid 7 gives the filter
            // TI0168=7 against DTBasket.
            string CarID = gvCars.GetRowCellValue(rowIndex, "objid").ToString().Trim();
            DataRow[] drs = this.DTBasket.Select("TI0168=" + CarID);
            DataTable dta = DTBasket.Clone();
            foreach (DataRow d in drs)
            {
                dta.Rows.Add(d.ItemArray);
            }
            gcBasket.DataSource = dta;
            // objid and TI0168 are hidden and kept in the bound table, because btnDeleteBasket
            // reads both from the basket grid.
            if (gvBasket.Columns["objid"] != null)
            {
                gvBasket.Columns["objid"].Visible = false;
            }
            if (gvBasket.Columns["TI0168"] != null)
            {
                gvBasket.Columns["TI0168"].Visible = false;
            }
            if (gvBasket.Columns["配货篮名称"] != null)
            {
                gvBasket.Columns["配货篮名称"].OptionsColumn.ReadOnly = true;
            }
            if (gvBasket.Columns["配货篮条码"] != null)
            {
                gvBasket.Columns["配货篮条码"].OptionsColumn.ReadOnly = true;
            }
            // Recorded last, after the basket grid is bound, so the field always names the car
            // whose baskets are on screen.
            SelectRowsNum = rowIndex;
        }

        /// <summary>
        /// 焦点行改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvCars_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Negative handles are not data rows in the grid view, so only handles from 0 up bind
            // baskets.
            int rowIndex = e.FocusedRowHandle;
            if (rowIndex > -1)
            {
                BindBasket(rowIndex);
            }
        }

        /// <summary>
        /// 删除配货车
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteCar_Click(object sender, EventArgs e)
        {
            DataTable delDT = new DataTable();
            delDT.Columns.Add("objid");
            // Walks every row handle in the grid and keeps rows whose 选择 cell text is "True", the
            // text a boolean true produces.
            for (int i = 0; i < gvCars.RowCount; i++)
            {
                string sel = gvCars.GetRowCellValue(i, "选择").ToString();
                if (sel == "True")
                {
                    DataRow dr = delDT.NewRow();
                    dr["objid"] = gvCars.GetRowCellValue(i, "objid").ToString();
                    delDT.Rows.Add(dr);
                }
            }
            if (delDT.Rows.Count > 0)
            {
                if (MessageBox.Show("是否删除选中的配货车？", "提示", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
                WFPUSER_T0473ServerBLL wfpBll = new WFPUSER_T0473ServerBLL();
                // Only the objid column is sent; success is judged by Err being empty afterwards.
                wfpBll.DeleteCar(delDT);
                if (string.IsNullOrEmpty(wfpBll.Err))
                {
                    BindCar();
                    // The stored handle is reused against the refreshed car list when it still holds a car.
                    if (gvCars.GetRowCellValue(SelectRowsNum, "objid") != null)
                    {
                        BindBasket(SelectRowsNum);
                    }
                }
            }
            else
            {
                MessageBox.Show("请选择要删除的配货车");
            }
        }

        /// <summary>
        /// 删除配货篮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteBasket_Click(object sender, EventArgs e)
        {
            DataTable delDT = new DataTable();
            delDT.Columns.Add("objid");
            // Each selected basket carries its own objid and the TI0168 of its car into the delete
            // table.
            delDT.Columns.Add("TI0168");
            for (int i = 0; i < gvBasket.RowCount; i++)
            {
                string sel = gvBasket.GetRowCellValue(i, "选择").ToString();
                if (sel == "True")
                {
                    DataRow dr = delDT.NewRow();
                    dr["objid"] = gvBasket.GetRowCellValue(i, "objid").ToString();
                    dr["TI0168"] = gvBasket.GetRowCellValue(i, "TI0168").ToString();
                    delDT.Rows.Add(dr);
                }
            }
            if (delDT.Rows.Count > 0)
            {
                if (MessageBox.Show("是否删除选中的配货篮？", "提示", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
                WFPUSER_T0473ServerBLL wfpBll = new WFPUSER_T0473ServerBLL();
                wfpBll.DeleteBasket(delDT);
                if (string.IsNullOrEmpty(wfpBll.Err))
                {
                    // Saved before BindCar for the same reason as in btnAddBasket_Click, then used
                    // to refocus and rebind the same car row.
                    int RowsNum = SelectRowsNum;
                    BindCar();
                    gvCars.FocusedRowHandle = RowsNum;
                    BindBasket(RowsNum);
                }
            }
            else
            {
                MessageBox.Show("请选择要删除的配货篮");
            }
        }

        #region 全选

        /// <summary>
        /// The grid is rebound to a copy built from the view, so DTCar still refers to the table
        /// loaded from the BLL, not to the rows now shown.
        /// </summary>
        private void chkAllCar_CheckedChanged(object sender, EventArgs e)
        {
            DataTable dt = null;
            if (!this.chkAllCar.Checked)
            {
                dt = GetDgvToTable(gvCars, false);
                this.gcCars.DataSource = dt;
                this.chkAllCar.Checked = false;
                this.chkAllCar.Text = "全选";
            }
            else
            {
                dt = GetDgvToTable(gvCars, true);
                this.gcCars.DataSource = dt;
                this.chkAllCar.Checked = true;
                this.chkAllCar.Text = "取消全选";
            }

            // Rebinding creates new columns, so hiding and read-only settings are applied again
            // each time the box changes.
            if (gvCars.Columns["objid"] != null)
            {
                gvCars.Columns["objid"].Visible = false;
            }
            if (gvCars.Columns["配货车名称"] != null)
            {
                gvCars.Columns["配货车名称"].OptionsColumn.ReadOnly = true;
            }
            if (gvCars.Columns["配货车条码"] != null)
            {
                gvCars.Columns["配货车条码"].OptionsColumn.ReadOnly = true;
            }
            // After the car grid is rebuilt, baskets are shown for the first car row, not for the
            // car that was focused before.
            if (dt != null && dt.Rows.Count > 0)
            {
                BindBasket(0);
            }
        }

        /// <summary>
        /// Rebuilds only the basket grid; the car grid and SelectRowsNum stay as they were.
        /// </summary>
        private void chkAllBasket_CheckedChanged(object sender, EventArgs e)
        {
            DataTable dt = null;
            if (!this.chkAllBasket.Checked)
            {
                dt = GetDgvToTable(gvBasket, false);
                this.gcBasket.DataSource = dt;
                this.chkAllBasket.Checked = false;
                this.chkAllBasket.Text = "全选";
            }
            else
            {
                dt = GetDgvToTable(gvBasket, true);
                this.gcBasket.DataSource = dt;
                this.chkAllBasket.Checked = true;
                this.chkAllBasket.Text = "取消全选";
            }
            // objid and TI0168 must stay in the rebuilt table and hidden, as btnDeleteBasket_Click
            // reads them by these names.
            if (gvBasket.Columns["objid"] != null)
            {
                gvBasket.Columns["objid"].Visible = false;
            }
            if (gvBasket.Columns["TI0168"] != null)
            {
                gvBasket.Columns["TI0168"].Visible = false;
            }
            if (gvBasket.Columns["配货篮名称"] != null)
            {
                gvBasket.Columns["配货篮名称"].OptionsColumn.ReadOnly = true;
            }
            if (gvBasket.Columns["配货篮条码"] != null)
            {
                gvBasket.Columns["配货篮条码"].OptionsColumn.ReadOnly = true;
            }
        }


        /// <summary>
        /// 将gridview对象转化为datadable
        /// </summary>
        /// <param name="dgv">gridview对象</param>
        /// <returns>datable对象</returns>
        public DataTable GetDgvToTable(GridView dgv, bool bl)
        {
            // One DataColumn per grid column, in the grid's column order, so cell index countsub
            // in the row loop matches the new table's column index.
            DataTable dt = new DataTable();
            // 列强制转换
            for (int count = 0; count < dgv.Columns.Count; count++)
            {
                DataColumn dc;
                // Matched case-insensitively; without this case, Replace would strip both "col"
                // pieces and yield "wfpor" instead of "wfpcolor".
                if (dgv.Columns[count].Name.ToLower().Equals("colwfpcolor"))
                {
                    dc = new DataColumn("wfpcolor");
                    dc.DataType = dgv.Columns[count].ColumnType;
                    dt.Columns.Add(dc);
                }
                else
                {
                    // The table column name is the grid column Name with every "col" removed, e.g.
                    // "col配货车条码" becomes "配货车条码"; the type is the grid column's type.
                    dc = new DataColumn(dgv.Columns[count].Name.ToString().Replace("col", ""));
                    dc.DataType = dgv.Columns[count].ColumnType;
                    dt.Columns.Add(dc);
                }
            }
            // 循环行
            for (int count = 0; count < dgv.DataRowCount; count++)
            {
                // DataRowCount counts only the data rows the view currently shows, so rows hidden
                // by a filter are left out of the copy.
                DataRow dr = dt.NewRow();
                for (int countsub = 0; countsub < dgv.Columns.Count; countsub++)
                {
                    // A null cell is written as an empty string instead of being left unset.
                    if (dgv.GetRowCellValue(count, dgv.Columns[countsub]) != null)
                        dr[countsub] = dgv.GetRowCellValue(count, dgv.Columns[countsub]);
                    else
                        dr[countsub] = "";
                    // A column named "col选择" or "选择" gets bl in every row, which is how the
                    // select-all boxes check or clear all rows at once.
                    if (dgv.Columns[countsub].Name.Equals("col选择") || dgv.Columns[countsub].Name.Equals("选择"))
                    {
                        dr[countsub] = bl;
                    }
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }
        #endregion
        #endregion
    }
}
