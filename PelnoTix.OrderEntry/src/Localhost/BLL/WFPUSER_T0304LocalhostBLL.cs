/*
 * Looks up products and suits by barcode in the local store, keeping the warehouse number on a
 * model so later lookups can reuse it. SelectProductInfo and SelectSuitInfo write the warehouse
 * into the model's AC0016, and GetProductInfo and GetTZProductInfo read it back, so a select call
 * for the wanted warehouse has to come first. The login account decides between an administrator
 * query and a distributor query for products.
 */
using System;
using System.Data;
using TALVENO.MODEL;
using PelnoTix.Localhost.DAL;

namespace PelnoTix.Localhost.BLL
{
    public class WFPUSER_T0304LocalhostBLL : TALVENO.Localhost.BLL.WFPUSER_T0304LocalhostBLL
    {
        /// <summary>
        /// Starts as a new model of its own, or becomes the caller's instance when the one-argument
        /// constructor is used.
        /// </summary>
        private WFPUSER_T0404Model modelt0404 = new WFPUSER_T0404Model();
        private WFPUSER_T0304LocalhostDAL Dal = new WFPUSER_T0304LocalhostDAL();

        public WFPUSER_T0304LocalhostBLL()
        { }
        public WFPUSER_T0304LocalhostBLL(WFPUSER_T0404Model modelt0404)
            : base(modelt0404)
        {
            this.modelt0404 = modelt0404;
        }

        /// <summary>
        /// 查询商品信息
        /// </summary>
        /// <param name="txm">条形码</param>
        /// <param name="ckbh">仓库编号</param>
        /// <returns></returns>
        public DataTable SelectProductInfo(string txm, string ckbh, string loginUser)
        {
            DataTable dt = new DataTable();

            // This overwrites EC0139 and AC0016 on the model, which may be shared through the
            // constructor. AC0016 is the warehouse the stock lookups below read.
            modelt0404.EC0139 = loginUser;
            modelt0404.AC0016 = ckbh;
            // A case-insensitive substring test on the login. For example, "Zendazo_A01"
            // lowercases to contain zendazo_a and takes the administrator query, while
            // "zendazo_c01" takes the distributor query. A null login throws on ToLower.
            if (modelt0404.EC0139.ToLower().IndexOf("zendazo_a") >= 0 || modelt0404.EC0139.ToLower().IndexOf("ecj_a") >= 0
                || modelt0404.EC0139.ToLower().IndexOf("zendazo_b") >= 0 || modelt0404.EC0139.ToLower().IndexOf("ecj_b") >= 0)
            {
                dt = Dal.SelectAdminiProductInfo(txm, ckbh);
            }
            else
            {
                dt = Dal.SelectDistributorProductInfo(txm, ckbh);
            }
            return dt;
        }

        /// <summary>
        /// 根据条码查询该产品信息
        /// </summary>
        /// <param name="barcode">条码</param>
        /// <returns>该产品信息</returns>
        public DataTable GetProductInfo(string barcode)
        {
            return Dal.GetProductInfo(barcode, modelt0404.AC0016);
        }

        /// <summary>
        /// 扫码查询出套装
        /// </summary>
        /// <param name="barcode">产品编号</param>
        /// <param name="ckbh">仓库编号</param>
        /// <returns></returns>
        public DataTable SelectSuitInfo(string barcode, string ckbh, string loginUser)
        {
            // The warehouse recorded here is the one GetTZProductInfo uses next.
            modelt0404.AC0016 = ckbh;
            return Dal.SelectSuitInfo(barcode, ckbh, loginUser);
        }

        /// <summary>
        /// 查询套装明细不库存直接显示
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable GetTZProductInfo(string barcode)
        {
            return Dal.GetTZProductInfo(barcode, modelt0404.AC0016);
        }

        /// <summary>
        /// Returns true only when the DAL reported no error and returned at least one row; a
        /// reported error gives false even if rows came back.
        /// </summary>
        public bool IsGoodsSuit(string barcode)
        {
            bool bResult = false;
            DataTable dt = new DataTable();
            dt = Dal.GetGoodsSuit(barcode);
            if (string.IsNullOrEmpty(Dal.err))
            {
                if (dt != null && dt.Rows.Count > 0)
                {
                    bResult = true;
                }
            }
            return bResult;
        }
    }
}
