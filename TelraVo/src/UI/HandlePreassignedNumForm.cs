/*
 * Hosts the preassigned-number control in a borderless dialog and exposes it through
 * ICustomAction, so a host calls Initialize and then DoAction to open it. DoAction sets
 * AppConfiger.Type and writes two versions to Settings.ini under that type's section: the running
 * assembly's version and the one returned by a server query. It then compares the client and
 * latest versions with PreassignedNumForm.CompareVersionParts before showing the dialog modally.
 * While preassignedNumControl.isActive is true, Escape and the close button refuse to close the
 * form, and closing it anyway writes an error log entry.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using WFPPublic;
using wfp.Structure;
using MeldeNix;

using wfp.Server;

namespace TelraVo.UI
{
    public partial class HandlePreassignedNumForm : Form, ICustomAction
    {
        /// <summary>
        /// These values go to SendMessage in the mouse-down handler, where they start a drag of the
        /// borderless form.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE =       0xF010;
        public const int HTCAPTION =     0x0002;
        

        #region Win32
      
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        #endregion

        public HandlePreassignedNumForm()
        {
            InitializeComponent();
        }


        /// <summary>
        ///  按键处理 按ESC实现退出功能
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Escape:
                    // When Escape arrives during preassignment, a warning is shown and false is
                    // returned without calling the base, so the key counts as unhandled and the
                    // form stays open.
                    if (preassignedNumControl.isActive)
                    {
                        MessageBox.Show("正在预分配单号,不能关闭此窗体,请耐心等待",
                         "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    // Otherwise the form closes and the key is still passed on to the base
                    // handler.
                    this.Close();
                    break;
                default:

                    break;
            }
            return base.ProcessDialogKey(keyData);
        }


        /// <summary>
        /// 关闭按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simplebtn_Close_Click(object sender, EventArgs e)
        {
            // This is the same guard as the Escape path: while preassignment runs, the button only
            // warns.
            if (preassignedNumControl.isActive)
            {
                MessageBox.Show("正在预分配单号,不能关闭此窗体,请耐心等待",
            "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            this.Close();
        }


        private void group_PreassignedNumForm_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a single click starts a drag; releasing capture and sending WM_SYSCOMMAND with
            // SC_MOVE + HTCAPTION (0xF012) makes Windows move the window as if its caption were
            // dragged.
            if (e.Clicks == 1)
            {
                ReleaseCapture();
                SendMessage(Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0); 
            }
        }

        private bool WriteCurrVersion()
        {
            bool result = false;

            string executeFullName = Assembly.GetExecutingAssembly().GetName().CodeBase;
            string version = Assembly.LoadFrom(executeFullName).GetName().Version.ToString();// 当版本

            string appFile = "";
            appFile = AppConfiger.SettingsDir + "\\Settings.ini";

            try
            {
                // The section name is AppConfiger.Type, so DoAction must set Type before calling
                // this; a failing write is swallowed and false is returned.
                result = IniUtility.Write(AppConfiger.Type.ToString(), "ClientVersion", version, appFile);
            }
            catch { }
            return result;

        }

        private bool WriteLastVersion()
        {
            bool result = false;
            string resultVersion = string.Empty;
            {
                string msg = "";
                // This runs the named server query for the current user; the latest version is the
                // first cell of the second result table, and nothing is written unless at least
                // two tables and one row come back.
                DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_T2014_08", 0, "", AppConfiger.UserName, out msg);

                if (ds != null)
                {
                    if (ds.Tables.Count > 1)
                    {
                        if (ds.Tables[1].Rows.Count > 0)
                        {
                            resultVersion = ds.Tables[1].Rows[0][0].ToString();
                            string appFile = AppConfiger.SettingsDir + "\\Settings.ini";
                            try
                            {
                                result = IniUtility.Write(AppConfiger.Type.ToString(), "LastVersion", resultVersion, appFile);
                            }
                            catch { }
                        }
                    }
                }
            }
            return result;
        }

        #region ICustomAction 成员


        /// <summary>
        /// This setter and the other ICustomAction setters below accept a value and discard it.
        /// </summary>
        public string DBSwitch
        {
            set {}

        }

        public bool DoAction()
        {
            // Type is set first because both version writes use it as the ini section name.
            AppConfiger.Type = FormType.ZENDAZO1_Handle;
            string strVer = AppConfiger.Version.ToString();
            WriteCurrVersion();
            WriteLastVersion();

            bool IsExecuteClose = false;
            try
            {
                var currClientMainVersion = AppConfiger.ClientVersion;
                currClientMainVersion = currClientMainVersion.Substring(0, currClientMainVersion.IndexOf(".", 2));

                var currClientSecVersion = AppConfiger.ClientVersion;
                currClientSecVersion = currClientSecVersion.Substring(currClientSecVersion.IndexOf(".", 2) + 1, currClientSecVersion.Length - currClientSecVersion.IndexOf(".", 2) - 1);


                var currLastMainVersion = AppConfiger.LastVersion;
                currLastMainVersion = currLastMainVersion.Substring(0, currLastMainVersion.IndexOf(".", 2));

                var currLastSecVersion = AppConfiger.LastVersion;
                currLastSecVersion = currLastSecVersion.Substring(currLastSecVersion.IndexOf(".", 2) + 1, currLastSecVersion.Length - currLastSecVersion.IndexOf(".", 2) - 1);

                // A lower main part prompts the user; answering No sets IsExecuteClose, so the
                // dialog is not shown.
                if (PreassignedNumForm.CompareVersionParts(currClientMainVersion, currLastMainVersion) < 0)
                {
                    if (MessageBox.Show("当前版本过低,请到【帮助】→【软件升级】进行升级。请确认是否继续使用?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        IsExecuteClose = true;
                }
                // Second parts are compared only when the main parts are equal; a higher main part
                // never prompts.
                if (PreassignedNumForm.CompareVersionParts(currClientMainVersion, currLastMainVersion) == 0)
                {
                    if (PreassignedNumForm.CompareVersionParts(currClientSecVersion, currLastSecVersion) < 0)
                    {

                        if (MessageBox.Show("当前版本过低,请到【帮助】→【软件升级】进行升级。请确认是否继续使用?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                            IsExecuteClose = true;
                    }
                }

                if (!IsExecuteClose) 
                    this.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // True is returned on every path, including when the user declines or an exception is
            // caught.
            return true;
        }

        public bool Initialize(params WFPParameter[] workTableParameters)
        {
            try
            {
                // The busy indicator is stopped on both the normal and the exception path, so it
                // does not stay shown.
                IOctrl.busy_Start("正在加载页面，并进行相关验证......");
                IOctrl.Busy_Stop();
            }
            catch
            {
                IOctrl.Busy_Stop();
            }

               return true;
        }

        public Form MainForm
        {
            set {}

        }

        public string UserName
        {
            set{}
        }

        public string WFPWorkTableName
        {
            set{}
        }
        
        #endregion

        private void HandlePreassignedNumForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A close that skips the Escape and button guards lands here while preassignment is
            // active; it is logged in a file under LogsDir named after the uppercased express
            // value.
            if (preassignedNumControl.isActive)
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\" + preassignedNumControl.express.ToUpper(), "强制关闭窗体", "预分配单号进行时强制关闭了窗体");
        }

  

    }
}
