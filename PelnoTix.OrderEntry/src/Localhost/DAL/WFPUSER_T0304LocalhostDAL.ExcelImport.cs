using System;
using System.Linq;
using System.Data.SQLite;
using System.Data;
using TALVENO.MODEL;

namespace PelnoTix.Localhost.DAL
{
    /// <summary>
    /// Excel导入购物车的查询;类的其余部分、字段modelt0404和构造函数在WFPUSER_T0304LocalhostDAL.cs
    /// </summary>
    partial class WFPUSER_T0304LocalhostDAL
    {
        #region Excel导入购物车
        /// <summary>
        /// Excel导入购物车
        /// </summary>
        /// <param name="_mydt"></param>
        /// <returns></returns>
        public DataTable ExcelIntShoppingCar(DataTable _mydt)
        {
            DataTable dt = new DataTable();
            if (_mydt != null && _mydt.Rows.Count > 0)
            {
                string teamDbTxm = "tempdbTXM";
                DataTable newdtTXM = new DataTable();
                newdtTXM.Columns.Add("条形码");

                //获取Excel的条形码数据
                for (int i = 0; i < _mydt.Rows.Count; i++)
                {
                    DataRow dr = newdtTXM.NewRow();
                    dr["条形码"] = _mydt.Rows[i]["条形码"].ToString().Trim().ToLower();
                    newdtTXM.Rows.Add(dr);
                }

                //建立临时条形码表
                CreateTable(teamDbTxm, newdtTXM);

                //清除临时条形码表的历史数据
                DeleteAllLocalDataByTableName(teamDbTxm);

                //插入临时条形码表，建立索引
                InsertRow(teamDbTxm, newdtTXM);

                TALVENO.Localhost.BLL.WFPCODE_TD0504LocalhostBLL bll0504 = new TALVENO.Localhost.BLL.WFPCODE_TD0504LocalhostBLL();

                string GetPreferredtype = bll0504.SelectParameterValue("110504001");
                string SCKCLB = bll0504.SelectParameterValue("110504002");
                string ZTKC = bll0504.SelectParameterValue("110504005");

                SQLiteParameter[] cmdParameters = new SQLiteParameter[]
                {
                    new SQLiteParameter("@SCKCLB", SCKCLB + ""),
                    new SQLiteParameter("@ZTKC", ZTKC + ""),
                    new SQLiteParameter("@AD0502", modelt0404.AD0502 + ""),
                    new SQLiteParameter("@AC0016", modelt0404.AC0016 + "")
                };

                string sql = "";
                sql = "SELECT c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号, a.EC0104 AS 产品品名, t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号,t.TD0522 产品状态, case ifnull(f2.TM0044,'0') when '0' then t.AM0010 else f2.TM0044 end 等级价格,a.AM0006 AS 市场价,t.AM0010 as 销售价,a.AM0007 AS 建议零售价, " +
"case  @SCKCLB when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as 库存数量,  " +
" case  @ZTKC when '1' then TD0031 end 在途库存,  " +
"t.AD0001 重量, t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装,a.am0008 包装费,a.am0009 毛重比例,t.AI0034 装箱数,t.AM0025 成本价,ifnull(a.AD0520,0) 是否套装 " +
"FROM WFPUSER_T0304 AS t JOIN  WFPUSER_T0301 AS a ON a.TI0106 = t.TI0106 AND a.Objid > 0 and ifnull(a.AD0520,'0')='0' left join WFPUSER_T1301 AS c ON a.ad0521 = c.Objname   left JOIN  WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname  left join WFPUSER_T0316 f2 on t.[TC0013]=f2.[tc0013] and f2.ad0502=@AD0502 " +
"left join  WFPUSER_T0310 AS d on t.TC0013=d.TC0013 and trim(d.AC0016)=@AC0016 " +
"join " + teamDbTxm + " txm on txm.条形码=LOWER(t.AC2037)  " +
"where ','||trim(c.AC0016)||',' like '%,' || @AC0016 || ',%'  " +
"union all  " +
"SELECT c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号, a.EC0104 AS 产品品名, t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号,t.TD0522 产品状态, case ifnull(f2.TM0044,'0') when '0' then t.AM0010 else f2.TM0044 end 等级价格,a.AM0006 AS 市场价,t.AM0010 as 销售价,a.AM0007 AS 建议零售价, " +
" CAST(d.最小库存 as varchar) as 库存数量,  " +
" case  @ZTKC when '1' then d.在途库存 end 在途库存,  " +
" t.AD0001 重量, t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装,a.am0008 包装费,a.am0009 毛重比例,t.AI0034 装箱数,t.AM0025 成本价,ifnull(a.AD0520,0) 是否套装  " +
"FROM WFPUSER_T0304 AS t JOIN  WFPUSER_T0301 AS a ON a.TI0106 = t.TI0106 AND a.Objid > 0 and ifnull(a.AD0520,'0')='1' left join WFPUSER_T1301 AS c ON a.ad0521 = c.Objname   left JOIN  WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname  left join WFPUSER_T0316 f2 on t.[TC0013]=f2.[tc0013] and f2.ad0502=@AD0502 " +
"left join (select min(a.最小库存) 最小库存,a.tc0013 tc0013,min(a.在途库存) 在途库存   from (select ifnull(sum(ifnull( cast(case @SCKCLB when '可销库存' then ifnull(c.TN0010,0)-ifnull(c.AI0018,0)-ifnull(c.TI0085,0) when '实物库存'  then ifnull(c.TN0014,0) when '台账库存' then ifnull(c.tn0010,0) end as decimal),0))/nullif(ifnull(max(b.ai0031),0),0),0) 最小库存, ifnull(sum(ifnull(c.TD0031 ,0 ))/nullif(ifnull(max(b.ai0031),0),0),0) 在途库存,a.tc0013  from wfpuser_t0304 a  join wfpuser_t0306 b on a.tc0013=b.tc0013 join wfpuser_t0310 c on b.tc0117=c.tc0013  and trim(c.AC0016)=@AC0016 group by a.tc0013,b.tc0117) a group by a.tc0013) AS d on t.TC0013=d.TC0013  " +
"join tempdbTXM txm on txm.条形码=LOWER(t.AC2037)  where  " +
"','||trim(c.AC0016)||',' like '%,' || @AC0016 || ',%'" + "Limit " + _mydt.Rows.Count.ToString() + " offset 0";

                dt = ExecuteDataTable(sql, cmdParameters);

            }
            return dt;
        }

