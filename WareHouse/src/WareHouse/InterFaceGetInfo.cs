using System.Data;

namespace WareHouse
{
    /// <summary>
    /// 查询接口：WMS 窗体的“查询”按操作类型调用其中一个方法，把待处理的数据填进表格（ClsGetDataInfo）。
    /// </summary>
    public interface InterFaceGetInfo
    {
        void GetProductInfo();
        DataSet GetSalesOrderInfo();
        void GetSyncSalesOrderInfo();
        DataSet GetStorOrderInfo();
        DataSet GetStorCancelInfo();
        DataSet GetReturnOfGoods();
        DataSet GetCancelanorder();
        DataSet GetInOperation();
        DataSet GetOutOperation();
        DataSet GetOutInStoreCancel();
        DataSet GetStoreInfo();
        DataSet GetStoreTrueInfo();
    }
}
