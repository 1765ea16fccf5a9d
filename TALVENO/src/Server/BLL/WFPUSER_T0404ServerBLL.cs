using System.Data;
using TALVENO.Server.DAL;

namespace TALVENO.Server.BLL
{
    /// <summary>
    /// 订单主表(WFPUSER_T0404)服务器业务
    /// </summary>
    public class WFPUSER_T0404ServerBLL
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
        /// 时间段内的验货订单
        /// </summary>
        public DataSet SelectInspectionOrder(string startTime, string endTime)
        {
            WFPUSER_T0404ServerDAL dal = new WFPUSER_T0404ServerDAL();
            DataSet ds = dal.SelectInspectionOrder(startTime, endTime);
            err = dal.err;
            return ds;
        }

        /// <summary>
        /// 取新订单编号;同时返回是否显示缺货产品、预付款支付是否验证密码(服务器没有回答时两者不变)
        /// </summary>
        public string SelectNewOrderAC0018(ref bool showOutofStock, ref bool isCheckPwd)
        {
            WFPUSER_T0404ServerDAL dal = new WFPUSER_T0404ServerDAL();
            DataSet ds = dal.SelectNewOrderAC0018();
            Err = dal.err;
            string ac0018 = "";
            if (string.IsNullOrEmpty(dal.err) && ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
            {
                DataRow row = ds.Tables[1].Rows[0];
                ac0018 = row["订单编号"].ToString();
                showOutofStock = row["显示缺货产品"].ToString() == "1";
                isCheckPwd = row["验证密码"].ToString() == "1";
            }
            return ac0018;
        }

        /// <summary>
        /// 从地址中识别省、市、区(Tables[1]:省,市,区)
        /// </summary>
        public DataSet SelectProvinceCity(string address)
        {
            WFPUSER_T0404ServerDAL dal = new WFPUSER_T0404ServerDAL();
            DataSet ds = dal.SelectProvinceCity(address);
            Err = dal.err;
            return ds;
        }

        /// <summary>
        /// 按订单编号、外部平台编号或快递单号查找收货人信息(Tables[1])
        /// </summary>
        public DataSet SelectUserInfo(string ac0018, string outerNo, string expressNo)
        {
            WFPUSER_T0404ServerDAL dal = new WFPUSER_T0404ServerDAL();
            DataSet ds = dal.SelectUserInfo(ac0018, outerNo, expressNo);
            Err = dal.err;
            return ds;
        }
    }
}