        /// <summary>
        /// 创建临时条形码表
        /// </summary>
        /// <param name="tablename"></param>
        /// <param name="mytb1"></param>
        private void CreateTable(string tablename, DataTable mytb1)
        {
            string sql = "";
            if (IsTableExist(tablename) == false)
            {
                string createARG = "";
                foreach (DataColumn dc in mytb1.Columns)
                {
                    createARG += dc.ColumnName + " varchar(255)";
                }
                sql = "CREATE  TABLE " + tablename + "(" + createARG + ")";
                ExecuteNonQuery(sql);
            }
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="tablename"></param>
        /// <param name="mytb1"></param>
        private void InsertRow(string tablename, DataTable mytb1)
        {
            if (mytb1 != null && mytb1.Rows.Count > 0)
            {
                TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL dalSqlite = new TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL();
                string insertARG = "";
                string insertARGENV = "";
                string sql = "";
                for (int i = 0; i < mytb1.Columns.Count; i++)
                {
                    insertARG = insertARG + mytb1.Columns[i].ColumnName + ",";
                    insertARGENV = insertARGENV + "@" + mytb1.Columns[i].ColumnName + ",";
                }
                insertARG = insertARG.Substring(0, insertARG.Length - 1);
                insertARGENV = insertARGENV.Substring(0, insertARGENV.Length - 1);

                if (IsTableExist(tablename))
                    sql = "insert into " + tablename + "(" + insertARG + ")values(" + insertARGENV + ")";

                /*添加新数据-----------------------------------*/
                int cellcount = mytb1.Columns.Count;
                int rowscounttemp = 0;
                foreach (DataRow dr in mytb1.Rows)
                {
                    rowscounttemp++;
                    SQLiteParameter[] cmdParameters = new SQLiteParameter[cellcount];
                    for (int i = 0; i < cellcount; i++)
                    {
                        cmdParameters[i] = new SQLiteParameter("@" + mytb1.Columns[i].ColumnName, dr[i].ToString());
                    }
                    dalSqlite.Sqls.Add(new TALVENO.Localhost.DAL.SqlInfo(sql, cmdParameters));
                    if (rowscounttemp >= 10000)
                    {
                        dalSqlite.ExecuteNonQuery();
                        dalSqlite.Sqls.Clear();
                        rowscounttemp = 0;
                    }
                }
                dalSqlite.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 根据表名清空数据库中的数据
        /// </summary>
        /// <param name="tableName"></param>
        private void DeleteAllLocalDataByTableName(string _tableName)
        {
            string sql = "";
            sql = "DELETE FROM " + _tableName;
            ExecuteNonQuery(sql);
        }
        #endregion

        #region 加载批量分销订单输入产品信息
        /// <summary>
        /// 加载批量分销订单产品信息
        /// </summary>
        /// <param name="_mydt"></param>
        /// <returns></returns>
        public DataTable SelectDistributorProductInfo(DataTable _mydt)
        {
            DataTable dt = new DataTable();
            if (_mydt != null && _mydt.Rows.Count > 0)
            {
                DataTable _sckhdt = new DataTable();

                string teamDbTxm = "tempdbTXM";
                DataTable newdtTXM = new DataTable();
                newdtTXM.Columns.Add("条形码");

                //获取Excel的条形码数据
                for (int i = 0; i < _mydt.Rows.Count; i++)
                {
                    DataRow dr = newdtTXM.NewRow();
                    dr["条形码"] = _mydt.Rows[i]["条形码"].ToString().Trim().ToLower();
                    newdtTXM.Rows.Add(dr);
                }

                //建立临时条形码表
                CreateTable(teamDbTxm, newdtTXM);

                //清除临时条形码表的历史数据
                DeleteAllLocalDataByTableName(teamDbTxm);

                //插入临时条形码表，建立索引
                InsertRow(teamDbTxm, newdtTXM);


                TALVENO.Localhost.BLL.WFPCODE_TD0504LocalhostBLL bll0504 = new TALVENO.Localhost.BLL.WFPCODE_TD0504LocalhostBLL();

                string GetPreferredtype = bll0504.SelectParameterValue("110504001");
                string SCKCLB = bll0504.SelectParameterValue("110504002");
                string ZTKC = bll0504.SelectParameterValue("110504005");

                string _ddw = "";
                string _sql = "";
                _sql = "select ec0139 from wfpuser_t0102 where LOWER(ac0001)=@EC0139";

                _sckhdt = ExecuteDataTable(_sql, new SQLiteParameter[] { new SQLiteParameter("@EC0139", modelt0404.EC0139.ToLower()) });
                if (_sckhdt != null && _sckhdt.Rows.Count > 0)
                {
                    _ddw = _sckhdt.Rows[0][0].ToString();
                }

                SQLiteParameter[] cmdParameters = new SQLiteParameter[]
                {
                    new SQLiteParameter("@SCKCLB", SCKCLB + ""),
                    new SQLiteParameter("@ZTKC", ZTKC + ""),
                    new SQLiteParameter("@DDW", _ddw),
                    new SQLiteParameter("@AD0502", modelt0404.AD0502 + ""),
                    new SQLiteParameter("@AC0016", modelt0404.AC0016 + "")
                };

                _sql = "SELECT c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号,  " +
"a.EC0104 AS 产品品名, t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号, t.TD0522 产品状态," +
"case ifnull(f2.TM0044,'0') when '0' then t.AM0010 else f2.TM0044 end	等级价格, t.AM0010 as 销售价,a.AM0006 AS 市场价,a.AM0007 AS 建议零售价,  " +
"case  @SCKCLB when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as 库存数量,  " +
"case  @ZTKC when '1' then TD0031 end 在途库存,  " +
"t.AD0001 重量,  t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装,a.am0008 包装费,a.am0009 毛重比例,t.AI0034 装箱数,t.AM0025 成本价,ifnull(a.AD0520,0) 是否套装  " +
"FROM WFPUSER_T0304 AS t  " +
"JOIN   WFPUSER_T0301 AS a ON a.TI0106 = t.TI0106 AND a.Objid > 0 and ifnull(a.AD0520,'0')='0' left join WFPUSER_T1301 AS c ON a.ad0521 = c.Objname  and a.AB0002='False' " +
"left JOIN   WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname  left join WFPUSER_T0107 f1 on b.[Objname]=f1.AD0506 and f1.ec0139=@DDW left join WFPUSER_T0316 f2 on t.[TC0013]=f2.[tc0013] and f2.ad0502=@AD0502 " +
"left join WFPUSER_T0310 AS d on t.TC0013=d.TC0013 and trim(d.AC0016)=@AC0016 " +
"join tempdbTXM txm on txm.条形码=LOWER(t.AC2037)  where f1.objid is null  " +
"union all  " +
"SELECT c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号,  " +
"a.EC0104 AS 产品品名, t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号, t.TD0522 产品状态," +
"case ifnull(f2.TM0044,'0') when '0' then t.AM0010 else f2.TM0044 end	等级价格, t.AM0010 as 销售价,a.AM0006 AS 市场价,a.AM0007 AS 建议零售价,  " +
"CAST(d.最小库存 as varchar) as 库存数量, " +
"case  @ZTKC when '1' then d.在途库存 end 在途库存,  " +
"t.AD0001 重量,  t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装,a.am0008 包装费,a.am0009 毛重比例,t.AI0034 装箱数,t.AM0025 成本价,ifnull(a.AD0520,0) 是否套装  " +
"FROM WFPUSER_T0304 AS t  " +
"JOIN   WFPUSER_T0301 AS a ON a.TI0106 = t.TI0106 AND a.Objid > 0 and ifnull(a.AD0520,'0')='1' left join WFPUSER_T1301 AS c ON a.ad0521 = c.Objname  and a.AB0002='False' " +
"left JOIN   WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname  left join WFPUSER_T0107 f1 on b.[Objname]=f1.AD0506 and f1.ec0139=@DDW left join WFPUSER_T0316 f2 on t.[TC0013]=f2.[tc0013] and f2.ad0502=@AD0502 " +
"left join (select min(a.最小库存) 最小库存,a.tc0013 tc0013,min(a.在途库存) 在途库存   from (select ifnull(sum(ifnull( cast(case @SCKCLB when '可销库存' then ifnull(c.TN0010,0)-ifnull(c.AI0018,0)-ifnull(c.TI0085,0) when '实物库存'  then ifnull(c.TN0014,0) when '台账库存' then ifnull(c.tn0010,0) end as decimal),0))/nullif(ifnull(max(b.ai0031),0),0),0) 最小库存, ifnull(sum(ifnull(c.TD0031 ,0 ))/nullif(ifnull(max(b.ai0031),0),0),0) 在途库存,a.tc0013  from wfpuser_t0304 a  join wfpuser_t0306 b on a.tc0013=b.tc0013 join wfpuser_t0310 c on b.tc0117=c.tc0013  and trim(c.AC0016)=@AC0016 group by a.tc0013,b.tc0117) a group by a.tc0013) AS d on t.TC0013=d.TC0013  " +
"join tempdbTXM txm on txm.条形码=LOWER(t.AC2037)  where f1.objid is null " + "Limit " + _mydt.Rows.Count.ToString() + " offset 0";

                dt = ExecuteDataTable(_sql, cmdParameters);

            }
            return dt;
        }
        #endregion
        #region Excel导入购物车
        /// <summary>
        /// Excel导入购物车
        /// </summary>
        /// <param name="_mydt"></param>
        /// <returns></returns>
        public DataTable ExcelIntShoppingCar(DataTable _mydt,string conditions)
        {
            DataTable dt = new DataTable();
            if (_mydt != null && _mydt.Rows.Count > 0)
            {
                string teamDbTxm = "tempdbTXM";
                DataTable newdtTXM = new DataTable();
                newdtTXM.Columns.Add("条形码");

                //获取Excel的条形码数据
                for (int i = 0; i < _mydt.Rows.Count; i++)
                {
                    DataRow dr = newdtTXM.NewRow();
                    dr["条形码"] = _mydt.Rows[i]["条形码"].ToString().Trim().ToLower();
                    newdtTXM.Rows.Add(dr);
                }

                //建立临时条形码表
                CreateTable(teamDbTxm, newdtTXM);

                //清除临时条形码表的历史数据
                DeleteAllLocalDataByTableName(teamDbTxm);

                //插入临时条形码表，建立索引
                InsertRow(teamDbTxm, newdtTXM);

                TALVENO.Localhost.BLL.WFPCODE_TD0504LocalhostBLL bll0504 = new TALVENO.Localhost.BLL.WFPCODE_TD0504LocalhostBLL();

                string GetPreferredtype = bll0504.SelectParameterValue("110504001");
                string SCKCLB = bll0504.SelectParameterValue("110504002");
                string ZTKC = bll0504.SelectParameterValue("110504005");

                SQLiteParameter[] cmdParameters = new SQLiteParameter[]
                {
                    new SQLiteParameter("@SCKCLB", SCKCLB + ""),
                    new SQLiteParameter("@ZTKC", ZTKC + ""),
                    new SQLiteParameter("@AD0502", modelt0404.AD0502 + ""),
                    new SQLiteParameter("@AC0016", modelt0404.AC0016 + "")
                };

                string sql = "";
                sql = "SELECT c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号, a.EC0104 AS 产品品名, t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号,t.TD0522 产品状态, case ifnull(f2.TM0044,'0') when '0' then t.AM0010 else f2.TM0044 end 等级价格,a.AM0006 AS 市场价,t.AM0010 as 销售价,a.AM0007 AS 建议零售价, " +
"case  @SCKCLB when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as 库存数量,  " +
" case  @ZTKC when '1' then TD0031 end 在途库存,  " +
"t.AD0001 重量, t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装,a.am0008 包装费,a.am0009 毛重比例,"+conditions+"t.AI0034 装箱数,t.AM0025 成本价,ifnull(a.AD0520,0) 是否套装 " +
"FROM WFPUSER_T0304 AS t JOIN  WFPUSER_T0301 AS a ON a.TI0106 = t.TI0106 AND a.Objid > 0 and ifnull(a.AD0520,'0')='0' left join WFPUSER_T1301 AS c ON a.ad0521 = c.Objname   left JOIN  WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname  left join WFPUSER_T0316 f2 on t.[TC0013]=f2.[tc0013] and f2.ad0502=@AD0502 " +
"left join  WFPUSER_T0310 AS d on t.TC0013=d.TC0013 and trim(d.AC0016)=@AC0016 " +
"join " + teamDbTxm + " txm on txm.条形码=LOWER(t.AC2037)  " +
"where ','||trim(c.AC0016)||',' like '%,' || @AC0016 || ',%'  " +
"union all  " +
"SELECT c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号, a.EC0104 AS 产品品名, t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号,t.TD0522 产品状态, case ifnull(f2.TM0044,'0') when '0' then t.AM0010 else f2.TM0044 end 等级价格,a.AM0006 AS 市场价,t.AM0010 as 销售价,a.AM0007 AS 建议零售价, " +
" CAST(d.最小库存 as varchar) as 库存数量,  " +
" case  @ZTKC when '1' then d.在途库存 end 在途库存,  " +
" t.AD0001 重量, t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装,a.am0008 包装费,a.am0009 毛重比例,"+conditions +"t.AI0034 装箱数,t.AM0025 成本价,ifnull(a.AD0520,0) 是否套装  " +
"FROM WFPUSER_T0304 AS t JOIN  WFPUSER_T0301 AS a ON a.TI0106 = t.TI0106 AND a.Objid > 0 and ifnull(a.AD0520,'0')='1' left join WFPUSER_T1301 AS c ON a.ad0521 = c.Objname   left JOIN  WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname  left join WFPUSER_T0316 f2 on t.[TC0013]=f2.[tc0013] and f2.ad0502=@AD0502 " +
"left join (select min(a.最小库存) 最小库存,a.tc0013 tc0013,min(a.在途库存) 在途库存   from (select ifnull(sum(ifnull( cast(case @SCKCLB when '可销库存' then ifnull(c.TN0010,0)-ifnull(c.AI0018,0)-ifnull(c.TI0085,0) when '实物库存'  then ifnull(c.TN0014,0) when '台账库存' then ifnull(c.tn0010,0) end as decimal),0))/nullif(ifnull(max(b.ai0031),0),0),0) 最小库存, ifnull(sum(ifnull(c.TD0031 ,0 ))/nullif(ifnull(max(b.ai0031),0),0),0) 在途库存,a.tc0013  from wfpuser_t0304 a  join wfpuser_t0306 b on a.tc0013=b.tc0013 join wfpuser_t0310 c on b.tc0117=c.tc0013  and trim(c.AC0016)=@AC0016 group by a.tc0013,b.tc0117) a group by a.tc0013) AS d on t.TC0013=d.TC0013  " +
"join tempdbTXM txm on txm.条形码=LOWER(t.AC2037)  where  " +
"','||trim(c.AC0016)||',' like '%,' || @AC0016 || ',%'" + "Limit " + _mydt.Rows.Count.ToString() + " offset 0";

                dt = ExecuteDataTable(sql, cmdParameters);

            }
            return dt;
        }
        /// <summary>
        /// 加载批量分销订单产品信息
        /// </summary>
        /// <param name="_mydt"></param>
        /// <returns></returns>
        public DataTable SelectDistributorProductInfo(DataTable _mydt,string conditions)
        {
            DataTable dt = new DataTable();
            if (_mydt != null && _mydt.Rows.Count > 0)
            {
                DataTable _sckhdt = new DataTable();

                string teamDbTxm = "tempdbTXM";
                DataTable newdtTXM = new DataTable();
                newdtTXM.Columns.Add("条形码");

                //获取Excel的条形码数据
                for (int i = 0; i < _mydt.Rows.Count; i++)
                {
                    DataRow dr = newdtTXM.NewRow();
                    dr["条形码"] = _mydt.Rows[i]["条形码"].ToString().Trim().ToLower();
                    newdtTXM.Rows.Add(dr);
                }

                //建立临时条形码表
                CreateTable(teamDbTxm, newdtTXM);

                //清除临时条形码表的历史数据
                DeleteAllLocalDataByTableName(teamDbTxm);

                //插入临时条形码表，建立索引
                InsertRow(teamDbTxm, newdtTXM);


                TALVENO.Localhost.BLL.WFPCODE_TD0504LocalhostBLL bll0504 = new TALVENO.Localhost.BLL.WFPCODE_TD0504LocalhostBLL();

                string GetPreferredtype = bll0504.SelectParameterValue("110504001");
                string SCKCLB = bll0504.SelectParameterValue("110504002");
                string ZTKC = bll0504.SelectParameterValue("110504005");

                string _ddw = "";
                string _sql = "";
                _sql = "select ec0139 from wfpuser_t0102 where LOWER(ac0001)=@EC0139";

                _sckhdt = ExecuteDataTable(_sql, new SQLiteParameter[] { new SQLiteParameter("@EC0139", modelt0404.EC0139.ToLower()) });
                if (_sckhdt != null && _sckhdt.Rows.Count > 0)
                {
                    _ddw = _sckhdt.Rows[0][0].ToString();
                }

                SQLiteParameter[] cmdParameters = new SQLiteParameter[]
                {
                    new SQLiteParameter("@SCKCLB", SCKCLB + ""),
                    new SQLiteParameter("@ZTKC", ZTKC + ""),
                    new SQLiteParameter("@DDW", _ddw),
                    new SQLiteParameter("@AD0502", modelt0404.AD0502 + ""),
                    new SQLiteParameter("@AC0016", modelt0404.AC0016 + "")
                };

                _sql = "SELECT c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号,  " +
"a.EC0104 AS 产品品名, t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号, t.TD0522 产品状态," +
"case ifnull(f2.TM0044,'0') when '0' then t.AM0010 else f2.TM0044 end	等级价格, t.AM0010 as 销售价,a.AM0006 AS 市场价,a.AM0007 AS 建议零售价,  " +
"case  @SCKCLB when '可销库存' then ifnull(d.TN0010,0)-ifnull(d.AI0018,0)-ifnull(d.TI0085,0) when '实物库存' then ifnull(d.TN0014,0) when '台账库存' then ifnull(d.TN0010,0) end as 库存数量,  " +
"case  @ZTKC when '1' then TD0031 end 在途库存,  " +
"t.AD0001 重量,  t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装,a.am0008 包装费,a.am0009 毛重比例,"+conditions+"t.AI0034 装箱数,t.AM0025 成本价,ifnull(a.AD0520,0) 是否套装  " +
"FROM WFPUSER_T0304 AS t  " +
"JOIN   WFPUSER_T0301 AS a ON a.TI0106 = t.TI0106 AND a.Objid > 0 and ifnull(a.AD0520,'0')='0' left join WFPUSER_T1301 AS c ON a.ad0521 = c.Objname  and a.AB0002='False' " +
"left JOIN   WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname  left join WFPUSER_T0107 f1 on b.[Objname]=f1.AD0506 and f1.ec0139=@DDW left join WFPUSER_T0316 f2 on t.[TC0013]=f2.[tc0013] and f2.ad0502=@AD0502 " +
"left join WFPUSER_T0310 AS d on t.TC0013=d.TC0013 and trim(d.AC0016)=@AC0016 " +
"join tempdbTXM txm on txm.条形码=LOWER(t.AC2037)  where f1.objid is null  " +
"union all  " +
"SELECT c.Objjc AS 产品分类,b.Objjc AS 品牌,a.AC0011 产品编号,t.TC0013 AS 产品明细编号,  " +
"a.EC0104 AS 产品品名, t.EC0123 AS 规格,t.AC2037 条形码, a.AC0012 AS 厂家货号, t.TD0522 产品状态," +
"case ifnull(f2.TM0044,'0') when '0' then t.AM0010 else f2.TM0044 end	等级价格, t.AM0010 as 销售价,a.AM0006 AS 市场价,a.AM0007 AS 建议零售价,  " +
"CAST(d.最小库存 as varchar) as 库存数量, " +
"case  @ZTKC when '1' then d.在途库存 end 在途库存,  " +
"t.AD0001 重量,  t.AC0534 AS 产品图片,case a.ab0002 when 'False' then '否' else '是' end  是否包装,a.am0008 包装费,a.am0009 毛重比例,"+conditions+"t.AI0034 装箱数,t.AM0025 成本价,ifnull(a.AD0520,0) 是否套装  " +
"FROM WFPUSER_T0304 AS t  " +
"JOIN   WFPUSER_T0301 AS a ON a.TI0106 = t.TI0106 AND a.Objid > 0 and ifnull(a.AD0520,'0')='1' left join WFPUSER_T1301 AS c ON a.ad0521 = c.Objname  and a.AB0002='False' " +
"left JOIN   WFPCODE_TD0502 AS b ON a.TD0502 = b.Objname  left join WFPUSER_T0107 f1 on b.[Objname]=f1.AD0506 and f1.ec0139=@DDW left join WFPUSER_T0316 f2 on t.[TC0013]=f2.[tc0013] and f2.ad0502=@AD0502 " +
"left join (select min(a.最小库存) 最小库存,a.tc0013 tc0013,min(a.在途库存) 在途库存   from (select ifnull(sum(ifnull( cast(case @SCKCLB when '可销库存' then ifnull(c.TN0010,0)-ifnull(c.AI0018,0)-ifnull(c.TI0085,0) when '实物库存'  then ifnull(c.TN0014,0) when '台账库存' then ifnull(c.tn0010,0) end as decimal),0))/nullif(ifnull(max(b.ai0031),0),0),0) 最小库存, ifnull(sum(ifnull(c.TD0031 ,0 ))/nullif(ifnull(max(b.ai0031),0),0),0) 在途库存,a.tc0013  from wfpuser_t0304 a  join wfpuser_t0306 b on a.tc0013=b.tc0013 join wfpuser_t0310 c on b.tc0117=c.tc0013  and trim(c.AC0016)=@AC0016 group by a.tc0013,b.tc0117) a group by a.tc0013) AS d on t.TC0013=d.TC0013  " +
"join tempdbTXM txm on txm.条形码=LOWER(t.AC2037)  where f1.objid is null " + "Limit " + _mydt.Rows.Count.ToString() + " offset 0";

                dt = ExecuteDataTable(_sql, cmdParameters);

            }
            return dt;
        }
        #endregion

    }
}
