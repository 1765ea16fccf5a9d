using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VelraVia.UserControls;

namespace VelraVia.Commons
{
    /// <summary>
    /// IBusinessBiz 的订单操作部分(确认、合并、拆分、挂起、到款、发货……)由 ToolBarBusinessBiz 实现,这里交给它。
    /// </summary>
    public partial class TabToolBarBussinessBiz
    {
        private ToolBarBusinessBiz _other;
        private ToolBarBusinessBiz Other
        {
            get { if (_other == null) _other = new ToolBarBusinessBiz(); return _other; }
        }

        public void SelectAll(Dictionary<string, string> selectedOrders, GridView view, GridControl orderGrid)
        {
            Other.SelectAll(selectedOrders, view, orderGrid);
        }

        public bool ConfirmOrder(Dictionary<string, string> selectedOrders, GridView view, GridControl grid,OrderUserControl userControl)
        {
            return Other.ConfirmOrder(selectedOrders, view, grid, userControl);
        }

        public void AutoConfirmOrder(GridControl grid,OrderUserControl userControl)
        {
            Other.AutoConfirmOrder(grid, userControl);
        }

        public void MergeOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl)
        {
            Other.MergeOrder(selectedOrders, orderView, orderGrid, userControl);
        }

        public void AutoMergeOrder(GridControl orderGrid, OrderUserControl userControl)
        {
            Other.AutoMergeOrder(orderGrid, userControl);
        }

        public void SplitOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl)
        {
            Other.SplitOrder(selectedOrders, orderView, orderGrid, userControl);
        }

        public void HangUpOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid)
        {
            Other.HangUpOrder(selectedOrders, orderView, orderGrid);
        }

        public void HangingSolutions(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid)
        {
            Other.HangingSolutions(selectedOrders, orderView, orderGrid);
        }

        public void AddProduce(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid,OrderUserControl userControl)
        {
            Other.AddProduce(selectedOrders, orderView, orderGrid, userControl);
        }

        public void AddBatchProduce(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid,OrderUserControl userControl)
        {
            Other.AddBatchProduce(selectedOrders, orderView, orderGrid, userControl);
        }

        public void EditBatchOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl)
        {
            Other.EditBatchOrder(selectedOrders, orderView, orderGrid, userControl);
        }

        public void CancelOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid,OrderUserControl userControl)
        {
            Other.CancelOrder(selectedOrders, orderView, orderGrid, userControl);
        }

        public void ChangeProduce(Dictionary<string, string> selectedOrders, OrderUserControl userControl, GridView orderView, GridControl orderGrid)
        {
            Other.ChangeProduce(selectedOrders, userControl, orderView, orderGrid);
        }

        public void UnCancelOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl)
        {
            Other.UnCancelOrder(selectedOrders, orderView, orderGrid, userControl);
        }

        public void DeleteOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl)
        {
            Other.DeleteOrder(selectedOrders, orderView, orderGrid, userControl);
        }

        public bool SaveInnerMark(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid)
        {
            return Other.SaveInnerMark(selectedOrders, orderView, orderGrid);
        }

        public void ImportCSV()
        {
            Other.ImportCSV();
        }

        public void CancelSend(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl)
        {
            Other.CancelSend(selectedOrders, orderView, orderGrid, userControl);
        }

        public void ShortageOrder()
        {
            Other.ShortageOrder();
        }

        public void ColorConfige(GridControl orderGrid, OrderUserControl userControl)
        {
            Other.ColorConfige(orderGrid, userControl);
        }

        public void CheckBatchOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid)
        {
            Other.CheckBatchOrder(selectedOrders, orderView, orderGrid);
        }

        public void SendGoods(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid)
        {
            Other.SendGoods(selectedOrders, orderView, orderGrid);
        }

        public void UnConfirmOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl)
        {
            Other.UnConfirmOrder(selectedOrders, orderView, orderGrid, userControl);
        }

        public void CopyOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl)
        {
            Other.CopyOrder(selectedOrders, orderView, orderGrid, userControl);
        }

        public void EditBatchExpress(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid)
        {
            Other.EditBatchExpress(selectedOrders, orderView, orderGrid);
        }

        public void CashOn2Delivery(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl)
        {
            Other.CashOn2Delivery(selectedOrders, orderView, orderGrid, userControl);
        }

        public void CashOnDelivery(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl)
        {
            Other.CashOnDelivery(selectedOrders, orderView, orderGrid, userControl);
        }

        public void BatchCashOnDelivery(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl)
        {
            Other.BatchCashOnDelivery(selectedOrders, orderView, orderGrid, userControl);
        }

        public bool SaveOrder(GridView orderView,GridControl orderGrid)
        {
            return Other.SaveOrder(orderView, orderGrid);
        }

        public bool SaveOrder(DataRow OrderDataRow, GridControl orderGrid)
        {
            return Other.SaveOrder(OrderDataRow, orderGrid);
        }

        public bool SaveOrder(GridView orderView, GridControl orderGrid, bool isAnsy)
        {
            return Other.SaveOrder(orderView, orderGrid, isAnsy);
        }

        public void GoodsonConfirm(Dictionary<string, string> selectedOrders, GridView view, GridControl grid, OrderUserControl userControl)
        {
            Other.GoodsonConfirm(selectedOrders, view, grid, userControl);
        }

        public void UnGoodsonConfirm(Dictionary<string, string> selectedOrders, GridView view, GridControl grid, OrderUserControl userControl)
        {
            Other.UnGoodsonConfirm(selectedOrders, view, grid, userControl);
        }

        public void InvoiceMark(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl)
        {
            Other.InvoiceMark(selectedOrders, orderView, orderGrid, userControl);
        }

        public void SaveInvoiceInfo(GridView detailView, GridView orderView, GridControl detailGrid, bool flag)
        {
            Other.SaveInvoiceInfo(detailView, orderView, detailGrid, flag);
        }
    }
}
