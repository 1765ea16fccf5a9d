using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace DortaRo.Common
{
    /// <summary>
    /// Reads JSON text into JSONObject / JSONArray (values: string, number, bool or null).
    /// </summary>
    public class JSONConvert
    {
        /// <summary>
        /// Returns null when the text is not a JSON object.
        /// </summary>
        public static JSONObject DeserializeObject(string json)
        {
            JavaScriptSerializer js = new JavaScriptSerializer();
            js.MaxJsonLength = int.MaxValue;
            return Convert(js.DeserializeObject(json)) as JSONObject;
        }

        private static object Convert(object value)
        {
            IDictionary<string, object> dic = value as IDictionary<string, object>;
            if (dic != null)
            {
                JSONObject obj = new JSONObject();
                foreach (KeyValuePair<string, object> kv in dic) obj[kv.Key] = Convert(kv.Value);
                return obj;
            }
            if (value is IList && !(value is string))
            {
                JSONArray arr = new JSONArray();
                foreach (object item in (IList)value) arr.Add(Convert(item));
                return arr;
            }
            return value;
        }
    }
}
