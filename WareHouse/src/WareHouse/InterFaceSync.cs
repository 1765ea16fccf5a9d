using System.Data;

namespace WareHouse
{
    /// <summary>
    /// 仓储同步接口：WMS 窗体的“执行”按操作类型调用其中一个方法（ClsFactory.CreateInterFaceSync 按仓储类型给出实现），
    /// 进度、提示、日志和结果表通过四个事件回到窗体。
    /// </summary>
    public interface InterFaceSync
    {
        void SyncProductInfo();
        void SyncSalesOrderInfo(DataSet ds);
        void SyncGetSalesOrderInfo();
        void SyncStorInfo(DataSet ds);
        void SynGetStorInfo();
        void CancelOrder();
        void SynOrderBack(DataSet ds);
        void SynOutOrder(DataSet ds);
        void SyncCancelStock();
        void CancelOutInStore();
        void GetStoreInfo();
        void SynOrderUpdate();
        void OutStoreReturn();
        void InStoreReturn();
        void StoreInfo();

        event PubDelegate.dDownloadProgress onDownLoadProgress;
        event PubDelegate.dDownloadInfo onDownloadInfo;
        event PubDelegate.dDownloadMsg onDownloadMsg;
        event PubDelegate.dSetGridViewDsCallbackS setGridViewDsCallbackS;
    }
}
