/*
 * Base for the server data-access classes: it captures the login user and a client address string,
 * collects parameters in a per-instance dictionary, and flattens them into the string the
 * data-source calls take. Subclasses override only the BizAction overloads they support, and the
 * rest throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
namespace VelraVia.Server.DAL
{
    public abstract class BaseServerDAL
    {
        #region 属性和字段

        protected string loginuser = wfp.classlibrary.WFPConfig.Login_Usr;
        /// <summary>
        /// Host address list and MAC address joined by a space, sent as the WFPIP parameter.
        /// </summary>
        protected string wfpip = wfp.Server.WFPWS_DataSource.GetAddressList() + " " + wfp.Server.WFPWS_DataSource.getMacAddress();

        /// <summary>
        /// Never cleared, so a second BizAction on the same instance re-adds WFPUSER and
        /// Dictionary.Add throws; the BLL classes create a new DAL for each call.
        /// </summary>
        protected Dictionary<string, string> param = new Dictionary<string, string>();

        #endregion

        #region 构造方法

        protected BaseServerDAL()
        {

        }
        #endregion
        #region 方法

        /// <summary>
        /// Each pair becomes "[##]'key','value'" with apostrophes removed from values only; for {A:
        /// "x'y", B: "1"} the result is "[##]'A','xy'[##]'B','1'". An empty dictionary yields an
        /// empty string, and a null value throws on Contains.
        /// </summary>
        protected virtual string BuildParam(Dictionary<string, string> parameter)
        {
            string temp = string.Empty;
            string temp1 = string.Empty;
            foreach (KeyValuePair<string, string> keyValuePair in parameter)
            {
                if (keyValuePair.Value.Contains("'"))
                {
                    temp1 = keyValuePair.Value.Replace("'", "");
                    temp = temp + "[##]'" + keyValuePair.Key + "',";
                    temp = temp + "'" + temp1 + "'";
                    continue;
                }
                temp = temp + "[##]'" + keyValuePair.Key + "',";
                temp = temp + "'" + keyValuePair.Value + "'";
            }
            return temp;
        }

        public virtual DataSet BizAction(string workTableName)
        {
            throw new NotSupportedException();
        }
        public virtual DataSet BizAction(string workTableName, Dictionary<string, string> temp)
        {
            throw new NotSupportedException();
        }

        public virtual DataSet BizAction(string workTableName, Dictionary<string, string> temp,DataSet upSet)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
