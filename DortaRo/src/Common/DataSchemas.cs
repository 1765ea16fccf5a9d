/*
 * Builds empty, in-memory System.Data.DataTable schemas for trades, trade items, shipments,
 * products, ratings, refunds, promotions and categories. Each Set… method returns a new table that
 * holds only columns and no rows; callers fill it and pass it on. Two void methods take an
 * existing table and append a fixed set of extra columns to it. No state is shared between calls,
 * so any call order works. The one rule is that a table must never be given a column name it
 * already has, since DataColumnCollection rejects duplicate names.
 */
using System;
using System.Data;

namespace DortaRo.Common
{
    /// <summary>
    /// Holds only static factory methods and keeps no fields. Every call to a Set… method builds
    /// its DataTable from scratch, so two callers never share columns or rows. Column names are the
    /// keys that rows are read and written by, so renaming one here changes every lookup by that
    /// name elsewhere in the program.
    /// </summary>
    public class DataSchemas
    {
        /// <summary>
        /// Returns the "Trade" table with 111 columns, all typed as string. Position in the table
        /// follows the order of the Columns.Add calls, not the dcN numbering. The first columns are
        /// dc83 to dc95, at indexes 0 to 12. Next come dc through dc68, so "订单编号" is at index 13
        /// and dc68 at 80. A reshuffled block, dc96 to dc108, and a short tail follow. Code that
        /// reads rows by ordinal must match this order.
        /// </summary>
        public static System.Data.DataTable SetTradeDt()
        {
            // All columns below are created up front, but a column joins the table only once
            // Columns.Add runs. A DataColumn that is never added has no effect on the table.
            DataTable dt = new DataTable("Trade");
            // Type.GetType("System.String") resolves to the same type as typeof(string), which
            // later methods use. Both forms create plain string columns.
            DataColumn dc = new DataColumn("订单编号", Type.GetType("System.String"));
            DataColumn dc2 = new DataColumn("买家会员名", Type.GetType("System.String"));
            DataColumn dc3 = new DataColumn("买家支付宝账号", Type.GetType("System.String"));
            DataColumn dc4 = new DataColumn("买家应付货款", Type.GetType("System.String"));
            DataColumn dc5 = new DataColumn("优惠金额", Type.GetType("System.String"));
            DataColumn dc6 = new DataColumn("系统优惠金额", Type.GetType("System.String"));
            DataColumn dc7 = new DataColumn("买家应付邮费", Type.GetType("System.String"));
            DataColumn dc8 = new DataColumn("买家备注", Type.GetType("System.String"));
            DataColumn dc9 = new DataColumn("买家支付积分", Type.GetType("System.String"));
            DataColumn dc10 = new DataColumn("买家实际支付积分", Type.GetType("System.String"));
            DataColumn dc11 = new DataColumn("返点积分", Type.GetType("System.String"));
            DataColumn dc12 = new DataColumn("总金额", Type.GetType("System.String"));
            DataColumn dc13 = new DataColumn("卖家支付宝账号", Type.GetType("System.String"));
            DataColumn dc14 = new DataColumn("卖家手机", Type.GetType("System.String"));
            DataColumn dc15 = new DataColumn("卖家姓名", Type.GetType("System.String"));
            DataColumn dc16 = new DataColumn("卖家电话", Type.GetType("System.String"));
            DataColumn dc17 = new DataColumn("卖家邮件地址", Type.GetType("System.String"));
            DataColumn dc18 = new DataColumn("买家实际支付金额", Type.GetType("System.String"));
            DataColumn dc19 = new DataColumn("订单状态", Type.GetType("System.String"));
            DataColumn dc20 = new DataColumn("买家留言", Type.GetType("System.String"));
            DataColumn dc21 = new DataColumn("收货人姓名", Type.GetType("System.String"));
            DataColumn dc22 = new DataColumn("收货人国家", Type.GetType("System.String"));
            DataColumn dc23 = new DataColumn("收货人省份", Type.GetType("System.String"));
            DataColumn dc24 = new DataColumn("收货人城市", Type.GetType("System.String"));
            DataColumn dc25 = new DataColumn("收货人地区", Type.GetType("System.String"));
            DataColumn dc26 = new DataColumn("收货人详细地址", Type.GetType("System.String"));
            DataColumn dc27 = new DataColumn("收货人邮编", Type.GetType("System.String"));
            DataColumn dc28 = new DataColumn("收货地址", Type.GetType("System.String"));
            DataColumn dc29 = new DataColumn("买家邮件地址", Type.GetType("System.String"));
            DataColumn dc30 = new DataColumn("运送方式", Type.GetType("System.String"));
            DataColumn dc31 = new DataColumn("联系电话", Type.GetType("System.String"));
            DataColumn dc32 = new DataColumn("联系手机", Type.GetType("System.String"));
            DataColumn dc33 = new DataColumn("订单创建时间", Type.GetType("System.String"));
            DataColumn dc34 = new DataColumn("订单付款时间", Type.GetType("System.String"));
            DataColumn dc35 = new DataColumn("宝贝标题", Type.GetType("System.String"));
            DataColumn dc36 = new DataColumn("宝贝种类", Type.GetType("System.String"));
            DataColumn dc37 = new DataColumn("物流单号", Type.GetType("System.String"));
            DataColumn dc38 = new DataColumn("物流公司", Type.GetType("System.String"));
            DataColumn dc39 = new DataColumn("订单备注", Type.GetType("System.String"));
            DataColumn dc40 = new DataColumn("宝贝总数量", Type.GetType("System.String"));
            DataColumn dc41 = new DataColumn("店铺名称", Type.GetType("System.String"));
            DataColumn dc42 = new DataColumn("支付宝交易号", Type.GetType("System.String"));
            DataColumn dc43 = new DataColumn("完成时间", Type.GetType("System.String"));
            DataColumn dc44 = new DataColumn("支付佣金", Type.GetType("System.String"));
            DataColumn dc45 = new DataColumn("发货时间", Type.GetType("System.String"));
            DataColumn dc46 = new DataColumn("发票抬头", Type.GetType("System.String"));
            DataColumn dc47 = new DataColumn("发票内容", Type.GetType("System.String"));
            DataColumn dc48 = new DataColumn("是否开发票", Type.GetType("System.String"));
            DataColumn dc49 = new DataColumn("币种", Type.GetType("System.String"));
            DataColumn dc50 = new DataColumn("修改时间", Type.GetType("System.String"));
            DataColumn dc51 = new DataColumn("货到付款费用", Type.GetType("System.String"));
            DataColumn dc52 = new DataColumn("货到付款状态", Type.GetType("System.String"));
            DataColumn dc53 = new DataColumn("买家货到付款服务费", Type.GetType("System.String"));
            DataColumn dc54 = new DataColumn("卖家货到付款服务费", Type.GetType("System.String"));
            DataColumn dc55 = new DataColumn("快递代收款", Type.GetType("System.String"));
            DataColumn dc56 = new DataColumn("物流序号", Type.GetType("System.String"));
            DataColumn dc57 = new DataColumn("付款编号", Type.GetType("System.String"));
            DataColumn dc58 = new DataColumn("订单类型", Type.GetType("System.String"));
            DataColumn dc59 = new DataColumn("结帐状态", Type.GetType("System.String"));
            DataColumn dc60 = new DataColumn("支付方式", Type.GetType("System.String"));
            DataColumn dc61 = new DataColumn("聊天工具类型", Type.GetType("System.String"));
            DataColumn dc62 = new DataColumn("生日", Type.GetType("System.String"));
            DataColumn dc63 = new DataColumn("消费税", Type.GetType("System.String"));
            DataColumn dc64 = new DataColumn("订单来源", Type.GetType("System.String"));
            DataColumn dc65 = new DataColumn("交易备注", Type.GetType("System.String"));
            DataColumn dc66 = new DataColumn("商品金额", Type.GetType("System.String"));
            DataColumn dc67 = new DataColumn("交易促销详细信息", Type.GetType("System.String"));
            DataColumn dc68 = new DataColumn("退款状态", Type.GetType("System.String"));
            DataColumn dc69 = new DataColumn("发票类型", Type.GetType("System.String"));
            DataColumn dc70 = new DataColumn("首次付款金额", Type.GetType("System.String"));
            DataColumn dc71 = new DataColumn("二次付款金额", Type.GetType("System.String"));
            DataColumn dc72 = new DataColumn("配送区域", Type.GetType("System.String"));
            DataColumn dc73 = new DataColumn("校验码", Type.GetType("System.String"));
            DataColumn dc74 = new DataColumn("特殊订单", Type.GetType("System.String"));
            DataColumn dc75 = new DataColumn("订单审核版本号", Type.GetType("System.String"));
            DataColumn dc76 = new DataColumn("采购单编号", Type.GetType("System.String"));
            DataColumn dc77 = new DataColumn("入库时间", Type.GetType("System.String"));
            DataColumn dc78 = new DataColumn("配送中心名称", Type.GetType("System.String"));
            DataColumn dc79 = new DataColumn("分拣代码", Type.GetType("System.String"));
            DataColumn dc80 = new DataColumn("配送站点名称", Type.GetType("System.String"));
            DataColumn dc81 = new DataColumn("送货时间", Type.GetType("System.String"));
            DataColumn dc82 = new DataColumn("是否送货前通知", Type.GetType("System.String"));
            DataColumn dc83 = new DataColumn("整单优惠", Type.GetType("System.String"));
            DataColumn dc84 = new DataColumn("产品总优惠", Type.GetType("System.String"));
            // These two are the first columns added, so they take indexes 0 and 1. "整单优惠" is at 0
            // and "产品总优惠" at 1, ahead of "订单编号".
            dt.Columns.Add(dc83);
            dt.Columns.Add(dc84);

            // From here to dc95, each column is created and added straight away. This appends
            // indexes 2 to 12, ending with "旗帜颜色" at 12.
            DataColumn dc85 = new DataColumn("结算金额", Type.GetType("System.String"));
            dt.Columns.Add(dc85);

            DataColumn dc86 = new DataColumn("经销商编码", Type.GetType("System.String"));
            dt.Columns.Add(dc86);

            DataColumn dc87 = new DataColumn("交易状态", Type.GetType("System.String"));
            dt.Columns.Add(dc87);

            DataColumn dc88 = new DataColumn("是否货到付款", Type.GetType("System.String"));
            dt.Columns.Add(dc88);

            DataColumn dc89 = new DataColumn("订单优惠劵", Type.GetType("System.String"));
            dt.Columns.Add(dc89);

            DataColumn dc90 = new DataColumn("发货单图片url", Type.GetType("System.String"));
            dt.Columns.Add(dc90);

            DataColumn dc91 = new DataColumn("运单图片url", Type.GetType("System.String"));
            dt.Columns.Add(dc91);

            DataColumn dc92 = new DataColumn("货到付款结算凭证号", Type.GetType("System.String"));
            dt.Columns.Add(dc92);

            DataColumn dc93 = new DataColumn("优惠券金额", Type.GetType("System.String"));
            dt.Columns.Add(dc93);

            DataColumn dc94 = new DataColumn("分销流水号", Type.GetType("System.String"));
            dt.Columns.Add(dc94);

            DataColumn dc95 = new DataColumn("旗帜颜色", Type.GetType("System.String"));
            dt.Columns.Add(dc95);

            // The main block starts here. dc to dc68 go in numeric order, so dc maps to 13, dc2 to
            // 14, and dcN to 12 + N, up to dc68 at 80.
            dt.Columns.Add(dc);
            dt.Columns.Add(dc2);
            dt.Columns.Add(dc3);
            dt.Columns.Add(dc4);
            dt.Columns.Add(dc5);
            dt.Columns.Add(dc6);
            dt.Columns.Add(dc7);
            dt.Columns.Add(dc8);
            dt.Columns.Add(dc9);
            dt.Columns.Add(dc10);
            dt.Columns.Add(dc11);
            dt.Columns.Add(dc12);
            dt.Columns.Add(dc13);
            dt.Columns.Add(dc14);
            dt.Columns.Add(dc15);
            dt.Columns.Add(dc16);
            dt.Columns.Add(dc17);
            dt.Columns.Add(dc18);
            dt.Columns.Add(dc19);
            dt.Columns.Add(dc20);
            dt.Columns.Add(dc21);
            dt.Columns.Add(dc22);
            dt.Columns.Add(dc23);
            dt.Columns.Add(dc24);
            dt.Columns.Add(dc25);
            dt.Columns.Add(dc26);
            dt.Columns.Add(dc27);
            dt.Columns.Add(dc28);
            dt.Columns.Add(dc29);
            dt.Columns.Add(dc30);
            dt.Columns.Add(dc31);
            dt.Columns.Add(dc32);
            dt.Columns.Add(dc33);
            dt.Columns.Add(dc34);
            dt.Columns.Add(dc35);
            dt.Columns.Add(dc36);
            dt.Columns.Add(dc37);
            dt.Columns.Add(dc38);
            dt.Columns.Add(dc39);
            dt.Columns.Add(dc40);
            dt.Columns.Add(dc41);
            dt.Columns.Add(dc42);
            dt.Columns.Add(dc43);
            dt.Columns.Add(dc44);
            dt.Columns.Add(dc45);
            dt.Columns.Add(dc46);
            dt.Columns.Add(dc47);
            dt.Columns.Add(dc48);
            dt.Columns.Add(dc49);
            dt.Columns.Add(dc50);
            dt.Columns.Add(dc51);
            dt.Columns.Add(dc52);
            dt.Columns.Add(dc53);
            dt.Columns.Add(dc54);
            dt.Columns.Add(dc55);
            dt.Columns.Add(dc56);
            dt.Columns.Add(dc57);
            dt.Columns.Add(dc58);
            dt.Columns.Add(dc59);
            dt.Columns.Add(dc60);
            dt.Columns.Add(dc61);
            dt.Columns.Add(dc62);
            dt.Columns.Add(dc63);
            dt.Columns.Add(dc64);
            dt.Columns.Add(dc65);
            dt.Columns.Add(dc66);
            dt.Columns.Add(dc67);
            dt.Columns.Add(dc68);
            // From this line the numbering is broken on purpose. dc72 is at 81, dc73 at 82, dc69
            // at 83, dc78 to dc80 at 84 to 86, dc82 at 87 and dc81 at 88. Then dc74 is at 89, dc75
            // at 90, dc70 at 91 and dc71 at 92. Keep this sequence if any consumer indexes by
            // position.
            dt.Columns.Add(dc72);
            dt.Columns.Add(dc73);
            dt.Columns.Add(dc69);
            dt.Columns.Add(dc78);
            dt.Columns.Add(dc79);
            dt.Columns.Add(dc80);
            dt.Columns.Add(dc82);
            dt.Columns.Add(dc81);
            dt.Columns.Add(dc74);
            dt.Columns.Add(dc75);
            dt.Columns.Add(dc70);
            dt.Columns.Add(dc71);

            // These thirteen columns are declared and added as a group. They take indexes 93
            // (dc96) to 105 (dc108).
            DataColumn dc96 = new DataColumn("开户号码", Type.GetType("System.String"));
            DataColumn dc97 = new DataColumn("手机号码所在城市的区位码", Type.GetType("System.String"));
            DataColumn dc98 = new DataColumn("手机号码所在省份的区位码", Type.GetType("System.String"));
            DataColumn dc99 = new DataColumn("套餐名称", Type.GetType("System.String"));
            DataColumn dc100 = new DataColumn("套餐商家编码", Type.GetType("System.String"));
            DataColumn dc101 = new DataColumn("合约计划商家编码", Type.GetType("System.String"));
            DataColumn dc102 = new DataColumn("套餐开通规则", Type.GetType("System.String"));
            DataColumn dc103 = new DataColumn("协议商家编码", Type.GetType("System.String"));
            DataColumn dc104 = new DataColumn("机主名称", Type.GetType("System.String"));
            DataColumn dc105 = new DataColumn("证件类型", Type.GetType("System.String"));
            DataColumn dc106 = new DataColumn("证件号码", Type.GetType("System.String"));
            DataColumn dc107 = new DataColumn("号码预存款", Type.GetType("System.String"));
            DataColumn dc108 = new DataColumn("减免号码预存款", Type.GetType("System.String"));
            dt.Columns.Add(dc96);
            dt.Columns.Add(dc97);
            dt.Columns.Add(dc98);
            dt.Columns.Add(dc99);
            dt.Columns.Add(dc100);
            dt.Columns.Add(dc101);
            dt.Columns.Add(dc102);
            dt.Columns.Add(dc103);
            dt.Columns.Add(dc104);
            dt.Columns.Add(dc105);
            dt.Columns.Add(dc106);
            dt.Columns.Add(dc107);
            dt.Columns.Add(dc108);

            // Four columns made earlier, dc76 and dc77, only join the table here. The final order
            // is dc109 at 106, dc110 at 107, dc76 at 108 and dc77 at 109.
            DataColumn dc109 = new DataColumn("平台代金券", Type.GetType("System.String"));
            DataColumn dc110 = new DataColumn("平台红包", Type.GetType("System.String"));
            dt.Columns.Add(dc109);
            dt.Columns.Add(dc110);
            dt.Columns.Add(dc76);
            dt.Columns.Add(dc77);
            // "平台承担优惠" is the last column, at index 110. That gives 111 in total.
            DataColumn dc111 = new DataColumn("平台承担优惠", Type.GetType("System.String"));
            dt.Columns.Add(dc111);
            // The caller gets a table with the schema set and zero rows. It is not added to any
            // DataSet.
            return dt;
        }

