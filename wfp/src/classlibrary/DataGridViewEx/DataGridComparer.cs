using System.Collections.Generic;
using System.Windows.Forms;

namespace wfp.classlibrary.DataGridViewEx
{
    /// <summary>
    /// 表格的多列排序关系（Ctrl+点击列头加入排序列）
    /// </summary>
    public class DataGridComparer
    {
        /// <summary>
        /// 一个排序列
        /// </summary>
        public class SortColDefn
        {
            public DataGridViewColumn column;
            public int colNum;
            public bool ascending;

            public SortColDefn(DataGridViewColumn column, int colNum, bool ascending)
            {
                this.column = column;
                this.colNum = colNum;
                this.ascending = ascending;
            }
        }

        private readonly DataGridView m_Grid;
        private readonly List<SortColDefn> m_SortOrder = new List<SortColDefn>();

        public DataGridComparer(DataGridView grid)
        {
            m_Grid = grid;
        }

        /// <summary>
        /// 最多排序列数，0 为不限
        /// </summary>
        public int MaxSortColumns { get; set; }

        /// <summary>
        /// 排序列，按优先顺序
        /// </summary>
        public List<SortColDefn> SortOrderDescription
        {
            get { return m_SortOrder; }
        }

        /// <summary>
        /// 清除所有排序列
        /// </summary>
        public void ReMoveAll()
        {
            m_SortOrder.Clear();
        }

        /// <summary>
        /// 左键：没有的列加入（升序），已有的列换方向；右键：移出已有的列
        /// </summary>
        public void SetSortColumn(int columnIndex, Keys modifierKeys, string mouseButton)
        {
            SortColDefn found = m_SortOrder.Find(d => d.colNum == columnIndex);
            if (mouseButton == "Right")
            {
                if (found != null) m_SortOrder.Remove(found);
                return;
            }
            if (found != null)
            {
                found.ascending = !found.ascending;
                return;
            }
            m_SortOrder.Add(new SortColDefn(m_Grid.Columns[columnIndex], columnIndex, true));
            if (MaxSortColumns > 0 && m_SortOrder.Count > MaxSortColumns)
            {
                m_SortOrder.RemoveAt(0);
            }
        }
    }
}
