/*
 * Tracks which account-and-shop pairs are active per operation type: the outer key is an operation
 * type, and each inner dictionary holds keys made by joining a row's 主帐号 and 店铺编号 values.
 * RunShopExists registers a pair the first time it is seen and RemoveRl drops it again. stopRun
 * consumes entries from a separate stop dictionary whose keys also carry the operation prefix.
 */
using System;
using System.Data;
using System.Web.Services.Protocols;
using System.Collections.Generic;

namespace DortaRo.Common
{
    public class RunList : System.Collections.Generic.Dictionary<string, Dictionary<string, string>>
    {
        /// <summary>
        /// Returns the inner dictionary for key, or a new empty one that is not added to rl when
        /// key is absent.
        /// </summary>
        public static Dictionary<string, string> RunTypeExists(RunList rl, string key)
        {
            Dictionary<string, string> dr = new Dictionary<string, string>();
            if (rl.ContainsKey(key))
            {
                rl.TryGetValue(key, out dr);
            }
            return dr;
        }
        /// <summary>
        /// Checks and registers in one call. It returns true if the joined key is already present;
        /// otherwise it stores the key as both key and value and returns false. For 主帐号 "a1" and
        /// 店铺编号 "7" the key is "a17".
        /// </summary>
        public static bool RunShopExists(Dictionary<string, string> dic, DataRow dr)
        {
            if (dic.ContainsKey(dr["主帐号"].ToString() + dr["店铺编号"].ToString()))
            {
                return true;
            }
            dic.Add(dr["主帐号"].ToString() + dr["店铺编号"].ToString(), dr["主帐号"].ToString() + dr["店铺编号"].ToString());
            return false;
        }
        /// <summary>
        /// 店铺编号 is skipped when the table lacks that column, so the key is just op plus 主帐号.
        /// </summary>
        public static bool stopRun(Dictionary<string, string> dic, DataRow dr,string op)
        {
            string shopName = op + dr["主帐号"].ToString() + (dr.Table.Columns.Contains("店铺编号") ? dr["店铺编号"].ToString() : "");
            // Workers check at the same time as StopRunList adds; the lock keeps the dictionary whole.
            lock (dic)
            {
                // A matching request is removed as it is reported, so each stop request answers
                // true to one check only.
                if (dic.ContainsKey(shopName))
                {
                    dic.Remove(shopName);
                    return true;
                }
            }
            return false;
        }
        public static void UpdateRl(RunList rl, string key, Dictionary<string, string> dic)
        {
            // Remove on an absent key does nothing, so this also serves as a plain add.
            rl.Remove(key);
            rl.Add(key, dic);
        }
        public static bool RemoveRl(RunList rl, DataRow dr, string opType)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            rl.TryGetValue(opType, out dic);
            // Reached when rl has no entry for opType.
            if(dic == null)
                return false;
            if (dic.ContainsKey(dr["主帐号"].ToString() + dr["店铺编号"].ToString()))
            {
                dic.Remove(dr["主帐号"].ToString() + dr["店铺编号"].ToString());
                // Writes the same dictionary back under opType after the pair is removed.
                UpdateRl(rl, opType, dic);
                return true;
            }
            else
            {
                return false;
            }
           
        }
    }
}
