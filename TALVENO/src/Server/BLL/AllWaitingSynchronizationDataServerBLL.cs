/*
 * Passes each synchronization request from the server business layer to
 * AllWaitingSynchronizationDataServerDAL and hands back the DataSet it returns. Nearly every
 * public method follows the same path: create a new DAL object, call its method of the same name
 * with the arguments unchanged, copy the DAL's err string into Err, then return the result.
 * GetUSR_T0904_60 and GetUSR_T0904_58 work differently. Before the call, they gather the first
 * table of several DataSets into one multi-table DataSet with fixed names. The only state kept
 * between calls is the err and ds1 fields, and each call overwrites them, so Err describes only
 * the most recent call.
 */
using System.Data;
using TALVENO.Server.DAL;

namespace TALVENO.Server.BLL
{
    /// <summary>
    /// The only fields are err and ds1, and a DAL object is created for each call and dropped when
    /// the method returns. An instance can therefore be reused for any number of calls in any
    /// order.
    /// </summary>
    public class AllWaitingSynchronizationDataServerBLL
    {
        /// <summary>
        /// Starts as an empty string and is replaced after every successful DAL call by whatever
        /// string that DAL reported. Check Err immediately after each call, not after a batch of
        /// calls.
        /// </summary>
        string err = "";
        /// <summary>
        /// Holds the DataSet most recently returned by a method. The empty DataSet created here is
        /// replaced by the first call. Because each call reassigns the field rather than changing
        /// the DataSet, DataSets already handed to callers are not touched by later calls.
        /// </summary>
        DataSet ds1 = new DataSet();
        /// <summary>
        /// 错误信息
        /// </summary>
        public string Err
        {
            // The setter is public, so callers can clear or overwrite the message. Each method
            // here also uses it to copy the DAL's err.
            set { err = value; }
            get { return this.err; }
        }

