/*
 * Loads warehouse data sets through WuLiuDs.GetData and binds the second table of each set to the
 * DataGridView given at construction. Each public Get method picks an operation type string and
 * calls one of two private getDataSet overloads. The one-argument overload binds Tables[1] whole;
 * the three-argument overload binds only the rows whose given column equals a given value. Results
 * go into the shared dsOrder and errmsg fields, so each call overwrites what the previous one
 * left. The parameterless constructor leaves dgv as a new, unattached grid and leaves DBSwitch,
 * UserName and wmsType empty.
 */
using System;
using System.Data;
using System.Windows.Forms;


namespace WareHouse
{
    public class ClsGetDataInfo : InterFaceGetInfo
    {
        string DBSwitch = "";
        string UserName = "";
        string wmsType = "";
        string errmsg = "";
        DataGridView dgv = new DataGridView();

        WuLiuDs wuliuds = new WuLiuDs();

        /// <summary>
        /// Holds the set from the latest load. Methods that return a DataSet assign it here, and
        /// the filtered overload writes it directly. After a failed load it can hold null, or a set
        /// with fewer than two tables.
        /// </summary>
        DataSet dsOrder = new DataSet();
        public ClsGetDataInfo(string DBSwitch, string UserName, string wmsType, DataGridView dgv,string storeType)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
            this.wmsType = wmsType;
            this.dgv = dgv; 
        }

        public ClsGetDataInfo()
        { 
        }

        /// <summary>
        /// 获取加载数据
        /// </summary>
        /// <param name="operType"></param>
        /// <returns></returns>
        private DataSet getDataSet(string operType)
        { 
            //加载数据
            dgv.Columns.Clear();
            DataSet ds = new DataSet();
            // The file and warehouse-code arguments are empty, so GetData skips its file upload
            // step. On an error, the text lands in errmsg and GetData returns null.
            ds = wuliuds.GetData("", DBSwitch, UserName, operType, wmsType, "", out errmsg);
            // Tables[1] is the table that gets bound, so at least two tables are needed. A null
            // result or a one-table result makes the method return null without binding anything.
            if (ds!= null && ds.Tables.Count>1)
            {
                dgv.DataSource = ds.Tables[1];
                return ds;
            }
            return null;        
        }

        /// <summary>
        /// 获取加载数据
        /// </summary>
        /// <param name="operType"></param>
        /// <returns></returns>
        private DataSet getDataSet(string operType,string selectCol,string selectValue)
        {
            
            //加载数据
            dgv.Columns.Clear();
            dsOrder = wuliuds.GetData("", DBSwitch, UserName, operType, wmsType, "", out errmsg);
            if (dsOrder == null || dsOrder.Tables.Count < 2)
            {
                return null;
            }

            // Clone copies only the schema, and ImportRow then copies each matching row in. The
            // grid therefore shows a detached, filtered copy, while the returned set keeps all its
            // rows.
            DataTable dt = dsOrder.Tables[1].Clone();
            DataRow dr;
            // Example: GetInOperation passes 出入库类别 and 入库, which builds the filter 出入库类别='入库'.
            // Only rows with that value reach dt.
            DataRow[] rows = dsOrder.Tables[1].Select(selectCol + "='" + selectValue + "'");
            for (int i = 0; i < rows.Length;i++ )
            {
                dr = rows[i];
                dt.ImportRow(dr);
            }
            
            dgv.DataSource = dt;
            // The full unfiltered set is returned, not the filtered table the grid now shows.
            return dsOrder;   
        }
        #region 销售订单
        /// <summary>
        /// 产品信息
        /// </summary>
        public void GetProductInfo()
        {
            getDataSet("同步创建产品");
        }

        /// <summary>
        /// 发货订单
        /// </summary>
        /// <returns></returns>
        public DataSet GetSalesOrderInfo()
        {
            // Stores the one-argument result in dsOrder as well as returning it. A failed load
            // therefore also leaves dsOrder null.
            dsOrder = getDataSet("读取发货订单");
            return dsOrder;
        }

        /// <summary>
        /// 取消订单
        /// </summary>
        public void GetSyncSalesOrderInfo()
        {
            getDataSet("读取发货订单更新");
        }
        #endregion

        #region 出入库订单
        /// <summary>
        /// 获取出入库列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetStorOrderInfo()
        {
            dsOrder = getDataSet("读取出入库单");
            return dsOrder;
        }

        /// <summary>
        /// 获取出入库取消或更新列表
        /// </summary>
        public void GetSyncStorOrderInfo()
        {
            
        }
        /// <summary>
        /// 出入库取消
        /// </summary>
        /// <returns></returns>
        public DataSet GetStorCancelInfo()
        {
            dsOrder = getDataSet("读取入库取消");
            return dsOrder;
        }

        /// <summary>
        /// 退货单
        /// </summary>
        /// <returns></returns>
        public DataSet GetReturnOfGoods()
        {
            // The "rennovan" store type loads with a different operation type string.
            if (PublicCls.storeType == "rennovan")
            {
                dsOrder = getDataSet("读取退货单退货单");
            }
            else
            {
                 dsOrder = getDataSet("读取退货单");
            }
            
            return dsOrder;
        }

        public DataSet GetCancelanorder()
        {
            dsOrder = getDataSet("读取已取消订单");
            return dsOrder;
        }

        /// <summary>
        /// 入库操作
        /// </summary> 
        /// <returns></returns>
        public DataSet GetInOperation()
        {
            return getDataSet("读取出入库单", "出入库类别", "入库");
        }

        /// <summary>
        /// 出库操作
        /// </summary>
        /// <returns></returns>
        public DataSet GetOutOperation()
        {
            // Same operation type as GetInOperation, but it keeps only rows whose 出入库类别 is 出库.
            return getDataSet("读取出入库单", "出入库类别", "出库");
        }

        /// <summary>
        /// 取消订单
        /// </summary>
        public void GetCancelStock()
        {
            getDataSet("读取出入库取消");
        }
        #endregion

        /// <summary>
        /// 获取出入库单
        /// </summary>
        /// <returns></returns>
        public DataSet GetOutInStoreCancel()
        {
            // Uses the same operation type as GetCancelStock, but returns the set instead of
            // dropping it.
            return getDataSet("读取出入库取消");
        }

        /// <summary>
        /// 获取库存
        /// </summary>
        /// <returns></returns>
        public DataSet GetStoreInfo()
        {
            return getDataSet("库存查询");
        }

        /// <summary>
        /// 获取库存
        /// </summary>
        /// <returns></returns>
        public DataSet GetStoreTrueInfo()
        {
            return getDataSet("获取出入库单");
        }
      

    }
}
