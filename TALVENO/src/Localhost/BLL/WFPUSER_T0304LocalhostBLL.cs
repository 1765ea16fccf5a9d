/*
 * Holds a WFPUSER_T0404Model and answers product and suit queries for it. It chooses between
 * administrator and distributor data-layer queries by whether the model's EC0139, lowercased,
 * contains edb_a, ecj_a, edb_b or ecj_b. The price method writes results back into the model's
 * T0408 lines. Product and suit listings fetch a condition string from the server-side business
 * object on every call. Counts, lookups and deletes pass straight through to the data layer.
 */
using System;
using System.Data;
using TALVENO.Localhost.DAL;
using TALVENO.MODEL;
using TALVENO.Server.BLL;
using TALVENO.Helper;

namespace TALVENO.Localhost.BLL
{
    public class WFPUSER_T0304LocalhostBLL
    {
        //数据层
        private WFPUSER_T0304LocalhostDAL Dal;
        private string err = "";

        public string Err
        {
            get { return err; }
            set
            {
                if (err == value)
                {
                    return;
                }
                err = value;
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="modelt0404"></param>
        public WFPUSER_T0304LocalhostBLL(WFPUSER_T0404Model modelt0404)
        {
           // The same model goes to the data-layer object and into the field, so changes made here
           // through T0408 are visible to the caller's model.
           Dal = new WFPUSER_T0304LocalhostDAL(modelt0404);
           this.modelt0404 = modelt0404;
          
        }
        /// <summary>
        /// The model field keeps its initializer's new instance, which these methods read EC0139
        /// and other fields from.
        /// </summary>
        public WFPUSER_T0304LocalhostBLL()
        {
            Dal = new WFPUSER_T0304LocalhostDAL();
        }

 
        WFPUSER_T0404Model modelt0404 = new WFPUSER_T0404Model();
        public void CalculateProductGradePrice()
        {
            DataTable dt = new DataTable();
            for (int i = 0; i < modelt0404.T0408.Count; i++)
            {
                // ToLower makes the role test case-insensitive, so "EDB_A1" takes the
                // administrator branch, priced by TC0348; others are priced by AD0502. Each line
                // is queried by its own TC0013.
                if (modelt0404.EC0139.ToLower().IndexOf("edb_a") >= 0 || modelt0404.EC0139.ToLower().IndexOf("ecj_a") >= 0
                    || modelt0404.EC0139.ToLower().IndexOf("edb_b") >= 0 || modelt0404.EC0139.ToLower().IndexOf("ecj_b") >= 0)////管理员登录
                {
                    dt = Dal.SelectAProductCustomerGradePrice(modelt0404.TC0348, modelt0404.T0408[i].TC0013);
                }
                else//分销商登录
                {
                    dt = Dal.SelectAProductDistributorGradePrice(modelt0404.AD0502, modelt0404.T0408[i].TC0013);
                }
                // When the query finds no row, the line keeps its previous TM0030 and AM0024;
                // otherwise both get the same first cell.
                if (dt.Rows.Count > 0)
                {
                    modelt0404.T0408[i].TM0030 = Convert.ToDecimal(dt.Rows[0][0]);
                    modelt0404.T0408[i].AM0024 = Convert.ToDecimal(dt.Rows[0][0]);
                }
            }
        }
        /// <summary>
        /// 返回全部商品及其附加信息
        /// </summary>
        /// <returns>商品的全部信息</returns>
        public DataTable SelectAllProductInfo()
        {
            return Dal.SelectAllProductInfo();
        }
        /// <summary>
        /// 返回全部套装及其附加信息
        /// </summary>
        /// <returns>套装的全部信息</returns>
        public DataTable SelectAllSuitInfo()
        {
            return Dal.SelectAllSuitInfo();
        }
        /// <summary>
        /// 根据过滤条件查询满足的产品记录数
        /// </summary>
        /// <returns></returns>
        public int SelectProductRowCount(string filter,string cpfl)
        {
            int num = 0;
            DataTable dt = new DataTable();
            dt = Dal.SelectProductRowCount(filter,cpfl);
            // The result is 0 when the data layer reports an error or returns no rows.
            if (string.IsNullOrEmpty(Dal.err))
            {
                if (dt.Rows.Count > 0)
                {
                    num = Convert.ToInt32(dt.Rows[0][0]);
                }
            }
            return num;
        }
        /// <summary>
        /// 查询商品信息
        /// </summary>
        /// <param name="page_size"></param>
        /// <param name="page_num"></param>
        /// <param name="showOutofStock"></param>
        /// <returns></returns>
        public DataTable SelectProductInfo(int page_size, int page_num, bool showOutofStock)
        {
            // The condition is fetched from the server on every listing call before the role check
            // picks the data-layer query.
            string condition = SelectConstions();
            DataTable dt = new DataTable();
            if (modelt0404.EC0139.ToLower().IndexOf("edb_a") >= 0 || modelt0404.EC0139.ToLower().IndexOf("ecj_a") >= 0 
                 || modelt0404.EC0139.ToLower().IndexOf("edb_b") >= 0 || modelt0404.EC0139.ToLower().IndexOf("ecj_b") >= 0)////管理员登录
            {
                dt = Dal.SelectAdminiProductInfo(page_size, page_num, showOutofStock, condition);
            }
            else
            {
                dt = Dal.SelectDistributorProductInfo(page_size, page_num, showOutofStock, condition);
            }
            return dt;                
        }
        /// <summary>
        /// 查询我的查询列
        /// </summary>
        /// <returns></returns>
        public string SelectConstions()
        {
            string condition = "";
            //查询产品自定义字段   
            WFPUSER_T0304ServerBLL p = new WFPUSER_T0304ServerBLL();
            DataSet ds = p.SelectCustomColumn();
            if (string.IsNullOrEmpty(p.Err))
            {
                // Only the first cell of the second table is used; a null set, a single table or
                // an empty second table leaves the condition "".
                if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                {
                    condition = ds.Tables[1].Rows[0][0].ToString();
                }
            }
            return condition;
        }
        /// <summary>
        /// 根据过滤条件查询满足的产品套装数
        /// </summary>
        /// <returns></returns>
        public int SelectSuitRowCount(string filter, string tzfl)
        {
            int num = 0;
            DataTable dt = Dal.SelectSuitRowCount(filter,tzfl);
            if (string.IsNullOrEmpty(Dal.err))
            {
                // Unlike the product count, this requires exactly one row; zero or several rows
                // give 0.
                if (dt.Rows.Count == 1)
                {
                    num = Convert.ToInt32(dt.Rows[0][0]);
                }
            }
            return num;
        }
        /// <summary>
        /// 查询套装产品Sql信息
        /// </summary>
        /// <param name="page_num"></param>
        /// <param name="showOutofStock"></param>
        /// <returns></returns>
        public DataTable SelectSuitInfo(int page_size, int page_num, bool showOutofStock)
        {
            string condition = SelectConstions();
            // Suits use one data-layer query for every role, with the same server condition as
            // products.
            return Dal.SelectSuitInfo(page_size, page_num, showOutofStock, condition);
        }
        /// <summary>
        /// 获得单条商品条码信息
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable GetProductInfo(string barcode)
        {
            return Dal.GetProductInfo(barcode);
        }
        /// <summary>
        /// 查询产品自定义列信息
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable GetProductCustomColumns(string barcode)
        {
            return Dal.GetProductCustomColumns(barcode);
        }
        /// <summary>
        /// 获得单条套装产品信息
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable GetTZProductInfo(string barcode)
        {
            return Dal.GetTZProductInfo(barcode);
        }
        /// <summary>
        /// 获得套装产品组合信息
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable GetTZProductInfos(string barcode)
        {
            return Dal.GetTZProductInfos(barcode);
        }
        /// <summary>
        /// 查询商品清除数据(商品条码)
        /// </summary>
        /// <returns></returns>
        public DataTable GetProductDetailNumber()
        {
            return Dal.GetProductDetailNumber();
        }
        /// <summary>
        /// 查询商品清除数据(商品编号)
        /// </summary>
        /// <returns></returns>
        public DataTable GetProductlNumber()
        {
            return Dal.GetProductNumber();
        }
        /// <summary>
        /// 删除商品条码
        /// </summary>
        /// <returns></returns>
        public int DeleteProductDetailNumber(string constions)
        {
            // The constions string is passed unchanged, and the returned int is whatever the data
            // layer reports.
            return Dal.DeleteProductDetailNumber(constions);
        }
        /// <summary>
        /// 删除商品编号
        /// </summary>
        /// <returns></returns>
        public int DeleteProductNumber(string constions)
        {
            return Dal.DeleteProductNumber(constions);
        }
        /// <summary>
        /// 查询要删除的产品的ObjId
        /// </summary>
        /// <returns></returns>
        public DataTable SelectProductObjid()
        {
            return Dal.SelectProductObjid();
        }
        /// <summary>
        /// 删除产品的ObjId
        /// </summary>
        /// <returns></returns>
        public int DeleteProductObjid(string constions)
        {
            return Dal.DeleteProductObjid(constions);
        }
    }
}
