using System;
using System.Data;
using System.IO;
using System.Linq;
using DortaRo.Common;
using Xunit;

namespace DortaRo.Tests
{
    /// <summary>
    /// One test per job type, each reading what the host run of HostFixture left in MariaDB.
    /// </summary>
    [Collection("host")]
    public class JobTests
    {
        const string A = HostFixture.Account;
        readonly HostFixture host;

        public JobTests(HostFixture host)
        {
            this.host = host;
        }

        static string Cell(string sql, params object[] values)
        {
            DataTable dt = HostFixture.Query(sql, new object[] { A }.Concat(values).ToArray());
            return dt.Rows.Count == 0 ? null : dt.Rows[0][0].ToString();
        }

        static string[] Column(string sql, params object[] values)
        {
            DataTable dt = HostFixture.Query(sql, new object[] { A }.Concat(values).ToArray());
            return dt.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
        }

        static string[] Results(string job, string shop)
        {
            return Column("SELECT CONCAT(是否成功, '|', 执行结果) FROM T接口_执行结果日志 WHERE 主帐号 = @a AND 功能 = @f AND 店铺编号 = @s ORDER BY ID", job, shop);
        }

        [Fact]
        public void OrderSync_StagesOrders_QueuesRetry_AndStopsOnRequest()
        {
            Assert.Equal(new[] { "成功|成功:下载2,导入2,更新0" }, Results("同步订单", "O1"));
            Assert.Equal(2, HostFixture.Count("SELECT COUNT(*) FROM " + A + ".o10trade"));
            Assert.Equal(3, HostFixture.Count("SELECT COUNT(*) FROM " + A + ".o10tradeitem"));
            // The to-download list went to the plug-in's retry file and was cleared.
            string retry = Path.Combine(HostFixture.HostDir, "UserData", A, "测试平台", "O1", "订单下载", "订单明细_use.txt");
            Assert.Contains("O1-0999", File.ReadAllText(retry));
            Assert.Equal(0, HostFixture.Count("SELECT COUNT(*) FROM T接口_待下载列表 WHERE 主帐号 = @a AND 订单编号 = 'O1-0999'", A));
            Assert.Equal("订单列表下载中", Cell("SELECT 步骤 FROM T接口_执行日志 WHERE 主帐号 = @a AND 店铺编号 = 'O1'"));
            string stopLog = File.ReadAllText(Path.Combine(HostFixture.HostDir, string.Format("同步订单.log{0:yyyy-MM-dd}.txt", DateTime.Now)));
            Assert.Contains("主账号" + A + ",平台类型测试平台,操作类型同步订单,店铺编号O1,", stopLog);
            Assert.Contains("同步订单停止执行!", stopLog);
        }

        [Fact]
        public void ReadOrderData_MovesTransferToBusiness_MergesAndGuards()
        {
            Assert.Equal(new[] { "O1-1001", "O1-1002" }, Column("SELECT 订单编号 FROM T接口_订单中转表 WHERE 主帐号 = @a AND 店铺编号 = 'O1' ORDER BY 订单编号"));
            string err;
            string[,] info = new ExcuteSql().ReadTradeInfo(A, out err);
            Assert.Equal("读取订单数据--成功", info[0, 0]);
            Assert.Equal(0, HostFixture.Count("SELECT COUNT(*) FROM T接口_订单中转表 WHERE 主帐号 = @a", A));
            Assert.Equal("李四", Cell("SELECT 收货人姓名 FROM T接口_订单 WHERE 主帐号 = @a AND 订单编号 = 'O1-1002'"));
            Assert.Equal(2, HostFixture.Count("SELECT COUNT(*) FROM T接口_订单明细 WHERE 主帐号 = @a AND 订单编号 = 'O1-1002'", A));
            // Same buyer and address as O1-0777: one waybill for both.
            Assert.Equal("O1-0777", Cell("SELECT 合并编号 FROM T接口_订单 WHERE 主帐号 = @a AND 订单编号 = 'O1-1001'"));
            // An order without lines is queued for download again.
            Assert.Equal(1, HostFixture.Count("SELECT COUNT(*) FROM T接口_待下载列表 WHERE 主帐号 = @a AND 订单编号 = 'O1-0888'", A));
        }

        [Fact]
        public void DealerOrderSync_StagesOrders()
        {
            Assert.Equal("成功", Results("同步经销单", "L1").First().Split('|')[0]);
            Assert.Equal(2, HostFixture.Count("SELECT COUNT(*) FROM " + A + ".l10trade"));
        }

