using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using WFPPublic;

namespace wfp.classlibrary
{
    /// <summary>
    /// 取代码表的控件（FormWork 和 WFPWorkTable 刷新代码时设置 DataCode）
    /// </summary>
    public interface IDataCode
    {
        DataTable DataCode { get; set; }
    }

    /// <summary>
    /// FormWork 按 CtrlName 建的输入控件的共同部分：大小、验证、从属标签、应用对象
    /// </summary>
    public class WFPInputControl : UserControl, IValidateable, IWFPCtrlApp
    {
        private WFPCtrlApp m_AppCtrl;
        private Label m_Label;
        private Label m_TitleLabel;
        private LableLayout m_Layout;
        private bool m_AutoLayoutLabel;

        public WFPInputControl()
        {
        }

        public WFPInputControl(int MaxLength)
        {
            MaxLength = MaxLength < 0 ? 100 : MaxLength;
            this.Width = MaxLength < 100 ? 100 : MaxLength > 255 ? 255 : MaxLength;
            this.Height = 21;
        }

        public WFPCtrlApp appCtrl
        {
            get { return m_AppCtrl ?? (m_AppCtrl = new WFPCtrlApp()); }
            set { m_AppCtrl = value; }
        }
        public bool Mustable { get; set; }
        public string Regex { get; set; }
        public string Tips { get; set; }
        public string Descript { get; set; }
        public Label OwnedLabel
        {
            get { return m_Label; }
            set { m_Label = value; Utility.LayoutLabel(this); }
        }
        public Label OwnedTitle
        {
            get { return m_TitleLabel; }
            set { m_TitleLabel = value; Utility.LayoutLabel(this); }
        }
        public LableLayout LabelLayout
        {
            get { return m_Layout; }
            set { m_Layout = value; Utility.LayoutLabel(this); }
        }
        public bool AutoLayoutLabel
        {
            get { return m_AutoLayoutLabel; }
            set { m_AutoLayoutLabel = value; Utility.LayoutLabel(this); }
        }

        /// <summary>
        /// 必填项为空、或不符合正则表达式时不通过
        /// </summary>
        public virtual ValidatedType PerformValidate()
        {
            if (Mustable && string.IsNullOrEmpty(this.Text))
            {
                return ValidatedType.Required;
            }
            if (!string.IsNullOrEmpty(Regex) && !string.IsNullOrEmpty(this.Text)
                && !System.Text.RegularExpressions.Regex.IsMatch(this.Text, Regex))
            {
                return ValidatedType.Invalid;
            }
            return ValidatedType.Valid;
        }

        public virtual void SetReadOnly()
        {
            this.Enabled = false;
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            Utility.LayoutLabel(this);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Utility.LayoutLabel(this);
        }
    }

    /// <summary>
    /// 代码表下拉框：值为代码（objname），显示名称（objjc）
    /// </summary>
    public class BASC_CODELIST : WFPInputControl, IDataCode
    {
        private readonly ComboBox m_Combo = new ComboBox();
        private DataTable m_DataCode;
        private string m_Value = "";

        /// <param name="listType">0 下拉列表，1 下拉表格</param>
        /// <param name="listOnly">true 只能选择，false 可以录入</param>
        public BASC_CODELIST(int MaxLength, DataTable DT, int listType, bool listOnly) : base(MaxLength)
        {
            ListType = listType;
            m_Combo.Dock = DockStyle.Fill;
            m_Combo.DropDownStyle = listOnly ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            m_Combo.SelectedIndexChanged += combo_Changed;
            m_Combo.TextChanged += combo_Changed;
            Controls.Add(m_Combo);
            DataCode = DT;
        }

        /// <summary>
        /// 0 下拉列表，1 下拉表格
        /// </summary>
        public int ListType { get; private set; }

        public DataTable DataCode
        {
            get { return m_DataCode; }
            set
            {
                m_DataCode = value;
                string current = m_Value;
                m_Combo.Items.Clear();
                if (value != null && value.Columns.Contains("objname"))
                {
                    foreach (DataRow row in value.Rows)
                    {
                        m_Combo.Items.Add(new CodeItem(row["objname"].ToString(), value.Columns.Contains("objjc") ? row["objjc"].ToString() : row["objname"].ToString()));
                    }
                }
                setValue(current);
            }
        }

        /// <summary>
        /// 代码值
        /// </summary>
        public override string Text
        {
            get { return m_Value; }
            set { setValue(value ?? ""); }
        }

        private void setValue(string value)
        {
            m_Value = value;
            foreach (CodeItem item in m_Combo.Items)
            {
                if (item.Code == value)
                {
                    m_Combo.SelectedItem = item;
                    return;
                }
            }
            if (m_Combo.DropDownStyle == ComboBoxStyle.DropDown)
                m_Combo.Text = value;
            else
                m_Combo.SelectedIndex = -1;
        }

