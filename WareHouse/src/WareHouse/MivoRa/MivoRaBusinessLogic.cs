using System;
using System.Data;
using System.Windows.Forms;

namespace WareHouse.MivoRa
{
    /// <summary>
    /// 富勒：把表格中勾选的行交给 MivoRaOperation（商品、发货单及其取消、出入库单、退货单、其他出库单），
    /// 并把它的进度、提示和日志转给窗体。富勒不提供的操作抛出 NotSupportedException。
    /// </summary>
    public class MivoRaBusinessLogic : InterFaceSync
    {
        string DBSwitch;
        string UserName;
        string wmsType;
        string storeType;
        DataGridView dgv = new DataGridView();
        MivoRaOperation mivoRa = null;

        public MivoRaBusinessLogic(string DBSwitch, string UserName, string wmsType, DataGridView dgv, string storeType)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
            this.wmsType = wmsType;
            this.storeType = storeType;
            this.dgv = dgv;
            mivoRa = new MivoRaOperation(DBSwitch, UserName, storeType);
            mivoRa.onDownloadInfo += new PubDelegate.dDownloadInfo(SetDownloadInfo);
            mivoRa.onDownLoadProgress += new PubDelegate.dDownloadProgress(SetDownloadProgress);
            mivoRa.onDownloadMsg += new PubDelegate.dDownloadMsg(SetDownloadMsg);
        }

        //商品同步
        public void SyncProductInfo()
        {
            DataTable dt = PublicCls.SelectedRows(dgv);
            if (dt == null || dt.Rows.Count == 0) return;
            mivoRa.MivoRa_SynchronousProducts(dt);
            SetGridViewDsDt(dt);
        }

        //发货单：同步标记“未导入”的行下发，“已取消”的行取消
        public void SyncSalesOrderInfo(DataSet ds)
        {
            DataTable dt = PublicCls.SelectedRows(dgv);
            if (dt == null || dt.Rows.Count == 0) return;
            mivoRa.MivoRa_OrderImport(dt, ds.Tables[2]);
            mivoRa.MivoRa_OrderCancel(dt, ds.Tables[2]);
            SetGridViewDsDt(dt);
        }

        //出入库单：出入库类别为“入库”的行发入库单，“出库”的行发出库单
        public void SyncStorInfo(DataSet ds)
        {
            DataTable dt = PublicCls.SelectedRows(dgv);
            if (dt == null || dt.Rows.Count == 0)
            {
                new ClsErrorEx("没有数据", UserName, DBSwitch);
                return;
            }
            mivoRa.MivoRa_InStore(dt, ds.Tables[2]);
            mivoRa.MivoRa_OutStore(dt, ds.Tables[2]);
            SetGridViewDsDt(dt);
        }

        //退货单
        public void SynOrderBack(DataSet ds)
        {
            DataTable dt = PublicCls.SelectedRows(dgv);
            if (dt == null || dt.Rows.Count == 0)
            {
                new ClsErrorEx("没有数据", UserName, DBSwitch);
                return;
            }
            mivoRa.MivoRa_OrderBack(dt, ds.Tables[2]);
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
            mivoRa.MivoRa_OutStore(dt, ds.Tables[2]);
            SetGridViewDsDt(dt);
        }

        public void SyncGetSalesOrderInfo()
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

        public void SynOrderUpdate()
        {
            throw new NotSupportedException();
        }

        public void OutStoreReturn()
        {
            throw new NotSupportedException();
        }

        public void InStoreReturn()
        {
            throw new NotSupportedException();
        }

        public void StoreInfo()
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
