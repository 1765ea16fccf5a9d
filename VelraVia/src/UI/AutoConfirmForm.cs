/*
 * Shows, saves and runs the automatic order-confirmation settings in a borderless window. The
 * constructor builds the controls and then InitLoad fills the lookup editors from tables in
 * QueryControlDataSource.ApprovalSet, then loads one saved parameter row through
 * BizActionServerBLL.Interact2DataBase into the editors. Save gathers every editor into a
 * dictionary keyed by Chinese labels and sends it. Exec runs the confirmation and raises
 * IsSuccessed when the reply reports a positive count. Both buttons first ask
 * SelectedOrders.IsEnd, set SelectedOrders.IsClose to false for the call and set it back to true
 * in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using VelraVia.Server.BLL;
using VelraVia.Commons;
using VelraVia.Properties;
using DevExpress.XtraEditors;

namespace VelraVia.UI
{
    public partial class AutoConfirmForm : Form
    {
        /// <summary>
        /// Win32 values used by groupControl_autoConfrim_MouseDown to drag the form, which has no
        /// border or title bar of its own.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        /// <summary>
        /// Releases the mouse capture that the group control holds after MouseDown, so the system
        /// move started by SendMessage can take over the mouse.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();
        [System.Runtime.InteropServices.DllImportAttribute("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// Backing field for IsSuccessed. Within this class only simplebtn_Exec_Click writes it,
        /// and only ever to true.
        /// </summary>
        private bool isSuccessed = false;

        /// <summary>
        /// 是否有数据改变
        /// </summary>
        public bool IsSuccessed
        {
            get { return isSuccessed; }
            set { isSuccessed = value; }
        }
        /// <summary>
        /// InitLoad must run after InitializeComponent, because it writes to the lookup, text,
        /// check and date editors created there.
        /// </summary>
        public AutoConfirmForm()
        {
            InitializeComponent();
            InitLoad();
        }
        /// <summary>
        /// Esc 关闭
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape closes the form and still falls through to base.ProcessDialogKey. Every other
            // key goes straight to the base handling.
            switch (keyData)
            {
                case Keys.Escape: Close(); break;
            }
            return base.ProcessDialogKey(keyData);
        }
        /// <summary>
        /// 窗口最大化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simplebtn_Max_Click(object sender, EventArgs e)
        {
            // Toggles between maximized and normal, so the same button both maximizes and
            // restores.
            if (WindowState != FormWindowState.Maximized)
                WindowState = FormWindowState.Maximized;
            else WindowState = FormWindowState.Normal;
        }
        /// <summary>
        /// 双击最大化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void groupControl_autoConfrim_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double click on the group control reuses the button handler, so it toggles
            // maximized state too.
            this.simplebtn_Max_Click(sender, e);
        }
        /// <summary>
        /// 关闭自动确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simplebtn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void groupControl_autoConfrim_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a single press starts a drag. The second press of a double click has Clicks of
            // 2 and is left alone, so MouseDoubleClick can still toggle the size.
            if (e.Clicks == 1)
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT) return; // user32 (dragging the window) is Windows only
                ReleaseCapture();
                // SC_MOVE + HTCAPTION is 0xF010 + 0x0002 = 0xF012. Sent as WM_SYSCOMMAND to the
                // form handle, it starts a system move as if the user pressed on a title bar, so
                // dragging the group control moves the whole form.
                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }
        /// <summary>
        /// 页面加载
        /// </summary>
        private void InitLoad()
        {
            // The shop list is built as a separate table whose first row has empty objname and
            // objjc. This gives the user a blank choice, and choosing it saves an empty shop
            // value. objname is the stored value and objjc the shown text.
            DataTable dtab = new DataTable();
            dtab.Columns.AddRange(new DataColumn[]
            {
                new DataColumn("objname",Type.GetType("System.String")),
                new DataColumn("objjc",Type.GetType("System.String"))
            });
            DataRow drow = dtab.NewRow();
            drow["objname"] = string.Empty;
            drow["objjc"] = string.Empty;
            dtab.Rows.Add(drow);

            // Copies only the objname and objjc columns of ApprovalSet table 19 behind the blank
            // row. The shared table itself is left unchanged.
            foreach (DataRow dr in QueryControlDataSource.ApprovalSet.Tables[19].Rows)
            {
                DataRow dr2 = dtab.NewRow();
                dr2["objname"] = dr["objname"];
                dr2["objjc"] = dr["objjc"];
                dtab.Rows.Add(dr2);
            }
            // Clearing the columns and adding back only objjc makes the popup show just the
            // display text. The designer already hides the header.
            lookUpEdit_shops.Properties.Columns.Clear();
            lookUpEdit_shops.Properties.DataSource = dtab;
            lookUpEdit_shops.Properties.ValueMember = "objname";
            lookUpEdit_shops.Properties.DisplayMember = "objjc";
            lookUpEdit_shops.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("objjc"));

            // The other lookups bind directly to the shared ApprovalSet tables rather than copies,
            // so they get no blank row. Each uses the same objname/objjc value and display pair.
            lookUpEdit_exception.Properties.Columns.Clear();
            lookUpEdit_exception.Properties.DataSource = QueryControlDataSource.ApprovalSet.Tables[9];
            lookUpEdit_exception.Properties.ValueMember = "objname";
            lookUpEdit_exception.Properties.DisplayMember = "objjc";
            lookUpEdit_exception.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("objjc"));

            lookUpEdit_store.Properties.Columns.Clear();
            lookUpEdit_store.Properties.DataSource = QueryControlDataSource.ApprovalSet.Tables[16];
            lookUpEdit_store.Properties.ValueMember = "objname";
            lookUpEdit_store.Properties.DisplayMember = "objjc";
            lookUpEdit_store.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("objjc"));

            lookUpEdit_express.Properties.Columns.Clear();
            lookUpEdit_express.Properties.DataSource = QueryControlDataSource.ApprovalSet.Tables[11];
            lookUpEdit_express.Properties.ValueMember = "objname";
            lookUpEdit_express.Properties.DisplayMember = "objjc";
            lookUpEdit_express.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("objjc"));

            lookUpEdit_conditions1.Properties.Columns.Clear();
            lookUpEdit_conditions1.Properties.DataSource = QueryControlDataSource.ApprovalSet.Tables[12];
            lookUpEdit_conditions1.Properties.ValueMember = "objname";
            lookUpEdit_conditions1.Properties.DisplayMember = "objjc";
            lookUpEdit_conditions1.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("objjc"));

            lookUpEdit_operation1.Properties.Columns.Clear();
            lookUpEdit_operation1.Properties.DataSource = QueryControlDataSource.ApprovalSet.Tables[17];
            lookUpEdit_operation1.Properties.ValueMember = "objname";
            lookUpEdit_operation1.Properties.DisplayMember = "objjc";
            lookUpEdit_operation1.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("objjc"));

            lookUpEdit_Sysbol.Properties.Columns.Clear();
            lookUpEdit_Sysbol.Properties.DataSource = QueryControlDataSource.ApprovalSet.Tables[14];
            lookUpEdit_Sysbol.Properties.ValueMember = "objname";
            lookUpEdit_Sysbol.Properties.DisplayMember = "objjc";
            lookUpEdit_Sysbol.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("objjc"));

            lookUpEdit_conditions2.Properties.Columns.Clear();
            lookUpEdit_conditions2.Properties.DataSource = QueryControlDataSource.ApprovalSet.Tables[13];
            lookUpEdit_conditions2.Properties.ValueMember = "objname";
            lookUpEdit_conditions2.Properties.DisplayMember = "objjc";
            lookUpEdit_conditions2.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("objjc"));

            lookUpEdit_operation2.Properties.Columns.Clear();
            lookUpEdit_operation2.Properties.DataSource = QueryControlDataSource.ApprovalSet.Tables[18];
            lookUpEdit_operation2.Properties.ValueMember = "objname";
            lookUpEdit_operation2.Properties.DisplayMember = "objjc";
            lookUpEdit_operation2.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("objjc"));


            // Loads the saved parameters. Only a reply with more than one table, and exactly one
            // row in table 1, fills the editors. A null reply, a single table, or zero or several
            // rows leaves every editor at its designer default.
            DataSet _dSet = BizActionServerBLL.Instance.Interact2DataBase(string.Empty, Resources.自动确认, null);
            if (_dSet != null)
            {
                if (_dSet.Tables.Count > 1)
                {
                    if (_dSet.Tables[1].Rows.Count == 1)
                    {
                        // ToString of a database null gives an empty string. An empty cell
                        // therefore leaves the check box false, and any other cell value is
                        // assigned as it is.
                        chek_intellect.EditValue = _dSet.Tables[1].Rows[0][0].ToString() == "" ? false : _dSet.Tables[1].Rows[0][0];
                        chek_notConfrim.EditValue = _dSet.Tables[1].Rows[0][1].ToString() == "" ? false : _dSet.Tables[1].Rows[0][1];
                        txt_cMark.Text = _dSet.Tables[1].Rows[0][2].ToString();
                        txt_buyer.Text = _dSet.Tables[1].Rows[0][3].ToString();
                        chek_customer.EditValue = _dSet.Tables[1].Rows[0][4].ToString() == "" ? false : _dSet.Tables[1].Rows[0][4];
                        chek_buyer.EditValue = _dSet.Tables[1].Rows[0][5].ToString() == "" ? false : _dSet.Tables[1].Rows[0][5];
                        // An empty start or end time is replaced by the current time as a string.
                        // The end time comes from column 10. Columns 7 to 9 and 11 to 13 are not
                        // read here.
                        date_paytimestart.EditValue = _dSet.Tables[1].Rows[0][6].ToString() == "" ? DateTime.Now.ToString() : _dSet.Tables[1].Rows[0][6].ToString();
                        date_paytimeend.EditValue = _dSet.Tables[1].Rows[0][10].ToString() == "" ? DateTime.Now.ToString() : _dSet.Tables[1].Rows[0][10].ToString();
                        // The lookups take columns 14 to 24 out of screen order: exception is 24,
                        // store 15, express 16, condition 1 is 17 to 19, the symbol is 23 and
                        // condition 2 is 20 to 22.
                        lookUpEdit_shops.EditValue = _dSet.Tables[1].Rows[0][14].ToString();
                        lookUpEdit_exception.EditValue = _dSet.Tables[1].Rows[0][24].ToString();
                        lookUpEdit_store.EditValue = _dSet.Tables[1].Rows[0][15].ToString();
                        lookUpEdit_express.EditValue = _dSet.Tables[1].Rows[0][16].ToString();
                        lookUpEdit_conditions1.EditValue = _dSet.Tables[1].Rows[0][17].ToString();
                        lookUpEdit_operation1.EditValue = _dSet.Tables[1].Rows[0][18].ToString();
                        txt_value1.Text = _dSet.Tables[1].Rows[0][19].ToString();
                        lookUpEdit_Sysbol.EditValue = _dSet.Tables[1].Rows[0][23].ToString();
                        lookUpEdit_conditions2.EditValue = _dSet.Tables[1].Rows[0][20].ToString();
                        lookUpEdit_operation2.EditValue = _dSet.Tables[1].Rows[0][21].ToString();
                        txt_value2.Text = _dSet.Tables[1].Rows[0][22].ToString();
                    }
                }
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simplebtn_Save_Click(object sender, EventArgs e)
        {
            try
            {
                // This return sits inside try, so finally still runs. The Save button is
                // re-enabled and SelectedOrders.IsClose is set to true even when IsEnd refuses.
                if (!SelectedOrders.IsEnd())
                {
                    return;
                }
                SelectedOrders.IsClose = false;
                // Disabling the button blocks repeat clicks while the call runs. finally turns it
                // back on whether the call succeeds, fails or returns early.
                this.simplebtn_Save.Enabled = false;

                #region 参数构造
                Dictionary<string, string> _dicParas = new Dictionary<string, string>();
                // Check boxes are sent as the ToString of their EditValue and text boxes as
                // trimmed text. Dates and lookups go through Convert.ToString, so a null value is
                // sent as an empty string.
                _dicParas["备注自动分快递"] = chek_intellect.EditValue.ToString();
                _dicParas["快递不到不允许确认"] = chek_notConfrim.EditValue.ToString();
                _dicParas["客服备注包含"] = txt_cMark.Text.Trim();
                _dicParas["买家留言包含"] = txt_buyer.Text.Trim();
                _dicParas["客服备注为空"] = chek_customer.EditValue.ToString();
                _dicParas["买家留言为空"] = chek_buyer.EditValue.ToString();
                _dicParas["开始时间"] = Convert.ToString(date_paytimestart.EditValue);
                _dicParas["结束时间"] = Convert.ToString(date_paytimeend.EditValue);
                _dicParas["自动确认订单的店铺"] = Convert.ToString(lookUpEdit_shops.EditValue);
                _dicParas["自动确认订单的仓库"] = Convert.ToString(lookUpEdit_store.EditValue);
                _dicParas["自动确认订单的快递"] = Convert.ToString(lookUpEdit_express.EditValue);
                _dicParas["条件1"] = Convert.ToString(lookUpEdit_conditions1.EditValue);
                _dicParas["条件1谓词1"] = Convert.ToString(lookUpEdit_operation1.EditValue);
                _dicParas["条件1关键字1"] = Convert.ToString(txt_value1.EditValue);
                _dicParas["条件2"] = Convert.ToString(lookUpEdit_conditions2.EditValue);
                _dicParas["条件2谓词2"] = Convert.ToString(lookUpEdit_operation2.EditValue);
                _dicParas["条件2关键字2"] = Convert.ToString(txt_value2.EditValue);
                _dicParas["异或状态"] = Convert.ToString(lookUpEdit_Sysbol.EditValue);
                _dicParas["订单异常状态"] = Convert.ToString(lookUpEdit_exception.EditValue);
                #endregion

                // A reply with exactly one table counts as success. With more tables, the first
                // cell of table 1 is shown as the message instead. A null reply or zero tables
                // shows nothing.
                DataSet _dSet = BizActionServerBLL.Instance.Interact2DataBase("保存自动确认参数", Resources.保存自动确认参数, _dicParas);
                if (_dSet != null)
                {
                    if (_dSet.Tables.Count == 1)
                    {
                        MessageBoxExt.ShowBaseInfo("保存成功!", "提示");
                    }
                    if (_dSet.Tables.Count > 1)
                    {
                        MessageBoxExt.ShowBaseInfo(_dSet.Tables[1].Rows[0][0].ToString(), "提示");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from building the parameters or from the call is shown to the user
                // as a message and is not rethrown.
                MessageBoxExt.ShowBaseInfo(ex.Message, "提示");
            }
            finally
            {
                this.simplebtn_Save.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }
        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simplebtn_Exec_Click(object sender, EventArgs e)
        {
            try
            {
                // As in Save, returning here still runs finally, which re-enables Exec and sets
                // SelectedOrders.IsClose to true.
                if (!SelectedOrders.IsEnd())
                {
                    return;
                }
                SelectedOrders.IsClose = false;
                this.simplebtn_Exec.Enabled = false;

                // Exec sends no parameters, so it acts on whatever settings were last saved rather
                // than on unsaved edits in the form.
                DataSet _dSet = BizActionServerBLL.Instance.Interact2DataBase("执行自动确认", Resources.执行自动确认, null);
                // With more than one table in the reply, table 1 holds the message shown to the
                // user and table 2 the count read below. Only a count above zero, for example 3,
                // sets isSuccessed to true. A count of 0 leaves it as it was.
                if (_dSet != null && _dSet.Tables.Count > 1)
                {
                    MessageBoxExt.ShowBaseInfo(_dSet.Tables[1].Rows[0][0].ToString(), "提示");
                    if (Convert.ToInt32(_dSet.Tables[2].Rows[0][0]) > 0)
                    {
                        this.isSuccessed = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures, including a reply missing the expected rows or tables, end up here and
                // are shown as a message.
                MessageBoxExt.ShowBaseInfo(ex.Message, "提示");
            }
            finally
            {
                this.simplebtn_Exec.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }
    }
}
