using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DortaRo.Common;
using Xunit;

namespace DortaRo.Tests
{
    /// <summary>
    /// The rules the jobs rest on: the delivery success rule, the paging split, the retry file, the
    /// staging tables and the data layer's error path.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void ResultCodes_ShippedOrNotNeededCountAsSuccess_RefusalsAndErrorsDoNot()
        {
            // OPDelivery counts (int)resultCode <= 2 as success.
            DeliveryResultCode[] ok = { DeliveryResultCode.OK, DeliveryResultCode.success, DeliveryResultCode.发货成功, DeliveryResultCode.已经发货, DeliveryResultCode.needSign, DeliveryResultCode.LocalSHOrder, DeliveryResultCode.可重发 };
            DeliveryResultCode[] failed = { DeliveryResultCode.INVALID, DeliveryResultCode.BANNED, DeliveryResultCode.IsDeliveryed, DeliveryResultCode.PayError, DeliveryResultCode.needCheck, DeliveryResultCode.非规定返回, DeliveryResultCode.发货失败_订单状态错误 };
            Assert.All(ok, c => Assert.True((int)c <= 2, c.ToString()));
            Assert.All(failed, c => Assert.True((int)c > 2, c.ToString()));
            Assert.True((int)DeliveryResultCodePiLiang.系统已发货 <= 2 && (int)DeliveryResultCodePiLiang.订单获取错误 > 2);
        }

        [Fact]
        public void PageSplit_CoversEveryPageOnceInOrder()
        {
            int splitTime, splitTimeB;
            Dictionary<int, int> pages = EdbDataCheck.PageSplit(5018, 50, "同步订单", out splitTime, out splitTimeB);
            Assert.Equal(10, splitTimeB);
            Assert.Equal(0, pages.Keys.First());
            Assert.Equal(101, pages.Values.Last());
            int next = 0;
            foreach (KeyValuePair<int, int> p in pages)
            {
                Assert.Equal(next, p.Key);
                Assert.True(p.Value > p.Key);
                next = p.Value;
            }
            EdbDataCheck.PageSplit(30000, 50, "全量", out splitTime, out splitTimeB);
            Assert.Equal(240, splitTimeB);
        }

        [Fact]
        public void RetryFile_IsCreated_ReadBackOncePerRequest_ThenEmptied()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dortaro_retry_" + Guid.NewGuid().ToString("N"));
            string name = dir + "\\订单下载\\订单明细";
            Log.WriteLogs("post", "http://x", "订单详情", "T-1|第一次", name, true);
            Log.WriteLogs("post", "http://x", "订单详情", "T-2", name, true);
            Log.WriteLogs("post", "http://x", "订单详情", "T-1|第二次", name, true);
            string file = name + "_use.txt";
            int count;
            DataTable requests = Log.ReadLog(file, out count);
            Assert.Equal(2, count);
            Assert.Equal(new[] { "T-1", "T-2" }, requests.Rows.Cast<DataRow>().Select(r => r["请求"].ToString()));
            Log.ReadLog(file, out count);
            Assert.Equal(0, count);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void StagingTable_IsEmptiedEachRun_AndRebuiltWhenItsColumnsChange()
        {
            HostFixture.Exec("CREATE DATABASE IF NOT EXISTS dortaro_r");
            WFPConnection con = new WFPConnection();
            DataTable dt = new DataTable("Stage");
            dt.Columns.Add("订单编号");
            dt.Columns.Add("买家留言");
            dt.Rows.Add("S-1", "快点");
            string err;
            for (int run = 0; run < 2; run++)
            {
                con.ExecuteDataReader(DataHelper.GetCreateTableSql(dt, "dortaro_r", "9", "0", new[] { "买家留言" }, true).ToString(), out err);
                Assert.Null(err);
                Assert.Null(con.DataBulkCopy(dt, "dortaro_r..[90Stage]"));
            }
            Assert.Equal(1, HostFixture.Count("SELECT COUNT(*) FROM dortaro_r.`90Stage`"));
            dt.Columns.Add("新列");
            con.ExecuteDataReader(DataHelper.GetCreateTableSql(dt, "dortaro_r", "9", "0", null, true).ToString(), out err);
            Assert.Null(err);
            Assert.Equal(5, HostFixture.Count("SELECT COUNT(*) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = 'dortaro_r' AND TABLE_NAME = '90stage'"));
            HostFixture.Exec("DROP DATABASE dortaro_r");
        }

