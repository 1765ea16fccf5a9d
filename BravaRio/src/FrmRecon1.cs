/*
 * Drives a reconciliation screen: at load it fills the filter controls and their saved defaults
 * from one server call, then the user queries statements and sees the focused statement's order
 * and bill details in the lower tabs. Statements are reconciled on the server in three ways: a
 * batch reconcile or cancel of the ticked statements, or a manual pairing of one ticked statement
 * with ticked receivables from the 未对应账单 tab. Every server call goes through a new BLL object
 * whose Err string is checked after the call, and table 0 of each returned DataSet is never read.
 * Most reconcile and cancel outcomes reload both lists by calling the two query handlers directly.
 * The mode chosen by ControlInitial lives in flag and in the window title, and SelectRowsNum links
 * the focused statement row to the mark drawn in all four grids' indicators.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Web;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Card.ViewInfo;
using DevExpress.XtraGrid.Views.Card.Drawing;
using DevExpress.XtraGrid.Views.Card.Registrator;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout.Customization;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using BravaRio.Common;
using BravaRio.Server;
using BravaRio.Server.BLL;

using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
namespace BravaRio
{
    /// <summary>
    /// 款單核銷頁面
    /// </summary>
    public class FrmRecon1 : FrmBase
    {
        /// <summary>
        /// Outer vertical split. The filter panel and statement grid sit on top and the detail tabs
        /// below; Panel2 is the fixed panel, so resizing the form changes the top part's height.
        /// </summary>
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        /// <summary>
        /// Order details of the focused statement, filled from table 1 of ReSelectReconDetail.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcDetailList;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDetailList;
        private DevExpress.XtraGrid.GridControl gcReceivableList;
        private DevExpress.XtraGrid.Views.Grid.GridView gvReceivableList;
        /// <summary>
        /// Filters sit in Panel1, 70 pixels high. Panel2 holds the statement grid and the toolbar
        /// docked above it.
        /// </summary>
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        /// <summary>
        /// Its Form is Panel2 of splitContainerControl2, so the toolbar docks over the statement
        /// grid only. It is created on components, so Dispose releases it.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager1;
        /// <summary>
        /// Main menu bar with four items in this order: select all, CSV import, reconcile and
        /// cancel reconcile.
        /// </summary>
        private DevExpress.XtraBars.Bar bar2;
        /// <summary>
        /// Statement grid. Its ticked rows feed the batch reconcile, the cancel and the manual
        /// reconcile.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcGatheringList;
        private DevExpress.XtraGrid.Views.Grid.GridView gvGatheringList;
        private System.Windows.Forms.ComboBox cmbShopList;
        /// <summary>
        /// Both pickers show a time down to seconds, but btnSearch_Click sends only their date
        /// parts.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtpEnd;
        private System.Windows.Forms.DateTimePicker dtpBegin;
        private System.Windows.Forms.ComboBox cmbDateType;
        private DevExpress.XtraEditors.SimpleButton btnSearch;
        /// <summary>
        /// Hidden in the designer, yet its trimmed text is still sent with every statement query.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtOrderNum;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl lblScreenCount;
        private DevExpress.XtraEditors.LabelControl lblOrderNum;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.LabelControl lblDateType;
        private System.Windows.Forms.ComboBox cmbBillType;
        private DevExpress.XtraBars.BarButtonItem btnItemSelectAll;
        private DevExpress.XtraBars.BarButtonItem btnItemImport;
        private DevExpress.XtraBars.BarButtonItem btnItemCancle;
        private DevExpress.XtraBars.BarButtonItem btnItemVerificate;
   
        private DevExpress.XtraEditors.TextEdit txtClientid;
        private DevExpress.XtraEditors.LabelControl lblClientid;
        /// <summary>
        /// Its Click is wired to simpleButton1_Click, which loads the receivables grid.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnDiffSearch;
        /// <summary>
        /// Starts the manual reconcile in btnVer_Click.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnVer;
        private System.Windows.Forms.ComboBox RecmbBillType;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        /// <summary>
        /// Bill details of the focused statement, filled from table 2 of ReSelectReconDetail.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcVerDe;
        private DevExpress.XtraGrid.Views.Grid.GridView gvVerDe;
        /// <summary>
        /// Layout of the 未对应账单 tab, with the receivable filters above and gcReceivableList below.
        /// </summary>
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl3;
        private DevExpress.XtraEditors.TextEdit txtOutNum;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// Its text goes to the server unparsed, so any validation of the row limit happens there.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtScreenCount;
        /// <summary>
        /// Hidden in the designer, but its SelectedValue is still sent with every statement query.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbDistributor;
        private DevExpress.XtraEditors.LabelControl lblDistribution;
        /// <summary>
        /// Hidden in the designer. simpleButton1_Click still reads its SelectedValue.
        /// </summary>
        private System.Windows.Forms.ComboBox RecmbShopList;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit RetxtOutNum;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        /// <summary>
        /// The designer adds no items. MenuListLoad fills it from table 4, and its EditValue text
        /// becomes the status filter.
        /// </summary>
        private DevExpress.XtraEditors.CheckedComboBoxEdit checkCmbDUIZ;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        /// <summary>
        /// Order channel filter. Its list comes from table 7 or 8, depending on flag.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbCanal;
        /// <summary>
        /// Holds "平台分销" or "线下分销" after ControlInitial, and is empty before it.
        /// </summary>
        public string flag = "";
        /// <summary>
        /// Row handle of the last focused statement row, used to place the indicator mark.
        /// </summary>
        int SelectRowsNum = 0;
        /// <summary>
        /// Holds components created with it, barManager1 among them, for Dispose to release.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The constructor does not call ControlInitial, so flag stays empty and the designer title
        /// stays in place until that method runs.
        /// </summary>
        public FrmRecon1()
        {
            InitializeComponent();
            // Applies the shared form icon once the designer has built the controls.
            MyHelper.SetFormICO(this);
        }
        /// <summary>
        /// 控件初始化
        /// </summary>
        public void ControlInitial()
        {
            // Sets both the title and flag, and other methods compare against these exact strings,
            // so they must change together. An OpeType matching neither branch leaves the designer
            // title and an empty flag.
            if (OpeType.Equals(Common.Common.BillType.retail))
            {
                // simpleButton1_Click tests the title, and this text takes its 平台订单 branch.
                this.Text = "平台核销对账单";

                // MenuListLoad binds cmbCanal to table 7 only when flag holds this value.
                flag = "平台分销";
            }
            else if (OpeType.Equals(Common.Common.BillType.distribution))
            {
                // simpleButton1_Click compares the title with this exact text to choose 分销商 as the
                // bill type.
                this.Text = "分销核销对账单";

                // MenuListLoad binds cmbCanal to table 8 only when flag holds this value.
                flag = "线下分销";
            }
        }
        /// <summary>
        /// 菜燈加載
        /// </summary>
        public void MenuListLoad()
        {
            DataSet ds = new DataSet();
            SystemShowServerBLL baseServer = new SystemShowServerBLL();
            // Failures show up in baseServer.Err, not as exceptions. On a non-empty Err nothing
            // below is bound.
            ds = baseServer.SelectMenuListReRecon();
            if (string.IsNullOrEmpty(baseServer.Err))
            {
                if (ds.Tables.Count > 1)
                {
                    // Each list is bound only if the server returned that table, so a short result
                    // leaves the later combos empty. Table 0 is not read here.
                    cmbDateType.DataSource = ds.Tables[1];
                    // objjc is the shown text. objname is the value the search handlers read
                    // through SelectedValue.
                    cmbDateType.DisplayMember = "objjc";
                    cmbDateType.ValueMember = "objname";
                }
                if (ds.Tables.Count > 2)
                {
                    cmbBillType.DataSource = ds.Tables[2];
                    cmbBillType.DisplayMember = "objjc";
                    cmbBillType.ValueMember = "objname";

                    // RecmbBillType binds the same DataTable as cmbBillType, so both share the
                    // form's binding position, and a selection made in one moves the other as
                    // well.
                    RecmbBillType.DataSource = ds.Tables[2];
                    RecmbBillType.DisplayMember = "objjc";
                    RecmbBillType.ValueMember = "objname";
                }
                if (ds.Tables.Count > 4)
                {
                    // Items are appended, not replaced. "未对账" and "存在差异" start checked, so the
                    // default search covers those two states.
                    foreach (DataRow dr in ds.Tables[4].Rows)
                    {
                        // Value keeps the raw objname cell, and these values make up the EditValue
                        // text sent by btnSearch_Click.
                        CheckedListBoxItem checkbox = new CheckedListBoxItem();
                        checkbox.Description = dr["objjc"].ToString();
                        checkbox.Value = dr["objname"];
                        if (dr["objjc"].ToString() == "未对账" || dr["objjc"].ToString() == "存在差异")
                        {
                            checkbox.CheckState = CheckState.Checked;
                        }
                        this.checkCmbDUIZ.Properties.Items.Add(checkbox);
                    }
                }
                if (ds.Tables.Count > 5)
                {
                    cmbShopList.DataSource = ds.Tables[5];
                    cmbShopList.DisplayMember = "objjc";
                    cmbShopList.ValueMember = "objname";

                    // RecmbShopList shares the binding of cmbShopList in the same way, so the two
                    // shop lists move together.
                    RecmbShopList.DataSource = ds.Tables[5];
                    RecmbShopList.DisplayMember = "objjc";
                    RecmbShopList.ValueMember = "objname";
                }

                if (ds.Tables.Count > 6)
                {
                    cmbDistributor.DataSource = ds.Tables[6];
                    cmbDistributor.DisplayMember = "objjc";
                    cmbDistributor.ValueMember = "objname";
                }

                // Tables 7 and 8 are alternative channel lists. Only the one matching flag is
                // bound, so cmbCanal never receives both.
                if (ds.Tables.Count > 7)
                {
                    // With an empty flag neither channel table matches, and cmbCanal stays
                    // unbound.
                    if (flag.Equals("平台分销"))
                    {
                        cmbCanal.DataSource = ds.Tables[7];
                        cmbCanal.DisplayMember = "objjc";
                        cmbCanal.ValueMember = "objname";
                    }
                }
                if (ds.Tables.Count > 8)
                {
                    if (flag.Equals("线下分销"))
                    {
                        cmbCanal.DataSource = ds.Tables[8];
                        cmbCanal.DisplayMember = "objjc";
                        cmbCanal.ValueMember = "objname";
                    }
                }
               
                // Table 9 holds saved filter defaults. Only its first row is read, and each field
                // is applied only if its column exists.
                if (ds.Tables.Count > 9)
                {
                    // An empty defaults table leaves every control at its designer or bound
                    // default.
                    if (ds.Tables[9].Rows.Count > 0)
                    {
                        if (ds.Tables[9].Columns.Contains("日期类型"))
                        {
                            cmbDateType.SelectedValue = ds.Tables[9].Rows[0]["日期类型"].ToString();
                        }
                        if (ds.Tables[9].Columns.Contains("开始时间"))
                        {
                            // btnSearch_Click keeps only the date of this value and supplies its
                            // own times.
                            dtpBegin.Text = ds.Tables[9].Rows[0]["开始时间"].ToString();
                        }
                        if (ds.Tables[9].Columns.Contains("结束时间"))
                        {
                            dtpEnd.Text = ds.Tables[9].Rows[0]["结束时间"].ToString();
                        }
                        if (ds.Tables[9].Columns.Contains("账单类型"))
                        {
                            cmbBillType.SelectedValue = ds.Tables[9].Rows[0]["账单类型"].ToString();

                            RecmbBillType.SelectedValue = ds.Tables[9].Rows[0]["账单类型"].ToString();
                        }
                        if (ds.Tables[9].Columns.Contains("外部订单编号"))
                        {
                            // RetxtOutNum is a separate text box, so both query areas start with
                            // the same outer order number but are edited independently after load.
                            txtOutNum.Text = ds.Tables[9].Rows[0]["外部订单编号"].ToString();

                            RetxtOutNum.Text = ds.Tables[9].Rows[0]["外部订单编号"].ToString();
                        }
                        if (ds.Tables[9].Columns.Contains("买家ID"))
                        {
                            txtClientid.Text = ds.Tables[9].Rows[0]["买家ID"].ToString();
                        }
                        if (ds.Tables[9].Columns.Contains("显示条数"))
                        {
                            // The stored row limit is copied as text, just as the user would type
                            // it.
                            txtScreenCount.Text = ds.Tables[9].Rows[0]["显示条数"].ToString();
                        }
                        if (ds.Tables[9].Columns.Contains("店铺"))
                        {
                            cmbShopList.SelectedValue = ds.Tables[9].Rows[0]["店铺"].ToString();

                            RecmbShopList.SelectedValue = ds.Tables[9].Rows[0]["店铺"].ToString();
                        }
                        if (ds.Tables[9].Columns.Contains("订单编号"))
                        {
                            txtOrderNum.Text = ds.Tables[9].Rows[0]["订单编号"].ToString();
                        }
                        if (ds.Tables[9].Columns.Contains("分销商"))
                        {
                            cmbDistributor.SelectedValue = ds.Tables[9].Rows[0]["分销商"].ToString();
                        }

                        if (ds.Tables[9].Columns.Contains("订单渠道"))
                        {
                            cmbCanal.SelectedValue = ds.Tables[9].Rows[0]["订单渠道"].ToString();
                        }
                    }
                }
            }
            else
            {
                // With Err set, no combo gets a data source and checkCmbDUIZ gets no items.
                MyHelper.ShowMessage("提示", baseServer.Err, "提示");
            }
        }


        private void bbiSelectAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Acts on the statement grid only. The receivables grid has no select-all item on this
            // form.
            SelectAll(gvGatheringList, gcGatheringList, btnItemSelectAll);
        }
        #region 查詢對賬單
        private void btnSearch_Click(object sender, EventArgs e)
        {
            DataSet ds = new DataSet();
            WFPUSER_T0802ServerBLL baseServer = new WFPUSER_T0802ServerBLL();
            // The time parts of the pickers are ignored. The range always runs from midnight of
            // the begin day to 23:59:59 of the end day, so a begin of 14:30 still sends 00:00:00.
            // The status filter goes as the EditValue text of checkCmbDUIZ, which holds the
            // checked values.
            ds = baseServer.ReSelectRecon(cmbDateType.SelectedValue.ToString(),
                                           dtpBegin.Value.ToString("yyyy-MM-dd 00:00:00"), dtpEnd.Value.ToString("yyyy-MM-dd 23:59:59"), cmbBillType.SelectedValue.ToString(), txtOutNum.Text.Trim(), txtClientid.Text.Trim(), checkCmbDUIZ.EditValue.ToString(), txtScreenCount.Text.Trim(), cmbShopList.SelectedValue.ToString(), txtOrderNum.Text.Trim(), cmbDistributor.SelectedValue.ToString(), cmbCanal.SelectedValue.ToString(), Common.Common.GetText(OpeType));
            // On success only table 1 is shown. When the server returns one table or fewer, the
            // old list stays.
            if (string.IsNullOrEmpty(baseServer.Err))
            {

                if (ds.Tables.Count > 1)
                {
                    // Copy gives the grid its own table, so ticks and edits to 实收金额 or 备注 stay in
                    // the form until a reconcile sends the selected rows.
                    gcGatheringList.DataSource = ds.Tables[1].Copy();
                    // An empty result still replaces the list, but the detail tabs keep showing
                    // the previous statement.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        // The first row's details are loaded directly instead of waiting for a
                        // focus change, so the tabs below match the new list.
                        DisplayReconDetail(0);
                    }
                }
            }
            else
            {
                MyHelper.ShowMessage("提示", baseServer.Err, "提示");
            }
            // Widens the indicator to fit the row numbers drawn in CustomDrawRowIndicator. This
            // also runs when the query failed.
            this.gvGatheringList.IndicatorWidth = 60;
        }
        #region 對帳單明細

        private void gvGatheringList_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Handle checks skip group and filter rows. Column options set here apply to the whole
            // column, not just this cell: only 选择, 实收金额 and 备注 stay editable, and every other
            // column turns read-only once one of its cells is painted.
            if (e.RowHandle >= 0)
            {
                // Fields are matched by exact column caption from the server table, so a renamed
                // column falls to the read-only default.
                switch (e.Column.FieldName)
                {
                    // Objid stays in the bound table but is hidden from view.
                    case "Objid":
                        e.Column.Visible = false;
                        break;
                    case "选择":
                        e.Column.OptionsColumn.AllowEdit = true;
                        break;
                    case "实收金额":
                        e.Column.OptionsColumn.AllowEdit = true;
                        break;
                    case "备注":
                        e.Column.OptionsColumn.AllowEdit = true;
                        break;
                    default:
                        e.Column.OptionsColumn.ReadOnly = true;
                        break;
                }
            }
        }

        private void gvGatheringList_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Negative handles are ignored, so the details and the indicator mark keep the last
            // data row.
            int selectnum = e.FocusedRowHandle;
            if (selectnum > -1)
            {
                // This is the only place SelectRowsNum changes. The direct DisplayReconDetail(0)
                // call in btnSearch_Click does not move it.
                SelectRowsNum = selectnum;

                DisplayReconDetail(selectnum);
            }
           
        }

        /// <summary>
        /// Rowcount is a row handle in gvGatheringList, not a count.
        /// </summary>
        private void DisplayReconDetail(int Rowcount) //訂單詳情
        {
            // Covers the cell reads as well as the server call, so a failure in either is handled
            // by the catch below.
            try
            {
                // A row without 财务对账号 leaves both detail grids as they were.
                if (this.gvGatheringList.GetRowCellValue(Rowcount, "财务对账号") != null)
                {
                    WFPUSER_T0802ServerBLL baseServer = new WFPUSER_T0802ServerBLL();
                    DataSet ds2 = new DataSet();

                    // Details are keyed by the statement number together with its document type.
                    ds2 = baseServer.ReSelectReconDetail(this.gvGatheringList.GetRowCellValue(Rowcount, "财务对账号").ToString(), this.gvGatheringList.GetRowCellValue(Rowcount, "单据类型").ToString());
                    // On Err both detail grids keep the previous statement's rows.
                    if (string.IsNullOrEmpty(baseServer.Err))
                    {
                        if (ds2.Tables.Count > 1)
                        {
                            // Table 1 feeds the order details tab and table 2 the bill details
                            // tab. A missing table leaves that tab unchanged.
                            this.gcDetailList.DataSource = ds2.Tables[1].Copy();
                        }
                        if (ds2.Tables.Count > 2)
                        {
                            this.gcVerDe.DataSource = ds2.Tables[2].Copy();
                        }
                    }
                    else
                    {
                        MyHelper.ShowMessage("提示", baseServer.Err, "提示");
                    }
                }
                
            }
            catch
            {
                // Any exception while loading ends here with a generic message.
                MyHelper.ShowMessage("提示", "订单明细加载错误！", "提示");
            }
        }


        #endregion
        #endregion
        #region 查詢待對賬的收款單或應收單
        /// <summary>
        /// Runs from the 查询 button on the 未对应账单 tab and again after each reconcile or cancel that
        /// reloads lists.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            try
            {
                string billType;
                // The window title doubles as the mode switch here. It must match the text
                // ControlInitial sets, or the lookup falls back to "平台订单".
                if (this.Text == "分销核销对账单")
                {
                    billType = "分销商";
                }
                else
                {
                    // Covers both the retail title from ControlInitial and the designer default
                    // 对账核销.
                    billType = "平台订单";
                }
                WFPUSER_T0802ServerBLL baseServer = new WFPUSER_T0802ServerBLL();
         

                DataSet ds = new DataSet();
                // The shop filter comes from RecmbShopList, which is hidden but still carries the
                // shop chosen through the shared binding or the saved defaults.
                ds = baseServer.ReSelectAccountList(RecmbBillType.SelectedValue.ToString(),RecmbShopList.SelectedValue.ToString(), RetxtOutNum.Text.Trim().ToString(),billType);
                if (string.IsNullOrEmpty(baseServer.Err))
                {
                    if (ds.Tables.Count > 1)
                    {
                        // The copy keeps grid edits and ticks in the form. With one table or fewer
                        // returned, the previous receivables stay.
                        gcReceivableList.DataSource = ds.Tables[1].Copy();
                    }
                }
                else
                {
                    MyHelper.ShowMessage("提示", baseServer.Err, "提示");
                }
                // Runs after a server error too, but an exception skips it and goes to the catch.
                gvReceivableList.IndicatorWidth = 60;
            }
            catch
            {
                MyHelper.ShowMessage("提示", "对账单加载错误！", "提示");
            }
        }

        #endregion
        #region 核銷操作
        private void btnItemDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) { }

        private void btnItemImport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            FrmImportBill importBill = new FrmImportBill();
            // The dialog opens centred over this form.
            importBill.StartPosition = FormStartPosition.CenterParent;
            // The import dialog is modal, and nothing is reloaded when it closes.
            importBill.FrmType = Common.Common.GetText(OpeType);
            importBill.ShowDialog();
        }

        private void btnVer_Click(object sender, EventArgs e)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            // Commits the cell being edited, so a tick just placed in the selection column is
            // included in the selected rows.
            this.gcGatheringList.FocusedView.CloseEditor();
            this.gcGatheringList.FocusedView.UpdateCurrentRow();
            // A null result is treated the same as an empty selection.
            dt = GetDgvToTableSelect(gvGatheringList);
            if (dt == null || dt.Rows.Count == 0)
            {
                MyHelper.ShowMessage("提示", "没有勾选任何收款单，无法进行核销操作！", "提示");
                return;
            }
            // Exactly one statement may be paired with one or more receivables.
            if (dt.Rows.Count > 1)
            {
                MyHelper.ShowMessage("提示", "仅支持勾选单条收款单！", "提示");
                return;
            }
          

            // After the count check this loop sees exactly one row.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["对账状态"].ToString() == "已对账")
                {
                    MyHelper.ShowMessage("提示", "勾选的收款单存在已经对账收款单，无法进行对账操作！", "提示");
                    return;
                }
            }
            // Table order matters: the server receives the statement as the first table and the
            // receivables as the second.
            ds.Tables.Add(dt);
            DataSet ds1 = new DataSet();
            this.gcReceivableList.FocusedView.CloseEditor();
            this.gcReceivableList.FocusedView.UpdateCurrentRow();
            // Reassigning dt does not take the statement table out of ds, because ds already holds
            // that table.
            dt = GetDgvToTableSelect(gvReceivableList);
            if (dt == null || dt.Rows.Count == 0)
            {
                MyHelper.ShowMessage("提示", "没有勾选任何应收单，无法进行删除操作！", "提示");
                return;
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["对账状态"].ToString() == "已对账")
                {
                    MyHelper.ShowMessage("提示", "勾选的应收单存在已经对账应收单，无法进行对账操作！", "提示");
                    return;
                }
            }
            ds.Tables.Add(dt);

         
            string type;
            // The reconcile type is read from the window title, so renaming a title changes what
            // the server receives. Any title not listed here maps to "零售买家".
            if (this.Text == "分销收款单")
            {
                type = "分销商";
            }
            else if (this.Text == "货到付款收款单")
            {
                type = "货到付款";
            }
            else
            {
                type = "零售买家";
            }
            // type is the second argument of VerificateRecon, beside the two-table DataSet.
            WFPUSER_T0802ServerBLL baseServer = new WFPUSER_T0802ServerBLL();
           

            DataSet dsresult = new DataSet();
            dsresult = baseServer.VerificateRecon(ds,type);
            if (string.IsNullOrEmpty(baseServer.Err))
            {
                // With one table or fewer returned, no message appears and neither list is
                // reloaded.
                if (dsresult.Tables.Count > 1)
                {
                    // The server returns its message in the first cell of table 1, and an empty
                    // message is reported as a failure.
                    if (!string.IsNullOrEmpty(dsresult.Tables[1].Rows[0][0].ToString()))
                    {
                        MyHelper.ShowMessage("提示", dsresult.Tables[1].Rows[0][0] .ToString(), "提示");
                        // Both lists are reloaded on either outcome, so the status columns show
                        // what the server stored.
                        btnSearch_Click(sender, e);
                        simpleButton1_Click(sender, e);
                    }
                    else
                    {
                        MyHelper.ShowMessage("提示", "返回信息为空，对账失败！", "提示");
                         btnSearch_Click(sender, e);
                        simpleButton1_Click(sender, e);
                    }
                }
               
            }
            else
            {
                MyHelper.ShowMessage("提示", baseServer.Err, "提示");
            }
        }

        /// <summary>
        /// Batch reconcile of any number of ticked statements. Unlike btnVer_Click, it sends no
        /// receivables and no type.
        /// </summary>
        private void btnItemVerificate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            this.gcGatheringList.FocusedView.CloseEditor();
            this.gcGatheringList.FocusedView.UpdateCurrentRow();
            dt = GetDgvToTableSelect(gvGatheringList);
            if (dt == null || dt.Rows.Count == 0)
            {
                MyHelper.ShowMessage("提示", "没有勾选对账单，无法进行核销操作！", "提示");
                return;
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Only "已对账" blocks the batch, so rows in "存在差异" are sent along with unreconciled
                // ones. A single reconciled row rejects the whole selection.
                if (dt.Rows[i]["对账状态"].ToString() == "已对账")
                {
                    MyHelper.ShowMessage("提示", "勾选的账单中存在已对账状态，无法进行对账操作！", "提示");
                    return;
                }
            }
            // The server receives a DataSet with this one table only.
            ds.Tables.Add(dt);
            WFPUSER_T0802ServerBLL baseServer = new WFPUSER_T0802ServerBLL();
          

            DataSet dsresult = new DataSet();
            // On success the reply message again comes from the first cell of table 1.
            dsresult = baseServer.AutoVerificateRecon(ds);
            if (string.IsNullOrEmpty(baseServer.Err))
            {
                if (dsresult.Tables.Count > 1)
                {
                    if (!string.IsNullOrEmpty(dsresult.Tables[1].Rows[0][0].ToString()))
                    {
                        MyHelper.ShowMessage("提示", dsresult.Tables[1].Rows[0][0].ToString(), "提示");

                        // Unlike the single reconcile, the lists are reloaded only when the server
                        // returned a message.
                        btnSearch_Click(sender, e);
                        simpleButton1_Click(sender, e);
                    }
                    else
                    {
                        MyHelper.ShowMessage("提示", "返回信息为空，对账失败！", "提示");
                    }
                }
               
           }
            else
            {
                MyHelper.ShowMessage("提示", baseServer.Err, "提示");
            }
        }

        #endregion
        #region 勾選框堆疊問題
        /// <summary>
        /// This handler is attached to all four grids, but SelectRowsNum follows only the statement
        /// grid, so the marker image appears on the same row number in every grid.
        /// </summary>
        private void gvGatheringList_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            // Other indicator cells, such as the header corner, keep their default drawing.
            if (e.Info.IsRowIndicator)
            {
                // Row handles are zero-based, so handle 0 is shown as "1".
                e.Info.DisplayText = (e.RowHandle + 1).ToString();

                if (e.RowHandle == SelectRowsNum)
                {
                    // Index 0 selects the first image of the indicator image list. Setting -1 on
                    // every other row clears a mark left from an earlier focus when the grid
                    // repaints.
                    e.Info.ImageIndex = 0;
                }
                else
                {
                    e.Info.ImageIndex = -1;
                }
            }
        }
        #endregion

        /// <summary>
        /// Cancels the reconcile of the ticked statements. The checks and the reply handling match
        /// the batch reconcile.
        /// </summary>
        private void btnItemCancle_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            this.gcGatheringList.FocusedView.CloseEditor();
            this.gcGatheringList.FocusedView.UpdateCurrentRow();
            dt = GetDgvToTableSelect(gvGatheringList);
            if (dt == null || dt.Rows.Count == 0)
            {
                MyHelper.ShowMessage("提示", "没有勾选对账单，无法取消核销操作！", "提示");
                return;
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Only "未对账" blocks cancelling, so rows in "存在差异" pass this check and go to the
                // server with the reconciled ones.
                if (dt.Rows[i]["对账状态"].ToString() == "未对账")
                {
                    MyHelper.ShowMessage("提示", "勾选的账单中存在未对账状态，无法取消对账操作！", "提示");
                    return;
                }
            }
            // Only the statement table goes to CancleVerificate, and nothing is taken from the
            // receivables grid.
            ds.Tables.Add(dt);

             
            WFPUSER_T0802ServerBLL baseServer = new WFPUSER_T0802ServerBLL();
          

            DataSet dsresult = new DataSet();
            dsresult = baseServer.CancleVerificate(ds);
            if (string.IsNullOrEmpty(baseServer.Err))
            {
                if (dsresult.Tables.Count > 1)
                {
                    if (!string.IsNullOrEmpty(dsresult.Tables[1].Rows[0][0].ToString()))
                    {
                        MyHelper.ShowMessage("提示", dsresult.Tables[1].Rows[0][0].ToString(), "提示");
                        // As with the batch reconcile, lists are reloaded only when the server
                        // sent a message.
                        btnSearch_Click(sender, e);
                        simpleButton1_Click(sender, e);
                    }
                    else
                    {
                        MyHelper.ShowMessage("提示", "返回信息为空，取消对账失败！", "提示");
                    }
                }
               
            }
            else
            {
                MyHelper.ShowMessage("提示", baseServer.Err, "提示");
            }
        }
        #region 菜燈
        private void FrmRecon1_Load(object sender, EventArgs e)
        {
            // MenuListLoad picks the channel table from flag, so ControlInitial has to run before
            // the form loads. With flag still empty, cmbCanal gets no data source.
            MenuListLoad();
        }

        /// <summary>
        /// Wired to cmbDateType, cmbBillType, cmbShopList, cmbDistributor and cmbCanal. The cast
        /// holds because only ComboBox controls are wired here, and the work is left to
        /// cmdTextChanged.
        /// </summary>
        private void cmb_TextChanged(object sender, EventArgs e)
        {
            cmdTextChanged((ComboBox)sender, e);
        }
        #endregion


        /// <summary>
        /// 清理所有正在使用的資源。
        /// </summary>
        /// <param name="disposing">如果應釋放托管資源，為 true；否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Controls added to the form are disposed through base.Dispose. components holds only
            // the objects created on the container, such as barManager1.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗體設計器生成的代碼

        /// <summary>
        /// 設計器支持所需的方法 - 不要
        /// 使用代碼編輯器修改此方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.cmbCanal = new System.Windows.Forms.ComboBox();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.checkCmbDUIZ = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.btnItemSelectAll = new DevExpress.XtraBars.BarButtonItem();
            this.btnItemImport = new DevExpress.XtraBars.BarButtonItem();
            this.btnItemVerificate = new DevExpress.XtraBars.BarButtonItem();
            this.btnItemCancle = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.cmbDistributor = new System.Windows.Forms.ComboBox();
            this.lblDistribution = new DevExpress.XtraEditors.LabelControl();
            this.txtScreenCount = new DevExpress.XtraEditors.TextEdit();
            this.txtOutNum = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtClientid = new DevExpress.XtraEditors.TextEdit();
            this.lblClientid = new DevExpress.XtraEditors.LabelControl();
            this.cmbShopList = new System.Windows.Forms.ComboBox();
            this.cmbBillType = new System.Windows.Forms.ComboBox();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.dtpBegin = new System.Windows.Forms.DateTimePicker();
            this.cmbDateType = new System.Windows.Forms.ComboBox();
            this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
            this.txtOrderNum = new DevExpress.XtraEditors.TextEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.lblScreenCount = new DevExpress.XtraEditors.LabelControl();
            this.lblOrderNum = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.lblDateType = new DevExpress.XtraEditors.LabelControl();
            this.gcGatheringList = new DevExpress.XtraGrid.GridControl();
            this.gvGatheringList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.gcDetailList = new DevExpress.XtraGrid.GridControl();
            this.gvDetailList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.gcVerDe = new DevExpress.XtraGrid.GridControl();
            this.gvVerDe = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.splitContainerControl3 = new DevExpress.XtraEditors.SplitContainerControl();
            this.RetxtOutNum = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.RecmbShopList = new System.Windows.Forms.ComboBox();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.btnDiffSearch = new DevExpress.XtraEditors.SimpleButton();
            this.btnVer = new DevExpress.XtraEditors.SimpleButton();
            this.RecmbBillType = new System.Windows.Forms.ComboBox();
            this.gcReceivableList = new DevExpress.XtraGrid.GridControl();
            this.gvReceivableList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkCmbDUIZ.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtScreenCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClientid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrderNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcGatheringList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvGatheringList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcDetailList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDetailList)).BeginInit();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcVerDe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvVerDe)).BeginInit();
            this.xtraTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).BeginInit();
            this.splitContainerControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RetxtOutNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcReceivableList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvReceivableList)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.splitContainerControl2);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.xtraTabControl1);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(1197, 569);
            this.splitContainerControl1.SplitterPosition = 231;
            this.splitContainerControl1.TabIndex = 9;
            this.splitContainerControl1.Text = "splitContainerControl2";
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.Horizontal = false;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            this.splitContainerControl2.Panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.splitContainerControl2.Panel1.Controls.Add(this.cmbCanal);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl2);
            this.splitContainerControl2.Panel1.Controls.Add(this.checkCmbDUIZ);
            this.splitContainerControl2.Panel1.Controls.Add(this.cmbDistributor);
            this.splitContainerControl2.Panel1.Controls.Add(this.lblDistribution);
            this.splitContainerControl2.Panel1.Controls.Add(this.txtScreenCount);
            this.splitContainerControl2.Panel1.Controls.Add(this.txtOutNum);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl1);
            this.splitContainerControl2.Panel1.Controls.Add(this.txtClientid);
            this.splitContainerControl2.Panel1.Controls.Add(this.lblClientid);
            this.splitContainerControl2.Panel1.Controls.Add(this.cmbShopList);
            this.splitContainerControl2.Panel1.Controls.Add(this.cmbBillType);
            this.splitContainerControl2.Panel1.Controls.Add(this.dtpEnd);
            this.splitContainerControl2.Panel1.Controls.Add(this.dtpBegin);
            this.splitContainerControl2.Panel1.Controls.Add(this.cmbDateType);
            this.splitContainerControl2.Panel1.Controls.Add(this.btnSearch);
            this.splitContainerControl2.Panel1.Controls.Add(this.txtOrderNum);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl9);
            this.splitContainerControl2.Panel1.Controls.Add(this.lblScreenCount);
            this.splitContainerControl2.Panel1.Controls.Add(this.lblOrderNum);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl8);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl7);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl6);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl16);
            this.splitContainerControl2.Panel1.Controls.Add(this.lblDateType);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            this.splitContainerControl2.Panel2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.splitContainerControl2.Panel2.Controls.Add(this.gcGatheringList);
            this.splitContainerControl2.Panel2.Controls.Add(this.barDockControl3);
            this.splitContainerControl2.Panel2.Controls.Add(this.barDockControl4);
            this.splitContainerControl2.Panel2.Controls.Add(this.barDockControl2);
            this.splitContainerControl2.Panel2.Controls.Add(this.barDockControl1);
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(1197, 333);
            this.splitContainerControl2.SplitterPosition = 70;
            this.splitContainerControl2.TabIndex = 0;
            this.splitContainerControl2.Text = "splitContainerControl2";
            // 
            // cmbCanal
            // 
            this.cmbCanal.FormattingEnabled = true;
            this.cmbCanal.Location = new System.Drawing.Point(628, 6);
            this.cmbCanal.Name = "cmbCanal";
            this.cmbCanal.Size = new System.Drawing.Size(121, 22);
            this.cmbCanal.TabIndex = 89;
            this.cmbCanal.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(574, 11);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 14);
            this.labelControl2.TabIndex = 88;
            this.labelControl2.Text = "订单渠道";
            // 
            // checkCmbDUIZ
            // 
            this.checkCmbDUIZ.Location = new System.Drawing.Point(442, 36);
            this.checkCmbDUIZ.MenuManager = this.barManager1;
            this.checkCmbDUIZ.Name = "checkCmbDUIZ";
            this.checkCmbDUIZ.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.checkCmbDUIZ.Size = new System.Drawing.Size(121, 21);
            this.checkCmbDUIZ.TabIndex = 86;
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManager1.DockControls.Add(this.barDockControl1);
            this.barManager1.DockControls.Add(this.barDockControl2);
            this.barManager1.DockControls.Add(this.barDockControl3);
            this.barManager1.DockControls.Add(this.barDockControl4);
            this.barManager1.Form = this.splitContainerControl2.Panel2;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnItemSelectAll,
            this.btnItemImport,
            this.btnItemCancle,
            this.btnItemVerificate});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 6;
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.FloatLocation = new System.Drawing.Point(271, 277);
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnItemSelectAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnItemImport),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnItemVerificate),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnItemCancle)});
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // btnItemSelectAll
            // 
            this.btnItemSelectAll.Caption = "全选(&A)";
            this.btnItemSelectAll.Glyph = global::BravaRio.Properties.Resources.对号;
            this.btnItemSelectAll.Id = 0;
            this.btnItemSelectAll.Name = "btnItemSelectAll";
            this.btnItemSelectAll.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnItemSelectAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiSelectAll_ItemClick);
            // 
            // btnItemImport
            // 
            this.btnItemImport.Caption = "导入CSV";
            this.btnItemImport.Glyph = global::BravaRio.Properties.Resources.Excel;
            this.btnItemImport.Id = 1;
            this.btnItemImport.Name = "btnItemImport";
            this.btnItemImport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnItemImport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnItemImport_ItemClick);
            // 
            // btnItemVerificate
            // 
            this.btnItemVerificate.Caption = "对账";
            this.btnItemVerificate.Glyph = global::BravaRio.Properties.Resources.修改对象;
            this.btnItemVerificate.Id = 5;
            this.btnItemVerificate.Name = "btnItemVerificate";
            this.btnItemVerificate.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnItemVerificate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnItemVerificate_ItemClick);
            // 
            // btnItemCancle
            // 
            this.btnItemCancle.Caption = "取消对账";
            this.btnItemCancle.Glyph = global::BravaRio.Properties.Resources.修改对象;
            this.btnItemCancle.Id = 4;
            this.btnItemCancle.Name = "btnItemCancle";
            this.btnItemCancle.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnItemCancle.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnItemCancle_ItemClick);
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl1.Location = new System.Drawing.Point(0, 0);
            this.barDockControl1.Size = new System.Drawing.Size(1193, 24);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl2.Location = new System.Drawing.Point(0, 254);
            this.barDockControl2.Size = new System.Drawing.Size(1193, 0);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl3.Location = new System.Drawing.Point(0, 24);
            this.barDockControl3.Size = new System.Drawing.Size(0, 230);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl4.Location = new System.Drawing.Point(1193, 24);
            this.barDockControl4.Size = new System.Drawing.Size(0, 230);
            // 
            // cmbDistributor
            // 
            this.cmbDistributor.FormattingEnabled = true;
            this.cmbDistributor.Location = new System.Drawing.Point(1018, 9);
            this.cmbDistributor.Name = "cmbDistributor";
            this.cmbDistributor.Size = new System.Drawing.Size(121, 22);
            this.cmbDistributor.TabIndex = 85;
            this.cmbDistributor.Visible = false;
            this.cmbDistributor.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // lblDistribution
            // 
            this.lblDistribution.Location = new System.Drawing.Point(977, 11);
            this.lblDistribution.Name = "lblDistribution";
            this.lblDistribution.Size = new System.Drawing.Size(36, 14);
            this.lblDistribution.TabIndex = 84;
            this.lblDistribution.Text = "分销商";
            this.lblDistribution.Visible = false;
            // 
            // txtScreenCount
            // 
            this.txtScreenCount.Location = new System.Drawing.Point(833, 36);
            this.txtScreenCount.Name = "txtScreenCount";
            this.txtScreenCount.Size = new System.Drawing.Size(121, 21);
            this.txtScreenCount.TabIndex = 81;
            // 
            // txtOutNum
            // 
            this.txtOutNum.Location = new System.Drawing.Point(833, 6);
            this.txtOutNum.Name = "txtOutNum";
            this.txtOutNum.Size = new System.Drawing.Size(121, 21);
            this.txtOutNum.TabIndex = 80;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(755, 8);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(72, 14);
            this.labelControl1.TabIndex = 79;
            this.labelControl1.Text = "外部订单编号";
            // 
            // txtClientid
            // 
            this.txtClientid.Location = new System.Drawing.Point(66, 37);
            this.txtClientid.Name = "txtClientid";
            this.txtClientid.Size = new System.Drawing.Size(121, 21);
            this.txtClientid.TabIndex = 77;
            // 
            // lblClientid
            // 
            this.lblClientid.Location = new System.Drawing.Point(24, 40);
            this.lblClientid.Name = "lblClientid";
            this.lblClientid.Size = new System.Drawing.Size(36, 14);
            this.lblClientid.TabIndex = 78;
            this.lblClientid.Text = "买家ID";
            // 
            // cmbShopList
            // 
            this.cmbShopList.FormattingEnabled = true;
            this.cmbShopList.Location = new System.Drawing.Point(628, 36);
            this.cmbShopList.Name = "cmbShopList";
            this.cmbShopList.Size = new System.Drawing.Size(121, 22);
            this.cmbShopList.TabIndex = 64;
            this.cmbShopList.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // cmbBillType
            // 
            this.cmbBillType.FormattingEnabled = true;
            this.cmbBillType.Location = new System.Drawing.Point(442, 7);
            this.cmbBillType.Name = "cmbBillType";
            this.cmbBillType.Size = new System.Drawing.Size(121, 22);
            this.cmbBillType.TabIndex = 55;
            this.cmbBillType.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // dtpEnd
            // 
            this.dtpEnd.CustomFormat = "yyyy\'/\'MM\'/\'dd HH\':\'mm\':\'ss";
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEnd.Location = new System.Drawing.Point(251, 37);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(121, 22);
            this.dtpEnd.TabIndex = 51;
            // 
            // dtpBegin
            // 
            this.dtpBegin.CustomFormat = "yyyy\'/\'MM\'/\'dd HH\':\'mm\':\'ss";
            this.dtpBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpBegin.Location = new System.Drawing.Point(251, 9);
            this.dtpBegin.Name = "dtpBegin";
            this.dtpBegin.Size = new System.Drawing.Size(121, 22);
            this.dtpBegin.TabIndex = 49;
            // 
            // cmbDateType
            // 
            this.cmbDateType.FormattingEnabled = true;
            this.cmbDateType.Location = new System.Drawing.Point(66, 9);
            this.cmbDateType.Name = "cmbDateType";
            this.cmbDateType.Size = new System.Drawing.Size(121, 22);
            this.cmbDateType.TabIndex = 47;
            this.cmbDateType.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(1018, 38);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 20);
            this.btnSearch.TabIndex = 65;
            this.btnSearch.Text = "查询";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // txtOrderNum
            // 
            this.txtOrderNum.Location = new System.Drawing.Point(1018, 8);
            this.txtOrderNum.Name = "txtOrderNum";
            this.txtOrderNum.Size = new System.Drawing.Size(121, 21);
            this.txtOrderNum.TabIndex = 59;
            this.txtOrderNum.Visible = false;
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(598, 37);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(24, 14);
            this.labelControl9.TabIndex = 70;
            this.labelControl9.Text = "店铺";
            // 
            // lblScreenCount
            // 
            this.lblScreenCount.Location = new System.Drawing.Point(779, 38);
            this.lblScreenCount.Name = "lblScreenCount";
            this.lblScreenCount.Size = new System.Drawing.Size(48, 14);
            this.lblScreenCount.TabIndex = 69;
            this.lblScreenCount.Text = "显示条数";
            // 
            // lblOrderNum
            // 
            this.lblOrderNum.Location = new System.Drawing.Point(964, 11);
            this.lblOrderNum.Name = "lblOrderNum";
            this.lblOrderNum.Size = new System.Drawing.Size(48, 14);
            this.lblOrderNum.TabIndex = 68;
            this.lblOrderNum.Text = "订单编号";
            this.lblOrderNum.Visible = false;
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(386, 12);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(48, 14);
            this.labelControl8.TabIndex = 67;
            this.labelControl8.Text = "单据类型";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(197, 41);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(48, 14);
            this.labelControl7.TabIndex = 63;
            this.labelControl7.Text = "结束时间";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(198, 12);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 14);
            this.labelControl6.TabIndex = 61;
            this.labelControl6.Text = "开始时间";
            // 
            // labelControl16
            // 
            this.labelControl16.Location = new System.Drawing.Point(386, 38);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(48, 14);
            this.labelControl16.TabIndex = 48;
            this.labelControl16.Text = "对账状态";
            // 
            // lblDateType
            // 
            this.lblDateType.Location = new System.Drawing.Point(12, 12);
            this.lblDateType.Name = "lblDateType";
            this.lblDateType.Size = new System.Drawing.Size(48, 14);
            this.lblDateType.TabIndex = 46;
            this.lblDateType.Text = "日期类型";
            // 
            // gcGatheringList
            // 
            this.gcGatheringList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcGatheringList.Location = new System.Drawing.Point(0, 24);
            this.gcGatheringList.MainView = this.gvGatheringList;
            this.gcGatheringList.MenuManager = this.barManager1;
            this.gcGatheringList.Name = "gcGatheringList";
            this.gcGatheringList.Size = new System.Drawing.Size(1193, 230);
            this.gcGatheringList.TabIndex = 14;
            this.gcGatheringList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvGatheringList});
            // 
            // gvGatheringList
            // 
            this.gvGatheringList.GridControl = this.gcGatheringList;
            this.gvGatheringList.Name = "gvGatheringList";
            this.gvGatheringList.OptionsView.ColumnAutoWidth = false;
            this.gvGatheringList.OptionsView.ShowGroupPanel = false;
            this.gvGatheringList.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvGatheringList_CustomDrawRowIndicator);
            this.gvGatheringList.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gvGatheringList_RowCellStyle);
            this.gvGatheringList.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvGatheringList_FocusedRowChanged);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.xtraTabControl1.Appearance.Options.UseBackColor = true;
            this.xtraTabControl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage2;
            this.xtraTabControl1.Size = new System.Drawing.Size(1197, 231);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage2,
            this.xtraTabPage1,
            this.xtraTabPage3});
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.gcDetailList);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(1191, 204);
            this.xtraTabPage2.Text = "订单详情";
            // 
            // gcDetailList
            // 
            this.gcDetailList.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.RelationName = "Level1";
            this.gcDetailList.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gcDetailList.Location = new System.Drawing.Point(0, 0);
            this.gcDetailList.MainView = this.gvDetailList;
            this.gcDetailList.Name = "gcDetailList";
            this.gcDetailList.Size = new System.Drawing.Size(1191, 204);
            this.gcDetailList.TabIndex = 0;
            this.gcDetailList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvDetailList});
            // 
            // gvDetailList
            // 
            this.gvDetailList.GridControl = this.gcDetailList;
            this.gvDetailList.Name = "gvDetailList";
            this.gvDetailList.OptionsView.ColumnAutoWidth = false;
            this.gvDetailList.OptionsView.ShowGroupPanel = false;
            this.gvDetailList.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvGatheringList_CustomDrawRowIndicator);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.gcVerDe);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(1191, 204);
            this.xtraTabPage1.Text = "账单详情";
            // 
            // gcVerDe
            // 
            this.gcVerDe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcVerDe.Location = new System.Drawing.Point(0, 0);
            this.gcVerDe.MainView = this.gvVerDe;
            this.gcVerDe.Name = "gcVerDe";
            this.gcVerDe.Size = new System.Drawing.Size(1191, 204);
            this.gcVerDe.TabIndex = 1;
            this.gcVerDe.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvVerDe});
            // 
            // gvVerDe
            // 
            this.gvVerDe.GridControl = this.gcVerDe;
            this.gvVerDe.Name = "gvVerDe";
            this.gvVerDe.OptionsView.ColumnAutoWidth = false;
            this.gvVerDe.OptionsView.ShowGroupPanel = false;
            this.gvVerDe.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvGatheringList_CustomDrawRowIndicator);
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.splitContainerControl3);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(1191, 204);
            this.xtraTabPage3.Text = "未对应账单";
            // 
            // splitContainerControl3
            // 
            this.splitContainerControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl3.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl3.Horizontal = false;
            this.splitContainerControl3.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl3.Name = "splitContainerControl3";
            this.splitContainerControl3.Panel1.Controls.Add(this.RetxtOutNum);
            this.splitContainerControl3.Panel1.Controls.Add(this.labelControl5);
            this.splitContainerControl3.Panel1.Controls.Add(this.RecmbShopList);
            this.splitContainerControl3.Panel1.Controls.Add(this.labelControl3);
            this.splitContainerControl3.Panel1.Controls.Add(this.labelControl12);
            this.splitContainerControl3.Panel1.Controls.Add(this.btnDiffSearch);
            this.splitContainerControl3.Panel1.Controls.Add(this.btnVer);
            this.splitContainerControl3.Panel1.Controls.Add(this.RecmbBillType);
            this.splitContainerControl3.Panel1.Text = "Panel1";
            this.splitContainerControl3.Panel2.Controls.Add(this.gcReceivableList);
            this.splitContainerControl3.Panel2.Text = "Panel2";
            this.splitContainerControl3.Size = new System.Drawing.Size(1191, 204);
            this.splitContainerControl3.SplitterPosition = 163;
            this.splitContainerControl3.TabIndex = 10;
            this.splitContainerControl3.Text = "splitContainerControl3";
            // 
            // RetxtOutNum
            // 
            this.RetxtOutNum.Location = new System.Drawing.Point(339, 12);
            this.RetxtOutNum.Name = "RetxtOutNum";
            this.RetxtOutNum.Size = new System.Drawing.Size(121, 21);
            this.RetxtOutNum.TabIndex = 83;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(261, 15);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(72, 14);
            this.labelControl5.TabIndex = 82;
            this.labelControl5.Text = "外部订单编号";
            // 
            // RecmbShopList
            // 
            this.RecmbShopList.FormattingEnabled = true;
            this.RecmbShopList.Location = new System.Drawing.Point(236, 12);
            this.RecmbShopList.Name = "RecmbShopList";
            this.RecmbShopList.Size = new System.Drawing.Size(121, 22);
            this.RecmbShopList.TabIndex = 79;
            this.RecmbShopList.Visible = false;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(206, 15);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(24, 14);
            this.labelControl3.TabIndex = 80;
            this.labelControl3.Text = "店铺";
            this.labelControl3.Visible = false;
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(8, 15);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(48, 14);
            this.labelControl12.TabIndex = 62;
            this.labelControl12.Text = "账单类型";
            // 
            // btnDiffSearch
            // 
            this.btnDiffSearch.Location = new System.Drawing.Point(555, 12);
            this.btnDiffSearch.Name = "btnDiffSearch";
            this.btnDiffSearch.Size = new System.Drawing.Size(75, 20);
            this.btnDiffSearch.TabIndex = 76;
            this.btnDiffSearch.Text = "查询";
            this.btnDiffSearch.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // btnVer
            // 
            this.btnVer.Location = new System.Drawing.Point(636, 12);
            this.btnVer.Name = "btnVer";
            this.btnVer.Size = new System.Drawing.Size(75, 20);
            this.btnVer.TabIndex = 77;
            this.btnVer.Text = "手工对账";
            this.btnVer.Click += new System.EventHandler(this.btnVer_Click);
            // 
            // RecmbBillType
            // 
            this.RecmbBillType.FormattingEnabled = true;
            this.RecmbBillType.Location = new System.Drawing.Point(62, 12);
            this.RecmbBillType.Name = "RecmbBillType";
            this.RecmbBillType.Size = new System.Drawing.Size(121, 22);
            this.RecmbBillType.TabIndex = 63;
            // 
            // gcReceivableList
            // 
            this.gcReceivableList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcReceivableList.Location = new System.Drawing.Point(0, 0);
            this.gcReceivableList.MainView = this.gvReceivableList;
            this.gcReceivableList.Name = "gcReceivableList";
            this.gcReceivableList.Size = new System.Drawing.Size(1191, 163);
            this.gcReceivableList.TabIndex = 0;
            this.gcReceivableList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvReceivableList});
            // 
            // gvReceivableList
            // 
            this.gvReceivableList.GridControl = this.gcReceivableList;
            this.gvReceivableList.Name = "gvReceivableList";
            this.gvReceivableList.OptionsView.ColumnAutoWidth = false;
            this.gvReceivableList.OptionsView.ShowGroupPanel = false;
            this.gvReceivableList.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvGatheringList_CustomDrawRowIndicator);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 24);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 166);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1058, 24);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 166);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 190);
            this.barDockControlBottom.Size = new System.Drawing.Size(1058, 0);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1058, 24);
            // 
            // FrmRecon1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1197, 569);
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "FrmRecon1";
            this.Text = "对账核销";
            this.Load += new System.EventHandler(this.FrmRecon1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkCmbDUIZ.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtScreenCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClientid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrderNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcGatheringList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvGatheringList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcDetailList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDetailList)).EndInit();
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcVerDe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvVerDe)).EndInit();
            this.xtraTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).EndInit();
            this.splitContainerControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RetxtOutNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcReceivableList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvReceivableList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
