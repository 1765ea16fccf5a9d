/*
 * Shows an order's buyer ID and note history in a borderless WinForms dialog, and submits a new
 * note through BizActionServerBLL. The constructor stores the table name and order code, builds
 * the controls, then runs InitLoad, which queries by order code and fills the display only when a
 * second result table comes back. The confirm handler sends the note, reads the second table's
 * first cell as the result message, updates the history on success and closes. Submits are gated
 * by shared SelectedOrders state. Dragging the group control moves the window through user32
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VelraVia.Commons;
using VelraVia.Properties;
using VelraVia.Server.BLL;
using System.Runtime.InteropServices;

namespace VelraVia.UI
{
    /// <summary>
    /// Borderless dialog for viewing an order's notes and saving a new one. Results are exposed
    /// through IsSuccessed, MyMark and Exception.
    /// </summary>
    public class InnerMarkForm : Form
    {
        /// <summary>
        /// Stays false unless the submit result contains the success text, so closing by X or
        /// Escape leaves it false for the caller.
        /// </summary>
        private bool isSuccessed = false;

        /// <summary>
        /// Filled only by InitLoad, from the query's result message; the submit path never writes
        /// it.
        /// </summary>
        private string exception = null;

        /// <summary>
        /// Assigned only on a successful submit, with the full updated history text rather than
        /// just the typed note.
        /// </summary>
        private string myMark = null;

        /// <summary>
        /// Sent as the order parameter by both the load query and the submit.
        /// </summary>
        private string orderCode = null;

        /// <summary>
        /// Used only by the submit, as its table-name parameter.
        /// </summary>
        private string tableName = null;

        /// <summary>
        /// Win32 message and command values; the drag handler passes SC_MOVE plus HTCAPTION as the
        /// wParam of a WM_SYSCOMMAND message.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;

        public const int SC_MOVE = 0xF010;

        public const int HTCAPTION = 0x0002;

        private System.ComponentModel.IContainer components = null;

        private GroupControl groupControl_innerMark;

        private SimpleButton simplebtn_confirm;

        private MemoEdit memo_myMark;

        private LabelControl lbl_myMark;

        private MemoEdit memo_historyMark;

        private LabelControl lbl_historyMark;

        private LabelControl lbl_buyerIdVal;

        private LabelControl lbl_buyerId;

        private SimpleButton simplebtn_Close;

        private LabelControl lbl_Esc;

        #region properties

        /// <summary>
        /// The user32 imports are reached only after the drag handler has checked for a Win32NT
        /// platform.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern bool SendMessage(System.IntPtr hwnd, int wMsg, int wParam, int lParam);

        public bool IsSuccessed
        {
            get
            {
                return isSuccessed;
            }
            set
            {
                isSuccessed = value;
            }
        }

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

        public string MyMark
        {
            get
            {
                return myMark;
            }
            set
            {
                myMark = value;
            }
        }

        #endregion

        public InnerMarkForm(string orderId, string buyerId, string historyMark, string name)
        {
            // orderCode must be set before InitLoad, which queries by it.
            this.tableName = name;
            this.orderCode = orderId;
            // InitializeComponent has to run before InitLoad, because InitLoad writes into the
            // label and memo controls it creates.
            InitializeComponent();
            InitLoad(buyerId, historyMark);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                // Escape closes the form, but the key still goes on to the base handler.
                case Keys.Escape:
                    this.Close();
                    break;
                default:
                    break;
            }
            return base.ProcessDialogKey(keyData);
        }

        #region events

        /// <summary>
        /// Closing here goes through no result path, so IsSuccessed stays false.
        /// </summary>
        private void simplebtn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void groupControl_innerMark_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a single click starts the drag, so the move loop does not swallow a double
            // click.
            if (e.Clicks==1)
                {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return; // user32 (dragging the window) is Windows only
            ReleaseCapture();
            // ReleaseCapture drops the mouse capture the group control took on MouseDown. SC_MOVE
            // + HTCAPTION (0xF012) then has Windows run a move loop as if a title bar were
            // dragged, which the borderless form lacks.
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }
          

        #endregion

        #region functions
        /// <summary>
        /// Unlike the submit, this call passes an empty first argument and sends only the order
        /// code.
        /// </summary>
        private void InitLoad(string buyerId, string historyMark)
        {
                Dictionary<string, string> sqlParameters = new Dictionary<string, string>();
                sqlParameters["订单编号"]=orderCode;

                DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("", Resources.内部便签, sqlParameters);

                if (ds!=null)
                {
                    // Row 0 of the second table holds the result message. Without that table the
                    // buyer ID and history stay blank.
                    if (ds.Tables.Count > 1)
                    {
                        // The buyer ID and history shown come from the constructor arguments, not
                        // from the query; the query supplies only the message.
                        exception = ds.Tables[1].Rows[0][0].ToString();

                       this.lbl_buyerIdVal.Text = buyerId;

                       this.memo_historyMark.Text= historyMark;
                    }
                }
        }

        /// <summary>
        /// 提交我的便签
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simplebtn_confirm_Click(object sender, EventArgs e)
        {

            try
            {
                // This early return still runs the finally block, which sets IsClose back to true
                // and re-enables the button.
                if (!SelectedOrders.IsEnd())
                {
                    return;
                }
                // Marks a submit as in progress in the shared SelectedOrders state;
                // SelectedOrders.IsEnd() is checked first so a second submit is not started while
                // one is running.
                SelectedOrders.IsClose = false;
                // Blocks a second submit while the back-end call runs. Any exception is swallowed
                // and leaves IsSuccessed false and the form open.
                this.simplebtn_confirm.Enabled = false;
                Dictionary<string, string> sqlParameters = new Dictionary<string, string>();
                // The tab type comes from the shared SelectedTabPage state, and the operation type
                // is fixed for every submit from this button.
                sqlParameters["表名称"] = this.tableName;
                sqlParameters["我的便签"] = this.memo_myMark.Text;
                sqlParameters["订单编号"] = this.orderCode;
                sqlParameters["操作类型"] = "界面按钮";
                sqlParameters["type"] = SelectedTabPage.TabType.ToString();
                DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("修改内部便签", Resources.修改内部便签, sqlParameters);
                
                if (ds != null)
                {
                    if (ds.Tables.Count > 1)
                    {
                        // Success is detected by a substring match on the result text. Any other
                        // message is only shown, and the form stays open with the typed note kept.
                        if (ds.Tables[1].Rows[0][0].ToString().Contains("修改成功"))
                        {
                            // The result text carries a flag digit. With "1" the new note is
                            // appended to the history, otherwise it replaces it. Either way every
                            // copy of that digit is removed before the message is shown.
                            if (ds.Tables[1].Rows[0][0].ToString().Contains("1"))
                            {
                                // No separator is added, so history "ab" plus note "cd" gives
                                // "abcd".
                                memo_historyMark.Text = memo_historyMark.Text + memo_myMark.Text;
                                ds.Tables[1].Rows[0][0] = ds.Tables[1].Rows[0][0].ToString().Replace("1", "");                               
                            }
                            else
                            {
                                memo_historyMark.Text = memo_myMark.Text;
                                // Here every "0" is stripped instead. For example, a message of
                                // the success text followed by "0" is shown without the digit, and
                                // a message with no digit passes through unchanged.
                                ds.Tables[1].Rows[0][0] = ds.Tables[1].Rows[0][0].ToString().Replace("0", "");
                            }

                            // The message box is shown before the form closes.
                            MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");

                            isSuccessed = true;

                            // MyMark and IsSuccessed are set before Close, so the caller can read
                            // the updated history once the form closes.
                            myMark = memo_historyMark.Text;

                            this.Close();
                        }
                        else
                        {
                            MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");
                        }
                    }
                }             
            }
            catch
            {

            }
            finally
            {
                // Runs on the early return, on success and after a swallowed exception alike, so
                // the button and the shared flag are always restored.
                this.simplebtn_confirm.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }

        #endregion

        /// <summary>
        /// Disposes the designer container when it exists, then lets the base Form dispose the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds a borderless, screen-centred form. The group control fills the client area,
        /// carries the caption and takes the MouseDown used for dragging. The history memo is
        /// disabled, so only the note memo can be edited.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupControl_innerMark = new DevExpress.XtraEditors.GroupControl();
            this.lbl_buyerId = new DevExpress.XtraEditors.LabelControl();
            this.lbl_buyerIdVal = new DevExpress.XtraEditors.LabelControl();
            this.lbl_historyMark = new DevExpress.XtraEditors.LabelControl();
            this.memo_historyMark = new DevExpress.XtraEditors.MemoEdit();
            this.lbl_myMark = new DevExpress.XtraEditors.LabelControl();
            this.memo_myMark = new DevExpress.XtraEditors.MemoEdit();
            this.simplebtn_confirm = new DevExpress.XtraEditors.SimpleButton();
            this.simplebtn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_Esc = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_innerMark)).BeginInit();
            this.groupControl_innerMark.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memo_historyMark.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memo_myMark.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl_innerMark
            // 
            this.groupControl_innerMark.Controls.Add(this.simplebtn_Close);
            this.groupControl_innerMark.Controls.Add(this.lbl_Esc);
            this.groupControl_innerMark.Controls.Add(this.simplebtn_confirm);
            this.groupControl_innerMark.Controls.Add(this.memo_myMark);
            this.groupControl_innerMark.Controls.Add(this.lbl_myMark);
            this.groupControl_innerMark.Controls.Add(this.memo_historyMark);
            this.groupControl_innerMark.Controls.Add(this.lbl_historyMark);
            this.groupControl_innerMark.Controls.Add(this.lbl_buyerIdVal);
            this.groupControl_innerMark.Controls.Add(this.lbl_buyerId);
            this.groupControl_innerMark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl_innerMark.Location = new System.Drawing.Point(0, 0);
            this.groupControl_innerMark.Name = "groupControl_innerMark";
            this.groupControl_innerMark.Size = new System.Drawing.Size(317, 304);
            this.groupControl_innerMark.TabIndex = 0;
            this.groupControl_innerMark.Text = "内部便签";
            this.groupControl_innerMark.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupControl_innerMark_MouseDown);
            // 
            // lbl_buyerId
            // 
            this.lbl_buyerId.Location = new System.Drawing.Point(22, 39);
            this.lbl_buyerId.Name = "lbl_buyerId";
            this.lbl_buyerId.Size = new System.Drawing.Size(36, 14);
            this.lbl_buyerId.TabIndex = 0;
            this.lbl_buyerId.Text = "买家ID";
            // 
            // lbl_buyerIdVal
            // 
            this.lbl_buyerIdVal.Enabled = false;
            this.lbl_buyerIdVal.Location = new System.Drawing.Point(64, 39);
            this.lbl_buyerIdVal.Name = "lbl_buyerIdVal";
            this.lbl_buyerIdVal.Size = new System.Drawing.Size(0, 14);
            this.lbl_buyerIdVal.TabIndex = 1;
            // 
            // lbl_historyMark
            // 
            this.lbl_historyMark.Location = new System.Drawing.Point(10, 69);
            this.lbl_historyMark.Name = "lbl_historyMark";
            this.lbl_historyMark.Size = new System.Drawing.Size(48, 14);
            this.lbl_historyMark.TabIndex = 2;
            this.lbl_historyMark.Text = "历史便签";
            // 
            // memo_historyMark
            // 
            this.memo_historyMark.Enabled = false;
            this.memo_historyMark.Location = new System.Drawing.Point(65, 69);
            this.memo_historyMark.Name = "memo_historyMark";
            this.memo_historyMark.Size = new System.Drawing.Size(222, 92);
            this.memo_historyMark.TabIndex = 3;
            // 
            // lbl_myMark
            // 
            this.lbl_myMark.Location = new System.Drawing.Point(12, 180);
            this.lbl_myMark.Name = "lbl_myMark";
            this.lbl_myMark.Size = new System.Drawing.Size(48, 14);
            this.lbl_myMark.TabIndex = 4;
            this.lbl_myMark.Text = "我的便签";
            // 
            // memo_myMark
            // 
            this.memo_myMark.Location = new System.Drawing.Point(64, 178);
            this.memo_myMark.Name = "memo_myMark";
            this.memo_myMark.Size = new System.Drawing.Size(222, 92);
            this.memo_myMark.TabIndex = 5;
            // 
            // simplebtn_confirm
            // 
            this.simplebtn_confirm.Location = new System.Drawing.Point(129, 276);
            this.simplebtn_confirm.Name = "simplebtn_confirm";
            this.simplebtn_confirm.Size = new System.Drawing.Size(54, 23);
            this.simplebtn_confirm.TabIndex = 6;
            this.simplebtn_confirm.Text = "确定";
            this.simplebtn_confirm.Click += new System.EventHandler(this.simplebtn_confirm_Click);
            // 
            // simplebtn_Close
            // 
            this.simplebtn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Close.Location = new System.Drawing.Point(296, 1);
            this.simplebtn_Close.Name = "simplebtn_Close";
            this.simplebtn_Close.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Close.TabIndex = 14;
            this.simplebtn_Close.Text = "X";
            this.simplebtn_Close.Click += new System.EventHandler(this.simplebtn_Close_Click);
            // 
            // lbl_Esc
            // 
            this.lbl_Esc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Esc.Location = new System.Drawing.Point(224, 4);
            this.lbl_Esc.Name = "lbl_Esc";
            this.lbl_Esc.Size = new System.Drawing.Size(69, 14);
            this.lbl_Esc.TabIndex = 13;
            this.lbl_Esc.Text = "或按ESC退出";
            // 
            // InnerMarkForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(317, 304);
            this.Controls.Add(this.groupControl_innerMark);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "InnerMarkForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "InnerMarkForm";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_innerMark)).EndInit();
            this.groupControl_innerMark.ResumeLayout(false);
            this.groupControl_innerMark.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memo_historyMark.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memo_myMark.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }

}
