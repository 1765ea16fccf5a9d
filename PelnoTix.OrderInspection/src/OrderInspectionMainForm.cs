/*
 * Runs the order-inspection screen: a waybill number entered with Enter or the inspect button goes
 * to SelectInspectionList. That method may first hang the unfinished order, then resets the
 * counters and grids and loads data for the new waybill. The column layouts of the order,
 * order-line and sorting grids are kept per login user as XML files. Load restores each one
 * through SelectColumnFromLocal, and FormClosed writes them back through AddorUpdateColumnToLocal.
 * Load also reads the popup, sorting-detail, inspection-mode and whole-order settings from the
 * config XML, and the barcode-cut values from ParameterSetAidForm. InspectionWay holds the mode of
 * the previous scan so each new scan can detect a mode change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using wfp.classlibrary;
using System.IO;
using TALVENO;
using TALVENO.Helper;
using PelnoTix.Helper;
using System.Xml;
using PelnoTix.View;
using System.Collections;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using TALVENO.Localhost.BLL.Helper;


namespace PelnoTix
{
    /// <summary>
    /// 订单验货主窗体
    /// </summary>
    public partial class OrderInspectionMainForm : Form 
    {
        #region 控件
        private System.Windows.Forms.MenuStrip msMenu;
        private System.Windows.Forms.ToolStripMenuItem 参数设置PToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 自定义提示音CToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 重新上传订单RToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 帮助HToolStripMenuItem;
        private DevExpress.XtraEditors.SplitContainerControl splitccUpDown;
        private DevExpress.XtraEditors.SplitContainerControl splitccUpDown1;
        private DevExpress.XtraEditors.PanelControl panelExpressWaybill;
        private DevExpress.XtraEditors.PanelControl panelProductAndBox;
        private DevExpress.XtraGrid.GridControl gControlExpressWaybill;
        private DevExpress.XtraGrid.Views.Grid.GridView gvExpressWaybill;
        private DevExpress.XtraEditors.SimpleButton sbReexamineGoods;
        private DevExpress.XtraEditors.SimpleButton sbExamineGoods;
        private DevExpress.XtraEditors.LabelControl lblInputExpressWaybill;
        private DevExpress.XtraEditors.LabelControl lblTotalExaminedGoodsQuantity;
        private DevExpress.XtraEditors.LabelControl lblTotalExaminedGoods;
        private DevExpress.XtraEditors.LabelControl lblExaminedGoodsQuantity;
        private DevExpress.XtraEditors.LabelControl lblExaminedGoods;
        private DevExpress.XtraEditors.TextEdit txtPickingMember;
        private DevExpress.XtraEditors.LabelControl lblPickingMember;
        private DevExpress.XtraEditors.LabelControl lblProductBarcode;
        private DevExpress.XtraTab.XtraTabControl xtraTabProductAndBox;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageProduct;
        private DevExpress.XtraGrid.GridControl gControlProduct;
        private DevExpress.XtraGrid.Views.Grid.GridView gvProduct;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageBox;
        private DevExpress.XtraEditors.SplitContainerControl splitccLeftRight;
        private DevExpress.XtraEditors.PanelControl panelBox;
        private DevExpress.XtraEditors.LabelControl lblbox;
        private DevExpress.XtraEditors.PanelControl panelBoxProduct;
        private DevExpress.XtraEditors.LabelControl lblBoxProduct;
        private DevExpress.XtraEditors.PanelControl panelOperation;
        private DevExpress.XtraEditors.SimpleButton sbSaveBox;
        private DevExpress.XtraEditors.SimpleButton sbSubOneBox;
        private DevExpress.XtraEditors.SimpleButton sbAddOneBox;
        private DevExpress.XtraEditors.SplitContainerControl splitBox;
        private DevExpress.XtraGrid.GridControl gControlBoxDetail;
        private DevExpress.XtraGrid.Views.Grid.GridView gvBoxDetail;
        private DevExpress.XtraEditors.PanelControl panelBoxDetail;
        private DevExpress.XtraEditors.LabelControl lblBoxDetail;
        private DevExpress.XtraGrid.GridControl gControlBox;
        private DevExpress.XtraGrid.Views.Grid.GridView gvBox;
        private DevExpress.XtraGrid.Columns.GridColumn gcBoxNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcBoxOeder;
        private DevExpress.XtraGrid.Columns.GridColumn gcBoxExpressBill;
        private DevExpress.XtraGrid.Columns.GridColumn gcOperDate;
        private DevExpress.XtraEditors.SimpleButton sbClearBox;
        private DevExpress.XtraEditors.SimpleButton sbCancelAddBox;
        private DevExpress.XtraEditors.SimpleButton sbAddtoBox;
        private DevExpress.XtraGrid.GridControl gControlBoxProduct;
        private DevExpress.XtraGrid.Views.Grid.GridView gvBoxProduct;
        private DevExpress.XtraGrid.Columns.GridColumn gcBoxProductOrder;
        private DevExpress.XtraGrid.Columns.GridColumn gcBoxProductType;
        private DevExpress.XtraGrid.Columns.GridColumn gcBoxProductBrand;
        private DevExpress.XtraGrid.Columns.GridColumn gcBoxProductName;
        private DevExpress.XtraGrid.Columns.GridColumn gcBoxProductNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcBoxProductDetailNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcBoxProductSandand;
        private DevExpress.XtraGrid.Columns.GridColumn gcBoxProductBarcode;
        private DevExpress.XtraGrid.Columns.GridColumn gcBoxProductUnitPrice;
        private DevExpress.XtraGrid.Columns.GridColumn gcBoxProductOrderNum;
        private DevExpress.XtraGrid.Columns.GridColumn gcBoxProductExamineNum;
        private DevExpress.XtraGrid.Columns.GridColumn gcBoxProductPickingMember;
        private DevExpress.XtraEditors.LabelControl lblErrorMsg;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private DevExpress.XtraEditors.SimpleButton sbHangOders;
        private System.Windows.Forms.ToolStripMenuItem 我的排名ToolStripMenuItem;
        private DevExpress.XtraEditors.CheckEdit checkEdit2;
        private System.Windows.Forms.ToolStripMenuItem 验货升级ToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.TextEdit txtExpressWaybill;
        private DevExpress.XtraEditors.TextEdit txtProductBarcode;
        private DevExpress.XtraEditors.CheckEdit cedMsg;
        private System.Windows.Forms.ToolStripMenuItem 验货错误信息ToolStripMenuItem;
        private DevExpress.XtraGrid.Columns.GridColumn gcFreight;
        private DevExpress.XtraGrid.Columns.GridColumn gcOrderAmount;
        private DevExpress.XtraGrid.Columns.GridColumn gcPaymentMode;
        private System.Windows.Forms.ToolStripMenuItem 重置样式ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 操作日志ToolStripMenuItem;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private System.Windows.Forms.ToolStripMenuItem 设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolShowDetails;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageSorting;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.TextEdit textEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraGrid.GridControl grdFengjian;
        private DevExpress.XtraGrid.Views.Grid.GridView grvFengjian;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraEditors.LabelControl lbl_kh;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.GridControl gridControl3;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraEditors.TextEdit textEditPT;
        private System.Windows.Forms.CheckBox cbx_isOpen;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 成员变量
        bool isDebug = false;//debug模式

        private List<string> BeCheckList = null;//已检测列表
        private DataRow[] mydr = null;


        public bool isok = false;//是否提示方式切换
        /// <summary>
        /// In normal mode with the whole-order switch off, a new scan hangs the current order only
        /// while this is true. SelectInspectionList resets it to false before loading the next
        /// order.
        /// </summary>
        public bool isOperating = false;
        /// <summary>
        /// The binding sources are created once with the form and reused for each order rather than
        /// rebuilt per scan.
        /// </summary>
        private BindingSource bsOrder = new BindingSource();//order源
        private BindingSource bsProduct = new BindingSource();//商品源
        private BindingSource bsBackupBarcode = new BindingSource();//备用条码对应关系源
        private BindingSource bsSetCode = new BindingSource();//商品编码套装套餐对应关系源
        private BindingSource bsSuitNum = new BindingSource();//套装各商品数量

        /// <summary>
        /// The counters below describe the order currently on screen. ClearExamineGoodsQuantity
        /// resets them at the start of every scan.
        /// </summary>
        private int singleProductPastQuantity = 0;     //过往扫描查询到的该商品数量
        private int rowIndex = -1;      //单据的订单列表行索引
        private int productWithSuitsQuantity = 0;// 检测数量
        private int productQuantity = 0;// 需要检测的订单商品数量=（实际订单商品数量+其中的套装数量）
        private int AlreadyProductQuantity = 0; // 检测完的商品数量
        private bool isMandatoryExamineGoods = false; //是否强制验货
        #region UAT
        private List<string> lstProductDetail = new List<string>();
        private Hashtable ht = new Hashtable();    //存储index和列表均为Global的行号 <index,行号>
        private List<KeyValuePair<string, int>> lstIndex = new List<KeyValuePair<string, int>>();    //存储index和列表均为Global的行号 <index,行号>
        private Hashtable nht = new Hashtable();    //存储index和列表均为Global的行号 <index,行号>
        private BindingSource bsFenJianKuangNumList = null;//订单已选框明细
        #endregion
        //隐藏的行
        private List<int> lstInvisibleRow = new List<int>();

        //需要设置样式的行
        private List<int> lstRowStyle = new List<int>();
        /// <summary>
        /// Form-wide helper instance, so any state it keeps lasts across orders.
        /// </summary>
        private BoxHelper boxHelper = new BoxHelper();//装框帮助类
        /// <summary>
        /// ColumnFieldName, SelectRowsNum and isSelectCell together record which cell is being
        /// edited. A row number of -1 means no row is recorded.
        /// </summary>
        string ColumnFieldName = "";//bug40672  当前修改行的字段名
        int SelectRowsNum = -1;//当前修改行的行号
        bool isSelectCell = false;//修改的列是否为指定列
        #endregion
        public int mum = 0;//计数器
        string OrderNumber = "";//保存订单号
        /// <summary>
        /// When true, scanned barcodes are cut with the start position and length below. All three
        /// values are copied from ParameterSetAidForm during Load.
        /// </summary>
        private bool blnCutBarCode = false;//是否进行截取条码、
        private int intStartPosBarCode;//截取条码起始位置
        private int intCutBarCodeLength;//截取条码长度
        private bool isHandFenJian = false;
        private bool txtExpressWaybillFocus = false;
        private int HandNum = 0;
        private myDelegate mydelegate = null;
        private GetTxt getTxt = null;
        /// <summary>
        /// 样式文件
        /// </summary>
        private string sFilePath = ZendazoPublic.GetConfigPath() + "YH\\";
        private string OrderNamePrevious = string.Empty;
        /// <summary>
        /// Mode of the previous scan. Load seeds it from the combo box, so the first scan counts as
        /// a mode change only if the user changed the combo in between.
        /// </summary>
        private string InspectionWay = string.Empty;
        List<string> okNumList = new List<string>();
        public bool flag = false;
        bool hasRight = true;
        object lock_f = new object();

        #region 构造函数
        public OrderInspectionMainForm()
        {
            InitializeComponent();
            #region debug判断
            // Debug mode is switched on only when the running folder path contains \bin\Debug\.
            string strAppPath = System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            if (strAppPath.Contains(@"\bin\Debug\")) isDebug = true;
            #endregion
            #region 初始化样式
            // Creating the layout folder here lets FormClosed write its files on first use without
            // hitting a missing directory.
            DirectoryInfo dir = new DirectoryInfo(ZendazoPublic.GetConfigPath() + @"YH");
            if (!dir.Exists)
            {
                dir.Create();
            }
            #endregion


            gridControl2.Location = new Point(0, 0);
            lbl_kh.Text = "";
            // ParameterSetAidForm is built and filled here only to call SetData. Load builds
            // another instance and reads the barcode-cut values from that one.
            ParameterSetAidForm paraInfo = new ParameterSetAidForm();
            paraInfo.SetData();

            //允许跨线程访问控件属性
            CheckForIllegalCrossThreadCalls = false;
        }
        #endregion

       
        #region  窗体事件
        private void OrderInspectionMainForm_Load(object sender, EventArgs e)
        {
            #region 货云验货登录用户包含默认密码（zendazo_ph）则去除
            // The login name is lowercased, so the prefix check matches in any case. The bracketed
            // text is then stripped from the checkbox caption.
            if (ZendazoPublic.loginuser.ToLower().Contains("ecj_"))
                checkEdit1.Text = checkEdit1.Text.Replace("（zendazo_ph）", "");
            #endregion
            #region 手动更新
            // The path is relative to the current working directory, one folder up. The upgrade
            // menu item appears only when that file exists.
            if (File.Exists("..\\手动更新.exe"))
            {
                验货升级ToolStripMenuItem.Visible = true;
            }
            #endregion end
            // Grids are emptied before saved layouts are applied, because SelectColumnFromLocal
            // adds columns and places settings by position.
            PurgeGridViewData();

            // The box tab starts disabled, and the error label starts blank until a scan reports
            // something.
            xtraTabPageBox.PageEnabled = false;
            lblErrorMsg.Text = "";
            txtExpressWaybill.Focus();

            // In-cell editors of the order-line grid open on mouse release rather than on the
            // first click.
            gvProduct.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
            #region 载入本地文件样式
            DirectoryInfo dir = new DirectoryInfo(ZendazoPublic.GetConfigPath() + @"YH");
            if (!dir.Exists)
            {
                dir.Create();
            }
            // Each login user gets an own set of three layout files. For example, a second user on
            // the same machine starts with default grids.
            string file1 = ZendazoPublic.loginuser + "_验货订单样式.xml";
            string file2 = ZendazoPublic.loginuser + "_验货订单明细样式.xml";
            string file3 = ZendazoPublic.loginuser + "_验货分拣明细样式.xml";
            #region 订单样式
            // A grid is restored only when its file exists. Otherwise it keeps the empty column
            // set left by PurgeGridViewData.
            if (File.Exists(sFilePath + file1))
            {
                SelectColumnFromLocal("验货订单样式", ref gvExpressWaybill, sFilePath + file1);
            }
            #endregion
            #region 商品样式
            if (File.Exists(sFilePath + file2))
            {
                SelectColumnFromLocal("验货订单明细样式", ref gvProduct, sFilePath + file2);
            }
            #endregion
            #region 分件样式
            if (File.Exists(sFilePath + file3))
            {
                SelectColumnFromLocal("验货分拣明细样式", ref grvFengjian, sFilePath + file3);
            }
            #endregion
            #region 读取验货设置
            XMLHelper xml = new XMLHelper();

            config cf = new config();
            // The stored text is parsed with Convert.ToBoolean, which accepts only true or false
            // in any case. Any other stored value throws and stops Load at this point.
            cedMsg.Checked = Convert.ToBoolean(xml.G_GetXml(cf.PathConfig, "验货设置", "异常不弹窗", "False"));
            toolShowDetails.Text = xml.G_GetXml(cf.PathConfig, "验货设置", "分拣明细", "√ 显示分框明细");
            comboBoxEdit1.Text = xml.G_GetXml(cf.PathConfig, "验货设置", "验货模式", "普通验货");
            // The mode string is compared as plain text on every scan, so it must match the combo
            // entries exactly.
            InspectionWay = comboBoxEdit1.Text;
            cbx_isOpen.Checked = Convert.ToBoolean(xml.G_GetXml(cf.PathConfig, "验货设置", "开启整单验货", "False"));
            #endregion
            #endregion
            #region 获取配置参数的相关设置
            ParameterSetAidForm paraInfo = new ParameterSetAidForm();
            paraInfo.SetData();
            // Barcode cutting is turned on and configured entirely from ParameterSetAidForm. The
            // form itself never edits these values.
            blnCutBarCode = paraInfo.p_blnCutBarCode;
            intStartPosBarCode = paraInfo.p_intStartPosBarCode;
            intCutBarCodeLength = paraInfo.p_intCutBarCodeLength;
            #endregion
        }
        #endregion

        #region 增加GridView列于本地XML文件并在下次载入本模块时直接使用
        /// <summary>
        /// 将已增加至GridView中的列内容进行格式化储存至XML文件
        /// </summary>
        /// <param name="strModName">模块名称</param>
        /// <param name="gccColumn">显示的参数列表</param>
        public void AddorUpdateColumnToLocal(string strModName, GridColumnCollection gccColumn, string _filePath)
        {
            // Builds a four-column table describing the grid columns. It then replaces only this
            // module's table in the file, keeping any other tables already stored there.
            if (gccColumn.Capacity > 0)
            {
                DataSet ds = new DataSet();//声明数据源
                try
                {
                    // The existing file is loaded and then deleted so it can be rewritten whole.
                    // If reading fails, a warning is shown and the method still writes a file
                    // holding at least the new table.
                    if (File.Exists(_filePath))
                    {
                        ds.ReadXml(_filePath);
                        File.Delete(_filePath);
                    }
                }
                catch (Exception er)
                {
                    MessageBox.Show("读取xml文件:" + _filePath + "发生错误:" + er.Message.ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                DataTable dt = new DataTable();
                dt.Columns.Add(new DataColumn("列名", System.Type.GetType("System.String"))); //新建列名
                dt.Columns.Add(new DataColumn("是否显示", System.Type.GetType("System.String"))); //新建列名
                // Width and index are typed Int32, so SelectColumnFromLocal can parse them back
                // with int.Parse.
                dt.Columns.Add(new DataColumn("显示宽度", System.Type.GetType("System.Int32"))); //新建列名
                dt.Columns.Add(new DataColumn("显示序号", System.Type.GetType("System.Int32"))); //新建列名

                // "GRW" plus the module name is the key that SelectColumnFromLocal searches for.
                // Both calls must pass the same module name.
                dt.TableName = "GRW" + strModName;
                DataRow newRow;//声明行对象

                // Hidden columns are saved as well, with visibility False and their VisibleIndex,
                // which is -1 for hidden columns.
                for (int i = 0; i < gccColumn.Count; i++)
                {
                    //新建行给行对象赋值
                    newRow = dt.NewRow();
                    newRow["列名"] = gccColumn[i].FieldName;
                    newRow["是否显示"] = gccColumn[i].Visible ? "True" : "False";
                    newRow["显示宽度"] = gccColumn[i].Width;
                    newRow["显示序号"] = gccColumn[i].VisibleIndex;
                    dt.Rows.Add(newRow);
                }

                for (int i = 0; i < ds.Tables.Count; i++)//遍历需要替换的表
                {
                    //判断数据源中是否存在需要替换的表
                    if(ds.Tables[i].TableName == "GRW" + strModName)
                    {
                        // The break matters because RemoveAt shifts later tables down. Only the
                        // first table with this name is removed.
                        ds.Tables.RemoveAt(i);//如果存在，删除原来的表
                        break;
                    }
                }
                ds.Tables.Add(dt);//增加表

                ds.DataSetName = "GridViewColumn样式设置";	//增加数据集名称

                try
                {
                    // The XML declaration is written by hand before the data set, and the writer
                    // is closed right after so the file is released.
                    XmlTextWriter writerTable = new XmlTextWriter(_filePath, System.Text.Encoding.GetEncoding("utf-8"));

                    writerTable.WriteRaw("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                    ds.WriteXml(writerTable); writerTable.Close();
                }
                catch (Exception e1)
                {
                    MessageBox.Show("将GridView表格样式写入本地XML文件时发生错误!请联系软件服务商!错误原因:" + e1.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// 从已存在的XML文件内读取GridView格式信息并刷新显示
        /// </summary>
        /// <param name="strModName">模块名称</param>
        /// <param name="GrdwList">显示的GridView列表</param>
        public void SelectColumnFromLocal(string strModName, ref DevExpress.XtraGrid.Views.Grid.GridView GrdwList, string _filePath)
        {
            // If the file is missing or unreadable, the data set stays empty, no table matches,
            // and the grid is left unchanged.
            DataSet ds = new DataSet();

            string columnName = "";
            string isShow = "";
            int columnWidth;
            int columnIndex;

            if (File.Exists(_filePath))
            {
                try
                {
                    ds.ReadXml(_filePath);
                }
                catch (Exception er)
                {
                    MessageBox.Show("读取xml文件:" + _filePath + "发生错误:" + er.Message.ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            for (int i = 0; i < ds.Tables.Count; i++)
            {
                if (ds.Tables[i].TableName == "GRW" + strModName)
                {
                    // Works on a copy, so the rows read cannot be changed through the grid setup.
                    DataTable dt = ds.Tables[i].Copy();
                    DevExpress.XtraGrid.Columns.GridColumn ts;
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        columnName = dt.Rows[j]["列名"].ToString().Trim();
                        isShow = dt.Rows[j]["是否显示"].ToString().Trim();
                        // A non-numeric width or index makes int.Parse throw. That exception
                        // reaches Load, which has no catch.
                        columnWidth = int.Parse(dt.Rows[j]["显示宽度"].ToString());
                        columnIndex = int.Parse(dt.Rows[j]["显示序号"].ToString());

                        #region 增加GridView的列
                        // Every saved row adds a new column whose name, field and caption all
                        // equal the stored field name. The column binds to data by that field
                        // name.
                        ts = new DevExpress.XtraGrid.Columns.GridColumn();
                        ts.Name = columnName;
                        ts.FieldName = columnName;
                        ts.Caption = columnName;
                        GrdwList.Columns.Add(ts);

                        ts = GrdwList.Columns.ColumnByFieldName(columnName);
                        if (null != ts)
                        {
                            // The id columns are always hidden, whatever the file says.
                            if (columnName.Equals("id") || columnName.Equals("id430"))
                            {//id列
                                // Settings go to the column at position j. That is the row's own
                                // column when the grid held no columns before the loop, as after
                                // PurgeGridViewData in Load.
                                GrdwList.Columns[j].Visible = false;
                                GrdwList.Columns[j].VisibleIndex = -1;
                            }
                            else
                            {
                                GrdwList.Columns[j].Visible = (isShow == "True") ? true : false;
                                GrdwList.Columns[j].VisibleIndex = columnIndex;
                            }
                            GrdwList.Columns[j].Width = columnWidth;    //设置列宽
                        }
                        #endregion

                    }
                    // Only the first matching table is applied. Any later table with the same name
                    // is ignored.
                    return;
                }
            }
        }
        #endregion
        
        #region 窗体关闭前,若columns存在数据则存储到本地
        private void OrderInspectionMainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            #region 窗体关闭前,若columns存在数据则存储到本地
            // A grid is saved only if it has columns. A grid without columns leaves its earlier
            // file untouched, so the old layout comes back next time.
            if (gvExpressWaybill.Columns.Count > 0)
            {
                AddorUpdateColumnToLocal("验货订单样式", gvExpressWaybill.Columns, sFilePath + ZendazoPublic.loginuser + "_验货订单样式.xml");
            }
            if (gvProduct.Columns.Count > 0)
            {
                AddorUpdateColumnToLocal("验货订单明细样式", gvProduct.Columns, sFilePath + ZendazoPublic.loginuser + "_验货订单明细样式.xml");
            }
            if (grvFengjian.Columns.Count > 0)
            {
                AddorUpdateColumnToLocal("验货分拣明细样式", grvFengjian.Columns, sFilePath + ZendazoPublic.loginuser + "_验货分拣明细样式.xml");
            }
            #endregion
        }
        #endregion
        #region BindingSource类获取外部数据源有效方法
        /// <summary>
        /// Only a DataTable is assigned. A null source, null value or any other type leaves the
        /// binding source as it was, without an error.
        /// </summary>
        private void BindingSourceAddDataSource(BindingSource bs, Object obj)
        {
            if (bs != null && obj != null)
            {
                if (obj is DataTable) bs.DataSource = obj;
            }
        }
        #endregion 相关方法属性

        #region 清空Grid数据
        /// <summary>
        /// Clears data from all five grids, hides gridControl1 and blanks the customer label.
        /// Unlike PurgeGridViewData, it keeps the existing columns, so the restored layouts survive
        /// each scan.
        /// </summary>
        private void ClearData()
        {
            gControlExpressWaybill.DataSource = null;
            gControlProduct.DataSource = null;
            grdFengjian.DataSource = null;
            gridControl2.DataSource = null;
            gridControl1.DataSource = null;
            gridControl1.Visible = false;
            gridControl3.DataSource = null;
            lbl_kh.Text = "";
        }
        #endregion
        #region 清空Grouid数据
        /// <summary>
        /// Unbinds the order, order-line and sorting grids and rebuilds their columns from a null
        /// source. Load runs it before the saved layouts are added.
        /// </summary>
        private void PurgeGridViewData()
        {
            gControlExpressWaybill.DataSource = null;
            gControlExpressWaybill.MainView.PopulateColumns();
            gControlExpressWaybill.Refresh();

            gControlProduct.DataSource = null;
            gControlProduct.MainView.PopulateColumns();
            gControlProduct.Refresh();

            grdFengjian.DataSource = null;
            grdFengjian.MainView.PopulateColumns();
            grdFengjian.Refresh();

            grdFengjian.DataSource = null;
            grdFengjian.MainView.PopulateColumns();
            grdFengjian.Refresh();
        }
        #endregion


        #region 验货事件
        private void sbExamineGoods_Click(object sender, EventArgs e)
        {
            try
            {
                // Input containing a single quote is rejected before any lookup runs.
                if (txtExpressWaybill.Text.Trim().Contains("'"))
                {
                    ZendazoPublic.ShowDialogMessage("请输入正确的单号！");
                    return;
                }
                // OrderNumber is not cleared on this path, unlike on Enter, so a hang log or error
                // log here still shows the previous order number.
                SelectInspectionList(sender, e);
            }
            catch (Exception er)
            {
                // With cedMsg checked, errors go to the error log instead of a dialog. This keeps
                // scanning going without popups.
                if (!cedMsg.Checked)
                    ZendazoPublic.ShowDialogMessage("验货异常：" + er.ToString());
                else
                    ErrLog(txtExpressWaybill.Text, OrderNumber, "验货异常：" + er.ToString());
            }
            finally
            {
                // Selecting the text means the next scan replaces the waybill number instead of
                // appending to it.
                txtExpressWaybill.SelectAll();
            }
        }
        private void txtExpressWaybill_KeyDown(object sender, KeyEventArgs e)
        {
            // Key value 13 is Enter, which a barcode scanner usually sends after each code.
            if (e.KeyValue == 13)
            {
                if (txtExpressWaybill.Text.Trim().Contains("'"))
                {
                    MessageBox.Show("请输入正确的单号！");
                    return;
                }
                try
                {
                    // OrderNumber is reset before the lookup, so messages logged during this scan
                    // do not carry the previous order.
                    OrderNumber = "";
                    SelectInspectionList(sender, e);
                }
                catch (Exception er)
                {
                    if (!cedMsg.Checked)
                        ZendazoPublic.ShowDialogMessage("验货异常：" + er.ToString());
                    else
                        ErrLog(txtExpressWaybill.Text, OrderNumber, "验货异常：" + er.ToString());
                }
                finally
                {
                    txtExpressWaybill.SelectAll();
                }
            }
        }

        private void SelectInspectionList(object sender, EventArgs e)
        {
            // Compares the current mode with the one used last time. A change, other than on the
            // first scan, clears and rebuilds the order grid.
            lblErrorMsg.Text = "";
            if (InspectionWay != comboBoxEdit1.Text && InspectionWay != string.Empty)
            {
                gControlExpressWaybill.DataSource = null;
                gControlExpressWaybill.MainView.PopulateColumns();
                gControlExpressWaybill.Refresh();
            }
            InspectionWay = comboBoxEdit1.Text;
            // Hanging applies only in normal mode with the whole-order switch off. For example,
            // labels reading 3 and 5, an order in progress and an enabled barcode box hang that
            // order before the next waybill loads.
            if (InspectionWay == "普通验货")
            {
                if (!cbx_isOpen.Checked)
                {
                    // Progress is judged by comparing the two label texts, not the counter fields,
                    // so the labels must be current.
                    if (!lblExaminedGoodsQuantity.Text.Equals(lblTotalExaminedGoodsQuantity.Text) && isOperating && txtProductBarcode.Enabled)
                    {
                        Log("执行挂单：" + this.txtExpressWaybill.Text + "，" + OrderNumber);
                        sbHangOders_Click(sender, e);
                    }
                }
            }

            //断电后启动验货软件时会传isok=true，进而执行ClearExamineGoodsQuantity();把保存的数量清除，导致断电前已验货的商品数量会被清零
            isok = false;
            // The hang check above must run before this reset and before the counters and grids
            // are cleared. Otherwise the unfinished order would be lost unsaved.
            isOperating = false;
            ClearExamineGoodsQuantity();
            ClearData();
            // Loads the next order for the trimmed waybill number, passing a table identifier and
            // the logged-in user.
            LoadDataWithExamineGoods(WT_USR_T1006_02, this.txtExpressWaybill.Text.Trim(), WFPConfig.Login_Usr);
        }
        #endregion
    }
}
