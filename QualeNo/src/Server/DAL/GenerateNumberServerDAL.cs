/*
 * Prepares and runs the single-number generation call on a given work table, using the parameter
 * list, upload DataSet, query method and error text inherited from DataConnectionServerDAL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALVENO.Server.DAL;
using System.Data;

namespace QualeNo.Server.DAL
{
    /// <summary>
    /// 生成单号数据操作类
    /// </summary>
    public class GenerateNumberServerDAL : DataConnectionServerDAL
    {
        /// <summary>
        /// 调用 生成单号 存储过程 完成对生成单号的操作
        /// </summary>
        /// <param name="WrokTableName">执行的工作表</param>
        /// <param name="cobKuaidi">快递公司名称</param>
        /// <param name="txtCode">快递单号</param>
        /// <param name="cboType">联想方式</param>
        /// <param name="chkReplace">是否覆盖</param>
        /// <param name="strErr">输出异常说明</param>
        /// <returns>返回联想出来的单号</returns>
        public DataSet CalculateSingleNumber(string WrokTableName, string cobKuaidi, string txtCode, string cboType, string chkReplace, DataTable dt_billOrder, ref string strErr, string orderType)
        {
            try
            {
                // Joins local IP, public IP and host name with a full-width comma "，" into one
                // text value, sent as "ip地址".
                string ipAdderss = TALVENO.Helper.MyHelper.SelectLocalIP() + "，" + TALVENO.Helper.MyHelper.SelectPublicIp() + "，" + TALVENO.Helper.MyHelper.SelectHostName();//按登录用户模拟调用模块，不需要单独传一个用户

                parm.Add("WFPUSER", TALVENO.Helper.EdbPublic.loginuser);
                parm.Add("快递公司", cobKuaidi);
                parm.Add("快递单号", txtCode);
                parm.Add("联想方式", cboType);
                parm.Add("是否覆盖", chkReplace);
                parm.Add("联想排序", orderType);
                parm.Add("ip地址", ipAdderss);

                DataSet ds = new DataSet();
                // Works on a copy so that removing "快递公司名称" does not change the caller's bill
                // table.
                DataTable dt = dt_billOrder.Copy();

                if (dt.Columns.Contains("快递公司名称"))
                {
                    dt.Columns.Remove("快递公司名称");
                }
                ds.Tables.Add(dt);
                // The bill table is placed in updata before the select runs, so the call sends it
                // along with the parameters.
                this.updata = ds;
                // 3选择数据执行操作
                ds = WFP_SYS_ExeWTSelectSQLOut(WrokTableName);
                return ds;
            }
            catch (Exception ex)
            {
                // On an exception the message is appended to the inherited err and the method
                // returns null.
                err += "\r\n联想单号异常：" + ex.Message;
            }
            return null;
        }
    }
}
