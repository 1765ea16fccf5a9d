/*
 * Stores the settings for one Taobao call, sends it through TaobaoJsonRestClient.RetryApi with a
 * fixed retry limit, and turns the reply into an error message.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using DortaRo.Common;
using DortaRo;

namespace ElraTec
{
    class TaobaoApi
    {
        /// <summary>
        /// Shared by every instance, so each body call makes at most five attempts.
        /// </summary>
        static int retrymax = 5;

        private string _appKey = "";
        private string _secrets = "";
        private string _method = "";
        private string _methodName = "";
        private string _filename = "";

        public string AppKey
        {
            get { return _appKey; }
            set
            {
                _appKey = value;
            }
        }
        public string Secrets
        {
            get { return _secrets; }
            set
            {
                _secrets = value;
            }
        }

        public string Method
        {
            get { return _method; }
            set
            {
                _method = value;
            }
        }

        public string MethodName
        {
            get { return _methodName; }
            set
            {
                _methodName = value;
            }
        }

        public string Filename
        {
            get { return _filename; }
            set
            {
                _filename = value;
            }
        }
        public Dictionary<string, string> Dic(string appKey, string appSecret, string method)
        {
            // format is xml and timestamp is the local time when the dictionary is built; the
            // second argument is stored under session.
            Dictionary<string, string> Dic = new Dictionary<string, string>
            { 
                { "api_key", appKey },
                { "session",appSecret},
                {"format", "xml"},
                { "method", method}, 
                { "partner_id", "top-apitools"}, 
                { "timestamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }, 
                { "v", "2.0"}};
            return Dic;
        }
        public string body(Dictionary<string, string> req_params, out string err)
        {
            err = "";
            string errmsg = "";
            string Err2 = "";
            string jsonStr = "";
            Err2 = "";
            // Passing null as the second log file makes RetryApi skip its post-loop logging.
            jsonStr = TaobaoJsonRestClient.RetryApi(req_params, _method, _methodName, retrymax, _secrets, _filename, null, null, out errmsg, out err);
            // An invalid-key result from RetryApi is returned at once without further parsing.
            if (!string.IsNullOrEmpty(err))return jsonStr;
            // err takes Err2 when TryParseException returns false, or when it returns true with a
            // non-empty message; only a true result with an empty Err2 leaves err as RetryApi set
            // it.
            if (Error.TryParseException(jsonStr, out Err2))
            {
                if (!string.IsNullOrEmpty(Err2))
                {
                    err = Err2;
                }
                else return jsonStr;
            }
            else err = Err2;
            return jsonStr;
        }
    }
}