        /// <summary>
        /// Returns a nine-column "ModifyTrade" table. All columns are strings, in declaration
        /// order: order number, shop number, status, five timestamps, and a final "Objdatetime".
        /// Its column list matches SetTradeCreateDt name for name; only the TableName differs.
        /// </summary>
        public static System.Data.DataTable SetTradeModifyDt()
        {
            // The TableName "ModifyTrade" is the only thing that tells this table apart from the
            // one SetTradeCreateDt builds.
            DataTable dt = new DataTable("ModifyTrade");
            DataColumn dc = new DataColumn("订单编号", Type.GetType("System.String"));
            DataColumn dc1 = new DataColumn("店铺编号", Type.GetType("System.String"));
            DataColumn dc2 = new DataColumn("订单状态", Type.GetType("System.String"));
            DataColumn dc3 = new DataColumn("订单创建时间", Type.GetType("System.String"));
            DataColumn dc4 = new DataColumn("订单修改时间", Type.GetType("System.String"));
            DataColumn dc5 = new DataColumn("订单付款时间", Type.GetType("System.String"));
            DataColumn dc6 = new DataColumn("订单发货时间", Type.GetType("System.String"));
            DataColumn dc7 = new DataColumn("订单退款时间", Type.GetType("System.String"));
            // "Objdatetime" is the only column here with a non-Chinese name. It is added last, at
            // index 8.
            DataColumn dc8 = new DataColumn("Objdatetime", Type.GetType("System.String"));

            // Columns are added in the same order they were declared, so index i holds dc (i = 0)
            // or dcI.
            dt.Columns.Add(dc);
            dt.Columns.Add(dc1);
            dt.Columns.Add(dc2);
            dt.Columns.Add(dc3);
            dt.Columns.Add(dc4);
            dt.Columns.Add(dc5);
            dt.Columns.Add(dc6);
            dt.Columns.Add(dc7);
            dt.Columns.Add(dc8);
            return dt;
        }