        private void combo_Changed(object sender, EventArgs e)
        {
            CodeItem item = m_Combo.SelectedItem as CodeItem;
            string value = item != null ? item.Code : (m_Combo.DropDownStyle == ComboBoxStyle.DropDown ? m_Combo.Text : m_Value);
            if (item == null && m_Combo.DropDownStyle == ComboBoxStyle.DropDown)
            {
                foreach (CodeItem it in m_Combo.Items)
                {
                    if (it.Text == m_Combo.Text) value = it.Code;
                }
            }
            if (value != m_Value)
            {
                m_Value = value;
                OnTextChanged(EventArgs.Empty);
            }
        }

        public override void SetReadOnly()
        {
            m_Combo.Enabled = false;
        }

        private class CodeItem
        {
            public CodeItem(string code, string text)
            {
                Code = code;
                Text = text;
            }
            public string Code;
            public string Text;
            public override string ToString()
            {
                return Text;
            }
        }
    }

    /// <summary>
    /// 代码表多选：勾选的代码以逗号连接
    /// </summary>
    public class BASC_CODSLIST : WFPInputControl, IDataCode
    {
        private readonly CheckedListBox m_List = new CheckedListBox();
        private DataTable m_DataCode;
        private bool m_Setting;

        public BASC_CODSLIST(int MaxLength, DataTable DT) : base(MaxLength)
        {
            Height = 80;
            m_List.Dock = DockStyle.Fill;
            m_List.CheckOnClick = true;
            m_List.ItemCheck += (s, e) => BeginInvoke(new MethodInvoker(delegate { if (!m_Setting) OnTextChanged(EventArgs.Empty); }));
            Controls.Add(m_List);
            DataCode = DT;
        }

        public DataTable DataCode
        {
            get { return m_DataCode; }
            set
            {
                string current = Text;
                m_DataCode = value;
                m_List.Items.Clear();
                if (value != null && value.Columns.Contains("objname"))
                {
                    foreach (DataRow row in value.Rows)
                    {
                        m_List.Items.Add(row["objname"].ToString());
                    }
                }
                Text = current;
            }
        }

        public override string Text
        {
            get
            {
                System.Collections.Generic.List<string> codes = new System.Collections.Generic.List<string>();
                foreach (object item in m_List.CheckedItems) codes.Add(item.ToString());
                return string.Join(",", codes.ToArray());
            }
            set
            {
                m_Setting = true;
                string[] codes = (value ?? "").Split(',');
                for (int i = 0; i < m_List.Items.Count; i++)
                {
                    m_List.SetItemChecked(i, Array.IndexOf(codes, m_List.Items[i].ToString()) >= 0);
                }
                m_Setting = false;
            }
        }
    }

    /// <summary>
    /// 代码过滤框：录入文字时在代码表（filterTable）中过滤，选中后值为代码
    /// </summary>
    public class Base_CodeFilter : BASC_CODELIST
    {
        public Base_CodeFilter(string filterTable, int MaxLength, DataTable DT) : base(MaxLength, DT, 0, false)
        {
            FilterTable = filterTable;
        }

        /// <summary>
        /// 过滤的代码表名
        /// </summary>
        public string FilterTable { get; private set; }
    }

    /// <summary>
    /// 单选组：代码表每项一个单选钮，值为代码
    /// </summary>
    public class WFPRadioGroup : WFPInputControl, IDataCode
    {
        private readonly FlowLayoutPanel m_Panel = new FlowLayoutPanel();
        private DataTable m_DataCode;
        private string m_Value = "";

        public WFPRadioGroup(int MaxLength, DataTable DT) : base(MaxLength)
        {
            Height = 24;
            m_Panel.Dock = DockStyle.Fill;
            Controls.Add(m_Panel);
            DataCode = DT;
        }

        public DataTable DataCode
        {
            get { return m_DataCode; }
            set
            {
                m_DataCode = value;
                m_Panel.Controls.Clear();
                if (value != null && value.Columns.Contains("objname"))
                {
                    foreach (DataRow row in value.Rows)
                    {
                        RadioButton rb = new RadioButton();
                        rb.AutoSize = true;
                        rb.Tag = row["objname"].ToString();
                        rb.Text = value.Columns.Contains("objjc") ? row["objjc"].ToString() : rb.Tag.ToString();
                        rb.CheckedChanged += radio_CheckedChanged;
                        m_Panel.Controls.Add(rb);
                    }
                }
                Text = m_Value;
            }
        }