        [Fact]
        public void Delivery_CountsTwoOrLessAsShipped()
        {
            Assert.Equal(new[] { "成功|成功2,失败1" }, Results("批量发货", "D1"));
            Assert.Equal(new[] { "DS-1:已发货", "DS-2:已发货", "DS-3:发货失败" },
                Column("SELECT CONCAT(系统编号, ':', 发货状态) FROM T接口_待发货快递单 WHERE 主帐号 = @a AND 店铺编号 = 'D1' ORDER BY 系统编号"));
            Assert.Equal(new[] { "1|test://ship/TD-1", "2|test://ship/TD-2", "3|test://ship/TD-3" },
                Column("SELECT CONCAT(结果代码, '|', 请求) FROM T接口_发货日志 WHERE 主帐号 = @a AND 店铺编号 = 'D1' ORDER BY 系统编号"));
            Assert.Equal("运单号为空", Cell("SELECT 发货结果 FROM T接口_待发货快递单 WHERE 主帐号 = @a AND 系统编号 = 'DS-3'"));
        }

        [Fact]
        public void BatchDelivery_UsesThePlugInsBatchResult()
        {
            Assert.Equal(new[] { "成功|成功1,失败1" }, Results("批量发货", "D2"));
            Assert.Equal(new[] { "DP-1:已发货", "DP-2:发货失败" },
                Column("SELECT CONCAT(系统编号, ':', 发货状态) FROM T接口_待发货快递单 WHERE 主帐号 = @a AND 店铺编号 = 'D2' ORDER BY 系统编号"));
        }

        [Fact]
        public void DeliveryGuard_RetriesFailedWaybills()
        {
            Assert.Equal("已发货", Cell("SELECT 发货状态 FROM T接口_待发货快递单 WHERE 主帐号 = @a AND 系统编号 = 'DG-1'"));
            Assert.Equal("1", Cell("SELECT 是否守护 FROM T接口_发货日志 WHERE 主帐号 = @a AND 系统编号 = 'DG-1'"));
        }

        [Fact]
        public void ItemSync_AddsShopProducts()
        {
            Assert.Equal(new[] { "BAR-1:7", "BAR-2:7" },
                Column("SELECT CONCAT(条形码, ':', 平台库存) FROM T接口_网店产品 WHERE 主帐号 = @a AND 店铺编号 = 'I1' ORDER BY 条形码"));
            Assert.Equal("成功:同步产品2条,新增2条|同步产品2条", Cell("SELECT CONCAT(执行信息, '|', 执行结果) FROM T接口_执行结果日志 WHERE 主帐号 = @a AND 店铺编号 = 'I1'"));
        }

        [Fact]
        public void UpDown_PushesChangedStockOnly()
        {
            Assert.Equal(new[] { "UB-1:5:已上架,库存5", "UB-2:0:已下架,库存0", "UB-3::" },
                Column("SELECT CONCAT_WS(':', 条形码, IFNULL(上次更新数量, ''), IFNULL(操作结果, '')) FROM T接口_网店产品 WHERE 主帐号 = @a AND 店铺编号 = 'U1' ORDER BY 条形码"));
        }

        [Fact]
        public void TimedUpDown_RunsAtItsClockTime()
        {
            Assert.Equal("9", Cell("SELECT 上次更新数量 FROM T接口_网店产品 WHERE 主帐号 = @a AND 条形码 = 'UB-4'"));
        }

        [Fact]
        public void RateSync_StoresRates()
        {
            Assert.Equal(new[] { "R-1", "R-2" }, Column("SELECT 订单编号 FROM T接口_评价 WHERE 主帐号 = @a AND 店铺编号 = 'E1' ORDER BY 订单编号"));
        }

        [Fact]
        public void ReturnRemarks_WriteBackResults()
        {
            Assert.Equal(new[] { "已备注:退货已收到", "已备注:退货待检" },
                Column("SELECT 操作结果 FROM T接口_退货备注 WHERE 主帐号 = @a AND 店铺编号 = 'R1' ORDER BY 原始编号"));
        }

        [Fact]
        public void Flags_LogEachAndCountFailures()
        {
            Assert.Equal(new[] { "FG-1:已插旗", "FG-2:插旗失败" },
                Column("SELECT CONCAT(原始编号, ':', 插旗状态) FROM T接口_订单插旗 WHERE 主帐号 = @a ORDER BY 原始编号"));
            Assert.Equal(new[] { "成功|成功1,失败1" }, Column("SELECT CONCAT(是否成功, '|', 执行结果) FROM T接口_执行结果日志 WHERE 主帐号 = @a AND 店铺编号 = 'F1'"));
        }

        [Fact]
        public void StatusSync_CallsThePlugIn()
        {
            Assert.NotEqual(0, HostFixture.Count("SELECT COUNT(*) FROM T接口_执行日志 WHERE 主帐号 = @a AND 店铺编号 = 'S1' AND 操作 = '订单状态同步'", A));
        }

        [Fact]
        public void Refund_MarksRefundedAndFailed()
        {
            Assert.Equal(new[] { "BR-1:已退款", "BR-2:退款失败" },
                Column("SELECT CONCAT(退款单号, ':', 退款状态) FROM T接口_待退款单 WHERE 主帐号 = @a ORDER BY 退款单号"));
            Assert.Equal(new[] { "成功|成功1,失败1" }, Results("批量退款", "B1"));
        }