        /// <summary>
        /// Returns a nine-column "CreateTrade" table. Its names, string types and order are the
        /// same as SetTradeModifyDt, index for index. Rows can move between the two tables by
        /// position or by name, with no mapping needed.
        /// </summary>
        public static System.Data.DataTable SetTradeCreateDt()
        {
            // This name is the only difference from the ModifyTrade schema. Anything that picks a
            // table by TableName must use "CreateTrade" here.
            DataTable dt = new DataTable("CreateTrade");
            DataColumn dc = new DataColumn("订单编号", Type.GetType("System.String"));
            DataColumn dc1 = new DataColumn("店铺编号", Type.GetType("System.String"));
            DataColumn dc2 = new DataColumn("订单状态", Type.GetType("System.String"));
            DataColumn dc3 = new DataColumn("订单创建时间", Type.GetType("System.String"));
            DataColumn dc4 = new DataColumn("订单修改时间", Type.GetType("System.String"));
            DataColumn dc5 = new DataColumn("订单付款时间", Type.GetType("System.String"));
            DataColumn dc6 = new DataColumn("订单发货时间", Type.GetType("System.String"));
            DataColumn dc7 = new DataColumn("订单退款时间", Type.GetType("System.String"));
            // "Objdatetime" stays at index 8, as it is in the ModifyTrade table.
            DataColumn dc8 = new DataColumn("Objdatetime", Type.GetType("System.String"));

            dt.Columns.Add(dc);
            dt.Columns.Add(dc1);
            dt.Columns.Add(dc2);
            dt.Columns.Add(dc3);
            dt.Columns.Add(dc4);
            dt.Columns.Add(dc5);
            dt.Columns.Add(dc6);
            dt.Columns.Add(dc7);
            dt.Columns.Add(dc8);
            return dt;
        }

