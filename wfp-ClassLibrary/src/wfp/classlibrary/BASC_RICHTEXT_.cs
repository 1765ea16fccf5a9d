/*
 * A multi-line DevExpress memo editor with its own right-click menu, line-break conversion, a
 * full-screen editing window, and the shared validation and label-layout members. Both
 * constructors attach the designer-built context menu and its item handlers, which work on the
 * selection and the clipboard. Text is exposed with "\n" line breaks while the editor holds
 * "\r\n", so validation, copying and character counts see the single-character form. Full screen
 * opens a maximized form holding a second instance named "rtf_fullsrceen" and hides this one.
 */
using System;
using WFPPublic;
using System.Drawing;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Text.RegularExpressions;

namespace wfp.classlibrary
{
    [ToolboxBitmap(typeof(RichTextBox))]
    public partial class BASC_RICHTEXT : DevExpress.XtraEditors.MemoEdit, IValidateable, IWFPCtrlApp
    {
        WFPCtrlApp _appCtrl;
        /// <summary>
        /// Holds the full-screen copy between TlSpFull_Click and Richform_Closed.
        /// </summary>
        private BASC_RICHTEXT myrtext;

        /// <summary>
        /// 构造函数
        /// </summary>
        public BASC_RICHTEXT()
        {
            base.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.InitializeComponent();
            // Both constructors repeat this wiring, so any change to the menu must be made in
            // both.
            this.ContextMenuStrip = conMenurRich;
            this.TlSpMenusallrtb.Click += new EventHandler(TlSpMenusallrtb_Click);
            this.TlSpMenuCopyAll.Click += new EventHandler(TlSpMenuCopyAll_Click);
            this.TlSpMenucopyrtb.Click += new EventHandler(TlSpMenucopyrtb_Click);
            this.TlSpMenupasrtb.Click += new EventHandler(TlSpMenupasrtb_Click);
            this.TlSpMenuundo.Click += new EventHandler(TlSpMenuundo_Click);
            this.TLSpMenuRedo.Click += new EventHandler(TLSpMenuRedo_Click);
            this.TlSpMenulen.Click += new EventHandler(TlSpMenulen_Click);
            this.TlSpFull.Click += new EventHandler(TlSpFull_Click);
        }

        public BASC_RICHTEXT(int MaxLength, System.Data.DataTable DT)
        {
            // A negative length becomes 100, and the width is the length clamped to 100–255.
            // MaxLength 50 gives width 100, 180 gives 180, 500 gives 255, and -5 gives length 100
            // with width 100.
            MaxLength = MaxLength < 0 ? 100 : MaxLength;
            this.Width = MaxLength < 100 ? 100 : (MaxLength > 255 ? 255 : MaxLength);
            base.Properties.MaxLength = MaxLength;
            base.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            base.Properties.AcceptsTab = true;
            base.Properties.AcceptsReturn = true;
            this.InitializeComponent();
            this.ContextMenuStrip = conMenurRich;
            this.TlSpMenusallrtb.Click += new EventHandler(TlSpMenusallrtb_Click);
            this.TlSpMenuCopyAll.Click += new EventHandler(TlSpMenuCopyAll_Click);
            this.TlSpMenucopyrtb.Click += new EventHandler(TlSpMenucopyrtb_Click);
            this.TlSpMenupasrtb.Click += new EventHandler(TlSpMenupasrtb_Click);
            this.TlSpMenuundo.Click += new EventHandler(TlSpMenuundo_Click);
            this.TLSpMenuRedo.Click += new EventHandler(TLSpMenuRedo_Click);
            this.TlSpMenulen.Click += new EventHandler(TlSpMenulen_Click);
            this.TlSpFull.Click += new EventHandler(TlSpFull_Click);
        }

        /// <summary>
        /// 限制输入字符数量
        /// </summary>
        public int MaxLength
        {
            get { return base.Properties.MaxLength; }
            set { base.Properties.MaxLength = value; }
        }

        #region IWFPCtrlApp 成员

        /// <summary>
        /// Created on first read, so the getter returns a non-null object unless null was assigned
        /// through the setter.
        /// </summary>
        [Browsable(false)]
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
        #endregion
        /// <summary>
        /// 转续符为回车符
        /// </summary>
        public override string Text
        {
            get
            {
                // Reading converts every "\r\n" to "\n" and writing converts every "\n" to "\r\n".
                // So "a\nb" is stored as "a\r\nb" and read back as "a\nb"; null passes through
                // unchanged.
                return base.Text.Replace("\r\n", "\n");
            }
            set
            {
                base.Text = value != null ? value.Replace("\n", "\r\n") : value;
            }
        }
        #region 工具菜单功能

