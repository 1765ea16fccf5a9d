/*
 * Server-side data-access classes, plus a WinForms control that lists Excel print templates and
 * passes the chosen one to a business-layer object. Every DAL method follows one pattern: it puts
 * named entries into the inherited parm collection and/or assigns a DataSet to the inherited
 * updata, then calls WFP_SYS_ExeWTSelectSQLOut or WTSelectDataSet with a work table name. Both
 * must be filled before that call, because the executor receives nothing else. The control loads
 * the template list in its constructor and keeps the loaded table in dtList, so a combo box index
 * doubles as a row index for reading FileID when a button is clicked.
 */
namespace QualeNo.Server.DAL
{
    using TALVENO.Server.DAL;
    using System;
    using System.Data;
    using System.Collections.Generic;

    /// <summary>
    /// Order-printing queries and updates; most methods tag the call with the current login user
    /// under "WFPUSER" before running the given work table.
    /// </summary>
    public class WFPUSER_T0404ServerDAL : DataConnectionServerDAL
    {
        /// <summary>
        /// Sends the login user, the type and the query type as parameters, and the rows in
        /// dsUpList as updata, then returns whatever the executor yields.
        /// </summary>
        public DataSet SelectPrintOrderReady(string WorkTableName, DataSet dsUpList, string type, string selecttype)
        {
            parm.Add("WFPUSER", TALVENO.Helper.ZendazoPublic.loginuser);
            parm.Add("类型", type);
            parm.Add("查询类型", selecttype);

            updata = dsUpList;

            return WFP_SYS_ExeWTSelectSQLOut(WorkTableName);
        }
        /// <summary>
        /// Sets no parameters here, so the call runs with whatever parm and updata already hold.
        /// </summary>
        public DataSet SelectSummaryPreview(string WorkTableName)
        {
            return WFP_SYS_ExeWTSelectSQLOut(WorkTableName);
        }
        public DataSet ExternalPrint(string WorkTableName, DataSet dsUpList)
        {
            parm.Add("WFPUSER", TALVENO.Helper.ZendazoPublic.loginuser);
            updata = dsUpList;
            return WFP_SYS_ExeWTSelectSQLOut(WorkTableName);
        }

        public DataSet ExternalPrintCheck(string WorkTableName, DataSet orderNum)
        {
            parm.Add("WFPUSER", TALVENO.Helper.ZendazoPublic.loginuser);
            updata = orderNum;
            return WFP_SYS_ExeWTSelectSQLOut(WorkTableName);
        }

        public DataSet UpdatePrintStatus(string WorkTableName, string type, string ip, DataSet dsUpList)
        {
            parm.Add("WFPUSER",TALVENO.Helper.ZendazoPublic.loginuser);
            parm.Add("标记类型", type);
            parm.Add("IP地址",ip);
            updata = dsUpList;
            return WFP_SYS_ExeWTSelectSQLOut(WorkTableName);
        }

        /// <summary>
        /// Assigns the caller's dictionary to parm instead of adding to it, so any entries added
        /// earlier are replaced, and later Add calls go into the caller's own dictionary.
        /// </summary>
        public DataSet CommonMethodForSelectOrUpdate(string WorkTableName, Dictionary<string,string> MyParma, DataSet dsUpList) 
        {
            // This empty DataSet is overwritten by the executor's result.
            DataSet result = new DataSet();
            parm = MyParma;
            updata = dsUpList;
            result = WFP_SYS_ExeWTSelectSQLOut(WorkTableName);
            return result;
        }

        /// <summary>
        /// Unlike its neighbours, this does not add "WFPUSER"; only the order number, express
        /// number and IP are sent.
        /// </summary>
        public DataSet UpdateExpressNum(string WorkTableName, string orderNum, string ExpressNum,string ip)
        {
            parm.Add("订单编号", orderNum);
            parm.Add("快递单号", ExpressNum);
            parm.Add("IP地址", ip);
            return WFP_SYS_ExeWTSelectSQLOut(WorkTableName);
        }