        /// <summary>
        /// Returns the "categoryRun" table with four string columns. In order they are category
        /// number, parent category number, category name and category type. Each column is added
        /// right after it is created, so declaration order is table order.
        /// </summary>
        public static System.Data.DataTable SetCategoryDt()
        {
            // Holding the parent number in the same row as the category number lets the caller
            // rebuild a tree by matching column 1 to column 0 of another row.
            DataTable dt = new DataTable("categoryRun");
            DataColumn dc = new DataColumn("类目编号", Type.GetType("System.String"));
            dt.Columns.Add(dc);

            DataColumn dc1 = new DataColumn("父类目编号", Type.GetType("System.String"));
            dt.Columns.Add(dc1);

            DataColumn dc2 = new DataColumn("类目名称", Type.GetType("System.String"));
            dt.Columns.Add(dc2);

            DataColumn dc3 = new DataColumn("类目类型", Type.GetType("System.String"));
            dt.Columns.Add(dc3);
            return dt;
        }

        /// <summary>
        /// Returns the "TradeItem" table with 34 string columns. As in SetTradeDt, the Add order
        /// differs from the dcN numbering. Index 0 is "分销流水号" (dc33), 1 is dc32, 2 is dc31, 3 is
        /// "itemID" (dc29) and 4 is "MD5" (dc30). "订单编号" only arrives at index 5.
        /// </summary>
        public static System.Data.DataTable SetTradeItemDt()
        {
            // The fully qualified System.Data.DataTable is the same type as the DataTable used in
            // the other methods.
            System.Data.DataTable dt = new System.Data.DataTable("TradeItem");
            DataColumn dc = new DataColumn("订单编号", Type.GetType("System.String"));
            DataColumn dc1 = new DataColumn("优惠金额", Type.GetType("System.String"));
            DataColumn dc2 = new DataColumn("系统优惠金额", Type.GetType("System.String"));
            DataColumn dc3 = new DataColumn("买家是否评价", Type.GetType("System.String"));
            DataColumn dc4 = new DataColumn("商品类目", Type.GetType("System.String"));
            DataColumn dc5 = new DataColumn("手动调整金额", Type.GetType("System.String"));
            DataColumn dc6 = new DataColumn("是否超卖", Type.GetType("System.String"));
            DataColumn dc7 = new DataColumn("购买数量", Type.GetType("System.String"));
            DataColumn dc8 = new DataColumn("商品编号", Type.GetType("System.String"));
            DataColumn dc9 = new DataColumn("子订单编号", Type.GetType("System.String"));
            DataColumn dc10 = new DataColumn("外部系统编号", Type.GetType("System.String"));
            DataColumn dc11 = new DataColumn("主编码", Type.GetType("System.String"));
            DataColumn dc12 = new DataColumn("商家编码", Type.GetType("System.String"));
            DataColumn dc13 = new DataColumn("买家实付金额", Type.GetType("System.String"));
            DataColumn dc14 = new DataColumn("价格", Type.GetType("System.String"));
            DataColumn dc15 = new DataColumn("单价", Type.GetType("System.String"));
            DataColumn dc16 = new DataColumn("退款状态", Type.GetType("System.String"));
            DataColumn dc17 = new DataColumn("卖家是否评价", Type.GetType("System.String"));
            DataColumn dc18 = new DataColumn("卖家类型", Type.GetType("System.String"));
            DataColumn dc19 = new DataColumn("订单状态", Type.GetType("System.String"));
            DataColumn dc20 = new DataColumn("标题", Type.GetType("System.String"));
            DataColumn dc21 = new DataColumn("商品支付", Type.GetType("System.String"));
            DataColumn dc22 = new DataColumn("商品属性", Type.GetType("System.String"));
            DataColumn dc23 = new DataColumn("套餐信息", Type.GetType("System.String"));
            DataColumn dc24 = new DataColumn("SKU编号", Type.GetType("System.String"));
            DataColumn dc25 = new DataColumn("退款ID", Type.GetType("System.String"));
            DataColumn dc26 = new DataColumn("套餐ID", Type.GetType("System.String"));
            DataColumn dc27 = new DataColumn("是否服务", Type.GetType("System.String"));
            DataColumn dc28 = new DataColumn("服务ID", Type.GetType("System.String"));
            DataColumn dc29 = new DataColumn("itemID", Type.GetType("System.String"));
            DataColumn dc30 = new DataColumn("MD5", Type.GetType("System.String"));
            DataColumn dc31 = new DataColumn("分摊优惠", Type.GetType("System.String"));
            DataColumn dc32 = new DataColumn("退款状态处理", Type.GetType("System.String"));

            // dc33 is created and added before any other column, so "分销流水号" takes index 0.
            DataColumn dc33 = new DataColumn("分销流水号", Type.GetType("System.String"));
            dt.Columns.Add(dc33);

            // dc32, dc31, dc29 and dc30 take indexes 1 to 4 in that order. dc29 comes before dc30,
            // even though their numbers run the other way.
            dt.Columns.Add(dc32);
            dt.Columns.Add(dc31);
            dt.Columns.Add(dc29);
            dt.Columns.Add(dc30);
            // dc through dc14 are appended in order. dc lands at 5 and dcN at 5 + N, so "价格"
            // (dc14) is at 19.
            dt.Columns.Add(dc);
            dt.Columns.Add(dc1);
            dt.Columns.Add(dc2);
            dt.Columns.Add(dc3);
            dt.Columns.Add(dc4);
            dt.Columns.Add(dc5);
            dt.Columns.Add(dc6);
            dt.Columns.Add(dc7);
            dt.Columns.Add(dc8);
            dt.Columns.Add(dc9);
            dt.Columns.Add(dc10);
            dt.Columns.Add(dc11);
            dt.Columns.Add(dc12);
            dt.Columns.Add(dc13);
            dt.Columns.Add(dc14);

            dt.Columns.Add(dc16);
            dt.Columns.Add(dc17);
            dt.Columns.Add(dc18);
            dt.Columns.Add(dc19);
            dt.Columns.Add(dc20);
            dt.Columns.Add(dc21);
            dt.Columns.Add(dc22);
            dt.Columns.Add(dc23);
            dt.Columns.Add(dc24);
            dt.Columns.Add(dc25);
            dt.Columns.Add(dc26);
            // "单价" (dc15) is held back until after dc16 to dc26, which sit at 20 to 30. So it
            // lands at index 31, and dc27 and dc28 follow at 32 and 33.
            dt.Columns.Add(dc15);
            dt.Columns.Add(dc27);
            dt.Columns.Add(dc28);
            return dt;
        }

