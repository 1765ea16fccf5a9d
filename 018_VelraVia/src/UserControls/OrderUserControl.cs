using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using VelraVia.Commons;
using DevExpress.XtraEditors;
using WFPCsBase.BaseHandle;
using DevExpress.XtraEditors.Controls;
using System.Data.SqlClient;
using DevExpress.XtraBars.Docking;
using VelraVia.Modules;
using WFPCSBase;
using VelraVia.Forms;
using VelraVia.Forms.UserActionForm;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using VelraVia.Forms.UserForm;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
using VelraVia.ScanCode;
namespace VelraVia.UserControls
{
    public partial class OrderUserControl : UserControl
    {
        /// <summary>
        /// The handler delegates below match the public events declared after them, one delegate
        /// per event.
        /// </summary>
        public delegate void SaveGridStyleHandler();//保存Grid样式事件
        public delegate void BarHandler(BusinessAction action,Control control);            //工具条触发事件
        public delegate void MenuHandler(BusinessAction action, List<ControlIndex> index);  //右键事件
        public delegate void SpliterHandler();                                              //记录分割器位置
        public delegate void ShowPicHandler(OrderUserControl control);//显示图片

        public event SaveGridStyleHandler saveGridStyle;                        //保存Grid样式事件
        public event BarHandler barEvent;                                       //工具条触发事件
        public event MenuHandler menuEvent;                                     //右键事件
        public event SpliterHandler spliterEvent;                               //记录分割器位置
        public event ShowPicHandler showPicEvent;//显示图片
        /// <summary>
        /// Keyed by string, so adding the same order twice replaces its entry rather than listing
        /// it twice.
        /// </summary>
        public  Dictionary<string, string> _SelectedOrders = new Dictionary<string, string>(); //选中的订单
        private DataSet tabSet = null;
        private DataSet orderSet = null;
        public bool isCompeleted = false;
        RepositoryItemLookUpEdit rlue_kuaidi = null;//快递公司
        Boolean flag = false;//筛选行

        /// <summary>
        /// The tab toolbar and the main toolbar use separate business objects, so their actions are
        /// resolved independently.
        /// </summary>
        IBusinessBiz tabBiz = new TabToolBarBussinessBiz();
        string exception = string.Empty;
        IBusinessBiz biz = new ToolBarBusinessBiz();
        /// <summary>
        /// isChange starts true and the other two change flags start false. Code reading them sees
        /// that state until something sets them.
        /// </summary>
        bool isChange = true;
        bool isSecondChange = false;
        bool detailChange = false;
        private IContainer components = null;

