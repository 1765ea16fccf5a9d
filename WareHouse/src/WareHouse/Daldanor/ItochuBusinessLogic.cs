using System;
using System.Data;
using System.Windows.Forms;

namespace WareHouse.Daldanor
{
    /// <summary>
    /// 伊藤忠：把表格中勾选的行交给 ItochuDAL 写成指示文件并经 FTP 上传（商品、出库指示、退货、其他出库），
    /// 四个回传操作从 FTP 取实绩文件，结果表显示在表格里。伊藤忠不提供的操作抛出 NotSupportedException。
    /// </summary>
    public class ItochuBusinessLogic : InterFaceSync
    {
        string DBSwitch;
        string UserName;
        string wmsType;
        DataGridView dgv = new DataGridView();
        ItochuDAL itochu = null;

        public ItochuBusinessLogic(string DBSwitch, string UserName, string wmsType, DataGridView dgv)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
            this.wmsType = wmsType;
            this.dgv = dgv;
            itochu = new ItochuDAL(DBSwitch, UserName);
            itochu.onDownloadInfo += new PubDelegate.dDownloadInfo(SetDownloadInfo);
            itochu.onDownLoadProgress += new PubDelegate.dDownloadProgress(SetDownloadProgress);
            itochu.onDownloadMsg += new PubDelegate.dDownloadMsg(SetDownloadMsg);
        }

        //创建产品
        public void SyncProductInfo()
        {
            DataTable dt = PublicCls.SelectedRows(dgv);
            if (dt == null || dt.Rows.Count == 0) return;
            itochu.Ito_SynchronousProducts(dt);
            itochu.SetProgress(PublicCls.storeType, dt.Select("同步标记='已导入'").Length, dt.Rows.Count, "商品信息同步");
            SetGridViewDsDt(dt);
        }

        //出库指示
        public void SyncSalesOrderInfo(DataSet ds)
        {
            DataTable dt = PublicCls.SelectedRows(dgv);
            if (dt == null || dt.Rows.Count == 0) return;
            itochu.Ito_OrderSyn(dt, ds.Tables[2]);
            itochu.SetProgress(PublicCls.storeType, dt.Select("同步标记='已导入'").Length, dt.Rows.Count, "读取发货同步");
            SetGridViewDsDt(dt);
        }

        //退货指示
        public void SynOrderBack(DataSet ds)
        {
            DataTable dt = PublicCls.SelectedRows(dgv);
            if (dt == null || dt.Rows.Count == 0)
            {
                new ClsErrorEx("没有数据", UserName, DBSwitch);
                return;
            }
            itochu.Ito_InStore(dt, ds.Tables[2]);
            itochu.SetProgress(PublicCls.storeType, dt.Select("同步标记='已导入'").Length, dt.Rows.Count, "退货单同步");
            SetGridViewDsDt(dt);
        }

        //其他出库单
        public void SynOutOrder(DataSet ds)
        {
            DataTable dt = PublicCls.SelectedRows(dgv);
            if (dt == null || dt.Rows.Count == 0)
            {
                new ClsErrorEx("没有数据", UserName, DBSwitch);
                return;
            }
            itochu.Ito_OutStore(dt, ds.Tables[2]);
            itochu.SetProgress(PublicCls.storeType, dt.Select("同步标记='已导入'").Length, dt.Rows.Count, "其他出库单");
            SetGridViewDsDt(dt);
        }

        //发货回传
        public void SynOrderUpdate()
        {
            SetGridViewDsDt(itochu.Ito_OrderSynReturn());
        }

        //返厂回传
        public void OutStoreReturn()
        {
            SetGridViewDsDt(itochu.Ito_OutStoreReturn());
        }

        //退货回传
        public void InStoreReturn()
        {
            SetGridViewDsDt(itochu.Ito_InStoreReturn());
        }

        //日在库实绩
        public void StoreInfo()
        {
            SetGridViewDsDt(itochu.Ito_InventoryReturn());
        }

        public void SyncGetSalesOrderInfo()
        {
            throw new NotSupportedException();
        }

        public void SyncStorInfo(DataSet ds)
        {
            throw new NotSupportedException();
        }

        public void SynGetStorInfo()
        {
            throw new NotSupportedException();
        }

        public void CancelOrder()
        {
            throw new NotSupportedException();
        }

        public void SyncCancelStock()
        {
            throw new NotSupportedException();
        }

        public void CancelOutInStore()
        {
            throw new NotSupportedException();
        }

        public void GetStoreInfo()
        {
            throw new NotSupportedException();
        }

        #region 事件
        public event PubDelegate.dDownloadProgress onDownLoadProgress;  //操作成功事件委托
        public event PubDelegate.dDownloadInfo onDownloadInfo;  //返回错误信息
        public event PubDelegate.dDownloadMsg onDownloadMsg;
        public event PubDelegate.dSetGridViewDsCallbackS setGridViewDsCallbackS;

        public void SetDownloadProgress(long total, long current)
        {
            if (onDownLoadProgress != null)
            {
                onDownLoadProgress(total, current);
            }
        }
        public void SetDownloadInfo(string str)
        {
            if (onDownloadInfo != null)
            {
                onDownloadInfo(str);
            }
        }
        public void SetDownloadMsg(string str)
        {
            if (onDownloadMsg != null)
            {
                onDownloadMsg(str);
            }
        }
        public void SetGridViewDsDt(DataTable dt)
        {
            if (setGridViewDsCallbackS != null)
            {
                setGridViewDsCallbackS(dt);
            }
        }
        #endregion
    }
}