        /// <summary>
        /// Returns a seven-column shipment-line table, all strings. The columns are order number,
        /// order-item number, quantity, ship date, carrier name, tracking code and delivery method.
        /// Unlike every other factory here, the table is built without a TableName.
        /// </summary>
        public static DataTable SetFahuoItemDt()
        {
            // The parameterless constructor is used, so this table has no name of its own. Code
            // that finds tables by name can't tell it apart from another unnamed table.
            DataTable dt = new DataTable();
            DataColumn dc = new DataColumn("订单编号", typeof(string));
            dt.Columns.Add(dc);

            DataColumn dc1 = new DataColumn("订单商品编号", typeof(string));
            dt.Columns.Add(dc1);
            DataColumn dc2 = new DataColumn("数量", typeof(string));
            dt.Columns.Add(dc2);
            DataColumn dc3 = new DataColumn("发货日期", typeof(string));
            dt.Columns.Add(dc3);
            DataColumn dc4 = new DataColumn("承运人名称", typeof(string));
            dt.Columns.Add(dc4);
            DataColumn dc5 = new DataColumn("追踪编码", typeof(string));

            dt.Columns.Add(dc5);

            DataColumn dc6 = new DataColumn("配送方式", typeof(string));

            dt.Columns.Add(dc6);

            return dt;
        }

        /// <summary>
        /// Returns the "ItemData" product table with 57 string columns, dc to dc56. Each is added
        /// right after it is created, so dcN sits at index N. Prices, stock counts and dates are
        /// all stored as strings. Callers must parse them before doing any sums or comparisons.
        /// </summary>
        public static DataTable SetItemDt()
        {
            // Column names are unique within a table regardless of case. So "商品id", "品牌id" and
            // "skuid" can coexist only because their full names differ.
            DataTable dt = new DataTable("ItemData");
            DataColumn dc = new DataColumn("商品类别", typeof(string));
            dt.Columns.Add(dc);

            DataColumn dc1 = new DataColumn("商品id", typeof(string));
            dt.Columns.Add(dc1);
            DataColumn dc2 = new DataColumn("商品数字id", typeof(string));
            dt.Columns.Add(dc2);
            DataColumn dc3 = new DataColumn("是否主产品", typeof(string));
            dt.Columns.Add(dc3);
            DataColumn dc4 = new DataColumn("子产品存在", typeof(string));
            dt.Columns.Add(dc4);
            DataColumn dc5 = new DataColumn("商品属性", typeof(string));
            dt.Columns.Add(dc5);
            DataColumn dc6 = new DataColumn("品牌", typeof(string));
            dt.Columns.Add(dc6);
            DataColumn dc7 = new DataColumn("分类", typeof(string));
            dt.Columns.Add(dc7);
            DataColumn dc8 = new DataColumn("品名", typeof(string));
            dt.Columns.Add(dc8);
            DataColumn dc9 = new DataColumn("条形码", typeof(string));
            dt.Columns.Add(dc9);
            DataColumn dc10 = new DataColumn("规格", typeof(string));
            dt.Columns.Add(dc10);
            DataColumn dc11 = new DataColumn("市场价", typeof(string));
            dt.Columns.Add(dc11);
            DataColumn dc12 = new DataColumn("库存数量", typeof(string));
            dt.Columns.Add(dc12);
            DataColumn dc13 = new DataColumn("图片地址", typeof(string));
            dt.Columns.Add(dc13);
            DataColumn dc14 = new DataColumn("销售价格", typeof(string));
            dt.Columns.Add(dc14);
            DataColumn dc15 = new DataColumn("产品编号", typeof(string));
            dt.Columns.Add(dc15);
            DataColumn dc16 = new DataColumn("进货价", typeof(string));
            dt.Columns.Add(dc16);
            DataColumn dc17 = new DataColumn("是否套装", typeof(string));
            dt.Columns.Add(dc17);
            DataColumn dc18 = new DataColumn("厂家货号", typeof(string));
            dt.Columns.Add(dc18);
            DataColumn dc19 = new DataColumn("产品简介", typeof(string));
            dt.Columns.Add(dc19);
            DataColumn dc20 = new DataColumn("建议零售价格", typeof(string));
            dt.Columns.Add(dc20);
            DataColumn dc21 = new DataColumn("等级二价格", typeof(string));
            dt.Columns.Add(dc21);
            DataColumn dc22 = new DataColumn("等级三价格", typeof(string));
            dt.Columns.Add(dc22);
            DataColumn dc23 = new DataColumn("等级四价格", typeof(string));
            dt.Columns.Add(dc23);
            DataColumn dc24 = new DataColumn("等级五价格", typeof(string));
            dt.Columns.Add(dc24);
            DataColumn dc25 = new DataColumn("等级六价格", typeof(string));
            dt.Columns.Add(dc25);
            DataColumn dc26 = new DataColumn("重量", typeof(string));
            dt.Columns.Add(dc26);
            DataColumn dc27 = new DataColumn("上架日期", typeof(string));
            dt.Columns.Add(dc27);
            DataColumn dc28 = new DataColumn("下架日期", typeof(string));
            dt.Columns.Add(dc28);
            DataColumn dc29 = new DataColumn("产品所属", typeof(string));
            dt.Columns.Add(dc29);
            DataColumn dc30 = new DataColumn("产品销售属性", typeof(string));
            dt.Columns.Add(dc30);
            DataColumn dc31 = new DataColumn("单品销售属性", typeof(string));
            dt.Columns.Add(dc31);
            DataColumn dc32 = new DataColumn("匹配", typeof(string));
            dt.Columns.Add(dc32);
            DataColumn dc33 = new DataColumn("产品状态", typeof(string));
            dt.Columns.Add(dc33);
            DataColumn dc34 = new DataColumn("淘宝30天销售", typeof(string));
            dt.Columns.Add(dc34);
            DataColumn dc35 = new DataColumn("销售属性名", typeof(string));
            dt.Columns.Add(dc35);
            DataColumn dc36 = new DataColumn("货号", typeof(string));
            dt.Columns.Add(dc36);
            DataColumn dc37 = new DataColumn("自定义类别", typeof(string));
            dt.Columns.Add(dc37);
            DataColumn dc38 = new DataColumn("品牌id", typeof(string));
            dt.Columns.Add(dc38);
            DataColumn dc39 = new DataColumn("主商家编码", typeof(string));
            dt.Columns.Add(dc39);
            DataColumn dc40 = new DataColumn("宝贝地址", typeof(string));
            dt.Columns.Add(dc40);
            DataColumn dc41 = new DataColumn("宝贝编辑地址", typeof(string));
            dt.Columns.Add(dc41);
            DataColumn dc42 = new DataColumn("警戒库存", typeof(string));
            dt.Columns.Add(dc42);
            DataColumn dc43 = new DataColumn("采购次数", typeof(string));
            dt.Columns.Add(dc43);


            // The gap after dc43 holds no column, so "修改时间" (dc44) follows "采购次数" directly, at
            // index 44.
            DataColumn dc44 = new DataColumn("修改时间", typeof(string));
            dt.Columns.Add(dc44);

            DataColumn dc45 = new DataColumn("店铺编号", typeof(string));
            dt.Columns.Add(dc45);
            DataColumn dc46 = new DataColumn("平台类型", typeof(string));
            dt.Columns.Add(dc46);
            DataColumn dc47 = new DataColumn("保修类型", typeof(string));
            dt.Columns.Add(dc47);
            DataColumn dc48 = new DataColumn("包退类型", typeof(string));
            dt.Columns.Add(dc48);
            DataColumn dc49 = new DataColumn("是否支持COD", typeof(string));
            dt.Columns.Add(dc49);
            DataColumn dc50 = new DataColumn("销售属性值类", typeof(string));
            dt.Columns.Add(dc50);
            DataColumn dc51 = new DataColumn("销售属性", typeof(string));
            dt.Columns.Add(dc51);
            DataColumn dc52 = new DataColumn("销售属性值顺序", typeof(string));
            dt.Columns.Add(dc52);
            DataColumn dc53 = new DataColumn("skuid", typeof(string));
            dt.Columns.Add(dc53);
            DataColumn dc54 = new DataColumn("配送渠道", typeof(string));
            dt.Columns.Add(dc54);
            DataColumn dc55 = new DataColumn("商品发货准备时间", typeof(string));
            dt.Columns.Add(dc55);
            DataColumn dc56 = new DataColumn("上次商品发货准备时间", typeof(string));
            dt.Columns.Add(dc56);

            // The product schema ends at index 56 with "上次商品发货准备时间", right after "商品发货准备时间" at 55.
            return dt;
        }

