using System;
using System.Data;
using System.Windows.Forms;

namespace WareHouse.KuWuNew
{
    /// <summary>
    /// 酷武新：把表格中勾选的行交给 KuWuNew（商品、入库单、入库取消、发货单（含取消）、退货单），
    /// 并把它的进度、提示和日志转给窗体。酷武新不提供的操作抛出 NotSupportedException。
    /// </summary>
    public class KuWuNewBLL : InterFaceSync
    {
        string DBSwitch;
        string UserName;
        string wmsType;
        DataGridView dgv = new DataGridView();
        KuWuNew kuWuNew = null;

        public KuWuNewBLL(string DBSwitch, string UserName, string wmsType, DataGridView dgv)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
            this.wmsType = wmsType;
            this.dgv = dgv;
            kuWuNew = new KuWuNew(DBSwitch, UserName);
            kuWuNew.onDownloadInfo += new PubDelegate.dDownloadInfo(SetDownloadInfo);
            kuWuNew.onDownLoadProgress += new PubDelegate.dDownloadProgress(SetDownloadProgress);
            kuWuNew.onDownloadMsg += new PubDelegate.dDownloadMsg(SetDownloadMsg);
        }

        //商品同步
        public void SyncProductInfo()
        {
            DataTable dt = PublicCls.SelectedRows(dgv);
            if (dt == null || dt.Rows.Count == 0) return;
            kuWuNew.CreateKuWu_Item(dt);
            SetGridViewDsDt(dt);
        }

        //发货单（操作类型为“取消订单”的行发取消，“退货订单”的行发退货）
        public void SyncSalesOrderInfo(DataSet ds)
        {
            DataTable dt = PublicCls.SelectedRows(dgv);
            if (dt == null || dt.Rows.Count == 0) return;
            kuWuNew.CreateKuWu_Trade(dt, ds.Tables[2]);
            SetGridViewDsDt(dt);
        }

        //入库单
        public void SyncStorInfo(DataSet ds)
        {
            DataTable dt = PublicCls.SelectedRows(dgv);
            if (dt == null || dt.Rows.Count == 0)
            {
                new ClsErrorEx("没有数据", UserName, DBSwitch);
                return;
            }
            kuWuNew.CreateKuWu_Stock(dt, ds.Tables[2]);
            SetGridViewDsDt(dt);
        }

        //入库取消
        public void SyncCancelStock()
        {
            DataTable dt = PublicCls.SelectedRows(dgv);
            if (dt == null || dt.Rows.Count == 0) return;
            kuWuNew.CancelKuWu_Stock(dt);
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
            kuWuNew.CreateKuWu_Back(dt, ds.Tables[2]);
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

        public void SynOutOrder(DataSet ds)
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
