/*
 * Declares the order-handling operations that a business layer offers to the order screen, in
 * place of passing grid work around directly. Most methods take the DevExpress views and grid
 * controls they act on, and many also take the selected orders as a string dictionary and the
 * owning OrderUserControl. Methods with a return value report success as a bool, while
 * SaveOrderDetail reports its result through an out string. ImportCSV and ShortageOrder take no
 * arguments, so anything they act on must come from the implementation's own state.
 */
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using VelraVia.UserControls;

namespace VelraVia.Commons
{
    public interface IBusinessBiz
    {
        /// <summary>
        /// Receives both the order and detail views and grids, plus the user control, so one call
        /// can act on both grids.
        /// </summary>
        void GetSuitDetail(GridView detailView, GridView orderView, GridControl orderGrid, GridControl detailGrid,OrderUserControl userControl);
        /// <summary>
        /// Unlike the batch operations below, this takes no selection dictionary, so it can work
        /// only from what the passed views and grids expose.
        /// </summary>
        void DeleteOrderDetail(GridView detailView, GridView orderView, GridControl orderGrid, GridControl detailGrid);
        /// <summary>
        /// Returns nothing, so callers must read exception after the call to learn the outcome. The
        /// language requires every implementation to assign it before returning normally.
        /// </summary>
        void SaveOrderDetail(Dictionary<string, string> selectedOrders, GridView detailView, GridView orderView, GridControl orderGrid, GridControl detailGrid,bool flag,out string exception);
        /// <summary>
        /// Takes the detail grid but not the order grid.
        /// </summary>
        void RefreshOrderDetail(GridView detailView, GridView orderView, GridControl detailGrid,OrderUserControl userControl);
        /// <summary>
        /// Takes only the order view, with no grid control or selection.
        /// </summary>
        void GetAllLog(GridView orderView);
        /// <summary>
        /// The selectedOrders parameter has the same type as in the batch operations below, so a
        /// caller can fill one dictionary here and pass it on.
        /// </summary>
        void SelectAll(Dictionary<string, string> selectedOrders, GridView view, GridControl orderGrid);
        /// <summary>
        /// Returns a bool, unlike the other selection-based operations beside it, which return
        /// nothing.
        /// </summary>
        bool ConfirmOrder(Dictionary<string, string> selectedOrders, GridView view, GridControl grid,OrderUserControl userControl);
        //非SAP订单审核确认
        void AutoConfirmOrder(GridControl grid,OrderUserControl userControl);
        void MergeOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl);
        /// <summary>
        /// Takes neither a selection nor a view, only the grid and user control, unlike MergeOrder
        /// above it.
        /// </summary>
        void AutoMergeOrder(GridControl orderGrid, OrderUserControl userControl);
        void SplitOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl);
        void HangUpOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid);
        void HangingSolutions(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid);
        //增加改款（订单拆分）
        void AddProduce(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid,OrderUserControl userControl);
        //批量改款
        void AddBatchProduce(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid,OrderUserControl userControl);
        void EditBatchOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl);
        void CancelOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid,OrderUserControl userControl);
        //改款（订单拆分）
        void ChangeProduce(Dictionary<string, string> selectedOrders, OrderUserControl userControl, GridView orderView, GridControl orderGrid);
        void UnCancelOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl);
        void DeleteOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl);
        /// <summary>
        /// Like ConfirmOrder, reports success through its bool return value.
        /// </summary>
        bool SaveInnerMark(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid);
        /// <summary>
        /// Takes no arguments.
        /// </summary>
        void ImportCSV();
        void CancelSend(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl);
        void ShortageOrder();
        /// <summary>
        /// Takes only the grid and user control, with no selection.
        /// </summary>
        void ColorConfige(GridControl orderGrid, OrderUserControl userControl);
        void CheckBatchOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid);
        //标记成已发货
        void SendGoods(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid);
        //取消订单审核
        void UnConfirmOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl);
        //复制改款订单
        void CopyOrder(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl);
        //批量修改快递号
        void EditBatchExpress(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid);
        //标记支付方式为货到付款
        void CashOn2Delivery(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl);
        //取消货到付款
        void CashOnDelivery(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl);
        //批量标记货到付款
         void BatchCashOnDelivery(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl);
        /// <summary>
        /// Saves from a whole view.
        /// </summary>
        bool SaveOrder(GridView orderView,GridControl orderGrid);
        /// <summary>
        /// Saves a single DataRow instead of a view. Passing a DataRow selects this overload.
        /// </summary>
        bool SaveOrder(DataRow OrderDataRow, GridControl orderGrid);
        /// <summary>
        /// Adds the isAnsy flag to the first overload's arguments.
        /// </summary>
        bool SaveOrder(GridView orderView, GridControl orderGrid, bool isAnsy);
        void GoodsonConfirm(Dictionary<string, string> selectedOrders, GridView view, GridControl grid, OrderUserControl userControl);
        void UnGoodsonConfirm(Dictionary<string, string> selectedOrders, GridView view, GridControl grid, OrderUserControl userControl);
        //发票打印状态标记为已打印
        void InvoiceMark(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid, OrderUserControl userControl);
        /// <summary>
        /// Like SaveOrderDetail, takes a bool flag, but returns nothing and has no out parameter.
        /// </summary>
        void SaveInvoiceInfo(GridView detailView, GridView orderView, GridControl detailGrid, bool flag);

        /// <summary>
        /// Every implementation must expose this as both readable and writable. No member here
        /// states which operation sets it.
        /// </summary>
        bool isOK { get; set; }
    }
}
