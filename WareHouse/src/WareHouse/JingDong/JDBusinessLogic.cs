/*
 * Sends the rows a user ticked in the grid to JDOperation, and passes JDOperation's progress and
 * message events on to this class's own subscribers. Each sync method reads the grid's DataSource
 * as a DataTable and copies rows whose 选择 value prints as True into a table with the same schema.
 * It hands that copy to the matching JD call and then raises setGridViewDsCallbackS with it. The
 * order and store uploads also take a DataSet and pass its third table along, so that set must
 * hold at least three tables. Several InterFaceSync members have empty bodies here.
 */
using System.Data;
using System.Windows.Forms;
using WareHouse;

namespace WareHouse.JingDong
{
    /// <summary>
    /// 京东的逻辑方法
    /// </summary>
    class JDBusinessLogic : InterFaceSync
    {
        private string DBSwitch;
        private string UserName;
        private string wmsType;//--仓储类型
        private string storeType;//--店铺类型
        private DataGridView dgv = new DataGridView();
        /// <summary>
        /// Built in the constructor from the same DBSwitch, UserName and storeType. wmsType is kept
        /// in this class but not passed to it.
        /// </summary>
        private JDOperation JD = null;
        public JDBusinessLogic(string DBSwitch, string UserName, string wmsType, DataGridView dgv, string storeType)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
            this.wmsType = wmsType;
            this.storeType = storeType;
            this.dgv = dgv;
            JD = new JDOperation(DBSwitch, UserName, storeType);
            // These subscriptions chain JD's events to this class's Set methods, which raise them
            // again. Without them, callers of this class would receive no progress or messages
            // from the JD calls.
            JD.onDownloadInfo += new PubDelegate.dDownloadInfo(SetDownloadInfo);
            JD.onDownLoadProgress += new PubDelegate.dDownloadProgress(SetDownloadProgress);
            JD.onDownloadMsg += new PubDelegate.dDownloadMsg(SetDownloadMsg);
        }

