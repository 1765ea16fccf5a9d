/*
 * Checks a distributor account's API authorization by calling taobao.fenxiao.login.user.get with
 * the account, password and server read from a DataRow. The outcome is reported only through the
 * out parameter msg: empty on success, or an error description otherwise.
 */
using DortaRo.Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace Zendazo.TaoBao.FenXiao
{
    public class Check
    {
        /// <summary>
        /// API授权码验证
        /// </summary>
        /// <param name="row"></param>
        /// <param name="app_key"></param>
        /// <param name="secrets"></param>
        /// <param name="msg">返回API授权或者请求失败的文字描述</param>
        public static void CheckRight(DataRow row, string app_key, string secrets, string session, string seller_nick, string url_jump, out string msg)
        {
            // An out parameter must be assigned on every path, so msg starts empty before any
            // work.
            msg = "";
      

            string result = string.Empty;
            Dictionary<string, string> @params = new Dictionary<string, string>();
            @params.Add("method", "taobao.fenxiao.login.user.get");
            @params.Add("session", session);
            @params.Add("app_key", app_key);
            @params.Add("secrets", secrets);
            @params.Add("sign", "");
            // The row must have the 主帐号, 主帐号密码 and 服务器 columns, otherwise the indexer throws
            // before any request is sent.
            @params.Add("centaur_account", row["主帐号"].ToString());
            @params.Add("centaur_pwd", row["主帐号密码"].ToString());
            @params.Add("centaur_server", row["服务器"].ToString());
            // Both null and empty url_jump leave the key out of the request.
            if (!string.IsNullOrEmpty(url_jump)) @params.Add("url_jump", url_jump);
    
            string RequestUrl = string.Empty;
            // This is a path prefix under the Log folder of the startup directory, ending with
            // app_key and an underscore.
            string filenename = System.Windows.Forms.Application.StartupPath + "\\Log\\" + "CheckRight_TaoBaoFenXiao_" + app_key + "_";
            result = TaobaoJsonRestClient.RetryApi(@params, "", "taobao.fenxiao.login.user.get", 5, secrets, filenename, null, null, out RequestUrl);
            // Any response text containing error_response counts as failure, and the text of its
            // msg node is appended to the fixed prefix.
            if (result.Contains("error_response"))
            {
                msg = "授权码填写错误:";
                msg += DataHelper.GetNodeText(result, "msg");

            }
            else
            {
                msg = "";

            }
        }
    }
}