        /// <summary>
        /// Runs through WTSelectDataSet and discards the result; the caller gets no return value.
        /// </summary>
        public void UpdateInternalNotesByOrderNumber(string WorkTableName, string OrderNumber, string OldNotesTxt, string InternalNotesTxt, string ip)
        {
            parm.Add("WFPUSER", TALVENO.Helper.ZendazoPublic.loginuser);
            parm.Add("订单编号", OrderNumber);
            parm.Add("IP地址", ip);
            parm.Add("旧便签内容", OldNotesTxt);
            parm.Add("新内部便签", InternalNotesTxt);
            WTSelectDataSet(WorkTableName);
        }

        /// <summary>
        /// The ched string is passed through unchanged as the "是否更新" flag.
        /// </summary>
        public DataSet CalculateSingleNumber(string ched, string WorkTableName, DataSet dstUp) 
        {
            parm.Add("WFPUSER", TALVENO.Helper.ZendazoPublic.loginuser);
            parm.Add("是否更新", ched);

            updata = dstUp;

            DataSet dt = WFP_SYS_ExeWTSelectSQLOut(WorkTableName);

            return dt;
        }

        /// <summary>
        /// Parses a packed parameter string into parm, adds an assembly version entry, and sends dt
        /// as the single table of updata. Any exception raised inside the try block is caught, its
        /// message goes into err, and an empty DataSet is returned.
        /// </summary>
        public DataSet SelectOrderListByParm(string WorkTableName, string parm1, DataTable dt)
        {
            DataSet st = new DataSet();

            // A table with no columns gets an "订单编号" column. The column is added to the caller's
            // own dt, not to a copy.
            if (dt.Columns.Count < 1)
            {
                DataColumn dc1 = new DataColumn();
                dc1.ColumnName = "订单编号";
                dt.Columns.Add(dc1);
            }
            // A copy is added because a DataTable can belong to only one DataSet; adding dt itself
            // would throw if it already had an owner.
            st.Tables.Add(dt.Copy());

            DataSet myst = new DataSet();
            try
            {
                // Pairs are separated by "[##]", which is first turned into '╬' so a
                // single-character split works. A '╬' already present in parm1 splits there as
                // well.
                string pm = parm1.Replace("[##]", "╬");
                string[] arrstr = pm.Split(new char[] { '╬' });
                foreach (string s in arrstr)
                {
                    // Empty segments, for example from a trailing "[##]", are skipped.
                    if (s != "")
                    {
                        // Single quotes are stripped before the key and value are split on commas.
                        pm = s.Replace("'", "");
                        string[] arrstr1 = pm.Split(new char[] { ',' });
                        // Example: "a,1" yields key "a" and value "1". Within the try block, a
                        // duplicate key throws from parm.Add and ends up in err.
                        if (arrstr1.Length == 2)
                            parm.Add(arrstr1[0], arrstr1[1]);
                        else
                        {
                            string fe = "";
                            // Everything after the first comma is joined back together. For
                            // example, "b,x,y" yields key "b" and value "x,y". A segment with no
                            // comma yields its text as the key with an empty value.
                            for (int i = 1; i < arrstr1.Length; i++)
                            {
                                if (i < arrstr1.Length - 1)
                                    fe = fe + arrstr1[i] + ",";
                                else
                                    fe = fe + arrstr1[i];
                            }
                            parm.Add(arrstr1[0], fe);
                        }

                    }
                }
                parm.Add("版本", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString().Replace(".", ""));
                updata = st;
                myst = WFP_SYS_ExeWTSelectSQLOut(WorkTableName);
            }
            catch (Exception exy)
            {
                // Assigns rather than appends, so any earlier err text is lost.
                err = "查询订单列表 异常：" + exy.Message;
            }
            return myst;
        }

        public DataSet CalculateIntoSingleNumberPreview(string ched, string WorkTableName, DataSet dsUpList)
        {
            parm.Add("WFPUSER", TALVENO.Helper.ZendazoPublic.loginuser);
            parm.Add("是否更新", ched);

            updata = dsUpList;

            return WFP_SYS_ExeWTSelectSQLOut(WorkTableName);
        }

        public DataSet SelectSummary(string WorkTableName, DataSet dsUpList, string ck, string num)
        {
            parm.Add("WFPUSER", TALVENO.Helper.ZendazoPublic.loginuser);
            parm.Add("仓库", ck);
            parm.Add("分拣数量", num);
            updata = dsUpList;
            return WFP_SYS_ExeWTSelectSQLOut(WorkTableName);
        }

