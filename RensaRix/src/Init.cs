/*
 * Supplies the parameter dictionaries that the platform requests are signed and sent with.
 * InitSystemList returns a new dictionary on each call, with app_key, auth_secret and auth_code
 * set to fixed text. Each of the four Init*List methods starts from that dictionary and returns
 * what the inherited Init produces for the given shop row, and the empty dic2 they create is
 * simply replaced.
 */
using System.Collections.Generic;
using System.Data;
using DortaRo;
using DortaRo.Common;

namespace RensaRix
{
    class Init : EdbInit
    {
        public static Dictionary<string, string> InitTradeList(DataRow dr)
        {
            var dic = InitSystemList();
            Dictionary<string, string> dic2 = new Dictionary<string, string>();
            dic2 = Init(dic, dr);
            return dic2;
        }
        public static Dictionary<string, string> InitSystemList()
        {
            var dic = new Dictionary<string, string>();
            // Because each call builds its own dictionary, CanDelivery can remove and re-add keys
            // without affecting other callers.
            dic.Add("app_key", "key1");
            dic.Add("auth_secret", "key2");
            dic.Add("auth_code", "key3");
            return dic;
        }
        public static Dictionary<string, string> InitDeliveryList(DataRow dr)
        {
            var dic = InitSystemList();
            Dictionary<string, string> dic2 = new Dictionary<string, string>();
            dic2 = Init(dic, dr);
            return dic2;
        }
        public static Dictionary<string, string> InitUpDownList(DataRow dr)
        {
            var dic = InitSystemList();
            Dictionary<string, string> dic2 = new Dictionary<string, string>();
            dic2 = Init(dic, dr);
            return dic2;
        }

        public static Dictionary<string, string> InitItemList(DataRow dr)
        {
            var dic = InitSystemList();
            Dictionary<string, string> dic2 = new Dictionary<string, string>();
            dic2 = Init(dic, dr);
            return dic2;
        }
    }
}
