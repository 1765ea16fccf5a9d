/*
 * Wraps a data-layer object, created with each instance, and passes three logistics list queries
 * straight through to it, returning its DataTable unchanged; Err only holds error text.
 */
using TALVENO.MODEL;
using TALVENO.Localhost.DAL;
using System.Data;

namespace TALVENO.Localhost.BLL
{
   public class WFPCODE_TD0006LocalhostBLL
    {
        //数据层
        private WFPCODE_TD0006LocalhostDAL Dal = new WFPCODE_TD0006LocalhostDAL();
        /// <summary>
        /// Starts empty; nothing in this class writes it except the Err setter.
        /// </summary>
        private string err = "";

        public string Err
        {
            get { return err; }
            set
            {
                // An equal value returns early, which leaves err exactly as plain assignment
                // would.
                if (err == value)
                {
                    return;
                }
                err = value;
            }
        }

        /// <summary>
        /// 返回物流资料列表
        /// </summary>
        /// <returns></returns>
        public DataTable SelectLogisticsList()
        {
            return Dal.SelectLogisticsList();
        }
        /// <summary>
        /// 返回物流资料列表
        /// </summary>
        /// <returns></returns>
        public DataTable SelectLogisticsListByUserName(string _userName)
        {
            // The user name is passed on unchanged, so null or empty input is left to the data
            // layer.
            return Dal.SelectLogisticsListByUserName(_userName);
        }
        /// <summary>
        /// 返回物流资料列表
        /// </summary>
        /// <returns></returns>
        public DataTable SelectDistributorsLogisticsList()
        {
            return Dal.SelectDistributorsLogisticsList();
        }
    }
}
