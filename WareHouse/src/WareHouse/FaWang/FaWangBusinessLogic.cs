/*
 * Connects grid selections to a FaWangOperation instance behind the InterFaceSync contract. Each
 * implemented action reads the DataTable bound to the grid and copies the rows whose "选择" column
 * reads "True" into a table with the same schema. It passes that table to the matching
 * FaWangOperation call, sometimes with the third table of a caller's DataSet, then raises
 * setGridViewDsCallbackS with the copied rows. Progress, info and message events from
 * FaWangOperation are forwarded through this class's own events, which the constructor wires up.
 * Actions this backend does not offer throw NotSupportedException.
 */
using System;
using System.Windows.Forms;
using System.Data;
using WFPCSBase;
using Message.FaWang;
using System.Security;
namespace WareHouse.FaWang
{ 
    class FaWangBusinessLogic:InterFaceSync
    {
        /// <summary>
        /// Creates the FaWangOperation once and subscribes to its three events, so handlers
        /// attached to this class's events later still receive the forwarded notifications. The
        /// grid is kept by reference, and its DataSource is read again on every action call.
        /// </summary>
        public FaWangBusinessLogic(string DBSwitch, string UserName, string wmsType, DataGridView dgv,string storeType)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
            this.wmsType = wmsType;
            this.storeType = storeType;
            this.dgv = dgv;
            Fw = new FaWangOperation(DBSwitch, UserName,storeType);
            Fw.onDownloadInfo += new PubDelegate.dDownloadInfo(SetDownloadInfo);
            Fw.onDownLoadProgress += new PubDelegate.dDownloadProgress(SetDownloadProgress);
            Fw.onDownloadMsg += new PubDelegate.dDownloadMsg(SetDownloadMsg);
        }
        string DBSwitch;
        string UserName;
        string wmsType;
        string storeType;
        /// <summary>
        /// This placeholder grid is replaced by the constructor argument.
        /// </summary>
        DataGridView dgv = new DataGridView();
        FaWangOperation Fw = null;