        private SplitContainerControl splitContainerControl1;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarManager barManager_Business;
        private DevExpress.XtraBars.Bar bar_Business;
        private DevExpress.XtraBars.BarButtonItem 全选barButtonItem;
        private SplitContainerControl splitContainerControl2;
        private SplitContainer splitContainerControl3;
        private DevExpress.XtraGrid.GridControl gc_orderList;
        private GridView gv_orderList;
        private GroupBox 其他备注groupBox;
        private MemoEdit memo_otherMark;
        private GroupBox 客服备注groupBox;
        private MemoEdit memo_customerService;
        private GroupBox 内部便签groupBox;
        private MemoEdit memo_innerMark;
        private GroupBox 买家留言groupBox;
        private MemoEdit memo_buyerLeaveMsg;
        private XtraTabControl xtraTab_List;
        private XtraTabPage 订单明细xtraTabPage;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private XtraTabPage 套装明细xtraTabPage;
        private XtraTabPage 参与的促销xtraTabPage;
        private XtraTabPage 合并拆分历史xtraTabPage;
        private XtraTabPage 线上原始订单xtraTabPage;
        private XtraTabPage 操作记录xtraTabPage;
        private XtraTabPage 日志xtraTabPage;
        private XtraTabPage 支付明细xtraTabPage;
        private XtraTabPage 产品库位xtraTabPage;
        private XtraTabPage 汇总xtraTabPage;
        private XtraTabPage 发票信息xtraTabPage;
        private XtraTabPage xtraTabPage1;
        private DevExpress.XtraBars.BarDockControl barDockControl5;
        private DevExpress.XtraBars.BarDockControl barDockControl6;
        private DevExpress.XtraBars.BarDockControl barDockControl7;
        private DevExpress.XtraBars.BarDockControl barDockControl8;
        private XtraTabPage xtraTabPage2;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private GridView gridView1;
        private XtraTabPage xtraTabPage3;
        private DevExpress.XtraGrid.GridControl gridControl2;
        private GridView gridView2;
        private XtraTabPage xtraTabPage4;
        private DevExpress.XtraGrid.GridControl gridControl3;
        private GridView gridView3;
        private XtraTabPage xtraTabPage5;
        private DevExpress.XtraGrid.GridControl gridControl4;
        private GridView gridView4;
        private XtraTabPage xtraTabPage6;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private LabelControl labelControl4;
        private LabelControl labelControl5;
        private LabelControl labelControl6;
        private LabelControl labelControl7;
        private LabelControl labelControl8;
        private LabelControl labelControl9;
        private LabelControl labelControl10;
        private LabelControl labelControl11;
        private LabelControl labelControl12;
        private LabelControl labelControl13;
        private LabelControl labelControl14;
        private XtraTabPage xtraTabPage7;
        private DevExpress.XtraGrid.GridControl gridControl5;
        private GridView gridView5;
        private DevExpress.XtraBars.BarDockControl barDockControl9;
        private DevExpress.XtraBars.BarDockControl barDockControl10;
        private DevExpress.XtraBars.BarDockControl barDockControl11;
        private DevExpress.XtraBars.BarDockControl barDockControl12;
        private XtraTabPage xtraTabPage8;
        private DevExpress.XtraGrid.GridControl gridControl6;
        private GridView gridView6;
        private XtraTabPage xtraTabPage9;
        private DevExpress.XtraGrid.GridControl gridControl7;
        private GridView gridView7;
        private XtraTabPage xtraTabPage10;
        private DevExpress.XtraGrid.GridControl gridControl8;
        private GridView gridView8;
        private XtraTabPage xtraTabPage11;
        private DevExpress.XtraGrid.GridControl gridControl9;
        private GridView gridView9;
        private DevExpress.XtraBars.BarManager barManager_Detail;
        private DevExpress.XtraBars.Bar bar_Detail;
        private DevExpress.XtraBars.BarButtonItem 套装明细barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 订单明细删除barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 订单明细保存barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 订单明细刷新barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 全部订单明细barButtonItem;
        private SplitContainer splitContainerControl4;
        private DevExpress.XtraGrid.GridControl gc_OrderDetail;
        private GridView gv_OrderDetail;
        private PictureEdit picture_img;
        private DevExpress.XtraBars.BarDockControl barDockControl15;
        private DevExpress.XtraBars.BarDockControl barDockControl16;
        private DevExpress.XtraBars.BarDockControl barDockControl14;
        private DevExpress.XtraBars.BarDockControl barDockControl13;
        private DevExpress.XtraBars.BarManager barManager_Log;
        private DevExpress.XtraBars.Bar bar_Log;
        private DevExpress.XtraBars.BarButtonItem 查看全部日志barButtonItem;
        private DevExpress.XtraGrid.GridControl gc_SuitDetail;
        private GridView gv_SuitDetail;
        private DevExpress.XtraGrid.GridControl gc_Promotion;
        private GridView gv_Promotion;
        private DevExpress.XtraGrid.GridControl gc_MergeHistory;
        private GridView gv_MergeHistory;
        private DevExpress.XtraGrid.GridControl gc_OnlineOriginal;
        private GridView gv_OnlineOriginal;
        private DevExpress.XtraGrid.GridControl gc_Log;
        private GridView gv_Log;
        private DevExpress.XtraGrid.GridControl gc_PaymentDetail;
        private GridView gv_PaymentDetail;
        private DevExpress.XtraGrid.GridControl gc_ProStorage;
        private GridView gv_ProStorage;
        private DevExpress.XtraGrid.GridControl gc_Summary;
        private GridView gv_Summary;
        private DevExpress.XtraGrid.GridControl gc_Invoice;
        private GridView gv_Invoice;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraBars.BarButtonItem 确认barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 反确认barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 自动确认barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 财审确认barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 反财审barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 合并barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 自动合并barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 拆分barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 加产品barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 批量加产品barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 批量改barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 更换产品barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 批量删除barButtonItem;
        private DevExpress.XtraBars.BarButtonItem barButtonItem13;
        private DevExpress.XtraBars.BarButtonItem 缺货单列表barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 颜色barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 手动发货barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 取消发货barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 批量验货barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 货到付款到款barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 批量改快递barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 复制barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 内部便签barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 挂起barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 解挂barButtonIte;
        private DevExpress.XtraBars.BarButtonItem 到款barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 批量到款barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 取消barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 反取消barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 汇总barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 发票barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 开票标记barButtonItem32;
        private DevExpress.XtraBars.BarButtonItem 保存barButtonItem;
        private DevExpress.XtraBars.BarButtonItem barButtonItem34;
        private DevExpress.XtraBars.BarButtonItem barButtonItem35;
        private DevExpress.XtraBars.BarButtonItem barButtonItem36;
        private DevExpress.XtraBars.BarButtonItem barButtonItem37;
        private DevExpress.XtraBars.BarButtonItem barButtonItem38;
        private DevExpress.XtraBars.BarButtonItem barButtonItem39;
        private DevExpress.XtraBars.BarButtonItem barButtonItem40;
        private DevExpress.XtraBars.BarButtonItem barButtonItem41;
        private DevExpress.XtraBars.BarButtonItem barButtonItem42;
        private DevExpress.XtraBars.BarButtonItem barButtonItem43;
        private DevExpress.XtraBars.BarButtonItem barButtonItem44;
        private DevExpress.XtraBars.BarButtonItem barButtonItem45;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 全选toolStripMenuItem;
        private ToolStripMenuItem 确认ToolStripMenuItem;
        private ToolStripMenuItem 反确认ToolStripMenuItem;
        private ToolStripMenuItem 财审确认ToolStripMenuItem;
        private ToolStripMenuItem 反财审确认ToolStripMenuItem;
        private ToolStripMenuItem 合并ToolStripMenuItem;
        private ToolStripMenuItem 自动合并ToolStripMenuItem;
        private ToolStripMenuItem 拆分ToolStripMenuItem;
        private ToolStripMenuItem 加产品ToolStripMenuItem;
        private ToolStripMenuItem 批量加产品ToolStripMenuItem;
        private ToolStripMenuItem 批量改ToolStripMenuItem;
        private ToolStripMenuItem 更换产品ToolStripMenuItem;
        private ToolStripMenuItem 批量删除ToolStripMenuItem;
        private ToolStripMenuItem 导入csvToolStripMenuItem;
        private ToolStripMenuItem 缺货单列表ToolStripMenuItem;
        private ToolStripMenuItem 颜色ToolStripMenuItem;
        private ToolStripMenuItem 手动发货ToolStripMenuItem;
        private ToolStripMenuItem 取消发货ToolStripMenuItem;
        private ToolStripMenuItem 批量验货ToolStripMenuItem;
        private ToolStripMenuItem 货到付款到款ToolStripMenuItem;
        private ToolStripMenuItem 批量改快递ToolStripMenuItem;
        private ToolStripMenuItem 复制ToolStripMenuItem;
        private ToolStripMenuItem 内部便签ToolStripMenuItem;
        private ToolStripMenuItem 挂起ToolStripMenuItem;
        private ToolStripMenuItem 解挂ToolStripMenuItem;
        private ToolStripMenuItem 到款ToolStripMenuItem;
        private ToolStripMenuItem 批量到款ToolStripMenuItem;
        private ToolStripMenuItem 取消ToolStripMenuItem;
        private ToolStripMenuItem 反取消ToolStripMenuItem;
        private ToolStripMenuItem 汇总ToolStripMenuItem;
        private ToolStripMenuItem 发票ToolStripMenuItem;
        private ToolStripMenuItem 导出ToolStripMenuItem;
        private ToolStripMenuItem 帮助ToolStripMenuItem;
        private ToolStripMenuItem 自动确认ToolStripMenuItem;
        private ToolStripMenuItem 导出ExcelToolStripMenuItem;
        private ToolStripMenuItem 导出文本ToolStripMenuItem;
        private ToolStripMenuItem 导出HtmlToolStripMenuItem;
        private DevExpress.XtraBars.BarDockControl barDockControl19;
        private DevExpress.XtraBars.BarDockControl barDockControl20;
        private DevExpress.XtraBars.BarDockControl barDockControl18;
        private DevExpress.XtraBars.BarDockControl barDockControl17;
        private DevExpress.XtraBars.BarManager barManager_Invoice;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem Invoice_Save;
        private DevExpress.XtraBars.BarButtonItem Invoice_Delete;
        private DevExpress.XtraBars.BarButtonItem Invoice_Refresh;
        private ToolStripMenuItem 复制2toolStripMenuItem;
        private ToolStripMenuItem 选择toolStripMenuItem;
        private DevExpress.XtraGrid.GridControl gc_operationlog;
        private GridView gv_operationlog;
        private DevExpress.XtraBars.BarCheckItem barCheckItem1;
        private DevExpress.XtraBars.BarEditItem 显示图片barEditItem;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraBars.BarEditItem barEditItem1;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem toolStripMenuItem导出;
        private ToolStripMenuItem toolStripMenuItem35;
        private ToolStripMenuItem toolStripMenuItem36;
        private ToolStripMenuItem toolStripMenuItem37;

