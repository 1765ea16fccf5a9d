/*
 * A group box that draws its own blue frame, with a gap in the top edge for the caption, and
 * carries the framework's validation and label-layout members. The constructor gives it a minimum
 * width of 100 and a fixed height of 21. Validation always passes, and read-only mode disables the
 * box and with it its child controls. The layout setters, as well as moves and resizes, call
 * Utility.LayoutLabel.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using WFPPublic;

namespace wfp.classlibrary
{
    /// <summary>
    /// 分组框组件
    /// </summary>
    public class SYSC_GROUPBOX : GroupBox, IValidateable
        ,IWFPCtrlApp
    {
        private WFPCtrlApp _appCtrl;
        /// <summary>
        /// 创建实例
        /// </summary>
        /// <param name="MaxLength"></param>
        /// <param name="DT"></param>
        public SYSC_GROUPBOX(int MaxLength, DataTable DT)
        {
            // Widths under 100 become 100, so 60 gives a 100 x 21 box and 300 gives 300 x 21.
            if (MaxLength < 100) MaxLength = 100;

            this.Size = new Size(MaxLength, 21);
            this.SendToBack();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The top line runs at y = 8 and is broken between x = 7 and the caption width + 8,
            // while the sides and bottom sit at x = 1, x = Width - 2 and y = Height - 2. A caption
            // 40 pixels wide in a box 200 pixels wide gives top segments from 1 to 7 and from 48
            // to 198.
            e.Graphics.Clear(this.BackColor);
            //左提
            e.Graphics.DrawLine(Pens.Blue, 1, 8, 7, 8);
            //右提
            e.Graphics.DrawLine(Pens.Blue, e.Graphics.MeasureString(this.Text, this.Font).Width + 8, 8, this.Width - 2, 8);
            //左线
            e.Graphics.DrawLine(Pens.Blue, 1, 8, 1, this.Height - 2);
            //下线
            e.Graphics.DrawLine(Pens.Blue, 1, this.Height - 2, this.Width - 2, this.Height - 2);
            //右线
            e.Graphics.DrawLine(Pens.Blue, this.Width - 2, 8, this.Width - 2, this.Height - 2);

            // base.OnPaint runs last, so its drawing and any Paint handlers land on top of the
            // custom frame.
            base.OnPaint(e);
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

        /// <summary>
        /// 执行只读
        /// </summary>
        public void SetReadOnly()
        {
            // Disabling a container also disables every child control, so this makes the whole
            // group read-only.
            this.Enabled = false;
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
            // Returns CORRECT unconditionally, so Mustable and Regex have no effect on a group
            // box.
            return ValidatedType.CORRECT;
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Runs after the base handler so Utility.LayoutLabel works against the new position;
            // OnSizeChanged does the same for size.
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