        /// <summary>
        /// Sends the login user and the rows in dsUpList.
        /// </summary>
        public DataSet addressSelectSum(string WorkTableName, DataSet dsUpList)
        {
            parm.Add("WFPUSER", TALVENO.Helper.ZendazoPublic.loginuser);
            updata = dsUpList;
            return WFP_SYS_ExeWTSelectSQLOut(WorkTableName);
        }
        //预分配单统计
        public DataSet UpdateAD0006(string WorkTableName, DataSet dsUpList)
        {
            parm.Add("WFPUSER", TALVENO.Helper.ZendazoPublic.loginuser);
            updata = dsUpList;
            return WFP_SYS_ExeWTSelectSQLOut(WorkTableName);
        }


        /// <summary>
        /// Sends only the rows; no parameters are added.
        /// </summary>
        public DataSet SelectOrderStatus(string WorkTableName, DataSet dsUpList)
        {
            updata = dsUpList;
            return WFP_SYS_ExeWTSelectSQLOut(WorkTableName);
        }


        /// <summary>
        /// 查询出 销售人员名/发货人的名字和密码
        /// </summary>
        /// <param name="kdgs">快递公司，名字的枚举类型范围</param>
        public DataSet SelectNameAndPassword(string kdgs)
        {
            parm.Add("快递公司", kdgs);
            // The work table name is fixed here rather than passed in by the caller.
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T1235_08");
        }

        /// <summary>
        /// Sends the rows through WTSelectDataSet using a fixed work table name.
        /// </summary>
        public DataSet UpdateOrders(DataSet myst1)
        {
            updata = myst1;

            return WTSelectDataSet("WT_USR_T1235_04");
        }

        /// <summary>
        /// 通过订单编号更改订单;
        /// type=1,用来更改订单的快递单号;
        /// type=2,用来更改快递的重量
        /// </summary>
        public DataSet UpdateOrders(string orderNumber, string kdNumber, int type)
        {
            // The type is passed as the decimal text of the int.
            parm.Add("订单编号", orderNumber);
            parm.Add("快递单号", kdNumber);
            parm.Add("类型", type.ToString());

            return WTSelectDataSet("WT_USR_T1235_06");
        }
        public DataSet SelectOrders(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T1235_02");
        }

        /// <summary>
        /// 根据订单编查询出店铺和软件名称, 并且只返还前number条
        /// </summary>
        public DataSet SelectOrderShopOrSoftwareName(string AC0018, int number)
        {
            parm.Add("订单编号", AC0018);
            // The row limit is sent as text under "topNumber".
            parm.Add("topNumber", number.ToString());
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T1235_12");
        }


        public DataSet IsThermalPrintBtn(string loginer)
        {
            parm.Add("登录账号", loginer);
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T1235_14");
        }

        public DataSet SelectOrderBoxList(string WorkTableName, string orderNum)
        {
            parm.Add("WFPUSER", TALVENO.Helper.ZendazoPublic.loginuser);
            parm.Add("订单编号", orderNum);
            return WFP_SYS_ExeWTSelectSQLOut(WorkTableName);

        }

        public DataSet GetToDoList(string WorkTableName)
        {
            parm.Add("WFPUSER", TALVENO.Helper.ZendazoPublic.loginuser);
            return WTSelectDataSet(WorkTableName);
        }

        public DataSet UPDATET0501(string WorkTableName,DataSet dsUpList)
        {
            updata = dsUpList;
            parm.Add("WFPUSER", TALVENO.Helper.ZendazoPublic.loginuser);
            return WTSelectDataSet(WorkTableName);
        }


        /// <summary>
        /// Sends the rows together with a "type" parameter to a fixed work table.
        /// </summary>
        public DataSet SelectTempOrderId(DataSet myst1, string type)
        {
            updata = myst1;
            parm.Add("type", type);
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T1235_18");
        }

        public DataSet UpdateTempOrders(DataSet myst1)
        {
            updata = myst1;
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T1235_20");
        }

        /// <summary>
        /// 更新顺风临时订单
        /// </summary>
        /// <param name="myst1"></param>
        /// <returns></returns>
        public DataSet UpdateSFTempOrders(DataSet myst1)
        {
            updata = myst1;
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T1235_26");
        }
    }
}
namespace QualeNo.Server.DAL
{
    using TALVENO.Server.DAL;
    using System;
    using System.Data;

