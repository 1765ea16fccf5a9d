using System.Collections.Generic;
using System.Data;
using PelnoTix.Server.DAL;

namespace PelnoTix.Server.BLL
{
    /// <summary>
    /// 称重的订单业务层:每次调用新建数据层,Err为本次调用的错误信息
    /// </summary>
    class WFPUSER_T0404ServerBLL
    {
        string err = "";
        public string Err
        {
            get { return err; }
            set
            {
                if (err == value) return;
                err = value;
            }
        }

        /// <summary>
        /// 按扫描单号取订单称重信息(isSelectSame为1时比较与上一单的产品是否相同)
        /// </summary>
        public DataSet GetOrderInforMation(string OrderNo, string UpOrderNo, int isSelectSame)
        {
            WFPUSER_T0404ServerDAL dal = new WFPUSER_T0404ServerDAL();
            DataSet ds = dal.GetParticularOrderInfo(OrderNo, UpOrderNo, isSelectSame);
            err = dal.err;
            return ds;
        }

        /// <summary>
        /// 以指定参数执行指定对象(更新订单重量)
        /// </summary>
        public DataSet UpdateOrderWeightInfo(Dictionary<string, string> _param, string _objName)
        {
            WFPUSER_T0404ServerDAL dal = new WFPUSER_T0404ServerDAL();
            DataSet ds = dal.UpdateOrdereWeightInfo(_param, _objName);
            err = dal.err;
            return ds;
        }

        public DataSet SelectUserNameRanking(string UserName)
        {
            WFPUSER_T0404ServerDAL dal = new WFPUSER_T0404ServerDAL();
            DataSet ds = dal.SelectUserNameRanking(UserName);
            err = dal.err;
            return ds;
        }

        public DataSet AddErrLog(string UserName, string ErrStr, string OrderNum, string WfpIp)
        {
            WFPUSER_T0404ServerDAL dal = new WFPUSER_T0404ServerDAL();
            DataSet ds = dal.AddErrLog(UserName, ErrStr, OrderNum, WfpIp);
            err = dal.err;
            return ds;
        }
    }
}
