using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VelraVia.Commons;
using VelraVia.Properties;
using VelraVia.Server.BLL;

namespace VelraVia.UI
{
    /// <summary>
    /// 加产品、批量加产品、更换产品、缺货单列表窗体的公共部分:按关键字查物品、表格绑定与列布局保存。
    /// </summary>
    public class ProduceBaseForm : Form
    {
        protected string exception;
        protected bool isSuccessed = false;

        /// <summary>
        /// 异常信息(构造时服务器返回的提示)
        /// </summary>
        public string Exception
        {
            get { return exception; }
            set { exception = value; }
        }

        /// <summary>
        /// 是否操作成功
        /// </summary>
        public bool IsSuccessed
        {
            get { return isSuccessed; }
            set { isSuccessed = value; }
        }

        protected Panel panel_top;
        protected TextEdit txt_keyValue;
        protected SimpleButton simplebtn_search;
        protected TextEdit txt_count;
        protected SimpleButton simplebtn_Close;

        protected void InitBaseComponent(string caption, bool withCount)
        {
            this.Text = caption;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Size = new Size(900, 600);
            this.KeyPreview = true;

            panel_top = new Panel();
            panel_top.Dock = DockStyle.Top;
            panel_top.Height = 36;
            LabelControl lbl_key = new LabelControl();
            lbl_key.Text = "关键字";
            lbl_key.Location = new Point(8, 10);
            txt_keyValue = new TextEdit();
            txt_keyValue.Name = "txt_keyValue";
            txt_keyValue.Location = new Point(56, 6);
            txt_keyValue.Width = 180;
            txt_keyValue.KeyPress += (s, e) => { if (e.KeyChar == '\r') Search(); };
            simplebtn_search = new SimpleButton();
            simplebtn_search.Name = "simplebtn_search";
            simplebtn_search.Text = "搜索";
            simplebtn_search.Location = new Point(244, 5);
            simplebtn_search.Click += (s, e) => Search();
            panel_top.Controls.AddRange(new Control[] { lbl_key, txt_keyValue, simplebtn_search });
            if (withCount)
            {
                LabelControl lbl_count = new LabelControl();
                lbl_count.Text = "数量";
                lbl_count.Location = new Point(336, 10);
                txt_count = new TextEdit();
                txt_count.Name = "txt_count";
                txt_count.Location = new Point(372, 6);
                txt_count.Width = 60;
                txt_count.Text = "1";
                panel_top.Controls.AddRange(new Control[] { lbl_count, txt_count });
            }

            Panel panel_bottom = new Panel();
            panel_bottom.Dock = DockStyle.Bottom;
            panel_bottom.Height = 36;
            simplebtn_Close = new SimpleButton();
            simplebtn_Close.Name = "simplebtn_Close";
            simplebtn_Close.Text = "关闭";
            simplebtn_Close.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            simplebtn_Close.Location = new Point(800, 5);
            simplebtn_Close.Click += (s, e) => this.Close();
            panel_bottom.Controls.Add(simplebtn_Close);
            this.Controls.Add(panel_bottom);
            this.Controls.Add(panel_top);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
                this.Close();
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// 按关键字重新查询物品列表
        /// </summary>
        protected virtual void Search()
        {
        }

        protected static GridControl NewGrid(string name, out GridView view)
        {
            GridControl grid = new GridControl();
            view = new GridView();
            grid.Name = "gc_" + name;
            view.Name = "gv_" + name;
            grid.MainView = view;
            grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { view });
            view.GridControl = grid;
            view.OptionsView.ShowGroupPanel = false;
            view.OptionsBehavior.Editable = false;
            grid.Dock = DockStyle.Fill;
            return grid;
        }

        /// <summary>
        /// 绑定表格,读取并在调整后保存该表格的列布局(cssName 为 CSSFilePath 中的名称)
        /// </summary>
        protected static void BindGrid(GridControl grid, GridView view, DataTable table, string cssName)
        {
            grid.DataSource = table;
            string file = BaseConfiger.GridStyleFilePath(cssName);
            if (File.Exists(file))
                view.RestoreLayoutFromXml(file);
            if (view.Tag == null)
            {
                view.Tag = cssName;
                view.ColumnWidthChanged += (s, e) => view.SaveLayoutToXml(BaseConfiger.GridStyleFilePath(cssName));
                view.ColumnPositionChanged += (s, e) => view.SaveLayoutToXml(BaseConfiger.GridStyleFilePath(cssName));
            }
        }

        /// <summary>
        /// 服务器回复的第二个表只有一列时是提示信息
        /// </summary>
        protected static string MessageOf(DataSet ds)
        {
            if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Columns.Count == 1 && ds.Tables[1].Rows.Count > 0)
                return ds.Tables[1].Rows[0][0].ToString();
            return null;
        }