    /// <summary>
    /// Looks up order details, using the order number as the only parameter.
    /// </summary>
    public class WFPUSER_T0408ServerDAL : DataConnectionServerDAL
    {
        public DataSet SelectOrderDetailsByOrderNumber(string WorkTableName, string OrderNumber)
        {
            parm.Add("订单编号", OrderNumber);
            return WFP_SYS_ExeWTSelectSQLOut(WorkTableName);
        }
    }
}
namespace QualeNo.Server.DAL
{
    using TALVENO.Server.DAL;
    using System;
    using System.Data;

    /// <summary>
    /// Maintenance of distribution carts and baskets, each operation bound to a fixed work table
    /// name.
    /// </summary>
    public class WFPUSER_T0473ServerDAL : DataConnectionServerDAL
    {
        public DataSet GetCarList()
        {
            return WTSelectDataSet("WT_USR_T0934_64");
        }

        /// <summary>
        /// The result of the call is discarded; callers see no outcome.
        /// </summary>
        public void AddCar(string carName, string carCode)
        {
            parm.Add("配货车名称", carName);
            parm.Add("配货车条码", carCode);
            WTSelectDataSet("WT_USR_T0934_66");
        }

        /// <summary>
        /// carID is passed through as a string and links the new basket to a cart.
        /// </summary>
        public void AddBasket(string basketName, string basketCode, string carID)
        {
            parm.Add("配货篮名称", basketName);
            parm.Add("配货篮条码", basketCode);
            parm.Add("配货车ID", carID);
            WTSelectDataSet("WT_USR_T0934_68");
        }

        /// <summary>
        /// The rows to delete travel in updata; no parameters are added.
        /// </summary>
        public void DeleteCar(DataSet ds)
        {
            updata = ds;
            WTSelectDataSet("WT_USR_T0934_70");
        }

        public void DeleteBasket(DataSet ds)
        {
            updata = ds;
            WTSelectDataSet("WT_USR_T0934_72");
        }
    }
}
namespace QualeNo.Server.DAL
{
    using TALVENO.Server.DAL;
    using System;
    using System.Data;

    public class WFPUSER_T0501ServerDAL : DataConnectionServerDAL
    {
        /// <summary>
        /// 根据时间跟关键字查询订单列表
        /// </summary>
        /// <param name="workTableName"></param>
        /// <param name="Keyword"></param>
        /// <param name="begintime"></param>
        /// <param name="endtime"></param>
        /// <param name="timeType"></param>
        /// <returns></returns>
        public DataSet SelectListByTimeAndText(string workTableName, string Keyword, string begintime, string endtime, string timeType)
        {
            // The user parameter comes from the login user when Config.isWFP is true, and from
            // Config.User otherwise.
            parm.Add("WFPUSER", Config.isWFP ? TALVENO.Helper.ZendazoPublic.loginuser : Config.User);
            parm.Add("时间类型", timeType);
            parm.Add("关键字", Keyword);
            parm.Add("开始时间", begintime);
            parm.Add("结束时间", endtime);
            return WTSelectDataSet(workTableName);
        }
    }
}
namespace QualeNo.Server.DAL
{
    using TALVENO.Server.DAL;
    using System;
    using System.Data;

    /// <summary>
    /// Sends objname to a fixed work table.
    /// </summary>
    public class WFPUSER_T0510ServerDAL : DataConnectionServerDAL
    {
        public DataSet SelectCompanyInfo(string objname)
        {
            parm.Add("objname", objname);
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T1235_10");
        }
    }
}
namespace QualeNo.Server.DAL
{
    using TALVENO.Server.DAL;
    using System;
    using System.Data;

    public class WFPUSER_T1486ServerDAL : DataConnectionServerDAL
    {
        /// <summary>
        /// topcount is sent as text under "条数".
        /// </summary>
        public DataSet SelectPrintLog(string WorkTableName, string topcount)
        {
            parm.Add("WFPUSER", TALVENO.Helper.ZendazoPublic.loginuser);
            parm.Add("条数", topcount);

            DataSet myst = WTSelectDataSet(WorkTableName);

            return myst;
        }
    }
}
namespace QualeNo.Server.DAL
{
    using TALVENO.Server.DAL;
    using System;
    using System.Data;

