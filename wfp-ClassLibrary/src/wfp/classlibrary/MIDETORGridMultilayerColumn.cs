/*
 * A BandedGridColumn that serves as the base of the multilayer grid columns here; its constructor
 * makes the column sort by the text shown in its cells rather than by the raw cell value.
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
    /// 多层表头的列
    /// </summary>
    public class WFPGridMultilayerColumn: BandedGridColumn
    {
        /// <summary>
        /// 新构造 
        /// </summary>
        public WFPGridMultilayerColumn()
        {
            SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
        }
    }
}
