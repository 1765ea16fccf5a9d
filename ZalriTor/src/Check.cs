/*
 * Tests a credential pair by making one real call to the carrier-list method through
 * JsonRestClient.RetryApi and then sorting the raw response text into a message for the caller. An
 * empty msg means the call was accepted. Otherwise msg holds either a fixed wrong-authorization
 * text or the timeout response itself, and that response is logged.
 */
using System;
using System.Collections.Generic;
using DortaRo.Common;

namespace ZalriTor
{
    public class Check
    {

        public static void CheckRight(string app_id, string secrets, string filename, string filename2, out string msg)
        {
            System.Collections.Generic.Dictionary<string, string> req_values1 = new System.Collections.Generic.Dictionary<string, string>();

            req_values1.Add("sid", app_id);
            req_values1.Add("source", secrets);
            req_values1.Add("o", "xml");
            req_values1.Add("method", "carriers/get_carriers_list");
            // The call time is local time to the second, in the same format the signing and Init
            // code use.
            req_values1.Add("call_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            string url = "";
            string fh2 = string.Empty;
            string filename2222 = filename + "\\CheckRight_WeiPinHui";
            fh2 = JsonRestClient.RetryApi(req_values1, "", "carriers/get_carriers_list", 5, secrets, filename2222, "", null,out url);

            // These are plain substring tests on the raw reply, so a reply containing both
            // error_code and the timeout text is reported as an authorization error.
            if (fh2.Contains("error_code"))
            {
                msg = "授权码填写错误:";
                DortaRo.Common.Log.WriteLogs("唯品会授权", url, "carriers/get_carriers_list", fh2, filename2222, true);
            }
            else if (fh2.Contains("超时"))
            {
                msg = fh2;
                // Timeout logs go under filename2, while the authorization failure above is logged
                // under filename.
                Log.WriteLogs("唯品会调用接口超时", url, "carriers/get_carriers_list", fh2, filename2 + "\\调用接口超时", true);
            }
            else
            {
                msg = "";
            }
        }
    }
}
