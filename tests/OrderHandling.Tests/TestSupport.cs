using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using VelraVia.UI;
using VelraVia.UserControls;
using wfp;
using WfpTestSupport;
using Xunit;

namespace OrderHandling.Tests
{
    /// <summary>
    /// The WFP server stand-in (../Shared/WfpTestSupport.cs) with the plug-in library VelraVia.dll put where wfp.exe
    /// loads it (the program's start folder, which for the test host is the test platform's folder).
    /// </summary>
    public class ServerFixture : ServerFixtureBase
    {
        public ServerFixture()
            : base("orderhandling", "VelraVia.dll")
        {
        }
    }

    /// <summary>One WFP server stand-in for all test classes.</summary>
    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }

    /// <summary>Helpers: the message pump, the database (../Shared/WfpTestSupport.cs), the program's controls.
    /// </summary>
    public abstract class Ui : UiBase
    {
        /// <summary>The demo orders again (VelraVia/sql/50_velravia_schema.sql).</summary>
        public static void ResetOrders()
        {
            string file = Path.Combine(RepoRoot(), "VelraVia", "sql", "50_velravia_schema.sql");
            Exec(File.ReadAllText(file));
        }

        public static string RepoRoot()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(Ui).Assembly.CodeBase).LocalPath);
            while (dir != null && !File.Exists(Path.Combine(dir, "Enterprise.sln"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>
        /// Logs in, opens 订单处理 from the menu of wfp.exe's main window and presses its button that opens the order
        /// window; returns the window once the first tab's orders are shown.
        /// </summary>
        public static OrderHandlingForm OpenOrderWindow(string address, out MDIForm main)
        {
            MDIForm shown = main = LoginAndOpenMain(address, 0);
            Assert.True(Pump(() => shown.FindMenuNode("WK_USR_T0915") != null), "订单处理 is not in the menu");
            FormWork fw = main.StartWFPForm(main.FindMenuNode("WK_USR_T0915"), "WK_USR_T0915", "订单处理");
            ToolStrip strip = Find<ToolStrip>(fw, "ToolStrip_WT_USR_T0915_00");
            Assert.True(Pump(() => (strip = Find<ToolStrip>(fw, "ToolStrip_WT_USR_T0915_00")) != null
                && strip.Items["Btn_WT_USR_T0915_99"] != null), "订单处理 has no button to the order window");
            Click(strip.Items["Btn_WT_USR_T0915_99"]);
            OrderHandlingForm form = null;
            Assert.True(Pump(() => (form = Application.OpenForms.OfType<OrderHandlingForm>().FirstOrDefault()) != null
                && Orders(form, "APPROVAL").DataRowCount > 0), "the order window did not show the 待审核 orders");
            return form;
        }

        public static OrderUserControl Control(OrderHandlingForm form, string section)
        {
            return Find<OrderUserControl>(form, "orderUserControl_" + section);
        }

        public static GridView Orders(OrderHandlingForm form, string section)
        {
            return (GridView)Find<GridControl>(Control(form, section), "gc_orderList").MainView;
        }

        /// <summary>A field of the program (kept apart from UiBase.Field: it looks each type up with what it
        /// inherits).</summary>
        public static new T Field<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(owner);
            }
            throw new ArgumentException(name);
        }

        /// <summary>Calls a (private) method of the program: an event handler as its control raises it.</summary>
        public static object Call(object owner, string method, params object[] args)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m != null) return m.Invoke(owner, args);
            }
            throw new ArgumentException(method);
        }

        public static RowClickEventArgs RowClick(int row)
        {
            return new RowClickEventArgs(new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0), row);
        }

        public static RowCellClickEventArgs CellClick(GridView view, int row, string column)
        {
            return new RowCellClickEventArgs(new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0), row, view.Columns[column], view.GetRowCellValue(row, column));
        }

        /// <summary>A click on a toolbar button of the order control.</summary>
        public static void Press(OrderUserControl control, string barItem)
        {
            Field<BarItem>(control, barItem).PerformClick();
        }

        /// <summary>The tab of the order window, as a click on it.</summary>
        public static void ShowTab(OrderHandlingForm form, string section)
        {
            DevExpress.XtraTab.XtraTabControl tabs = Find<DevExpress.XtraTab.XtraTabControl>(form, "xtraTab_Orders");
            tabs.SelectedTabPage = tabs.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().First(p => p.Name == "xtraTabPage_" + section);
            Assert.True(Pump(() => Orders(form, section).DataRowCount > 0 || Control(form, section).isCompeleted), section + " did not load");
        }

        /// <summary>Ticks (or unticks) an order as a click on its 选择 cell does (saved to the server at once).</summary>
        public static void Tick(GridView view, string order)
        {
            int row = RowOf(view, order);
            int want = 1 - Convert.ToInt32(Scalar("SELECT 选择 FROM demo000001.vv_order WHERE 订单编号 = @p0", order));
            // The order control notes each saved order's answer here (0 saved, 2 refused) once it has read it.
            VelraVia.Commons.SelectedOrders.hashtable.Remove(order);
            view.FocusedRowHandle = row;
            DevExpress.XtraGrid.Columns.GridColumn col = view.Columns["选择"];
            MethodInfo clicked = typeof(DevExpress.XtraGrid.Views.Base.ColumnView).GetMethod("CellClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                ?? view.GetType().GetMethod("CellClicked", BindingFlags.Instance | BindingFlags.NonPublic);
            clicked.Invoke(view, new object[] { new DataGridViewCellMouseEventArgs(col.VisibleIndex, row, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)), col });
            Assert.True(Pump(() => Convert.ToInt32(Scalar("SELECT 选择 FROM demo000001.vv_order WHERE 订单编号 = @p0", order)) == want), order + " was not (un)ticked on the server");
            Assert.True(Pump(() => VelraVia.Commons.SelectedOrders.hashtable.ContainsKey(order)), order + ": the save's answer was not read");
        }

        public static int RowOf(GridView view, string order)
        {
            for (int i = 0; i < view.DataRowCount; i++)
            {
                if ((string)view.GetRowCellValue(i, "订单编号") == order) return i;
            }
            throw new ArgumentException(order + " is not in the list");
        }

        public static bool Listed(GridView view, string order)
        {
            for (int i = 0; i < view.DataRowCount; i++)
            {
                if ((string)view.GetRowCellValue(i, "订单编号") == order) return true;
            }
            return false;
        }

        public static string Text(string sql, params object[] args)
        {
            return Convert.ToString(Scalar(sql, args));
        }

        /// <summary>A mouse click on a tool strip item: the strip's ItemClicked, then the item's Click.</summary>
        public static void Click(ToolStripItem item)
        {
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(item.Owner, new object[] { new ToolStripItemClickedEventArgs(item) });
            item.PerformClick();
        }
    }

    /// <summary>
    /// Answers modal windows while a test runs: a handler of the test first (true = answered), then message boxes with
    /// Yes/OK, file dialogs with the given path. Records what each window said.
    /// </summary>
    public class DialogWatcher : IDisposable
    {
        readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();
        readonly HashSet<Form> m_Handled = new HashSet<Form>();
        readonly Dictionary<Form, DateTime> m_Opened = new Dictionary<Form, DateTime>();
        public readonly List<string> Seen = new List<string>();
        public string FilePath;
        public Func<Form, bool> Handler;
        public bool No;

        // VelraVia's MessageBoxExt starts a 2 s timer with each box it shows, which then closes whichever open window has the
        // caption last used ("提示" for nearly all). When the watcher has answered that box already, the timer closes a
        // later box of the same caption instead (the next step's, or the next test's: a test takes about 2 s), often
        // before the watcher's next tick has read or answered it, so the test waits for a message that came and went.
        // While the watcher answers the boxes, the boxes shown get a closing time beyond the test run.
        static readonly FieldInfo s_BoxInterval = typeof(VelraVia.Commons.MessageBoxExt).GetField("_Interval", BindingFlags.NonPublic | BindingFlags.Static);
        readonly object m_BoxInterval;

        public DialogWatcher()
        {
            m_BoxInterval = s_BoxInterval.GetValue(null);
            s_BoxInterval.SetValue(null, (int)TimeSpan.FromHours(1).TotalMilliseconds);
            m_Timer.Interval = 60;
            m_Timer.Tick += tick;
            m_Timer.Start();
        }

        void tick(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || !f.Modal || f.IsDisposed) continue;
                string type = f.GetType().FullName;
                if (m_Handled.Add(f))
                {
                    Seen.Add(type + ": " + Ui.AllText(f));
                    m_Opened[f] = DateTime.Now;
                }
                else if (DateTime.Now - m_Opened[f] > TimeSpan.FromSeconds(15))
                {
                    // A dialog the test did not get past: closed, so the test fails instead of waiting for ever.
                    Seen.Add("left open, closed: " + type);
                    f.Close();
                    continue;
                }
                try
                {
                    if (Handler != null && Handler(f)) continue;
                }
                catch (Exception ex)
                {
                    Seen.Add("handler failed: " + ex);
                    continue;
                }
                if (type.StartsWith("VelraVia.")) continue;
                if (type.Contains("FileDialog") || type.Contains("CommonDialog"))
                {
                    ComboBox name = all(f).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (name != null && FilePath != null) name.Text = FilePath;
                    Button ok = all(f).OfType<Button>().FirstOrDefault(b => b.Text.Contains("打开") || b.Text.Contains("Open") || b.Text.Contains("保存") || b.Text.Contains("Save"));
                    if (ok != null) ok.PerformClick();
                    continue;
                }
                Button yes = all(f).OfType<Button>().FirstOrDefault(b => No ? (b.Text.Contains("否") || b.Text.Contains("No"))
                    : (b.Text.Contains("是") || b.Text.Contains("Yes") || b.Text.Contains("确定") || b.Text.Contains("OK")));
                if (yes != null) yes.PerformClick();
                else f.Close();
            }
        }

        public bool Saw(string text)
        {
            return Seen.Any(s => s.Contains(text));
        }

        public static IEnumerable<Control> all(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control g in all(child)) yield return g;
            }
        }

        public void Dispose()
        {
            m_Timer.Stop();
            m_Timer.Dispose();
            s_BoxInterval.SetValue(null, m_BoxInterval);
        }
    }
}
