using System.Data;
using System.Data.SqlClient;
using TALVENO.Common.WT_USR_T0934;
using TALVENO.Server.BLL;
using TALVENO.Server.DAL;
using QualeNo.Server.DAL;

namespace QualeNo.Server.BLL
{
    /// <summary>
    /// Manages picking carts and their baskets through WFPUSER_T0473ServerDAL. The add methods
    /// report through Err.
    /// </summary>
    public class WFPUSER_T0473ServerBLL
    {
        private string err = "";

        /// <summary>
        /// 错误消息
        /// </summary>
        public string Err
        {
            get { return err; }
            set
            {
                if (this.err == value)
                    return;
                this.err = value;
            }
        }

        /// <summary>
        /// 获取车辆列表
        /// </summary>
        /// <returns>返回ds</returns>
        public System.Data.DataSet GetCarList()
        {
            WFPUSER_T0473ServerDAL WFPUSER_T0473DAL = new WFPUSER_T0473ServerDAL();
            System.Data.DataSet ds = WFPUSER_T0473DAL.GetCarList();

            this.Err = WFPUSER_T0473DAL.err;
            return ds;
        }
        /// <summary>
        /// 添加车辆
        /// </summary>
        /// <param name="carName">车辆名</param>
        /// <param name="carCode">车辆编码</param>
        /// <returns></returns>
        public void AddCar(string carName, string carCode)
        {
            WFPUSER_T0473ServerDAL WFPUSER_T0473DAL = new WFPUSER_T0473ServerDAL();
            WFPUSER_T0473DAL.AddCar(carName, carCode);

            this.Err = WFPUSER_T0473DAL.err;
        }

        /// <summary>
        /// 添加篮子
        /// </summary>
        /// <param name="basketName"></param>
        /// <param name="basketCode"></param>
        /// <param name="carID"></param>
        /// <returns></returns>
        public void AddBasket(string basketName, string basketCode, string carID)
        {
            WFPUSER_T0473ServerDAL WFPUSER_T0473DAL = new WFPUSER_T0473ServerDAL();
            // carID is a string; the basket is tied to the cart by this value.
            WFPUSER_T0473DAL.AddBasket(basketName, basketCode, carID);

            this.Err = WFPUSER_T0473DAL.err;
        }

        /// <summary>
        /// 删除选中的车辆
        /// </summary>
        /// <param name="dt"></param>
        public void DeleteCar(System.Data.DataTable dt)
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            ds.Tables.Add(dt.Copy());
            WFPUSER_T0473ServerDAL WFPUSER_T0473DAL = new WFPUSER_T0473ServerDAL();
            // Err is updated here with the result of this delete.
            WFPUSER_T0473DAL.DeleteCar(ds);

            this.Err = WFPUSER_T0473DAL.err;
        }

        /// <summary>
        /// 删除选中的篮子
        /// </summary>
        /// <param name="dt"></param>
        public void DeleteBasket(System.Data.DataTable dt)
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            ds.Tables.Add(dt.Copy());
            WFPUSER_T0473ServerDAL WFPUSER_T0473DAL = new WFPUSER_T0473ServerDAL();
            // As with DeleteCar, Err is refreshed after this call.
            WFPUSER_T0473DAL.DeleteBasket(ds);

            this.Err = WFPUSER_T0473DAL.err;
        }
    }

}
