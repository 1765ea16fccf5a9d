/*
 * Sets up an order screen with an order list grid, an order detail grid and a DevExpress toolbar,
 * and decides which toolbar buttons are visible. The constructor applies the colours and
 * subscribes the control's own public events to handlers in this class, so raising those events
 * from outside runs that handling here. UpdateBarButtonItem sets each button's visibility from
 * three inputs: whether this is the first showing, the type of the selected tab, and a flag in the
 * second table of the DataSet it is given. SelectedTabPage must be set before it is called with
 * isFirstShow false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using VelraVia.Commons;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Data.SqlClient;
using DevExpress.XtraBars.Docking;
using WFPCSBase;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
namespace VelraVia.UserControls
{
    public partial class OrderUserControl : UserControl
    {

        public event SaveGridStyleHandler saveGridStyle;                        //保存Grid样式事件
        public event BarHandler barEvent;                                       //工具条触发事件
        public event MenuHandler menuEvent;                                     //右键事件
        public event SpliterHandler spliterEvent;                               //记录分割器位置
        public event ShowPicHandler showPicEvent;//显示图片
        public  Dictionary<string, string> _SelectedOrders = new Dictionary<string, string>(); //选中的订单
        private DataSet tabSet = null;
        private DataSet orderSet = null;
        public bool isCompeleted = false;
        RepositoryItemLookUpEdit rlue_kuaidi = null;//快递公司
        Boolean flag = false;//筛选行

        IBusinessBiz tabBiz = new TabToolBarBussinessBiz();
        string exception = string.Empty;
        IBusinessBiz biz = new ToolBarBusinessBiz();
        bool isChange = true;
        bool isSecondChange = false;
        bool detailChange = false;
        private IContainer components = null;


        public OrderUserControl()
        {
            // CheckForIllegalCrossThreadCalls is a static Control property, so setting it here
            // turns off the cross-thread access check for every control in the process, not only
            // this one.
            CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();

            // Lets several detail rows be selected at once.
            gv_OrderDetail.OptionsSelection.MultiSelect = true;
            splitContainerControl1.Panel2.BackColor = Color.FromArgb(216, 230, 243);
            gv_orderList.Appearance.Empty.BackColor = Color.FromArgb(224, 255, 255);
            gv_OrderDetail.Appearance.Empty.BackColor=Color.FromArgb(224, 255, 255);
            barDockControl1.Appearance.BackColor = Color.FromArgb(216, 230, 243);
            bar_Business.Appearance.BackColor = Color.FromArgb(224, 255, 255);
            barDockControl13.Appearance.BackColor = Color.FromArgb(216, 230, 243);
            barAndDockingController1.AppearancesBar.Dock.BackColor = Color.FromArgb(216, 230, 243);
            // The control subscribes to its own events, so raising saveGridStyle or spliterEvent
            // from outside runs SaveSpliterPosition or LoadSpliter here.
            saveGridStyle += new SaveGridStyleHandler(SaveSpliterPosition);
            // Raising barEvent re-applies the rights check (Authorize).
            barEvent += new BarHandler(Authorize);
            // Raising menuEvent re-applies the context-menu rights (ShowMenu).
            menuEvent += new MenuHandler(ShowMenu);
            spliterEvent += new SpliterHandler(LoadSpliter);
            // Raising showPicEvent re-applies the picture-panel setting (ShowPic).
            showPicEvent += new ShowPicHandler(ShowPic);
           
        }
        /// <summary>
        /// When isFirstShow is true the item is hidden and set is never read, so it may be null;
        /// otherwise set must be non-null.
        /// </summary>
        private void UpdateBarButtonItem(DevExpress.XtraBars.BarButtonItem item, bool isFirstShow, DataSet set)
        {
            if (isFirstShow)
            {
                item.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
            else
            {
                // Exactly two tables means the second one carries a flag in its first cell, and
                // that table needs at least one row or Rows[0] throws. On tab types other than
                // APPROVAL and APPROVALED, the item's visibility is left as it was.
                if (set.Tables.Count == 2)
                {
                    if (SelectedTabPage.TabType == TabPageType.APPROVAL)
                    {
                        // On APPROVAL tabs a flag of "0" hides "反确认" and "财审确认" and shows every
                        // other item, while a flag of "1" shows all of them.
                        if ((item.Caption == "反确认" || item.Caption == "财审确认") && set.Tables[1].Rows[0][0].ToString() != "1")
                            item.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        else
                            item.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    }
                    if (SelectedTabPage.TabType == TabPageType.APPROVALED)
                    {
                        // On APPROVALED tabs the flag decides which single caption is hidden:
                        // "反财审" when the flag is not "1", and "反确认" when it is.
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
                    // Without the flag table, "开票标记" is shown on NEW and NON_Payment tabs. On
                    // other tabs it keeps its current visibility rather than being hidden, so a
                    // hide from an earlier call persists.
                    if (item.Caption == "开票标记")
                    {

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