        private void TlSpMenusallrtb_Click(object sender, EventArgs e)
        {
            this.Focus();
            this.SelectAll();

        }
        private void TlSpMenucopyrtb_Click(object sender, EventArgs e)
        {
            this.Focus();
            string selected = this.SelectedText;
            // Clipboard.SetText throws on an empty string, so an empty selection leaves the
            // clipboard as it was.
            if (selected.Length > 0)
            {
                Clipboard.SetText(selected);
            }
        }
        private void TlSpMenuCopyAll_Click(object sender, EventArgs e)
        {
            this.Focus();
            this.SelectAll();
            // Copies the overridden Text, so line breaks go to the clipboard as single "\n"
            // characters.
            string v = this.Text;
            if (v.Length > 0)
            {
                Clipboard.SetText(v);
            }
        }
        private void TlSpMenupasrtb_Click(object sender, EventArgs e)
        {
            this.Focus();
            // GetText yields an empty string when the clipboard holds no text, and then nothing is
            // pasted. Otherwise the text replaces the current selection.
            string v = Clipboard.GetText();
            if (v.Length > 0)
            {
                this.SelectedText = v;
            }
        }
        private void TlSpMenulen_Click(object sender, EventArgs e)
        {
            this.Focus();
            string msg = "选定字符数：" + this.SelectionLength;
            // The total uses the overridden Text, so each line break counts as one character.
            msg += "\r\n字符数量是: " + this.Text.Length;
            MessageBox.Show(msg);
        }
        private void TlSpMenuundo_Click(object sender, EventArgs e)
        {
            this.Focus();
            this.Undo();
        }
        private void TLSpMenuRedo_Click(object sender, EventArgs e)
        {
            this.Focus();

        }
        private void TlSpFull_Click(object sender, EventArgs e)
        {
            // The full-screen copy carries this name, so the same menu item or F11 inside the copy
            // closes its window instead of opening another.
            if (string.Compare(this.Name,"rtf_fullsrceen")==0)
            {
                this.FindForm().Close();
                return;
            }
            // The copy gets this control's MaxLength and a snapshot of the text. Closing the form
            // writes the copy's text back here (unless this control is read-only) and makes this
            // control visible again.
            Form Richform = new Form();
            Richform.Show();
            Richform.FormClosed += new FormClosedEventHandler(Richform_Closed);
            // Built through the sized constructor, so the copy also accepts tab and return; Dock
            // Fill then overrides its clamped width.
            myrtext = new BASC_RICHTEXT(this.MaxLength, null);
            myrtext.Name = "rtf_fullsrceen";
            myrtext.Dock = DockStyle.Fill;
            myrtext.Text = this.Text;
            myrtext.TlSpFull.Text = "退出全屏";
            this.Visible = false;
            Richform.WindowState = FormWindowState.Maximized;
            Richform.Controls.Add(myrtext);
            myrtext.Focus();
        }
        private void Richform_Closed(Object sender, FormClosedEventArgs e)
        {
            // A read-only control keeps its own text. Otherwise the copy's text replaces it,
            // whatever the close reason.
            if (myrtext != null && !this.Properties.ReadOnly)
            {
                this.Text = myrtext.Text;
            }
            // Only a user close or the owner closing makes this control visible again; other
            // reasons, such as application exit, leave it hidden.
            if (e.CloseReason == CloseReason.FormOwnerClosing || e.CloseReason == CloseReason.UserClosing)
            {
                BASC_RICHTEXT RCheckEdit_MainContent = (BASC_RICHTEXT)this;
                RCheckEdit_MainContent.Visible = true;
            }
        }
        #endregion
        #region IValidateable 成员

        bool m_Mustable;
        public bool Mustable
        {
            get { return m_Mustable; }
            set { m_Mustable = value; }
        }

        string m_Regex;
        public string Regex
        {
            get { return m_Regex; }
            set { m_Regex = value; }
        }

        string m_Tips;
        public string Tips
        {
            get { return m_Tips; }
            set { m_Tips = value; }
        }

        string m_Descript;
        public string Descript
        {
            get { return m_Descript; }
            set { m_Descript = value; }
        }

        Label m_Label;
        public Label OwnedLabel
        {
            get
            {
                return m_Label;
            }
            set
            {
                m_Label = value;
                // Each label-related setter stores its value and then calls Utility.LayoutLabel,
                // so attached labels are placed again at once.
                Utility.LayoutLabel(this);
            }
        }

        LableLayout m_Layout;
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

        bool m_AutoLayoutLable;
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
        Label m_TitleLabel;
        public Label OwnedTitle
        {
            get { return m_TitleLabel; }
            set { m_TitleLabel = value; Utility.LayoutLabel(this); }
        }

        /// <summary>
        /// Runs against the overridden Text, so patterns see "\n" line breaks. A required empty
        /// value gives MustedError, and an empty value with a pattern is OK. Otherwise Regex.Match
        /// succeeds on a match anywhere, so pattern "\d" accepts "ab1" unless it is anchored with ^
        /// and $.
        /// </summary>
        public ValidatedType PerformValidate()
        {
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
            this.Properties.ReadOnly = true;
        }

        #endregion

        #region 控件可以移动布局

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Moving or resizing the control reruns the label layout so attached labels follow it.
            Utility.LayoutLabel(this);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Utility.LayoutLabel(this);
        }
        /// <summary>
        /// 执行控件的验证
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            // Only RegexError shows a message; a missing required value passes silently here. The
            // message is Tips if set, else Descript with a fixed suffix, and focus is put back on
            // the control.
            base.OnLeave(e);
            //退出控件
            if (ValidatedType.RegexError == this.PerformValidate())
            {
                if (ValidatedType.RegexError == this.PerformValidate())
                {
                    string msg;
                    if (string.IsNullOrEmpty(this.Tips))
                    {
                        msg = this.Descript + ":值不符合规范，请重新录入！";
                    }
                    else
                    {
                        msg = this.Tips;
                    }
                    MessageBox.Show(msg, "验证提示", MessageBoxButtons.OK);
                    this.Focus();
                }
            }
        }
        #endregion
    }
}
