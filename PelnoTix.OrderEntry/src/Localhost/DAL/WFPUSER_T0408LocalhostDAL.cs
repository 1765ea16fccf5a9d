/*
 * Writes and reads order line rows in the local SQLite store. InsertT0408 walks the line models of
 * the order held by the base class and queues one INSERT per qualifying line on a helper. It then
 * runs the whole queue in one call at the end. The two query methods return tables for a single
 * order number. Each line's AC0018 is whatever WFPUSER_T0404LocalhostDAL.InsertT0404 wrote there
 * when both DALs were built on the same model.
 */
using System;
using System.Linq;
using TALVENO.Localhost.DAL;
using TALVENO.MODEL;
using System.Data;
using System.Data.SQLite;

namespace PelnoTix.Localhost.DAL
{
    [Serializable()]
    /// <summary>
    /// Table:WFPUSER_T0408 订单主表     数据访问对象:WFPUSER_T0408LocalhostDAL
    /// </summary>
    public class WFPUSER_T0408LocalhostDAL : TALVENO.Localhost.DAL.WFPUSER_T0408LocalhostDAL
    {
        /// <summary>
        /// The order model, including its T0408 line list, goes to the base constructor and is read
        /// back as modelt0404.
        /// </summary>
        public WFPUSER_T0408LocalhostDAL(WFPUSER_T0404Model model):base(model)
        { }


        //插入产品明细
        public void InsertT0408()
        {
            // The inserts are collected in this helper's Sqls list and run together by the
            // parameterless ExecuteNonQuery after the loop.
            SQLiteDBHelpLocalhostDAL mssql = new SQLiteDBHelpLocalhostDAL();
            int num = 0;
            foreach (TALVENO.MODEL.WFPUSER_T0408Model model in modelt0404.T0408)
            {
                // Lines with no order number are skipped, as is the total row whose TD0502 is 合计.
                // Skipped lines do not advance num.
                if (model.AC0018 != null && model.TD0502 != "合计")
                {
                    string sql1 = "insert into wfpuser_t0408(rowver,AC0018,TC0013,AC0016,EC0155,EC0123,AC2037,TB0017,AI0033,EI0734,AI0013,AI0030,EC0128,EQ0147,TC0027,AI0520,AM0024,AM0100,TM0030,TM0037,AD0001,AM0025,AM0040)"
                + "select @rowver,@AC0018,@TC0013,@AC0016,@EC0155,@EC0123,@AC2037,@TB0017,@AI0033,@EI0734,@AI0013,@AI0030,@EC0128,@EQ0147,@TC0027,@AI0520,@AM0024,@AM0100,@TM0030,@TM0037,@AD0001,@AM0025,@AM0040";
                    // rowver is the order number, then 'pid', then num. For lines A, a total row
                    // and B of order X, A gets Xpid0 and B gets Xpid1.
                    SQLiteParameter[] parms1 = {           
                new SQLiteParameter("@AC0018",model.AC0018),
                new SQLiteParameter("@TC0013",model.TC0013),
                new SQLiteParameter("@AC0016",model.AC0016),
                new SQLiteParameter("@EC0155",model.EC0155),
                new SQLiteParameter("@EC0123",model.EC0123),
                new SQLiteParameter("@AC2037",model.AC2037),
                new SQLiteParameter("@TB0017",model.TB0017),
                new SQLiteParameter("@AI0033",model.AI0033),
                new SQLiteParameter("@EI0734",model.EI0734),
                new SQLiteParameter("@AI0013",model.AI0013),
                new SQLiteParameter("@AI0030",model.AI0030),
                new SQLiteParameter("@EC0128",model.EC0128),
                new SQLiteParameter("@EQ0147",model.EQ0147.ToString()),
                new SQLiteParameter("@TC0027",model.TC0027),
                new SQLiteParameter("@AI0520",model.AI0520),
                new SQLiteParameter("@AM0024",model.AM0024),
                new SQLiteParameter("@AM0100",model.AM0100),
                new SQLiteParameter("@TM0030",model.TM0030),
                new SQLiteParameter("@TM0037",model.TM0037),
                new SQLiteParameter("@AD0001",model.AD0001),
                new SQLiteParameter("@AM0025",model.AM0025),
                new SQLiteParameter("@AM0040",model.AM0040),
                new SQLiteParameter("@rowver",model.AC0018+"pid"+num)
            };
                    mssql.Sqls.Add(new SqlInfo(sql1, parms1));
                    num++;
                }
            }
            // Nothing reaches the database before this call, and this method does not catch an
            // exception thrown by the batch.
            mssql.ExecuteNonQuery();
        }

        //判断当前流水号是否存在
        public DataTable GetAC0018(string ac0018)
        {
            DataTable myDT2;
            string mysql2 =
                " select AC0018,TC0013,AC0016,EC0155,EC0123,AC2037,EI0734,AI0013,EQ0147,AM0024 from WFPUSER_T0408 where ac0018=@AC0018";
            SQLiteParameter[] parms = {
                new SQLiteParameter("@AC0018", ac0018)
            };
            myDT2 = ExecuteDataTable(mysql2, parms);
            return myDT2;
        }
        //查询出订单明细
        public DataTable SelectOrdersDetailT0408(string ac0018)
        {
            DataTable myDT;

            // Inner joins to WFPUSER_T0304 on TC0013, to WFPCODE_TD0502 through b.TD0502 =
            // objname, and to WFPUSER_T0310 on TC0013 plus AC0016. The brand column comes from the
            // code table, and the stock column 实物库存 comes from T0310 for the line's own warehouse.
            // A line with no match in any one of these joins is dropped from the result.
            string sql = " select AC0018 AS [订单编号],c.objjc as [品牌],a.TC0013 AS [产品明细编号],a.AC0016 AS [仓库编号],EC0155 AS [产品名称],a.EC0123 AS [产品规格],a.AC2037 AS [条形码],d.tn0014 as [实物库存],EI0734 AS [订货数量],AI0013 AS [发货数量],EQ0147 AS [发货日期],AM0024 AS [销售单价],TM0030 AS [等级价格],AM0100 as [单品优惠], TM0037 as [平均单价] from WFPUSER_T0408 a join WFPUSER_T0304 b on a.tc0013=b.tc0013 join WFPCODE_TD0502 c on b.TD0502=C.objname join WFPUSER_T0310 d on a.tc0013=d.tc0013 and a.ac0016=d.ac0016  where ac0018=@AC0018";
            SQLiteParameter[] parms = {
                new SQLiteParameter("@AC0018", ac0018)
            };
            myDT = ExecuteDataTable(sql, parms);
            return myDT;
        }

    }
}