        [Fact]
        public void DataLayer_ReportsAnUnknownProcedureOrParameterAsText()
        {
            string err;
            DataSet ds = new WFPConnection().ExcuteSpDataSet("wfp..pr_T接口_不存在", out err);
            Assert.Contains("pr_T接口_不存在", err);
            Assert.Equal(0, ds.Tables.Count);
            new WFPConnection().ExcuteSpDataSet("wfp..pr_T接口_系统_读取主体功能表", out err, new System.Data.SqlClient.SqlParameter("@x", "1"));
            Assert.Contains("@x", err);
        }

        [Fact]
        public void MailAlert_QueuesAMail()
        {
            string marker = "dortaro_mail_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string msg;
            Utils.InsertEmail(marker, "S-9", "key3 changed", out msg);
            Assert.True(string.IsNullOrEmpty(msg), msg);
            Assert.Equal(1, HostFixture.Count("SELECT COUNT(*) FROM WFPUSER_InnerEmail WHERE Title LIKE CONCAT('%', @m, '%')", marker));
            HostFixture.Exec("DELETE FROM WFPUSER_InnerEmail WHERE Title LIKE CONCAT('%', @m, '%')", marker);
        }

        [Fact]
        public void Address_WithoutSeparatorsIsSplitIntoProvinceCityDistrict()
        {
            DataTable dt = DataSchemas.SetTradeDt();
            DataRow dr = dt.NewRow();
            dr["收货地址"] = "广东省深圳市南山区科技园1号";
            EdbDataCheck.UpdateRowProvinces(dr, ' ');
            Assert.Equal("广东省|深圳市|南山区|科技园1号", string.Join("|", dr["收货人省份"], dr["收货人城市"], dr["收货人地区"], dr["收货人详细地址"]));
        }

        [Fact]
        public void Merge_SkipsAnOrderAlreadyListedAndMergesTheOrdersAfterIt()
        {
            DataTable trade = DataSchemas.SetTradeDt(), items = DataSchemas.SetTradeItemDt();
            DataTable page = DataSchemas.SetTradeDt(), pageItems = DataSchemas.SetTradeItemDt();
            Plugin.Trade.AddOrder(trade, items, "M-1", "张三", "广东省 深圳市 南山区 科技园1号", 1);
            foreach (string tid in new[] { "M-2", "M-1", "M-3" })
                Plugin.Trade.AddOrder(page, pageItems, tid, "李四", "上海市 上海市 浦东新区 张江路2号", 1);
            new Plugin.Trade().DataTableMergre(trade, page, items, pageItems, "订单编号");
            Assert.Equal(new[] { "M-1", "M-2", "M-3" }, trade.Rows.Cast<DataRow>().Select(r => r["订单编号"].ToString()));
            Assert.Equal(3, items.Rows.Count);
        }

        [Fact]
        public void StatusCheck_APrefixOfTheFirstAllowedStatusIsNotAllowed()
        {
            Assert.False(DataHelper.IsAllowedStatus("101", "10"));
            Assert.True(DataHelper.IsAllowedStatus("101", "101"));
        }

        [Fact]
        public void TimeWindow_WithEmptyEndTimeIsMovedUpToNow()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("开始时间");
            dt.Columns.Add("结束时间");
            DataRow dr = dt.Rows.Add("", "");
            EdbDataCheck.UpdateStartEndDate(dr, 10);
            Assert.True(DateTime.Parse(dr["开始时间"].ToString()) > DateTime.Now.AddHours(-1), dr["开始时间"].ToString());
        }
    }
}