        /// <summary>
        /// Returns the "TradeRate" table with 14 string columns, added inline in the order shown.
        /// They run from "交易编号" at index 0 to "校验码" at 13. No DataColumn variables are kept, so
        /// column references must be obtained from dt.Columns.
        /// </summary>
        public static System.Data.DataTable SetTradeRateDt()
        {
            // Each new DataColumn is passed straight to Columns.Add, so the order of these
            // statements is the column order.
            DataTable dt = new DataTable("TradeRate");
            dt.Columns.Add(new DataColumn("交易编号", typeof(string)));
            dt.Columns.Add(new DataColumn("子订单ID", typeof(string)));
            dt.Columns.Add(new DataColumn("评价者角色", typeof(string)));
            dt.Columns.Add(new DataColumn("评价者昵称", typeof(string)));
            dt.Columns.Add(new DataColumn("评价结果", typeof(string)));
            dt.Columns.Add(new DataColumn("评价创建时间", typeof(string)));
            dt.Columns.Add(new DataColumn("被评价者昵称", typeof(string)));
            dt.Columns.Add(new DataColumn("商品标题", typeof(string)));
            dt.Columns.Add(new DataColumn("商品价格", typeof(string)));
            dt.Columns.Add(new DataColumn("评价内容", typeof(string)));
            dt.Columns.Add(new DataColumn("评价解释", typeof(string)));
            dt.Columns.Add(new DataColumn("是否用于记分", typeof(string)));
            dt.Columns.Add(new DataColumn("商品数字ID", typeof(string)));
            dt.Columns.Add(new DataColumn("校验码", typeof(string)));
            return dt;
        }

        /// <summary>
        /// Returns the "RefundsData" table with 33 columns. It is the only Set… factory with typed
        /// columns: "退款申请时间" and "更新时间" are DateTime, "商品购买数量" is int, and the rest are string. The
        /// dc numbering skips dc7, but indexes run on without a gap, so "更新时间" is at index 7.
        /// </summary>
        public static System.Data.DataTable SetRefundsDt()
        {
            // Table name "RefundsData". The columns that follow are added one by one as they are
            // created.
            DataTable dt = new DataTable("RefundsData");
            DataColumn dc = new DataColumn("退款单号", typeof(string));
            dt.Columns.Add(dc);

            DataColumn dc1 = new DataColumn("淘宝交易单号", typeof(string));
            dt.Columns.Add(dc1);

            DataColumn dc2 = new DataColumn("子订单号", typeof(string));
            dt.Columns.Add(dc2);

            DataColumn dc3 = new DataColumn("交易总金额", typeof(string));
            dt.Columns.Add(dc3);

            DataColumn dc4 = new DataColumn("买家昵称", typeof(string));
            dt.Columns.Add(dc4);

            DataColumn dc5 = new DataColumn("卖家昵称", typeof(string));
            dt.Columns.Add(dc5);

            // Because this column is DateTime, the DataRow must convert any value stored in it. A
            // string that can't be parsed as a date fails at assignment instead of being kept as
            // text.
            DataColumn dc6 = new DataColumn("退款申请时间", typeof(DateTime));
            dt.Columns.Add(dc6);

            DataColumn dc8 = new DataColumn("更新时间", typeof(DateTime));
            dt.Columns.Add(dc8);

            DataColumn dc9 = new DataColumn("退款对应的订单交易状态", typeof(string));
            dt.Columns.Add(dc9);

            DataColumn dc10 = new DataColumn("退款状态", typeof(string));
            dt.Columns.Add(dc10);

            DataColumn dc11 = new DataColumn("货物状态", typeof(string));
            dt.Columns.Add(dc11);

            DataColumn dc12 = new DataColumn("买家是否需要退货", typeof(string));
            dt.Columns.Add(dc12);

            DataColumn dc13 = new DataColumn("退还金额", typeof(string));
            dt.Columns.Add(dc13);

            DataColumn dc14 = new DataColumn("支付给卖家的金额", typeof(string));
            dt.Columns.Add(dc14);

            DataColumn dc15 = new DataColumn("退款原因", typeof(string));
            dt.Columns.Add(dc15);

            DataColumn dc16 = new DataColumn("退款说明", typeof(string));
            dt.Columns.Add(dc16);

            DataColumn dc17 = new DataColumn("商品标题", typeof(string));
            dt.Columns.Add(dc17);

            // The int type means "商品购买数量" takes only values that convert to Int32. Something like
            // "2" is fine, but a blank or decimal string is rejected when assigned.
            DataColumn dc18 = new DataColumn("商品购买数量", typeof(int));
            dt.Columns.Add(dc18);

            DataColumn dc19 = new DataColumn("物流公司名称", typeof(string));
            dt.Columns.Add(dc19);

            DataColumn dc20 = new DataColumn("退货运单号", typeof(string));
            dt.Columns.Add(dc20);

            DataColumn dc21 = new DataColumn("提醒的类型", typeof(string));
            dt.Columns.Add(dc21);

            DataColumn dc22 = new DataColumn("是否存在超时", typeof(string));
            dt.Columns.Add(dc22);

            DataColumn dc23 = new DataColumn("超时时间", typeof(string));
            dt.Columns.Add(dc23);

            DataColumn dc24 = new DataColumn("物流方式", typeof(string));
            dt.Columns.Add(dc24);

            DataColumn dc25 = new DataColumn("客服介入", typeof(string));
            dt.Columns.Add(dc25);

            DataColumn dc26 = new DataColumn("退款垫付状态", typeof(string));
            dt.Columns.Add(dc26);

            DataColumn dc27 = new DataColumn("分账给淘宝的钱", typeof(string));
            dt.Columns.Add(dc27);

            DataColumn dc28 = new DataColumn("分账给卖家的钱", typeof(string));
            dt.Columns.Add(dc28);

            DataColumn dc29 = new DataColumn("支付宝交易号", typeof(string));
            dt.Columns.Add(dc29);

            DataColumn dc30 = new DataColumn("商品价格", typeof(string));
            dt.Columns.Add(dc30);

            DataColumn dc31 = new DataColumn("退货时间", typeof(string));
            dt.Columns.Add(dc31);

            DataColumn dc32 = new DataColumn("卖家收货地址", typeof(string));
            dt.Columns.Add(dc32);

            DataColumn dc33 = new DataColumn("申请退款的商品数字编号", typeof(string));
            dt.Columns.Add(dc33);

            return dt;
        }

