using System.Data;

namespace TALVENO.Server.DAL
{
    /// <summary>
    /// 订单主表(WFPUSER_T0404)服务器数据访问
    /// </summary>
    public class WFPUSER_T0404ServerDAL : DataConnectionServerDAL
    {
        /// <summary>
        /// 时间段内的验货订单
        /// </summary>
        public DataSet SelectInspectionOrder(string startTime, string endTime)
        {
            parm.Add("开始时间", startTime);
            parm.Add("结束时间", endTime);
            return this.WTSelectDataSet("WT_USR_T0404_30");
        }

        /// <summary>
        /// 新订单编号及下单开关(显示缺货产品、预付款是否验证密码)
        /// </summary>
        public DataSet SelectNewOrderAC0018()
        {
            return this.WTSelectDataSet("WT_USR_T0906_10");
        }

        /// <summary>
        /// 从地址中识别省、市、区
        /// </summary>
        public DataSet SelectProvinceCity(string address)
        {
            parm.Add("地址", address);
            return this.WTSelectDataSet("WT_USR_T0906_11");
        }

        /// <summary>
        /// 按订单编号、外部平台编号或快递单号查找收货人信息
        /// </summary>
        public DataSet SelectUserInfo(string ac0018, string outerNo, string expressNo)
        {
            parm.Add("订单编号", ac0018);
            parm.Add("外部平台编号", outerNo);
            parm.Add("快递单号", expressNo);
            return this.WTSelectDataSet("WT_USR_T0906_14");
        }
    }
}
