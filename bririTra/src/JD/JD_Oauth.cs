using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;

namespace DortaRo.ApiInterface { }
namespace DortaRo.ApiInterface.JingDong
{
    /// <summary>
    /// 京东店铺的 AccessToken：用卖家的京东帐号、密码向京东授权服务换取 Token（grant_type=password），
    /// 再把新 Token 和取得时间交给 WFP 服务器存入店铺（WT_USR_T2018_26）。
    /// </summary>
    public class JD_Oauth
    {
        public delegate void PostMsgEventHandler(string msg);
        public event PostMsgEventHandler OnPostMsg;

        /// <summary>
        /// 京东授权服务地址（appSettings JD_Oauth.TokenUrl）
        /// </summary>
        public static string TokenUrl
        {
            get
            {
                string url = ConfigurationManager.AppSettings["JD_Oauth.TokenUrl"];
                return string.IsNullOrEmpty(url) ? "https://auth.360buy.com/oauth/token" : url;
            }
        }

        private void PostMsg(string msg)
        {
            if (OnPostMsg != null) OnPostMsg(msg);
        }

        /// <summary>
        /// 取得 AccessToken；失败时返回以 "false:" 开头的原因
        /// </summary>
        public string GetAccessToken(string appkey, string secrets, string user, string pwd, string shopName, string userName, string dbSwitch)
        {
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pwd))
            {
                return "false:请填写京东用户名和密码";
            }
            PostMsg(string.Format("店铺[{0}]开始获取AccessToken", shopName));
            string body = string.Format("grant_type=password&client_id={0}&client_secret={1}&username={2}&password={3}&scope=read&state={4}",
                HttpUtility.UrlEncode(appkey), HttpUtility.UrlEncode(secrets), HttpUtility.UrlEncode(user), HttpUtility.UrlEncode(pwd), HttpUtility.UrlEncode(shopName));
            string response;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(TokenUrl);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
                request.Timeout = 30000;
                byte[] data = Encoding.UTF8.GetBytes(body);
                request.ContentLength = data.Length;
                using (Stream s = request.GetRequestStream()) s.Write(data, 0, data.Length);
                using (HttpWebResponse reply = (HttpWebResponse)request.GetResponse())
                using (StreamReader sr = new StreamReader(reply.GetResponseStream(), Encoding.UTF8))
                {
                    response = sr.ReadToEnd();
                }
            }
            catch (WebException ex)
            {
                return "false:" + ex.Message;
            }
            Dictionary<string, object> result;
            try
            {
                result = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(response);
            }
            catch (Exception)
            {
                return "false:" + response;
            }
            object token;
            if (result != null && result.TryGetValue("access_token", out token) && token != null && token.ToString().Length > 0)
            {
                return token.ToString();
            }
            object desc;
            if (result != null && result.TryGetValue("error_description", out desc) && desc != null)
            {
                return "false:" + desc;
            }
            return "false:" + response;
        }

        /// <summary>
        /// 把店铺的新 AccessToken 和取得时间存到服务器（店铺的 key3、key6）
        /// </summary>
        public void VerifyCode_upload(string shopName, string token, string tokenTime, string userName, string dbSwitch)
        {
            string param = string.Format("[##]'shopid','{0}'[##]'token','{1}'[##]'tokentime','{2}'[##]'wfpuser','{3}'",
                (shopName ?? "").Replace("'", "''"), (token ?? "").Replace("'", "''"), tokenTime, (userName ?? "").Replace("'", "''"));
            string err;
            System.Data.DataSet ds = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_26", 0, param, userName, null, out err);
            if (!string.IsNullOrEmpty(err))
            {
                PostMsg("上传AccessToken失败:" + err);
            }
            else if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
            {
                PostMsg(ds.Tables[1].Rows[0][0].ToString());
            }
            else
            {
                PostMsg("上传AccessToken失败:没有找到店铺" + shopName);
            }
        }
    }
}
