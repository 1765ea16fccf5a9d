/*
 * Lets the user edit rules that pair order states (handling, payment, shipping, external order
 * state, exception type, print state, cash on delivery, priority) with a row colour, and paints
 * each rule row in that colour. The constructor reads the state lookups from the server and keeps
 * the colour table passed in, then builds the controls and binds the colour tree. LoadColorData
 * then fills the grid, and InitControls attaches a dropdown editor to each state column and to the
 * colour column. The toolbar add button appends a blank row and disables add and delete; save and
 * refresh enable them again. Save sends the focused row to the server, and delete removes it after
 * the server confirms. Column moves and resizes are written to one layout file, which is restored
 * each time the grid is filled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList.Nodes;
using VelraVia.Commons;
using VelraVia.Server.BLL;
using VelraVia.Properties;

namespace VelraVia.UI
{
    public partial class ColorForm : Form
    {
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImportAttribute("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// Turns true after any save or delete that the server reports as successful; no code in
        /// this form sets it back to false.
        /// </summary>
        public bool IsSuccessed
        {
            get { return isSuccessed; }
            set { isSuccessed = value; }
        }

        /// <summary>
        /// Lookup sources for the handling, payment, shipping and external order state columns,
        /// taken from tables 1 to 4 of the dropdown query reply; they stay null when that reply is
        /// null or has only one table.
        /// </summary>
        DataTable handleState = null;
        DataTable payState = null;
        DataTable sendState = null;
        DataTable outOrderState = null;
        /// <summary>
        /// Holds the yclx argument, used as the exception type lookup source.
        /// </summary>
        DataTable exceptionType = null;
        /// <summary>
        /// Holds the ys argument; it is shared by treeList1 and the colour column's search lookup,
        /// and setPyColumn adds objpy to this same table object.
        /// </summary>
        DataTable colorTable = null;
        /// <summary>
        /// Latest reply to the colour query; its table 1 is the grid's data source.
        /// </summary>
        DataSet colorSet = null;
        bool isSuccessed = false;

        /// <summary>
        /// The steps run in order: setPyColumn adds objpy before the table is bound, treeList1
        /// exists only after InitializeComponent, and LoadColorData comes last because InitControls
        /// needs the lookup tables and grid columns to be ready.
        /// </summary>
        public ColorForm(DataTable clzt, DataTable fkzt, DataTable fhzt, DataTable yclx, DataTable ys)
        {
            // Table 0 of this reply is not read here.
            DataSet dt = BizActionServerBLL.Instance.Interact2DataBase("", Properties.Resources.颜色中的下拉列表, null);
            if (dt != null)
            {
                if (dt.Tables.Count > 1)
                {
                    handleState = dt.Tables[1];
                    payState = dt.Tables[2];
                    sendState = dt.Tables[3];
                    outOrderState = dt.Tables[4];
                }
            }
            exceptionType = yclx;
            colorTable = ys;
            setPyColumn(colorTable);
            InitializeComponent();
            this.treeList1.DataSource = colorTable;
            // The tree builds its hierarchy by matching each row's parentId to another row's
            // objid.
            this.treeList1.KeyFieldName = "objid";
            this.treeList1.ParentFieldName = "parentId";
            this.treeList1.Tag = "Objjc";
            // The colour table is expected to contain 名称 and objname columns; both are hidden in
            // the tree.
            this.treeList1.Columns["名称"].Visible = false;
            this.treeList1.Columns["objname"].Visible = false;
            LoadColorData();
        }

        /// <summary>
        /// Esc closes the form, and the key still goes to the base handler so other dialog keys
        /// behave as usual.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Escape:
                    this.Close();
                    break;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// The form has no border (FormBorderStyle.None), so this button and a double-click on the
        /// group panel take the place of the caption's maximise and restore.
        /// </summary>
        private void simplebtn_Max_Click(object sender, EventArgs e)
        {
            if (this.WindowState != FormWindowState.Maximized)
                this.WindowState = FormWindowState.Maximized;
            else
                this.WindowState = FormWindowState.Normal;
        }

        private void groupControl_color_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.simplebtn_Max_Click(sender, e);
        }

        private void simplebtn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void groupControl_color_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Enables add and delete again, because add turns them off. If the reply is null or has at
        /// most one table, the grid keeps its previous data source.
        /// </summary>
        private void LoadColorData()
        {
            toolStrip_add.Enabled = true;
            toolStrip_delete.Enabled = true;
            colorSet = BizActionServerBLL.Instance.Interact2DataBase("", Resources.颜色, null);
            if (colorSet != null)
            {
                if (colorSet.Tables.Count > 1)
                {
                    this.gc_color.DataSource = colorSet.Tables[1];
                    // The saved layout is restored first and objid and wfpcolor are hidden
                    // afterwards, so the layout file cannot make them visible again.
                    if (File.Exists(BaseConfiger.GridStyleFilePath("_COLOR")))
                        this.gv_color.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_COLOR"));
                    this.gv_color.Columns["objid"].Visible = false;
                    this.gv_color.Columns["objid"].OptionsColumn.ShowInCustomizationForm = false;
                    this.gv_color.Columns["wfpcolor"].Visible = false;
                    this.gv_color.Columns["wfpcolor"].OptionsColumn.ShowInCustomizationForm = false;
                    InitControls();
                }
            }
        }

        /// <summary>
        /// 加载控件
        /// </summary>
        public void InitControls()
        {
            #region 处理状态
            // Each state column gets its own lookup editor that stores objname, shows objjc and
            // lists only objjc with no header. New editors are created on every load.
            RepositoryItemLookUpEdit clztEdit = new RepositoryItemLookUpEdit();
            clztEdit.DataSource = handleState;
            clztEdit.ValueMember = "objname";
            clztEdit.DisplayMember = "objjc";
            clztEdit.ShowHeader = false;
            clztEdit.Columns.Add(new LookUpColumnInfo("objjc"));
            gv_color.Columns["处理状态"].ColumnEdit = clztEdit;
            #endregion

            #region 付款状态
            RepositoryItemLookUpEdit rep_payState = new RepositoryItemLookUpEdit();
            rep_payState.DataSource = payState;
            rep_payState.ValueMember = "objname";
            rep_payState.DisplayMember = "objjc";
            rep_payState.ShowHeader = false;
            rep_payState.Columns.Add(new LookUpColumnInfo("objjc"));
            gv_color.Columns["付款状态"].ColumnEdit = rep_payState;
            #endregion

            #region 发货状态
            RepositoryItemLookUpEdit rep_sendState = new RepositoryItemLookUpEdit();
            rep_sendState.DataSource = sendState;
            rep_sendState.ValueMember = "objname";
            rep_sendState.DisplayMember = "objjc";
            rep_sendState.ShowHeader = false;
            rep_sendState.Columns.Add(new LookUpColumnInfo("objjc"));
            gv_color.Columns["发货状态"].ColumnEdit = rep_sendState;
            #endregion

            #region 外部订单状态
            RepositoryItemLookUpEdit sp_outOrderState = new RepositoryItemLookUpEdit();
            sp_outOrderState.DataSource = outOrderState;
            sp_outOrderState.ValueMember = "objname";
            sp_outOrderState.DisplayMember = "objjc";
            sp_outOrderState.ShowHeader = false;
            sp_outOrderState.Columns.Add(new LookUpColumnInfo("objjc"));
            gv_color.Columns["外部订单状态"].ColumnEdit = sp_outOrderState;
            #endregion

            #region 异常类型
            RepositoryItemLookUpEdit yclxEdit = new RepositoryItemLookUpEdit();
            yclxEdit.DataSource = exceptionType;
            yclxEdit.ValueMember = "objname";
            yclxEdit.DisplayMember = "objjc";
            yclxEdit.ShowHeader = false;
            yclxEdit.Columns.Add(new LookUpColumnInfo("objjc"));
            gv_color.Columns["异常类型"].ColumnEdit = yclxEdit;
            #endregion
            // Runs after the state editors because it also changes the grid columns, putting the
            // colour editor on objexplain and hiding 颜色.
            loadColorColumn();
            
        }

        /// <summary>
        /// 加载颜色列的下拉框
        /// </summary>
        private void loadColorColumn()
        {
            // The search lookup lists colorTable with columns objname (captioned 表背景色), objjc and
            // objpy. It shows objjc and stores objname in objexplain.
            RepositoryItemSearchLookUpEdit rs = new RepositoryItemSearchLookUpEdit();
            #region grid上的下拉框
            GridView colorView = new GridView();
            gv_color.Columns["objexplain"].ColumnEdit = rs;
            gv_color.Columns["objexplain"].Caption = "颜色";
            // The cell value lives in objexplain, which takes the 颜色 caption, so the raw 颜色 column
            // is hidden.
            gv_color.Columns["颜色"].Visible = false;
            rs.DataSource = colorTable;
            rs.AutoHeight = false;
            rs.DisplayMember = "objjc";
            rs.Name = "repositoryItemSearchLookUpEdit1";
            rs.ValueMember = "objname";
            rs.View = colorView;
            rs.PopupFormSize = new Size(300, 400);
            colorView.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            colorView.Name = "repositoryItemSearchLookUpEdit1View";
            colorView.OptionsSelection.EnableAppearanceFocusedCell = false;
            colorView.OptionsView.ShowGroupPanel = false;
            // The popup reuses the grid's RowStyle handler, so each colour entry is painted in its
            // own colour. With no wfpcolor column in its data, the handler reads the colour from
            // objname.
            colorView.RowStyle += new RowStyleEventHandler(gv_color_RowStyle);
            GridColumn gridColumn1 = new GridColumn();
            gridColumn1.Name = "objname";
            gridColumn1.Caption = "表背景色";
            gridColumn1.FieldName = "objname";
            gridColumn1.VisibleIndex = 0;
            GridColumn gridColumn2 = new GridColumn();
            gridColumn2.Name = "objjc";
            gridColumn2.Caption = "名称";
            gridColumn2.FieldName = "objjc";
            gridColumn2.VisibleIndex = 1;
            GridColumn gridColumn3 = new GridColumn();
            gridColumn3.Name = "objpy";
            gridColumn3.Caption = "拼音";
            gridColumn3.FieldName = "objpy";
            gridColumn3.VisibleIndex = 2;

            colorView.Columns.Add(gridColumn1);
            colorView.Columns.Add(gridColumn2);
            colorView.Columns.Add(gridColumn3);

            // The editor is added to the grid control's repository, the same grid whose objexplain
            // column uses it.
            this.gc_color.RepositoryItems.Add(rs);
            #endregion
        }

        /// <summary>
        /// 添加名称简拼与拼音列,并赋值
        /// </summary>
        /// <param name="dt">数据源</param>
        private void setPyColumn(DataTable dt)
        {
            // Runs only when objjc exists and objpy does not, so a second call on the same table
            // computes nothing. Each row's objpy is Hz2Py.GetStringSpellCode of its objjc text.
            if (dt.Columns.Contains("objjc") && !dt.Columns.Contains("objpy"))
            {
                dt.Columns.Add(new DataColumn("objpy"));
                foreach (DataRow row in dt.Rows)
                {
                    row["objpy"] = Hz2Py.GetStringSpellCode(row["objjc"].ToString());
                }
                // AcceptChanges marks the filled rows as unchanged, so the added objpy values do
                // not appear as pending edits.
                dt.AcceptChanges();
            }
        }

        /// <summary>
        /// The new row is blank, so its objid is empty when saved and save takes the add path.
        /// </summary>
        private void toolStrip_add_Click(object sender, EventArgs e)
        {
            DataTable dt = (gc_color.DataSource as DataTable);
            DataRow dr = dt.NewRow();

            dt.Rows.Add(dr);
            dt.AcceptChanges();
            this.gc_color.DataSource = dt;
            // Rebinding and restoring the layout repeats the LoadColorData steps, so objid and
            // wfpcolor end up hidden again.
            if (File.Exists(BaseConfiger.GridStyleFilePath("_COLOR")))
                this.gv_color.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_COLOR"));
            this.gv_color.Columns["objid"].Visible = false;
            this.gv_color.Columns["objid"].OptionsColumn.ShowInCustomizationForm = false;
            this.gv_color.Columns["wfpcolor"].Visible = false;
            this.gv_color.Columns["wfpcolor"].OptionsColumn.ShowInCustomizationForm = false;
            // Add and delete stay disabled until save or refresh enables them again, so only one
            // blank row is added at a time.
            toolStrip_add.Enabled = false;
            toolStrip_delete.Enabled = false;
        }

        private void toolStrip_delete_Click(object sender, EventArgs e)
        {
            // Nothing is sent unless the user answers Yes.
            if (XtraMessageBox.Show("请确定是否删除当前记录？", "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
            {
                Dictionary<string, string> whereDic = new Dictionary<string, string>();
                object objid = this.gv_color.GetRowCellValue(this.gv_color.FocusedRowHandle, this.gv_color.Columns["objid"]);
                // A null objid means no data row is focused, so nothing is sent.
                if (objid == null)
                    return;
                whereDic["objid"] = objid.ToString();
                DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("删除颜色", Resources.删除颜色, whereDic);
                if (ds != null)
                {
                    if (ds.Tables.Count > 1)
                    {

                        // The reply text in table 1, row 0, column 0 is shown to the user. The
                        // grid row is removed only when that text contains 删除成功.
                        MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");
                        if (ds.Tables[1].Rows[0][0].ToString().Contains("删除成功"))
                        {
                            DataTable dt = (gc_color.DataSource as DataTable);
                            this.gv_color.DeleteRow(this.gv_color.FocusedRowHandle);
                            isSuccessed = true;
                        }
                    }
                }
            }
        }

        private void toolStripbtn_save_Click(object sender, EventArgs e)
        {
            // Add and delete are enabled again before any check, so they come back even if the
            // save below fails.
            toolStrip_add.Enabled = true;
            toolStrip_delete.Enabled = true;
            // A negative handle is not a data row, so only a focused data row can be saved.
            if (this.gv_color.FocusedRowHandle <= -1)
            {
                MessageBoxExt.ShowBaseInfo("请选择要保存的行颜色", "提示");
            }
            else
            {
                // Closing the editor and then calling UpdateCurrentRow writes the cell being
                // edited into the data row before it is read; if UpdateCurrentRow returns false,
                // nothing is sent.
                this.gv_color.CloseEditor();
                if (this.gv_color.UpdateCurrentRow())
                {
                    Dictionary<string, string> whereDic = new Dictionary<string, string>();
                    // The dictionary keys are the parameter names sent to the server: 颜色 takes the
                    // objexplain value (the chosen objname), and 优先级 takes the 异常类型优先级 column.
                    whereDic["处理状态"] = this.gv_color.GetRowCellValue(gv_color.FocusedRowHandle, gv_color.Columns["处理状态"]).ToString();
                    whereDic["付款状态"] = this.gv_color.GetRowCellValue(gv_color.FocusedRowHandle, gv_color.Columns["付款状态"]).ToString();
                    whereDic["发货状态"] = this.gv_color.GetRowCellValue(gv_color.FocusedRowHandle, gv_color.Columns["发货状态"]).ToString();
                    whereDic["异常类型"] = this.gv_color.GetRowCellValue(gv_color.FocusedRowHandle, gv_color.Columns["异常类型"]).ToString();
                    whereDic["颜色"] = this.gv_color.GetRowCellValue(gv_color.FocusedRowHandle, gv_color.Columns["objexplain"]).ToString();
                    whereDic["打印状态"] = this.gv_color.GetRowCellValue(gv_color.FocusedRowHandle, gv_color.Columns["打印状态"]).ToString();
                    whereDic["货到付款"] = this.gv_color.GetRowCellValue(gv_color.FocusedRowHandle, gv_color.Columns["货到付款"]).ToString();
                    whereDic["优先级"] = this.gv_color.GetRowCellValue(gv_color.FocusedRowHandle, gv_color.Columns["异常类型优先级"]).ToString();
                    whereDic["外部订单状态"] = this.gv_color.GetRowCellValue(gv_color.FocusedRowHandle, gv_color.Columns["外部订单状态"]).ToString();
                    try
                    {
                        // If reading objid throws, it becomes an empty string, which sends the row
                        // down the add path.
                        whereDic["objid"] = this.gv_color.GetRowCellValue(gv_color.FocusedRowHandle, gv_color.Columns["objid"]).ToString();
                    }
                    catch
                    {
                        whereDic["objid"] = "";
                    }
                    // An empty handling state is rejected only when the exception type is "17";
                    // with any other type the row is saved without it.
                    if (string.IsNullOrEmpty(whereDic["处理状态"]) && whereDic["异常类型"] == "17")
                    {
                        MessageBoxExt.ShowBaseInfo("处理状态不允许为空", "提示");
                    }
                    else
                    {
                        DataSet ds = null;
                        // The two conditions exclude each other: an existing objid calls 保存颜色, and
                        // an empty one calls 添加颜色.
                        if (!string.IsNullOrEmpty(whereDic["objid"]))
                            ds = BizActionServerBLL.Instance.Interact2DataBase("保存颜色", Properties.Resources.保存颜色, whereDic);
                        if (string.IsNullOrEmpty(whereDic["objid"]))
                            ds = BizActionServerBLL.Instance.Interact2DataBase("添加颜色", Properties.Resources.添加颜色, whereDic);
                        if (ds != null)
                        {
                            if (ds.Tables.Count > 1)
                            {
                                MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");
                                // Success is recognised only by the reply text containing 保存成功.
                                // After a new row is added the grid is reloaded, so the row gets
                                // its objid from the server.
                                if (ds.Tables[1].Rows[0][0].ToString().Contains("保存成功"))
                                {
                                    isSuccessed = true;
                                    if (string.IsNullOrEmpty(whereDic["objid"]))
                                        LoadColorData();
                                }
                            }
                        }
                    }
                }
            }
        }

        private void toolStripbtn_refresh_Click(object sender, EventArgs e)
        {
            LoadColorData();
        }

        /// <summary>
        /// Handles row styling for gv_color and for the colour search popup. Rows with a negative
        /// handle are skipped. A DataView source is copied with ToTable only to check its columns.
        /// </summary>
        private void gv_color_RowStyle(object sender, RowStyleEventArgs e)
        {
            GridView view = sender as GridView;
            DataTable dt = view.DataSource as DataTable;
            if (e.RowHandle >= 0)
            {
                if (dt == null)
                    dt = (view.DataSource as DataView).ToTable();
                string bgcolor = "";
                // The colour name comes from wfpcolor when the data has that column, otherwise
                // from objname. For example, a value of LightGreen gives a Color.LightGreen
                // background with black text; an empty value keeps the default look.
                if (dt.Columns.Contains("wfpcolor"))
                {
                    bgcolor = view.GetRowCellValue(e.RowHandle, view.Columns["wfpcolor"]).ToString();
                }
                else
                {
                    bgcolor = view.GetRowCellValue(e.RowHandle, view.Columns["objname"]).ToString();
                }
                if (!string.IsNullOrEmpty(bgcolor))
                {
                    e.Appearance.ForeColor = Color.Black;
                    e.Appearance.BackColor = Color.FromName(bgcolor);

                }
            }
        }

        /// <summary>
        /// 显示序号
        /// </summary>
        private void gv_color_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            // Only indicator cells of data rows get a number; other indicator cells keep their
            // default text. The number is centred in the 50-pixel indicator set on the view.
            if (e.Info.IsRowIndicator)
            {
                if (e.RowHandle >= 0)
                {
                    string str = ((e.RowHandle + 1)).ToString();//这里的e.RowHandle是行的句柄(是行的唯一标识),由0开始.

                    e.Info.DisplayText = str.Trim();//显示行的序号.trim()--去空.
                }
            }
        }

        private void treeList1_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            //填充行内容
            TreeListNode node = e.Node;
            // node[1] and node[0] read the tree's first two columns by position, so the column
            // order of the colour table decides which values are written here.
            this.gv_color.SetRowCellValue(gv_color.FocusedRowHandle, "颜色", node[1].ToString());
            this.gv_color.SetRowCellValue(gv_color.FocusedRowHandle, "objexplain", node[0].ToString());

            //关闭树
            this.popupContainerControl1.Parent.Visible = false;
        }

        private void popupContainerControl1_Layout(object sender, LayoutEventArgs e)
        {

        }

        private void gv_color_ColumnPositionChanged(object sender, EventArgs e)
        {
            // Saves to the same file that LoadColorData and the add handler restore, so the user's
            // column order survives reloads.
            this.gv_color.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_COLOR"));
        }

        private void gv_color_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            // Width changes are saved to the same layout file, so a resized column keeps its width
            // on the next load.
            this.gv_color.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_COLOR"));
        }

    }
}