        public override string Text
        {
            get { return m_Value; }
            set
            {
                m_Value = value ?? "";
                foreach (RadioButton rb in m_Panel.Controls)
                {
                    rb.Checked = (string)rb.Tag == m_Value;
                }
            }
        }

        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            if (rb.Checked && (string)rb.Tag != m_Value)
            {
                m_Value = (string)rb.Tag;
                OnTextChanged(EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// HTML 编辑框：多行录入 HTML 文本
    /// </summary>
    public class BASC_HtmlEdit : WFPInputControl
    {
        private readonly TextBox m_Text = new TextBox();

        public BASC_HtmlEdit(int MaxLength, DataTable DT) : base(MaxLength)
        {
            Height = 80;
            m_Text.Multiline = true;
            m_Text.ScrollBars = ScrollBars.Both;
            m_Text.Dock = DockStyle.Fill;
            m_Text.TextChanged += (s, e) => OnTextChanged(e);
            Controls.Add(m_Text);
        }

        public override string Text
        {
            get { return m_Text.Text; }
            set { m_Text.Text = value; }
        }

        public override void SetReadOnly()
        {
            m_Text.ReadOnly = true;
        }
    }

    /// <summary>
    /// 加密狗号码框：录入加密狗号码（登录时随 usbkey 送服务器）
    /// </summary>
    public class BASC_USBDogKey : WFPInputControl
    {
        private readonly TextBox m_Text = new TextBox();

        public BASC_USBDogKey(int MaxLength, DataTable DT) : base(MaxLength)
        {
            m_Text.Dock = DockStyle.Fill;
            m_Text.UseSystemPasswordChar = true;
            m_Text.TextChanged += (s, e) => OnTextChanged(e);
            Controls.Add(m_Text);
        }

        public override string Text
        {
            get { return m_Text.Text; }
            set { m_Text.Text = value; }
        }
    }

    /// <summary>
    /// 超链接标签：点击打开 Text 中的地址
    /// </summary>
    public class BASC_LINKLABEL : LinkLabel
    {
        public BASC_LINKLABEL(int MaxLength, DataTable DT)
        {
            MaxLength = MaxLength < 0 ? 100 : MaxLength;
            this.Width = MaxLength < 100 ? 100 : MaxLength > 255 ? 255 : MaxLength;
        }

        protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            base.OnLinkClicked(e);
            if (!string.IsNullOrEmpty(Text))
            {
                try
                {
                    Uri uri;
                    // Only an absolute http or https address is opened, as in the grid's link cells.
                    if (IOctrl.StartWFPExe(Text, "WFP.EXE") == 0 && Uri.TryCreate(Text.Trim(), UriKind.Absolute, out uri)
                        && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                        IOctrl.OpenIELink(uri.AbsoluteUri);
                }
                catch (Exception ex)
                {
                    RunLog.WriteLog("打开链接失败：" + ex.Message);
                }
            }
        }
    }

    /// <summary>
    /// 图片框：Text 为图片的地址（http 地址或本地文件），设置后载入图片
    /// </summary>
    public class BASC_PICBOX : PictureBox
    {
        private string m_Url = "";
        private readonly ToolTip m_ToolTip = new ToolTip();

        public BASC_PICBOX()
        {
            SizeMode = PictureBoxSizeMode.Zoom;
        }

        public BASC_PICBOX(int width) : this()
        {
            Width = width < 45 ? 100 : width;
        }

        public BASC_PICBOX(int MaxLength, DataTable DT) : this(MaxLength)
        {
            Height = 80;
        }

        /// <summary>
        /// 提示文字
        /// </summary>
        public string Tips
        {
            get { return m_ToolTip.GetToolTip(this); }
            set { m_ToolTip.SetToolTip(this, value); }
        }

        public override string Text
        {
            get { return m_Url; }
            set
            {
                m_Url = value ?? "";
                Image = loadImage(m_Url);
                OnTextChanged(EventArgs.Empty);
            }
        }

        private static Image loadImage(string url)
        {
            if (string.IsNullOrEmpty(url)) return null;
            try
            {
                byte[] bytes;
                if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using (WebClient wc = new WebClient())
                    {
                        bytes = wc.DownloadData(url);
                    }
                }
                else if (File.Exists(url))
                {
                    bytes = File.ReadAllBytes(url);
                }
                else
                {
                    return null;
                }
                return Image.FromStream(new MemoryStream(bytes));
            }
            catch (Exception ex)
            {
                RunLog.WriteLog("载入图片失败：" + url + " " + ex.Message);
                return null;
            }
        }
    }

    /// <summary>
    /// 工作表上的按钮（字段设置中 CtrlName 为 SYSC_BUTTON 的行）
    /// </summary>
    public class SYSC_BUTTON : Button
    {
        public SYSC_BUTTON(int MaxLength, DataTable DT)
        {
            MaxLength = MaxLength <= 0 ? 75 : MaxLength;
            this.Width = MaxLength < 75 ? 75 : MaxLength > 255 ? 255 : MaxLength;
            this.Height = 23;
        }

        /// <summary>
        /// 只作布局用，点击不执行
        /// </summary>
        public bool AutoLayoutLabel { get; set; }
    }
}
