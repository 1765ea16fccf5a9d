/*
 * Forwards a single-number calculation request to GenerateNumberServerDAL with a fixed work-table
 * name, trims the string inputs, and returns the DAL's DataSet with its error text in strErr.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using TALVENO.Server.BLL;
using TALVENO.Server.DAL;

namespace QualeNo.Server.BLL
{
    public class GenerateNumberServerBLL
    {
        //单个计算
        private string WorkTableName = "WT_USR_T0934_08";//单个计算(一条)

        public System.Data.DataSet CalculateSingleNumber(string cobKuaidi, string txtCode, string cboType, string chkReplace, System.Data.DataTable dt_billOrder, ref string strErr, string orderType)
        {
            try
            {
                QualeNo.Server.DAL.GenerateNumberServerDAL dal = new QualeNo.Server.DAL.GenerateNumberServerDAL();
                // Trim throws on a null argument; the catch then puts the message in strErr and
                // the method returns null.
                System.Data.DataSet ds = dal.CalculateSingleNumber(this.WorkTableName, cobKuaidi.Trim(), txtCode.Trim(), cboType.Trim(), chkReplace.Trim(), dt_billOrder, ref strErr, orderType);
                // Replaces whatever the DAL wrote through the ref argument with its err field.
                strErr = dal.err;
                return ds;
            }
            catch (System.Exception ex)
            {
                strErr = ex.Message;
            }
            return null;
        }
    }

}
