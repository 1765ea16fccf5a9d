/*
 * Shows a small borderless dialog that confirms payment received for a batch of orders. The
 * constructor runs a server query and, if it reports no error, binds the pay-type lookup to the
 * table the caller passes in. The toolbar button sends the chosen pay type and the remark to the
 * server. Escape, the X button or a success reply closes the form, and the caller then reads
 * IsSuccessed, PayType and Exception; dragging the group panel moves the window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using VelraVia.Commons;
using VelraVia.Server.BLL;

namespace VelraVia.UI
{
    public partial class ReceivedMorePayForm : Form
    {
        public ReceivedMorePayForm(List<string> orderIds, DataTable dt)
        {
            orderCodes = orderIds;
            InitializeComponent();
            // InitLoad needs the designer-created lookup, so it must run after
            // InitializeComponent.
            InitLoad(dt);
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        public const int WM_SYSCOMMAND = 0x112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        /// <summary>
        /// Holds either the error text from the server's first query or the message of an exception
        /// caught while confirming.
        /// </summary>
        private string exception;

        public string Exception
        {
            get { return exception; }
            set { exception = value; }
        }

        private List<string> orderCodes = new List<string>();
        private bool isSuccessed = false;

        public bool IsSuccessed
        {
            get { return isSuccessed; }
            set { isSuccessed = value; }
        }

        private string payType;

        public string PayType
        {
            get { return payType; }
            set { payType = value; }
        }
       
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
        private void simplebtn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void groupControl_receivedMore_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks == 1)
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT) return; // user32 (dragging the window) is Windows only
                ReleaseCapture();
                // 0xF012 is SC_MOVE plus HTCAPTION. Sent after releasing mouse capture, it starts
                // a window move, since the form has no title bar to drag.
                SendMessage(this.Handle, WM_SYSCOMMAND, 0xF012, 0);
            }
        }
        /// <summary>
        /// 初始化加载
        /// </summary>
        /// <param name="dt"></param>
        private void InitLoad(DataTable dt)
        {
            DataSet ds= BizActionServerBLL.Instance.Interact2DataBase("", Properties.Resources.批量到款, null);
            // The lookup is bound only when the reply has a second table. A null reply or a single
            // table leaves it empty.
            if (ds != null)
            {
                if (ds.Tables.Count>1)
                {
                    //表示获取数据异常
                    if (ds.Tables[1].Columns.Count == 1)
                    {
                        exception = ds.Tables[1].Rows[0][0].ToString();
                        return;
                    }
                    lue_payType.Properties.DataSource = dt;
                    lue_payType.Properties.ValueMember = "objname";
                    lue_payType.Properties.DisplayMember = "objjc";
                    lue_payType.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("objjc"));
                }
            }
        }
        /// <summary>
        /// 确认到款
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripbtn_exec_Click(object sender, EventArgs e)
        {
            try
            {
                // On these early returns the finally block still runs, so the button is re-enabled
                // and SelectedOrders.IsClose is set to true.
                if (memo_mark.Text.Length>500)
                {
                    MessageBoxExt.ShowBaseInfo("备注不能超过500个字符", "提示");
                    return;
                }
                if (string.IsNullOrEmpty(lue_payType.Text.ToString())) {
                    MessageBoxExt.ShowBaseInfo("支付方式不允许为空", "提示");
                    return;
                }
                // The dialog returns silently, with no message, when SelectedOrders.IsEnd() is
                // false.
                if (!SelectedOrders.IsEnd()) return;

                SelectedOrders.IsClose = false;
                toolStripbtn_exec.Enabled = false;
                //构建提交的参数
                var parms = new Dictionary<string, string>();
                // EditValue is the objname value of the chosen row, not the objjc text that is
                // shown.
                parms["支付方式"] = lue_payType.EditValue.ToString();
                parms["备注"] = memo_mark.Text.Trim();
                var ds = BizActionServerBLL.Instance.Interact2DataBase("批量到款", Properties.Resources.确认批量到款, parms);

                if (ds != null)
                {
                    if (ds.Tables.Count>1)
                    {
                        // The first cell of the second table is always shown. Only text containing
                        // the success phrase marks the operation done and closes the form; any
                        // other reply leaves the form open so the user can retry.
                        MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");
                        if (ds.Tables[1].Rows[0][0].ToString().Contains("到款操作成功"))
                        {
                            isSuccessed = true;
                            payType = lue_payType.EditValue.ToString();
                            Close();
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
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
