/*
 * Sends the rows a user has ticked in a grid to a FenroLioWuliu object, and passes that object's
 * progress, info and message events on to the front end. Each sync method reads the grid's
 * DataSource and copies rows whose 选择 column reads True into a clone of its schema. When any rows
 * are ticked, it hands them to FenroLioWuliu and then raises setGridViewDsCallbackS with the copy.
 * The constructor must run first, because it creates keJiewuliu and subscribes to its events. The
 * static dsOrder is shared by every instance.
 */
using System.Windows.Forms;
using System.Data;

using WareHouse;
using WareHouse.FenroLio;

namespace WareHouse.FenroLio
{
    public partial class FenroLioWuliuBLL : InterFaceSync
    {
        /// <summary>
        /// 在这个过程中产生的数据都存在WuLiuDs的实例中
        /// </summary>
        private WuLiuDs wuliuds;

        private string DBSwitch;
        private string UserName;

        /// <summary>
        /// 当前用户所看到的DATATABLE
        /// </summary>
        private DataGridView dgv;

        /// <summary>
        /// 订单TABLE
        /// </summary>
        private static DataSet dsOrder = new DataSet();

        /// <summary>
        /// 订单TABLE2
        /// </summary>
        private DataTable dtOrder;

        /// <summary>
        /// Makes the item, trade and stock calls. Its three events are wired to the Set* methods
        /// below, which pass them on.
        /// </summary>
        private FenroLioWuliu keJiewuliu = null;

        public FenroLioWuliuBLL(string DBSwitch, string UserName, string WmsType, DataGridView dgv)
        {
            this.wuliuds = new WuLiuDs();
            this.DBSwitch = "";
            this.UserName = "";
            this.dgv = new DataGridView();
            this.dtOrder = new DataTable();
            this.keJiewuliu = null;
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
            this.dgv = dgv;
            // Created with the same switch and user, then subscribed so that its events come out
            // through this class's own events.
            this.keJiewuliu = new FenroLioWuliu(DBSwitch, UserName);
            keJiewuliu.onDownloadInfo += new PubDelegate.dDownloadInfo(SetDownloadInfo);
            keJiewuliu.onDownLoadProgress += new PubDelegate.dDownloadProgress(SetDownloadProgress);
            keJiewuliu.onDownloadMsg += new PubDelegate.dDownloadMsg(SetDownloadMsg);
        }

        /// <summary>
        /// Sends the ticked rows as items, then shows them through setGridViewDsCallbackS. It
        /// returns without any call when the grid has no table or no row is ticked.
        /// </summary>
        public void SyncProductInfo()
        {
            DataTable dtSaleInfo = new DataTable();

            DataTable dt = new DataTable();
            // DataSource must be a DataTable or null; any other bound object makes this cast
            // throw.
            dt = (DataTable)this.dgv.DataSource;
            if (dt == null) return;
            // Clone copies only the columns, so the selection starts with no rows.
            dtSaleInfo = dt.Clone();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A bool true cell prints as "True". False and DBNull cells do not, so those rows
                // are skipped.
                if (dt.Rows[i] != null && dt.Rows[i]["选择"].ToString() == "True")
                {
                    dtSaleInfo.ImportRow(dt.Rows[i]);
                    // Marks the imported copy as selected, so the table passed on holds only rows
                    // flagged True.
                    dtSaleInfo.Rows[dtSaleInfo.Rows.Count - 1]["选择"] = "True";
                }
            }
            if (dtSaleInfo != null && dtSaleInfo.Rows.Count > 0)
            {
                this.keJiewuliu.CreateFenroLio_Item(dtSaleInfo);
            }
            // The grid callback runs only when at least one row was sent.
            if (dtSaleInfo == null || dtSaleInfo.Rows.Count == 0) return;
            this.SetGridViewDsDt(dtSaleInfo);
        }

