// Stand-in for the Taobao TOP SDK (Top.Api): the waybill request taobao.wlb.waybill.get and its reply.
using System.Collections.Generic;
using Top.Api.Response;

namespace Top.Api.Request
{
    public class WlbWaybillGetRequest : TopRequest<WlbWaybillGetResponse>
    {
        public string CpCode { get; set; }

        public string ShippingAddress { get; set; }

        public string TradeOrderInfoCols { get; set; }

        public override string GetApiName()
        {
            return "taobao.wlb.waybill.get";
        }

        public override IDictionary<string, string> GetParameters()
        {
            return new Dictionary<string, string>
            {
                { "cp_code", CpCode },
                { "shipping_address", ShippingAddress },
                { "trade_order_info_cols", TradeOrderInfoCols }
            };
        }
    }
}

namespace Top.Api.Response
{
    public class WlbWaybillGetResponse : TopResponse
    {
    }
}