        /// <summary>
        /// Returns the "PaiPaiRefundsData" table with 33 string columns, added inline from "提示" at
        /// index 0 to "买家ID" at 32. Even the time fields are strings here, unlike the DateTime
        /// columns in SetRefundsDt. Callers store whatever text they have without conversion.
        /// </summary>
        public static System.Data.DataTable SetPaiPaiRefundsDt()
        {
            // Index 3 holds "订单编号", the name that the Trade, TradeItem and promotion tables also
            // use for their order number. This lets rows be matched by that column name.
            DataTable dt = new DataTable("PaiPaiRefundsData");
            dt.Columns.Add(new DataColumn("提示", typeof(string)));
            dt.Columns.Add(new DataColumn("系统退款单号", typeof(string)));
            dt.Columns.Add(new DataColumn("外部退款单号", typeof(string)));
            dt.Columns.Add(new DataColumn("订单编号", typeof(string)));
            dt.Columns.Add(new DataColumn("外部订单编号", typeof(string)));
            dt.Columns.Add(new DataColumn("申请退款时间", typeof(string)));
            dt.Columns.Add(new DataColumn("处理状态", typeof(string)));
            dt.Columns.Add(new DataColumn("外部退款状态", typeof(string)));
            dt.Columns.Add(new DataColumn("退款总金额", typeof(string)));
            dt.Columns.Add(new DataColumn("退款原因", typeof(string)));
            dt.Columns.Add(new DataColumn("退款说明", typeof(string)));
            dt.Columns.Add(new DataColumn("退回快递单号", typeof(string)));
            dt.Columns.Add(new DataColumn("退回快递公司", typeof(string)));
            dt.Columns.Add(new DataColumn("退款提醒类型", typeof(string)));
            dt.Columns.Add(new DataColumn("是否存在超时", typeof(string)));
            dt.Columns.Add(new DataColumn("退款状态", typeof(string)));
            dt.Columns.Add(new DataColumn("退货状态", typeof(string)));
            dt.Columns.Add(new DataColumn("退款单类型", typeof(string)));
            dt.Columns.Add(new DataColumn("交易账号", typeof(string)));
            dt.Columns.Add(new DataColumn("外部订单交易状态", typeof(string)));
            dt.Columns.Add(new DataColumn("备注", typeof(string)));
            dt.Columns.Add(new DataColumn("同意退货时间", typeof(string)));
            dt.Columns.Add(new DataColumn("买家发送退货时间", typeof(string)));
            dt.Columns.Add(new DataColumn("最后更新时间", typeof(string)));
            dt.Columns.Add(new DataColumn("卖家拒绝时间", typeof(string)));
            dt.Columns.Add(new DataColumn("买家退货留言", typeof(string)));
            dt.Columns.Add(new DataColumn("卖家同意退货留言", typeof(string)));
            dt.Columns.Add(new DataColumn("卖家同步退款留言", typeof(string)));
            dt.Columns.Add(new DataColumn("退款结束时间", typeof(string)));
            dt.Columns.Add(new DataColumn("退货入库状态", typeof(string)));
            dt.Columns.Add(new DataColumn("退货到货员", typeof(string)));
            dt.Columns.Add(new DataColumn("退货到货时间", typeof(string)));
            dt.Columns.Add(new DataColumn("买家ID", typeof(string)));
            return dt;
        }

        /// <summary>
        /// Returns the "PaiPaiRefundsItem" table with ten string columns in declaration order.
        /// Index 0, "系统退款单号", carries the same name as index 1 of PaiPaiRefundsData. That shared
        /// name is what links item rows to a refund header row.
        /// </summary>
        public static System.Data.DataTable SetPaiPaiRefundsItemDt()
        {
            // All ten columns are declared first and then added in matching order, so dcN ends up
            // at index N.
            DataTable dt = new DataTable("PaiPaiRefundsItem");
            DataColumn dc = new DataColumn("系统退款单号", typeof(string));
            DataColumn dc1 = new DataColumn("外部退款单号", typeof(string));
            DataColumn dc2 = new DataColumn("产品明细编号", typeof(string));
            DataColumn dc3 = new DataColumn("子订单号", typeof(string));
            DataColumn dc4 = new DataColumn("网店品名", typeof(string));
            DataColumn dc5 = new DataColumn("是否需要退货", typeof(string));
            DataColumn dc6 = new DataColumn("货物状态", typeof(string));
            DataColumn dc7 = new DataColumn("退货数量", typeof(string));
            DataColumn dc8 = new DataColumn("退还金额", typeof(string));
            DataColumn dc9 = new DataColumn("条形码", typeof(string));

            dt.Columns.Add(dc);
            dt.Columns.Add(dc1);
            dt.Columns.Add(dc2);
            dt.Columns.Add(dc3);
            dt.Columns.Add(dc4);
            dt.Columns.Add(dc5);
            dt.Columns.Add(dc6);
            dt.Columns.Add(dc7);
            dt.Columns.Add(dc8);
            dt.Columns.Add(dc9);

            return dt;
        }


