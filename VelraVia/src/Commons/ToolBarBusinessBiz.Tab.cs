using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VelraVia.UserControls;

namespace VelraVia.Commons
{
    /// <summary>
    /// IBusinessBiz 的订单明细工具条部分(套装明细、删除、保存、刷新、全部日志)由 TabToolBarBussinessBiz 实现,这里交给它。
    /// </summary>
    public partial class ToolBarBusinessBiz
    {
        private TabToolBarBussinessBiz _other;
        private TabToolBarBussinessBiz Other
        {
            get { if (_other == null) _other = new TabToolBarBussinessBiz(); return _other; }
        }

        public void GetSuitDetail(GridView detailView, GridView orderView, GridControl orderGrid, GridControl detailGrid,OrderUserControl userControl)
        {
            Other.GetSuitDetail(detailView, orderView, orderGrid, detailGrid, userControl);
        }

        public void DeleteOrderDetail(GridView detailView, GridView orderView, GridControl orderGrid, GridControl detailGrid)
        {
            Other.DeleteOrderDetail(detailView, orderView, orderGrid, detailGrid);
        }

        public void SaveOrderDetail(Dictionary<string, string> selectedOrders, GridView detailView, GridView orderView, GridControl orderGrid, GridControl detailGrid,bool flag,out string exception)
        {
            Other.SaveOrderDetail(selectedOrders, detailView, orderView, orderGrid, detailGrid, flag, out exception);
        }

        public void RefreshOrderDetail(GridView detailView, GridView orderView, GridControl detailGrid,OrderUserControl userControl)
        {
            Other.RefreshOrderDetail(detailView, orderView, detailGrid, userControl);
        }

        public void GetAllLog(GridView orderView)
        {
            Other.GetAllLog(orderView);
        }
    }
}
