/*
 * Shows a read-only grid of log rows for one order code and table name in a borderless window. On
 * load it sends both values to BizActionServerBLL, binds the second returned table, reapplies any
 * saved grid layout and hides the pobjid column. Moving or resizing a column writes the layout
 * back to the same file, so later openings reuse it. The form can be dragged by its group panel,
 * double-clicking the panel toggles maximize, and Esc or the X button closes it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelraVia.Commons;
using VelraVia.Server.BLL;

namespace VelraVia.UI
{
    public partial class AllLogForm : Form
    {
        /// <summary>
        /// Sending WM_SYSCOMMAND with SC_MOVE + HTCAPTION makes Windows start a window move as if
        /// the title bar were dragged.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        private string orderCode;
        private string tableName;

        /// <summary>
        /// The values are only stored here; they are first used in the Load handler.
        /// </summary>
        public AllLogForm(string orderId, string name)
        {
            orderCode = orderId;
            tableName = name;
            InitializeComponent();
        }

        protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Escape:
                    this.Close();
                    break;
            }
            // Escape closes the form, but every key, Escape included, still goes to the base
            // handler for default processing.
            return base.ProcessDialogKey(keyData);
        }

        private void simplebtn_Max_Click(object sender, EventArgs e)
        {
            if (this.WindowState != FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
            }
        }

        private void groupControl_alllog_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.simplebtn_Max_Click(sender, e);
        }

        private void simplebtn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void groupControl_alllog_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a single press starts a drag, so a double-click can reach the maximize toggle.
            if (e.Clicks == 1)
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT) return; // user32 (dragging the window) is Windows only
                // Mouse capture is released first so the system move loop can take over the mouse.
                ReleaseCapture();
                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }

        private void AllLogForm_Load(object sender, EventArgs e)
        {
            this.gridControl_alllog.DataSource = null;
            this.gridView_alllog.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(224, 255, 255);
            //interacting the bizactionserver to query data
            Dictionary<string, string> dic_Select = new Dictionary<string, string>();
            dic_Select.Add("订单编号", orderCode);
            dic_Select.Add("表名称", tableName);
            System.Data.DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("查看全部日志", VelraVia.Properties.Resources.查看全部日志, dic_Select);

            // The rows are read from table index 1, so at least two tables are needed; otherwise
            // the grid stays unbound.
            if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
            {
                gridControl_alllog.DataSource = ds.Tables[1];
                // The layout is restored after binding so the saved settings apply to the columns
                // just created.
                if (System.IO.File.Exists(BaseConfiger.GridStyleFilePath("_ALLLOG")))
                {
                    gridView_alllog.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_ALLLOG"));
                }
                // The result is expected to contain pobjid; the column is hidden and also left out
                // of the column chooser.
                gridView_alllog.Columns["pobjid"].Visible = false;
                gridView_alllog.Columns["pobjid"].OptionsColumn.ShowInCustomizationForm = false;
            }
        }

        private void gridView_alllog_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            if (e.Info.IsRowIndicator && e.RowHandle >= 0)
            {
                // Row handles start at 0, so row 0 shows "1"; negative handles keep their default
                // text.
                string indicator = (e.RowHandle + 1).ToString();
                e.Info.DisplayText = indicator.Trim();
            }
        }

        private void gridView_alllog_ColumnPositionChanged(object sender, EventArgs e)
        {
            gridView_alllog.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_ALLLOG"));
        }

        private void gridView_alllog_ColumnWidthChanged(object sender, DevExpress.XtraGrid.Views.Base.ColumnEventArgs e)
        {
            gridView_alllog.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_ALLLOG"));
        }
    }
}
