/*
 * Hosts a WebBrowser as a form field whose Text is a URL. Setting Text rewrites the address
 * through WFPConfig.getSchoolUrl, raises the control's own TextChanged event, and then either
 * navigates in place or hands the page to an external browser. A 32×32 icon in the corner opens
 * the current address externally on a left click. Its context menu offers a one-off external open,
 * an always-open-externally toggle, and moving the icon to the right edge. The last two settings
 * are stored through ctrlConfig under keys built from the control's Name, Load_config restores
 * them, and icon visibility depends on size and on a MaxLength of -1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace wfp.classlibrary
{
    public class BASC_WEBROWSER : System.Windows.Forms.WebBrowser, WFPPublic.IValidateable,IWFPCtrlApp
    {
       
        /// <summary>
        /// Holds the address after rewriting; Text returns this value, not the browser's current
        /// Url.
        /// </summary>
        private String Str_Text;
        /// <summary>
        /// Backing delegate for the hiding TextChanged event, invoked only from the Text setter.
        /// </summary>
        private EventHandler onTextChanged;

        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsmenu01;
        private System.Windows.Forms.ToolStripMenuItem tsmenu02;
        private System.Windows.Forms.ToolStripMenuItem tsmenu03;
        private PictureBox mypicie;
        /// <summary>
        /// Time of the last accepted tsmenu01 open, used to throttle repeats.
        /// </summary>
        private DateTime lasttime;
        /// <summary>
        /// Raw constructor argument kept before clamping, so that -1 can later keep the icon
        /// hidden.
        /// </summary>
        private int m_MaxLength;
        ///<summary>
        /// 应用对象.
        ///</summary>
        private WFPCtrlApp _appCtrl;

        private bool m_Mustable;
        private string m_Regex;
        private string m_Tips;
        private string m_Descript;
        private System.Windows.Forms.Label m_Label;
        private WFPPublic.LableLayout m_Layout;
        private bool m_AutoLayoutLable;
        private System.Windows.Forms.Label m_TitleLabel;

        public BASC_WEBROWSER(int MaxLength, DataTable DT)
        {
            // Must run first, because the icon's context menu and tooltip are created here.
            InitializeComponent();
            m_MaxLength = MaxLength;
            MaxLength = MaxLength < 0 ? 100 : MaxLength;
            // The clamped width and 20 px height are set, but Dock.Fill below lets the parent's
            // client area decide the actual size.
            this.Width = MaxLength < 100 ? 100 : MaxLength > 255 ? 255 : MaxLength;
            this.Height = 20;
            this.ScriptErrorsSuppressed = true;   //抑制脚本错误,不弹出

                this.Dock = DockStyle.Fill;
                // The icon sits at (1,1) anchored top-left, which tsmenu03_Click treats as the
                // left position.
                mypicie = new PictureBox();
                mypicie.Image = wfp.classlibrary.Properties.Resources.ie;
                mypicie.SizeMode = PictureBoxSizeMode.Zoom;
                mypicie.Cursor = Cursors.Default;
                mypicie.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                mypicie.Location = new Point(1, 1);
                mypicie.Size = new System.Drawing.Size(32, 32);
                mypicie.ContextMenuStrip = this.contextMenuStrip1;
                mypicie.MouseClick += new MouseEventHandler(picie_MouseClick);
                this.toolTip1.SetToolTip(mypicie, "单击此处将在IE浏览器中打开页面\r\n点击鼠标右键显示更多功能");
            // A value of -1 hides the icon from the start, and the size handler never shows it in
            // that case.
            if (m_MaxLength == -1)
            {
                mypicie.Visible = false;
            }
            this.Controls.Add(mypicie);
        }

        /// <summary>
        /// Percent-encodes every UTF-8 byte of str as '%' plus lower-case hex. For characters in
        /// the range getURLConvertCharacter selects, every byte is at least 0x80, so each gives two
        /// hex digits and a three-byte character becomes three %xx groups.
        /// </summary>
        string getUrlEncode(String str)
        {
        StringBuilder sb = new StringBuilder();        
        byte[] byStr = System.Text.Encoding.UTF8.GetBytes(str);
        for (int i = 0; i < byStr.Length; i++){             
            sb.Append(@"%" + Convert.ToString(byStr[i], 16));             
        } 
        return (sb.ToString()); 
    }

    /// <summary>
    /// Scans str and replaces each character whose code is strictly between 19968 and 40869 with
    /// its encoded form, leaving all others unchanged. Replace swaps every occurrence at once, so a
    /// repeated character is encoded on its first hit, and later hits in the original string find
    /// nothing left to replace.
    /// </summary>
    string getURLConvertCharacter(string str)        
            { 
              
                int chrIsConvert = -1; 
                string sChar = "";             
                string sSourceUrl = str; 
                for (int i = 0; i < str.Length; i++)             
                { 
                    chrIsConvert = (int)str[i]; 
                    if ((chrIsConvert > 19968) & (chrIsConvert < 40869)){
                        sChar = str[i].ToString();
                        sSourceUrl = sSourceUrl.Replace(sChar, getUrlEncode(sChar));
                    }
                } 
                return sSourceUrl; 
            }             
        ///<summary>
        /// 应用对象.
        ///</summary>
        public  WFPCtrlApp appCtrl
        {
            get
            {
                if (this._appCtrl == null)
                {
                    this._appCtrl = new WFPCtrlApp();
                }
                return this._appCtrl;
            }
            set
            {
                this._appCtrl = value;
            }
        }

        /// <summary>
        /// 加载配置文件
        /// </summary>
        public void Load_config()
        {
            // Name must be set before this call, since both keys include it; missing keys default
            // to "0".
            if (ctrlConfig.Read_config("WEBROWSERIE" + this.Name, "0") == "1")
            {
                this.tsmenu02.Text = "取消始终在IE显示";
                this.tsmenu02.Checked = true;
            }
            if (ctrlConfig.Read_config("WEBROWSERWz" + this.Name, "0") == "1")
            { 
                // Reuses the toggle handler, which moves the icon right and also re-saves the
                // setting. This assumes the icon is still left-anchored, as it is after
                // construction.
                this.tsmenu03_Click(null,null);
            }

        }

        private void picie_MouseClick(object sender, MouseEventArgs e)
        {
            // Only left clicks open the page, leaving the right button to the context menu, and
            // any exception from opening is swallowed.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                try
                {
                    WFPPublic.IOctrl.OpenIELink(this.Str_Text);
                }
                catch { }
            }
        }
        private void tsmenu01_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns early when the elapsed TimeSpan's Seconds component is 0, so repeated
                // requests close together (such as Text being set again) open once. lasttime is
                // updated only when an open goes ahead.
                TimeSpan ts = DateTime.Now.Subtract(lasttime);
                if (ts.Seconds < 1)
                {
                    return;
                } 
                 lasttime = DateTime.Now;
                this.picie_MouseClick(this.mypicie, new MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 0, 0, 0));
            }
            catch { }
        }

        private void tsmenu02_Click(object sender, EventArgs e)
        {
            // The menu caption doubles as the state flag: comparing it with the unchecked caption
            // decides the direction of the toggle. These captions must match the ones set in
            // InitializeComponent and Load_config.
            if (string.Compare(this.tsmenu02.Text, "始终在IE中显示") == 0)
            {
                this.tsmenu02.Text = "取消始终在IE显示";
                this.tsmenu02.Checked = true;
                ctrlConfig.Save_config("WEBROWSERIE" + this.Name, "1");
            }
            else
            {
                this.tsmenu02.Text = "始终在IE中显示";
                this.tsmenu02.Checked = false;
                ctrlConfig.Save_config("WEBROWSERIE" + this.Name, "0");
            }
        }

        private void tsmenu03_Click(object sender, EventArgs e)
        {
            // The position is read from the anchor. Right-anchored moves the icon to the left
            // edge; anything else moves it 25 px short of the right edge (e.g. width 800, icon 32
            // gives Left 743).
            if (this.mypicie.Anchor == (AnchorStyles.Top | AnchorStyles.Right))
            {
                this.mypicie.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                this.mypicie.Left = 1;
                this.tsmenu03.Checked = false;
                ctrlConfig.Save_config("WEBROWSERWz" + this.Name, "0");
            }
            else
            {
                this.mypicie.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                this.mypicie.Left = this.Width - this.mypicie.Width-25;
                this.tsmenu03.Checked = true;
                ctrlConfig.Save_config("WEBROWSERWz" + this.Name, "1");
            }
        }
        
        private string schoolurl_handle(string url)
        {
            // Passes the login user and version from appCtrl, which creates a WFPCtrlApp on first
            // use if none was set.
            return WFPConfig.getSchoolUrl(url, this.appCtrl.Login_Usr, this.appCtrl.Vipsoftver);
        }

        public override string Text
        {
            get { return this.Str_Text; }
            // The rewrite happens before storing, so Text reads back the rewritten address rather
            // than the assigned one.
            set { 

                // 对学校URL进行特殊处理
                string newSchoolUrl = this.schoolurl_handle(value);
                this.Str_Text = newSchoolUrl;
                // Subscribers are notified before any navigation starts.
                if (onTextChanged != null)
                {
                    onTextChanged(this, EventArgs.Empty);
                }
                if (this.tsmenu02.Checked == false)
                {
                    this.Navigate(this.Str_Text);
                }
                else
                {
                    // In external mode the embedded browser loads a fixed placeholder page once,
                    // if it has no page yet. The real address opens externally through the
                    // throttled tsmenu01 path.
                    if (this.Url == null || this.Url.ToString() == "")
                    {
                        this.Navigate("http://portal.example/openinie.htm");
                    }
                    this.tsmenu01_Click(this.tsmenu01, null);
                }
            }
        }
        // Defines the OnTextChanged event.
        public new event EventHandler TextChanged
        {
            // Hides Control.TextChanged, so handlers attached through this type fire only from the
            // Text setter, which never raises the base event.
            add
            {
                onTextChanged += value;
            }
            remove
            {
                onTextChanged -= value;
            }
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Creates the tooltip, the context menu and its three items inside components, and hooks
        /// the size handler that shows or hides the icon.
        /// </summary>
        private void InitializeComponent()
        {
            components            = new System.ComponentModel.Container();
            this.toolTip1         = new System.Windows.Forms.ToolTip(components);
            this.contextMenuStrip1  = new System.Windows.Forms.ContextMenuStrip(components);
            this.tsmenu01         = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmenu02         = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmenu03         = new System.Windows.Forms.ToolStripMenuItem();

            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmenu01,
            this.tsmenu02,
            this.tsmenu03});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(155, 70);
            // 
            // tsmenu01
            // 
            this.tsmenu01.Name = "tsmenu01";
            this.tsmenu01.Size = new System.Drawing.Size(154, 22);
            this.tsmenu01.Text = "IE中显示";
            this.tsmenu01.Click += new System.EventHandler(this.tsmenu01_Click);
            // 
            // tsmenu02
            // 
            this.tsmenu02.Name = "tsmenu02";
            this.tsmenu02.Size = new System.Drawing.Size(154, 22);
            this.tsmenu02.Text = "始终在IE中显示";
            this.tsmenu02.Click += new System.EventHandler(this.tsmenu02_Click);
            // 
            // tsmenu03
            // 
            this.tsmenu03.Name = "tsmenu03";
            this.tsmenu03.Size = new System.Drawing.Size(154, 22);
            this.tsmenu03.Text = "右侧停靠";
            this.tsmenu03.Click += new System.EventHandler(this.tsmenu03_Click);
            // 
            // BASC_WEBROWSER
            // 
            this.SizeChanged += new System.EventHandler(this.BASC_WEBROWSER_SizeChanged);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            
        }
        #endregion

        private void BASC_WEBROWSER_SizeChanged(object sender, EventArgs e)
        {
            if (mypicie != null)
            {
                // The icon shows only when the control is wider than 200 and taller than 260 and
                // m_MaxLength is not -1; a 300×200 control hides it.
                if ((this.Width > 200) && (this.Height > 260))
                {
                    if (m_MaxLength != -1)
                    {
                        mypicie.Visible = true;
                    }
                }
                else
                {
                    mypicie.Visible = false ;
                }
            }
        }

        /// <summary>
        /// 是否必须输入
        /// </summary>
        public bool Mustable
        {
            get
            {
                return m_Mustable;
            }
            set
            {
                m_Mustable = value;
            }
        }

        /// <summary>
        /// 输入校验格式
        /// </summary>
        public string Regex
        {
            get
            {
                return m_Regex;
            }
            set
            {
                m_Regex = value;
            }
        }

        /// <summary>
        /// 字段录入提示信息
        /// </summary>
        public string Tips
        {
            get
            {
                return m_Tips;
            }
            set
            {
                m_Tips = value;
            }
        }

        /// <summary>
        /// 字段描述信息
        /// </summary>
        public string Descript
        {
            get
            {
                return m_Descript;
            }
            set
            {
                m_Descript = value;
            }
        }

        /// <summary>
        /// 控件所属标签
        /// </summary>
        public System.Windows.Forms.Label OwnedLabel
        {
            get
            {
                return m_Label;
            }
            set
            {
                m_Label = value;
                WFPPublic.Utility.LayoutLabel(this, false);
            }
        }

        /// <summary>
        /// 标签布局位置
        /// </summary>
        public WFPPublic.LableLayout LabelLayout
        {
            get
            {
                return m_Layout;
            }
            set
            {
                m_Layout = value;
                WFPPublic.Utility.LayoutLabel(this, false);
            }
        }

        /// <summary>
        /// 是否自动布局控件标签位置
        /// </summary>
        public bool AutoLayoutLabel
        {
            get
            {
                return m_AutoLayoutLable;
            }
            set
            {
                m_AutoLayoutLable = value;
                WFPPublic.Utility.LayoutLabel(this, false);
            }
        }

        /// <summary>
        /// 控件关联Title
        /// </summary>
        public System.Windows.Forms.Label OwnedTitle
        {
            get
            {
                return m_TitleLabel;
            }
            set
            {
                m_TitleLabel = value;
                WFPPublic.Utility.LayoutLabel(this, false);
            }
        }


        /// <summary>
        /// Required check only: a null or empty Text fails, and Regex is not applied.
        /// </summary>
        public WFPPublic.ValidatedType PerformValidate()
        {
            if (this.m_Mustable && (this.Text == "" || this.Text == null))
            {
                return WFPPublic.ValidatedType.Empty_FillInValue;
            }
            else
            {
                return WFPPublic.ValidatedType.Validate_OK;
            }
        }

        public void SetReadOnly()
        {

        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Moving the control moves its labels with it.
            WFPPublic.Utility.LayoutLabel(this, false);
        }

        protected override void OnSizeChanged(EventArgs e)
        {            
            base.OnSizeChanged(e);
            // Labels are laid out again for the new size.
            WFPPublic.Utility.LayoutLabel(this, false);
        }
    }
}
