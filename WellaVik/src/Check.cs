/*
 * Asks the platform for item category tags once, through JsonRestClient.RetryApi with up to 5
 * tries, to test whether an app id and secret are accepted. It reports the outcome only through
 * msg: an error text when the reply is refused or times out, and an empty string otherwise, so
 * callers treat an empty msg as success. Refusals are logged under a CheckRight folder below
 * filename, and timeouts under filename2.
 */
using System;
using System.Collections.Generic;
using DortaRo.Common;
using Newtonsoft.Json;
using DortaRo;

namespace WellaVik
{
    public class Check
    {
        /// <summary>
        /// 提供一个可用的授权接口检查
        /// </summary>
        /// <param name="app_id"></param>
        /// <param name="secrets"></param>
        /// <param name="filename"></param>
        /// <param name="filename2"></param>
        /// <param name="msg"></param>
        public static void CheckRight(string app_id, string secrets, string filename, string filename2, out string msg)
        {
            // The secret is put into the parameter set and is also passed to RetryApi as its own
            // argument.
            Dictionary<string, string> req_parms = new Dictionary<string, string>();
            req_parms.Add("app_id", app_id);
            req_parms.Add("secret", secrets);
            req_parms.Add("format", "json");
            req_parms.Add("method", "kdt.itemcategories.tags.get");
            req_parms.Add("sign_method", "md5");
            req_parms.Add("timestamp", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            req_parms.Add("v", "1.0");
            string res = string.Empty;
            string req = string.Empty;
            string fileName3 = filename + "\\CheckRight_KouDaiTong";
            res = JsonRestClient.RetryApi(req_parms, "", "kdt.itemcategories.tags.get", 5, secrets, fileName3, "", null, out req);
            // Errors are found by substring. The JSON reply is converted to XML so that its "code"
            // node can be read and turned into readable text by EncryptUtil.GetErrmsg.
            if (res.Contains("error_response"))
            {
                msg = "授权码填写错误:";
                msg += EncryptUtil.GetErrmsg(DataHelper.GetNodeText(JsonConvert.DeserializeXmlNode(res).OuterXml, "code"));
                DortaRo.Common.Log.WriteLogs("口袋通授权", req, "kdt.itemcategories.tags.get", res, fileName3, true);
            }
            else if (res.Contains("超时"))
            {
                // A timeout is recognised only by the reply text containing the timeout word. The
                // reply itself becomes the message, and the log goes under filename2 rather than
                // the CheckRight folder.
                msg = res;
                DortaRo.Common.Log.WriteLogs("口袋通调用接口超时", req, "kdt.itemcategories.tags.get", res, filename2 + "\\调用接口超时", true);
            }
            else
            {
                // Any other reply counts as success.
                msg = "";
            }
        }
    }
}
