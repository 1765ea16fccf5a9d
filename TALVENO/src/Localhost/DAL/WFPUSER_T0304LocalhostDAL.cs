/*
 * Reads product, stock and price data from the local SQLite database and returns it as DataTables
 * for product lists, barcode lookups and cleanup. The instance holds shared state: modelt0404
 * supplies the store code (AC0016), the user key (EC0139) and the distributor key (AD0502).
 * SelectProductRowCount and SelectSuitRowCount store the search text and category in fields that
 * the later list queries read, so one of them must run on the same instance before the matching
 * list query. Each list query reads its display settings through btd0504, chooses one of two SQL
 * texts depending on whether a search text is set, caps the result at page_size rows and runs
 * through the inherited ExecuteDataTable with bound parameters. Suit queries compute a suit's
 * stock as the smallest number of complete suits that any of its components can supply.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SQLite;
using TALVENO.MODEL;
using TALVENO.Localhost.BLL;
namespace TALVENO.Localhost.DAL
{
	/// <summary>
	/// 数据访问类:WFPUSER_T0304
	/// </summary>
    public class WFPUSER_T0304LocalhostDAL : SQLiteDBHelpLocalhostDAL
	{
        /// <summary>
        /// Search text for the ordinary product lists. It is set only by SelectProductRowCount and
        /// starts as null, so SelectAdminiProductInfo and SelectDistributorProductInfo throw on
        /// cpfilter.Equals until that method has run.
        /// </summary>
        private string cpfilter;
        /// <summary>
        /// Search text for the suit lists. It is set only by SelectSuitRowCount and starts as null,
        /// so both SelectSuitInfo overloads need that call first.
        /// </summary>
        private string tzfilter;
        private string cpfl = "0";
        private string tzfl = "0";
        /// <summary>
        /// Source of AC0016, EC0139 and AD0502 for every query. The parameterless constructor keeps
        /// this empty model, so those values are whatever a new WFPUSER_T0404Model holds.
        /// </summary>
        WFPUSER_T0404Model modelt0404 = new WFPUSER_T0404Model();
        WFPCODE_TD0504LocalhostBLL btd0504 = new WFPCODE_TD0504LocalhostBLL();
		/// <summary>
		/// Leaves modelt0404 as a new, empty model. Queries that call modelt0404.EC0139.ToLower()
		/// need EC0139 to be non-null.
		/// </summary>
		public WFPUSER_T0304LocalhostDAL()
		{}
        /// <summary>
        /// Replaces the default model with the caller's, which supplies the store, user and
        /// distributor keys to every later query.
        /// </summary>
        public WFPUSER_T0304LocalhostDAL(WFPUSER_T0404Model modelt0404)
        {
            this.modelt0404 = modelt0404;
        }

        /// <summary>
        /// 创建查询参数
        /// </summary>
        private static SQLiteParameter CreateParameter(string name, string value)
        {
            // Null becomes an empty string, so every bound parameter carries text and never a
            // database null; for example, a null AC0016 is matched as ''.
            return new SQLiteParameter(name, value ?? "");
        }

        /// <summary>
        /// 创建产品列表的公共查询参数
        /// </summary>
        private List<SQLiteParameter> CreateListParameters(string stat, string sto, string category)
        {
            // Builds the five parameters shared by every list query. @stat and @sto choose how the
            // 库存数量 column is shown, @category filters by category and @ac0016 is the store code.
            // Callers may add @filter, @user001 or @ad0502 afterwards.
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(CreateParameter("@stat", stat));
            parameters.Add(CreateParameter("@sto", sto));
            // The SQL fills the 在途库存 column only when this setting equals '1'; for any other value
            // that column is null.
            parameters.Add(CreateParameter("@onway", btd0504.SelectParameterValue("110504005")));
            parameters.Add(CreateParameter("@category", category));
            // Store code used both for an exact match on the stock table (trim(d.AC0016)=@ac0016)
            // and for a membership test in the category's comma-separated AC0016 list.
            parameters.Add(CreateParameter("@ac0016", modelt0404.AC0016));
            return parameters;
        }

        #region  ExtensionMethod
        /// <summary>
        /// 获得数据列表 后台管理
        /// </summary>
        public DataTable SelectAllProductInfo()
        {
            DataTable ds = new DataTable();
            // Lists every product header joined to its detail rows. The inner join drops headers
            // that have no detail row. The brand (b) and category (c) joins are outer, so a
            // missing brand or category gives null names. Only rows with a.AB0002='False' are
            // returned.
            string strsql = " SELECT    t.AM0025 AS jjcbj,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号, a.EC0104 AS 产品名称, t.EC0123 AS 规格, a.AC0012 AS 厂家货号, a.Objdatetime AS 时间, a.AM0006 AS 市场价, " +
               " a.AM0007 AS 建议零售价, a.AC0013 AS 产品简介, a.AB0002 AS 是否包装, a.AM0008 AS 包装费, a.AM0009 AS 毛重比例,t.AI0034 装箱数, a.AD0520 AS 产品类型, a.AD2503 AS 供应商, " +
                " c.Objjc AS 分类, a.Objpy AS 拼音码, a.Memo AS 产品备注, a.TD0502 AS 品牌编号, t.AC0534 AS 产品图片, t.TD0522 AS 产品状态, t.AI2038 AS 今日访问量, " +
                 " t.AI2039 AS 昨日访问量, t.AI2040 AS 总访问量, t.AQ2041 AS 访问日期, t.ai0011 AS 需要发货数量, t.AI0012 AS 最高库存, t.AI0034 AS 装箱率, t.TD0550 AS 颜色, " +
                  " t.TD0551 AS 尺码, t.AM0004 AS 产品积分, t.TI0005 AS 换购积分, t.TI0023 AS 是否积分换购, t.ED1016 AS 单位, t.TI0014 AS 有效期, a.ad0521 AS 分类编码, " +
                   " t.AM0016 AS 单品数量, t.AC0014 AS 打包编号, t.AC0015 AS 打包规格, t.TC0149 AS 自定义指标1, t.TC0150 AS 自定义指标2, t.TC0151 AS 自定义指标3, " +
                    " t.TC0152 AS 自定义指标4, t.TC0153 AS 自定义指标5, t.TC0154 AS 自定义指标6, t.TC0155 AS 自定义指标7, t.TC0156 AS 自定义指标8, t.TC0157 AS 自定义指标9, " +
                     " a.AC0011 AS 产品编号, t.Objid AS 产品明细ID, a.TD1408 AS 产成品属性, t.rowver " +
                     " FROM WFPUSER_T0301 AS a INNER JOIN WFPUSER_T0304 AS t ON a.TI0106 = t.TI0106  LEFT OUTER JOIN WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname LEFT OUTER JOIN WFPUSER_T1301 AS c ON a.ad0521 = c.Objname where a.AB0002='False'";
            // Passing null means no parameters are bound; the query has no placeholders.
            ds = ExecuteDataTable(strsql, null);
            return ds;
        }
        /// <summary>
        /// 获得数据列表 档口非管理
        /// </summary>
        public DataTable SelectAllSuitInfo()
        {
            DataTable ds = new DataTable();
            // Same column list and joins as SelectAllProductInfo. Only the final filter differs:
            // it keeps rows with a.AB0002='True', the column shown as 是否包装.
            string strsql = " SELECT    t.AM0025 AS jjcbj,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号, a.EC0104 AS 产品名称, t.EC0123 AS 规格, a.AC0012 AS 厂家货号, a.Objdatetime AS 时间, a.AM0006 AS 市场价, " +
               " a.AM0007 AS 建议零售价, a.AC0013 AS 产品简介, a.AB0002 AS 是否包装, a.AM0008 AS 包装费, a.AM0009 AS 毛重比例,t.AI0034 装箱数, a.AD0520 AS 产品类型, a.AD2503 AS 供应商, " +
                " c.Objjc AS 分类, a.Objpy AS 拼音码, a.Memo AS 产品备注, a.TD0502 AS 品牌编号, t.AC0534 AS 产品图片, t.TD0522 AS 产品状态, t.AI2038 AS 今日访问量, " +
                 " t.AI2039 AS 昨日访问量, t.AI2040 AS 总访问量, t.AQ2041 AS 访问日期, t.ai0011 AS 需要发货数量, t.AI0012 AS 最高库存, t.AI0034 AS 装箱率, t.TD0550 AS 颜色, " +
                  " t.TD0551 AS 尺码, t.AM0004 AS 产品积分, t.TI0005 AS 换购积分, t.TI0023 AS 是否积分换购, t.ED1016 AS 单位, t.TI0014 AS 有效期, a.ad0521 AS 分类编码, " +
                   " t.AM0016 AS 单品数量, t.AC0014 AS 打包编号, t.AC0015 AS 打包规格, t.TC0149 AS 自定义指标1, t.TC0150 AS 自定义指标2, t.TC0151 AS 自定义指标3, " +
                    " t.TC0152 AS 自定义指标4, t.TC0153 AS 自定义指标5, t.TC0154 AS 自定义指标6, t.TC0155 AS 自定义指标7, t.TC0156 AS 自定义指标8, t.TC0157 AS 自定义指标9, " +
                     " a.AC0011 AS 产品编号, t.Objid AS 产品明细ID, a.TD1408 AS 产成品属性, t.rowver " +
                     " FROM WFPUSER_T0301 AS a INNER JOIN WFPUSER_T0304 AS t ON a.TI0106 = t.TI0106  LEFT OUTER JOIN WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname LEFT OUTER JOIN WFPUSER_T1301 AS c ON a.ad0521 = c.Objname where a.AB0002='True'";
            ds = ExecuteDataTable(strsql, null);
            return ds;
        }
     

        #region ProductList
        /// <summary>
        /// 根据等级获取所有产品信息
        /// </summary>
        /// <returns></returns>
        public DataTable SelectAProductCustomerGradePrice(string TC0186,string TC0013)
        {
            // Returns the 等级价格 for one product detail number. A customer-grade override from
            // WFPUSER_T0314 is used when that table exists; otherwise the base price AM0010 is
            // used.
            string sql = "";
            SQLiteParameter[] parameters;
            #region 因为老版本没有WFPUSER_T0314表，所以增加判断
            // Counts tables named WFPUSER_T0314 in sqlite_master, which gives 0 or 1. This lets
            // the query run on a database that lacks that table without failing.
            string SQLp = "SELECT COUNT(*)  as CNT FROM sqlite_master where type='table' and name='WFPUSER_T0314' ";
            DataTable pd = ExecuteDataTable(SQLp, null);
            // Takes the fallback path only when the count is read back as "0". A null or empty
            // result goes to the join query below.
            if (pd != null && pd.Rows.Count > 0 && pd.Rows[0]["CNT"].ToString().Trim() == "0")
            {
                // Without the override table, the price is the base AM0010 of the detail row
                // matched by tc0013. At most 40 rows are returned.
                sql = "SELECT AM0010 等级价格  FROM WFPUSER_T0304 where tc0013=@tc0013  Limit 40 offset 0";
                parameters = new SQLiteParameter[] { CreateParameter("@tc0013", TC0013) };
            }
            else 
            {
                // The outer join keeps the product even when it has no override for this grade.
                // The override TM0044 is used unless it is missing or equals '0', in which case
                // t.AM0010 is used. Example: TM0044 null and AM0010 12.5 gives 12.5.
                sql = "SELECT case ifnull(f2.TM0044,'0') when '0' then t.AM0010 else f2.TM0044 end 等级价格  FROM WFPUSER_T0304 AS t  left join WFPUSER_T0314 f2 on t.[TC0013]=f2.[TC0013] and f2.TC0186=@tc0186 where t.tc0013=@tc0013  Limit 40 offset 0";
                parameters = new SQLiteParameter[] { CreateParameter("@tc0186", TC0186), CreateParameter("@tc0013", TC0013) };
            }
            #endregion
            // Only the parameters that the chosen SQL text contains are bound; the fallback query
            // has no @tc0186.
            return ExecuteDataTable(sql, parameters);
        }

        /// <summary>
        /// 根据等级获取所有产品信息
        /// </summary>
        /// <returns></returns>
        public DataTable SelectAProductDistributorGradePrice(string ad0502, string TC0013)
        {
            DataTable ds = new DataTable();
            //先查代理的单价，
            string strsql = "SELECT case ifnull(f2.TM0044,'0') when '0' then t.AM0010 else f2.TM0044 end 等级价格  FROM WFPUSER_T0304 AS t  left join WFPUSER_T0316 f2 on t.[TC0013]=f2.[TC0013] and f2.ad0502=@ad0502 where t.tc0013=@tc0013  Limit 40 offset 0";
            ds = ExecuteDataTable(strsql, new SQLiteParameter[] { CreateParameter("@ad0502", ad0502), CreateParameter("@tc0013", TC0013) });
            return ds;
        }

        /// <summary>
        /// 产品间的行数
        /// </summary>
        /// <returns></returns>
        public DataTable SelectProductRowCount(string filter, string cpfl)
        {
            // Saves the search text and category for the next SelectAdminiProductInfo or
            // SelectDistributorProductInfo call on this instance. Those methods read these fields
            // rather than taking them as arguments.
            cpfilter = filter;
            this.cpfl = cpfl;
            DataTable dt = new DataTable();
            DataColumn dc = new DataColumn();
            // Builds a one-column, one-row table named 行数.
            dc.ColumnName = "行数";            
            dt.Columns.Add(dc);

            DataRow dr = dt.NewRow();               
            dt.Rows.Add(dr);
           
            // The row count is set to the string "500" and does not depend on filter or cpfl.
            dt.Rows[0][0] = "500";
            return dt;
        }
        #endregion
        #region 档口管理所有产品信息
        /// <summary>
        /// 获取所有产品信息
        /// </summary>
        /// <returns></returns>
        public DataTable SelectAdminiProductInfo(int page_size, int page_num, bool showOutofStock)
        {
            //查询条件控制             
            //控制库存状态显示实际数量
            string stat = btd0504.SelectParameterValue("110504001");
            //如果为实际数量 控制库存数量显示的实物库存，台账库存，可销库存
            string sto = btd0504.SelectParameterValue("110504002");
            // Whether the 库存数量 column shows nothing, a status band or a number depends on stat.
            // When a number is shown, sto chooses which stock figure: '可销库存' (TN0010 - AI0018 -
            // TI0085), '实物库存' (TN0014) or '台账库存' (TN0010).
            DataTable ds = null;

            // Extra WHERE text that hides products with no stock. It uses the same stock figure as
            // the 库存数量 column.
            string whereClasue = "";
            if (!showOutofStock)
            {
                // A @sto value outside the three known names makes the expression 0, which hides
                // every row. Example: '可销库存' with TN0010=5, AI0018=3, TI0085=2 gives 0, so the row
                // is hidden.
                whereClasue = " and  case  @sto when '可销库存' then cast(ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) as decimal)   when '实物库存' then cast(ifnull(d.TN0014,0) as decimal)  when '台账库存' then cast(ifnull(d.TN0010,0) as decimal)  else  0  end >0 ";
            }
            string strsql = "";
            // Both branches bind these parameters. Only the search branch adds @filter.
            List<SQLiteParameter> parameters = CreateListParameters(stat, sto, cpfl);
            // cpfilter must already be set by SelectProductRowCount. An empty string selects the
            // browse query; any other text selects the search query.
            if (cpfilter.Equals(""))
            {
                // The browse query starts from the category table with inner joins, so only
                // products whose category lists this store in its comma-separated AC0016 appear.
                // Example: ',01,02,' like '%,02,%' matches store 02, while store 2 does not match.
                // ad0549 is the stock band whose AI0003..AI0004 range contains the stock figure;
                // with no band, 库存数量 shows '其他'.
                strsql = "SELECT 0 as 订货数量, case @stat when '不显示'  then '' when '库存状态'  then  ifnull(ad0549.objjc,'其他') when '实际数量' then  case  @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end end  as 库存数量,  a.EC0104 AS 产品名称,t.AM0010 等级价格,c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号," +
                        " t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号,t.TD0522 产品状态,a.AM0006 AS 市场价,a.AM0007 AS 建议零售价, case  @onway when '1' then TD0031 end 在途库存,  t.AD0001 重量,  t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装,a.am0008 包装费,a.am0009 毛重比例,t.AI0034 装箱数 " +
                        "  FROM WFPUSER_T1301 AS c JOIN WFPUSER_T0301 AS a " +
                        "  ON a.ad0521 = c.Objname  and ( c.objname=@category or '全部'=@category) and ','||trim(c.AC0016)||',' like '%,'||@ac0016||',%'  and a.AD0520='0'  JOIN WFPUSER_T0304 AS t ON a.TI0106 = t.TI0106 and t.tb0042 !='True'  left JOIN WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname " +
                        "  left join WFPUSER_T0310 AS d on t.TC0013=d.TC0013 and trim(d.AC0016)=@ac0016 " +
                        "  left join wfpcode_td0549 ad0549 on trim(ad0549.AC0016)=@ac0016 and ad0549.AI0003 is not null and ad0549.AI0004 is not null " +
                        " and cast(case @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)>=cast(ifnull(ad0549.AI0003,'0') as decimal) " +
                        " and cast(case @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)<=cast(ifnull(ad0549.AI0004,'0') as decimal)" +
                        "  where 1=1 " + whereClasue;
                // Returns at most page_size rows, starting from the first matching row.
                strsql += " Limit " + page_size + " offset 0";
            }
            else if (!cpfilter.Equals(""))
            {
                // The search query starts from the detail table and joins the category with an
                // outer join. In its WHERE, AND binds tighter than OR, so a row whose category
                // equals @category passes the first group on its own. The store, AI0520 and 原料
                // tests apply only when @category is '全部'. The search text is then matched against
                // barcode, name, pinyin, specification and the three code columns.
                strsql = "SELECT 0 as 订货数量, case @stat when '不显示'  then '' when '库存状态'  then  ifnull(ad0549.objjc,'其他') when '实际数量' then  case  @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end end  as 库存数量,  a.EC0104 AS 产品名称,t.AM0010 等级价格,c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号,  t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号,t.TD0522 产品状态,a.AM0006 AS 市场价,a.AM0007 AS 建议零售价, case  @onway when '1' then TD0031 end 在途库存,  t.AD0001 重量, t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装,a.am0008 包装费,a.am0009 毛重比例,t.AI0034 装箱数 " +
                        "  FROM WFPUSER_T0304 AS t JOIN WFPUSER_T0301 AS a ON a.TI0106 = t.TI0106 and t.tb0042 !='True' and a.AD0520='0'  left join WFPUSER_T1301 AS c ON a.ad0521 = c.Objname and ','||trim(c.AC0016)||',' like '%,'||@ac0016||',%' " +
                        "  left JOIN WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname  left join WFPUSER_T0310 AS d on t.TC0013=d.TC0013 and trim(d.AC0016)=@ac0016 " +
                        " left join wfpcode_td0549 ad0549 on trim(ad0549.AC0016)=@ac0016 and ad0549.AI0003 is not null and ad0549.AI0004 is not null " +
                        " and cast(case @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)>=cast(ifnull(ad0549.AI0003,'0') as decimal) " +
                        " and cast(case @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)<=cast(ifnull(ad0549.AI0004,'0') as decimal) " +
                        "  where ( c.objname=@category or '全部'=@category and ','||trim(c.AC0016)||',' like '%,'||@ac0016||',%' and (trim(AI0520)='0' or trim(AI0520)='') and TD0521!='原料') and  (LOWER(t.AC2037) like @filter or LOWER(a.EC0104) like @filter or LOWER(a.Objpy)  like @filter or LOWER(t.EC0123)  like @filter or LOWER(a.AC0011)  like @filter or  LOWER(t.TC0013) like @filter or  LOWER(a.AC0012) like @filter ) " + whereClasue;
                // The search text is lower-cased and wrapped in % signs to match anywhere in the
                // lower-cased columns. Example: "AB" becomes "%ab%".
                parameters.Add(CreateParameter("@filter", "%" + cpfilter.ToLower() + "%"));

                strsql += " Limit " + page_size + " offset 0";
            }

            // ToArray passes every parameter collected above, including @filter when the search
            // branch ran.
            ds = ExecuteDataTable(strsql, parameters.ToArray());
            return ds;
        }
        #endregion
        #region 代理产品非打包商品
        /// <summary>
        /// 获取代理所有产品购买权限的产品信息
        /// </summary>
        /// <returns></returns>
        public DataTable SelectDistributorProductInfo(int page_size, int page_num, bool showOutofStock)
        {  
            //查询条件控制             
            //控制库存状态显示实际数量
            string stat = btd0504.SelectParameterValue("110504001");
            //如果为实际数量 控制库存数量显示的实物库存，台账库存，可销库存
            string sto = btd0504.SelectParameterValue("110504002");

            DataTable ds;
            string strsql = "";
            // Stays empty when no wfpuser_t0102 row matches. The brand-exclusion join then looks
            // for rows with ec0139 = ''.
            string user001="";
            string filterSql = "";
            if (!showOutofStock)
            {
                filterSql = " and  case  @sto when '可销库存' then cast(ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) as decimal)  when '实物库存' then cast(ifnull(d.TN0014,0) as decimal)  when '台账库存' then cast(ifnull(d.TN0010,0) as decimal) else  0  end >0 ";
            }
            // Finds the ec0139 value of the user whose ac0001 matches modelt0404.EC0139 without
            // regard to case. EC0139 must be non-null because of ToLower.
            strsql = "select ec0139 from wfpuser_t0102 where LOWER(ac0001)=@ec0139";
            ds = ExecuteDataTable(strsql, new SQLiteParameter[] { CreateParameter("@ec0139", modelt0404.EC0139.ToLower()) });
            // When several users match, the first returned row is used.
            if (ds != null && ds.Rows.Count > 0)
                user001 = ds.Rows[0][0].ToString();
            // Adds the user key and the distributor key to the shared parameters for the joins on
            // WFPUSER_T0107 and WFPUSER_T0316.
            List<SQLiteParameter> parameters = CreateListParameters(stat, sto, cpfl);
            parameters.Add(CreateParameter("@user001", user001));
            parameters.Add(CreateParameter("@ad0502", modelt0404.AD0502));
            // Like the admin list, this depends on cpfilter set by SelectProductRowCount; an empty
            // text selects the browse query.
            if (cpfilter.Equals(""))
            {
                // f1 joins WFPUSER_T0107 rows for this user on the product's brand. 'f1.objid is
                // null' keeps only products whose brand has no such row. 等级价格 takes the
                // distributor override from WFPUSER_T0316 unless it is missing or '0'. Here 建议零售价
                // is the detail row's AM0010, not the header's AM0007.
                strsql = "SELECT 0 as 订货数量, case @stat when '不显示'  then '' when '库存状态'  then  ifnull(ad0549.objjc,'其他') when '实际数量' then  case  @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end end  as 库存数量,  a.EC0104 AS 产品名称,case ifnull(f2.TM0044,'0') when '0' then t.AM0010 else f2.TM0044 end 等级价格, c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号,  t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号,t.TD0522 产品状态, a.AM0006 AS 市场价,t.AM0010 AS 建议零售价,  case  @onway when '1' then TD0031 end 在途库存,  t.AD0001 重量, t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装, a.am0008 包装费,a.am0009 毛重比例,t.AI0034 装箱数 " +
                           "  FROM WFPUSER_T1301 AS c JOIN WFPUSER_T0301 AS a " +
                           "  ON a.ad0521 = c.Objname and ( c.objname=@category or '全部'=@category)  and ','||trim(c.AC0016)||',' like '%,'||@ac0016||',%'  and a.AD0520='0'  join WFPUSER_T0304 AS t ON a.TI0106 = t.TI0106 and t.tb0042 !='True' left JOIN WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname " +
                           "  left join WFPUSER_T0107 f1 on b.[Objname]=f1.AD0506 and f1.ec0139=@user001" +
                           "  left join WFPUSER_T0316 f2 on t.[TC0013]=f2.[tc0013] and f2.ad0502=@ad0502" +
                           "  left join WFPUSER_T0310 AS d on t.TC0013=d.TC0013 and trim(d.AC0016)=@ac0016 " +
                           "  left join wfpcode_td0549 ad0549 on trim(ad0549.AC0016)=@ac0016 and ad0549.AI0003 is not null and ad0549.AI0004 is not null " +
                           " and cast(case @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)>=cast(ifnull(ad0549.AI0003,'0') as decimal) " +
                           " and cast(case @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)<=cast(ifnull(ad0549.AI0004,'0') as decimal)" +
                           "  where f1.objid is null " + filterSql;
                strsql += " Limit " + page_size + " offset 0";
            }
            else if (!cpfilter.Equals(""))
            {
                // Same brand exclusion and price override as the browse query, combined with the
                // category group and search match described for the admin search query.
                strsql = "SELECT 0 as 订货数量, case @stat when '不显示'  then '' when '库存状态'  then  ifnull(ad0549.objjc,'其他') when '实际数量' then  case  @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end end  as 库存数量, a.EC0104 AS 产品名称,case ifnull(f2.TM0044,'0') when '0' then t.AM0010 else f2.TM0044 end 等级价格, c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号, t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号,t.TD0522 产品状态, a.AM0006 AS 市场价,t.AM0010 AS 建议零售价,  case  @onway when '1' then TD0031 end 在途库存,  t.AD0001 重量,  t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装, a.am0008 包装费,a.am0009 毛重比例,t.AI0034 装箱数 " +
            "  FROM WFPUSER_T0304 AS t JOIN WFPUSER_T0301 AS a  ON a.TI0106 = t.TI0106 and t.tb0042 !='True' and a.AD0520='0'  left join WFPUSER_T1301 AS c ON a.ad0521 = c.Objname and ','||trim(c.AC0016)||','  like '%,'||@ac0016||',%' " +
            "  left JOIN WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname  left join WFPUSER_T0107 f1 on b.[Objname]=f1.AD0506 and f1.ec0139=@user001" +
            "  left join WFPUSER_T0316 f2 on t.[TC0013]=f2.[tc0013] and f2.ad0502=@ad0502" +
            "  left join WFPUSER_T0310 AS d on t.TC0013=d.TC0013 and trim(d.AC0016)=@ac0016 " +
            "  left join wfpcode_td0549 ad0549 on trim(ad0549.AC0016)=@ac0016 and ad0549.AI0003 is not null and ad0549.AI0004 is not null " +
            " and cast(case @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)>=cast(ifnull(ad0549.AI0003,'0') as decimal) " +
            " and cast(case @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)<=cast(ifnull(ad0549.AI0004,'0') as decimal)" +
            "  where ( c.objname=@category or '全部'=@category and ','||trim(c.AC0016)||',' like '%,'||@ac0016||',%' and (trim(AI0520)='0' or trim(AI0520)='') and TD0521!='原料') and (f1.objid is null) and (LOWER(t.AC2037) like @filter or LOWER(a.EC0104) like @filter or LOWER(a.AC0011)  like @filter or LOWER(a.Objpy)  like @filter or LOWER(t.EC0123)  like @filter or  LOWER(t.TC0013) like @filter or  LOWER(a.AC0012) like @filter)" + filterSql;
                // The filter text is lower-cased and wrapped in % signs, as in the admin list.
                parameters.Add(CreateParameter("@filter", "%" + cpfilter.ToLower() + "%"));

						strsql += " Limit " + page_size + " offset 0";
            }
            ds = ExecuteDataTable(strsql, parameters.ToArray());
            return ds;
        }
        #endregion

        #region 套装
        /// <summary>
        /// 产品间的行数
        /// </summary>
        /// <returns></returns>
        public DataTable SelectSuitRowCount(string filter, string tzfl)
        {
            tzfilter = filter;
            this.tzfl = tzfl;
            DataTable dt = new DataTable();
            DataColumn dc = new DataColumn();
            dc.ColumnName = "行数";            
            dt.Columns.Add(dc);

            DataRow dr = dt.NewRow();               
            dt.Rows.Add(dr);
           
            dt.Rows[0][0] = "500";
            return dt;
        }
        #region 获取套装的行数和信息
        /// <summary>
        /// 套装的行数和信息
        /// </summary>
        /// <returns></returns>
        public DataTable SelectSuitInfo(int page_size, int page_num,bool showOutofStock)
        {
            //查询条件控制             
            //控制库存状态显示实际数量
            string stat = btd0504.SelectParameterValue("110504001");
            //如果为实际数量 控制库存数量显示的实物库存，台账库存，可销库存
            string sto = btd0504.SelectParameterValue("110504002");
            DataTable ds;
            string strsql = "";
            string user001 = "";//代理编号
            // Looks up the user key the same way the distributor list does. The suit queries below
            // use only AC0016, so this result does not change their output.
            strsql = "select ec0139 from wfpuser_t0102 where LOWER(ac0001)=@ec0139";
            ds = ExecuteDataTable(strsql, new SQLiteParameter[] { CreateParameter("@ec0139", modelt0404.EC0139.ToLower()) });
            if (ds != null && ds.Rows.Count > 0)
                user001 = ds.Rows[0][0].ToString();

            // A suit counts as out of stock when its derived minimum stock d.最小库存 is not above 0.
            // A suit with no component stock rows has a null d.最小库存 and is also hidden.
            string filterSql = "";
            if (!showOutofStock)
            {
                filterSql = " and  CAST(d.最小库存 as decimal) >0 ";
            }

            // The suit lists take their category from tzfl, which SelectSuitRowCount stores
            // together with tzfilter.
            List<SQLiteParameter> parameters = CreateListParameters(stat, sto, tzfl);
			if (tzfilter.Equals(""))
			{
                // Only headers with a.AD0520='1' are listed. Subquery d groups by suit and
                // component (b.tc0117 from wfpuser_t0306), sums the component's stock for this
                // store and divides by max(b.ai0031), then takes the minimum over components.
                // nullif makes a zero divisor give null, which ifnull turns into 0. Example:
                // component X stock 10 with ai0031 2 gives 5, component Y stock 9 with ai0031 3
                // gives 3, so the suit shows 3.
                strsql = "SELECT 0 as 订货数量, case @stat when '不显示'  then '' when '库存状态'  then  ifnull(ad0549.objjc,'其他') when '实际数量' then  CAST(d.最小库存 as varchar) end   as 库存数量, a.EC0104 AS 产品名称,t.AM0010 等级价格,c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号, t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号,t.TD0522 产品状态,a.AM0006 AS 市场价,a.AM0007 AS 建议零售价,  case  @onway when '1' then d.在途库存 end 在途库存,  t.AD0001 重量,  t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装,a.am0008 包装费,a.am0009 毛重比例,t.AI0034 装箱数 " +
                            " FROM WFPUSER_T1301 AS c JOIN WFPUSER_T0301 AS a " +
                            " ON a.ad0521 = c.Objname  and ( c.objname=@category or '全部'=@category) and ','||trim(c.AC0016)||',' like '%,'||@ac0016||',%'  and a.AD0520='1'  JOIN WFPUSER_T0304 AS t ON a.TI0106 = t.TI0106 and t.tb0042 !='True'  left JOIN WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname  " +
                            " left join (select min(a.最小库存) 最小库存,a.tc0013 tc0013,min(a.在途库存) 在途库存  " +
				" from (select ifnull(sum(ifnull( cast(case @sto when '可销库存' then ifnull(c.TN0010,0)-ifnull(c.AI0018,0)-ifnull(c.TI0085,0) when '实物库存'  then ifnull(c.TN0014,0) when '台账库存' then ifnull(c.tn0010,0) end as decimal),0))/nullif(ifnull(max(b.ai0031),0),0),0) 最小库存," +
						" ifnull(sum(ifnull(c.TD0031 ,0 ))/nullif(ifnull(max(b.ai0031),0),0),0) 在途库存,a.tc0013  from wfpuser_t0304 a  join wfpuser_t0306 b on a.tc0013=b.tc0013" +
						" join wfpuser_t0310 c on b.tc0117=c.tc0013  and trim(c.AC0016)=@ac0016 group by a.tc0013,b.tc0117) a " +
						" group by a.tc0013) AS d on t.TC0013=d.TC0013 " +
                             " left join wfpcode_td0549 ad0549 on trim(ad0549.AC0016)=@ac0016 and ad0549.AI0003 is not null and ad0549.AI0004 is not null " +
                              " and cast(d.最小库存 as decimal) >= cast(ifnull(ad0549.AI0003,'0') as decimal) " +
                             " and cast(d.最小库存 as decimal)<=cast(ifnull(ad0549.AI0004,'0') as decimal) " +
                            " where 1=1 " + filterSql;
                strsql += " Limit " + page_size + " offset 0";
			}
			else if (!tzfilter.Equals(""))
			{
				// Search version of the suit list. It starts from the detail table, joins the
				// category with an outer join, and requires AI0520='1' on the '全部' path. The
				// AND/OR grouping in the WHERE works as in the product search.
				strsql = "SELECT 0 as 订货数量, case @stat when '不显示'  then '' when '库存状态'  then  ifnull(ad0549.objjc,'其他') when '实际数量' then  CAST(d.最小库存 as varchar) end   as 库存数量, a.EC0104 AS 产品名称, t.AM0010 等级价格,c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号, t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号,t.TD0522 产品状态,a.AM0006 AS 市场价,a.AM0007 AS 建议零售价,  case  @onway when '1' then d.在途库存 end 在途库存,  t.AD0001 重量, t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装,a.am0008 包装费,a.am0009 毛重比例,t.AI0034 装箱数 " +
				" FROM WFPUSER_T0304 AS t JOIN WFPUSER_T0301 AS a ON a.TI0106 = t.TI0106 and t.tb0042 !='True' and a.AD0520='1'  left join WFPUSER_T1301 AS c ON a.ad0521 = c.Objname and ','||trim(c.AC0016)||',' like '%,'||@ac0016||',%' " + 
				" left JOIN WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname  left join (select min(a.最小库存) 最小库存,a.tc0013 tc0013,min(a.在途库存) 在途库存  " +
				" from (select ifnull(sum(ifnull( cast(case @sto when '可销库存' then ifnull(c.TN0010,0)-ifnull(c.AI0018,0)-ifnull(c.TI0085,0) when '实物库存'  then ifnull(c.TN0014,0) when '台账库存' then ifnull(c.tn0010,0) end as decimal),0))/nullif(ifnull(max(b.ai0031),0),0),0) 最小库存," +
						" ifnull(sum(ifnull(c.TD0031 ,0 ))/nullif(ifnull(max(b.ai0031),0),0),0) 在途库存,a.tc0013  from wfpuser_t0304 a  join wfpuser_t0306 b on a.tc0013=b.tc0013" +
						" join wfpuser_t0310 c on b.tc0117=c.tc0013  and trim(c.AC0016)=@ac0016 group by a.tc0013,b.tc0117) a " +
						" group by a.tc0013) AS d on t.TC0013=d.TC0013  " +
                          " left join wfpcode_td0549 ad0549 on trim(ad0549.AC0016)=@ac0016 and ad0549.AI0003 is not null and ad0549.AI0004 is not null " +
                              " and cast(d.最小库存 as decimal) >= cast(ifnull(ad0549.AI0003,'0') as decimal) " +
                             " and cast(d.最小库存 as decimal)<=cast(ifnull(ad0549.AI0004,'0') as decimal) " +
                            " where ( c.objname=@category or '全部'=@category and ','||trim(c.AC0016)||',' like '%,'||@ac0016||',%' and AI0520='1' and TD0521!='原料') and  (LOWER(t.AC2037) like @filter or LOWER(a.EC0104) like @filter or LOWER(a.Objpy)  like @filter or LOWER(t.EC0123)  like @filter or LOWER(a.AC0011)  like @filter or  LOWER(t.TC0013) like @filter or  LOWER(a.AC0012) like @filter ) " + filterSql;
                // The filter comes from tzfilter, lower-cased and wrapped in % signs.
                parameters.Add(CreateParameter("@filter", "%" + tzfilter.ToLower() + "%"));

                strsql += " Limit " + page_size + " offset 0";
			}
            ds = ExecuteDataTable(strsql, parameters.ToArray());
            return ds;
        }
        #endregion
        #endregion

        /// <summary>
        /// 获取产品信息 通过条形码
        /// </summary>
        /// <returns></returns>
        public DataTable GetProductInfo(string barcode)
        {
            string sto = btd0504.SelectParameterValue("110504002");
      
            // Stock for one barcode uses the configured @sto figure, and 0 when @sto is none of
            // the three names. 成本价 and 销售价 become '0' when AM0025 or AM0010 is null or empty. The
            // stock join is outer, so a barcode with no stock row for this store still returns
            // with 0 stock.
            string strsql = " SELECT  case  @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0)  when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0)  else  0  end as 库存数量," +
                            " case when ifnull(t.AM0025,'')='' then '0' else t.AM0025 end as 成本价," +
                                       " case when ifnull(t.AM0010,'')='' then '0' else t.AM0010 end as 销售价 FROM WFPUSER_T0304 AS t " +
                             " left join WFPUSER_T0310 AS d on t.TC0013=d.TC0013 and trim(d.AC0016)=@ac0016 ";
            // Returns one row for each detail row carrying this barcode, so duplicate barcodes
            // give several rows.
            strsql += " where t.AC2037=@barcode";
            return ExecuteDataTable(strsql, new SQLiteParameter[] { CreateParameter("@sto", sto), CreateParameter("@ac0016", modelt0404.AC0016), CreateParameter("@barcode", barcode) });
        }
        /// <summary>
        /// 获取产品自定义指标 通过条形码
        /// </summary>
        /// <returns></returns>
        public DataTable GetProductCustomColumns(string barcode)
        {
            // For each of the nine custom columns TC0149..TC0157, the value is looked up by
            // objname in its own code table (WFPCODE_TD1321..TD1329) and replaced by that entry's
            // objjc. The raw value is kept when no entry exists.
            string strsql = "SELECT ifnull(a.objjc,t.TC0149) as TC0149, ifnull(b.objjc,t.TC0150) as TC0150, ifnull(c.objjc,t.TC0151) as TC0151, ifnull(d.objjc,t.TC0152) as TC0152, ifnull(e.objjc,t.TC0153) as TC0153, ifnull(f.objjc,t.TC0154) as TC0154, ifnull(g.objjc,t.TC0155) as TC0155, ifnull(h.objjc,t.TC0156) as TC0156, ifnull(k.objjc,t.TC0157) as TC0157 FROM WFPUSER_T0304 AS t " +
                            "  left join  WFPCODE_TD1321 a on a.objname=t.TC0149 " +
                            " left join  WFPCODE_TD1322 b on b.objname=t.TC0150 " +
                            " left join  WFPCODE_TD1323 c on c.objname=t.TC0151 " +
                            " left join  WFPCODE_TD1324 d on d.objname=t.TC0152 " +
                            " left join  WFPCODE_TD1325 e on e.objname=t.TC0153 " +
                            " left join  WFPCODE_TD1326 f on f.objname=t.TC0154 " +
                            " left join  WFPCODE_TD1327 g on g.objname=t.TC0155 " +
                            " left join  WFPCODE_TD1328 h on h.objname=t.TC0156 " +
                            " left join  WFPCODE_TD1329 k on k.objname=t.TC0157 ";
            strsql += " where t.AC2037=@barcode";
            return ExecuteDataTable(strsql, new SQLiteParameter[] { CreateParameter("@barcode", barcode) });
        }
        /// <summary>
        /// 获取套装产品信息 通过条形码
        /// </summary>
        /// <returns></returns>
        public DataTable GetTZProductInfo(string barcode)
        {
            string sto = btd0504.SelectParameterValue("110504002");
            // Suit stock for a barcode. Each component's stock for this store is summed and
            // divided by the component's ai0031, as in the suit lists, and the minimum over
            // components is returned. Because wfpuser_t0306 and t0310 are inner joins, a barcode
            // with no component or no stock row returns no rows. 成本价 and 销售价 come from the suit's
            // detail row and default to '0' when empty.
            string strsql = "select min(a.库存数量) 库存数量,case when ifnull(a.AM0025,'')='' then '0' else a.AM0025 end as 成本价," +
                            "case when ifnull(a.AM0010,'')='' then '0' else a.AM0010 end  as 销售价  " +
                            "from (select ifnull(sum(ifnull(cast(case  @sto when '可销库存' then ifnull(c.TN0010,0)-ifnull(c.AI0018,0)-ifnull(c.TI0085,0)"
                            + "  when '实物库存'  then ifnull(c.TN0014,0) when '台账库存'  then ifnull(c.tn0010,0) end as decimal),0))/nullif(ifnull(max(b.ai0031),0),0),0) 库存数量," +
                            "  a.am0025,a.am0010,a.tc0013 " +
			    "  from wfpuser_t0304 a   " +
							"  join wfpuser_t0306 b on a.tc0013=b.tc0013 " +
							 "  join wfpuser_t0310 c on b.tc0117=c.tc0013  and trim(c.AC0016)=@ac0016 where a.AC2037=@barcode group by a.tc0013,b.tc0117) a group by a.tc0013 ";
            // Binds the same @sto setting used by the list queries, so the barcode stock agrees
            // with the list's stock figure.
            return ExecuteDataTable(strsql, new SQLiteParameter[] { CreateParameter("@sto", sto), CreateParameter("@ac0016", modelt0404.AC0016), CreateParameter("@barcode", barcode) });
        }
        /// <summary>
        /// 获取套装产品自定义指标 通过条形码
        /// </summary>
        /// <returns></returns>
        public DataTable GetTZProductInfos(string barcode)
        {
            // Same custom-column translation as GetProductCustomColumns, but the inner join on
            // wfpuser_t0306 keeps only products that have component rows. It returns one identical
            // row for each such component row.
            string strsql = "SELECT ifnull(a.objjc,t.TC0149) as TC0149, ifnull(b.objjc,t.TC0150) as TC0150, ifnull(c.objjc,t.TC0151) as TC0151, ifnull(d.objjc,t.TC0152) as TC0152, ifnull(e.objjc,t.TC0153) as TC0153, ifnull(f.objjc,t.TC0154) as TC0154, ifnull(g.objjc,t.TC0155) as TC0155, ifnull(h.objjc,t.TC0156) as TC0156, ifnull(k.objjc,t.TC0157) as TC0157 FROM WFPUSER_T0304 AS t " +
                            "  join wfpuser_t0306 t0306 on t.tc0013=t0306.tc0013" +
                            "  left join  WFPCODE_TD1321 a on a.objname=t.TC0149 " +
                            " left join  WFPCODE_TD1322 b on b.objname=t.TC0150 " +
                            " left join  WFPCODE_TD1323 c on c.objname=t.TC0151 " +
                            " left join  WFPCODE_TD1324 d on d.objname=t.TC0152 " +
                            " left join  WFPCODE_TD1325 e on e.objname=t.TC0153 " +
                            " left join  WFPCODE_TD1326 f on f.objname=t.TC0154 " +
                            " left join  WFPCODE_TD1327 g on g.objname=t.TC0155 " +
                            " left join  WFPCODE_TD1328 h on h.objname=t.TC0156 " +
                            " left join  WFPCODE_TD1329 k on k.objname=t.TC0157 ";
            strsql += " where t.AC2037=@barcode";
            return ExecuteDataTable(strsql, new SQLiteParameter[] { CreateParameter("@barcode", barcode) });
        }


        #region 档口管理所有产品信息
        /// <summary>
        /// 获取所有产品信息  带自定义列
        /// </summary>
        /// <returns></returns>
        public DataTable SelectAdminiProductInfo(int page_size, int page_num,bool showOutofStock, string conditions)
        {
            //查询条件控制             
            //控制库存状态显示实际数量
            string stat = btd0504.SelectParameterValue("110504001");
            //如果为实际数量 控制库存数量显示的实物库存，台账库存，可销库存
            string sto = btd0504.SelectParameterValue("110504002");
            DataTable ds = null;

            string whereClasue = "";
            if (!showOutofStock)
            {
                // Same out-of-stock filter as the first admin overload.
                whereClasue = " and  case  @sto when '可销库存' then cast(ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) as decimal)   when '实物库存' then cast(ifnull(d.TN0014,0) as decimal)  when '台账库存' then cast(ifnull(d.TN0010,0) as decimal)   else  0  end >0 ";
            }
            string strsql = ""; 
            // This overload also reads cpfilter and cpfl, so SelectProductRowCount must run first
            // here too.
            List<SQLiteParameter> parameters = CreateListParameters(stat, sto, cpfl);
            if (cpfilter.Equals(""))
            {
                    // conditions is inserted as raw SQL between 毛重比例 and t.AI0034. It must be
                    // empty or a column list that ends with a comma, for example "t.TC0149 AS
                    // 自定义指标1,", otherwise the SELECT fails to parse. Unlike the first overload,
                    // the browse query also drops rows with TD0521='原料'.
                    strsql = "SELECT 0 as 订货数量, case @stat when '不显示'  then '' when '库存状态'  then  ifnull(ad0549.objjc,'其他') when '实际数量' then  case  @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end end  as 库存数量,  a.EC0104 AS 产品名称,t.AM0010 等级价格,c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号," +
                            " t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号,t.TD0522 产品状态,a.AM0006 AS 市场价,a.AM0007 AS 建议零售价, case  @onway when '1' then TD0031 end 在途库存,  t.AD0001 重量,  t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装,a.am0008 包装费,a.am0009 毛重比例," + conditions + "t.AI0034 装箱数 " +
                            "  FROM WFPUSER_T1301 AS c JOIN WFPUSER_T0301 AS a " +
                            "  ON a.ad0521 = c.Objname  and ( c.objname=@category or '全部'=@category) and ','||trim(c.AC0016)||',' like '%,'||@ac0016||',%'  and a.AD0520='0'  JOIN WFPUSER_T0304 AS t ON a.TI0106 = t.TI0106 and t.tb0042 !='True'  left JOIN WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname " +
                            "  left join WFPUSER_T0310 AS d on t.TC0013=d.TC0013 and trim(d.AC0016)=@ac0016 " +
                           "  left join wfpcode_td0549 ad0549 on trim(ad0549.AC0016)=@ac0016 and ad0549.AI0003 is not null and ad0549.AI0004 is not null " +
                             " and cast(case @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)>=cast(ifnull(ad0549.AI0003,'0') as decimal) " +
                             " and cast(case @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)<=cast(ifnull(ad0549.AI0004,'0') as decimal)" +
                            "  where TD0521!='原料' and 1=1 " + whereClasue;
                    strsql += " Limit " + page_size + " offset 0";
            }
            else if (!cpfilter.Equals(""))
            {
                // Search version with the caller's extra columns. Its WHERE is the same as the
                // first overload's search query, so the AND/OR grouping rule applies here too.
                strsql = "SELECT 0 as 订货数量, case @stat when '不显示'  then '' when '库存状态'  then  ifnull(ad0549.objjc,'其他') when '实际数量' then  case  @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end end  as 库存数量,  a.EC0104 AS 产品名称,t.AM0010 等级价格,c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号, t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号,t.TD0522 产品状态,a.AM0006 AS 市场价,a.AM0007 AS 建议零售价, case  @onway when '1' then TD0031 end 在途库存,  t.AD0001 重量, t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装,a.am0008 包装费,a.am0009 毛重比例," + conditions + "t.AI0034 装箱数 " + 
                            "  FROM WFPUSER_T0304 AS t JOIN WFPUSER_T0301 AS a ON a.TI0106 = t.TI0106 and t.tb0042 !='True' and a.AD0520='0'  left join WFPUSER_T1301 AS c ON a.ad0521 = c.Objname and ','||trim(c.AC0016)||',' like '%,'||@ac0016||',%' " + 
                            "  left JOIN WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname  left join WFPUSER_T0310 AS d on t.TC0013=d.TC0013 and trim(d.AC0016)=@ac0016 " +
                             " left join wfpcode_td0549 ad0549 on trim(ad0549.AC0016)=@ac0016 and ad0549.AI0003 is not null and ad0549.AI0004 is not null " +
                             " and cast(case @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)>=cast(ifnull(ad0549.AI0003,'0') as decimal) " +
                             " and cast(case @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)<=cast(ifnull(ad0549.AI0004,'0') as decimal) " +
						"  where ( c.objname=@category or '全部'=@category and ','||trim(c.AC0016)||',' like '%,'||@ac0016||',%' and (trim(AI0520)='0' or trim(AI0520)='') and TD0521!='原料') and  (LOWER(t.AC2037) like @filter or LOWER(a.EC0104) like @filter or LOWER(a.Objpy)  like @filter or LOWER(t.EC0123)  like @filter or  LOWER(t.TC0013) like @filter or  LOWER(a.AC0011) like @filter or  LOWER(a.AC0012) like @filter ) " + whereClasue;
                parameters.Add(CreateParameter("@filter", "%" + cpfilter.ToLower() + "%"));

                    strsql += " Limit " + page_size + " offset 0";
            }

            ds = ExecuteDataTable(strsql, parameters.ToArray());
            return ds;
        }
        #endregion
        #region 代理产品非打包商品
        /// <summary>
        /// 获取代理所有产品购买权限的产品信息
        /// </summary>
        /// <returns></returns>
        public DataTable SelectDistributorProductInfo(int page_size, int page_num, bool showOutofStock, string conditions)
        {
            //查询条件控制             
            //控制库存状态显示实际数量
            string stat = btd0504.SelectParameterValue("110504001");
            //如果为实际数量 控制库存数量显示的实物库存，台账库存，可销库存 
            string sto = btd0504.SelectParameterValue("110504002");

            DataTable ds;
            string strsql = "";
            string user001 = "";
            string filterSql = "";
            if (!showOutofStock)
            {
                // Same stock figures as the column; an unknown @sto hides every row.
                filterSql = " and  case  @sto when '可销库存' then cast(ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) as decimal)   when '实物库存' then cast(ifnull(d.TN0014,0) as decimal)   when '台账库存' then cast(ifnull(d.TN0010,0)  as decimal) else  0  end >0 ";
            }
            strsql = "select ec0139 from wfpuser_t0102 where LOWER(ac0001)=@ec0139";
            ds = ExecuteDataTable(strsql, new SQLiteParameter[] { CreateParameter("@ec0139", modelt0404.EC0139.ToLower()) });
            if (ds != null && ds.Rows.Count > 0)
                user001 = ds.Rows[0][0].ToString();
            List<SQLiteParameter> parameters = CreateListParameters(stat, sto, cpfl);
            parameters.Add(CreateParameter("@user001", user001));
            parameters.Add(CreateParameter("@ad0502", modelt0404.AD0502));
            if (cpfilter.Equals(""))
            {
                // Distributor browse query with caller columns spliced in before t.AI0034, so
                // conditions follows the trailing-comma rule. 原料 rows are excluded, and brands
                // listed for this user in WFPUSER_T0107 are filtered out by 'f1.objid is null'.
                strsql = "SELECT 0 as 订货数量, case @stat when '不显示'  then '' when '库存状态'  then  ifnull(ad0549.objjc,'其他') when '实际数量' then  case  @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end end  as 库存数量,  a.EC0104 AS 产品名称,case ifnull(f2.TM0044,'0') when '0' then t.AM0010 else f2.TM0044 end 等级价格,a.AM0006 AS 市场价,t.AM0010 AS 建议零售价,  c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号, t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号,t.TD0522 产品状态,  case  @onway when '1' then TD0031 end 在途库存,  t.AD0001 重量, t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装, a.am0008 包装费,a.am0009 毛重比例," + conditions + "t.AI0034 装箱数 " +
                            "  FROM WFPUSER_T1301 AS c JOIN WFPUSER_T0301 AS a " +
                            "  ON a.ad0521 = c.Objname and ( c.objname=@category or '全部'=@category)  and ','||trim(c.AC0016)||',' like '%,'||@ac0016||',%'  and a.AD0520='0'  join WFPUSER_T0304 AS t ON a.TI0106 = t.TI0106 and t.tb0042 !='True' left JOIN WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname " +
                            "  left join WFPUSER_T0107 f1 on b.[Objname]=f1.AD0506 and f1.ec0139=@user001" +
                            "  left join WFPUSER_T0316 f2 on t.[TC0013]=f2.[tc0013] and f2.ad0502=@ad0502" +
                            "  left join WFPUSER_T0310 AS d on t.TC0013=d.TC0013 and trim(d.AC0016)=@ac0016 " +
                            "  left join wfpcode_td0549 ad0549 on trim(ad0549.AC0016)=@ac0016 and ad0549.AI0003 is not null and ad0549.AI0004 is not null " +
                            " and cast(case @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)>=cast(ifnull(ad0549.AI0003,'0') as decimal) " +
                             " and cast(case @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)<=cast(ifnull(ad0549.AI0004,'0') as decimal)" +
                            "  where  TD0521!='原料' and f1.objid is null ";
                // The stock filter is appended after the WHERE, so it must begin with ' and ', as
                // filterSql does.
                strsql += filterSql;

                    strsql += " Limit " + page_size + " offset 0";
            }
            else if (!cpfilter.Equals(""))
            {
                // Distributor search query. It combines the category group, the brand exclusion,
                // the search match and the optional stock filter, and applies the same distributor
                // price override as the browse query.
                strsql = "SELECT 0 as 订货数量, case @stat when '不显示'  then '' when '库存状态'  then  ifnull(ad0549.objjc,'其他') when '实际数量' then  case  @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end end  as 库存数量, a.EC0104 AS 产品名称,case ifnull(f2.TM0044,'0') when '0' then t.AM0010 else f2.TM0044 end 等级价格,a.AM0006 AS 市场价,t.AM0010 AS 建议零售价,  c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号, t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号,t.TD0522 产品状态,  case  @onway when '1' then TD0031 end 在途库存,  t.AD0001 重量,  t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装, a.am0008 包装费,a.am0009 毛重比例," + conditions + "t.AI0034 装箱数 " +
                            "  FROM WFPUSER_T0304 AS t JOIN WFPUSER_T0301 AS a " +
                            "  ON a.TI0106 = t.TI0106 and t.tb0042 !='True' and a.AD0520='0'  left join WFPUSER_T1301 AS c ON a.ad0521 = c.Objname and ','||trim(c.AC0016)||','  like '%,'||@ac0016||',%' " +
                            "  left JOIN WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname  left join WFPUSER_T0107 f1 on b.[Objname]=f1.AD0506 and f1.ec0139=@user001" +
                            "  left join WFPUSER_T0316 f2 on t.[TC0013]=f2.[tc0013] and f2.ad0502=@ad0502" +
                            "  left join WFPUSER_T0310 AS d on t.TC0013=d.TC0013 and trim(d.AC0016)=@ac0016 " +
                            "  left join wfpcode_td0549 ad0549 on trim(ad0549.AC0016)=@ac0016 and ad0549.AI0003 is not null and ad0549.AI0004 is not null " +
                            " and cast(case @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)>=cast(ifnull(ad0549.AI0003,'0') as decimal) " +
                             " and cast(case @sto when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as decimal)<=cast(ifnull(ad0549.AI0004,'0') as decimal)" +
                            "  where ( c.objname=@category or '全部'=@category and ','||trim(c.AC0016)||',' like '%,'||@ac0016||',%' and (trim(AI0520)='0' or trim(AI0520)='') and TD0521!='原料') and (f1.objid is null) and (LOWER(t.AC2037) like @filter or LOWER(a.EC0104) like @filter or LOWER(a.Objpy)  like @filter or LOWER(t.EC0123)  like @filter or  LOWER(t.TC0013) like @filter or  LOWER(a.AC0011) like @filter or  LOWER(a.AC0012) like @filter)" + filterSql;
                parameters.Add(CreateParameter("@filter", "%" + cpfilter.ToLower() + "%"));

                    strsql += " Limit " + page_size + " offset 0"; 
            }
            ds = ExecuteDataTable(strsql, parameters.ToArray());
            return ds;
        }
        #endregion

        #region 套装
        /// <summary>
        /// 获取套装的行数和信息  带自定义列
        /// </summary>
        /// <returns></returns>
        public DataTable SelectSuitInfo(int page_size, int page_num, bool showOutofStock, string conditions)
        {
            //查询条件控制             
            //控制库存状态显示实际数量
            string stat = btd0504.SelectParameterValue("110504001");
            //如果为实际数量 控制库存数量显示的实物库存，台账库存，可销库存
            string sto = btd0504.SelectParameterValue("110504002");
            DataTable ds;
            string strsql = "";
            string user001 = "";//代理编号
            strsql = "select ec0139 from wfpuser_t0102 where LOWER(ac0001)=@ec0139";
            ds = ExecuteDataTable(strsql, new SQLiteParameter[] { CreateParameter("@ec0139", modelt0404.EC0139.ToLower()) });
            if (ds != null && ds.Rows.Count > 0)
                user001 = ds.Rows[0][0].ToString();
            string filterSql = "";
            if (!showOutofStock)
            {
                filterSql = " and  CAST(d.最小库存 as decimal) >0 ";
            }
            List<SQLiteParameter> parameters = CreateListParameters(stat, sto, tzfl);
            if (tzfilter.Equals(""))
            {
                // Suit browse query with caller columns. Here ifnull(t.tb0042,'False') keeps
                // detail rows whose tb0042 is null. The other suit queries use t.tb0042 != 'True',
                // which in SQL drops null rows. Stock is the minimum-over-components value of
                // subquery d.
                strsql = "SELECT 0 as 订货数量, case @stat when '不显示'  then '' when '库存状态'  then  ifnull(ad0549.objjc,'其他') when '实际数量' then  CAST(d.最小库存 as varchar) end   as 库存数量,  a.EC0104 AS 产品名称,t.AM0010 等级价格,c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号,t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号,t.TD0522 产品状态,a.AM0006 AS 市场价,a.AM0007 AS 建议零售价,  case  @onway when '1' then d.在途库存 end 在途库存,  t.AD0001 重量,  t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装,a.am0008 包装费,a.am0009 毛重比例," + conditions + "t.AI0034 装箱数 " + 
                            " FROM WFPUSER_T1301 AS c JOIN WFPUSER_T0301 AS a " +
                            "  ON a.ad0521 = c.Objname  and ( c.objname=@category or '全部'=@category) and ','||trim(c.AC0016)||',' like '%,'||@ac0016||',%'  and a.AD0520='1'  JOIN WFPUSER_T0304 AS t ON a.TI0106 = t.TI0106 and ifnull(t.tb0042,'False') !='True'  left JOIN WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname " +
                            "  left join (select min(a.最小库存) 最小库存,a.tc0013 tc0013,min(a.在途库存) 在途库存 " +
				" from (select ifnull(sum(ifnull( cast(case @sto when '可销库存' then ifnull(c.TN0010,0)-ifnull(c.AI0018,0)-ifnull(c.TI0085,0) when '实物库存'  then ifnull(c.TN0014,0) when '台账库存' then ifnull(c.tn0010,0) end as decimal),0))/nullif(ifnull(max(b.ai0031),0),0),0) 最小库存," +
						" ifnull(sum(ifnull(c.TD0031 ,0 ))/nullif(ifnull(max(b.ai0031),0),0),0) 在途库存,a.tc0013  from wfpuser_t0304 a  join wfpuser_t0306 b on a.tc0013=b.tc0013" +
						" join wfpuser_t0310 c on b.tc0117=c.tc0013  and trim(c.AC0016)=@ac0016 group by a.tc0013,b.tc0117) a " +
						" group by a.tc0013) AS d on t.TC0013=d.TC0013 " +
                             " left join wfpcode_td0549 ad0549 on trim(ad0549.AC0016)=@ac0016 and ad0549.AI0003 is not null and ad0549.AI0004 is not null " +
                             " and cast(d.最小库存 as decimal) >= cast(ifnull(ad0549.AI0003,'0') as decimal) " +
                             " and cast(d.最小库存 as decimal)<=cast(ifnull(ad0549.AI0004,'0') as decimal) " +
                            " where  TD0521!='原料' and 1=1 " + filterSql;
                strsql += " Limit " + page_size + " offset 0";
            }
            else if (!tzfilter.Equals(""))
            {
                // Suit search query with caller columns. It uses the plain t.tb0042 != 'True' test
                // and the same category, AI0520='1' and search grouping as the first suit search.
                strsql = "SELECT 0 as 订货数量, case @stat when '不显示'  then '' when '库存状态'  then  ifnull(ad0549.objjc,'其他') when '实际数量' then  CAST(d.最小库存 as varchar) end   as 库存数量, a.EC0104 AS 产品名称,t.AM0010 等级价格,c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号, t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号,t.TD0522 产品状态,a.AM0006 AS 市场价,a.AM0007 AS 建议零售价,  case  @onway when '1' then d.在途库存 end 在途库存,  t.AD0001 重量, t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装,a.am0008 包装费,a.am0009 毛重比例," + conditions + "t.AI0034 装箱数 " +
                            " FROM WFPUSER_T0304 AS t JOIN WFPUSER_T0301 AS a ON a.TI0106 = t.TI0106 and t.tb0042 !='True' and a.AD0520='1'  left join WFPUSER_T1301 AS c ON a.ad0521 = c.Objname and ','||trim(c.AC0016)||',' like '%,'||@ac0016||',%' " + 
                            " left JOIN WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname  left join (select min(a.最小库存) 最小库存,a.tc0013 tc0013,min(a.在途库存) 在途库存  " +
				" from (select ifnull(sum(ifnull( cast(case @sto when '可销库存' then ifnull(c.TN0010,0)-ifnull(c.AI0018,0)-ifnull(c.TI0085,0) when '实物库存'  then ifnull(c.TN0014,0) when '台账库存' then ifnull(c.tn0010,0) end as decimal),0))/nullif(ifnull(max(b.ai0031),0),0),0) 最小库存," +
						" ifnull(sum(ifnull(c.TD0031 ,0 ))/nullif(ifnull(max(b.ai0031),0),0),0) 在途库存,a.tc0013  from wfpuser_t0304 a  join wfpuser_t0306 b on a.tc0013=b.tc0013" +
						" join wfpuser_t0310 c on b.tc0117=c.tc0013  and trim(c.AC0016)=@ac0016 group by a.tc0013,b.tc0117) a " +
						" group by a.tc0013) AS d on t.TC0013=d.TC0013  " +
                          " left join wfpcode_td0549 ad0549 on trim(ad0549.AC0016)=@ac0016 and ad0549.AI0003 is not null and ad0549.AI0004 is not null " +
                               " and cast(d.最小库存 as decimal) >= cast(ifnull(ad0549.AI0003,'0') as decimal) " +
                             " and cast(d.最小库存 as decimal)<=cast(ifnull(ad0549.AI0004,'0') as decimal) " +
                            " where ( c.objname=@category or '全部'=@category and ','||trim(c.AC0016)||',' like '%,'||@ac0016||',%' and AI0520='1' and TD0521!='原料') and  (LOWER(t.AC2037) like @filter or LOWER(a.EC0104) like @filter or LOWER(a.Objpy)  like @filter or LOWER(t.EC0123)  like @filter or  LOWER(t.TC0013) like @filter or  LOWER(a.AC0011) like @filter or  LOWER(a.AC0012) like @filter ) " + filterSql;
                parameters.Add(CreateParameter("@filter", "%" + tzfilter.ToLower() + "%"));

                    strsql += " Limit " + page_size + " offset 0";
            }
            ds = ExecuteDataTable(strsql, parameters.ToArray());
            return ds;
        }
        #endregion

        #region 清除产品数据
        /// <summary>
        /// 获取库存表的objid
        /// </summary>
        /// <returns></returns>
        public DataTable SelectProductObjid()
        {
            // Returns the objid of every stock row. No filter is applied, so all stores are
            // included.
            string strsql = "select objid from wfpuser_t0310";
            return ExecuteDataTable(strsql, null);
        }

        /// <summary>
        /// 获取产品明细表的objid
        /// </summary>
        /// <returns></returns>
        public DataTable GetProductDetailNumber()
        {
            // Returns the objid of every product detail row.
            string strsql = "select objid from wfpuser_t0304";
            return ExecuteDataTable(strsql, null);
        }

        /// <summary>
        /// 获取产品表的objid
        /// </summary>
        /// <returns></returns>
        public DataTable GetProductNumber()
        {
            // Returns the objid of every product header row.
            string strsql = "select objid from wfpuser_t0301";
            return ExecuteDataTable(strsql, null);
        }

        /// <summary>
        /// 清除产品明细表
        /// </summary>
        /// <returns></returns>
        public int DeleteProductDetailNumber(string constions)
        {
            // constions is placed directly inside IN (...), so it must be a comma-separated list
            // of objid values written as SQL literals, for example "1,2,3". An empty string makes
            // the statement invalid.
            string strsql = "delete from wfpuser_t0304 where objid in (" + constions + ")";
            return ExecuteNonQuery(strsql, (SQLiteParameter[])null);
        }


        /// <summary>
        /// 清除产品表
        /// </summary>
        /// <returns></returns>
        public int DeleteProductNumber(string constions)
        {
            // Deletes product headers whose objid is in the given list. It follows the same list
            // format rule as DeleteProductDetailNumber.
            string strsql = "delete from wfpuser_t0301 where objid in (" + constions + ")";
            return ExecuteNonQuery(strsql, (SQLiteParameter[])null);
        }

        /// <summary>
        /// 清除库存表
        /// </summary>
        /// <returns></returns>
        public int DeleteProductObjid(string constions)
        {
            // Deletes stock rows whose objid is in the given list and returns whatever the
            // inherited ExecuteNonQuery returns for that statement.
            string strsql = "delete from wfpuser_t0310 where objid in (" + constions + ")";
            return ExecuteNonQuery(strsql, (SQLiteParameter[])null);
        }
        #endregion
        #endregion
    }
}
