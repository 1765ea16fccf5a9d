/*
 * Wraps the local T1818 data-access class: each query creates a fresh data-access object, returns
 * its DataSet and copies that object's error text into Err. Err therefore reflects only the most
 * recent call.
 */
using System.Data;

namespace PelnoTix.Localhost.BLL
{
    public class WFPUSER_T1818LocalhostBLL
    {
        /// <summary>
        /// 错误信息
        /// </summary>
        private string err = "";
        /// <summary>
        /// 错误信息
        /// </summary>
        public string Err
        {
            set { err = value; }
            get { return err; }
        }
        public WFPUSER_T1818LocalhostBLL()
        {

        }

        /// <summary>
        /// 获取编辑模块数据
        /// </summary>
        /// <returns></returns>
        public DataSet SelectEditModelData()
        {
            DataSet myds = new DataSet();
            PelnoTix.Localhost.DAL.WFPUSER_T1818LocalhostDAL myT1818 = new PelnoTix.Localhost.DAL.WFPUSER_T1818LocalhostDAL();


            // The empty DataSet created above is replaced here, so the method returns exactly what
            // the data-access call returns.
            myds = myT1818.SelectEditModelData();
            Err = myT1818.err;

            return myds;
        }


        /// <summary>
        /// 获取单据打印数据
        /// </summary>
        /// <param name="ac0018"></param>
        /// <returns></returns>
        public DataSet SelectPrintBillData(string ac0018)
        {
            DataSet myds = new DataSet();
            PelnoTix.Localhost.DAL.WFPUSER_T1818LocalhostDAL myT1818 = new PelnoTix.Localhost.DAL.WFPUSER_T1818LocalhostDAL();

            myds = myT1818.SelectPrintBillData(ac0018);
            // Err is overwritten on every call, so an earlier error text is lost once another
            // query runs.
            Err = myT1818.err;

            return myds;
        }


    }
}
