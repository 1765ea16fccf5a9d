/*
 * Reads and writes local order headers through the local DAL, building on the shared base BLL.
 * InsertT0404 hands the inherited modelt0404 to the DAL. GetLatestT0404 rebuilds the account's
 * last order as a prefilled model and, when the local read succeeds, asks the server for a new
 * order number and the password-check flag. Err is refreshed from the DAL after insert and delete.
 */
using System;
using WFPPublic;
using PelnoTix.Localhost.DAL;
using System.Data;
using System.Windows.Forms;
using TALVENO.MODEL;

namespace PelnoTix.Localhost.BLL
{
    public class WFPUSER_T0404LocalhostBLL : TALVENO.Localhost.BLL.WFPUSER_T0404LocalhostBLL
    {
        public WFPUSER_T0404LocalhostBLL()
        { }
        public WFPUSER_T0404LocalhostBLL(WFPUSER_T0404Model model)
            : base(model)
        {}

        /// <summary>
        /// 根据订单号和订货日期查询出订单表的信息
        /// </summary>
        /// <param name="_ac0018">订单编号</param>
        /// <param name="_dateFrom">订货日期1</param>
        /// <param name="_dateTo">订货日期2</param>
        /// <returns>订单信息</returns>
        public DataTable GetOrdersT0404(string _ac0018, string _dateFrom, string _dateTo)
        {
            PelnoTix.Localhost.DAL.WFPUSER_T0404LocalhostDAL dal = new PelnoTix.Localhost.DAL.WFPUSER_T0404LocalhostDAL();
            return dal.GetOrdersT0404(_ac0018, _dateFrom, _dateTo);
        }

        /// <summary>
        /// 插入实体类中的数据到订单发票表
        /// </summary>
        public void InsertT0404()
        {
            WFPUSER_T0404LocalhostDAL dal = new WFPUSER_T0404LocalhostDAL(modelt0404);
            dal.InsertT0404();
            // Err copies the DAL's error after the insert, so an empty Err means the DAL reported
            // no failure.
            this.Err = dal.err;
        }

        /// <summary>
        /// 获取此登录账号下的最新订单信息
        /// </summary>
        /// <param name="user">登录账号</param>
        /// <returns>最新订单</returns>
        public WFPUSER_T0404Model GetLatestT0404(string user)
        {
            WFPUSER_T0404Model model = new WFPUSER_T0404Model();
            WFPUSER_T0404LocalhostDAL dal = new WFPUSER_T0404LocalhostDAL();
            DataTable dt = dal.GetLatestT0404(user);
            // When the DAL reports an error, a blank model is returned and the server call is
            // skipped.
            if (string.IsNullOrEmpty(dal.err))
            {
                // Only exactly one row counts as a previous order; zero rows or more than one fall
                // through to the first-order branch.
                if (dt.Rows.Count == 1)//如果数据库返回一行数据
                {
                    //上一条订单
                    DataRow dr = dt.Rows[0];
                    model.AC0018 = dr["订单编号"].ToString();
                    model.EC0139 = dr["分销商编号"].ToString();
                    model.AD0502 = dr["分销商等级"].ToString();
                    model.TC0114 = dr["下单员"].ToString();
                    model.AC0016 = dr["仓库编号"].ToString();
                    model.AC0020 = dr["收货人"].ToString();
                    model.EC0514 = dr["收货人手机"].ToString();
                    model.EC0141 = dr["电话"].ToString();
                    model.ED1000 = dr["省"].ToString();
                    model.EC0142 = dr["地址"].ToString();
                    model.EC0516 = dr["邮编"].ToString();
                    model.AD0006 = dr["快递公司"].ToString();
                    model.AC0543 = dr["买家ID"].ToString();
                    model.AD0527 = dr["店铺代码"].ToString();
                    model.TC0359 = dr["业务员"].ToString();
                    // An empty date cell, including DBNull, whose text is empty, falls back to the
                    // current time.
                    model.EQ0722 = Convert.ToDateTime(dr["订货日期"].ToString() == "" ? DateTime.Now : dr["订货日期"]);

                    bool b = true;
                    // Config.showOutofStock is passed by ref, so this server call can change that
                    // shared setting. b starts true and becomes IsCheckPwd.
                    string orderAC0018 = new TALVENO.Server.BLL.WFPUSER_T0404ServerBLL().SelectNewOrderAC0018(ref Config.showOutofStock, ref b);
                    model.IsCheckPwd = b;
                }
                else//如果是第一次下单
                {
                    string orderAC0018 = "";
                    bool b = true;
                    orderAC0018 = new TALVENO.Server.BLL.WFPUSER_T0404ServerBLL().SelectNewOrderAC0018( ref Config.showOutofStock, ref b);
                    model.IsCheckPwd = b;
                    string s = "";
                    // If the server returns an empty number, the order number falls back to a
                    // value starting with loc.
                    model.AC0018 = (orderAC0018 == "" ? "loc" + s : orderAC0018);
                }
            }
            return model;
        }

        /// <summary>
        /// 根据订货员返回所有的订单编号
        /// </summary>
        /// <param name="tc0018"></param>
        /// <returns></returns>
        public DataTable GetAC0018(string tc0018)
        {
            WFPUSER_T0404LocalhostDAL dal = new WFPUSER_T0404LocalhostDAL();
            return dal.GetAC0018(tc0018);
        }

        /// <summary>
        /// 删除订单根据订单编号
        /// </summary>
        /// <param name="_ac0018">订单编号</param>
        public void DeleteLocalOrderByAC0018(String _ac0018)
        {
            WFPUSER_T0404LocalhostDAL dal = new WFPUSER_T0404LocalhostDAL();
            dal.DalDeleteOrderByAC0018(_ac0018);
            this.Err = dal.err;
        }
    }
}
