/*
 * A user control for composing an SMS message: a multi-line text box with a label above it that
 * reports how many characters were typed and how many messages they take. Every change in the
 * inner box recounts the messages and copies the box's text into the control's own Text. Setting
 * Text from outside pushes it into the box and stores the trimmed result. The control also carries
 * the shared validation and label-layout members, checked against its own Text.
 */
using System;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.Data;
using WFPPublic;
using System.Text.RegularExpressions;
using System.ComponentModel;

namespace wfp.classlibrary
{
    /// <summary>
    /// 短信文本框
    /// </summary>
    public partial class BASC_SMSTextBox : UserControl, IValidateable
    {
        #region 属性

        /// <summary>
        /// Counters recomputed by ModifyMessage. _SmsTitle is added to the length but is never
        /// assigned anything other than the empty string in this class.
        /// </summary>
        private int _SmsSplit = 0;
        private int _SmsRealLength = 0;
        private string _SmsMsg = "";
        private string _SmsTitle = "";
        private int _SmsLength = 66;
        /// <summary>
        /// 实际短信字数限制
        /// </summary>
        public int SmsLength
        {
            get { return _SmsLength; }
            set
            {
                _SmsLength = value;
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                // Setting the box fires its TextChanged handler, which recounts and copies the
                // untrimmed text into base.Text. The next line then replaces that with the trimmed
                // text.
                if (base.Text != value)
                {
                    SmsText.Text = value;
                    base.Text = SmsText.Text.Trim();
                }
            }
        }

        #endregion
        /// <summary>
        /// Control
        /// </summary>

        public BASC_SMSTextBox()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 设置最大长度
        /// </summary>
        /// <param name="MaxLength"></param>
        public BASC_SMSTextBox(int MaxLength, DataTable DT)
        {
            InitializeComponent();
            // Overrides the 343 set in InitializeComponent and counts at once, so the label is
            // right before the control loads.
            SmsText.MaxLength = MaxLength;
            ModifyMessage();
        }

        private void BASC_SMSTextBox_Load(object sender, EventArgs e)
        {
            // This placeholder is replaced immediately by ModifyMessage's own wording.
            label2.Text = "已录入字数 【0】 个字,占用【0】条短信";
            ModifyMessage();
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            ModifyMessage();
            // Keeps the control's Text equal to the untrimmed box contents after each edit.
            base.Text = SmsText.Text;
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must be exactly Control, so Ctrl+Shift+A does not select all.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                ((TextBox)sender).SelectAll();
            }
        }

        /// <summary>
        /// Counts the trimmed text plus the title. Empty text gives 0 messages and up to 70
        /// characters gives one. Longer texts take 67 characters per message, rounded up: 71 gives
        /// 2, and 140 gives 140/67 = 2 remainder 6, so 3. The label shows the trimmed length
        /// without the title.
        /// </summary>
        private void ModifyMessage()
        {
            _SmsMsg = SmsText.Text.Trim();            
            _SmsRealLength = _SmsMsg.Length + _SmsTitle.Length;
            if (SmsText.Text.Trim() == "")
            {
                _SmsSplit = 0;
            }
            else if (_SmsRealLength <= 70 && _SmsRealLength > 0)
            {
                _SmsSplit = 1;
            }
            else if (_SmsRealLength > 70)
            {
                _SmsSplit = _SmsRealLength / (70 - 3);
                if (_SmsRealLength % (70 - 3) > 0)
                {
                    _SmsSplit++;
                }
            }
            label2.Text = string.Format("已录入字数【{0}】个,占用【{1}】条短信", _SmsMsg.Length, _SmsSplit);
        }      
        #region IValidateable 成员

        bool m_Mustable = false;
        string m_Regex;
        string m_Tips;
        string m_Descript;
        Label m_Label;
        LableLayout m_Layout;
        //默认将autolayoutlabel参数置为true
        bool m_AutoLayoutLable = true;
        Label m_TitleLabel;

        /// <summary>
        /// 是否必须项
        /// </summary>
        [DefaultValue(false)]
        public bool Mustable
        {
            get { return m_Mustable; }
            set { m_Mustable = value; }
        }
        /// <summary>
        /// 正则表达式
        /// </summary>
        public string Regex
        {
            get { return m_Regex; }
            set { m_Regex = value; }
        }
        /// <summary>
        /// 提示
        /// </summary>
        public string Tips
        {
            get { return m_Tips; }
            set { m_Tips = value; }
        }

        /// <summary>
        /// 描述
        /// </summary>
        public string Descript
        {
            get { return m_Descript; }
            set { m_Descript = value; }
        }
        /// <summary>
        /// 控件拥有的标签
        /// </summary>
        public Label OwnedLabel
        {
            get
            {
                return m_Label;
            }
            set
            {
                m_Label = value;
                // Each layout setter stores its value and then reruns Utility.LayoutLabel, so
                // attached labels are repositioned immediately.
                Utility.LayoutLabel(this);
            }
        }
        /// <summary>
        /// 描述标签的布局
        /// </summary>
        public LableLayout LabelLayout
        {
            get
            {
                return m_Layout;
            }
            set
            {
                m_Layout = value;
                Utility.LayoutLabel(this);
            }
        }
        /// <summary>
        /// 是否自动布局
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
                Utility.LayoutLabel(this);
            }
        }

        /// <summary>
        /// 所属标题
        /// </summary>
        public Label OwnedTitle
        {
            get { return m_TitleLabel; }
            set { m_TitleLabel = value; Utility.LayoutLabel(this); }
        }
        /// <summary>
        /// 执行验证
        /// </summary>
        /// <returns></returns>
        public ValidatedType PerformValidate()
        {
            // Uses the control's Text, which TextChanged keeps in step with the box. A required
            // empty value gives MustedError, and empty text with a pattern is OK. Otherwise
            // Regex.Match accepts a match anywhere in the text, so unanchored patterns pass on
            // partial matches.
            if (m_Mustable)
            {
                if (string.IsNullOrEmpty(this.Text))
                {
                    return ValidatedType.MustedError;
                }
            }

            if (!string.IsNullOrEmpty(this.m_Regex) && !string.IsNullOrEmpty(this.Text))
            {
                Regex regex = new Regex(this.m_Regex);
                Match match = regex.Match(this.Text);
                if (match.Success)
                {
                    return ValidatedType.OK;
                }
                else
                {
                    return ValidatedType.RegexError;
                }
            }


            return ValidatedType.OK;
        }


        public void SetReadOnly()
        {
            // Only the inner box becomes read-only; the control's Text setter can still replace
            // its contents.
            this.SmsText.ReadOnly = true;
        }

        #endregion
        #region 控件可以移动布局

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Moving or resizing reruns the label layout so attached labels follow the control.
            Utility.LayoutLabel(this);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Utility.LayoutLabel(this);
        }

        #endregion
    }
}
