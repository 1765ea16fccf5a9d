using System.Data;
using TALVENO.Localhost.DAL;

namespace TALVENO.Localhost.BLL
{
    /// <summary>
    /// 省市(WFPUSER_T1121)
    /// </summary>
    public class WFPUSER_T1121LocalhostBLL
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
        /// 行政区划(Objname,objjc)
        /// </summary>
        public DataTable SelectAdministrativeDivision()
        {
            WFPUSER_T1121LocalhostDAL dal = new WFPUSER_T1121LocalhostDAL();
            DataTable dt = dal.SelectAdministrativeDivision();
            Err = dal.err;
            return dt;
        }
    }
}
