/*
 * Shows the set-item rows of one order line in a read-only grid and lets the user delete the
 * focused row. On load it queries the server with the order code, parent id and table name, and
 * binds the second result table. The delete button sends the same keys plus the focused row's id,
 * its item detail number and the md5 value; on success it sets IsSuccessed and closes. Column
 * order and widths are saved to an XML file whenever the user changes them and restored on the
 * next load. The borderless form can be dragged, maximised by a button or a double-click, and
 * closed with Escape.
 */
using VelraVia.Commons;
using VelraVia.Server.BLL;
using VelraVia.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace VelraVia.UI
{
    public partial class SuitDetailForm : Form
    {
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        public const int WM_SYSCOMMAND = 0x112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        /// <summary>
        /// 订单编号
        /// </summary>
        private string orderCode;
        /// <summary>
        /// These values come from the caller unchanged; pobjid is sent under the key pobjid on load
        /// but under objid on delete, and md5 is sent only on delete.
        /// </summary>
        private string pobjid;
        private string tableName;
        private string md5;

        private bool isSuccessed;
        public bool IsSuccessed
        {
            get { return isSuccessed; }
            set { isSuccessed = value; }
        }

        public SuitDetailForm(string orderId, string pobj, string name, string md5)
        {
            orderCode = orderId;
            pobjid = pobj;
            tableName = name;
            this.md5 = md5;
            InitializeComponent();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Escape:
                    this.Close();
                    break;
                default:
                    break;
            }
            return base.ProcessDialogKey(keyData);
        }

        private void simplebtn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Switches between maximised and normal size each time it is called.
        /// </summary>
        private void simplebtn_Max_Click(object sender, EventArgs e)
        {
            if (this.WindowState != FormWindowState.Maximized)
                this.WindowState = FormWindowState.Maximized;
            else
                this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Double-clicking the title area toggles maximise the same way the button does.
        /// </summary>
        private void groupControl_suit_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.simplebtn_Max_Click(sender, e);
        }

        private void groupControl_suit_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks == 1)
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT) return; // user32 (dragging the window) is Windows only
                ReleaseCapture();
                // Starts a window move as though the caption were dragged, because the form has no
                // border of its own.
                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }

        private void SuitDetailForm_Load(object sender, EventArgs e)
        {
            this.gridControl_suit.DataSource = null;
            Dictionary<string, string> inPutParam = new Dictionary<string, string>();
            inPutParam["订单编号"] = this.orderCode;//订单编号
            inPutParam["pobjid"] = this.pobjid;
            inPutParam["表名称"] = this.tableName;

            // The first argument is empty here, unlike the delete call, which passes an action
            // name.
            DataSet allSet = BizActionServerBLL.Instance.Interact2DataBase(string.Empty, Resources.订单明细中套装明细, inPutParam);
            if (allSet != null)
            {
                // The grid is bound only when a second table exists and has more than one column;
                // otherwise it stays empty.
                if (allSet.Tables.Count > 1)
                {
                    if (allSet.Tables[1].Columns.Count > 1)
                    {
                        this.gridControl_suit.DataSource = allSet.Tables[1];

                        // The saved layout is restored before the three columns are hidden, so a
                        // saved layout cannot show them again; the result must contain id, objid
                        // and 产品唯一标识.
                        if (File.Exists(BaseConfiger.GridStyleFilePath("_SUBSUIT")))
                            this.gridView_suit.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_SUBSUIT"));
                        this.gridView_suit.Columns["id"].Visible = false;
                        this.gridView_suit.Columns["id"].OptionsColumn.ShowInCustomizationForm = false;
                        this.gridView_suit.Columns["objid"].Visible = false;
                        this.gridView_suit.Columns["objid"].OptionsColumn.ShowInCustomizationForm = false;
                        this.gridView_suit.Columns["产品唯一标识"].Visible = false;
                        this.gridView_suit.Columns["产品唯一标识"].OptionsColumn.ShowInCustomizationForm = false;
                    }
                }
            }
        }

        private void gridView_suit_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            if (e.Info.IsRowIndicator)
            {
                // Negative handles are not data rows, so they get no number; data row handle 0
                // shows 1 and handle 4 shows 5.
                if (e.RowHandle >= 0)
                {
                    string str = (e.RowHandle + 1).ToString();
                    e.Info.DisplayText = str.Trim();
                }
            }
        }

        private void 删除套装明细toolStripButton_Click(object sender, EventArgs e)
        {
            int m = this.gridView_suit.FocusedRowHandle;
            Dictionary<string, string> inPutParam = new Dictionary<string, string>();
            inPutParam["订单编号"] = this.orderCode;//订单编号
            inPutParam["objid"] = this.pobjid;
            inPutParam["表名称"] = this.tableName;
            object idValue = this.gridView_suit.GetRowCellValue(gridView_suit.FocusedRowHandle, "id");
            object suitDetailValue = this.gridView_suit.GetRowCellValue(gridView_suit.FocusedRowHandle, "套装产品明细编号");
            // Returns without calling the server if the focused row gives no id or no detail
            // number, as when the grid has no rows.
            if (idValue == null || suitDetailValue == null)
                return;
            inPutParam["id"] = idValue.ToString();
            inPutParam["套装产品明细编号"] = suitDetailValue.ToString();
            inPutParam["产品唯一标识"] = this.md5;

            DataSet deleteDs = BizActionServerBLL.Instance.Interact2DataBase("删除套装明细", Resources.删除套装明细, inPutParam);
            if (deleteDs != null)
            {
                if (deleteDs.Tables.Count > 1)
                {
                    // Success means a second result table with at least one column; any other
                    // result leaves the form open with no message.
                    if (deleteDs.Tables[1].Columns.Count > 0)
                    {
                        this.isSuccessed = true;
                        MessageBoxExt.ShowBaseInfo("拆分成功", "提示");
                        this.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Both layout handlers write the same _SUBSUIT file that the load step reads, so every
        /// instance shares one saved layout.
        /// </summary>
        private void gridView_suit_ColumnPositionChanged(object sender, EventArgs e)
        {
            this.gridView_suit.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_SUBSUIT"));
        }

        private void gridView_suit_ColumnWidthChanged(object sender, DevExpress.XtraGrid.Views.Base.ColumnEventArgs e)
        {
            this.gridView_suit.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_SUBSUIT"));
        }
    }
}