        /// <summary>
        /// 产品管理
        /// </summary>
        #region
        /// <summary>
        /// 产品信息同步
        /// </summary>
        public void SyncProductInfo()
        {
            DataTable dt = new DataTable();
            DataTable dtt = new DataTable();
            // The cast expects the grid to be bound to a DataTable. A null source ends the method,
            // while a source of another type would make the cast throw.
            dtt = (DataTable)dgv.DataSource;

            if (dtt == null)
            {
                return;
            }
            // Clone gives the schema with no rows, so ImportRow can copy the selected rows in.
            // Example: 选择 values of true, DBNull and false print as "True", "" and "False", so
            // only the first row is copied.
            dt = dtt.Clone();
            for (int i = 0; i < dtt.Rows.Count; i++)
            {
                if (dtt.Rows[i] != null && dtt.Rows[i]["选择"].ToString() == "True")
                {
                    dt.ImportRow(dtt.Rows[i]);
                    // Writes 选择 again on the row just imported, which is the last row of dt.
                    dt.Rows[dt.Rows.Count - 1]["选择"] = "True";
                }
            }
            // JD is called only when at least one row was selected. With no selection, the method
            // returns before the grid callback, so the view is left as it was.
            if (dt != null && dt.Rows.Count > 0) //--带同步的产品信息
            {
                //--调用京东接口信息
                JD.JDSyncProductInfo(dt);
            }
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }
            //--还原list
            SetGridViewDsDt(dt);
        }
        #endregion


        /// <summary>
        /// 订单管理
        /// </summary>
        #region
        /// <summary>
        /// 订单信息同步
        /// </summary>
        /// <param name="ds"></param>
        public void SyncSalesOrderInfo(DataSet ds)
        {
            DataSet dsp = ds;
            DataTable dt = new DataTable();
            DataTable dtt = new DataTable();
            dtt = (DataTable)dgv.DataSource;
            if (dtt == null)
            {
                return;
            }
            dt = dtt.Clone();
            for (int i = 0; i < dtt.Rows.Count; i++)
            {
                if (dtt.Rows[i]["选择"].ToString() == "True")
                {
                    dt.ImportRow(dtt.Rows[i]);
                    dt.Rows[dt.Rows.Count - 1]["选择"] = "True";
                }
            }
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }
            //--带同步的订单信息
            if (dt != null && dt.Rows.Count > 0)
            {
                // ds must be non-null and have a third table. Its Tables[2] goes to the upload
                // together with the selected rows.
                JD.JDOrderUpload(dt,ds.Tables[2]);
            }
            //--还原list
            SetGridViewDsDt(dt);
        }

        /// <summary>
        /// 订单信息取消
        /// </summary>
        public void SyncGetSalesOrderInfo()
        {
            DataTable dt = new DataTable();
            DataTable dtt = new DataTable();
            dtt = (DataTable)dgv.DataSource;
            if (dtt == null)
            {
                return;
            }
            dt = dtt.Clone();
            for (int i = 0; i < dtt.Rows.Count; i++)
            {
                if (dtt.Rows[i]["选择"].ToString() == "True")
                {
                    dt.ImportRow(dtt.Rows[i]);
                    dt.Rows[dt.Rows.Count - 1]["选择"] = "True";
                }
            }
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }
            //--带同步的订单信息
            JD.JDGetSyncOrderInfo(dt);
            //--还原list
            SetGridViewDsDt(dt);
        }
        #endregion


        /// <summary>
        /// 出入库单管理
        /// </summary>
        #region
        /// <summary>
        /// 出入库单信息同步
        /// </summary>
        /// <param name="ds"></param>
        public void SyncStorInfo(DataSet ds)
        {
            DataTable dt = new DataTable();
            DataTable dtt = new DataTable();
            // In this method dt is the grid source and dtt is the selected copy, the reverse of
            // the other sync methods.
            dt = (DataTable)dgv.DataSource;
            if (dt == null)
            {
                return;
            }
            dtt = dt.Clone();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["选择"].ToString() == "True")
                {
                    dtt.ImportRow(dt.Rows[i]);
                    dtt.Rows[dtt.Rows.Count - 1]["选择"] = "True";
                }
            }
            if (dtt == null || dtt.Rows.Count == 0)
            {
                // An empty selection constructs ClsErrorEx with 没有数据 and returns, where the
                // product and order syncs return without it. The object is not kept, so any effect
                // comes from its constructor.
                new ClsErrorEx("没有数据", UserName, DBSwitch);
                return;
            }
            //--带同步的出入库信息
            if (dtt != null && dtt.Rows.Count > 0)
            {
                // As in SyncSalesOrderInfo, ds must carry a third table, which is passed with the
                // selected rows.
                JD.JDStoreOrderUpload(dtt,ds.Tables[2]);
            }
            //--还原list
            SetGridViewDsDt(dtt);
        }

        /// <summary>
        /// 同步出入库操作状态
        /// </summary>
        public void SynGetStorInfo()
        {
            DataTable dt = new DataTable();
            DataTable dtt = new DataTable();
            dtt = (DataTable)dgv.DataSource;
            if (dtt == null)
            {
                return;
            }
            dt = dtt.Clone();
            for (int i = 0; i < dtt.Rows.Count; i++)
            {
                if (dtt.Rows[i]["选择"].ToString() == "True")
                {
                    dt.ImportRow(dtt.Rows[i]);
                    dt.Rows[dt.Rows.Count - 1]["选择"] = "True";
                }
            }
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }
            //--带同步的出入库信息
            JD.JDSynGetStorInfo(dt);
            //--还原list
            SetGridViewDsDt(dt);
        }
        #endregion

        /// <summary>
        /// 取消订单管理
        /// </summary>
        #region
        /// <summary>
        /// 取消订单
        /// </summary>
        public void CancelOrder()
        {
            DataTable dt = new DataTable();
            DataTable dtt = new DataTable();
            dt = (DataTable)dgv.DataSource;
            if (dt == null)
            {
                return;
            }
            dtt = dt.Clone();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["选择"].ToString() == "True")
                {
                    dtt.ImportRow(dt.Rows[i]);
                    dtt.Rows[dtt.Rows.Count - 1]["选择"] = "True";
                }
            }
            if (dtt == null || dtt.Rows.Count == 0)
            {
                // Same empty-selection handling as SyncStorInfo: ClsErrorEx is constructed and
                // nothing reaches JD or the grid callback.
                new ClsErrorEx("没有数据", UserName, DBSwitch);
                return;
            }
            //--带同步的取消订单数据
            if (dtt != null && dtt.Rows.Count > 0)
            {
                JD.JDCancelOrder(dtt);
            }
            //--还原list
            SetGridViewDsDt(dtt);
        }
        #endregion
        #region InterFaceSync 成员

        /// <summary>
        /// These InterFaceSync members have empty bodies in this class, so calling them does
        /// nothing.
        /// </summary>
        public void GetStoreInfo()
        {
        }

        public void CancelOutInStore()
        {
        }

        public void SynOrderBack(System.Data.DataSet ds)
        {
        }

        public void SynOrderUpdate()
        {
        }


        public void SyncCancelStock()
        {
        }

        public void SynOutOrder(System.Data.DataSet ds)
        {
        }

        public void OutStoreReturn()
        {
        }

        public void InStoreReturn()
        {
        }

        public void StoreInfo()
        {
        }
        #endregion

        #region 成员 Msg

        public event PubDelegate.dDownloadProgress onDownLoadProgress;

        public event PubDelegate.dDownloadInfo onDownloadInfo;

        public event PubDelegate.dDownloadMsg onDownloadMsg;

        public event PubDelegate.dSetGridViewDsCallbackS setGridViewDsCallbackS;
        /// <summary>
        /// Each Set method raises its event only when something subscribes. The null check stops an
        /// event with no subscribers from throwing.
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
                onDownloadInfo(str);
        }

        public void SetDownloadMsg(string str)
        {
            if (onDownloadMsg != null)
                onDownloadMsg(str);
        }

          /// <summary>
          /// Hands the selected-row table to the subscriber after the JD call has run. The sync
          /// methods call this as their last step.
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
