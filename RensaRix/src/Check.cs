/*
 * Tests the credentials by sending a caller-signed icbcb2c.order.list request, passing 5 as the
 * retry count. A response that contains <ret_msg>OK</ret_msg> counts as valid. An empty or any
 * other response sets msg to a fixed error text and logs the raw reply under a path built from the
 * startup folder and app_key, and msg is also returned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using DortaRo.Common;

namespace RensaRix
{
    public class Check
    {
        public static string CheckRight(Dictionary<string, string> req_parms, string app_key,string filename, out string msg)
        {
            msg = "";
            StringBuilder sb = new StringBuilder("");
            string req_url = null;
            string tmpExecPath = string.Format("{0}\\CheckRight_GongShangYinHang_{1}_", Application.StartupPath, app_key);
            sb.Append(JsonRestClient.RetryApi(req_parms, "", "icbcb2c.order.list", 5, app_key, filename, tmpExecPath, null, out req_url));
            if (string.IsNullOrEmpty(sb.ToString()) || !sb.ToString().Contains("<ret_msg>OK</ret_msg>"))
            {
                msg = "授权码填写错误,错误代码.";
                Log.WriteLogs("工商银行鉴权错误", "", "工商银行鉴权错误", "工商银行验证错误，信息：" + sb.ToString() + "\n \r", tmpExecPath + "_error");
            }
            else
            {
                msg = "";
            }
            return msg;
        }
    }
}
