/*
 * A link-label banded column that sets SortMode back to Default, replacing the display-text
 * sorting chosen by the base constructor, which runs first.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace wfp.classlibrary
{
    /// <summary>
    /// 下划线标签列
    /// </summary>
    public class WFPGridMultilayerLinkLabelColumn: WFPGridMultilayerColumn
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public WFPGridMultilayerLinkLabelColumn()
        {
            SortMode = DevExpress.XtraGrid.ColumnSortMode.Default;
        }
    }
}
