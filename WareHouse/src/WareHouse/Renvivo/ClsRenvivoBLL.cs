/*
 * Connects a form's grid to ClsRenvivo. Each supported sync reads the grid's bound DataTable and
 * copies rows whose 选择 value is "True" into a new table with the same columns. It hands that copy
 * to ClsRenvivo, then raises setGridViewDsCallbackS with the updated copy. Progress, info and
 * message events from ClsRenvivo are forwarded through this class's own events. Order syncs take
 * detail lines from table 2 of the given DataSet, kept in a static field, and errors are rethrown
 * wrapped in ClsErrorEx.
 */
using System;
using WF.Public;
using System.Data;
using WF.BLL;
using MarsTru.Library.Helper;

namespace WareHouse.Renvivo
{
    /// <summary>
    /// 执行连接
    /// </summary>
    public class ClsRenvivoBLL : InterFaceSync
    {
        WuLiuDs wuliuds = new WuLiuDs();
        string DBSwitch = "";
        string UserName = "";
        string wmsType = "";
        System.Windows.Forms.DataGridView dgv = new System.Windows.Forms.DataGridView();
        DataTable dtOrder = new DataTable();
        ClsRenvivo clsDAL = null;
        public ClsRenvivoBLL(string DBSwitch, string UserName, string wmsType, System.Windows.Forms.DataGridView dgv)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
            this.wmsType = wmsType;
            this.dgv = dgv;
            // One ClsRenvivo is built per instance, so its warehouse code, storer id and signing
            // value are fixed when this object is created.
            clsDAL = new ClsRenvivo(DBSwitch, UserName);
            // ClsRenvivo's progress, info and message reach this class's own listeners through
            // these handlers. Handlers attached to this object later still receive them, because
            // each forwarder checks for subscribers at raise time.
            clsDAL.onDownloadInfo += new PubDelegate.dDownloadInfo(SetDownloadInfo);
            clsDAL.onDownLoadProgress += new PubDelegate.dDownloadProgress(SetDownloadProgress);
            clsDAL.onDownloadMsg += new PubDelegate.dDownloadMsg(SetDownloadMsg);

        }
        /// <summary>
        /// 同步产品信息
        /// </summary>
        public void SyncProductInfo()
        {
            try
            {
                DataTable DT = new DataTable();
                DataTable dt2 = new DataTable();

                // The grid's DataSource must be a DataTable. A null source ends the call quietly;
                // another type makes the cast throw, and that exception is wrapped below.
                dt2 = (DataTable)dgv.DataSource;
                if (dt2 == null)
                    return;
                // Clone copies only the columns. ImportRow then copies each ticked row, so
                // ClsRenvivo changes the copy, not the grid's own rows.
                DT = dt2.Clone();
                for (int i = 0; i < dt2.Rows.Count; i++)
                {
                    if (dt2.Rows[i] != null && dt2.Rows[i]["选择"].ToString() == "True")
                    {
                        DT.ImportRow(dt2.Rows[i]);
                        DT.Rows[DT.Rows.Count - 1]["选择"] = "True";
                    }
                }
                if (DT != null && DT.Rows.Count > 0)
                {
                    clsDAL.SyncProductInfo(DT);

                }
                if (DT == null || DT.Rows.Count == 0)
                    return;
                // The processed copy, with its updated 同步标记 values, goes to the grid callback. An
                // empty selection returns before this point and leaves the grid untouched.
                setGridViewDsCallbackS(DT);
            }
            catch (Exception e)
            {
                throw new ClsErrorEx(e, UserName, DBSwitch);
            }

        }

        /// <summary>
        /// 同步订单信息【出库】
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public void SyncSalesOrderInfo(DataSet ds)
        {
            try
            {
                // dsOrder is static, so the DataSet passed here is visible to every instance until
                // the next call replaces it.
                dsOrder = ds;
                DataTable DTMain = new DataTable();
                DTMain = (DataTable)dgv.DataSource;
                if (DTMain == null)
                    return;
                dtOrder = DTMain.Clone();
                for (int i = 0; i < DTMain.Rows.Count; i++)
                {
                    if (DTMain.Rows[i]["选择"].ToString() == "True")
                    {
                        dtOrder.ImportRow(DTMain.Rows[i]);
                        dtOrder.Rows[dtOrder.Rows.Count - 1]["选择"] = "True";
                    }
                }
                if (dtOrder == null || dtOrder.Rows.Count == 0)
                    return;
                //先判断是否包含有取消订单，取消同步过的订单，再更新未发货订单

                clsDAL.SyncSalesOrderInfoCancel(dtOrder, dsOrder.Tables[2], "已取消");
                // Runs after the cancel pass on the same copied table. The cancel pass picks only
                // 已取消 rows and this pass only 未导入 rows, so the two touch different rows.
                clsDAL.SyncSalesOrderInfo(dtOrder, dsOrder.Tables[2], "未导入");
                setGridViewDsCallbackS(dtOrder);

            }
            catch (Exception e)
            {
                throw new ClsErrorEx(e, UserName, DBSwitch);
            }
        }

