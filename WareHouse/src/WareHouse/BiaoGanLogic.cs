/*
 * Connects a form's grids to a BiaoGan instance. Query methods pass their argument to that
 * instance and hand the returned DataTable to subscribers of setGridViewDsCallbackS. Action
 * methods first copy the rows whose "选择" cell reads "True" from the grid bound as dgv, then send
 * that selection to the instance. Four events keep their handlers in delegate fields through
 * lock-free add/remove accessors, and the Set* methods raise them, doing nothing when no handler
 * is attached.
 */
namespace WareHouse
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using WareHouse;

    internal class BiaoGanLogic
    {
        private string DBSwitch;
        /// <summary>
        /// dp, dq, du and dv back the four events below; a null field means no subscriber, which
        /// each Set* raiser checks before invoking.
        /// </summary>
        private PubDelegate.dDownloadProgress dp;
        private PubDelegate.dDownloadInfo dq;
        private PubDelegate.dDownloadMsg du;
        /// <summary>
        /// dgv's DataSource is read as a DataTable by CancelOrder and the Sync methods; the
        /// instance created here is replaced by the constructor argument.
        /// </summary>
        private DataGridView dgv = new DataGridView();
        private DataGridView dgvDetail = new DataGridView();
        private PubDelegate.dSetGridViewDsCallbackS dv;
        /// <summary>
        /// Every query and action call goes to BG, which the constructor creates once with the same
        /// DBSwitch, UserName and storeType.
        /// </summary>
        private BiaoGan BG = null;
        private string storeType;
        private string UserName;
        private string wmsType;

        public BiaoGanLogic(string DBSwitch, string UserName, string wmsType, DataGridView dgv, DataGridView dgvDetail, string storeType)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
            this.wmsType = wmsType;
            this.storeType = storeType;
            this.dgv = dgv;
            this.dgvDetail = dgvDetail;
            this.BG = new BiaoGan(DBSwitch, UserName, storeType);
        }

        public void Cha_OrderQuery(string orderNum)
        {
            // The table returned by BG goes straight to the grid callback, with no null or shape
            // check here.
            this.SetGridViewDsDt(this.BG.Cha_OrderQuery(orderNum));
        }

        public void Cha_OutStoreDetail(bool flag)
        {
            DataSet set = new DataSet();
            set = this.BG.Cha_OutStoreDetail(flag);
            // Only a two-table result updates the grid, and only its first table is shown; any
            // other table count leaves the grid as it was.
            if (set.Tables.Count == 2)
            {
                this.SetGridViewDsDt(set.Tables[0]);
            }
        }

        public void Cha_OutStoreDetailByID(string OrderID)
        {
            DataSet set = new DataSet();
            set = this.BG.Cha_OutStoreDetailByID(OrderID);
            // Same two-table rule as Cha_OutStoreDetail.
            if (set.Tables.Count == 2)
            {
                this.SetGridViewDsDt(set.Tables[0]);
            }
        }

        public void Cha_OutStoreGather(bool flag)
        {
            this.SetGridViewDsDt(this.BG.Cha_OutStoreGather(flag));
        }

        public void Cha_StoreQuery(string skuID)
        {
            this.SetGridViewDsDt(this.BG.Cha_StoreQuery(skuID));
        }

        public void CancelOrder()
        {
            DataTable tb = new DataTable();
            DataTable DG = new DataTable();
            // The cast assumes the grid is bound directly to a DataTable; with no binding
            // DataSource is null and the method does nothing.
            DG = (DataTable)this.dgv.DataSource;
            if (DG != null)
            {
                // Clone copies the schema without rows, so the selection keeps every column of the
                // grid's table.
                tb = DG.Clone();
                for (int i = 0; i < DG.Rows.Count; i++)
                {
                    // The cell is compared as text, so only a value whose string form is exactly
                    // "True" selects a row; DBNull or a lower-case "true" string does not.
                    if (DG.Rows[i]["选择"].ToString() == "True")
                    {
                        tb.ImportRow(DG.Rows[i]);
                        // The copy's "选择" cell is set to "True" again after import, so every row
                        // passed on carries that exact text.
                        tb.Rows[tb.Rows.Count - 1]["选择"] = "True";
                    }
                }
                // With no checked rows BG is not called and the grid keeps its current data.
                if ((tb != null) && (tb.Rows.Count > 0))
                {
                    this.SetGridViewDsDt(this.BG.Cha_OrderCancel(tb));
                }
            }
        }

        public event PubDelegate.dDownloadInfo onDownloadInfo
        {
            // Lock-free subscribe: combine the new handler onto a snapshot of dq and publish only
            // if dq still holds that snapshot; if another thread changed it meanwhile,
            // CompareExchange returns the newer value and the loop retries with it.
            add
            {
                PubDelegate.dDownloadInfo info;
                PubDelegate.dDownloadInfo info2 = this.dq;
                do
                {
                    info = info2;
                    PubDelegate.dDownloadInfo info3 = (PubDelegate.dDownloadInfo)Delegate.Combine(info, value);
                    info2 = System.Threading.Interlocked.CompareExchange<PubDelegate.dDownloadInfo>(ref this.dq, info3, info);
                }
                while ((object)info2 != (object)info);
            }
            // Removal uses the same retry loop, so a concurrent add or remove cannot overwrite
            // this change.
            remove
            {
                PubDelegate.dDownloadInfo info;
                PubDelegate.dDownloadInfo info2 = this.dq;
                do
                {
                    info = info2;
                    PubDelegate.dDownloadInfo info3 = (PubDelegate.dDownloadInfo)Delegate.Remove(info, value);
                    info2 = System.Threading.Interlocked.CompareExchange<PubDelegate.dDownloadInfo>(ref this.dq, info3, info);
                }
                while ((object)info2 != (object)info);
            }
        }

        /// <summary>
        /// Same compare-and-swap add/remove pattern as onDownloadInfo, applied to the du field.
        /// </summary>
        public event PubDelegate.dDownloadMsg onDownloadMsg
        {
            add
            {
                PubDelegate.dDownloadMsg msg;
                PubDelegate.dDownloadMsg msg2 = this.du;
                do
                {
                    msg = msg2;
                    PubDelegate.dDownloadMsg msg3 = (PubDelegate.dDownloadMsg)Delegate.Combine(msg, value);
                    msg2 = System.Threading.Interlocked.CompareExchange<PubDelegate.dDownloadMsg>(ref this.du, msg3, msg);
                }
                while ((object)msg2 != (object)msg);
            }
            remove
            {
                PubDelegate.dDownloadMsg msg;
                PubDelegate.dDownloadMsg msg2 = this.du;
                do
                {
                    msg = msg2;
                    PubDelegate.dDownloadMsg msg3 = (PubDelegate.dDownloadMsg)Delegate.Remove(msg, value);
                    msg2 = System.Threading.Interlocked.CompareExchange<PubDelegate.dDownloadMsg>(ref this.du, msg3, msg);
                }
                while ((object)msg2 != (object)msg);
            }
        }

        /// <summary>
        /// Same compare-and-swap add/remove pattern as onDownloadInfo, applied to the dp field.
        /// </summary>
        public event PubDelegate.dDownloadProgress onDownLoadProgress
        {
            add
            {
                PubDelegate.dDownloadProgress progress;
                PubDelegate.dDownloadProgress progress2 = this.dp;
                do
                {
                    progress = progress2;
                    PubDelegate.dDownloadProgress progress3 = (PubDelegate.dDownloadProgress)Delegate.Combine(progress, value);
                    progress2 = System.Threading.Interlocked.CompareExchange<PubDelegate.dDownloadProgress>(ref this.dp, progress3, progress);
                }
                while ((object)progress2 != (object)progress);
            }
            remove
            {
                PubDelegate.dDownloadProgress progress;
                PubDelegate.dDownloadProgress progress2 = this.dp;
                do
                {
                    progress = progress2;
                    PubDelegate.dDownloadProgress progress3 = (PubDelegate.dDownloadProgress)Delegate.Remove(progress, value);
                    progress2 = System.Threading.Interlocked.CompareExchange<PubDelegate.dDownloadProgress>(ref this.dp, progress3, progress);
                }
                while ((object)progress2 != (object)progress);
            }
        }

        /// <summary>
        /// Same compare-and-swap add/remove pattern, applied to dv, which SetGridViewDsDt invokes
        /// for every result table.
        /// </summary>
        public event PubDelegate.dSetGridViewDsCallbackS setGridViewDsCallbackS
        {
            add
            {
                PubDelegate.dSetGridViewDsCallbackS callbacks;
                PubDelegate.dSetGridViewDsCallbackS callbacks2 = this.dv;
                do
                {
                    callbacks = callbacks2;
                    PubDelegate.dSetGridViewDsCallbackS callbacks3 = (PubDelegate.dSetGridViewDsCallbackS)Delegate.Combine(callbacks, value);
                    callbacks2 = System.Threading.Interlocked.CompareExchange<PubDelegate.dSetGridViewDsCallbackS>(ref this.dv, callbacks3, callbacks);
                }
                while ((object)callbacks2 != (object)callbacks);
            }
            remove
            {
                PubDelegate.dSetGridViewDsCallbackS callbacks;
                PubDelegate.dSetGridViewDsCallbackS callbacks2 = this.dv;
                do
                {
                    callbacks = callbacks2;
                    PubDelegate.dSetGridViewDsCallbackS callbacks3 = (PubDelegate.dSetGridViewDsCallbackS)Delegate.Remove(callbacks, value);
                    callbacks2 = System.Threading.Interlocked.CompareExchange<PubDelegate.dSetGridViewDsCallbackS>(ref this.dv, callbacks3, callbacks);
                }
                while ((object)callbacks2 != (object)callbacks);
            }
        }

        public void Cha_InStoreDetail(bool flag)
        {
            DataSet set = new DataSet();
            set = this.BG.Cha_InStoreDetail(flag);
            // As with the out-store detail calls, only a two-table result updates the grid, using
            // table 0.
            if (set.Tables.Count == 2)
            {
                this.SetGridViewDsDt(set.Tables[0]);
            }
        }

        public void Cha_InStoreDetailByID(string OrderID)
        {
            DataSet set = new DataSet();
            set = this.BG.Cha_InStoreDetailByID(OrderID);
            // Same two-table rule, looked up by a single order ID.
            if (set.Tables.Count == 2)
            {
                this.SetGridViewDsDt(set.Tables[0]);
            }
        }

        public void SetDownloadInfo(string str)
        {
            // With no subscriber the message is dropped.
            if (this.dq != null)
            {
                this.dq(str);
            }
        }

        public void SetDownloadMsg(string str)
        {
            if (this.du != null)
            {
                this.du(str);
            }
        }

        public void SetDownloadProgress(long total, long current)
        {
            if (this.dp != null)
            {
                // Both values are passed through unchanged; how total and current are turned into
                // a display is up to the subscriber.
                this.dp(total, current);
            }
        }

        /// <summary>
        /// All query and action results reach the UI through this method, so replacing the grid
        /// callback changes how every result is shown.
        /// </summary>
        public void SetGridViewDsDt(DataTable dt)
        {
            if (this.dv != null)
            {
                this.dv(dt);
            }
        }

        public void SyncCha_InStore(DataSet ds)
        {
            DataSet set = ds;
            DataTable tb = new DataTable();
            DataTable DG = new DataTable();
            DG = (DataTable)this.dgv.DataSource;
            if (DG != null)
            {
                tb = DG.Clone();
                for (int i = 0; i < DG.Rows.Count; i++)
                {
                    if (DG.Rows[i]["选择"].ToString() == "True")
                    {
                        tb.ImportRow(DG.Rows[i]);
                        tb.Rows[tb.Rows.Count - 1]["选择"] = "True";
                    }
                }
                if ((tb != null) && (tb.Rows.Count > 0))
                {
                    // ds must hold at least three tables, because its third table is passed along
                    // with the checked rows; with fewer, the index throws.
                    this.SetGridViewDsDt(this.BG.Cha_InStore(tb, ds.Tables[2]));
                }
            }
        }

        public void SyncProductInfo()
        {
            DataTable result = new DataTable();
            DataTable DG = new DataTable();
            DG = (DataTable)this.dgv.DataSource;
            if (DG != null)
            {
                result = DG.Clone();
                for (int i = 0; i < DG.Rows.Count; i++)
                {
                    // Same selection copy as CancelOrder, with an added null-row test before the
                    // "选择" cell is read.
                    if ((DG.Rows[i] != null) && (DG.Rows[i]["选择"].ToString() == "True"))
                    {
                        result.ImportRow(DG.Rows[i]);
                        result.Rows[result.Rows.Count - 1]["选择"] = "True";
                    }
                }
                if ((result != null) && (result.Rows.Count != 0))
                {
                    if ((result != null) && (result.Rows.Count > 0))
                    {
                        // Only a non-empty selection reaches BG; otherwise the grid is left
                        // unchanged.
                        this.SetGridViewDsDt(this.BG.Cha_SyncProductInfo(result));
                    }
                }
            }
        }

        public void SyncSalesOrderInfo(DataSet ds)
        {
            DataSet set = ds;
            DataTable tb = new DataTable();
            DataTable DG = new DataTable();
            DG = (DataTable)this.dgv.DataSource;
            if (DG != null)
            {
                tb = DG.Clone();
                for (int i = 0; i < DG.Rows.Count; i++)
                {
                    if (DG.Rows[i]["选择"].ToString() == "True")
                    {
                        tb.ImportRow(DG.Rows[i]);
                        tb.Rows[tb.Rows.Count - 1]["选择"] = "True";
                    }
                }
                if ((tb != null) && (tb.Rows.Count > 0))
                {
                    // As in SyncCha_InStore, ds.Tables[2] goes along with the checked rows, so ds
                    // needs at least three tables.
                    this.SetGridViewDsDt(this.BG.Cha_OrderImport(tb, ds.Tables[2]));
                }
            }
        }
    }
}