        /// <summary>
        /// Changes the table it is given instead of returning one. It appends 27 columns after any
        /// the table already has: 22 strings, three DateTime (AQ0026 to AQ0028) and one int
        /// (AI0060). The names must not already be in the table, or Columns.Add throws. So this
        /// method can't run twice on one table, or after FinancialAmountDT, whose 14 names are all
        /// repeated here. A null table fails at the first Columns access.
        /// </summary>
        public static void FinancialDT(System.Data.DataTable refundsDT)
        {
            // If the table already has rows, each added column starts out empty (DBNull) in those
            // rows until a value is set.
            DataColumn dc34 = new DataColumn("Objpy", typeof(string));
            refundsDT.Columns.Add(dc34);


            DataColumn dc1 = new DataColumn("AM0069", typeof(string));
            refundsDT.Columns.Add(dc1);

            DataColumn dc2 = new DataColumn("AM0070", typeof(string));
            refundsDT.Columns.Add(dc2);

            DataColumn dc3 = new DataColumn("AM0071", typeof(string));
            refundsDT.Columns.Add(dc3);

            DataColumn dc35 = new DataColumn("Objexplain", typeof(string));
            refundsDT.Columns.Add(dc35);

            DataColumn dc4 = new DataColumn("AC0101", typeof(string));
            refundsDT.Columns.Add(dc4);

            // These three columns are DateTime. Values given to them must convert to dates, while
            // the columns around them accept any text.
            DataColumn dc6 = new DataColumn("AQ0026", typeof(DateTime));
            refundsDT.Columns.Add(dc6);

            DataColumn dc7 = new DataColumn("AQ0027", typeof(DateTime));
            refundsDT.Columns.Add(dc7);

            DataColumn dc8 = new DataColumn("AQ0028", typeof(DateTime));
            refundsDT.Columns.Add(dc8);

            DataColumn dc10 = new DataColumn("AM0072", typeof(string));
            refundsDT.Columns.Add(dc10);

            DataColumn dc11 = new DataColumn("AM0073", typeof(string));
            refundsDT.Columns.Add(dc11);

            DataColumn dc12 = new DataColumn("AM0074", typeof(string));
            refundsDT.Columns.Add(dc12);

            DataColumn dc13 = new DataColumn("AM0075", typeof(string));
            refundsDT.Columns.Add(dc13);

            DataColumn dc14 = new DataColumn("AM0076", typeof(string));
            refundsDT.Columns.Add(dc14);

            // AI0060 is the only int column added here. Assigned values must convert to Int32.
            DataColumn dc15 = new DataColumn("AI0060", typeof(int));
            refundsDT.Columns.Add(dc15);

            // The block from EM0945 to AC0106 (12 columns), together with Objpy and Objexplain, is
            // the same set of names that FinancialAmountDT adds.
            DataColumn dc16 = new DataColumn("EM0945", typeof(string));
            refundsDT.Columns.Add(dc16);

            DataColumn dc17 = new DataColumn("AC0102", typeof(string));
            refundsDT.Columns.Add(dc17);

            DataColumn dc18 = new DataColumn("AC0104", typeof(string));
            refundsDT.Columns.Add(dc18);

            DataColumn dc19 = new DataColumn("AM0023", typeof(string));
            refundsDT.Columns.Add(dc19);

            DataColumn dc20 = new DataColumn("AC0107", typeof(string));
            refundsDT.Columns.Add(dc20);

            DataColumn dc21 = new DataColumn("EC0155", typeof(string));
            refundsDT.Columns.Add(dc21);

            DataColumn dc22 = new DataColumn("AC0103", typeof(string));
            refundsDT.Columns.Add(dc22);

            DataColumn dc23 = new DataColumn("EI0734", typeof(string));
            refundsDT.Columns.Add(dc23);

            DataColumn dc24 = new DataColumn("AM0024", typeof(string));
            refundsDT.Columns.Add(dc24);

            DataColumn dc25 = new DataColumn("AM0077", typeof(string));
            refundsDT.Columns.Add(dc25);

            DataColumn dc26 = new DataColumn("AC0105", typeof(string));
            refundsDT.Columns.Add(dc26);

            DataColumn dc27 = new DataColumn("AC0106", typeof(string));
            refundsDT.Columns.Add(dc27);
        }


        /// <summary>
        /// Appends 14 string columns to the table it is given. They are Objpy, Objexplain and the
        /// 12 from EM0945 to AC0106, every one of them also added by FinancialDT. Use only one of
        /// the two on a given table; a second pass repeats names and Columns.Add throws. Nothing is
        /// returned, since the caller's table itself gains the columns.
        /// </summary>
        public static void FinancialAmountDT(System.Data.DataTable refundsDT)
        {
            // Objpy and Objexplain go in first, one after the other. In FinancialDT, by contrast,
            // three AM columns separate them.
            DataColumn dc34 = new DataColumn("Objpy", typeof(string));
            refundsDT.Columns.Add(dc34);

            DataColumn dc35 = new DataColumn("Objexplain", typeof(string));
            refundsDT.Columns.Add(dc35);


            // These come after Objexplain here and keep the same relative order as in FinancialDT.
            // If the two methods are run on different tables, their shared columns line up by name
            // but not by index.
            DataColumn dc16 = new DataColumn("EM0945", typeof(string));
            refundsDT.Columns.Add(dc16);

            DataColumn dc17 = new DataColumn("AC0102", typeof(string));
            refundsDT.Columns.Add(dc17);

            DataColumn dc18 = new DataColumn("AC0104", typeof(string));
            refundsDT.Columns.Add(dc18);

            DataColumn dc19 = new DataColumn("AM0023", typeof(string));
            refundsDT.Columns.Add(dc19);

            DataColumn dc20 = new DataColumn("AC0107", typeof(string));
            refundsDT.Columns.Add(dc20);

            DataColumn dc21 = new DataColumn("EC0155", typeof(string));
            refundsDT.Columns.Add(dc21);

            DataColumn dc22 = new DataColumn("AC0103", typeof(string));
            refundsDT.Columns.Add(dc22);

            DataColumn dc23 = new DataColumn("EI0734", typeof(string));
            refundsDT.Columns.Add(dc23);

            DataColumn dc24 = new DataColumn("AM0024", typeof(string));
            refundsDT.Columns.Add(dc24);

            DataColumn dc25 = new DataColumn("AM0077", typeof(string));
            refundsDT.Columns.Add(dc25);

            DataColumn dc26 = new DataColumn("AC0105", typeof(string));
            refundsDT.Columns.Add(dc26);

            DataColumn dc27 = new DataColumn("AC0106", typeof(string));
            refundsDT.Columns.Add(dc27);
        }

        /// <summary>
        /// Returns a ten-column string table named "TradeFavorabl", keyed by "订单编号" at index 0. It
        /// records promotion lines: a name, an amount, a gift item name with its id and quantity, a
        /// description, a promotion id and a remark. One order can have several rows here, one for
        /// each promotion applied.
        /// </summary>
        public static System.Data.DataTable SetTradePromotionDt()
        {
            // Use the table name "TradeFavorabl" exactly as written when looking the table up by
            // name.
            System.Data.DataTable dt = new System.Data.DataTable("TradeFavorabl");
            DataColumn dc = new DataColumn("订单编号", Type.GetType("System.String"));
            DataColumn dc1 = new DataColumn("id", Type.GetType("System.String"));
            DataColumn dc2 = new DataColumn("优惠信息名称", Type.GetType("System.String"));
            DataColumn dc3 = new DataColumn("优惠金额", Type.GetType("System.String"));
            DataColumn dc4 = new DataColumn("满送商品名称", Type.GetType("System.String"));
            DataColumn dc5 = new DataColumn("宝贝id", Type.GetType("System.String"));
            DataColumn dc6 = new DataColumn("数量", Type.GetType("System.String"));
            DataColumn dc7 = new DataColumn("优惠描述", Type.GetType("System.String"));
            DataColumn dc8 = new DataColumn("优惠id", Type.GetType("System.String"));
            DataColumn dc9 = new DataColumn("备注", Type.GetType("System.String"));
            dt.Columns.Add(dc);
            dt.Columns.Add(dc1);
            dt.Columns.Add(dc2);
            dt.Columns.Add(dc3);
            dt.Columns.Add(dc4);
            dt.Columns.Add(dc5);
            dt.Columns.Add(dc6);
            dt.Columns.Add(dc7);
            dt.Columns.Add(dc8);
            dt.Columns.Add(dc9);

            return dt;
        }

    }
}
