using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace TALVENO.Controls
{
    /// <summary>
    /// 下拉表格选择框:DataSource为DataTable,选中行为SelectRow;可输入文字时输入即触发EditDataLookup(由调用方重新查询数据源)
    /// </summary>
    public class C_GridLookUpEdit : GridLookUpEdit
    {
        public delegate void EditDataChanging();

        /// <summary>
        /// 输入框文字改变(用户输入)时触发,调用方据此重新设置DataSource
        /// </summary>
        public event EditDataChanging EditDataLookup;

        private DataTable dataSource;
        private List<string> hiden = new List<string>();
        private bool lookingUp = false;

        /// <summary>
        /// 下拉表格中不显示的列
        /// </summary>
        public List<string> hidenColumns
        {
            get { return hiden; }
        }

        /// <summary>
        /// 绑定数据源后是否默认选中第一行
        /// </summary>
        public bool Isdefault { get; set; }

        /// <summary>
        /// 查询字段
        /// </summary>
        public string Serchfield { get; set; }

        private ComboBox Combo
        {
            get { return (ComboBox)Inner; }
        }

        [DefaultValue(null)]
        public DataTable DataSource
        {
            get { return dataSource; }
            set
            {
                string typed = Combo.Text;
                dataSource = value;
                Properties.DataSource = value;
                if (lookingUp)
                {
                    // 输入查询时保留输入的文字,不自动选中
                    Combo.Text = typed;
                    Combo.SelectionStart = typed.Length;
                    return;
                }
                if (Isdefault && value != null && value.Rows.Count > 0)
                {
                    EditValue = value.DefaultView[0];
                }
            }
        }

        [DefaultValue(null)]
        public string DisplayMember
        {
            get { return Properties.DisplayMember; }
            set
            {
                Properties.DisplayMember = value;
                // 显示列变了,已选中的行显示的文字随之改变
                if (SelectRow != null)
                {
                    RaiseEditValueChanged();
                }
            }
        }

        /// <summary>
        /// 当前选中的行(无选中时为null)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataRow SelectRow
        {
            get
            {
                if (dataSource == null) return null;
                int i = Combo.SelectedIndex;
                if (i >= 0 && i < dataSource.DefaultView.Count) return dataSource.DefaultView[i].Row;
                DataRowView drv = EditValue as DataRowView;
                return drv == null || drv.Row.RowState == DataRowState.Detached ? null : drv.Row;
            }
            set
            {
                if (value == null)
                {
                    EditValue = null;
                    Combo.SelectedIndex = -1;
                    return;
                }
                if (dataSource == null) return;
                foreach (DataRowView drv in dataSource.DefaultView)
                {
                    if (drv.Row == value)
                    {
                        EditValue = drv;
                        return;
                    }
                }
            }
        }

        public override string Text
        {
            get { return Inner == null ? base.Text : Combo.Text; }
            set
            {
                if (Inner == null) { base.Text = value; return; }
                if (dataSource != null && !string.IsNullOrEmpty(DisplayMember) && dataSource.Columns.Contains(DisplayMember))
                {
                    foreach (DataRowView drv in dataSource.DefaultView)
                    {
                        if (drv[DisplayMember].ToString() == value)
                        {
                            EditValue = drv;
                            return;
                        }
                    }
                }
                updating++;
                try { Combo.Text = value; } finally { updating--; }
            }
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            Combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
        }

        protected override Control CreateInner()
        {
            Control c = base.CreateInner();
            ComboBox cb = (ComboBox)c;
            // 键盘输入(含删除)之后的文字改变才是用户输入
            cb.KeyPress += (s, e) => { if (updating == 0) typed = true; };
            cb.KeyDown += (s, e) => { if (updating == 0 && (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)) typed = true; };
            return c;
        }

        private bool typed = false;

        /// <summary>
        /// 用户输入的文字改变:先通知TextChanged的订阅者,再触发EditDataLookup查询并展开下拉
        /// </summary>
        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            if (!typed || EditDataLookup == null) return;
            typed = false;
            lookingUp = true;
            try
            {
                EditDataLookup();
                // 调用方可能只改了已绑定数据表的行,重新绑定以刷新下拉列表
                DataSource = dataSource;
            }
            finally { lookingUp = false; }
            if (Combo.Items.Count > 0 && Combo.Focused) Combo.DroppedDown = true;
        }

        protected override void ShowValueCore()
        {
            if (lookingUp) return;
            base.ShowValueCore();
        }
    }
}