        /// <summary>
        /// 同步出入库单信息【入库】
        /// </summary>
        public void SyncStorInfo(DataSet ds)
        {
            try
            {
                dsOrder = ds;
                DataTable DTMain = new DataTable();
                DTMain = (DataTable)dgv.DataSource;
                if (DTMain == null)
                    return;
                dtOrder = DTMain.Clone();
                for (int i = 0; i < DTMain.Rows.Count; i++)
                {
                    if (DTMain.Rows[i]["选择"].ToString() == "True")
                    {
                        dtOrder.ImportRow(DTMain.Rows[i]);
                        dtOrder.Rows[dtOrder.Rows.Count - 1]["选择"] = "True";
                    }
                }
                if (dtOrder == null || dtOrder.Rows.Count == 0)
                    return;
                // Only 未导入 rows are passed on, and ClsRenvivo also skips rows whose type is not
                // 入库.
                clsDAL.SyncStoreIn(dtOrder, dsOrder.Tables[2],"未导入");
                setGridViewDsCallbackS(dtOrder);
            }
            catch (Exception e)
            {
                throw new ClsErrorEx(e, UserName, DBSwitch);
            }
        }

        /// <summary>
        /// 退货订单
        /// </summary>
        /// <param name="ds"></param>
        public void SynOrderBack(DataSet ds)
        {
            try
            {
                dsOrder = ds;
                DataTable DTMain = new DataTable();
                DTMain = (DataTable)dgv.DataSource;
                if (DTMain == null)
                    return;
                dtOrder = DTMain.Clone();
                for (int i = 0; i < DTMain.Rows.Count; i++)
                {
                    if (DTMain.Rows[i]["选择"].ToString() == "True")
                    {
                        dtOrder.ImportRow(DTMain.Rows[i]);
                        dtOrder.Rows[dtOrder.Rows.Count - 1]["选择"] = "True";
                    }
                }
                if (dtOrder == null || dtOrder.Rows.Count == 0)
                    return;
                // The return sync gets every ticked row, with no flag filter.
                clsDAL.SyncSaleOrderInfoBack(dtOrder, dsOrder.Tables[2]);
                setGridViewDsCallbackS(dtOrder);
            }
            catch (Exception e)
            {
                throw new ClsErrorEx(e, UserName, DBSwitch);
            }
        }

        /// <summary>
        /// These interface members are not implemented for this warehouse, and each throws
        /// NotSupportedException when called.
        /// </summary>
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

        public void SynGetStorInfo()
        {
            throw new NotSupportedException();
        }




        /// <summary>
        /// 下载进度事件
        /// </summary>
        public event PubDelegate.dDownloadProgress onDownLoadProgress;

        public event PubDelegate.dDownloadInfo onDownloadInfo;


        /// <summary>
        /// 设置下载进度
        /// </summary>
        /// <param name="total"></param>
        /// <param name="current"></param>
        public void SetDownloadProgress(long total, long current)
        {
            // The event is raised only when it has subscribers; otherwise progress from ClsRenvivo
            // is dropped.
            if (onDownLoadProgress != null)
            {
                onDownLoadProgress(total, current);
            }
        }

        /// <summary>
        /// 下载信息显示
        /// </summary>
        /// <param name="str"></param>
        public void SetDownloadInfo(string str)
        {
            if (onDownloadInfo != null)
            {
                onDownloadInfo(str);
            }
        }

        public event PubDelegate.dSetGridViewDsCallbackS setGridViewDsCallbackS;

        /// <summary>
        /// 刷新表格数据
        /// </summary>
        /// <param name="dt"></param>
        public void SetGridViewDsDt(DataTable dt)
        {
            // Raises the grid callback only when a subscriber exists, for callers outside the sync
            // methods.
            if (setGridViewDsCallbackS != null)
            {
                setGridViewDsCallbackS(dt);
            }
        }


        public event PubDelegate.dDownloadMsg onDownloadMsg;



        /// <summary>
        /// 设置下载消息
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
        /// Shared by all ClsRenvivoBLL instances. Each order sync overwrites it with its own
        /// DataSet before reading table 2.
        /// </summary>
        static DataSet dsOrder = new DataSet();
    }

   
}
