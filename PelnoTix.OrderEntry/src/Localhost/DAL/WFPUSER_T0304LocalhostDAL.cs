/*
 * Looks up one product row by barcode within one warehouse for order entry. There are three
 * variants: ordinary products for an administrator, ordinary products for a distributor with
 * distributor prices and brand exclusions, and suit products whose stock is built from component
 * rows. Two lighter queries return stock and prices for plain and suit items, and a last one tests
 * whether a barcode is a suit. Each query reads the stock-type setting (key 110504002) through
 * btd0504, and the display queries also read the display mode (110504001) and in-transit flag
 * (110504005). These settings are passed as SQL parameters so that a CASE inside SQLite picks the
 * formula. Only the distributor query depends on the login model held in modelt0404.
 */
using System;
using System.Linq;
using TALVENO.Localhost.BLL;
using System.Data;
using System.Data.SQLite;

namespace PelnoTix.Localhost.DAL
{
    public partial class WFPUSER_T0304LocalhostDAL : TALVENO.Localhost.DAL.WFPUSER_T0304LocalhostDAL
    {
        /// <summary>
        /// Login context for the distributor lookup and the Excel import; the parameterless
        /// constructor leaves this as an empty model, so EC0139 and AD0502 are only set when built
        /// with a model.
        /// </summary>
        TALVENO.MODEL.WFPUSER_T0404Model modelt0404 = new TALVENO.MODEL.WFPUSER_T0404Model();
        /// <summary>
        /// Reads system parameter values by key; each query method reads its settings through it at
        /// call time rather than storing them in this object.
        /// </summary>
        WFPCODE_TD0504LocalhostBLL btd0504 = new WFPCODE_TD0504LocalhostBLL();
        public WFPUSER_T0304LocalhostDAL() { }
        /// <summary>
        /// Passes the model to the base class and keeps it in the field above.
        /// </summary>
        public WFPUSER_T0304LocalhostDAL(TALVENO.MODEL.WFPUSER_T0404Model modelt0404)
            : base(modelt0404)
        {
            this.modelt0404 = modelt0404;
        }
        /// <summary>
        /// 查询管理员的产品资料信息
        /// </summary>
        /// <param name="txm">条形码</param>
        /// <param name="ckbh">仓库编号</param>
        /// <returns>datatable对象</returns>
        public DataTable SelectAdminiProductInfo(string txm, string ckbh)
        {
            string showKc = btd0504.SelectParameterValue("110504001");//是否显示库存，状态和数量
            string proKc = btd0504.SelectParameterValue("110504002");//产品现货库存类型
            DataTable dt = null;
            string strSQL = string.Empty;
            // 库存数量 depends on @showKc. '不显示' gives an empty string, and '库存状态' gives the objjc of
            // the td0549 band for this warehouse that holds the stock figure, or '其他' when none
            // does. '实际数量' gives the number chosen by @proKc, and any other setting gives null.
            // Example: with '可销库存' and TN0010=50, AI0018=5, TI0085=3 the figure is 42, so a band
            // with AI0003=0 and AI0004=100 supplies the status. The WHERE repeats the category
            // warehouse-list test, so a product whose category row is missing or not listed for
            // @ckbh returns nothing. For a list 'A01,B02', ckbh 'B02' matches but 'B0' does not.
            strSQL = " SELECT 0 as 订货数量, "
                    + " case @showKc"
                    + " when '不显示'  then '' "
                    + " when '库存状态'  then  ifnull(ad0549.objjc,'其他') "
                    + " when '实际数量' then "
                    + "  case  @proKc"
                    + "  when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) "
                    + "  when '实物库存' then ifnull(d.TN0014,0) "
                    + "  when '台账库存' then ifnull(d.TN0010,0) end "
                    + " end  as 库存数量,"
                    + " a.EC0104 AS 产品名称,t.AM0010 等级价格,c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,"
                    + " t.TC0013 AS 产品明细编号, t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号,t.TD0522 产品状态,"
                    + " a.AM0006 AS 市场价,a.AM0007 AS 建议零售价, case  "
                    + " @inTransit"
                    + " when '1' then TD0031 end 在途库存, "
                    + " t.AD0001 重量, t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装,a.am0008 包装费,a.am0009 毛重比例,t.AI0034 装箱数 "
                    + " FROM WFPUSER_T0304 AS t JOIN WFPUSER_T0301 AS a  ON a.TI0106 = t.TI0106 and t.tb0042 !='True' and a.AD0520='0' "
                    + " left join WFPUSER_T1301 AS c ON a.ad0521 = c.Objname and ','||trim(c.AC0016)||',' like '%,' || @ckbh || ',%' "
                    + " left JOIN WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname "
                    + " left join WFPUSER_T0310 AS d on t.TC0013=d.TC0013 and trim(d.AC0016)=@ckbh "
                    + " left join wfpcode_td0549 ad0549 on trim(ad0549.AC0016)=@ckbh and ad0549.AI0003 is not null and ad0549.AI0004 is not null "
                    + " and cast(case @proKc when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)>=cast(ifnull(ad0549.AI0003,'0') as decimal) "
                    + " and cast(case @proKc when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)<=cast(ifnull(ad0549.AI0004,'0') as decimal) "
                    + " where"
                    + " (','||trim(c.AC0016)||',' like '%,' || @ckbh || ',%' "
                    + " and (trim(AI0520)='0' or trim(AI0520)='') "
                    + " and TD0521!='原料') "
                    + " and (LOWER(t.AC2037)=@txm) Limit 1 offset 0";
            // Both sides of the barcode test are lowercased, so matching ignores letter case and
            // txm must not be null. @inTransit comes from key 110504005, and only the value '1'
            // fills 在途库存 from TD0031; otherwise that column is null.
            SQLiteParameter[] parameters =
            {
                new SQLiteParameter("@showKc", showKc),
                new SQLiteParameter("@proKc", proKc),
                new SQLiteParameter("@inTransit", btd0504.SelectParameterValue("110504005")),
                new SQLiteParameter("@ckbh", ckbh),
                new SQLiteParameter("@txm", txm.ToLower())
            };
            // At most one row comes back because of Limit 1. It must be a detail row with tb0042
            // not 'True' whose product has AD0520 '0', AI0520 '0' or blank, and TD0521 other than
            // '原料'. With no match the query yields zero rows.
            dt = this.ExecuteDataTable(strSQL, parameters);
            return dt;
        }
        /// <summary>
        /// 分销商查询产品资料信息
        /// </summary>
        /// <param name="txm"></param>
        /// <param name="ckbh"></param>
        /// <returns></returns>
        public DataTable SelectDistributorProductInfo(string txm, string ckbh)
        {
            string showKc = btd0504.SelectParameterValue("110504001");//是否显示库存，状态和数量
            string proKc = btd0504.SelectParameterValue("110504002");//产品现货库存类型
            DataTable dtOperator;
            string strsql = string.Empty, operatorObjid = "";
            strsql = "select ec0139 from wfpuser_t0102 where LOWER(ac0001)=@loginUser";
            // Maps the login name in modelt0404.EC0139 to that user's ec0139 in wfpuser_t0102,
            // comparing lowercased. When no user row matches, operatorObjid stays empty, so the f1
            // join then only meets T0107 rows whose ec0139 is empty.
            dtOperator = this.ExecuteDataTable(strsql, new SQLiteParameter[] { new SQLiteParameter("@loginUser", modelt0404.EC0139.ToLower()) });
            if (dtOperator != null && dtOperator.Rows.Count > 0)
            {
                operatorObjid = dtOperator.Rows[0][0].ToString();
            }
            // Differs from the admin query in pricing and brand filtering. 等级价格 takes f2.TM0044
            // for this detail and the model's AD0502 when it is present and not '0', and falls
            // back to t.AM0010 otherwise. 建议零售价 shows t.AM0010 instead of a.AM0007. A brand listed
            // in WFPUSER_T0107 for the operator hides the product, since any f1 match fails the
            // f1.objid is null test. Example: TM0044=88 with AM0010=100 gives 88, and a missing f2
            // row gives 100.
            strsql = " SELECT 0 as 订货数量, "
                    + " case @showKc"
                    + " when '不显示'  then '' "
                    + " when '库存状态'  then  ifnull(ad0549.objjc,'其他') "
                    + " when '实际数量' then "
                    + "  case  @proKc"
                    + "  when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) "
                    + "  when '实物库存' then ifnull(d.TN0014,0) "
                    + "  when '台账库存' then ifnull(d.TN0010,0) end "
                    + " end  as 库存数量, a.EC0104 AS 产品名称,case ifnull(f2.TM0044,'0') when '0' then t.AM0010 else f2.TM0044 end	等级价格,a.AM0006 AS 市场价,t.AM0010 AS 建议零售价,"
                    + " c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号, t.EC0123 AS 规格,t.AC2037 条形码, "
                    + " a.AC0012 AS 厂家货号,t.TD0522 产品状态, "
                    + " case  @inTransit when '1' then TD0031 end"
                    + " 在途库存, "
                    + " t.AD0001 重量,"
                    + " t.AC0534 AS 产品图片,"
                    + " case a.ab0002 when 'False' then '否' else '是' end  是否包装,a.am0008 包装费,a.am0009 毛重比例,t.AI0034 装箱数 "
                    + " FROM WFPUSER_T0304 AS t JOIN WFPUSER_T0301 AS a "
                    + " ON a.TI0106 = t.TI0106 and t.tb0042 !='True' and a.AD0520='0' "
                    + " left join WFPUSER_T1301 AS c ON a.ad0521 = c.Objname and ','||trim(c.AC0016)||',' "
                    + " like '%,' || @ckbh || ',%' "
                    + " left JOIN WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname "
                    + " left join WFPUSER_T0107 f1 on b.[Objname]=f1.AD0506 and f1.ec0139=@operatorObjid"
                    + " left join WFPUSER_T0316 f2 on t.[TC0013]=f2.[tc0013] and f2.ad0502=@ad0502"
                    + " left join WFPUSER_T0310 AS d on t.TC0013=d.TC0013 and trim(d.AC0016)=@ckbh "
                    + " left join wfpcode_td0549 ad0549 on trim(ad0549.AC0016)=@ckbh and ad0549.AI0003 is not null and ad0549.AI0004 is not null "
                    + " and cast(case @proKc when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)>=cast(ifnull(ad0549.AI0003,'0') as decimal) "
                    + " and cast(case @proKc when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)<=cast(ifnull(ad0549.AI0004,'0') as decimal) "
                    + " where"
                    + " (','||trim(c.AC0016)||',' like '%,' || @ckbh || ',%' "
                    + " and (trim(AI0520)='0' or trim(AI0520)='') "
                    + " and TD0521!='原料') "
                    + " and (f1.objid is null) "
                    + " and (LOWER(t.AC2037)=@txm) Limit 1 offset 0";
            // @operatorObjid and @ad0502 carry the distributor context; the rest match the admin
            // query, so txm must again be non-null.
            SQLiteParameter[] parameters =
            {
                new SQLiteParameter("@showKc", showKc),
                new SQLiteParameter("@proKc", proKc),
                new SQLiteParameter("@inTransit", btd0504.SelectParameterValue("110504005")),
                new SQLiteParameter("@ckbh", ckbh),
                new SQLiteParameter("@operatorObjid", operatorObjid),
                new SQLiteParameter("@ad0502", modelt0404.AD0502),
                new SQLiteParameter("@txm", txm.ToLower())
            };
            return this.ExecuteDataTable(strsql, parameters);
        }
        /// <summary>
        /// 查询套餐明细（条形码）
        /// </summary>
        /// <param name="barcode">条形码</param>
        /// <param name="ckbh">仓库编号</param>
        /// <param name="loginUser">登录用户</param>
        /// <returns>datatable对象</returns>
        public DataTable SelectSuitInfo(string barcode, string ckbh,string loginUser)
        {
            string showKc = btd0504.SelectParameterValue("110504001");//是否显示库存，状态和数量
            string proKc = btd0504.SelectParameterValue("110504002");//产品现货库存类型
            DataTable dtOperator;
            string strsql = "", operatorObjid = "";
            strsql = "select ec0139 from wfpuser_t0102 where LOWER(ac0001)=@loginUser";
            dtOperator = this.ExecuteDataTable(strsql, new SQLiteParameter[] { new SQLiteParameter("@loginUser", loginUser.ToLower()) });
            if (dtOperator != null && dtOperator.Rows.Count > 0)
            operatorObjid = dtOperator.Rows[0][0].ToString();
            // Suit rows need AD0520 '1' and AI0520 '1'. Subquery d turns component stock into
            // whole suits. For each suit detail and component (t0306.tc0117), it sums that
            // component's stock at @ckbh under the @proKc formula and divides by max(ai0031).
            // nullif turns a zero divisor into null, so that ratio falls back to 0. The outer min
            // across components gives the count, and in-transit stock comes from TD0031 the same
            // way. Example: component X with stock 10 and ai0031 2 gives 5, and component Y with 9
            // and 3 gives 3, so 最小库存 is 3.
            strsql = " SELECT 0 as 订货数量, "
                    + " case @showKc"
                    + " when '不显示'  then '' "
                    + " when '库存状态'  then  ifnull(ad0549.objjc,'其他') "
                    + " when '实际数量' then "
                    + "  CAST(d.最小库存 as varchar) end   as 库存数量,"
                    + " a.EC0104 AS 产品名称,t.AM0010 等级价格,c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,"
                    + " t.TC0013 AS 产品明细编号, t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号,t.TD0522 产品状态,"
                    + " a.AM0006 AS 市场价,a.AM0007 AS 建议零售价, case  "
                    + " @inTransit"
                    + " when '1' then d.在途库存 end 在途库存, "
                    + " t.AD0001 重量, t.AC0534 AS 产品图片,"
                    + " case a.ab0002 when 'False' then '否' else '是' end  是否包装,a.am0008 包装费,a.am0009 毛重比例,t.AI0034 装箱数 "
                    + " FROM WFPUSER_T0304 AS t JOIN WFPUSER_T0301 AS a "
                    + " ON a.TI0106 = t.TI0106 and t.tb0042 !='True' and a.AD0520='1' "
                    + " left join WFPUSER_T1301 AS c ON a.ad0521 = c.Objname and ','||trim(c.AC0016)||',' "
                    + " like '%,' || @ckbh || ',%' "
                    + " left JOIN WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname "
                    + " left join (select min(a.最小库存) 最小库存,a.tc0013 tc0013,min(a.在途库存) 在途库存 "
                    + " from "
                    + " (select "
                    + " ifnull(sum(ifnull( cast(case @proKc"
                    + " when '可销库存' then ifnull(c.TN0010,0)-ifnull(c.AI0018,0)-ifnull(c.TI0085,0) "
                    + " when '实物库存'  then ifnull(c.TN0014,0) "
                    + " when '台账库存' then ifnull(c.tn0010,0) end as decimal),0))/nullif(ifnull(max(b.ai0031),0),0),0) 最小库存,"
                    + " ifnull(sum(ifnull(c.TD0031 ,0 ))/nullif(ifnull(max(b.ai0031),0),0),0) 在途库存,a.tc0013 "
                    + " from wfpuser_t0304 a "
                    + " join wfpuser_t0306 b on a.tc0013=b.tc0013 "
                    + " join wfpuser_t0310 c on b.tc0117=c.tc0013 "
                    + " and trim(c.AC0016)=@ckbh "
                    + " group by a.tc0013,b.tc0117"
                    + " ) a group by a.tc0013) AS d on t.TC0013=d.TC0013 "
                    + " left join wfpcode_td0549 ad0549 on trim(ad0549.AC0016)=@ckbh and ad0549.AI0003 is not null and ad0549.AI0004 is not null "
                    + " and cast(d.最小库存 as decimal) >= cast(ifnull(ad0549.AI0003,'0') as decimal) "
                    + " and cast(d.最小库存 as decimal)<=cast(ifnull(ad0549.AI0004,'0') as decimal) "
                    + " where"
                    + " (','||trim(c.AC0016)||',' like '%,' || @ckbh || ',%' "
                    + " and AI0520='1' "
                    + " and TD0521!='原料') "
                    + " and  (LOWER(t.AC2037) = @barcode )  Limit 1 offset 0";
            // A suit with no component stock rows at @ckbh has no d row. 库存数量 is then null under
            // '实际数量' and '其他' under '库存状态', because the band test against a null 最小库存 never holds.
            SQLiteParameter[] parameters =
            {
                new SQLiteParameter("@showKc", showKc),
                new SQLiteParameter("@proKc", proKc),
                new SQLiteParameter("@inTransit", btd0504.SelectParameterValue("110504005")),
                new SQLiteParameter("@ckbh", ckbh),
                new SQLiteParameter("@barcode", barcode.ToLower())
            };
            return this.ExecuteDataTable(strsql, parameters);
        }
        /// <summary>
        /// 获取产品库存（条形码）、成本价、销售价(SQL Server 查找修改条件中的(barcode下面修改库存计算方式和出库表名))
        /// </summary>
        /// <param name="barcode">条形码</param>
        /// <param name="ckbh">仓库编号</param>
        /// <returns>datatable对象</returns>
        public DataTable GetProductInfo(string barcode, string ckbh)
        {
            string proKc = btd0504.SelectParameterValue("110504002");//产品现货库存类型
            // Unlike the display queries, this one has no Limit and no LOWER, so it returns one
            // row per matching detail and stock row. An unrecognised @proKc gives stock 0. Thanks
            // to the left join, a product with no stock row at @ckbh still appears, with 0 under
            // any of the three formulas; for example, TN0014 null with '实物库存' gives 0. 成本价 and 销售价
            // turn null or empty values into '0'.
            string strsql = "SELECT  case  @proKc when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0)  when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0)  else  0  end as 库存数量,"
                      + " case when ifnull(t.AM0025,'')='' then '0' else t.AM0025 end as 成本价, "
                      + " case when ifnull(t.AM0010,'')='' then '0' else t.AM0010 end as 销售价 FROM"
                      + " WFPUSER_T0304 AS t "
                      + " left join WFPUSER_T0310 AS d on t.TC0013=d.TC0013 and trim(d.AC0016)=@ckbh "
                      + " where t.AC2037=@barcode";
            SQLiteParameter[] parameters =
            {
                new SQLiteParameter("@proKc", proKc),
                new SQLiteParameter("@ckbh", ckbh),
                new SQLiteParameter("@barcode", barcode)
            };
            return this.ExecuteDataTable(strsql, parameters);
        }
        
