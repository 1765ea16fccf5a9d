/*
 * Builds string dictionaries from a data row or from a query-style string.
 */
using System;
using System.Collections.Generic;
using DortaRo.Common;
using System.Data;
using System.Windows.Forms;
using DortaRo.Interface;
using System.Data.Common;
using System.Xml.Serialization;

namespace DortaRo
{
    /// <summary>
    /// EDBase接口库
    /// </summary>
    public class ZendazoInit
    {
        /// <summary>
        /// SetDic maps output keys to column names. Only columns that exist and hold non-empty text
        /// are copied, so {k: 店铺编号} yields k mapped to that cell.
        /// </summary>
        public static Dictionary<string, string> Init(Dictionary<string, string> SetDic, DataRow dr)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();//初始化字典

            foreach (var item in SetDic)
            {
                if (dr.Table.Columns.Contains(item.Value) && !string.IsNullOrEmpty(dr[item.Value].ToString()))
                {
                    dic.Add(item.Key, dr[item.Value].ToString());
                }
            }

            return dic;
        }

        /// <summary>
        /// The first value wins; a repeated key is ignored.
        /// </summary>
        public static void DicAdd(Dictionary<string, string> dic,string key,string value)
        {
            if (!dic.ContainsKey(key))
                dic.Add(key, value);
        }

        /// <summary>
        /// Parses "a=1&amp;b=2". Any piece without '=' makes the whole result null, which includes
        /// an empty input. Only the text between the first and second '=' is kept, so "k=x=y" gives
        /// x; for duplicate keys the first is kept.
        /// </summary>
        public static Dictionary<string, string> GetDic(string parms)
        {
            string[] strArr = parms.Split('&');
            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (string str in strArr)
            {
                if (str.Contains("="))
                {
                    string key = str.Split('=')[0];
                    string value = str.Split('=')[1];
                    if (!dic.ContainsKey(key))
                        dic.Add(key, value);
                }
                else
                {
                    return null;
                }
            }

            return dic;
        }
    }
}
