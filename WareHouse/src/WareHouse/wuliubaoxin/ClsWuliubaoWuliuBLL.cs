/*
 * Connects grid selections to a ClsWuliubaoWuliu instance behind the InterFaceSync contract. It
 * offers product sync, order sync, order query, inbound sync and inbound confirmation. Each action
 * copies the rows whose "选择" column reads "True" into a table with the grid's schema, calls
 * ClsWuliubaoWuliu and raises the grid callback with those rows. Order and inbound actions store
 * their selection in the instance field dtOrder. The DataSet given to SyncSalesOrderInfo is kept
 * in a static field shared by every instance. Progress, info and message events from
 * ClsWuliubaoWuliu are forwarded through this class's own events, and the other actions throw
 * NotSupportedException.
 */
using System;
using System.Windows.Forms;
using System.Data;
using WFPCSBase;
namespace WareHouse.wuliubaoxin
{
    public class ClsWuliubaoWuliuBLL:InterFaceSync 
    {
        /// <summary>
        /// Creates ClsWuliubaoWuliu once and subscribes to its three events. The grid is kept by
        /// reference, and its DataSource is read again on each action.
        /// </summary>
        public ClsWuliubaoWuliuBLL(string DBSwitch, string UserName, string wmsType, DataGridView dgv)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
            this.wmsType = wmsType;
            this.dgv = dgv;
            clsWuliubaoWuliu = new ClsWuliubaoWuliu(DBSwitch, UserName);
            clsWuliubaoWuliu.onDownloadInfo += new PubDelegate.dDownloadInfo(SetDownloadInfo);
            clsWuliubaoWuliu.onDownLoadProgress += new PubDelegate.dDownloadProgress(SetDownloadProgress);
            clsWuliubaoWuliu.onDownloadMsg += new PubDelegate.dDownloadMsg(SetDownloadMsg);
        }
        #region 实时同步数据
        WuLiuDs wuliuds = new WuLiuDs();
        string DBSwitch ="";
        string UserName = "";
        string wmsType = "";
        DataGridView dgv = new DataGridView();
        /// <summary>
        /// Each of the four order and inbound actions replaces this field with its current
        /// selection. After a call with nothing ticked, it holds an empty table with the grid's
        /// columns. When the grid has no bound table, it keeps the previous selection.
        /// </summary>
        DataTable dtOrder = new DataTable();
        ClsWuliubaoWuliu clsWuliubaoWuliu = null;
        /// <summary>
        /// Static, so the last DataSet passed to SyncSalesOrderInfo by any instance is shared by
        /// all instances. It is assigned before the grid check, so it changes even when the call
        /// returns early.
        /// </summary>
        static DataSet dsOrder = new DataSet();
        