        /// <summary>
        /// 虚拟产品获取产品库存（条形码）、成本价、销售价(SQL Server 查找修改条件中的(barcode下面修改库存计算方式和出库表名))
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="ckbh"></param>
        /// <returns></returns>
        public DataTable GetTZProductInfo(string barcode, string ckbh)
        {
            string proKc = btd0504.SelectParameterValue("110504002");//产品现货库存类型
            // Uses the same component arithmetic as SelectSuitInfo, but filters by barcode first
            // and returns the smallest per-component suit count with the suit's own prices;
            // per-component counts of 4 and 7 give 4. Because the joins are inner, a suit lacking
            // t0306 component rows or stock rows at @ckbh returns no row rather than 0.
            string strsql = "select min(a.库存数量) 库存数量,"
                          +"case when ifnull(a.AM0025,'')='' then '0' else a.AM0025 end as 成本价,"
                          + "case when ifnull(a.AM0010,'')='' then '0' else a.AM0010 end  as 销售价  from "
                          + "(select "
                          + "ifnull(sum(ifnull(cast"
                          + "(case  @proKc"
                          + " when '可销库存' then ifnull(c.TN0010,0)-ifnull(c.AI0018,0)-ifnull(c.TI0085,0) "
                          + " when '实物库存'  then ifnull(c.TN0014,0) "
                          + " when '台账库存'  then ifnull(c.tn0010,0) end as decimal),0))/nullif(ifnull(max(b.ai0031),0),0),0) 库存数量,"
                          + " a.am0025,a.am0010,a.tc0013 "
                          +" from wfpuser_t0304 a "
                          + "  join wfpuser_t0306 b on a.tc0013=b.tc0013 "
                          + "join wfpuser_t0310 c on b.tc0117=c.tc0013 "
                          + " and trim(c.AC0016)=@ckbh"
                          + " where a.AC2037=@barcode group by a.tc0013,b.tc0117) a group by a.tc0013 ";
            SQLiteParameter[] parameters =
            {
                new SQLiteParameter("@proKc", proKc),
                new SQLiteParameter("@ckbh", ckbh),
                new SQLiteParameter("@barcode", barcode)
            };
            return this.ExecuteDataTable(strsql, parameters);
        }
        /// <summary>
        /// 检测是否虚拟产品套餐
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable GetGoodsSuit(string barcode)
        {
            // A non-empty result means the barcode belongs to a product with AD0520 '1' and Objid
            // above 0. One row comes back per matching detail, so only the presence of a row
            // carries meaning. The barcode is compared as given, without lowercasing.
            string strsql = "select 1 from WFPUSER_T0301 a inner join WFPUSER_T0304 b on a.TI0106 = b.TI0106 AND a.Objid > 0 where a.AD0520='1' and ac2037=@barcode";
            return this.ExecuteDataTable(strsql, new SQLiteParameter[] { new SQLiteParameter("@barcode", barcode) });
        }
    }
}