        #region 同步导入数据
        /// <summary>
        /// 代理人信息查询
        /// </summary>
        public DataSet GetUSR_T0904_02(DataSet myst1)
        {
            // Creating a new DAL for each call means the err read two lines below belongs to this
            // call's DAL alone.
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            // myst1 is passed on unchanged. This layer neither checks it nor inspects the returned
            // DataSet, so a null or empty result reaches the caller as is.
            ds1 = allwaitdal.GetUSR_T0904_02(myst1);
            // Err is copied only after the DAL call returns. If that call throws, nothing here
            // catches the exception: it propagates to the caller and Err keeps the previous call's
            // message.
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 代理人信息查询详细视图
        /// </summary>
        public DataSet GetUSR_T0904_02_1(DataSet myst1)
        {
            // Same delegation as GetUSR_T0904_02, but it calls the DAL's _1 method, so the
            // returned tables come from that method, not from GetUSR_T0904_02.
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_02_1(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 代理人新建和修改
        /// </summary>
        public DataSet GetUSR_T0904_02_2(DataSet myst1)
        {
            // The summary speaks of creating and modifying, but this layer handles it like every
            // query: it forwards myst1 and returns whatever DataSet the DAL produces.
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_02_2(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 代理人代理区域查询
        /// </summary>
        public DataSet GetUSR_T0904_02_3(DataSet myst1)
        {
            // Uses the same one-argument pattern. The region-specific behaviour lives entirely in
            // the DAL method.
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_02_3(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 代理人客户查询
        /// </summary>
        public DataSet GetUSR_T0904_02_4(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_02_4(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 代理人订单查询
        /// </summary>
        public DataSet GetUSR_T0904_02_5(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_02_5(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 收款信息查询
        /// </summary>
        public DataSet GetUSR_T0904_04(DataSet myst1)
        {
            // Err is set from this call's DAL even when the returned DataSet is empty, so an empty
            // result alone does not show whether the call failed.
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_04(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 增加客户基本信息
        /// </summary>
        public DataSet GetUSR_T0904_06(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_06(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// Has no summary. It forwards to the DAL's GetUSR_T0904_06_1 in the same way as its
        /// neighbours.
        /// </summary>
        public DataSet GetUSR_T0904_06_1(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_06_1(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// Unlike the numbered methods, the DAL method used here is chosen by the objname string,
        /// which is passed on together with myst1. This layer does not check whether objname is
        /// empty or unknown.
        /// </summary>
        public DataSet GetDataSourceByObjname(string objname, DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetDataSourceByObjname(objname, myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 客户整体信息(分页)
        /// </summary>
        public DataSet GetUSR_T0904_08(DataSet myst1, int page, int num)
        {
            // page and num are forwarded without range checks, so zero or negative values reach
            // the DAL as given.
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_08(myst1, page, num);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 得到客户基础信息表格 不分页最大数
        /// </summary>
        public DataSet GetUSR_T0904_08_1(string maxrowver)
        {
            // maxrowver arrives as a string and is passed on as is. No DataSet is sent, so this
            // string is the DAL call's only input.
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_08_1(maxrowver);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 客户整体详细信息
        /// </summary>
        public DataSet GetUSR_T0904_08_2(DataSet myst1)
        {
            // Its summary is repeated on GetUSR_T0904_08_54, but the two call different DAL
            // methods.
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_08_2(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }
        /// <summary>
        /// Has no summary. It forwards myst1 to the DAL's GetUSR_T0904_08_52 and replaces ds1 like
        /// the other methods.
        /// </summary>
        public DataSet GetUSR_T0904_08_52(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_08_52(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 客户整体详细信息
        /// </summary>
        public DataSet GetUSR_T0904_08_54(DataSet myst1)
        {
            // Carries the same summary as GetUSR_T0904_08_2 but calls the DAL's separate
            // GetUSR_T0904_08_54, so the two are not interchangeable.
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_08_54(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }
        /// <summary>
        /// 客户负责人信息
        /// </summary>
        public DataSet GetUSR_T0904_08_3(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_08_3(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 客户所选产品设置
        /// </summary>
        public DataSet GetUSR_T0904_10(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_10(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }
        
        /// <summary>
        /// Has no summary. Apart from the DAL method it calls, it is the same as GetUSR_T0904_10.
        /// </summary>
        public DataSet GetUSR_T0904_56(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_56(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 品牌信息
        /// </summary>
        public DataSet GetUSR_T0904_12(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_12(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 品牌明细
        /// </summary>
        public DataSet GetUSR_T0904_14(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_14(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 品牌库存
        /// </summary>
        public DataSet GetUSR_T0904_16(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_16(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 区域信息
        /// </summary>
        public DataSet GetUSR_T0904_18(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_18(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// SellerNo 下一级区域类别
        /// </summary>
        public DataSet GetUSR_T0904_20(DataSet myst1)
        {
            // Takes myst1, unlike GetUSR_T0904_22, which takes no input at all.
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_20(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// SellerNo 第一级区域类别
        /// </summary>
        public DataSet GetUSR_T0904_22()
        {
            // No argument is passed, so the result depends only on what the DAL itself reads.
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_22();
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 查询导航菜单
        /// </summary>
        public DataSet GetUSR_T0904_24()
        {
            // Like GetUSR_T0904_22, this takes no input and still overwrites ds1 and Err.
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_24();
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 代理人产品库存
        /// </summary>
        public DataSet GetUSR_T0904_26(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_26(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 查询订单信息
        /// </summary>
        public DataSet GetUSR_T0904_28(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_28(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// USR_T0904_30
        /// </summary>
        public DataSet GetUSR_T0904_30(DataSet myst1)
        {
            // The summary only repeats the method's name, so what this returns can be learned only
            // from the DAL's GetUSR_T0904_30.
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_30(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// USR_T0904_32
        /// </summary>
        public DataSet GetUSR_T0904_32(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_32(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// USR_T0904_34
        /// </summary>
        public DataSet GetUSR_T0904_34(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_34(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// USR_T0904_36
        /// </summary>
        public DataSet GetUSR_T0904_36(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_36(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// USR_T0904_37
        /// </summary>
        public DataSet GetUSR_T0904_37(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_37(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// USR_T0904_38
        /// </summary>
        public DataSet GetUSR_T0904_38(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_38(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// GetUSR_T0904_39
        /// </summary>
        public DataSet GetUSR_T0904_39(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_39(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }


        /// <summary>
        /// Paged like GetUSR_T0904_08: page and num go to the DAL untouched.
        /// </summary>
        public DataSet GetUSR_T0904_40(DataSet myst1, int page, int num)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_40(myst1, page, num);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 查询订单信息，不分页，得最大数
        /// </summary>
        public DataSet GetUSR_T0904_40_1(string maxrowver)
        {
            // Unlike GetUSR_T0904_40, this takes only the maxrowver string, with no DataSet or
            // paging values.
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_40_1(maxrowver);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// Has no summary. It is paged in the same way as GetUSR_T0904_40 and GetUSR_T0904_08.
        /// </summary>
        public DataSet GetUSR_T0904_09(DataSet myst1, int page, int num)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_09(myst1, page, num);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 订单商品详细信息不分页，得最大数
        /// </summary>
        public DataSet GetUSR_T0904_09_1(string maxrowver)
        {
            // Pairs with GetUSR_T0904_09 the way GetUSR_T0904_40_1 pairs with GetUSR_T0904_40.
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_09_1(maxrowver);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 订单行商品详细信息
        /// </summary>
        public DataSet GetUSR_T0904_42(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_42(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 订单行商品详细信息
        /// </summary>
        public DataSet GetUSR_T0904_44(DataSet myst1)
        {
            // Shares its summary with GetUSR_T0904_42 yet forwards to the DAL's GetUSR_T0904_44.
            // Choose between them by method name, not by summary.
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_44(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// Has no summary. It follows the same single-DataSet delegation.
        /// </summary>
        public DataSet GetUSR_T0904_46(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_46(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 代理人销售查询
        /// </summary>
        public DataSet GetUSR_T0904_48(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_48(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 代理人区域订单查询
        /// </summary>       
        public DataSet GetUSR_T0904_50(DataSet myst1)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            ds1 = allwaitdal.GetUSR_T0904_50(myst1);
            this.Err = allwaitdal.err;
            return ds1;
        }

        /// <summary>
        /// 用户自定义信息表
        /// </summary>
        /// <param name="myst1">中心端要上传的自定义属性；1为键值对应的表；2到9同理</param>
        /// <returns>[SellerNo+";"+ProjCode+";"+TableName+";"+ColumnName]</returns>
        public DataSet GetUSR_T0904_60(DataSet myst, DataSet myst1, DataSet myst2, DataSet myst3, DataSet myst4, DataSet myst5, DataSet myst6, DataSet myst7, DataSet myst8, DataSet myst9)
        {
            // Every one of the ten arguments must be non-null and hold at least one table.
            // Otherwise Tables[0] fails while mydsin is being built, and the DAL is never called.
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            // mydsin gets exactly ten tables in a fixed order. Index 0 is the attribute table, and
            // indexes 1 to 9 are the key tables for attributes 1 to 9. The DAL receives these
            // positions and names.
            DataSet mydsin = new DataSet();
            // Copy is needed because a DataTable can belong to only one DataSet, and adding
            // myst.Tables[0] itself would throw while it still belongs to myst. Only the first
            // table of each argument is used; any further tables are ignored.
            mydsin.Tables.Add(myst.Tables[0].Copy());
            // Each table is renamed right after it is added, and this order matters. If the first
            // tables of myst and myst1 were both named T, adding the second copy before the first
            // was renamed would throw DuplicateNameException.
            mydsin.Tables[0].TableName = "自定义属性表";
            mydsin.Tables.Add(myst1.Tables[0].Copy());
            mydsin.Tables[1].TableName = "自定义属性1键值表";
            mydsin.Tables.Add(myst2.Tables[0].Copy());
            mydsin.Tables[2].TableName = "自定义属性2键值表";
            mydsin.Tables.Add(myst3.Tables[0].Copy());
            mydsin.Tables[3].TableName = "自定义属性3键值表";
            mydsin.Tables.Add(myst4.Tables[0].Copy());
            mydsin.Tables[4].TableName = "自定义属性4键值表";
            mydsin.Tables.Add(myst5.Tables[0].Copy());
            mydsin.Tables[5].TableName = "自定义属性5键值表";
            mydsin.Tables.Add(myst6.Tables[0].Copy());
            mydsin.Tables[6].TableName = "自定义属性6键值表";
            mydsin.Tables.Add(myst7.Tables[0].Copy());
            mydsin.Tables[7].TableName = "自定义属性7键值表";
            mydsin.Tables.Add(myst8.Tables[0].Copy());
            mydsin.Tables[8].TableName = "自定义属性8键值表";
            mydsin.Tables.Add(myst9.Tables[0].Copy());
            mydsin.Tables[9].TableName = "自定义属性9键值表";
            // A local DataSet is used here instead of ds1, so ds1 keeps the previous call's
            // result. The new DataSet created on this line is immediately replaced by the DAL's
            // return value.
            DataSet ds = new DataSet();
            ds = allwaitdal.GetUSR_T0904_60(mydsin);
            this.Err = allwaitdal.err;
            return ds;
        }

        /// <summary>
        /// 供应商手机端数据接收（产品、明细和库存）
        /// </summary>
        public DataSet GetUSR_T0904_58(DataSet myst1, DataSet myst11, DataSet myst111)
        {
            AllWaitingSynchronizationDataServerDAL allwaitdal = new AllWaitingSynchronizationDataServerDAL();
            // Packs the data the same way as GetUSR_T0904_60, but with three tables. The first
            // tables of myst1, myst11 and myst111 are copied in that order and renamed 产品信息, 产品明细
            // and 产品库存.
            DataSet mydsin = new DataSet();
            mydsin.Tables.Add(myst1.Tables[0].Copy());
            mydsin.Tables[0].TableName = "产品信息";
            mydsin.Tables.Add(myst11.Tables[0].Copy());
            mydsin.Tables[1].TableName = "产品明细";
            mydsin.Tables.Add(myst111.Tables[0].Copy());
            mydsin.Tables[2].TableName = "产品库存";
            // Unlike GetUSR_T0904_60, this method stores the result in the shared ds1 field before
            // returning it.
            ds1 = allwaitdal.GetUSR_T0904_58(mydsin);
            this.Err = allwaitdal.err;
            return ds1;
        }


        #endregion

    }
}
