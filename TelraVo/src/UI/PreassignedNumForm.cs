/*
 * Shows a borderless dialog hosting the preassigned-number control for an order table given to the
 * constructor. That table is stored in the static MeldeNix.PreassignedNumResult.OrderTable before
 * the form is built. The constructor then runs a version check: it writes the client and latest
 * versions to Settings.ini under AppConfiger.Type and prompts when the client is older, and a
 * declined prompt sets IsNeedUpdate. CompareVersionParts does the numeric comparison and is also
 * called by HandlePreassignedNumForm. Closing is blocked while preassignedNumControl.isActive, and
 * FormClosed sets IsClosed and logs a forced close.
 */
using System;
using System.Reflection.Emit;
using wfp.Server;
using System.Data;
using System.Windows.Forms;
using MeldeNix;
using wfp.Structure;
using System.Runtime.InteropServices;
using System.Reflection;

namespace TelraVo.UI
{
    public partial class PreassignedNumForm : Form
    {
        /// <summary>
        /// These are the window message and command values sent in the mouse-down handler to drag
        /// the borderless form.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;


        /// <summary>
        /// This is set only in Init when the user answers No to an outdated-version prompt; it
        /// stays false when versions match, the client is newer, the user answers Yes or Init
        /// catches an exception.
        /// </summary>
        private bool _IsNeedUpdate = false;
        /// <summary>
        /// 是否需要更新软件
        /// </summary>
        public bool IsNeedUpdate
        {
            get { return _IsNeedUpdate; }
            set { _IsNeedUpdate = value; }
        }

        /// <summary>
        /// The FormClosed handler sets this to true.
        /// </summary>
        bool _IsClosed = false;
        /// <summary>
        /// 是否关闭窗体
        /// </summary>
        public bool IsClosed
        {
            get { return _IsClosed; }
            set { _IsClosed = value; }
        }

        #region Win32

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        #endregion

        public PreassignedNumForm(DataTable dt)
        {
            // OrderTable is static, so the table handed to the newest form replaces the one any
            // earlier instance stored.
            MeldeNix.PreassignedNumResult.OrderTable = new DataTable();
            MeldeNix.PreassignedNumResult.OrderTable = dt;
            InitializeComponent();
            // Init runs inside the constructor, so any outdated-version prompt appears before the
            // caller can show the form or read IsNeedUpdate.
            this.Init();
        }

        private void Init()
        {
            // Type is set first because WriteCurrVersion and WriteLastVersion use it as the ini
            // section name.
            AppConfiger.Type = FormType.ZENDAZO2_Print;
            string strVer = AppConfiger.Version.ToString();
            WriteCurrVersion();
            WriteLastVersion();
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

                // A lower main part prompts the user; answering No sets _IsNeedUpdate.
                if (CompareVersionParts(currClientMainVersion, currLastMainVersion) < 0)
                {
                    if (MessageBox.Show("当前版本过低,请到【帮助】→【软件升级】进行升级。请确认是否继续使用?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        _IsNeedUpdate = true;
                }
                // Second parts are compared only when the main parts are equal, so a newer main
                // part never prompts.
                if(CompareVersionParts(currClientMainVersion, currLastMainVersion) == 0)
                {
                    if (CompareVersionParts(currClientSecVersion, currLastSecVersion) < 0)
                    {

                        if (MessageBox.Show("当前版本过低,请到【帮助】→【软件升级】进行升级。请确认是否继续使用?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                            _IsNeedUpdate = true;
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Compares dot-separated numbers segment by segment and treats a missing segment as 0. So
        /// "1.2" versus "1.2.0" gives 0, and "1.10" versus "1.9" compares 10 with 9 and returns a
        /// positive value, unlike a string comparison. The result has CompareTo's sign; a
        /// non-numeric segment makes Convert.ToInt32 throw.
        /// </summary>
        internal static int CompareVersionParts(string a, string b)
        {
            string[] pa = a.Split('.');
            string[] pb = b.Split('.');
            for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
            {
                int x = i < pa.Length ? Convert.ToInt32(pa[i]) : 0;
                int y = i < pb.Length ? Convert.ToInt32(pb[i]) : 0;
                if (x != y)
                    return x.CompareTo(y);
            }
            return 0;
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
                    // While preassignment runs, Escape warns and returns false without calling the
                    // base, so the form stays open.
                    if (preassignedNumControl.isActive)
                    {
                        MessageBox.Show("正在预分配单号,不能关闭此窗体,请耐心等待",
                         "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }                    
                    // Otherwise the form closes and the key still goes to the base handler.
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
            // This guard matches the Escape path, so the button only warns while the control is
            // active.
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
            // A single click releases capture and sends SC_MOVE + HTCAPTION (0xF012), letting
            // Windows drag the captionless form.
            if (e.Clicks == 1)
            {
                ReleaseCapture();
                SendMessage(Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }

        private bool WriteCurrVersion()
        {
            bool result = false;

            // The running version comes from reloading the executing assembly by its CodeBase and
            // reading its assembly version.
            string executeFullName = Assembly.GetExecutingAssembly().GetName().CodeBase;
            string version = Assembly.LoadFrom(executeFullName).GetName().Version.ToString();// 当版本

            string appFile = "";
            appFile = AppConfiger.SettingsDir + "\\Settings.ini";

            try
            {
                // A failing write is swallowed, so the method returns false instead of throwing.
                result = IniUtility.Write(AppConfiger.Type.ToString(), "ClientVersion", version, appFile);
            }
            catch { }
            return result;
        }

        private bool WriteLastVersion()
        {
            bool result = false;
            string resultVersion =string.Empty;
            {
                string msg = "";
                // Only the first cell of the second returned table is used; with fewer than two
                // tables or no rows nothing is written and false is returned.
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

        private void PreassignedNumForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // IsClosed is set before the log check, so it becomes true however the form was
            // closed.
            this._IsClosed = true;
            // A close by a route that skips the guards while preassignment is active is recorded
            // in a log file named after the uppercased express value.
            if (preassignedNumControl.isActive)
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\" + preassignedNumControl.express.ToUpper(), "强制关闭窗体", "预分配单号进行时强制关闭了窗体");
        }

        private void group_PreassignedNumForm_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
