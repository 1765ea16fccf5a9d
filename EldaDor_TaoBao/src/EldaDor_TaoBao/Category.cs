/*
 * Downloads a shop's seller categories from Taobao into a DataTable. CategoryInit stores the
 * credentials and API method name from the configuration row in instance fields. GetCategory then
 * makes one RetryApi call with them, parses the seller_cat entries with AddList, and turns known
 * error codes into a readable message. The category table is added to the returned DataSet whether
 * or not the call succeeded.
 */
using DortaRo;
using DortaRo.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
namespace EldaDor_TaoBao
{
    class Category : EdbDataCheck
    {

        #region 公共方法

        /// <summary>
        /// 应用ID
        /// </summary>
        string app_key = null;
        /// <summary>
        /// 卖家昵称
        /// </summary>
        string nick = null;
        string session = null;
        string methodName = null;
        ArrayList arr = new ArrayList();
        string secrets = null;

        /// <summary>
        /// 是否是无效密钥
        /// </summary>
        string isInvalidKey = string.Empty;

        private DataTable MyCategoriesList;

        /// <summary>
        /// Passed to AddList as the mapping from category table columns to response fields for each
        /// seller_cat entry.
        /// </summary>
        private static readonly Dictionary<string, string> _categoriesData = new Dictionary<string, string>
        { 
            {"类目编号","cid"},{"父类目编号","parent_cid"},{"类目名称","name"},{"类目类型","type"}
        };

        #endregion

        /// <summary>
        /// 整理请求信息
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public Dictionary<string, string> CategoryInit(DataRow dr, string runbatch)
        {
            base.Set(dr, "下载类目", runbatch);
            Dictionary<string, string> dix = Init.InitCategoryList(dr);
            dix.TryGetValue("secrets", out secrets);
            dix.TryGetValue("app_key", out app_key);
            dix.TryGetValue("session", out session);
            // The API method name comes from the configuration row rather than being fixed in this
            // class.
            dix.TryGetValue("method", out methodName);
            return dix;
        }


        string ver;
        /// <summary>
        /// 下载类目信息
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="runbatch"></param>
        /// <param name="filepath1"></param>
        /// <param name="errmsg"></param>
        /// <returns></returns>
        public DataSet GetCategory(DataRow dr, string runbatch, out string filepath1, out string errmsg)
        {

            // arr and MyCategoriesList are instance state, so both are reset at the start of each
            // call and no rows carry over from an earlier download.
            arr.Clear();

            filepath1 = filepath;
            errmsg = null;



            MyCategoriesList = DataSchemas.SetCategoryDt();
            errmsg = "";



            DataSet retdata = new DataSet();
            Dictionary<string, string> dixInfo = CategoryInit(dr, runbatch);

            // nick is taken from the row's key5 column. Dictionary.Add requires that
            // InitCategoryList has not already put a nick key in the dictionary.
            dixInfo.Add("nick", dr["key5"].ToString());
            string path = "";
            StringBuilder sbData = new StringBuilder("");
            try
            {


                sbData.Append(ElraTec.TaobaoJsonRestClient.RetryApi(dixInfo, "get", methodName, retryMax, secrets, filename, null, null, out path, out isInvalidKey));

                // Success is recognised by any occurrence of "true" in a response longer than 10
                // characters. Anything else goes through the error checks, and a response matching
                // none of them leaves errmsg empty with an empty table.
                if (sbData.ToString().Length > 10 && sbData.ToString().Contains("true"))
                {
                    AddList(MyCategoriesList, sbData.ToString(), "seller_cat", _categoriesData);
                
                }
                else
                {
                    if (sbData.ToString().Contains("isv.invalid-parameter:uid"))
                    {
                        errmsg = "参数：uid无效，格式不对、非法值、越界等";
                    }
                    else if (sbData.ToString().Contains("isv.user-not-exist:invalid-nick"))
                    {
                        errmsg = "根据用户昵称:***查询不到对应的用户信息";
                    }
                    else if (sbData.ToString().Contains("isv.shop-not-exist"))
                    {
                        errmsg = "根据用户找不到店铺";
                    }
                    else if (sbData.ToString().IndexOf("<error_response>") >= 0)
                    {
                        // Inside an error_response, sub_msg is used first. Without it, an empty
                        // 旺旺ID is reported as the missing parameter before falling back to msg and
                        // code.
                        if (sbData.ToString().Contains("<sub_msg>"))
                            errmsg = string.Format("接口调用错误:系统参数{0},{1}错误", DataHelper.GetNodeText(sbData.ToString(), "sub_msg"), DataHelper.GetNodeText(sbData.ToString(), "sub_code"));
                        else
                        if (dr["旺旺ID"].ToString() == string.Empty)
                        {
                            errmsg = "出现接口调用错误，错误参数：nick(旺旺ID)未设置";
                        }
                        else
                            errmsg = "出现其他接口调用错误，错误参数：" + DataHelper.GetNodeText(sbData.ToString(), "msg") + DataHelper.GetNodeText(sbData.ToString(), "code");
                    }
                }
            }
            catch (Exception excep)
            {
                // Exceptions are logged and returned through errmsg, and the table is still added
                // below.
                DortaRo.Common.Log.WriteLogs("淘宝类目管理", "", "淘宝类目下载", "类目下载出错:" + excep.Message, filepath, false);
                errmsg = "类目下载出错:" + excep.Message;
            }
            retdata.Tables.Add(MyCategoriesList);
            return retdata;
        }
    }
}
