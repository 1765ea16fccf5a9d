/*
 * Turns one order record and a waybill number into JSON order text. Top-level fields go into one
 * dictionary. The sender, receiver and two item objects are each serialized on their own and
 * stored as JSON string values. The whole dictionary is then serialized once. Text post-processing
 * removes one level of escaping and the quotes around those nested strings, so they become real
 * nested objects. Each call builds its own dictionaries, so calls share no state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Collections.Concurrent;
using JSONSharp;
using JSONSharp.Collections;
using JSONSharp.Values;

namespace QuariRia
{
    /// <summary>
    /// The class declares no fields, so one instance can serve any number of calls without them
    /// affecting each other.
    /// </summary>
    public class packageData
    {
        /// <summary>
        /// Builds the order payload from one record. localNum becomes the waybill number. The
        /// record must contain every column read here, or the DataRow indexer throws. Quotes in
        /// column values stay escaped, so the later replacements cannot match inside a value.
        /// </summary>
        public string ZTOpackageDatas(DataRow zendazoMessage, string localNum)
        {
            // Keys are added in the order the final text needs. The replacements at the end expect
            // sender, then receiver, then items, then weight to appear next to each other in the
            // output, with no whitespace between them.
            System.Collections.Generic.Dictionary<JSONSharp.Values.JSONStringValue, JSONSharp.JSONValue> o = new System.Collections.Generic.Dictionary<JSONSharp.Values.JSONStringValue, JSONSharp.JSONValue>();

            // DBNull.ToString() returns an empty string, so a null column gives an empty value
            // rather than an error.
            string a0id = zendazoMessage["订单编号"].ToString();
            o.Add(new JSONSharp.Values.JSONStringValue("id"), new JSONSharp.Values.JSONStringValue(a0id));


            // Fields with no source column are still added as empty strings, so every key is
            // always present in the payload.
            string a1type = string.Empty;
            o.Add(new JSONSharp.Values.JSONStringValue("type"), new JSONSharp.Values.JSONStringValue(a1type));

            string a2tradeid = zendazoMessage["外部平台编号"].ToString();
            o.Add(new JSONSharp.Values.JSONStringValue("tradeid"), new JSONSharp.Values.JSONStringValue(a2tradeid));

            string a3mailno = localNum;
            o.Add(new JSONSharp.Values.JSONStringValue("mailno"), new JSONSharp.Values.JSONStringValue(a3mailno));

            string a4seller = string.Empty;
            o.Add(new JSONSharp.Values.JSONStringValue("seller"), new JSONSharp.Values.JSONStringValue(a4seller));

            string a5buyer = string.Empty;
            o.Add(new JSONSharp.Values.JSONStringValue("buyer"), new JSONSharp.Values.JSONStringValue(a5buyer));

            //发件人
            string loginfos = string.Empty;
            // The sender object is built in its own dictionary and serialized separately. Its text
            // is then nested under the sender key of the top-level object.
            var sender = new Dictionary<JSONStringValue, JSONValue>();
            var snameid = string.Empty;
            sender.Add(new JSONStringValue("id"), new JSONStringValue(snameid));
            var snamevalue = zendazoMessage["发件人姓名"].ToString();
            sender.Add(new JSONStringValue("name"), new JSONStringValue(snamevalue));
            var scompany = string.Empty;
            sender.Add(new JSONStringValue("company"), new JSONStringValue(scompany));
            var smobile = zendazoMessage["发件人手机"].ToString();
            sender.Add(new JSONStringValue("mobile"), new JSONStringValue(smobile));
            var sphone = zendazoMessage["发件人电话"].ToString();
            sender.Add(new JSONStringValue("phone"), new JSONStringValue(sphone));
            var sarea = string.Empty;
            sender.Add(new JSONStringValue("area"), new JSONStringValue(sarea));
            // The city value joins province, city and county with commas. For example, the columns
            // "A", "B" and "C" give "A,B,C", and three empty columns give ",,".
            var scityvalue = zendazoMessage["寄件人省"].ToString() + "," + zendazoMessage["寄件人市"].ToString() + "," + zendazoMessage["寄件人县"].ToString();
            sender.Add(new JSONStringValue("city"), new JSONStringValue(scityvalue));
            var saddressvalue = zendazoMessage["发件人地址"].ToString();
            sender.Add(new JSONStringValue("address"), new JSONStringValue(saddressvalue));
            var szipcode = string.Empty; //邮编
            sender.Add(new JSONStringValue("zipcode"), new JSONStringValue(szipcode));
            var semail = string.Empty; //邮箱
            sender.Add(new JSONStringValue("email"), new JSONStringValue(semail));
            var sim = string.Empty;
            sender.Add(new JSONStringValue("im"), new JSONStringValue(sim));
            var sstarttime = string.Empty;
            sender.Add(new JSONStringValue("starttime"), new JSONStringValue(sstarttime));
            var sendtime = string.Empty;
            sender.Add(new JSONStringValue("sender_endtime"), new JSONStringValue(sendtime));
            var senderInfo = new JSONObjectCollection(sender);
            // This text is embedded as a string value and unquoted at the end, where one level of
            // escaping is undone, so the escapes of the sender fields themselves stay.
            loginfos = senderInfo.ToString();
            o.Add(new JSONSharp.Values.JSONStringValue("sender"), new JSONSharp.Values.JSONStringValue(loginfos));

            //收件人
            string reveivers = string.Empty;
            var receiver = new Dictionary<JSONStringValue, JSONValue>();
            var rnameid = string.Empty;
            receiver.Add(new JSONStringValue("id"), new JSONStringValue(rnameid));
            var rnamevalue = zendazoMessage["收货人"].ToString();
            receiver.Add(new JSONStringValue("name"), new JSONStringValue(rnamevalue));
            var rcompany = string.Empty;
            receiver.Add(new JSONStringValue("company"), new JSONStringValue(rcompany));
            var rmobile = zendazoMessage["手机"].ToString();
            receiver.Add(new JSONStringValue("mobile"), new JSONStringValue(rmobile));
            var rphone = zendazoMessage["电话"].ToString();
            receiver.Add(new JSONStringValue("phone"), new JSONStringValue(rphone));
            var rarea = string.Empty;
            receiver.Add(new JSONStringValue("area"), new JSONStringValue(rarea));
            // The receiver's city is built from the province, city and county columns in the same
            // comma-joined form as the sender's.
            var rcityvalue = zendazoMessage["省"].ToString() + "," + zendazoMessage["市"].ToString() + "," + zendazoMessage["县"].ToString();
            receiver.Add(new JSONStringValue("city"), new JSONStringValue(rcityvalue));
            var raddressvalue = zendazoMessage["买家地址"].ToString();
            receiver.Add(new JSONStringValue("address"), new JSONStringValue(raddressvalue));
            var rzipcode = string.Empty; //邮编
            receiver.Add(new JSONStringValue("zipcode"), new JSONStringValue(rzipcode));
            var remail = string.Empty; //邮箱
            receiver.Add(new JSONStringValue("email"), new JSONStringValue(remail));
            var rim = string.Empty;
            receiver.Add(new JSONStringValue("im"), new JSONStringValue(rim));

            // The receiver goes through the same serialize-then-embed path as the sender, but it
            // has eleven keys: it lacks the two time fields the sender carries.
            var reveiverInfo = new JSONObjectCollection(receiver);
            reveivers = reveiverInfo.ToString();
            o.Add(new JSONSharp.Values.JSONStringValue("receiver"), new JSONSharp.Values.JSONStringValue(reveivers));

            //商品信息
            string itemdata = string.Empty;
            var itemarrs = new Dictionary<JSONStringValue, JSONValue>();
            var idvalue = string.Empty;
            itemarrs.Add(new JSONStringValue("id"), new JSONStringValue(idvalue));
            // The first item's name is copied from the sender's name column, not read from a
            // column of its own.
            var inamevalue = snamevalue;
            itemarrs.Add(new JSONStringValue("name"), new JSONStringValue(inamevalue));
            var icategory = string.Empty;
            itemarrs.Add(new JSONStringValue("category"), new JSONStringValue(icategory));
            var isize = string.Empty;
            itemarrs.Add(new JSONStringValue("size"), new JSONStringValue(isize));
            var iweight = string.Empty;
            itemarrs.Add(new JSONStringValue("weight"), new JSONStringValue(iweight));
            var iunitprice = string.Empty;
            itemarrs.Add(new JSONStringValue("unitprice"), new JSONStringValue(iunitprice));
            var iurl = string.Empty;
            itemarrs.Add(new JSONStringValue("url"), new JSONStringValue(iurl));
            var iquantity = string.Empty;
            itemarrs.Add(new JSONStringValue("quantity"), new JSONStringValue(iquantity));
            var iremark = string.Empty;
            itemarrs.Add(new JSONStringValue("remark"), new JSONStringValue(iremark));
            var itemInfo = new JSONObjectCollection(itemarrs);

            itemdata = itemInfo.ToString();

            // The second item object starts with the key "name". The replacement that joins the
            // two array elements matches on that key.
            string itemdata2 = string.Empty;
            var itemarrs2 = new Dictionary<JSONStringValue, JSONValue>();
            var idvalue2 = string.Empty;
            itemarrs2.Add(new JSONStringValue("name"), new JSONStringValue(idvalue2));
            var iquantity2 = string.Empty;
            itemarrs2.Add(new JSONStringValue("quantity"), new JSONStringValue(iquantity2));
            itemarrs2.Add(new JSONStringValue("remark"), new JSONStringValue(iquantity2));
            itemInfo = new JSONObjectCollection(itemarrs2);

            itemdata2 = itemInfo.ToString();
            JSONStringValue itemdata3 = new JSONSharp.Values.JSONStringValue("items");
            var itemss = new List<JSONValue>();
            // Both items enter the array as strings, so until post-processing the array holds two
            // quoted, escaped strings rather than objects.
            itemss.Add(new JSONStringValue(itemdata));
            itemss.Add(new JSONStringValue(itemdata2));
            var jsonitemsArr = new JSONArrayCollection(itemss);
            // Items are stored as an array value rather than as a string, so the array's brackets
            // are never quoted. Only the quotes around its two elements need removing later.
            o.Add(itemdata3, jsonitemsArr);


            // Weight is the first key after items. The last replacement relies on this to find the
            // quote that closes the final array element.
            var weight = string.Empty;
            o.Add(new JSONStringValue("weight"), new JSONStringValue(weight));
            var size = string.Empty;
            o.Add(new JSONStringValue("size"), new JSONStringValue(size));
            var quantity = string.Empty;
            o.Add(new JSONStringValue("quantity"), new JSONStringValue(quantity));
            var price = string.Empty;
            o.Add(new JSONStringValue("price"), new JSONStringValue(price));
            var freight = string.Empty;
            o.Add(new JSONStringValue("freight"), new JSONStringValue(freight));
            var premium = string.Empty;
            o.Add(new JSONStringValue("premium"), new JSONStringValue(premium));
            var pack_charges = string.Empty;
            o.Add(new JSONStringValue("pack_charges"), new JSONStringValue(pack_charges));
            var other_charges = string.Empty;
            o.Add(new JSONStringValue("other_charges"), new JSONStringValue(other_charges));
            var order_sum = string.Empty;
            o.Add(new JSONStringValue("order_sum"), new JSONStringValue(order_sum));
            var collect_moneytype = string.Empty;
            o.Add(new JSONStringValue("collect_moneytype"), new JSONStringValue(collect_moneytype));
            var collect_sum = string.Empty;
            o.Add(new JSONStringValue("collect_sum"), new JSONStringValue(collect_sum));
            var remark = string.Empty;
            o.Add(new JSONStringValue("remark"), new JSONStringValue(remark));
            var finalresult = new JSONObjectCollection(o);
            // Undoing one level of escaping (\" to " and \\ to \) turns the quoted nested strings
            // into parseable JSON, while the escapes inside their values, written twice, stay.
            string xxx = Regex.Replace(finalresult.ToString(), @"\\([""\\])", "$1");
            // After unescaping, the text reads
            // …"sender":"{"id":"",…}","receiver":"{…}","items":["{…}","{…}"],"weight":…. This step
            // drops the quote that opens the sender string and puts a space after the colon.
            xxx = xxx.Replace("\"sender\":\"", "\"sender\": ");
            // Drops the quote that closes the sender string and the one that opens the receiver
            // string, which sit on either side of the comma.
            xxx = xxx.Replace("\",\"receiver\":\"", ",\"receiver\":");
            // Drops the quote that closes the receiver string and the one that opens the first
            // array element.
            xxx = xxx.Replace("\",\"items\":[\"", ",\"items\":[");
            // Between the two array elements, drops the quote after the first element's closing
            // brace and the one before the second element's opening brace.
            xxx = xxx.Replace("}\",\"{\"name\":", "},{\"name\":");
            // Drops the quote after the second element's closing brace, just before the array's
            // closing bracket.
            xxx = xxx.Replace("\"],\"weight\":", "],\"weight\":");
            // The returned text parses as JSON only when all five literal replacements above found
            // their match.
            return xxx;
        }
    }
}
