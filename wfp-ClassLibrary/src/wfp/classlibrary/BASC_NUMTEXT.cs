/*
 * A TextBox that accepts only numbers and keeps the parsed number in Value. It shows the number
 * plainly while focused and formatted with TextFormat otherwise. WndProc filters keystrokes and
 * pastes, mapping full-width digits, minus and the ideographic full stop to ASCII and refusing
 * text that cannot form a number. The Text setter, OnLeave and PerformValidate all run parseValue,
 * which screens characters with IsNumerical, parses to int or decimal and updates the shared
 * m_Value and m_InvalidValue. OnEnter swaps back to the unformatted value, and an ErrorProvider
 * icon marks text that did not parse.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using WFPPublic;

namespace wfp.classlibrary
{
    /// <summary>
    /// 数值类型录入文本输入框
    /// </summary>
    public class BASC_NUMTEXT : TextBox, IValidateable
        ,IWFPCtrlApp
    {
        /// <summary>
        /// Chooses between int and decimal parsing and decides whether a decimal point may be typed
        /// or pasted; the constructor sets it to Double.
        /// </summary>
        private WFPPublic.ValueTypes m_ValueType;
        /// <summary>
        /// Set by parseValue when the last parsed text was rejected; while it is true, OnEnter
        /// leaves the raw text untouched.
        /// </summary>
        private bool m_InvalidValue;
        /// <summary>
        /// Holds the last successfully parsed number, an int or a decimal, or null for empty or
        /// rejected text; the Value setter can also replace it directly.
        /// </summary>
        private object m_Value;
        private bool isformat = true;
        /// <summary>
        /// A .NET format string passed to IFormattable.ToString while the box is not focused; null
        /// gives the type's default format.
        /// </summary>
        private string m_Format;
        /// <summary>
        /// 创建实例
        /// </summary>
        /// <param name="MaxLength"></param>
        /// <param name="DT"></param>
        public BASC_NUMTEXT(int MaxLength, DataTable DT)
        {
            this.InitializeComponent();
            // A negative MaxLength becomes 100. The width is clamped to 100..255 while the
            // character limit keeps the normalised value, so 20 gives width 100 with a
            // 20-character limit. InitializeComponent runs first because the Text setter and
            // OnLeave use the ErrorProvider it creates.
            MaxLength = MaxLength < 0 ? 100 : MaxLength;
            this.Width = MaxLength < 100 ? 100 : MaxLength > 255 ? 255 : MaxLength;
            base.MaxLength = MaxLength;

            m_ValueType = WFPPublic.ValueTypes.Double;
        }
        /// <summary>
        /// 格式化代码
        /// </summary>
        public string TextFormat
        {
            get { return m_Format; }
            set { m_Format = value; }
        }
        /// <summary>
        /// 是否执行格式化
        /// </summary>
        [DescriptionAttribute("是否执行格式化")]
        public bool IsFormat
        {
            get { return isformat; }
            set { isformat = value; }
        }

        /// <summary>
        /// 操作对象
        /// </summary>
        private WFPCtrlApp _appCtrl;
        /// <summary>
        /// 操作对象
        /// </summary>
        public WFPCtrlApp appCtrl
        {
            get
            {
                if (_appCtrl == null)
                {
                    _appCtrl = new WFPCtrlApp();
                }
                return _appCtrl;
            }
            set
            {
                _appCtrl = value;
            }
        }


        /// <summary>
        /// 文本
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // A valid value is re-rendered through valueToString, so assigning "007" shows
                // "7"; invalid text is kept, trimmed, and flagged with the error icon.
                if (parseValue(value))
                {
                    if (this.Focused)
                    {
                        base.Text = valueToString();
                    }
                    else
                    {
                        base.Text = valueToString(m_Format);
                    }
                }
                else
                {
                    base.Text = value.Trim();
                    m_ErrTip.SetError(this, "无效的输入值！");
                }
            }
        }

        private bool parseValue(string value)
        {
            // Both fields are reset before any check, so rejected text leaves Value null; because
            // PerformValidate and OnLeave call this too, validating also overwrites Value from the
            // current Text.
            m_InvalidValue = false;
            m_Value = null;
            if (!IsNumerical(value))
            {
                m_InvalidValue = true;
                return false;
            }
            // Empty text is valid and leaves Value null, which lets PerformValidate report MISSED
            // separately for mandatory boxes.
            if (value == null || value == string.Empty)
            {
                return true;
            }
            if (m_ValueType == ValueTypes.Integer)
            {
                int intValue = 0;
                if (!int.TryParse(value, out intValue))
                {
                    m_InvalidValue = true;
                    return false;
                }
                m_Value = intValue;
            }
            else
            {
                // decimal.TryParse uses the current culture and accepts group separators, so under
                // en-US the formatted display "1,234.50" parses back to 1234.50, while
                // int.TryParse rejects group separators.
                decimal decimalValue = 0;
                if (!decimal.TryParse(value, out decimalValue))
                {
                    m_InvalidValue = true;
                    return false;
                }
                m_Value = decimalValue;
            }
            return true;
        }

        public object Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                // The value is stored as given, without parsing, and anything that is not
                // IFormattable, such as a string, displays as empty text.
                m_Value = value;
                if (this.Focused)
                {
                    base.Text = valueToString();
                }
                else
                {
                    base.Text = valueToString(m_Format);
                }
            }
        }

        /// <summary>
        /// Checks a paste before it happens. Empty text is refused, and the pasted text may hold at
        /// most one minus and may not be a lone minus. The text that would result, built from the
        /// parts before and after the selection around the paste, may hold no point for Integer, at
        /// most one for Double, and only minus, point and digits. With "12" and the caret at the
        /// end, pasting "3.5" gives "123.5", which is accepted for Double.
        /// </summary>
        private bool MatchNumber(string ClipboardText)
        {
            if (ClipboardText == null || ClipboardText == string.Empty)
            {
                return false;//为空不处理
            }
            int idx = 0;
            string negativeSymbol = "-0.123456789";

            idx = ClipboardText.IndexOf(negativeSymbol[0]);
            if (idx >= 0)
            {
                if (ClipboardText.Length == 1 || ClipboardText.IndexOf(negativeSymbol[0], idx + 1) > 0)
                {
                    return false;
                }
            }
            string CurrentText = this.Text.Substring(0, this.SelectionStart) + ClipboardText + this.Text.Substring(this.SelectionStart + this.SelectionLength);

            idx = CurrentText.IndexOf(negativeSymbol[2]);
            if (idx != -1)
            {
                if (m_ValueType == ValueTypes.Double)
                {
                    idx = CurrentText.IndexOf(negativeSymbol[2], idx + 1);
                    if (idx != -1)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            for (int i = 0; i < CurrentText.Length; i++)
            {
                idx = negativeSymbol.IndexOf(CurrentText[i]);
                if (idx < 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Screens text before parsing, using the same minus rules as MatchNumber and, for Double,
        /// at most one point; it checks the text as given and treats empty text as numeric.
        /// "1,234.5" passes, while "1.2.3" and "--1" fail; for Integer, points pass here and are
        /// rejected later by int.TryParse.
        /// </summary>
        private bool IsNumerical(string NumberText)
        {
            if (NumberText == null || NumberText == string.Empty)
            {
                return true;
            }
            int idx = 0;
            // The group separator of the TextFormat display (shown while the box has no focus, and checked by
            // PerformValidate on saving) counts as numeric; typing and pasting still refuse it.
            string negativeSymbol = "-0.123456789,";
            idx = NumberText.IndexOf(negativeSymbol[0]);
            if (idx >= 0)
            {
                if (NumberText.Length == 1 || NumberText.IndexOf(negativeSymbol[0], idx + 1) > 0)
                {
                    return false;
                }
            }
            if (m_ValueType == ValueTypes.Double)
            {
                idx = NumberText.IndexOf(negativeSymbol[2]);
                if (idx != -1)
                {
                    idx = NumberText.IndexOf(negativeSymbol[2], idx + 1);
                    if (idx != -1)
                    {
                        return false;
                    }
                }
            }

            for (int i = 0; i < NumberText.Length; i++)
            {
                idx = negativeSymbol.IndexOf(NumberText[i]);
                if (idx < 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Windows message codes; WndProc handles only WM_CHAR and WM_PASTE itself and passes every
        /// other message to the base.
        /// </summary>
        private const int WM_CONTEXTMENU = 123;
        private const int WM_CHAR = 258;
        private const int WM_CUT = 768;
        private const int WM_COPY = 769;
        private const int WM_PASTE = 770;
        private const int WM_CLEAR = 771, WM_UNDO = 772;

        private const int WM_KEYDOWN = 0x100;
        private const int WM_KEYUP = 0x101;



        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_CHAR:   //ctl+c == 3ctrl   +v == 22
                    // Full-width character codes are translated in place to their ASCII
                    // equivalents before any test, so full-width digits, minus and the ideographic
                    // full stop are typed like ordinary ones.
                    if ((ushort)(int)m.WParam == 65293)
                    {
                        m.WParam = (System.IntPtr)45; //全角
                    }
                    else if ((ushort)(int)m.WParam == 12290)
                    {
                        m.WParam = (System.IntPtr)46; //全角
                    }
                    else if ((ushort)(int)m.WParam == 65297)
                    {
                        m.WParam = (System.IntPtr)49; //全角
                    }
                    else if ((ushort)(int)m.WParam == 65298)
                    {
                        m.WParam = (System.IntPtr)50; //全角
                    }
                    else if ((ushort)(int)m.WParam == 65299)
                    {
                        m.WParam = (System.IntPtr)51; //全角
                    }
                    else if ((ushort)(int)m.WParam == 65300)
                    {
                        m.WParam = (System.IntPtr)52; //全角
                    }
                    else if ((ushort)(int)m.WParam == 65301)
                    {
                        m.WParam = (System.IntPtr)53; //全角
                    }
                    else if ((ushort)(int)m.WParam == 65302)
                    {
                        m.WParam = (System.IntPtr)54; //全角
                    }
                    else if ((ushort)(int)m.WParam == 65303)
                    {
                        m.WParam = (System.IntPtr)55; //全角
                    }
                    else if ((ushort)(int)m.WParam == 65304)
                    {
                        m.WParam = (System.IntPtr)56; //全角
                    }
                    else if ((ushort)(int)m.WParam == 65305)
                    {
                        m.WParam = (System.IntPtr)57; //全角
                    }
                    else if ((ushort)(int)m.WParam == 65296)
                    {
                        m.WParam = (System.IntPtr)48; //全角
                    }

                    bool isNegative = (int)m.WParam == 45;
                    bool isNumber = ((int)m.WParam >= 48) && ((int)m.WParam <= 57);
                    bool isBack = (int)m.WParam == 8;
                    bool isPoint = (int)m.WParam == 46;
                    // The ASCII control codes for Ctrl+X, Ctrl+V, Ctrl+Z and Ctrl+C are let
                    // through, and 8 is Backspace.
                    bool isCtrl = ((int)m.WParam == 24 || (int)m.WParam == 22 || (int)m.WParam == 26 || (int)m.WParam == 3);
                    // A character is typed only if base.WndProc receives it. Minus is accepted
                    // only at caret position 0 when the text has no minus yet, and a point only
                    // for Double when the text has none. Every other character, comma included, is
                    // silently dropped.
                    if (isNumber || isBack || isCtrl)
                    {
                        base.WndProc(ref m);
                    }
                    if (isNegative) //负号
                    {

                        if (this.SelectionStart != 0)
                            return;
                        if (this.Text.IndexOf('-') >= 0)
                            return;
                        base.WndProc(ref m);
                    }
                    else if (isPoint && this.Text.IndexOf(".") < 0 && (m_ValueType == ValueTypes.Double))
                    {
                        base.WndProc(ref m);
                    }

                    // Ctrl+A is never forwarded; the box selects all itself and the message ends
                    // here.
                    if ((int)m.WParam == 1)//ctrl+a
                    {
                        this.SelectAll();
                        return;
                    }
                    break;

                case WM_PASTE:
                    {
                        IDataObject data = Clipboard.GetDataObject();
                        if (data.GetDataPresent(DataFormats.Text))
                        {
                            string clipboardText = (string)data.GetData(DataFormats.Text);
                            clipboardText = clipboardText.Replace('－', '-');
                            clipboardText = clipboardText.Replace('。', '.');
                            clipboardText = clipboardText.Replace('１', '1');
                            clipboardText = clipboardText.Replace('２', '2');
                            clipboardText = clipboardText.Replace('３', '3');
                            clipboardText = clipboardText.Replace('４', '4');
                            clipboardText = clipboardText.Replace('５', '5');
                            clipboardText = clipboardText.Replace('６', '6');
                            clipboardText = clipboardText.Replace('７', '7');
                            clipboardText = clipboardText.Replace('８', '8');
                            clipboardText = clipboardText.Replace('９', '9');
                            clipboardText = clipboardText.Replace('０', '0');
                            // The normalised text is written back to the clipboard because the
                            // base paste reads the clipboard, not this local string.
                            Clipboard.SetDataObject(clipboardText);
                            // Only an acceptable paste reaches the base handler; otherwise the
                            // message is swallowed with result 0 and the text is unchanged,
                            // although the clipboard keeps the normalised text.
                            if (MatchNumber(clipboardText))
                            {
                                base.WndProc(ref m);
                                return;
                            }
                        }
                        m.Result = (System.IntPtr)0;
                    }
                    break;
                default:

                    base.WndProc(ref m);
                    break;
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            // While the last parse failed, entering keeps the raw text, skips the select-all and
            // returns before base.OnEnter, so the Enter event is not raised.
            if (m_InvalidValue)
                return;

            // Replaces the formatted display with the plain value for editing; with TextFormat N2
            // under en-US, a stored 1234.5 shown as "1,234.50" becomes "1234.5".
            base.Text = valueToString();
            this.SelectAll();

            base.OnEnter(e);
        }
        /// <summary>
        /// 离开事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            //验证提示
            if (ValidatedType.REGEX_UNMATCH == PerformValidate())
            {
                // Here REGEX_UNMATCH means Text failed parseValue, since PerformValidate ignores
                // the Regex property. The message is Tips, or Descript plus a fixed notice when
                // Tips is empty, and focus is sent back to the box.
                if (ValidatedType.REGEX_UNMATCH == this.PerformValidate())
                {
                    string notice;
                    if (string.IsNullOrEmpty(Tips))
                    {
                        notice = Descript + ":值不符合规范，请重新录入！";
                    }
                    else
                    {
                        notice = Tips;
                    }
                    MessageBox.Show(notice, "验证提示", MessageBoxButtons.OK);
                    this.Focus();
                }
            }

            // Parses again so the display is rebuilt from the value: a valid entry is shown with
            // TextFormat and its icon is cleared, so "1234.5" with N2 becomes "1,234.50", while
            // invalid text keeps its content and gets the icon.
            if (!parseValue(Text))
            {
                m_ErrTip.SetError(this, "无效的输入值！");
            }
            else
            {
                m_ErrTip.SetError(this, null);
                base.Text = valueToString(m_Format);
            }
        }

        private string valueToString(string formatText = null)
        {
            // Only IFormattable values produce text, and null or anything else gives an empty
            // string; a null format gives the general format, and the null provider means the
            // current culture.
            IFormattable formattable = m_Value as IFormattable;
            if (formattable != null)
            {
                return formattable.ToString(formatText, null);
            }
            return string.Empty;
        }


        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shows the invalid-input icon at the middle left of the box; it is set or cleared by the
        /// Text setter and OnLeave.
        /// </summary>
        private System.Windows.Forms.ErrorProvider m_ErrTip;

        #region TextEdit必须实现的接口
        private bool m_Mustable = false;
        /// <summary>
        /// 是否为必输
        /// </summary>
        public bool Mustable
        {
            get { return m_Mustable; }
            set { m_Mustable = value; }
        }

        private string m_Regex;
        /// <summary>
        /// 验证表达式
        /// </summary>
        public string Regex
        {
            get { return m_Regex; }
            set { m_Regex = value; }
        }

        private string m_Tips;
        /// <summary>
        /// 提示信息
        /// </summary>
        public string Tips
        {
            get { return m_Tips; }
            set { m_Tips = value; }
        }

        private string m_Descript;
        /// <summary>
        /// 描述
        /// </summary>
        public string Descript
        {
            get { return m_Descript; }
            set { m_Descript = value; }
        }

        private Label m_Label = null;
        /// <summary>
        /// 绑定标签
        /// </summary>
        public Label OwnedLabel
        {
            get { return m_Label; }
            set { m_Label = value; Utility.LayoutLabel(this); }
        }

        private LableLayout m_Layout;
        /// <summary>
        /// 标签布局
        /// </summary>
        public LableLayout LabelLayout
        {
            get { return m_Layout; }
            set { m_Layout = value; Utility.LayoutLabel(this); }
        }

        private bool m_AutoLayoutLable;
        /// <summary>
        /// 自动布局标签
        /// </summary>
        public bool AutoLayoutLabel
        {
            get { return m_AutoLayoutLable; }
            set { m_AutoLayoutLable = value; Utility.LayoutLabel(this); }
        }

        private Label m_TitleLabel;
        /// <summary>
        /// 标题
        /// </summary>
        public Label OwnedTitle
        {
            get { return m_TitleLabel; }
            set { m_TitleLabel = value; Utility.LayoutLabel(this); }
        }
        /// <summary>
        /// 执行校验
        /// </summary>
        public ValidatedType PerformValidate()
        {
            //格式
            if (!parseValue(Text))
            {
                // Parse failure is reported as REGEX_UNMATCH, and the Regex pattern itself is
                // never applied. Empty text parses successfully, so an empty mandatory box reaches
                // the MISSED check below; each call also refreshes Value from Text.
                return ValidatedType.REGEX_UNMATCH;
            }

            //必输
            if (m_Mustable && string.IsNullOrEmpty(Text))
            {
                return ValidatedType.MISSED;
            }
            return ValidatedType.CORRECT;
        }
        /// <summary>
        /// 执行只读
        /// </summary>
        public void SetReadOnly()
        {
            // The box stays enabled, so its text can still be focused and selected but not edited.
            this.ReadOnly = true;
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
        #endregion

        #region 组件设计器生成的代码
        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container and the ErrorProvider it owns, so that Dispose releases the
        /// provider along with the container.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_ErrTip = new System.Windows.Forms.ErrorProvider(this.components);
            this.components.Add(this.m_ErrTip);
            this.m_ErrTip.Clear();
            this.m_ErrTip.SetIconAlignment(this, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
        }
        #endregion

    }
}