        /// <summary>
        /// Wires the control's own handlers to its public events. From construction on, each event
        /// has at least one subscriber, so raising them does not hit a null delegate unless these
        /// handlers are removed again.
        /// </summary>
        public OrderUserControl()
        {
            CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();

            // Lets the detail grid hold several selected rows at once, so actions on order lines
            // can act on more than the focused row.
            gv_OrderDetail.OptionsSelection.MultiSelect = true;
            // The colours are assigned after InitializeComponent so they override whatever the
            // designer set for these parts.
            splitContainerControl1.Panel2.BackColor = Color.FromArgb(216, 230, 243);
            gv_orderList.Appearance.Empty.BackColor = Color.FromArgb(224, 255, 255);
            gv_OrderDetail.Appearance.Empty.BackColor=Color.FromArgb(224, 255, 255);
            barDockControl1.Appearance.BackColor = Color.FromArgb(216, 230, 243);
            bar_Business.Appearance.BackColor = Color.FromArgb(224, 255, 255);
            barDockControl13.Appearance.BackColor = Color.FromArgb(216, 230, 243);
            barAndDockingController1.AppearancesBar.Dock.BackColor = Color.FromArgb(216, 230, 243);
            // Saving grid style is routed to the splitter-position save, so raising saveGridStyle
            // stores the splitter layout.
            saveGridStyle += new SaveGridStyleHandler(SaveSpliterPosition);
            // Toolbar events go through Authorize first, so the business action and the control
            // that raised it reach the rights check.
            barEvent += new BarHandler(Authorize);
            // Context-menu events carry the list of selected indexes to ShowMenu.
            menuEvent += new MenuHandler(ShowMenu);
            // Raising spliterEvent restores the stored splitter positions through LoadSpliter.
            spliterEvent += new SpliterHandler(LoadSpliter);
            // The picture event passes this control itself, so the handler works on this
            // instance's picture box and grids.
            showPicEvent += new ShowPicHandler(ShowPic);
           
        }
        /// <summary>
        /// Sets one toolbar button's visibility from the selected tab's type and a rights result
        /// set. On a first show every button passed in is hidden. Otherwise two shapes of set are
        /// handled. With two tables, the first cell of table 1 is read as a flag where only the
        /// text "1" counts as granted. Any other count of tables takes the invoice-marking path.
        /// Buttons are matched by Caption, so renaming a caption silently changes which rule
        /// applies to it.
        /// </summary>
        private void UpdateBarButtonItem(DevExpress.XtraBars.BarButtonItem item, bool isFirstShow, DataSet set)
        {
            // A first show hides the button regardless of tab or set, and the set is not read at
            // all, so it may be null on this path.
            if (isFirstShow)
            {
                item.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
            else
            {
                // With two tables, table 1 must hold at least one row. An empty table 1 throws
                // here instead of falling back to a default. Tabs other than APPROVAL and
                // APPROVALED leave the button's visibility exactly as it was before the call.
                if (set.Tables.Count == 2)
                {
                    // On the approval tab, a user without the flag cannot see "反确认" or "财审确认".
                    // Every other button, and these two when the flag is "1", is shown.
                    if (SelectedTabPage.TabType == TabPageType.APPROVAL)
                    {
                        // The flag is compared as text, so a value of 1 stored as a number still
                        // matches. " 1" or "1.0" would count as not granted.
                        if ((item.Caption == "反确认" || item.Caption == "财审确认") && set.Tables[1].Rows[0][0].ToString() != "1")
                            item.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        else
                            item.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    }
                    // On the approved tab the flag decides which undo is offered. Without the flag
                    // "反财审" is hidden. With the flag "反确认" is hidden instead. In both cases every
                    // other button is shown, so exactly one of the two undo buttons stays visible.
                    if (SelectedTabPage.TabType == TabPageType.APPROVALED)
                    {
                        // Same text comparison as on the approval tab: only the exact string "1"
                        // takes the second branch.
                        if (set.Tables[1].Rows[0][0].ToString() != "1")
                        {
                            if (item.Caption == "反财审")
                                item.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            else
                                item.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                        }
                        else
                        {
                            if (item.Caption == "反确认")
                                item.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            else
                                item.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                        }
                    }
                }
                else
                {
                    // This path is for sets without exactly two tables. The set's contents are not
                    // read here, so only the tab type matters.
                    if (item.Caption == "开票标记")
                    {

                        // "开票标记" is made visible only on the new and unpaid tabs. On any other tab
                        // it is not hidden, it just keeps its previous visibility. Whatever
                        // earlier call last set it still decides whether it shows.
                        if (SelectedTabPage.TabType == TabPageType.NEW || SelectedTabPage.TabType == TabPageType.NON_Payment)
                    {  item.Visibility = DevExpress.XtraBars.BarItemVisibility.Always; }
                    }
                    else
                    {  item.Visibility = DevExpress.XtraBars.BarItemVisibility.Always; }
                }
            }
        }
    }
}
