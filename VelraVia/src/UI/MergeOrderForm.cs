/*
 * Shows a borderless dialog for merging orders, listing candidate orders in a grid. The user
 * clicks one row to make it the main order and then runs the merge. The constructor restores the
 * saved window size and loads the rows. Row clicks set objId and orderId, and the execute button
 * sends objId to the merge action. The window size is written to the settings file on Esc or the
 * close button, and the grid layout is saved whenever columns are moved or resized.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using VelraVia.Commons;
using VelraVia.Server.BLL;
using VelraVia.Properties;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.IO;

namespace VelraVia.UI
{
    public partial class MergeOrderForm : Form
    {
        /// <summary>
        /// Used together in SendMessage so that the system starts a window move as if the caption
        /// bar were being dragged, which lets the captionless form be moved.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// Order number of the clicked row, exposed so the caller can read which order became the
        /// main one.
        /// </summary>
        private string orderId;
        public string OrderId
        {
            get { return orderId; }
            set { orderId = value; }
        }
        
        /// <summary>
        /// Hidden objid of the clicked row, the only parameter sent to the merge action; while it
        /// is null or empty, execution is refused.
        /// </summary>
        private string objId;

        /// <summary>
        /// Holds the message text when the load query returns a single-column result instead of
        /// order rows.
        /// </summary>
        private string exception;
        public string Exception
        {
            get { return exception; }
            set { exception = value; }
        }

        private DataSet mergeSet = null;

        /// <summary>
        /// Set to true only when the merge reply contains the success text, just before the form
        /// closes, so the caller can check it afterwards.
        /// </summary>
        private bool isSuccessed = false;
        public bool IsSuccessed
        {
            get { return isSuccessed; }
            set { isSuccessed = value; }
        }

        public MergeOrderForm()
        {
        }

        public MergeOrderForm(List<string> orderCodes)
        {
            InitializeComponent();

            #region 窗体

            // The stored value has the form "width|height", as written by the Esc and close
            // handlers; for example "800|600" gives Width 800 and Height 600. An empty read keeps
            // the designer size.
            string rs = IniUtility.Read("Approval", "MOrderFormSize", BaseConfiger.SettingFilePath);
            if (rs != "")
            {
                this.Width = Convert.ToInt32(rs.Split('|')[0]);
                this.Height = Convert.ToInt32(rs.Split('|')[1]);

            }

            #endregion

            LoadMergeOrder();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Escape:
                    IniUtility.Write("Approval", "MOrderFormSize", this.Width.ToString() + "|" + this.Height.ToString(), BaseConfiger.SettingFilePath);
                    this.Close();
                    break;
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Adds extra window style bits to the borderless form when its window is created.
                cp.Style |= 0x000E0000;
                return cp;
            }
        }

        private void SelfMouseMove(object sender, MouseEventArgs e)
        {
            // Every drag path checks the platform first because ReleaseCapture and SendMessage
            // come from user32.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return; // user32 (dragging the window) is Windows only
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }

        private void MergeOrderForm_MouseMove(object sender, MouseEventArgs e)
        {
            SelfMouseMove(sender, e);
        }

        private void groupControl1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a single click starts a drag, so a double click on the group header does not
            // also move the window.
            if (e.Clicks == 1)
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT) return; // user32 (dragging the window) is Windows only
                ReleaseCapture();
                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }

        private void simplebtn_Max_Click(object sender, EventArgs e)
        {
            if (this.WindowState != FormWindowState.Maximized)
                this.WindowState = FormWindowState.Maximized;
            else
                this.WindowState = FormWindowState.Normal;
        }

        private void simplebtn_Close_Click(object sender, EventArgs e)
        {
            IniUtility.Write("Approval", "MOrderFormSize", this.Width.ToString() + "|" + this.Height.ToString(), BaseConfiger.SettingFilePath);
            this.Close();
        }

        private void LoadMergeOrder()
        {
            // Tables[1] carries either one message column or the order rows. Any other shape,
            // including null or fewer than two tables, leaves the grid empty.
            mergeSet = BizActionServerBLL.Instance.Interact2DataBase("", Resources.合并, null);
            //错误提示 
            if (mergeSet != null && mergeSet.Tables.Count > 1)
            {
                if (mergeSet.Tables[1].Columns.Count == 1)
                {
                    exception = mergeSet.Tables[1].Rows[0][0].ToString();
                    MessageBoxExt.ShowBaseInfo(exception, "提示");
                }
                else
                {
                    // The check column is added at position 0 before binding so the grid builds a
                    // column for it.
                    mergeSet.Tables[1].Columns.Add("选择", Type.GetType("System.Boolean")).SetOrdinal(0);
                    this.gc_mergeOrder.DataSource = mergeSet.Tables[1];

                    // The saved layout is restored before the hide calls, so a stored layout
                    // cannot show the two key columns again.
                    if (File.Exists(BaseConfiger.GridStyleFilePath("_MERGE")))
                        this.gv_mergeOrder.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_MERGE"));

                    gv_mergeOrder.Columns["订单编号"].Visible = false;
                    gv_mergeOrder.Columns["订单编号"].OptionsColumn.ShowInCustomizationForm = false;
                    gv_mergeOrder.Columns["objid"].Visible = false;
                    gv_mergeOrder.Columns["objid"].OptionsColumn.ShowInCustomizationForm = false;

                    // The new Boolean column starts out holding DBNull, so each row is set to
                    // false explicitly.
                    for (int i = 0; i < this.gv_mergeOrder.DataRowCount; i++)
                    {
                        this.gv_mergeOrder.SetRowCellValue(i, this.gv_mergeOrder.Columns["选择"], false);
                    }
                }
            }
        }

        private void gv_mergeOrder_RowClick(object sender, RowClickEventArgs e)
        {
            objId = this.gv_mergeOrder.GetRowCellValue(e.RowHandle, this.gv_mergeOrder.Columns["objid"]).ToString();
            orderId = this.gv_mergeOrder.GetRowCellValue(e.RowHandle, this.gv_mergeOrder.Columns["订单编号"]).ToString();

            // Clears every check before marking the clicked row, so at most one row is ever
            // checked.
            for (int i = 0; i < mergeSet.Tables[1].Rows.Count; i++)
            {
                this.gv_mergeOrder.SetRowCellValue(i, "选择", false);
            }

            this.gv_mergeOrder.SetRowCellValue(e.RowHandle, "选择", true);

        }

        private void toolStripBtn_exec_Click(object sender, EventArgs e)
        {
            
            try
            {               
                if (string.IsNullOrEmpty(objId))
                {
                    MessageBoxExt.ShowBaseInfo("请选择一条订单做为主订单", "提示");
                    return;
                }
                // SelectedOrders.IsEnd can stop execution, and IsClose stays false during the
                // call. The finally block resets it and re-enables the button even after an
                // exception or an early close.
                if (!SelectedOrders.IsEnd()) return;
                SelectedOrders.IsClose = false;
                this.toolStripBtn_exec.Enabled = false;

                Dictionary<string, string> paraDic = new Dictionary<string, string>();
                paraDic["objid"] = objId;
                DataSet retDS = BizActionServerBLL.Instance.Interact2DataBase("合并", Resources.执行合并, paraDic);

                if (retDS != null && retDS.Tables.Count > 1)
                {
                    MessageBoxExt.ShowBaseInfo(retDS.Tables[1].Rows[0][0].ToString(), "提示");
                    // Success is judged only by the reply text containing this phrase. Any other
                    // reply is shown to the user and the form stays open.
                    if (retDS.Tables[1].Rows[0][0].ToString().Contains("手工合并成功"))
                    {
                        isSuccessed = true;
                        this.Close();
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBoxExt.ShowBaseInfo(ex.Message, "提示");
            }
            finally
            {
                this.toolStripBtn_exec.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }

        private void gv_mergeOrder_ColumnPositionChanged(object sender, EventArgs e)
        {
            // Column moves and width changes both overwrite the same layout file that
            // LoadMergeOrder restores.
            this.gv_mergeOrder.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_MERGE"));
        }

        private void gv_mergeOrder_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            this.gv_mergeOrder.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_MERGE"));
        }
    }
}
