/*
 * Downloads a shop's category list through the remote JSON client and returns it as a DataSet with
 * one table. GetCategory first calls CategoryInit, which runs the inherited Set and copies the
 * secret, app key, session and method name into fields that the later RetryApi call reads, so the
 * two must run in that order. A reply that passes the success test goes to the inherited AddList
 * with the heading map below. Any other reply is turned into a Chinese message in errmsg, and the
 * table, possibly empty, is returned either way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DortaRo;
using System.Windows.Forms;
using System.Web;
using DortaRo.Common;
using System.Xml.Serialization;
using ElraTec;
using System.Data;
using System.Collections;

//淘宝类目
namespace ElraTec
{
    class Category:DortaRo.ZendazoDataCheck
    {
        private string ver;
        private DataTable MyCategoriesList;

        /// <summary>
        /// Pairs each Chinese column heading with the response field name (cid, parent_cid, name,
        /// type) that AddList reads under the seller_cat node.
        /// </summary>
        private static readonly Dictionary<string, string> _categoriesData = new Dictionary<string, string>
                                                                      {
                                                                          {"类目编号", "cid"},
                                                                          {"父类目编号", "parent_cid"},
                                                                          {"类目名称", "name"},
                                                                          {"类目类型", "type"}
                                                                      };

        private string app_key = null;
        private string nick = null;
        private string session = null;
        private string methodName = null;
        private ArrayList arr = new ArrayList();
        private string secrets = null;
        string isInvalidKey = string.Empty;

        /// <summary>
        /// Must run before the API call: it sets the inherited state through Set with this task
        /// name and fills secrets, app_key, session and methodName, and a key missing from Init's
        /// dictionary leaves its field null.
        /// </summary>
        public Dictionary<string, string> CategoryInit(DataRow dr, string runbatch)
        {
            base.Set(dr, "下载类目", runbatch);
            Dictionary<string, string> dic = Init.InitCategoryList(dr);
            dic.TryGetValue("secrets", out secrets);
            dic.TryGetValue("app_key", out app_key);
            dic.TryGetValue("session", out session);
            dic.TryGetValue("method", out methodName);
            return dic;
        }

        public DataSet GetCategory(DataRow dr, string runbatch, out string filepath1, out string errmsg)
        {
            arr.Clear();
            filepath1 = filepath;
            errmsg = null;
            // A new table is created on each call, so rows from an earlier call on the same
            // instance are not returned again.
            MyCategoriesList = DataSchemas.SetCategoryDt();
            errmsg = "";
            DataSet reds = new DataSet();
            Dictionary<string, string> dic = CategoryInit(dr, runbatch);
            dic.Add("nick", dr["key5"].ToString());
            String response = "";
            StringBuilder restultsSb = new StringBuilder("");
            try
            {
                restultsSb.Append(TaobaoJsonRestClient.RetryApi(dic, "get", methodName, retryMax, secrets, filename, null, null, out response, out isInvalidKey));
                // Success means a reply longer than 10 characters that contains the text true
                // anywhere; a shorter reply falls through to the error branches even if it
                // contains true.
                if (restultsSb.ToString().Length > 10 && restultsSb.ToString().Contains("true"))
                {
                    AddList(MyCategoriesList, restultsSb.ToString(), "seller_cat", _categoriesData);
                }
                else
                {
                    // The checks run in this order and the first matching substring sets errmsg; a
                    // reply that matches none of them and has no <error_response> leaves errmsg
                    // empty, and the caller gets an empty table with no message.
                    if (restultsSb.ToString().Contains("isv.invalid-parameter:uid"))
                    {
                        errmsg = "参数：uid无效，格式不对、非法值、越界等";
                    }
                    else if (restultsSb.ToString().Contains("isv.user-not-exist:invalid-nick"))
                    {
                        errmsg = "根据用户昵称:***查询不到对应的用户信息";
                    }
                    else if (restultsSb.ToString().Contains("isv.shop-not-exist"))
                    {
                        errmsg = "根据用户找不到店铺";
                    }
                    else
                    {
                        if (restultsSb.ToString().IndexOf("<error_response>") >= 0)
                        {
                            if (restultsSb.ToString().Contains("<sub_msg>"))//错误信息
                            {
                                errmsg = string.Format("接口调用错误:系统参数{0},{1}错误", DataHelper.GetNodeText(restultsSb.ToString(), "sub_msg"), DataHelper.GetNodeText(restultsSb.ToString(), "sub_code"));
                            }
                            else
                            {
                                // Without a sub_msg node, an empty 旺旺ID column is reported as the
                                // cause; otherwise the msg and code nodes are joined into the
                                // message.
                                if (dr["旺旺ID"].ToString() == string.Empty)
                                {
                                    errmsg = "出现接口调用错误，错误参数：nick(旺旺ID)未设置";
                                }
                                else
                                    errmsg = "出现其他接口调用错误，错误参数：" + DataHelper.GetNodeText(restultsSb.ToString(), "msg") + DataHelper.GetNodeText(restultsSb.ToString(), "code");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and reported in errmsg, and the table is still returned
                // with any rows already added.
                Log.WriteLogs("淘宝类目管理", "", "淘宝类目下载", "类目下载出错:" + ex.Message, filepath, false);
                errmsg = "类目下载出错:" + ex.Message;
            }
            // The table is added on every path, including after an exception, so callers must read
            // errmsg to tell an empty result from a failed one.
            reds.Tables.Add(MyCategoriesList);
            return reds;
        }
    }
}
