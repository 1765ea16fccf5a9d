/*
 * A single-line DevExpress text editor with a length-based width, select-all on entry, validation
 * on leaving, and the shared validation and label-layout members. Entering selects the whole text
 * and resets a flag so that the first click afterwards selects it again. Leaving runs
 * PerformValidate and, on a pattern mismatch, shows a message and returns focus. Every
 * label-related setter, and every move or resize, reruns Utility.LayoutLabel so attached labels
 * follow the control.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Editors;
using DevExpress.Utils.Paint;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using WFPPublic;
using System.Text.RegularExpressions;

namespace wfp.classlibrary
{
    /// <summary>
    /// 单行文本框
    /// </summary>
    public class BASC_TEXTBOX : DevExpress.XtraEditors.TextEdit, IValidateable, IWFPCtrlApp
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public BASC_TEXTBOX()
        {
            // Both constructors set the Office 2003 border.
            this.BorderStyle = BorderStyles.Office2003;
        }
        /// <summary>
        /// 限制输入字符数量
        /// </summary>
        public BASC_TEXTBOX(int MaxLength, DataTable DT)
        {
            // Negative lengths become 100, and the width is the length clamped to 100–255. For
            // example, 30 gives width 100, 200 gives 200, and 1000 gives 255 with MaxLength still
            // 1000.
            MaxLength = MaxLength < 0 ? 100 : MaxLength;
            this.Width = MaxLength < 100 ? 100 : (MaxLength > 255 ? 255 : MaxLength);
            this.Properties.MaxLength = MaxLength;
            this.BorderStyle = BorderStyles.Office2003;
        }
        /// <summary>
        /// 限制输入字符数量
        /// </summary>
        public int MaxLength
        {
            // Reads and writes the editor's Properties.MaxLength directly, so it matches what the
            // constructor set.
            get { return base.Properties.MaxLength; }
            set { base.Properties.MaxLength = value; }
        }

        /// <summary>
        /// False after each entry; the first click sets it, so only that click reselects the text.
        /// </summary>
        bool m_MouseSelected;

        protected override void OnEnter(EventArgs e)
        {
            // Reset before SelectAll, so every entry, by keyboard or mouse, starts with the text
            // selected.
            m_MouseSelected = false;
            this.SelectAll();
            base.OnEnter(e);
        }
        protected override void OnClick(EventArgs e)
        {
            // Reapplies select-all on the click that follows entry. Later clicks, until the next
            // entry, are left to the editor.
            if (!m_MouseSelected)
            {
                m_MouseSelected = true;
                this.SelectAll();
            }
            base.OnClick(e);
        }
        /// <summary>
        /// 执行控件的验证
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            // Only a pattern mismatch is reported; a missing required value is not. The message is
            // Tips when set, else Descript plus a fixed suffix, and focus goes back to the
            // control.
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

        #region IWFPCtrlApp 成员
        WFPCtrlApp _appCtrl;
        /// <summary>
        /// Hidden from the property grid; created on first read.
        /// </summary>
        [Browsable(false)]
        public WFPCtrlApp appCtrl
        {
            get
            {
                // Creating the object here means the getter returns non-null unless null was
                // assigned.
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
        /// Required empty text gives MustedError before any pattern check, and empty text with a
        /// pattern is OK. Otherwise Regex.Match accepts a match anywhere, so "\d" passes "x1"
        /// unless anchored with ^ and $. A new Regex object is built on every call.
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
            // Only sets the editor read-only; the validation settings stay in force.
            this.Properties.ReadOnly = true;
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
