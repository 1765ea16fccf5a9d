using DevExpress.XtraGrid;

namespace TALVENO.Controls
{
    /// <summary>
    /// 按GetDataEvent取一页数据(PageSize、PageNum、ShowOutofStock)绑定到表格
    /// </summary>
    public class DTableGridCreator : BaseGridCreator
    {
        private GridControl grid;

        public DTableGridCreator(GridControl grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// 取数据并绑定
        /// </summary>
        public void PrepareData()
        {
            if (GetDataEvent == null)
            {
                return;
            }
            grid.DataSource = GetDataEvent(page_size, page_num, ShowOutofStock);
        }
    }
}
