/*
 * Builds two-table data sets for bill printing from the local SQLite store. Tables[0] holds line
 * rows from WFPUSER_T0408 and Tables[1] holds header fields from WFPUSER_T0404, always in that
 * order. SelectEditModelData takes sample rows from whatever data exists. SelectPrintBillData
 * takes the rows of one given order.
 */
using System.Data;
using System.Data.SQLite;
using TALVENO.Localhost.DAL;


namespace PelnoTix.Localhost.DAL
{
    public class WFPUSER_T1818LocalhostDAL : SQLiteDBHelpLocalhostDAL
    {
        public DataSet SelectEditModelData()
        {
            DataSet reDs = new DataSet();
            DataTable myDT1 = new DataTable();
            // LIMIT 1 returns at most one row, not tied to any particular order. 操作员 and 打印日期 come
            // back as empty text columns. 小计 is quantity times price taken from the joined row c.
            string sql1 = "SELECT  '' as [操作员],'' as [打印日期],a.AC0018 [订单编号],a.EC0155 [产品名称],a.AC0013 as [产品明细编号], a.EC0123 [规格],a.TM0030 [单价],a.EI0734 [数量],a.AC2037 [条形码],c.EI0734*c.TM0030 as [小计] FROM WFPUSER_T0408 a LEFT JOIN WFPUSER_T0304 b ON a.TC0013=b.TC0013 left join WFPUSER_T0408 c  on a.TC0013=c.TC0013 limit 1";
            myDT1 = ExecuteDataTable(sql1);
            reDs.Tables.Add(myDT1);
            // Also capped at one row, and not tied to the line row selected above.
            string sql2 = "select  a.[EC0151] as [会员编号],a.TC0011 as [操作员],a.[AM0030] as [合计],a.[TI0110] as [总数量] from WFPUSER_T0404 a limit 1";
            DataTable myDT2 = new DataTable();
            myDT2 = ExecuteDataTable(sql2);
            reDs.Tables.Add(myDT2);
            return reDs;
        }

        public DataSet SelectPrintBillData(string ac0018)
        {
            DataSet reDs = new DataSet();
            DataTable myDT1 = new DataTable();
            // Joining the line table to itself on product code pairs each line with the lines of
            // that product in the same order; the subtotal is taken from the line itself.
            string sql1 = "SELECT  a.AC0018 [订单编号],a.EC0155 [产品名称],a.AC0013 as [产品明细编号], a.EC0123 [规格],a.TM0030 [单价],a.EI0734 [数量],a.AC2037 [条形码],a.EI0734*a.TM0030 as [小计] FROM WFPUSER_T0408 a LEFT JOIN WFPUSER_T0304 b ON a.TC0013=b.TC0013 left join WFPUSER_T0408 c  on a.TC0013=c.TC0013 and a.AC0018=c.AC0018 where a.AC0018=@AC0018";
            SQLiteParameter[] parms1 = {
                new SQLiteParameter("@AC0018", ac0018)
            };
            myDT1 = ExecuteDataTable(sql1, parms1);
            reDs.Tables.Add(myDT1);
            // 总件数 is the constant '0' and is not computed from the lines. An unknown order number
            // gives an empty table here as well as in Tables[0].
            string sql2 = "select  [EC0151] as [会员编号],a.TC0011 as [操作员],[AM0030] as [合计],'0' as [总件数],AC0018 订单编号  from WFPUSER_T0404 a where AC0018=@AC0018";
            SQLiteParameter[] parms2 = {
                new SQLiteParameter("@AC0018", ac0018)
            };
            DataTable myDT2 = new DataTable();
            myDT2 = ExecuteDataTable(sql2, parms2);
            reDs.Tables.Add(myDT2);
            return reDs;
        }
    }
}
