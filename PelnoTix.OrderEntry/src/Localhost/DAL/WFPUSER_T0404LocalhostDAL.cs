/*
 * Reads and writes order headers in the local SQLite store, and deletes an order's line rows along
 * with its header. InsertT0404 works on the order model held by the base class. It renumbers the
 * order, copies the new number into every line model and then inserts the header row. The lines
 * themselves are written by the T0408 DAL from that same model. The query methods build a
 * parameterized statement and return the table from ExecuteDataTable, with the Chinese aliases as
 * column headings. Insert and delete put any exception text in the inherited err field instead of
 * throwing.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using TALVENO.Localhost.DAL;

namespace PelnoTix.Localhost.DAL
{
    /// <summary>
    /// Table:WFPUSER_T0404 订单主表     数据访问对象:WFPUSER_T0404LocalhostDAL
    /// </summary>
    public class WFPUSER_T0404LocalhostDAL : TALVENO.Localhost.DAL.WFPUSER_T0404LocalhostDAL
    {
        /// <summary>
        /// Passes the order model to the base constructor; InsertT0404 then works on the inherited
        /// modelt0404.
        /// </summary>
        public WFPUSER_T0404LocalhostDAL(TALVENO.MODEL.WFPUSER_T0404Model modelt0404)
            : base(modelt0404) { }
        /// <summary>
        /// Used for the query and delete methods, which work only from their arguments.
        /// </summary>
        public WFPUSER_T0404LocalhostDAL() { }

        //根据条件查询订单
        public DataTable GetOrdersT0404(string _ac0018, string _fromDate, string _toDate)
        {
            DataTable myDT;

            string mysql = null;
            SQLiteParameter[] parms = null;
            // A null or empty order number selects the date-range search. Any other value is an
            // exact match on AC0018, and both dates are then ignored.
            if (_ac0018 == null || _ac0018.Length == 0)
            {
                // The range is open at the start and closed at the end: an order stamped exactly
                // at fromDate is left out, while one at toDate is included. Both bounds go through
                // SQLite datetime(), which gives NULL for text it cannot parse, and a NULL bound
                // matches no row. A date-only toDate becomes midnight, so later times on that day
                // fall outside the range.
                mysql = "select EQ0722 订货日期,AC0018 订单编号,TC0114 下单员,AC0016 仓库编号, AC0543 买家ID, TI0110 产品总条数,EM0945 产品总价,AM0030 实收产品总价,AM0060 成交价格,TM0034 优惠金额,AD0510 付款方式 from WFPUSER_T0404 where EQ0722 >datetime(@fromDate) and EQ0722<=datetime(@toDate)";
                parms = new SQLiteParameter[] {
                    new SQLiteParameter("@fromDate", _fromDate),
                    new SQLiteParameter("@toDate", _toDate)
                };
            }
            else
            {
                mysql = "select EQ0722 订货日期,AC0018 订单编号,TC0114 下单员,AC0016 仓库编号, AC0543 买家ID,TI0110 产品总条数,EM0945 产品总价,AM0030 实收产品总价,AM0060 成交价格,TM0034 优惠金额,AD0510 付款方式 from WFPUSER_T0404  where AC0018=@AC0018";
                parms = new SQLiteParameter[] {
                    new SQLiteParameter("@AC0018", _ac0018)
                };
            }

            myDT = ExecuteDataTable(mysql, parms);
            return myDT;
        }
        //插入订单主表
        public void InsertT0404()
        {
            //订货单号末尾数字加上5
            int AC0018 = int.Parse(modelt0404.AC0018.Substring(9).Replace("S", ""));
            // The text after the first nine characters, with every 'S' removed, must parse as an
            // int. Otherwise int.Parse throws, as does Substring on a number of nine characters or
            // fewer. This runs before the try, so the exception reaches the caller and err is not
            // set. Example: a nine-character prefix followed by '120' becomes that prefix followed
            // by '125'. A tail of '007' becomes '12', because leading zeros and any 'S' are not
            // kept.
            AC0018 = AC0018 + 5;
            modelt0404.AC0018 = modelt0404.AC0018.Substring(0, 9) + AC0018.ToString();
            // Every line model gets the new number, so the lines written later by the T0408 DAL
            // carry this header's order number.
            foreach (TALVENO.MODEL.WFPUSER_T0408Model item in modelt0404.T0408)
            {
                item.AC0018 = modelt0404.AC0018;
            }
            string mysql;
            SQLiteParameter[] parms;
            try
            {

                // INSERT ... SELECT with no FROM inserts exactly one row built from the parameter
                // values. @AC0018 fills both ROWVER and AC0018, so the row version equals the
                // renumbered order number.
                mysql = "insert into wfpuser_t0404(ROWVER,AC0550,AC0018,EC0139,AD0502,AC0016,EM0945,AM0030,TM0034,AM0060,EM0934,ED1011,TC0262,AB0003,AM0008,TM0021,EM0949,TM0067,TC0348,AC0020,EC0514,EC0141,ED1000,EC0142,EC0516,AD0006,AD0527,AB0008,AC0543,TC0359,TC0158,EC0151,TC0011,AD0510,EQ0722,AD0545,TD0423,TD0424,TQ0010,EQ0914,AQ0007,TQ0029,TQ0002,AQ2045,AI0022,AQ2520,AQ2046,AQ2523,AQ2047,AQ0001,AQ0002,EQ0147,TC0114,AD0527,TC0031,TD0421,AM0005,TD0425,TI0110)"

                    + "select @AC0018,@AC0550,@AC0018,@EC0139,@AD0502,@AC0016,@EM0945,@AM0030,@TM0034,@AM0060,@EM0934,@ED1011,@TC0262,@AB0003,@AM0008,@TM0021,@EM0949,@TM0067,@TC0348,@AC0020,@EC0514,@EC0141,@ED1000,@EC0142,@EC0516,@AD0006,@AD0527,@AB0008,@AC0543,@TC0359,@TC0158,@EC0151,@TC0011,@AD0510,@EQ0722,@AD0545,@TD0423,@TD0424,@TQ0010,@EQ0914,@AQ0007,@TQ0029,@TQ0002,@AQ2045,@AI0022,@AQ2520,@AQ2046,@AQ2523,@AQ2047,@AQ0001,@AQ0002,@EQ0147,@TC0114,@AD0527,@TC0031,@TD0421,@AM0005,@TD0425,@TI0110";
                // Each placeholder needs a parameter of the same name. A new column must be added
                // to the column list, the SELECT list and this array together.
                parms = new SQLiteParameter[] {           
                new SQLiteParameter("@AC0550",modelt0404.AC0550),
                new SQLiteParameter("@AC0018",modelt0404.AC0018),
                new SQLiteParameter("@EC0139",modelt0404.EC0139),
                new SQLiteParameter("@AD0502",modelt0404.AD0502),
                new SQLiteParameter("@AC0016",modelt0404.AC0016),
                new SQLiteParameter("@EM0945",modelt0404.EM0945),
                new SQLiteParameter("@AM0030",modelt0404.AM0030),
                new SQLiteParameter("@TM0034",modelt0404.TM0034),
                new SQLiteParameter("@AM0060",modelt0404.AM0060),
                new SQLiteParameter("@EM0934",modelt0404.EM0934),
                new SQLiteParameter("@ED1011",modelt0404.ED1011),
                new SQLiteParameter("@TC0262",modelt0404.TC0262),
                new SQLiteParameter("@AB0003",modelt0404.AB0003),
                new SQLiteParameter("@AM0008",modelt0404.AM0008),
                new SQLiteParameter("@TM0021",modelt0404.TM0021),
                new SQLiteParameter("@EM0949",modelt0404.EM0949),
                new SQLiteParameter("@TM0067",modelt0404.TM0067),
                new SQLiteParameter("@TC0348",modelt0404.TC0348),
                new SQLiteParameter("@AC0020",modelt0404.AC0020),
                new SQLiteParameter("@EC0514",modelt0404.EC0514),
                new SQLiteParameter("@EC0141",modelt0404.EC0141),
                new SQLiteParameter("@ED1000",modelt0404.ED1000),
                new SQLiteParameter("@EC0142",modelt0404.EC0142),
                new SQLiteParameter("@EC0516",modelt0404.EC0516),
                new SQLiteParameter("@AD0006",modelt0404.AD0006),
                new SQLiteParameter("@AD0527",modelt0404.AD0527),
                new SQLiteParameter("@AB0008",modelt0404.AB0008),
                new SQLiteParameter("@AC0543",modelt0404.AC0543),
                new SQLiteParameter("@TC0359",modelt0404.TC0359),
                new SQLiteParameter("@TC0158",modelt0404.TC0158),
                new SQLiteParameter("@EC0151",modelt0404.EC0151),
                new SQLiteParameter("@TC0011",modelt0404.TC0011),
                new SQLiteParameter("@AD0510",modelt0404.AD0510),
                new SQLiteParameter("@EQ0722",modelt0404.EQ0722),
                new SQLiteParameter("@AD0545",modelt0404.AD0545),
                new SQLiteParameter("@TD0423",modelt0404.TD0423),
                new SQLiteParameter("@TD0424",modelt0404.TD0424),
                new SQLiteParameter("@TQ0010",modelt0404.TQ0010),
                new SQLiteParameter("@EQ0914",modelt0404.EQ0914),
                new SQLiteParameter("@AQ0007",modelt0404.AQ0007),
                new SQLiteParameter("@TQ0029",modelt0404.TQ0029),
                new SQLiteParameter("@TQ0002",modelt0404.TQ0002),
                new SQLiteParameter("@AQ2045",modelt0404.AQ2045),
                new SQLiteParameter("@AI0022",modelt0404.AI0022),
                new SQLiteParameter("@AQ2520",modelt0404.AQ2520),
                new SQLiteParameter("@AQ2046",modelt0404.AQ2046),
                new SQLiteParameter("@AQ2523",modelt0404.AQ2523),
                new SQLiteParameter("@AQ2047",modelt0404.AQ2047),
                new SQLiteParameter("@AQ0001",modelt0404.AQ0001),
                new SQLiteParameter("@AQ0002",modelt0404.AQ0002),
                new SQLiteParameter("@EQ0147",modelt0404.EQ0147),
                new SQLiteParameter("@TC0114",modelt0404.TC0114),
                new SQLiteParameter("@AD0527",modelt0404.AD0527),
                new SQLiteParameter("@TC0031",modelt0404.TC0031),
                new SQLiteParameter("@TD0421",modelt0404.TD0421),
                new SQLiteParameter("@AM0005",modelt0404.AM0005),
                new SQLiteParameter("@TD0425",modelt0404.TD0425),
                new SQLiteParameter("@TI0110",modelt0404.TI0110)
                
            };
                // Any failure is kept in err for the caller; the order number on the model has
                // already been changed either way.
                ExecuteNonQuery(mysql, parms);
            }
            catch (Exception ex)
            {
                // Exception.ToString gives the message plus the stack trace, so err holds the full
                // text.
                err = ex.ToString();
            }
        }

        //获取最近提交的订单
        public DataTable GetLatestT0404(string user)
        {
            DataTable myDT1;
            // LIMIT 1 OFFSET 0 keeps only the first row after sorting by EQ0722 descending, which
            // is this user's most recent order. A user with no orders gets no rows.
            string mysql1 =
              " select AC0018 订单编号,EC0139 分销商编号,AD0502 分销商等级,TC0114 下单员,AC0016 仓库编号,AC0020 收货人,EC0514 收货人手机,EC0141 电话,ED1000 省, EC0142 地址,EC0516 邮编,AB0008 短信通知,AD0006 快递公司,AC0543 买家ID,AD0527 店铺代码,TC0359 业务员, AB0003 是否开发票,EC0981 发票名称,AB0004 开票情况,TC0262 发票抬头,ED1011 发票类型,TC0035 发票内容, EM0945 产品总价,AM0030 实收产品总价,AM0060 成交价格,TM0034 优惠金额,EM0934 发票金额, AM0023 货到付款金额,TM0021 运费,AM0008 包装费,EM0949 手续费,TM0067 短彩邮费,AD0510 付款方式,EQ0722 订货日期 from WFPUSER_T0404 where  TC0114 =@TC0114 order by EQ0722 desc  limit 1 offset 0 ";
            SQLiteParameter[] parms = {
                new SQLiteParameter("@TC0114", user)
            };
            myDT1 = ExecuteDataTable(mysql1, parms);
            return myDT1;
        }

        //判断当前流水号是否存在
        public DataTable GetAC0018(string ac0018)
        {
            DataTable myDT2;
            // An empty result means no header exists under this AC0018. A returned row carries the
            // stored header fields for that order.
            string mysql2 =
                " select AC0550,AC0018,EC0139,AD0502,AC0016,EM0945,AM0030,TM0034,AM0060,EM0934,AM0008,TM0021,EM0949,TM0067,TC0348,EC0151,AC0020,EC0514,EC0141,ED1000,EC0142,EC0516,AD0006,AD0527,AB0008,AC0543,TC0011,AD0510,EQ0722,TD0425,TC0031,TC0114,TC0359,AD0510,TD0423,TD0424,AD0545,TD0426 from wfpuser_t0404 where ac0018=@AC0018";
            SQLiteParameter[] parms = {
                new SQLiteParameter("@AC0018", ac0018)
            };
            myDT2 = ExecuteDataTable(mysql2, parms);
            return myDT2;
        }

        //提交订单时删除此条订单信息 （1,表wfpuser_t0404） （2,表wfpuser_t0408 ）
        public void DalDeleteOrderByAC0018(string _ac0018)
        {
            // The header row is removed first, then its line rows; both statements match on the
            // same order number.
            string sql1 = " delete from wfpuser_t0404 where ac0018=@AC0018";
            string sql2 = " delete from wfpuser_t0408 where ac0018=@AC0018";
            SQLiteParameter[] cmdparms ={           
                new SQLiteParameter("@AC0018",_ac0018)
               	};
            // A separate helper instance runs the deletes instead of this object's own
            // ExecuteNonQuery. Both statements use the same parameter array.
            SQLiteDBHelpLocalhostDAL mssqlhelper = new SQLiteDBHelpLocalhostDAL();
            try
            {
                // If the header delete throws, the line delete never runs. A failure in either
                // statement is only recorded in err.
                mssqlhelper.ExecuteNonQuery(sql1, cmdparms);
                mssqlhelper.ExecuteNonQuery(sql2, cmdparms);
            }
            catch (Exception ex)
            {
                err = ex.ToString();
            }
        }
    }
}
