/*
 * Turns a data row into request-parameter dictionaries. InitDefaultList creates one holding the
 * credentials, and LoadTradeTime then adds time-window keys to that same dictionary, choosing them
 * by the row's 同步方式 column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DortaRo;
using DortaRo.Common;

namespace SolnoRix
{
    class Init : ZendazoInit
    {
        /// <summary>
        /// 返回实例化的字典
        /// </summary>
        public static Dictionary<string, string> InitDefaultList(DataRow dr)
        {
            Dictionary<string, string> req_dic = new Dictionary<string, string>();
            // A missing column gives an empty string instead of an exception, and a column holding
            // DBNull also ends up empty through ToString.
            req_dic["app_key"] = dr.Table.Columns.Contains("key1") ? dr["key1"].ToString() : string.Empty;
            req_dic["secrets"] = dr.Table.Columns.Contains("key2") ? dr["key2"].ToString() : string.Empty;
            req_dic["session"] = dr.Table.Columns.Contains("key3") ? dr["key3"].ToString() : string.Empty;
            return req_dic;
        }
        public static Dictionary<string, string> LoadTradeTime(DataRow dr, Dictionary<string, string> req_dic)
        {
            // If the 同步方式 column is absent, or its value is empty, "正常" or the text "null", the
            // window is sent as whole days in osd/oed. Any other value switches to the
            // lastModifyTime keys with full timestamps.
            if (dr.Table.Columns.Contains("同步方式"))
            {
                if (String.IsNullOrEmpty(dr["同步方式"].ToString()) || dr["同步方式"].ToString() == "正常" || dr["同步方式"].ToString() == "null")
                {
                    req_dic["osd"] = Convert.ToDateTime(dr["开始时间"]).ToString("yyyy-MM-dd");//YYYY-MM-DD格式
                    // One day is added so the end day itself falls inside the window. The
                    // dictionary returned is the same one that was passed in, now changed.
                    req_dic["oed"] = Convert.ToDateTime(dr["结束时间"]).AddDays(1).ToString("yyyy-MM-dd");//YYYY-MM-DD格式
                }
                else
                {
                    req_dic["lastModifyTime_start"] = Convert.ToDateTime(dr["开始时间"]).ToString("yyyy-MM-dd HH:mm:ss");
                    req_dic["lastModifyTime_end"] = Convert.ToDateTime(dr["结束时间"]).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss");
                }
            }
            else
            {
                req_dic["osd"] = Convert.ToDateTime(dr["开始时间"]).ToString("yyyy-MM-dd");//YYYY-MM-DD格式
                req_dic["oed"] = Convert.ToDateTime(dr["结束时间"]).AddDays(1).ToString("yyyy-MM-dd");//YYYY-MM-DD格式
            }

            return req_dic;
        }
    }
}
