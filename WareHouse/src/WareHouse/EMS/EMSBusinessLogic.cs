/*
 * Uploads and cancels EMS orders based on the rows ticked in a Windows Forms grid. Each action
 * method copies the rows whose "选择" cell reads "True" into a new table with the grid's columns and
 * passes it to the EMSOperation instance. It then hands the same table to the
 * setGridViewDsCallbackS subscriber. The constructor creates that EMSOperation and wires its info,
 * progress and message events to this class's matching events, so the form only needs to subscribe
 * here. A grid with no data source makes the action methods return without contacting EMS.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace WareHouse.EMS
{
    /// <summary>
    /// 业务逻辑层
    /// </summary>
    class EMSBusinessLogic:InterFaceSync
    {
        /// <summary>
        /// DBSwitch and UserName are passed to EMSOperation, and to ClsErrorEx when a selection is
        /// empty.
        /// </summary>
        private string DBSwitch;
        private string UserName;
        private string wmsType;
        private string storeType;
        
        /// <summary>
        /// The constructor's grid replaces this instance, and every action method reads its
        /// selection from that grid's DataSource.
        /// </summary>
        private DataGridView dgv = new DataGridView();
        private EMSOperation EMS = null;
        
        /// <summary>
        /// These events re-raise the matching EMSOperation events through the Set* handlers below.
        /// </summary>
        public event PubDelegate.dDownloadProgress onDownLoadProgress;
        public event PubDelegate.dDownloadInfo onDownloadInfo;
        public event PubDelegate.dDownloadMsg onDownloadMsg;
        /// <summary>
        /// Receives the table of selected rows after an upload or cancel call.
        /// </summary>
        public event PubDelegate.dSetGridViewDsCallbackS setGridViewDsCallbackS = null;

        #region 用户信息
        /// <summary>
        /// 用户信息窗体
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="wmsType">标记 1 商派通 2 百世百货</param>
        public EMSBusinessLogic(string DBSwitch, string UserName, string wmsType, DataGridView dgv, string storeType)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
            this.wmsType = wmsType;
            this.storeType = storeType;
            this.dgv = dgv;
            //new一个下载接口对象
            EMS = new EMSOperation(DBSwitch, UserName,storeType);
            // The handlers check for subscribers on each call, so the form can attach to this
            // class's events after construction.
            EMS.onDownloadInfo += new PubDelegate.dDownloadInfo(this.SetDownloadInfo);
            EMS.onDownLoadProgress += new PubDelegate.dDownloadProgress(this.SetDownloadProgress);
            EMS.onDownloadMsg += new PubDelegate.dDownloadMsg(this.SetDownloadMsg);
        }
        #endregion

        /// <summary>
        /// 同步销售订单及详细到EMS网站
        /// </summary>
        /// <param name="ds">包含订单、配件等</param>
        public void SyncSalesOrderInfo(DataSet ds)
        {
            DataTable dt = new DataTable();
            DataTable dts = new DataTable();
            // The grid must be bound to a DataTable, because a different source type fails this
            // cast.
            dts = (DataTable)dgv.DataSource;
            if (dts ==null)
            { return ; }
            // Clone copies only the columns, so ImportRow can add rows with the same schema
            // without copying unselected ones.
            dt = dts.Clone();
            for (int i = 0; i < dts.Rows.Count; i++)
            {
                // A row counts as selected only when its cell's string form is exactly "True". For
                // example, cells true, false, true produce a two-row table.
                if (dts.Rows[i]["选择"].ToString() == "True")
                {
                    dt.ImportRow(dts.Rows[i]);
                    dt.Rows[dt.Rows.Count-1]["选择"] = "True";
                }
            }
            //有些上传不了 但要求不弹出上传完成的提示 
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }
            if (dt != null && dt.Rows.Count > 0)
            {


                // ds must hold at least three tables, and its third table goes to EMS together
                // with the selected orders.
                EMS.EMSOrderUpload(dt, ds.Tables[2]);
            }

            // This is reached only when at least one row was selected and uploaded.
            SetGridViewDsDt(dt);
        }

        /// <summary>
        /// 同步入库信息到EMS
        /// </summary>
        /// <param name="ds"></param>
        public void SyncStorInfo(DataSet ds)
        {
            DataTable dt = new DataTable();
            DataTable dtOrder = new DataTable();
            dtOrder = (DataTable)dgv.DataSource;
            //除去没选中的
            if (dtOrder == null)
                return;
            dt = dtOrder.Clone();
            for (int i = 0; i < dtOrder.Rows.Count; i++)
            {
                if (dtOrder.Rows[i]["选择"].ToString() == "True")
                {
                    dt.ImportRow(dtOrder.Rows[i]);
                    dt.Rows[dt.Rows.Count-1]["选择"] = "True";
                }
            }
            // Unlike the sales path, an empty selection here creates a ClsErrorEx with the user
            // and database switch before returning.
            if (dt == null || dt.Rows.Count == 0)
            {
                new ClsErrorEx("没有数据", this.UserName,this.DBSwitch);
                return;
            }
     
            if (dt != null && dt.Rows.Count > 0)
            {
                // As with sales orders, the third table of ds accompanies the selected rows.
                EMS.EMSStoreOrderUpload(dt, ds.Tables[2]);
            }
            SetGridViewDsDt(dt);
        }

        /// <summary>
        /// 销售订单取消
        /// </summary>
        public void CancelOrder()
        {
            DataTable dt = new DataTable();
            DataTable dtOrder = new DataTable();  
              dtOrder = (DataTable)dgv.DataSource;
            if (dtOrder == null)
                return;
            dt = dtOrder.Clone();
            for (int i = 0; i < dtOrder.Rows.Count; i++)
            {
                if (dtOrder.Rows[i]["选择"].ToString() == "True")
                {
                    dt.ImportRow(dtOrder.Rows[i]);
                    dt.Rows[dt.Rows.Count-1]["选择"] = "True";
                }
            }
            if (dt == null || dt.Rows.Count == 0)
            {
                new ClsErrorEx("没有数据", this.UserName,this.DBSwitch);
                return;
            }
     
            if (dt != null && dt.Rows.Count > 0)
            {
                // Cancelling sends only the selected rows, because no dataset is involved.
                EMS.EMSCancelOrder(dt);
            }
            SetGridViewDsDt(dt);
        }

        /// <summary>
        /// 获取入库单
        /// </summary>
        public void GetStoreInfo()
        {
        }

        /// <summary>
        /// 取消出入库单
        /// </summary>
        public void CancelOutInStore()
        {
        }

        public void SyncProductInfo()
        {
        }

        public void SynOrderBack(DataSet ds)
        {
        }

        public void SynOrderUpdate()
        {
        }

        public void SyncGetSalesOrderInfo()
        {
        }

        public void SyncCancelStock()
        {
        }

        public void SynOutOrder(DataSet ds)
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

        public void SynGetStorInfo()
        {
        }

        #region 抛出事件

        /// <summary>
        /// 抛出下载进度事件
        /// </summary>
        /// <param name="total"></param>
        /// <param name="current"></param>
        public void SetDownloadProgress(Int64 total, Int64 current)
        {
            // Raising only when a subscriber exists avoids invoking a null delegate before the
            // form attaches.
            if (onDownLoadProgress != null)
            {
                onDownLoadProgress( total, current);
            }
        }
        /// <summary>
        /// 抛出信息显示窗体事件
        /// </summary>
        /// <param name="str"></param>
        public void SetDownloadInfo(string str)
        {
            if (onDownloadInfo != null)
            {
                onDownloadInfo(str);
            }
        }
        /// <summary>
        /// 抛出消息显示窗体事件
        /// </summary>
        /// <param name="str"></param>
        public void SetDownloadMsg(string str)
        {
            if (onDownloadMsg != null)
            {
                onDownloadMsg(str);
            }
        }
        /// <summary>
        /// 详细信息表
        /// </summary>
        /// <param name="dt"></param>
        public void SetGridViewDsDt(DataTable dt)
        {
            // Without a subscriber, the selected table is discarded after the EMS call.
            if (setGridViewDsCallbackS != null)
            {
                setGridViewDsCallbackS(dt);
            }
        }
        #endregion
    }
}
