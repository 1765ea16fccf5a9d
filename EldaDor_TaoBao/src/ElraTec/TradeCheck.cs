/*
 * Verifies a Taobao app key, secret and session by calling taobao.user.seller.get through
 * TaobaoJsonRestClient.RetryApi. The parameterless CheckRight first rejects empty credentials
 * locally, and only then hands the stored fields to the four-argument overload that makes the
 * request.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Windows.Forms;

namespace ElraTec
{
  public class TradeCheck
  {
    string secrets;   //密钥
    string app_key;
    string session;
    /// <summary>
    /// Written through the last out parameter of RetryApi on each call of the four-argument
    /// CheckRight.
    /// </summary>
    string isInvalidKey;


    public TradeCheck(string appkey, string secrets, string session)
    {
      app_key = appkey;
      this.secrets = secrets;
      this.session = session;
    }



    /// <summary>
    /// If any of the three stored values is null or empty, msg gets an explanation and false is
    /// returned without any network call.
    /// </summary>
    public bool CheckRight(out string msg)
    {
      if (string.IsNullOrEmpty(app_key) || string.IsNullOrEmpty(secrets) || string.IsNullOrEmpty(session))
      {
        msg = "授权码填写错误:API信息错误";
        return false;
      }
      else
        return CheckRight(app_key, secrets, session, out msg);
    }


    public bool CheckRight(string appkey, string secrets, string session, out string msg)
    {
      string sessionKey = string.Empty;
      Dictionary<string, string> sPara = new Dictionary<string, string>();
      sPara.Add("method", "taobao.user.seller.get");
      sPara.Add("session", session);
      sPara.Add("app_key", app_key);
      sPara.Add("fields", "user_id,uid,nick");
      sPara.Add("secrets", secrets);
      string str = string.Empty;
      // Log path is a CheckRight folder under the startup directory plus the app key and an
      // underscore; for example, key 123 gives ...\CheckRight\123_.
      string filename = String.Format(@"{0}\CheckRight\{1}_", Application.StartupPath, app_key);
      sessionKey = TaobaoJsonRestClient.RetryApi(sPara, "", "taobao.user.seller.get", 5, secrets, filename, null, null, out str, out isInvalidKey);
      msg = "";
      return false;
    }


  }
}