        #region 商品及订单同步
        //商品同步
        public void SyncProductInfo()
        {
            // Selection pattern shared by every action. A grid with no bound table makes the call
            // do nothing. A DataSource of any type other than DataTable makes the cast throw.
            // Clone copies only the columns, and ImportRow then copies each ticked row. Example:
            // five grid rows with rows 1 and 4 ticked give a two-row table that is sent in one
            // call.
            DataTable dt = new DataTable();
                DataTable dtResource = new DataTable();
                dtResource = (DataTable)dgv.DataSource;
                if (dtResource == null)
                {
                    return;
                }
                dt = dtResource.Clone();
                for (int i = 0; i < dtResource.Rows.Count; i++)
                {
                    // The match is on the string form of the cell. A boolean true cell gives
                    // "True" and matches, while a false or DBNull cell does not. The grid table
                    // must contain the "选择" column, or the indexer throws.
                    if (dtResource.Rows[i] != null && dtResource.Rows[i]["选择"].ToString() == "True")
                    {
                        dt.ImportRow(dtResource.Rows[i]);
                        // Sets the flag explicitly on the row just imported, the last row of the
                        // copy.
                        dt.Rows[dt.Rows.Count - 1]["选择"] = "True";
                    }
                }
                if (dt != null && dt.Rows.Count > 0)
                {
                    Fw.FW_SynProducts(dt);
                    
                }
                // With nothing ticked, the FaWangOperation call is skipped and the grid callback
                // is not raised.
                if (dt == null || dt.Rows.Count == 0)
                {
                    return;
                }
            SetGridViewDsDt(dt);
        }
        //订单同步
        public void SyncSalesOrderInfo(DataSet ds)
        {
            // ds is first touched at the FW_SyncOrder call. A null ds, or one with fewer than
            // three tables, throws only when at least one row is selected.
            DataSet dsOrder = ds;
            DataTable dt = new DataTable();
            DataTable dtResource = new DataTable();
            dtResource = (DataTable)dgv.DataSource;
            if (dtResource == null)
            {
                return;
            }
            dt = dtResource.Clone();
            for (int i = 0; i < dtResource.Rows.Count; i++)
            {
                if (dtResource.Rows[i]["选择"].ToString() == "True")
                {
                    dt.ImportRow(dtResource.Rows[i]);
                    dt.Rows[dt.Rows.Count - 1]["选择"] = "True";
                }
            }
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                // Tables[2] of the caller's DataSet goes along with the selected rows.
                Fw.FW_SyncOrder(dt, dsOrder.Tables[2]);
            }
            SetGridViewDsDt(dt);
        }
        #endregion
        #region  取消订单
        /// <summary>
        /// Sends the ticked rows to FW_CancelOrder. An empty selection returns silently.
        /// </summary>
        public void CancelOrder()
        {
            DataTable dt = new DataTable();
            DataTable dtResource = new DataTable();
            dtResource = (DataTable)dgv.DataSource;
            if (dtResource == null)
            {
                return;
            }
            dt = dtResource.Clone();
            for (int i = 0; i < dtResource.Rows.Count; i++)
            {
                if (dtResource.Rows[i]["选择"].ToString() == "True")
                {
                    dt.ImportRow(dtResource.Rows[i]);
                    dt.Rows[dt.Rows.Count - 1]["选择"] = "True";
                }
            }
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                Fw.FW_CancelOrder(dt);
            }
            SetGridViewDsDt(dt);
        }
        #endregion
        #region 获取仓库
        /// <summary>
        /// Sends the ticked rows to FW_StoreInfo, then shows them through the grid callback.
        /// </summary>
        public void GetStoreInfo()
        {
            DataTable dt = new DataTable();
            DataTable dtResource = new DataTable();
            dtResource = (DataTable)dgv.DataSource;
            if (dtResource == null)
            {
                return;
            }
            dt = dtResource.Clone();
            for (int i = 0; i < dtResource.Rows.Count; i++)
            {
                if (dtResource.Rows[i]["选择"].ToString() == "True")
                {
                    dt.ImportRow(dtResource.Rows[i]);
                    dt.Rows[dt.Rows.Count - 1]["选择"] = "True";
                }
            }
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                Fw.FW_StoreInfo(dt);
            }
            SetGridViewDsDt(dt);
        }
        #endregion
        #region 释放库存
        /// <summary>
        /// Sends the ticked rows to FW_OutInStoreCancel, following the same selection pattern.
        /// </summary>
        public void CancelOutInStore()
        {
            DataTable dt = new DataTable();
            DataTable dtResource = new DataTable();
            dtResource = (DataTable)dgv.DataSource;
            if (dtResource == null)
            {
                return;
            }
            dt = dtResource.Clone();
            for (int i = 0; i < dtResource.Rows.Count; i++)
            {
                if (dtResource.Rows[i]["选择"].ToString() == "True")
                {
                    dt.ImportRow(dtResource.Rows[i]);
                    dt.Rows[dt.Rows.Count - 1]["选择"] = "True";
                }
            }
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                Fw.FW_OutInStoreCancel(dt);
            }
            SetGridViewDsDt(dt);
        }
        #endregion
        #region 入库单
        /// <summary>
        /// Inbound sync: the ticked rows and ds.Tables[2] go to FW_SyncStore.
        /// </summary>
        public void SyncStorInfo(DataSet ds)
        {
            DataTable dt = new DataTable();
            DataTable dtResource = new DataTable();
            dtResource = (DataTable)dgv.DataSource;
            if (dtResource == null) return; 
            dt = dtResource.Clone();
            for (int i = 0; i < dtResource.Rows.Count; i++)
            {
                if (dtResource.Rows[i]["选择"].ToString() == "True")
                {
                    dt.ImportRow(dtResource.Rows[i]);
                    dt.Rows[dt.Rows.Count - 1]["选择"] = "True";
                }
            }
            if (dt == null || dt.Rows.Count == 0)
            {
                // Unlike the actions above, an empty selection here builds a ClsErrorEx with the
                // text "没有数据" ("no data"), the user and the connection switch. The object is not
                // kept, so any effect comes from its constructor.
                new ClsErrorEx("没有数据", UserName, DBSwitch);
                return;
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                Fw.FW_SyncStore(dt, ds.Tables[2]);
            }
            SetGridViewDsDt(dt);
        }
        #endregion
        /// <summary>
        /// Same flow as SyncStorInfo, including the ClsErrorEx on an empty selection, but it calls
        /// FW_OrderBock.
        /// </summary>
        public void SynOrderBack(DataSet ds)
        {
            DataTable dt = new DataTable();
            DataTable dtResource = new DataTable();
            dtResource = (DataTable)dgv.DataSource;
            if (dtResource == null) return;
            dt = dtResource.Clone();
            for (int i = 0; i < dtResource.Rows.Count; i++)
            {
                if (dtResource.Rows[i]["选择"].ToString() == "True")
                {
                    dt.ImportRow(dtResource.Rows[i]);
                    dt.Rows[dt.Rows.Count - 1]["选择"] = "True";
                }
            }
            if (dt == null || dt.Rows.Count == 0)
            {
                new ClsErrorEx("没有数据", UserName, DBSwitch);
                return;
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                Fw.FW_OrderBock(dt, ds.Tables[2]);
            }
            SetGridViewDsDt(dt);
          
        }


        /// <summary>
        /// Each of these InterFaceSync members throws NotSupportedException, so callers holding the
        /// interface must not route these actions to this backend.
        /// </summary>
        public void SynOrderUpdate()
        {
            throw new NotSupportedException();
        }

        public void SyncGetSalesOrderInfo()
        {
            throw new NotSupportedException();
        }

        public void SyncCancelStock()
        {
            throw new NotSupportedException();
        }

        public void SynOutOrder(DataSet ds)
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

        public void SynGetStorInfo()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Handlers attached here receive what FaWangOperation reports, forwarded through the Set*
        /// methods below.
        /// </summary>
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
        /// Receives the filtered copy rather than the grid's bound table, so a subscriber editing
        /// it does not change the grid's original rows.
        /// </summary>
        public void SetGridViewDsDt(DataTable dt)
        {
            if (setGridViewDsCallbackS != null)
            {
                setGridViewDsCallbackS(dt);
            }
        }
    }
}
