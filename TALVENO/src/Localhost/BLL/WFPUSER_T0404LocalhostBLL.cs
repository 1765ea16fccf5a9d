using TALVENO.MODEL;

namespace TALVENO.Localhost.BLL
{
    /// <summary>
    /// 本地订单主表(WFPUSER_T0404)业务基类,持有当前订单实体
    /// </summary>
    public class WFPUSER_T0404LocalhostBLL
    {
        protected WFPUSER_T0404Model modelt0404 = new WFPUSER_T0404Model();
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

        public WFPUSER_T0404LocalhostBLL()
        {
        }

        public WFPUSER_T0404LocalhostBLL(WFPUSER_T0404Model modelt0404)
        {
            this.modelt0404 = modelt0404;
        }
    }
}
