/*
 * Turns a model's parameter dictionary into a "key=value&..." string, posts it to the model's URL
 * with up to five attempts, and logs each attempt through InsertLog. GetParams fills LogUrlParams
 * (possibly URL-encoded) and UnUrl (raw values) on the model it is given, and PostUrl and GetMD5
 * then read those fields. GetMD5 reuses the shared model field, replacing its Params and turning
 * encoding off before hashing. MD5Base64Encrypt hashes one value and Base64-encodes the hex text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Net;
using System.IO;
using wfp.Server;
using System.Web.Security;
using System.Data;
using System.Web;

namespace Middleware
{
    public class MakeUrl
    {        
        /// <summary>
        /// Only GetMD5 uses this field, since PostUrl and GetParams take a model parameter of the
        /// same name that hides it.
        /// </summary>
        Model model = new Model();
      /// <summary>
      /// POST模式URL地址
      /// </summary>

        public Model PostUrl(Model model)
        {
            
            string urlParam = GetParams(model).LogUrlParams;
            model.LogUrlParams = urlParam;
            byte[] btUrlParam = System.Text.Encoding.GetEncoding(model.Encoding.CodePage).GetBytes(urlParam);
            
            model.HasError = false;
            Stream stream = null;
            string err = string.Empty;
            StreamReader readStream = null;
            bool continuePost;
            continuePost = true;
            // A success or an exception message containing "404" or "500" ends the loop, and any
            // other exception retries until Count reaches 5. For example, three timeouts then a
            // success give Count 4 and four log rows.
            int Count = 0;//报错时只重新上传5次
            while (continuePost && Count < 5)
            {
                Count++;
                try
                {
                    // The URL ends in an empty query, and the parameters travel in the request
                    // body.
                    HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(model.Url + "?");
                    webRequest.Method = model.Method;
                    webRequest.ContentType = model.HttpContentType;
                    webRequest.KeepAlive = true;
                    webRequest.ContentLength = btUrlParam.Length;
                    Stream newStream = webRequest.GetRequestStream();
                    newStream.Write(btUrlParam, 0, btUrlParam.Length);
                    HttpWebResponse httpWebResponse = (HttpWebResponse)webRequest.GetResponse();
                    stream = httpWebResponse.GetResponseStream();
                    readStream = new StreamReader(stream, System.Text.Encoding.GetEncoding(model.Encoding.CodePage));
                    model.ReturnMsg = readStream.ReadToEnd();
                    readStream.Close();
                    newStream.Close();
                    httpWebResponse.Close();
                    continuePost = false;
                    model.HasError = false;
                }
                catch (Exception ex)
                {
                    continuePost = ex.Message.Contains("404") || ex.Message.Contains("500") ? false : true;
                    model.ErrorMsg = ex.Message;
                    model.HasError = true;
                }
                // Every attempt writes one log row. Errors carry the attempt number, and successes
                // carry the returned text with Banben prefixed to the URL.
                if (model.HasError == true)
                {
                    InsertLog(model.UserName, model.DbSwitch, "错误信息:错误次数:" + Count + ":" + model.ErrorMsg, (model.Url + "?" + model.LogUrlParams), model.UnUrl, out err);
                }
                else
                {
                    InsertLog(model.UserName, model.DbSwitch, model.ReturnMsg, (model.Banben + model.Url + "?" + model.LogUrlParams), model.UnUrl, out err);
                }

            }
            return model;
        }
        /// <summary>
        /// GET模式参数
        /// </summary>
        public Model GetParams(Model model)
        {
            string encryptionParamsStr = string.Empty;
            string unEncryptionParamsStr = string.Empty;
            // Dictionary key order fixes the pair order, which also determines the MD5 input in
            // GetMD5.
            IEnumerator<string> enu = model.Params.Keys.GetEnumerator();
            StringBuilder EncryptionBs = new StringBuilder();//加密的
            StringBuilder UnEncryptionBs = new StringBuilder();//不加密的
            int index = 0;
            try
            {
                while (enu.MoveNext())
                {
                    string key = enu.Current;
                    if (model.IsEncoding)//要编码的
                    {
                        model.EncryptionParams = HttpUtility.UrlEncode(model.Params[key], model.Encoding);
                        model.UnEncryptionParams = model.Params[key];
                    }
                    else
                    {
                        model.EncryptionParams = model.Params[key];
                    }

                    EncryptionBs.Append(key).Append("=").Append(model.EncryptionParams);
                    UnEncryptionBs.Append(key).Append("=").Append(model.UnEncryptionParams);
                    // A separator goes between pairs but not after the last, so {a:1, b:2} gives
                    // "a=1&b=2".
                    if (index != model.Params.Keys.Count - 1)
                    {
                        EncryptionBs.Append("&");
                        UnEncryptionBs.Append("&");
                    }
                    index++;
                }
            }
            catch (Exception ex)
            {
                // The partial strings built so far are still stored below.
                model.HasError = true;
                model.ErrorMsg = ex.Message;

            }
            model.LogUrlParams = EncryptionBs.ToString();
            model.UnUrl = UnEncryptionBs.ToString();
            return model;
        }
        /// <summary>
        /// MD5加密算法
        /// </summary>
        public string GetMD5(IDictionary<string, string> encryptionParams)
        {
            model.Params = encryptionParams;
            model.IsEncoding = false;
            string cl = string.Empty;
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {

                try
                {
                    // The hash covers the UTF-8 bytes of the unencoded joined string. BitConverter
                    // gives "AB-CD-...", and removing the dashes and lowering the case yields 32
                    // hex characters.
                    byte[] dty = Encoding.GetEncoding("UTF-8").GetBytes(GetParams(model).LogUrlParams);
                    byte[] pwds = md5.ComputeHash(dty);
                    cl = BitConverter.ToString(pwds);
                    cl = cl.Replace("-", "").ToLower();
                }
                catch (Exception ex)
                {
                    // Only the message survives; the original exception type is replaced by
                    // Exception.
                    throw new Exception(ex.Message);
                }
                return cl;
            }
        }
        /// <summary>
        /// MD5Bse64位加密算法
        /// </summary>
        public string MD5Base64Encrypt(Model modle)
        {
            string jm = FormsAuthentication.HashPasswordForStoringInConfigFile(modle.EncryptionParams, "MD5").ToLower();
            byte[] bty = Encoding.Default.GetBytes(jm);
            return Convert.ToBase64String(bty);
        }

        public void InsertLog(string UserName, string DBSwitch, string backXml, string encryptionUrl, string unEncryptionUrl, out string err)
        {
            // The three values are quoted and joined with "[##]", and DBSwitch is appended last.
            // Any error text is returned through err.
            DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_A2093_13", 0,
                "'AC0084','" + EscapeQuotes(backXml) + "'[##]'ac0082','" + EscapeQuotes(encryptionUrl) + "'[##]'ac0083','" + EscapeQuotes(unEncryptionUrl) + "'[##]" + DBSwitch, UserName, out err);
        }

        private static string EscapeQuotes(string value)
        {
            // Null becomes empty, and single quotes are doubled, so "it's" becomes "it''s" and
            // stays inside its quotes.
            return value == null ? string.Empty : value.Replace("'", "''");
        }
    }
}
