/*
 * Passes incremental synchronisation data for the local store down to the local data layer. Each
 * public method takes a table name and a DataTable and forwards both unchanged to the matching DAL
 * method. Every call creates its own DAL instance, and the only state the class keeps is Err, read
 * from that instance.
 */
using System;
using System.Data;

namespace PelnoTix.Localhost.BLL
{
    public class OrderSynchronousDataLocalhostBLL
    {
        /// <summary>
        /// Err has a public setter, so callers can clear it; each sync method overwrites it on
        /// every call.
        /// </summary>
        private string _err;
        public string Err
        {
            get { return _err; }
            set { _err = value; }
        }

        /// <summary>
        /// 增量同步分销商客户级别信息
        /// </summary>
        /// <param name="tablename"></param>
        /// <param name="mytb1"></param>
        public void UpdateCustomerLevelWFPUSER_c1103(String tablename, DataTable mytb1)
        {
            // A fresh DAL object is created per call, so no DAL instance is shared between
            // methods.
            PelnoTix.Localhost.DAL.OrderSynchronousDataLocalhostDAL dal 
                = new PelnoTix.Localhost.DAL.OrderSynchronousDataLocalhostDAL();
            this._err = dal.err;
            dal.UpdateCustomerLevelWFPUSER_c1103(tablename, mytb1);
        }

        /// <summary>
        /// 增量同步客户余额信息
        /// </summary>
        /// <param name="tablename"></param>
        /// <param name="mytb1"></param>
        public void UpdateCustomerBalanceWFPUSER_c1103(String tablename, DataTable mytb1)
        {
            PelnoTix.Localhost.DAL.OrderSynchronousDataLocalhostDAL dal
                = new PelnoTix.Localhost.DAL.OrderSynchronousDataLocalhostDAL();
            this._err = dal.err;
            dal.UpdateCustomerLevelWFPUSER_c1103(tablename, mytb1);
        }

        /// <summary>
        /// 增量同步客户级别价格
        /// </summary>
        /// <param name="dtName"></param>
        /// <param name="dt"></param>
        public void UpdateCustomerLevelPriceWFPUSER_T0314(String dtName, DataTable dt)
        {
            PelnoTix.Localhost.DAL.OrderSynchronousDataLocalhostDAL dal
                = new PelnoTix.Localhost.DAL.OrderSynchronousDataLocalhostDAL();
            this._err = dal.err;
            dal.UpdateCustomerLevelPriceWFPUSER_T0314(dtName, dt);
        }

        /// <summary>
        /// 产品价格
        /// </summary>
        /// <param name="dtName"></param>
        /// <param name="dt"></param>
        public void UpdateProductPriceWFPUSER_T0304(String dtName, DataTable dt)
        {
            // Price rows pass straight through; neither the name nor the table is inspected or
            // validated here.
            PelnoTix.Localhost.DAL.OrderSynchronousDataLocalhostDAL dal
                = new PelnoTix.Localhost.DAL.OrderSynchronousDataLocalhostDAL();
            this._err = dal.err;
            dal.UpdateProductPriceWFPUSER_T0304(dtName, dt);
        }

        /// <summary>
        /// 删除套装
        /// </summary>
        /// <param name="tablename"></param>
        /// <param name="mytb1"></param>
        public void DeleteRowsWFPUSER_T0310(String tablename, DataTable mytb1)
        {
            // The rows in mytb1 are handed over for deletion as given, with no filtering at this
            // level.
            PelnoTix.Localhost.DAL.OrderSynchronousDataLocalhostDAL dal
                = new PelnoTix.Localhost.DAL.OrderSynchronousDataLocalhostDAL();
            this._err = dal.err;
            dal.DeleteRowsWFPUSER_T0310(tablename, mytb1);
        }

        /// <summary>
        /// 更新套装
        /// </summary>
        /// <param name="tablename"></param>
        /// <param name="mytb1"></param>
        public void UpdateWFPUSER_T0310(String tablename, DataTable mytb1)
        {
            PelnoTix.Localhost.DAL.OrderSynchronousDataLocalhostDAL dal
                = new PelnoTix.Localhost.DAL.OrderSynchronousDataLocalhostDAL();
            this._err = dal.err;
            dal.UpdateWFPUSER_T0310(tablename, mytb1);
        }
    }
}
