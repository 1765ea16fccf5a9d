using System.Data;
using DevExpress.XtraGrid;

namespace PelnoTix.Controls
{
    /// <summary>
    /// 按关键字、时间段分页查询订单
    /// </summary>
    public delegate DataSet SelectOrdersDelegate(string keyWord, string fromTime, string toTime, string pageSize, string pageNum);

    /// <summary>
    /// 补打小票的订单表格:按条件取一页订单(DelegateSelectOrders)并绑定到表格
    /// </summary>
    public class OverrideGridControl
    {
        private GridControl grid;
        private int pageNum = 1;

        public OverrideGridControl(GridControl grid)
        {
            this.grid = grid;
        }

        public string KeyWord { get; set; }
        public string FromTime { get; set; }
        public string ToTime { get; set; }
        public int PageSize { get; set; }

        public int PageNum
        {
            get { return pageNum; }
            set { pageNum = value; }
        }

        public SelectOrdersDelegate DelegateSelectOrders { get; set; }

        /// <summary>
        /// 查询当前页并绑定(结果在Tables[1])
        /// </summary>
        public void PrepareData()
        {
            if (DelegateSelectOrders == null)
            {
                return;
            }
            DataSet ds = DelegateSelectOrders(KeyWord, FromTime, ToTime, PageSize.ToString(), pageNum.ToString());
            grid.DataSource = ds != null && ds.Tables.Count > 1 ? ds.Tables[1] : null;
        }
    }
}