        /// <summary>
        /// 订货数量:1 到 7 位正整数
        /// </summary>
        protected bool CheckCount()
        {
            string value = txt_count.Text.Trim();
            if (value.Length > 7 || !Regex.IsMatch(value, "^([1-9]\\d*)$"))
            {
                MessageBoxExt.ShowBaseInfo("数据格式不正确!", "提示");
                return false;
            }
            return true;
        }

        protected static string FocusedValue(GridView view, string field)
        {
            if (view.FocusedRowHandle < 0 || view.DataRowCount < 1)
                return string.Empty;
            object value = view.GetRowCellValue(view.FocusedRowHandle, field);
            return value == null ? string.Empty : value.ToString();
        }
    }

    /// <summary>
    /// 加产品:给一张订单增加物品
    /// </summary>
    public class AddProduceForm : ProduceBaseForm
    {
        private string orderId;
        private string tableName;
        private GridControl gc_produces;
        private GridView gv_produces;
        private GridControl gc_added;
        private GridView gv_added;
        private SimpleButton simplebtn_add;

        public AddProduceForm(string orderId, string tableName)
        {
            this.orderId = orderId;
            this.tableName = tableName;
            InitializeComponent();
            LoadProduces();
        }

        private void InitializeComponent()
        {
            InitBaseComponent("加产品 - " + orderId, true);
            simplebtn_add = new SimpleButton();
            simplebtn_add.Name = "simplebtn_add";
            simplebtn_add.Text = "增加";
            simplebtn_add.Location = new Point(440, 5);
            simplebtn_add.Click += new EventHandler(simplebtn_add_Click);
            panel_top.Controls.Add(simplebtn_add);

            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.Orientation = Orientation.Horizontal;
            gc_produces = NewGrid("produces", out gv_produces);
            gc_added = NewGrid("added", out gv_added);
            split.Panel1.Controls.Add(gc_produces);
            split.Panel2.Controls.Add(gc_added);
            this.Controls.Add(split);
            split.BringToFront();
        }

        private void LoadProduces()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["订单编号"] = orderId;
            dic["表名称"] = tableName;
            dic["关键字"] = txt_keyValue.Text.Trim();
            DataSet ds = BizActionServerBLL.Instance.Interact2DataBase(string.Empty, Resources.加产品物品列表, dic);
            string message = MessageOf(ds);
            if (message != null)
            {
                exception = message;
                return;
            }
            if (ds != null && ds.Tables.Count > 1)
                BindGrid(gc_produces, gv_produces, ds.Tables[1], CSSFilePath.ADDPRO);
        }

        protected override void Search()
        {
            LoadProduces();
            if (!string.IsNullOrEmpty(exception))
            {
                MessageBoxExt.ShowBaseInfo(exception, "提示");
                exception = null;
            }
        }

        private void simplebtn_add_Click(object sender, EventArgs e)
        {
            string produceId = FocusedValue(gv_produces, "产品编号");
            if (string.IsNullOrEmpty(produceId))
            {
                MessageBoxExt.ShowBaseInfo("请选择产品", "提示");
                return;
            }
            if (!CheckCount())
                return;
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["订单编号"] = orderId;
            dic["表名称"] = tableName;
            dic["产品编号"] = produceId;
            dic["订货数量"] = txt_count.Text.Trim();
            dic["type"] = SelectedTabPage.TabType.ToString();
            DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("加产品", Resources.加产品, dic);
            if (ds != null && ds.Tables.Count > 1)
            {
                string message = ds.Tables[1].Rows[0][0].ToString();
                if (message.Contains("成功"))
                {
                    isSuccessed = true;
                    if (ds.Tables.Count > 2)
                        BindGrid(gc_added, gv_added, ds.Tables[2], CSSFilePath.ADDEDPRO);
                }
                MessageBoxExt.ShowBaseInfo(message, "提示");
            }
        }
    }

    /// <summary>
    /// 批量加产品:给选中的多张订单增加同一物品
    /// </summary>
    public class AddMoreProduceForm : ProduceBaseForm
    {
        private List<string> orderCodes;
        private string tableName;
        private GridControl gc_produces;
        private GridView gv_produces;
        private SimpleButton simplebtn_confirm;

        public AddMoreProduceForm(List<string> orders, string t)
        {
            orderCodes = orders;
            tableName = t;
            InitializeComponent();
            LoadProduces();
        }

        private void InitializeComponent()
        {
            InitBaseComponent("批量加产品", true);
            simplebtn_confirm = new SimpleButton();
            simplebtn_confirm.Name = "simplebtn_confirm";
            simplebtn_confirm.Text = "确认";
            simplebtn_confirm.Location = new Point(440, 5);
            simplebtn_confirm.Click += new EventHandler(simplebtn_confirm_Click);
            LabelControl lbl_mark = new LabelControl();
            lbl_mark.Text = "共选择[" + orderCodes.Count + "]条";
            lbl_mark.Location = new Point(530, 10);
            panel_top.Controls.AddRange(new Control[] { simplebtn_confirm, lbl_mark });
            gc_produces = NewGrid("produces", out gv_produces);
            this.Controls.Add(gc_produces);
            gc_produces.BringToFront();
        }

        private void LoadProduces()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["订单编号"] = orderCodes.Count > 0 ? orderCodes[0] : string.Empty;
            dic["表名称"] = tableName;
            dic["关键字"] = txt_keyValue.Text.Trim();
            DataSet ds = BizActionServerBLL.Instance.Interact2DataBase(string.Empty, Resources.加产品物品列表, dic);
            string message = MessageOf(ds);
            if (message != null)
            {
                exception = message;
                return;
            }
            if (ds != null && ds.Tables.Count > 1)
                BindGrid(gc_produces, gv_produces, ds.Tables[1], CSSFilePath.ADDMOREPRO);
        }

        protected override void Search()
        {
            LoadProduces();
            if (!string.IsNullOrEmpty(exception))
            {
                MessageBoxExt.ShowBaseInfo(exception, "提示");
                exception = null;
            }
        }

        private void simplebtn_confirm_Click(object sender, EventArgs e)
        {
            string produceId = FocusedValue(gv_produces, "产品编号");
            if (string.IsNullOrEmpty(produceId))
            {
                MessageBoxExt.ShowBaseInfo("请选择产品", "提示");
                return;
            }
            if (!CheckCount())
                return;
            DataSet upSet = new DataSet();
            DataTable orders = new DataTable();
            orders.Columns.Add(new DataColumn("订单编号", typeof(string)));
            foreach (string order in orderCodes)
                orders.Rows.Add(order);
            upSet.Tables.Add(orders);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["表名称"] = tableName;
            dic["产品编号"] = produceId;
            dic["订货数量"] = txt_count.Text.Trim();
            dic["type"] = SelectedTabPage.TabType.ToString();
            DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("批量加产品", Resources.批量加产品, dic, upSet);
            if (ds != null && ds.Tables.Count > 1)
            {
                string message = ds.Tables[1].Rows[0][0].ToString();
                MessageBoxExt.ShowBaseInfo(message, "提示");
                if (message.Contains("成功"))
                {
                    isSuccessed = true;
                    this.Close();
                }
            }
        }
    }

    /// <summary>
    /// 更换产品:把选中订单里的一种物品换成另一种。更换对先记在服务器的更换产品临时表里,执行时一起换;
    /// 窗体关闭后由调用方清空临时表。
    /// </summary>
    public class ChangeProduceForm : ProduceBaseForm
    {
        private GridControl gc_orderPro;
        private GridView gv_orderPro;
        private GridControl gc_produces;
        private GridView gv_produces;
        private GridControl gc_changing;
        private GridView gv_changing;
        private SimpleButton simplebtn_addChange;
        private SimpleButton simplebtn_exec;

        public ChangeProduceForm()
        {
            InitializeComponent();
            LoadOrderProduces();
            if (string.IsNullOrEmpty(exception))
                LoadProduces();
        }

        private void InitializeComponent()
        {
            InitBaseComponent("更换产品", false);
            simplebtn_addChange = new SimpleButton();
            simplebtn_addChange.Name = "simplebtn_addChange";
            simplebtn_addChange.Text = "添加更换";
            simplebtn_addChange.Location = new Point(340, 5);
            simplebtn_addChange.Click += new EventHandler(simplebtn_addChange_Click);
            simplebtn_exec = new SimpleButton();
            simplebtn_exec.Name = "simplebtn_exec";
            simplebtn_exec.Text = "执行更换";
            simplebtn_exec.Location = new Point(430, 5);
            simplebtn_exec.Click += new EventHandler(simplebtn_exec_Click);
            panel_top.Controls.AddRange(new Control[] { simplebtn_addChange, simplebtn_exec });

            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.Orientation = Orientation.Horizontal;
            SplitContainer top = new SplitContainer();
            top.Dock = DockStyle.Fill;
            gc_orderPro = NewGrid("orderPro", out gv_orderPro);
            gc_produces = NewGrid("produces", out gv_produces);
            gc_changing = NewGrid("changing", out gv_changing);
            top.Panel1.Controls.Add(gc_orderPro);
            top.Panel2.Controls.Add(gc_produces);
            split.Panel1.Controls.Add(top);
            split.Panel2.Controls.Add(gc_changing);
            this.Controls.Add(split);
            split.BringToFront();
        }

        /// <summary>
        /// 选中订单里的物品(要换掉的)
        /// </summary>
        private void LoadOrderProduces()
        {
            DataSet ds = BizActionServerBLL.Instance.Interact2DataBase(string.Empty, Resources.更换产品列表, null);
            string message = MessageOf(ds);
            if (message != null)
            {
                exception = message;
                return;
            }
            if (ds != null && ds.Tables.Count > 1)
                BindGrid(gc_orderPro, gv_orderPro, ds.Tables[1], CSSFilePath.CHANGEPRO);
        }

        /// <summary>
        /// 可换成的物品
        /// </summary>
        private void LoadProduces()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["订单编号"] = string.Empty;
            dic["表名称"] = string.Empty;
            dic["关键字"] = txt_keyValue.Text.Trim();
            DataSet ds = BizActionServerBLL.Instance.Interact2DataBase(string.Empty, Resources.加产品物品列表, dic);
            if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Columns.Count > 1)
                BindGrid(gc_produces, gv_produces, ds.Tables[1], CSSFilePath.PRODUCE);
        }

        protected override void Search()
        {
            LoadProduces();
        }

        private void simplebtn_addChange_Click(object sender, EventArgs e)
        {
            string oldId = FocusedValue(gv_orderPro, "产品编号");
            string newId = FocusedValue(gv_produces, "产品编号");
            if (string.IsNullOrEmpty(oldId) || string.IsNullOrEmpty(newId))
            {
                MessageBoxExt.ShowBaseInfo("请选择要更换的产品和更换成的产品", "提示");
                return;
            }
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["原产品编号"] = oldId;
            dic["新产品编号"] = newId;
            DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("添加更换产品", Resources.添加更换产品, dic);
            if (ds != null && ds.Tables.Count > 1)
            {
                string message = ds.Tables[1].Rows[0][0].ToString();
                if (ds.Tables.Count > 2)
                    BindGrid(gc_changing, gv_changing, ds.Tables[2], CSSFilePath.CHANGEINGPRO);
                if (!message.Contains("成功"))
                    MessageBoxExt.ShowBaseInfo(message, "提示");
            }
        }

        private void simplebtn_exec_Click(object sender, EventArgs e)
        {
            if (gv_changing.DataRowCount < 1)
            {
                MessageBoxExt.ShowBaseInfo("请先添加要更换的产品", "提示");
                return;
            }
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["type"] = SelectedTabPage.TabType.ToString();
            DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("更换产品", Resources.执行更换产品, dic);
            if (ds != null && ds.Tables.Count > 1)
            {
                string message = ds.Tables[1].Rows[0][0].ToString();
                MessageBoxExt.ShowBaseInfo(message, "提示");
                if (message.Contains("成功"))
                {
                    isSuccessed = true;
                    this.Close();
                }
            }
        }
    }

    /// <summary>
    /// 缺货单列表:库存不够发的订单与缺货的物品
    /// </summary>
    public class ShortageOrderForm : ProduceBaseForm
    {
        private GridControl gc_shortage;
        private GridView gv_shortage;
        private GridControl gc_shortagePro;
        private GridView gv_shortagePro;

        public ShortageOrderForm()
        {
            InitializeComponent();
            LoadShortage();
        }

        private void InitializeComponent()
        {
            InitBaseComponent("缺货单列表", false);
            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.Orientation = Orientation.Horizontal;
            gc_shortage = NewGrid("shortage", out gv_shortage);
            gc_shortagePro = NewGrid("shortagePro", out gv_shortagePro);
            split.Panel1.Controls.Add(gc_shortage);
            split.Panel2.Controls.Add(gc_shortagePro);
            this.Controls.Add(split);
            split.BringToFront();
        }

        private void LoadShortage()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["关键字"] = txt_keyValue.Text.Trim();
            DataSet ds = BizActionServerBLL.Instance.Interact2DataBase(string.Empty, Resources.缺货单列表, dic);
            if (ds == null || ds.Tables.Count < 2)
                return;
            BindGrid(gc_shortage, gv_shortage, ds.Tables[1], CSSFilePath.SHORTAGE);
            if (ds.Tables.Count > 2)
                BindGrid(gc_shortagePro, gv_shortagePro, ds.Tables[2], CSSFilePath.SHORTAGEPRO);
        }

        protected override void Search()
        {
            LoadShortage();
        }
    }
}
