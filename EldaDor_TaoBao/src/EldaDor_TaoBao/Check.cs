/*
 * Verifies shop credentials by making a Taobao API call and reading the response text. CheckRight
 * and TaoBaoCheckRight both request taobao.user.seller.get and leave msg empty on success or set
 * it to a readable error. They differ in how they detect success and whether they keep the message
 * RetryApi produced. CheckWlbRight probes the warehouse order API with a one-row page and returns
 * a boolean. Each call names its log file from the application folder plus the app key or session.
 */
using System;
using System.Collections.Generic;
using DortaRo.Common;
using System.Windows.Forms;
namespace EldaDor_TaoBao
{
    public class Check
    {

        /// <summary>
        /// 权限检查
        /// </summary>
        /// <param name="app_key"></param>
        /// <param name="secrets"></param>
        /// <param name="session"></param>
        /// <param name="seller_nick"></param>
        /// <param name="url_jump"></param>
        /// <param name="msg"></param>
        ///
        /// <returns></returns>
        public static void CheckRight(String app_key, String secrets, String session, String seller_nick, String url_jump, out string msg)
        {
            string response = string.Empty;

            Dictionary<string, string> dicPara = new Dictionary<string, string>();
            dicPara.Add("method", "taobao.user.seller.get");
            dicPara.Add("session", session);
            dicPara.Add("app_key", app_key);
            dicPara.Add("fields", "user_id,uid,nick");
            dicPara.Add("secrets", secrets);
            if (!string.IsNullOrEmpty(url_jump))
                dicPara.Add("url_jump", url_jump);
            string isInvalidKey = string.Empty;
            string filename =string.Format ("{0}\\CheckRight_TaoBao_{1}_",Application.StartupPath,app_key) ;
            // The two out arguments fill isInvalidKey and msg. msg is then overwritten in every
            // branch below, so only the response text decides the result.
            response = ElraTec.TaobaoJsonRestClient.RetryApi(dicPara, "", "taobao.user.seller.get", 5, secrets, filename, null,null, out isInvalidKey, out msg);
            // "不可以重试" is reported with the whole response appended, and an error_response gets its
            // msg, sub_code and sub_msg concatenated. Anything else counts as authorized, and
            // CreateTradeInit treats the resulting empty msg as success.
            if (response.Contains("不可以重试"))
            {
                msg = "授权码填写错误:";
                msg = msg + response;
            }
            else if (response.Contains("error_response"))
            {
                msg = "授权码填写错误:";
                msg = msg + DataHelper.GetNodeText(response, "msg") + DataHelper.GetNodeText(response, "sub_code") + DataHelper.GetNodeText(response, "sub_msg");
            }
            else
            {
                msg = "";
            }
        }

        public static bool CheckWlbRight(String app_key, String secrets, String session, String url_jump, out string err)
        {
            err = "";
             string response = string.Empty;

            Dictionary<string, string> dicPara = new Dictionary<string, string>();
            dicPara.Add("method", "taobao.wlb.order.page.get");
            dicPara.Add("session", session);
            dicPara.Add("app_key", app_key);

            dicPara.Add("secrets", secrets);
            // page_no 1 and page_size 1 keep the probe to a single record.
            dicPara.Add("page_no","1");
            dicPara.Add("page_size", "1");
            if (!string.IsNullOrEmpty(url_jump))
                dicPara.Add("url_jump",url_jump);



            string isInvalidKey = string.Empty;
            string filename =string.Format ("{0}\\CheckRight_TaoBao_{1}_",Application.StartupPath,app_key) ;
            response = ElraTec.TaobaoJsonRestClient.RetryApi(dicPara, "", "taobao.wlb.order.page.get", 5, secrets, filename, null,null, out isInvalidKey, out err);
            // The error test here is case-insensitive, but the return test below is not. When the
            // response says the user is not a warehouse user, err keeps the value from RetryApi
            // instead of the msg node, and the method still returns false because error_response
            // is present.
            if (response.ToLower().Contains("error_response")&&!response.Contains("对不起,不是仓储用户,没有权限"))
            {
              
                
                err =  DataHelper.GetNodeText(response, "msg") ;
            }
            // An empty response also counts as having no permission.
            if (response.Contains("不可以重试") || response.Contains("error_response")|| response == "")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public static void TaoBaoCheckRight(String app_key, String secrets, String session, String seller_nick, String url_jump, out string msg)
        {
            msg = string.Empty;
            string response = string.Empty;

            Dictionary<string, string> dicPara = new Dictionary<string, string>();
            dicPara.Add("method", "taobao.user.seller.get");
            dicPara.Add("session", session);
            dicPara.Add("app_key", app_key);
            dicPara.Add("fields", "user_id,uid,nick");
            dicPara.Add("secrets", secrets);
            if (!string.IsNullOrEmpty(url_jump))
                dicPara.Add("url_jump", url_jump);
            string isInvalidKey = string.Empty;
            // The log file name here uses the session, whereas CheckRight uses the app key.
            string filename =string.Format ("{0}\\CheckRight_TaoBao_{1}_",Application.StartupPath,session) ;
            response = ElraTec.TaobaoJsonRestClient.RetryApi(dicPara, "", "taobao.user.seller.get", 5, secrets, filename, null,null, out isInvalidKey, out msg);
            // "<code>0</code>" in the response clears msg and takes priority over any
            // error_response text.
            if (response.Contains("<code>0</code>"))
            {
                msg = "";
            }

            else if (response.Contains("error_response"))
            {
                // Each error part is appended, with its own label, to whatever message RetryApi
                // already put into msg, and only when its name appears in the response.
                if (response.Contains("msg"))
                {
                    msg = msg + "错误信息：" + DataHelper.GetNodeText(response, "msg");
                }
                if (response.Contains("sub_code"))
                {
                    msg = msg + "错误码：" + DataHelper.GetNodeText(response, "sub_code");
                }
                if (response.Contains("sub_msg"))
                {
                    msg = msg + "错误描述：" + DataHelper.GetNodeText(response, "sub_msg");
                }
            }
            else
            {
                msg = "";
            }
        }

       
    }
}
