/*
 * Shows a borderless popup that suspends the order for one table. The constructor asks the server
 * through BizActionServerBLL for the available hang-up types and binds them to the lookup.
 * Confirming sends the chosen type, note, current time, table name and tab type back to the
 * server. On success, IsSuccessed is set for the caller to read after the form closes.
 * SelectedOrders.IsClose is held false while that request runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelraVia.Commons;
using VelraVia.Server.BLL;
using DevExpress.XtraEditors.Controls;
using VelraVia.Properties;
using System.Runtime.InteropServices;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using System.Data;
namespace VelraVia.UI
{
    public partial class HangUpOrderForm : Form
    {
        #region 变量

        /// <summary>
        /// Together with SendMessage, this lets a mouse-down on the panel be handed to Windows as a
        /// title-bar drag, since the form has no border.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        /// <summary>
        /// Stays false unless the confirm reply's first cell matches the success text.
        /// </summary>
        private bool isSuccessed = false;
        public bool IsSuccessed
        {
            get { return isSuccessed; }
            set { isSuccessed = value; }
        }
        /// <summary>
        /// Holds the server's message when loading types returns a single-column table instead of a
        /// type list.
        /// </summary>
        private string exception;
        public string Exception
        {
            get { return exception; }
            set { exception = value; }
        }
        private string tableName;
        #endregion

        #region 挂起窗体初始化
        /// <summary>
        /// 挂起窗体初始化
        /// </summary>
        public HangUpOrderForm(string name)
        {
            // Set before LoadHangUpType, because that request sends the table name.
            tableName = name;
            InitializeComponent();
            LoadHangUpType();
        }

        /// <summary>
        /// 加载挂起类型
        /// </summary>
        private void LoadHangUpType()
        {
            Dictionary<string, string> dicPara = new Dictionary<string, string>();
            dicPara.Add("表名", tableName);
            dicPara.Add("type", SelectedTabPage.TabType.ToString());
            DataSet dataSet = BizActionServerBLL.Instance.Interact2DataBase("", Resources.挂起,dicPara);
    
            if (dataSet != null)
            {
                // Table 1 carries the answer: one column means a message to show, any other shape
                // is the type list, with Objname as the value and Objjc as the text.
                if (dataSet.Tables.Count > 1)
                {
                    if (dataSet.Tables[1].Columns.Count == 1)
                    {
                        exception = dataSet.Tables[1].Rows[0][0].ToString();
                        MessageBoxExt.ShowBaseInfo(exception, "提示");
                        return;
                    }
                    else
                    {
                        lue_hangupType.Properties.DataSource = dataSet.Tables[1];
                        lue_hangupType.Properties.ValueMember = "Objname";
                        lue_hangupType.Properties.DisplayMember = "Objjc";
                        // Adding only the Objjc column makes the popup list show just the display
                        // text.
                        lue_hangupType.Properties.Columns.Add(new LookUpColumnInfo("Objjc"));
                    }
                }

            }
        }
        /// <summary>
        /// 快捷键esc
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>

        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                // Closes the form and still passes the key to the base handler.
                case Keys.Escape:
                    Close();//按Esc按钮退出挂起窗体
                    break;
            }
            return base.ProcessDialogKey(keyData);
        }
        #endregion

        #region 关闭窗体按钮
        /// <summary>
        /// 关闭窗体按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simplebtn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region 按住鼠标实现窗体移动
        /// <summary>
        /// 按住鼠标实现窗体移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void groupControl_hangup_MouseDown(object sender, MouseEventArgs e)
        {
            // Only single clicks start a drag, so a double-click on the panel does nothing.
            if (e.Clicks == 1)
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT) return; // user32 (dragging the window) is Windows only
                ReleaseCapture();


                // SC_MOVE + HTCAPTION gives 0xF010 + 0x0002 = 0xF012, which asks the system move
                // loop to act as if the caption were being dragged.
                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }
        #endregion

        #region 确认挂起

        /// <summary>
        /// 确认挂起
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simplebtn_Confirm_Click(object sender, EventArgs e)
        {
            try
            {
                // When IsEnd() returns false, nothing is sent and the finally block still restores
                // IsClose and the button.
                if (SelectedOrders.IsEnd() == false) return;
                SelectedOrders.IsClose = false;
                // Disabled so repeat clicks cannot send a second request; finally re-enables it on
                // success, failure or early return.
                simplebtn_Confirm.Enabled = false;
                Dictionary<string, string> dicPara = new Dictionary<string, string>();
                string vName;
                try
                {
                    // With no type picked, EditValue is null, ToString throws, and the catch sends
                    // an empty type name instead.
                    vName = lue_hangupType.EditValue.ToString();
                }
                catch
                {
                    vName = "";
                }

                dicPara.Add("表名", tableName);
                dicPara.Add("挂起类型", vName);
                dicPara.Add("备注", memo_mark.Text.ToString());
                // The time is formatted with the current culture's default date format.
                dicPara.Add("挂起时间", DateTime.Now.ToString());
                dicPara.Add("type", SelectedTabPage.TabType.ToString());
                DataSet dataSet = BizActionServerBLL.Instance.Interact2DataBase("挂起", Resources.确认挂起, dicPara);
                if (dataSet.Tables.Count > 1)
                {
                    // On a match, the flag is set and the form closes; any other text is shown and
                    // the form stays open for another try.
                    if (dataSet.Tables[1].Rows[0][0].ToString().Equals("订单挂起成功"))
                    {
                        MessageBoxExt.ShowBaseInfo("订单挂起成功","提示");
                        isSuccessed = true;
                        Close();
                    }
                    else
                    {
                        MessageBoxExt.ShowBaseInfo(dataSet.Tables[1].Rows[0][0].ToString(), "提示");
                        return;
                    }
                }             

            }
            catch 
            {
            }
            finally
            {
                // Runs even after Close() on success, resetting state on a form that is already
                // closing.
                simplebtn_Confirm.Enabled = true;
                SelectedOrders.IsClose = true;
            }   
       }

        #endregion


    }
}
