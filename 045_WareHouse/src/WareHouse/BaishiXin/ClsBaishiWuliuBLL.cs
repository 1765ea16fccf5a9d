using System;
using System.Data;
using System.Windows.Forms;

namespace WareHouse.BaishiXin
{
    /// <summary>
    /// 百世：仓储客户端（请求报文、签名、接口类型）不在代码中，只剩 ModelBaishiWuliu，所以每个操作都抛出
    /// NotSupportedException（窗体记入错误日志并提示）。
    /// </summary>
    public class ClsBaishiWuliuBLL : InterFaceSync
    {
        string DBSwitch;
        string UserName;
        string wmsType;
        DataGridView dgv = new DataGridView();

        public ClsBaishiWuliuBLL(string DBSwitch, string UserName, string wmsType, DataGridView dgv)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
            this.wmsType = wmsType;
            this.dgv = dgv;
        }

        private static NotSupportedException NotSupported()
        {
            return new NotSupportedException("百世仓储接口未实现");
        }

        public void SyncProductInfo() { throw NotSupported(); }
        public void SyncSalesOrderInfo(DataSet ds) { throw NotSupported(); }
        public void SyncGetSalesOrderInfo() { throw NotSupported(); }
        public void SyncStorInfo(DataSet ds) { throw NotSupported(); }
        public void SynGetStorInfo() { throw NotSupported(); }
        public void CancelOrder() { throw NotSupported(); }
        public void SynOrderBack(DataSet ds) { throw NotSupported(); }
        public void SynOutOrder(DataSet ds) { throw NotSupported(); }
        public void SyncCancelStock() { throw NotSupported(); }
        public void CancelOutInStore() { throw NotSupported(); }
        public void GetStoreInfo() { throw NotSupported(); }
        public void SynOrderUpdate() { throw NotSupported(); }
        public void OutStoreReturn() { throw NotSupported(); }
        public void InStoreReturn() { throw NotSupported(); }
        public void StoreInfo() { throw NotSupported(); }

        public event PubDelegate.dDownloadProgress onDownLoadProgress;
        public event PubDelegate.dDownloadInfo onDownloadInfo;
        public event PubDelegate.dDownloadMsg onDownloadMsg;
        public event PubDelegate.dSetGridViewDsCallbackS setGridViewDsCallbackS;
    }
}
