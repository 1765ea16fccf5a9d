using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TorroTor
{
    /// <summary>
    /// Reads the platform's JSON replies into JSONObject1 / JSONArray1. Values keep their JSON text
    /// ("true", "12", "abc"); null stays null. Text that is not a JSON object throws.
    /// </summary>
    public class JSONConvert1
    {
        public JSONObject1 DeserializeObject(string json)
        {
            JsonTextReader reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal };
            JObject obj = JObject.Load(reader);
            return (JSONObject1)Convert(obj);
        }

        private static object Convert(JToken token)
        {
            JObject obj = token as JObject;
            if (obj != null)
            {
                JSONObject1 result = new JSONObject1();
                foreach (JProperty p in obj.Properties()) result[p.Name] = Convert(p.Value);
                return result;
            }
            JArray arr = token as JArray;
            if (arr != null)
            {
                JSONArray1 result = new JSONArray1();
                foreach (JToken t in arr) result.Add(Convert(t));
                return result;
            }
            JValue v = (JValue)token;
            if (v.Value == null) return null;
            if (v.Type == JTokenType.Boolean) return (bool)v.Value ? "true" : "false";
            return System.Convert.ToString(v.Value, CultureInfo.InvariantCulture);
        }
    }
}
