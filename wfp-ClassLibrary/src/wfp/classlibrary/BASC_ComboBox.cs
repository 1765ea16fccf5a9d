/*
 * Wraps a DevExpress drop-down edit for the form framework's validation and label-layout scheme.
 * The Items property hands out the editor's own item collection, and entering the control selects
 * its text. PerformValidate checks the displayed Text against the Mustable flag first and the
 * Regex pattern second. Label, title and layout setters, as well as moves and resizes, all call
 * Utility.LayoutLabel so the bound labels track the control.
 */
using System;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using WFPPublic;
using DevExpress.XtraEditors.Controls;

namespace wfp.classlibrary
{
    /// <summary>
    /// 下拉列表
    /// </summary>
    public class BASC_ComboBox : ComboBoxEdit, IValidateable
        ,IWFPCtrlApp
    {
        private WFPCtrlApp _appCtrl;
        private System.ComponentModel.IContainer components;

        public BASC_ComboBox()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 获取下拉框项集合
        /// </summary>
        public DevExpress.XtraEditors.Controls.ComboBoxItemCollection Items
        {
            // Returns the live collection from Properties, so adding or removing items here
            // changes the list the drop-down shows.
            get { return this.Properties.Items; }
        }
        /// <summary>
        /// 获得焦点被选中
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnter(EventArgs e)
        {
            // The text is selected before base.OnEnter raises Enter, so Enter handlers already see
            // the whole text selected.
            this.SelectAll();
            base.OnEnter(e);
        }
        #region TextEdit必须实现的接口
        private bool m_Mustable = false;
        /// <summary>
        /// 应用控制
        /// </summary>
        public WFPCtrlApp appCtrl
        {
            get
            {
                // Lazy creation means the getter never returns null; assigning null just makes the
                // next read build a new WFPCtrlApp.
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

        private Label m_Label;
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
            // The mandatory check comes first, so an empty mandatory box reports MISSED even when
            // a Regex is set, while an empty optional box passes without the pattern being tried.
            if (m_Mustable && string.IsNullOrEmpty(this.Text))
            {
                return ValidatedType.MISSED;
            }
            //定义正则表达式类
            if (!string.IsNullOrEmpty(m_Regex) && !string.IsNullOrEmpty(this.Text))
            {
                // The pattern is compiled on every call, and a malformed pattern makes the Regex
                // constructor throw ArgumentException out of PerformValidate.
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(m_Regex);
                System.Text.RegularExpressions.Match m = r.Match(this.Text);
                // Match succeeds on any matching substring unless the pattern is anchored: with
                // Regex "\d+", the text "ab1" is CORRECT and "abc" is REGEX_UNMATCH.
                if (m.Success)
                {
                    return ValidatedType.CORRECT;
                }
                return ValidatedType.REGEX_UNMATCH;
            }
            return ValidatedType.CORRECT;
        }
        /// <summary>
        /// 执行只读
        /// </summary>
        public void SetReadOnly()
        {
            // Makes the editor read-only through Properties.ReadOnly while leaving it enabled,
            // unlike the check box, which sets Enabled to false.
            this.Properties.ReadOnly = true;
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Runs after the base handler so Utility.LayoutLabel works against the updated
            // position; OnSizeChanged does the same for size.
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
            // The component container is disposed only on explicit disposal, before base.Dispose
            // releases the editor itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion


    }
}
