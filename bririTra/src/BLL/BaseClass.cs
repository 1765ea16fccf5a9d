/*
 * Builds the string-only parameter row that plug-in calls receive, parses a pipe-separated shop
 * record into a ShopInfo, appends numbering columns to a result table, and returns the per-user
 * configuration folder. Callers take a row from GetSysDr, fill the columns they need and pass it
 * to a plug-in; the first table of the returned DataSet then goes through UpdataDataTableCol. The
 * methods are static and keep no state between calls.
 */
using System;
using System.Data;
using System.IO;
using DortaRo;

namespace bririTra.BLL
{
    /// <summary>
    /// Shared helpers for building plug-in request rows and shaping the results.
    /// </summary>
    class BaseClass
    {
        /// <summary>
        /// Every value is a string, so all flags and numbers are set as text. The row is never
        /// added to its table; columns the callers don't set stay DBNull.
        /// </summary>
        public static DataRow GetSysDr()
        {
            // Each call builds a fresh table, so rows from separate calls never share a table;
            // Type.GetType("System.String") resolves to the same type as typeof(string).
            DataTable dt = new DataTable("Table_AX");
            dt.Columns.Add("主帐号", System.Type.GetType("System.String"));
            dt.Columns.Add("主帐号密码", System.Type.GetType("System.String"));
            dt.Columns.Add("服务器", System.Type.GetType("System.String"));
            dt.Columns.Add("操作帐号", System.Type.GetType("System.String"));
            dt.Columns.Add("key1", System.Type.GetType("System.String"));  
            dt.Columns.Add("key2", System.Type.GetType("System.String")); 
            dt.Columns.Add("key3", System.Type.GetType("System.String"));
            dt.Columns.Add("key4", System.Type.GetType("System.String"));
            dt.Columns.Add("key5", System.Type.GetType("System.String"));
            dt.Columns.Add("key6", System.Type.GetType("System.String"));
            dt.Columns.Add("开始页码", System.Type.GetType("System.String"));
            dt.Columns.Add("结束页码", System.Type.GetType("System.String"));
            dt.Columns.Add("开始时间", System.Type.GetType("System.String"));
            dt.Columns.Add("结束时间", System.Type.GetType("System.String"));
            dt.Columns.Add("同步间隔", System.Type.GetType("System.String"));
            dt.Columns.Add("买家id", System.Type.GetType("System.String"));
            dt.Columns.Add("店铺编号", System.Type.GetType("System.String"));
            dt.Columns.Add("同步方式", System.Type.GetType("System.String"));
            dt.Columns.Add("平台类型", System.Type.GetType("System.String"));
            dt.Columns.Add("失败重试次数", System.Type.GetType("System.String"));
            dt.Columns.Add("线程数", System.Type.GetType("System.String"));
            dt.Columns.Add("类", System.Type.GetType("System.String"));
            dt.Columns.Add("方法", System.Type.GetType("System.String"));
            dt.Columns.Add("文件", System.Type.GetType("System.String"));
            dt.Columns.Add("操作类型", System.Type.GetType("System.String"));
            dt.Columns.Add("单据状态", System.Type.GetType("System.String"));
            dt.Columns.Add("订单状态", System.Type.GetType("System.String"));
            dt.Columns.Add("中转服务器", System.Type.GetType("System.String"));
            dt.Columns.Add("是否导入服务类产品", System.Type.GetType("System.String"));
            dt.Columns.Add("启用明细对比", System.Type.GetType("System.String"));
            dt.Columns.Add("旺旺ID", System.Type.GetType("System.String"));
            dt.Columns.Add("是否启用", System.Type.GetType("System.String"));
            dt.Columns.Add("是否激活", System.Type.GetType("System.String"));
            dt.Columns.Add("rdsid", System.Type.GetType("System.String"));
            dt.Columns.Add("RDS服务器", System.Type.GetType("System.String"));
            dt.Columns.Add("是否海外购", System.Type.GetType("System.String"));
            dt.Columns.Add("是否批量发货", System.Type.GetType("System.String"));
            dt.Columns.Add("单据名称", System.Type.GetType("System.String"));
            dt.Columns.Add("订单延时时间", System.Type.GetType("System.String"));
            dt.Columns.Add("订单总条数", System.Type.GetType("System.String"));
            // Callers set columns by these exact names; setting a name not added above throws
            // ArgumentException on the row.
            return dt.NewRow();

        }