        #region 商品及订单同步
        //商品同步
        public void SyncProductInfo()
        {
            // A grid with no bound table does nothing, and a DataSource that is not a DataTable
            // makes the cast throw. Only ticked rows are copied, and with none ticked, neither
            // ClsWuliubaoWuliu nor the grid callback is called.
            DataTable dt = new DataTable();
            DataTable dtResource = new DataTable();
            dtResource = (DataTable)dgv.DataSource;
            if (dtResource == null) return ;
            dt = dtResource.Clone();
            for( int i=0;i<dtResource.Rows.Count;i++)
            {
                if (dtResource.Rows[i] != null && dtResource.Rows[i]["选择"].ToString() == "True")
                {
                    dt.ImportRow(dtResource.Rows[i]);
                    dt.Rows[dt.Rows.Count - 1]["选择"] = "True";
                }
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                clsWuliubaoWuliu.SyncProductInfo(dt);
            }
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }
            SetGridViewDsDt(dt);
        }
        //订单同步
        public void SyncSalesOrderInfo(DataSet ds)
        {
            dsOrder= ds;
            DataTable dtResource = new DataTable();
            dtResource = (DataTable)dgv.DataSource;
            if (dtResource == null) return ;
            dtOrder = dtResource.Clone();
            for (int i = 0; i < dtResource.Rows.Count; i++)
            {
                if (dtResource.Rows[i]["选择"].ToString() == "True")
                {
                    dtOrder.ImportRow(dtResource.Rows[i]);
                    dtOrder.Rows[dtOrder.Rows.Count - 1]["选择"] = "True";
                }
            }
            if (dtOrder == null || dtOrder.Rows.Count == 0)  return ;
            // Tables[2] of the stored DataSet is passed along, so the DataSet must hold at least
            // three tables.
            clsWuliubaoWuliu.SyncOrderInfo(dtOrder, dsOrder.Tables[2]);
            // The callback receives the same table object now held in dtOrder. A subscriber's
            // edits are therefore visible through that field until the next action replaces it.
            SetGridViewDsDt(dtOrder);
        }
        #endregion

        /// <summary>
        /// Needs no DataSet: only the ticked rows go to GetSyncOrderInfo.
        /// </summary>
        public void SyncGetSalesOrderInfo()
        {
            DataTable dtResource = new DataTable();
            dtResource = (DataTable)dgv.DataSource;
            if (dtResource == null) return ;
            dtOrder = dtResource.Clone();
            for (int i = 0; i < dtResource.Rows.Count; i++)
            {
                if (dtResource.Rows[i]["选择"].ToString() == "True")
                {
                    dtOrder.ImportRow(dtResource.Rows[i]);
                    dtOrder.Rows[dtOrder.Rows.Count - 1]["选择"] = "True";
                }
            }
            if (dtOrder == null || dtOrder.Rows.Count == 0)  return ;
            clsWuliubaoWuliu.GetSyncOrderInfo(dtOrder);
            SetGridViewDsDt(dtOrder);
        }

        /// <summary>
        /// Reads Tables[2] from its own ds argument, not from the static dsOrder.
        /// </summary>
        public void SyncStorInfo(DataSet ds)
        {
            DataTable dtResource = new DataTable();
            dtResource = (DataTable)dgv.DataSource;
            if (dtResource == null) return ;
            dtOrder = dtResource.Clone();
            for (int i = 0; i < dtResource.Rows.Count; i++)
            {
                if (dtResource.Rows[i]["选择"].ToString() == "True")
                {
                    dtOrder.ImportRow(dtResource.Rows[i]);
                    dtOrder.Rows[dtOrder.Rows.Count - 1]["选择"] = "True";
                }
            }
            if (dtOrder == null || dtOrder.Rows.Count == 0)  return ;
            clsWuliubaoWuliu.SyncStoreInfo(dtOrder, ds.Tables[2]);
            SetGridViewDsDt(dtOrder);
        }

        /// <summary>
        /// Sends the ticked rows to SyncSureStoreInfo, again storing them in dtOrder.
        /// </summary>
        public void SynGetStorInfo()
        {
            DataTable dtResource = new DataTable();
            dtResource = (DataTable)dgv.DataSource;
            if (dtResource == null) return ;
            dtOrder = dtResource.Clone();
            for (int i = 0; i < dtResource.Rows.Count; i++)
            {
                if (dtResource.Rows[i]["选择"].ToString() == "True")
                {
                    dtOrder.ImportRow(dtResource.Rows[i]);
                    dtOrder.Rows[dtOrder.Rows.Count - 1]["选择"] = "True";
                }
            }
            if (dtOrder == null || dtOrder.Rows.Count == 0)  return ;
            clsWuliubaoWuliu.SyncSureStoreInfo(dtOrder);
            SetGridViewDsDt(dtOrder);
        }
        #region 取消库存、订单退回、出、入库单退回
        /// <summary>
        /// Each of these InterFaceSync members throws NotSupportedException, so this backend must
        /// not be given these actions.
        /// </summary>
        public void SyncCancelStock()
        {
            throw new NotSupportedException();
        }

        public void SynOrderBack(DataSet ds)
        {
            throw new NotSupportedException();
        }
        #endregion
        #region 订单状态同步、出入库单、主数据同步
        public void SynOutOrder(DataSet ds)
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

        public void CancelOrder()
        {
            throw new NotSupportedException();
        }

        public void GetStoreInfo()
        {
            throw new NotSupportedException();
        }

        public void CancelOutInStore()
        {
            throw new NotSupportedException();
        }
        #endregion

        #endregion 实时同步数据
        #region 事件
        public event PubDelegate.dDownloadProgress onDownLoadProgress;  //操作成功事件委托       
        public event PubDelegate.dDownloadInfo onDownloadInfo;  //返回错误信息
        public event PubDelegate.dDownloadMsg onDownloadMsg;
        public event PubDelegate.dSetGridViewDsCallbackS setGridViewDsCallbackS;

        /// <summary>
        /// With no subscriber, the notification is dropped without error.
        /// </summary>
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
        /// <summary>
        /// For product sync this gets a local copy. For the other actions it gets the table stored
        /// in dtOrder.
        /// </summary>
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