        [Fact]
        public void RefundOrderSync_StoresRefunds()
        {
            Assert.Equal(new[] { "RF-1", "RF-2" }, Column("SELECT 退款单号 FROM T接口_退款订单 WHERE 主帐号 = @a AND 来源 = '同步退款单' ORDER BY 退款单号"));
        }

        [Fact]
        public void PaipaiRefundSync_StoresRefundAndGoods()
        {
            Assert.Equal("PP-1", Cell("SELECT 退款单号 FROM T接口_退款订单 WHERE 主帐号 = @a AND 来源 = '拍拍'"));
            Assert.Equal(1, HostFixture.Count("SELECT COUNT(*) FROM T接口_退款订单明细 WHERE 主帐号 = @a AND 退款单号 = 'PP-1'", A));
        }

        [Fact]
        public void WaitTradeUpload_SendsOrdersWithGoodsToEei()
        {
            Assert.Equal(new[] { "EW-1:上传成功", "EW-2:上传成功", "EW-3:失败：该订单没有产品" },
                Column("SELECT CONCAT(订单编号, ':', 操作结果) FROM T接口_快递对接待发货单 WHERE 主帐号 = @a ORDER BY 订单编号"));
            Assert.Contains("<OrderId>DORTARO-E1</OrderId><ExpressId>SF</ExpressId><TrackingNum>SFE1</TrackingNum>", host.EeiOrders);
            Assert.Contains("<Goods>商品二*1</Goods>", host.EeiOrders);
            Assert.DoesNotContain("DORTARO-E3", host.EeiOrders);
        }

        [Fact]
        public void PlatformInfoSync_StoresPlatforms()
        {
            Assert.Equal(new[] { "PL-1:天猫店一", "PL-2:天猫店二" }, Column("SELECT CONCAT(平台编号, ':', 平台名称) FROM T接口_平台信息 WHERE 主帐号 = @a ORDER BY 平台编号"));
        }

        [Fact]
        public void OrderInfoSync_StoresOrderInfo()
        {
            Assert.Equal(new[] { "SC-1", "SC-2" }, Column("SELECT sendcode FROM T接口_订单信息 WHERE 主帐号 = @a ORDER BY sendcode"));
        }

        [Fact]
        public void SalesSync_RecordsTheAnswers()
        {
            Assert.Equal(new[] { "IMEI-1:0", "IMEI-2:0" }, Column("SELECT CONCAT(imei, ':', retcode) FROM T接口_销售数据 WHERE 主帐号 = @a ORDER BY imei"));
        }

        [Fact]
        public void CreatedOrderSync_QueuesDetailAndStopsInItsSecondPass()
        {
            Assert.Equal(new[] { "C-1:创建:待下载", "C-2:创建:待下载" },
                Column("SELECT CONCAT_WS(':', 订单编号, 来源, 明细状态) FROM T接口_同步订单 WHERE 主帐号 = @a AND 店铺编号 = 'C1' ORDER BY 订单编号"));
            Assert.Equal(new[] { "成功|成功:下载2,导入2,更新0", "成功|成功:下载2,导入0,更新2" }, Results("同步创建订单", "C1"));
        }

        [Fact]
        public void ModifiedOrderSync_StoresModifiedOrders()
        {
            Assert.Equal("修改:TRADE_CLOSED", Cell("SELECT CONCAT(来源, ':', 订单状态) FROM T接口_同步订单 WHERE 主帐号 = @a AND 订单编号 = 'M-1'"));
        }

        [Fact]
        public void DetailedOrderSync_DownloadsQueuedOrders()
        {
            Assert.Equal(new[] { "X-1:已下载", "X-2:已下载" },
                Column("SELECT CONCAT(订单编号, ':', 明细状态) FROM T接口_同步订单 WHERE 主帐号 = @a AND 店铺编号 = 'X1' ORDER BY 订单编号"));
            Assert.Equal(new[] { "X-1:王五", "X-2:王五" },
                Column("SELECT CONCAT(订单编号, ':', 收货人姓名) FROM T接口_订单 WHERE 主帐号 = @a AND 店铺编号 = 'X1' ORDER BY 订单编号"));
        }

        [Fact]
        public void OrderRelease_WritesBackResults()
        {
            Assert.Equal(new[] { "已上传:SFA1", "已上传:SFA2" }, Column("SELECT 操作结果 FROM T接口_订单全链路 WHERE 主帐号 = @a ORDER BY 原始编号"));
        }

        [Fact]
        public void HostStart_MovesOldLogsAway()
        {
            Assert.True(File.Exists(Path.Combine(HostFixture.HostDir, "Log", "dortaro_clean.txt")));
            Assert.False(File.Exists(Path.Combine(HostFixture.HostDir, "dortaro_clean.txt")));
        }
    }
}
