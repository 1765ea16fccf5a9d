using System.Data;
using TALVENO.Localhost.DAL;

namespace TALVENO.Localhost.BLL
{
    /// <summary>
    /// 产品分类(WFPUSER_T1301):选择产品窗口的分类树
    /// </summary>
    public class WFPUSER_T1301LocalhostBLL
    {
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
        /// 普通产品分类(objid,parentid,编码,名称)
        /// </summary>
        public DataTable SelectProductClassification(string ac0016)
        {
            WFPUSER_T1301LocalhostDAL dal = new WFPUSER_T1301LocalhostDAL();
            DataTable dt = dal.SelectClassification(ac0016, "0");
            Err = dal.err;
            return dt;
        }

        /// <summary>
        /// 套装分类(objid,parentid,编码,名称)
        /// </summary>
        public DataTable SelectSuitClassification(string ac0016)
        {
            WFPUSER_T1301LocalhostDAL dal = new WFPUSER_T1301LocalhostDAL();
            DataTable dt = dal.SelectClassification(ac0016, "1");
            Err = dal.err;
            return dt;
        }
    }
}
