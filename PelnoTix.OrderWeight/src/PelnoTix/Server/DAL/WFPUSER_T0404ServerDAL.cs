/*
 * Data access for order weighing. Each method fills the inherited parm collection with named
 * values and runs one named server object through WTSelectDataSet, which returns a DataSet. The
 * methods update an order's weight, staff and packaging, look up an order by tracking number,
 * check a packer's permission, fetch the weighing ranking, log errors and compare a scanned number
 * with the API order number. Keys are sent exactly as written, so renaming a key changes what the
 * server receives.
 */
using System.Collections.Generic;
using System.Data;
using TALVENO.Server.DAL;

namespace PelnoTix.Server.DAL
{
    class WFPUSER_T0404ServerDAL:DataConnectionServerDAL
    { 
        #region 更新订单重量信息
        /// <summary>
        /// 更新订单重量、称重员、打包员及包材信息
        /// </summary>
        /// <param name="OrderNo">快递单号</param>
        /// <returns>订单数据</returns>
        public DataSet UpdateOrdereWeightInfo(string OrderNo,string weight, string WeightMembers, string MembersPackage
            , string strBarcode, string strProductID, string strProductName, string strPurchasePrice, string strSalesPrice
            , string isAddPackagings)
        {
            parm.Add("OrderNo", OrderNo);
            parm.Add("OrderWeight", weight);
            parm.Add("秤重员", WeightMembers);
            parm.Add("打包员", MembersPackage);
            //更新package
            parm.Add("包材条形码", strBarcode);
            parm.Add("包材明细编号", strProductID);
            parm.Add("包材名称", strProductName);
            parm.Add("包材进货价", strPurchasePrice);
            parm.Add("包材销售价", strSalesPrice);
            // isAddPackagings is already a string, so ToString returns the same text; null here
            // throws NullReferenceException.
            parm.Add("添加多个包材",isAddPackagings.ToString());
            return this.WTSelectDataSet("WT_USR_T1008_22");
        }


        /// <summary>
        /// 以指定参数执行指定对象
        /// </summary>
        /// <param name="_param">参数</param>
        /// <param name="_objName">对象名称</param>
        /// <returns>数据</returns>
        public DataSet UpdateOrdereWeightInfo(Dictionary<string,string> _param,string _objName)
        {
            DataSet ds = new DataSet();
            // Replaces parm entirely instead of adding to it, so the caller's dictionary supplies
            // every parameter and _objName chooses which server object runs.
            parm = _param;
            ds = this.WTSelectDataSet(_objName);
            return ds;
        }

        #endregion


        #region 获取特定订单信息
        /// <summary>
        /// 输入快递单号获取快递信息
        /// </summary>
        /// <param name="OrderNo">快递单号</param>
        /// <returns>订单数据</returns>
        public DataSet GetParticularOrderInfo(string OrderNo,string UpOrderNo,int isSelectSame)
        {
            parm.Add("快递单号", OrderNo.ToString());
            parm.Add("UpOrderNo", UpOrderNo.ToString());
            // isSelectSame is sent as decimal text: for example, 1 becomes "1". OrderNo and
            // UpOrderNo must not be null because ToString is called on them.
            parm.Add("isOrderSame", isSelectSame.ToString());
            return this.WTSelectDataSet("WT_USR_T1008_01");
        }
        #endregion

        #region 判断打包员是否有权限
        public DataSet SelectUserNameLegal(string UserName,string UserNameInfo)
        {
            parm.Add("WFPUSER", UserName.ToString());
            parm.Add("UserNameInfo", UserNameInfo.ToString());
            return this.WTSelectDataSet("WT_USR_T1008_19");
        }
        #endregion

        #region 获取我的称重排名
        /// <summary>
        /// 获取我的称重排名
        /// </summary>
        /// <param name="UserName"> 登录用户ID</param>
        public DataSet SelectUserNameRanking(string UserName)
        {
            parm.Add("UserName", UserName.ToString());
            return this.WTSelectDataSet("WT_USR_T1008_23");
        }
        #endregion

        #region 添加错误日志
        /// <summary>
        /// 添加错误日志
        /// </summary>
        /// <param name="UserName">登录人员</param>
        /// <param name="ErrStr">错误信息</param>
        /// <param name="OrderNum">订单编号</param>
        /// <param name="WfpIp">Ip地址</param>
        public DataSet AddErrLog(string UserName, string ErrStr, string OrderNum, string WfpIp)
        {
            parm.Add("WFPUSER", UserName);
            parm.Add("错误信息", ErrStr);
            parm.Add("订单编号", OrderNum);
            parm.Add("WFPIP", WfpIp);
            return this.WTSelectDataSet("WT_USR_T1008_26");
        }
        #endregion

        #region 扫描单与API订单号是否一致
        public DataSet OrderAndOrderNo(string OrderSm)
        {
            parm.Add("扫描单单号", OrderSm);
            return base.WTSelectDataSet("WT_USR_T1008_28");
        }

        #endregion
    }
}
