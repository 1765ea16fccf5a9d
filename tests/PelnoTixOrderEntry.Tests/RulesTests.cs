using System;
using System.Data;
using PelnoTix.Localhost.BLL;
using TALVENO.MODEL;
using Xunit;

namespace PelnoTixOrderEntry.Tests
{
    /// <summary>
    /// The rules checkout rests on: the local order numbering before upload, and what the server refuses on
    /// WT_USR_T0906_13 (an order number it already has, quantities above the sellable stock, a prepaid payment above
    /// the balance), each through the BLLs ZendazoPayCash uses.
    /// </summary>
    public class RulesTests : IClassFixture<ServerFixture>
    {
        public RulesTests(ServerFixture f)
        {
            string err = "";
            new TALVENO.Server.BLL.UpdatedinRealtime().Update(ref err);
            Assert.Equal("", err);
        }

        static WFPUSER_T0404Model Order(string no, int qty, string way = "xianjin")
        {
            WFPUSER_T0404Model m = new WFPUSER_T0404Model { AC0018 = no, EC0139 = ServerFixture.User, AC0016 = "WH01", TC0114 = ServerFixture.User, AD0510 = way };
            m.T0408.Add(new PelnoTix.MODEL.WFPUSER_T0408Model { AC0018 = no, TC0013 = "P002-01", AC0016 = "WH01", EC0155 = "休闲裤", AC2037 = "6900000000028", EI0734 = qty, AM0024 = 99, TM0030 = 99 }, 1);
            m.AM0060 = m.AM0030 = 99 * qty;
            return m;
        }

        /// <summary>Saves the order locally and uploads it as ZendazoPayCash does; returns the server's answer.</summary>
        static DataSet Submit(WFPUSER_T0404Model m, string way)
        {
            new WFPUSER_T0404LocalhostBLL(m).InsertT0404();
            new WFPUSER_T0408LocalhostBLL(m).InsertT0408();
            DataSet ds = new DataSet();
            ds.Tables.Add(new WFPUSER_T0404LocalhostBLL().GetAC0018(m.AC0018));
            ds.Tables.Add(new WFPUSER_T0408LocalhostBLL().GetACT0408(m.AC0018));
            DataTable pay = new DataTable();
            pay.Columns.Add("订单编号"); pay.Columns.Add("支付方式"); pay.Columns.Add("金额");
            pay.Rows.Add(m.AC0018, way, m.AM0030.ToString());
            ds.Tables.Add(pay);
            new WFPUSER_T0404LocalhostBLL().DeleteLocalOrderByAC0018(m.AC0018);
            PelnoTix.Server.BLL.WFPUSER_T0404ServerBLL server = new PelnoTix.Server.BLL.WFPUSER_T0404ServerBLL();
            DataSet answer = server.GetPosUSR_T0906_13(ds);
            Assert.Equal("", server.Err);
            return answer;
        }

        [Fact]
        public void Saving_an_order_renumbers_it_and_its_lines()
        {
            WFPUSER_T0404Model m = Order("POS261213S7000", 1);
            new WFPUSER_T0404LocalhostBLL(m).InsertT0404();
            Assert.Equal("POS2612137005", m.AC0018);
            Assert.Equal("POS2612137005", m.T0408[0].AC0018);
            new WFPUSER_T0404LocalhostBLL(m).InsertT0404();
            Assert.Equal("POS2612137010", m.AC0018);
            Assert.Equal(1, new WFPUSER_T0404LocalhostBLL().GetAC0018("POS2612137005").Rows.Count);
            new WFPUSER_T0404LocalhostBLL().DeleteLocalOrderByAC0018("POS2612137005");
            new WFPUSER_T0404LocalhostBLL().DeleteLocalOrderByAC0018("POS2612137010");
        }

        [Fact]
        public void Server_refuses_a_known_number_too_much_and_an_unpaid_prepayment()
        {
            DataSet ok = Submit(Order("POS261213S8000", 1), "xianjin");
            Assert.Equal("下单成功", ok.Tables[1].Rows[0]["提示"]);
            DataSet again = Submit(Order("POS261213S8000", 1), "xianjin");
            Assert.StartsWith("订单编号已存在", again.Tables[1].Rows[0]["errmsg"].ToString());

            DataSet tooMuch = Submit(Order("POS261213S8100", 500), "xianjin");
            Assert.Equal("仓库库存不足", tooMuch.Tables[1].Rows[0]["errmsg"]);
            Assert.Equal("P002-01", tooMuch.Tables[2].Rows[0]["TC0013"]);
            Assert.Equal(0L, Convert.ToInt64(ServerFixture.Scalar("SELECT COUNT(*) FROM poe_order WHERE 订单编号 = 'POS2612138105'")));

            decimal before = (decimal)ServerFixture.Scalar("SELECT AM0002 FROM poe_balance WHERE 编号 = 'edb_c001'");
            DataSet broke = Submit(Order("POS261213S8200", 11, "cash"), "cash");
            Assert.StartsWith("预付款余额不足", broke.Tables[1].Rows[0]["errmsg"].ToString());
            Assert.Equal(before, (decimal)ServerFixture.Scalar("SELECT AM0002 FROM poe_balance WHERE 编号 = 'edb_c001'"));
        }
    }
}
