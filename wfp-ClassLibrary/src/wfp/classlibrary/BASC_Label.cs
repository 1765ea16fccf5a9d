/*
 * Extends the WinForms Label with manual word wrapping and with the framework's validation and
 * label-layout members. When the measured text is wider than the control, OnPaint grows the height
 * to fit the rows, turns AutoSize off and draws the trimmed text row by row. Each row holds as
 * many leading characters as fit the width, and rows are spaced by LineDistance. PerformValidate
 * applies the Mustable and Regex rules to Text, and the layout setters plus moves and resizes call
 * Utility.LayoutLabel.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using WFPPublic;
using DevExpress.XtraEditors.Controls;

namespace wfp.classlibrary
{
    /// <summary>
    /// 标签组件
    /// </summary>
    public class BASC_LABEL : System.Windows.Forms.Label, IValidateable
        ,IWFPCtrlApp
    {
        private System.ComponentModel.IContainer components;

        private WFPCtrlApp _appCtrl;

        /// <summary>
        /// Extra pixels added below each wrapped row, used both in the height OnPaint computes and
        /// in each row's y offset; it starts at 1.
        /// </summary>
        private int m_lineDistance = 1;

        /// <summary>
        /// 设计时构造函数
        /// </summary>
        public BASC_LABEL()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 创建实例
        /// </summary>
        /// <param name="MaxLength"></param>
        /// <param name="DT"></param>
        public BASC_LABEL(int MaxLength, DataTable DT)
        {
            // A negative MaxLength becomes 100 and the width is clamped to 100..255, so 40 gives
            // 100, 180 gives 180 and 400 gives 255. Unlike the parameterless constructor, this one
            // does not call InitializeComponent, so components stays null, which the null check in
            // Dispose allows.
            MaxLength = MaxLength < 0 ? 100 : MaxLength;
            this.Width = MaxLength < 100 ? 100 : MaxLength > 255 ? 255 : MaxLength;
        }
        /// <summary>
        /// 行距
        /// </summary>
        public int LineDistance
        {
            get { return m_lineDistance; }
            set { m_lineDistance = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {

            Graphics g = e.Graphics;
            string drawText = this.Text.Trim();
            Font f = this.Font;
            SolidBrush sb = new SolidBrush(this.ForeColor);
            // Measures the untrimmed Text on a single line; its width decides the row count, and
            // its height is used as the height of every row.
            SizeF sf = g.MeasureString(Text, this.Font);
            // Rows = floor(text width / control width) + 1: with Width 100 and a measured width of
            // 250, floor(2.5) + 1 gives 3 rows, while text narrower than the control gives 1 and
            // is left to the base Label.
            int countRow = Convert.ToInt16(Math.Floor(sf.Width / this.Width)) + 1;
            if (countRow == 1) { base.OnPaint(e); return; }
            // With 3 rows, a row height of 12 and LineDistance 1, this gives (12 + 1) * 3 = 39;
            // AutoSize is then switched off so the assigned height is not replaced by the
            // automatic size.
            this.Height = Convert.ToInt16((sf.Height + m_lineDistance) * countRow);
            this.AutoSize = false;
            float x = 0;

            //计算每一行要有多少个数据
            StringFormat sfmt = new StringFormat();
            int rowStrCount = 1;
            // countRow is reused as the outer loop bound, the trimmed text length, which caps the
            // number of rows drawn; each pass draws one row and shortens drawText.
            countRow = drawText.Length;
            for (int i = 0; i < countRow; i++)
            {
                int strLength;
                // Finds the longest prefix that fits by stopping at the first strLength whose
                // prefix fits the width while one more character would not, and records that
                // length in rowStrCount.
                for (strLength = 0; strLength < drawText.Length; strLength++)
                {
                    string s2 = drawText.Substring(0, strLength);
                    string s3 = drawText.Substring(0, strLength + 1);
                    SizeF s4 = g.MeasureString(s2, this.Font);
                    if (s4.Width <= this.Width)
                    {
                        if (g.MeasureString(s3, this.Font).Width > this.Width)
                        {
                            rowStrCount = strLength;
                            break;
                        }
                    }
                }
                // The inner loop only runs to the end when no prefix overflowed, meaning the
                // remaining text fits on this row, so it is drawn whole and painting ends.
                if (strLength == drawText.Length)
                {
                    string s5 = drawText;
                    e.Graphics.DrawString(s5,
                        f,
                        sb,
                        x,
                        Convert.ToInt16(sf.Height * i) + i * LineDistance,
                        sfmt);
                    return;
                }


                // Each row is drawn at y = round(row height * i) + i * LineDistance, so with a row
                // height of 12 and LineDistance 1 the third row (i = 2) sits at 26; the drawn
                // characters are then cut off the front of drawText.
                string s1 = drawText.Substring(0, rowStrCount);
                drawText = drawText.Substring(rowStrCount);

                e.Graphics.DrawString(s1,
                    f,
                    sb,
                    x,
                    Convert.ToInt16(sf.Height * i) + i * LineDistance,
                    sfmt);
            }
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
            //必输
            if (m_Mustable && string.IsNullOrEmpty(this.Text))
            {
                return ValidatedType.MISSED;
            }
            //定义正则表达式类
            if (!string.IsNullOrEmpty(m_Regex) && !string.IsNullOrEmpty(this.Text))
            {
                // As in the combo box, an empty Text skips the pattern, a match anywhere in the
                // text counts unless the pattern is anchored, and a malformed pattern throws from
                // the constructor.
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(m_Regex);
                System.Text.RegularExpressions.Match m = r.Match(this.Text);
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
        #endregion

        #region 组件设计器生成的代码
        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null for instances built with the MaxLength constructor, and the check
            // skips container disposal for them.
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
