/*
 * Checks credentials by sending a one-record order search for roughly the last 2.4 hours, signed
 * with EncryptUtil.Signature. Any of several known response markers leaves msg empty. Otherwise
 * msg holds an error label followed by the raw response.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;
using DortaRo;
using System.Windows.Forms;
using DortaRo.Common;

namespace PrisaRo
{
    public class Check
    {
        public static void CheckRight(String userName, String pwd, String token, String url, out String msg)
        {
            string requestUrl = string.Empty;
            Dictionary<string, string> req_dic = new Dictionary<string, string>();
            StringBuilder sb = new StringBuilder();
            // AddDays(-0.1) moves the start back 2.4 hours, so the search window stays small.
            req_dic.Add("last_modify_st_time", EdbDataCheck.ConvertToPHPDateTime(DateTime.Now.AddDays(-0.1).ToString("yyyy-MM-dd HH:mm:ss")));
            req_dic.Add("last_modify_en_time", EdbDataCheck.ConvertToPHPDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            req_dic.Add("token", token);
            req_dic.Add("act", "search_order_list");
            req_dic.Add("api_version", "1.0");

            req_dic.Add("username", userName);
            req_dic.Add("password", pwd);
            req_dic.Add("counts", "1");
            // All other parameters must be added before this call, because only they are hashed.
            // The "ac" entry is added afterwards so it is sent but not signed.
            string ac = EncryptUtil.Signature(req_dic, token, "ac");
            req_dic.Add("ac", ac);
            string filepath = Application.StartupPath + "\\CheckRight_ECShop";
            sb.Append(JsonRestClient.invokeAPI(req_dic, "post", "鉴权校验", filepath, out requestUrl, url));
            // A response that reports no data still counts as authorized, since the call itself
            // was accepted.
            if (sb.ToString().Contains("success")||sb.ToString ().Contains ("0x003")||sb.ToString().Contains("no data to back"))
            {
                msg = "";
            }
            else
            {
                msg = "授权码错误：" + sb.ToString();
            }
        }
    }
}
