using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using VelraVia.Commons;
using VelraVia.UserControls;

namespace VelraVia.UI
{
    /// <summary>
    /// 订单处理:待审核、已审核、截单、未付款四个标签页。每页上方是查询面板(控件名与 File2INI 写入
    /// Settings.ini 的名称一致,查询参数名取自 Settings.ini),下方是一个 OrderUserControl。
    /// 第一次打开一页时:初始化查询控件、收集查询条件、加载订单,再按权限设置工具条、右键菜单、分割条与图片。
    /// </summary>
    public class OrderHandlingForm : ObjectForm
    {
        /// <summary>
        /// 一个订单标签页
        /// </summary>
        private class OrderTab
        {
            public TabPageType Type;
            public string Section;
            public XtraTabPage Page;
            public FlowLayoutPanel Conditions;
            public SimpleButton Search;
            public OrderUserControl Orders;
            public bool Loaded;
            public Dictionary<string, string> QueryValues;
        }

        private XtraTabControl xtraTab_Orders;
        private readonly List<OrderTab> tabs = new List<OrderTab>();

        public OrderHandlingForm()
        {
            File2INI.Write();
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Text = "订单处理";
            this.Name = "OrderHandlingForm";
            this.ClientSize = new Size(1280, 800);
            this.StartPosition = FormStartPosition.CenterScreen;

            xtraTab_Orders = new XtraTabControl();
            xtraTab_Orders.Name = "xtraTab_Orders";
            xtraTab_Orders.Dock = DockStyle.Fill;
            AddTab(TabPageType.APPROVAL, "待审核", "APPROVAL", new string[] {
                "lue_datetype", "dateEdit_start", "dateEdit_end", "txt_resultcount", "lue_storage", "lue_handlestate",
                "lue_paystate", "lue_exceptionstate", "lue_sendstate", "lue_ordertype", "chk_shops", "lue_channel",
                "lue_expressage", "lue_cashondelivery", "lue_conditions1", "lue_predicate1", "txt_key1", "lue_or",
                "lue_conditions2", "lue_predicate2", "txt_key2", "lue_hangupstate", "lue_lockedstate", "lue_terminaltype" });
            AddTab(TabPageType.APPROVALED, "已审核", "APPROVALED", new string[] {
                "lue_datetype2", "dateEdit_start2", "dateEdit_end2", "txt_resultcount2", "lue_storage2", "lue_printstate",
                "lue_paystate2", "lue_sendstate2", "lue_ordertype2", "chk_shops2", "lue_channel2", "lue_expressage2",
                "lue_cashondelivery2", "lue_conditions3", "lue_predicate3", "txt_key3", "lue_or2", "lue_conditions4",
                "lue_predicate4", "txt_key4", "lue_hangupstate2", "lue_lockedstate2", "lue_terminaltype2" });
            AddTab(TabPageType.INTERCEPT, "截单", "INTERCEPT", new string[] {
                "lue_datetype3", "dateEdit_start3", "dateEdit_end3", "lue_conditions5", "lue_predicate5", "txt_key5",
                "lue_hangupstate3" });
            AddTab(TabPageType.NON_Payment, "未付款", "NON_Payment", new string[] {
                "lue_datetype4", "dateEdit_start4", "dateEdit_end4", "txt_resultcount4", "lue_storage4", "lue_handlestate4",
                "lue_paystate4", "lue_exceptionstate4", "lue_ordertype4", "chk_shops4", "lue_channel4", "lue_expressage4",
                "lue_conditions7", "lue_predicate7", "txt_key7", "lue_or3", "lue_conditions8", "lue_predicate8", "txt_key8",
                "lue_hangupstate4", "lue_lockedstate4", "lue_terminaltype4", "lue_CommitState" });
            xtraTab_Orders.SelectedPageChanged += new TabPageChangedEventHandler(xtraTab_Orders_SelectedPageChanged);
            this.Controls.Add(xtraTab_Orders);
            this.Load += new EventHandler(OrderHandlingForm_Load);
            this.FormClosing += new FormClosingEventHandler(OrderHandlingForm_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 一个标签页:查询控件按名称前缀建(lue_ 下拉、dateEdit_ 日期、txt_ 文本、chk_ 多选),标题取自 Settings.ini
        /// </summary>
        private void AddTab(TabPageType type, string text, string section, string[] controlNames)
        {
            OrderTab tab = new OrderTab();
            tab.Type = type;
            tab.Section = section;
            tab.Page = new XtraTabPage();
            tab.Page.Name = "xtraTabPage_" + section;
            tab.Page.Text = text;

            PanelControl panel = new PanelControl();
            panel.Dock = DockStyle.Top;
            panel.Height = 96;
            tab.Conditions = new FlowLayoutPanel();
            tab.Conditions.Name = "flow_" + section;
            tab.Conditions.Dock = DockStyle.Fill;
            tab.Conditions.AutoScroll = true;
            foreach (string name in controlNames)
            {
                LabelControl label = new LabelControl();
                label.Text = IniUtility.Read(section, name, BaseConfiger.SettingFilePath);
                label.Margin = new Padding(6, 7, 2, 0);
                Control editor;
                if (name.StartsWith("dateEdit_"))
                {
                    editor = new DateEdit();
                    editor.Width = 150;
                }
                else if (name.StartsWith("txt_"))
                {
                    editor = new TextEdit();
                    editor.Width = name.StartsWith("txt_key") ? 110 : 50;
                }
                else if (name.StartsWith("chk_"))
                {
                    editor = new CheckedListBoxControl();
                    editor.Width = 130;
                    editor.Height = 44;
                }
                else
                {
                    editor = new LookUpEdit();
                    editor.Width = 90;
                }
                editor.Name = name;
                tab.Conditions.Controls.Add(label);
                tab.Conditions.Controls.Add(editor);
            }
            tab.Search = new SimpleButton();
            tab.Search.Name = "simplebtn_search_" + section;
            tab.Search.Text = "查询";
            tab.Search.Width = 70;
            tab.Search.Dock = DockStyle.Right;
            tab.Search.Click += (s, e) => Search(tab);
            panel.Controls.Add(tab.Conditions);
            panel.Controls.Add(tab.Search);

            tab.Orders = new OrderUserControl();
            tab.Orders.Name = "orderUserControl_" + section;
            tab.Orders.Dock = DockStyle.Fill;
            tab.Page.Controls.Add(tab.Orders);
            tab.Page.Controls.Add(panel);
            xtraTab_Orders.TabPages.Add(tab.Page);
            tabs.Add(tab);
        }

        private OrderTab FindTab(XtraTabPage page)
        {
            foreach (OrderTab tab in tabs)
            {
                if (tab.Page == page) return tab;
            }
            return null;
        }

        private void OrderHandlingForm_Load(object sender, EventArgs e)
        {
            // 打开时显示 Settings.ini 中记下的标签页(File2INI 写为“待审核”)
            string tabName = IniUtility.Read("TabPage", "TabName", BaseConfiger.SettingFilePath);
            OrderTab first = tabs[0];
            foreach (OrderTab tab in tabs)
            {
                if (tab.Page.Text == tabName) first = tab;
            }
            if (xtraTab_Orders.SelectedTabPage == first.Page)
                ShowTab(first);
            else
                xtraTab_Orders.SelectedTabPage = first.Page;
        }

        private void xtraTab_Orders_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            OrderTab tab = FindTab(e.Page);
            if (tab != null)
                ShowTab(tab);
        }

        /// <summary>
        /// 切换到一页:当前页类型与查询条件换成该页的;第一次打开时加载
        /// </summary>
        private void ShowTab(OrderTab tab)
        {
            SelectedTabPage.TabType = tab.Type;
            if (tab.Loaded)
            {
                QueryControlDataSource.QueryControlDefVal = tab.QueryValues;
                return;
            }
            Cursor = Cursors.WaitCursor;
            try
            {
                InitQueryControl(tab.Conditions.Controls, tab.Type);
                BulidQueryCondition(tab.Conditions.Controls);
                tab.QueryValues = QueryControlDataSource.QueryControlDefVal;
                tab.Orders.InitializeDataSource();
                tab.Orders.Authorize();
                tab.Orders.ShowMenu();
                tab.Orders.LoadSpliter();
                tab.Orders.ShowPic();
                tab.Loaded = true;
                switch (tab.Type)
                {
                    case TabPageType.APPROVAL:
                        SelectedTabPage.IsApprovalHit = true;
                        break;
                    case TabPageType.APPROVALED:
                        SelectedTabPage.IsApprovaledHit = true;
                        break;
                    case TabPageType.INTERCEPT:
                        SelectedTabPage.IsInterceptHit = true;
                        break;
                    case TabPageType.NON_Payment:
                        SelectedTabPage.IsNONPaymentHit = true;
                        break;
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 查询:按当前查询面板重新收集条件并加载订单
        /// </summary>
        private void Search(OrderTab tab)
        {
            SelectedTabPage.TabType = tab.Type;
            BulidQueryCondition(tab.Conditions.Controls);
            tab.QueryValues = QueryControlDataSource.QueryControlDefVal;
            tab.Orders.InitializeDataSource();
        }

        private void OrderHandlingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 记下各页的分割条位置和当前页,缓存的查询数据在下次打开时重新取
            OrderTab current = FindTab(xtraTab_Orders.SelectedTabPage);
            foreach (OrderTab tab in tabs)
            {
                if (!tab.Loaded || tab == current) continue;
                SelectedTabPage.TabType = tab.Type;
                tab.Orders.SaveSpliterPosition();
            }
            if (current != null && current.Loaded)
            {
                SelectedTabPage.TabType = current.Type;
                current.Orders.SaveSpliterPosition();
            }
            QueryControlDataSource.Dispose();
        }
    }
}