        /// <summary>
        /// Input is pipe-separated: code|name|platform|key1..key4|dll|status, then optional fields.
        /// Fewer than 9 parts returns an empty ShopInfo.
        /// </summary>
        public static ShopInfo ShopInfoParse(string str)
        {
            // Fields are copied as raw strings, with no trimming or checking.
            ShopInfo so = new ShopInfo();

            // Split keeps empty parts, so "A||x" yields three parts with an empty middle one; a
            // null string throws before any field is set.
            string[] values = str.Split('|');
            // Example: "S01|Shop|TB|k1|k2|k3|k4|tb.dll|1" has 9 parts, fills Code through Status
            // and leaves every later field as the new ShopInfo had it.
            if (values.Length > 8)
            {
                so.Name = values[1];
                so.Code = values[0];
                so.Platform = values[2];
                so.Key1 = values[3];
                so.Key2 = values[4];
                so.Key3 = values[5];
                so.Key4 = values[6];
                so.DllName = values[7];
                so.Status = values[8];
                // Key5 and Key6 are read only together, so a string of exactly 10 parts ignores
                // part 9.
                if (values.Length > 10)
                {
                    so.Key5 = values[9];
                    so.Key6 = values[10];
                }
                // Each later field is read only when the string reaches its index; e.g. 14 parts
                // set the fields up to isStartRDS from index 13 and stop there.
                if (values.Length > 11)
                {
                    so.url_jump = values[11];
                }
                if (values.Length > 12)
                {
                    so.service_openStatus = values[12];
                }
                if (values.Length > 13)
                {
                    so.isStartRDS = values[13];
                }
                if (values.Length > 14)
                {
                    so.isDownOrder = values[14];
                }
                if (values.Length > 15)
                {
                    so.Nick = values[15];
                }
                if (values.Length > 16)
                {
                    so.Rdsid = values[16];
                }
                if (values.Length > 17)
                {
                    so.isOverseasShopping = values[17];
                }
                if (values.Length > 18)
                {
                    so.isBulkShipments = values[18];
                }
                if (values.Length > 19)
                {
                    so.className = values[19];
                }
                if (values.Length > 20)
                {
                    so.methodName = values[20];
                }
                if (values.Length > 21)
                {
                    // Index 21 and index 22 below hold the password and server that
                    // CategoryOpInitDr copies into 主帐号密码 and 服务器.
                    so.accountPwd = values[21];
                }

                if (values.Length > 22)
                {
                    so.server = values[22];
                }
                if (values.Length > 23)
                {
                    so.delayDate = values[23];
                }
                if (values.Length > 24)
                {
                    so.tradeCount = values[24];
                }

            }
            // Parts past index 24 are ignored; the result is never null.
            return so;
        }

        /// <summary>
        /// 为了兼容 ds 增加辅助序列列.
        /// </summary>
        /// <param name="dt"></param>
        public static void UpdataDataTableCol(DataTable dt)
        {
            // A null table is left alone; a table that already has an "old" or "ID_Num" column
            // throws DuplicateNameException below, so the method can run only once per table.
            if (dt == null) return;
            DataColumn dc;
            dc = new DataColumn("old", System.Type.GetType("System.Int32"));
            dt.Columns.Add(dc);

            dc = new DataColumn("ID_Num", System.Type.GetType("System.Int32"));
            dt.Columns.Add(dc);

            // Numbering follows the current row order: a table of three rows gets old 0,0,0 and
            // ID_Num 1,2,3; an empty table gets only the two columns.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["old"] = 0;
                dt.Rows[i]["ID_Num"] = i + 1;
            }
        }

        /// <summary>
        /// 获取用户目录.
        /// </summary>
        /// <returns></returns>
        public static string GetLoginUserConfigPath()
        {
            // The folder comes from the WFPPublic.Utility property and is read again on every
            // call.
            string dir = WFPPublic.Utility.GetLoginUserConfigPath;
            // Creates the directory on first use so callers can write to it right away.
            if (!Directory .Exists (dir ))Directory.CreateDirectory(dir );
            return dir ;
        }
         

    }
}