    /// <summary>
    /// Template settings, uploads and lookups for print templates.
    /// </summary>
    public class WFPUSER_T1818ServerDAL : DataConnectionServerDAL
    {
        /// <summary>
        /// 添加或者更新模板设置
        /// </summary>
        /// <param name="WorkTableName"></param>
        /// <param name="table"></param>
        /// <param name="mbid"></param>
        /// <param name="hzid"></param>
        /// <param name="ecfjid"></param>
        public void AddorUpdateTemplateSettings(string WorkTableName, DataTable table, string mbid,string hzid,string ecfjid,string dzhzd,string dzhzmxd)
        {
            // Exceptions are caught and their message is appended to err instead of being thrown.
            try
            {
                parm.Add("发货单模板编号", mbid);
                parm.Add("汇总单模板编号", hzid);
                parm.Add("二次分拣单模板编号", ecfjid);
                parm.Add("地址汇总单模板编号", dzhzd);
                parm.Add("地址汇总明细单模板编号", dzhzmxd);

                DataSet myst = new DataSet();
                // If table already belongs to another DataSet, Tables.Add throws; the catch below
                // records this in err.
                myst.Tables.Add(table);
                updata = myst;
                WFP_SYS_ExeWTSelectSQLOut(WorkTableName);
            }
            catch (Exception exz)
            {
                // Appends to the existing err text, so earlier messages are kept.
                err = err + " 保存设置异常：" + exz.Message;
            }
        }

        /// <summary>
        /// 通过模板编号来删除模板
        /// </summary>
        /// <param name="WorkTableName"></param>
        /// <param name="strTbName"></param>
        public DataSet DeleteTemplateByTemplateNumber(string WorkTableName, string strTbName)
        {
            parm.Add("模板编号", strTbName);
            return WTSelectDataSet(WorkTableName);
        }

        /// <summary>
        /// 上传模板文件
        /// </summary>
        /// <param name="WorkTableName"></param>
        /// <param name="strUploadType"></param>
        /// <param name="rgbType"></param>
        /// <param name="dtUp"></param>
        /// <returns></returns>
        public DataSet UploadTemplate(string WorkTableName, string strUploadType, string rgbType, DataTable dtUp,string temptype)
        {
            parm.Add("WFPUSER", TALVENO.Helper.ZendazoPublic.loginuser);
            parm.Add("上传类型", strUploadType);
            parm.Add("模板类型", rgbType);
            parm.Add("类型", temptype);
            DataSet myst = new DataSet();
            // dtUp must not already belong to another DataSet, or Tables.Add throws; nothing here
            // catches that.
            myst.Tables.Add(dtUp);
            updata = myst;
            return WFP_SYS_ExeWTSelectSQLOut(WorkTableName);
        }

        /// <summary>
        /// 查询出流水线ID
        /// </summary>
        /// <param name="strTbName"></param>
        /// <returns></returns>
        public DataSet SelectImgFile(string strTbName)
        {
            // Sends the name under "objname" to a fixed work table.
            parm.Add("objname", strTbName);
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T0934_60");
        }

    }
}
namespace QualeNo.Server.DAL
{
    using TALVENO.Server.DAL;
    using System;
    using System.Data;

    public class WFPUSER_T0502ServerDAL : DataConnectionServerDAL
    {
        /// <summary>
        /// 根据订单号查询明细，主要用于分拣已完成列表查询
        /// </summary>
        /// <param name="workTableName"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public DataSet SelectListByOrder(string workTableName, string order)
        {
            // Chooses the user value the same way as the time-and-keyword query: the login user
            // when Config.isWFP is true, Config.User otherwise.
            parm.Add("WFPUSER", Config.isWFP ? TALVENO.Helper.ZendazoPublic.loginuser : Config.User);
            parm.Add("分拣单号", order);
            return WTSelectDataSet(workTableName);
        }
    }
}
namespace QualeNo.Server.DAL
{
    using TALVENO.Server.DAL;
    using System;
    using System.Data;

