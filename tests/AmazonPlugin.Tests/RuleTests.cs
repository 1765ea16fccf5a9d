using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using DortaRo;
using DortaRo.Common;
using IxmeBex;
using MwsServer;
using Xunit;

namespace AmazonPlugin.Tests
{
    /// <summary>The rules the jobs rest on: the AWS signature, paging by next tokens, the status check before shipping, retry files.</summary>
    public class RuleTests
    {
        public RuleTests()
        {
            Env.Reset();
        }

        static string Post(Dictionary<string, string> request)
        {
            using (var wc = new WebClient())
            {
                try
                {
                    return wc.UploadString(JsonRestClient.ServiceURL + "/Orders/2011-01-01?" + JsonRestClient.GetParams(request), "");
                }
                catch (WebException e)
                {
                    return ((HttpWebResponse)e.Response).StatusCode + new StreamReader(e.Response.GetResponseStream()).ReadToEnd();
                }
            }
        }

        [Fact]
        public void Signature_IsAcceptedUntilAParameterOrTheSecretChanges()
        {
            Env.Put(s => s.Orders.Add(Env.Order("C11-0000001-0000001", "Unshipped", 5)));
            var request = new Dictionary<string, string>
            {
                { "AWSAccessKeyId", Env.Seller.AccessKeyId }, { "SellerId", Env.Seller.SellerId }, { "MarketplaceId.Id.1", Env.Seller.MarketplaceId },
                { "CreatedAfter", EncryptUtil.GetFormattedTimestamp(DateTime.Now.AddDays(-1)) }, { "Action", "ListOrders" }
            };

            request["Signature"] = EncryptUtil.Signature(request, Env.Seller.SecretKey, "Signature");
            string signed = Post(request);
            request["CreatedAfter"] = EncryptUtil.GetFormattedTimestamp(DateTime.Now.AddDays(-2));
            string tampered = Post(request);
            request.Remove("Signature");
            request["Signature"] = EncryptUtil.Signature(request, "wrong-secret", "Signature");
            string wrongSecret = Post(request);

            Assert.Contains("<AmazonOrderId>C11-0000001-0000001</AmazonOrderId>", signed);
            Assert.StartsWith("Forbidden", tampered);
            Assert.Contains("SignatureDoesNotMatch", tampered);
            Assert.Contains("SignatureDoesNotMatch", wrongSecret);
        }

        [Fact]
        public void Paging_FollowsTheNextTokensOfOrdersAndOfOrderLines()
        {
            Env.Put(s =>
            {
                s.ItemsPerPage = 2;
                for (int i = 1; i <= 51; i++)
                    s.Orders.Add(Env.Order(string.Format("C12-0000001-{0:0000000}", i), "Unshipped", 10 + i * 0.1, Env.Item("L" + i, "SKU-A", 1, 10)));
                s.Orders[50].Items.AddRange(Enumerable.Range(2, 4).Select(n => Env.Item("L51-" + n, "SKU-" + n, 1, 10)));
            });
            Env.Shop("AR2", "同步订单", "Trade", "GetTrade", "Unshipped");
            Trade_Result result;

            DataSet ds = Env.New<Trade>().GetTrade(Env.ShopRow("同步订单", "AR2"), out result, Md5.getGUID(), "Unshipped", false);

            Assert.Null(result.errmsg);
            Assert.Equal(51, ds.Tables[0].Rows.Cast<DataRow>().Select(r => r["订单编号"]).Distinct().Count());
            Assert.Equal(5, ds.Tables[1].Select("订单编号 = 'C12-0000001-0000051'").Length);
            Assert.Equal(55, ds.Tables[1].Rows.Count);
        }

