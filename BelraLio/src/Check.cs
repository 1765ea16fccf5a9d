/*
 * Checks whether a credential is accepted by requesting one order from the order list endpoint and
 * inspecting the raw response text; the outcome comes back through msg, which is empty on success.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BelraLio
{
    public class Check
    {
        public static void CheckRight(String secrets, out String msg)
        {
            String responseStr = String.Empty;
            String getOrderUrl = MeiLishuoJsonRestClient.ApiUrl + @"order/list_info?";
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // The credential goes in vcode, and page 1 with pagesize 1 keeps the test request to a
            // single record.
            parameters["vcode"] = secrets;
            parameters.Add("page", "1");
            parameters.Add("pagesize", "1");
            String sendString = String.Empty;
            String logPath = String.Format(@"{0}\CheckRight_MeiLishuo", Application.StartupPath);

            responseStr = MeiLishuoJsonRestClient.invokeAPI(parameters, getOrderUrl, "", "", logPath, out sendString);
            // Success needs a code element and no error_code element; any other text, including an
            // empty response, sets the error message.
            if (responseStr.Contains("<code>") && !responseStr.Contains("<error_code>"))
            {
                msg = "";
            }
            else
            {
                msg = "授权错误，请检查！";
            }
        }
    }
}
