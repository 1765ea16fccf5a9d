using System;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace TALVENO.Helper
{
    /// <summary>
    /// DevExpress 表格的公共设置
    /// </summary>
    public class DevGridViewHelper
    {
        /// <summary>
        /// 日期列按"年-月-日 时:分:秒"显示
        /// </summary>
        /// <param name="view">表格视图</param>
        public void ColunmsToDateTime(GridView view)
        {
            if (view == null)
            {
                return;
            }
            foreach (GridColumn column in view.Columns)
            {
                if (column.ColumnType == typeof(DateTime))
                {
                    column.DisplayFormat.FormatType = FormatType.DateTime;
                    column.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
                }
            }
        }
    }
}