        [Fact]
        public void DetailThreads_KeepEachOrdersLinesPostageAndCounts()
        {
            Env.Put(s =>
            {
                s.ItemsPerPage = 1;
                for (int i = 1; i <= 9; i++)
                    s.Orders.Add(Env.Order("C15-0000001-000000" + i, "Unshipped", 5 + i * 0.1, Enumerable.Range(1, i % 3 + 1).Select(n => Env.Item(i + "-" + n, "SKU-" + n, n, 10)).ToArray()));
            });
            Env.Shop("AR5", "同步订单", "Trade", "GetTrade", "Unshipped");
            Env.Exec("UPDATE T接口_店铺任务表 SET 线程数 = '3' WHERE 主帐号 = @p0 AND 店铺编号 = 'AR5'", Env.Account);
            Trade_Result result;

            DataSet ds = Env.New<Trade>().GetTrade(Env.ShopRow("同步订单", "AR5"), out result, Md5.getGUID(), "Unshipped", false);

            // order i has i % 3 + 1 lines of quantities 1, 2, ..., each with postage 10
            Assert.Equal(Enumerable.Range(1, 9).Select(i => string.Format("C15-0000001-000000{0}:{1}:{2}:{3}:{4}", i, i % 3 + 1, i % 3 + 1, (i % 3 + 1) * (i % 3 + 2) / 2, (i % 3 + 1) * 10)),
                ds.Tables[0].Rows.Cast<DataRow>().OrderBy(r => r["订单编号"]).Select(r => string.Join(":", r["订单编号"], ds.Tables[1].Select("订单编号 = '" + r["订单编号"] + "'").Length, r["宝贝种类"], r["宝贝总数量"], r["买家应付邮费"])));
        }

        [Fact]
        public void StatusCheck_ShipsOnlyUnshippedOrders()
        {
            string[] states = { "Unshipped", "PartiallyShipped", "Shipped", "InvoiceUnconfirmed", "Pending", "Canceled" };
            Env.Put(s =>
            {
                for (int i = 0; i < states.Length; i++) s.Orders.Add(Env.Order("C13-0000001-000000" + i, states[i], 5, Env.Item("I" + i, "SKU-A", 1, 10)));
            });
            Env.Shop("AR3", "批量发货", "Delivery", "DeliveryTrade");
            DataRow shop = Env.ShopRow("批量发货", "AR3");
            var outcome = new List<string>();
            Delivery delivery = null;
            for (int i = 0; i <= states.Length; i++)
            {
                // A fresh object every two orders: the plug-in pauses a minute before every fourth status call of one object.
                if (i % 2 == 0)
                {
                    string msg;
                    delivery = Env.New<Delivery>();
                    delivery.DeliveryInit(shop, Md5.getGUID(), out msg);
                }
                DeliveryResult r;
                bool can = delivery.CanDelivery(new Dictionary<string, string>
                    { { "AWSAccessKeyId", Env.Seller.AccessKeyId }, { "SellerId", Env.Seller.SellerId } }, "C13-0000001-000000" + i, null, out r);
                outcome.Add(can + ":" + (int)r.resultCode);
            }

            Assert.Equal(new[] { "True:0", "True:0", "False:2", "False:2", "False:3", "False:3", "False:4" }, outcome);
            Assert.Empty(Env.Get().Feeds);
        }

        [Fact]
        public void RetryFile_KeepsAFailedOrderListRequestAndReplaysItOnTheNextRun()
        {
            Env.Put(s =>
            {
                s.Quotas.Add(new Quota { Action = "ListOrders", Max = 0, RestoreSeconds = 0 });
                s.Orders.Add(Env.Order("C14-0000001-0000001", "Unshipped", 5, Env.Item("I1", "SKU-A", 1, 10)));
                s.Orders.Add(Env.Order("C14-0000001-0000002", "Shipped", 5, Env.Item("I2", "SKU-A", 1, 10)));
            });
            Env.Shop("AR4", "同步订单", "Trade", "GetTrade", "Unshipped");
            DataRow shop = Env.ShopRow("同步订单", "AR4");
            string retry = Path.Combine(Env.Files("AR4", "订单下载"), "订单下载_use.txt");
            Trade_Result result;

            DataSet first = Env.New<Trade>().GetTrade(shop, out result, Md5.getGUID(), "Unshipped", false);
            string kept = File.ReadAllText(retry);
            Env.Put(s =>
            {
                s.Orders.Add(Env.Order("C14-0000001-0000001", "Unshipped", 5, Env.Item("I1", "SKU-A", 1, 10)));
                s.Orders.Add(Env.Order("C14-0000001-0000002", "Shipped", 5, Env.Item("I2", "SKU-A", 1, 10)));
            });
            DataSet second = Env.New<Trade>().GetTrade(shop, out result, Md5.getGUID(), "Shipped", false);

            Assert.Equal(0, first.Tables[0].Rows.Count);
            Assert.Contains("Action=ListOrders", kept);
            Assert.Contains("OrderStatus.Status.1=Unshipped", kept);
            Assert.Equal(new[] { "C14-0000001-0000001", "C14-0000001-0000002" }, second.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["订单编号"]).OrderBy(x => x));
            Assert.Equal("", File.ReadAllText(retry).Trim());
        }
    }
}