        /// <summary>
        /// Submits the ticked rows as trades, together with the third table of ds.
        /// </summary>
        public void SyncSalesOrderInfo(DataSet ds)
        {
            // The field is static, so the latest ds replaces the one seen by every instance.
            dsOrder = ds;

            DataTable dtSaleInfo = new DataTable();
            dtSaleInfo = (DataTable)this.dgv.DataSource;
            if (dtSaleInfo == null) return;

            // dtOrder is rebuilt on each call and is the table later passed to the grid callback.
            this.dtOrder = dtSaleInfo.Clone();
            for (int i = 0; i < dtSaleInfo.Rows.Count; i++)
            {
                if (dtSaleInfo.Rows[i]["选择"].ToString() == "True")
                {
                    dtOrder.ImportRow(dtSaleInfo.Rows[i]);
                    dtOrder.Rows[dtOrder.Rows.Count - 1]["选择"] = "True";
                }
            }

            if (dtOrder == null || dtOrder.Rows.Count == 0) return;

            // ds must hold at least three tables, since index 2 is the third.
            keJiewuliu.SubmitTrade_Item(dtOrder, ds.Tables[2]);
            setGridViewDsCallbackS(dtOrder);
        }

        public void SyncGetSalesOrderInfo(DataSet ds)
        {

        }

        /// <summary>
        /// Uses the same selection as the sales sync, but sends the rows as stock orders. It reads
        /// the third table through the dsOrder just stored.
        /// </summary>
        public void SyncStorInfo(DataSet ds)
        {
            dsOrder = ds;



            DataTable dtSaleInfo = new DataTable();
            dtSaleInfo = (DataTable)this.dgv.DataSource;
            if (dtSaleInfo == null) return;

            this.dtOrder = dtSaleInfo.Clone();
            for (int i = 0; i < dtSaleInfo.Rows.Count; i++)
            {
                if (dtSaleInfo.Rows[i]["选择"].ToString() == "True")
                {
                    dtOrder.ImportRow(dtSaleInfo.Rows[i]);
                    dtOrder.Rows[dtOrder.Rows.Count - 1]["选择"] = "True";
                }
            }

            if (dtOrder == null || dtOrder.Rows.Count == 0) return;
            // dsOrder was set from ds at the top of this method, so this is the same table as
            // ds.Tables[2].
            keJiewuliu.OrderStock_Item(dtOrder, dsOrder.Tables[2]);

            setGridViewDsCallbackS(dtOrder);
        }

        #region
        /// <summary>
        /// 下载进度委托
        /// </summary>
        public event PubDelegate.dDownloadProgress onDownLoadProgress;

        /// <summary>
        /// 下载要显示的信息委托
        /// </summary>
        public event PubDelegate.dDownloadInfo onDownloadInfo;

        /// <summary>
        /// 自定义消息代理，前端会执行委托
        /// 带有从入参的下载消息
        /// </summary>
        public event PubDelegate.dDownloadMsg onDownloadMsg;

        /// <summary>
        /// 同步进度信息
        /// </summary>
        /// <param name="total">总共</param>
        /// <param name="current">当前</param>
        public void SetDownloadProgress(long total, long current)
        { //显示在控制界面中
          //通过Lable显示下载量
            if (onDownLoadProgress != null)
            {
                // Passes keJiewuliu's counts on unchanged. For example, total 10 and current 3
                // reach the front end as 10 and 3.
                onDownLoadProgress(total, current);
            }
        }

        /// <summary>
        /// Handler hooked to keJiewuliu.onDownloadInfo. It passes the text on, and the text is
        /// dropped when nobody listens.
        /// </summary>
        public void SetDownloadInfo(string str)
        {
            if (onDownloadInfo != null)
            {
                onDownloadInfo(str);
            }
        }

        /// <summary>
        /// 自定义消息代理，前端会执行委托
        /// 带有从入参的下载消息
        /// </summary>
        /// <param name="str"></param>
        public void SetDownloadMsg(string str)
        {
            if (onDownloadMsg != null)
            {
                onDownloadMsg(str);
            }
        }
        #endregion

        #region 设置GridViewDs中的表格

        /// <summary>
        /// Receives the table of rows just sent. The sync methods raise it after each run that
        /// found ticked rows.
        /// </summary>
        public event PubDelegate.dSetGridViewDsCallbackS setGridViewDsCallbackS;

        /// <summary>
        /// Null-checked way to raise the grid event, used by SyncProductInfo.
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
