/*
 * Drives item operations for an online shop through a platform DLL that is loaded by reflection.
 * It reads the shop's item list, pushes stock counts, lists and delists selected items, and
 * triggers automatic listing and delisting. Each public shop operation first runs CheckErr, builds
 * a settings row with ItemOpInitDr and loads the named class from the shop's DLL with
 * GetDllMethod. The batch operations then call ItemInit on that instance and reuse the same
 * instance and Type for every later method lookup. Per-row outcomes go back into the caller's
 * DataTable in the "操作结果" column, and progress text goes out through UpdateGoods. ProductCheck
 * matches a system item table against the shop's item table by barcode and labels each shop row
 * with a status and a suggested action.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace bririTra.BLL
{
    /// <summary>
    /// Progress and UpdateGoods come from DownInfoHandler. The only state an instance holds is the
    /// two filter fields below.
    /// </summary>
    class Item : DownInfoHandler
    {

        /// <summary>
        /// GetItems copies this into the settings row's "单据状态" column, leaving it out when it is
        /// empty or equal to "全部". Only GetItems reads it.
        /// </summary>
        public string Item_State = string.Empty;
        /// <summary>
        /// GetItems copies this into "单据名称" whenever it is non-empty.
        /// </summary>
        public string Item_StateName = string.Empty;

        /// <summary>
        /// Builds the DLL path from IOCtrl.GetDllFilePath plus dllName, finds the class and creates
        /// one instance of it. It returns the public method of that name. When the class is not
        /// found, both out values stay null and the result is null. When the class has no such
        /// public method, only the result is null. Callers keep ver and classObj so that later
        /// lookups and calls reach the same instance.
        /// </summary>
        private System.Reflection.MethodInfo GetDllMethod(string className, string methodName,string dllName, out System.Type ver, out object classObj)
        {
            ver = null;
            classObj = null;

            //加载dll
            string filePath = IOCtrl.GetDllFilePath() + dllName;
            ver = GetTypeByClassName(filePath, className);
            System.Reflection.MethodInfo methInfo = null;
            if (ver != null)
            {
                // Activator.CreateInstance needs a public parameterless constructor. The instance
                // created here is the one that every later Invoke in the calling operation uses.
                classObj = Activator.CreateInstance(ver);
                // Type.GetMethod with only a name throws AmbiguousMatchException if the class has
                // overloads of that name.
                methInfo = ver.GetMethod(methodName);
            }
            return methInfo;
        }

        /// <summary>
        /// Looks up a method on a Type the overload above has already loaded, so no new instance is
        /// created. It returns null for a null Type or a missing method.
        /// </summary>
        private System.Reflection.MethodInfo GetDllMethod(string methodName, System.Type ver)
        {
            System.Reflection.MethodInfo methInfo = null;
            if (ver != null)
            {
                methInfo = ver.GetMethod(methodName);
            }
            return methInfo;
        }

        /// <summary>
        /// Loads the assembly from filePath and returns the first type whose simple Name equals
        /// className, ignoring its namespace. If two namespaces hold the same class name, the
        /// GetTypes order decides which one wins.
        /// </summary>
        private static Type GetTypeByClassName(string filePath, string className)
        {
            Type type = null;
            try
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom(filePath);
                foreach (Type t in assembly.GetTypes())
                {
                    if (t.Name == className)
                    {
                        type = t;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures while loading the assembly or enumerating its types are written to
                // rundebug.log beside the executable, and the method returns null instead of
                // throwing.
                DortaRo.Common.Log.WriteLogs(
                        "", "", "",
                        string.Format("类获取:{0}{1}{2}", filePath, className, ex.ToString())
                        , System.Windows.Forms.Application.StartupPath + "\\rundebug.log",
                        false);
            }
            return type;
        }

        /// <summary>
        /// 检查配置的电商平台是否存在
        /// </summary>
        /// <param name="shopInfo"></param>
        /// <returns></returns>
        private string CheckErr(ShopInfo shopInfo)
        {
            // Returns an empty string when every check passes, otherwise the message from the
            // first check that fails. The checks run in the order Key1, DllName, file existence.
            // For example, an empty Key1 reports only the authorization message even if the DLL is
            // also missing.
            string ret = "";
            // The path is built before DllName is checked. With an empty DllName it is just the
            // DLL directory, but that case is caught by the DllName test before File.Exists runs.
            string filePath = IOCtrl.GetDllFilePath() + shopInfo.DllName;
            //授权检测
            if (string.IsNullOrEmpty(shopInfo.Key1))
                ret = "授权码为空!";
            else
                if (string.IsNullOrEmpty(shopInfo.DllName))
                    ret = string.Format("[{0}]平台服务端配置错误!", shopInfo.Platform);
                else
                    if (!System.IO.File.Exists(filePath))
                        ret = string.Format("[{0}]文件不存在!", filePath);
            return ret;
        }

        /// <summary>
        /// 初始化实体
        /// </summary>
        /// <returns></returns>
        private DataRow ItemOpInitDr(ShopInfo shopInfo)
        {
            // Starts from the template row returned by BaseClass.GetSysDr. Every column set below
            // must exist in that template, or the indexer throws.
            DataRow dr = BaseClass.GetSysDr();
            // Drops the last character of the configured database name. An empty name would make
            // Substring throw ArgumentOutOfRangeException.
            dr["主帐号"] = wfp.classlibrary.WFPConfig.getDBname().Substring(0, wfp.classlibrary.WFPConfig.getDBname().Length - 1);
            dr["主帐号密码"] = shopInfo.accountPwd;
            dr["服务器"] = shopInfo.server;
            dr["操作帐号"] = wfp.classlibrary.WFPConfig.LoginUsr;
            dr["key1"] = shopInfo.Key1;
            dr["key2"] = shopInfo.Key2;
            dr["key3"] = shopInfo.Key3;
            dr["key4"] = shopInfo.Key4;
            dr["key5"] = shopInfo.Key5;
            dr["key6"] = shopInfo.Key6;
            // The time window runs from six days before now up to now on the local clock, both
            // ends as yyyy-MM-dd HH:mm:ss text.
            dr["开始时间"] = DateTime.Now.AddDays(-6).ToString ("yyyy-MM-dd HH:mm:ss");
            dr["结束时间"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The row carries 类 "Trade", 方法 "GetTrade" and 操作类型 "同步商品" whichever operation later
            // uses it.
            dr["类"] = "Trade";
            dr["方法"] = "GetTrade";
            dr["文件"] = "";
            dr["店铺编号"] = shopInfo.Code;
            dr["平台类型"] = shopInfo.Platform;
            dr["操作类型"] = "同步商品";
            dr["同步方式"] = "增量";
            // 中转服务器 and RDS服务器 both take shopInfo.url_jump.
            dr["中转服务器"] = shopInfo.url_jump;
            dr["旺旺ID"] = shopInfo.Nick;
            dr["是否启用"] = shopInfo.isStartRDS;
            dr["是否激活"] = shopInfo.isDownOrder;
            dr["rdsid"] = shopInfo.Rdsid;
            dr["RDS服务器"] = shopInfo.url_jump;

            return dr;
        }

        /// <summary>
        /// 抛出消息
        /// </summary>
        /// <param name="msg"></param>
        private void SetMsg(string msg)
        {
            // Calls Progress with only the message text; every other argument is null or zero.
            this.Progress(null, 0, 0, msg, null, null, null, null);
        }

        /// <summary>
        /// 读取商品列表
        /// </summary>
        /// <param name="shopInfo"></param>
        /// <param name="errmsg"></param>
        /// <returns></returns>
        public DataSet GetItems(ShopInfo shopInfo, out string errmsg)
        {
            // When CheckErr fails, the method returns null and errmsg stays empty; the message
            // then goes out only through SetMsg.
            errmsg = string.Empty;

            string checkErr = this.CheckErr(shopInfo);
            if (!string.IsNullOrEmpty(checkErr))
            {
                this.SetMsg(checkErr);
                return null;
            }

            DataRow item = ItemOpInitDr(shopInfo);

            System.Type ver;
            object classObj;
            // Looks up Item.GetItems in the shop DLL. Unlike the batch operations, no ItemInit
            // call precedes it.
            System.Reflection.MethodInfo MethodInfo = GetDllMethod("Item", "GetItems",shopInfo.DllName, out ver, out classObj);

            if (Item_State != "全部" && !string.IsNullOrEmpty(Item_State))
                item["单据状态"] = Item_State;

            if (!string.IsNullOrEmpty(Item_StateName))
                item["单据名称"] = Item_StateName;


            string empGuid = DortaRo.Common.Md5.getGUID();
            string strErrorMessage = string.Empty;
            // The DLL method fixes the argument order: settings row, a fresh GUID, a false flag,
            // an error-message slot, then checkErr. checkErr is empty here because the check
            // passed.
            object[] objs = new object[5] { item, empGuid, false, strErrorMessage, checkErr };
            DataSet dsData = (DataSet)MethodInfo.Invoke(classObj, objs); //调用方法

            // Invoke copies ref and out values back into objs, so objs[4] holds any error text the
            // DLL method set there, and that text becomes errmsg.
            if (objs[4] != null)
            {
                errmsg = objs[4].ToString();
            }

            // A null DataSet from the DLL is passed straight through. Otherwise the first table
            // goes to BaseClass.UpdataDataTableCol, so a non-null result must hold at least one
            // table.
            if (dsData == null) return dsData;
            //处理列表
            BaseClass.UpdataDataTableCol(dsData.Tables[0]);

            return dsData;
        }

        /// <summary>
        /// 批量更新库存
        /// </summary>
        /// <param name="shopInfo"></param>
        /// <param name="ds_goods"></param>
        /// <returns></returns>
        public DataTable UpdateStore(ShopInfo shopInfo, DataTable ds_goods)
        {
            // Returns null when CheckErr fails. Otherwise checkErr starts empty and is threaded
            // through every DLL call below.
            string checkErr = this.CheckErr(shopInfo);
            if (!string.IsNullOrEmpty(checkErr))
            {
                this.SetMsg(checkErr);
                return null;
            }

            DataRow item = ItemOpInitDr(shopInfo);
            System.Type ver;
            object classObj;
            // ItemInit on AutoUpDownFrame is called first with the settings row and a new GUID.
            // UpSku_Piliang and UpItemSku are then looked up on the same Type and invoked on the
            // same classObj.
            System.Reflection.MethodInfo MethodInfo = GetDllMethod("AutoUpDownFrame", "ItemInit", shopInfo.DllName, out ver, out classObj);
            object[] objs = new object[2] { item, DortaRo.Common.Md5.getGUID() };

            MethodInfo.Invoke(classObj, objs); //调用方法

            DataSet gds = new DataSet();
            // A DataTable can belong to only one DataSet, so ds_goods must not already be in
            // another one, or Tables.Add throws ArgumentException.
            gds.Tables.Add(ds_goods);

            MethodInfo = GetDllMethod("UpSku_Piliang", ver);
            objs = new object[] { gds, checkErr };

            // The batch call runs on the whole table first. If it returns a non-empty string, the
            // method ends here: changes are accepted and no per-row calls are made.
            string etr = (string)MethodInfo.Invoke(classObj, objs); //调用方法
            if (!string.IsNullOrEmpty(etr))
            {
                ds_goods.AcceptChanges();
                return ds_goods;
            }

            MethodInfo = GetDllMethod("UpItemSku", ver);


            // Only rows whose 选择 column reads as "True" get a DLL call. The other rows are skipped
            // but still pass through AcceptChanges.
            int count = ds_goods.Rows.Count;
            // flag counts the selected rows reached so far, including those skipped for empty
            // stock.
            int flag = 0;
            int i = 0;
            while (i < count)
            {
                string result = "";
                DataRow dr = ds_goods.Rows[i];
                var picStore = dr["图片库存"].ToString();
                if (ds_goods.Rows[i]["选择"].ToString() == "True")
                {
                    // Progress is flag times 100 over the number of selected rows, using integer
                    // maths. With 3 selected rows the values are 33, 66 and 100. DataTable.Compute
                    // recounts the total for each selected row.
                    int allCount = Convert.ToInt32(ds_goods.Compute("Count([选择])", " 选择='True'"));
                    flag++;
                    var cent = flag * 100 / allCount;
                    this.UpdateGoods(string.Format("[更新宝贝]条形码:{2} 第{0}/{1}条", flag, ds_goods.Compute("Count([选择])", " 选择='True'"), dr["条形码"]), cent.ToString());
                    // A selected row with an empty 图片库存 gets an error note and no DLL call. i is
                    // advanced here because continue skips the increment at the end of the loop.
                    if (string.IsNullOrEmpty(picStore))
                    {
                        ds_goods.Rows[i]["操作结果"] = "图片库存不能为空";
                        i++;
                        continue;
                    }

                    objs = new object[] { dr, checkErr };
                    result = (string)MethodInfo.Invoke(classObj, objs);
                    // UpItemSku can rewrite objs[1]. A null becomes an empty string, and the value
                    // carries into the next row's call as checkErr.
                    if (objs[1] == null)
                    {
                        objs[1] = "";
                        checkErr = "";
                    }
                    else
                        checkErr = objs[1].ToString();


                    if (result == null)
                        result = "";
                    // The DLL message is prefixed only when neither string contains the other.
                    // With checkErr "A" and result "B", the stored text is "[A]B". An empty
                    // checkErr always matches, so the result is then stored unchanged.
                    if (!(result.Contains(checkErr) || checkErr.Contains(result)))
                    {
                        result = "[" + checkErr + "]" + result;
                        ds_goods.Rows[i]["操作结果"] = result;
                    }
                    else
                    {
                        ds_goods.Rows[i]["操作结果"] = result;
                    }
                }
                // Changes are accepted after every row, so the returned table has no pending row
                // states.
                ds_goods.AcceptChanges();
                i++;
            }

            return ds_goods;
        }

        /// <summary>
        /// 宝贝下架
        /// </summary>
        /// <param name="shopInfo"></param>
        /// <param name="ds_goods"></param>
        /// <returns></returns>
        public DataTable DeListing(ShopInfo shopInfo, DataTable ds_goods)
        {
            // Follows the same flow as UpdateStore without the batch call: ItemInit runs first,
            // then DownItemInformation runs once for each selected row.
            string checkErr = this.CheckErr(shopInfo);
            if (!string.IsNullOrEmpty(checkErr))
            {
                this.SetMsg(checkErr);
                return null;
            }

            DataRow item = ItemOpInitDr(shopInfo);
            System.Type ver;
            object classObj;
            System.Reflection.MethodInfo methodInfo = GetDllMethod("AutoUpDownFrame", "ItemInit", shopInfo.DllName, out ver, out classObj);

            object[] objs = new object[2] { item, DortaRo.Common.Md5.getGUID() };
            methodInfo.Invoke(classObj, objs);


            methodInfo = GetDllMethod("DownItemInformation", ver);
            int flag = 0;
            // There is no stock check here. Every selected row goes to the DLL, and results are
            // merged with checkErr as in UpdateStore, including the same progress calculation.
            for (int i = 0; i < ds_goods.Rows.Count; i++)
            {
                string result = "";
                DataRow dr = ds_goods.Rows[i];
                if (ds_goods.Rows[i]["选择"].ToString() == "True")
                {
                    int allCount = Convert.ToInt32(ds_goods.Compute("Count([选择])", " 选择='True'"));
                    flag++;
                    var cent = flag * 100 / allCount;
                    this.UpdateGoods(string.Format("[下架]条形码:{2} 第{0}/{1}条", flag, ds_goods.Compute("Count([选择])", " 选择='True'"), dr["条形码"]), cent.ToString());

                    objs = new object[] { dr, checkErr };
                    result = (string)methodInfo.Invoke(classObj, objs);
                    if (objs[1] == null)
                    {
                        objs[1] = "";
                        checkErr = "";
                    }
                    else
                        checkErr = objs[1].ToString();

                    if (result == null)
                        result = "";
                    if (!(result.Contains(checkErr) || checkErr.Contains(result)))
                    {
                        result = "[" + checkErr + "]" + result;
                        ds_goods.Rows[i]["操作结果"] = result;
                    }
                    else
                    {
                        ds_goods.Rows[i]["操作结果"] = result;
                    }
                }
            }

            // Unlike UpdateStore, AcceptChanges runs once, after the loop.
            ds_goods.AcceptChanges();
            return ds_goods;
        }

        /// <summary>
        /// 宝贝上架
        /// </summary>
        /// <param name="shopInfo"></param>
        /// <param name="ds_goods"></param>
        /// <returns></returns>
        public DataTable Listing(ShopInfo shopInfo, DataTable ds_goods)
        {
            // Uses the same setup as DeListing but calls ItemInformation for each selected row.
            string checkErr = this.CheckErr(shopInfo);
            if (!string.IsNullOrEmpty(checkErr))
            {
                this.SetMsg(checkErr);
                return null;
            }

            DataRow item = ItemOpInitDr(shopInfo);
            System.Type ver;
            object classObj;
            System.Reflection.MethodInfo methodInfo = GetDllMethod("AutoUpDownFrame", "ItemInit", shopInfo.DllName, out ver, out classObj);

            object[] objs = new object[2] { item, DortaRo.Common.Md5.getGUID() };
            methodInfo.Invoke(classObj, objs);

            methodInfo = GetDllMethod("ItemInformation", ver);
            int flag = 0;
            for (int i = 0; i < ds_goods.Rows.Count; i++)
            {
                string result = "";
                DataRow dr = ds_goods.Rows[i];
                var picStore = dr["图片库存"].ToString();
                if (ds_goods.Rows[i]["选择"].ToString() == "True")
                {
                    int allCount = Convert.ToInt32(ds_goods.Compute("Count([选择])", " 选择='True'"));
                    flag++;
                    var cent = flag * 100 / allCount;
                    this.UpdateGoods(string.Format("[上架]条形码:{2} 第{0}/{1}条", flag, ds_goods.Compute("Count([选择])", " 选择='True'"), dr["条形码"]), cent.ToString());
                    // Selected rows whose 图片库存 is empty or exactly "0" are marked and skipped
                    // without a DLL call. Any other text, including a negative number, is sent on.
                    if (string.IsNullOrEmpty(picStore))
                    {
                        ds_goods.Rows[i]["操作结果"] = "上架库存不能为空";
                        continue;
                    }
                    if (picStore == "0")
                    {
                        ds_goods.Rows[i]["操作结果"] = "上架库存不能为0";
                        continue;
                    }

                    objs = new object[] { dr, checkErr };
                    result = (string)methodInfo.Invoke(classObj, objs);
                    if (objs[1] == null)
                    {
                        objs[1] = "";
                        checkErr = "";
                    }
                    else
                        checkErr = objs[1].ToString();

                    if (result == null)
                        result = "";
                    if (!(result.Contains(checkErr) || checkErr.Contains(result)))
                    {
                        result = "[" + checkErr + "]" + result;
                        ds_goods.Rows[i]["操作结果"] = result;
                    }
                    else
                    {
                        ds_goods.Rows[i]["操作结果"] = result;
                    }
                }
            }

            ds_goods.AcceptChanges();
            return ds_goods;
        }

        /// <summary>
        /// Copies sys_good sorted by 条形码 ascending, appends the comparison columns and hands the
        /// copy to ProductCheck_Do as the system side. sys_good itself is unchanged because
        /// DataView.ToTable builds a new table. sys_good must not already have any of the added
        /// column names, or Columns.Add throws DuplicateNameException.
        /// </summary>
        public DataTable ProductCheck(DataTable sys_good, DataTable web_good)
        {
            DataTable dtt = new DataTable("goodInfo");
            System.Data.DataView dv = new System.Data.DataView(sys_good);
            dv.Sort = "条形码 ASC";
            dtt = dv.ToTable();
            dtt.Columns.Add(new DataColumn("选择", typeof(bool)));
            dtt.Columns.Add(new DataColumn("网店产品名称", typeof(string)));
            dtt.Columns.Add(new DataColumn("网店库存", typeof(string)));
            dtt.Columns.Add(new DataColumn("网店产品状态", typeof(string)));
            dtt.Columns.Add(new DataColumn("状态比较", typeof(string)));
            dtt.Columns.Add(new DataColumn("操作类型", typeof(string)));
            dtt.Columns.Add(new DataColumn("商品id", typeof(string)));
            dtt.Columns.Add(new DataColumn("是否主产品", typeof(string)));
            dtt.Columns.Add(new DataColumn("商品属性", typeof(string)));
            dtt.Columns.Add(new DataColumn("子产品存在", typeof(string)));
            dtt.Columns.Add(new DataColumn("操作结果", typeof(string)));
            dtt.Columns.Add(new DataColumn("规格", typeof(string)));
            dtt.Columns.Add(new DataColumn("check", typeof(string)));
            dtt.Columns.Add(new DataColumn("上架日期", typeof(string)));
            dtt.Columns.Add(new DataColumn("下架日期", typeof(string)));
            dtt.Columns.Add(new DataColumn("商品数字id", typeof(string)));
            dtt.Columns.Add(new DataColumn("主商家编号", typeof(string)));
            dtt.Columns.Add(new DataColumn("最小下架数量", typeof(string)));
            dtt.Columns.Add(new DataColumn("上架百分比", typeof(string)));
            dtt.Columns.Add(new DataColumn("上次更新数量", typeof(string)));
            return ProductCheck_Do(dtt, web_good);
        }
        /// <summary>
        /// Builds one output row for each web_good row, in web_good order, using sys_good's schema.
        /// System rows with no matching web barcode produce no output. The schema must already hold
        /// the columns written here, including 原图片库存, 店铺销售价 and 软件销售价.
        /// </summary>
        public DataTable ProductCheck_Do(DataTable sys_good, DataTable web_good)
        {
            DataTable OPGood = new DataTable("OPGood");
            // Clone copies the columns and constraints but no rows.
            OPGood = sys_good.Clone();
            try
            {
                // Records non-empty web barcodes already seen, so later rows with the same barcode
                // get the duplicate prefix. The default comparer is case-sensitive, even though
                // matching against the system side is not.
                Dictionary<string, int> dicBarCode = new Dictionary<string, int>();
                foreach (DataRow web_dr in web_good.Rows)
                {
                    // Numeric web prices are rewritten in web_good itself with three decimals, so
                    // "12.5" becomes "12.500". This matches the format applied to 软件销售价 below.
                    if (web_dr["销售价格"] != null && web_dr["销售价格"] != System.DBNull.Value && web_dr["销售价格"].ToString() != "")
                    {
                        // A non-numeric price is kept as it is.
                        double web_price;
                        if (double.TryParse(web_dr["销售价格"].ToString(), out web_price))
                            web_dr["销售价格"] = web_price.ToString("0.000");
                    }


                    DataRow OPdr = OPGood.NewRow();
                    OPdr["网店产品名称"] = web_dr["品名"];
                    OPdr["网店库存"] = web_dr["库存数量"];
                    OPdr["网店产品状态"] = web_dr["产品所属"];
                    OPdr["商品id"] = web_dr["商品id"];
                    OPdr["是否主产品"] = web_dr["是否主产品"];
                    OPdr["商品属性"] = web_dr["商品属性"];
                    OPdr["子产品存在"] = web_dr["子产品存在"];
                    OPdr["规格"] = web_dr["规格"];
                    OPdr["上架日期"] = web_dr["上架日期"];
                    OPdr["下架日期"] = web_dr["下架日期"];
                    OPdr["商品数字id"] = web_dr["商品数字id"];
                    OPdr["主商家编号"] = web_dr["主商家编码"];
                    OPdr["条形码"] = web_dr["条形码"];
                    OPdr["店铺销售价"] = web_dr["销售价格"];
                    // int.TryParse leaves web_store at 0 for empty or non-numeric stock.
                    string bar_web = web_dr["条形码"].ToString();
                    int web_store = 0;
                    int.TryParse(web_dr["库存数量"].ToString(), out web_store);
                    string web_product = web_dr["产品所属"].ToString();
                    bool dr_is_exist = false;
                    // Scans every system row for each web row. Because of the break, only the
                    // first barcode match is used.
                    foreach (DataRow sys_dr in sys_good.Rows)
                    {
                        if (sys_dr["软件销售价"] != System.DBNull.Value && sys_dr["软件销售价"].ToString() != "" && sys_dr["软件销售价"] != null)
                        {
                            sys_dr["软件销售价"] = System.Convert.ToDouble(sys_dr["软件销售价"]).ToString("0.000");
                        }


                        // Unparseable system stock counts as 0 and does not throw.
                        int sys_store = 0;
                        int.TryParse(sys_dr["图片库存"].ToString(), out sys_store);
                        string bar_sys = sys_dr["条形码"].ToString();
                        // Barcodes match case-insensitively through ToLower. An empty web barcode
                        // also matches an empty system barcode.
                        if (bar_web.ToLower() == bar_sys.ToLower())
                        {
                            OPdr["软件销售价"] = sys_dr["软件销售价"];
                            OPdr["原图片库存"] = sys_dr["原图片库存"];
                            OPdr["品名"] = sys_dr["品名"];
                            OPdr["产品分类"] = sys_dr["产品分类"];
                            OPdr["图片库存"] = sys_dr["图片库存"];
                            // On a match, the system 上架日期 replaces the web value copied above.
                            OPdr["上架日期"] = sys_dr["上架日期"];

                            // For 出售中, the four branches cover every pair of stock values. System
                            // 5 and web 3 gives 更新数量, and system 0 and web 2 gives 下架. When both
                            // are 0 or below, the result is 下架 only for a row whose 是否主产品 is 是,
                            // and 无需操作 otherwise.
                            if (web_product == "出售中")
                            {
                                if (sys_store <= 0 && web_store <= 0)
                                {
                                    if (!string.IsNullOrEmpty(web_dr["是否主产品"].ToString()) && web_dr["是否主产品"].ToString() == "是")
                                    {
                                        OPdr["状态比较"] = "已经售完,尚未下架";
                                        OPdr["操作类型"] = "下架";
                                    }
                                    else
                                    {
                                        OPdr["状态比较"] = "多规格产品，单品售完！无需操作。";
                                        OPdr["操作类型"] = "无需操作";

                                    }

                                }
                                else if (sys_store <= 0 && web_store >= 1)
                                {
                                    OPdr["状态比较"] = "已经出售完！尚未下架";
                                    OPdr["操作类型"] = "下架";
                                }
                                else if (sys_store != web_store && sys_store > 0)
                                {
                                    OPdr["状态比较"] = "数量可更新";
                                    OPdr["操作类型"] = "更新数量";
                                }
                                else if (sys_store == web_store && sys_store > 0)
                                {
                                    OPdr["状态比较"] = "网店数量和库存数量相等,无需操作";
                                    OPdr["操作类型"] = "无需操作";
                                }
                            }
                            else if (web_product == "仓库中")
                            {
                                // For 仓库中 only the system stock matters: a positive value suggests
                                // listing, and zero or negative needs no action.
                                if (sys_store > 0)
                                {
                                    OPdr["状态比较"] = "已经下架！尚未出售完";
                                    OPdr["操作类型"] = "上架---上架之前会更新网店数量！";
                                }
                                else if (sys_store < 0)
                                {
                                    OPdr["状态比较"] = "已经下架！已经出售完！";
                                    OPdr["操作类型"] = "无需操作！";
                                }
                                else if (sys_store == 0)
                                {
                                    OPdr["状态比较"] = "已经下架！已经出售完！";
                                    OPdr["操作类型"] = "无需操作！";
                                }
                            
                            }
                            else
                            {
                                // Any other web status compares only the two stock values.
                                if (sys_store != web_store)
                                {
                                    OPdr["状态比较"] = "可以更新库存数量！";
                                    OPdr["操作类型"] = "更新库存！或进行上架下架操作！";
                                }
                                else if (sys_store == web_store)
                                {
                                    OPdr["状态比较"] = "后台库存与软件库存一致！";
                                    OPdr["操作类型"] = "无需更新操作！或进行上架下架操作！";
                                }
                            }
                            dr_is_exist = true;
                            break;
                        }
                    }
                    // A barcode already in dicBarCode gets the duplicate marker in front of
                    // whatever status was set, matched or not. For example, a second web row with
                    // a matched barcode keeps its stock status, with "[条形码重复]" in front. An empty
                    // barcode is never added, so it never takes this branch.
                    if (dicBarCode.ContainsKey (bar_web))
                    {
                        if (!dr_is_exist)
                        {
                            if (!string.IsNullOrEmpty(bar_web))
                            {
                                OPdr["状态比较"] = "系统条形码未找到与之匹配的商品！";
                                OPdr["操作类型"] = "无提示";
                            }
                            else if (string.IsNullOrEmpty(bar_web))
                            {
                                OPdr["状态比较"] = "无条形码产品,不记入软件";
                                OPdr["操作类型"] = "无提示";
                            }
                        }
                        OPdr["状态比较"] = "[条形码重复]" + OPdr["状态比较"];
                    }
                    else
                    {
                        if (!dr_is_exist)
                        {
                            if (!string.IsNullOrEmpty(bar_web))
                            {
                                OPdr["状态比较"] = "系统条形码未找到与之匹配的商品！";
                                OPdr["操作类型"] = "无提示";
                                // A barcode is recorded on its first appearance whether or not it
                                // matched, so only the first web row carrying it stays unmarked.
                                dicBarCode.Add(bar_web, 0);
                            }
                            else if (string.IsNullOrEmpty(bar_web))
                            {
                                OPdr["状态比较"] = "无条形码产品,不记入软件";
                                OPdr["操作类型"] = "无提示";
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(bar_web))
                            {
                                dicBarCode.Add(bar_web, 0);
                            }
                            else if (string.IsNullOrEmpty(bar_web))
                            {
                                // A web row with an empty barcode that matched an empty system
                                // barcode has its stock status replaced here, while the system
                                // columns copied on the match stay in the row.
                                OPdr["状态比较"] = "无条形码产品,不记入软件";
                                OPdr["操作类型"] = "无提示";
                            }
                        }

                 
                    }
                    OPGood.Rows.Add(OPdr);
                }

            }
            catch (Exception ex)
            {
                // Any exception stops the loop. It is logged to 条形码匹配bug.log beside the
                // executable, and OPGood is returned with the rows added before the failure.
                string err = ex.ToString();
                DortaRo.Common.Log.WriteLogs(
                      "", "", "",
                      err
                      , System.Windows.Forms.Application.StartupPath + "\\条形码匹配bug.log",
                      false);

            }
            return OPGood;
        }
        /// <summary>
        /// 自动上下架
        /// </summary>
        /// <param name="shopInfo"></param>
        /// <param name="ds_goods"></param>
        /// <returns></returns>
        public DataSet AutoUpDown(ShopInfo shopInfo, DataSet ds_goods)
        {
            DataSet retDs = new DataSet();

            // A null input gives an empty DataSet, while a failed CheckErr gives null, so callers
            // see two different kinds of empty result.
            if (ds_goods == null)
                return retDs;

            string checkErr = "";
            checkErr = this.CheckErr(shopInfo);
            if (!string.IsNullOrEmpty(checkErr))
            {
                this.SetMsg(checkErr);
                return null;
            }



            try
            {
                DataRow drv;
                // The row from GetSysDr is replaced at once by the row from ItemOpInitDr, which
                // builds its own template.
                drv = BaseClass.GetSysDr();

                drv = ItemOpInitDr(shopInfo);
                // This GUID goes to UpdateUpDownInfo; ItemInit receives a separate fresh GUID.
                string guid = DortaRo.Common.Md5.getGUID();

                string strErrorMessage = string.Empty;
                System.Type ver;
                object classObj;
                System.Reflection.MethodInfo MethodInfo = GetDllMethod("AutoUpDownFrame", "ItemInit", shopInfo.DllName, out ver, out classObj);
                object[] objs = new object[] { drv, DortaRo.Common.Md5.getGUID() };

                MethodInfo.Invoke(classObj, objs); //调用方法

                MethodInfo = GetDllMethod("UpdateUpDownInfo", ver);
                // UpdateUpDownInfo receives the settings row, the caller's DataSet, the GUID, an
                // error slot and checkErr. Values the DLL writes back into objs are not read here.
                objs = new object[] { drv, ds_goods, guid, strErrorMessage, checkErr };

                // A null return from the DLL makes the method return null.
                retDs = (DataSet)MethodInfo.Invoke(classObj, objs); //调用方法
            }
            catch (Exception ex)
            {
                // Any exception, including one from invoking a method that was not found in the
                // DLL, is logged to its own file beside the executable. The method then returns
                // whatever retDs held at that point, normally the empty DataSet created at the
                // start.
                string strMessage = ex.ToString();
                DortaRo.Common.Log.WriteLogs(
                      "", "", "",
                      strMessage
                      , System.Windows.Forms.Application.StartupPath + "\\数据同步平台自动上下架bug2.log",
                      false);
            }

            return retDs;
        }
    }
}
