using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;

namespace wfp.classlibrary
{
    /// <summary>
    /// 表格的列（WFPGridControl）
    /// </summary>
    public class WFPGridColumn : GridColumn
    {
        /// <summary>
        /// 新构造
        /// </summary>
        public WFPGridColumn()
        {
            SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
        }
    }

    /// <summary>
    /// 下拉框列：按 objname 存值，显示 objjc
    /// </summary>
    public class WFPGridComboBoxColumn : WFPGridColumn
    {
        private object m_DataSource;
        private Dictionary<object, string> m_Items = new Dictionary<object, string>();

        /// <summary>
        /// 获得显示值
        /// </summary>
        public string GetDisplayText(object value)
        {
            if (value != null && m_Items.ContainsKey(value))
            {
                return m_Items[value];
            }
            return string.Empty;
        }

        /// <summary>
        /// 下拉框数据源
        /// </summary>
        public object DataSource
        {
            get { return m_DataSource; }
            set
            {
                m_DataSource = value;
                m_Items.Clear();
                DataTable dt = m_DataSource as DataTable;
                if (dt != null && dt.Columns.Contains("objname"))
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        m_Items[dt.Rows[i]["objname"]] = dt.Rows[i]["objjc"].ToString();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 图片列
    /// </summary>
    public class WFPGridPictureColumn : WFPGridColumn
    {
        private RepositoryItemPictureEdit repositoryItemPictureEdit1;

        /// <summary>
        /// 实例化列，编辑器登记在表格的仓库中
        /// </summary>
        public WFPGridPictureColumn(WFPGridControl dg, string fieldName)
        {
            SortMode = DevExpress.XtraGrid.ColumnSortMode.Default;
            repositoryItemPictureEdit1 = new RepositoryItemPictureEdit();
            repositoryItemPictureEdit1.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
            this.FieldName = fieldName;
            this.ColumnEdit = repositoryItemPictureEdit1;
            dg.RepositoryItems.AddRange(new RepositoryItem[] { this.repositoryItemPictureEdit1 });
        }
    }

    /// <summary>
    /// 超链接列
    /// </summary>
    public class WFPGridLinkLabelColumn : WFPGridColumn
    {
        public WFPGridLinkLabelColumn()
        {
            SortMode = DevExpress.XtraGrid.ColumnSortMode.Default;
        }
    }
}