    /// <summary>
    /// Program scheme list and saving, all executed through WTSelectDataSet.
    /// </summary>
    public class WFPUSER_T2201ServerDAL : DataConnectionServerDAL
    {
        /// <summary>
        /// 查询出任务列表
        /// </summary>
        /// <param name="WorkTableName"></param>
        /// <returns></returns>
        public DataSet SelectProgramList(string WorkTableName)
        {
            parm.Add("WFPUSER", TALVENO.Helper.ZendazoPublic.loginuser);
            return WTSelectDataSet(WorkTableName);
        }

        /// <summary>
        /// 保存修改方案后的问题
        /// </summary>
        public void SaveProgram(string strTBName, string type, string name, string id, string order)
        {
            parm.Add("类型", type);
            parm.Add("方案名称", name);
            parm.Add("编号", id);
            parm.Add("排序", order);
            parm.Add("WFPUSER", TALVENO.Helper.ZendazoPublic.loginuser);
            WTSelectDataSet(strTBName);
        }

        /// <summary>
        /// Sends the id, key and SQL text as named parameters to the given work table.
        /// </summary>
        public void SaveSql(string strTBName, string key, string value, string id) 
        {
            parm.Add("编号", id);
            parm.Add("key", key);
            parm.Add("sql", value);
            WTSelectDataSet(strTBName);
        }
    }
}
namespace QualeNo
{
    using DevExpress.XtraEditors;
    using QualeNo.Server.BLL;
    using TALVENO.Helper;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Lets the user pick an Excel template, then upload it, edit it, preview it with the selected
    /// data, or reset it to the server default. Every action is delegated to the
    /// SelectListByExcelPrintServerBLL instance sd.
    /// </summary>
    public class VelteLioExcelPrintUserControl : UserControl
    {
        private SimpleButton Btn_EditTemplate;
        private SimpleButton Btn_ExcelPreview;
        private SimpleButton Btn_Print;
        private IContainer components = null;
        private LabelControl labelControl1;
        private LabelControl lbl_SelectCount1;
        private TextEdit lblSelectCount;
        private LinkLabel liklblInitialization;
        private ComboBox cmbTemplateList;
        /// <summary>
        /// The single business-layer object that handles all template operations.
        /// </summary>
        private SelectListByExcelPrintServerBLL sd = new SelectListByExcelPrintServerBLL();
        private string workname = "WK_USR_T0934";
        private string workobjjc = "订单打印";
        /// <summary>
        /// Captured once, when the control is created; a later change of login user is not seen.
        /// </summary>
        private string UserName = ZendazoPublic.loginuser;

        /// <summary>
        /// 查询出来所有的列表.
        /// </summary>
        private DataTable dtList = null;

        /// <summary>
        /// 存放查询完成后选中数据的 数据集
        /// </summary>
        private DataSet dsSelectList = null;


        public VelteLioExcelPrintUserControl()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it fills cmbTemplateList.
            VisibleAllWorkApp();
        }

        /// <summary>
        /// 查询出来条数
        /// </summary>
        public string SelectCount
        {
            set { lblSelectCount.Text = value; }
            get { return lblSelectCount.Text; }
        }

        /// <summary>
        /// 列表的数据集
        /// </summary>
        public DataSet SelectListDataSet
        {
            set { dsSelectList = value; }
            get { return dsSelectList; }
        }


        private void VisibleAllWorkApp()
        {
            cmbTemplateList.Items.Clear();

            string err = "";

            // err is filled through ref, and a non-empty value means the load failed.
            DataSet datas = sd.SelectListTemplates(ref err);

            // On an error the message is shown and loading stops after only the "无" placeholder
            // is added and selected.
            if (!err.Equals(""))
            {
                MyHelper.ShowMessage("错误", err, "错误");
                this.cmbTemplateList.Items.Add("无");
                this.cmbTemplateList.SelectedIndex = 0;
                return;
            }

            if (datas != null && datas.Tables.Count > 0)
            {
                // Reads the second table of the result. Each item is shown as
                // "FileName(FileVersion)", in the same order as the rows, so a combo box index
                // equals a dtList row index.
                foreach (DataRow dr in datas.Tables[1].Rows)
                {
                    this.cmbTemplateList.Items.Add(dr["FileName"] + "(" + dr["FileVersion"] + ")");
                    // Holds the same table the combo items came from; the click handlers rely on
                    // this to find FileID.
                    this.dtList = datas.Tables[1];
                }
            }

            // With no templates, "无" is the only item, and every handler treats it as "no template
            // selected".
            if (!(this.cmbTemplateList.Items.Count > 0))
            {
                this.cmbTemplateList.Items.Add("无");
            }
            this.cmbTemplateList.SelectedIndex = 0;
        }

