/*
 * A borderless dialog for confirming that payment for one order has arrived. The constructor
 * stores the order id and table name, then InitLoad asks the server (Resources.到款) for the order's
 * payment details and fills the labels and editors. The confirm button checks the inputs, waits on
 * SelectedOrders.IsEnd(), and sends the edited values back (Resources.确认到款). When the reply text
 * contains "到款操作成功", the form sets IsSuccessed and PayType and closes itself. The caller reads
 * Exception, IsSuccessed and PayType after the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Text.RegularExpressions;
using VelraVia.Commons;
using VelraVia.Properties;
using VelraVia.Server.BLL;

namespace VelraVia.UI
{
    public partial class ReceivedPaymentForm : Form
    {
        /// <summary>
        /// The order id passed to the constructor; the confirm request sends it as 订单编号.
        /// </summary>
        private string orderCode = string.Empty;
        /// <summary>
        /// Set only by InitLoad, when the server answers with a one-column second table. The form
        /// never shows it; callers read it through Exception.
        /// </summary>
        private string exception;
        /// <summary>
        /// Becomes true only after the confirm reply contains the success text; otherwise it stays
        /// false.
        /// </summary>
        private bool isSuccessed=false;
        /// <summary>
        /// Copied from the lookup's EditValue on success, so it holds an objname value from the
        /// pay-type table, not the displayed objjc text.
        /// </summary>
        private string payType;
        /// <summary>
        /// Sent with both requests. In InitLoad it also chooses which detail table name goes with
        /// the load request.
        /// </summary>
        private string tableName;

        /// <summary>
        /// Used together with SendMessage by the group control's mouse-down handler to let the user
        /// drag this form, which has no border or title bar.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// The mouse-down handler sends SC_MOVE + HTCAPTION (0xF010 + 0x0002 = 0xF012) as the
        /// wParam of WM_SYSCOMMAND, which starts a move as if the caption were dragged.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;

        public const int SC_MOVE = 0xF010;

        public const int HTCAPTION = 0x0002;


        public string Exception
        {
            get { return exception; }
            set { exception = value; }
        }

        public bool IsSuccessed
        {
            get { return isSuccessed; }
            set { isSuccessed = value; }
        }

        public string PayType
        {
            get { return payType; }
            set { payType = value; }
        }

        /// <summary>
        /// Fields are set before InitializeComponent and InitLoad because InitLoad reads tableName
        /// and writes to controls that must already exist. dt supplies the pay-type choices and
        /// needs columns objname and objjc.
        /// </summary>
        public ReceivedPaymentForm(string orderId, DataTable dt,string name)
        {
            tableName = name;
            orderCode = orderId;
            InitializeComponent();
            InitLoad(orderId, dt);
        }
        /// <summary>
        /// Escape closes the form; the key is still passed on to the base class. All other keys get
        /// only the default handling.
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

        private void simplebtn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Reacts only to a single click. On non-NT platforms it returns early; otherwise releasing
        /// the mouse capture lets the system move loop take over the drag.
        /// </summary>
        private void groupControl_receivedpayment_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks == 1)
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT) return; // user32 (dragging the window) is Windows only
                ReleaseCapture();

                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }

        /// <summary>
        /// Only Tables[1] of the reply is read. A null reply or one with fewer than two tables
        /// leaves every field empty and sets no error.
        /// </summary>
        private void InitLoad(string orderId, DataTable dt)
        {
            Dictionary<string, string> postData=new Dictionary<string,string>();
            postData["表名称"] = tableName;
            postData["订单编号"] = orderId;
            // T0621 pairs with detail table T0622 and T0625 with T0626. Any other table name sends
            // no 明细表 entry.
            if (tableName == "WFPUSER_T0621")
                postData["明细表"] = "WFPUSER_T0622";
            if (tableName == "WFPUSER_T0625")
                postData["明细表"] = "WFPUSER_T0626";
            DataSet datset = BizActionServerBLL.Instance.Interact2DataBase("", Resources.到款, postData);
            if (datset != null)
            {
                if (datset.Tables.Count > 1)
                {
                    // A second table with exactly one column means the first cell holds an error
                    // text, not order data.
                    if (datset.Tables[1].Columns.Count == 1)
                    {
                        exception = datset.Tables[1].Rows[0][0].ToString();
                        return;
                    }
                    if (datset.Tables[1].Rows.Count > 0)
                    {
                        lbl_orderIdValue.Text = datset.Tables[1].Rows[0][0].ToString();
                        lbl_totalValue.Text = datset.Tables[1].Rows[0][1].ToString();
                        lbl_proTotalValue.Text = datset.Tables[1].Rows[0][2].ToString();
                        txt_realRecive.Text = datset.Tables[1].Rows[0][3].ToString();
                        // The lookup is bound before EditValue is set, so that the loaded value in
                        // column 4 can match an objname row.
                        lue_payType.Properties.DataSource = dt;
                        lue_payType.Properties.ValueMember = "objname";
                        lue_payType.Properties.DisplayMember = "objjc";
                        lue_payType.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("objjc"));
                        lue_payType.EditValue = datset.Tables[1].Rows[0][4].ToString();
                        memo_mark.EditValue = datset.Tables[1].Rows[0][5].ToString();
                        lbl_wangIdValue.Text = datset.Tables[1].Rows[0][6].ToString();
                        lbl_buyerNameValue.Text = datset.Tables[1].Rows[0][7].ToString();
                        lbl_distributorValue.Text = datset.Tables[1].Rows[0][8].ToString();
                        lbl_buyerIdValue.Text = datset.Tables[1].Rows[0][9].ToString();
                        lbl_preparePayValue.Text = datset.Tables[1].Rows[0][10].ToString();
                        // Columns 11 to 14 hold date, hour, minute and second. For example, hour
                        // 9, minute 5, second 3 give "<date> 9:5:3", which the date editor then
                        // parses.
                        dateEdit_paytime.EditValue = datset.Tables[1].Rows[0][11].ToString() + " " + datset.Tables[1].Rows[0][12].ToString() + ":" + datset.Tables[1].Rows[0][13].ToString() + ":" + datset.Tables[1].Rows[0][14].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// The checks run in a fixed order and stop at the first failure. The finally block also
        /// runs on each early return, so the button is re-enabled and IsClose is set to true even
        /// when a check fails or IsEnd() is false.
        /// </summary>
        private void toolStripbtn_confirm_Click(object sender, EventArgs e)
        {
            try
            {
                // Accepts an optional sign, no leading zeros except a lone 0, and an optional
                // fraction. "12.50", "-3" and "0.5" match; "012", ".5" and "1." do not.
                string pattern = "^[+-]?([1-9][0-9]*|0)(\\.[0-9]+)?$";//数字，正则表达式可以包含小数和负数
                Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
                #region 数据验证
                if (string.IsNullOrEmpty(txt_realRecive.Text))
                {
                    MessageBoxExt.ShowBaseInfo("实收金额不能为空", "提示");
                    txt_realRecive.Text = "";
                    return;
                }
                // An empty pay time is replaced with the current time and the click ends, so the
                // user must press confirm again.
                if (string.IsNullOrEmpty(dateEdit_paytime.Text))
                {
                    MessageBoxExt.ShowBaseInfo("支付时间不能为空", "提示");
                    dateEdit_paytime.Text =DateTime.Now.ToString();
                    return;
                }
                if (txt_realRecive.Text.Length > 14)
                {
                    MessageBoxExt.ShowBaseInfo("实收金额不能超过14个字符", "提示");
                    txt_realRecive.Text = "";
                    return;
                }
                else if (!regex.IsMatch(txt_realRecive.Text))
                {
                    MessageBoxExt.ShowBaseInfo("实收金额不可以为数字以外的字符", "提示");
                    txt_realRecive.Text = "";
                    return;
                }
                if (memo_mark.Text.Length > 500)
                {
                    MessageBoxExt.ShowBaseInfo("备注不能超过500个字符", "提示");
                    return;
                }
                if (lue_payType.EditValue == null || string.IsNullOrEmpty(lue_payType.EditValue.ToString()))
                {
                    MessageBoxExt.ShowBaseInfo("支付方式不允许为空", "提示");
                    return;
                }
                #endregion
                // Nothing is sent unless SelectedOrders.IsEnd() returns true.
                if (!SelectedOrders.IsEnd())
                    return;
                else
                {
                    // IsClose is false and the button is disabled while the request is in flight.
                    // The finally block restores both.
                    SelectedOrders.IsClose = false;
                    toolStripbtn_confirm.Enabled = false;
                    Dictionary<string, string> postData = new Dictionary<string, string>();
                    postData["订单编号"] = orderCode;
                    postData["支付方式"] = lue_payType.EditValue.ToString();
                    postData["备注"] = memo_mark.Text.Trim();
                    postData["实收金额"] = txt_realRecive.Text.Trim();
                    // The date goes as a culture-dependent short date, with hour, minute and
                    // second sent as separate unpadded numbers, matching the split used when
                    // loading.
                    postData["支付时间"] = Convert.ToDateTime(dateEdit_paytime.EditValue).ToShortDateString();
                    postData["时"] = Convert.ToDateTime(dateEdit_paytime.EditValue).Hour.ToString();
                    postData["分"] = Convert.ToDateTime(dateEdit_paytime.EditValue).Minute.ToString();
                    postData["秒"] = Convert.ToDateTime(dateEdit_paytime.EditValue).Second.ToString();
                    postData["买家ID"] = lbl_buyerIdValue.Text;
                    postData["表名称"] = tableName;
                    DataSet dataset = BizActionServerBLL.Instance.Interact2DataBase("到款", Resources.确认到款, postData);
                    if (dataset != null)
                    {
                        if (dataset.Tables.Count > 1)
                        {
                            MessageBoxExt.ShowBaseInfo(dataset.Tables[1].Rows[0][0].ToString(), "提示");
                            // Success is detected by substring. Any other message is shown and the
                            // form stays open for another attempt.
                            if (dataset.Tables[1].Rows[0][0].ToString().Contains("到款操作成功"))
                            {
                                isSuccessed = true;
                                payType = lue_payType.EditValue.ToString();
                                this.Close();
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            { 
                MessageBoxExt.ShowBaseInfo(ex.Message, "提示");
            }
            finally
            {
                toolStripbtn_confirm.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }

        private void txt_realRecive_Leave(object sender, EventArgs e)
        {
            string pattern = "^(\\d)*(\\.(\\d){0,2})?$";          
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);       
        }

        /// <summary>
        /// These handlers are wired in the designer, so deleting one also requires removing its
        /// subscription there or the build fails.
        /// </summary>
        private void txt_realRecive_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void txt_realRecive_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void txt_realRecive_KeyPress(object sender, KeyPressEventArgs e)
        {
           
        }

        private void lue_payType_Leave(object sender, EventArgs e)
        {
        }

        private void lue_payType_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void lue_payType_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void lue_payType_MouseDown(object sender, MouseEventArgs e)
        {
        }

    }
}
