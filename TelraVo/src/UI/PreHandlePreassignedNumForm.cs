/*
 * Hosts a PreassignedNumControl in a borderless dialog that opens through the ICustomAction entry
 * point DoAction. DoAction writes the running assembly version and a version read from the server
 * into Settings.ini. It then compares AppConfiger.ClientVersion with AppConfiger.LastVersion, and
 * skips the dialog if the user declines to go on with an older client. While the hosted control
 * reports isActive, ESC and the X button refuse to close the form, and a close that still happens
 * is logged.
 */
using System;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MeldeNix;

using WFPPublic;

namespace TelraVo.UI
{

    public class PreHandlePreassignedNumForm : Form, ICustomAction
    {
        /// <summary>
        /// The drag handler sends SC_MOVE + HTCAPTION (0xF010 + 0x0002 = 0xF012) as wParam, so the
        /// window moves as if its caption were dragged.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        private DevExpress.XtraEditors.GroupControl group_PreassignedNumForm;
        private DevExpress.XtraEditors.LabelControl lbl_Esc;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Close;
        private TelraVo.UserControls.PreassignedNumControl preassignedNumControl;
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        private System.ComponentModel.IContainer components = null;
        public PreHandlePreassignedNumForm()
        {
            InitializeComponent();
        }
        #region 路由相关 ESC键关闭 WINDOWS界面调整
        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Escape:
                    // Returning false while active keeps ESC from reaching the base handler, so
                    // the form stays open; when idle, Close() runs and base processing still
                    // follows.
                    if (preassignedNumControl.isActive)
                    {
                        System.Windows.Forms.MessageBox.Show("正在预分配单号,不能关闭此窗体,请耐心等待", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        return false;
                    }
                    Close();
                    break;
            }
            return base.ProcessDialogKey(keyData);
        }
        private void simplebtn_Close_Click(object sender, EventArgs e)
        {
            if (this.preassignedNumControl.isActive)
            {
                System.Windows.Forms.MessageBox.Show("正在预分配单号,不能关闭此窗体,请耐心等待", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            else this.Close();
        }

        private void group_PreassignedNumForm_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a single click starts the move; ReleaseCapture frees the mouse from the group
            // control before the system move takes over.
            if (e.Clicks == 1)
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }
        #endregion
        /// <summary>
        /// 写客户端连接数据库的版本
        /// </summary>
        private bool WriteCurrVersion()
        {
            bool result = false;
            //1-程序的位置
            string AssemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase as string;
            // The version comes from loading the executing assembly by its CodeBase path; this
            // runs outside any try, here and in DoAction, so a failure propagates out of DoAction.
            string ConnectExeVersion = System.Reflection.Assembly.LoadFrom(AssemblyName).GetName().Version.ToString();
            //2-配置文件中客户端连接数据库版本信息
            string filePath = AppConfiger.SettingsDir + "\\" + @"Settings.ini";
            try
            {
                // The INI section is the current AppConfiger.Type, which DoAction sets first; an
                // exception from the write leaves result false.
                result = IniUtility.Write(AppConfiger.Type.ToString(), "ClientVersion", ConnectExeVersion, filePath);
            }
            catch
            {
            }
            return result;
        }
        private bool WriteLastVersion()
        {
            bool result = false;
            string LastVersion = string.Empty;

            #region--读取服务器中上次操作数据**代表操作而已
            string message = string.Empty;
            // Reads the first cell of the second returned table; with fewer than two tables or no
            // rows nothing is written and false is returned.
            DataSet resultDS = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_T2014_08", 0, "", AppConfiger.UserName, out message);
            if (resultDS != null && resultDS.Tables.Count > 1)
            {
                if (resultDS.Tables[1].Rows.Count > 0)
                {
                    LastVersion = resultDS.Tables[1].Rows[0][0].ToString();
                    //2-配置文件中客户端连接数据库版本信息
                    string filePath = AppConfiger.SettingsDir + "\\" + @"Settings.ini";
                    try
                    {
                        result = IniUtility.Write(AppConfiger.Type.ToString(), "LastVersion", LastVersion, filePath);
                    }
                    catch
                    {
                    }
                }
            }

            #endregion
            return result;
        }
        /// <summary>
        /// Like MainForm, UserName and WFPWorkTableName, this ICustomAction setter discards its
        /// value.
        /// </summary>
        public string DBSwitch
        {
            set {}
        }

        public bool DoAction()
        {
            // Set before the version writers, which use it as the INI section name.
            MeldeNix.AppConfiger.Type = MeldeNix.FormType.ZENDAZO1_PreHandle;
            string appVersion = MeldeNix.AppConfiger.Version.ToString();
            WriteCurrVersion();//写客户端连接数据库的版本
            WriteLastVersion();
            bool versionResult = false;
            try
            {
                #region--比较大的版本
                string IniCurrentVersion = AppConfiger.ClientVersion;
                IniCurrentVersion = IniCurrentVersion.Substring(0, IniCurrentVersion.IndexOf(".", 2));
                string currVersion = AppConfiger.ClientVersion;
                currVersion = currVersion.Substring(currVersion.IndexOf(".", 2) + 1, currVersion.Length - currVersion.IndexOf(".", 2) - 1);
                string IniLastVersion = AppConfiger.LastVersion;
                IniLastVersion = IniLastVersion.Substring(0, IniLastVersion.IndexOf(".", 2));
                string lastVersion = AppConfiger.LastVersion;
                lastVersion = lastVersion.Substring(lastVersion.IndexOf(".", 2) + 1, lastVersion.Length - lastVersion.IndexOf(".", 2) - 1);
                // The leading parts are compared first; the remainders only when those are equal,
                // so a newer leading part skips both prompts.
                if (PreassignedNumForm.CompareVersionParts(IniCurrentVersion, IniLastVersion) < 0)
                {
                    if (System.Windows.Forms.MessageBox.Show("当前版本过低,请到【帮助】→【软件升级】进行升级。请确认是否继续使用?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        versionResult = true;
                }
                if (PreassignedNumForm.CompareVersionParts(IniCurrentVersion, IniLastVersion) == 0)
                {
                    if (PreassignedNumForm.CompareVersionParts(currVersion, lastVersion) < 0)
                    {
                        if (System.Windows.Forms.MessageBox.Show("当前版本过低,请到【帮助】→【软件升级】进行升级。请确认是否继续使用?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            versionResult = true;
                    }
                }
                #endregion

                // versionResult is true only when a warning was shown and answered No. In that
                // case the dialog is not opened.
                if (versionResult == false)
                {
                    this.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // True whether the dialog was shown, skipped or an exception was reported.
            return true;
        }

        /// <summary>
        /// LOAD WINDOW
        /// </summary>
        public bool Initialize(params WFPPublic.WFPParameter[] workTableParameters)
        {
            try
            {
                // The busy indicator is started and stopped at once, with nothing run between
                // them.
                WFPPublic.IOctrl.busy_Start("正在加载页面，并进行相关验证......");
                WFPPublic.IOctrl.Busy_Stop();
            }
            catch
            {
                WFPPublic.IOctrl.Busy_Stop();
            }
            return true;
        }

        /// <summary>
        /// 主窗体容器
        /// </summary>
        public Form MainForm
        {
            set {}
        }

        public string UserName
        {
            set {}
        }

        /// <summary>
        /// 工作表名
        /// </summary>
        public string WFPWorkTableName
        {
            set {}
        }

        /// <summary>
        /// Explicit because Form already has an Owner property; the value is forwarded to it.
        /// </summary>
        Form ICustomAction.Owner
        {
            set { this.Owner = value; }
        }

        private void PreHandlePreassignedNumForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // ESC and the X button refuse to close while active, so this entry records a close
            // that came another way; the log path uses the control's express value upper-cased.
            if (preassignedNumControl.isActive)
				MeldeNix.LogManager.WriteErrLog(AppConfiger.LogsDir + "\\" + preassignedNumControl.express.ToUpper(), "强制关闭窗体", "预分配单号进行时强制关闭了窗体");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The form has no border; the group control fills it and carries the drag handler, with
        /// the ESC hint and X button anchored top-right.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreHandlePreassignedNumForm));
            this.group_PreassignedNumForm = new DevExpress.XtraEditors.GroupControl();
            this.preassignedNumControl = new TelraVo.UserControls.PreassignedNumControl();
            this.lbl_Esc = new DevExpress.XtraEditors.LabelControl();
            this.simplebtn_Close = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.group_PreassignedNumForm)).BeginInit();
            this.group_PreassignedNumForm.SuspendLayout();
            this.SuspendLayout();
            // 
            // group_PreassignedNumForm
            // 
            this.group_PreassignedNumForm.Controls.Add(this.preassignedNumControl);
            this.group_PreassignedNumForm.Controls.Add(this.lbl_Esc);
            this.group_PreassignedNumForm.Controls.Add(this.simplebtn_Close);
            this.group_PreassignedNumForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.group_PreassignedNumForm.Location = new System.Drawing.Point(0, 0);
            this.group_PreassignedNumForm.Name = "group_PreassignedNumForm";
            this.group_PreassignedNumForm.Size = new System.Drawing.Size(301, 402);
            this.group_PreassignedNumForm.TabIndex = 0;
            this.group_PreassignedNumForm.Text = "预分配单号";
            this.group_PreassignedNumForm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.group_PreassignedNumForm_MouseDown);
            // 
            // preassignedNumControl
            // 
            this.preassignedNumControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.preassignedNumControl.Location = new System.Drawing.Point(2, 23);
            this.preassignedNumControl.Name = "preassignedNumControl";
            this.preassignedNumControl.Size = new System.Drawing.Size(297, 377);
            this.preassignedNumControl.TabIndex = 10;
            // 
            // lbl_Esc
            // 
            this.lbl_Esc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Esc.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lbl_Esc.Location = new System.Drawing.Point(205, 4);
            this.lbl_Esc.Name = "lbl_Esc";
            this.lbl_Esc.Size = new System.Drawing.Size(69, 14);
            this.lbl_Esc.TabIndex = 9;
            this.lbl_Esc.Text = "或按ESC退出";
            // 
            // simplebtn_Close
            // 
            this.simplebtn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Close.Location = new System.Drawing.Point(279, 1);
            this.simplebtn_Close.Name = "simplebtn_Close";
            this.simplebtn_Close.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Close.TabIndex = 8;
            this.simplebtn_Close.Text = "X";
            this.simplebtn_Close.Click += new System.EventHandler(this.simplebtn_Close_Click);
            // 
            // PreHandlePreassignedNumForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(301, 402);
            this.Controls.Add(this.group_PreassignedNumForm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PreHandlePreassignedNumForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PreHandlePreassignedNumForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PreHandlePreassignedNumForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.group_PreassignedNumForm)).EndInit();
            this.group_PreassignedNumForm.ResumeLayout(false);
            this.group_PreassignedNumForm.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
