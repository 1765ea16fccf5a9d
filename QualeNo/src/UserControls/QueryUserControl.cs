using System.Drawing;
using System.Windows.Forms;

namespace QualeNo.UserControls
{
    /// <summary>
    /// 一行自定义查询条件:条件字段、比较方式、值、与下一行的联接词(并且/或者)
    /// </summary>
    public class QueryUserControl : UserControl
    {
        private ComboBox cboCondition;
        private ComboBox cboHandle;
        private TextBox txtValue;
        private ComboBox cboUnion;

        public QueryUserControl()
        {
            InitializeComponent();
        }

        public string GetcboCondition()
        {
            return cboCondition.Text.Trim();
        }

        public string GetcboHandle()
        {
            return cboHandle.Text.Trim();
        }

        public string GetText()
        {
            return txtValue.Text.Trim();
        }

        public void SetText(string text)
        {
            txtValue.Text = text;
        }

        public string GetcboUnion()
        {
            return cboUnion.Text.Trim();
        }

        private void InitializeComponent()
        {
            this.cboCondition = new ComboBox();
            this.cboHandle = new ComboBox();
            this.txtValue = new TextBox();
            this.cboUnion = new ComboBox();
            this.SuspendLayout();
            this.cboCondition.Location = new Point(0, 2);
            this.cboCondition.Size = new Size(110, 20);
            this.cboCondition.Items.AddRange(new object[] { "订单编号", "买家ID", "收货人", "快递单号", "店铺名称" });
            this.cboCondition.Text = "订单编号";
            this.cboHandle.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboHandle.Location = new Point(114, 2);
            this.cboHandle.Size = new Size(80, 20);
            this.cboHandle.Items.AddRange(new object[] { "等于", "不等于", "包含", "不包含", "开头是", "结尾是", "为空", "不为空" });
            this.cboHandle.SelectedIndex = 0;
            this.txtValue.Location = new Point(198, 2);
            this.txtValue.Size = new Size(140, 21);
            this.cboUnion.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboUnion.Location = new Point(342, 2);
            this.cboUnion.Size = new Size(60, 20);
            this.cboUnion.Items.AddRange(new object[] { "并且", "或者" });
            this.cboUnion.SelectedIndex = 0;
            this.Controls.Add(this.cboCondition);
            this.Controls.Add(this.cboHandle);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.cboUnion);
            this.Name = "QueryUserControl";
            this.Size = new Size(406, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
