/*
 * Shows a borderless dialog for shipping orders by hand. The constructor loads the order list from
 * the server into a grid and binds the caller's DataTable as the lookup list for the 物流公司 column.
 * A row click checks that one row in the 选择 column and unlocks its shipping fields, and the
 * toolbar save button sends that row's values back through Interact2DataBase. 确认发货 sends the
 * dialog's options and the client address, guarded by SelectedOrders, and records IsSuccessed and
 * IsUpdate for the caller. Every server reply is read the same way: table 1 carries a message in
 * its first cell, and table 2 carries the order rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;
using VelraVia.Commons;
using VelraVia.Server.BLL;
using DevExpress.XtraEditors.Repository;
using VelraVia.Properties;
using wfp.Server;
using System.IO;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System.Data.OleDb;
using System.Runtime.InteropServices;


namespace VelraVia.UI
{
    public partial class SendGoodsByHandForm : Form
    {
        #region 定义常量
        /// <summary>
        /// Values passed to SendMessage by the mouse-down handler; SC_MOVE + HTCAPTION (0xF010 +
        /// 0x0002 = 0xF012) asks Windows to start a move as if the caption were grabbed, which this
        /// borderless form lacks.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        /// <summary>
        /// Set to true by the confirm handler as soon as the server returns a one-column message
        /// table, even when that message does not report success.
        /// </summary>
        private bool isSuccessed = false;
        /// <summary>
        /// Copy of the 更新平台状态 checkbox, taken when a confirm reply with a message arrives.
        /// </summary>
        private bool isUpdate = false;
        /// <summary>
        /// Row handle of the last clicked grid row, which the save handler reads; it starts at 0,
        /// the handle of the first row.
        /// </summary>
        private int rowIndex;
        /// <summary>
        /// Reply to the initial load; Tables[2] is the grid's data source and is also edited in
        /// place by the remove handler.
        /// </summary>
        private DataSet orderSet = null;
        /// <summary>
        /// Holds the server's message when the load reply's table 1 has a single column, in which
        /// case the grid is left without data.
        /// </summary>
        private string exception;
        #endregion

        /// <summary>
        /// ReleaseCapture and SendMessage from user32 let the mouse-down handler hand the drag over
        /// to Windows.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        #region 相关参数
        /// <summary>
        /// Exposes the message stored by InitLoadData when the load reply carries a one-column
        /// table 1.
        /// </summary>
        public string Exception
        {
            get
            {
                return exception;
            }
            set
            {
                exception = value;
            }
        }

        public bool IsSuccessed
        {
            get
            {
                return this.isSuccessed;
            }
            set
            {
                this.isSuccessed = value;
            }
        }

        public bool IsUpdate
        {
            get
            {
                return this.isUpdate;
            }
            set
            {
                this.isUpdate = value;
            }
        }
        #endregion

        /// <summary>
        /// Controls must exist before InitLoadData binds to them; dt needs objname and objjc
        /// columns, used as value and display of the 物流公司 editor.
        /// </summary>
        public SendGoodsByHandForm(DataTable dt)
        {
            InitializeComponent();
            InitLoadData(dt);
        }

        /// <summary>
        /// 重载ProcessDialogKey
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape closes the form, and the key still goes on to base processing.
            switch (keyData)
            {
                case Keys.Escape:
                    this.Close();
                    break;
            }

            return base.ProcessDialogKey(keyData);
        }

        #region 函数
        /// <summary>
        /// 最大化按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simplebtn_Max_Click(object sender, EventArgs e)
        {
            if (this.WindowState != FormWindowState.Maximized)
                this.WindowState = FormWindowState.Maximized;
            else
                this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// 窗口双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void groupControl_sendByHand_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking the group control toggles maximize the same way as the □ button.
            simplebtn_Max_Click(sender, e);
        }

        /// <summary>
        /// 关闭按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simplebtn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 拖动窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void groupControl_sendByHand_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a single click starts the drag, so the second press of a double-click is left
            // for the maximize toggle.
            if (e.Clicks == 1)
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT) return; // user32 (dragging the window) is Windows only
                ReleaseCapture();
                // ReleaseCapture comes first so the control lets go of the mouse before Windows
                // runs its own move loop.
                SendMessage(Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitLoadData(DataTable dt)
        {
            // Clears the grid first so a failed reply leaves no rows shown.
            gc_orders.DataSource = null;

            //初始化数据
            orderSet = BizActionServerBLL.Instance.Interact2DataBase("", Resources.发货, null);

            // A null reply disables the toolbar, so neither save nor removal can run against a
            // missing orderSet.
            if (orderSet == null)
            {
                toolStrip_Save.Enabled = false;
            }

            if (orderSet != null)
            {
                toolStrip_Save.Enabled = true;
                // Table 1 is either a one-column message, stored in exception with the grid left
                // empty, or status data, in which case table 2, if present, holds the orders.
                if (orderSet.Tables.Count > 1)
                {
                    if (orderSet.Tables[1].Columns.Count == 1)
                    {
                        exception = orderSet.Tables[1].Rows[0][0].ToString();
                    }
                    else
                    {
                        // Template choices come from table 24 of the shared ApprovalSet, with
                        // objname as the value and objjc shown; EditValue starts as an empty
                        // string so confirm can read it before the user picks.
                        lue_msgModel.Properties.DataSource = QueryControlDataSource.ApprovalSet.Tables[24];
                        lue_msgModel.Properties.ValueMember = "objname";
                        lue_msgModel.Properties.DisplayMember = "objjc";
                        lue_msgModel.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("objjc"));
                        lue_msgModel.EditValue = "";

                        if (orderSet.Tables.Count > 2)
                        {
                            this.gc_orders.DataSource = orderSet.Tables[2];

                            // The saved layout is restored before the columns below are hidden and
                            // locked, so these settings override whatever the XML held.
                            if (File.Exists(BaseConfiger.GridStyleFilePath("_SENDGOODS"))) this.gv_orders.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_SENDGOODS"));

                            // These columns stay in the data for coloring and saving but are
                            // hidden and kept out of the column chooser.
                            this.gv_orders.Columns["Objid"].Visible = false;
                            this.gv_orders.Columns["Objid"].OptionsColumn.ShowInCustomizationForm = false;

                            this.gv_orders.Columns["wfpcolor"].Visible = false;
                            this.gv_orders.Columns["wfpcolor"].OptionsColumn.ShowInCustomizationForm = false;

                            this.gv_orders.Columns["是否开发票"].Visible = false;
                            this.gv_orders.Columns["是否开发票"].OptionsColumn.ShowInCustomizationForm = false;

                            this.gv_orders.Columns["订单附言"].Visible = false;
                            this.gv_orders.Columns["订单附言"].OptionsColumn.ShowInCustomizationForm = false;

                            this.gv_orders.Columns["发货日期"].Visible = false;
                            this.gv_orders.Columns["发货日期"].OptionsColumn.ShowInCustomizationForm = false;

                            // Every column except 选择 is made read-only until a row click unlocks
                            // the editable ones.
                            for (int i = 0; i < this.gv_orders.Columns.Count; i++)
                            {
                                string fieldName = this.gv_orders.Columns[i].FieldName;
                                 
                                switch (fieldName)
                                {
                                    case "选择":
                                        break;
                                    default:
                                            this.gv_orders.Columns[fieldName].OptionsColumn.AllowEdit = false;
                                        break;
                                }
                            }

                            // Starts with no row checked; each row click then clears all rows and
                            // checks one.
                            for (int i=0; i<this.gv_orders.DataRowCount; i++)
                            {
                                gv_orders.SetRowCellValue(i, "选择", false);
                            }

                            //物流公司
                            RepositoryItemLookUpEdit repositoryItemLookUpEdit_物流公司 = new RepositoryItemLookUpEdit();
                            // Lookup editor for the carrier column: the cell holds the objname
                            // value while objjc is shown.
                            repositoryItemLookUpEdit_物流公司.DataSource = dt;
                            repositoryItemLookUpEdit_物流公司.ValueMember = "objname";
                            repositoryItemLookUpEdit_物流公司.DisplayMember = "objjc";
                            repositoryItemLookUpEdit_物流公司.Properties.ShowHeader = false;
                            repositoryItemLookUpEdit_物流公司.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("objjc"));
                            this.gv_orders.Columns["物流公司"].ColumnEdit = repositoryItemLookUpEdit_物流公司;

                            //发货日期
                            RepositoryItemDateEdit repositoryItemDateEdit_发货日期 = new RepositoryItemDateEdit();
                            this.gv_orders.Columns["发货日期"].ColumnEdit = repositoryItemDateEdit_发货日期;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 保存修改物流信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripbtn_Save_Click(object sender, EventArgs e)
        {
            // Commits any open cell edit before the row is read, so the value just typed is the
            // one sent.
            gv_orders.CloseEditor();

            Dictionary<string, string> paraData = new Dictionary<string, string>();

            // Fields come from the last clicked row, not the focused one; 是否开发票 becomes 1 or 0 by
            // comparing its text with True.
            if (gv_orders.UpdateCurrentRow())
            {
                paraData["订单编号"] = gv_orders.GetRowCellValue(rowIndex, gv_orders.Columns["订单编号"]).ToString();
                paraData["物流公司"] = gv_orders.GetRowCellValue(rowIndex, gv_orders.Columns["物流公司"]).ToString();
                paraData["快递单号"] = gv_orders.GetRowCellValue(rowIndex, gv_orders.Columns["快递单号"]).ToString();
                paraData["订单附言"] = gv_orders.GetRowCellValue(rowIndex, gv_orders.Columns["订单附言"]).ToString();
                paraData["是否开发票"] = gv_orders.GetRowCellValue(rowIndex, gv_orders.Columns["是否开发票"]).ToString() == "True" ? "1" : "0";
                paraData["发货日期"] = gv_orders.GetRowCellValue(rowIndex, gv_orders.Columns["发货日期"]).ToString();
            }

            // The request goes to the server only after the user answers Yes.
            if (XtraMessageBox.Show("请确定是否修改当前记录？", "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("保存修改的发货信息", Resources.保存修改的发货信息, paraData);
                if (ds != null)
                {
                    if (ds.Tables.Count > 1)
                    {
                        // Shows the server's message from table 1; the grid is not reloaded.
                        MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");
                    }
                }
            }
        }

        /// <summary>
        /// 确认发货事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simplebtn_confirm_Click(object sender, EventArgs e)
        {
            try
            {
                // SelectedOrders.IsEnd gates the action; when it returns false nothing is sent and
                // the button state is left as it was.
                if (!SelectedOrders.IsEnd()) return;

                // The button and SelectedOrders.IsClose are switched off for the call and switched
                // back on in finally, whatever the outcome.
                this.simplebtn_confirm.Enabled = false;
                SelectedOrders.IsClose = false;

                Dictionary<string, string> para = new Dictionary<string, string>();

                // The parameters describe the whole batch rather than a row: the client's address
                // list and MAC, the chosen template and signature, and each checkbox as 1 or 0 by
                // matching its text to True.
                para["wfpip"] = WFPWS_DataSource.GetAddressList() + " " + WFPWS_DataSource.getMacAddress();
                para["更新平台状态"] = check_isUpdateState.EditValue.ToString() == "True" ? "1" : "0";
                para["短信模板"] = lue_msgModel.EditValue.ToString();
                para["发送短信"] = check_isSendMsg.EditValue.ToString() == "True" ? "1" : "0";
                para["短信签名"] = txt_msgSign.Text.Trim();

                DataSet deliverSet = BizActionServerBLL.Instance.Interact2DataBase("确认发货", Resources.确认发货, para);

                if (deliverSet != null)
                {
                    if (deliverSet.Tables.Count > 1)
                    {
                        if (deliverSet.Tables[1].Columns.Count == 1)
                        {
                            MessageBoxExt.ShowBaseInfo(deliverSet.Tables[1].Rows[0][0].ToString(), "提示");

                            // Any one-column reply counts as success for the caller, but the
                            // dialog closes only if the message contains 发货成功, so other messages
                            // leave it open for another try.
                            this.isSuccessed = true;
                            this.isUpdate = (bool)this.check_isUpdateState.EditValue;

                            if (deliverSet.Tables[1].Rows[0][0].ToString().Contains("发货成功"))
                            {
                                Close();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors, including those raised by the server call, are shown to the user rather
                // than passed on to the caller.
                XtraMessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
            }
            finally
            {
                this.simplebtn_confirm.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }

        /// <summary>
        /// 行点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gv_orders_RowClick(object sender, RowClickEventArgs e)
        {
            // Remembers the row for the save handler, then makes this the only checked row.
            this.rowIndex = e.RowHandle;

            for (int i = 0; i < this.gv_orders.DataRowCount; i++)
            {
                gv_orders.SetRowCellValue(i, "选择", false);
            }

            gv_orders.SetRowCellValue(e.RowHandle, "选择", true);

            // Unlocks just the five shipping fields; every other column goes back to read-only.
            for (int i = 0; i < gv_orders.Columns.Count; i++)
            {
                string fieldName = gv_orders.Columns[i].FieldName;

                switch (fieldName)
                {
                    case "订单附言":
                    case "物流公司":
                    case "快递单号":
                    case "是否开发票":
                    case "发货日期":
                        gv_orders.Columns[fieldName].OptionsColumn.AllowEdit = true;
                        break;
                    default:
                        gv_orders.Columns[fieldName].OptionsColumn.AllowEdit = false;
                        break;
                }
            }
        }

        /// <summary>
        /// 行样式控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gv_orders_RowStyle(object sender, RowStyleEventArgs e)
        {
        }

        /// <summary>
        /// 去除不可发货的订单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 去除不可发货toolStripButton_Click(object sender, EventArgs e)
        {
            // The server performs the removal; the grid is then trimmed locally to match instead
            // of being reloaded.
            DataSet ds_deleteUnCarryOrders = BizActionServerBLL.Instance.Interact2DataBase("", Resources.去除不可发货, null);

            if (ds_deleteUnCarryOrders != null)
            {
                if (ds_deleteUnCarryOrders.Tables.Count > 1)
                {
                    if (ds_deleteUnCarryOrders.Tables[1].Columns.Count > 0)
                    {
                        // Rows whose 提示 is not √ are removed from last to first; since the grid is
                        // bound to this table, it drops them at once.
                        DataRow[] rs = orderSet.Tables[2].Select("提示<>'√'");
                        for (int i = rs.Length - 1; i >= 0; i--)
                        {
                            orderSet.Tables[2].Rows.Remove(rs[i]);
                        }

                        MessageBoxExt.ShowBaseInfo(ds_deleteUnCarryOrders.Tables[1].Rows[0][0].ToString(), "提示");
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Background颜色控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gv_orders_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            GridView View = sender as GridView;
            // Negative handles belong to group or other non-data rows, so only data rows are
            // colored.
            if (e.RowHandle >= 0)
            {
                // wfpcolor holds a color name for Color.FromName, e.g. Red; the text is set to
                // black over that background.
                string color = View.GetRowCellValue(e.RowHandle, View.Columns["wfpcolor"]).ToString();
                if (!string.IsNullOrEmpty(color))
                {
                    e.Appearance.ForeColor = Color.Black;
                    e.Appearance.BackColor = Color.FromName(color);
                }
            }
        }

        /// <summary>
        /// 保存样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gv_orders_ColumnPositionChanged(object sender, EventArgs e)
        {
            // Each column move rewrites the same _SENDGOODS layout file that InitLoadData restores
            // from.
            gv_orders.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_SENDGOODS"));
        }

        /// <summary>
        /// 保存样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gv_orders_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            // Each width change also rewrites the _SENDGOODS layout file, so the next load
            // restores it.
            gv_orders.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_SENDGOODS"));
        }
    }
}
