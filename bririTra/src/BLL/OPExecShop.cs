/*
 * Checks a server-supplied list of auto-run shops for a given main account and shop code, and
 * offers helpers that set or remove a key in a dictionary. GetExecShopList reads the second table
 * of the returned DataSet and logs each decision to getTableNull.log under the startup folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using bririTra.DAL;
using bririTra.DEF_Control;
using DortaRo.ApiInterface;
using DortaRo.ApiInterface.JingDong;
using DortaRo.Common;
using wfp.classlibrary;


namespace bririTra.BLL
{
    class OPExecShop : DownInfoHandler
    {
        private DortaRo.DownLoaderInfo downInfo;

        public bool GetExecShopList(string type, string dbname, string shopId)
        {
            bool returnValue = true;
            ClientExecShop cDean = new ClientExecShop();
            try
            {
                DataSet ds1 = cDean.GetExecShopList(type);
                DataTable dt1 = null;
                if (ds1 != null)
                {
                    dt1 = ds1.Tables[1];
                    for (int i = 0; i < dt1.Rows.Count; i++)
                    {
                        // Matching ignores case and trims the table values but not the arguments.
                        // Any match sets the result to false, and the loop keeps going, logging
                        // once per matching row.
                        if (dbname.ToLower() == dt1.Rows[i]["主帐号"].ToString().ToLower().Trim() && shopId.ToLower() == dt1.Rows[i]["店铺编号"].ToString().ToLower().Trim())
                        {
                            returnValue = false;
                            Log.WriteLogs(type, "", "", "主账号和店铺编码相同", System.Windows.Forms.Application.StartupPath + "\\getTableNull.log", false);
                        }
                    }
                }
                else
                {
                    returnValue = true;
                    Log.WriteLogs(type, "", "", "自动执行店铺列表为空", System.Windows.Forms.Application.StartupPath + "\\getTableNull.log", false);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged; returnValue stays true, the same result as when no
                // DataSet comes back.
                Log.WriteLogs(type, "", "", "自动执行店铺列表为空" + ex.ToString(), System.Windows.Forms.Application.StartupPath + "\\getTableNull.log", false);
            }
            return returnValue;
        }

        public void InsertKeyFormDic<T>(IDictionary<string, T> dic, string key, T value)
        {
            if (dic == null) dic = new Dictionary<string, T>();
            // Acts as an upsert: an existing key is overwritten instead of Add throwing on the
            // duplicate.
            if (dic.ContainsKey(key)) dic[key] = value;
            else dic.Add(key, value);
        }

        public void RemoveKeyFormDic<T>(Dictionary<string, T> dic, string key)
        {
            // A null dictionary or an absent key is a no-op.
            if (dic == null) return;
            if (dic.ContainsKey(key)) dic.Remove(key);
        }
    }
}
