using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace wfp.classlibrary.winForm
{
    /// <summary>
    /// 带全选复选框的列头（“选择”列）
    /// </summary>
    public class DataGridViewCheckboxHeaderCell : DataGridViewColumnHeaderCell
    {
        private Rectangle m_CheckBoxBounds;
        private bool m_Checked;

        /// <summary>
        /// 点击列头复选框
        /// </summary>
        public event DataGridViewCheckBoxHeaderEventHander OnCheckBoxClicked;

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, "", errorText, cellStyle, advancedBorderStyle, paintParts);
            Size size = new Size(13, 13);
            m_CheckBoxBounds = new Rectangle(cellBounds.X + (cellBounds.Width - size.Width) / 2, cellBounds.Y + (cellBounds.Height - size.Height) / 2, size.Width, size.Height);
            ControlPaint.DrawCheckBox(graphics, m_CheckBoxBounds, m_Checked ? ButtonState.Checked : ButtonState.Normal);
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            Rectangle cell = DataGridView.GetCellDisplayRectangle(e.ColumnIndex, -1, false);
            Point p = new Point(cell.X + e.X, cell.Y + e.Y);
            if (m_CheckBoxBounds.Contains(p))
            {
                DataGridViewCheckboxHeaderEventArgs args = new DataGridViewCheckboxHeaderEventArgs(DataGridView as WFPDataGridView, e.ColumnIndex, !m_Checked);
                if (OnCheckBoxClicked != null)
                {
                    OnCheckBoxClicked(this, args);
                }
                m_Checked = args.CheckedState;
                DataGridView.InvalidateCell(this);
            }
            base.OnMouseClick(e);
        }
    }

    /// <summary>
    /// 列头复选框点击参数：处理者可把 CheckedState 改回，表示没有做成
    /// </summary>
    public class DataGridViewCheckboxHeaderEventArgs : EventArgs
    {
        public DataGridViewCheckboxHeaderEventArgs(WFPDataGridView datagridview, int columnIndex, bool checkedState)
        {
            Datagridview = datagridview;
            ColumnIndex = columnIndex;
            CheckedState = checkedState;
        }

        public WFPDataGridView Datagridview { get; private set; }
        public int ColumnIndex { get; private set; }
        public bool CheckedState { get; set; }
    }
}