        private void Btn_EditTemplate_Click(object sender, EventArgs e)
        {

            // Despite its name, this handler performs the upload (the button text is "上传模板").
            if (this.cmbTemplateList.SelectedItem.ToString().Equals("无"))
            {
                MyHelper.ShowMessage("提示", "请先选择模板类型 再上传。", "提示");
                return;
            }

            sd.Btn_UploadTemplate(this.cmbTemplateList.SelectedItem.ToString(), workname, UserName);
        }

        private void Btn_Print_Click(object sender, EventArgs e)
        {
            if ( this.cmbTemplateList.SelectedItem.ToString().Equals("无"))
            {
                MyHelper.ShowMessage("提示", "请先选择模板类型再编辑。", "提示");
                return;
            }

            // Works only because combo items and dtList rows share an order. FileID must be text
            // that int.Parse accepts.
            int fileid=int.Parse(dtList.Rows[cmbTemplateList.SelectedIndex]["FileID"].ToString());

            //打开编辑
            sd.Btn_EditTemplate(fileid,this.cmbTemplateList.SelectedItem.ToString(), workname, UserName);
        }

        private void Btn_ExcelPreview_Click(object sender, EventArgs e)
        {
            if (this.cmbTemplateList.SelectedItem.ToString().Equals("无"))
            {
                MyHelper.ShowMessage("提示", "请先选择模板类型再编辑。", "提示");
                return;
            }
            // lblSelectCount starts as "0" and is set through SelectCount, so preview is refused
            // until a caller reports a selection.
            if ( this.lblSelectCount.Text.Equals("0"))
            {
                MyHelper.ShowMessage("提示", "请先选择要打印的数据。", "提示");
                return;
            }

            //生成一个临时的Excel文件 用来写入行列.
            string excelOk_Save = workobjjc+UserName + DateTime.Today.Year + DateTime.Today.Month + DateTime.Today.Day + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second + ".xls";

            // Finds the template row by its combo index, as the edit handler does.
            int fileid = int.Parse(dtList.Rows[cmbTemplateList.SelectedIndex]["FileID"].ToString());

            //生成临时文件,并且显示.
            sd.Btn_PreviewTemplate(excelOk_Save, fileid, this.cmbTemplateList.SelectedItem.ToString(), workname, UserName, dsSelectList);

        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            //还原模板为 初始模版,并显示.
            if (this.cmbTemplateList.SelectedItem.ToString().Equals("无"))
            {
                MyHelper.ShowMessage("提示", "请先选择模板类型 再上传。", "提示");
                return;
            }

            // Reset cannot be undone, so it needs an explicit Yes before anything is sent.
            DialogResult check=MessageBox.Show("确认恢复服务器上的“"+this.cmbTemplateList.SelectedItem+"”默认模版吗？该操作不可恢复。", "重新定义模版", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            if (check != DialogResult.Yes)
                return;

            int fileid = int.Parse(dtList.Rows[cmbTemplateList.SelectedIndex]["FileID"].ToString());

            // A success message appears only when InitializationTemplate returns true; the false
            // case shows nothing here.
            if (sd.InitializationTemplate(fileid, this.cmbTemplateList.SelectedItem.ToString(), workname, UserName))
            {
                MyHelper.ShowMessage("提示", this.cmbTemplateList.SelectedItem.ToString() + "模板初始化成功。", "提示");
            }
        }

        /// <summary>
        /// Disposes the designer container before calling the base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Button names do not match their roles: Btn_EditTemplate ("上传模板")
        /// uploads, and Btn_Print ("编辑模板") edits. lblSelectCount is read-only and starts at "0".
        /// </summary>
        private void InitializeComponent()
        {
            this.Btn_EditTemplate = new DevExpress.XtraEditors.SimpleButton();
            this.Btn_ExcelPreview = new DevExpress.XtraEditors.SimpleButton();
            this.Btn_Print = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lbl_SelectCount1 = new DevExpress.XtraEditors.LabelControl();
            this.lblSelectCount = new DevExpress.XtraEditors.TextEdit();
            this.liklblInitialization = new System.Windows.Forms.LinkLabel();
            this.cmbTemplateList = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.lblSelectCount.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // Btn_EditTemplate
            // 
            this.Btn_EditTemplate.Location = new System.Drawing.Point(19, 58);
            this.Btn_EditTemplate.Name = "Btn_EditTemplate";
            this.Btn_EditTemplate.Size = new System.Drawing.Size(75, 23);
            this.Btn_EditTemplate.TabIndex = 2;
            this.Btn_EditTemplate.Text = "上传模板";
            this.Btn_EditTemplate.Click += new System.EventHandler(this.Btn_EditTemplate_Click);
            // 
            // Btn_ExcelPreview
            // 
            this.Btn_ExcelPreview.Location = new System.Drawing.Point(181, 58);
            this.Btn_ExcelPreview.Name = "Btn_ExcelPreview";
            this.Btn_ExcelPreview.Size = new System.Drawing.Size(75, 23);
            this.Btn_ExcelPreview.TabIndex = 3;
            this.Btn_ExcelPreview.Text = "预览打印";
            this.Btn_ExcelPreview.Click += new System.EventHandler(this.Btn_ExcelPreview_Click);
            // 
            // Btn_Print
            // 
            this.Btn_Print.Location = new System.Drawing.Point(100, 58);
            this.Btn_Print.Name = "Btn_Print";
            this.Btn_Print.Size = new System.Drawing.Size(75, 23);
            this.Btn_Print.TabIndex = 4;
            this.Btn_Print.Text = "编辑模板";
            this.Btn_Print.Click += new System.EventHandler(this.Btn_Print_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(181, 22);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 5;
            this.labelControl1.Text = "已选择：";
            // 
            // lbl_SelectCount1
            // 
            this.lbl_SelectCount1.Location = new System.Drawing.Point(327, 22);
            this.lbl_SelectCount1.Name = "lbl_SelectCount1";
            this.lbl_SelectCount1.Size = new System.Drawing.Size(12, 14);
            this.lbl_SelectCount1.TabIndex = 6;
            this.lbl_SelectCount1.Text = "条";
            // 
            // lblSelectCount
            // 
            this.lblSelectCount.EditValue = "0";
            this.lblSelectCount.Location = new System.Drawing.Point(227, 19);
            this.lblSelectCount.Name = "lblSelectCount";
            this.lblSelectCount.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.lblSelectCount.Properties.ReadOnly = true;
            this.lblSelectCount.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblSelectCount.Size = new System.Drawing.Size(94, 23);
            this.lblSelectCount.TabIndex = 9;
            // 
            // liklblInitialization
            // 
            this.liklblInitialization.AutoSize = true;
            this.liklblInitialization.Cursor = System.Windows.Forms.Cursors.Hand;
            this.liklblInitialization.Location = new System.Drawing.Point(262, 69);
            this.liklblInitialization.Name = "liklblInitialization";
            this.liklblInitialization.Size = new System.Drawing.Size(77, 12);
            this.liklblInitialization.TabIndex = 10;
            this.liklblInitialization.TabStop = true;
            this.liklblInitialization.Text = "初始化该模板";
            this.liklblInitialization.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // cmbTemplateList
            // 
            this.cmbTemplateList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTemplateList.FormattingEnabled = true;
            this.cmbTemplateList.Location = new System.Drawing.Point(19, 21);
            this.cmbTemplateList.Name = "cmbTemplateList";
            this.cmbTemplateList.Size = new System.Drawing.Size(156, 20);
            this.cmbTemplateList.TabIndex = 11;
            // 
            // VelteLioExcelPrintUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmbTemplateList);
            this.Controls.Add(this.liklblInitialization);
            this.Controls.Add(this.lblSelectCount);
            this.Controls.Add(this.lbl_SelectCount1);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.Btn_Print);
            this.Controls.Add(this.Btn_ExcelPreview);
            this.Controls.Add(this.Btn_EditTemplate);
            this.Name = "VelteLioExcelPrintUserControl";
            this.Size = new System.Drawing.Size(347, 99);
            ((System.ComponentModel.ISupportInitialize)(this.lblSelectCount.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
