// Stand-in for the 科捷 logistics web service (ServiceInterFace.asmx): RequestInterFace_Sku_CRT, RequestInterface_Order, RequestInterFace_CancelOrder.
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace WmsPartners
{
    /// <summary>
    /// SOAP (.asmx) at /STD/ServiceInterFace.asmx, each method with one string parameter xml. The request names CustID
    /// and CompID, which must be a known account. RequestInterFace_Sku_CRT registers the SKUs (answers Product.Response
    /// with Sku_Response T/F per item), RequestInterface_Order takes sales orders (OutInFlag 1), receipts (0) and other
    /// issues (5) whose SKUs are known (a repeated Cust_OrderCode answers 单号重复接入), RequestInterFace_CancelOrder
    /// withdraws known orders. Results are the reply XML as the method's string result.
    /// </summary>
    public class FenroLio : SoapPartner
    {
        public override string Name { get { return "科捷"; } }
        protected override string Namespace { get { return "http://tempuri.org/"; } }

        public readonly HashSet<string> Accounts = new HashSet<string> { "KJCUST01|KJCOMP01" };
        /// <summary>product number → WMS code</summary>
        public readonly Dictionary<string, string> Skus = new Dictionary<string, string>();
        public readonly Dictionary<string, Doc> Orders = new Dictionary<string, Doc>();
        int m_Seq = 7000;

        public class Doc
        {
            public string Id, Flag, Status = "NEW", Receiver = "", Province = "", City = "";
            public Dictionary<string, int> Lines = new Dictionary<string, int>();
        }

        protected override string ResultName(string method)
        {
            return method + "Result";
        }

        protected override string Call(string path, string method, Dictionary<string, string> pars)
        {
            string xml;
            pars.TryGetValue("xml", out xml);
            XmlDocument doc = Load(xml);
            XmlElement root = doc.DocumentElement;
            string cust = Text(root, "CustID"), comp = Text(root, "CompID");
            bool known = Accounts.Contains(cust + "|" + comp);
            switch (method)
            {
                case "RequestInterFace_Sku_CRT":
                    {
                        StringBuilder sb = new StringBuilder("<Response><CustID>" + Esc(cust) + "</CustID><CompID>" + Esc(comp) + "</CompID><Items>");
                        foreach (XmlElement s in root.SelectNodes("Items/RequestInterfaceSku"))
                        {
                            string no = Text(s, "Sku_ProductNo");
                            string reason = !known ? "客户不存在" : no.Length == 0 || Text(s, "Sku_CName").Length == 0 ? "商品编号和名称不能为空" : "";
                            if (reason.Length == 0 && !Skus.ContainsKey(no)) Skus[no] = "KJ" + (m_Seq++);
                            sb.Append("<Item><Sku_ProductNo>" + Esc(no) + "</Sku_ProductNo><Wms_Code>" + (reason.Length == 0 ? Skus[no] : "") + "</Wms_Code><Sku_Response>"
                                + (reason.Length == 0 ? "T" : "F") + "</Sku_Response><Sku_Reason>" + Esc(reason) + "</Sku_Reason></Item>");
                        }
                        sb.Append("</Items></Response>");
                        return sb.ToString();
                    }
                case "RequestInterface_Order":
                    {
                        if (!known) return OrderResult(false, "客户不存在");
                        Doc d = new Doc
                        {
                            Id = Text(root, "Cust_OrderCode"), Flag = Text(root, "OutInFlag"), Receiver = Text(root, "Buyer_Name"),
                            Province = Text(root, "Buyer_Provice"), City = Text(root, "Buyer_City")
                        };
                        if (d.Id.Length == 0) return OrderResult(false, "单号不能为空");
                        if (Orders.ContainsKey(d.Id) && Orders[d.Id].Status != "CANCEL") return OrderResult(false, "单号重复接入");
                        foreach (XmlElement i in root.SelectNodes("Orderitems/Orderitem"))
                        {
                            string no = Text(i, "Sku_ProductNo");
                            if (!Skus.ContainsKey(no)) return OrderResult(false, "商品" + no + "不存在");
                            d.Lines[no] = (d.Lines.ContainsKey(no) ? d.Lines[no] : 0) + Int(Text(i, "Qty"));
                        }
                        if (d.Lines.Count == 0) return OrderResult(false, "没有明细");
                        Orders[d.Id] = d;
                        return OrderResult(true, "");
                    }
                case "RequestInterFace_CancelOrder":
                    {
                        StringBuilder sb = new StringBuilder("<Requestinterface_Withdrawals_Return><CustID>" + Esc(cust) + "</CustID><CompID>" + Esc(comp) + "</CompID><Items>");
                        foreach (XmlElement i in root.SelectNodes("Items/WithdrawalsRequestItem"))
                        {
                            string id = Text(i, "Cust_OrderCode");
                            Doc d;
                            string reason = !known ? "客户不存在" : !Orders.TryGetValue(id, out d) ? "单据不存在" : d.Status == "CANCEL" ? "单据已撤销" : "";
                            if (reason.Length == 0) Orders[id].Status = "CANCEL";
                            sb.Append("<WithdrawalsResponseItem><Cust_OrderCode>" + Esc(id) + "</Cust_OrderCode><OrderType>" + Esc(Text(i, "OrderType")) + "</OrderType><Result>"
                                + (reason.Length == 0 ? "true" : "false") + "</Result><InfoCode></InfoCode><Reason>" + Esc(reason) + "</Reason></WithdrawalsResponseItem>");
                        }
                        sb.Append("</Items></Requestinterface_Withdrawals_Return>");
                        return sb.ToString();
                    }
            }
            throw new SoapFault("未知的方法：" + method);
        }

        static string OrderResult(bool ok, string reason)
        {
            return "<Response><Result>" + (ok ? "true" : "false") + "</Result><Reason>" + Esc(reason) + "</Reason></Response>";
        }

        public override void Reset()
        {
            lock (Sync)
            {
                Skus.Clear();
                Orders.Clear();
                Requests.Clear();
            }
        }

        protected override string State()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> s in Skus) sb.AppendFormat("sku {0} {1}\n", s.Key, s.Value);
            foreach (Doc d in Orders.Values) sb.AppendFormat("order {0} flag={1} {2} {3}{4} lines={5}\n", d.Id, d.Flag, d.Status, d.Province, d.City, d.Lines.Count);
            return sb.ToString();
        }
    }
}
