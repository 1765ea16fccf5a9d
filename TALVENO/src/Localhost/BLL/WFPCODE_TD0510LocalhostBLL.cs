/*
 * Reads the first matching row for objname from the data layer and copies two columns into a new
 * WFPCODE_TD0510Model as decimals.
 */
using System;
using System.Data;
using TALVENO.Localhost.DAL;
using TALVENO.MODEL;

namespace TALVENO.Localhost.BLL
{
    public class WFPCODE_TD0510LocalhostBLL
    {
        //数据层
        private WFPCODE_TD0510LocalhostDAL Dal = new WFPCODE_TD0510LocalhostDAL();
        private string err = "";

        public string Err
        {
            get { return err; }
            set
            {
                if (err == value)
                {
                    return;
                }
                err = value;
            }
        }

        /// <summary>
        /// 获得单条型号的合格证数据
        /// </summary>
        /// <param name="objname"></param>
        /// <returns></returns>
        public WFPCODE_TD0510Model SelectPayInfoOne(String objname)
        {
            WFPCODE_TD0510Model p = new WFPCODE_TD0510Model();
            DataTable dt = Dal.SelectPayInfoOne(objname);
            if (dt.Rows.Count > 0)////查询满足条件的记录，返回属性值到实体
            {
                DataRow row = dt.Rows[0];
                string v1 = Convert.ToString(row["EM0949"]);
                // Convert.ToString turns DBNull into "", so an empty or null cell becomes "0" and
                // converts to 0m; text like "12.5" gives 12.5m, and non-numeric text throws
                // FormatException.
                if (v1 == "") v1 = "0";
                string v2 = Convert.ToString(row["TN0030"]);
                if (v2 == "") v2 = "0";
                p.EM0949 = Convert.ToDecimal(v1);
                p.TN0030 = Convert.ToDecimal(v2);
            }
            return p;
        }
    }
}
