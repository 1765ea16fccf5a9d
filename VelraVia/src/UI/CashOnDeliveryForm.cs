/*
 * Borderless dialog that confirms payment received for cash-on-delivery orders. The constructor
 * fills the payment-type lookup from the caller's table. The exec button checks the note and
 * payment type, sends both to the server through BizActionServerBLL, and reads the reply message
 * from the second returned table. After the form closes, callers read IsSuccessed, PayType and
 * Exception to learn the outcome.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using VelraVia.Commons;
using wfp.classlibrary;
using VelraVia.Server.BLL;
using DevExpress.XtraEditors.Controls;
using VelraVia.Properties;

namespace VelraVia.UI
{
    public partial class CashOnDeliveryForm : Form
    {
        // 定义api函数 
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        public const int WM_SYSCOMMAND = 0x0112;

        public const int SC_MOVE = 0xF010;

        public const int HTCAPTION = 0x0002;

        /// <summary>
        /// dt must contain objname and objjc columns, because InitLoad binds them as the lookup's
        /// value and display members.
        /// </summary>
        public CashOnDeliveryForm(List<string> orderIds, DataTable dt)
        {
            orderCodes = orderIds;
            InitializeComponent();
            InitLoad(dt); 
        }

        /// <summary>
        /// The initializer runs before the constructor body, which then replaces this list with the
        /// caller's orderIds.
        /// </summary>
        private List<string> orderCodes = new List<string>();

        /// <summary>
        /// Escape closes the form, but the key is still passed on to the base handler.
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

        private string exception;// 追加异常信息
        private bool isSuccessed = false;
        private string payType;//支付方式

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

        private void simplebtn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        // 当鼠标在窗体的groupControl_receivedMore上按下并移动时 发送窗体移动消息 从而实现拖拽窗体的功能
        private void groupControl_receivedMore_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks == 1)
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT) return; // user32 (dragging the window) is Windows only
                ReleaseCapture();
                // SC_MOVE + HTCAPTION gives 0xF012, which asks Windows to move the window as if
                // its caption were dragged, so the borderless form can be dragged by its group
                // control.
                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }

        /// <summary>
        /// 初始化加载
        /// </summary>
        private void InitLoad(DataTable dt)
        {
            lue_payType.Properties.DataSource = dt;
            lue_payType.Properties.ValueMember = "objname";
            lue_payType.Properties.DisplayMember = "objjc";
            lue_payType.Properties.Columns.Add(new LookUpColumnInfo("objjc"));
            // Preselects the row whose objname equals hdfk, if dt has one.
            lue_payType.EditValue = "hdfk";
        }


        /// <summary>
        /// 确认申请
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripbtn_exec_Click(object sender, EventArgs e)
        {
            try
            {
                // The checks run in order, and the first failure shows a message and returns,
                // leaving the form open.
                if (memo_mark.Text.Length > 4000)
                {
                    MessageBoxExt.ShowBaseInfo("备注不能超过4000个字符", "提示");
                    return;
                }
                if (string.IsNullOrEmpty(lue_payType.Text))
                {
                    MessageBoxExt.ShowBaseInfo("支付方式不允许为空", "提示");
                    return;
                }
                // Nothing happens unless SelectedOrders.IsEnd() is true. IsClose is cleared while
                // the request runs and set back in the finally block, even after an exception.
                if (!SelectedOrders.IsEnd())//执行线程是否完成
                    return;
                SelectedOrders.IsClose = false;
                toolStripbtn_exec.Enabled = false;

                var param = new Dictionary<string, string>
                {
                    {"支付方式", this.lue_payType.EditValue.ToString()},
                    {"备注", this.memo_mark.Text.Trim()}
                };
                

                var dataSet = BizActionServerBLL.Instance.Interact2DataBase("货到付款到款", Resources.确认货到付款到款, param);
                
                // A null reply returns with the form still open, and the finally block still
                // re-enables the button.
                if (dataSet == null) return;
                if (dataSet.Tables.Count > 1)
                {
                    // Success is judged only by whether the first cell of the second table
                    // contains 到款操作成功. That message is shown and the form closes either way. With
                    // one table or fewer, nothing is shown and the form stays open.
                    if (dataSet.Tables[1].Rows[0][0].ToString().Contains("到款操作成功"))
                    {
                        isSuccessed = true;
                        payType = this.lue_payType.EditValue.ToString();
                    }
                    MessageBoxExt.ShowBaseInfo(dataSet.Tables[1].Rows[0][0].ToString(), "提示");
                    this.Close();
                }
            }
            catch (System.Exception ex)
            {
                // Kept for the caller through the Exception property, while isSuccessed stays
                // false.
                exception = ex.Message;
                MessageBoxExt.ShowBaseInfo(ex.Message, "提示");


            }
            finally
            {
                toolStripbtn_exec.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }
    }
}
